/*
 * Prints tax return pages through AppKit by acting as the view behind an NSPrintOperation. Print,
 * PrintT1135 and PrintForm each fill tmpPrintList with form file paths or "$CND_n" markers plus a
 * parallel tmpRows array, then run the operation. AppKit then asks KnowsPageRange for the page
 * count, calls RectForPage to load the matching TaxFormPage as a subview, and calls DrawRect to
 * render it with footers, page numbers and PDF417 barcodes. A handler registered in the
 * constructor draws a diagonal duplicate or T1135 watermark. The page index, current form and
 * several static flags are shared state, so RectForPage must prepare a page before DrawRect draws
 * it.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using Foundation;
using AppKit;
using CoreGraphics;
using System.Text;
using ZenleRex;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;
using ZenleRex.Forms;
using BarCode;

namespace ElbeNor
{
	[Register("PrintHelperView")]
	public class PrintHelperView : NSView
	{
		#region Private Variables
		/// <summary>
		/// Page geometry in points, matching the width and height passed to each TaxFormPage.
		/// Footer text is placed relative to HardBottom, and right-aligned text is placed relative
		/// to HardRight.
		/// </summary>
		static float HardBottom = 760F;
		static float HardWidth = 554F;
		static float HardHeight = 760F;
		static float HardRight = 554F;
		/// <summary>
		/// The page currently loaded by SetCurrentPage. Its print context is where barcodes and
		/// footer text are drawn.
		/// </summary>
		TaxFormPage _currentForm;
		/// <summary>
		/// Parallel to tmpPrintList: tmpRows[i] is the row passed to the TaxFormPage built for
		/// tmpPrintList[i]. It is -1 for fixed pages, markers and condensed pages.
		/// </summary>
		int[] tmpRows;
		/// <summary>
		/// Ordered page list, one entry per printed page. Each entry is either a form path relative
		/// to Support/Forms/ or a "$CND_n" index into _condensedForms.
		/// </summary>
		StringCollection tmpPrintList;
		/// <summary>
		/// Condensed form collections built by ResolveFormList or ResolveQCFormList. A non-null
		/// value also changes how AddPageRequiredText remaps the page index.
		/// </summary>
		ArrayList _condensedForms;
		/// <summary>
		/// Set by SetCurrentPage for the first five pages when barcodes apply. It decides whether
		/// provincial touch-up runs and which index remap AddPageRequiredText uses.
		/// </summary>
		bool _needsTouchUp;
		/// <summary>
		/// Records that the jacket barcode was drawn on page index 0. The SFD barcode on page index
		/// 1 depends on it.
		/// </summary>
		bool _printed2DOnJaket;
		#endregion
		/// <summary>
		/// Always reads the application's current engine manager, so it reflects whatever return is
		/// active at the moment of the call.
		/// </summary>
		TaxEngineManager taxEngine
		{
			get { return TaxApplication.CurrentEngineManager; }
		}
		#region Constructors

		private NSPrintOperation MyPrinter = null;
		bool _printWaterMark = false;

		// Called when created from unmanaged code
		public PrintHelperView(IntPtr handle) : base(handle)
		{
			// The view keeps one fixed page size. Each loaded form is laid out at the same size.
			SetFrameSize(new CGSize(HardWidth, HardHeight));
			SingleForm = false;
			// Runs whenever a page raises the watermark event. Nothing is drawn for record copies.
			// A single form gets a mark only when it is T1135, and other returns get one only when
			// a confirmation string exists.
			TaxComponentCollection.PrintWaterMark += (drwCtxt) => {
				_printWaterMark = TaxApplication.CurrentEngineManager.GetString("UserInfo", "Confirmation").Length != 0;
				if (!(_printWaterMark || IsT1135) || ForRecords)
					return;
				if (SingleForm && !IsT1135)
					return;
				if (IsT1135)
				{
					PrintT1135WaterMark(drwCtxt);
					return;
				}
				drwCtxt.context.SaveState();
				string msg = "DUPLICATE – DO NOT SEND BY MAIL";
				NSMutableAttributedString attr_text = new NSMutableAttributedString(msg);
				NSRange attr_range = new NSRange(0, msg.Length);
				NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold, 2, 40);
				NSMutableParagraphStyle textStyle = new NSMutableParagraphStyle();
				textStyle.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
				textStyle.Alignment = NSTextAlignment.Natural;
				attr_text.AddAttribute(NSStringAttributeKey.Font, font, attr_range);
				attr_text.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.LightGray, attr_range);
				attr_text.AddAttribute(NSStringAttributeKey.ParagraphStyle, textStyle, attr_range);
				// Rotates the context by pi/4 radians (45 degrees) so the text runs diagonally.
				// SaveState and RestoreState keep the rotation from affecting later drawing on the
				// page.
				drwCtxt.context.RotateCTM((nfloat)(Math.PI * 0.25));
				attr_text.DrawString(new CGPoint(120.0f, 80.0f));
				attr_text.Dispose();
				drwCtxt.context.RestoreState();
			};
		}
		#endregion

		/// <summary>
		/// Returns false unconditionally.
		/// </summary>
		public static bool IsForCRAEnabled
		{
			get { return false; }
		}
		/// <summary>
		/// Draws bold light-gray Arial text at the given point and size. The caller must set up the
		/// rotation and save or restore the graphics state.
		/// </summary>
		private void DrawT1135String(string header, CGPoint pt, int size)
		{
			NSMutableAttributedString attr_text = new NSMutableAttributedString(header);
			NSRange attr_range = new NSRange(0, header.Length);
			NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold, 2, size);
			NSMutableParagraphStyle textStyle = new NSMutableParagraphStyle();
			textStyle.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
			textStyle.Alignment = NSTextAlignment.Natural;
			attr_text.AddAttribute(NSStringAttributeKey.Font, font, attr_range);
			attr_text.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.LightGray, attr_range);
			attr_text.AddAttribute(NSStringAttributeKey.ParagraphStyle, textStyle, attr_range);
			attr_text.DrawString(pt);
			attr_text.Dispose();
		}
		/// <summary>
		/// Draws nothing when the T1135 confirmation string is empty. If ConfAmend is 1 the mode is
		/// AmendedTrsm. Otherwise a ChngTime longer than 5 characters gives Amended, and anything
		/// else gives DupOnly. The AmendedTrsm text is drawn as two 35-point lines with the second
		/// one 35 points lower.
		/// </summary>
		private void PrintT1135WaterMark(TaxFormMacDrawContext drwCtxt)
		{
			if (TaxApplication.CurrentEngineManager.GetString("T1135", "Confirmation").Length == 0)
				return;
			string printOption = "DupOnly";
			bool confamend = TaxApplication.CurrentEngineManager.GetInt("T1135", "ConfAmend") == 1;
			string confChangeTime = TaxApplication.CurrentEngineManager.GetString("T1135", "ChngTime");
			if (!confamend && confChangeTime.Length > 5)
				printOption = "Amended";
			if (confamend)
				printOption = "AmendedTrsm";
			string fileTime = TaxApplication.CurrentEngineManager.GetString("T1135", "FileTime");
			drwCtxt.context.SaveState();
			drwCtxt.context.RotateCTM((nfloat)(Math.PI * 0.25));
			if (printOption == "DupOnly")
				DrawT1135String("DUPLICATE – DO NOT SEND BY MAIL", new CGPoint(125.0f, 80.0f), 40);
			if (printOption == "Amended")
				DrawT1135String("AMENDED on " + fileTime, new CGPoint(125.0f, 80.0f), 40);
			if (printOption == "AmendedTrsm")
			{
				DrawT1135String("DUPLICATE OF AMENDED RETURN SENT on", new CGPoint(135.0f, 105.0f), 35);
				DrawT1135String(fileTime + " – DO NOT SEND BY MAIL", new CGPoint(135.0f, 70.0f), 35);
			}
			drwCtxt.context.RestoreState();
		}
		/// <summary>
		/// Valid only after SetCurrentPage has assigned _currentForm. Without that page the barcode
		/// helpers have no context to draw into.
		/// </summary>
		TaxFormMacDrawContext _currentDrwCtxt {
			get { return _currentForm._printCtxt; }
		}
	
		#region Override Methods

		/// <summary>
		/// Runs once per printed page, after RectForPage has loaded _currentForm. Screen drawing is
		/// skipped, so this view only renders print output.
		/// </summary>
		public override void DrawRect(CGRect dirtyRect)
		{
			if (NSGraphicsContext.CurrentContext.IsDrawingToScreen)
				return;
			
			try {
				nfloat marginT = MyPrinter.PrintInfo.BottomMargin;
				nfloat marginB = MyPrinter.PrintInfo.LeftMargin;
				nfloat marginL = MyPrinter.PrintInfo.RightMargin;
				nfloat marginR = MyPrinter.PrintInfo.TopMargin;
				nfloat scaleX = MyPrinter.PrintInfo.PaperSize.Width / 850.0f;
				nfloat scaleY = MyPrinter.PrintInfo.PaperSize.Height / 1100.0f;
				if (_currentForm.IsLandscape)
				{
				}
				// The flag is raised only around the form's own Print call, so watermark drawing
				// is limited to that call.
				TaxComponentCollection.WaterMarkNeeded = true;
				_currentForm.Print();
				TaxComponentCollection.WaterMarkNeeded = false;
				if (!PartialReturn)
					AddPageRequiredText();
				if (IsT1135)
					AddPageNumber();

			} catch (Exception) {
			}
			finally {
				// Resets the static condensed-form flag after every page, even when drawing
				// throws.
				TaxFormComponent.IsT1KFS = false;
			}
		}
		#endregion

		#region generic properties

		public bool PartialReturn { get; set; }
		public bool PrintProvOnly { get; set; }
		public bool ForRecords { get; set; }
		public bool Print2DBar { get; set; }
		public bool NetfileExclYes { get; set; }
		public bool SingleForm { get; set; }
		public bool IsT1135 { get; set; }
		public TaxProcessor taxProcessor {
			get;
			set;
		}
		public ZenleRexForms federalForms { get; set; }
		public ZenleRexProvForms provincialForms { get; set; }
		/// <summary>
		/// True once any condensed form list has been built for this view.
		/// </summary>
		bool isCondenced
		{ get { return _condensedForms != null; } }
		bool isEn
		{ get { return TaxApplication.taxFormLanguage == TaxFormLanguage.English; } }
		#endregion

		#region Print Helper Methods
		/// <summary>
		/// Skipped for record copies. Barcode data is generated while notifications are off and
		/// netfile-only lines are processed, and both are restored afterwards. Data shorter than
		/// 668 characters becomes one symbol at left 334. Data from 668 to 1335 characters is split
		/// into two macro segments, at left 334 and left 54, drawn on one path. Longer data draws
		/// nothing and leaves both flags unchanged. For example, 900 characters takes the
		/// two-segment branch.
		/// </summary>
		public void Add2DBarCode()
		{
			if (ForRecords)
				return;


			taxEngine.DisableNotification = true;
			taxProcessor.ProcessNetfileOnlyLines();
			string str = taxProcessor.GenBarCodeData();
			taxProcessor.PostProcessNetfile();
			taxEngine.DisableNotification = false;
			int maxstrLen1 = 668, maxstrLen2 = 60, scrinTop1 = 586, scrinTop2 = 750;
			BarCodeGraphicWrapper graph = new BarCodeGraphicWrapper(_currentDrwCtxt);
			if (str.Length < maxstrLen1)
			{
				RPDF417 pdf;
				pdf = new RPDF417();
				pdf.PDFECLevel = 4;
				pdf.PDFRows = 50;
				pdf.PDFMaxRows = 90;
				pdf.PDFMode = RPDF417.tCompaction.txt;
				pdf.PDFColumns = 10;
				pdf.PDFBarHeight = 2;
				pdf.PDFBarWidth = 1;
				pdf.PDFTopMargin = scrinTop1;
				pdf.PDFLeftMargin = 334;
				pdf.PDFCode = str;
				graph.StartPath();
				pdf.paintBarCode(graph, true);
				graph.EndPath();
				_needsTouchUp = _printed2DOnJaket = true;
			}
			else if (str.Length < maxstrLen1 * 2)
			{
				RPDF417 pdf = new RPDF417();
				pdf.PDFCode = str;
				pdf.PDFECLevel = 4;
				pdf.PDFMode = RPDF417.tCompaction.txt;
				pdf.PDFColumns = 10;
				pdf.PDFBarHeight = 2;
				pdf.PDFBarWidth = 1;
				pdf.PDFMacroFileId = new int[3] { 1, 2, 3 };
				pdf.PDFMacroSegmentCount = 2;
				pdf.PDFRows = 40;
				pdf.PDFMaxRows = maxstrLen2;
				// Resets the macro state and then splits PDFCode into segments. Both calls must
				// run before any segment is painted.
				pdf.resetMacroPDF();
				pdf.prepareMacroPDF();

				graph.StartPath();
				pdf.PDFMacroSegment = 0;
				pdf.PDFTopMargin = scrinTop1;
				pdf.PDFLeftMargin = 334;
				pdf.paintBarCode(graph, true);
				if (pdf.PDFMacroSegmentCount == 2)
				{
					pdf.PDFMacroSegment = 1;
					pdf.PDFTopMargin = scrinTop1;
					pdf.PDFLeftMargin = 54;
					pdf.paintBarCode(graph, false);
					graph.EndPath();
				}
				_needsTouchUp = _printed2DOnJaket =  true;
			}
		}
		/// <summary>
		/// Does nothing when SFDBarCodeCount is 0 or the return is bankrupt. A count of 2 generates
		/// a second data string for a second symbol at left 334 and left 54. If either string
		/// exceeds 860 characters, neither symbol is drawn.
		/// </summary>
		public void AddSFD2DBarCode()
		{
			int sfdBarCodeCount = taxProcessor.SFDBarCodeCount;
			if (sfdBarCodeCount == 0 || taxEngine.IsBankrupt)
				return;

			taxEngine.DisableNotification = true;
			taxProcessor.ProcessNetfileOnlyLines();
			String strdata1 = "";
			bool isOK = true;
			string str = taxProcessor.GenBarCodeDataForSFD(true);
			if (str.Length > 860)
				isOK = false;
			if (sfdBarCodeCount == 2)
			{
				strdata1 = taxProcessor.GenBarCodeDataForSFD(false);
				if (strdata1.Length > 860)
					isOK = false;
			}
			taxProcessor.PostProcessNetfile();
			taxEngine.DisableNotification = false;

			if (isOK)
			{
				BarCode.RPDF417 pdf = new RPDF417();
				pdf.PDFRows = 50;
				pdf.PDFMaxRows = 90;
				pdf.PDFCode = str;
				pdf.PDFECLevel = 4;
				pdf.PDFMode = RPDF417.tCompaction.txt;
				pdf.PDFColumns = 10;
				pdf.PDFBarHeight = 2;
				pdf.PDFBarWidth = 1;
				pdf.PDFTopMargin = 566;
				pdf.PDFLeftMargin = 334;
				BarCodeGraphicWrapper grapSFDGenP2Code1 = new BarCodeGraphicWrapper(_currentDrwCtxt);
				// A string over 700 characters is stretched 1.7 times vertically and raised to top
				// 438 so it still fits. For example, 750 characters gives Y_Scale 1.7 and top 438,
				// while 650 characters stays at top 566.
				if (str.Length > 700)
				{
					grapSFDGenP2Code1.Y_Scale = 1.7f;
					pdf.PDFTopMargin = 438;
				}
				grapSFDGenP2Code1.StartPath();
				pdf.paintBarCode(grapSFDGenP2Code1, true);
				grapSFDGenP2Code1.EndPath();
			}
			if (sfdBarCodeCount == 2 & isOK)
			{
				RPDF417 pdf = new RPDF417();
				pdf.PDFRows = 50;
				pdf.PDFMaxRows = 90;
				pdf.PDFCode = strdata1;
				pdf.PDFECLevel = 4;
				pdf.PDFMode = RPDF417.tCompaction.txt;
				pdf.PDFColumns = 10;
				pdf.PDFBarHeight = 2;
				pdf.PDFBarWidth = 1;
				pdf.PDFTopMargin = 566;
				pdf.PDFLeftMargin = 54;
				BarCodeGraphicWrapper grapSFDGenP2Code2 = new BarCodeGraphicWrapper(_currentDrwCtxt);
				if (strdata1.Length > 700)
				{
					grapSFDGenP2Code2.Y_Scale = 1.7f;
					pdf.PDFTopMargin = 438;
				}
				grapSFDGenP2Code2.StartPath();
				pdf.paintBarCode(grapSFDGenP2Code2, false);
				grapSFDGenP2Code2.EndPath();
			}
		}
		/// <summary>
		/// Applies the shared footer style to the range: regular Arial at 9 points, black, with
		/// natural alignment.
		/// </summary>
		internal void AddTextAttributes(NSMutableAttributedString attrs, NSRange range)
		{
			NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Unbold, 2, 9);
			NSMutableParagraphStyle textStyle = new NSMutableParagraphStyle();
			textStyle.SetParagraphStyle(NSParagraphStyle.DefaultParagraphStyle);
			textStyle.Alignment = NSTextAlignment.Natural;
			attrs.AddAttribute(NSStringAttributeKey.Font, font, range);
			attrs.AddAttribute(NSStringAttributeKey.ForegroundColor, NSColor.Black, range);
			attrs.AddAttribute(NSStringAttributeKey.ParagraphStyle, textStyle, range);

		}
		/// <summary>
		/// The font comes from AddTextAttributes, so text is 9-point regular whatever size is
		/// passed.
		/// </summary>
		void DrawString(string header, float size, CGPoint pos)
		{
			NSMutableAttributedString attr_text = new NSMutableAttributedString(header);
			NSRange attr_range = new NSRange(0, header.Length);
			AddTextAttributes(attr_text, attr_range);
			attr_text.DrawString(pos);
			attr_text.Dispose();
		}

		void DrawString(string msg, float size, CGPoint pt1, bool isBold)
		{
		}

		#endregion


		/// <summary>
		/// Builds the "Page X of Y" label. Y is fixed for names containing "t2032" (4), "t2121"
		/// (5), "t2124" (6) or "T776" (3), and these matches are case-sensitive. For any other
		/// form, Y counts the list entries that contain the name minus its last 6 characters. For
		/// example, "Federal/T1135p1.tfd" becomes "Federal/T1135", which matches all six T1135
		/// pages plus any attachments.
		/// </summary>
		string pageNumber(int page, string fName)
		{
			int cnt = 0;
			if (fName.IndexOf("t2032") != -1)
				cnt = 4;
			else if (fName.IndexOf("t2121") != -1)
				cnt = 5;
			else if (fName.IndexOf("t2124") != -1)
				cnt = 6;
			else if (fName.IndexOf("T776") != -1)
				cnt = 3;
			else
				foreach (string elem in tmpPrintList)
				{
					if (elem.IndexOf(fName.Substring(0, fName.Length - 6)) != -1)
						cnt++;
				}
			if (TaxApplication.taxFormLanguage == TaxFormLanguage.English)
				return string.Format("Page {0} of {1}", Convert.ToString(page), cnt);
			else
				return string.Format("Page {0} de {1}", Convert.ToString(page), cnt);
		}
		/// <summary>
		/// Builds _currentForm for tmpPrintNextIdx and runs PrePrint. It returns true when the
		/// entry is a condensed form, so the caller knows to process netfile-only lines around
		/// Reload. On any exception it writes the message and stack trace to a timestamped text
		/// file in the user's Personal folder and returns false.
		/// </summary>
		bool SetCurrentPage()
		{
			bool do2DBarCode;
			string formName;
			bool getCondensedForm;
			try
			{
				do2DBarCode = !NetfileExclYes && this.Print2DBar 
                    && taxProcessor.canGenBarCode() && !PrintProvOnly;
				// Touch-up applies only to the first five pages, and only when barcodes are
				// allowed for this print.
				this._needsTouchUp = tmpPrintNextIdx < 5 && do2DBarCode;
				formName = tmpPrintList[tmpPrintNextIdx];
				getCondensedForm = false;
				if (formName.StartsWith("$CND_"))
				{
					getCondensedForm = true;
					TaxFormComponent.IsT1KFS = true;
					// "$CND_" is 5 characters, so "$CND_3" selects _condensedForms[3].
					int idx = Convert.ToInt32(formName.Substring(5));
					this._currentForm = new TaxFormPage(taxEngine, tmpRows[tmpPrintNextIdx], (int)HardWidth, (int)HardHeight, 0,
						this._condensedForms[idx] as TaxComponentWinCollection, true);
				}
				else
				{
					TaxFormComponent.IsT1KFS = false;
					// Backslashes in form paths are converted to forward slashes before the path
					// is joined to the install directory's Support/Forms folder.
					this._currentForm = new TaxFormPage(taxEngine, tmpRows[tmpPrintNextIdx], (int)HardWidth, (int)HardHeight, 0,
						ApplicationStorage.InstallDir + "Support/Forms/" + formName.Replace("\\", "/"), true);
				}
				if (this._needsTouchUp)
					provincialForms.TouchUpPage(formName, _currentForm, !ForRecords);
				this._currentForm.PrePrint();
				return getCondensedForm;
			}
			catch (Exception ex)
			{
				string msg = ex.Message + "\n\n";
				msg += ex.StackTrace;
				var now = DateTime.Now;
                string userDir = System.Environment.GetFolderPath (System.Environment.SpecialFolder.Personal);
                String fName = userDir + System.IO.Path.DirectorySeparatorChar + "ZenleRexPrint1Report" +
                    now.Day.ToString() + now.Hour.ToString() + now.Minute.ToString() + now.Second.ToString() + ".txt";
				StreamWriter writer = System.IO.File.CreateText(fName);
				writer.Write(msg);
				writer.Close();
			}
			return false;
		}
		/// <summary>
		/// Scans from 19 down to 1 so that a name like "p12" is matched as 12 before "p1" can
		/// match. A name with no p or P number, such as a T1135 attachment, gets no page label.
		/// </summary>
		void AddPageNumber()
		{
			string formName = tmpPrintList[tmpPrintNextIdx];
			int pageNum = 0;
			for (int cnt = 19; cnt >= 1; cnt--)
			{
				string str1 = "p" + Convert.ToString(cnt);
				string str2 = "P" + Convert.ToString(cnt);
				if (formName.IndexOf(str1) != -1 || formName.IndexOf(str2) != -1)
				{
					pageNum = cnt;
					break;
				}
			}
			if (pageNum != 0)
			{
				CGPoint pt1 = new CGPoint(250, 5);
				DrawString(pageNumber(pageNum, formName), 9, pt1);
			}
		}
		/// <summary>
		/// Draws the per-page extras after the form itself. These are the jacket barcode on the
		/// first page, the SFD barcode on the second, a transmission line or name and SIN footer,
		/// the approval text, and page numbers. Any exception is logged to a timestamped report
		/// file in the user's documents folder instead of propagating.
		/// </summary>
		public void AddPageRequiredText()
		{
			try
			{
				bool do2DBarCode = !NetfileExclYes && this.Print2DBar 
                    && taxProcessor.canGenBarCode() && !PrintProvOnly && !SingleForm;
				if (tmpPrintNextIdx == 0 && do2DBarCode)
				{
					this._printed2DOnJaket = false;
					Add2DBarCode();
				}
				// In a full federal return without condensed forms, the tmpPrintNextIdx == 1 case
				// is moved to 3, or 3 is moved to 4 when the barcode touch-up is active, so the
				// text below reads a later list entry. A single form keeps its own index. The page
				// index itself is assigned again on every RectForPage call.
				if (!PartialReturn && !PrintProvOnly && !SingleForm && _condensedForms == null)
				{
					if (_needsTouchUp)
					{
						if (tmpPrintNextIdx == 3)
							tmpPrintNextIdx = 4;
					}
					else
					{
						if (tmpPrintNextIdx == 1)
							tmpPrintNextIdx = 3;
					}
				}
				string formName = tmpPrintList[tmpPrintNextIdx];
				// Draws the SFD barcodes only on the page after the jacket barcode was actually
				// drawn.
				if(_printed2DOnJaket && !PrintProvOnly && tmpPrintNextIdx == 1 && taxProcessor.canGenBarCode() && this.Print2DBar)
				{
					AddSFD2DBarCode();
				}
				// Footer y positions: 11 is near the top edge used for provincial-only prints, and
				// HardBottom (760) is the bottom edge.
				float topLeftY = 11;
				float btmY = HardBottom;
				if (formName.IndexOf("T1GenP1") != -1)
				{
					// For record copies, the first jacket page shows the transmission confirmation
					// and date 15 points above the bottom. This happens only when the confirmation
					// string is longer than 4 characters.
					if(ForRecords)
					{
						string confId = taxEngine.GetString("UserInfo", "Confirmation");
						string tmDt = taxEngine.GetString("UserInfo", "FileTmDt");
						if(confId.Length > 4)
						{
							String eleScanMsg = "";
							if(TaxApplication.taxFormLanguage == TaxFormLanguage.French)
								eleScanMsg += string.Format("Statut de transmission: Confirmation:{0} et date:{1}", confId, tmDt);
							else
								eleScanMsg += string.Format("Netfile transmission: Confirmation#:{0} and date:{1}", confId, tmDt);
							DrawString(eleScanMsg, 9, new CGPoint(25, btmY-15));
						}
					}
				}
				else if (!SingleForm)
				{
					CGPoint pt1 = new CGPoint(30, btmY - 10);
					String ini = "";
					try
					{
						// A missing or failing Initial lookup is ignored, leaving ini empty.
						if (taxEngine.GetData("UserInfo", "Initial").ToString().Length != 0)
							ini = " " + taxEngine.GetData("UserInfo", "Initial").ToString();
					}
					catch (Exception)
					{
					}
					string nameStr = isEn ? "Name: " : "Nom: ";
					if (PrintProvOnly)
					{
						pt1 = new CGPoint(40, topLeftY);
						nameStr += taxEngine.GetData("UserInfo", "LastName").ToString().TrimEnd() + ini + " " +
							taxEngine.GetData("UserInfo", "FirstName").ToString().TrimEnd();
					}
					else
						nameStr += taxEngine.GetData("UserInfo", "FirstName").ToString().TrimEnd() + ini + " " +
							taxEngine.GetData("UserInfo", "LastName").ToString().TrimEnd();
					// format SIN
					String sin = taxEngine.GetData("UserInfo", "SIN").ToString();
					// Pads short values with leading zeros and then groups them 3-3-3. For
					// example, "12345678" becomes "012345678" and prints as "012 345 678". Only
					// the first 9 characters are used.
					if (sin.Length < 9) sin = sin.PadLeft(9, '0');
					nameStr += (isEn?"   SIN: ":"   NAS: ") + sin.Substring(0, 3) + " " + sin.Substring(3, 3) + " " + sin.Substring(6, 3);
					if (PrintProvOnly)
					{
						if (!formName.StartsWith("TPF"))
						{
							// Only names that do not start with "TPF" reach this check. For those
							// that contain "TPF1", the line moves down 14 points, to y = 25.
							if (formName.Contains("TPF1"))
								topLeftY += 14;
							nameStr += (isEn ? "  Authorization number: " : "   Numéro d’autorisation: ") + taxEngine.GetData("TP_D", "AuthNum").ToString().TrimEnd();
						}
						CGSize size = new CGSize(1200, 9);
						// Text width is estimated at 4.5 points per character so the line can be
						// right-aligned to the page's right edge, x = HardRight (554). For example,
						// 40 characters gives x = 554 - 180 = 374.
						CGSize size1 = new CGSize(nameStr.Length * 4.5f, 9);
						pt1 = new CGPoint(HardRight - size1.Width, topLeftY);
					}
					DrawString(nameStr, 9, pt1);
				}

				// Places the approval line at x = 420 in English and x = 360 in French, where the
				// text is longer.
				if (formName.IndexOf("T1GenP4") != -1)
				{
					CGPoint pt = new CGPoint(420, 10);
					string str = "CRA approval number: RC-17-1113";
					if (TaxApplication.taxFormLanguage == TaxFormLanguage.French)
					{
						pt = new CGPoint(360, 10);
						str="Le numéro d’approbation de l'ARC: RC-17-1113";
					}
					DrawString(str, 9, pt);
				}

				// Pages that are not jacket pages get a page label, except for provincial-only or
				// partial prints. Touch-up is also switched off for them.
				if (formName.IndexOf("T1GenP") == -1)
				{
					int pageNum = 0;
					for (int cnt = 19; cnt >= 1; cnt--)
					{
						string str1 = "p" + Convert.ToString(cnt);
						string str2 = "P" + Convert.ToString(cnt);
						if (formName.IndexOf(str1) != -1 || formName.IndexOf(str2) != -1) { pageNum = cnt; break; }
					}
					if (pageNum != 0 && !PrintProvOnly && !PartialReturn)
					{
						CGPoint pt1 = new CGPoint(250, 5);
						DrawString(pageNumber(pageNum, formName), 9, pt1);
					}
					_needsTouchUp = false;
				}
				else if (_condensedForms != null)
				{
					// For condensed prints, touch-up stays on for jacket pages.
					_needsTouchUp = true;
					if (formName.IndexOf("T1GenP1") != -1)
					{
						if ((int)TaxApplication.ProductVersion != 0)
						{
							// The discounter line is built only when ProductVersion is non-zero,
							// RC71 L6507 is non-zero, and the discounter number is exactly 8
							// characters.
							if (taxEngine.GetValue("RC71", "L6507") != 0 &&
								TaxApplication.EfileSettings.DiscounterNumber.Length == 8)
							{
								string str = (TaxApplication.taxFormLanguage == TaxFormLanguage.French ? "Escompteur: " :
									"Discounter: ") + TaxApplication.EfileSettings.DiscounterNumber;
								CGPoint pt1 = new CGPoint(280, 125);
								DrawString(str, 10, pt1, true);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				string msg = ex.Message + "\n\n";
				msg += ex.StackTrace;
				var now = DateTime.Now;
				String fName = TaxApplication.UserDocumentsFilePath + System.IO.Path.DirectorySeparatorChar + "ZenleRexPrintReport" +
						now.Day.ToString() + now.Hour.ToString() + now.Minute.ToString() + now.Second.ToString() + ".txt";
				StreamWriter writer = System.IO.File.CreateText(fName);
				writer.Write(msg);
				writer.Close();
			}
		}
		/// <summary>
		/// Zero-based index of the page being laid out or drawn. RectForPage sets it to pageNumber
		/// - 1, and AddPageRequiredText may advance it.
		/// </summary>
		int tmpPrintNextIdx = 0;
		/// <summary>
		/// Builds the provincial-only page list. It starts with the provincial print forms, then
		/// adds a "$QC$" marker with row -1, then the forms chosen for records or for filing.
		/// Record copies then add the T-slip condensed pages. Depends on ResolveFormList having
		/// allocated tmpRows.
		/// </summary>
		public void ResolveQCFormList()
		{
			StringCollection tmpForms = provincialForms.PrintForms;
			ZenleRexForm[] forms = provincialForms.AllForms;
			int idx = 0;
			foreach (string frmNm in tmpForms)
			{
				foreach (ZenleRexForm frm in forms)
				{
					if (frm.name.Equals(frmNm))
					{
						int cnt = tmpPrintList.Count;
						// AddPrintForms appends one or more entries to tmpPrintList and returns
						// their rows. The loop copies exactly as many rows as were appended,
						// keeping idx equal to tmpPrintList.Count.
						int[] rows = frm.AddPrintForms(tmpPrintList);
						for (int t = cnt, tt = 0; t < tmpPrintList.Count; t++, tt++)
							tmpRows[idx++] = rows[tt];
					}
				}
			}

			tmpForms = ForRecords ? provincialForms.GetRecordPrintForms(taxProcessor) : provincialForms.GetPrintForms(taxProcessor);
			tmpPrintList.Add("$QC$");
			tmpRows[idx++] = -1;
			foreach (string frmNm in tmpForms)
			{
				foreach (ZenleRexForm frm in forms)
				{
					if (frm.name.Equals(frmNm))
					{
						int cnt = tmpPrintList.Count;
						int[] rows = frm.AddPrintForms(tmpPrintList);
						for (int t = cnt, tt = 0; t < tmpPrintList.Count; t++, tt++)
							tmpRows[idx++] = rows[tt];
					}
				}
			}
			//Add T Slip QC if record print
			if (ForRecords)
			{
				ZenleRexDynamicFormMgr dynFormMgr = new ZenleRexDynamicFormMgr(taxEngine);
				dynFormMgr.GenerateAdditionalPrintInfo();
				TSlipDefinitions.AddTslipPrintInfo_QC(dynFormMgr, taxEngine);

				_condensedForms = dynFormMgr.FormList;
				int cnt1 = 0;
				foreach (object temp in _condensedForms)
				{
					tmpRows[idx] = -1;
					tmpPrintList.Add("$CND_" + cnt1.ToString());
					idx++; cnt1++;
				}
			}
		}
		/// <summary>
		/// Builds the full return's page list into a 300-slot tmpRows array. The jacket pages come
		/// first, then federal forms starting with "FS", then provincial forms unless the province
		/// is QC, then the remaining federal forms. Record copies end with the T-slip condensed
		/// pages. Provincial-only prints are handed to ResolveQCFormList instead.
		/// </summary>
		public void ResolveFormList()
		{
			tmpRows = new int[300];
			int idx = 0;
			if(PrintProvOnly)
			{
				ResolveQCFormList();
				return;
			}

			StringCollection provForm = new StringCollection();
			ZenleRexForm[] forms = federalForms.AllForms;

			// Without barcodes, the four jacket pages T1P1 to T1P4 print in full.
			if (ForRecords || !Print2DBar ||
				NetfileExclYes)
			{
				tmpPrintList.Add(provincialForms.T1P1);
				tmpRows[0] = tmpRows[1] = tmpRows[2] = tmpRows[3] = -1;
				idx = 4;
				tmpPrintList.Add(provincialForms.T1P2);
				tmpPrintList.Add(provincialForms.T1P3);
				tmpPrintList.Add(provincialForms.T1P4);
				idx = tmpPrintList.Count;
				provForm = federalForms.GetNonCondensedPrintForms(taxProcessor);
			}
			else
			{
				// With barcodes, T1P1 and T1PD2 are followed by the condensed pages and then T1P4.
				// The condensed forms are built with netfile-only lines processed and
				// notifications off, and both are restored in finally. A build failure is
				// swallowed, which can leave the condensed list short.
				tmpPrintList.Add(provincialForms.T1P1);
				tmpPrintList.Add(provincialForms.T1PD2);
				tmpRows[0] = tmpRows[1] = -1;
				idx = 2;
				ZenleRexDynamicFormMgr dynFormMgr = new ZenleRexDynamicFormMgr(taxEngine);
				taxEngine.DisableNotification = true;
				taxProcessor.ProcessNetfileOnlyLines();
				try
				{
					federalForms.BuildCondensedPrintForms(taxProcessor, dynFormMgr);
					provincialForms.BuildCondensedPrintForms(taxProcessor, dynFormMgr);
				}
				catch(Exception)
				{
				}
				finally
				{
					taxProcessor.PostProcessNetfile();
					taxEngine.DisableNotification = false;
				}
				_condensedForms = dynFormMgr.FormList;
				int cnt = 0;
				foreach (object temp in _condensedForms)
				{
					tmpRows[idx] = -1;
					tmpPrintList.Add("$CND_" + cnt.ToString());
					idx++; cnt++;
				}
				tmpPrintList.Add(provincialForms.T1P4);
				tmpRows[idx] = -1;
				idx++;
				provForm = federalForms.GetPrintForms(taxProcessor);
			}
			foreach (string frmNm in provForm)
			{
				if (frmNm.StartsWith("FS"))
				{
					foreach (ZenleRexForm frm in forms)
					{
						if (frm != null && frm.name.Equals(frmNm))
						{
							int cnt = tmpPrintList.Count;
							int[] rows = frm.AddPrintForms(tmpPrintList);
							for (int t = cnt, tt = 0; t < tmpPrintList.Count; t++, tt++)
								tmpRows[idx++] = rows[tt];
						}
					}
				}
			}
			if (!taxEngine.ProvSymbol.Equals("QC"))
			{
				StringCollection tmpForms;
				if (ForRecords || !Print2DBar ||
					NetfileExclYes)
					tmpForms = provincialForms.PrintForms;
				else
					tmpForms = provincialForms.GetNonCondensedPrintForms(taxProcessor);
				ZenleRexForm[] provForms = provincialForms.AllForms;

				foreach (string frmNm in tmpForms)
				{
					foreach (ZenleRexForm frm in provForms)
					{
						if (frm.name.Equals(frmNm))
						{
							int cnt = tmpPrintList.Count;
							int[] rows = frm.AddPrintForms(tmpPrintList);
							for (int t = cnt, tt = 0; t < tmpPrintList.Count; t++, tt++)
								tmpRows[idx++] = rows[tt];
						}
					}
				}
			}
			foreach (string frmNm in provForm)
			{
				if (!frmNm.StartsWith("FS"))
				{
					foreach (ZenleRexForm frm in forms)
					{
						if (frm != null && frm.name.Equals(frmNm))
						{
							int cnt = tmpPrintList.Count;
							int[] rows = frm.AddPrintForms(tmpPrintList);
							for (int t = cnt, tt = 0; t < tmpPrintList.Count; t++, tt++)
								tmpRows[idx++] = rows[tt];
						}
					}
				}
			}
			if (ForRecords)
			{
				ZenleRexDynamicFormMgr dynFormMgr = new ZenleRexDynamicFormMgr(taxEngine);
				dynFormMgr.GenerateAdditionalPrintInfo();
				TSlipDefinitions.AddTslipPrintInfo(dynFormMgr, taxEngine);

				_condensedForms = dynFormMgr.FormList;
				int cnt = 0;
				foreach (object temp in _condensedForms)
				{
					tmpRows[idx] = -1;
					tmpPrintList.Add("$CND_" + cnt.ToString());
					idx++; cnt++;
				}
			}
		}
		/// <summary>
		/// Prints the whole return. ScaleFactor is forced to 100 and IsPrinting is set for the run,
		/// and both are restored in finally even if the operation throws. The page list is built
		/// before the print operation is created, because AppKit queries it through KnowsPageRange.
		/// </summary>
		public void Print()
		{
			var oldScaleFactor = TaxFormComponent.ScaleFactor;
			try
			{
				TaxFormComponent.ScaleFactor = 100;
				SingleForm = false;
				IsT1135 = false;
				TaxFormPage.IsPrinting = true;
				TaxProcessor.IsMAC = true;
				tmpPrintList = new StringCollection();
				if (_currentForm != null)
					_currentForm.RemoveFromSuperview();
				_currentForm = null;
				ResolveFormList();
				MyPrinter = NSPrintOperation.FromView(this);
				// The paper is 584 x 802 points with 10-point margins. Fit pagination lets AppKit
				// scale each 576 x 792 page rect to the paper.
				MyPrinter.PrintInfo.PaperSize = new CGSize(584F, 802F);
				MyPrinter.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.TopMargin = 10;
				MyPrinter.PrintInfo.RightMargin = 10;
				MyPrinter.PrintInfo.BottomMargin = 10;
				MyPrinter.PrintInfo.LeftMargin = 10;
				MyPrinter.PrintInfo.ScalingFactor = 1.0F;
				MyPrinter.PrintPanel.Options = NSPrintPanelOptions.ShowsPrintSelection;
				// Runs the print panel and the page callbacks: KnowsPageRange, then RectForPage
				// and DrawRect for each page.
				MyPrinter.RunOperation();
				TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
				TaxFormPage.IsPrinting = false;
				TaxFormComponent.ScaleFactor = oldScaleFactor;
			}
		}

		/// <summary>
		/// Returns 5 plus one for each of the seven attachment flags that equals 1. For example,
		/// with L1Att and L3Att set it returns 7.
		/// </summary>
		static int T1135PageCount()
		{
			int cnt = 5;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L1Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L2Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L3Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L4Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L5Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L6Att") == 1)
				cnt++;
			if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L7Att") == 1)
				cnt++;
			return cnt;
		}
		public void PrintT1135()
		{
			var oldScaleFactor = TaxFormComponent.ScaleFactor;
			try
			{
				TaxFormComponent.ScaleFactor = 100;
				SingleForm = true;
				TaxFormPage.IsPrinting = true;
				IsT1135 = true;
				TaxProcessor.IsMAC = true;
				tmpPrintList = new StringCollection();
				if (_currentForm != null)
					_currentForm.RemoveFromSuperview();
				_currentForm = null;
				tmpPrintList.Add("Federal/T1135p1.tfd");
				tmpPrintList.Add("Federal/T1135p2.tfd");
				tmpPrintList.Add("Federal/T1135p3.tfd");
				tmpPrintList.Add("Federal/T1135p4.tfd");
				tmpPrintList.Add("Federal/T1135p5.tfd");
				tmpPrintList.Add("Federal/T1135p6.tfd");
				int tPageCnt = T1135PageCount();
				// tPageCnt + 1 slots cover the six fixed pages plus one per attachment. For
				// example, two attachments give a count of 7, eight slots and eight list entries.
				tmpRows = new int[tPageCnt + 1];
				for (int cnt = 0; cnt <= tPageCnt; cnt++)
					tmpRows[cnt] = -1;
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L1Att") == 1)
					tmpPrintList.Add("Federal/T1135A1.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L2Att") == 1)
					tmpPrintList.Add("Federal/T1135A2.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L3Att") == 1)
					tmpPrintList.Add("Federal/T1135A3.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L4Att") == 1)
					tmpPrintList.Add("Federal/T1135A4.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L5Att") == 1)
					tmpPrintList.Add("Federal/T1135A5.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L6Att") == 1)
					tmpPrintList.Add("Federal/T1135A6.tfd");
				if (TaxApplication.CurrentEngineManager.GetInt("T1135", "L7Att") == 1)
					tmpPrintList.Add("Federal/T1135A7.tfd");
				MyPrinter = NSPrintOperation.FromView(this);
				MyPrinter.PrintInfo.PaperSize = new CGSize(584F, 802F);
				MyPrinter.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.TopMargin = 10;
				MyPrinter.PrintInfo.RightMargin = 10;
				MyPrinter.PrintInfo.BottomMargin = 10;
				MyPrinter.PrintInfo.LeftMargin = 10;
				MyPrinter.PrintInfo.ScalingFactor = 1.0F;
				MyPrinter.PrintPanel.Options = NSPrintPanelOptions.ShowsPrintSelection;
				MyPrinter.RunOperation();
				TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
				TaxFormPage.IsPrinting = false;
				TaxFormComponent.ScaleFactor = oldScaleFactor;
			}
		}
		/// <summary>
		/// Prints a fixed page set chosen by tabName: T1ADJ, "Summery", CCB or T2091. For the
		/// summary pages, Ontario returns use Ontario page files. An unrecognized tabName leaves
		/// the list empty, so KnowsPageRange reports zero pages.
		/// </summary>
		public void PrintForm(string tabName, string colName)
		{
			var oldScaleFactor = TaxFormComponent.ScaleFactor;
			try
			{
				TaxFormComponent.ScaleFactor = 100;
				SingleForm = true;
				this.IsT1135 = false;
				TaxFormPage.IsPrinting = true;
				TaxProcessor.IsMAC = true;
				tmpPrintList = new StringCollection();
				
				if (_currentForm != null)
					_currentForm.RemoveFromSuperview();
				
				_currentForm = null;
				if (tabName.Equals("T1ADJ"))
				{
					tmpPrintList.Add("Federal/T1ADJp1.tfd");
					tmpRows = new int[2];
					tmpRows[0] = tmpRows[1] = -1;
				}
				else if (tabName.Equals("Summery"))
				{
					tmpPrintList.Add("Federal/summary_p1.tfd");
					tmpPrintList.Add("Federal/summary_p2.tfd");
					if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals("ON"))
						tmpPrintList.Add("Ontario/summary_p3.tfd");
					else
						tmpPrintList.Add("Federal/summary_p3.tfd");
					tmpRows = new int[4];
					tmpRows[0] = tmpRows[1] = tmpRows[2] = tmpRows[3] = -1;
				}
				else if (tabName.Equals("CCB"))
				{
					if (TaxApplication.CurrentEngineManager.ProvSymbol.Equals("ON"))
						tmpPrintList.Add("Ontario/summary-s.tfd");
					else
						tmpPrintList.Add("Federal/summary-s.tfd");
					tmpRows = new int[1];
					tmpRows[0] = -1;
				}
				else if (tabName.Equals("T2091"))
				{
					tmpPrintList.Add("Federal/T2091p1.tfd");
					tmpPrintList.Add("Federal/T2091p2.tfd");
					tmpPrintList.Add("Federal/T2091p3.tfd");
					tmpRows = new int[4];
					tmpRows[0] = tmpRows[1] = tmpRows[2] = tmpRows[3] = -1;
				}
				MyPrinter = NSPrintOperation.FromView(this);
				MyPrinter.PrintInfo.PaperSize = new CGSize(584F, 802F);
				MyPrinter.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
				MyPrinter.PrintInfo.TopMargin = 10;
				MyPrinter.PrintInfo.RightMargin = 10;
				MyPrinter.PrintInfo.BottomMargin = 10;
				MyPrinter.PrintInfo.LeftMargin = 10;
				MyPrinter.PrintInfo.ScalingFactor = 1.0F;
				MyPrinter.PrintPanel.Options = NSPrintPanelOptions.ShowsPrintSelection;
				MyPrinter.RunOperation();
				TaxFormComponent.IsT1KFS = false;
			}
			finally
			{
				TaxFormPage.IsPrinting = false;
				TaxFormComponent.ScaleFactor = oldScaleFactor;
			}
		}
		/// <summary>
		/// Pages are numbered from 1. NSRange(1, Count) with 10 entries covers pages 1 through 10.
		/// </summary>
		public override bool KnowsPageRange(ref NSRange aRange)
		{
			aRange = new NSRange(1, tmpPrintList.Count);
			return true;
		}
		/// <summary>
		/// Swaps the previous page's subview for a newly built page at index pageNumber - 1.
		/// Condensed pages are reloaded with netfile-only lines processed and notifications off,
		/// and both are undone in finally. Reload failures are ignored.
		/// </summary>
		public override CGRect RectForPage(nint pageNumber)
		{
			if (_currentForm != null)
				_currentForm.RemoveFromSuperview();
			tmpPrintNextIdx = (int)pageNumber - 1;
			bool getCondensedForm = SetCurrentPage();
			if (getCondensedForm)
			{
				taxEngine.DisableNotification = true;
				taxProcessor.ProcessNetfileOnlyLines();
			}
			try
			{
				_currentForm.Reload();
			}
			catch (Exception)
			{
			}
			finally
			{
				if (getCondensedForm)
				{
					taxProcessor.PostProcessNetfile();
					taxEngine.DisableNotification = false;
				}
			}
			AddSubview(this._currentForm);
			// Every page reports the same 576 x 792 rect, whatever the form.
			return new CGRect(0, 0, 576, 792);
		}
		void ReleaseDesignerOutlets()
		{
		}
	}
}
