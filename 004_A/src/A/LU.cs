/*
 * Shows a dialog that outputs a chosen tax form either to a printer or to a PDF file. The
 * two-argument constructor maps a form code to a FormKind, an ordered list of page files and a
 * default PDF path. CreateFormsClick then runs any per-kind preparation: it fills the signature
 * fields for SR-0700-M1, and for NJ-1120 it validates and stops on errors. After that it either
 * builds a PdfDocument page by page or starts a PrintDocument whose PrintPage handler draws one
 * page file per call. formFiles, pageIndex and formKind are static, so they are shared by every
 * instance, and the constructor that sets them must run before output starts.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ZenleRex.TaxEngine;

namespace A
{
	public class LU : Form
	{
		/// <summary>
		/// Chosen by the two-argument constructor from the form code. It then decides the window
		/// title, whether NJ-1120 validation runs and whether the scan line and verification code
		/// are drawn on top of each page.
		/// </summary>
		private enum FormKind
		{
			SR0700A1 = 0,
			SR0700M1 = 1,
			NJCorporate = 2,
			NJUnemployment = 3,
			Retail = 4,
			Services = 5,
			EnterpriseZone = 6,
			NJCorporateConsolidated = 7
		}

		/// <summary>
		/// Registers a font image held in memory with GDI; pcFonts receives the number of fonts it
		/// added. LoadEmbeddedFont passes IntPtr.Zero for the reserved pdv argument.
		/// </summary>
		[DllImport("gdi32.dll")]
		private static extern IntPtr AddFontMemResourceEx(IntPtr pbFont, uint cbFont, IntPtr pdv, [In] ref uint pcFonts);

		private static bool printStarted = false;

		/// <summary>
		/// Holds the unmanaged block that LoadEmbeddedFont filled, and keeps it until DrawOverlay
		/// has finished drawing. DrawOverlay then frees the block and puts this field back to
		/// IntPtr.Zero.
		/// </summary>
		private static IntPtr fontMemory = IntPtr.Zero;

		/// <summary>
		/// HTML prefix for the validation report. It ends inside an open bold tag in the header
		/// cell, so ValidateForm appends the heading text and closes the tag, the cell and the row
		/// before adding the list.
		/// </summary>
		public static string U = "<HTML>\n<Head>\n<style type=\"text/css\">\n    body\n        {\n            margin: 5 5 5 5;\n        }\n    .Header\n        {\n            font-family: Tahoma;\n            font-size: 9pt;\n            color: White;\n        }\n    .Normal\n        {\n            font-family: Tahoma;\n            font-size: 9pt;\n            width: 100%;\n            background-color: white;\n        }\n</style>\n</Head>\n<Body>\n<Table border=1 width=\"100%\" cellPadding=3 CellSpacing=0>\n<TR><TD class=\"Header\" background=\"escomptepart1_htm_files/BG.JPG\">\n<B>";

		/// <summary>
		/// Closes the table, body and document opened by U. ValidateForm appends it after the error
		/// list.
		/// </summary>
		public static string S = "</Table></Body></HTML>";

		/// <summary>
		/// Page file names, relative to ApplicationStorage.InstallDir, in output order. Each entry
		/// becomes one PDF page or one printed page.
		/// </summary>
		private static string[] formFiles;

		/// <summary>
		/// Index into formFiles of the next page PrintPage will draw. CreateFormsClick resets it to
		/// 0 before every run, and PrintPage advances it by one per page.
		/// </summary>
		private static int pageIndex;

		private static FormKind formKind;

		private IContainer components;

		private VC panelButtons;

		private GroupBox grpSupportedForms;

		private TextBox tbFileName;

		private RadioButton radioPrint;

		private RadioButton radioPreview;

		private OX bBrowse;

		private OX bCreateForms;

		private SaveFileDialog saveFileDialog;

		private Panel panelFormsList;

		private WebBrowser wbValidationErrors;

		public LU()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The default file name is made of the first eight characters of each of the two values
		/// read through YFI.NV.JU, so shorter values are used whole. Spaces become underscores, and
		/// a "_-_" produced from " - " is then collapsed to a single underscore. For example, "AB -
		/// CD" becomes "AB_-_CD" and then "AB_CD". The name is upper-cased later.
		/// </summary>
		public LU(string formCode, string title)
		{
			InitializeComponent();
			panelButtons.R = true;
			string text = YFI.NV.JU("CS1", "CA1").ToString();
			string text2 = YFI.NV.JU("CS1", "CA2").ToString();
			int num = ((text.Length <= 8) ? text.Length : 8);
			int num2 = ((text2.Length <= 8) ? text2.Length : 8);
			string text3 = text.Substring(0, num) + text2.Substring(0, num2);
			text3 = text3.Replace(" ", "_");
			text3 = text3.Replace("_-_", "_");
			pageIndex = 0;
			string text4 = "";
			// Each case sets the title, the FormKind, the page list and a suffix for the default
			// file name. A code not listed here leaves the suffix empty, so no default path is
			// written. Because they are static, formKind and formFiles keep the values set by an
			// earlier instance.
			switch (formCode)
			{
			case "SR0700A1":
				CompactLayout();
				text4 = "-SR0700A1";
				base.Text = grpSupportedForms.Text = "SR-0700-A1";
				formKind = FormKind.SR0700A1;
				formFiles = new string[2]
				{
					"SR0700A1-1.frm",
					"SR0700A1-2.frm"
				};
				break;
			// The code "CA3" selects the SR-0700-M1 kind, the only kind that gets the printed
			// overlay and the signature block.
			case "CA3":
				CompactLayout();
				text4 = "-SR0700M1";
				base.Text = grpSupportedForms.Text = "SR-0700-M1";
				formKind = FormKind.SR0700M1;
				formFiles = new string[1]
				{
					"SR0700M1.frm"
				};
				break;
			case "09C1":
				text4 = "09C1";
				formKind = FormKind.NJCorporate;
				base.Text = grpSupportedForms.Text = "NJ-1120";
				formFiles = new string[3]
				{
					"NJ1120-1.frm",
					"NJ1120-2.frm",
					"NJ1120-3.frm"
				};
				break;
			case "09C5":
				text4 = "-NJTax";
				formKind = FormKind.NJCorporateConsolidated;
				base.Text = grpSupportedForms.Text = "NJ-Tax";
				formFiles = new string[2]
				{
					"NJ1120-1C.frm",
					"NJ1120-2C.frm"
				};
				break;
			case "08C14":
				CompactLayout();
				text4 = "08C14";
				formKind = FormKind.NJUnemployment;
				base.Text = grpSupportedForms.Text = "NJ-Unemployment";
				formFiles = new string[1]
				{
					"NJUnemployment.frm"
				};
				break;
			case "09C12":
				CompactLayout();
				text4 = "-NJTax";
				formKind = FormKind.Retail;
				base.Text = grpSupportedForms.Text = "NJ-Tax";
				// The third Retail page is chosen at run time: ST3.frm when YFI.NV.UI equals "1",
				// otherwise ST1.frm.
				formFiles = new string[3];
				formFiles[0] = "RetailTR1.frm";
				formFiles[1] = "RetailTR12.frm";
				if (YFI.NV.UI.Equals("1"))
				{
					formFiles[2] = "ST3.frm";
				}
				else
				{
					formFiles[2] = "ST1.frm";
				}
				break;
			case "09C13":
				CompactLayout();
				text4 = "-NJTax";
				formKind = FormKind.Services;
				base.Text = grpSupportedForms.Text = "NJ-Tax";
				formFiles = new string[1];
				if (YFI.NV.UI.Equals("1"))
				{
					formFiles[0] = "BST3.frm";
				}
				else
				{
					formFiles[0] = "BST1.frm";
				}
				break;
			case "09C7":
				text4 = "09C7";
				formKind = FormKind.EnterpriseZone;
				base.Text = grpSupportedForms.Text = "NJ-Enterprise Zone";
				formFiles = new string[3]
				{
					"EZCertification.frm",
					"EZAnnualRetail.frm",
					"EZAnnualService.frm"
				};
				break;
			}
			// The path is the ApplicationStorage.NetFileSaveDir prefix, the upper-cased name, the
			// suffix and ".pdf". For example, "AB_CD" with the suffix "08C14" gives
			// "AB_CD08C14.pdf" after that directory prefix.
			if (text4.Length > 0)
			{
				tbFileName.Text = ApplicationStorage.NetFileSaveDir + text3.ToUpper() + text4 + ".pdf";
			}
			// ApplyPreviewTexts runs only for English. In any other language the titles from the
			// switch and the texts set in InitializeComponent stay as they are.
			if (YFI.B == TaxFormLanguage.English)
			{
				ApplyPreviewTexts();
			}
		}

		/// <summary>
		/// Hides the validation browser and shrinks the group box and the window to the height of
		/// the output options. The create button is moved up into the space the browser left. All
		/// kinds call this except NJ-1120, the consolidated NJ return and the Enterprise Zone kind.
		/// </summary>
		private void CompactLayout()
		{
			bCreateForms.Location = new Point(190, 86);
			wbValidationErrors.Visible = false;
			grpSupportedForms.Size = new Size(628, 123);
			base.Size = new Size(664, 250);
		}

		/// <summary>
		/// Replaces the titles with "Preview:" captions that depend on the kind, then relabels the
		/// button and the two radio buttons. NJUnemployment has no branch here, so it keeps the
		/// title the constructor gave it.
		/// </summary>
		private void ApplyPreviewTexts()
		{
			if (formKind == FormKind.NJCorporate)
			{
				base.Text = grpSupportedForms.Text = "Preview: NJ Corporate Report";
			}
			else if (formKind == FormKind.SR0700A1)
			{
				base.Text = grpSupportedForms.Text = "Preview: SR-0700-A1";
			}
			else if (formKind == FormKind.SR0700M1)
			{
				base.Text = grpSupportedForms.Text = "Preview: SR-0700-M1";
			}
			else if (formKind == FormKind.Retail || formKind == FormKind.Services || formKind == FormKind.NJCorporateConsolidated)
			{
				base.Text = grpSupportedForms.Text = "Preview: NJ-Tax";
			}
			else if (formKind == FormKind.EnterpriseZone)
			{
				base.Text = grpSupportedForms.Text = "Preview: NJ-EZ-Zone";
			}
			bCreateForms.Text = "OK";
			bBrowse.Text = "Save document";
			radioPrint.Text = "To printer device";
			radioPreview.Text = "To PDF document";
		}

		private void OkClick(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.OK;
			Hide();
		}

		private void CancelClick(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
			Hide();
		}

		/// <summary>
		/// Wired only to radioPreview.CheckedChanged. That event fires both when the option is
		/// checked and when it is unchecked, so this handler covers both directions of the radio
		/// pair. The file name box and the browse button are usable only while PDF output is
		/// selected.
		/// </summary>
		private void OutputOptionChanged(object sender, EventArgs e)
		{
			if (radioPreview.Checked)
			{
				tbFileName.Enabled = true;
				bBrowse.Enabled = true;
			}
			else
			{
				tbFileName.Enabled = false;
				bBrowse.Enabled = false;
			}
		}

		/// <summary>
		/// Computes a modulus-11 check digit. Digits are weighted 2, 3, …, 7 starting from the
		/// rightmost digit, and the weights repeat from 2 after 7. The weighted sum is reduced
		/// modulo 11 and the result is 11 minus the remainder, with 10 or 11 folded to 0 or 1. For
		/// example, "123" gives 3·2 + 2·3 + 1·4 = 16, remainder 5, result 6. Any character that is
		/// not a digit makes Convert.ToInt32 throw. An empty string gives sum 0 and therefore digit
		/// 1.
		/// </summary>
		private static int ComputeCheckDigit(string ss)
		{
			int length = ss.Length;
			int[] array = new int[length];
			int[] array2 = new int[length];
			for (int i = 0; i < length; i++)
			{
				array[i] = Convert.ToInt32(ss.Substring(i, 1));
			}
			// The weights restart at 2 once they pass 7. A 7-digit string therefore uses, from
			// right to left, 2, 3, 4, 5, 6, 7, 2.
			int num = 2;
			for (int num2 = length - 1; num2 >= 0; num2--)
			{
				array2[num2] = array[num2] * num;
				num++;
				if (num > 7)
				{
					num = 2;
				}
			}
			int num3 = 0;
			for (int j = 0; j < length; j++)
			{
				num3 += array2[j];
			}
			// These lines compute num3 mod 11 by integer division. For example, a sum of 16 gives
			// a quotient of 1 and a remainder of 5.
			int num4 = num3 / 11;
			int num5 = num3 - num4 * 11;
			int num6 = 11 - num5;
			// A remainder of 0 gives 11 and a remainder of 1 gives 10. Subtracting 10 keeps the
			// result a single digit: 1 for remainder 0 and 0 for remainder 1.
			if (num6 > 9)
			{
				num6 -= 10;
			}
			return num6;
		}

		/// <summary>
		/// Builds the scan line as "&lt;id&gt;&lt;check&gt; &lt;TaxEngineManager.V&gt; &lt;amount&gt;", followed
		/// by a check digit over the whole line.
		/// </summary>
		private static string ScanLine
		{
			get
			{
				TaxEngineManager nV = YFI.NV;
				string format = "{0} {1} {2}";
				// Registration values of exactly eight characters get a leading "8", which makes
				// nine. The first check digit is then computed over "8" plus that value, so an
				// 8-character input is checked as "88" followed by the input.
				string text = nV.RP.ToString().TrimEnd();
				if (text.Length == 8)
				{
					text = "8" + text;
				}
				string str = Convert.ToString(ComputeCheckDigit("8" + text));
				double num = nV.MU("CA", "DA1");
				// The amount is written with two decimals, its '.' removed, and left-padded
				// with zeros to 13 characters. For example, 1234.56 becomes "123456" and then
				// "0000000123456".
				string input = num.ToString("0.00", CultureInfo.InvariantCulture);
				input = input.Replace(".", "");
				input = input.PadLeft(13, '0');
				string text2 = string.Format(format, text + str, TaxEngineManager.V, input);
				// The trailing check digit covers the whole line with its spaces removed and its
				// first two characters dropped. This means it includes the first check digit,
				// TaxEngineManager.V and the padded amount. All of them must be digits, or
				// ComputeCheckDigit throws.
				return text2 + " " + Convert.ToString(ComputeCheckDigit(text2.Replace(" ", "").Substring(2)));
			}
		}

		/// <summary>
		/// Builds the verification code: a prefix chosen by TaxEngineManager.P, then "10", the registration, "0"
		/// and a check digit, grouped with spaces.
		/// </summary>
		private static string VerificationCode
		{
			get
			{
				string[] array = new string[22]
				{
					"Preparer's Signature____________________Date ____/____/____",
					"Salary               $ ______________",
					"Interest            $ ______________",
					"09C5",
					"09C1",
					"Deductions Allowed  $ ______________",
					"NJ Taxable Income               $ ______________",
					"Pension               $ ______________",
					"Social Security       $______________",
					"Refund    $ ______________",
					"Estimated Tax $ ______________",
					"Credit     $ ______________",
					"Payment    $ ______________",
					"Income Withheld     $ ______________",
					"Tax Paid                  $ ______________",
					"Retirement Annuities $ ______________",
					"Earned Income          $______________",
					"Total                     $______________",
					"8",
					"Total Exemptions  $______________",
					"Tax Registration",
					"Total Payments       $ ______________"
				};
				string text = YFI.NV.RP.ToString().TrimEnd();
				if (text.Length == 8)
				{
					text = "8" + text;
				}
				// The value whose check digit is computed is "10", then the registration (nine
				// digits once an 8-digit value has been extended), then "0". Only after that is
				// the year-dependent prefix put in front, so the prefix is not covered by the
				// check digit.
				string text2 = "10" + text + "0";
				string str = Convert.ToString(ComputeCheckDigit(text2));
				// The array holds 22 entries, so TaxEngineManager.P must lie between 2014 and 2035 or the
				// lookup throws.
				text2 = array[TaxEngineManager.P - 2014] + text2 + str;
				// Each Insert counts positions in the string as already changed by the earlier
				// inserts, so the result is four groups of five characters followed by the rest.
				// Each call needs the string to be at least as long as the index it inserts at.
				text2 = text2.Insert(5, " ");
				text2 = text2.Insert(11, " ");
				text2 = text2.Insert(17, " ");
				return text2;
			}
		}

		/// <summary>
		/// Writes the signature-block fields CA14 to CA22 of CA3 through YFI.NV.QZ.
		/// CreateFormsClick calls it only for SR-0700-M1 and before any page is rendered, so the
		/// pages see these values. When LM.TP is true, the CA10 value and YFI.HP fill CA14 and
		/// CA16. Otherwise CA14 gets the fixed copy statement in the current language and CA16 gets
		/// the CA10 value.
		/// </summary>
		private static void FillSignatureBlock()
		{
			TaxEngineManager nV = YFI.NV;
			string value = "";
			string value2 = "";
			if (LM.TP)
			{
				value = nV.RU("CA", "CA10");
				value2 = YFI.HP;
			}
			else
			{
				value = ((YFI.B == TaxFormLanguage.English) ? "This is a true and correct copy of the tax form(s) that is being electronically filed on behalf of the above taxpayer at their request" : "Esta es una copia fiel y correcta de los formularios que se presentan electrónicamente en nombre del contribuyente a petición suya");
				value2 = nV.RU("CA", "CA10");
			}
			nV.QZ("CA3", "CA14", value);
			nV.QZ("CA3", "CA16", value2);
			nV.QZ("CA3", "CA17", "Sample Tax Services, LLC");
			string text = nV.RU("CS1", "CS9");
			// The contact pair is chosen by whether the stored CS9 code starts with "09C5" or
			// "09C1". These are the same codes the constructor maps to the NJ corporate kinds.
			if (text.StartsWith("09C5") || text.StartsWith("09C1"))
			{
				nV.QZ("CA3", "CA18", "555-010-0100");
				nV.QZ("CA3", "CA19", "(555) 010-0101");
			}
			else
			{
				nV.QZ("CA3", "CA18", "555-010-0101");
				nV.QZ("CA3", "CA19", "(555) 010-0102");
			}
			nV.QZ("CA3", "CA20", nV.RU("CS1", "CA9"));
			// CA21 gets the CA8 and CA5 values joined by a space, with a trailing ", ". CA22 gets
			// CA2 followed by CA1.
			nV.QZ("CA3", "CA21", nV.RU("CS1", "CA8") + " " + nV.RU("CS1", "CA5") + ", ");
			nV.QZ("CA3", "CA22", nV.RU("CS1", "CA2") + " " + nV.RU("CS1", "CA1"));
		}

		private static void DrawOverlay(XGraphics xQ)
		{
			XSolidBrush xSolidBrush = new XSolidBrush(XColors.Black);
		}

		/// <summary>
		/// Copies the embedded font into a CoTaskMem block and registers the block both with GDI
		/// and with the given PrivateFontCollection. The collection uses the block in place, so the
		/// memory must stay allocated until the collection is disposed. fontMemory keeps only the
		/// last block, and DrawOverlay frees it.
		/// </summary>
		private static void LoadEmbeddedFont(PrivateFontCollection input, string title)
		{
			byte[] array = ReadResource(Assembly.GetExecutingAssembly(), title);
			IntPtr intPtr = Marshal.AllocCoTaskMem(array.Length);
			Marshal.Copy(array, 0, intPtr, array.Length);
			uint pcFonts = 0u;
			AddFontMemResourceEx(intPtr, (uint)array.Length, IntPtr.Zero, ref pcFonts);
			input.AddMemoryFont(intPtr, array.Length);
			fontMemory = intPtr;
		}

		/// <summary>
		/// The manifest resource is looked up as the assembly name, a dot and resourceName. A
		/// missing resource raises an exception that names the resource. The stream is read with a
		/// single Read call into a buffer as long as the stream.
		/// </summary>
		private static byte[] ReadResource(Assembly assembly, string resourceName)
		{
			string name = assembly.GetName().Name;
			Stream manifestResourceStream = assembly.GetManifestResourceStream(name + "." + resourceName);
			if (manifestResourceStream == null)
			{
				throw new Exception(string.Format("Cannot find PFR named '{0}'!", resourceName));
			}
			byte[] array = new byte[manifestResourceStream.Length];
			int num = manifestResourceStream.Read(array, 0, (int)manifestResourceStream.Length);
			manifestResourceStream.Close();
			return array;
		}

		/// <summary>
		/// When the requested family does not exist, System.Drawing substitutes a fallback family.
		/// Comparing the resulting Font.Name with the request, ignoring case, therefore tells
		/// whether the font is installed. The font is disposed in the finally block on either
		/// result.
		/// </summary>
		private static bool IsFontInstalled(string fontName)
		{
			Font font = new Font(fontName, 8f);
			try
			{
				return fontName.Equals(font.Name, StringComparison.InvariantCultureIgnoreCase);
			}
			finally
			{
				if (font != null)
				{
					((IDisposable)font).Dispose();
				}
			}
		}

		/// <summary>
		/// Draws the scan line and the verification code on a printed SR-0700-M1 page. Coordinates
		/// are in the 850 by 1100 space that PrintPage has already scaled. When Segoe UI is not
		/// installed, the embedded copy is loaded, and Arial is used if the private collection does
		/// not end up with exactly one family. The verification code always uses Segoe Script in
		/// bold.
		/// </summary>
		private static void DrawOverlay(PrintPageEventArgs e)
		{
			PrivateFontCollection privateFontCollection = new PrivateFontCollection();
			System.Drawing.FontFamily fontFamily;
			if (!IsFontInstalled("Segoe UI"))
			{
				LoadEmbeddedFont(privateFontCollection, "Segoe_UI.TTF");
				System.Drawing.FontFamily[] families = privateFontCollection.Families;
				fontFamily = ((families.Length != 1) ? new System.Drawing.FontFamily("Arial") : families[0]);
			}
			else
			{
				fontFamily = new System.Drawing.FontFamily("Segoe UI");
			}
			SolidBrush brush = new SolidBrush(Color.Black);
			System.Drawing.Font font = new System.Drawing.Font(fontFamily, 10f, FontStyle.Regular, GraphicsUnit.Point, 204);
			e.Graphics.DrawString(ScanLine, font, brush, new PointF(167f, 820f));
			font = new System.Drawing.Font(new System.Drawing.FontFamily("Segoe Script"), 10f, FontStyle.Bold, GraphicsUnit.Point, 204);
			e.Graphics.DrawString(VerificationCode, font, brush, new PointF(613f, 875f));
			// The collection is disposed before its unmanaged font block is freed, because freeing
			// the block first would leave the collection pointing at released memory. Resetting
			// fontMemory keeps a later call from freeing the same block twice.
			privateFontCollection.Dispose();
			if (fontMemory != IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(fontMemory);
				fontMemory = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Adds one PDF page per entry of formFiles, in order. A new XGraphics is opened for each
		/// page and the previous one is disposed first, and the last one is disposed after the
		/// loop. 612 by 792 is 0.72 times the 850 by 1100 used for printing in both directions. The
		/// document is saved to fileName, and a language-dependent message confirms it.
		/// </summary>
		private void CreatePdf(string fileName)
		{
			int num = 612;
			int num2 = 792;
			bool flag = YFI.B == TaxFormLanguage.English;
			PdfDocument pdfDocument = new PdfDocument();
			XGraphics xGraphics = null;
			string[] array = formFiles;
			foreach (string fileName2 in array)
			{
				PdfPage pdfPage = pdfDocument.AddPage();
				if (xGraphics != null)
				{
					xGraphics.Dispose();
				}
				xGraphics = XGraphics.FromPdfPage(pdfPage);
				string fileName3 = ApplicationStorage.InstallDir + fileName2;
				ZOS zOS = new ZOS(YFI.NV, -1, num, num2, 0, fileName3, true);
				zOS.JP();
				zOS.AP(xGraphics, 0, 0);
				// On the PDF path only the XGraphics overload of DrawOverlay is called. The
				// printed scan line and verification code come from the PrintPageEventArgs
				// overload instead.
				if (formKind == FormKind.SR0700M1)
				{
					DrawOverlay(xGraphics);
				}
			}
			xGraphics.Dispose();
			pdfDocument.Save(fileName);
			MessageBox.Show(flag ? "The PDF file has been created. Please check the attached PDF document." : "La aplicación creó un documento PDF y ejecutó el visor PDF predeterminado. Por favor, compruebe el documento adjunto.", "Preview", MessageBoxButtons.OK);
		}

		/// <summary>
		/// Entry point for output. SR-0700-M1 first gets its signature block written. NJ-1120 must
		/// pass ValidateForm, which shows the errors in the browser and stops here when there are
		/// any. The other kinds go straight to output.
		/// </summary>
		private void CreateFormsClick(object sender, EventArgs e)
		{
			if (formKind == FormKind.SR0700M1)
			{
				FillSignatureBlock();
			}
			else if (formKind == FormKind.NJCorporate && !ValidateForm())
			{
				return;
			}
			bool flag = YFI.B == TaxFormLanguage.English;
			pageIndex = 0;
			// PDF path. An existing file is deleted only after the user answers Yes, and any other
			// answer ends the click with nothing written. Exceptions from deleting or creating the
			// file are passed to YFI.NV.XY as warnings instead of propagating.
			if (radioPreview.Checked)
			{
				try
				{
					if (File.Exists(tbFileName.Text))
					{
						if (MessageBox.Show(flag ? ("File " + tbFileName.Text + " already exists, do you want to overwrite it? ") : ("Ya existe un archivo " + tbFileName.Text + ", ¿lo desea reemplazar?"), "Preview", MessageBoxButtons.YesNo) != DialogResult.Yes)
						{
							return;
						}
						File.Delete(tbFileName.Text);
					}
					CreatePdf(tbFileName.Text);
				}
				catch (Exception ex)
				{
					YFI.NV.XY(TaxEngineSeverity.Warning, MSGID.N, ex.Message);
				}
				return;
			}
			// Print path. The chosen printer name is copied onto the PrintDocument before Print.
			// Print then calls PrintPage once per page until HasMorePages is false. Print errors
			// are passed to YFI.NV.XY as warnings, and the dialog is disposed either way.
			PrintDocument printDocument = new PrintDocument();
			printDocument.PrintPage += PrintPage;
			System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
			printDialog.Document = printDocument;
			printDialog.UseEXDialog = true;
			printStarted = true;
			if (printDialog.ShowDialog(this) == DialogResult.OK)
			{
				try
				{
					printDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
					printDocument.Print();
				}
				catch (Exception ex2)
				{
					YFI.NV.XY(TaxEngineSeverity.Warning, MSGID.N, ex2.Message);
				}
			}
			printDialog.Dispose();
		}

		/// <summary>
		/// Draws the page formFiles[pageIndex], which was laid out for an 850 by 1100 space. The
		/// graphics are scaled by yC.D / 850 and yC.T / 1100, so a yC.D of 850 gives a horizontal
		/// factor of 1. The transform is reset before returning so the next page starts unscaled.
		/// </summary>
		private static void PrintPage(object sender, PrintPageEventArgs e)
		{
			YC yC = new YC(e);
			int num = 850;
			int num2 = 1100;
			e.HasMorePages = true;
			string fileName = ApplicationStorage.InstallDir + formFiles[pageIndex];
			ZOS zOS = new ZOS(YFI.NV, -1, num, num2, 0, fileName, true);
			float sx = yC.D / 850f;
			float sy = yC.T / 1100f;
			e.Graphics.ScaleTransform(sx, sy);
			zOS.JP();
			zOS.RP(e.Graphics, 0, 0);
			if (formKind == FormKind.SR0700M1)
			{
				DrawOverlay(e);
			}
			e.Graphics.ResetTransform();
			// With three page files, the first call leaves pageIndex at 1 and HasMorePages true.
			// The third call leaves pageIndex at 3 and HasMorePages false, which ends the print
			// job.
			pageIndex++;
			e.HasMorePages = pageIndex < formFiles.Length;
		}

		/// <summary>
		/// Opens the save dialog at the network save folder with the current path preselected. Any
		/// result other than Cancel replaces the path.
		/// </summary>
		private void BrowseClick(object sender, EventArgs e)
		{
			saveFileDialog.Filter = "PDF file|*.pdf|All files|*.*";
			saveFileDialog.FileName = tbFileName.Text;
			saveFileDialog.InitialDirectory = ApplicationStorage.NetFileSaveDir;
			if (saveFileDialog.ShowDialog(this) != DialogResult.Cancel)
			{
				tbFileName.Text = saveFileDialog.FileName;
			}
		}

		/// <summary>
		/// Reads row 0 of the 09C1 table, so at least one row must exist. Messages are English when
		/// YFI.B equals TaxFormLanguage.English and Spanish otherwise.
		/// </summary>
		private StringCollection ValidationErrors
		{
			// A field counts as present when its paired call returns false and its text is not
			// empty; for example, V goes with CZ and Z goes with MZ. Fields tested with
			// StartsWith("8") count as set only when their text begins with "8". The first block
			// checks the taxpayer identifiers and names. If it produces any message, the method
			// returns early, so the preparer, contact and employer checks run only once that block
			// is clean.
			get
			{
				StringCollection stringCollection = new StringCollection();
				// mSI is dynamic, so its members are bound at run time. Passing it to IsFieldEmpty
				// and ValidateCodeGroup requires the runtime object to be a DataRow.
				dynamic mSI = YFI.NV.NZ("09C1").Rows[0];
				bool flag = YFI.B == TaxFormLanguage.English;
				long result = 0L;
				string format = "«{0}» is a mandatory field";
				if (!flag)
				{
					format = "«{0}» es un campo obligatorio";
				}
				string format2 = "«{0}» must be {1} digits";
				if (!flag)
				{
					format2 = "«{0}» tiene que ser de {1} dígitos";
				}
				// When the registration, the BRT ID and the FEIN are all absent, only that one
				// message is returned and no other check runs.
				if (mSI.CZ() || mSI.V.Length == 0)
				{
					if (mSI.MZ() || mSI.Z.Length == 0)
					{
						if (mSI.TZ() || mSI.U.Length == 0)
						{
							int num = stringCollection.Add(flag ? "Either the «Tax Registration», the «BRT Tax ID» or the «FEIN» is needed" : "Es necesario proporcionar la «Matrícula Fiscal», el «Identificador único del BRT» o el «FEIN»");
							return stringCollection;
						}
					}
				}
				// Each identifier that is present must parse as a long. The registration and the
				// BRT ID must be 10 characters long and the FEIN 9. The registration and the FEIN
				// together are rejected.
				if (!mSI.CZ() && mSI.V.Length != 0 && !long.TryParse(mSI.V, out result))
				{
					stringCollection.Add(string.Format(format, "Tax Registration"));
				}
				if (!mSI.MZ() && mSI.Z.Length != 0 && !long.TryParse(mSI.Z, out result))
				{
					stringCollection.Add(string.Format(format, "BRT Tax ID"));
				}
				if (!mSI.TZ() && mSI.U.Length != 0 && !long.TryParse(mSI.U, out result))
				{
					stringCollection.Add(string.Format(format, "FEIN"));
				}
				if (!mSI.CZ() && mSI.V.Length != 0)
				{
					if (mSI.V.Length != 10)
					{
						stringCollection.Add(string.Format(format2, "Tax Registration", "10"));
					}
				}
				if (!mSI.MZ() && mSI.Z.Length != 0 && mSI.Z.Length != 10)
				{
					stringCollection.Add(string.Format(format2, "BRT Tax ID", "10"));
				}
				if (!mSI.TZ() && mSI.U.Length != 0 && mSI.U.Length != 9)
				{
					stringCollection.Add(string.Format(format2, "BRT Tax ID", "9"));
				}
				if (!mSI.CZ() && mSI.V.Length != 0 && !mSI.TZ() && mSI.U.Length != 0)
				{
					stringCollection.Add(flag ? "Both, «Tax Registration» and «FEIN» must not be used simultaneously" : "«Matrícula Fiscal» y «FEIN» no deben utilizarse simultáneamente");
				}
				// First name and middle initial must come as a pair, and a last name needs both of
				// them.
				if (!mSI.JZ() && mSI.B.Length != 0 && (mSI.WZ() || mSI.N.Length == 0))
				{
					stringCollection.Add(flag ? "If «First Name» is present, then «Middle Initial» must present" : "Si se especifica el «Nombre» entonces se debe especificar la «Inicial del segundo nombre»");
				}
				if (!mSI.WZ() && mSI.N.Length != 0 && (mSI.JZ() || mSI.B.Length == 0))
				{
					stringCollection.Add(flag ? "If «Middle Initial» is present, then «First Name» must present" : "Si se especifica la «Inicial del segundo nombre» entonces se debe especificar el «Nombre»");
				}
				if (!mSI.OU() && mSI.L.Length != 0 && (mSI.JZ() || mSI.B.Length == 0 || mSI.WZ() || mSI.N.Length == 0))
				{
					stringCollection.Add(flag ? "If «Last Name» is present, then «First Name» and «Middle Initial» must present" : "Si se especifica el «Apellido» entonces se debe especificar el «Nombre» y la «Inicial del segundo nombre»");
				}
				if (stringCollection.Count > 0)
				{
					return stringCollection;
				}
				// The preparer fields are checked only when at least one of Q, OP and PP is
				// present. Otherwise the single "is needed" message is added instead.
				if ((mSI.KU() || mSI.Q.Length == 0) && (mSI.AU() || mSI.OP.Length == 0) && (mSI.FU() || mSI.PP.Length == 0))
				{
					int num2 = stringCollection.Add(flag ? "Either the «Preparer FEIN», the «PTIN» or the «Tax Preparer FIRM EIN» is needed" : "Es necesario proporcionar el «FEIN del preparador», el «PTIN» o el «FEIN de la FIRMA del Preparador»");
				}
				else
				{
					if (!mSI.KU() && mSI.Q.Length != 0 && !long.TryParse(mSI.Q, out result))
					{
						stringCollection.Add(string.Format(format, "10"));
					}
					if (!mSI.AU() && mSI.OP.Length != 0 && !long.TryParse(mSI.OP, out result))
					{
						stringCollection.Add(string.Format(format, "PTIN"));
					}
					if (!mSI.FU() && mSI.PP.Length != 0 && !long.TryParse(mSI.PP, out result))
					{
						stringCollection.Add(string.Format(format, "Tax Preparer FIRM EIN"));
					}
					if (!mSI.KU() && mSI.Q.Length != 0 && mSI.Q.Length != 10)
					{
						stringCollection.Add(string.Format(format2, "10", "10"));
					}
					if (!mSI.AU() && mSI.OP.Length != 0 && mSI.OP.Length != 10)
					{
						stringCollection.Add(string.Format(format2, "PTIN", "10"));
					}
					if (!mSI.FU() && mSI.PP.Length != 0 && mSI.PP.Length != 3)
					{
						stringCollection.Add(string.Format(format2, "PTIN", "3"));
					}
					if (!mSI.KU() && mSI.Q.Length != 0 && !mSI.FU() && mSI.PP.Length != 0)
					{
						stringCollection.Add(flag ? "Both, «Preparer FEIN» and «Tax Preparer FIRM EIN» must not be used simultaneously" : "«FEIN del Preparador» y «FEIN de la FIRMA del Preparador» no deben utilizarse simultáneamente");
					}
					if (!mSI.AU() && mSI.OP.Length != 0 && (mSI.KU() || mSI.Q.Length == 0) && (mSI.FU() || mSI.PP.Length == 0))
					{
						stringCollection.Add(flag ? "If «PTIN» is present, then «Preparer's FEIN» or «Tax Preparer FIRM EIN» must present" : "Si se especifica el «PTIN» entonces se debe especificar el «FEIN del Preparador» o «FEIN de la FIRMA del Preparador»");
					}
				}
				if (!mSI.VY() && mSI.IP.Length != 0 && (mSI.ZY() || mSI.ZP.Length == 0))
				{
					stringCollection.Add(flag ? "If «First Name» is present, then «Middle Initial» must present" : "Si se especifica el «Nombre» entonces se debe especificar la «Inicial del segundo nombre»");
				}
				if ((mSI.VY() || mSI.IP.Length == 0) && !mSI.ZY() && mSI.ZP.Length != 0)
				{
					stringCollection.Add(flag ? "If «Middle Initial» is present, then «First Name» must present" : "Si se especifica la «Inicial del segundo nombre» entonces se debe especificar el «Nombre»");
				}
				if ((mSI.VY() || mSI.IP.Length == 0) && (mSI.ZY() || mSI.ZP.Length == 0) && (mSI.YY() || mSI.UP.Length == 0))
				{
					stringCollection.Add(flag ? "If «Title» is present, then «First Name» and «Middle Initial» must present" : "Si se especifica el «Cargo del Registrado» entonces se debe especificar el «Nombre del Registrado» y la «Inicial del segundo nombre del Registrado»");
				}
				// Fires when both IP and ZP are present but UP, YP and BP are all absent.
				if (!mSI.VY() && mSI.IP.Length != 0 && !mSI.ZY() && mSI.ZP.Length != 0 && (mSI.YY() || mSI.UP.Length == 0) && (mSI.BY() || mSI.YP.Length == 0) && (mSI.EY() || mSI.BP.Length == 0))
				{
					stringCollection.Add(flag ? "If the «Contact Person» is present, then «Title» or «Telephone» or «International» must present" : "Si se especifica la «Persona de Contactar» entonces se debe especificar el «Cargo del Registrado», el «Teléfono» o el «Número internacional»");
				}
				if (!mSI.BY() && mSI.YP.Length != 0 && (!mSI.EY() || mSI.BP.Length != 0) && (mSI.YY() || mSI.UP.Length == 0))
				{
					stringCollection.Add(flag ? "If «Telephone» should be used when «First Name» or «Title» present. POA should be telephone only if no «First Name» or «Title» present" : "El «Teléfono» debería utilizarse cuando el «Nombre del Registrado» o el  «Cargo del Registrado» está presente. El nombre del apoderado tendrá que ser solamente el teléfono y ni el «Nombre» ni el «Cargo» deben de estar presentes");
				}
				// The third-party group passes only when EP, HP, LP and GP are all present and GP
				// is exactly six characters. It is also skipped entirely when none of the four is
				// given.
				if (((!mSI.CY() && mSI.EP.Length != 0) || (!mSI.MY() && mSI.HP.Length != 0) || (!mSI.TY() && mSI.LP.Length != 0) || (!mSI.JY() && mSI.GP.Length != 0)) && (mSI.CY() || mSI.EP.Length == 0 || mSI.MY() || mSI.HP.Length == 0 || mSI.TY() || mSI.LP.Length == 0 || mSI.JY() || mSI.GP.Length != 6))
				{
					stringCollection.Add(flag ? "If «Third-Party Designee» is used the «Designee's Name», «Third-Party Telephone» and «STD Test» must be supplied" : "Si se utilizará un tercero autorizado, se debe proporcionar destos: el «Nombre del tercero autorizado», el «Teléfono del tercero autorizado» y el «Examen de la plataforma electrónica STD»");
				}
				if (!mSI.VS() && mSI.TP.Length != 0 && (mSI.KU() || mSI.Q.Length == 0) && (mSI.AU() || mSI.OP.Length == 0))
				{
					stringCollection.Add(flag ? "«Preparer PIN» can only be used when «Preparer FEIN» or «PTIN» must be supplied" : "El «NIP del Preparador» sólo se puede utilizar si se proporciona el «FEIN del Preparador» o el «PTIN»");
				}
				if (!mSI.VS() && mSI.TP.Length != 0)
				{
					int result2 = 0;
					// The short-circuit order makes Substring(5, 2) run only on 7-character
					// values. As an example, "A123456" passes, and "A123410" fails because its
					// last two characters are "10".
					if (mSI.TP.Length != 7 || !int.TryParse(mSI.TP.Substring(1), out result2) || !char.IsLetter(mSI.TP, 0) || mSI.TP.Substring(5, 2).Equals("10"))
					{
						stringCollection.Add(flag ? "«Preparer PIN» must be 7 characters long where first 5 characters are alphabetic (e.g. «BACDE98761») and last 2 characters may not be «10»" : "El «NIP del preparador» debe tener 7 caracteres de longitud donde los primeros 5 caracteres son alfabéticos (e.g. «BACDE98761») y los últimos 2 caracteres no pueden ser «10»");
					}
				}
				if ((mSI.ZS() || !mSI.KP.StartsWith("8")) && !mSI.SS() && mSI.RP.StartsWith("8"))
				{
					stringCollection.Add(flag ? "If «Employee's Social Security» field is missing, then «Social Security's Withheld amount» must be missing as well" : "Si el campo «Seguro social del empleado» está ausente, entonces, la «Cantidad retenida del Seguro social» debe de estar ausente también.");
				}
				if (!mSI.ZS() && mSI.KP.StartsWith("8") && ((!mSI.ES() && mSI.AP.StartsWith("8")) || (!mSI.AS() && mSI.OV.StartsWith("8")) || (!mSI.FS() && mSI.PV.StartsWith("8")) || (!mSI.QS() && mSI.VV.StartsWith("8")) || (!mSI.PB() && mSI.IV.StartsWith("8")) || (!mSI.IB() && mSI.ZV.StartsWith("8")) || (!mSI.UB() && mSI.UV.StartsWith("8")) || (!mSI.SB() && mSI.YV.StartsWith("8")) || (!mSI.EB() && mSI.SV.StartsWith("8")) || (!mSI.XB() && mSI.BV.StartsWith("8")) || (!mSI.FB() && mSI.XV.StartsWith("8")) || (!mSI.YN() && mSI.DV.StartsWith("8")) || (!mSI.TN() && mSI.AV.StartsWith("8")) || (!mSI.VE() && mSI.QV.StartsWith("8")) || (!mSI.EE() && mSI.II.StartsWith("8"))))
				{
					stringCollection.Add(flag ? "If «Employee's Social Security» field is present, then the at least one of the fields starting with «Social Security'» must be present as well" : "Si el campo «Seguro social del empleado» está presente, entonces, por lo menos uno de los campos que empiezan con «Seguro social» también deben de estar presentes");
				}
				if ((mSI.SS() || !mSI.RP.StartsWith("8")) && !mSI.ES() && mSI.AP.StartsWith("8") && !mSI.AS() && mSI.OV.StartsWith("8"))
				{
					stringCollection.Add(flag ? "If «Social Security's Withheld amount» field is missing, then the «Social Security's amounts for Medicine» must be missing as well" : "Si el campo «Cantidad retenida del Seguro social» está ausente, entonces, la «Cantidad retenida del Seguro social para los servicios médicos» debe de estar ausente también.");
				}
				if (!mSI.ES() && mSI.AP.StartsWith("8") && (mSI.LS() || mSI.JP.Length == 0) && (mSI.CS() || mSI.FP.Length == 0) && (mSI.MS() || mSI.WP.Length == 0) && (mSI.KS() || mSI.QP.Length == 0))
				{
					stringCollection.Add(flag ? "If «Social Security's amounts for Medicine» are present, then at least one of the fields starting with «Wages of Employee's» must be present as well" : "Si las «Cantidades de seguro social para los servicios médicos» están presentes, entonces, al menos uno de los campos que empiezan con «Salario de empleado» también debe de estar presente");
				}
				if (!mSI.LS() && mSI.JP.Length != 0 && mSI.JP.Length != 7)
				{
					stringCollection.Add(string.Format(format2, "Wages of Employee's Social Security", "7"));
				}
				if (!mSI.CS() && mSI.FP.Length != 0 && mSI.FP.Length != 7)
				{
					stringCollection.Add(string.Format(format2, "Wages of Employee's Medicare", "7"));
				}
				if (!mSI.MS() && mSI.WP.Length != 0 && mSI.WP.Length != 7)
				{
					stringCollection.Add(string.Format(format2, "Wages of Employee's Medicare Plus", "7"));
				}
				if (!mSI.KS() && mSI.QP.Length != 0 && mSI.QP.Length != 7)
				{
					stringCollection.Add(string.Format(format2, "Wages of Employee's Additional Medicare", "7"));
				}
				if (!mSI.LS() && mSI.JP.Length != 0 && !long.TryParse(mSI.JP, out result))
				{
					stringCollection.Add(string.Format(format, "Wages of Employee's Social Security"));
				}
				if (!mSI.CS() && mSI.FP.Length != 0 && !long.TryParse(mSI.FP, out result))
				{
					stringCollection.Add(string.Format(format, "Wages of Employee's Medicare"));
				}
				if (!mSI.MS() && mSI.WP.Length != 0 && !long.TryParse(mSI.WP, out result))
				{
					stringCollection.Add(string.Format(format, "Wages of Employee's Medicare Plus"));
				}
				if (!mSI.KS() && mSI.QP.Length != 0 && !long.TryParse(mSI.QP, out result))
				{
					stringCollection.Add(string.Format(format, "Wages of Employee's Additional Medicare"));
				}
				if ((!mSI.ZS() && mSI.KP.StartsWith("8")) || (!mSI.SS() && mSI.RP.StartsWith("8") && ((!mSI.FS() && mSI.PV.StartsWith("8")) || (!mSI.QS() && mSI.VV.StartsWith("8")) || (!mSI.PB() && mSI.IV.StartsWith("8")) || (!mSI.IB() && mSI.ZV.StartsWith("8")) || (!mSI.UB() && mSI.UV.StartsWith("8")) || (!mSI.SB() && mSI.YV.StartsWith("8")) || (!mSI.EB() && mSI.SV.StartsWith("8")) || (!mSI.XB() && mSI.BV.StartsWith("8")) || (!mSI.FB() && mSI.XV.StartsWith("8")) || (!mSI.YN() && mSI.DV.StartsWith("8")) || (!mSI.TN() && mSI.AV.StartsWith("8")) || (!mSI.VE() && mSI.QV.StartsWith("8")) || (!mSI.EE() && mSI.II.StartsWith("8")))))
				{
					stringCollection.Add(flag ? "«Employee's Social Security» and «Social Security's Withheld amount» missing, can be grouped and can't be used in combination with any other «Social Security» field, except «Nonmedicare Compensation or Wages»" : "«Seguro social del empleado» y «Cantidad retenida del seguro social» ausentes, pueden ser agrupados y no se pueden utilizar en combinacion con cualquier otro campo de «Seguro social», a diferencia del campo «Compensacion o salario no-Medicare»");
				}
				// Checks five code groups. Each group is examined only when its base field starts
				// with "8".
				ValidateCodeGroup(flag, stringCollection, mSI, "04C46");
				ValidateCodeGroup(flag, stringCollection, mSI, "04C47");
				ValidateCodeGroup(flag, stringCollection, mSI, "04C48");
				ValidateCodeGroup(flag, stringCollection, mSI, "04C55");
				ValidateCodeGroup(flag, stringCollection, mSI, "04C56");
				// flag3 is true when 04C78 to 04C82 are empty and neither HI nor MI is set. The
				// two deceased checks below read it, and it is reused later as a scratch flag.
				bool flag3 = IsFieldEmpty(mSI, "04C78") && IsFieldEmpty(mSI, "04C79") && IsFieldEmpty(mSI, "04C80") && (mSI.QE() || !mSI.HI.StartsWith("8")) && IsFieldEmpty(mSI, "04C81") && IsFieldEmpty(mSI, "04C82") && (mSI.SH() || !mSI.MI.StartsWith("8"));
				if ((mSI.GE() || !mSI.UI.StartsWith("8")) && flag3)
				{
					stringCollection.Add(flag ? "If «Deceased» check box is not present, then «date of death» and either «Employer's fund or trust is canceled» or «Employer has deposited all contributions into trust» must not be present" : "Si la casilla de «Difunto» no está presente, entonces, la «fecha de deceso» y ya sea «El fondo o fideicomiso del empleador está cancelado» o «El empleador ha depositado todas las contribuciones en el fideicomiso» deben de estar ausentes");
				}
				if (!mSI.GE() && mSI.UI.StartsWith("8") && !flag3)
				{
					stringCollection.Add(flag ? "If «Deceased» check box is not present and «Deceased date» has been specified, then either «Employer's fund or trust is canceled» or «Employer has deposited all contributions into trust» must be present, but not the both" : "Si la casilla de «Difunto» no está presente y la «fecha de deceso» ha sido especificada, entonces, ya sea «El fondo o fideicomiso del empleador está cancelado» o «El empleador ha depositado todas las contribuciones en el fideicomiso» deben de estar presentes, pero no los dos");
				}
				if (!mSI.QE() && mSI.HI.StartsWith("8") && IsFieldEmpty(mSI, "04C78") && IsFieldEmpty(mSI, "04C79") && IsFieldEmpty(mSI, "04C80"))
				{
					stringCollection.Add(flag ? "If one of the checkbox fields OR «date of cancellation has been entered», then none of the fields since and including «Employer's fund or trust is canceled»" : "Si se especifica una de las casillas OR la «fecha de la cancelación ha sido ingresada», entonces se debe dejar vacíos todos los campos que abarcan desde «El fondo o fideicomiso del empleador está cancelado» y todos los campos hasta el final del formulario");
				}
				if (!mSI.SH() && mSI.MI.StartsWith("8") && (IsFieldEmpty(mSI, "04C81") || IsFieldEmpty(mSI, "04C82")))
				{
					stringCollection.Add(flag ? "If «fund or trust» are present, then «Employer has deposited» must be absent or must have at least one of the checkboxappropriately checked" : "Si «fondo o fideicomiso» están presentes, entonces, no debe estar presente «El empleador ha depositado todos los aportes al fondo o fideicomiso» o al menos una de las casillas debe de estar apropiadamente marcada");
				}
				// These four checks treat 04C83 and 04C84 as a pair tied to DI. When DI is set,
				// exactly one of the two being empty is an error, and so is both being empty. When
				// DI is not set, either one being non-empty is an error.
				if (!mSI.NH() && mSI.DI.StartsWith("8") && IsFieldEmpty(mSI, "04C83") && !IsFieldEmpty(mSI, "04C84"))
				{
					stringCollection.Add(flag ? "If «Succeeding employer» has been checked, then «previous employer» must also be" : "Si la casilla de «Empleador sucesor» ha sido marcada, entonces, la casilla de «Empleador previo» también debe de ser marcada");
				}
				if (!mSI.NH() && mSI.DI.StartsWith("8") && IsFieldEmpty(mSI, "04C84") && !IsFieldEmpty(mSI, "04C83"))
				{
					stringCollection.Add(flag ? "If «Previous employer» has been checked, then «succeeding employer» had to be" : "Si la casilla de «Empleador previo» ha sido marcada, entonces la casilla de «Empleador sucesor» se tuvo que haber marcado también");
				}
				if (!mSI.NH() && mSI.DI.StartsWith("8") && IsFieldEmpty(mSI, "04C83") && IsFieldEmpty(mSI, "04C84"))
				{
					stringCollection.Add(flag ? "If «succeeding employer» and «Previous employer» are checked, then provide «important papers» is checked as well" : "Si la casilla «Empleador sucesor» y «Empleador previo» han sido marcadas, entonces la casilla «importantes documentos» también debe de ser marcada");
				}
				if ((mSI.NH() || !mSI.DI.StartsWith("8")) && (!IsFieldEmpty(mSI, "04C83") || !IsFieldEmpty(mSI, "04C84")))
				{
					stringCollection.Add(flag ? "If «succeeding employer» or «Previous employer» are not checked, then «important papers» must not be checked as well" : "Si la casilla de «Empleador sucesor» o de «Empleador previo» no son marcadas, entonces la casilla de «documentos importantes» tampoco se debe de marcar");
				}
				// These four checks apply the same pattern to 04C85 and 04C86, tied to RI.
				if (!mSI.MH() && mSI.RI.StartsWith("8") && IsFieldEmpty(mSI, "04C85") && !IsFieldEmpty(mSI, "04C86"))
				{
					stringCollection.Add(flag ? "If <<Ceasing to employ>> has been checked, then <<NJUI>> must also be" : "Si la casilla de <<Ceasing to employ>> ha sido marcada, entonces, la casilla de <<NJUI>> tambien debe de ser marcada");
				}
				if (!mSI.MH() && mSI.RI.StartsWith("8") && IsFieldEmpty(mSI, "04C86") && !IsFieldEmpty(mSI, "04C85"))
				{
					stringCollection.Add(flag ? "If <<NJUI>> has been checked, then <<Ceasing to employ>> had to be" : "Si la casilla de <<NJUI>> ha sido marcada, entonces la casilla de <<Ceasing to employ>> se tuvo que haber marcado tambien");
				}
				if (!mSI.MH() && mSI.RI.StartsWith("8") && IsFieldEmpty(mSI, "04C85") && IsFieldEmpty(mSI, "04C86"))
				{
					stringCollection.Add(flag ? "If <<Ceasing to employ>> and <<NJUI>> are checked, then <<NJSDI>> must be cheked as well" : "Si la casilla de <<Ceasing to employ>> y la de <<NJUI>> han sido marcadas, entonces la casilla de <<NJSDI>> tambien debe de ser marcada");
				}
				if ((mSI.MH() || !mSI.RI.StartsWith("8")) && (!IsFieldEmpty(mSI, "04C85") || !IsFieldEmpty(mSI, "04C86")))
				{
					stringCollection.Add(flag ? "If <<Ceasing to employ>> and <<NJUI>) are not checked, then <<NJSDI>> must not be checked as well" : "Si la casilla de <<Ceasing to employ>> y la de <<NJUI>) no son marcadas, entonces la casilla de <<NJSDI>> tampoco se debe de marcar");
				}
				bool anyFilingPresent;
				// anyFilingPresent ends up true when any of WI, QI or OZ is set. OZ is tested only
				// when the other two are not set.
				if ((mSI.WH() || !mSI.WI.StartsWith("8")) && (mSI.OL() || !mSI.QI.StartsWith("8")))
				{
					anyFilingPresent = !mSI.VL() && mSI.OZ.StartsWith("8");
				}
				else
				{
					anyFilingPresent = true;
				}
				if (!anyFilingPresent && (mSI.NH() || !mSI.DI.StartsWith("8")) && (mSI.MH() || !mSI.RI.StartsWith("8")))
				{
					stringCollection.Add(flag ? "If <<NJUI Number>> and <<NJSDI Number>> are present and one of the follow fields are present: <<Forms Filled>>, <<Plan Number>> and <<Extension> then all the others must not be" : "Si el <<Número -NJUI>> y el <<Número -NJSDI>> están presentes y uno de los campos siguientes están presentes: <<Formas sometidas>>, <<Número-Plan>> ó <<Extensión>> entonces el resto de los campos tienen que estar vacíos");
				}
				if (!mSI.NH() && mSI.DI.StartsWith("8") && !mSI.MH() && mSI.RI.StartsWith("8"))
				{
					stringCollection.Add(flag ? "<<NJUI Number>> and <<NJSDI Number>> can not be present simultaneously" : "El <<Número -NJUI>> y el <<Número -NJSDI>> no pueden estar presentes simultáneamente");
				}
				// result3 counts how many of WI, QI and OZ are set, from 0 to 3. More than one is
				// rejected.
				int result3 = 0;
				if (!mSI.WH() && mSI.WI.StartsWith("8"))
				{
					result3++;
				}
				if (!mSI.OL() && mSI.QI.StartsWith("8"))
				{
					result3++;
				}
				if (!mSI.VL() && mSI.OZ.StartsWith("8"))
				{
					result3++;
				}
				if (result3 > 1)
				{
					stringCollection.Add(flag ? "<<Forms Filled>>, <<Plan Number>> and <<Extension>> can not present simultaneously" : "<<Formas sometidas>>, <<Número-Plan>> y <<Extensión>> no pueden estar presentes simultáneamente");
				}
				// When exactly one of the three is set, flag4 is false only if 04C95, 04C96, 04C97
				// and 04C98 are all non-empty. The message is therefore added whenever any one of
				// those four is empty.
				if (result3 == 1)
				{
					bool flag4;
					if (!IsFieldEmpty(mSI, "04C95") && !IsFieldEmpty(mSI, "04C96") && !IsFieldEmpty(mSI, "04C97"))
					{
						flag4 = IsFieldEmpty(mSI, "04C98");
					}
					else
					{
						flag4 = true;
					}
					flag3 = flag4;
					if (flag3)
					{
						stringCollection.Add(flag ? "< It is necessary to specify one of the following fields >>: <<Total Applicable Remuneration>>, <<Gross Addition to Remuneration Pool>>, <<Remuneration Earned for Lockedout Employees>> or <<Remuneration Earned on Strike>>" : "< Es necesario especificar uno de los siguientes campos >>: <<Remuneración total aplicable>>, <<Adición bruta a los fondos de remuneración>>, <<Remuneración salida para los empleados parados>> o <<Remuneración salida en la huelga>>");
					}
				}
				return stringCollection;
			}
		}

		/// <summary>
		/// Returns true for a database null or for a zero-length string.
		/// </summary>
		private bool IsFieldEmpty(System.Data.DataRow dataRow, string fieldName)
		{
			if (!dataRow.IsNull(fieldName))
			{
				return ((string)dataRow[fieldName]).Length == 0;
			}
			return true;
		}

		/// <summary>
		/// The required width is 4 for 04C46 and 6 for every other base. If none of the -2, -3 and
		/// -4 fields has exactly that width, a mandatory message is added. string.Format ignores
		/// the extra arguments, so the message names only base_name and base_name-2.
		/// </summary>
		private void ValidateCodeGroup(bool isEnglish, StringCollection errs, System.Data.DataRow dataRow, string base_name)
		{
			if (dataRow.IsNull(base_name) || !((string)dataRow[base_name]).StartsWith("8"))
			{
				return;
			}
			int num = 6;
			if (base_name.Equals("04C46"))
			{
				num = 4;
			}
			string format = "«{0}», «{1}» is mandatory";
			if (!isEnglish)
			{
				format = "«{0}» for «{1}» es obligatorio";
			}
			if ((dataRow.IsNull(base_name + "-2") || ((string)dataRow[base_name + "-2"]).Length != num) && (dataRow.IsNull(base_name + "-3") || ((string)dataRow[base_name + "-3"]).Length != num) && (dataRow.IsNull(base_name + "-4") || ((string)dataRow[base_name + "-4"]).Length != num))
			{
				int num2 = errs.Add(string.Format(format, base_name, base_name + "-2", base_name + "-3", base_name + "-4"));
			}
			format = "«{0}» has an invalid value";
			if (!isEnglish)
			{
				format = "«{0}» tiene un valor no válido";
			}
			string[] array = new string[3]
			{
				"-2",
				"-3",
				"-4"
			};
			// Fields of a different width are skipped here. A 4-wide value must parse as an int. A
			// 6-wide value must start with two letters followed by an int-parseable remainder, so
			// "AB1234" passes and "A12345" fails.
			foreach (string text in array)
			{
				if (!dataRow.IsNull(base_name + text) && ((string)dataRow[base_name + text]).Length == num)
				{
					string text2 = (string)dataRow[base_name + text];
					int result = 0;
					if (num == 4)
					{
						if (!int.TryParse(text2, out result))
						{
							errs.Add(string.Format(format, base_name + text));
						}
					}
					else
					{
						if (char.IsLetter(text2, 0) && char.IsLetter(text2, 1) && int.TryParse(text2.Substring(2), out result))
						{
							continue;
						}
						errs.Add(string.Format(format, base_name + text));
					}
				}
			}
		}

		/// <summary>
		/// Returns true when ValidationErrors is empty. Otherwise it renders the messages as an
		/// HTML list between U and S in wbValidationErrors and returns false, and CreateFormsClick
		/// then skips output.
		/// </summary>
		private bool ValidateForm()
		{
			TaxEngineManager nV = YFI.NV;
			StringCollection errors = ValidationErrors;
			if (errors.Count == 0)
			{
				return true;
			}
			bool flag = YFI.B == TaxFormLanguage.English;
			// The heading closes the bold, cell and row that U left open, and then starts the cell
			// that holds the list.
			string text = U;
			text = text + "&nbsp;" + (flag ? "There are form validation errors!!" : "¡Hay errores de validación del formulario!") + "</B>\n</TD>\n</TR>\n<TR>\n<TD>";
			text += "<UL>";
			foreach (string item in errors)
			{
				text = text + "<LI><span style=\"font-size: 9pt; font-family: Tahoma; font-weight: normal; font-style: normal\">" + item + "</span></LI>";
			}
			text += "</UL>";
			text += S;
			wbValidationErrors.DocumentText = text;
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the default layout. Printer output is preselected, and the file box and browse
		/// button stay disabled until PDF output is chosen. panelButtons raises A and W, which are
		/// wired to OkClick and CancelClick, and those two hide the form after setting
		/// DialogResult. CompactLayout later shrinks this layout for most kinds.
		/// </summary>
		private void InitializeComponent()
		{
			grpSupportedForms = new GroupBox();
			bCreateForms = new OX();
			bBrowse = new OX();
			radioPrint = new RadioButton();
			tbFileName = new TextBox();
			radioPreview = new RadioButton();
			saveFileDialog = new SaveFileDialog();
			panelFormsList = new Panel();
			panelButtons = new VC();
			wbValidationErrors = new WebBrowser();
			grpSupportedForms.SuspendLayout();
			panelFormsList.SuspendLayout();
			SuspendLayout();
			grpSupportedForms.Controls.Add(wbValidationErrors);
			grpSupportedForms.Controls.Add(bCreateForms);
			grpSupportedForms.Controls.Add(bBrowse);
			grpSupportedForms.Controls.Add(radioPrint);
			grpSupportedForms.Controls.Add(tbFileName);
			grpSupportedForms.Controls.Add(radioPreview);
			grpSupportedForms.ForeColor = SystemColors.ControlText;
			grpSupportedForms.Location = new Point(5, 12);
			grpSupportedForms.Name = "grpSupportedForms";
			grpSupportedForms.Size = new Size(628, 415);
			grpSupportedForms.TabIndex = 1;
			grpSupportedForms.TabStop = false;
			grpSupportedForms.Text = "Supported Forms";
			bCreateForms.ZV = Color.FromArgb(0, 64, 64);
			bCreateForms.UV = Color.Black;
			bCreateForms.AV = Color.Red;
			bCreateForms.YV = Color.White;
			bCreateForms.Location = new Point(192, 378);
			bCreateForms.Name = "bCreateForms";
			bCreateForms.Size = new Size(206, 31);
			bCreateForms.TabIndex = 8;
			bCreateForms.Text = "Create forms";
			bCreateForms.Click += CreateFormsClick;
			bBrowse.ZV = Color.FromArgb(0, 64, 64);
			bBrowse.Enabled = false;
			bBrowse.UV = Color.Black;
			bBrowse.AV = Color.Red;
			bBrowse.YV = Color.White;
			bBrowse.Location = new Point(533, 58);
			bBrowse.Name = "bBrowse";
			bBrowse.Size = new Size(89, 23);
			bBrowse.TabIndex = 7;
			bBrowse.Text = "Browse...";
			bBrowse.Click += BrowseClick;
			radioPrint.AutoSize = true;
			radioPrint.Checked = true;
			radioPrint.ForeColor = SystemColors.ControlText;
			radioPrint.Location = new Point(6, 29);
			radioPrint.Name = "radioPrint";
			radioPrint.Size = new Size(112, 17);
			radioPrint.TabIndex = 2;
			radioPrint.TabStop = true;
			radioPrint.Text = "To printer device";
			radioPrint.UseVisualStyleBackColor = true;
			tbFileName.BorderStyle = BorderStyle.FixedSingle;
			tbFileName.Enabled = false;
			tbFileName.Location = new Point(117, 58);
			tbFileName.Name = "tbFileName";
			tbFileName.Size = new Size(410, 20);
			tbFileName.TabIndex = 0;
			radioPreview.AutoSize = true;
			radioPreview.ForeColor = SystemColors.ControlText;
			radioPreview.Location = new Point(6, 58);
			radioPreview.Name = "radioPreview";
			radioPreview.Size = new Size(105, 17);
			radioPreview.TabIndex = 1;
			radioPreview.Text = "To PDF document";
			radioPreview.UseVisualStyleBackColor = true;
			radioPreview.CheckedChanged += OutputOptionChanged;
			panelFormsList.AutoScroll = true;
			panelFormsList.Controls.Add(grpSupportedForms);
			panelFormsList.Dock = DockStyle.Fill;
			panelFormsList.Location = new Point(0, 0);
			panelFormsList.Name = "panelFormsList";
			panelFormsList.Size = new Size(648, 479);
			panelFormsList.TabIndex = 4;
			panelButtons.BackColor = Color.DeepSkyBlue;
			panelButtons.BorderStyle = BorderStyle.FixedSingle;
			panelButtons.Dock = DockStyle.Bottom;
			panelButtons.Location = new Point(0, 433);
			panelButtons.Name = "panelButtons";
			panelButtons.Size = new Size(648, 46);
			panelButtons.TabIndex = 2;
			panelButtons.A += OkClick;
			panelButtons.W += CancelClick;
			wbValidationErrors.Location = new Point(8, 87);
			wbValidationErrors.MinimumSize = new Size(20, 20);
			wbValidationErrors.Name = "wbValidationErrors";
			wbValidationErrors.Size = new Size(614, 285);
			wbValidationErrors.TabIndex = 9;
			base.AutoScaleDimensions = new SizeF(6f, 13f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(648, 479);
			base.Controls.Add(panelButtons);
			base.Controls.Add(panelFormsList);
			base.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			base.Name = "EScomptePart1";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.Text = "Escompte part 1";
			grpSupportedForms.ResumeLayout(false);
			grpSupportedForms.PerformLayout();
			panelFormsList.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
