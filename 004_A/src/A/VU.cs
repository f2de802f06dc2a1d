/*
 * Shows a dialog that previews, prints or saves to PDF the Form 8879 for the current return, plus
 * each attached form, with an optional draft watermark. Print/Save first checks for missing forms.
 * It then builds a static list of page template files with a starting line for each page. SavePdf,
 * or the PrintPage callback for a printer, walks that list and draws each page and a "Page n of m"
 * label. A handler subscribed to EQY.O draws the watermark onto the graphics chosen by the
 * PDF/printer radio. Continue asks whether to re-file an already filed return, then shows
 * generated HTML in the embedded browser.
 */
using System;
using System.Drawing;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using PdfSharp.Pdf;
using PdfSharp.Drawing;

using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The dialog itself is instance state, but the page list, page cursor and watermark flag are
    /// static so the static SavePdf, PrintPage and DrawWatermark can reach them; every open
    /// instance shares those values.
    /// </summary>
    public class VU : Form
    {
        /// <summary>
        /// Shown in the filed-on box when no re-filer email is recorded; the business-tax app uses
        /// the Spanish text on the next line instead.
        /// </summary>
        private const string RE_FILE_MSG_INDIVIDUAL = "This return has not been filed yet.";
        private const string RE_FILE_MSG_BUSINESS = "Esta declaracion no ha sido presentada todavia.";

        /// <summary>
        /// Set true on the first help-link click and never cleared; after that, the Continue
        /// button's state depends only on signCheckBox.
        /// </summary>
        private bool helpLinkVisited;
        /// <summary>
        /// Recomputed at each Print/Save from whether any preparer email is recorded, and read by
        /// the static DrawWatermark.
        /// </summary>
        private static bool watermarkEnabled = false;
        /// <summary>
        /// Parallel arrays rebuilt by PrintSaveClicked. Entry k holds the template path, relative
        /// to the install dir, and the starting line for page k. -1 marks the fixed 8879 pages and
        /// multiples of 47 mark slices of an attached form. SavePdf and PrintPage read them, so
        /// they must be filled first.
        /// </summary>
        private static string[] pageFiles;
        private static int[] pageLineOffsets;
        /// <summary>
        /// Zero-based index of the next page PrintPage draws; reset to 0 before each print job and
        /// advanced once per page.
        /// </summary>
        private static int currentPage;

        /// <summary>
        /// HTML placed before and after the missing-forms list in CheckMissingForms; both are empty
        /// unless assigned elsewhere.
        /// </summary>
        public static string S = "", B = "";

        private IContainer components;
        private VC buttonBar;
        private GroupBox destinationGroup;
        private TextBox pdfPathTextBox;
        private RadioButton printerRadio;
        private RadioButton pdfRadio;
        private OX browseButton;
        private GroupBox signatureGroup;
        private OX continueButton;
        private OX printSaveButton;
        private OX printButton;
        private WebBrowser browser;
        private SaveFileDialog saveFileDialog;
        private CheckBox signCheckBox;
        private LinkLabel helpLinkLabel;
        private TextBox filedOnTextBox;
        private Label filedOnLabel;
        private Panel contentPanel;
        private CheckBox electronicSignatureCheckBox;

        public VU()
        {
            InitializeComponent();
            buttonBar.R = true;

            // Builds the default PDF name from at most 8 characters of each value, with spaces and
            // hyphens stripped, upper-cased, in the save dir. Example: "AB C" and "de-fghijkl"
            // give "AB C" + "de-fghij", then "ABCdefghij", then "ABCDEFGHIJ.pdf". The length caps
            // keep Substring from throwing on values shorter than 8.
            string s1 = YFI.NV.getKeyForm(TaxEngineManager.TAXPAYER, XOS.KEY_FOR_3_LETTER_ID).ToString();
            string s2 = YFI.NV.getKeyForm(TaxEngineManager.TAXPAYER, XOS.KEY_FOR_NAME_LAST).ToString();
            int i1 = (s1.Length > 8 ? 8 : s1.Length);
            int i2 = (s2.Length > 8 ? 8 : s2.Length);
            string res = s1.Substring(0, i1) + s2.Substring(0, i2);
            res = res.Replace(" ", "");
            res = res.Replace("-", "");
            pdfPathTextBox.Text = ApplicationStorage.NetFileSaveDir + res.ToUpper() + ".pdf";

            showFiledOn();

            // Only the business-tax app gets the Spanish captions; translate runs after
            // InitializeComponent, so it overwrites the designer text.
            if (YFI.B == ApplicationID.BusinessTax)
            {
                translate();
            }

            // The handler is removed in OkClicked and CancelClicked, which hide the dialog rather
            // than close it, and when the dialog is closed with its close box.
            EQY.O += OnFormRendered;
            FormClosed += (sender, e) => EQY.O -= OnFormRendered;
        }

        /// <summary>
        /// A preparer email shorter than 4 characters counts as not filed and shows the not-filed
        /// text. Otherwise the box gives the filing date and the email that may re-file. It runs at
        /// construction and again after Continue builds the form.
        /// </summary>
        private void showFiledOn()
        {
            bool isBusinessTax = (YFI.B == ApplicationID.BusinessTax);
            string sPreparerEmail = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.EMAIL);
            string filedDate = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.FILER_DATE);

            if (sPreparerEmail.Length < 4)
            {
                if (isBusinessTax)
                {
                    this.filedOnLabel.Text = "This return has been NOT been filed.";
                }
                this.filedOnTextBox.Text = (isBusinessTax) ? RE_FILE_MSG_BUSINESS : RE_FILE_MSG_INDIVIDUAL;
                
                
                return;
            }

            filedOnTextBox.Text = isBusinessTax ?
                ("This return was filed on " + filedDate + ", and can be Re-filed by " + sPreparerEmail) :
                ("This return was filed on " + filedDate + ", and can be Re-filed by " + sPreparerEmail);
        }

        /// <summary>
        /// DialogResult is set before Hide so the caller can tell which button ended the dialog;
        /// CancelClicked mirrors this with Cancel.
        /// </summary>
        private void OkClicked(object sender, EventArgs e)
        {
            EQY.O -= OnFormRendered;
            DialogResult = DialogResult.OK;
            Hide();
        }

        private void CancelClicked(object sender, EventArgs e)
        {
            EQY.O -= OnFormRendered;
            DialogResult = DialogResult.Cancel;
            Hide();
        }

        /// <summary>
        /// The path box and Browse are editable only while PDF output is chosen. The two radios
        /// share a group, so picking the printer unchecks pdfRadio and raises this handler too,
        /// which disables them.
        /// </summary>
        private void PdfRadioCheckedChanged(object sender, EventArgs e)
        {
            if (pdfRadio.Checked)
            {
                pdfPathTextBox.Enabled = true;
                browseButton.Enabled = true;
            }
            else
            {
                pdfPathTextBox.Enabled = false;
                browseButton.Enabled = false;
            }
        }

        /// <summary>
        /// PDF-side label drawing in black Microsoft Sans Serif at the given size with WinAnsi
        /// encoding; PrintPage uses the GDI+ overload below.
        /// </summary>
        private static void DrawPageNumber(XGraphics graphics, string text, float size, PointF location)
        {
            XSolidBrush xSolidBrush = new XSolidBrush(XColors.Black);
            XFont xFont = new XFont("Microsoft Sans Serif", size, XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));

            graphics.DrawString(text, xFont, xSolidBrush, new XPoint(location.X, location.Y));
        }

        /// <summary>
        /// Writes every entry of pageFiles to a new PDF at FPR, then shows a confirmation. Each
        /// page gets its own XGraphics, and the previous one is disposed before the next is made.
        /// The last one is disposed after the loop and before Save. It relies on PrintSaveClicked
        /// having filled pageFiles, which always holds at least the three fixed pages.
        /// </summary>
        private static void SavePdf(String FPR)
        {
            // 600x792 is the size passed to ZOS for PDF pages; the printer path passes 850x1100
            // instead.
            int W = 600;
            int H = 792;
            bool bFedForm = YFI.B == 0;

            PdfFonts.Use();
            PdfDocument document = new PdfDocument();
            XGraphics gfx = null;
            int page = 1;

            foreach (string f in pageFiles)
            {
                PdfPage pdfPage = document.AddPage();

                if (gfx != null)
                    gfx.Dispose();
                gfx = XGraphics.FromPdfPage(pdfPage);

                string fileName = ApplicationStorage.InstallDir + f;

                // page counts from 1 for the label, so the line-offset index is page - 1. EQY.P is
                // true only around the AP call and is false again before the label is drawn.
                ZOS material = new ZOS(YFI.NV, pageLineOffsets[page - 1], W, H, 0, fileName, true);
                material.JP();
                EQY.P = true;
                material.AP(gfx, 0, 0);
                EQY.P = false;

                // page++ advances the counter after its label is made; (280, 780) sits near the
                // bottom of the 792-high page.
                DrawPageNumber(gfx, GetPageLabel(page++), 9f, new PointF(280f, 780f));
                
            }

            gfx.Dispose();
            document.Save(FPR);

            string msg = bFedForm ? "PDF file has been saved" : "El archivo PDF ha sido guardado";
            DialogResult result = MessageBox.Show(msg, "PDF Print", MessageBoxButtons.OK);
        }

        /// <summary>
        /// Rounds the form's line count up to whole 47-line pages. Example: 100 lines gives 100/47
        /// = 2, remainder 6, so 3 pages; 94 lines gives exactly 2; 0 lines gives 0, so an attached
        /// but empty form adds no pages.
        /// </summary>
        private int GetPageCount(string formName)
        {
            // each page will print a max of 47 lines

            int answer = 0;
            int l = YFI.NV.getLineCount(formName);

            answer += l / 47;

            if ((l % 47) != 0) answer++;            

            return answer;
        }

        /// <summary>
        /// When form "F"+suffix is attached, adds one entry per 47-line slice starting at index i,
        /// and advances i by ref so the next call continues after it. Example: 100 lines at i = 3
        /// fill entries 3, 4 and 5 with offsets 0, 47 and 94, leaving i = 6.
        /// </summary>
        private void AddAttachmentPages(ref int i, string formSuffix)
        {
            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F" + formSuffix + "") == 1)
            {
                int n = GetPageCount("F" + formSuffix);

                for (int j = 0; j < n; j++)
                {
                    pageFiles[i] = "8879/FormF" + formSuffix + ".xml";
                    pageLineOffsets[i] = j * 47;

                    i++;
                }
            }
        }

        /// <summary>
        /// i is the 1-based page and the total is pageFiles.Length, e.g. "Page 2 of 7"; English for
        /// the personal-tax app, Spanish otherwise.
        /// </summary>
        private static string GetPageLabel(int i)
        {
            int n = pageFiles.Length;

            if (YFI.B == ApplicationID.PersonalTax)
            {
                return String.Format("Page {0} of {1}", i, n);
            }
            return String.Format("Pagina {0} de {1}", i, n);
        }

        private void PrintSaveClicked(object sender, EventArgs e)
        {            
            bool bFedForm = YFI.B == ApplicationID.PersonalTax;

            // Stops before any page list is built when forms are missing; CheckMissingForms has
            // already shown the list in the browser.
            if (!CheckMissingForms()) return;

            watermarkEnabled = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.EMAIL).Length!=0;

            // First pass counts pages: 3 fixed pages, or 6 with Electronic Signature, plus
            // GetPageCount for each attached form. The forms counted here must match the forms
            // filled below, or the array size and the fill index go out of step.
            int i = (electronicSignatureCheckBox.Checked ? 6 : 3);

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01120") == 1)
                i += GetPageCount("F01120");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139A") == 1)
                i += GetPageCount("F01139A");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139B") == 1)
                i += GetPageCount("F01139B");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139C") == 1)
                i += GetPageCount("F01139C");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139D") == 1)
                i += GetPageCount("F01139D");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139E") == 1)
                i += GetPageCount("F01139E");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139F") == 1)
                i += GetPageCount("F01139F");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F01139M") == 1)
                i += GetPageCount("F01139M");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F8821") == 1)
                i += GetPageCount("F8821");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, TaxEngineManager.FORM_CA_POWER_OF_ATTORNEY) == 1)
                i += GetPageCount(TaxEngineManager.FORM_CA_POWER_OF_ATTORNEY);

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F198855") == 1)
                i += GetPageCount("F198855");

            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "F199140") == 1)
                i += GetPageCount("F199140");

            // Second pass fills the arrays in the same order as the count; fixed pages get -1 in
            // place of a line offset.
            pageFiles = new string[i];
            pageLineOffsets = new int[i];
            pageFiles[0] = "8879/Form8879F2.xml";
            pageLineOffsets[0] = -1;
            pageFiles[1] = "8879/Form8879F1.xml";
            pageLineOffsets[1] = -1;
            pageFiles[2] = "8879/Form8879F3.xml";
            pageLineOffsets[2] = -1;

            int j = 3;

            if (this.electronicSignatureCheckBox.Checked)
            {
                pageFiles[3] = "8879/Form8879F1ext1.xml";
                pageLineOffsets[3] = -1;
                pageFiles[4] = "8879/Form8879F1ext2.xml";
                pageLineOffsets[4] = -1;
                pageFiles[5] = "8879/Form8879F3ext.xml";
                pageLineOffsets[5] = -1;
                j = 6;
            }

            AddAttachmentPages(ref j, "01120");
            AddAttachmentPages(ref j, "01139A");
            AddAttachmentPages(ref j, "01139B");
            AddAttachmentPages(ref j, "01139C");
            AddAttachmentPages(ref j, "01139D");
            AddAttachmentPages(ref j, "01139E");
            AddAttachmentPages(ref j, "01139F");
            AddAttachmentPages(ref j, "01139M");
            AddAttachmentPages(ref j, "8821");

            // The power-of-attorney form is filled inline because its template path is "8879/Form"
            // + the engine constant, without the "F" prefix that AddAttachmentPages adds.
            if (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, TaxEngineManager.FORM_CA_POWER_OF_ATTORNEY) == 1)
            {
                int n = GetPageCount(TaxEngineManager.FORM_CA_POWER_OF_ATTORNEY);
                for (int k = 0; k < n; k++)
                {
                    pageFiles[j] = "8879/Form" + TaxEngineManager.FORM_CA_POWER_OF_ATTORNEY + ".xml";
                    pageLineOffsets[j] = k * 47;
                    j++;
                }
            }

            AddAttachmentPages(ref j, "198855");
            AddAttachmentPages(ref j, "199140");

            // PrintPage starts from this index, so it must be reset before every job.
            currentPage = 0;

            if (pdfRadio.Checked)
            {
                try
                {
                    // An existing file triggers a prompt. Any answer but Yes returns and keeps the
                    // file, while Yes deletes it before writing. Exceptions from the delete or
                    // from SavePdf are logged through showLog and not rethrown.
                    if (System.IO.File.Exists(pdfPathTextBox.Text))
                    {
                        DialogResult d = MessageBox.Show((bFedForm) ?
                            ("File " + pdfPathTextBox.Text + " already exist. Want to replaced it?") :
                            ("Ya existe el archivo " + pdfPathTextBox.Text + ". Desea sobreescribirlo?"), "File Exist", MessageBoxButtons.YesNo);
                        if (d != DialogResult.Yes) return;

                        System.IO.File.Delete(pdfPathTextBox.Text);
                    }
                    SavePdf(pdfPathTextBox.Text);
                }
                catch (Exception ex)
                {
                    YFI.NV.showLog(LogManager.PRIORITY_HIGHEST, LogManager.FORM_WINDOWS, ex.Message);
                }
            }
            else
            {
                // The print dialog picks the printer, and Cancel prints nothing. On OK the chosen
                // printer name is copied into pd, and Print raises PrintPage once per page until
                // HasMorePages is false.
                System.Drawing.Printing.PrintDocument pd = new System.Drawing.Printing.PrintDocument();
                pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(PrintPage);

                PrintDialog printDialog = new PrintDialog();
                printDialog.Document = pd;
                printDialog.UseEXDialog = true;

                if (printDialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        pd.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
                        pd.Print();
                    }
                    catch (Exception ex)
                    {
                        YFI.NV.showLog(LogManager.PRIORITY_HIGHEST, LogManager.FORM_WINDOWS, ex.Message);
                    }
                }
                printDialog.Dispose();
            }
        }
        
        private static void DrawPageNumber(System.Drawing.Printing.PrintPageEventArgs args, String text, float size, System.Drawing.PointF location)
        {
            System.Drawing.SolidBrush solidBrush = new SolidBrush(Color.Black);
            System.Drawing.Font font = new Font(new FontFamily("Microsoft Sans Serif"), size, FontStyle.Regular, GraphicsUnit.Point, 204);

            args.Graphics.DrawString(text, font, solidBrush, location);
        }

        /// <summary>
        /// Handler for EQY.O: it uses form.D when PDF output is chosen and form.C for the printer,
        /// and overload resolution on that member's type picks which DrawWatermark runs.
        /// </summary>
        private void OnFormRendered(XOS form)
        {
            if (pdfRadio.Checked)
                DrawWatermark(form.D);
            else
                DrawWatermark(form.C);
        }

        /// <summary>
        /// Does nothing unless watermarkEnabled is set. It saves the graphics state, shifts and
        /// rotates the frame by -50 degrees, draws the text, and Restore undoes the transform so
        /// later drawing is not rotated.
        /// </summary>
        private static void DrawWatermark(XGraphics graphics)
        {
            if (!watermarkEnabled) return;

            XGraphicsState xGraphicsState = graphics.Save();
            PointF pointF = new PointF(0f, 0f);

            if (YFI.B == ApplicationID.PersonalTax)
            {
                graphics.TranslateTransform(50.0, 600.0);
            }
            else
            {
                graphics.TranslateTransform(-85.0, 650.0);
            }
            graphics.RotateTransform(-50.0);

            string DRAFT_type = "PDRAFT";

            // Picks the text: "PDRAFT" by default; "DRAFTTest" when FilerProdFlag is not attached
            // and FILER_TYPE is longer than 5 characters; the third kind whenever the flag is
            // attached, whatever FILER_TYPE is. Example: a 6-character FILER_TYPE without the flag
            // yields the "DRAFT - PIN:" text.
            bool prodFlagExist = (YFI.NV.getNumAttachment(TaxEngineManager.PREPARER, "FilerProdFlag") == 1);

            string FilerType = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.FILER_TYPE);
            
            if (!prodFlagExist && FilerType.Length > 5)
            {
                DRAFT_type = "DRAFTTest";
            }

            if (prodFlagExist)
            {
                DRAFT_type = "Not Approved by IRS";
            }

            string FilerPIN = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.FILER_DATE);

            XFont xFont = new XFont("Microsoft Sans Serif", 35.0, XFontStyleEx.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
            XSolidBrush xSolidBrush = new XSolidBrush(XColors.LightGray);

            // English texts for the personal-tax app and Spanish otherwise, each at its own
            // offsets inside the rotated frame. The third kind switches to a 30pt font and spreads
            // its text over several lines.
            if (YFI.B == ApplicationID.PersonalTax)
            {
                if (DRAFT_type == "PDRAFT")
                {
                    pointF = new PointF(0f, 90f);
                    graphics.DrawString("PRINT DRAFT", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
                else if (DRAFT_type == "DRAFTTest")
                {
                    pointF = new PointF(0f, 90f);
                    graphics.DrawString("DRAFT - PIN: " + FilerPIN, xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
                else if (DRAFT_type == "Not Approved by IRS")
                {
                    xFont = new XFont("Microsoft Sans Serif", 30.0, XFontStyleEx.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
                    pointF = new PointF(0f, 60f);
                    graphics.DrawString("Not Approved", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                    pointF = new PointF(0f, 110f);
                    graphics.DrawString(FilerPIN + "by IRS - PIN: ", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
                
            }
            else
            {
                if (DRAFT_type == "PDRAFT")
                {
                    pointF = new PointF(0f, 120f);
                    graphics.DrawString("COPIA", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
                else if (DRAFT_type == "DRAFTTest")
                {
                    pointF = new PointF(20f, 90f);
                    graphics.DrawString("PRUEBA" + " - PIN: " + FilerPIN, xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
                else if (DRAFT_type == "Not Approved by IRS")
                {
                    xFont = new XFont("Microsoft Sans Serif", 30.0, XFontStyleEx.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
                    pointF = new PointF(30f, 90f);
                    graphics.DrawString("No Aprobado", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                    pointF = new PointF(30f, 140f);
                    graphics.DrawString("por el IRS" + " - PIN: " + FilerPIN, xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));

                    pointF = new PointF(30f, 190f);
                    graphics.DrawString("Copia para Cliente", xFont, xSolidBrush, new XPoint(pointF.X, pointF.Y));
                }
            }

            // Pairs with the Save at the top and runs after every branch, so no transform leaks to
            // later drawing.
            graphics.Restore();
        }

        private static void DrawWatermark(Graphics graphics)
        {
        }

        /// <summary>
        /// Called by PrintDocument once per printed page. It draws pageFiles[currentPage] at an
        /// 850x1100 design size and scales it to yc.D by yc.T, then adds the page label.
        /// </summary>
        private static void PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            YC yc = new YC(e);
            int W = 850;
            int H = 1100;

            e.HasMorePages = true;

            String fileName = ApplicationStorage.InstallDir + pageFiles[currentPage];

            ZOS material = new ZOS(YFI.NV, pageLineOffsets[currentPage], W, H, 0, fileName, true);

            float f1, f2;

            // Scale factors from the design size; for example, if yc.D were 425, f1 would be 0.5
            // and the page would be drawn at half width.
            f1 = (float)yc.D / (float)W;
            f2 = (float)yc.T / (float)H;

            e.Graphics.ScaleTransform(f1, f2);

            material.JP();
            EQY.P = true;
            material.RP(e.Graphics, 0, 0);
            EQY.P = false;

            int yy = yc.T;

            // The label number is currentPage + 1, and it sits 30 units above yc.T in the scaled
            // space, since the transform is still active.
            DrawPageNumber(e, GetPageLabel(currentPage + 1), 9f, new System.Drawing.PointF(350f, yy - 30));

            // The scale is cleared before the index advances, so the next page starts from an
            // unscaled transform.
            e.Graphics.ResetTransform();
            currentPage++;

            // Example with 7 entries: the 7th call leaves currentPage at 7, HasMorePages becomes
            // false and the job ends.
            e.HasMorePages = currentPage < pageLineOffsets.Length;
        }

        /// <summary>
        /// Returns true only when the re-file prompt is shown and the user answers anything but
        /// Yes. A return with no email of 4 or more characters, or with PREPARER_EMAIL exactly
        /// "NON_PLANILLERO", skips the prompt and returns false.
        /// </summary>
        private bool UserDeclinedRefile()
        {
            string sPreparerEmail = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.EMAIL);
            string filedDate = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.FILER_DATE);
            string prepareEmail = YFI.NV.getKeyFormSchedule(TaxEngineManager.PREPARER, TaxEngineManager.PREPARER_EMAIL);

            if (sPreparerEmail.Length < 4 || prepareEmail.Equals("NON_PLANILLERO"))
                return false;

            string msg = "";
            string cp = "";

            // The business message asks whether to proceed. The personal message explains that No
            // means adjust the return and Yes means re-file it.
            if (YFI.B == ApplicationID.BusinessTax)
            {
                cp = "Declaracion fue previamente transmitida el ";
                msg += "La declaracion fue presentada el " + filedDate + ", y\n solo puede ser representada por " + sPreparerEmail + ".\nDesea proceder?";
            }
            else
            {
                cp = "Return was previously transmitted on ";
                msg += "This return was filed on " + filedDate + ",\n and can be Re-filed by " + sPreparerEmail;

                msg +=
@".
Want to adjust or change the return?
If yes, please select  ""NO""

Want to Re-File this return?
If yes, please select ""YES""";
            }

            if (MessageBox.Show(msg, cp, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return true;

            return false;
        }

        /// <summary>
        /// Order: the re-file question, then the missing-forms check, then the generated HTML goes
        /// into the browser and Print is shown. Either check failing leaves the dialog unchanged
        /// apart from the missing list.
        /// </summary>
        private void ContinueClicked(object sender, EventArgs e)
        {
            if (UserDeclinedRefile()) return;

            TaxEngineManager dataSet = YFI.NV;

            if (!CheckMissingForms()) return;
            try
            {
                Cursor = Cursors.WaitCursor;

                String html = WN.NM(dataSet.FP.makeForm8879());
                browser.DocumentText = html;
                printButton.Visible = true;
                printButton.Enabled = true;

                showFiledOn();

                // The cursor is restored both here and in the catch, so a failure does not leave
                // the wait cursor up.
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;

                // The message is Spanish for the business-tax app and includes the exception text
                // in both languages.
                String msg = "An Error has occurred while generating the 8879 Form. Error: " + ex.Message;
                if (YFI.B == ApplicationID.BusinessTax)
                {
                    msg = @"Se ha producido un Error al generar la Planilla 8879. Error: " + ex.Message;
                }
                
                DialogResult d = MessageBox.Show(msg, "Form 8879 Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            } 
        }

        /// <summary>
        /// Re-runs the missing-forms check, then shows a sign-before-transmit reminder in the app's
        /// language; it prints nothing itself.
        /// </summary>
        private void PrintConfirmClicked(object sender, EventArgs e)
        {
            bool bFedForm = YFI.B == ApplicationID.PersonalTax;
            if (!CheckMissingForms()) return;
            
            MessageBox.Show(this, (bFedForm) ?
                "8879 has been printed or saved as PDF. Please verify and sign it before transmitting the return." :
                "La planilla 8879 ha sido impresa. Por favor verificar y firmarla antes de transmitir la declaracion.", 
                 "Form 8879 signature", MessageBoxButtons.OK);
        }

        /// <summary>
        /// True within 0.001 of zero, bounds excluded: 0.0009 and -0.0005 give true, 0.001 gives
        /// false.
        /// </summary>
        private static bool IsZero(double value)
        {
            return value > -0.001 && value < 0.001;
        }

        /// <summary>
        /// Returns true when the engine reports nothing missing. Otherwise it writes an HTML
        /// ordered list of the missing forms, wrapped in S and B, into the browser, replacing what
        /// it showed, and returns false so callers stop.
        /// </summary>
        private bool CheckMissingForms()
        {
            StringCollection missing = YFI.NV.FP.getMissingImplementation();
            if (missing.Count == 0) return true;

            bool bFedForm = (YFI.B == ApplicationID.PersonalTax);

            string body = VU.S;

            body += "<p><b>" + (bFedForm ? "The following forms are missing or incomplete:" : "Las siguientes planillas faltan o estan incompletas:") + "</b></p>";

            body += "<ol>";

            foreach (string s in missing)
            {
                body += "<li>" + s + "</li>";
            }

            body += "</ol>";

            body += VU.B;

            browser.DocumentText = body;

            return false;
        }

        /// <summary>
        /// Reuses the designer's dialog, seeded with the current path; Cancel leaves the path box
        /// unchanged.
        /// </summary>
        private void BrowseClicked(object sender, EventArgs e)
        {
            SaveFileDialog dialog = this.saveFileDialog;
            dialog.Filter = "PDF(*.PDF)|*.pdf";						    // Filter
            dialog.FileName = pdfPathTextBox.Text;								    // File Name
            dialog.InitialDirectory = ApplicationStorage.NetFileSaveDir;	// First Directory

            if (dialog.ShowDialog(this) == DialogResult.Cancel)
                return;

            pdfPathTextBox.Text = dialog.FileName;
        }

        /// <summary>
        /// Prints whatever the browser currently shows, which is the generated form or the
        /// missing-forms list.
        /// </summary>
        private void PrintBrowserClicked(object sender, EventArgs e)
        {
            browser.Print();
        }

        /// <summary>
        /// On load, Continue is moved and the help link, signature checkbox and Print button are
        /// hidden; Print reappears once Continue succeeds.
        /// </summary>
        private void FormLoaded(object sender, EventArgs e)
        {
            continueButton.Location = new System.Drawing.Point(200, 50);
            helpLinkLabel.Visible = false;

            signCheckBox.Visible = false;

            printButton.Visible = false;
        }

        private void OnPanelPaint(object sender, PaintEventArgs e)
        {
        }

        /// <summary>
        /// Marks the link as visited, opens the help page for the app's language with
        /// Help.ShowHelp, then re-evaluates the Continue button.
        /// </summary>
        private void HelpLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string s = "http://support.example/hc/en-us/articles/202472140-State-Federal-One-Signature-";
            if (YFI.B == ApplicationID.BusinessTax)
            {
                s = "http://support.example/hc/es/articles/202472150-Ambas-Firmas-del-Estado-y-Federal-";
            }

            helpLinkVisited = true;
            Help.ShowHelp(this,s);
            UpdateContinueButton();
        }

        /// <summary>
        /// Continue is enabled only while signCheckBox is checked and the help link has been
        /// visited; unchecking the box disables it again.
        /// </summary>
        private void UpdateContinueButton()
        {
            continueButton.Enabled = signCheckBox.Checked ? helpLinkVisited : false;
        }

        private void SignCheckBoxCheckedChanged(object sender, EventArgs e)
        {
            UpdateContinueButton();
        }

        /// <summary>
        /// Standard dispose pattern: the designer components are released only when disposing is
        /// true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-style layout. It nests the signature and destination groups in a scrolling
        /// panel above a docked bottom buttonBar and wires every handler. printerRadio starts
        /// checked with the path box and Browse disabled, which matches PdfRadioCheckedChanged, and
        /// the Print button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            signatureGroup = new GroupBox();
            filedOnLabel = new Label();
            filedOnTextBox = new TextBox();
            signCheckBox = new CheckBox();
            helpLinkLabel = new LinkLabel();
            printButton = new OX();
            browser = new WebBrowser();
            continueButton = new OX();
            destinationGroup = new GroupBox();
            printSaveButton = new OX();
            browseButton = new OX();
            printerRadio = new RadioButton();
            pdfPathTextBox = new TextBox();
            pdfRadio = new RadioButton();
            saveFileDialog = new SaveFileDialog();
            contentPanel = new Panel();
            buttonBar = new VC();
            electronicSignatureCheckBox = new CheckBox();
            signatureGroup.SuspendLayout();
            destinationGroup.SuspendLayout();
            contentPanel.SuspendLayout();
            SuspendLayout();
            // 
            // signatureGroup
            // 
            signatureGroup.Controls.Add(filedOnLabel);
            signatureGroup.Controls.Add(filedOnTextBox);
            signatureGroup.Controls.Add(signCheckBox);
            signatureGroup.Controls.Add(helpLinkLabel);
            signatureGroup.Controls.Add(printButton);
            signatureGroup.Controls.Add(browser);
            signatureGroup.Controls.Add(continueButton);
            signatureGroup.ForeColor = SystemColors.ControlText;
            signatureGroup.Location = new System.Drawing.Point(4, 18);
            signatureGroup.Margin = new Padding(4, 5, 4, 5);
            signatureGroup.Name = "E";
            signatureGroup.Padding = new Padding(4, 5, 4, 5);
            signatureGroup.Size = new System.Drawing.Size(942, 429);
            signatureGroup.TabIndex = 9;
            signatureGroup.TabStop = false;
            signatureGroup.Text = "Form 8879 E-filing Signature Authorization";
            // 
            // filedOnLabel
            // 
            filedOnLabel.Location = new System.Drawing.Point(5, 31);
            filedOnLabel.Margin = new Padding(4, 0, 4, 0);
            filedOnLabel.Name = "B";
            filedOnLabel.Size = new System.Drawing.Size(210, 26);
            filedOnLabel.TabIndex = 16;
            filedOnLabel.Text = "Previous filed by";
            filedOnLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // filedOnTextBox
            // 
            filedOnTextBox.BackColor = SystemColors.Window;
            filedOnTextBox.Location = new System.Drawing.Point(218, 31);
            filedOnTextBox.Margin = new Padding(4, 5, 4, 5);
            filedOnTextBox.Name = "S";
            filedOnTextBox.ReadOnly = true;
            filedOnTextBox.Size = new System.Drawing.Size(714, 26);
            filedOnTextBox.TabIndex = 15;
            // 
            // signCheckBox
            // 
            signCheckBox.BackColor = System.Drawing.Color.FromArgb(255, 247, 135);
            signCheckBox.Location = new System.Drawing.Point(9, 102);
            signCheckBox.Margin = new Padding(4, 5, 4, 5);
            signCheckBox.Name = "V";
            signCheckBox.Size = new System.Drawing.Size(588, 46);
            signCheckBox.TabIndex = 14;
            signCheckBox.Text = "Check the box below to sign the E-filing Signature Authorization.";
            signCheckBox.UseVisualStyleBackColor = false;
            signCheckBox.CheckedChanged += SignCheckBoxCheckedChanged;
            // 
            // helpLinkLabel
            // 
            helpLinkLabel.AutoSize = true;
            helpLinkLabel.Location = new System.Drawing.Point(9, 77);
            helpLinkLabel.Margin = new Padding(4, 0, 4, 0);
            helpLinkLabel.Name = "F";
            helpLinkLabel.Size = new System.Drawing.Size(518, 20);
            helpLinkLabel.TabIndex = 13;
            helpLinkLabel.TabStop = true;
            helpLinkLabel.Text = "The taxpayer has not yet signed form 8879. Stays in Progress";
            helpLinkLabel.LinkClicked += HelpLinkClicked;
            // 
            // printButton
            // 
            printButton.ZV = System.Drawing.Color.FromArgb(0, 64, 64);
            printButton.Enabled = false;
            printButton.UV = System.Drawing.Color.Black;
            printButton.AV = System.Drawing.Color.Red;
            printButton.YV = System.Drawing.Color.White;
            printButton.Location = new System.Drawing.Point(306, 382);
            printButton.Margin = new Padding(4, 5, 4, 5);
            printButton.Name = "ZP";
            printButton.Size = new System.Drawing.Size(288, 35);
            printButton.TabIndex = 12;
            printButton.Text = "Print";
            printButton.Click += PrintBrowserClicked;
            // 
            // browser
            // 
            browser.Location = new System.Drawing.Point(9, 157);
            browser.Margin = new Padding(4, 5, 4, 5);
            browser.MinimumSize = new System.Drawing.Size(30, 31);
            browser.Name = "browser";
            browser.Size = new System.Drawing.Size(924, 215);
            browser.TabIndex = 11;
            // 
            // continueButton
            // 
            continueButton.ZV = System.Drawing.Color.FromArgb(0, 64, 64);
            continueButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            continueButton.UV = System.Drawing.Color.Black;
            continueButton.AV = System.Drawing.Color.Red;
            continueButton.YV = System.Drawing.Color.White;
            continueButton.Location = new System.Drawing.Point(639, 83);
            continueButton.Margin = new Padding(4, 5, 4, 5);
            continueButton.Name = "A";
            continueButton.Size = new System.Drawing.Size(294, 65);
            continueButton.TabIndex = 8;
            continueButton.Text = "Continue";
            continueButton.Click += ContinueClicked;
            // 
            // destinationGroup
            // 
            destinationGroup.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            destinationGroup.Controls.Add(electronicSignatureCheckBox);
            destinationGroup.Controls.Add(printSaveButton);
            destinationGroup.Controls.Add(browseButton);
            destinationGroup.Controls.Add(printerRadio);
            destinationGroup.Controls.Add(pdfPathTextBox);
            destinationGroup.Controls.Add(pdfRadio);
            destinationGroup.ForeColor = SystemColors.ControlText;
            destinationGroup.Location = new System.Drawing.Point(4, 470);
            destinationGroup.Margin = new Padding(4, 5, 4, 5);
            destinationGroup.Name = "G";
            destinationGroup.Padding = new Padding(4, 5, 4, 5);
            destinationGroup.Size = new System.Drawing.Size(942, 209);
            destinationGroup.TabIndex = 1;
            destinationGroup.TabStop = false;
            destinationGroup.Text = "8879 PDF File Destination";
            // 
            // printSaveButton
            // 
            printSaveButton.ZV = System.Drawing.Color.FromArgb(0, 64, 64);
            printSaveButton.UV = System.Drawing.Color.Black;
            printSaveButton.AV = System.Drawing.Color.Red;
            printSaveButton.YV = System.Drawing.Color.White;
            printSaveButton.Location = new System.Drawing.Point(327, 142);
            printSaveButton.Margin = new Padding(4, 5, 4, 5);
            printSaveButton.Name = "U";
            printSaveButton.Size = new System.Drawing.Size(309, 48);
            printSaveButton.TabIndex = 8;
            printSaveButton.Text = "Print / Save 8879";
            printSaveButton.Click += PrintSaveClicked;
            // 
            // browseButton
            // 
            browseButton.ZV = System.Drawing.Color.FromArgb(0, 64, 64);
            browseButton.Enabled = false;
            browseButton.UV = System.Drawing.Color.Black;
            browseButton.AV = System.Drawing.Color.Red;
            browseButton.YV = System.Drawing.Color.White;
            browseButton.Location = new System.Drawing.Point(800, 89);
            browseButton.Margin = new Padding(4, 5, 4, 5);
            browseButton.Name = "K";
            browseButton.Size = new System.Drawing.Size(134, 35);
            browseButton.TabIndex = 7;
            browseButton.Text = "Browse";
            browseButton.Click += BrowseClicked;
            // 
            // printerRadio
            // 
            printerRadio.AutoSize = true;
            printerRadio.Checked = true;
            printerRadio.ForeColor = SystemColors.ControlText;
            printerRadio.Location = new System.Drawing.Point(9, 45);
            printerRadio.Margin = new Padding(4, 5, 4, 5);
            printerRadio.Name = "I";
            printerRadio.Size = new System.Drawing.Size(166, 24);
            printerRadio.TabIndex = 2;
            printerRadio.TabStop = true;
            printerRadio.Text = "Your default printer";
            printerRadio.UseVisualStyleBackColor = true;
            // 
            // pdfPathTextBox
            // 
            pdfPathTextBox.BorderStyle = BorderStyle.FixedSingle;
            pdfPathTextBox.Enabled = false;
            pdfPathTextBox.Location = new System.Drawing.Point(176, 89);
            pdfPathTextBox.Margin = new Padding(4, 5, 4, 5);
            pdfPathTextBox.Name = "H";
            pdfPathTextBox.Size = new System.Drawing.Size(614, 26);
            pdfPathTextBox.TabIndex = 0;
            // 
            // pdfRadio
            // 
            pdfRadio.AutoSize = true;
            pdfRadio.ForeColor = SystemColors.ControlText;
            pdfRadio.Location = new System.Drawing.Point(9, 89);
            pdfRadio.Margin = new Padding(4, 5, 4, 5);
            pdfRadio.Name = "J";
            pdfRadio.Size = new System.Drawing.Size(155, 24);
            pdfRadio.TabIndex = 1;
            pdfRadio.Text = "PDF File Destination";
            pdfRadio.UseVisualStyleBackColor = true;
            pdfRadio.CheckedChanged += PdfRadioCheckedChanged;
            // 
            // contentPanel
            // 
            contentPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            contentPanel.AutoScroll = true;
            contentPanel.Controls.Add(signatureGroup);
            contentPanel.Controls.Add(destinationGroup);
            contentPanel.Location = new System.Drawing.Point(4, 18);
            contentPanel.Margin = new Padding(4, 5, 4, 5);
            contentPanel.Name = "panel0";
            contentPanel.Size = new System.Drawing.Size(962, 728);
            contentPanel.TabIndex = 4;
            // 
            // buttonBar
            // 
            buttonBar.BackColor = System.Drawing.Color.DeepSkyBlue;
            buttonBar.BorderStyle = BorderStyle.FixedSingle;
            buttonBar.Dock = DockStyle.Bottom;
            buttonBar.Location = new System.Drawing.Point(0, 758);
            buttonBar.Margin = new Padding(6, 8, 6, 8);
            buttonBar.Name = "Z";
            buttonBar.Size = new System.Drawing.Size(972, 70);
            buttonBar.TabIndex = 2;
            buttonBar.A += OkClicked;
            buttonBar.W += CancelClicked;
            // 
            // electronicSignatureCheckBox
            // 
            electronicSignatureCheckBox.AutoSize = true;
            electronicSignatureCheckBox.Location = new System.Drawing.Point(9, 155);
            electronicSignatureCheckBox.Name = "ELECTRONIC_TRANSMISSION";
            electronicSignatureCheckBox.Size = new System.Drawing.Size(247, 24);
            electronicSignatureCheckBox.TabIndex = 9;
            electronicSignatureCheckBox.Text = "Electronic Signature";
            electronicSignatureCheckBox.UseVisualStyleBackColor = true;
            // 
            // VU
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 20F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(972, 828);
            Controls.Add(buttonBar);
            Controls.Add(contentPanel);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Margin = new Padding(4, 5, 4, 5);
            Name = "tc";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Copy and Print";
            Load += FormLoaded;
            signatureGroup.ResumeLayout(false);
            signatureGroup.PerformLayout();
            destinationGroup.ResumeLayout(false);
            destinationGroup.PerformLayout();
            contentPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Replaces the captions with Spanish text; Print and Print/Save end up with one shared
        /// caption.
        /// </summary>
        private void translate()
        {
            signatureGroup.Text = "Firme los formularios de acción-búsqueda 8879";
            destinationGroup.Text = "Destino de Archivo PDF 8879";
            printerRadio.Text = "Imprimir en pantalla";
            pdfRadio.Text = "Imprimir a PDF";
            continueButton.Text = "Continuar";
            printButton.Text = printSaveButton.Text = "Imprimir o Guardar8879";
            browseButton.Text = "Buscar";
            Text = "Copiar e Imprimir";
            helpLinkLabel.Text = "Marque la casilla de la derecha para imprimir mas adelante. El contribuyente no ha firmado todavia. Se queda en Progreso";
            signCheckBox.Text = "Firma 8879";
        }
    }
}
