using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ZenleRex.TaxEngine;
using WizardControl = Crownwood.Magic.Controls.WizardControl;
using WizardPage = Crownwood.Magic.Controls.WizardPage;

namespace A
{
    /// <summary>
    /// The e-file panel's fields and controls: a wizard (RP) through the options (QP), the eligibility
    /// messages (JP), the prompts (II), warnings (FP) and errors (WP), the file (OV), the transmission
    /// (XN), the acknowledgements (XU) and the end (ZI); and for a batch, the pages that pick returns of
    /// the client databases, check them (UZ) and list the files made (GB).
    /// </summary>
    public partial class WN
    {
        /// <summary>The main window's return list, which knows the returns it shows.</summary>
        public static XL IP;
        /// <summary>When set, no file is written.</summary>
        public static bool O;

        // Page texts framing the responses shown in FB; the request templates' texts (NP EP HP XP GP)
        // are not in the sources.
        private static readonly string DP = XH.HtmlHeader, TP = XH.HtmlFooter;
        private static string NP, EP;
        private string HP, XP, GP;

        private IContainer KP;
        private bool L, V, C, VP, UP, MP, PP, OP = true;
        /// <summary>A ReFILE: the refile is made instead of the netfile.</summary>
        internal bool R;
        private WizardControl.Status SD = WizardControl.Status.Yes;
        private NetfileEfileHandlerInterface P;
        private StringCollection Z, U, S;
        private ArrayList B;
        private List<UserId> N = new List<UserId>();
        private StringDictionary YP = new StringDictionary();
        private string BP = "";
        private ZM ZP;

        private WizardControl RP;
        private WizardPage QP, JP, II, FP, WP, OV, XN, XU, ZI;
        private CheckBox BV, NV, EV, TV, RV, LU, KS, EN, JS, AS, HB, EB;
        private RadioButton HS, BB, SB, YB;
        private Panel YS, XS, HZ, EZ, QI, UB, HN;
        private GroupBox ZB;
        private TextBox NI, BZ, QZ, UU, KY, FY, WY, OS, PY, AU, OY, CU, IY, XY, BY;
        private Label PU, WZ, FZ, MY, RY, JY, PS, PN, RU, JB;
        private Button JU, KU, YY;
        private WebBrowser VI, BU, FB;
        private ComboBox KI;
        private DataGridView RI, UZ, GB;
        private ImageList PZ;
        private SaveFileDialog HI;
        private FolderBrowserDialog CY;
        private BackgroundWorker JZ;
        private ReturnPicker WI;
        private TaxFiles BE;
        private AcknowledgementFiles GY;

        public WN()
        {
            InitializeComponent();
            if (LM.RP != null)
            {
                BE.O[LM.RP.OP] = LM.RP;
            }
        }

        /// <summary>The login and password the e-file services are called with.</summary>
        private string JL { get { return AE.DV.Z; } }
        private string RL { get { return AE.DV.S; } }

        /// <summary>True when what a transmission needs is there: the file, the login and the password.</summary>
        private bool FL()
        {
            return NI.Text.Length != 0 && !string.IsNullOrEmpty(JL) && !string.IsNullOrEmpty(RL);
        }

        /// <summary>An option changed: Next follows the options in L mode and is open otherwise.</summary>
        private void WL()
        {
            SD = L ? SelectStatusToActivateNext : WizardControl.Status.Yes;
            RP.EnableNextButton = SD;
        }

        /// <summary>Skips every page between the options and the errors page.</summary>
        private void TL()
        {
            XX(FP);
            XX(II);
            XX(QP);
            XX(OV);
            XX(XU);
        }

        /// <summary>A step of the netfile being built: nothing to show per step (as TB.i).</summary>
        public void YL()
        {
        }

        private static T Put<T>(Control parent, T control, int x, int y, int width, int height) where T : Control
        {
            control.SetBounds(x, y, width, height);
            parent.Controls.Add(control);
            return control;
        }

