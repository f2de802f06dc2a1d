/*
 * Sends tax filings as SOAP envelopes over HTTPS to the Canada Revenue Agency filing services and
 * turns the XML replies into HTML messages for display. TransmitReturn and TransmitT1135 read the
 * SIN and birth date from the current tax engine, fill a request template with them and the
 * prepared return body, post it through SendSOAPContent and pass the reply to HandleReturnStream.
 * HandleReturnStream decides success or failure by which response element is present, stores the
 * confirmation in the engine data on success, and builds either confirmation HTML or error HTML.
 * Results stay in instance fields, so Confirmation, CraMessage, TransmissionException and
 * IsError16 are read after a transmit call returns.
 */
using Foundation;
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;
using ZenleRex.TaxEngine;

namespace ZenleRex

{
	public class CRAWebServiceHandler
 	{
		/// <summary>
		/// Label, link title and link address for the terms and conditions; the label and title
		/// stay null until TermsAndConditionsStream parses a reply, while the address starts with a
		/// built-in default.
		/// </summary>
		private String _termAndConditionLabel = null;
		private	String _termAndConditionLinkTitle= null;
		private string _termAndConditionLinkHTTP= "https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/netfile-overview/netfile-terms-conditions-privacy-notice.html";

		/// <summary>
		/// Reset to empty at the start of each transmit call and by HandleReturnStream, and set
		/// only when the reply carries a confirmation code.
		/// </summary>
		private String _confirmCode = "";
		/// <summary>
		/// HTML shown after a reply; built by BuildConfirmationMessage or BuildSystemMessage.
		/// </summary>
		private String _craMessage = "";
		/// <summary>
		/// Error text for the last transmit call; HTML-wrapped when built from a reply, plain text
		/// when an exception was caught in a transmit method.
		/// </summary>
		private String _trsmError = "";
		/// <summary>
		/// True when the last error code description parsed by BuildProcessingError had code 16.
		/// </summary>
		private bool   _isError16=false;

		private bool   _isCertificationEnv=false;      
		/// <summary>
		/// Set to true by TransmitT1135; when true, BuildConfirmationMessage skips the owing and
		/// refund tips.
		/// </summary>
		private bool   _isT1135=false;

		/// <summary>
		/// Uses the configured "NetfileServer" property when present, otherwise the built-in
		/// endpoint.
		/// </summary>
		public String Server{ get { return ApplicationStorage.GetProperty("NetfileServer") ?? "https://apps.cra-arc.gc.ca/ebci/pfno/ws/services/FileReturnService"; }}
		public static bool IsForCRAEnabled
		{
			get
			{
				// Returns false unconditionally.
				return false;
			}
		}


		// Application Event
		public event TasKCompletedEventHandler TasKCompleted;
		public delegate void TasKCompletedEventHandler(CRAWebServiceHandler sender);
		public event TaskExceptionEventHandler TaskException;
		public delegate void TaskExceptionEventHandler(String exception);

		public CRAWebServiceHandler()
		{
			try
			{
				_isT1135 = false;
			}
			catch (Exception)
			{
			}
		}

		public   String TermAndConditionLabel
		{
			get { return _termAndConditionLabel; }
		}
		public   String TermAndConditionLinkTitle
		{
			get { return _termAndConditionLinkTitle; }
		}
		public   String TermAndConditionLinkHTTP
		{
			get { return _termAndConditionLinkHTTP; }
		}

		/// <summary>
		/// Fixed SOAP body asking the service for its terms and conditions text; it takes no
		/// arguments.
		/// </summary>
		public   static   String TermsAndConditionsRequest = "<soapenv:Envelope xmlns=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:t1rq=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\"> <soapenv:Body> <t1rq:TermsAndConditionsRequest/> </soapenv:Body> </soapenv:Envelope>";

