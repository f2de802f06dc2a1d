/*
 * Builds and sets up YB, a multi-page wizard dialog that works against the current
 * TaxEngineManager state. The constructor runs XT first, then limits date pickers to ranges ending
 * today, gives seven pickers one shared display format, drops page KE when YFI.XP is set, wires
 * text and key-press handlers, puts a TC and an FS control onto two pages, and configures the
 * Finish and Help buttons. Its bool argument is kept in BV and decides whether Finish starts
 * enabled and whether NH may be disabled. The static object arrays and strings are built once for
 * the type, each element coming from an OJ.V call with a fixed key.
 */
namespace A
{
	using System;
	using System.Collections.Specialized;
	using System.Drawing;
	using System.Windows.Forms;
	using ZenleRex.TaxEngine;

	public partial class YB : Form
    {
		/// <summary>
		/// Wizard control that holds the pages. The constructor removes KE from its WizardPages,
		/// sets its tab control background, and sets the state of its Finish and Help buttons.
		/// </summary>
		private Crownwood.Magic.Controls.WizardControl D;
		private Crownwood.Magic.Controls.WizardPage T;
		private Crownwood.Magic.Controls.WizardPage K;
		private Crownwood.Magic.Controls.WizardPage R;
		private Crownwood.Magic.Controls.WizardPage A;
		private Crownwood.Magic.Controls.WizardPage W;
		private Crownwood.Magic.Controls.WizardPage Q;
		private Label OP;
		private Label PP;
		private Label VP;
		private GroupBox IP;
		/// <summary>
		/// ZP and UP share one KeyPress handler, WT.
		/// </summary>
		private TextBox ZP;
		private TextBox UP;
		private Label YP;
		private Label BP;
		private GroupBox NP;
		private GroupBox EP;
		private Label HP;
		private TextBox LP;
		private Label XP;
		private ComboBox GP;
		private Label MP;
		private Label DP;
		private System.ComponentModel.Container TP;
		private Panel KP;
		/// <summary>
		/// RP, AP and JP share one FT KeyPress delegate instance. AP and JP also call RT on
		/// TextChanged, but RP does not, so typing in RP never reaches RT.
		/// </summary>
		private TextBox RP;
		private TextBox AP;
		private TextBox JP;
		/// <summary>
		/// The constructor writes false into FP, IV, SV and YV before any handler is attached.
		/// </summary>
		private bool FP;
		private string WP;
		private string QP;
		private int OV;
		private int PV;
		private bool VV;
		private bool IV;
		private TaxProcessor ZV;
		private TaxProcessor UV;
		private bool YV;
		private bool SV;
		/// <summary>
		/// Copy of the constructor argument O. When true, the Finish button starts disabled, and
		/// the ET.WV check on NH is skipped.
		/// </summary>
		private bool BV;
		private RB NV;
		private Crownwood.Magic.Controls.WizardPage EV;
		private GroupBox HV;
		private TextBox XV;
		private Label CV;
		private TextBox GV;
		private Label MV;
		private ComboBox DV;
		private Label TV;
		private Label KV;
		private Label RV;
		private Label AV;
		private ComboBox JV;
		private Label FV;
		private ComboBox WV;
		private Label QV;
		private Label OI;
		private Label PI;
		private TextBox VI;
		private CheckBox II;
		private Label ZI;
		private Crownwood.Magic.Controls.WizardPage UI;
		private Crownwood.Magic.Controls.WizardPage YI;
		/// <summary>
		/// BI and NI each get one newly created child control in the constructor: a TC on BI and an
		/// FS on NI.
		/// </summary>
		private Crownwood.Magic.Controls.WizardPage BI;
		private Crownwood.Magic.Controls.WizardPage NI;
		private Label EI;
		private GroupBox HI;
		private Label XI;
		private RadioButton CI;
		private RadioButton GI;
		private GroupBox MI;
		private RadioButton DI;
		private RadioButton TI;
		private Label KI;
		private Label RI;
		private ComboBox AI;
		private TextBox JI;
		private TextBox FI;
		private TextBox WI;
		private TextBox QI;
		private TextBox OZ;
		private TextBox PZ;
		private TextBox VZ;
		private TextBox IZ;
		private GroupBox UZ;
		private Label YZ;
		private Label SZ;
		private Label BZ;
		private Label NZ;
		private Label EZ;
		private Label HZ;
		private Label LZ;
		private Label XZ;
		private Label CZ;
		private Label GZ;
		private Label MZ;
		private Label DZ;
		private Crownwood.Magic.Controls.WizardPage TZ;
		private Crownwood.Magic.Controls.WizardPage KZ;
		private Crownwood.Magic.Controls.WizardPage RZ;
		private Crownwood.Magic.Controls.WizardPage AZ;
		private Crownwood.Magic.Controls.WizardPage JZ;
		private Crownwood.Magic.Controls.WizardPage FZ;
		private Crownwood.Magic.Controls.WizardPage WZ;
		private Crownwood.Magic.Controls.WizardPage QZ;
		private Crownwood.Magic.Controls.WizardPage OU;
		private Panel PU;
		private Panel VU;
		private Panel IU;
		private Panel ZU;
		private Panel UU;
		private Panel YU;
		private Panel SU;
		private Crownwood.Magic.Controls.WizardPage BU;
		private GroupBox EU;
		private Label HU;
		private Label LU;
		private Label XU;
		private PictureBox CU;
		private ComboBox GU;
		private Label MU;
		private Label DU;
		private RadioButton TU;
		private RadioButton KU;
		private Label RU;
		private TextBox AU;
		private Label JU;
		private TextBox FU;
		private Crownwood.Magic.Controls.WizardPage WU;
		private Crownwood.Magic.Controls.WizardPage OY;
		private Panel PY;
		private GroupBox VY;
		private TextBox IY;
		private Label ZY;
		private TextBox UY;
		private Label YY;
		private Crownwood.Magic.Controls.WizardPage SY;
		private GroupBox BY;
		private Label NY;
		private CheckBox EY;
		private CheckBox HY;
		private CheckBox LY;
		private Label XY;
		private Crownwood.Magic.Controls.WizardPage CY;
		private GroupBox GY;
		private RadioButton MY;
		private RadioButton DY;
		private Label TY;
		private Label KY;
		private Label RY;
		private Label AY;
		private PictureBox JY;
		private Panel FY;
		private GroupBox WY;
		private GroupBox QY;
		private Label OS;
		private ComboBox PS;
		private Label VS;
		private Crownwood.Magic.Controls.WizardPage IS;
		private GroupBox ZS;
		private CheckBox YS;
		private ComboBox SS;
		private ComboBox BS;
		private Label ES;
		private TextBox HS;
		private Label LS;
		private Label XS;
		private TextBox CS;
		private TextBox GS;
		private TextBox MS;
		private TextBox TS;
		private Label KS;
		private Label RS;
		private TextBox AS;
		private Crownwood.Magic.Controls.WizardPage JS;
		private GroupBox FS;
		private Label WS;
		private Label QS;
		private Label OB;
		private Label PB;
		private Label VB;
		private Crownwood.Magic.Controls.WizardPage u;
		private GroupBox v;
		private Label w;
		private Label x;
		private Label SB;
		private Label BB;
		private Label EB;
		private Label HB;
		private OpenFileDialog XB;
		private Label CB;
		private TextBox GB;
		private TextBox DB;
		private Label TB;
		private Label KB;
		private Crownwood.Magic.Controls.WizardPage RB;
		private Crownwood.Magic.Controls.WizardPage JB;
		private Label FB;
		private Crownwood.Magic.Controls.WizardPage WB;
		private Label QB;
		private RadioButton PN;
		private RadioButton VN;
		private Label IN;
		private GroupBox ZN;
		private Crownwood.Magic.Controls.WizardPage UN;
		private Panel YN;
		private TextBox EN;
		private TextBox HN;
		private Label XN;
		private Label CN;
		private CheckedListBox GN;
		private TabControl MN;
		private TabPage DN;
		private TabPage TN;
		private CheckedListBox KN;
		private Crownwood.Magic.Controls.WizardPage RN;
		private Crownwood.Magic.Controls.WizardPage AN;
		private Crownwood.Magic.Controls.WizardPage JN;
		private Panel FN;
		private Panel WN;
		private Panel QN;
		private Crownwood.Magic.Controls.WizardPage VE;
		private Panel IE;
		private GroupBox ZE;
		private TextBox UE;
		private Label YE;
		private TextBox SE;
		private Label BE;
		private GroupBox NE;
		private Crownwood.Magic.Controls.WizardPage EE;
		private GroupBox HE;
		private DateTimePicker XE;
		private DateTimePicker CE;
		private CheckBox GE;
		private CheckBox ME;
		private TextBox DE;
		private Label TE;
		/// <summary>
		/// Taken out of D.WizardPages whenever YFI.XP is true, so code that refers to KE must not
		/// assume it is still one of the wizard's pages.
		/// </summary>
		private Crownwood.Magic.Controls.WizardPage KE;
		private GroupBox RE;
		private CheckBox AE;
		private CheckBox JE;
		private GroupBox FE;
		private CheckBox WE;
		private RadioButton QE;
		private GroupBox OH;
		private DateTimePicker PH;
		private TextBox VH;
		private Label IH;
		private Label ZH;
		private PictureBox UH;
		private GroupBox YH;
		private CheckBox SH;
		private Label BH;
		/// <summary>
		/// Disabled only when the constructor argument is false and ET.WV is true. In every other
		/// case its Enabled state is left as it was.
		/// </summary>
		private ComboBox NH;
		private GroupBox EH;
		private Label HH;
		private Label XH;
		private Label CH;
		private Crownwood.Magic.Controls.WizardPage GH;
		private GroupBox MH;
		private CheckBox DH;
		private CheckBox TH;
		private CheckBox KH;
		private CheckBox RH;
		private CheckBox AH;
		private CheckBox JH;
		private AH FH;
		private Label WH;
		private Label QH;
		private Label OL;
		private GroupBox PL;
		private GroupBox VL;
		private Label IL;
		private Label ZL;
		private Button UL;
		private Button YL;
		private Label SL;
		private Crownwood.Magic.Controls.WizardPage BL;
		private Crownwood.Magic.Controls.WizardPage EL;
		private Crownwood.Magic.Controls.WizardPage HL;
		private Crownwood.Magic.Controls.WizardPage XL;
		private Crownwood.Magic.Controls.WizardPage GL;
		private Crownwood.Magic.Controls.WizardPage ML;
		private Crownwood.Magic.Controls.WizardPage DL;
		private Crownwood.Magic.Controls.WizardPage TL;
		private Panel KL;
		private Panel RL;
		private Panel JL;
		private Panel FL;
		private Panel WL;
		private Panel QL;
		private Panel OX;
		private Panel PX;
		private HelpProvider VX;
		private TextBox IX;
		private TextBox ZX;
		private Label UX;
		private Label YX;
		private TextBox SX;
		private Label BX;
		private Crownwood.Magic.Controls.WizardPage NX;
		private Panel EX;
		private Label HX;
		private Crownwood.Magic.Controls.GlassButton LX;
		private CheckBox XX;
		private CheckBox CX;
		private RadioButton GX;
		private RadioButton MX;
		private Label DX;
		/// <summary>
		/// Accepts dates from January 1 of TaxEngineManager.P through today, and uses the same
		/// custom format as the other six pickers.
		/// </summary>
		private DateTimePicker TX;
		private CheckBox KX;
		private Label RX;
		private Label AX;
		private LinkLabel JX;
		private Crownwood.Magic.Controls.WizardPage FX;
		private Panel WX;
		private GroupBox QX;
		private Label OC;
		private Label VC;
		private Label ZC;
		private Label UC;
		private TextBox YC;
		private TextBox SC;
		private GroupBox NC;
		private CheckBox EC;
		private DateTimePicker HC;
		private CheckBox XC;
		private GroupBox CC;
		private Label GC;
		private CheckBox MC;
		private Label DC;
		private Label TC;
		private CheckBox KC;
		private Label RC;
		private Label JC;
		private TextBox FC;
		private TextBox WC;
		private Crownwood.Magic.Controls.WizardPage OG;
		private GroupBox PG;
		private TextBox VG;
		private Label IG;
		private DateTimePicker YG;
		private Label SG;
		private CheckBox BG;
		private GroupBox NG;
		private CheckBox EG;
		/// <summary>
		/// Only an upper bound of today is set here; the constructor gives HG no minimum.
		/// </summary>
		private DateTimePicker HG;
		private Label XG;
		private Label CG;
		private Label GG;
		private Label MG;
		private CheckBox DG;
		private Label TG;
		private CheckBox KG;
		private Label RG;
		private Crownwood.Magic.Controls.GlassButton AG;
		private TextBox JG;
		private GroupBox FG;
		private Label WG;
		private Label QG;
		private RadioButton OM;
		private RadioButton PM;
		private Label VM;
		private PictureBox IM;
		private Label ZM;
		private LinkLabel UM;
		private Crownwood.Magic.Controls.WizardPage YM;
		private Panel SM;
		private CheckBox BM;
		private GroupBox NM;
		private OX EM;
		private CheckBox HM;
		private CheckBox LM;
		private CheckBox XM;
		private CheckBox CM;
		private Panel GM;
		private bool DM;
		private bool TM;
		private bool KM;
		private bool RM;
		private bool AM;
		private bool JM;
		private bool FM;
		private uint WM;
		private bool QM;
		/// <summary>
		/// Created empty as one of the last constructor steps, so it is still null while the
		/// earlier steps run.
		/// </summary>
		private StringCollection OD;
		private QY PD;
		private bool VD;
		private bool ZD;
		private bool UD;
		private bool SD;
		private bool BD;
		private bool ND;
		private bool ED;
		private bool HD;
		private bool XD;
		private bool CD;
		private bool GD;
		private bool MD;
		private bool DD;
		private bool TD;
		private bool KD;
		private bool RD;
		private AU AD;
		private int JD;
		private bool IT;