        private static DataGridView Grid(params string[] columns)
        {
            DataGridView grid = new DataGridView { AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            foreach (string column in columns)
            {
                grid.Columns.Add(column, column);
            }
            return grid;
        }

        private void InitializeComponent()
        {
            KP = new Container();
            RP = new WizardControl { Dock = DockStyle.Fill };
            QP = new WizardPage();
            JP = new WizardPage();
            II = new WizardPage();
            FP = new WizardPage();
            WP = new WizardPage();
            OV = new WizardPage();
            XN = new WizardPage();
            XU = new WizardPage();
            ZI = new WizardPage();
            WizardPage returnsPage = new WizardPage(), checkPage = new WizardPage(), filesPage = new WizardPage();

            // Options.
            BV = Put(QP, new CheckBox(), 10, 10, 300, 20);
            NV = Put(QP, new CheckBox(), 10, 32, 300, 20);
            EV = Put(QP, new CheckBox(), 10, 54, 300, 20);
            TV = Put(QP, new CheckBox(), 10, 76, 300, 20);
            RV = Put(QP, new CheckBox(), 10, 98, 300, 20);
            LU = Put(QP, new CheckBox(), 320, 10, 300, 20);
            KS = Put(QP, new CheckBox(), 320, 32, 300, 20);
            EN = Put(QP, new CheckBox(), 320, 54, 300, 20);
            HS = Put(QP, new RadioButton(), 320, 76, 300, 20);
            YS = Put(QP, new Panel(), 3, 120, 620, 60);
            XS = Put(QP, new Panel(), 3, 190, 620, 200);
            XS.Visible = false;
            JS = Put(XS, new CheckBox(), 5, 5, 300, 20);
            AS = Put(XS, new CheckBox(), 5, 27, 300, 20);
            ZB = Put(XS, new GroupBox(), 5, 50, 600, 140);
            HB = Put(ZB, new CheckBox(), 10, 20, 250, 20);
            EB = Put(ZB, new CheckBox(), 10, 110, 250, 20);
            UB = Put(ZB, new Panel(), 30, 42, 560, 66);
            BB = Put(UB, new RadioButton(), 0, 0, 250, 20);
            SB = Put(UB, new RadioButton(), 0, 22, 250, 20);
            YB = Put(UB, new RadioButton(), 0, 44, 250, 20);
            HN = Put(UB, new Panel(), 260, 0, 300, 20);
            QP.Leave += GX;
            HS.CheckedChanged += OnFilingMethodChanged;
            JS.CheckedChanged += OnSummaryOptionChanged;
            AS.CheckedChanged += OnLocalOptionChanged;
            HB.CheckedChanged += OnSchoolOptionChanged;
            EB.CheckedChanged += OnCountyOptionChanged;
            BB.CheckedChanged += OnTransitOptionChanged;
            SB.CheckedChanged += OnDistrictOptionChanged;
            YB.CheckedChanged += OnCountryOptionChanged;
            KS.CheckedChanged += OnTransmitOptionChanged;
            EN.CheckedChanged += OnFileOptionChanged;

            // Messages, prompts, warnings, errors: filled as each page is entered.
            JP.Enter += FX;
            II.Enter += WX;
            FP.Enter += VC;
            WP.Enter += ZC;
            MY = Put(ZI, new Label(), 10, 10, 600, 60);
            ZI.Enter += UC;

            // The file.
            NI = Put(OV, new TextBox(), 10, 10, 500, 20);
            Put(OV, new Button { Text = "..." }, 515, 9, 30, 22).Click += TC;
            BZ = Put(OV, new TextBox(), 10, 36, 500, 20);
            Put(OV, new Button { Text = "..." }, 515, 35, 30, 22).Click += KC;
            QZ = Put(OV, new TextBox { ReadOnly = true }, 10, 62, 500, 20);
            KY = Put(OV, new TextBox { ReadOnly = true }, 10, 88, 500, 20);
            Put(OV, new Button(), 10, 114, 120, 24).Click += JG;
            Put(OV, new Button(), 140, 114, 120, 24).Click += WG;
            JU = Put(OV, new Button(), 270, 114, 120, 24);
            JU.Click += SM;
            RY = Put(OV, new Label(), 10, 144, 600, 20);
            JY = Put(OV, new Label(), 10, 166, 600, 20);
            PN = Put(OV, new Label(), 10, 188, 600, 20);
            RU = Put(OV, new Label(), 10, 210, 300, 20);
            JB = Put(OV, new Label { Visible = false }, 310, 210, 300, 20);
            FB = Put(OV, new WebBrowser(), 10, 234, 600, 180);
            Put(OV, new Button(), 10, 418, 120, 24).Click += OnPrintSummary;
            Put(OV, new Button(), 140, 418, 120, 24).Click += PrintTaxSummary;
            OV.Enter += YC;

            // The transmission.
            PY = Put(XN, new TextBox { ReadOnly = true }, 10, 10, 600, 20);
            AU = Put(XN, new TextBox { ReadOnly = true }, 10, 36, 600, 20);
            OY = Put(XN, new TextBox { ReadOnly = true }, 10, 62, 600, 20);
            CU = Put(XN, new TextBox { ReadOnly = true }, 10, 88, 600, 20);
            PU = Put(XN, new Label { Visible = false }, 10, 114, 300, 20);
            WZ = Put(XN, new Label { Visible = false }, 310, 114, 300, 20);
            FZ = Put(XN, new Label(), 10, 136, 600, 20);
            VI = Put(XN, new WebBrowser(), 10, 160, 600, 250);
            VI.DocumentCompleted += NX;
            Put(XN, new Button(), 10, 414, 150, 24).Click += OnContinueOnNetFile;
            XN.MouseLeave += OnMouseLeaveBand;

            // The acknowledgements.
            IY = Put(XU, new TextBox { ReadOnly = true }, 10, 10, 600, 20);
            XY = Put(XU, new TextBox(), 10, 36, 500, 20);
            Put(XU, new Button { Text = "..." }, 515, 35, 30, 22).Click += OnBrowseDesktop;
            Put(XU, new Button(), 550, 35, 60, 22).Click += OnClearDesktop;
            BY = Put(XU, new TextBox(), 10, 62, 200, 20);
            BY.TextChanged += OnFormNumberChanged;
            YY = Put(XU, new Button { Enabled = false }, 220, 61, 120, 24);
            YY.Click += OnRetrieveAcknowledgement;
            Put(XU, new Button(), 350, 61, 120, 24).Click += OnRetrieveAcknowledgements;
            GY = Put(XU, new AcknowledgementFiles(), 10, 92, 600, 300);
            CY = new FolderBrowserDialog();

            // A batch: returns picked from the client databases.
            QI = Put(returnsPage, new Panel(), 0, 0, 640, 420);
            HZ = Put(QI, new Panel(), 0, 0, 300, 400);
            KI = Put(HZ, new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }, 0, 0, 300, 21);
            WI = Put(HZ, new ReturnPicker(), 0, 30, 300, 370);
            Put(QI, new Button { Text = ">" }, 305, 150, 30, 24).Click += NC;
            Put(QI, new Button { Text = "<" }, 305, 180, 30, 24).Click += CC;
            EZ = Put(QI, new Panel(), 340, 0, 300, 390);
            RI = Put(EZ, Grid(OJ.V(160416), OJ.V(160531), OJ.V(472555)), 0, 0, 300, 380);
            PS = Put(QI, new Label(), 340, 395, 100, 20);
            returnsPage.Enter += MC;
            KI.SelectedIndexChanged += RC;
            RI.CellDoubleClick += GC;
            HZ.Resize += FC;
            EZ.Resize += WC;
            QI.Resize += OG;

            // A batch: each return checked, then its file made.
            UZ = Put(checkPage, Grid(OJ.V(472978), OJ.V(472991), OJ.V(48511), OJ.V(473004), OJ.V(473027)), 0, 0, 640, 380);
            UZ.Columns.Insert(0, new DataGridViewButtonColumn { Name = OJ.V(473042) });
            PZ = new ImageList(KP);
            for (int i = 0; i < 6; i++)
            {
                PZ.Images.Add(new Bitmap(16, 16));
            }
            Put(checkPage, new Button(), 0, 385, 120, 24).Click += DG;
            checkPage.Enter += SG;
            UZ.CellClick += XG;
            UZ.CellPainting += CG;
            JZ = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            JZ.DoWork += TG;
            JZ.ProgressChanged += KG;
            JZ.RunWorkerCompleted += RG;

            FY = Put(filesPage, new TextBox { ReadOnly = true }, 0, 0, 640, 20);
            UU = Put(filesPage, new TextBox { ReadOnly = true }, 0, 24, 640, 20);
            WY = Put(filesPage, new TextBox { ReadOnly = true }, 0, 48, 640, 20);
            OS = Put(filesPage, new TextBox { ReadOnly = true }, 0, 72, 640, 20);
            GB = Put(filesPage, Grid(OJ.V(472967), OJ.V(54320), OJ.V(484213)), 0, 96, 640, 200);
            BU = Put(filesPage, new WebBrowser(), 0, 300, 640, 90);
            Put(filesPage, new Button(), 0, 395, 120, 24).Click += FG;
            Put(filesPage, new Button(), 130, 395, 120, 24).Click += GG;
            KU = Put(filesPage, new Button(), 260, 395, 120, 24);
            KU.Click += OnStartNetFileUpLoad;
            GB.CellClick += OnClaimsCellClick;

            HI = new SaveFileDialog();
            BE = new TaxFiles();
            RP.WizardPages.AddRange(new WizardPage[] { QP, JP, II, FP, WP, returnsPage, checkPage, filesPage, OV, XN, XU, ZI });
            RP.CancelClick += RX;
            RP.FinishClick += AX;
            RP.CancelClick += (s, e) => ParentForm?.Close();
            RP.FinishClick += (s, e) => ParentForm?.Close();
            Controls.Add(RP);
            Size = new Size(660, 560);
        }