		/// <summary>
		/// String.Format template with placeholders {0} SIN, {1} birth date as yyyy-MM-dd, {2} tax
		/// year, {3} payment indicator "1" or "0", and {4} the return body without its closing tag.
		/// TransmitT1135 reuses it after renaming the T1Return element.
		/// </summary>
		public   static   String FileReturnRequest = "<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\"> " +
			"<soapenv:Body> <t1rq:FileReturnRequest xmlns:t1rq=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\" xmlns:tp=\"http://www.cra-arc.gc.ca/xmlns/tp/2018/1-0-0\" " +
			"xmlns:comm=\"http://www.cra-arc.gc.ca/xmlns/comm/2018/1-0-0\" xmlns:t1=\"http://www.cra-arc.gc.ca/xmlns/t1/2018/1-0-0\" " +
			"xmlns:sfd=\"http://www.cra-arc.gc.ca/xmlns/sfd/2018/1-0-0\" " +
			"xmlns:ccms=\"http://www.cra-arc.gc.ca/xmlns/ccms/1-1-0\" xmlns:surv=\"http://www.cra-arc.gc.ca/xmlns/surv/1-0-0\" " +
			" xmlns:t1135=\"http://www.cra-arc.gc.ca/xmlns/t1135/2018/1-0-0\"> " +
			"<tp:TaxpayerSocialInsuranceNumber>{0}</tp:TaxpayerSocialInsuranceNumber> <tp:TaxpayerBirthDate>{1}</tp:TaxpayerBirthDate> " +
			"<tp:TaxYear>{2}</tp:TaxYear> <t1rq:PaymentIndicator>{3}</t1rq:PaymentIndicator> " +
			"<t1rq:AgreementIndicator>1</t1rq:AgreementIndicator> <t1rq:FirstTimeFilerIndicator>0</t1rq:FirstTimeFilerIndicator> <comm:OriginatingIP>0.0.0.0</comm:OriginatingIP> " +
			" <t1rq:TaxReturnForm> <t1:T1Return>{4}</t1:T1Return> </t1rq:TaxReturnForm> </t1rq:FileReturnRequest> " +
			"</soapenv:Body> </soapenv:Envelope>";

		/// <summary>
		/// Same layout as FileReturnRequest with the first-time-filer indicator set to 1, plus {5}
		/// given name, {6} second name and {7} family name.
		/// </summary>
		public   static   String FileReturnRequestFirstTimeFiler = "<soapenv:Envelope xmlns=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\" xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
			"xmlns:t1rq=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\" xmlns:tp=\"http://www.cra-arc.gc.ca/xmlns/tp/2018/1-0-0\" xmlns:comm=\"http://www.cra-arc.gc.ca/xmlns/comm/2018/1-0-0\" " +
			"xmlns:t1=\"http://www.cra-arc.gc.ca/xmlns/t1/2018/1-0-0\" " +
			"xmlns:sfd=\"http://www.cra-arc.gc.ca/xmlns/sfd/2018/1-0-0\" > " +
			"<soapenv:Body> <t1rq:FileReturnRequest xmlns:t1rq=\"http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0\"> " +
			"<tp:TaxpayerSocialInsuranceNumber>{0}</tp:TaxpayerSocialInsuranceNumber> <tp:TaxpayerBirthDate>{1}</tp:TaxpayerBirthDate> " +
			"<tp:TaxYear>{2}</tp:TaxYear> <t1rq:PaymentIndicator>{3}</t1rq:PaymentIndicator> " +
			"<t1rq:AgreementIndicator>1</t1rq:AgreementIndicator> <t1rq:FirstTimeFilerIndicator>1</t1rq:FirstTimeFilerIndicator> <comm:OriginatingIP>0.0.0.0</comm:OriginatingIP> " +
			"<t1rq:TaxReturnForm> <t1:T1Return>{4}</t1:T1Return> </t1rq:TaxReturnForm> " +
			"<comm:GivenName>{5}</comm:GivenName> <t1rq:SecondName>{6}</t1rq:SecondName> <comm:FamilyName>{7}</comm:FamilyName> " +
			"</t1rq:FileReturnRequest> </soapenv:Body> </soapenv:Envelope>";

