/*
 * Drives the sheet for electronically filing the T1135. It shows whether the form was already
 * filed, and it enables Transmit only after the confirmation box is ticked and the terms page has
 * been opened. On Transmit it runs a duplicate check, then validation, then XML generation and the
 * CRA web-service call, in that order. All filing state is read from
 * TaxApplication.CurrentEngineManager under the T1135 table, so the status label and the duplicate
 * check see the same values. Validation errors and the service's reply are parsed from HTML into
 * the _webErrorMsg text view.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Text;
using Foundation;
using AppKit;
using CoreGraphics;

using BarCode;
using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;
using MacFormsManager;

namespace ElbeNor
{
	[Register("File1035")]
	public partial class File1035 : NSWindowController
	{
		/// <summary>
		/// Assigned by whoever opens the window; PrintPress calls it with no null check, so it must
		/// be set before Print is pressed.
		/// </summary>
		public PrintHelperView _printHelperView { get; set; }
		/// <summary>
		/// Set once the terms link has been opened and never cleared, so Transmit needs both this
		/// flag and the confirmation tick.
		/// </summary>
		bool _linkTermsCondClicked = false;
		string _termAndCondURL = "http://www.netfile.gc.ca/ws-tc-eng.html";

		public File1035() : base("File1035")
		{
		}

		#region View and Control Initialization
		public File1035(IntPtr handle) : base(handle)
		{
			
		}

		/// <summary>
		/// Outlets are connected by the time AwakeFromNib runs, so Init can touch the button and
		/// the status label here.
		/// </summary>
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();
			Init();
		}

		void Init()
		{
			// Transmit starts disabled; only ConfirmCheck or LinkButtonPress can enable it.
			_trsmtBnt.Enabled = false;
			UpdateStatus();
		}
		#endregion
		private void UpdateStatus()
		{
			string conf = TaxApplication.CurrentEngineManager.GetString("T1135", "Confirmation");
			string date = TaxApplication.CurrentEngineManager.GetString("T1135", "FileTime");

			// A confirmation shorter than four characters, such as an empty string, counts as not
			// filed; otherwise the stored date and number are shown.
			if (conf.Length < 4)
				_transsStatus.StringValue = " Not filed yet";
			else
				_transsStatus.StringValue = " Filing date: " + date + " CRA Confirmation number: " + conf;
		}
		TaxEngineManager taxEngine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}
		public void ShowModal(NSWindow NewParent)
		{
			// BeginSheet attaches the window to the parent, then RunModalForWindow blocks the
			// caller until ClosePress calls StopModal.
			NSApplication.SharedApplication.BeginSheet(Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow(Window);
		}
		/// <summary>
		/// Returns true only when the form carries a confirmation, is not marked amended, and the
		/// user answers No; TransmitClick then stops. An amend value starting with Y skips the
		/// prompt, so an amended form is sent over an existing confirmation.
		/// </summary>
		private bool ISFiled()
		{
			string conf = TaxApplication.CurrentEngineManager.GetString("T1135", "Confirmation");
			string date = TaxApplication.CurrentEngineManager.GetString("T1135", "FileTime");
			string amend = TaxApplication.CurrentEngineManager.GetString("T1135", "amend");
			if (conf.Length < 4 || amend.StartsWith("Y"))
				return false;

			string msg = "";
			string title = "";
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
			{
				title = "Deuxième dépôt";
				msg += "Ce T1135 a déjà été déposé:\r\n" +
					   "    date de dépôt: " + date + "\r\n" +
					   "    Numéro de confirmation de l'ARC: " + conf + "\r\n\r\n" +
					   "Continuer?";

			}
			else
			{
				title = "Duplicate filing";
				msg += "This T1135 was already filed:\r\n" +
					   "    filing date: " + date + "\r\n" +
					   "    CRA Confirmation number: " + conf;
				msg += "\r\n\r\nIf you already filed this T1135, then you need to file an amended form. Tick the amended box on above the Identification section of the T1135 form.\r\n\r\nContinue anyway?";
			}

			// Yes means continue anyway, so it yields false and the transmission goes on.
			if(Utilities.ShowMessage(Window, msg, title, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				return false;

			return true;
		}

		/// <summary>
		/// Returns true when the engine's T1135 validation gives no messages; otherwise each
		/// message becomes a list item in a page wrapped by HTMLmessageHeader and HTMLmessageTail,
		/// which is parsed and shown.
		/// </summary>
		private bool ValidateForm()
		{
			TaxEngineManager taxEngine = TaxApplication.CurrentEngineManager;
			NetfileEfileHandlerInterface netFileHandler = taxEngine.NetfileEfileHandler;
			StringCollection messages = netFileHandler.ValidateT1135();

			if (messages.Count == 0)
				return true;


			bool isEnglish = ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH;
			string Message = HTMLmessageHeader;

			Message += "<span class=\"style1\">" + (isEnglish ? "The T1135's content is not valid. Correct the following errors and try again:" : "Le contenu du T1135 n'est pas valide. Corrigez les erreurs suivantes et essayez de nouveau:")
				+ "</span>";
			Message += "</p><ul>";

			foreach (string s in messages)
			{
				Message += "<li>" + s + "</li>";
			}
			Message += "</p></ul>";
			Message += HTMLmessageTail;
			NSData d = NSData.FromString(Message);
			NSDictionary dict;
			NSAttributedString nsInfo = new NSAttributedString(d, new NSUrl("/"), out dict);

			// InsertText inserts at the text view's current selection rather than setting its
			// whole contents.
			_webErrorMsg.InsertText(nsInfo);

			return false;
		}

		#region Events
		/// <summary>
		/// Undoes ShowModal: ends the modal loop, detaches the sheet, then hides the window.
		/// </summary>
		partial void ClosePress(NSObject sender)
		{
			NSApplication.SharedApplication.StopModal();
			NSApplication.SharedApplication.EndSheet(Window);
			Window.OrderOut(sender);
		}
		partial void ConfirmCheck(NSObject sender)
		{
			// Unticking the box disables Transmit again; ticking it enables Transmit only if the
			// terms link was already opened.
			_trsmtBnt.Enabled = _confirmCheck.State == NSCellStateValue.On && _linkTermsCondClicked;
		}

		partial void LinkButtonPress(NSObject sender)
		{
			Process.Start(_termAndCondURL);
			// The flag is set before the recheck below, so a box that is already ticked enables
			// Transmit at once.
			_linkTermsCondClicked = true;
			_trsmtBnt.Enabled = _confirmCheck.State == NSCellStateValue.On && _linkTermsCondClicked;
		}

		partial void PrintPress(NSObject sender)
		{
			_printHelperView.PrintT1135();
		}

		/// <summary>
		/// The duplicate check runs before validation, so a user who declines to refile never sees
		/// validation errors.
		/// </summary>
		partial void TransmitClick(NSObject sender)
		{
			if (ISFiled())
				return;

			if (!ValidateForm())
				return;

			TaxEngineManager taxEngine = TaxApplication.CurrentEngineManager;

			string tranMsg = "";

			try
			{
				TaxFormProcessor.IsMAC = true;
				NetfileEfileHandlerInterface netFileHandler = taxEngine.NetfileEfileHandler;
				string xmlDoc = netFileHandler.GenT1135XMLNetFile();

				CRAWebServiceHandler CraWSHandler = new CRAWebServiceHandler();
				// The handlers are attached before TransmitT1135 is called. On completion, a
				// non-empty TransmissionException is shown in place of CraMessage, and the status
				// label is refreshed from the engine.
				CraWSHandler.TasKCompleted += (CRAWebServiceHandler hdlr) => {
					{
						if (CraWSHandler.TransmissionException.Length > 0)
							tranMsg = CraWSHandler.TransmissionException;
						else
							tranMsg = CraWSHandler.CraMessage;

						System.Text.Encoding srcCodePage = System.Text.Encoding.Default;
						System.Text.Encoding outCodePage = System.Text.Encoding.UTF8;

						// The text is converted from the platform default encoding to UTF-8, and
						// any ISO-8859-1 in it is rewritten as UTF-8 before it is parsed as HTML.
						byte[] bytes = System.Text.Encoding.Convert(srcCodePage, outCodePage, srcCodePage.GetBytes((tranMsg)));
						tranMsg = outCodePage.GetString(bytes);

						tranMsg = tranMsg.Replace("ISO-8859-1", "UTF-8");
						NSData d = NSData.FromString(tranMsg);
						NSDictionary dict;
						NSAttributedString nsInfo = new NSAttributedString(d, new NSUrl("/"), out dict);
						_webErrorMsg.InsertText(nsInfo);
						UpdateStatus();
					}
				};
				// Handles failures that the handler raises through its event; the catch below
				// handles exceptions thrown while building or starting the request.
				CraWSHandler.TaskException += (string exception) => {
					string msg = "Failed to transmit the T1135. Please try again or file a paper form. Reason: " + exception;
					if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
						msg = "Erreur de transmission. S.V.P essayez encore ou deposez le formulaire en papier. Raison: " + exception;

					Utilities.ShowMessage(Window, msg, "Zenlerex", MessageBoxButtons.OK, MessageBoxIcon.Error);
				};
				CraWSHandler.TransmitT1135(xmlDoc);
			}
			catch (Exception ee)
			{
				string msg = "Failed to transmit the T1135. Please try again or file a paper form. Reason: " + ee.Message;
				if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
					msg = "Erreur de transmission. S.V.P essayez encore ou deposez le formulaire en papier. Raison: " + ee.Message;

				Utilities.ShowMessage(Window, msg, "Zenlerex", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// Shared page start: it declares ISO-8859-1, defines classes style1 to style5, and leaves
		/// a style2 paragraph open for HTMLmessageTail to close.
		/// </summary>
		public static string HTMLmessageHeader = "<!DOCTYPE html PUBLIC \"-//W3C//DTD XHTML 1.0 Transitional//EN\" \"http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd\">" +
			"<html xmlns=\"http://www.w3.org/1999/xhtml\"><head>" +
			"<meta http-equiv=\"Content-Type\" content=\"text/html; charset=ISO-8859-1\" />" +
			"<title>Untitled Document</title><style type=\"text/css\">" +
			"<!--.style1 {font-size: 14px;font-weight: bold;color: #0000CC;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style2 {font-size: 14px;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style3 {font-size: 16px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style4 {font-size: 16px;font-weight: bold;color: #FF0000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			".style5 {font-size: 12px;font-weight: bold;color: #000000;font-family: Verdana, Arial, Helvetica, sans-serif;}" +
			"--></style></head><body><p class=\"style2\">";

		public static string HTMLmessageTail = "</p></body></html>";
	}
}