        /// <summary>The taxpayers of one client database (YP), of which the user picks some (MP).</summary>
        private class ReturnPicker : UserControl
        {
            private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };

            public ReturnPicker()
            {
                list.Columns.Add("", 100);
                list.Columns.Add("", 100);
                list.Columns.Add("", 90);
                Controls.Add(list);
            }

            public DbDriverInterface YP
            {
                set
                {
                    list.Items.Clear();
                    if (value == null)
                    {
                        return;
                    }
                    foreach (UserId taxpayer in value.UP(null))
                    {
                        list.Items.Add(new ListViewItem(new string[] { taxpayer.O, taxpayer.P, taxpayer.L.ToString() }) { Tag = taxpayer });
                    }
                }
            }

            public List<UserId> MP
            {
                get
                {
                    List<UserId> selected = new List<UserId>();
                    foreach (ListViewItem item in list.SelectedItems)
                    {
                        selected.Add((UserId)item.Tag);
                    }
                    return selected;
                }
            }

            /// <summary>Takes a taxpayer already in the batch off the list.</summary>
            public void DP(int sin)
            {
                foreach (ListViewItem item in list.Items)
                {
                    if (((UserId)item.Tag).L == sin)
                    {
                        list.Items.Remove(item);
                        return;
                    }
                }
            }
        }

        /// <summary>The client databases a batch can take returns from, by name.</summary>
        private class TaxFiles
        {
            public readonly Hashtable O = new Hashtable();
        }

        /// <summary>The acknowledgement files of the folder BP; GP adds the one just written.</summary>
        private class AcknowledgementFiles : ListBox
        {
            public bool YP { get; set; }

            public string BP
            {
                set
                {
                    Items.Clear();
                    if (Directory.Exists(value))
                    {
                        foreach (string file in Directory.GetFiles(value))
                        {
                            Items.Add(Path.GetFileName(file));
                        }
                    }
                }
            }

            public void GP(string fileName)
            {
                SelectedIndex = Items.Add(fileName);
            }
        }
    }
}