		/// <summary>
		/// Opens an HTML page and a paragraph in style2; every message built here starts with this
		/// and ends with HTMLmessageTail, which closes that paragraph.
		/// </summary>
		public   static   String HTMLmessageHeader = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">" +
			"<html xmlns=\"http://www.w3.org/1999/xhtml\"><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=ISO-8859-1\" />" +
			"<title>Untitled Document</title><style type=\"text/css\"><!--" +
			".style1 {font-size: 14px;font-weight: bold;color: #0000CC;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style2 {font-size: 14px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style3 {font-size: 16px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style4 {font-size: 16px;font-weight: bold;color: #21007F;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style5 {font-size: 12px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			"--></style></head><body><p class=\"style2\">";
		public   static   String HTMLmessageTail = "</p></body></html>";



		public    String SendSOAPContent(String server, String content)
		{
			// Locking the instance means only one request at a time can run through the same
			// handler.
			lock (this)
			{
				var request = (HttpWebRequest)WebRequest.Create(server);

				var srvPoint = ServicePointManager.FindServicePoint(new Uri(server));
				// The request body is encoded as ISO-8859-1 to match the charset declared in
				// ContentType, and ContentLength is the byte count, not the character count.
				var iso_8859_1 = Encoding.GetEncoding("ISO-8859-1");
				var contentBytes = iso_8859_1.GetBytes(content);

				request.Method = "POST";
				request.ContentType = "text/xml; charset=ISO-8859-1";
	            request.Headers.Add("SOAPAction", "http://www.cra-arc.gc.ca/xmlns/t1rq/request/1-0-0");

				request.AllowAutoRedirect = true;

				request.ContentLength = contentBytes.Length;


				Stream requestStream = request.GetRequestStream();
				requestStream.Write(contentBytes, 0, contentBytes.Length);
				requestStream.Close();

				var response = (HttpWebResponse)request.GetResponse();
				Stream responseStream = response.GetResponseStream();
				int bytesRead;
				int bufSize = 8192;
				// Sizes the read buffer from the declared length, capped at 65536. For example, an
				// unknown length (-1) keeps 8192, 20000 gives 20000 and 100000 gives 65536.
				if (response.ContentLength > bufSize) bufSize = response.ContentLength > 65536 ? 65536 : (int)response.ContentLength;
				byte[] buf = new byte[bufSize];
				StringBuilder sb = new StringBuilder(bufSize);
				while ((bytesRead = responseStream.Read(buf, 0, buf.Length)) != 0) sb.Append(Encoding.UTF8.GetString(buf, 0, bytesRead));
				response.Close();
				return sb.ToString();
			}
		}

		public   void TermsAndConditionsStream(String xmlStream)
		{
			var xmldoc = new XmlDocument();
			// With no resolver, loading the reply fetches no external DTDs or entities named in
			// it.
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(xmlStream);
			XmlNodeList messages;
			// GetElementsByTagName matches the qualified name, so the reply has to use the t1rsp
			// prefix for these lookups to find anything.
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.English)
				messages = xmldoc.GetElementsByTagName("t1rsp:EnglishMessage");
			else
				messages = xmldoc.GetElementsByTagName("t1rsp:FrenchMessage");
			
			if (messages == null)
			{
				return;
			}
				
			// The first message's first child is taken as the label and its last child as the link
			// element, whose first and last children give the link title and address. A reply
			// without that shape throws here, and the exception reaches the caller of
			// RequestTermAndCondition.
			var messages2 = messages.Item(0);
			var LinkElement = messages2.LastChild;

			_termAndConditionLabel = messages2.FirstChild.InnerText;
			_termAndConditionLinkTitle = LinkElement.FirstChild.InnerText;
			_termAndConditionLinkHTTP = LinkElement.LastChild.InnerText;
		}

		public  void RequestTermAndCondition()
		{
			// Posts the fixed request to Server and parses the reply into the terms fields;
			// network or parse errors are not caught here.
			TermsAndConditionsStream(SendSOAPContent(Server, TermsAndConditionsRequest));
		}


