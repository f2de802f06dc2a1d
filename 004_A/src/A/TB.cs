/*
 * Runs the output wizard for one tax return: it validates the return, shows its errors, warnings,
 * review items and diagnostics, asks what to output and how, then prints, previews or saves the
 * chosen pages as a PDF. The constructor gathers the check lists through returnData and tags empty
 * or unwanted wizard pages, so that Wizard_NextClick and Wizard_BackClick jump over them. Entering
 * the summary page builds pageFiles, pageNumbers and schedules through BuildPageList; in
 * selected-forms mode the grids build them through RebuildSelectedPages instead. The finish or
 * print-status page then calls DoOutput, which drives PrintDocument_PrintPage from a PrintDocument
 * or from its own PDF page loop. RenderPage emits one page per call and keeps its place in
 * pageIndex, printStarting, barcodeDrawn and the external-document fields, while the watermark
 * handler hangs on a static event that every exit path detaches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using A;
using BarCode;
using Crownwood.Magic.Controls;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using ZenleRex;
using ZenleRex.TaxEngine;
using PageSize = PdfSharp.PageSize;
using TextReader = System.IO.TextReader;

namespace A
{
    public class TB : Form
    {
        /// <summary>
        /// Rich edit measures its print rectangle in twips, 1440 per inch, while MarginBounds and
        /// PageBounds are in hundredths of an inch, so one unit is 1440 / 100 = 14.4 twips; a right
        /// bound of 850 becomes 12240 twips.
        /// </summary>
        private const double TwipsPerHundredthInch = 14.4;
        /// <summary>
        /// EM_FORMATRANGE, WM_USER (1024) plus 57. DY sends it to the summary RichTextBox through
        /// SendMessage so the control lays out and draws its text on the printer's device context.
        /// </summary>
        private const int EmFormatRange = 1081;

        /// <summary>
        /// Held as TaxProcessor and cast to TaxFormProcessor wherever checks, barcode data or
        /// schedules are read. Each such read is bracketed by DA() and OJ(), with taxFile.MZ set
        /// true in between and false afterwards.
        /// </summary>
        private TaxProcessor returnData;
        private TaxEngineManager taxFile;
        /// <summary>
        /// Collected in the constructor, shown on the errors page and exposed through VN.
        /// SummaryPage_Enter clears it together with warningList before building the page list, so
        /// VN and IN are empty once the summary has been entered.
        /// </summary>
        private StringCollection errorList;
        private StringCollection warningList;
        private StringCollection reviewList;
        /// <summary>
        /// Mixed list from NA(). DiagnosticsPage_Enter renders only its NetfilePrompt entries, and
        /// an empty list tags the diagnostics page to be skipped.
        /// </summary>
        private ArrayList diagnosticItems;
        private EP provincialForms;
        private Q federalForms;
        /// <summary>
        /// Install folder plus a fixed suffix. RenderPage appends page file names directly to it
        /// when it opens form files, so the value must end where a file name can follow.
        /// </summary>
        private string formsDir;
        /// <summary>
        /// Set by the caller. When true, the constructor checks the preview radio and
        /// PreviewRadio_CheckedChanged refuses any other output choice.
        /// </summary>
        private bool previewOnly;
        private bool watermarkEnabled;
        /// <summary>
        /// Ordered page entries for one job: form page files, schedule entries written by
        /// AddSchedulePages, and the external-document marker. pageNumbers holds the matching
        /// number at the same position, or -1 where an entry has none.
        /// </summary>
        private StringCollection pageFiles;
        /// <summary>
        /// Position in pageFiles of the next page to render. RenderPage advances it, jumps over
        /// some early entries, and resets it to 0 when a job ends or fails.
        /// </summary>
        private int pageIndex;
        /// <summary>
        /// Allocated with 300 slots by BuildPageList and RebuildSelectedPages. Every append to
        /// pageFiles is paired with a write here, so the lists built must stay within 300 entries.
        /// </summary>
        private int[] pageNumbers;
        /// <summary>
        /// True before the first page of a job. RenderPage uses it to print the summary first and
        /// to clear barcodeDrawn and externalPrinted; it turns false after the first page and true
        /// again when the job ends. DoOutput sets it before and after every output.
        /// </summary>
        private bool printStarting;
        /// <summary>
        /// Set after a barcode is drawn on the first page, and also reused per page. RenderPage
        /// clears it after numbered pages and sets it on marked pages of jobs with schedules; it
        /// calls provincialForms.GU only while this flag is true.
        /// </summary>
        private bool barcodeDrawn;
        /// <summary>
        /// True once the external-document step has run in this job, whether or not the document
        /// loaded. From then on headers are right-aligned with the names in last-first order, and
        /// page-number footers are no longer drawn.
        /// </summary>
        private bool externalPrinted;
        /// <summary>
        /// externalPageCount is the page total from BZ.Z, and externalPageIndex is the next page to
        /// draw, starting at 1. Both are 0 after a failed load, which lets RenderPage move on to
        /// the next entry.
        /// </summary>
        private int externalPageCount;
        private int externalPageIndex;
        /// <summary>
        /// Schedule objects from S.SV, indexed by the number in each schedule entry of pageFiles. A
        /// non-null value also stops RenderPage from skipping early entries.
        /// </summary>
        private ArrayList schedules;
        /// <summary>
        /// Offsets given as fractions of the page, set by OutputPage_Leave. They are applied only
        /// on the printer path, and 0 means no shift.
        /// </summary>
        private float offsetX;
        private float offsetY;
        /// <summary>
        /// Recomputed when the options page is left. ErrorsPage_Enter clears it for blocking
        /// errors, selected-forms mode clears it, and a client-copy render clears it too.
        /// RenderPage draws barcodes only while it is true.
        /// </summary>
        private bool barcodeAllowed = true;
        /// <summary>
        /// Handle from BZ.P for the document being drawn page by page, or IntPtr.Zero when none is
        /// open. RenderPage closes it with BZ.V after the last page and zeroes it again.
        /// </summary>
        private IntPtr externalDocument = IntPtr.Zero;
        /// <summary>
        /// Applied by PrintDocument_PrintPage to the printer Graphics before each page; the PDF
        /// path never reads them.
        /// </summary>
        private float scaleX = 1f;
        private float scaleY = 1f;

        /// <summary>
        /// InitializeComponent adds the wizard pages in a fixed order. Several handlers later
        /// insert pages back at fixed positions (2 and 6), and those positions count only the pages
        /// present at that moment.
        /// </summary>
        private WizardControl wizard;
        private WizardPage errorsPage;
        private Label introLabel;
        private WizardPage optionsPage;
        private WizardPage summaryPage;
        private Label errorsLabel;
        private ListBox errorsListBox;
        private WizardPage finishPage;
        private Label notesLabel;
        private PictureBox errorsPicture;
        private CheckBox printSummaryCheckBox;
        private Label printSummaryLabel;
        private PrintDialog printDialog;
        private PrintDocument printDocument;
        private RichTextBox summaryTextBox;
        private IContainer components;
        private GroupBox summaryGroupBox;
        private GroupBox optionsGroupBox;
        private WizardPage barcodePage;
        private RichTextBox instructionsTextBox;
        private RadioButton barcodeYesRadio;
        private RadioButton barcodeNoRadio;
        private Label barcodeQuestionLabel;
        private Label barcodeInfoLabel;
        private WizardPage warningsPage;
        private PictureBox warningsPicture;
        private Label warningsLabel;
        private ListBox warningsListBox;
        private WizardPage diagnosticsPage;
        private PictureBox diagnosticsPicture;
        private Label diagnosticsLabel;
        private Panel diagnosticsPanel;
        private WizardPage extraCheckPage;
        private BX extraCheckControl;
        private WizardPage outputPage;
        private WizardPage selectFormsPage;
        private GroupBox outputGroupBox;
        private RadioButton previewRadio;
        private RadioButton pdfRadio;
        private RadioButton printRadio;
        private ImageList imageList;
        private PictureBox previewPicture;
        private PictureBox pdfPicture;
        private PictureBox printPicture;
        private Label pdfLabel;
        private Label printLabel;
        private Label previewLabel;
        private GroupBox availableGroupBox;
        private DataGridView availableGrid;
        private GroupBox selectedGroupBox;
        private DataGridView selectedGrid;
        private Button addButton;
        private Button removeButton;
        private DataGridViewTextBoxColumn availableFormColumn;
        private DataGridViewTextBoxColumn availableDescriptionColumn;
        private DataGridViewTextBoxColumn availableOrderColumn;
        private DataGridViewTextBoxColumn selectedFormColumn;
        private DataGridViewTextBoxColumn selectedDescriptionColumn;
        private DataGridViewTextBoxColumn selectedOrderColumn;
        private GroupBox barcodeGroupBox;
        private WizardPage printStatusPage;
        private GroupBox printStatusGroupBox;
        private Label printStatusLabel;
        private SaveFileDialog saveFileDialog;
        private DataGridViewTextBoxColumn extraFormColumn1;
        private DataGridViewTextBoxColumn extraDescriptionColumn1;
        private DataGridViewTextBoxColumn extraOrderColumn1;
        private DataGridViewTextBoxColumn extraFormColumn2;
        private DataGridViewTextBoxColumn extraDescriptionColumn2;
        private DataGridViewTextBoxColumn extraOrderColumn2;
        private Label finishNoteLabel;
        private LinkLabel helpLinkLabel;
        private HelpProvider helpProvider;
        private WizardPage emptyPage1;
        private WizardPage reviewPage;
        private WizardPage emptyPage2;
        private PictureBox reviewPicture;
        private ListBox reviewListBox;
        private Label reviewLabel;
        private WebBrowser webBrowser;
        private GroupBox returnTypeGroupBox;
        private PictureBox provincialPicture;
        private PictureBox federalPicture;
        private RadioButton provincialRadio;
        private RadioButton federalRadio;
        private GroupBox printTypeGroupBox;
        private LinkLabel clientCopyLinkLabel;
        private Label clientCopyLabel;
        private RadioButton clientCopyRadio;
        private PictureBox clientCopyPicture;
        private PictureBox selectedFormsPicture;
        private PictureBox fullReturnPicture;
        private Label selectedFormsLabel;
        private RadioButton selectedFormsRadio;
        private Label fullReturnLabel;
        private RadioButton fullReturnRadio;
        private GroupBox adjustGroupBox;
        private GroupBox scaleGroupBox;
        private Label scaleYLabel;
        private TextBox scaleYTextBox;
        private Label scaleXLabel;
        private TextBox scaleXTextBox;
        private Label adjustLabel;
        private GroupBox offsetGroupBox;
        private Label offsetYLabel;
        private TextBox offsetYTextBox;
        private Label offsetXLabel;
        private TextBox offsetXTextBox;

        /// <summary>
        /// Static initializers run once, when TB is first used, so TaxEngineManager.V and TaxEngineManager.P + 1 are captured
        /// at that moment.
        /// </summary>
        private static string[] englishInstructions = new string[] { OJ.V(413213), string.Concat(new string[] { OJ.V(413371), TaxEngineManager.V, OJ.V(413432), (TaxEngineManager.P + 1).ToString(), OJ.V(413441) }), OJ.V(413589), OJ.V(413702), OJ.V(413821), OJ.V(413918), OJ.V(414076), OJ.V(414129), OJ.V(414220), OJ.V(414341), OJ.V(414448), OJ.V(414644), OJ.V(414705), OJ.V(414905), OJ.V(414940), OJ.V(415063), OJ.V(415184), OJ.V(415382), OJ.V(415433), OJ.V(415532), OJ.V(415682), OJ.V(415771), OJ.V(415937), OJ.V(416153) };
        /// <summary>
        /// Holds the same 24 entries as englishInstructions, in the same order. BarcodePage_Enter
        /// picks one of the two arrays by YFI.B and writes it line by line.
        /// </summary>
        private static string[] frenchInstructions = new string[] { OJ.V(416311), string.Concat(new string[] { OJ.V(416511), TaxEngineManager.V, OJ.V(416582), (TaxEngineManager.P + 1).ToString(), OJ.V(416591) }), OJ.V(416793), OJ.V(416918), OJ.V(417045), OJ.V(417237), OJ.V(417397), OJ.V(417446), OJ.V(417573), OJ.V(417680), OJ.V(417836), OJ.V(418044), OJ.V(418163), OJ.V(418377), OJ.V(418492), OJ.V(418622), OJ.V(418818), OJ.V(418867), OJ.V(419037), OJ.V(419215), OJ.V(419377), OJ.V(419494), OJ.V(419662), OJ.V(419868) };

        /// <summary>
        /// Raw Win32 SendMessage, used only by DY to pass a FORMATRANGE block to the rich text
        /// control.
        /// </summary>
        [DllImport("USER32.dll", EntryPoint = "SendMessage")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Returns the live errorList rather than a copy, so a caller sees later changes, including
        /// the Clear in SummaryPage_Enter.
        /// </summary>
        public StringCollection VN
        {
            get { return errorList; }
        }

        /// <summary>
        /// Returns the live warningList, which is likewise emptied when the summary page is
        /// entered.
        /// </summary>
        public StringCollection IN
        {
            get { return warningList; }
        }

        /// <summary>
        /// Builds the wizard for one return, and the order of steps matters. Controls exist only
        /// after InitializeComponent, and the check lists must be collected before the empty pages
        /// are tagged. The designer defaults (federal return, full return) decide which pages are
        /// removed here.
        /// </summary>
        public TB(TaxEngineManager taxFile, TaxProcessor returnData, Q federalForms, EP provincialForms, bool previewOnly, bool pdfOnly)
        {
            InitializeComponent();
            ShowInTaskbar = false;
            // A page tagged with this marker is stepped over by Wizard_NextClick and
            // Wizard_BackClick. The two spacer pages and the review page start out skipped.
            emptyPage1.Tag = OJ.V(25585);
            emptyPage2.Tag = OJ.V(25585);
            reviewPage.Tag = OJ.V(25585);
            // Only the UI value compared here offers the federal/combined choice. For any other
            // value the return type box is hidden and the print type box moves up into its place.
            if (!taxFile.UI.Equals(OJ.V(58061)))
            {
                printTypeGroupBox.Location = new Point(23, 32);
                returnTypeGroupBox.Visible = false;
            }
            this.provincialForms = provincialForms;
            this.federalForms = federalForms;
            this.returnData = returnData;
            this.taxFile = taxFile;
            this.previewOnly = previewOnly;
            // previewOnly takes precedence over pdfOnly. With neither set, the designer default
            // leaves the print radio checked.
            if (this.previewOnly)
            {
                previewRadio.Checked = true;
            }
            else if (pdfOnly)
            {
                pdfRadio.Checked = true;
            }
            // Zero margins let forms be drawn from the page edge. DY adds its own small top and
            // left insets for the summary.
            printDocument.DefaultPageSettings.Margins.Bottom = 0;
            printDocument.DefaultPageSettings.Margins.Top = 0;
            printDocument.DefaultPageSettings.Margins.Left = 0;
            printDocument.DefaultPageSettings.Margins.Right = 0;
            // The document name is built from two taxpayer fields and the version, and the two
            // languages arrange the parts differently. The window title reuses the name with its
            // leading part replaced.
            if (YFI.B == TaxFormLanguage.French)
            {
                printDocument.DocumentName = OJ.V(412961) + this.taxFile.RU(OJ.V(8146), OJ.V(8163)) + OJ.V(8182) + this.taxFile.RU(OJ.V(8146), OJ.V(8185)) + OJ.V(412984) + TaxEngineManager.V;
                Text = printDocument.DocumentName.Replace(OJ.V(412961), OJ.V(413033));
            }
            else
            {
                printDocument.DocumentName = OJ.V(412961) + this.taxFile.RU(OJ.V(8146), OJ.V(8163)) + OJ.V(8182) + this.taxFile.RU(OJ.V(8146), OJ.V(8185)) + OJ.V(8182) + TaxEngineManager.V + OJ.V(413058);
                Text = printDocument.DocumentName.Replace(OJ.V(412961), OJ.V(413081));
            }
            formsDir = ApplicationStorage.InstallDir + OJ.V(75701);
            // The lists are fetched before validation runs. errorList then comes from BA inside
            // the DA/OJ bracket, with MZ set for the duration and cleared right after.
            diagnosticItems = ((TaxFormProcessor)this.returnData).NA();
            warningList = ((TaxFormProcessor)this.returnData).XA();
            reviewList = ((TaxFormProcessor)this.returnData).QA;
            this.taxFile.MZ = true;
            ((TaxFormProcessor)this.returnData).DA();
            // The argument can be true only for the matching UI with the combined return chosen.
            // The designer checks federalRadio, so provincialRadio is unchecked here and the
            // constructor always passes false.
            errorList = ((TaxFormProcessor)this.returnData).BA(taxFile.UI.Equals(OJ.V(58061)) && provincialRadio.Checked);
            ((TaxFormProcessor)this.returnData).OJ();
            this.taxFile.MZ = false;
            // Without HA() the extra check page is dropped. Otherwise the check control receives
            // the tax file, and its completion event re-enables Next, which ExtraCheckPage_Enter
            // disables.
            if (!this.taxFile.FP.HA())
            {
                wizard.WizardPages.Remove(extraCheckPage);
            }
            else
            {
                extraCheckControl.ZP = taxFile;
                extraCheckControl.VP += new BX.SX(OnCheckCompleted);
            }
            string preparerId;
            // The review notice is removed from the error list before the list is counted;
            // StringCollection.Remove takes only the first occurrence. If the notice was the only
            // entry, the errors page is tagged to be skipped.
            if (errorList.Count != 0)
            {
                string notice = TaxEngineNLS.L(MSGID.ReviewNotice);
                if (errorList.Contains(notice))
                {
                    errorList.Remove(notice);
                }
            }
            // Each empty list tags its page so navigation skips it.
            // SelectedFormsRadio_CheckedChanged later recomputes these tags from the same counts.
            if (errorList.Count == 0)
            {
                errorsPage.Tag = OJ.V(25585);
            }
            if (warningList.Count == 0)
            {
                warningsPage.Tag = OJ.V(25585);
            }
            if (diagnosticItems.Count == 0)
            {
                diagnosticsPage.Tag = OJ.V(25585);
            }
            if (reviewList.Count == 0)
            {
                reviewPage.Tag = OJ.V(25585);
            }
            // Exactly one of finishPage and printStatusPage is kept, chosen by LM.TP. Both run
            // DoOutput when entered.
            if (LM.TP)
            {
                wizard.WizardPages.Remove(finishPage);
            }
            else
            {
                wizard.WizardPages.Remove(printStatusPage);
            }
            // The designer checks fullReturnRadio, so the select-forms page is removed here.
            // SelectedFormsRadio_CheckedChanged inserts it again when that mode is chosen.
            if (!selectedFormsRadio.Checked)
            {
                wizard.WizardPages.Remove(selectFormsPage);
            }
            // Provincial forms are listed until the first one whose MP contains the marker; break
            // ends the loop, so that form and every later one are left out. Each row stores MP, GP
            // and LP, and LP is the hidden order used for sorting, insertion and page lookup.
            availableGrid.Rows.Clear();
            foreach (T form in ((Q)provincialForms).GZ)
            {
                if (form.MP.Contains(OJ.V(413096)))
                {
                    break;
                }
                int rowIndex = availableGrid.Rows.Add();
                DataGridViewRow row = availableGrid.Rows[rowIndex];
                row.Cells[OJ.V(391224)].Value = form.MP;
                row.Cells[OJ.V(78544)].Value = form.GP;
                row.Cells[OJ.V(391255)].Value = form.LP;
            }
            // Federal forms are added unless MP contains any of three markers. Unlike the
            // provincial loop, a match skips only that one form.
            foreach (T form in federalForms.GZ)
            {
                if (!form.MP.Contains(OJ.V(358922)) && !form.MP.Contains(OJ.V(74394)) && !form.MP.Contains(OJ.V(12589)))
                {
                    int rowIndex = availableGrid.Rows.Add();
                    DataGridViewRow row = availableGrid.Rows[rowIndex];
                    row.Cells[OJ.V(391224)].Value = form.MP;
                    row.Cells[OJ.V(78544)].Value = form.GP;
                    row.Cells[OJ.V(391255)].Value = form.LP;
                }
            }
            selectedGrid.Rows.Clear();
            // Both grids sort on the hidden order column (index 2). AddButton_Click and
            // RemoveButton_Click keep that order by inserting rows where FindInsertIndex says.
            availableGrid.Sort(availableGrid.Columns[2], ListSortDirection.Ascending);
            selectedGrid.Sort(selectedGrid.Columns[2], ListSortDirection.Ascending);
            try
            {
                // On a screen shorter than the form, the height shrinks to the working area minus
                // 20 pixels and the form moves to its top-left corner. Any failure leaves the
                // designed size.
                Rectangle workingArea = Screen.FromControl(this).WorkingArea;
                if (Size.Height > workingArea.Height)
                {
                    Size = new Size(Width, workingArea.Height - 20);
                    Location = new Point(workingArea.X, workingArea.Y);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // The help page path is chosen by language, and its backslashes become the
                // platform separator before the finish page's browser loads it. Failures are
                // ignored.
                string helpPage = ApplicationStorage.InstallDir;
                if (YFI.B == TaxFormLanguage.English)
                {
                    helpPage += OJ.V(413107);
                }
                else
                {
                    helpPage += OJ.V(413160);
                }
                helpPage = helpPage.Replace('\\', Path.DirectorySeparatorChar);
                webBrowser.Navigate(helpPage);
            }
            catch (Exception)
            {
            }
            // The preparer id is read from one section, or from another when LM.TP. Only its
            // length is used here.
            preparerId = YFI.NV.RU(OJ.V(8146), OJ.V(12600));
            if (LM.TP)
            {
                preparerId = YFI.NV.RU(OJ.V(41551), OJ.V(12600));
            }
            // Preparer ids longer than 4 characters turn the watermark on. It hooks the static
            // EQY.O event, so Finish, Cancel, the diagnostic link and closing each unsubscribe. A
            // static subscription otherwise keeps drawing into later output and keeps this form
            // referenced.
            watermarkEnabled = preparerId.Length > 4;
            if (watermarkEnabled)
            {
                EQY.O += new EQY.NQY(DrawWatermark);
            }
        }

        /// <summary>
        /// Called from TB_Load when the language is French, overwriting the designer's English
        /// texts. introLabel gets an alternate text under LM.TP, which matches what TB_Load does
        /// for English.
        /// </summary>
        private void ApplyFrenchText()
        {
            notesLabel.Text = OJ.V(378801);
            adjustLabel.Text = OJ.V(379177);
            scaleXLabel.Text = OJ.V(379343);
            introLabel.Text = OJ.V(379723);
            if (LM.TP)
            {
                introLabel.Text = OJ.V(379929);
            }
            printSummaryLabel.Text = OJ.V(380125);
            optionsPage.SubTitle = OJ.V(380259);
            errorsLabel.Text = OJ.V(380310);
            outputPage.SubTitle = OJ.V(380838);
            outputGroupBox.Text = OJ.V(380909);
            printTypeGroupBox.Text = OJ.V(380990);
            selectedFormsLabel.Text = OJ.V(381065);
            selectedFormsRadio.Text = OJ.V(381495);
            fullReturnLabel.Text = OJ.V(381534);
            clientCopyLinkLabel.Text = OJ.V(381938);
            fullReturnRadio.Text = OJ.V(382017);
            pdfLabel.Text = OJ.V(382060);
            printLabel.Text = OJ.V(382238);
            previewLabel.Text = OJ.V(382468);
            pdfRadio.Text = OJ.V(17886);
            printRadio.Text = OJ.V(17942);
            previewRadio.Text = OJ.V(382646);
            warningsLabel.Text = OJ.V(382683);
            warningsPage.SubTitle = OJ.V(383031);
            diagnosticsPage.SubTitle = OJ.V(309692);
            diagnosticsLabel.Text = OJ.V(383060);
            barcodePage.SubTitle = OJ.V(383472);
            errorsPage.SubTitle = OJ.V(383549);
            summaryPage.SubTitle = OJ.V(383564);
            finishPage.SubTitle = OJ.V(383595);
            finishNoteLabel.Text = OJ.V(383642);
            helpLinkLabel.Text = OJ.V(384020);
            Text = OJ.V(384111);
            wizard.Title = OJ.V(384111);
            wizard.NextButton.Text = OJ.V(317893);
            wizard.CancelButton.Text = OJ.V(92802);
            wizard.BackButton.Text = OJ.V(317912);
            wizard.FinishButton.Text = OJ.V(384156);
            barcodeQuestionLabel.Text = OJ.V(384163);
            barcodeNoRadio.Text = OJ.V(113018);
            barcodeYesRadio.Text = OJ.V(113025);
            barcodeInfoLabel.Text = OJ.V(384284);
            extraCheckPage.SubTitle = OJ.V(384474);
            provincialRadio.Text = OJ.V(384581);
            federalRadio.Text = OJ.V(384652);
            returnTypeGroupBox.Text = OJ.V(384717);
            clientCopyRadio.Text = OJ.V(384768);
            clientCopyLabel.Text = OJ.V(384803);
            adjustGroupBox.Text = OJ.V(385133);
            adjustLabel.Text = OJ.V(385196);
            scaleGroupBox.Text = OJ.V(385370);
            scaleGroupBox.Text = OJ.V(385385);
            scaleXLabel.Text = OJ.V(385402);
            scaleYLabel.Text = OJ.V(385489);
            offsetXLabel.Text = OJ.V(385576);
            offsetYLabel.Text = OJ.V(385722);
        }

        /// <summary>
        /// Handler for the static EQY.O event. It receives either a GDI Graphics in args.C or a
        /// PdfSharp XGraphics in args.D; C is checked first and returns, so D is used only when C
        /// is null.
        /// </summary>
        private void DrawWatermark(XOS args)
        {
            if (!watermarkEnabled)
            {
                return;
            }
            // The status starts at a default value. A GU count above 1 chooses the third variant
            // whatever the transmitted field holds; otherwise a transmitted field longer than 5
            // characters chooses the second. Example: a count of 1 and a 6-character field give
            // the second variant.
            string status = OJ.V(14068);
            string transmitted = taxFile.RU(OJ.V(41602), OJ.V(385864));
            bool multiple = taxFile.GU(OJ.V(41492), OJ.V(41517)) > 1;
            if (!multiple)
            {
                if (transmitted.Length > 5)
                {
                    status = OJ.V(14119);
                }
            }
            if (multiple)
            {
                status = OJ.V(14134);
            }
            string preparer = taxFile.RU(OJ.V(8146), OJ.V(41534));
            if (LM.TP)
            {
                preparer = taxFile.RU(OJ.V(41551), OJ.V(12625));
            }
            if (args.C != null)
            {
                Graphics graphics = args.C;
                // The state is saved so that the translation and the -50 degree rotation apply
                // only to the watermark; Restore undoes them. The text therefore runs diagonally
                // up the page.
                GraphicsState state = graphics.Save();
                PointF position = new PointF(0f, 0f);
                // The origin differs by language, (50, 800) for English and (-85, 850) otherwise,
                // placing the different strings.
                if (YFI.B == TaxFormLanguage.English)
                {
                    graphics.TranslateTransform(50f, 800f);
                }
                else
                {
                    graphics.TranslateTransform(-85f, 850f);
                }
                graphics.RotateTransform(-50f);
                // Text is 35-point bold light gray. The third variant switches to 30 points and
                // stacks its text in two lines for English and three otherwise, 50 units apart.
                Font font = new Font(new FontFamily(OJ.V(10286)), 35f, FontStyle.Bold, GraphicsUnit.Point);
                SolidBrush brush = new SolidBrush(Color.LightGray);
                if (YFI.B == TaxFormLanguage.English)
                {
                    if (status == OJ.V(14068))
                    {
                        position = new PointF(0f, 90f);
                        graphics.DrawString(OJ.V(14157), font, brush, position);
                    }
                    else if (status == OJ.V(14119))
                    {
                        position = new PointF(0f, 90f);
                        graphics.DrawString(OJ.V(14220) + preparer, font, brush, position);
                    }
                    else if (status == OJ.V(14134))
                    {
                        font = new Font(new FontFamily(OJ.V(10286)), 30f, FontStyle.Bold, GraphicsUnit.Point);
                        position = new PointF(0f, 60f);
                        graphics.DrawString(OJ.V(14243), font, brush, position);
                        position = new PointF(0f, 110f);
                        graphics.DrawString(preparer + OJ.V(14314), font, brush, position);
                    }
                }
                else
                {
                    if (status == OJ.V(14068))
                    {
                        position = new PointF(0f, 120f);
                        graphics.DrawString(OJ.V(14359), font, brush, position);
                    }
                    else if (status == OJ.V(14119))
                    {
                        position = new PointF(20f, 90f);
                        graphics.DrawString(OJ.V(14438) + preparer, font, brush, position);
                    }
                    else if (status == OJ.V(14134))
                    {
                        font = new Font(new FontFamily(OJ.V(10286)), 30f, FontStyle.Bold, GraphicsUnit.Point);
                        position = new PointF(30f, 90f);
                        graphics.DrawString(OJ.V(14461), font, brush, position);
                        position = new PointF(30f, 140f);
                        graphics.DrawString(OJ.V(14534) + preparer, font, brush, position);
                        position = new PointF(30f, 190f);
                        graphics.DrawString(OJ.V(14557), font, brush, position);
                    }
                }
                font.Dispose();
                graphics.Restore(state);
                return;
            }
            // The PDF path places its origin 200 units higher than the GDI path. For each language
            // it draws only the first variant's text, whatever the status.
            if (args.D != null)
            {
                XGraphics graphics = args.D;
                graphics.Save();
                PointF position = new PointF(0f, 0f);
                if (YFI.B == TaxFormLanguage.English)
                {
                    graphics.TranslateTransform(50d, 600d);
                }
                else
                {
                    graphics.TranslateTransform(-85d, 650d);
                }
                graphics.RotateTransform(-50d);
                XFont font = new XFont(OJ.V(10286), 35d, XFontStyleEx.Bold, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
                XSolidBrush brush = new XSolidBrush(XColors.LightGray);
                if (YFI.B == TaxFormLanguage.English)
                {
                    position = new PointF(0f, 90f);
                    graphics.DrawString(OJ.V(14157), font, brush, new XPoint(position.X, position.Y));
                }
                else
                {
                    position = new PointF(0f, 120f);
                    graphics.DrawString(OJ.V(14359), font, brush, new XPoint(position.X, position.Y));
                }
                graphics.Restore();
            }
        }

        /// <summary>
        /// Any completion of the check control re-enables Next; the completed flag is not
        /// consulted.
        /// </summary>
        private void OnCheckCompleted(object sender, bool completed)
        {
            wizard.EnableNextButton = WizardControl.Status.Yes;
        }

        /// <summary>
        /// Disposes the designer container, which owns imageList. Child controls are disposed by
        /// base.Dispose through the Controls tree.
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
        /// Designer layout. The pages are added in this order: options, output, extra check,
        /// errors, spacer, warnings, review, diagnostics, spacer, select forms, barcode, summary,
        /// finish, print status. The constructor and the radio handlers later remove or reinsert
        /// some of them. It also wires every page Enter/Leave handler and print event used below.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TB));
            DataGridViewCellStyle selectedAlternateStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle availableAlternateStyle = new DataGridViewCellStyle();
            wizard = new WizardControl();
            optionsPage = new WizardPage();
            optionsGroupBox = new GroupBox();
            returnTypeGroupBox = new GroupBox();
            provincialPicture = new PictureBox();
            federalPicture = new PictureBox();
            provincialRadio = new RadioButton();
            federalRadio = new RadioButton();
            printTypeGroupBox = new GroupBox();
            clientCopyLinkLabel = new LinkLabel();
            clientCopyLabel = new Label();
            clientCopyRadio = new RadioButton();
            clientCopyPicture = new PictureBox();
            selectedFormsPicture = new PictureBox();
            fullReturnPicture = new PictureBox();
            selectedFormsLabel = new Label();
            selectedFormsRadio = new RadioButton();
            fullReturnLabel = new Label();
            fullReturnRadio = new RadioButton();
            notesLabel = new Label();
            introLabel = new Label();
            outputPage = new WizardPage();
            adjustGroupBox = new GroupBox();
            offsetGroupBox = new GroupBox();
            offsetYLabel = new Label();
            offsetYTextBox = new TextBox();
            offsetXLabel = new Label();
            offsetXTextBox = new TextBox();
            scaleGroupBox = new GroupBox();
            scaleYLabel = new Label();
            scaleYTextBox = new TextBox();
            scaleXLabel = new Label();
            scaleXTextBox = new TextBox();
            adjustLabel = new Label();
            outputGroupBox = new GroupBox();
            pdfLabel = new Label();
            printLabel = new Label();
            previewLabel = new Label();
            pdfPicture = new PictureBox();
            printPicture = new PictureBox();
            previewPicture = new PictureBox();
            pdfRadio = new RadioButton();
            printRadio = new RadioButton();
            previewRadio = new RadioButton();
            extraCheckPage = new WizardPage();
            extraCheckControl = new BX();
            errorsPage = new WizardPage();
            errorsPicture = new PictureBox();
            errorsListBox = new ListBox();
            errorsLabel = new Label();
            emptyPage1 = new WizardPage();
            warningsPage = new WizardPage();
            warningsPicture = new PictureBox();
            warningsListBox = new ListBox();
            warningsLabel = new Label();
            reviewPage = new WizardPage();
            reviewPicture = new PictureBox();
            reviewListBox = new ListBox();
            reviewLabel = new Label();
            diagnosticsPage = new WizardPage();
            diagnosticsPicture = new PictureBox();
            diagnosticsLabel = new Label();
            diagnosticsPanel = new Panel();
            emptyPage2 = new WizardPage();
            selectFormsPage = new WizardPage();
            removeButton = new Button();
            addButton = new Button();
            selectedGroupBox = new GroupBox();
            selectedGrid = new DataGridView();
            selectedFormColumn = new DataGridViewTextBoxColumn();
            selectedDescriptionColumn = new DataGridViewTextBoxColumn();
            selectedOrderColumn = new DataGridViewTextBoxColumn();
            availableGroupBox = new GroupBox();
            availableGrid = new DataGridView();
            availableFormColumn = new DataGridViewTextBoxColumn();
            availableDescriptionColumn = new DataGridViewTextBoxColumn();
            availableOrderColumn = new DataGridViewTextBoxColumn();
            barcodePage = new WizardPage();
            barcodeGroupBox = new GroupBox();
            barcodeQuestionLabel = new Label();
            barcodeYesRadio = new RadioButton();
            barcodeInfoLabel = new Label();
            barcodeNoRadio = new RadioButton();
            instructionsTextBox = new RichTextBox();
            summaryPage = new WizardPage();
            summaryTextBox = new RichTextBox();
            summaryGroupBox = new GroupBox();
            printSummaryLabel = new Label();
            printSummaryCheckBox = new CheckBox();
            finishPage = new WizardPage();
            webBrowser = new WebBrowser();
            helpLinkLabel = new LinkLabel();
            finishNoteLabel = new Label();
            printStatusPage = new WizardPage();
            printStatusGroupBox = new GroupBox();
            printStatusLabel = new Label();
            printDialog = new PrintDialog();
            printDocument = new PrintDocument();
            imageList = new ImageList(components);
            saveFileDialog = new SaveFileDialog();
            helpProvider = new HelpProvider();
            extraFormColumn1 = new DataGridViewTextBoxColumn();
            extraDescriptionColumn1 = new DataGridViewTextBoxColumn();
            extraOrderColumn1 = new DataGridViewTextBoxColumn();
            extraFormColumn2 = new DataGridViewTextBoxColumn();
            extraDescriptionColumn2 = new DataGridViewTextBoxColumn();
            extraOrderColumn2 = new DataGridViewTextBoxColumn();
            optionsPage.SuspendLayout();
            optionsGroupBox.SuspendLayout();
            returnTypeGroupBox.SuspendLayout();
            ((ISupportInitialize)provincialPicture).BeginInit();
            ((ISupportInitialize)federalPicture).BeginInit();
            printTypeGroupBox.SuspendLayout();
            ((ISupportInitialize)clientCopyPicture).BeginInit();
            ((ISupportInitialize)selectedFormsPicture).BeginInit();
            ((ISupportInitialize)fullReturnPicture).BeginInit();
            outputPage.SuspendLayout();
            adjustGroupBox.SuspendLayout();
            offsetGroupBox.SuspendLayout();
            scaleGroupBox.SuspendLayout();
            outputGroupBox.SuspendLayout();
            ((ISupportInitialize)pdfPicture).BeginInit();
            ((ISupportInitialize)printPicture).BeginInit();
            ((ISupportInitialize)previewPicture).BeginInit();
            extraCheckPage.SuspendLayout();
            errorsPage.SuspendLayout();
            ((ISupportInitialize)errorsPicture).BeginInit();
            warningsPage.SuspendLayout();
            ((ISupportInitialize)warningsPicture).BeginInit();
            reviewPage.SuspendLayout();
            ((ISupportInitialize)reviewPicture).BeginInit();
            diagnosticsPage.SuspendLayout();
            ((ISupportInitialize)diagnosticsPicture).BeginInit();
            selectFormsPage.SuspendLayout();
            selectedGroupBox.SuspendLayout();
            ((ISupportInitialize)selectedGrid).BeginInit();
            availableGroupBox.SuspendLayout();
            ((ISupportInitialize)availableGrid).BeginInit();
            barcodePage.SuspendLayout();
            barcodeGroupBox.SuspendLayout();
            summaryPage.SuspendLayout();
            summaryGroupBox.SuspendLayout();
            finishPage.SuspendLayout();
            printStatusPage.SuspendLayout();
            printStatusGroupBox.SuspendLayout();
            SuspendLayout();
            // wizard
            wizard.BackColor = SystemColors.Window;
            wizard.Dock = DockStyle.Fill;
            wizard.Location = new Point(0, 0);
            wizard.Name = OJ.V(385916);
            wizard.Picture = (Image)resources.GetObject(OJ.V(385947));
            wizard.SelectedIndex = 1;
            wizard.ShowHelpButton = WizardControl.Status.Yes;
            wizard.Size = new Size(640, 574);
            wizard.TabIndex = 0;
            wizard.Title = OJ.V(385994);
            wizard.WizardPages.AddRange(new WizardPage[] { optionsPage, outputPage, extraCheckPage, errorsPage, emptyPage1, warningsPage, reviewPage, diagnosticsPage, emptyPage2, selectFormsPage, barcodePage, summaryPage, finishPage, printStatusPage });
            wizard.CancelClick += new EventHandler(Wizard_CancelClick);
            wizard.FinishClick += new EventHandler(Wizard_FinishClick);
            wizard.NextClick += new CancelEventHandler(Wizard_NextClick);
            wizard.BackClick += new CancelEventHandler(Wizard_BackClick);
            wizard.Enter += new EventHandler(Wizard_Enter);
            wizard.Leave += new EventHandler(Wizard_Leave);
            // optionsPage
            optionsPage.AutoScroll = true;
            optionsPage.BackColor = SystemColors.Control;
            optionsPage.CaptionTitle = OJ.V(324860);
            optionsPage.Controls.Add(optionsGroupBox);
            optionsPage.FullPage = false;
            optionsPage.IsActive = true;
            optionsPage.Location = new Point(0, 0);
            optionsPage.Name = OJ.V(386019);
            optionsPage.Selected = false;
            optionsPage.Size = new Size(640, 445);
            optionsPage.SubTitle = OJ.V(386050);
            optionsPage.TabIndex = 3;
            optionsPage.Title = "";
            optionsPage.Leave += new EventHandler(OptionsPage_Leave);
            // optionsGroupBox
            optionsGroupBox.Controls.Add(returnTypeGroupBox);
            optionsGroupBox.Controls.Add(printTypeGroupBox);
            optionsGroupBox.Controls.Add(notesLabel);
            optionsGroupBox.Controls.Add(introLabel);
            optionsGroupBox.Location = new Point(12, 16);
            optionsGroupBox.Name = OJ.V(16506);
            optionsGroupBox.Size = new Size(604, 408);
            optionsGroupBox.TabIndex = 15;
            optionsGroupBox.TabStop = false;
            // returnTypeGroupBox
            returnTypeGroupBox.Controls.Add(provincialPicture);
            returnTypeGroupBox.Controls.Add(federalPicture);
            returnTypeGroupBox.Controls.Add(provincialRadio);
            returnTypeGroupBox.Controls.Add(federalRadio);
            returnTypeGroupBox.ForeColor = SystemColors.ControlText;
            returnTypeGroupBox.Location = new Point(6, 18);
            returnTypeGroupBox.Name = OJ.V(386087);
            returnTypeGroupBox.Size = new Size(594, 47);
            returnTypeGroupBox.TabIndex = 16;
            returnTypeGroupBox.TabStop = false;
            returnTypeGroupBox.Text = OJ.V(386118);
            // provincialPicture
            provincialPicture.Image = (Image)resources.GetObject(OJ.V(386167));
            provincialPicture.Location = new Point(325, 11);
            provincialPicture.Name = OJ.V(294031);
            provincialPicture.Size = new Size(41, 29);
            provincialPicture.TabIndex = 5;
            provincialPicture.TabStop = false;
            // federalPicture
            federalPicture.Image = (Image)resources.GetObject(OJ.V(386202));
            federalPicture.Location = new Point(27, 17);
            federalPicture.Name = OJ.V(294054);
            federalPicture.Size = new Size(45, 23);
            federalPicture.TabIndex = 4;
            federalPicture.TabStop = false;
            // provincialRadio
            provincialRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            provincialRadio.Location = new Point(372, 10);
            provincialRadio.Name = OJ.V(386239);
            provincialRadio.Size = new Size(216, 30);
            provincialRadio.TabIndex = 2;
            provincialRadio.Text = OJ.V(386276);
            provincialRadio.UseVisualStyleBackColor = true;
            provincialRadio.CheckedChanged += new EventHandler(ProvincialRadio_CheckedChanged);
            // federalRadio
            federalRadio.Checked = true;
            federalRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            federalRadio.Location = new Point(78, 14);
            federalRadio.Name = OJ.V(386323);
            federalRadio.Size = new Size(218, 29);
            federalRadio.TabIndex = 0;
            federalRadio.TabStop = true;
            federalRadio.Text = OJ.V(386358);
            federalRadio.UseVisualStyleBackColor = true;
            federalRadio.CheckedChanged += new EventHandler(FederalRadio_CheckedChanged);
            // printTypeGroupBox
            printTypeGroupBox.Controls.Add(clientCopyLinkLabel);
            printTypeGroupBox.Controls.Add(clientCopyLabel);
            printTypeGroupBox.Controls.Add(clientCopyRadio);
            printTypeGroupBox.Controls.Add(clientCopyPicture);
            printTypeGroupBox.Controls.Add(selectedFormsPicture);
            printTypeGroupBox.Controls.Add(fullReturnPicture);
            printTypeGroupBox.Controls.Add(selectedFormsLabel);
            printTypeGroupBox.Controls.Add(selectedFormsRadio);
            printTypeGroupBox.Controls.Add(fullReturnLabel);
            printTypeGroupBox.Controls.Add(fullReturnRadio);
            printTypeGroupBox.ForeColor = SystemColors.ControlText;
            printTypeGroupBox.Location = new Point(6, 81);
            printTypeGroupBox.Name = OJ.V(92528);
            printTypeGroupBox.Size = new Size(594, 201);
            printTypeGroupBox.TabIndex = 15;
            printTypeGroupBox.TabStop = false;
            printTypeGroupBox.Text = OJ.V(386399);
            // clientCopyLinkLabel
            clientCopyLinkLabel.AutoSize = true;
            clientCopyLinkLabel.Location = new Point(213, 65);
            clientCopyLinkLabel.Name = OJ.V(386456);
            clientCopyLinkLabel.Size = new Size(243, 15);
            clientCopyLinkLabel.TabIndex = 9;
            clientCopyLinkLabel.TabStop = true;
            clientCopyLinkLabel.Text = OJ.V(386477);
            clientCopyLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(ClientCopyLinkLabel_LinkClicked);
            // clientCopyLabel
            clientCopyLabel.Location = new Point(213, 89);
            clientCopyLabel.Name = OJ.V(293567);
            clientCopyLabel.Size = new Size(371, 50);
            clientCopyLabel.TabIndex = 8;
            clientCopyLabel.Text = OJ.V(386556);
            // clientCopyRadio
            clientCopyRadio.AutoSize = true;
            clientCopyRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            clientCopyRadio.Location = new Point(65, 94);
            clientCopyRadio.Name = OJ.V(386866);
            clientCopyRadio.Size = new Size(129, 19);
            clientCopyRadio.TabIndex = 7;
            clientCopyRadio.Text = OJ.V(386897);
            clientCopyRadio.UseVisualStyleBackColor = true;
            // clientCopyPicture
            clientCopyPicture.Image = (Image)resources.GetObject(OJ.V(386930));
            clientCopyPicture.Location = new Point(15, 94);
            clientCopyPicture.Name = OJ.V(294079);
            clientCopyPicture.Size = new Size(32, 32);
            clientCopyPicture.TabIndex = 6;
            clientCopyPicture.TabStop = false;
            // selectedFormsPicture
            selectedFormsPicture.Image = (Image)resources.GetObject(OJ.V(340826));
            selectedFormsPicture.Location = new Point(15, 153);
            selectedFormsPicture.Name = OJ.V(294008);
            selectedFormsPicture.Size = new Size(32, 32);
            selectedFormsPicture.TabIndex = 5;
            selectedFormsPicture.TabStop = false;
            // fullReturnPicture
            fullReturnPicture.Image = (Image)resources.GetObject(OJ.V(346910));
            fullReturnPicture.Location = new Point(15, 28);
            fullReturnPicture.Name = OJ.V(292475);
            fullReturnPicture.Size = new Size(32, 32);
            fullReturnPicture.TabIndex = 4;
            fullReturnPicture.TabStop = false;
            // selectedFormsLabel
            selectedFormsLabel.Location = new Point(210, 152);
            selectedFormsLabel.Name = OJ.V(292198);
            selectedFormsLabel.Size = new Size(371, 46);
            selectedFormsLabel.TabIndex = 3;
            selectedFormsLabel.Text = OJ.V(386967);
            // selectedFormsRadio
            selectedFormsRadio.AutoSize = true;
            selectedFormsRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            selectedFormsRadio.Location = new Point(65, 153);
            selectedFormsRadio.Name = OJ.V(387223);
            selectedFormsRadio.Size = new Size(127, 19);
            selectedFormsRadio.TabIndex = 2;
            selectedFormsRadio.Text = OJ.V(387250);
            selectedFormsRadio.UseVisualStyleBackColor = true;
            selectedFormsRadio.CheckedChanged += new EventHandler(SelectedFormsRadio_CheckedChanged);
            // fullReturnLabel
            fullReturnLabel.Location = new Point(213, 19);
            fullReturnLabel.Name = OJ.V(9160);
            fullReturnLabel.Size = new Size(371, 50);
            fullReturnLabel.TabIndex = 1;
            fullReturnLabel.Text = OJ.V(387283);
            // fullReturnRadio
            fullReturnRadio.AutoSize = true;
            fullReturnRadio.Checked = true;
            fullReturnRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            fullReturnRadio.Location = new Point(64, 32);
            fullReturnRadio.Name = OJ.V(387667);
            fullReturnRadio.Size = new Size(149, 19);
            fullReturnRadio.TabIndex = 0;
            fullReturnRadio.TabStop = true;
            fullReturnRadio.Text = OJ.V(387690);
            fullReturnRadio.UseVisualStyleBackColor = true;
            fullReturnRadio.CheckedChanged += new EventHandler(FullReturnRadio_CheckedChanged);
            // notesLabel
            notesLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            notesLabel.ForeColor = SystemColors.ControlText;
            notesLabel.Location = new Point(13, 350);
            notesLabel.Name = OJ.V(9461);
            notesLabel.Size = new Size(588, 55);
            notesLabel.TabIndex = 14;
            notesLabel.Text = OJ.V(387727);
            // introLabel
            introLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            introLabel.ForeColor = SystemColors.ControlText;
            introLabel.Location = new Point(13, 294);
            introLabel.Name = OJ.V(9435);
            introLabel.Size = new Size(581, 41);
            introLabel.TabIndex = 12;
            introLabel.Text = OJ.V(388089);
            // outputPage
            outputPage.AutoScroll = true;
            outputPage.BackColor = SystemColors.Control;
            outputPage.CaptionTitle = OJ.V(324860);
            outputPage.Controls.Add(adjustGroupBox);
            outputPage.Controls.Add(outputGroupBox);
            outputPage.FullPage = false;
            outputPage.IsActive = true;
            outputPage.Location = new Point(0, 0);
            outputPage.Name = OJ.V(388249);
            outputPage.Size = new Size(640, 445);
            outputPage.SubTitle = OJ.V(388272);
            outputPage.TabIndex = 16;
            outputPage.Enter += new EventHandler(OutputPage_Enter);
            outputPage.Leave += new EventHandler(OutputPage_Leave);
            // adjustGroupBox
            adjustGroupBox.Controls.Add(offsetGroupBox);
            adjustGroupBox.Controls.Add(scaleGroupBox);
            adjustGroupBox.Controls.Add(adjustLabel);
            adjustGroupBox.Location = new Point(24, 241);
            adjustGroupBox.Name = OJ.V(11137);
            adjustGroupBox.Size = new Size(594, 172);
            adjustGroupBox.TabIndex = 1;
            adjustGroupBox.TabStop = false;
            adjustGroupBox.Text = OJ.V(388327);
            // offsetGroupBox
            offsetGroupBox.Controls.Add(offsetYLabel);
            offsetGroupBox.Controls.Add(offsetYTextBox);
            offsetGroupBox.Controls.Add(offsetXLabel);
            offsetGroupBox.Controls.Add(offsetXTextBox);
            offsetGroupBox.Location = new Point(303, 56);
            offsetGroupBox.Name = OJ.V(350209);
            offsetGroupBox.Size = new Size(281, 110);
            offsetGroupBox.TabIndex = 11;
            offsetGroupBox.TabStop = false;
            offsetGroupBox.Text = OJ.V(385385);
            // offsetYLabel
            offsetYLabel.Location = new Point(55, 67);
            offsetYLabel.Name = OJ.V(293597);
            offsetYLabel.Size = new Size(199, 40);
            offsetYLabel.TabIndex = 3;
            offsetYLabel.Text = OJ.V(388382);
            // offsetYTextBox
            offsetYTextBox.Location = new Point(7, 67);
            offsetYTextBox.Name = OJ.V(388499);
            offsetYTextBox.Size = new Size(42, 23);
            offsetYTextBox.TabIndex = 2;
            // offsetXLabel
            offsetXLabel.Location = new Point(55, 19);
            offsetXLabel.Name = OJ.V(293612);
            offsetXLabel.Size = new Size(199, 40);
            offsetXLabel.TabIndex = 1;
            offsetXLabel.Text = OJ.V(388522);
            // offsetXTextBox
            offsetXTextBox.Location = new Point(7, 23);
            offsetXTextBox.Name = OJ.V(388641);
            offsetXTextBox.Size = new Size(42, 23);
            offsetXTextBox.TabIndex = 0;
            // scaleGroupBox
            scaleGroupBox.Controls.Add(scaleYLabel);
            scaleGroupBox.Controls.Add(scaleYTextBox);
            scaleGroupBox.Controls.Add(scaleXLabel);
            scaleGroupBox.Controls.Add(scaleXTextBox);
            scaleGroupBox.Location = new Point(15, 56);
            scaleGroupBox.Name = OJ.V(287046);
            scaleGroupBox.Size = new Size(272, 107);
            scaleGroupBox.TabIndex = 10;
            scaleGroupBox.TabStop = false;
            scaleGroupBox.Text = OJ.V(388664);
            // scaleYLabel
            scaleYLabel.Location = new Point(56, 70);
            scaleYLabel.Name = OJ.V(292213);
            scaleYLabel.Size = new Size(203, 34);
            scaleYLabel.TabIndex = 3;
            scaleYLabel.Text = OJ.V(388675);
            // scaleYTextBox
            scaleYTextBox.Location = new Point(8, 67);
            scaleYTextBox.Name = OJ.V(388752);
            scaleYTextBox.Size = new Size(42, 23);
            scaleYTextBox.TabIndex = 2;
            // scaleXLabel
            scaleXLabel.Location = new Point(56, 26);
            scaleXLabel.Name = OJ.V(9448);
            scaleXLabel.Size = new Size(199, 33);
            scaleXLabel.TabIndex = 1;
            scaleXLabel.Text = OJ.V(388773);
            scaleXLabel.Click += new EventHandler(ScaleXLabel_Click);
            // scaleXTextBox
            scaleXTextBox.Location = new Point(7, 23);
            scaleXTextBox.Name = OJ.V(388848);
            scaleXTextBox.Size = new Size(42, 23);
            scaleXTextBox.TabIndex = 0;
            // adjustLabel
            adjustLabel.Location = new Point(12, 30);
            adjustLabel.Name = OJ.V(9520);
            adjustLabel.Size = new Size(576, 23);
            adjustLabel.TabIndex = 9;
            adjustLabel.Text = OJ.V(388869);
            // outputGroupBox
            outputGroupBox.Controls.Add(pdfLabel);
            outputGroupBox.Controls.Add(printLabel);
            outputGroupBox.Controls.Add(previewLabel);
            outputGroupBox.Controls.Add(pdfPicture);
            outputGroupBox.Controls.Add(printPicture);
            outputGroupBox.Controls.Add(previewPicture);
            outputGroupBox.Controls.Add(pdfRadio);
            outputGroupBox.Controls.Add(printRadio);
            outputGroupBox.Controls.Add(previewRadio);
            outputGroupBox.ForeColor = SystemColors.ControlText;
            outputGroupBox.Location = new Point(24, 33);
            outputGroupBox.Name = OJ.V(389009);
            outputGroupBox.Size = new Size(594, 179);
            outputGroupBox.TabIndex = 0;
            outputGroupBox.TabStop = false;
            outputGroupBox.Text = OJ.V(389028);
            // pdfLabel
            pdfLabel.Location = new Point(213, 133);
            pdfLabel.Name = OJ.V(293552);
            pdfLabel.Size = new Size(371, 36);
            pdfLabel.TabIndex = 8;
            pdfLabel.Text = OJ.V(389101);
            // printLabel
            printLabel.Location = new Point(210, 33);
            printLabel.Name = OJ.V(292183);
            printLabel.Size = new Size(374, 36);
            printLabel.TabIndex = 7;
            printLabel.Text = OJ.V(389265);
            // previewLabel
            previewLabel.Location = new Point(213, 85);
            previewLabel.Name = OJ.V(8841);
            previewLabel.Size = new Size(371, 37);
            previewLabel.TabIndex = 6;
            previewLabel.Text = OJ.V(389459);
            // pdfPicture
            pdfPicture.Image = (Image)resources.GetObject(OJ.V(389582));
            pdfPicture.Location = new Point(15, 126);
            pdfPicture.Name = OJ.V(292521);
            pdfPicture.Size = new Size(32, 32);
            pdfPicture.TabIndex = 5;
            pdfPicture.TabStop = false;
            // printPicture
            printPicture.Image = (Image)resources.GetObject(OJ.V(389617));
            printPicture.Location = new Point(15, 25);
            printPicture.Name = OJ.V(292544);
            printPicture.Size = new Size(32, 32);
            printPicture.TabIndex = 4;
            printPicture.TabStop = false;
            // previewPicture
            previewPicture.Image = (Image)resources.GetObject(OJ.V(389652));
            previewPicture.Location = new Point(15, 76);
            previewPicture.Name = OJ.V(292567);
            previewPicture.Size = new Size(32, 32);
            previewPicture.TabIndex = 3;
            previewPicture.TabStop = false;
            // pdfRadio
            pdfRadio.AutoSize = true;
            pdfRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            pdfRadio.Location = new Point(64, 133);
            pdfRadio.Name = OJ.V(389687);
            pdfRadio.Size = new Size(134, 19);
            pdfRadio.TabIndex = 2;
            pdfRadio.Text = OJ.V(17509);
            pdfRadio.UseVisualStyleBackColor = true;
            pdfRadio.CheckedChanged += new EventHandler(PdfRadio_CheckedChanged);
            // printRadio
            printRadio.AutoSize = true;
            printRadio.Checked = true;
            printRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            printRadio.ImageAlign = ContentAlignment.TopLeft;
            printRadio.ImageIndex = 0;
            printRadio.Location = new Point(64, 31);
            printRadio.Name = OJ.V(389706);
            printRadio.Size = new Size(55, 19);
            printRadio.TabIndex = 1;
            printRadio.TabStop = true;
            printRadio.Text = OJ.V(37365);
            printRadio.UseVisualStyleBackColor = true;
            // previewRadio
            previewRadio.AutoSize = true;
            previewRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            previewRadio.Location = new Point(64, 79);
            previewRadio.Name = OJ.V(389729);
            previewRadio.Size = new Size(105, 19);
            previewRadio.TabIndex = 0;
            previewRadio.Text = OJ.V(389754);
            previewRadio.UseVisualStyleBackColor = true;
            previewRadio.CheckedChanged += new EventHandler(PreviewRadio_CheckedChanged);
            // extraCheckPage
            extraCheckPage.AutoScroll = true;
            extraCheckPage.BackColor = SystemColors.Control;
            extraCheckPage.CaptionTitle = OJ.V(324860);
            extraCheckPage.Controls.Add(extraCheckControl);
            extraCheckPage.FullPage = false;
            extraCheckPage.IsActive = true;
            extraCheckPage.Location = new Point(0, 0);
            extraCheckPage.Name = OJ.V(389779);
            extraCheckPage.Selected = false;
            extraCheckPage.Size = new Size(640, 445);
            extraCheckPage.SubTitle = OJ.V(389818);
            extraCheckPage.TabIndex = 15;
            extraCheckPage.Enter += new EventHandler(ExtraCheckPage_Enter);
            // extraCheckControl
            extraCheckControl.Location = new Point(6, 14);
            extraCheckControl.Name = OJ.V(389865);
            extraCheckControl.Size = new Size(631, 409);
            extraCheckControl.TabIndex = 0;
            // errorsPage
            errorsPage.AutoScroll = true;
            errorsPage.BackColor = SystemColors.Control;
            errorsPage.CaptionTitle = OJ.V(324860);
            errorsPage.Controls.Add(errorsPicture);
            errorsPage.Controls.Add(errorsListBox);
            errorsPage.Controls.Add(errorsLabel);
            errorsPage.FullPage = false;
            errorsPage.IsActive = true;
            errorsPage.Location = new Point(0, 0);
            errorsPage.Name = OJ.V(389902);
            errorsPage.Selected = false;
            errorsPage.Size = new Size(640, 445);
            errorsPage.SubTitle = OJ.V(389923);
            errorsPage.TabIndex = 6;
            errorsPage.Enter += new EventHandler(ErrorsPage_Enter);
            errorsPage.Leave += new EventHandler(ErrorsPage_Leave);
            // errorsPicture
            errorsPicture.Image = (Image)resources.GetObject(OJ.V(192159));
            errorsPicture.Location = new Point(8, 16);
            errorsPicture.Name = OJ.V(10263);
            errorsPicture.Size = new Size(32, 32);
            errorsPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            errorsPicture.TabIndex = 18;
            errorsPicture.TabStop = false;
            // errorsListBox
            errorsListBox.BackColor = SystemColors.Window;
            errorsListBox.BorderStyle = BorderStyle.FixedSingle;
            errorsListBox.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            errorsListBox.ForeColor = SystemColors.WindowText;
            errorsListBox.ItemHeight = 16;
            errorsListBox.Location = new Point(16, 72);
            errorsListBox.Name = OJ.V(389948);
            errorsListBox.SelectionMode = SelectionMode.None;
            errorsListBox.Size = new Size(608, 354);
            errorsListBox.TabIndex = 3;
            // errorsLabel
            errorsLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            errorsLabel.ForeColor = SystemColors.ControlText;
            errorsLabel.Location = new Point(56, 8);
            errorsLabel.Name = OJ.V(9106);
            errorsLabel.Size = new Size(552, 64);
            errorsLabel.TabIndex = 17;
            errorsLabel.Text = resources.GetString(OJ.V(389967));
            // emptyPage1
            emptyPage1.CaptionTitle = OJ.V(324860);
            emptyPage1.FullPage = false;
            emptyPage1.IsActive = true;
            emptyPage1.Location = new Point(0, 0);
            emptyPage1.Name = OJ.V(389990);
            emptyPage1.Selected = false;
            emptyPage1.Size = new Size(640, 445);
            emptyPage1.SubTitle = OJ.V(389923);
            emptyPage1.TabIndex = 20;
            // warningsPage
            warningsPage.AutoScroll = true;
            warningsPage.BackColor = SystemColors.Control;
            warningsPage.CaptionTitle = OJ.V(324860);
            warningsPage.Controls.Add(warningsPicture);
            warningsPage.Controls.Add(warningsListBox);
            warningsPage.Controls.Add(warningsLabel);
            warningsPage.FullPage = false;
            warningsPage.IsActive = true;
            warningsPage.Location = new Point(0, 0);
            warningsPage.Name = OJ.V(390013);
            warningsPage.Selected = false;
            warningsPage.Size = new Size(640, 445);
            warningsPage.SubTitle = OJ.V(390036);
            warningsPage.TabIndex = 13;
            warningsPage.Enter += new EventHandler(WarningsPage_Enter);
            warningsPage.Leave += new EventHandler(WarningsPage_Leave);
            // warningsPicture
            warningsPicture.Image = (Image)resources.GetObject(OJ.V(390065));
            warningsPicture.Location = new Point(12, 21);
            warningsPicture.Name = OJ.V(10498);
            warningsPicture.Size = new Size(32, 32);
            warningsPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            warningsPicture.TabIndex = 21;
            warningsPicture.TabStop = false;
            // warningsListBox
            warningsListBox.BackColor = SystemColors.Window;
            warningsListBox.BorderStyle = BorderStyle.FixedSingle;
            warningsListBox.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            warningsListBox.ForeColor = SystemColors.WindowText;
            warningsListBox.ItemHeight = 16;
            warningsListBox.Location = new Point(20, 77);
            warningsListBox.Name = OJ.V(390100);
            warningsListBox.SelectionMode = SelectionMode.None;
            warningsListBox.Size = new Size(604, 354);
            warningsListBox.TabIndex = 19;
            // warningsLabel
            warningsLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            warningsLabel.ForeColor = SystemColors.ControlText;
            warningsLabel.Location = new Point(60, 13);
            warningsLabel.Name = OJ.V(9134);
            warningsLabel.Size = new Size(552, 64);
            warningsLabel.TabIndex = 20;
            warningsLabel.Text = OJ.V(390123);
            // reviewPage
            reviewPage.CaptionTitle = OJ.V(324860);
            reviewPage.Controls.Add(reviewPicture);
            reviewPage.Controls.Add(reviewListBox);
            reviewPage.Controls.Add(reviewLabel);
            reviewPage.FullPage = false;
            reviewPage.IsActive = true;
            reviewPage.Location = new Point(0, 0);
            reviewPage.Name = OJ.V(390415);
            reviewPage.Selected = false;
            reviewPage.Size = new Size(640, 445);
            reviewPage.SubTitle = OJ.V(390036);
            reviewPage.TabIndex = 19;
            reviewPage.Enter += new EventHandler(ReviewPage_Enter);
            reviewPage.Leave += new EventHandler(ReviewPage_Leave);
            // reviewPicture
            reviewPicture.Image = (Image)resources.GetObject(OJ.V(112320));
            reviewPicture.Location = new Point(14, 21);
            reviewPicture.Name = OJ.V(112357);
            reviewPicture.Size = new Size(32, 32);
            reviewPicture.SizeMode = PictureBoxSizeMode.StretchImage;
            reviewPicture.TabIndex = 24;
            reviewPicture.TabStop = false;
            // reviewListBox
            reviewListBox.BackColor = SystemColors.Window;
            reviewListBox.BorderStyle = BorderStyle.FixedSingle;
            reviewListBox.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            reviewListBox.ForeColor = SystemColors.WindowText;
            reviewListBox.ItemHeight = 16;
            reviewListBox.Location = new Point(22, 77);
            reviewListBox.Name = OJ.V(390442);
            reviewListBox.SelectionMode = SelectionMode.None;
            reviewListBox.Size = new Size(604, 354);
            reviewListBox.TabIndex = 22;
            // reviewLabel
            reviewLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            reviewLabel.ForeColor = SystemColors.ControlText;
            reviewLabel.Location = new Point(62, 13);
            reviewLabel.Name = OJ.V(293582);
            reviewLabel.Size = new Size(552, 64);
            reviewLabel.TabIndex = 23;
            reviewLabel.Text = OJ.V(390123);
            // diagnosticsPage
            diagnosticsPage.AutoScroll = true;
            diagnosticsPage.BackColor = SystemColors.Control;
            diagnosticsPage.CaptionTitle = OJ.V(324860);
            diagnosticsPage.Controls.Add(diagnosticsPicture);
            diagnosticsPage.Controls.Add(diagnosticsLabel);
            diagnosticsPage.Controls.Add(diagnosticsPanel);
            diagnosticsPage.FullPage = false;
            diagnosticsPage.IsActive = true;
            diagnosticsPage.Location = new Point(0, 0);
            diagnosticsPage.Name = OJ.V(390469);
            diagnosticsPage.Selected = false;
            diagnosticsPage.Size = new Size(640, 445);
            diagnosticsPage.SubTitle = OJ.V(390490);
            diagnosticsPage.TabIndex = 14;
            diagnosticsPage.Enter += new EventHandler(DiagnosticsPage_Enter);
            diagnosticsPage.Leave += new EventHandler(DiagnosticsPage_Leave);
            // diagnosticsPicture
            diagnosticsPicture.Image = (Image)resources.GetObject(OJ.V(345184));
            diagnosticsPicture.Location = new Point(4, 10);
            diagnosticsPicture.Name = OJ.V(292498);
            diagnosticsPicture.Size = new Size(32, 40);
            diagnosticsPicture.TabIndex = 22;
            diagnosticsPicture.TabStop = false;
            // diagnosticsLabel
            diagnosticsLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            diagnosticsLabel.ForeColor = SystemColors.ControlText;
            diagnosticsLabel.Location = new Point(44, 10);
            diagnosticsLabel.Name = OJ.V(331582);
            diagnosticsLabel.Size = new Size(592, 48);
            diagnosticsLabel.TabIndex = 21;
            diagnosticsLabel.Text = OJ.V(390565);
            // diagnosticsPanel
            diagnosticsPanel.AutoScroll = true;
            diagnosticsPanel.BackColor = SystemColors.Window;
            diagnosticsPanel.BorderStyle = BorderStyle.FixedSingle;
            diagnosticsPanel.Location = new Point(20, 66);
            diagnosticsPanel.Name = OJ.V(390913);
            diagnosticsPanel.Size = new Size(608, 368);
            diagnosticsPanel.TabIndex = 20;
            // emptyPage2
            emptyPage2.CaptionTitle = OJ.V(324860);
            emptyPage2.FullPage = false;
            emptyPage2.IsActive = true;
            emptyPage2.Location = new Point(0, 0);
            emptyPage2.Name = OJ.V(390936);
            emptyPage2.Selected = false;
            emptyPage2.Size = new Size(640, 445);
            emptyPage2.SubTitle = OJ.V(390490);
            emptyPage2.TabIndex = 21;
            // selectFormsPage
            selectFormsPage.AutoScroll = true;
            selectFormsPage.BackColor = SystemColors.Control;
            selectFormsPage.CaptionTitle = OJ.V(324860);
            selectFormsPage.Controls.Add(removeButton);
            selectFormsPage.Controls.Add(addButton);
            selectFormsPage.Controls.Add(selectedGroupBox);
            selectFormsPage.Controls.Add(availableGroupBox);
            selectFormsPage.FullPage = false;
            selectFormsPage.IsActive = true;
            selectFormsPage.Location = new Point(0, 0);
            selectFormsPage.Name = OJ.V(390961);
            selectFormsPage.Selected = false;
            selectFormsPage.Size = new Size(640, 445);
            selectFormsPage.SubTitle = OJ.V(390996);
            selectFormsPage.TabIndex = 17;
            // removeButton
            removeButton.Image = (Image)resources.GetObject(OJ.V(391079));
            removeButton.Location = new Point(296, 246);
            removeButton.Name = OJ.V(391102);
            removeButton.Size = new Size(46, 46);
            removeButton.TabIndex = 3;
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += new EventHandler(RemoveButton_Click);
            // addButton
            addButton.Image = (Image)resources.GetObject(OJ.V(391113));
            addButton.Location = new Point(296, 171);
            addButton.Name = OJ.V(391138);
            addButton.Size = new Size(46, 46);
            addButton.TabIndex = 2;
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new EventHandler(AddButton_Click);
            // selectedGroupBox
            selectedGroupBox.Controls.Add(selectedGrid);
            selectedGroupBox.ForeColor = SystemColors.ControlText;
            selectedGroupBox.Location = new Point(348, 12);
            selectedGroupBox.Name = OJ.V(391151);
            selectedGroupBox.Size = new Size(280, 430);
            selectedGroupBox.TabIndex = 1;
            selectedGroupBox.TabStop = false;
            selectedGroupBox.Text = OJ.V(391168);
            // selectedGrid
            selectedGrid.AllowUserToAddRows = false;
            selectedAlternateStyle.BackColor = Color.FromArgb(255, 255, 192);
            selectedGrid.AlternatingRowsDefaultCellStyle = selectedAlternateStyle;
            selectedGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            selectedGrid.Columns.AddRange(new DataGridViewColumn[] { selectedFormColumn, selectedDescriptionColumn, selectedOrderColumn });
            selectedGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            selectedGrid.Location = new Point(5, 30);
            selectedGrid.Name = OJ.V(391197);
            selectedGrid.RowHeadersVisible = false;
            selectedGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            selectedGrid.Size = new Size(270, 394);
            selectedGrid.TabIndex = 0;
            selectedGrid.CellPainting += new DataGridViewCellPaintingEventHandler(Grid_CellPainting);
            selectedGrid.DoubleClick += new EventHandler(SelectedGrid_DoubleClick);
            // selectedFormColumn
            selectedFormColumn.HeaderText = OJ.V(391224);
            selectedFormColumn.Name = OJ.V(391233);
            selectedFormColumn.Width = 110;
            // selectedDescriptionColumn
            selectedDescriptionColumn.HeaderText = OJ.V(24613);
            selectedDescriptionColumn.Name = OJ.V(391244);
            selectedDescriptionColumn.Width = 310;
            // selectedOrderColumn
            selectedOrderColumn.HeaderText = OJ.V(391255);
            selectedOrderColumn.Name = OJ.V(391260);
            selectedOrderColumn.Visible = false;
            // availableGroupBox
            availableGroupBox.Controls.Add(availableGrid);
            availableGroupBox.ForeColor = SystemColors.ControlText;
            availableGroupBox.Location = new Point(12, 12);
            availableGroupBox.Name = OJ.V(391267);
            availableGroupBox.Size = new Size(280, 430);
            availableGroupBox.TabIndex = 0;
            availableGroupBox.TabStop = false;
            availableGroupBox.Text = OJ.V(391302);
            // availableGrid
            availableGrid.AllowUserToAddRows = false;
            availableAlternateStyle.BackColor = Color.FromArgb(255, 255, 192);
            availableGrid.AlternatingRowsDefaultCellStyle = availableAlternateStyle;
            availableGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            availableGrid.Columns.AddRange(new DataGridViewColumn[] { availableFormColumn, availableDescriptionColumn, availableOrderColumn });
            availableGrid.EditMode = DataGridViewEditMode.EditProgrammatically;
            availableGrid.Location = new Point(5, 30);
            availableGrid.Name = OJ.V(391333);
            availableGrid.RowHeadersVisible = false;
            availableGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            availableGrid.Size = new Size(270, 394);
            availableGrid.TabIndex = 0;
            availableGrid.CellPainting += new DataGridViewCellPaintingEventHandler(Grid_CellPainting);
            availableGrid.DoubleClick += new EventHandler(AvailableGrid_DoubleClick);
            // availableFormColumn
            availableFormColumn.HeaderText = OJ.V(391224);
            availableFormColumn.Name = OJ.V(391224);
            availableFormColumn.Width = 110;
            // availableDescriptionColumn
            availableDescriptionColumn.HeaderText = OJ.V(24613);
            availableDescriptionColumn.Name = OJ.V(78544);
            availableDescriptionColumn.Width = 310;
            // availableOrderColumn
            availableOrderColumn.HeaderText = OJ.V(391255);
            availableOrderColumn.Name = OJ.V(391255);
            availableOrderColumn.Visible = false;
            // barcodePage
            barcodePage.AutoScroll = true;
            barcodePage.BackColor = SystemColors.Control;
            barcodePage.CaptionTitle = OJ.V(324860);
            barcodePage.Controls.Add(barcodeGroupBox);
            barcodePage.Controls.Add(instructionsTextBox);
            barcodePage.FullPage = false;
            barcodePage.IsActive = true;
            barcodePage.Location = new Point(0, 0);
            barcodePage.Name = OJ.V(391368);
            barcodePage.Selected = false;
            barcodePage.Size = new Size(640, 445);
            barcodePage.SubTitle = OJ.V(391395);
            barcodePage.TabIndex = 12;
            barcodePage.Enter += new EventHandler(BarcodePage_Enter);
            barcodePage.Leave += new EventHandler(BarcodePage_Leave);
            // barcodeGroupBox
            barcodeGroupBox.Controls.Add(barcodeQuestionLabel);
            barcodeGroupBox.Controls.Add(barcodeYesRadio);
            barcodeGroupBox.Controls.Add(barcodeInfoLabel);
            barcodeGroupBox.Controls.Add(barcodeNoRadio);
            barcodeGroupBox.Location = new Point(10, 3);
            barcodeGroupBox.Name = OJ.V(287678);
            barcodeGroupBox.Size = new Size(614, 100);
            barcodeGroupBox.TabIndex = 12;
            barcodeGroupBox.TabStop = false;
            // barcodeQuestionLabel
            barcodeQuestionLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            barcodeQuestionLabel.ForeColor = SystemColors.ControlText;
            barcodeQuestionLabel.Location = new Point(6, 63);
            barcodeQuestionLabel.Name = OJ.V(391448);
            barcodeQuestionLabel.Size = new Size(442, 24);
            barcodeQuestionLabel.TabIndex = 8;
            barcodeQuestionLabel.Text = OJ.V(391477);
            // barcodeYesRadio
            barcodeYesRadio.BackColor = Color.FromArgb(255, 255, 128);
            barcodeYesRadio.Checked = true;
            barcodeYesRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            barcodeYesRadio.ForeColor = SystemColors.ControlText;
            barcodeYesRadio.Location = new Point(550, 63);
            barcodeYesRadio.Name = OJ.V(391576);
            barcodeYesRadio.Size = new Size(58, 24);
            barcodeYesRadio.TabIndex = 10;
            barcodeYesRadio.TabStop = true;
            barcodeYesRadio.Text = OJ.V(48756);
            barcodeYesRadio.UseVisualStyleBackColor = false;
            // barcodeInfoLabel
            barcodeInfoLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            barcodeInfoLabel.ForeColor = SystemColors.ControlText;
            barcodeInfoLabel.Location = new Point(6, 23);
            barcodeInfoLabel.Name = OJ.V(9038);
            barcodeInfoLabel.Size = new Size(594, 40);
            barcodeInfoLabel.TabIndex = 11;
            barcodeInfoLabel.Text = OJ.V(391603);
            // barcodeNoRadio
            barcodeNoRadio.BackColor = Color.FromArgb(255, 255, 128);
            barcodeNoRadio.Font = new Font(OJ.V(8505), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            barcodeNoRadio.ForeColor = SystemColors.ControlText;
            barcodeNoRadio.Location = new Point(486, 63);
            barcodeNoRadio.Name = OJ.V(391773);
            barcodeNoRadio.Size = new Size(58, 24);
            barcodeNoRadio.TabIndex = 9;
            barcodeNoRadio.Text = OJ.V(14625);
            barcodeNoRadio.UseVisualStyleBackColor = false;
            // instructionsTextBox
            instructionsTextBox.BackColor = SystemColors.Window;
            instructionsTextBox.BorderStyle = BorderStyle.FixedSingle;
            instructionsTextBox.Location = new Point(10, 109);
            instructionsTextBox.Name = OJ.V(24435);
            instructionsTextBox.Size = new Size(616, 323);
            instructionsTextBox.TabIndex = 0;
            instructionsTextBox.Text = OJ.V(391802);
            // summaryPage
            summaryPage.AutoScroll = true;
            summaryPage.BackColor = SystemColors.Control;
            summaryPage.CaptionTitle = OJ.V(324860);
            summaryPage.Controls.Add(summaryTextBox);
            summaryPage.Controls.Add(summaryGroupBox);
            summaryPage.FullPage = false;
            summaryPage.IsActive = true;
            summaryPage.Location = new Point(0, 0);
            summaryPage.Name = OJ.V(391829);
            summaryPage.Selected = false;
            summaryPage.Size = new Size(640, 445);
            summaryPage.SubTitle = OJ.V(391846);
            summaryPage.TabIndex = 8;
            summaryPage.Enter += new EventHandler(SummaryPage_Enter);
            summaryPage.Leave += new EventHandler(SummaryPage_Leave);
            // summaryTextBox
            summaryTextBox.BackColor = SystemColors.Window;
            summaryTextBox.BorderStyle = BorderStyle.FixedSingle;
            summaryTextBox.BulletIndent = 3;
            summaryTextBox.Font = new Font(OJ.V(10286), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            summaryTextBox.Location = new Point(16, 8);
            summaryTextBox.Name = OJ.V(391869);
            summaryTextBox.ReadOnly = true;
            summaryTextBox.Size = new Size(608, 362);
            summaryTextBox.TabIndex = 22;
            summaryTextBox.Text = OJ.V(391900);
            // summaryGroupBox
            summaryGroupBox.BackColor = SystemColors.Control;
            summaryGroupBox.Controls.Add(printSummaryLabel);
            summaryGroupBox.Controls.Add(printSummaryCheckBox);
            summaryGroupBox.Location = new Point(16, 376);
            summaryGroupBox.Name = OJ.V(1331);
            summaryGroupBox.Size = new Size(608, 64);
            summaryGroupBox.TabIndex = 25;
            summaryGroupBox.TabStop = false;
            // printSummaryLabel
            printSummaryLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            printSummaryLabel.ForeColor = SystemColors.ControlText;
            printSummaryLabel.Location = new Point(45, 28);
            printSummaryLabel.Name = OJ.V(287642);
            printSummaryLabel.Size = new Size(557, 24);
            printSummaryLabel.TabIndex = 21;
            printSummaryLabel.Text = OJ.V(391911);
            // printSummaryCheckBox
            printSummaryCheckBox.Location = new Point(23, 25);
            printSummaryCheckBox.Name = OJ.V(392018);
            printSummaryCheckBox.Size = new Size(16, 24);
            printSummaryCheckBox.TabIndex = 20;
            // finishPage
            finishPage.AutoScroll = true;
            finishPage.BackColor = SystemColors.Control;
            finishPage.CaptionTitle = OJ.V(324860);
            finishPage.Controls.Add(webBrowser);
            finishPage.Controls.Add(helpLinkLabel);
            finishPage.Controls.Add(finishNoteLabel);
            finishPage.FullPage = false;
            finishPage.IsActive = true;
            finishPage.Location = new Point(0, 0);
            finishPage.Name = OJ.V(392051);
            finishPage.Selected = false;
            finishPage.Size = new Size(640, 445);
            finishPage.SubTitle = OJ.V(392082);
            finishPage.TabIndex = 11;
            finishPage.Enter += new EventHandler(FinishPage_Enter);
            finishPage.Leave += new EventHandler(FinishPage_Leave);
            // webBrowser
            webBrowser.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            webBrowser.Location = new Point(0, 0);
            webBrowser.MinimumSize = new Size(20, 20);
            webBrowser.Name = OJ.V(1308);
            webBrowser.Size = new Size(640, 367);
            webBrowser.TabIndex = 21;
            // helpLinkLabel
            helpLinkLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            helpLinkLabel.AutoSize = true;
            helpLinkLabel.Font = new Font(OJ.V(10286), 11.25f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            helpLinkLabel.Location = new Point(12, 422);
            helpLinkLabel.Name = OJ.V(112157);
            helpLinkLabel.Size = new Size(320, 18);
            helpLinkLabel.TabIndex = 20;
            helpLinkLabel.TabStop = true;
            helpLinkLabel.Text = OJ.V(392121);
            helpLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(HelpLinkLabel_LinkClicked);
            // finishNoteLabel
            finishNoteLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            finishNoteLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            finishNoteLabel.ForeColor = Color.Firebrick;
            finishNoteLabel.Location = new Point(12, 370);
            finishNoteLabel.Name = OJ.V(8639);
            finishNoteLabel.Size = new Size(616, 52);
            finishNoteLabel.TabIndex = 19;
            finishNoteLabel.Text = OJ.V(392283);
            finishNoteLabel.TextAlign = ContentAlignment.MiddleLeft;
            // printStatusPage
            printStatusPage.AutoScroll = true;
            printStatusPage.BackColor = SystemColors.Control;
            printStatusPage.CaptionTitle = OJ.V(324860);
            printStatusPage.Controls.Add(printStatusGroupBox);
            printStatusPage.FullPage = false;
            printStatusPage.IsActive = true;
            printStatusPage.Location = new Point(0, 0);
            printStatusPage.Name = OJ.V(392601);
            printStatusPage.Selected = false;
            printStatusPage.Size = new Size(640, 445);
            printStatusPage.SubTitle = OJ.V(392622);
            printStatusPage.TabIndex = 18;
            printStatusPage.Enter += new EventHandler(PrintStatusPage_Enter);
            // printStatusGroupBox
            printStatusGroupBox.Controls.Add(printStatusLabel);
            printStatusGroupBox.ForeColor = Color.Blue;
            printStatusGroupBox.Location = new Point(25, 89);
            printStatusGroupBox.Name = OJ.V(335440);
            printStatusGroupBox.Size = new Size(570, 175);
            printStatusGroupBox.TabIndex = 0;
            printStatusGroupBox.TabStop = false;
            // printStatusLabel
            printStatusLabel.AutoSize = true;
            printStatusLabel.Font = new Font(OJ.V(8505), 9.75f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            printStatusLabel.ForeColor = SystemColors.ControlText;
            printStatusLabel.Location = new Point(137, 75);
            printStatusLabel.Name = OJ.V(9380);
            printStatusLabel.Size = new Size(250, 16);
            printStatusLabel.TabIndex = 0;
            printStatusLabel.Text = OJ.V(392653);
            // printDocument
            printDocument.BeginPrint += new PrintEventHandler(PrintDocument_BeginPrint);
            printDocument.PrintPage += new PrintPageEventHandler(PrintDocument_PrintPage);
            printDocument.QueryPageSettings += new QueryPageSettingsEventHandler(PrintDocument_QueryPageSettings);
            // imageList
            imageList.ImageStream = (ImageListStreamer)resources.GetObject(OJ.V(66082));
            imageList.TransparentColor = Color.Transparent;
            imageList.Images.SetKeyName(0, OJ.V(392728));
            imageList.Images.SetKeyName(1, OJ.V(392757));
            imageList.Images.SetKeyName(2, OJ.V(392792));
            // extraFormColumn1
            extraFormColumn1.HeaderText = OJ.V(391224);
            extraFormColumn1.Name = OJ.V(80753);
            extraFormColumn1.Width = 110;
            // extraDescriptionColumn1
            extraDescriptionColumn1.HeaderText = OJ.V(24613);
            extraDescriptionColumn1.Name = OJ.V(80806);
            extraDescriptionColumn1.Width = 310;
            // extraOrderColumn1
            extraOrderColumn1.HeaderText = OJ.V(391255);
            extraOrderColumn1.Name = OJ.V(80878);
            extraOrderColumn1.Visible = false;
            // extraFormColumn2
            extraFormColumn2.HeaderText = OJ.V(391224);
            extraFormColumn2.Name = OJ.V(113410);
            extraFormColumn2.Width = 110;
            // extraDescriptionColumn2
            extraDescriptionColumn2.HeaderText = OJ.V(24613);
            extraDescriptionColumn2.Name = OJ.V(113478);
            extraDescriptionColumn2.Width = 310;
            // extraOrderColumn2
            extraOrderColumn2.HeaderText = OJ.V(391255);
            extraOrderColumn2.Name = OJ.V(113544);
            extraOrderColumn2.Visible = false;
            // TB
            AutoScaleBaseSize = new Size(5, 13);
            ClientSize = new Size(640, 574);
            Controls.Add(wizard);
            HelpButton = true;
            Icon = (Icon)resources.GetObject(OJ.V(351892));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = OJ.V(392807);
            helpProvider.SetShowHelp(this, true);
            Text = OJ.V(385994);
            Closing += new CancelEventHandler(TB_Closing);
            Load += new EventHandler(TB_Load);
            optionsPage.ResumeLayout(false);
            optionsGroupBox.ResumeLayout(false);
            returnTypeGroupBox.ResumeLayout(false);
            ((ISupportInitialize)provincialPicture).EndInit();
            ((ISupportInitialize)federalPicture).EndInit();
            printTypeGroupBox.ResumeLayout(false);
            printTypeGroupBox.PerformLayout();
            ((ISupportInitialize)clientCopyPicture).EndInit();
            ((ISupportInitialize)selectedFormsPicture).EndInit();
            ((ISupportInitialize)fullReturnPicture).EndInit();
            outputPage.ResumeLayout(false);
            adjustGroupBox.ResumeLayout(false);
            offsetGroupBox.ResumeLayout(false);
            offsetGroupBox.PerformLayout();
            scaleGroupBox.ResumeLayout(false);
            scaleGroupBox.PerformLayout();
            outputGroupBox.ResumeLayout(false);
            outputGroupBox.PerformLayout();
            ((ISupportInitialize)pdfPicture).EndInit();
            ((ISupportInitialize)printPicture).EndInit();
            ((ISupportInitialize)previewPicture).EndInit();
            extraCheckPage.ResumeLayout(false);
            errorsPage.ResumeLayout(false);
            ((ISupportInitialize)errorsPicture).EndInit();
            warningsPage.ResumeLayout(false);
            ((ISupportInitialize)warningsPicture).EndInit();
            reviewPage.ResumeLayout(false);
            ((ISupportInitialize)reviewPicture).EndInit();
            diagnosticsPage.ResumeLayout(false);
            ((ISupportInitialize)diagnosticsPicture).EndInit();
            selectFormsPage.ResumeLayout(false);
            selectedGroupBox.ResumeLayout(false);
            ((ISupportInitialize)selectedGrid).EndInit();
            availableGroupBox.ResumeLayout(false);
            ((ISupportInitialize)availableGrid).EndInit();
            barcodePage.ResumeLayout(false);
            barcodeGroupBox.ResumeLayout(false);
            summaryPage.ResumeLayout(false);
            summaryGroupBox.ResumeLayout(false);
            finishPage.ResumeLayout(false);
            finishPage.PerformLayout();
            printStatusPage.ResumeLayout(false);
            printStatusGroupBox.ResumeLayout(false);
            printStatusGroupBox.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// In either state the two spacer pages and the review page are tagged, so navigation skips
        /// them.
        /// </summary>
        private void FederalRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (federalRadio.Checked)
            {
                emptyPage1.Tag = OJ.V(25585);
                emptyPage2.Tag = OJ.V(25585);
                reviewPage.Tag = OJ.V(25585);
                return;
            }
            emptyPage1.Tag = OJ.V(25585);
            emptyPage2.Tag = OJ.V(25585);
            reviewPage.Tag = OJ.V(25585);
        }

        private void ReviewPage_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Refilled on every entry, so the box always matches reviewList.
        /// </summary>
        private void ReviewPage_Enter(object sender, EventArgs e)
        {
            FillListBox(reviewListBox, reviewList);
        }

        /// <summary>
        /// Nothing changes per page, so every page uses the zero-margin defaults set in the
        /// constructor.
        /// </summary>
        private void PrintDocument_QueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
        }

        /// <summary>
        /// Next stays disabled on this page until the check control raises its completion event,
        /// which OnCheckCompleted handles.
        /// </summary>
        private void ExtraCheckPage_Enter(object sender, EventArgs e)
        {
            wizard.EnableNextButton = WizardControl.Status.No;
        }

        /// <summary>
        /// When previewOnly is set, unchecking preview shows a message in the current language and
        /// checks preview again. The nested CheckedChanged call then sees Checked true and does
        /// nothing, so no loop arises.
        /// </summary>
        private void PreviewRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (previewOnly)
            {
                if (!previewRadio.Checked)
                {
                    if (YFI.B == TaxFormLanguage.English)
                    {
                        MessageBox.Show(this, OJ.V(392830), OJ.V(67490), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else
                    {
                        MessageBox.Show(this, OJ.V(393528), OJ.V(68397), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    previewRadio.Checked = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Language texts are applied here rather than in the constructor. English keeps the
        /// designer texts, except introLabel under LM.TP.
        /// </summary>
        private void TB_Load(object sender, EventArgs e)
        {
            if (YFI.B == TaxFormLanguage.English)
            {
                if (LM.TP)
                {
                    introLabel.Text = OJ.V(394666);
                }
            }
            if (YFI.B == TaxFormLanguage.French)
            {
                ApplyFrenchText();
            }
        }

        /// <summary>
        /// Wraps each entry at the first separator found at or after character 80, giving the first
        /// piece one prefix and later pieces another, and adds a separator line between entries.
        /// Example: a 150-character entry with separators at 85 and 120 gives an 85-character head
        /// and a 65-character remainder that starts with the separator. An entry with no separator
        /// past 80 stays on one line.
        /// </summary>
        private void FillListBox(ListBox listBox, StringCollection lines)
        {
            int maxLength = 80;
            listBox.Items.Clear();
            foreach (string line in lines)
            {
                string text = line;
                bool continued = false;
                while (text.Length > maxLength)
                {
                    if (text.IndexOf(OJ.V(8182), maxLength) == -1)
                    {
                        break;
                    }
                    string head = text.Substring(0, text.IndexOf(OJ.V(8182), maxLength));
                    text = text.Substring(text.IndexOf(OJ.V(8182), maxLength));
                    listBox.Items.Add((continued ? OJ.V(394825) : OJ.V(394820)) + head);
                    continued = true;
                }
                listBox.Items.Add((continued ? OJ.V(394825) : OJ.V(394820)) + text);
                listBox.Items.Add(OJ.V(8182));
            }
        }

        /// <summary>
        /// Draws summaryTextBox on the printer page with one EM_FORMATRANGE call. Bounds are
        /// converted to twips, adding 200 twips (about 0.14 inch) at the top and 150 at the left;
        /// with zero margins, Top 0 becomes 200. wParam 1 makes the control render rather than only
        /// measure. The return value is the index of the first character that did not fit;
        /// RenderPage ignores it and gives the summary one page.
        /// </summary>
        public int DY(PrintPageEventArgs args)
        {
            FormatRect margins;
            margins.Top = (int)(args.MarginBounds.Top * TwipsPerHundredthInch) + 200;
            margins.Bottom = (int)(args.MarginBounds.Bottom * TwipsPerHundredthInch);
            margins.Left = (int)(args.MarginBounds.Left * TwipsPerHundredthInch) + 150;
            margins.Right = (int)(args.MarginBounds.Right * TwipsPerHundredthInch);
            FormatRect pageBounds;
            pageBounds.Top = (int)(args.PageBounds.Top * TwipsPerHundredthInch);
            pageBounds.Bottom = (int)(args.PageBounds.Bottom * TwipsPerHundredthInch);
            pageBounds.Left = (int)(args.PageBounds.Left * TwipsPerHundredthInch);
            pageBounds.Right = (int)(args.PageBounds.Right * TwipsPerHundredthInch);
            // The device context is taken from the Graphics for the call and released before
            // returning. The Graphics cannot be drawn on between GetHdc and ReleaseHdc.
            IntPtr hdc = args.Graphics.GetHdc();
            FormatRange range = default(FormatRange);
            range.Chars.Max = summaryTextBox.Text.Length;
            range.Chars.Min = 0;
            range.Hdc = hdc;
            range.HdcTarget = hdc;
            range.Rect = margins;
            range.PageRect = pageBounds;
            IntPtr result = IntPtr.Zero;
            IntPtr wParam = new IntPtr(1);
            // The structure is copied to unmanaged memory because the message takes a pointer. The
            // block is freed as soon as SendMessage returns.
            IntPtr lParam = Marshal.AllocCoTaskMem(Marshal.SizeOf(range));
            Marshal.StructureToPtr(range, lParam, false);
            result = SendMessage(summaryTextBox.Handle, EmFormatRange, wParam, lParam);
            Marshal.FreeCoTaskMem(lParam);
            args.Graphics.ReleaseHdc(hdc);
            return result.ToInt32();
        }

        /// <summary>
        /// Each pass through the options page resets barcodeAllowed: it is true only when FA(false)
        /// returns an empty collection. Later steps can still clear it.
        /// </summary>
        private void OptionsPage_Leave(object sender, EventArgs e)
        {
            barcodeAllowed = taxFile.FP.FA(false).Count == 0;
        }

        /// <summary>
        /// Any error other than a missing phone number or a missing email address turns barcodes
        /// off, and the loop stops at the first such error. Example: [MissingPhoneNumber, other]
        /// clears the flag at index 1, while [MissingPhoneNumber, MissingEmailAddress] leaves it as
        /// it was.
        /// </summary>
        private void ErrorsPage_Enter(object sender, EventArgs e)
        {
            if (errorList.Count != 0)
            {
                FillListBox(errorsListBox, errorList);
                for (int index = 0; index < errorList.Count; index++)
                {
                    if (!errorList[index].Equals(TaxEngineNLS.L(MSGID.MissingPhoneNumber)) && !errorList[index].Equals(TaxEngineNLS.L(MSGID.MissingEmailAddress)))
                    {
                        barcodeAllowed = false;
                        return;
                    }
                }
            }
        }

        private void ErrorsPage_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Builds the page-number footer for a form page. Four markers give fixed page counts of 4,
        /// 5, 6 and 3. Otherwise the count is the number of pageFiles entries that contain pageFile
        /// without its last 6 characters; for a 12-character file, 3 entries containing its first 6
        /// characters give 3. The format takes the form number and that count, and pageFile must be
        /// at least 6 characters long.
        /// </summary>
        private string FormatPageNumber(int formNumber, string pageFile)
        {
            int pageCount = 0;
            if (pageFile.IndexOf(OJ.V(394830)) != -1)
            {
                pageCount = 4;
            }
            else if (pageFile.IndexOf(OJ.V(394841)) != -1)
            {
                pageCount = 5;
            }
            else if (pageFile.IndexOf(OJ.V(394852)) != -1)
            {
                pageCount = 6;
            }
            else if (pageFile.IndexOf(OJ.V(194571)) != -1)
            {
                pageCount = 3;
            }
            else
            {
                foreach (string file in pageFiles)
                {
                    if (file.IndexOf(pageFile.Substring(0, pageFile.Length - 6)) != -1)
                    {
                        pageCount++;
                    }
                }
            }
            if (YFI.B == TaxFormLanguage.English)
            {
                return string.Format(OJ.V(13135), Convert.ToString(formNumber), pageCount);
            }
            return string.Format(OJ.V(13166), Convert.ToString(formNumber), pageCount);
        }

        /// <summary>
        /// Nothing is reset here. DoOutput sets printStarting and pageIndex before and after each
        /// job instead.
        /// </summary>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
        }

        private void DrawText(PrintPageEventArgs args, string text, float size, PointF location)
        {
            DrawText(args, text, size, location, false);
        }

        /// <summary>
        /// Draws black text in a new font of the shared family, sized in points. Headers, footers
        /// and notes on the printer path all go through it.
        /// </summary>
        private void DrawText(PrintPageEventArgs args, string text, float size, PointF location, bool bold)
        {
            SolidBrush brush = new SolidBrush(Color.Black);
            FontFamily family = new FontFamily(OJ.V(10286));
            Font font = new Font(family, size, bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Point, (byte)204);
            args.Graphics.DrawString(text, font, brush, location);
        }

        private void DrawText(SC page, string text, float size, PointF location)
        {
            DrawText(page, text, size, location, false);
        }

        /// <summary>
        /// PDF counterpart: it draws on the page's XGraphics (page.P) with WinAnsi encoding, at the
        /// position the caller chose.
        /// </summary>
        private void DrawText(SC page, string text, float size, PointF location, bool bold)
        {
            XSolidBrush brush = new XSolidBrush(XColors.Black);
            XFont font = new XFont(OJ.V(10286), size, bold ? XFontStyleEx.Bold : XFontStyleEx.Regular, new XPdfFontOptions(PdfFontEncoding.WinAnsi));
            page.P.DrawString(text, font, brush, new XPoint(location.X, location.Y));
        }

        /// <summary>
        /// Temporary file path for the external-document step. It joins up to 8 characters of the
        /// first name and of the last name, replaces two substrings, uppercases the result and adds
        /// a fixed suffix in NetFileSaveDir. Example: "ABCDEFGHIJ" and "xyz" give "ABCDEFGHXYZ"
        /// before the suffix. DoOutput builds the default PDF name by the same rule.
        /// </summary>
        private string TempNetFilePath
        {
            get
            {
                string firstName = taxFile.JU(OJ.V(8146), OJ.V(8163)).ToString();
                string lastName = taxFile.JU(OJ.V(8146), OJ.V(8185)).ToString();
                int firstLength = firstName.Length > 8 ? 8 : firstName.Length;
                int lastLength = lastName.Length > 8 ? 8 : lastName.Length;
                string path = firstName.Substring(0, firstLength) + lastName.Substring(0, lastLength);
                path = path.Replace(OJ.V(8182), OJ.V(18423));
                path = path.Replace(OJ.V(18426), OJ.V(18423));
                path = ApplicationStorage.NetFileSaveDir + path.ToUpper() + OJ.V(394872);
                return path;
            }
        }

        /// <summary>
        /// Shared per-page entry point for printing, preview and PDF. For a PrintPageEventArgs it
        /// applies the scale, then the offset as a fraction of YC's page size, before RenderPage
        /// draws. An SC page gets neither.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, object pageArgs)
        {
            bool transformed = false;
            PrintPageEventArgs printArgs = null;
            try
            {
                if (pageArgs is PrintPageEventArgs)
                {
                    printArgs = pageArgs as PrintPageEventArgs;
                    if (scaleX != 1f || scaleY != 1f)
                    {
                        printArgs.Graphics.ScaleTransform(scaleX, scaleY);
                        transformed = true;
                    }
                    // The translation is added after the scale in the default prepend order, so
                    // the shift is itself scaled. Example: offsetX 0.02 with page.C 850 gives dx
                    // 17, which becomes 16.66 device units at scaleX 0.98.
                    if (offsetX != 0f || offsetY != 0f)
                    {
                        if (printArgs != null)
                        {
                            YC page = new YC(printArgs);
                            float dx = page.C * offsetX;
                            float dy = page.M * offsetY;
                            printArgs.Graphics.TranslateTransform(dx, dy);
                            transformed = true;
                        }
                    }
                }
                RenderPage(sender, pageArgs);
            }
            finally
            {
                // The transform is reset even when RenderPage throws, so the next page starts
                // untransformed.
                if (transformed)
                {
                    printArgs.Graphics.ResetTransform();
                }
            }
        }

        /// <summary>
        /// Renders one page per call and tells the caller whether more follow, through HasMorePages
        /// for the printer or SC.O for PDF. Within a job the order is: the optional summary, the
        /// first barcode on page 0, the page list with some early entries skipped, the external
        /// document's pages, then the remaining form and schedule pages with their headers, footers
        /// and numbers.
        /// </summary>
        private void RenderPage(object sender, object pageArgs)
        {
            PrintPageEventArgs printArgs = null;
            SC pdfArgs = null;
            // Any other argument type returns without setting a continuation flag.
            if (pageArgs is PrintPageEventArgs)
            {
                printArgs = pageArgs as PrintPageEventArgs;
            }
            else if (pageArgs is SC)
            {
                pdfArgs = pageArgs as SC;
            }
            else
            {
                return;
            }
            // A new job starts with barcodeDrawn and externalPrinted cleared, so a value left from
            // the previous job has no effect.
            if (printStarting)
            {
                barcodeDrawn = false;
                externalPrinted = false;
            }
            // With the summary checkbox on, the first printer call prints only the summary and
            // asks for another page. pageIndex stays 0, so the next call starts the forms. PDF
            // output never takes this branch, because it requires printArgs.
            if (printArgs != null && printStarting)
            {
                if (printSummaryCheckBox.Checked)
                {
                    DY(printArgs);
                    printStarting = false;
                    if (printArgs != null)
                    {
                        printArgs.HasMorePages = true;
                        return;
                    }
                    pdfArgs.O = true;
                    return;
                }
            }
            try
            {
                YC page = null;
                if (printArgs != null)
                {
                    page = new YC(printArgs);
                }
                else
                {
                    page = new YC(pdfArgs);
                }
                // Page height divided by 1100 scales the barcode values below: a T of 1100 gives
                // 1.0, and 825 gives 0.75.
                float heightRatio = page.T / 1100f;
                bool english = YFI.B == TaxFormLanguage.English;
                // A full federal return means neither client copy nor selected forms, with federal
                // chosen. It sets EQY.P while each form is drawn.
                bool fullFederalReturn = !clientCopyRadio.Checked && !selectedFormsRadio.Checked && federalRadio.Checked;
                // Client copy clears the field, not a local copy, so barcodes stay off for later
                // jobs until OptionsPage_Leave or the selected-forms radio sets the field again.
                if (clientCopyRadio.Checked)
                {
                    barcodeAllowed = false;
                }
                bool printBarcode;
                // A barcode needs the 'No' radio unchecked, barcodeAllowed, DQ() true and a
                // federal return. It is never drawn in selected-forms mode.
                if (!barcodeNoRadio.Checked && barcodeAllowed && ((TaxFormProcessor)returnData).DQ() && federalRadio.Checked)
                {
                    printBarcode = !selectedFormsRadio.Checked;
                }
                else
                {
                    printBarcode = false;
                }
                string pageFile;
                float top;
                int pageHeight;
                bool isSchedule;
                ZOS form;
                // The first barcode goes on page 0, with its data read inside the DA/OJ bracket.
                // Under 668 characters one symbol is drawn; under 1336 a split symbol that may
                // need two parts; at 1336 or more nothing is drawn and barcodeDrawn stays false.
                // Example: 900 characters take the second branch.
                if (pageIndex == 0 & printBarcode)
                {
                    taxFile.MZ = true;
                    ((TaxFormProcessor)returnData).DA();
                    string barcodeData = ((TaxFormProcessor)returnData).FQ();
                    ((TaxFormProcessor)returnData).OJ();
                    taxFile.MZ = false;
                    int singleLimit = 668;
                    int barcodeLeft = 60;
                    int barcodeWidth = 750;
                    if (barcodeData.Length < singleLimit)
                    {
                        SZ barcode = new SZ();
                        barcode.YI = 4;
                        barcode.SV = 50;
                        barcode.BV = 90;
                        barcode.II = SZ.YZ.Auto;
                        barcode.PI = 10;
                        barcode.UI = 2;
                        barcode.ZI = 1;
                        // With heightRatio 1 this value is 750 × 0.78 = 585 on the printer. The
                        // PDF branch draws under a 0.9 scale instead of 1.3, replaces the value
                        // with 825, and uses 360 instead of 350 in OI.
                        barcode.QV = (int)(barcodeWidth * heightRatio * 0.78);
                        barcode.OI = 350 - page.N;
                        barcode.VI = barcodeData;
                        if (printArgs != null)
                        {
                            // The saved and restored state confines the 1.3 scale to the barcode,
                            // so the page drawn later keeps the transform set by
                            // PrintDocument_PrintPage.
                            GraphicsState state = printArgs.Graphics.Save();
                            printArgs.Graphics.ScaleTransform(1.3f, 1.3f);
                            GraphicsWrapper canvas = new NC(printArgs.Graphics);
                            barcode.EI(canvas, true);
                            printArgs.Graphics.Restore(state);
                        }
                        else
                        {
                            pdfArgs.P.Save();
                            pdfArgs.P.ScaleTransform(0.9f, 0.9f);
                            GraphicsWrapper canvas = new NC(pdfArgs.P);
                            barcode.QV = (int)(barcodeWidth * heightRatio * 1.1);
                            barcode.OI = 360 - page.N;
                            barcode.EI(canvas, true);
                            pdfArgs.P.Restore();
                        }
                        barcodeDrawn = true;
                    }
                    else if (barcodeData.Length < singleLimit * 2)
                    {
                        SZ barcode = new SZ();
                        barcode.VI = barcodeData;
                        barcode.YI = 4;
                        barcode.II = SZ.YZ.Auto;
                        barcode.PI = 10;
                        barcode.UI = 2;
                        barcode.ZI = 1;
                        // After NV() and EV(), AV shows whether a second part is needed; when it
                        // is 2, the part with CV 1 is drawn with 70 instead of 350 in OI and false
                        // as the second EI argument. On the printer the scale is 1.3 × 1.24 and
                        // the value 750 × ratio × 0.82, which is 615 at ratio 1.
                        barcode.GV = new int[] { 1, 2, 3 };
                        barcode.SV = 40;
                        barcode.BV = barcodeLeft;
                        barcode.NV();
                        barcode.EV();
                        GraphicsWrapper canvas = null;
                        if (printArgs != null)
                        {
                            GraphicsState state = printArgs.Graphics.Save();
                            printArgs.Graphics.ScaleTransform(1.3f, 1.24f);
                            canvas = new NC(printArgs.Graphics);
                            barcode.CV = 0;
                            barcode.QV = (int)(barcodeWidth * heightRatio * 0.82);
                            barcode.OI = 350 - page.N;
                            barcode.EI(canvas, true);
                            if (barcode.AV == 2)
                            {
                                barcode.CV = 1;
                                barcode.QV = (int)(barcodeWidth * heightRatio * 0.82);
                                barcode.OI = 70 - page.N;
                                barcode.EI(canvas, false);
                            }
                            printArgs.Graphics.Restore(state);
                        }
                        else
                        {
                            pdfArgs.P.Save();
                            pdfArgs.P.ScaleTransform(0.9f, 0.9f);
                            canvas = new NC(pdfArgs.P);
                            barcode.CV = 0;
                            barcode.QV = (int)(barcodeWidth * heightRatio * 1.1);
                            barcode.OI = 360 - page.N;
                            barcode.EI(canvas, true);
                            if (barcode.AV == 2)
                            {
                                barcode.CV = 1;
                                barcode.QV = (int)(barcodeWidth * heightRatio * 1.1);
                                barcode.OI = 70 - page.N;
                                barcode.EI(canvas, false);
                            }
                            pdfArgs.P.Restore();
                        }
                        barcodeDrawn = true;
                    }
                }
                // When no forms are hand-picked, nothing external has printed and there are no
                // schedules, some early entries are jumped over: with a barcode drawn, index 3
                // becomes 4; otherwise index 1 becomes 3. Example: for the client-copy list
                // starting KZ, EU, HU, BU, the call after page 0 prints BU.
                if (!selectedFormsRadio.Checked && !externalPrinted && schedules == null)
                {
                    if (barcodeDrawn)
                    {
                        if (pageIndex == 3)
                        {
                            pageIndex = 4;
                        }
                    }
                    else if (pageIndex == 1)
                    {
                        pageIndex = 3;
                    }
                }
                pageFile = pageFiles[pageIndex];
                // The marker entry from BuildPageList stands for the external document. The first
                // visit saves the return to a temporary file, loads its bytes through BZ.P and
                // counts its pages. Each later call draws one page until the count is passed; then
                // the handle is closed and pageIndex moves past the marker.
                if (pageFile.Equals(OJ.V(394891)))
                {
                    bool done = true;
                    if (!externalPrinted)
                    {
                        string tempPath = TempNetFilePath;
                        NetfileEfileHandlerInterface netFile = taxFile.FP;
                        taxFile.MZ = true;
                        bool saved = true;
                        try
                        {
                            try
                            {
                                // A save failure whose message starts with a known prefix is shown
                                // in an MG dialog, with two parts stripped. In every failure case
                                // the counters are zeroed, done is cleared, and the next entry is
                                // rendered in this same call.
                                netFile.DA();
                                netFile.GA(tempPath, new i(), true);
                            }
                            catch (Exception ex)
                            {
                                saved = false;
                                string message = ex.Message;
                                if (message.StartsWith(OJ.V(394900)))
                                {
                                    message = message.Replace(OJ.V(394900), "");
                                    message = message.Replace(OJ.V(394919), "");
                                    MG dialog = new MG(message);
                                    dialog.ShowDialog(this);
                                    dialog.Dispose();
                                }
                                externalPageCount = 0;
                                externalPageIndex = 0;
                                done = false;
                                pageIndex++;
                                pageFile = pageFiles[pageIndex];
                            }
                        }
                        finally
                        {
                            // The bracket closes on success and on failure, so MZ never stays set.
                            netFile.OJ();
                            taxFile.MZ = false;
                        }
                        if (saved)
                        {
                            // The whole saved file is read into memory and handed to BZ.P with its
                            // length.
                            Stream stream = File.Open(tempPath, FileMode.Open);
                            BinaryReader reader = new BinaryReader(stream);
                            byte[] data = reader.ReadBytes((int)stream.Length);
                            reader.Close();
                            stream.Close();
                            try
                            {
                                // alternateLayout can be true only under LM.TP, when any of four
                                // FV checks holds. Non-English output passes true as the language
                                // flag.
                                bool alternateLayout = false;
                                if (LM.TP)
                                {
                                    alternateLayout = taxFile.FV(OJ.V(26411), OJ.V(394986)) || taxFile.FV(OJ.V(26411), OJ.V(394993)) || taxFile.FV(OJ.V(26411), OJ.V(395000)) || taxFile.FV(OJ.V(26411), OJ.V(395007));
                                }
                                // A zero handle or an exception is treated like a save failure.
                                // Only a non-zero handle gets a page count and starts at page 1.
                                externalDocument = BZ.P(data, (uint)data.Length, !english, alternateLayout);
                                if (externalDocument != IntPtr.Zero)
                                {
                                    externalPageCount = BZ.Z(externalDocument);
                                    externalPageIndex = 1;
                                }
                                else
                                {
                                    externalPageCount = 0;
                                    externalPageIndex = 0;
                                    done = false;
                                    pageIndex++;
                                    pageFile = pageFiles[pageIndex];
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(OJ.V(395018) + ex.Message);
                                externalPageCount = 0;
                                externalPageIndex = 0;
                                done = false;
                                pageIndex++;
                                pageFile = pageFiles[pageIndex];
                            }
                        }
                        // externalPrinted is set even after a failure, so the step is not retried
                        // in this job. The temporary file is deleted in either case, and deletion
                        // errors are ignored.
                        externalPrinted = true;
                        try
                        {
                            if (File.Exists(tempPath))
                            {
                                File.Delete(tempPath);
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    // One external page is drawn per call, and the continuation flag is set so the
                    // caller asks again. Example with 2 pages: the first call loads and draws page
                    // 1; the second draws page 2, the index becomes 3, and the document is closed
                    // and pageIndex advanced before returning.
                    if (externalPageIndex <= externalPageCount)
                    {
                        if (externalDocument != IntPtr.Zero)
                        {
                            try
                            {
                                if (printArgs != null)
                                {
                                    BZ.U((short)externalPageIndex, printArgs.Graphics, externalDocument, (short)printArgs.Graphics.DpiX, (short)printArgs.Graphics.DpiY);
                                }
                                else
                                {
                                    // For PDF the page is rendered to a 2550 × 3300 bitmap (8.5 ×
                                    // 11 inches at 300 dpi), encoded as PNG and stretched over the
                                    // whole PDF page.
                                    int dpi = 300;
                                    Bitmap bitmap = new Bitmap((int)(8.5 * dpi), 11 * dpi);
                                    Graphics graphics = Graphics.FromImage(bitmap);
                                    graphics.Clear(Color.White);
                                    BZ.U((short)externalPageIndex, graphics, externalDocument, (short)dpi, (short)dpi);
                                    Rectangle bounds = new Rectangle(0, 0, (int)(double)pdfArgs.V.Width, (int)(double)pdfArgs.V.Height);
                                    MemoryStream png = new MemoryStream(); bitmap.Save(png, System.Drawing.Imaging.ImageFormat.Png); pdfArgs.P.DrawImage(XImage.FromStream(png), bounds.X, bounds.Y, bounds.Width, bounds.Height);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(OJ.V(395065) + ex.Message);
                            }
                            externalPageIndex++;
                            if (printArgs != null)
                            {
                                printArgs.HasMorePages = true;
                            }
                            else
                            {
                                pdfArgs.O = true;
                            }
                            printStarting = false;
                        }
                    }
                    if (externalPageIndex > externalPageCount)
                    {
                        if (externalDocument != IntPtr.Zero)
                        {
                            try
                            {
                                BZ.V(externalDocument);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(OJ.V(395124) + ex.Message);
                            }
                            externalDocument = IntPtr.Zero;
                            pageIndex++;
                        }
                    }
                    // done is false only after a failure. The following entry is then already in
                    // pageFile, and rendering continues below.
                    if (done)
                    {
                        return;
                    }
                }
                // After a first barcode has been drawn, page index 1 gets the extra barcodes
                // counted by TQ, one or two, unless KV is set. Both strings are fetched inside the
                // DA/OJ bracket, and if either exceeds 860 characters neither is drawn.
                if (barcodeDrawn && !externalPrinted && pageIndex == 1 && ((TaxFormProcessor)returnData).DQ() && barcodeAllowed)
                {
                    int barcodeCount = ((TaxFormProcessor)returnData).TQ;
                    if (barcodeCount != 0)
                    {
                        if (!taxFile.KV)
                        {
                            taxFile.MZ = true;
                            ((TaxFormProcessor)returnData).DA();
                            string secondData = "";
                            bool fits = true;
                            string firstData = ((TaxFormProcessor)returnData).JQ(true);
                            if (firstData.Length > 860)
                            {
                                fits = false;
                            }
                            if (barcodeCount == 2)
                            {
                                secondData = ((TaxFormProcessor)returnData).JQ(false);
                                if (secondData.Length > 860)
                                {
                                    fits = false;
                                }
                            }
                            ((TaxFormProcessor)returnData).OJ();
                            taxFile.MZ = false;
                            if (fits)
                            {
                                SZ barcode = new SZ();
                                barcode.SV = 50;
                                barcode.BV = 90;
                                barcode.VI = firstData;
                                barcode.YI = 4;
                                barcode.II = SZ.YZ.Auto;
                                barcode.PI = 10;
                                barcode.UI = 2;
                                barcode.ZI = 1;
                                // Above 700 characters the value is 666 × heightRatio with a print
                                // scale of 1.22 × 1.1; otherwise it is 600 × heightRatio at a
                                // uniform 1.22. Example: 750 characters at ratio 1 give 666. The
                                // PDF branch replaces the value with 660 at ratio 1, whatever the
                                // length.
                                if (firstData.Length > 700)
                                {
                                    barcode.QV = (int)(666f * heightRatio);
                                }
                                else
                                {
                                    barcode.QV = (int)(600f * heightRatio);
                                }
                                barcode.OI = 380 - page.N;
                                GraphicsWrapper canvas = null;
                                GraphicsState state = null;
                                if (printArgs != null)
                                {
                                    state = printArgs.Graphics.Save();
                                    if (firstData.Length > 700)
                                    {
                                        printArgs.Graphics.ScaleTransform(1.22f, 1.1f);
                                    }
                                    else
                                    {
                                        printArgs.Graphics.ScaleTransform(1.22f, 1.22f);
                                    }
                                    canvas = new NC(printArgs.Graphics);
                                }
                                else
                                {
                                    pdfArgs.P.Save();
                                    pdfArgs.P.ScaleTransform(0.9f, 0.9f);
                                    barcode.QV = (int)(600f * heightRatio * 1.1);
                                    barcode.OI = 360 - page.N;
                                    canvas = new NC(pdfArgs.P);
                                }
                                barcode.EI(canvas, true);
                                if (printArgs != null)
                                {
                                    printArgs.Graphics.Restore(state);
                                }
                                else
                                {
                                    pdfArgs.P.Restore();
                                }
                            }
                            // The second barcode uses 670 instead of 666 for long data, and 100 in
                            // OI on the printer (70 for PDF) instead of 380. It passes false as
                            // the EI argument.
                            if (barcodeCount == 2 & fits)
                            {
                                SZ barcode = new SZ();
                                barcode.SV = 50;
                                barcode.BV = 90;
                                barcode.VI = secondData;
                                barcode.YI = 4;
                                barcode.II = SZ.YZ.Auto;
                                barcode.PI = 10;
                                barcode.UI = 2;
                                barcode.ZI = 1;
                                if (secondData.Length > 700)
                                {
                                    barcode.QV = (int)(670f * heightRatio);
                                }
                                else
                                {
                                    barcode.QV = (int)(600f * heightRatio);
                                }
                                barcode.OI = 100 - page.N;
                                GraphicsWrapper canvas = null;
                                GraphicsState state = null;
                                if (printArgs != null)
                                {
                                    state = printArgs.Graphics.Save();
                                    if (secondData.Length > 700)
                                    {
                                        printArgs.Graphics.ScaleTransform(1.22f, 1.1f);
                                    }
                                    else
                                    {
                                        printArgs.Graphics.ScaleTransform(1.22f, 1.22f);
                                    }
                                    canvas = new NC(printArgs.Graphics);
                                }
                                else
                                {
                                    pdfArgs.P.Save();
                                    pdfArgs.P.ScaleTransform(0.9f, 0.9f);
                                    barcode.QV = (int)(600f * heightRatio * 1.1);
                                    barcode.OI = 70 - page.N;
                                    canvas = new NC(pdfArgs.P);
                                }
                                barcode.EI(canvas, false);
                                if (printArgs != null)
                                {
                                    printArgs.Graphics.Restore(state);
                                }
                                else
                                {
                                    pdfArgs.P.Restore();
                                }
                            }
                        }
                    }
                }
                // Pages whose file contains the first marker get a preparer line, but only in
                // client-copy mode and with a preparer id longer than 4 characters. Under LM.TP an
                // 8-character id is blanked, so it never passes that test. Every other page gets
                // the taxpayer's name and number.
                top = 11f;
                pageHeight = page.T;
                if (pageFile.IndexOf(OJ.V(395181)) != -1)
                {
                    if (clientCopyRadio.Checked)
                    {
                        string preparerId = taxFile.RU(OJ.V(8146), OJ.V(12600));
                        string preparerName = taxFile.RU(OJ.V(8146), OJ.V(41534));
                        if (LM.TP)
                        {
                            preparerId = taxFile.RU(OJ.V(41551), OJ.V(12600));
                            if (preparerId.Length == 8)
                            {
                                preparerId = "";
                            }
                            preparerName = taxFile.RU(OJ.V(41551), OJ.V(12625));
                        }
                        if (preparerId.Length > 4)
                        {
                            string header = "";
                            if (YFI.B == TaxFormLanguage.French)
                            {
                                header += string.Format(OJ.V(395196), preparerId, preparerName);
                            }
                            else
                            {
                                header += string.Format(OJ.V(395301), preparerId, preparerName);
                            }
                            if (printArgs != null)
                            {
                                DrawText(printArgs, header, 9f, new PointF(35f, top));
                            }
                            else
                            {
                                DrawText(pdfArgs, header, 9f, new PointF(28f, 15f));
                            }
                        }
                    }
                }
                else
                {
                    // The middle initial is optional, and a failure while reading it leaves it
                    // empty. Names run first-last, or last-first once the external document has
                    // printed.
                    PointF location = new PointF(40f, 0f);
                    string initial = "";
                    try
                    {
                        if (taxFile.JU(OJ.V(8146), OJ.V(195198)).ToString().Length != 0)
                        {
                            initial = OJ.V(8182) + taxFile.JU(OJ.V(8146), OJ.V(195198)).ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    string header = english ? OJ.V(395415) : OJ.V(395404);
                    if (externalPrinted)
                    {
                        location = new PointF(40f, top);
                        header = header + taxFile.JU(OJ.V(8146), OJ.V(8185)).ToString().TrimEnd() + initial + OJ.V(8182) + taxFile.JU(OJ.V(8146), OJ.V(8163)).ToString().TrimEnd();
                    }
                    else
                    {
                        header = header + taxFile.JU(OJ.V(8146), OJ.V(8163)).ToString().TrimEnd() + initial + OJ.V(8182) + taxFile.JU(OJ.V(8146), OJ.V(8185)).ToString().TrimEnd();
                    }
                    // The number is left-padded to 9 digits and split 3-3-3 with the separator:
                    // "12345678" becomes "012", "345", "678". A longer value contributes only its
                    // first 9 characters.
                    string socialInsurance = taxFile.JU(OJ.V(8146), OJ.V(48511)).ToString();
                    if (socialInsurance.Length < 9)
                    {
                        socialInsurance = socialInsurance.PadLeft(9, '0');
                    }
                    header = header + (english ? OJ.V(395445) : OJ.V(395428)) + socialInsurance.Substring(0, 3) + OJ.V(8182) + socialInsurance.Substring(3, 3) + OJ.V(8182) + socialInsurance.Substring(6, 3);
                    // After the external document, printer headers are right-aligned at x 820, so
                    // a measured width of 300 puts the text at 520. Pages not starting with a
                    // marker also get a further field appended, and those containing another
                    // marker sit 14 units lower.
                    if (printArgs != null)
                    {
                        if (externalPrinted)
                        {
                            if (!pageFile.StartsWith(OJ.V(395462)))
                            {
                                if (pageFile.Contains(OJ.V(395469)))
                                {
                                    top += 14f;
                                }
                                header = header + (english ? OJ.V(395531) : OJ.V(395478)) + taxFile.JU(OJ.V(8137), OJ.V(25638)).ToString().TrimEnd();
                            }
                            Font font = new Font(new FontFamily(OJ.V(10286)), 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)204);
                            SizeF layout = new SizeF(1200f, 9f);
                            SizeF measured = printArgs.Graphics.MeasureString(header, font, layout);
                            location = new PointF(820f - measured.Width, top);
                        }
                        DrawText(printArgs, header, 9f, location);
                    }
                    else
                    {
                        // PDF headers always start at (30, 10), whatever externalPrinted is.
                        location = new PointF(30f, 10f);
                        DrawText(pdfArgs, header, 9f, location);
                    }
                }
                // Pages containing this marker get a footer near the bottom, placed by language
                // and by output. With a page height of 1100 the printer footer sits at y 1080 and
                // the PDF footer at 1060.
                if (pageFile.IndexOf(OJ.V(395580)) != -1)
                {
                    PointF position = new PointF(530f, pageHeight - 20);
                    string footer = OJ.V(395595);
                    if (YFI.B == TaxFormLanguage.French)
                    {
                        position = new PointF(470f, pageHeight - 20);
                        footer = OJ.V(395658);
                    }
                    if (printArgs != null)
                    {
                        DrawText(printArgs, footer, 9f, position);
                    }
                    else
                    {
                        position = new PointF(430f, pageHeight - 40);
                        if (YFI.B == TaxFormLanguage.French)
                        {
                            position = new PointF(370f, pageHeight - 40);
                        }
                        DrawText(pdfArgs, footer, 9f, position);
                    }
                    // An optional note follows when YFI.GP is not None and a stored setting equals
                    // the enabling value. Its text comes from a second setting and is skipped when
                    // null or empty. It sits offset units above the bottom: 125 normally, or 30
                    // (printer) and 55 (PDF) for one UI value. Example: height 1100 and offset 125
                    // put the bold label at 975 and the text at 990 on the printer.
                    if (YFI.GP != RJI.None)
                    {
                        string province = taxFile.UI;
                        string setting = ApplicationStorage.W(OJ.V(395747));
                        if (setting != null)
                        {
                            if (setting.Equals(OJ.V(8417)))
                            {
                                int offset = 125;
                                if (province.Equals(OJ.V(38444)))
                                {
                                    offset = printArgs != null ? 30 : 55;
                                }
                                setting = ApplicationStorage.W(OJ.V(395768));
                                if (setting != null)
                                {
                                    if (setting.Length > 0)
                                    {
                                        if (printArgs != null)
                                        {
                                            position = new PointF(32f, pageHeight - offset);
                                            DrawText(printArgs, OJ.V(395795), 10f, position, true);
                                            position = new PointF(40f, pageHeight - offset + 15);
                                            DrawText(printArgs, setting, 10f, position);
                                        }
                                        else
                                        {
                                            position = new PointF(28f, pageHeight - offset + 40);
                                            DrawText(pdfArgs, OJ.V(395795), 10f, position, true);
                                            position = new PointF(38f, pageHeight - offset + 50);
                                            DrawText(pdfArgs, setting, 10f, position);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // A second note, for pages with another marker, follows the same rules with an
                // offset of 210 and its own pair of settings.
                if (YFI.GP != RJI.None)
                {
                    if (pageFile.IndexOf(OJ.V(395818)) != -1)
                    {
                        PointF notePosition = new PointF(520f, pageHeight - 20);
                        string note = ApplicationStorage.W(OJ.V(395833));
                        if (note != null)
                        {
                            if (note.Equals(OJ.V(8417)))
                            {
                                int offset = 210;
                                note = ApplicationStorage.W(OJ.V(395854));
                                if (note != null)
                                {
                                    if (note.Length > 0)
                                    {
                                        if (printArgs != null)
                                        {
                                            notePosition = new PointF(32f, pageHeight - offset);
                                            DrawText(printArgs, OJ.V(395795), 10f, notePosition, true);
                                            notePosition = new PointF(40f, pageHeight - offset + 15);
                                            DrawText(printArgs, note, 10f, notePosition);
                                        }
                                        else
                                        {
                                            notePosition = new PointF(28f, pageHeight - offset + 15);
                                            DrawText(pdfArgs, OJ.V(395795), 10f, notePosition, true);
                                            notePosition = new PointF(38f, pageHeight - offset + 25);
                                            DrawText(pdfArgs, note, 10f, notePosition);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Pages without this marker get a page-number footer. Numbers are tried from 19
                // down to 1, because a file containing a pattern followed by 12 also contains that
                // pattern followed by 1; searching downward finds 12 first. The footer is drawn
                // only before the external document and outside selected-forms mode, and
                // barcodeDrawn is then cleared for the next page.
                if (pageFile.IndexOf(OJ.V(395881)) == -1)
                {
                    int formNumber = 0;
                    for (int number = 19; number >= 1; number--)
                    {
                        string firstPattern = OJ.V(395894) + Convert.ToString(number);
                        string secondPattern = OJ.V(25588) + Convert.ToString(number);
                        if (pageFile.IndexOf(firstPattern) == -1 && pageFile.IndexOf(secondPattern) == -1)
                        {
                            continue;
                        }
                        formNumber = number;
                        break;
                    }
                    if (formNumber != 0 && !externalPrinted)
                    {
                        if (!selectedFormsRadio.Checked)
                        {
                            PointF numberPosition = new PointF(350f, pageHeight - 20);
                            if (printArgs != null)
                            {
                                DrawText(printArgs, FormatPageNumber(formNumber, pageFile), 9f, numberPosition);
                            }
                            else
                            {
                                numberPosition = new PointF(280f, pageHeight - 10);
                                DrawText(pdfArgs, FormatPageNumber(formNumber, pageFile), 9f, numberPosition);
                            }
                        }
                    }
                    barcodeDrawn = false;
                }
                else if (schedules != null)
                {
                    // Marked pages in jobs with schedules set barcodeDrawn, which makes the GU
                    // call below run for them. They also get a label when a tax field is non-zero
                    // and YFI.S.W is 8 characters long.
                    barcodeDrawn = true;
                    if (pageFile.IndexOf(OJ.V(395181)) != -1)
                    {
                        if (YFI.GP != RJI.None)
                        {
                            if (taxFile.MU(OJ.V(395897), OJ.V(395906)) != 0d)
                            {
                                if (YFI.S.W.Length == 8)
                                {
                                    string label = (YFI.B == TaxFormLanguage.French ? OJ.V(395942) : OJ.V(395917)) + YFI.S.W;
                                    PointF labelPosition = new PointF(40f, 100f);
                                    if (printArgs != null)
                                    {
                                        DrawText(printArgs, label, 10f, labelPosition, true);
                                    }
                                    else
                                    {
                                        DrawText(pdfArgs, label, 10f, labelPosition, true);
                                    }
                                }
                            }
                        }
                    }
                }
                isSchedule = false;
                form = null;
                // Schedule entries are parsed with Substring(5), which relies on the prefix
                // written by AddSchedulePages being five characters; the number indexes schedules.
                // PDF pages are built at 612 × 792, Letter size in points, and printer pages at
                // page.C × page.M.
                if (pageFile.StartsWith(OJ.V(395967)))
                {
                    isSchedule = true;
                    int scheduleIndex = Convert.ToInt32(pageFile.Substring(5));
                    if (printArgs == null)
                    {
                        form = new ZOS(taxFile, pageNumbers[pageIndex], 612, 792, 0, schedules[scheduleIndex] as EQY, true);
                    }
                    else
                    {
                        form = new ZOS(taxFile, pageNumbers[pageIndex], page.C, page.M, 0, schedules[scheduleIndex] as EQY, true);
                    }
                }
                else if (printArgs == null)
                {
                    form = new ZOS(taxFile, pageNumbers[pageIndex], 612, 792, 0, formsDir + pageFile, true);
                }
                else
                {
                    form = new ZOS(taxFile, pageNumbers[pageIndex], page.C, page.M, 0, formsDir + pageFile, true);
                }
                // GU runs only while barcodeDrawn is set, and its last argument is true unless
                // client copy is chosen.
                if (barcodeDrawn)
                {
                    provincialForms.GU(pageFile, form, !clientCopyRadio.Checked);
                }
                // Schedules are filled inside the DA/OJ bracket, which is released in finally even
                // when JP throws. JP errors are swallowed, so the page is still drawn.
                if (isSchedule)
                {
                    taxFile.MZ = true;
                    ((TaxFormProcessor)returnData).DA();
                }
                try
                {
                    try
                    {
                        form.JP();
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    if (isSchedule)
                    {
                        ((TaxFormProcessor)returnData).OJ();
                        taxFile.MZ = false;
                    }
                }
                // pageIndex advances before drawing, so a failing draw still moves the job on to
                // the next entry.
                pageIndex++;
                try
                {
                    try
                    {
                        if (isSchedule)
                        {
                            JQY.PU = true;
                        }
                        // Printer pages are scaled from an 850 × 1100 layout to the actual page,
                        // so D 850 and T 1100 give 1.0 both ways. Forms with UP set are rotated 90
                        // degrees after the origin moves right by page.D. EQY.P is true only while
                        // a full federal form draws, and JQY.PU only for schedules, cleared in
                        // finally.
                        if (printArgs != null)
                        {
                            float widthScale = page.D / 850f;
                            float heightScale = page.T / 1100f;
                            GraphicsState state = printArgs.Graphics.Save();
                            if (form.UP)
                            {
                                printArgs.Graphics.TranslateTransform((float)page.D, 0f);
                                printArgs.Graphics.RotateTransform(90f);
                            }
                            printArgs.Graphics.ScaleTransform(widthScale, heightScale);
                            if (fullFederalReturn)
                            {
                                EQY.P = true;
                            }
                            form.RP(printArgs.Graphics, 0, 0);
                            EQY.P = false;
                            printArgs.Graphics.Restore(state);
                        }
                        else
                        {
                            if (form.UP)
                            {
                                pdfArgs.P.Save();
                                pdfArgs.P.TranslateTransform((float)page.D, 0d);
                                pdfArgs.P.RotateTransform(90d);
                            }
                            if (fullFederalReturn)
                            {
                                EQY.P = true;
                            }
                            form.AP(pdfArgs.P, 0, 0);
                            EQY.P = false;
                            if (form.UP)
                            {
                                pdfArgs.P.Restore();
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                finally
                {
                    JQY.PU = false;
                }
                // While entries remain, the caller is told to continue. At the end, printStarting
                // and pageIndex return to their start state, so a later preview or print begins
                // with the summary again.
                if (pageIndex < pageFiles.Count)
                {
                    if (printArgs != null)
                    {
                        printArgs.HasMorePages = true;
                    }
                    else
                    {
                        pdfArgs.O = true;
                    }
                    printStarting = false;
                }
                else
                {
                    if (printArgs != null)
                    {
                        printArgs.HasMorePages = false;
                    }
                    else
                    {
                        pdfArgs.O = false;
                    }
                    printStarting = true;
                    pageIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Any uncaught failure ends the job, resets the same state and reports PrintError
                // through taxFile.
                if (printArgs != null)
                {
                    printArgs.HasMorePages = false;
                }
                else
                {
                    pdfArgs.O = false;
                }
                printStarting = true;
                pageIndex = 0;
                taxFile.XY(TaxEngineSeverity.Error, MSGID.PrintError, ex.Message);
            }
        }

        /// <summary>
        /// Writes the opening of the summary. Each run sets SelectionFont and then SelectedText,
        /// which inserts at the caret in that font, so the order of the pairs is the order of the
        /// text. Combined returns read a different balance field, and a positive balance adds a
        /// paragraph. Bullets switched on near the end stay on for the text BuildPageList appends
        /// next.
        /// </summary>
        private void WriteSummaryHeader()
        {
            bool english = YFI.B == TaxFormLanguage.English;
            bool combined = provincialRadio.Checked;
            string initial = "";
            try
            {
                initial = taxFile.JU(OJ.V(8146), OJ.V(195198)).ToString();
            }
            catch (Exception)
            {
            }
            if (initial.Length == 0)
            {
                initial = OJ.V(8182);
            }
            else
            {
                initial = OJ.V(8182) + initial + OJ.V(8182);
            }
            // The last name may be null; the null-conditional call then leaves it out of the full
            // name.
            object lastName = taxFile.JU(OJ.V(8146), OJ.V(8185));
            string fullName = taxFile.JU(OJ.V(8146), OJ.V(8163)).ToString() + initial + lastName?.ToString();
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f, FontStyle.Bold);
            summaryTextBox.SelectedText = OJ.V(395993);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f);
            summaryTextBox.SelectedText = AE.DV.VP + OJ.V(88429);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f, FontStyle.Bold);
            summaryTextBox.SelectedText = english ? OJ.V(395415) : OJ.V(395404);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f);
            summaryTextBox.SelectedText = fullName + OJ.V(88429);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f, FontStyle.Bold);
            summaryTextBox.SelectedText = OJ.V(396014);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 12f);
            summaryTextBox.SelectedText = DateTime.Today.ToShortDateString() + OJ.V(396027);
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            double balance = taxFile.MU(OJ.V(40618), OJ.V(396034));
            if (combined)
            {
                balance = taxFile.MU(OJ.V(8137), OJ.V(25532));
            }
            if (balance > 0d)
            {
                summaryTextBox.SelectedText = english ? OJ.V(396449) : OJ.V(396049);
            }
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Underline);
            string returnName = OJ.V(396847);
            if (combined)
            {
                returnName = OJ.V(396852);
            }
            summaryTextBox.SelectedText = english ? OJ.V(397102) + returnName + OJ.V(397203) : OJ.V(396859) + returnName + OJ.V(396972);
            if (combined)
            {
                if (english)
                {
                    summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
                    summaryTextBox.SelectedText = OJ.V(397310);
                    summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                    summaryTextBox.SelectedText = OJ.V(397442);
                }
                else
                {
                    summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
                    summaryTextBox.SelectedText = OJ.V(397529);
                    summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                    summaryTextBox.SelectedText = OJ.V(397626);
                }
            }
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            if (!combined)
            {
                summaryTextBox.SelectedText = english ? OJ.V(398130) : OJ.V(397774);
            }
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            if (!combined)
            {
                summaryTextBox.SelectedText = english ? OJ.V(398672) : OJ.V(398454);
            }
            else
            {
                summaryTextBox.SelectedText = english ? OJ.V(399102) : OJ.V(398852);
            }
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            summaryTextBox.SelectionBullet = true;
            if (!combined)
            {
                summaryTextBox.SelectedText = english ? OJ.V(399403) : OJ.V(399294);
            }
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            summaryTextBox.SelectedText = english ? OJ.V(399638) : OJ.V(399488);
            if (taxFile.MU(OJ.V(40537), OJ.V(399786)) != 0d)
            {
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = english ? OJ.V(400029) : OJ.V(399801);
            }
        }

        private void SummaryPage_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Each entry rebuilds the page list and the summary text from the current options, after
        /// emptying both lists. Exceptions are reported with their stack trace rather than passed
        /// on.
        /// </summary>
        private void SummaryPage_Enter(object sender, EventArgs e)
        {
            try
            {
                errorList.Clear();
                warningList.Clear();
                BuildPageList(sender, e);
            }
            catch (Exception ex)
            {
                taxFile.XY(TaxEngineSeverity.Error, MSGID.PrintError, ex.Message + OJ.V(88429) + ex.StackTrace);
            }
        }

        /// <summary>
        /// NP appends this form's page files to pageFiles and returns their numbers, which are
        /// copied into pageNumbers from count onward. Example: with 5 entries and count 5, three
        /// new pages fill pageNumbers[5..7] and leave count at 8. Callers keep count equal to
        /// pageFiles.Count, so the two lists stay aligned.
        /// </summary>
        private void AddFormPages(T form, ref int count)
        {
            int first = pageFiles.Count;
            int[] numbers = form.NP(pageFiles);
            for (int index = first, source = 0; index < pageFiles.Count; index++, source++)
            {
                pageNumbers[count++] = numbers[source];
            }
        }

        /// <summary>
        /// Adds one line with MP and GP to the summary in 10-point text, then adds the form's
        /// pages.
        /// </summary>
        private void AddFormToSummary(T form, ref int count)
        {
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
            summaryTextBox.SelectedText = form.MP + OJ.V(24189) + form.GP + OJ.V(47093);
            AddFormPages(form, ref count);
        }

        /// <summary>
        /// Adds one entry per schedule, named by the prefix and the schedule's position, with page
        /// number -1. RenderPage parses the position back out.
        /// </summary>
        private void AddSchedulePages(ref int count)
        {
            int scheduleIndex = 0;
            foreach (object schedule in schedules)
            {
                pageNumbers[count] = -1;
                pageFiles.Add(OJ.V(395967) + scheduleIndex.ToString());
                count++;
                scheduleIndex++;
            }
        }

        /// <summary>
        /// Fills pageFiles, pageNumbers, schedules and the summary from the current options.
        /// Federal-only jobs start with a fixed front part, all numbered -1: four entries for a
        /// client copy, otherwise two entries, the schedules and one more. Forms follow in a fixed
        /// order: prefixed federal ids, provincial lists, the remaining federal ids, then for
        /// combined returns the external-document marker with its forms, and client-copy schedules
        /// last.
        /// </summary>
        private void BuildPageList(object sender, EventArgs e)
        {
            bool english = YFI.B == TaxFormLanguage.English;
            bool combined = provincialRadio.Checked;
            pageFiles = new StringCollection();
            schedules = null;
            summaryTextBox.Clear();
            summaryTextBox.BulletIndent = 30;
            WriteSummaryHeader();
            pageNumbers = new int[300];
            int count = 0;
            StringCollection formIds = new StringCollection();
            T[] federalList = federalForms.GZ;
            if (!provincialRadio.Checked)
            {
                if (clientCopyRadio.Checked)
                {
                    pageFiles.Add(provincialForms.KZ);
                    pageFiles.Add(provincialForms.EU);
                    pageNumbers[0] = pageNumbers[1] = pageNumbers[2] = pageNumbers[3] = -1;
                    count = 4;
                    pageFiles.Add(provincialForms.HU);
                    pageFiles.Add(provincialForms.BU);
                    formIds = federalForms.TZ(returnData);
                }
                else
                {
                    pageFiles.Add(provincialForms.KZ);
                    pageFiles.Add(provincialForms.RZ);
                    pageNumbers[0] = pageNumbers[1] = -1;
                    count = 2;
                    // Both form sets fill the schedule set inside the DA/OJ bracket. An exception
                    // keeps whatever had been gathered by then.
                    S scheduleSet = new S(taxFile);
                    taxFile.MZ = true;
                    ((TaxFormProcessor)returnData).DA();
                    try
                    {
                        federalForms.OU(returnData, scheduleSet);
                        ((Q)provincialForms).OU(returnData, scheduleSet);
                    }
                    catch (Exception)
                    {
                    }
                    finally
                    {
                        ((TaxFormProcessor)returnData).OJ();
                        taxFile.MZ = false;
                    }
                    schedules = scheduleSet.SV;
                    AddSchedulePages(ref count);
                    pageFiles.Add(provincialForms.BU);
                    pageNumbers[count] = -1;
                    count++;
                    formIds = federalForms.QZ(returnData);
                }
                // Ids with this prefix are added first, and the loop further down adds the rest,
                // so those forms come before all others. For combined returns formIds stays empty
                // and neither loop adds anything.
                foreach (string formId in formIds)
                {
                    if (formId.StartsWith(OJ.V(403617)))
                    {
                        foreach (T form in federalList)
                        {
                            if (form.D.Equals(formId))
                            {
                                AddFormToSummary(form, ref count);
                            }
                        }
                    }
                }
            }
            if (combined)
            {
                StringCollection provincialIds = ((Q)provincialForms).DZ;
                T[] provincialList = ((Q)provincialForms).GZ;
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = english ? OJ.V(403715) : OJ.V(403622);
                foreach (string formId in provincialIds)
                {
                    foreach (T form in provincialList)
                    {
                        if (form.D.Equals(formId))
                        {
                            summaryTextBox.SelectedText = form.MP + OJ.V(24189) + form.GP + OJ.V(47093);
                            AddFormPages(form, ref count);
                        }
                    }
                }
            }
            // For UI values other than the compared one, provincial forms are added: every form in
            // DZ for a client copy, otherwise those that TZ selects for this return.
            if (!taxFile.UI.Equals(OJ.V(58061)))
            {
                StringCollection otherIds;
                if (clientCopyRadio.Checked)
                {
                    otherIds = ((Q)provincialForms).DZ;
                }
                else
                {
                    otherIds = ((Q)provincialForms).TZ(returnData);
                }
                T[] otherList = ((Q)provincialForms).GZ;
                foreach (string formId in otherIds)
                {
                    foreach (T form in otherList)
                    {
                        if (form.D.Equals(formId))
                        {
                            AddFormToSummary(form, ref count);
                        }
                    }
                }
            }
            foreach (string formId in formIds)
            {
                if (!formId.StartsWith(OJ.V(403617)))
                {
                    foreach (T form in federalList)
                    {
                        if (form.D.Equals(formId))
                        {
                            AddFormToSummary(form, ref count);
                        }
                    }
                }
            }
            // The marker entry makes RenderPage place the external document's pages at this point,
            // before the net forms.
            if (combined && provincialRadio.Checked)
            {
                StringCollection netIds = clientCopyRadio.Checked ? ((Q)provincialForms).IU(returnData) : ((Q)provincialForms).QZ(returnData);
                T[] netList = ((Q)provincialForms).GZ;
                pageFiles.Add(OJ.V(394891));
                pageNumbers[count++] = -1;
                foreach (string formId in netIds)
                {
                    foreach (T form in netList)
                    {
                        if (form.D.Equals(formId))
                        {
                            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                            summaryTextBox.SelectedText = form.MP + OJ.V(24189) + form.GP + OJ.V(47093);
                            summaryTextBox.SelectionBullet = true;
                            AddFormPages(form, ref count);
                        }
                    }
                }
                summaryTextBox.SelectedText = english ? OJ.V(403964) : OJ.V(403784);
                summaryTextBox.SelectedText = english ? OJ.V(404306) : OJ.V(404114);
                if (clientCopyRadio.Checked)
                {
                    S scheduleSet = new S(taxFile);
                    scheduleSet.IV();
                    LY.OV(scheduleSet, taxFile);
                    schedules = scheduleSet.SV;
                    AddSchedulePages(ref count);
                }
            }
            else if (clientCopyRadio.Checked)
            {
                S scheduleSet = new S(taxFile);
                scheduleSet.IV();
                LY.QP(scheduleSet, taxFile);
                schedules = scheduleSet.SV;
                AddSchedulePages(ref count);
            }
            // The closing instructions vary by language and by combined; bullets are switched off
            // for their headings and back on for their items.
            summaryTextBox.SelectionBullet = false;
            summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
            if (YFI.B == TaxFormLanguage.English)
            {
                summaryTextBox.SelectedText = OJ.V(404468);
                summaryTextBox.SelectionBullet = true;
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = OJ.V(404521);
                if (!combined)
                {
                    summaryTextBox.SelectedText = OJ.V(404638);
                    summaryTextBox.SelectedText = OJ.V(404794);
                    summaryTextBox.SelectedText = OJ.V(405094);
                    summaryTextBox.SelectedText = OJ.V(405304);
                    summaryTextBox.SelectedText = OJ.V(405494);
                }
                else
                {
                    summaryTextBox.SelectedText = OJ.V(405758);
                    summaryTextBox.SelectedText = OJ.V(405892);
                }
                summaryTextBox.SelectedText = OJ.V(406098);
                summaryTextBox.SelectionBullet = false;
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
                summaryTextBox.SelectedText = OJ.V(406358);
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = OJ.V(406447);
            }
            else
            {
                summaryTextBox.SelectedText = OJ.V(406566);
                summaryTextBox.SelectionBullet = true;
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = OJ.V(406627);
                summaryTextBox.SelectedText = OJ.V(406746);
                summaryTextBox.SelectedText = OJ.V(406918);
                summaryTextBox.SelectedText = OJ.V(407102);
                summaryTextBox.SelectedText = OJ.V(407376);
                summaryTextBox.SelectionBullet = false;
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
                summaryTextBox.SelectedText = OJ.V(407722);
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                summaryTextBox.SelectedText = OJ.V(407823);
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f, FontStyle.Bold);
                summaryTextBox.SelectedText = OJ.V(407971);
                summaryTextBox.SelectionColor = Color.Red;
                summaryTextBox.SelectedText = OJ.V(407990);
                summaryTextBox.SelectionColor = Color.Black;
                summaryTextBox.SelectedText = OJ.V(408003) + (!combined ? OJ.V(408238) : OJ.V(408209));
                summaryTextBox.SelectionFont = new Font(OJ.V(395978), 10f);
                if (!combined)
                {
                    summaryTextBox.SelectedText = OJ.V(408253);
                    summaryTextBox.SelectedText = OJ.V(408419);
                }
                else
                {
                    summaryTextBox.SelectedText = OJ.V(408627);
                    summaryTextBox.SelectedText = OJ.V(408925);
                }
            }
            // A freshly built list always starts rendering from its first entry.
            pageIndex = 0;
        }

        /// <summary>
        /// Entering the finish page runs the output at once, with navigation hidden. Finish stays
        /// disabled until DoOutput ends.
        /// </summary>
        private void FinishPage_Enter(object sender, EventArgs e)
        {
            wizard.ShowBackButton = WizardControl.Status.No;
            wizard.ShowNextButton = WizardControl.Status.No;
            wizard.ShowCancelButton = WizardControl.Status.No;
            wizard.EnableFinishButton = WizardControl.Status.No;
            DoOutput();
        }

        /// <summary>
        /// Works like FinishPage_Enter but sets a status text first. The PDF choice gets its text
        /// only from DoOutput.
        /// </summary>
        private void PrintStatusPage_Enter(object sender, EventArgs e)
        {
            wizard.ShowBackButton = WizardControl.Status.No;
            wizard.ShowNextButton = WizardControl.Status.No;
            wizard.ShowCancelButton = WizardControl.Status.No;
            wizard.EnableFinishButton = WizardControl.Status.No;
            if (YFI.B == TaxFormLanguage.English)
            {
                if (printRadio.Checked)
                {
                    printStatusLabel.Text = OJ.V(409089);
                }
                else if (previewRadio.Checked)
                {
                    printStatusLabel.Text = OJ.V(409160);
                }
            }
            else if (printRadio.Checked)
            {
                printStatusLabel.Text = OJ.V(409235);
            }
            else if (previewRadio.Checked)
            {
                printStatusLabel.Text = OJ.V(409350);
            }
            DoOutput();
        }

        /// <summary>
        /// Performs the chosen output. Print and preview go through printDocument, whose PrintPage
        /// events call PrintDocument_PrintPage; PDF output calls it directly for one new Letter
        /// page at a time until SC.O comes back false. Errors are reported through taxFile.XY, the
        /// status text is updated, and the page state is reset for the next output.
        /// </summary>
        private void DoOutput()
        {
            printStarting = true;
            if (printRadio.Checked)
            {
                printDialog.UseEXDialog = true;
                printDialog.Document = printDocument;
                // Cancelling the dialog prints nothing, but the status text still changes.
                if (printDialog.ShowDialog(this) == DialogResult.OK)
                {
                    try
                    {
                        printDocument.PrinterSettings.PrinterName = printDialog.PrinterSettings.PrinterName;
                        printDocument.Print();
                    }
                    catch (Exception ex)
                    {
                        taxFile.XY(TaxEngineSeverity.Error, MSGID.PrintError, ex.Message);
                    }
                }
                if (YFI.B == TaxFormLanguage.English)
                {
                    printStatusLabel.Text = OJ.V(409453);
                }
                else
                {
                    printStatusLabel.Text = OJ.V(409585);
                }
            }
            else if (previewRadio.Checked)
            {
                try
                {
                    // The preview runs the same page callbacks. Its window is capped at 1000 high
                    // and 800 wide, or at the working area when that is smaller.
                    Rectangle workingArea = Screen.GetWorkingArea(this);
                    new PrintPreviewDialog
                    {
                        Document = printDocument,
                        UseAntiAlias = true,
                        Height = workingArea.Height < 1000 ? workingArea.Height : 1000,
                        Width = workingArea.Width < 800 ? workingArea.Width : 800,
                        Top = 0
                    }.ShowDialog(this);
                }
                catch (Exception ex)
                {
                    taxFile.XY(TaxEngineSeverity.Error, MSGID.PrintError, ex.Message);
                }
                if (YFI.B == TaxFormLanguage.English)
                {
                    printStatusLabel.Text = OJ.V(409745);
                }
                else
                {
                    printStatusLabel.Text = OJ.V(409879);
                }
            }
            else
            {
                try
                {
                    // The default file name follows TempNetFilePath's name rule, then adds a
                    // separator, the version, a suffix for combined returns and an extension.
                    string firstName = taxFile.JU(OJ.V(8146), OJ.V(8163)).ToString();
                    string lastName = taxFile.JU(OJ.V(8146), OJ.V(8185)).ToString();
                    int firstLength = firstName.Length > 8 ? 8 : firstName.Length;
                    int lastLength = lastName.Length > 8 ? 8 : lastName.Length;
                    string fileName = firstName.Substring(0, firstLength) + lastName.Substring(0, lastLength);
                    fileName = fileName.Replace(OJ.V(8182), OJ.V(18423));
                    fileName = fileName.Replace(OJ.V(18426), OJ.V(18423));
                    fileName = fileName.ToUpper() + OJ.V(18423) + TaxEngineManager.V + (provincialRadio.Checked ? OJ.V(410067) : "") + OJ.V(38961);
                    saveFileDialog.Filter = OJ.V(16317);
                    saveFileDialog.FileName = fileName;
                    // The folder of the last saved PDF is remembered in a setting. A missing,
                    // empty or deleted folder falls back to NetFileSaveDir.
                    string lastDirectory = ApplicationStorage.W(OJ.V(410074));
                    if (lastDirectory == null || lastDirectory.Length == 0 || !Directory.Exists(lastDirectory))
                    {
                        saveFileDialog.InitialDirectory = ApplicationStorage.NetFileSaveDir;
                    }
                    else
                    {
                        saveFileDialog.InitialDirectory = lastDirectory;
                    }
                    // Cancel leaves Finish enabled and returns before the state reset;
                    // printStarting was already set at the start of this method.
                    if (saveFileDialog.ShowDialog(this) == DialogResult.Cancel)
                    {
                        wizard.EnableFinishButton = WizardControl.Status.Yes;
                        if (YFI.B == TaxFormLanguage.English)
                        {
                            printStatusLabel.Text = OJ.V(410087);
                        }
                        else
                        {
                            printStatusLabel.Text = OJ.V(410178);
                        }
                        return;
                    }
                    fileName = saveFileDialog.FileName;
                    ApplicationStorage.Q(OJ.V(410074), fileName.Substring(0, fileName.LastIndexOf(OJ.V(62578))));
                    this.Cursor = Cursors.WaitCursor;
                    // Fonts are set up before the first XFont is created. Each pass adds one page
                    // and renders into it, and the loop stops when RenderPage reports that nothing
                    // follows, so the document has one page per call.
                    PdfFonts.Use();
                    PdfDocument document = new PdfDocument();
                    SC pdfPage = null;
                    do
                    {
                        PdfPage page = document.AddPage();
                        page.Size = PageSize.Letter;
                        pdfPage = new SC(XGraphics.FromPdfPage(page), page);
                        PrintDocument_PrintPage(this, pdfPage);
                    }
                    while (pdfPage.O);
                    // The file is written only after every page has rendered, so an exception
                    // skips saving.
                    document.Save(fileName);
                }
                catch (Exception ex)
                {
                    taxFile.XY(TaxEngineSeverity.Error, MSGID.PrintError, ex.Message);
                }
                finally
                {
                    this.Cursor = Cursors.Default;
                }
                if (YFI.B == TaxFormLanguage.English)
                {
                    printStatusLabel.Text = OJ.V(410297);
                }
                else
                {
                    printStatusLabel.Text = OJ.V(410439);
                }
            }
            printStarting = true;
            pageIndex = 0;
            wizard.EnableFinishButton = WizardControl.Status.Yes;
        }

        /// <summary>
        /// Hides rather than closes, so TB_Closing and taxFile.PY do not run here; the watermark
        /// handler is therefore detached directly.
        /// </summary>
        private void Wizard_FinishClick(object sender, EventArgs e)
        {
            if (watermarkEnabled)
            {
                EQY.O -= new EQY.NQY(DrawWatermark);
            }
            Hide();
        }

        /// <summary>
        /// Moves past every page tagged with the skip marker. Example: from index 2 with pages 3
        /// and 4 tagged, index ends at 5, so the default move is cancelled and page 5 is selected.
        /// When page 3 is untagged, the default move goes ahead.
        /// </summary>
        private void Wizard_NextClick(object sender, CancelEventArgs e)
        {
            int index = wizard.SelectedIndex;
            while (index++ < wizard.WizardPages.Count - 1)
            {
                object tag = wizard.WizardPages[index].Tag;
                if (tag == null || !tag.Equals(OJ.V(25585)))
                {
                    break;
                }
            }
            if (index != wizard.SelectedIndex + 1)
            {
                e.Cancel = true;
                wizard.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Mirror of Wizard_NextClick going backward. Example: from index 5 with pages 4 and 3
        /// tagged, page 2 is selected.
        /// </summary>
        private void Wizard_BackClick(object sender, CancelEventArgs e)
        {
            int index = wizard.SelectedIndex;
            while (index-- > 0)
            {
                object tag = wizard.WizardPages[index].Tag;
                if (tag == null || !tag.Equals(OJ.V(25585)))
                {
                    break;
                }
            }
            if (index != wizard.SelectedIndex - 1)
            {
                e.Cancel = true;
                wizard.SelectedIndex = index;
            }
        }

        private void Wizard_CancelClick(object sender, EventArgs e)
        {
            if (watermarkEnabled)
            {
                EQY.O -= new EQY.NQY(DrawWatermark);
            }
            Hide();
        }

        /// <summary>
        /// Runs on a real close. It detaches the watermark and then calls taxFile.PY.
        /// </summary>
        private void TB_Closing(object sender, CancelEventArgs e)
        {
            if (watermarkEnabled)
            {
                EQY.O -= new EQY.NQY(DrawWatermark);
            }
            taxFile.PY();
        }

        /// <summary>
        /// Writes the instruction lines. A line starting with either marker has the marker replaced
        /// and is written without a bullet; every other line is bulleted.
        /// </summary>
        private void BarcodePage_Enter(object sender, EventArgs e)
        {
            instructionsTextBox.Clear();
            string[] lines;
            if (YFI.B == TaxFormLanguage.French)
            {
                lines = frenchInstructions;
            }
            else
            {
                lines = englishInstructions;
            }
            instructionsTextBox.SelectionFont = new Font(OJ.V(395978), 9f, FontStyle.Regular);
            foreach (string item in lines)
            {
                string line = item;
                if (line.StartsWith(OJ.V(410751)))
                {
                    instructionsTextBox.SelectionBullet = false;
                    line = line.Replace(OJ.V(410751), OJ.V(410754));
                }
                else if (line.StartsWith(OJ.V(410761)))
                {
                    instructionsTextBox.SelectionBullet = false;
                    line = line.Replace(OJ.V(410761), OJ.V(410764));
                }
                else
                {
                    instructionsTextBox.SelectionBullet = true;
                }
                instructionsTextBox.SelectedText = line + OJ.V(47093);
            }
        }

        private void BarcodePage_Leave(object sender, EventArgs e)
        {
        }

        private void FinishPage_Leave(object sender, EventArgs e)
        {
        }

        private void Wizard_Enter(object sender, EventArgs e)
        {
        }

        private void Wizard_Leave(object sender, EventArgs e)
        {
        }

        private void WarningsPage_Enter(object sender, EventArgs e)
        {
            FillListBox(warningsListBox, warningList);
        }

        private void WarningsPage_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A diagnostic link hides the wizard, detaches the watermark, and passes the target to
        /// taxFile.BY together with this form.
        /// </summary>
        private void OnDiagnosticLinkClicked(object sender, string target)
        {
            if (watermarkEnabled)
            {
                EQY.O -= new EQY.NQY(DrawWatermark);
            }
            Hide();
            taxFile.BY(this, target);
        }

        /// <summary>
        /// Rebuilt on every entry, with controls stacked downward by their heights. Items whose N
        /// equals NetfilePrompt.O become headings; the rest become FX entries whose link goes to
        /// OnDiagnosticLinkClicked. Items that are not NetfilePrompt are skipped.
        /// </summary>
        private void DiagnosticsPage_Enter(object sender, EventArgs e)
        {
            if (diagnosticItems == null)
            {
                return;
            }
            diagnosticsPanel.Controls.Clear();
            AFI linkHandler = new AFI(OnDiagnosticLinkClicked);
            int top = 0;
            int left = 8;
            foreach (object item in diagnosticItems)
            {
                NetfilePrompt diagnostic = item as NetfilePrompt;
                if ((object)diagnostic != null)
                {
                    if (diagnostic.N == NetfilePrompt.O)
                    {
                        JX heading = new JX(taxFile);
                        heading.VP = diagnostic.P;
                        heading.Location = new Point(left, top);
                        diagnosticsPanel.Controls.Add(heading);
                        top += heading.Height;
                    }
                    else
                    {
                        FX entry = null;
                        if (diagnostic.S == null)
                        {
                            entry = new FX(taxFile, diagnostic.V, diagnostic.Z, diagnostic.L, diagnostic.U);
                        }
                        else
                        {
                            entry = new FX(taxFile, diagnostic.V, diagnostic.Z, diagnostic.L, diagnostic.S, diagnostic.B);
                        }
                        entry.VP = diagnostic.P;
                        entry.Location = new Point(left, top);
                        entry.N += linkHandler;
                        diagnosticsPanel.Controls.Add(entry);
                        top += entry.Height;
                    }
                }
            }
        }

        private void DiagnosticsPage_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Moves selected rows to the selected grid at the position FindInsertIndex gives, keeping
        /// that grid ordered by the hidden order value. Example: with orders 10 and 30 already
        /// selected, a row with 20 goes to index 1. Source rows are removed only after the loop,
        /// because removing them would change SelectedRows during enumeration. The page list is
        /// then rebuilt.
        /// </summary>
        private void AddButton_Click(object sender, EventArgs e)
        {
            ArrayList moved = new ArrayList();
            foreach (DataGridViewRow row in availableGrid.SelectedRows)
            {
                int index = FindInsertIndex(selectedGrid.Rows, Convert.ToInt32(row.Cells[OJ.V(391255)].Value.ToString()));
                selectedGrid.Rows.Insert(index, 1);
                DataGridViewRow newRow = selectedGrid.Rows[index];
                newRow.Cells[OJ.V(391233)].Value = availableGrid.Rows[row.Index].Cells[OJ.V(391224)].Value;
                newRow.Cells[OJ.V(391244)].Value = availableGrid.Rows[row.Index].Cells[OJ.V(78544)].Value;
                newRow.Cells[OJ.V(391260)].Value = availableGrid.Rows[row.Index].Cells[OJ.V(391255)].Value;
                moved.Add(row);
            }
            foreach (object row in moved)
            {
                availableGrid.Rows.Remove((DataGridViewRow)row);
            }
            RebuildSelectedPages();
        }

        /// <summary>
        /// Returns the index of the first row whose order is greater than order, or the row count
        /// to append at the end. Rows whose value does not parse are passed over, and equal orders
        /// go after existing ones.
        /// </summary>
        private int FindInsertIndex(DataGridViewRowCollection rows, int order)
        {
            foreach (DataGridViewRow row in rows)
            {
                int rowOrder = 0;
                if (int.TryParse(row.Cells[2].Value.ToString(), out rowOrder))
                {
                    if (order < rowOrder)
                    {
                        return rows.IndexOf(row);
                    }
                }
            }
            return rows.Count;
        }

        /// <summary>
        /// Reverse of AddButton_Click: it returns rows to the available grid in order and rebuilds
        /// the pages.
        /// </summary>
        private void RemoveButton_Click(object sender, EventArgs e)
        {
            ArrayList moved = new ArrayList();
            foreach (DataGridViewRow row in selectedGrid.SelectedRows)
            {
                int index = FindInsertIndex(availableGrid.Rows, Convert.ToInt32(row.Cells[OJ.V(391260)].Value.ToString()));
                availableGrid.Rows.Insert(index, 1);
                DataGridViewRow newRow = availableGrid.Rows[index];
                newRow.Cells[OJ.V(391224)].Value = selectedGrid.Rows[row.Index].Cells[OJ.V(391233)].Value;
                newRow.Cells[OJ.V(78544)].Value = selectedGrid.Rows[row.Index].Cells[OJ.V(391244)].Value;
                newRow.Cells[OJ.V(391255)].Value = selectedGrid.Rows[row.Index].Cells[OJ.V(391260)].Value;
                moved.Add(row);
            }
            foreach (object row in moved)
            {
                selectedGrid.Rows.Remove((DataGridViewRow)row);
            }
            RebuildSelectedPages();
        }

        /// <summary>
        /// In selected-forms mode this is the only builder of the page list, since the summary page
        /// is removed. It adds pages for the selected rows in grid order, finding each form by LP
        /// among federal forms first and provincial forms second, first match only. No summary,
        /// schedules or external document are included.
        /// </summary>
        private void RebuildSelectedPages()
        {
            pageNumbers = new int[300];
            int count = 0;
            pageFiles = new StringCollection();
            T[] federalList = federalForms.GZ;
            T[] provincialList = ((Q)provincialForms).GZ;
            foreach (DataGridViewRow row in selectedGrid.Rows)
            {
                int order = Convert.ToInt32(row.Cells[2].Value);
                bool found = false;
                foreach (T form in federalList)
                {
                    if (form.LP == order)
                    {
                        AddFormPages(form, ref count);
                        found = true;
                        break;
                    }
                }
                if (!found)
                {
                    foreach (T form in provincialList)
                    {
                        if (form.LP == order)
                        {
                            AddFormPages(form, ref count);
                            found = true;
                            break;
                        }
                    }
                }
            }
            pageIndex = 0;
        }

        private void AvailableGrid_DoubleClick(object sender, EventArgs e)
        {
            AddButton_Click(null, null);
        }

        private void SelectedGrid_DoubleClick(object sender, EventArgs e)
        {
            RemoveButton_Click(null, null);
        }

        /// <summary>
        /// Colours a row by its order value: 11 to 79 inclusive get pink shades, all others blue,
        /// alternating by row parity. Example: order 25 on row 2 gets RGB(254, 210, 222), and order
        /// 5 on row 3 gets RGB(222, 243, 255). Header rows (index -1) and orders that do not parse
        /// are left alone.
        /// </summary>
        private void ColorRow(DataGridView grid, int rowIndex)
        {
            if (rowIndex == -1)
            {
                return;
            }
            DataGridViewRow row = grid.Rows[rowIndex];
            int order = 0;
            if (!int.TryParse(row.Cells[2].Value.ToString(), out order))
            {
                return;
            }
            bool provincial = false;
            if (order > 10 && order < 80)
            {
                provincial = true;
            }
            if (provincial)
            {
                if (rowIndex % 2 == 0)
                {
                    row.DefaultCellStyle.BackColor = Color.FromArgb(254, 210, 222);
                    return;
                }
                row.DefaultCellStyle.BackColor = GQY.W;
                return;
            }
            if (rowIndex % 2 == 0)
            {
                row.DefaultCellStyle.BackColor = GQY.A;
                return;
            }
            row.DefaultCellStyle.BackColor = Color.FromArgb(222, 243, 255);
        }

        /// <summary>
        /// Runs on each cell paint and recolours the cell's row, replacing the designer's
        /// alternating style.
        /// </summary>
        private void Grid_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            ColorRow(sender as DataGridView, e.RowIndex);
        }

        /// <summary>
        /// Switches the page set between selected-forms mode and the other modes. Leaving the mode
        /// restores barcodes, the summary checkbox, the summary page at position 6 and the
        /// count-based tags. Entering it inserts the select-forms page at 6, removes the summary
        /// page, and tags every check page and the barcode page to be skipped.
        /// </summary>
        private void SelectedFormsRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!selectedFormsRadio.Checked)
            {
                barcodeAllowed = true;
                printSummaryCheckBox.Checked = true;
                wizard.WizardPages.Remove(selectFormsPage);
                if (!wizard.WizardPages.Contains(summaryPage))
                {
                    wizard.WizardPages.Insert(6, summaryPage);
                }
                errorsPage.Tag = errorList.Count == 0 ? OJ.V(25585) : "";
                warningsPage.Tag = warningList.Count == 0 ? OJ.V(25585) : "";
                diagnosticsPage.Tag = diagnosticItems.Count == 0 ? OJ.V(25585) : "";
                reviewPage.Tag = reviewList.Count == 0 ? OJ.V(25585) : "";
                barcodePage.Tag = "";
                return;
            }
            barcodeAllowed = false;
            printSummaryCheckBox.Checked = false;
            wizard.WizardPages.Insert(6, selectFormsPage);
            wizard.WizardPages.Remove(summaryPage);
            errorsPage.Tag = OJ.V(25585);
            warningsPage.Tag = OJ.V(25585);
            diagnosticsPage.Tag = OJ.V(25585);
            reviewPage.Tag = OJ.V(25585);
            barcodePage.Tag = OJ.V(25585);
        }

        /// <summary>
        /// Shows the last stored values; they are parsed and stored again when the page is left.
        /// </summary>
        private void OutputPage_Enter(object sender, EventArgs e)
        {
            scaleXTextBox.Text = ApplicationStorage.W(OJ.V(410771));
            scaleYTextBox.Text = ApplicationStorage.W(OJ.V(410794));
            offsetXTextBox.Text = ApplicationStorage.W(OJ.V(410817));
            offsetYTextBox.Text = ApplicationStorage.W(OJ.V(410842));
        }

        /// <summary>
        /// Values are typed as percentages: scale "98" gives 0.98 and offset "2" gives 0.02. Empty
        /// text stores an empty setting and keeps 1 or 0. Non-empty text is stored even when it
        /// does not parse; a scale then stays 1 and an offset 0. Parsing uses the current culture.
        /// </summary>
        private void OutputPage_Leave(object sender, EventArgs e)
        {
            scaleX = 1f;
            if (scaleXTextBox.Text.Length != 0)
            {
                ApplicationStorage.Q(OJ.V(410771), scaleXTextBox.Text);
                if (float.TryParse(scaleXTextBox.Text, out scaleX))
                {
                    scaleX /= 100f;
                }
                else
                {
                    scaleX = 1f;
                }
            }
            else
            {
                ApplicationStorage.Q(OJ.V(410771), "");
            }
            scaleY = 1f;
            if (scaleYTextBox.Text.Length != 0)
            {
                ApplicationStorage.Q(OJ.V(410794), scaleYTextBox.Text);
                if (float.TryParse(scaleYTextBox.Text, out scaleY))
                {
                    scaleY /= 100f;
                }
                else
                {
                    scaleY = 1f;
                }
            }
            else
            {
                ApplicationStorage.Q(OJ.V(410794), "");
            }
            offsetX = 0f;
            if (offsetXTextBox.Text.Length != 0)
            {
                ApplicationStorage.Q(OJ.V(410817), offsetXTextBox.Text);
                if (float.TryParse(offsetXTextBox.Text, out offsetX))
                {
                    offsetX /= 100f;
                }
            }
            else
            {
                ApplicationStorage.Q(OJ.V(410817), "");
            }
            offsetY = 0f;
            if (offsetYTextBox.Text.Length != 0)
            {
                ApplicationStorage.Q(OJ.V(410842), offsetYTextBox.Text);
                if (float.TryParse(offsetYTextBox.Text, out offsetY))
                {
                    offsetY /= 100f;
                }
            }
            else
            {
                ApplicationStorage.Q(OJ.V(410842), "");
            }
        }

        /// <summary>
        /// Opens the language's help target from the finish page link.
        /// </summary>
        private void HelpLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (YFI.B == TaxFormLanguage.French)
            {
                Help.ShowHelp(this, OJ.V(408419));
                return;
            }
            Help.ShowHelp(this, OJ.V(410867));
        }

        /// <summary>
        /// Applies only to the compared UI value: the federal/combined choice is enabled only while
        /// the full return is chosen.
        /// </summary>
        private void FullReturnRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (!taxFile.UI.Equals(OJ.V(58061)))
            {
                return;
            }
            if (fullReturnRadio.Checked)
            {
                returnTypeGroupBox.Enabled = true;
                return;
            }
            returnTypeGroupBox.Enabled = false;
        }

        /// <summary>
        /// Combined returns drop the extra check and barcode pages. Going back to federal restores
        /// the check page at position 2 when HA() holds, and puts the barcode page ahead of the
        /// page that precedes the summary. Choosing combined also shows a QE dialog.
        /// </summary>
        private void ProvincialRadio_CheckedChanged(object sender, EventArgs e)
        {
            extraCheckPage.IsActive = !provincialRadio.Checked;
            if (provincialRadio.Checked)
            {
                if (wizard.WizardPages.Contains(extraCheckPage))
                {
                    wizard.WizardPages.Remove(extraCheckPage);
                }
                if (wizard.WizardPages.Contains(barcodePage))
                {
                    wizard.WizardPages.Remove(barcodePage);
                }
            }
            else
            {
                if (!wizard.WizardPages.Contains(extraCheckPage))
                {
                    if (taxFile.FP.HA())
                    {
                        wizard.WizardPages.Insert(2, extraCheckPage);
                    }
                }
                if (!wizard.WizardPages.Contains(barcodePage))
                {
                    wizard.WizardPages.Insert(wizard.WizardPages.IndexOf(summaryPage) - 1, barcodePage);
                }
            }
            if (provincialRadio.Checked)
            {
                QE dialog = new QE();
                dialog.ShowDialog(this);
            }
        }

        /// <summary>
        /// PDF output never uses the summary checkbox or the scale and offset, so choosing it hides
        /// the one and disables the other.
        /// </summary>
        private void PdfRadio_CheckedChanged(object sender, EventArgs e)
        {
            printSummaryLabel.Visible = printSummaryCheckBox.Visible = !pdfRadio.Checked;
            adjustGroupBox.Enabled = !pdfRadio.Checked;
        }

        private void ClientCopyLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (YFI.B == TaxFormLanguage.French)
            {
                Help.ShowHelp(this, OJ.V(381938));
                return;
            }
            Help.ShowHelp(this, OJ.V(386477));
        }

        private void ScaleXLabel_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// No-op KFI implementation, passed to GA when the return is saved for the
        /// external-document step.
        /// </summary>
        public class i : KFI
        {
            public i()
            {
            }

            public void YL()
            {
            }
        }

        /// <summary>
        /// The native renderer of the Quebec net file (library BZ, not shipped): P opens the file's
        /// bytes as a document (IntPtr.Zero when it cannot), Z counts its pages, U draws a page, from
        /// 1, on a device context at the given resolution, V closes it.
        /// </summary>
        private static class BZ
        {
            [DllImport("BZ", EntryPoint = "P")]
            internal static extern IntPtr P(byte[] data, uint length, bool french, bool alternateLayout);

            [DllImport("BZ", EntryPoint = "Z")]
            internal static extern int Z(IntPtr document);

            [DllImport("BZ", EntryPoint = "U")]
            private static extern void U(short page, IntPtr hdc, IntPtr document, short dpiX, short dpiY);

            [DllImport("BZ", EntryPoint = "V")]
            internal static extern void V(IntPtr document);

            /// <summary>
            /// Wraps the native call so the device context is released even if the call throws; the
            /// Graphics is unusable between GetHdc and ReleaseHdc.
            /// </summary>
            internal static void U(short page, Graphics graphics, IntPtr document, short dpiX, short dpiY)
            {
                IntPtr hdc = graphics.GetHdc();
                try
                {
                    U(page, hdc, document, dpiX, dpiY);
                }
                finally
                {
                    graphics.ReleaseHdc(hdc);
                }
            }
        }

        /// <summary>
        /// Matches the Win32 CHARRANGE layout. DY sets it from 0 to the text length so that all of
        /// the text is formatted.
        /// </summary>
        private struct CharRange
        {
            public int Min;
            public int Max;
        }

        /// <summary>
        /// Field order mirrors the Win32 FORMATRANGE structure (hdc, hdcTarget, rc, rcPage, chrg),
        /// and Marshal.StructureToPtr copies the fields in that order, so reordering them breaks
        /// the message.
        /// </summary>
        private struct FormatRange
        {
            public IntPtr Hdc;
            public IntPtr HdcTarget;
            public FormatRect Rect;
            public FormatRect PageRect;
            public CharRange Chars;
        }

        /// <summary>
        /// Matches the Win32 RECT order of left, top, right and bottom, holding twips when DY uses
        /// it.
        /// </summary>
        private struct FormatRect
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }
    }
}