		/// <summary>
		/// O is stored in BV. Passing true starts the wizard with Finish disabled. Passing false
		/// enables Finish and lets NH be disabled when ET.WV holds.
		/// </summary>
		public YB(bool O)
		{
			// The lines below use control fields such as HG, TX, D and AP, and none of them is
			// assigned anywhere else in this constructor. XT must therefore run first, or those
			// uses throw NullReferenceException.
			XT();
			// Keeps the dialog off the taskbar, so it does not get a taskbar button of its own.
			base.ShowInTaskbar = false;
			// MaxDate is set before MinDate on TX. The DateTimePicker MinDate setter throws
			// ArgumentOutOfRangeException when the value is later than MaxDate, so January 1 of
			// year TaxEngineManager.P must not be after today.
			this.HG.MaxDate = DateTime.Today;
			this.TX.MaxDate = DateTime.Today;
			// TX accepts dates from January 1 of year TaxEngineManager.P through today. A current value outside
			// that range is pulled to the nearest bound.
			this.TX.MinDate = new DateTime(TaxEngineManager.P, 1, 1);
			// The format string is looked up once and shared by all seven pickers.
			string dateFormat = OJ.V(365926);
			// Each of these seven pickers switches to Custom format, because CustomFormat only
			// affects display when Format is Custom.
			foreach (DateTimePicker picker in new DateTimePicker[] { this.TX, this.XE, this.CE, this.PH, this.HC, this.YG, this.HG })
			{
				picker.Format = DateTimePickerFormat.Custom;
				picker.CustomFormat = dateFormat;
			}
			// KE is removed before the button and handler setup, so that setup never touches the
			// removed page.
			if (YFI.XP)
			{
				this.D.WizardPages.Remove(this.KE);
			}
			// Forces the wizard's tab strip to the standard control colour.
			this.D.TabControl.BackColor = SystemColors.Control;
			this.IV = false;
			this.SV = false;
			this.FP = false;
			this.BV = O;
			// AP and JP share the RT handler, so an edit to either box runs the same logic.
			this.AP.TextChanged += new System.EventHandler(this.RT);
			this.JP.TextChanged += new System.EventHandler(this.RT);
			base.Closing += new System.ComponentModel.CancelEventHandler(this.YF);
			// One delegate instance serves three text boxes. FT cannot tell them apart except
			// through its sender argument.
			KeyPressEventHandler value = new KeyPressEventHandler(this.FT);
			this.RP.KeyPress += value;
			this.AP.KeyPress += value;
			this.JP.KeyPress += value;
			KeyPressEventHandler value2 = new KeyPressEventHandler(this.WT);
			this.ZP.KeyPress += value2;
			this.UP.KeyPress += value2;
			// The TC and FS instances are created here and owned by their pages from now on. Each
			// new YB gets its own pair.
			this.BI.Controls.Add(new TC());
			this.NI.Controls.Add(new FS());
			// Example: new YB(true) sets Finish to Status.No, and new YB(false) sets it to
			// Status.Yes. No other line in the constructor changes it.
			if (this.BV)
			{
				this.D.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.No;
			}
			else
			{
				this.D.EnableFinishButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
			}
			this.YV = false;
			// Both conditions must hold: O false and ET.WV true. With O true, ET is not read at
			// this point.
			if (!O)
			{
				if (ET.WV)
				{
					this.NH.Enabled = false;
				}
			}
			// Any exception while measuring the screen is swallowed, so the constructor still
			// completes and the form keeps its current size and location.
			try
			{
				// Screen.FromControl returns the display holding the largest part of the form.
				// WorkingArea leaves out the taskbar and docked bars.
				Rectangle rectangle = Screen.FromControl(this).WorkingArea;
				if (base.Size.Height > rectangle.Height)
				{
					// Only height is adjusted, and only when it is strictly greater than the
					// working area. Example: working area 1040 high and form 1100 high gives a new
					// height of 1020, width unchanged, and the form moved to the working area's
					// top-left corner. A form exactly 1040 high is left alone.
					base.Size = new Size(base.Width, rectangle.Height - 20);
					base.Location = new Point(rectangle.X, rectangle.Y);
				}
			}
			catch (System.Exception)
			{
			}
			this.OD = new StringCollection();
			this.D.EnableHelpButton = Crownwood.Magic.Controls.WizardControl.Status.Yes;
			// The Help button is enabled first and then hooked to HelpButtonClick. Without the
			// handler, clicking it would do nothing here.
			this.D.HelpButton.Click += new System.EventHandler(this.HelpButtonClick);
		}