		/// <summary>
		/// Builds _craMessage from the message paragraphs in the reply's language, then adds local
		/// tips. Any exception, such as a missing paragraph or a null engine value, switches to a
		/// short fixed confirmation that still shows _confirmCode.
		/// </summary>
		private void BuildConfirmationMessage(XmlDocument xmldoc)
		{
			bool english = TaxApplication.taxFormLanguage == TaxFormLanguage.English;
			TaxEngineManager engine = TaxApplication.CurrentEngineManager;
			try
			{
				XmlNodeList nodes;
				if (english) nodes = xmldoc.GetElementsByTagName("t1rsp:EnglishMessage");
				else nodes = xmldoc.GetElementsByTagName("t1rsp:FrenchMessage");

				string responseBody = nodes[0].InnerXml;
				XmlNodeList paragraphs = nodes[0].ChildNodes;

				// Paragraph 0 is the main text: every occurrence of the confirmation code is
				// wrapped in style4 bold, and a line break is put before "Please keep".
				// HandleReturnStream sets _confirmCode before calling this method.
				_craMessage = HTMLmessageHeader +
							  paragraphs[0].InnerText.Replace(_confirmCode, String.Format("<strong class=\"style4\">{0}</strong>", _confirmCode)).Replace("Please keep", "<br/><br/>Please keep") +
							  "<br/><br/>";

				// Paragraph 1 becomes a bold heading and paragraph 2 plain text; either is skipped
				// when the reply has fewer paragraphs.
				if (paragraphs.Count > 1)
					_craMessage += "<strong class=\"style1\">" + paragraphs[1].InnerText + "</strong><br/>";

				if (paragraphs.Count > 2)
					_craMessage += paragraphs[2].InnerText;
				

				string email = engine.GetString("UserInfo", "Email");
				
				double	owing = engine.GetValue("UserTaxResult", "Line485");
				double refund = engine.GetValue("UserTaxResult", "Line484");


				// An email of more than 4 characters counts as given and adds the account sign-up
				// tip.
				if (email.Length > 4)
				{

					if (english)
						_craMessage += "<strong class=\"style5\">You provided your email address. Don’t forget to sign up for <a href=\"http://www.cra-arc.gc.ca/myaccount/\" target=\"_blank\">My Account</a></strong><br/><br/>";
					else
                        _craMessage += "<strong class=\"style5\">Vous avez fourni votre adresse de courriel. N'oubliez pas de vous inscrire à <a href=\"http://www.cra-arc.gc.ca/esrvc-srvce/tx/ndvdls/myccnt/menu-fra.html\" target=\"_blank\">Mon dossier</a></strong><br/><br/>";
				                      
				}


				if (paragraphs.Count > 3)
				{
					_craMessage += "<br/><br/>";
					_craMessage += paragraphs[3].InnerText;
				}
				// When a fifth paragraph exists, its first two children are read as link text and
				// link address, and any "Pay Now" (or "Payer Maintenant") already in the message
				// becomes that link. Only without a fifth paragraph are the local owing or refund
				// tips added.
				if (paragraphs.Count > 4)
				{
					XmlNodeList para = paragraphs[4].ChildNodes;
					if ((para.Count > 1) )
						_craMessage = _craMessage.Replace(english ? "Pay Now" : "Payer Maintenant", String.Format("<a href=\"{1}\" target=\"_blank\">{0}</a>", para[0].InnerText, para[1].InnerText));
				}
				else
				{
					if (!_isT1135)
					{
						// Owing is checked first, so at most one tip appears; amounts of 2.0 or
						// less add neither. For example, owing 0 and refund 150 gives the direct
						// deposit tip.
						if (owing > 2.0)
						{
							if (english)
								_craMessage += "<strong class=\"style5\">Owe money? <a href=\"http://www.cra-arc.gc.ca/mkpymnt-eng.html\" target=\"_blank\">Pay now</a> or <a href=\"http://www.cra-arc.gc.ca/tx/ndvdls/tpcs/ncm-tx/pymnts/rngmnts-eng.html\" target=\"_blank\">arrange to pay</a> it later.<br/></strong>";
							else
								_craMessage += "<strong class=\"style5\">Vous devez de l'argent? <a href=\"http://www.cra-arc.gc.ca/mkpymnt-fra.html\" target=\"_blank\">Payer maintenant</a> ou <a href=\"http://www.cra-arc.gc.ca/tx/ndvdls/tpcs/ncm-tx/pymnts/rngmnts-fra.html\" target=\"_blank\">prenez des arrangements</a> pour payer plus tard.<br/></strong>";
						}
						else if (refund > 2.0)
						{
							if (english)
								_craMessage += "<strong class=\"style5\">Want to get your refund faster? Sign up for <a href=\"http://www.cra-arc.gc.ca/directdeposit/\" target=\"_blank\">direct deposit</a>.<br/></strong>";
							else
								_craMessage += "<strong class=\"style5\">Voulez-vous obtenir votre remboursement plus rapidement? Inscrivez-vous au <a href=\"http://www.cra-arc.gc.ca/gncy/dd/menu-fra.html\" target=\"_blank\">dépôt direct</a>.<br/></strong>";

						}
					}
				}
				_craMessage += HTMLmessageTail;
			}
			catch (Exception ex)
			{
				_craMessage = HTMLmessageHeader + "Thank you for using NETFILE. The Canada Revenue Agency has successfully received your 2017 tax return.<br/> <br/>";
				_craMessage += "Please keep this confirmation number for your records: <strong class=\"style4\">" + _confirmCode + "</strong>";

				_craMessage += HTMLmessageTail;
			}
		}

