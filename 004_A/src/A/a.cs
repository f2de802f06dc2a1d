/*
 * Builds and drives the main window of a tax-return program: the constructor titles and sizes the
 * form, loads embedded images, builds the menus, restores stored settings, wires handlers to
 * events from the start page and from static sources, and runs start-up checks. Returns are
 * created, opened and closed by handlers subscribed to global::A.YH: HY runs a wizard and then
 * loads the new return, LY loads an existing one, and EY closes one. These handlers mostly reach
 * the current return through OY, which reads YFI.NV, and share UP, DP, A, JP, AP and HP. TP gates
 * the layout: XY swaps the start tabs for the editing tabs only while TP is true and clears it,
 * and CY restores the start tabs and sets TP again.
 */
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    public partial class a : Form, IFormLinkDriver, ITaxReturnsMgr
    {
        private static bool O;
        private static bool P;
        private bool V;
        public static bool Z;
        public static bool U;
        public static bool S;
        private static bool B;
        private static bool N;
        private static bool L;
        private static bool C;
        private static string M;
        /// <summary>
        /// Set once in the constructor from Factorial(margin) minus margin, with margin fixed at 4.
        /// </summary>
        private int D;
        private TaxProcessor A;
        /// <summary>
        /// Sized in the constructor to 13 slots when LM.TP is set and 12 otherwise.
        /// </summary>
        private OX[] W;
        private ToolStripMenuItem Q;
        private int OP;
        private int PP;
        private bool VP;
        private string IP;
        private SeriousBit.Licensing.SerialsManager ZP;
        private int UP;
        private OX YP;
        private OX BP;
        private OX NP;
        private QY EP;
        private Crownwood.Magic.Docking.DockingManager LP;
        private SeriousBit.Licensing.UsageBomb XP;
        /// <summary>
        /// Starts true and is cleared only when ApplicationStorage.PP throws. HY reads it together
        /// with XP to decide whether the trial tests apply.
        /// </summary>
        private bool GP;
        private float MP;
        private XL DP;
        /// <summary>
        /// True while the start layout is showing. XY acts only when it is true and clears it, and
        /// CY sets it again, so the editing layout is built once per open session.
        /// </summary>
        private bool TP;
        /// <summary>
        /// Compared in HY against the limit from WB(); reaching the limit stops a new return from
        /// being created.
        /// </summary>
        private int KP;
        private CG RP;
        private EP AP;
        private Q JP;
        private MenuStrip FP;
        private ToolStripMenuItem[] WP;
        private ToolStripMenuItem QP;
        private ToolStripMenuItem OV;
        private ToolStripMenuItem PV;
        private ToolStripMenuItem VV;
        private ToolStripMenuItem IV;
        private StatusBar ZV;
        private Crownwood.Magic.Controls.TabControl UV;
        private Crownwood.Magic.Controls.TabPage YV;
        private Crownwood.Magic.Controls.TabPage SV;
        private Crownwood.Magic.Controls.TabPage BV;
        private Crownwood.Magic.Controls.TabPage NV;
        private Crownwood.Magic.Controls.TabbedGroups EV;
        private Crownwood.Magic.Controls.TabbedGroups HV;
        private Crownwood.Magic.Controls.TabbedGroups XV;
        private MainMenu CV;
        private ImageList GV;
        private SaveFileDialog MV;
        private OpenFileDialog DV;
        private System.Windows.Forms.Timer TV;
        private ZX KV;
        private GroupBox RV;
        private Crownwood.Magic.Controls.TabPage AV;
        private Crownwood.Magic.Controls.TabPage JV;
        private Crownwood.Magic.Controls.TabPage FV;
        private CheckBox WV;
        private GroupBox QV;
        private System.Windows.Forms.TabControl OI;
        private System.Windows.Forms.TabPage PI;
        private SplitContainer VI;
        private RichTextBox II;
        private System.ComponentModel.IContainer ZI;
        private ToolStripItem[] BI;
        private ToolStripItem[] NI;
        private StringCollection EI;

        private Pen T = new Pen(Color.Yellow);
        private SolidBrush K = new SolidBrush(Color.Yellow);
        /// <summary>
        /// Three brushes, filled in the constructor with blue, green and pink.
        /// </summary>
        private SolidBrush[] R = new SolidBrush[3];
        /// <summary>
        /// Starts empty, is reset to empty when the last return is closed in EY, and is set to null
        /// once HY has loaded a new return.
        /// </summary>
        private string HP = "";

        /// <summary>
        /// Runs the whole start-up in order: state and images first, then window size, event
        /// wiring, stored settings, menus, licensing objects, font and date checks, and finally the
        /// background update check and the process scan.
        /// </summary>
        public a(string[] args)
        {
            // YFI.B is set from FE before anything reads it, because later messages choose their
            // text by comparing YFI.B with TaxFormLanguage.English.
            YFI.B = FE;
            // RP must exist before PY runs, because PY takes the menu background from
            // RP.C.Images[12].
            RP = new CG();
            VE();

            PY();


            // The title prefix depends on LM.TP. EY and HY use the same choice when they reset or
            // extend the title.
            if (LM.TP)
                Text = OJ.V(48268) + TaxEngineManager.V;
            else
                Text = OJ.V(23484) + TaxEngineManager.V;

            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream iconStream;
            string assemblyName = assembly.GetName().Name;
            // The icon resource name is the assembly name plus a fixed suffix. If the resource is
            // missing, the stream is null and building the Icon fails here.
            iconStream = assembly.GetManifestResourceStream(assemblyName + OJ.V(74650));
            Icon = new Icon(iconStream);

            Rectangle workingArea = default(Rectangle);
            workingArea = Screen.FromControl(this).WorkingArea;


            // The values stored under these five keys are appended in this order at the loop
            // below, giving the single serial string passed to the SerialsManager.
            string[] serialKeys = new string[] { OJ.V(74679), OJ.V(74692), OJ.V(74705), OJ.V(74718), OJ.V(74731) };

            int margin = 4;

            int width = this.Size.Width;
            int height = this.Size.Height;

            // A form wider than the working area is cut to that width and pinned to the left edge.
            // Otherwise it is centred: with a 1920-pixel working area and a 1200-pixel form, Left
            // becomes (1920 - 1200) / 2 = 360.
            if (width > workingArea.Width)
            {
                width = workingArea.Width;
                Left = 0;
            }
            else
                Left = (workingArea.Width - width) / 2;
            // The height is only capped, and Top is always the top of the working area.
            if (height > workingArea.Height) height = workingArea.Height;

            Top = workingArea.Top;

            D = (int)Factorial(margin) - margin;

            Size = new Size(width, height);
            this.Closing += (o, e) => this.EH(o, e);

            R[0] = new SolidBrush(Color.Blue);
            R[1] = new SolidBrush(Color.Green);
            R[2] = new SolidBrush(Color.Pink);

            // Drawing of status bar items is routed to SH.
            ZV.DrawItem += (o, e) => SH(o, e);

            WP = new System.Windows.Forms.ToolStripMenuItem[10];
            if (LM.TP)
                W = new OX[13];
            else
                W = new OX[12];

            ApplicationStorage.KP(OJ.V(74742));
            VP = false;

            // The start page is built on the current manager and LM.ZP is hooked to BY, which
            // later swaps the first menu's drop-down between BI and NI.
            LM startPage = new LM(YFI.NV);
            LM.ZP += new LM.UM(BY);
            UV.TabPages.Clear();

            // When LM.AP gives a control, it goes into FV and the start layout shows AV and FV.
            // Otherwise the start layout shows only AV.
            Control extraPage = LM.AP;

            // The lower panel holding II stays hidden until XY shows it, and CY hides it again.
            VI.Panel2Collapsed = true;
            if (extraPage != null)
            {
                FV.Dock = DockStyle.Fill;
                FV.Controls.Add(extraPage);
                UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { AV, FV });
            }
            else
                UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { AV });

            YFI.K += FB;
            YFI.A += CU;
            YFI.Q += UH;

            global::A.JS.O += YY;
            global::A.JS.P += SY;

            Graphics graphics = CreateGraphics();
            // OP and PP are 8.5 and 11 inches converted to pixels at the screen DPI. At 96 DPI
            // they are 816 and 1056, and any other horizontal DPI shows a warning through CU.
            OP = (int)(8.5 * graphics.DpiX);
            PP = (int)(11f * graphics.DpiY);
            MP = 1f;
            if ((graphics != null) && (96 != (int)graphics.DpiX))
                CU(this, OJ.V(74815), OJ.V(75217), TaxEngineSeverity.Warning);


            IP = ApplicationStorage.InstallDir + OJ.V(75701);

            AV.Controls.Add(startPage);
            startPage.YP += IH;
            startPage.BP += VH;
            startPage.NP += PH;
            startPage.EP += YH;
            startPage.HP += DH;
            startPage.LP += NY;

            // YH drives the return life cycle: O opens an existing return (LY), V creates a new
            // one (HY) and P closes one (EY).
            global::A.YH.O += LY;
            global::A.YH.V += HY;
            global::A.YH.P += EY;

            try
            {
                // WU defaults to 100 and takes the stored value only when that value parses as an
                // int. A stored "125" gives 125, while "abc", an empty value or an exception
                // leaves 100.
                WU = 100;
                string savedValue = ApplicationStorage.W(OJ.V(65990));
                if ((savedValue != null) && (savedValue.Length > 0))
                {
                    int parsedValue = 100;
                    if (int.TryParse(savedValue, out parsedValue))
                        WU = parsedValue;
                }
            }
            catch (Exception)
            {
            }

            // GY fills FP.Items, so it has to run before BY is ever raised, because BY rewrites
            // the drop-down of FP.Items[0].
            GY();
            // Setting TP here lets the first call to XY build the editing layout.
            TP = true;
            string serialData = "";
            for (int i = 0; i < serialKeys.Length; i++)
                serialData += ApplicationStorage.R(serialKeys[i]);
            ZP = new SeriousBit.Licensing.SerialsManager(OJ.V(75730), serialData);
            ZP.PublicKey = OJ.V(75767);
            // GP starts true and XP comes from ApplicationStorage.PP. If PP throws, XP is null and
            // GP false, and HY then applies only the count limit.
            GP = true;
            try
            {
                XP = ApplicationStorage.PP(ZP);
            }
            catch (Exception)
            {
                XP = null;
                GP = false;
            }

            NV.AutoScroll = true;

            EP = new QY(OY, NV);

            MY(false);
            try
            {
                // Builds and disposes a test font in the family also used by VY and XY. An unknown
                // family makes the FontFamily constructor throw, and the catch reports it with the
                // exception text.
                System.Drawing.Font testFont = new System.Drawing.Font(new System.Drawing.FontFamily(OJ.V(10286)), 10.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
                testFont.Dispose();
            }
            catch (System.Exception fontError)
            {
                CU(this, OJ.V(75862) + fontError.Message, OJ.V(76252) + fontError.Message, TaxEngineSeverity.Error);
            }
            try
            {
                // TaxFormProcessor.B must hold day at 0-1, month at 3-4 and year at 6-9. If it is malformed or
                // unparsable, the catch skips the check. A current time earlier than that date
                // shows the error.
                string day = TaxFormProcessor.B.Substring(0, 2);
                string month = TaxFormProcessor.B.Substring(3, 2);
                string year = TaxFormProcessor.B.Substring(6, 4);
                if (DateTime.Now < new DateTime(Convert.ToInt32(year), Convert.ToInt32(month), Convert.ToInt32(day)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                        MessageBox.Show(OJ.V(76604), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    else
                        MessageBox.Show(OJ.V(76890), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception)
            {
            }
            // M becomes the folder of the running executable plus a fixed suffix. If the path has
            // no backslash after its first character, M keeps its earlier value, null on the first
            // run, and only the suffix is appended.
            Process currentProcess = Process.GetCurrentProcess();
            ProcessModule mainModule = currentProcess.MainModule;
            int separatorIndex;
            separatorIndex = mainModule.FileName.LastIndexOf('\\');
            if (separatorIndex > 0)
                M = mainModule.FileName.Substring(0, separatorIndex);
            M += OJ.V(77226);
            // When O is set, passing day 5 of month 3 in year TaxEngineManager.P + 1 shows the warning and then
            // calls VL.
            if (O)
                if (System.DateTime.Now > new System.DateTime(Convert.ToInt32(TaxEngineManager.P + 1), Convert.ToInt32(3), Convert.ToInt32(5)))
                {
                    if (YFI.B == TaxFormLanguage.English)
                        MessageBox.Show(OJ.V(77271), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    else
                        MessageBox.Show(OJ.V(77791), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    VL(null, null);

                }
            try
            {
                // UY is async void, so the task finishes at UY's first incomplete await. Its own
                // try/catch handles later failures.
                System.Threading.Tasks.Task updateTask = new System.Threading.Tasks.Task(() => UY());
                updateTask.Start();
            }
            catch (Exception)
            {

            }
            try
            {
                // Anything IY throws while listing processes is swallowed, so start-up goes on.
                IY();
            }
            catch (System.Exception)
            {
            }
            // JU always returns false, so only the other three flags can show this message.
            if (ApplicationStorage.IsForCRAEnabled || TaxProcessor.RUP || JU || global::A.XH.UP)
                MessageBox.Show(OJ.V(78405), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
  

        }

        private static bool JU { get { return false; } }

        /// <summary>
        /// Reads and writes YFI.B directly, and the constructor sets that value first thing.
        /// </summary>
        public static TaxFormLanguage FU { get { return YFI.B; } set { YFI.B = value; } }

        /// <summary>
        /// Sets stretched background images: the menu strip takes image 12 from RP's image list,
        /// and KV takes an image read from an embedded resource.
        /// </summary>
        private void PY()
        {
            FP.BackgroundImage = RP.C.Images[12];
            FP.BackgroundImageLayout = ImageLayout.Stretch;
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream imageStream;
            string assemblyName = assembly.GetName().Name;
            imageStream = assembly.GetManifestResourceStream(assemblyName + OJ.V(47058));
            KV.BackgroundImage = Image.FromStream(imageStream);
            KV.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Rewrites II as a report. An empty collection gives one blue bold line built from message
        /// 53. Otherwise it gives a heading, red when isError is true and blue when it is false,
        /// followed by one black bulleted line per item. Any exception is swallowed, leaving
        /// whatever text had been written.
        /// </summary>
        private void VY(StringCollection items, bool isError)
        {
            try
            {
                II.Clear();
                II.BulletIndent = 15;
                if (items.Count == 0)
                {
                    II.SelectionColor = Color.Blue;
                    II.SelectionFont = new System.Drawing.Font(OJ.V(10286), 9f, FontStyle.Bold);
                    II.SelectedText += OJ.V(47093) + TaxEngineNLS.L((MSGID)53);
                    return;
                }
                II.SelectionFont = new System.Drawing.Font(OJ.V(10286), 9f, FontStyle.Bold);
                if (isError)
                {
                    II.SelectionColor = Color.Red;
                    // When LM.TP is set, two text replacements are applied to the error heading
                    // before it is shown.
                    if (LM.TP)
                        II.SelectedText += TaxEngineNLS.L((MSGID)466).Replace(OJ.V(41602), OJ.V(47096)).Replace(OJ.V(47107), OJ.V(47124));
                    else
                        II.SelectedText += TaxEngineNLS.L((MSGID)466);
                }
                else
                {
                    II.SelectionColor = Color.Blue;
                    II.SelectedText += TaxEngineNLS.L((MSGID)467);
                }
                System.Drawing.Font itemFont = new System.Drawing.Font(OJ.V(10286), 9f, FontStyle.Regular);
                II.SelectionColor = Color.Black;
                // Bullets are switched on just for the item lines and switched off after them, so
                // text added to II later is not bulleted.
                II.SelectionBullet = true;
                foreach (string item in items)
                {
                    II.SelectionFont = itemFont;
                    II.SelectedText += item + OJ.V(47093);
                }
                II.SelectionBullet = false;
            }
            catch (Exception)
            {
            }
        }


        #region Check Update

        /// <summary>
        /// Storage key that UY writes Yes under.
        /// </summary>
        private const string UI = "CheckVerUpdatesEnt";
        private const string YI = "http://www.updates.example/ver17/CheckVerUpdatesEnt.txt";

        /// <summary>
        /// The update check, as 005 makes it: a reply of 30 characters or more from the update
        /// address (the VersionUrl setting, YI when unset) stores Yes under UI. Failures are ignored.
        /// </summary>
        private async void UY()
        {
            try
            {
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                using (System.Net.Http.HttpResponseMessage response = await client.GetAsync(ApplicationStorage.GetProperty("VersionUrl") ?? YI))
                {
                    string reply = await response.Content.ReadAsStringAsync();
                    // A shorter reply writes nothing, so a Yes stored on an earlier run is kept.
                    if (reply != null && reply.Length >= 30)
                        ApplicationStorage.SetProperty(UI, "Yes");
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lists all running processes and, at the first one whose name contains the given text,
        /// shows one information message in the current language and stops.
        /// </summary>
        public void IY()
        {
            Boolean isDefaultLanguage = YFI.B == TaxFormLanguage.English;
            Process[] processes = System.Diagnostics.Process.GetProcesses();
            foreach (var process in processes)
            {
                if (process.ProcessName.Contains(OJ.V(47131)))
                {

                    MessageBox.Show(this, (isDefaultLanguage) ? OJ.V(47704) : OJ.V(47160), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }
        }

        #endregion

        /// <summary>
        /// Shows IG modally for the given rows and disposes it after it closes. It is subscribed to
        /// JS.O, and SY does the same for JS.P with a selected index.
        /// </summary>
        private void YY(string[,] rows)
        {
            IG dialog = new IG(rows);
            dialog.ShowDialog(this);
            dialog.Dispose();

        }

        private void SY(string[,] rows, int selectedIndex)
        {
            IG dialog = new IG(rows, selectedIndex);
            dialog.ShowDialog(this);
            dialog.Dispose();
        }

        #region Open/Close

        /// <summary>
        /// Each use reads YFI.NV afresh, so after YFI.TV or PZ calls OY refers to whatever YFI.NV
        /// holds at that point.
        /// </summary>
        TaxEngineManager OY { get { return YFI.NV; } }

        /// <summary>
        /// Raised through LM.ZP. It replaces the drop-down of the first menu strip item, which GY
        /// puts first, with BI when useFirstSet is true and with NI otherwise.
        /// </summary>
        private void BY(bool useFirstSet)
        {
            ToolStripMenuItem firstMenu = FP.Items[0] as ToolStripMenuItem;
            firstMenu.DropDownItems.Clear();
            if (useFirstSet)
                firstMenu.DropDownItems.AddRange(BI);
            else
                firstMenu.DropDownItems.AddRange(NI);
            MY(false);
        }

        /// <summary>
        /// Raised by the start page's LP event; it switches UV to the JV page.
        /// </summary>
        private void NY(object sender)
        {
            UV.SelectedTab = JV;
        }

        /// <summary>
        /// Forwards to JQY.WU. The constructor loads it from storage with a default of 100.
        /// </summary>
        public int WU { get { return JQY.WU; } set { JQY.WU = value; } }

        /// <summary>
        /// Does nothing when OY.OZ() is 0, when YFI.DV finds no return for the id, or when DP is
        /// null. Otherwise it calls WI on the return and removes the id from DP. If DP then has no
        /// entries, the window goes back to the start layout through CY and the title loses its
        /// return name; if entries remain, DP.PP(0) is called. Exceptions are swallowed and the
        /// cursor is always reset.
        /// </summary>
        private void EY(DbDriverInterface owner, int returnId)
        {
            if (OY.OZ() == 0)
                return;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                TaxEngineManager closedReturn = YFI.DV(returnId);
                if (closedReturn == null)
                    return;

                closedReturn.WI();
                if (DP == null)
                    return;

                DP.GP(returnId);
                if (DP.OP == 0)
                {
                    Crownwood.Magic.Controls.TabControl.ThemeColor = Color.LightSkyBlue;
                    CY();
                    if (LM.TP)
                        Text = OJ.V(48268) + TaxEngineManager.V;
                    else
                        Text = OJ.V(23484) + TaxEngineManager.V;

                    HP = "";

                    if (JP != null)
                        JP.BY();
                    if (AP != null)
                        ((Q)AP).BY();
                    JP = null;
                    AP = null;
                }
                else
                {
                    DP.PP(0);

                }

            }
            catch (Exception)
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        private void HY(DbDriverInterface owner)
        {
            // Limit check: if WB() returns 5 and KP is already 5, the message shows "5" and no
            // wizard opens. The trial tests are guarded by GP, and with GP true and XP null the
            // whole check is skipped.
            int maxReturns = WB();
            if (!GP || XP != null)
            {
                if ((this.KP >= maxReturns) || (GP && !XP.IsTrialActive || GP && XP.IsHacked))
                {
                    string limit = Convert.ToString(maxReturns);
                    CU(this, OJ.V(48311) + limit + OJ.V(48388), OJ.V(48413) + limit + OJ.V(48484), (TaxEngineSeverity)2);

                    return;
                }
            }


            // The id and number of the return open now are saved, so they can be restored if the
            // wizard ends with LT set.
            int previousId = -1;
            int previousReturnId = 0;
            if (OY.OZ() != 0)
            {
                previousId = UP;
                previousReturnId = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));
            }



            UP = YFI.BV(true).AP;
            YB wizard = new YB(true);
            DialogResult result = wizard.ShowDialog(this);
            // With LT set, OY.WI() is called, the earlier return is selected again through PZ, UP
            // is put back, and DP.PP(0) runs when DP has entries. Nothing new is loaded.
            if (wizard.LT)
            {
                OY.WI();

                if (previousReturnId != 0 && previousId != -1)
                {
                    int restoredId = OY.PZ(previousReturnId);
                    UP = previousId;
                    if (OY.OZ() != 0 && DP != null)
                    {
                        if (DP.OP > 0)
                        {
                            DP.PP(0);
                        }
                    }
                }

                wizard.Dispose();
                System.GC.Collect();
                return;
            }
            StringCollection formsToAdd = wizard.BR;
            wizard.Dispose();
            System.GC.Collect();

            int returnId = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));


            // A new return missing either name field, or with a zero number, is dropped quietly.
            // This happens before the wait cursor is set, so the finally block below does not run
            // for it.
            if (OY.JU(OJ.V(8146), OJ.V(8163)).ToString().Length == 0 || (OY.JU(OJ.V(8146), OJ.V(8185)).ToString().Length == 0 || (returnId == 0)))
                return;

            OY.JP = owner;
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // XY builds the editing layout the first time a return is loaded. Later calls
                // return at once.
                XY();
                double spouseValue = 0;
                string returnName;
                // When OY.WV is set, the return at index QV is loaded and registered with DP
                // first. Its value is read, and the wizard's forms are added to it before the main
                // return is selected by PZ.
                if (OY.WV)
                {
                    int spouseIndex = OY.QV;
                    String spouseName = OY.JU(spouseIndex, OJ.V(8146), OJ.V(8163))?.ToString() + OJ.V(8182) + OY.JU(spouseIndex, OJ.V(8146), OJ.V(8185))?.ToString();
                    int spouseReturnId = Convert.ToInt32(OY.JU(spouseIndex, OJ.V(8146), OJ.V(48511)));
                    OY.PZ(spouseReturnId);
                    OY.JP = owner;
                    DP.W(spouseName, spouseReturnId, ZB(true, spouseIndex, false));

                    spouseValue = OY.MU(OJ.V(40537), OJ.V(48518));
                    A.TJ(true);
                    A.IYP = true;

                    if (LM.TP)
                    {
                        if (JP != null)
                            JP.PY(OJ.V(48533));
                    }

                    if (formsToAdd != null)
                        foreach (String form in formsToAdd)
                            OY.JZ(form);
                }
                int selectedId = OY.PZ(returnId);
                // After PZ the main return is current, and the value read from the other return is
                // written into it.
                if (OY.WV)
                    OY.QZ(OJ.V(8146), OJ.V(48546), spouseValue);

                IB(true, false);
                returnName = OY.JU(OJ.V(8146), OJ.V(8163))?.ToString() + OJ.V(8182) + OY.JU(OJ.V(8146), OJ.V(8185))?.ToString();

                if (LM.TP)
                    Text = OJ.V(48268) + TaxEngineManager.V + OJ.V(48577) + returnName;
                else
                    Text = OJ.V(23484) + TaxEngineManager.V + OJ.V(48577) + returnName;
                OY.PV();

                if (OY.WV)
                {
                    OY.OI.PV();

                    DP.Q(OY.VV, returnName, returnId, A);
                }
                else
                    DP.W(returnName, returnId, A);

                if (((TaxFormProcessor)A).RVP == false)
                {
                    A.DJ(true);
                }

                // The wizard's forms are also added to the main return. In the WV case the other
                // return already received them.
                if (formsToAdd != null)
                    foreach (String form in formsToAdd)
                        OY.JZ(form);

                A.IYP = true;
                KV.Enabled = true;
                MY(true);
                HP = null;
                // The value is written back to the other return, and A.TJ(true) is called again
                // only when the main return's value is larger, for example 1200 against 800.
                if (OY.WV)
                {
                    double currentValue = OY.MU(OJ.V(40537), OJ.V(48518));
                    OY.QZ(OY.QV, OJ.V(8146), OJ.V(48546), spouseValue);
                    if (currentValue > spouseValue)
                        A.TJ(true);
                }

                // Forms are added only when the amounts they depend on are positive. A zero or
                // negative value adds nothing.
                if ((OY.IY(OJ.V(48584), OJ.V(48599)) > 0) || (OY.IY(OJ.V(48584), OJ.V(48612)) > 0) || ((OY.IY(OJ.V(48584), OJ.V(48625)) > 0) || (OY.IY(OJ.V(48640), OJ.V(48653)) > 0)))
                {
                    OY.JZ(OJ.V(48584));
                }
                if (OY.MU(OJ.V(48666), OJ.V(48681)) > 0)
                {
                    OY.JZ(OJ.V(48666));
                }
                if (OY.MU(OJ.V(48666), OJ.V(48694)) > 0)
                {
                    OY.JZ(OJ.V(48707), OJ.V(48694), 0, "");
                }

                if (LM.TP)
                {
                    if (JP != null)
                        JP.PY(OJ.V(48533));
                }
                // The Yes answer runs IN. Whatever the answer, and also on an exception, the
                // finally block resets the cursor, repaints and calls KE.
                if (MessageBox.Show(this, TaxEngineNLS.L((MSGID)21), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    IN(null, null);

            }
            finally
            {
                this.Cursor = Cursors.Default;
                Refresh();
                KE(null, null);
            }

        }

        /// <summary>
        /// If DP.A reports the selected id, error 84 is shown and nothing is loaded. Otherwise the
        /// return is loaded through YFI.RV. When its link field matches, the linked entry is
        /// searched for in owner.UP(null); if it is found both returns are cross-linked through PI,
        /// and if not WV is cleared and the link field reset.
        /// </summary>
        private void LY(DbDriverInterface owner, UserId selected)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (DP != null)
                {
                    if (DP.A(selected.L))
                    {
                        this.Cursor = Cursors.Default;
                        OY.EY(TaxEngineSeverity.Error, (MSGID)84);
                        return;
                    }
                }


                UP = YFI.RV(owner, selected);
                TaxEngineManager openedReturn = YFI.DV(selected.L);


                if (openedReturn.RU(OJ.V(8146), OJ.V(48712)).Equals(OJ.V(14625)))
                {
                    int spouseId = Convert.ToInt32(openedReturn.JU(OJ.V(8146), OJ.V(48737)));
                    UserId spouseEntry = null;
                    foreach (UserId entry in owner.UP(null))
                    {
                        if (entry.L == spouseId)
                        {
                            spouseEntry = entry;
                            break;
                        }
                    }
                    if (spouseEntry != null)
                    {
                        TaxEngineManager spouseReturn = YFI.MV(YFI.RV(owner, spouseEntry));
                        spouseReturn.PI(openedReturn.RP);
                        openedReturn.PI(spouseReturn.RP);
                    }
                    else
                    {
                        openedReturn.WV = false;
                        openedReturn.QZ(OJ.V(8146), OJ.V(48712), OJ.V(48756));
                    }
                }
                YFI.TV(selected.L);
                XY();
                String returnName = OY.JU(OJ.V(8146), OJ.V(8163))?.ToString() + OJ.V(8182) + OY.JU(OJ.V(8146), OJ.V(8185))?.ToString();



                Text = OJ.V(48268) + TaxEngineManager.V + OJ.V(48577) + returnName;

                int returnId = Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48511)));
                // The linked return is made current and registered with DP before the main one.
                // PZ(returnId) runs last, so UP and OY end on the main return.
                if (OY.WV)
                {
                    int spouseIndex = OY.QV;
                    if (spouseIndex != -1)
                    {
                        String spouseName = OY.JU(spouseIndex, OJ.V(8146), OJ.V(8163))?.ToString() + OJ.V(8182) + OY.JU(spouseIndex, OJ.V(8146), OJ.V(8185))?.ToString();
                        int spouseReturnId = Convert.ToInt32(OY.JU(spouseIndex, OJ.V(8146), OJ.V(48511)));
                        UP = OY.PZ(spouseReturnId);
                        // The link field is rewritten only when it does not already hold the main
                        // return's number.
                        if (Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48737))) != returnId)
                            OY.QZ(OJ.V(8146), OJ.V(48737), returnId);
                        IB(false, false);
                        DP.W(spouseName, spouseReturnId, A);

                        A.IYP = false;
                    }
                    else
                        OY.WV = false;
                }

                UP = OY.PZ(returnId);
                IB(false, false);
                if (OY.WV)
                {
                    returnId = OY.RP;
                    DP.Q(OY.VV, returnName, returnId, A);
                    int spouseSelection = YFI.TV(Convert.ToInt32(OY.JU(OJ.V(8146), OJ.V(48737))));
                    YFI.TV(returnId);
                }
                else
                    DP.W(returnName, returnId, A);

                A.IYP = false;
                KV.Enabled = true;
                MY(true);
            }
            catch (ArgumentException)
            {
                return;
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// TP is cleared before any other step, so a failure part-way is not retried until CY sets
        /// TP again.
        /// </summary>
        private void XY()
        {
            if (TP == false)
                return;

            try
            {
                TP = false;
                int width = Size.Width;
                int height = Size.Height;
                String setting = ApplicationStorage.W(OJ.V(48761));
                // Stored width and height apply only when they parse as ints. A stored width of
                // "1280" with no stored height gives a form 1280 wide at its current height.
                if (!string.IsNullOrEmpty(setting))
                {
                    int savedWidth = 0;
                    if (int.TryParse(setting, out savedWidth))
                        width = savedWidth;
                }

                setting = ApplicationStorage.W(OJ.V(48776));
                if (!string.IsNullOrEmpty(setting))
                {
                    int savedHeight = 0;
                    if (int.TryParse(setting, out savedHeight))
                        height = savedHeight;

                }


                Size = new Size(width, height);


                UV.TabPages.Clear();
                // FV is added to the editing tabs only when it holds a control, which the
                // constructor arranges when LM.AP is not null.
                if (FV.Controls.Count != 0)
                    UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { YV, SV, BV, NV, FV });
                else
                    UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { YV, SV, BV, NV });

                VI.Panel2Collapsed = false;
                II.Clear();
                II.SelectionColor = Color.Blue;
                II.SelectionFont = new
                System.Drawing.Font(OJ.V(10286), 10.0f);
                II.SelectedText += OJ.V(48791) + TaxEngineNLS.L((MSGID)492);
                this.YS();
                this.TS();

                // Setting SplitterDistance to an out-of-range value throws, and the inner catch
                // keeps the default split when that happens.
                try
                {
                    setting = ApplicationStorage.W(OJ.V(48796));
                    if (!string.IsNullOrEmpty(setting))
                    {
                        int splitterDistance = 0;
                        if (int.TryParse(setting, out splitterDistance))
                            VI.SplitterDistance = splitterDistance;
                    }
                }
                catch (Exception)
                {
                }
                System.GC.Collect();

            }

            catch (System.Exception error)
            {
                Boolean isDefaultLanguage = YFI.B == TaxFormLanguage.English;

                // Only errors whose message contains the given text are shown. In English the
                // fixed text is shown alone; in other languages the text from KS.M(error) is
                // appended, because the + binds inside the conditional's else branch.
                if (error.Message.Contains(OJ.V(48825)))
                {
                    MessageBox.Show(this, (isDefaultLanguage) ? OJ.V(48915) : OJ.V(48854) + global::A.KS.M(error), OJ.V(23484) + TaxEngineManager.V, MessageBoxButtons.OK, MessageBoxIcon.Error);

                }
            }
        }

        /// <summary>
        /// Sets TP so the next XY call rebuilds the editing layout, calls BY on JP and AP before
        /// clearing them, restores the start tabs (AV, plus FV when LM.TP is set), hides II's panel
        /// and all docking contents.
        /// </summary>
        private void CY()
        {
            TP = true;
            if (JP != null)
                JP.BY();
            if (AP != null)
                ((Q)AP).BY();
            KS();
            UV.TabPages.Clear();
            JP = null;
            AP = null;
            VI.Panel2Collapsed = true;


            if (LM.TP)
                UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { AV, FV });
            else
                UV.TabPages.AddRange(new Crownwood.Magic.Controls.TabPage[] { AV });

            MY(false);
            LP.HideAllContents();
            System.GC.Collect();
        }

        /// <summary>
        /// Creates the top-level menus and adds them to FP in the order first, fourth, fifth,
        /// third, sixth, so the TY menu becomes FP.Items[0], the item BY later refills.
        /// </summary>
        protected void GY()
        {
            System.Windows.Forms.ToolStripMenuItem firstMenu = this.TY();
            System.Windows.Forms.ToolStripMenuItem secondMenu = this.KY();
            System.Windows.Forms.ToolStripMenuItem thirdMenu = this.IS();
            System.Windows.Forms.ToolStripMenuItem fourthMenu = this.RY();
            System.Windows.Forms.ToolStripMenuItem fifthMenu = AY();
            System.Windows.Forms.ToolStripMenuItem sixthMenu = this.ZS();

            this.FP.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            firstMenu, fourthMenu, fifthMenu, thirdMenu, sixthMenu});
            this.HS(true);

            // QV keeps its width, and its height becomes RV's height minus 50, so 400 gives 350.
            this.QV.Size = new System.Drawing.Size(this.QV.Size.Width, this.RV.Size.Height - 50);

            this.GS();
            this.MY(false);

        }

        #endregion
    }

}