		/// <summary>
		/// Reads CurrentState on every access with no caching, so each use of ET sees whatever
		/// CurrentState returns at that moment.
		/// </summary>
		private TaxEngineManager ET
		{
			get { return CurrentState; }
		}

		/// <summary>
		/// Field initializers run before the constructor body, so YD is already true when XT is
		/// called.
		/// </summary>
		private bool YD = true;

		/// <summary>
		/// Six internal static arrays, readable from elsewhere in the assembly, that come in
		/// equal-length pairs: O and P have 16 entries, V and Z have 10, and U and S have 12. Each
		/// element is the result of one OJ.V call, and all of them are evaluated once during type
		/// initialization.
		/// </summary>
		internal static object[] O = new object[]
		{
			OJ.V(365947),
			OJ.V(366036),
			OJ.V(366153),
			OJ.V(366222),
			OJ.V(366352),
			OJ.V(366467),
			OJ.V(366528),
			OJ.V(366591),
			OJ.V(366727),
			OJ.V(366822),
			OJ.V(366917),
			OJ.V(367016),
			OJ.V(367085),
			OJ.V(367142),
			OJ.V(367229),
			OJ.V(367348)
		}, P = new object[]
		{
			OJ.V(367425),
			OJ.V(367552),
			OJ.V(367677),
			OJ.V(367744),
			OJ.V(367851),
			OJ.V(367985),
			OJ.V(368054),
			OJ.V(368137),
			OJ.V(368289),
			OJ.V(368423),
			OJ.V(368520),
			OJ.V(368641),
			OJ.V(368710),
			OJ.V(368765),
			OJ.V(368840),
			OJ.V(369028)
		}, V = new object[]
		{
			OJ.V(369129),
			OJ.V(369194),
			OJ.V(369263),
			OJ.V(369308),
			OJ.V(369347),
			OJ.V(369406),
			OJ.V(369477),
			OJ.V(369514),
			OJ.V(369573),
			OJ.V(369705)
		}, Z = new object[]
		{
			OJ.V(369784),
			OJ.V(369863),
			OJ.V(369932),
			OJ.V(369983),
			OJ.V(370024),
			OJ.V(370085),
			OJ.V(370172),
			OJ.V(370221),
			OJ.V(370278),
			OJ.V(370412)
		}, U = new object[]
		{
			OJ.V(11845),
			OJ.V(11860),
			OJ.V(11877),
			OJ.V(11888),
			OJ.V(11899),
			OJ.V(11906),
			OJ.V(11915),
			OJ.V(11924),
			OJ.V(11937),
			OJ.V(11956),
			OJ.V(11971),
			OJ.V(11988)
		}, S = new object[]
		{
			OJ.V(12005),
			OJ.V(12020),
			OJ.V(12035),
			OJ.V(12044),
			OJ.V(12055),
			OJ.V(12062),
			OJ.V(12071),
			OJ.V(12086),
			OJ.V(12095),
			OJ.V(12114),
			OJ.V(12129),
			OJ.V(12146)
		};