		/// <summary>
		/// Turns a ProcessingError reply into _trsmError: the main message, an optional corrections
		/// link, then every error code description. Any exception replaces the whole text with a
		/// fixed transmission-failed message in the current language.
		/// </summary>
		private void BuildProcessingError(XmlDocument xmldoc)
		{
			bool english = TaxApplication.taxFormLanguage == TaxFormLanguage.English;
			try
			{
				XmlNodeList messages;
				if (english) messages = xmldoc.GetElementsByTagName("t1rsp:EnglishMessage");
				else messages = xmldoc.GetElementsByTagName("t1rsp:FrenchMessage");

				XmlNodeList paragraph = messages[0].ChildNodes;

				_trsmError = HTMLmessageHeader + paragraph[0].InnerText;
				
				_trsmError += "<br/><br/>";

				if (paragraph.Count > 1)
				{
					// The second paragraph's second child is taken as the link address; the word
					// "Corrections" in the text becomes a link to it.
					XmlNodeList aLink = paragraph[1].ChildNodes;
					if (aLink.Count > 1)
						_trsmError = _trsmError.Replace(english ? "Corrections" : "corrections", String.Format("<a href=\"{0}\" target=\"_blank\">{1}</a>", aLink[1].InnerText, (english ? "Corrections" : "corrections")));
				}
				_trsmError += "<br/><br/>";

				// Each description needs at least three children: child 0 is the code, child 1
				// holds the English lines and child 2 the French lines.
				messages = xmldoc.GetElementsByTagName("t1rsp:ErrorCodeDescription");
				if ((messages != null) && (messages.Count > 0))
				{
					foreach (XmlNode node in messages)
					{
						XmlNodeList error = node.ChildNodes;
						if ((error != null) && (error.Count > 2))
						{
							// Overwritten for each description, so after the loop it reflects only
							// the last one with three or more children.
							_isError16 = (error[0].InnerText.TrimEnd().Equals("16"));
							_trsmError += "<strong class=\"style1\">" + error[0].InnerText + "</strong>";
							XmlNodeList messageLines = error[english?1:2].ChildNodes;

							_trsmError += "<blockquote>";
							foreach (XmlNode messageLine in messageLines)
							{
								_trsmError += "<p>" + messageLine.InnerText + "</p>";
							}
							_trsmError += "</blockquote>";
						}
					}
				}
				_trsmError += HTMLmessageTail;
			}
			catch (Exception ex)
			{
				if (english)
					_trsmError = "Transmission failed. Please try again or file a paper return.";
				else
					_trsmError = "La transmission a échoué. Essayer de nouveau ou déposez une déclaration sur papier.";
				_trsmError = HTMLmessageHeader + _trsmError + HTMLmessageTail;
			}
		}
		
