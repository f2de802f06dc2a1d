/*
 * Runs the online filing steps of a wizard user control: it sends filing requests to a web
 * service, reads the XML replies, and fetches acknowledgements that are saved into a folder the
 * user picks. NM builds a request from the stored login, a transmitter block made by
 * GetTransmitterSection and an error fragment cut from an earlier response. It then reads the
 * reply into a message wrapped in DP and TP, and stores filer details in the engine settings when
 * the reply has the success shape. OnStartNetFileUpLoad loops over pending files. The
 * acknowledgement handlers call BM and pass each reply to ProcessAcknowledgement, which writes the
 * result through GetAcknowledgementPath. The other handlers switch wizard panels, recompute
 * whether Next is allowed, and save checkbox choices to settings.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Net;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Threading;

using Microsoft.Win32;

using ZenleRex.TaxEngine;


namespace A
	{
	public partial class WN : System.Windows.Forms.UserControl, KFI
		{
		// upload interface method.
		public static string NM(string uploadResponse)
			{
			// The password comes from shared settings. When it is empty, the method returns a
			// language-specific message in the same DP/TP wrapper used for server messages, and no
			// request is sent.
			string password = global::A.AE.DV.S;
			if (string.IsNullOrEmpty(password))
				{
				string missingLogin = DP;
				if (YFI.B == TaxFormLanguage.English)
					{
					missingLogin += OJ.V(482463);
					}
				else
					{
					missingLogin += OJ.V(482755);
					}
				missingLogin += TP;
				return missingLogin;
				}
			string serviceUrl = OJ.V(483039);
			string transmitterSection = GetTransmitterSection(password);
			// Both marker strings must be present in uploadResponse. If either is missing, IndexOf
			// returns -1 and Substring throws.
			string errorMessage = uploadResponse.Substring(uploadResponse.IndexOf(OJ.V(481888)));
			errorMessage = errorMessage.Substring(0, errorMessage.IndexOf(OJ.V(483181)));
			errorMessage = errorMessage.Replace(OJ.V(481866), "");
			errorMessage = errorMessage.Replace(OJ.V(481883), "");
			// NP has one fragment replaced before formatting. Its placeholders 0 to 3 receive the
			// user name, the password, the transmitter block and the cut-out error text.
			string request = string.Format(NP.Replace(OJ.V(483268), OJ.V(483291)), global::A.AE.DV.Z, password, transmitterSection, errorMessage);
			// Setting ServicePointManager.SecurityProtocol changes the process-wide default for
			// later connections, not just this request.
			if (YFI.DP())
				{
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
				}
			else
				{
				ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
				}
			// Do the request.
			HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(serviceUrl);
			// The body is encoded to UTF-8 bytes first, so ContentLength counts bytes rather than
			// characters.
			byte[] requestBytes = new UTF8Encoding().GetBytes(request);
			webRequest.Method = OJ.V(482307);
			webRequest.ContentType = OJ.V(482316);
			webRequest.Headers.Add(OJ.V(482363), OJ.V(482384));
			webRequest.AllowAutoRedirect = true;
			webRequest.ContentLength = requestBytes.Length;
			webRequest.Credentials = new NetworkCredential(global::A.AE.DV.Z, password);
			// The request stream must be written and closed before GetResponse is called, or the
			// declared ContentLength would not match what was sent.
			Stream requestStream = webRequest.GetRequestStream();
			requestStream.Write(requestBytes, 0, requestBytes.Length);
			requestStream.Close();
			HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse();
			Stream responseStream = webResponse.GetResponseStream();
			// The read buffer follows the declared length, clamped to the range 8192 to 65536. An
			// unknown length of -1 gives 8192, 20000 gives 20000, and 100000 gives 65536.
			int length = (int)webResponse.ContentLength;
			int bufferSize = 8192;
			if (length > bufferSize)
				{
				bufferSize = length > 65536 ? 65536 : length;
				}
			byte[] buffer = new byte[bufferSize];
			StringBuilder returnedData = new StringBuilder(bufferSize);
			// The body is read until Read returns 0, so the loop does not depend on ContentLength
			// being accurate.
			while ((length = responseStream.Read(buffer, 0, buffer.Length)) != 0)
				{
				returnedData.Append(Encoding.UTF8.GetString(buffer, 0, length));
				}
			webResponse.Close();
			// Get the XML and parse for error messages.
			XmlDocument doc = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched while the reply is
			// parsed.
			doc.XmlResolver = null;
			doc.LoadXml(returnedData.ToString());
			// isState is true for English. It selects the first of the two child nodes at the
			// success branch and the first of the two login-error tags further down; any other
			// language selects the second.
			bool isState = YFI.B == TaxFormLanguage.English;
			XmlNodeList TagNodeList = doc.GetElementsByTagName(OJ.V(475704));
			if (TagNodeList != null)
				{
				// Success shape: exactly one matching element that has exactly two children, one
				// for each language.
				if (TagNodeList.Count == 1)
					{
					if (TagNodeList[0].ChildNodes.Count == 2)
						{
						TagNodeList = TagNodeList[0].ChildNodes;
						TagNodeList = TagNodeList[isState ? 0 : 1].ChildNodes;
						XmlNodeList childNodes = TagNodeList[0].ChildNodes;
						string requestResult = DP + childNodes[0].InnerText;
						requestResult += OJ.V(474714);
						// When the chosen language node has a second child holding two single-text
						// nodes, the balance text inside the message is replaced by a formatted
						// string built from the pay value and the balance value.
						if (TagNodeList.Count == 2)
							{
							childNodes = TagNodeList[1].ChildNodes;
							if (childNodes.Count == 2)
								{
								XmlNodeList childNodesofBalance = childNodes[0].ChildNodes;
								XmlNodeList childNodesofPay = childNodes[1].ChildNodes;
								if (childNodesofBalance.Count == 1)
									{
									if(childNodesofPay.Count == 1)
										{
										requestResult = requestResult.Replace(childNodesofBalance[0].InnerText, string.Format(OJ.V(475807), childNodesofPay[0].InnerText, childNodesofBalance[0].InnerText));
										}
									}
								}
							}
						requestResult += TP;
						// The filer string is built from up to three elements. Each one is used
						// only when exactly one match exists, and missing parts leave it shorter.
						string filer = "";
						TagNodeList = doc.GetElementsByTagName(OJ.V(475496));
						if (TagNodeList != null && TagNodeList.Count == 1)
							{
							filer = TagNodeList[0].InnerText;
							}
						TagNodeList = doc.GetElementsByTagName(OJ.V(475547));
						if (TagNodeList != null)
							{
							if (TagNodeList.Count == 1)
								{
								filer = filer + OJ.V(48577) + TagNodeList[0].InnerText;
								}
							}
						TagNodeList = doc.GetElementsByTagName(OJ.V(475600));
						if (TagNodeList != null && TagNodeList.Count == 1)
							{
							filer += TagNodeList[0].InnerText;
							}
						// Settings are written only when the filer string is longer than 4
						// characters. The filer text and a timestamp are saved, and a flag is set
						// to 1 when another setting equals a given value.
						if (filer.Length > 4)
							{
							// We've got the required data.
							YFI.NV.QZ(OJ.V(12589), OJ.V(12600), filer);
							DateTime dt = DateTime.Now;
							// The timestamp uses the machine's short date and time formats, so its
							// text changes with the current culture.
							string dtString = dt.ToShortDateString() + OJ.V(8182) + dt.ToShortTimeString();
							YFI.NV.QZ(OJ.V(12589), OJ.V(12625), dtString);
							if (YFI.NV.RU(OJ.V(12589), OJ.V(14614)).Equals(OJ.V(14625)))
								{
								YFI.NV.QZ(OJ.V(12589), OJ.V(14083), 1);
								}
							}
						// The message is returned whether or not the filer details were saved.
						return requestResult;
						}
					}
				}
			// Second shape: exactly one element of a different tag. The three filer elements are
			// then read from index 0 without a count check, so each one must exist.
			TagNodeList = doc.GetElementsByTagName(OJ.V(479915));
			if (TagNodeList != null)
				{
				if (TagNodeList.Count == 1)
					{
					string filerDetails = "";
					TagNodeList = doc.GetElementsByTagName(OJ.V(475496));
					filerDetails = TagNodeList[0].InnerText;
					TagNodeList = doc.GetElementsByTagName(OJ.V(475547));
					filerDetails = filerDetails + OJ.V(18426) + TagNodeList[0].InnerText;
					TagNodeList = doc.GetElementsByTagName(OJ.V(475600));
					filerDetails = filerDetails + OJ.V(18426) + TagNodeList[0].InnerText;
					DateTime received = DateTime.Now;
					string receivedString = received.ToShortDateString() + OJ.V(8182) + received.ToShortTimeString();
					filerDetails = filerDetails + OJ.V(479958) + receivedString;
					// VM receives the node list from the last lookup, which is the third filer
					// tag, not the list matched above.
					return VM(TagNodeList, filerDetails, null);
					}
				}
			// Any number of matches of this tag sends the whole list to IM.
			TagNodeList = doc.GetElementsByTagName(OJ.V(475339));
			if (TagNodeList != null)
				{
				if (TagNodeList.Count != 0)
					{
					return IM(TagNodeList);
					}
				}
			// Is this a login error.
			TagNodeList = doc.GetElementsByTagName(OJ.V(480005));
			// When the login-error tag is present, the lookup switches to the language-specific
			// message tag. Otherwise TagNodeList keeps the login-error lookup result.
			if (TagNodeList != null && TagNodeList.Count != 0)
				{
				if (isState)
					{
					TagNodeList = doc.GetElementsByTagName(OJ.V(480036));
					}
				else
					{
					TagNodeList = doc.GetElementsByTagName(OJ.V(480077));
					}
				}
			// Final fallback: the text of the first child of the first node in whichever list was
			// selected last, wrapped in DP and TP.
			XmlNodeList NexusXmlTags = TagNodeList[0].ChildNodes;
			return DP + NexusXmlTags[0].InnerText + TP;
			}

		/// <summary>
		/// Collects transmitter fields from the engine settings and fills the EP template with
		/// eight values in this order: password, user name, company, company id, extension, phone,
		/// firm and contact. Five fragments are then removed from the formatted text.
		/// </summary>
		private static string GetTransmitterSection(string password)
			{
			TaxEngineManager settings = YFI.NV;
			string company = settings.RU(OJ.V(41551), OJ.V(480371));
			string companyId = "";
			// companyId is filled only when the setting is nonzero and YFI.S.W is exactly 8
			// characters; otherwise it stays empty.
			if((int)settings.MU(OJ.V(395897), OJ.V(395906)) != 0)
				{
				if(YFI.S.W.Length == 8)
					{
					companyId = YFI.S.W;
					}
				}
			string extension = "";
			string telno = "";
			if(settings.GU(OJ.V(41551), OJ.V(358892)) != 0)
				{
				extension = OJ.V(367);
				string userData = settings.RU(OJ.V(41551), OJ.V(358905));
				// An 8-character number gets a separator inserted at index 6 first, then at index
				// 4, so the earlier position stays valid. For example, 12345678 becomes 1234,
				// separator, 56, separator, 78.
				if(userData.Length == 8)
					{
					userData = userData.Insert(6, OJ.V(18426));
					telno = userData.Insert(4, OJ.V(18426));
					}
				}
			string firmName = settings.RU(OJ.V(41551), OJ.V(358878));
			// An empty firm name, or one equal to the placeholder value, is replaced by a default
			// string. The contact name below follows the same rule.
			if(firmName.Length == 0 || firmName.Equals(OJ.V(10540)))
				{
				firmName = OJ.V(13812);
				}
			string contactName = settings.RU(OJ.V(41551), OJ.V(358885));
			if(contactName.Length == 0 || contactName.Equals(OJ.V(10540)))
				{
				contactName = OJ.V(13812);
				}
			return string.Format(EP, password, global::A.AE.DV.Z, company, companyId, extension, telno, firmName, contactName).Replace(OJ.V(483372), "").Replace(OJ.V(483508), "").Replace(OJ.V(483664), "").Replace(OJ.V(483824), "").Replace(OJ.V(484012), "");
			}

		private void OnClaimsCellClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
			{
			// Each click opens a new modeless form; no reference to it is kept.
			AG claimsForm = new AG();
			claimsForm.Show();
			}

		private void ReportUploadStatus(string message)
			{
			}

		private void OnStartNetFileUpLoad(object sender, System.EventArgs e)
			{
			try
				{
				// Each entry's value in YP is the PIN passed to OM. The confirmation and error
				// fragments cut from OM's result are formatted into NP with the user name and RL,
				// then sent by BM to the endpoint taken from the shared settings.
				this.Cursor = Cursors.WaitCursor;
				int count = 0;
				foreach(DictionaryEntry file in YP)
					{
					this.PN.Text = OJ.V(484204);

					string netfilePin = file.Value.ToString();
					string uploadContent = OM(netfilePin);
					string intRequestError = uploadContent;
					// The confirmation and error markers must both appear in the content returned
					// by OM, otherwise Substring throws and the catch below ends the loop.
					string confirmation = intRequestError.Substring(intRequestError.IndexOf(OJ.V(481804)));
					confirmation = confirmation.Substring(0, confirmation.IndexOf(OJ.V(481835)));
					confirmation = confirmation.Replace(OJ.V(481866), "");
					confirmation = confirmation.Replace(OJ.V(481883), "");
					string intRequestErrorMsg = uploadContent.Substring(uploadContent.IndexOf(OJ.V(481888)));
					intRequestErrorMsg = intRequestErrorMsg.Substring(0, intRequestErrorMsg.IndexOf(OJ.V(481923)));
					intRequestErrorMsg = intRequestErrorMsg.Replace(OJ.V(481866), "");
					intRequestErrorMsg = intRequestErrorMsg.Replace(OJ.V(481883), "");
					string encodedValidationmessage = string.Format(NP, global::A.AE.DV.Z, this.RL, confirmation, intRequestErrorMsg);
					string validationMessage = global::A.AE.DV.EP.Replace(OJ.V(481952), "");
					// PM handles the server reply for the file identified by the entry key, and
					// leaves its status text in PN.
					this.PM(BM(validationMessage, encodedValidationmessage), file.Key.ToString());	// for each file we are uploading.
					string srcebkRet = this.PN.Text;
					// Each status goes into the next grid row by position, so YP must be
					// enumerated in the same order as the rows of GB.
					GB.Rows[count++].Cells[OJ.V(484213)].Value = srcebkRet;
					// DoEvents lets the grid repaint between files. Sleep then blocks the UI
					// thread for 2.5 seconds per file.
					System.Windows.Forms.Application.DoEvents();
					Thread.Sleep(2500);
					}
				this.Cursor = Cursors.Default;
				}
			catch (System.Exception ex)
				{
				// Any exception stops the remaining files. The cursor is restored and the message
				// appears in both PN and a message box.
				this.Cursor = Cursors.Default;
				this.PN.Text = ex.Message;
				MessageBox.Show(ex.Message);
				}
			}

		private void OnContinueOnNetFile(object sender, System.EventArgs e)
			{
			// MP blocks repeated clicks. It is set only after FL passes and is cleared again by
			// OnMouseLeaveBand.
			if(MP)
				{
				return;
				}
			// Do we have all the required information.
			if(FL() == false)
				{
				MessageBox.Show(OJ.V(473407), OJ.V(472070), MessageBoxButtons.OK);
				return;
				}
			MP = true;
			CU.Text = global::A.AE.DV.R;
			this.MG();
			}

		private void OnMouseLeaveBand(object sender, EventArgs e)
			{
			MP = false;
			}

		private void OnUploadOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnLoginOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnAccountOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnFileOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnTransmitOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnFormNumberChanged(object sender, System.EventArgs e)
			{
			if(this.BY.Text.Length >= 8)
				{
				this.YY.Enabled = true;
				}
			}

		/// <summary>
		/// Returns true on every path except a missing status node. finished becomes true when the
		/// status starts with the marker or when no id node is found; otherwise it stays false so
		/// the caller can ask for another acknowledgement.
		/// </summary>
		private bool ProcessAcknowledgement(string response, out bool finished)
			{
			finished = false;
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.LoadXml(response);
			XmlNamespaceManager namespaces = new XmlNamespaceManager(doc.NameTable);
			namespaces.AddNamespace(OJ.V(484255), OJ.V(484270));
			namespaces.AddNamespace(OJ.V(484255), OJ.V(484270));
			namespaces.AddNamespace(OJ.V(484353), OJ.V(484360));
			namespaces.AddNamespace(OJ.V(484425), OJ.V(484432));
			namespaces.AddNamespace(OJ.V(484515), OJ.V(484522));
			namespaces.AddNamespace(OJ.V(484613), OJ.V(484618));
			namespaces.AddNamespace(OJ.V(484707), OJ.V(484716));
			namespaces.AddNamespace(OJ.V(484761), OJ.V(484770));
			XmlNode statusNode = doc.SelectSingleNode(OJ.V(484863), namespaces);
			if(statusNode == null)
				{
				MessageBox.Show(OJ.V(484960));
				return false;
				}
			string status = statusNode.InnerText;
			if(status.StartsWith(OJ.V(485168)))
				{
				// The text after the first six characters is parsed as an integer. Code 254 ends
				// the loop silently, any other code is shown, and non-numeric text makes Convert
				// throw to the caller's catch.
				if(Convert.ToInt32(status.Substring(6).Trim()) != 254)
					{
					MessageBox.Show(OJ.V(485181) + status.Substring(6).Trim());
					}
				finished = true;
				return true;
				}
			// The same named encoding is used for the XML writer and for the file written below,
			// so the bytes decode consistently.
			Encoding encoding = Encoding.GetEncoding(OJ.V(474471));
			XmlDocument acknowledgement = new XmlDocument();
			acknowledgement.XmlResolver = null;
			// A fixed prefix followed by the inner XML of the status node is parsed as a separate
			// document.
			acknowledgement.Load(new StringReader(OJ.V(485262) + statusNode.InnerXml));
			XmlSerializer serializer = new XmlSerializer(acknowledgement.GetType());
			MemoryStream stream = new MemoryStream();
			CustomXmlTextWriter writer = new CustomXmlTextWriter(stream, encoding);
			writer.Indentation = 8;
			writer.Formatting = System.Xml.Formatting.Indented;
			XmlSerializerNamespaces serializerNamespaces = new XmlSerializerNamespaces();
			serializerNamespaces.Add(OJ.V(484255), OJ.V(484270));
			serializerNamespaces.Add(OJ.V(484353), OJ.V(484360));
			serializerNamespaces.Add(OJ.V(484425), OJ.V(484432));
			serializerNamespaces.Add(OJ.V(484515), OJ.V(485349));
			serializerNamespaces.Add(OJ.V(484613), OJ.V(485440));
			serializerNamespaces.Add(OJ.V(484761), OJ.V(485529));
			// The acknowledgement is serialized into the memory stream with an indentation of 8
			// and the listed namespace prefixes.
			serializer.Serialize(writer, acknowledgement, serializerNamespaces);
			XmlNode idNode = acknowledgement.SelectSingleNode(OJ.V(485622), namespaces);
			if(idNode == null)
				{
				MessageBox.Show(OJ.V(485766));
				finished = true;
				return true;
				}
			// The file name is made of the user name, the acknowledgement id and a fixed suffix.
			string fileName = global::A.AE.DV.Z + idNode.InnerText + OJ.V(485835);
			string filePath = GetAcknowledgementPath(XY.Text + OJ.V(62578), fileName);
			// FileMode.Create overwrites an acknowledgement that was saved earlier under the same
			// name.
			StreamWriter sw = new StreamWriter(new FileStream(filePath, FileMode.Create, FileAccess.Write, FileShare.ReadWrite), encoding);
			stream = (MemoryStream)writer.BaseStream;
			sw.Write(encoding.GetString(stream.ToArray()));
			sw.Flush();
			sw.Close();
			// GY is notified of each saved file by name.
			GY.GP(fileName);
			return true;
			}

		/// <summary>
		/// Resolves folder plus fileName and throws IOException unless the result lies strictly
		/// inside folder. For example, folder C:\Acks with the name ..\x.xml resolves to C:\x.xml,
		/// which does not start with C:\Acks\, so it throws.
		/// </summary>
		private static string GetAcknowledgementPath(string folder, string fileName)
			{
			string baseFolder = Path.GetFullPath(folder);
			// A trailing separator is added so that C:\Acks does not count as a prefix of
			// C:\AcksOld\.
			if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()) && !baseFolder.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
				{
				baseFolder += Path.DirectorySeparatorChar;
				}
			string fullPath = Path.GetFullPath(folder + fileName);
			// The check ignores case. An equal length means the name resolved to the folder
			// itself, which is also rejected.
			if (!fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase) || fullPath.Length == baseFolder.Length)
				{
				throw new IOException(fileName);
				}
			return fullPath;
			}

		private void OnRetrieveAcknowledgements(object sender, System.EventArgs e)
			{
			try
				{
				this.Cursor = Cursors.WaitCursor;
				bool finished = false;
				// Requests repeat until ProcessAcknowledgement sets finished or the user answers
				// No. The request is HP filled with the user name and RL, followed by GP.
				while(!finished)
					{
					string serviceUrl = global::A.AE.DV.R.Replace(OJ.V(481952), "");
					string request = string.Format(HP, global::A.AE.DV.Z, this.RL) + this.GP;
					this.ProcessAcknowledgement(BM(serviceUrl, request), out finished);
					if(!finished)
						{
						if(MessageBox.Show(OJ.V(485844), OJ.V(359276), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
							{
							finished = true;
							}
						}
					}
				this.Cursor = Cursors.Default;
				}
			catch (System.Exception)
				{
				// Any failure, including a rejected path or a network error, shows the same dialog
				// naming a file built from the folder text.
				string validateFilename = XY.Text + OJ.V(485913);
				MessageBox.Show(OJ.V(485989) + validateFilename, OJ.V(486145), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.Cursor = Cursors.Default;
				}
			}

		private void OnRetrieveAcknowledgement(object sender, System.EventArgs e)
			{
			try
				{
				this.Cursor = Cursors.WaitCursor;
				string serviceUrl = global::A.AE.DV.R.Replace(OJ.V(481952), "");
				// Fetches the acknowledgement for the single form number typed in BY through the
				// XP template. The finished result is not used.
				string request = string.Format(HP, global::A.AE.DV.Z, this.RL) + string.Format(this.XP, this.BY.Text);
				bool finished = false;
				this.ProcessAcknowledgement(BM(serviceUrl, request), out finished);
				this.Cursor = Cursors.Default;
				}
			catch (System.Exception)
				{
				string validateFilename = XY.Text + OJ.V(485913);
				MessageBox.Show(OJ.V(485989) + validateFilename, OJ.V(486145), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				this.Cursor = Cursors.Default;
				}
			}

		#region private void OnBrowseDesktop(object sender, System.EventArgs e)
		private void OnBrowseDesktop(object sender, System.EventArgs e)
			{
			// The dialog opens at the current folder text. A confirmed choice is copied to both XY
			// and GY.BP.
			this.CY.SelectedPath = XY.Text;
			if (this.CY.ShowDialog() == DialogResult.OK)
				{
				XY.Text = this.CY.SelectedPath;
				GY.BP = XY.Text;
				}
			this.CY.Dispose();
			}
		#endregion private void OnBrowseDesktop(object sender, System.EventArgs e)

		#region private void OnClearDesktop(object sender, System.EventArgs e)
		private void OnClearDesktop(object sender, System.EventArgs e)
			{
			// Restores the default folder and text, and clears GY.YP.
			this.IY.Text = global::A.AE.DV.R;
			XY.Text = global::A.AE.DV.XP;
			GY.YP = false;
			GY.BP = XY.Text;
			}
		#endregion private void OnClearDesktop(object sender, System.EventArgs e)

		private void OnSettingsHelp(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			if(YFI.B == TaxFormLanguage.English)
				{
				Help.ShowHelp(this, OJ.V(486186));
				}
			else
				{
				Help.ShowHelp(this, OJ.V(486269));
				}
			}
		private void OnNetFileHelp(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			if(YFI.B == TaxFormLanguage.English)
				{
				Help.ShowHelp(this, OJ.V(486352));
				}
			else
				{
				Help.ShowHelp(this, OJ.V(486467));
				}
			}
		private void OnStateNetFileHelp(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			Help.ShowHelp(this, OJ.V(486467));
			}
		private void OnFilingMethodChanged(object sender, System.EventArgs e)
			{
			// When HS is checked, the XS panel is moved and shown and Next follows
			// SelectStatusToActivateNext. Otherwise YS is shown and Next is always enabled.
			L = this.HS.Checked;
			this.XN.IsActive = (!L);
			if(L)
				{
				this.YS.Visible = false;
				this.XS.Location = new System.Drawing.Point(3, 120);
				this.XS.Visible = true;
				this.RP.EnableNextButton = this.SelectStatusToActivateNext;
				}
			else
				{
				this.YS.Visible = true;
				this.XS.Visible = false;
				this.RP.EnableNextButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
				}
			WL();
			}

		#region private Crownwood.Magic.Controls.WizardControl.Status SelectStatusToActivateNext
		/// <summary>
		/// This getter has side effects: when the setting is at most 2, it hides ZB and unchecks HB
		/// and EB. It returns No when both JS and AS are unchecked. Otherwise it returns Yes when
		/// the setting is at most 2, when HB is checked together with any of BB, SB or YB, or when
		/// EB is checked; every other case returns No.
		/// </summary>
		private Crownwood.Magic.Controls.WizardControl.Status SelectStatusToActivateNext
			{
			get
				{
				if(!this.JS.Checked)
					{
					if(!AS.Checked)
						{
						return Crownwood.Magic.Controls.WizardControl.Status.No;
						}
					}
				if(YFI.NV.MU(OJ.V(8137), OJ.V(25532)) <= 2d)
					{
					ZB.Visible = false;
					this.HB.Checked = EB.Checked = false;
					return Crownwood.Magic.Controls.WizardControl.Status.Yes;
					}
				ZB.Visible = true;
				if(this.HB.Checked)
					{
					if(this.BB.Checked || this.SB.Checked || this.YB.Checked)
						{
						return Crownwood.Magic.Controls.WizardControl.Status.Yes;
						}
					}
				if(EB.Checked)
					{
					return Crownwood.Magic.Controls.WizardControl.Status.Yes;
					}
				return Crownwood.Magic.Controls.WizardControl.Status.No;
				}
			}
		#endregion private Crownwood.Magic.Controls.WizardControl.Status SelectStatusToActivateNext

		private void OnOptionalFilesHelp(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			Help.ShowHelp(this, OJ.V(486582));
			}

		private void OnSummaryOptionChanged(object sender, System.EventArgs e)
			{
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnLocalOptionChanged(object sender, System.EventArgs e)
			{
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnLocalityOptionChanged(object sender, System.EventArgs e)
			{
			WL();
			}

		private void OnSchoolOptionChanged(object sender, System.EventArgs e)
			{
			// UB follows the enabled state of HB, not whether HB is checked.
			UB.Enabled = this.HB.Enabled;
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnCountyOptionChanged(object sender, System.EventArgs e)
			{
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnTransitOptionChanged(object sender, System.EventArgs e)
			{
			((System.Windows.Forms.Control)this.HN).Enabled = this.BB.Checked;
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnDistrictOptionChanged(object sender, System.EventArgs e)
			{
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		private void OnCountryOptionChanged(object sender, System.EventArgs e)
			{
			this.RP.EnableNextButton = this.SelectStatusToActivateNext;
			}

		#region public StringCollection TD
		/// <summary>
		/// Returns the control's own collection object, not a copy, so changes made by callers
		/// affect the control.
		/// </summary>
		public StringCollection TD
			{
			get
				{
				return this.U;
				}
			}
		#endregion public StringCollection TD

		#region public StringCollection KD
		public StringCollection KD
			{
			get
				{
				return this.S;
				}
			}
		#endregion public StringCollection KD

		private void OnPrintSummary(object sender, System.EventArgs e)
			{
			this.FB.ShowPrintDialog();
			}

		#region Upload Control private void RightSideController(object sender, System.EventArgs e)
		private void RightSideController(object sender, System.EventArgs e)
			{
			}
		#endregion Upload Control private void RightSideController(object sender, System.EventArgs e)

		private void PrintTaxSummary(object sender, System.EventArgs e)
			{
			LU dlg = new LU(OJ.V(25741), "");
			dlg.ShowDialog();
			}

		private void OnScheduleOptionChanged(object sender, System.EventArgs e)
			{
			// The box and option letters are the characters at index 6 and 7 of the checkbox name,
			// so a name of abcdef3B gives box 3 and option B. Names shorter than 8 characters
			// throw.
			CheckBox cb = sender as CheckBox;
			string box = cb.Name.Substring(6,1);
			string check = cb.Name.Substring(7,1);
			string storage = YFI.NV.RU(OJ.V(486645), OJ.V(486658) + box);
			// The stored string holds one letter per checked option. Checking appends a letter
			// only if it is absent; unchecking removes every occurrence of it.
			if(cb.Checked)
				{
				if(storage.Contains(check) == false)
					{
					storage = storage + check;
					}
				}
			else
				{
				if(storage.Contains(check))
					{
					storage = storage.Replace(check, "");
					}
				}
			YFI.NV.QZ(OJ.V(486645), OJ.V(486658) + box, storage);
			}

		private void OnMyAccountInfo(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			GH accountForm = new GH();
			// The form's O value is chosen by the current language before the dialog opens
			// modally.
			if(YFI.B == TaxFormLanguage.English)
				{
				accountForm.O = OJ.V(486669);
				}
			else
				{
				accountForm.O = OJ.V(486716);
				}
			accountForm.ShowDialog(this);
			}

		private void OnNetFileAccountInfo(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
			{
			GH accountForm = new GH();
			if(YFI.B == TaxFormLanguage.English)
				{
				accountForm.O = OJ.V(486763);
				}
			else
				{
				accountForm.O = OJ.V(486808);
				}
			accountForm.ShowDialog(this);
			}

		/// <summary>
		/// Clean-up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
			{
			if (disposing)
				{
				// KP is disposed only on an explicit Dispose call, not when disposing is false.
				if (KP != null)
					{
					KP.Dispose();
					}
				}
			base.Dispose(disposing);
			}
		}
	}