		/// <summary>
		/// B and N have 13 entries each and share seven keys. Those shared keys appear in the same
		/// relative order, first and last included. L and C have 6 entries each. All four arrays
		/// are private to YB.
		/// </summary>
		private static object[] B = new object[]
		{
			OJ.V(58661),
			OJ.V(58676),
			OJ.V(59061),
			OJ.V(58986),
			OJ.V(58750),
			OJ.V(58932),
			OJ.V(59103),
			OJ.V(59208),
			OJ.V(58646),
			OJ.V(58848),
			OJ.V(59048),
			OJ.V(59078),
			OJ.V(59197)
		}, N = new object[]
		{
			OJ.V(58661),
			OJ.V(58709),
			OJ.V(58889),
			OJ.V(59061),
			OJ.V(59013),
			OJ.V(58955),
			OJ.V(59208),
			OJ.V(58646),
			OJ.V(59048),
			OJ.V(59078),
			OJ.V(58801),
			OJ.V(59146),
			OJ.V(59197)
		}, L = new object[]
		{
			OJ.V(370515),
			OJ.V(370530),
			OJ.V(370565),
			OJ.V(370580),
			OJ.V(370597),
			OJ.V(370616)
		}, C = new object[]
		{
			OJ.V(370629),
			OJ.V(370646),
			OJ.V(370679),
			OJ.V(370704),
			OJ.V(370725),
			OJ.V(370744)
		};

		/// <summary>
		/// Captured once during type initialization and shared by every YB instance.
		/// </summary>
		private static Color M = SystemColors.Window;

		/// <summary>
		/// FD, WD, QD and VT are each filled from one OJ.V key during type initialization, in the
		/// order they are declared.
		/// </summary>
		private static string FD = OJ.V(370767);

		private static string WD = OJ.V(370892);

		private static string QD = OJ.V(371030);

		private static string VT = OJ.V(371174);
	}
}