		/// <summary>
		/// Ignores the reply content and writes a fixed "service unavailable" message in the
		/// current language to _craMessage, not _trsmError.
		/// </summary>
		private void BuildSystemMessage(XmlDocument xmldoc)
		{
			bool english = TaxApplication.taxFormLanguage == TaxFormLanguage.English;
			_craMessage = HTMLmessageHeader;

			if (english)
			{
				_craMessage += "Canada Revenue Agency is unable to process your transmission at ";
				_craMessage += "this time. Please try again later or check the <a href=\"http://www.netfile.gc.ca/blltnbrd-eng.html\" target=\"_blank\">News</a> page on ";
				_craMessage += "the NETFILE website for further details. The transmission website may be closed for scheduled maintenance.";
			}
			else
			{
				_craMessage += "L'agence du revenu du Canada ne peut pas traiter votre déclaration en ce moment. ";
				_craMessage += "Essayez de nouveau plus tard ou consultez les <a href=\"http://www.impotnet.gc.ca/blltnbrd-fra.html\" target=\"_blank\">Nouvelles</a> ";
				_craMessage += "sur le site web pour en savoir plus. Le site Web de transmission est peut-être fermé pour un entretien de routine.";
			}

			_craMessage += HTMLmessageTail;
		}
		/// <summary>
		/// Sorts the reply by which element appears, checked in this order: ConfirmationCode,
		/// ProcessingError, SystemError, Rejection, soapenv:Fault, then a generic failure. Only a
		/// confirmation code returns true.
		/// </summary>
		private   bool HandleReturnStream(String xmlStream, bool isT1135)
		{
			var xmldoc = new XmlDocument();
			xmldoc.XmlResolver = null;
			xmldoc.LoadXml(xmlStream);
			
			_confirmCode = "";

			bool english = TaxApplication.taxFormLanguage == TaxFormLanguage.English;
            XmlNodeList messages = xmldoc.GetElementsByTagName("t1rsp:ConfirmationCode");
			
			if ((messages == null) || (messages.Count == 0))
			{
				messages = xmldoc.GetElementsByTagName("t1rsp:ProcessingError");
				if ((messages != null) && (messages.Count > 0))
				{
					BuildProcessingError(xmldoc);
					return false;
				}
				else
				{
					messages = xmldoc.GetElementsByTagName("t1rsp:SystemError");
					if ((messages != null) && (messages.Count > 0))
					{
						BuildSystemMessage(xmldoc);
						return false;
					}
					else
					{
						messages = xmldoc.GetElementsByTagName("t1rsp:Rejection");
						if ((messages != null) && (messages.Count > 0))
						{
							// For a rejection, the error text is the full inner text of the first
							// message in the reply's language.
							string messsageXml = messages[0].InnerXml;
							if (english)
								messages = xmldoc.GetElementsByTagName("t1rsp:EnglishMessage");
							else
								messages = xmldoc.GetElementsByTagName("t1rsp:FrenchMessage");
							_trsmError = messages[0].InnerText;
						}
						else
						{
							messages = xmldoc.GetElementsByTagName("soapenv:Fault");
                            if ((messages != null) && (messages.Count > 0))
								_trsmError = messages[0].InnerText;
							else
							{
								if (english)
									_trsmError = "Transmission failed. ";
								else
									_trsmError = "La transmission a échoué. ";
							}
						}
						// Rejection, fault and generic failure texts are wrapped in the HTML
						// header and tail before returning.
						_trsmError = HTMLmessageHeader + _trsmError + HTMLmessageTail;
						return false;
					}
				}
			}
			else
			{
				// On success the confirmation is stored in the engine data: under "UserInfo" with
				// time key "FileTmDt" for a T1 return, or under "T1135" with "FileTime" for a
				// T1135 form.
				_confirmCode = messages[0].InnerText;
				string xmlTag = "UserInfo";
				string xmlTag2 = "FileTmDt";

				if (isT1135)
				{
					xmlTag = "T1135";
					xmlTag2 = "FileTime";

					String amend = TaxApplication.CurrentEngineManager.GetString("T1135", "amend");
					// An amended T1135 is also marked with ConfAmend = 1.
					if (amend.Equals("Yes"))
						TaxApplication.CurrentEngineManager.SetData(xmlTag, "ConfAmend", 1);

				}
				else
					TaxApplication.CurrentEngineManager.SetData("NETFILE", "DTchg", "");

				TaxApplication.CurrentEngineManager.SetData(xmlTag, "Confirmation", _confirmCode);
				DateTime rightNow = DateTime.Now;
				// The filing time is stored as the short date plus 24-hour time, for example
				// "3/15/2018 14:05" under an en-US culture.
				String RightNowStr = rightNow.ToShortDateString() + " " + rightNow.ToString("HH:mm");
				TaxApplication.CurrentEngineManager.SetData(xmlTag, xmlTag2, RightNowStr);

				// Saves the engine data before the snapshot and message, so the confirmation is
				// kept even if the later steps fail.
				TaxApplication.CurrentEngineManager.Save();
				if (!isT1135)
				{
					try
					{
						// Snapshot errors are swallowed so they cannot turn a confirmed filing
						// into a failure.
						TaxApplication.CurrentEngineManager.NetfileEfileHandler.SaveSnapShot(_confirmCode, RightNowStr);
					}
					catch (Exception e)
					{

					}
				}
				BuildConfirmationMessage(xmldoc);
				return true;
			}
		}

		public   String Confirmation
		{
			get { return _confirmCode; }
		}
		public   String CraMessage
		{
			get { return _craMessage; }
		}


		/// <summary>
		/// Reads the saved return file as ISO-8859-1 and cuts out the part from
		/// "&lt;comm:SoftwareID&gt;" up to, but not including, "&lt;/t1:T1Return&gt;", since the
		/// request template supplies that closing tag. A file missing either marker makes Substring
		/// throw, which TransmitReturn catches.
		/// </summary>
		private   String TaxFileContent(String filename)
		{
			Stream fs = File.Open(filename, FileMode.Open);
			var br = new BinaryReader(fs);
			byte[] bytes = br.ReadBytes((int) fs.Length);
			br.Close();
			fs.Close();

			var utf8 = Encoding.GetEncoding("iso-8859-1");
			string serialData = utf8.GetString(bytes);

			serialData = serialData.Substring(serialData.IndexOf("<comm:SoftwareID>"));
			serialData = serialData.Substring(0, serialData.IndexOf("</t1:T1Return>"));
			// Removes runs of 8 spaces and CRLF line breaks so the embedded XML has no
			// indentation.
			serialData = serialData.Replace("        ", ""); // 8 spaces
			serialData = serialData.Replace("\r\n", "");
			return serialData;
		}

		public  String TransmissionException
		{
			get { return _trsmError; }
		}

		public bool IsError16 { get { return _isError16; } }

		/// <summary>
		/// Resets the result fields, then builds and sends a T1 return request. Any exception gives
		/// false with a plain-text reason in _trsmError; the French text drops the antivirus
		/// advice.
		/// </summary>
		public   bool TransmitReturn(String fileName, bool payment, bool firstTimeFiler, String fname, String sname, String lname)
		{
			String fileContent;
			TaxEngineManager engine = TaxApplication.CurrentEngineManager;
			_trsmError = "";
			_confirmCode = "";
			_isError16 = false;
            try
			{


				String SIN = Convert.ToString(engine.GetInt("UserInfo", "SIN")).TrimEnd();

				String dob = engine.GetString("UserInfo", "DateOfBirth").TrimEnd();
				// Restores one leading zero lost when the numeric SIN becomes text, but only for
				// 8-digit values starting with 1 or 3; for example, 12345678 becomes "012345678".
				if (SIN.Length == 8 && (SIN.StartsWith("1") || SIN.StartsWith("3")))
					SIN = "0" + SIN;
				String dob1 = dob;
				// Turns yyyyMMdd into yyyy-MM-dd. Inserting at 6 before 4 keeps both positions
				// valid: "19800115" becomes "198001-15" and then "1980-01-15". A birth date
				// shorter than 6 characters throws and is caught below.
				dob = dob.Insert(6, "-");
				dob = dob.Insert(4, "-");
				String taxPaymentIndicator = (payment) ? "1" : "0";

				try
				{
					// Writes to the log only when the log file already exists, and logging errors
					// are ignored so they cannot stop the transmission.
					if (File.Exists(ApplicationStorage.NetFileSaveDir + "\\ZenleRex2017.log"))
					{
						using (var w = File.AppendText(ApplicationStorage.NetFileSaveDir + "\\ZenleRex2017.log"))
						{
							var now = DateTime.Now;
							var dateTime = now.ToShortDateString() + " " + now.ToShortTimeString();
							w.Write(String.Format("\r\n\r\n\r\ndate and time: {0}" +
													"\r\nSIN: {1}" +
													"\r\nDOB1: {2}" +
													"\r\nDOB2: {3}",
													dateTime,
													Convert.ToString(SIN),
													dob1,
													dob));
							if (firstTimeFiler) w.Write("\r\nFirst return");
						}
					}
				}
				catch (Exception e)
				{
				}

				if (firstTimeFiler)
				{
					string request = FileReturnRequestFirstTimeFiler;
					// An empty second name is sent as "X".
					fileContent = String.Format(request, SIN, dob, TaxEngineManager.TAX_YEARST, taxPaymentIndicator, TaxFileContent(fileName),
												fname, (sname.Length== 0) ? "X" : sname, lname);
				}
				else
				{
					string request = FileReturnRequest;
					fileContent = String.Format(request, SIN, dob, TaxEngineManager.TAX_YEARST, taxPaymentIndicator, TaxFileContent(fileName));
				}
				// The false argument marks a T1 return, so HandleReturnStream stores the result
				// under UserInfo and takes a snapshot.
				return HandleReturnStream(SendSOAPContent(Server, fileContent),false);
				
			}
			catch (Exception e)
			{
				_trsmError = "Failed to transmit the return. Reason: "+e.Message+ " The antivirus tool may be preventing ZenleRex from accessing the " +
							"CRA server. Add ZenleRex to the trusted application list or stop the antivirus tool until you file the return.";

				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					_trsmError = "Erreur de transmission. Raison: "+e.Message;
				
				return false;
			}
		}

		/// <summary>
		/// Sends a T1135 form with the same SIN and birth date rules as TransmitReturn, always with
		/// payment indicator "0", to its own endpoint. It does not reset _isError16.
		/// </summary>
		public   bool TransmitT1135(String T1135Content)
		{
			TaxEngineManager engine = TaxApplication.CurrentEngineManager;
			_trsmError = "";
			_confirmCode = "";
			_isT1135 = true;
			try
			{
				String SIN = Convert.ToString(engine.GetInt("UserInfo", "SIN")).TrimEnd();

				String dob = engine.GetString("UserInfo", "DateOfBirth").TrimEnd();
				if (SIN.Length == 8 && (SIN.StartsWith("1") || SIN.StartsWith("3")))
					SIN = "0" + SIN;
				dob = dob.Insert(6, "-");
				dob = dob.Insert(4, "-");
				String taxPaymentIndicator = "0";


				// Cuts the form body from "<comm:SoftwareID>" up to the statement's closing tag,
				// which the rewritten template supplies.
				String fileContent = T1135Content.Substring(T1135Content.IndexOf("<comm:SoftwareID>"));
				fileContent = fileContent.Substring(0, fileContent.IndexOf(  "</t1135:ForeignIncomeVerificationStatement>"));
				fileContent = fileContent.Replace("        ", ""); // 8 spaces
				fileContent = fileContent.Replace("\r\n", "");


				// Reuses the T1 template by renaming its T1Return element to the T1135 statement
				// element; the namespaces it needs are already declared in FileReturnRequest.
				String FileRequest = FileReturnRequest.Replace("t1:T1Return", "t1135:ForeignIncomeVerificationStatement");
				FileRequest = FileRequest.Replace("CERT_CHECK_TAG","");
			    fileContent = String.Format(FileRequest, SIN, dob, TaxEngineManager.TAX_YEARST, taxPaymentIndicator, fileContent);

				// Uses the configured "T1135Server" property when present, otherwise the built-in
				// form service endpoint.
				String t1135Server = ApplicationStorage.GetProperty("T1135Server") ?? "https://apps.cra-arc.gc.ca/ebci/efes/frrms/ws/services/FileFormService";

				return HandleReturnStream(SendSOAPContent(t1135Server, fileContent), true);

			}
			catch (Exception e)
			{
				_trsmError = "Failed to transmit the return. Please try again or file a paper form. Reason: " + e.Message;

				if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					_trsmError = "Erreur de transmission. S.V.P essayez encore ou deposez le formulaire en papier. Raison: " + e.Message;

				return false;
			}
		}
	}
}
