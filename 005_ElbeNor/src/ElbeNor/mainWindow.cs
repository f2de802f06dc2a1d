/*
 * Runs the main window of a Canadian tax-return editor on macOS. It connects XIB outlets, builds
 * the T1, federal, provincial and slip form views for the active return, and handles the toolbar,
 * menu and sheet actions. All return data is read and written through the taxEngine property,
 * which returns TaxApplication.CurrentEngineManager. Any call that activates another return
 * therefore changes what later lines see. Opening, creating and switching returns share
 * currentReturnId, taxProcessor, _fileName and LoadedFiles, often copying them into a
 * TaxReturnsMgr and back. Sheets run as BeginSheet plus RunModalForWindow and are closed by
 * exported handlers calling StopModal, EndSheet and OrderOut, while _clientErrorWindow and
 * ActiveWindow choose the parent window for messages.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using AppKit;
using Foundation;
using ObjCRuntime;
using CoreGraphics;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Threading;
using ZenleRex;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;
using ZenleRex.Forms;
using MacFormsManager;
using ZenleRex.TDD;
using BarCode;

namespace ElbeNor
{
    /// <summary>
    /// The XIB refers to this class by the registered name, so the nib loader creates it through
    /// one of the two constructors below.
    /// </summary>
    [Register("MainWindow")]
    public class MainWindow : NSWindow, ITaxReturnsMgr, IFormLinkDriver
    {
        /// <summary>
        /// Wraps the return tree. Its SelectionChanged event activates the chosen return, and
        /// TaxFileExplorer exposes it for counting and selecting open returns.
        /// </summary>
        TaxExplorer _taxExplorer;
        /// <summary>
        /// Wraps the forms tree. Selecting a form there switches the main tabs to that form.
        /// </summary>
        FormsExplorer _formExplorer;
        /// <summary>
        /// Processor of the return on screen. It is replaced whenever a return is activated, opened
        /// or created, and it is passed to TaxReturnsMgr, the print helper and validation.
        /// </summary>
        TaxProcessor taxProcessor;
        /// <summary>
        /// Letter page size in pixels (8.5 x 11 inches) at the dpi computed in AwakeFromNib. At the
        /// 96 dpi fallback this is 816 x 1056.
        /// </summary>
        int paperWidth;
        int paperHeight;
        bool _ReturnsCounterChanged;
        /// <summary>
        /// Folder prefix for form-definition files. It is joined with file names such as the T1
        /// page names supplied by the provincial form set.
        /// </summary>
        string tfdFileRepository;
        /// <summary>
        /// Engine id of the active return. It round-trips through TaxReturnsMgr and is restored
        /// when a new-return wizard is cancelled.
        /// </summary>
        int currentReturnId;
        /// <summary>
        /// Form sets of the active return. CreateReturnUI rebuilds both, and CloseCurrent disposes
        /// both and sets them to null once no return is left.
        /// </summary>
        ZenleRexProvForms provincialForms;
        ZenleRexForms federalForms;
        AdditionInfo additionalInfoWindow;
        /// <summary>
        /// Tab wrappers for the provincial and federal schedule tab views. Navigation calls
        /// ActivateTab on them with a form name.
        /// </summary>
        FormTabPages _provFormsTG;
        FormTabPages _fedSchedTG;
        /// <summary>
        /// Paths of return files opened or saved in this session. It is created on the first Save
        /// As if still null, and an entry is removed when its return closes.
        /// </summary>
        System.Collections.Specialized.StringCollection LoadedFiles;
        string filePath;
        /// <summary>
        /// Property that SeeIfItIsAnewInstall sets to "Yes" after a long enough version reply.
        /// </summary>
        const string UpdatesPropertyName = "CheckVerUpdates";
        public const string CoreGraphicsLibrary = "/System/Library/Frameworks/ApplicationServices.framework/Versions/A/Frameworks/CoreGraphics.framework/CoreGraphics";
        /// <summary>
        /// A stored VersionUrl property takes precedence; otherwise the built-in default is used.
        /// </summary>
        static string VersionUrl => ApplicationStorage.GetProperty("VersionUrl") ?? "http://www.returnfiler.example/ver15/CheckVerUpdatesMC.txt";

        /// <summary>
        /// CoreGraphics function that returns a display's physical size in millimetres.
        /// AwakeFromNib divides the screen width in points by it to estimate dpi.
        /// </summary>
        [System.Runtime.InteropServices.DllImport(ElbeNor.MainWindow.CoreGraphicsLibrary, EntryPoint = "CGDisplayScreenSize")]
        static extern CGSize CGDisplayScreenSize(uint id);

        /// <summary>
        /// wizard controller
        /// </summary>
        WizardController wizard = null;

        /// <summary>
        /// Number of returns that may still be saved. It is loaded from the Usage property,
        /// decreased when a return is first saved or saved after a SIN change, and written back to
        /// Usage.
        /// </summary>
        int _retCounter = 0;
        /// <summary>
        /// Path of the active return's file. An empty value means the return has no file yet, which
        /// sends SaveReturn and ConfirmSave to Save As.
        /// </summary>
        string _fileName = "";
        /// <summary>
        /// Screen resolution estimate used for page sizes. It stays at 96 when the measurement is
        /// out of range.
        /// </summary>
        float dpi = 96f;
        /// <summary>
        /// Window of the dialog currently running modally. While it is set, ActiveWindow returns it
        /// so error messages attach to that dialog. Each setter clears it again in a finally block.
        /// </summary>
        NSWindow _clientErrorWindow = null;
        //helpers
        NSView _noaView = null;
        /// <summary>
        /// Survey codes from the last RefileDiff, handed to the refile wizard by ReFileOK.
        /// InvokeReFile resets it to null at the start.
        /// </summary>
        int[] _surveyCodes = null;
        /// <summary>
        /// Paths behind the four recent-return buttons. InitRecentReturns fills them in button
        /// order and OpenRecentReturn(int) reads them.
        /// </summary>
        string _return1Path = "";
        string _return2Path = "";
        string _return3Path = "";
        string _return4Path = "";
        /// <summary>
        /// Result of the password sheet. PassGetOKClicked sets it true and PassGetCancelClicked
        /// sets it false, and ShowGetPAssword returns it after the modal loop ends.
        /// </summary>
        bool _getPassResult = false;
        /// <summary>
        /// Slip view now attached to _fedTslipView. It is removed from its superview before the
        /// next slip view is added, so only one stays attached.
        /// </summary>
        TaxFormScrollableCanves _lastView = null;
        /// <summary>
        /// Same role as _lastView for the relevé view in _qcReleveView.
        /// </summary>
        TaxFormScrollableCanves _lastQCView = null;
        /// <summary>
        /// Instance index and slip id last shown. ShowTSlip skips the rebuild when both match, and
        /// ReloadTSlip sets the index to -1 to force one.
        /// </summary>
        int _lastTslipIndex = -1;
        string _currentTslip = "";
        /// <summary>
        /// Instance index and slip id last shown in the relevé view. ShowRLlip uses them the same
        /// way.
        /// </summary>
        int _lastRLslipIndex = -1;
        string _currentRLslip = "";
        /// <summary>
        /// Slip button whose picker sheet is open. The sheet's OK handler writes the chosen value
        /// to this button's table, column and row and updates its title.
        /// </summary>
        TaxFormButton _currentTslipBnt = null;
        /// <summary>
        /// Prefix for embedded resource names. For example, the toolbar background is read as
        /// assemblyName + ".ToolBar.ToolBarBgrn.png".
        /// </summary>
        public static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// When true, NETFILE, ReFILE, T1135, TDD and NOA actions show the not-certified notice
        /// instead, printing shows an approval notice, and the certified badge is not loaded.
        /// </summary>
        static bool _NotCertifiedYet = false;

        #region Constructors

        // Called when created from unmanaged code
        public MainWindow (IntPtr handle) : base (handle)
		{
            // Outlets are not connected yet when the constructors run, so the real setup happens
            // in AwakeFromNib.
            Initialize();
        }
		
		// Called when created directly from a XIB file
		[Export ("initWithCoder:")]
		public MainWindow(NSCoder coder) : base (coder)
		{
            Initialize ();
        }
        // Shared initialization code
        void Initialize ()
		{
		}
		#endregion

        #region Outlets
        [Outlet]
        NSImageView _aboutImage { get; set; }

        [Outlet]
        NSPanel _aboutPanel { get; set; }

        [Outlet]
        NSPanel _AFRPanel { get; set; }

        [Outlet]
        NSView _AFRView { get; set; }

        [Outlet]
        NSView _AFRWinView { get; set; }

        [Outlet]
        NSImageView _backgroundImage { get; set; }

        [Outlet]
        NSTextField _buildDate { get; set; }

        [Outlet]
        NSImageView _certifiedImg { get; set; }

        [Outlet]
        NSButton _donateBnt { get; set; }

        [Outlet]
        NSImageView _donateImg { get; set; }

        [Outlet]
        NSTextField _donateLbl { get; set; }

        [Outlet]
        NSView _explorerView { get; set; }

        [Outlet]
        NSButton _facebookBnt { get; set; }

        [Outlet]
        NSImageView _facebookImg { get; set; }

        [Outlet]
        NSTextField _facebookLbl { get; set; }

        /// <summary>
        /// Tab view that CreateFedSchedulesTabGroup wraps in _fedSchedTG.
        /// </summary>
        [Outlet]
        NSTabView _federalFormsTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _fedTabView { get; set; }

        [Outlet]
        NSView _fedTslipSplitView { get; set; }

        [Outlet]
        NSTabViewItem _fedTslipTab { get; set; }

        [Outlet]
        NSView _fedTslipView { get; set; }

        [Outlet]
        NSView _formsListSplitView { get; set; }

        [Outlet]
        NSView _formsSplitView { get; set; }

        [Outlet]
        NSView _formsView { get; set; }

        [Outlet]
        NSButton _helpBnt { get; set; }

        [Outlet]
        NSButton _howToBnt { get; set; }

        [Outlet]
        NSButton _importBnt { get; set; }

        [Outlet]
        NSView _infoSplitView { get; set; }

        [Outlet]
        NSImageView _logoImage { get; set; }

        /// <summary>
        /// Top-level tabs. Navigation selects _t1TabView, _fedTabView, _provTabView or
        /// _tslipTabView in it.
        /// </summary>
        [Outlet]
        NSTabView _mainTabGroup { get; set; }

        /// <summary>
        /// Output area for Validate. ShowReturnMessages empties it and then fills it.
        /// </summary>
        [Outlet]
        NSTextView _messagesTextView { get; set; }

        [Outlet]
        NSImageView _netfileTreeImage { get; set; }

        [Outlet]
        NSButton _newBnt { get; set; }

        [Outlet]
        NSButton _openBnt { get; set; }

        [Outlet]
        NSScrollView _outputTextView { get; set; }

        [Outlet]
        NSButton _passCheckReset { get; set; }

        [Outlet]
        NSTextField _passGetMsg { get; set; }

        /// <summary>
        /// Text typed in the password sheet. ShowGetPAssword reads it after the modal loop returns.
        /// </summary>
        [Outlet]
        NSSecureTextField _passGetText { get; set; }

        /// <summary>
        /// New password field. PassOKClicked compares it with _passText2 and clears both when they
        /// differ.
        /// </summary>
        [Outlet]
        NSSecureTextField _passText1 { get; set; }

        [Outlet]
        NSSecureTextField _passText2 { get; set; }

        [Outlet]
        NSPanel _passwordGetPanel { get; set; }

        [Outlet]
        NSPanel _passwordSetPanel { get; set; }

        /// <summary>
        /// Print helper that is given the active processor and form sets before a print or a T1135
        /// filing.
        /// </summary>
        [Outlet]
        PrintHelperView _printHelperView { get; set; }

        [Outlet]
        NSTabView _provincialTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _provTabView { get; set; }

        /// <summary>
        /// Relevé instance popup. ShowRLlip refills it with entries such as RL1[1] to RL1[20] when
        /// the relevé type changes.
        /// </summary>
        [Outlet]
        NSPopUpButton _qcReleveList { get; set; }

        [Outlet]
        NSView _qcReleveListSplitView { get; set; }

        [Outlet]
        NSView _qcReleveSplitView { get; set; }

        [Outlet]
        NSView _qcReleveView { get; set; }

        [Outlet]
        NSButton _rc62SlipBnt { get; set; }

        [Outlet]
        NSButton _RefileConfBox1 { get; set; }

        [Outlet]
        NSButton _RefileConfBox2 { get; set; }

        [Outlet]
        NSTextField _ReFileConfTxt { get; set; }

        [Outlet]
        NSTextField _ReFileDateTxt { get; set; }

        [Outlet]
        NSButton _RefileOKbnt { get; set; }

        [Outlet]
        NSPanel _ReFilePanel { get; set; }

        [Outlet]
        NSTextView _ReFileTextView { get; set; }

        [Outlet]
        NSButton _return1Bnt { get; set; }

        [Outlet]
        NSButton _return2Bnt { get; set; }

        [Outlet]
        NSButton _return3Bnt { get; set; }

        [Outlet]
        NSButton _return4Bnt { get; set; }

        [Outlet]
        NSView _returnsSplitView { get; set; }

        [Outlet]
        NSTextField _softwareVersion { get; set; }

        [Outlet]
        NSProgressIndicator _spinner { get; set; }

        [Outlet]
        NSProgressIndicator _spinnerEdt { get; set; }

        [Outlet]
        NSProgressIndicator _spinnerR { get; set; }

        /// <summary>
        /// Editor window shown while a return is open; this window is the start screen.
        /// AwakeFromNib makes closing either window terminate the application.
        /// </summary>
        [Outlet]
        NSWindow _ZenleRexEditor { get; set; }

        [Outlet]
        NSView _summarySplitView { get; set; }

        [Outlet]
        NSButton _t10SlipBnt { get; set; }

        /// <summary>
        /// Holds the four T1 page tabs. Items 0 to 3 receive page views in CreateReturnUI, and
        /// callers select them with 1-based page numbers minus one.
        /// </summary>
        [Outlet]
        NSTabView _t1GeneralTabGroup { get; set; }

        [Outlet]
        NSTabViewItem _t1TabView { get; set; }

        [Outlet]
        NSButton _t3SlipBnt { get; set; }

        [Outlet]
        NSButton _t4a_rcaSlipBNt { get; set; }

        [Outlet]
        NSButton _t4aoasSlipBNt { get; set; }

        [Outlet]
        NSButton _t4apSlipBnt { get; set; }

        [Outlet]
        NSButton _t4aSlipBnt { get; set; }

        [Outlet]
        NSButton _t4eSlipBnt { get; set; }

        [Outlet]
        NSButton _t4psSlipBnt { get; set; }

        [Outlet]
        NSButton _t4rifSlipBnt { get; set; }

        [Outlet]
        NSButton _t4rspSlipBnt { get; set; }

        [Outlet]
        NSButton _t4SlipBnt { get; set; }

        [Outlet]
        NSButton _t5007SlipBnt { get; set; }

        [Outlet]
        NSButton _T5008SlipBnt { get; set; }

        [Outlet]
        NSButton _t5013SlipBnt { get; set; }

        [Outlet]
        NSButton _t5SlipBnt { get; set; }

        [Outlet]
        NSScrollView _taxExplorerBgrnd { get; set; }

        [Outlet]
        NSButton _toolBarDepend { get; set; }

        [Outlet]
        NSButton _toolBarForms { get; set; }

        [Outlet]
        NSButton _toolBarHelp { get; set; }

        [Outlet]
        NSImageView _toolBarImage { get; set; }

        [Outlet]
        NSButton _toolbarImport { get; set; }

        [Outlet]
        NSButton _toolBarNetfile { get; set; }

        [Outlet]
        NSButton _toolBarNew { get; set; }

        [Outlet]
        NSButton _toolBarOpen { get; set; }

        [Outlet]
        NSButton _toolBarOptimizer { get; set; }

        [Outlet]
        NSButton _toolBarPrint { get; set; }

        [Outlet]
        NSButton _toolBarRRSP { get; set; }

        [Outlet]
        NSButton _toolBarSave { get; set; }

        [Outlet]
        NSButton _toolBarValidate { get; set; }

        [Outlet]
        NSButton _toolBarWizard { get; set; }

        [Outlet]
        NSButton _toolBnt1New { get; set; }

        [Outlet]
        NSButton _toolBnt1Open { get; set; }

        [Outlet]
        NSImageView _toolImage1 { get; set; }

        [Outlet]
        NSPanel _tslipCountryIdPanel { get; set; }

        [Outlet]
        NSPopUpButton _tslipCountryList { get; set; }

        [Outlet]
        NSBox _tslipFedBox { get; set; }

        /// <summary>
        /// Popup listing instances of the current slip type, such as T4[1] to T4[20]. Its selected
        /// index becomes the slip row that is displayed.
        /// </summary>
        [Outlet]
        NSPopUpButton _tslipIdList { get; set; }

        [Outlet]
        NSTabView _tslipsTabGroup { get; set; }

        [Outlet]
        NSPopUpButton _tslipT4ProvList { get; set; }

        [Outlet]
        NSPanel _tslipT4ProvPanel { get; set; }

        [Outlet]
        NSTabViewItem _tslipTabView { get; set; }

        [Outlet]
        NSTextField _tslipTitle { get; set; }

        [Outlet]
        NSButtonCell _tslipYesNo_No { get; set; }

        [Outlet]
        NSButtonCell _tslipYesNo_Yes { get; set; }

        /// <summary>
        /// Yes/no picker sheet for slip buttons. TslipYesNo_OK and TslipYesNo_Cancel close it.
        /// </summary>
        [Outlet]
        NSPanel _tslipYesNoPanel { get; set; }

        [Outlet]
        NSButton _tutorielsBnt { get; set; }

        [Outlet]
        NSOutlineView taxExplorerFormsTree { get; set; }

        [Outlet]
        NSOutlineView taxExplorerRetTreeView { get; set; }

        [Outlet]
        NSView taxExplorerSummaryView { get; set; }
        #endregion

        /// <summary>
        /// Fills the build and version labels and runs the about panel as a sheet on ActiveWindow.
        /// RunModalForWindow blocks until CloseAboutBox calls StopModal.
        /// </summary>
        public void ShowAboutPanel()
        {
            _buildDate.StringValue = "18/08/2022  2:50 PM EST";
            _softwareVersion.StringValue = "5.6.2";
            NSApplication.SharedApplication.BeginSheet(_aboutPanel, ActiveWindow);
            NSApplication.SharedApplication.RunModalForWindow(_aboutPanel);
        }
        /// <summary>
        ///     initializes everything after loading from XIB
        /// </summary>
        public override void AwakeFromNib()
        {
            // An exception anywhere in setup skips the remaining steps and is written to a report
            // file in the user's Documents folder instead of being shown.
            try
            {
                base.AwakeFromNib();

                // Get-URL Apple events are routed to HandleGetURLEvent, which only stores the
                // received URL.
                NSAppleEventManager appleEventManager = NSAppleEventManager.SharedAppleEventManager;
                appleEventManager.SetEventHandler(this, new Selector("handleGetURLEvent:withReplyEvent:"), AEEventClass.Internet, AEEventID.GetUrl);

                // Both explorers wrap outline views from the XIB. A return selection activates
                // that return, and a form selection switches tabs to it.
                _taxExplorer = new TaxExplorer(taxExplorerRetTreeView);
                _formExplorer = new FormsExplorer(taxExplorerFormsTree);
                _taxExplorer.SelectionChanged += (object sender, TaxPayer tp) => { ActivateReturn(tp); };
                _formExplorer.SelectionChanged += (object sender, Form frm) =>
                {
                    if (frm == null) return;
                    switch (frm.Type)
                    {
                        case FormType.FEDERAL:
                            // The page number is the character after "T1 Page ". For "T1 Page 3",
                            // Substring(8, 1) is "3", so tag 3 selects item index 2.
                            if (frm.FormName.StartsWith("T1 Page"))
                            {
                                _mainTabGroup.Select(_t1TabView);
                                int tag = 0;
                                int.TryParse(frm.FormName.Substring(8, 1), out tag);
                                NSTabViewItem item = _t1GeneralTabGroup.Items[tag - 1];
                                if (item != null)
                                {
                                    _t1GeneralTabGroup.Select(item);
                                }
                            }
                            else
                            {
                                // Other federal forms live on the schedule tab and are activated
                                // by their name.
                                _mainTabGroup.Select(_fedTabView);
                                _fedSchedTG.ActivateTab(frm.FormName);
                            }
                            break;
                        case FormType.PROVINCIAL:
                            _mainTabGroup.Select(_provTabView);
                            _provFormsTG.ActivateTab(frm.FormName);
                            break;
                        // Slips open at instance 0.
                        case FormType.TSLIP:
                            _mainTabGroup.Select(_tslipTabView);
                            ShowTSlip(frm.FormName, 0);
                            break;
                    }
                    // Every form selection ends by setting both thread cultures to en-US, so later
                    // formatting and parsing on this thread use that culture.
                    CultureInfo ci = CultureInfo.CreateSpecificCulture("en-US");
                    Thread.CurrentThread.CurrentUICulture = ci;
                    Thread.CurrentThread.CurrentCulture = ci;
                }
                ;
                // Engine errors go to the single-message ReportError with the engine's severity.
                ZenleRex.TaxEngine.TaxApplication.ProcessError += (object sender, string Msg, TaxEngineSeverity sev) => { ReportError(sender, Msg, sev); }
                ;
                // Closing the start window or the editor window terminates the application.
                WillClose += (object sender, EventArgs e) => { NSApplication.SharedApplication.Terminate(this); }
                ;
                _ZenleRexEditor.WillClose += (object sender, EventArgs e) => { NSApplication.SharedApplication.Terminate(this); }
                ;

                //get screen DPI to calculate page size
                NSScreen currentScreen = NSScreen.MainScreen;
                // The width in points comes from the NSDeviceSize entry and the display number
                // from NSScreenNumber, which CGDisplayScreenSize needs.
                NSDictionary dic = currentScreen.DeviceDescription;
                NSObject obj = dic.ObjectForKey((NSString)"NSDeviceSize");
                CGSize disSize = ((NSValue)obj).CGSizeValue;
                obj = dic.ObjectForKey((NSString)"NSScreenNumber");
                uint displayNum = (uint)(int)((NSValue)obj).PointerValue;
                // Without CoreGraphics (off macOS) the size is unknown; the zero width gives 96 dpi below.
                CGSize scrMm; try { scrMm = CGDisplayScreenSize(displayNum); } catch (DllNotFoundException) { scrMm = new CGSize(0, 0); }
                // dpi = points across / millimetres across × 25.4. For example, 1440 points over
                // 330 mm gives about 110.8 dpi, so paperWidth is 942 and paperHeight is 1219.
                dpi = (float)(disSize.Width / scrMm.Width * 25.4);
                // Any estimate outside 72 to 140 is replaced by 96, which gives an 816 x 1056
                // page.
                if (dpi < 72) dpi = 96; else if (dpi > 140) dpi = 96;
                paperWidth = (int)(8.5f * dpi);
                paperHeight = (int)(11f * dpi);
                // A saved Scale overrides the form zoom. Zoom writes the same property, so the
                // last zoom carries over to the next start. A non-numeric value leaves the scale
                // unchanged.
                string scale = ApplicationStorage.GetProperty("Scale");
                if (!string.IsNullOrEmpty(scale))
                {
                    int odf = 100;
                    if (int.TryParse(scale, out odf)) TaxFormComponent.ScaleFactor = odf;
                }
                // The definition folder is InstallDir plus Support\Forms\. File names such as
                // "Federal\\Summary.tfd" are appended to it.
                tfdFileRepository = ApplicationStorage.InstallDir + "Support\\Forms\\";
                // The slip instance popup starts empty. ShowTSlip fills it the first time a slip
                // type is shown.
                _tslipIdList.RemoveAllItems();

                // With no Usage property the counter is 20. If the property exists but is not an
                // integer, the counter becomes MAX_RETURN_COUNT.
                _retCounter = 20;
                string version = ApplicationStorage.GetProperty("Usage");
                if (!string.IsNullOrEmpty(version))
                {
                    if (!int.TryParse(version, out _retCounter)) _retCounter = ZenleRex.TaxEngine.TaxEngineManager.MAX_RETURN_COUNT;
                }
                // Engine events are hooked before the toolbar is built, and the forms refresh
                // option is read last.
                InitializeEvents();
                // InitToolBar rethrows when the Arial font cannot be used (see SetButtonTitle).
                // That stops the application's run loop instead of reaching the outer report
                // handler.
                try
                {
                    InitToolBar();
                }
                catch (Exception en)
                {
                    NSApplication.SharedApplication.Stop(this);
                }
                InitFormsRefresh();
            }
            catch (Exception xe)
            {
                // The report name joins day, hour, minute and second without padding. Day 5 at
                // 14:03:09 gives ZenleRexError2Report51439.txt.
                string exMmsg = xe.Message + "\n\n";
                exMmsg += xe.StackTrace;
                DateTime time = DateTime.Now;
                string tfdFileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyDocuments) + System.IO.Path.DirectorySeparatorChar + "ZenleRexError2Report" + time.Day + time.Hour + time.Minute + time.Second + ".txt";
                System.IO.StreamWriter sr = System.IO.File.CreateText(tfdFileName);
                sr.Write(exMmsg);
                sr.Close();
            }
            // The test-build notice appears when any one of the listed components reports the CRA
            // test flag.
            if (ApplicationStorage.IsForCRAEnabled || ZenleRex.CRAWebServiceHandler.IsForCRAEnabled
            || ZenleRex.TaxEngine.TaxProcessor.IsForCRAEnabled || PrintHelperView.IsForCRAEnabled || ZenleRex.TDD.LocalHTTPServer.IsForCRAEnabled)
                this.ShowMessage("ZenleRex " + TaxEngineManager.TAX_YEARST, "This is a special ZenleRex build to be used for CRA testing only");
        }
        /// <summary>
        /// stores the URL received through a get-URL apple event
        /// </summary>
        /// <param name="descriptor"></param>
        /// <param name="replyEvent"></param>
        [Export("handleGetURLEvent:withReplyEvent:")]
        void HandleGetURLEvent(NSAppleEventDescriptor descriptor, NSAppleEventDescriptor replyEvent)
        {
            // Apple event keywords are four-character codes packed big-endian into a uint. "----"
            // is the direct-object keyword, 0x2D2D2D2D, which carries the URL string.
            string szParameterName = "----";
            uint stKeyDirectObject = (uint)((szParameterName[0] << 24) | (szParameterName[1] << 16) | (szParameterName[2] << 8) | szParameterName[3]);
            string url = descriptor.ParamDescriptorForKeyword(stKeyDirectObject).StringValue;
            // The URL is only stored here; the code that reads UtilityCtrl.AFR_TokenURL acts on
            // it.
            ZenleRex.UtilityCtrl.AFR_TokenURL = url;
        }
        /// <summary>
        /// Downloads the text at VersionUrl and sets CheckVerUpdates to "Yes" when the reply has at
        /// least 30 characters. Shorter replies leave the property alone, and any network or read
        /// error is swallowed. As an async void method it returns to the caller at its first await.
        /// </summary>
        private static async void SeeIfItIsAnewInstall()
        {
            try
            {
                // The nested using blocks dispose the content, the response and the client once
                // the text has been read.
                using (System.Net.Http.HttpClient client = new System.Net.Http.HttpClient())
                using (System.Net.Http.HttpResponseMessage response = await client.GetAsync(VersionUrl))
                using (System.Net.Http.HttpContent content = response.Content)
                {
                    string result = await content.ReadAsStringAsync();
                    if (result != null && result.Length >= 30)
                    {
                        ApplicationStorage.SetProperty(UpdatesPropertyName, "Yes");
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Parent window for messages and sheets. The dialog in _clientErrorWindow comes first,
        /// then the editor if it is visible, otherwise this start window.
        /// </summary>
        NSWindow ActiveWindow
        {
            get { if (_clientErrorWindow != null) return _clientErrorWindow; else if (_ZenleRexEditor.IsVisible) return _ZenleRexEditor; else return this; }
        }
        /// <summary>
        /// Loads an image from a resource stream and sets the size at which it is drawn. Callers
        /// pass button or image-view dimensions here.
        /// </summary>
        NSImage ImageFromStream(Stream s, CGSize size)
        {
            NSImage im = NSImage.FromStream(s);
            im.Size = size;
            return im;
        }
        /// <summary>
        /// Builds a centred, coloured, bold Arial title spanning the whole string. If the font
        /// lookup throws, the user is told Arial is required and the exception is rethrown to the
        /// caller.
        /// </summary>
        void SetButtonTitle(NSButton button, string title, NSColor color, float size)
        {
            NSMutableParagraphStyle style = new NSMutableParagraphStyle();
            style.Alignment = NSTextAlignment.Center;

            var aString = new NSMutableAttributedString(title);
            var aLen = title.Length;
            aString.AddAttribute(NSStringAttributeKey.ForegroundColor, color, new NSRange(0, aLen));
            aString.AddAttribute(NSStringAttributeKey.ParagraphStyle, style, new NSRange(0, aLen));
            try
            {
                // The weight argument 2 and the bold trait are requested together. The size comes
                // from the caller: 12 for toolbar buttons and 20 for the large start-screen
                // buttons.
                NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold, 2, size);

                aString.AddAttribute(NSStringAttributeKey.Font, font, new NSRange(0, aLen));
            }
            catch (Exception ex)
            {
                ShowMessage("", "Unable to access the Arial font. ZenleRex requires the Arial font to function properly. Install or fix the Arial font and start again.");
                throw;
            }
            button.AttributedTitle = aString;
        }
        /// <summary>
        /// Hooks engine requests. Form-change requests go to FormLinkHandler with this window as
        /// the link driver. The two additional-info requests each open a new AdditionInfo modally
        /// over the editor, the second for a given row.
        /// </summary>
        void InitializeEvents()
        {
            TaxApplication.ProcessChangeForm += (object sender, string toForm) =>
            {
                FormLinkHandler.GotoForm(this, sender, toForm);
            };
            T1AdditionalInputManager.ProcessShowInfo += (info) =>
            {
                additionalInfoWindow = new AdditionInfo();
                additionalInfoWindow.Initialize(info);
                additionalInfoWindow.ShowModal(_ZenleRexEditor);
            };
            T1AdditionalInputManager.ProcessShowInfo2 += (info, row) =>
            {
                additionalInfoWindow = new AdditionInfo();
                additionalInfoWindow.Initialize(info, row);
                additionalInfoWindow.ShowModal(_ZenleRexEditor);
            };
        }
        /// <summary>
        /// Returns Yes when nothing needs saving or when the user agreed and the save ran. Returns
        /// No when the user declined and Cancel when the user cancelled. The save goes to
        /// SaveReturn when the return has a file, otherwise to Save As.
        /// </summary>
        public DialogResult ConfirmSave()
        {
            DialogResult ret = DialogResult.Yes;
            if (!taxEngine.DataSaved)
            {
                string fName = taxEngine.GetData("UserInfo", "FirstName").ToString();
                string lName = taxEngine.GetData("UserInfo", "LastName").ToString();
                if (fName.Equals("0") || lName.Equals("0")) return ret;//empty return
                ret = Utilities.ShowMessage(ActiveWindow, TaxEngineNLS.ErrorMessage(MSGID.SAVE_DATA), "ZenleRex " + TaxEngineManager.TAX_YEARST
                    , MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                if (ret == DialogResult.Cancel) return DialogResult.Cancel;
                if (ret == DialogResult.Yes)
                {
                    if (_fileName != null && _fileName.Length != 0)
                        SaveReturn();
                    else SaveAsReturn();
                }
            }
            return ret;
        }
        /// <summary>
        /// Suggested file name: first and last name plus ".17t", with spaces and hyphens turned
        /// into underscores. For example, "A B" and "C-D" give "A_BC_D.17t". For linked returns the
        /// spouse's first name replaces the last name.
        /// </summary>
        private string NewFileName
        {
            get
            {
                string fName = taxEngine.GetData("UserInfo", "FirstName").ToString();
                string lName = taxEngine.GetData("UserInfo", "LastName").ToString();
                if (taxEngine.IsLinkedReturns) lName = taxEngine.GetString("UserInfo", "SpouseFirstName");
                string ext = ".17t";
                string fileName = fName + lName + ext;
                fileName = fileName.Replace(" ", "_");
                fileName = fileName.Replace("-", "_");
                return fileName;
            }
        }
        private void TaxFileSaveAs(NSObject sender)
        {
            TaxFileSaveAs();
        }

        /// <summary>
        /// Asks for a path and writes the return, plus a linked spouse return, into a new SQLite
        /// database opened with the return's password. It then updates the usage counter, the file
        /// list, the save directory, the title and the history. Any exception is reported with the
        /// path and version details.
        /// </summary>
        private void TaxFileSaveAs()
        {
            string path = "not set";
            try
            {
                NSSavePanel dlg = NSSavePanel.SavePanel;
                dlg.FloatingPanel = true;
                dlg.AllowedFileTypes = new string[] { "17t" };
                // The dialog starts in the last save directory if it still exists. A bad stored
                // path is ignored.
                string savePath = ApplicationStorage.TaxFileSaveDir;
                try
                {
                    if (savePath != null && System.IO.Directory.Exists(savePath))
                        dlg.DirectoryUrl = new Foundation.NSUrl(savePath);
                }
                catch (Exception nxe) { }
                dlg.NameFieldStringValue = NewFileName;
                // RunModal returns 1 for the Save button. Any other result leaves the return and
                // its state untouched.
                if ((int)dlg.RunModal() == 1)
                {
                    string sName = dlg.Url.Path;
                    if (sName == null || sName.Length == 0) { dlg.Dispose(); return; }

                    // The last four characters are upper-cased, so ".tax" and ".TAX" are both
                    // refused with the bilingual message.
                    string ext = sName.Substring(sName.Length - 4).ToUpper();
                    if (ext.Equals(".TAX"))
                    {
                        ReportError(this, "It appears that you are trying to save your return to a .TAX file.\n" +
                            "The .TAX file type is reserved for CRA NETFILE files only.\n" +
                            "You should save your file to a .17t ZenleRex file.\n" +
                            "If you want to generate a NETFILE file, then use the Netfile button.\n" +
                            "Please take a look at the tutorial that comes with the software, use the Help->Tutorial… menu",
                            "Il s'avère que vous essayez de sauvegarder votre déclaration à un fichier .TAX.\n" +
                            "Les fichiers .TAX sont réservés pour les fichiers de type IMPÔTNET d'ARC.\n" +
                            "Vous devez sauvegarder à un fichier .17t de ZenleRex.\n" +
                            "Si vous voulez générer un fichier IMPÔTNET, alors appuyez sur le bouton Impôtnet.", TaxEngineSeverity.Error);
                        dlg.Dispose();
                        return;
                    }
                    //if the enus did not provide an extension, then add the default
                    if (sName.IndexOf(".") == -1 && !sName.EndsWith(".17t")) sName += ".17t";
                    bool isFirstTime = false;

                    // With no slots left the save is refused before any file is touched.
                    if (_retCounter <= 0)
                    {
                        string msgE = TaxEngineNLS.ErrorMessage1(MSGID.RETURN_LIMIT, Convert.ToString(TaxEngineManager.MAX_RETURN_COUNT));
                        string msgF = "";
                        if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR) { msgF = msgE; msgE = ""; }
                        ReportError(this, msgE, msgF, TaxEngineSeverity.Error);
                        dlg.Dispose();
                        return;
                    }
                    path = sName;
                    // An existing file is deleted first, so CreateNewDb starts from an empty
                    // database.
                    if (System.IO.File.Exists(sName))
                        System.IO.File.Delete(sName);

                    // The new database is opened with the return's current password, and the whole
                    // in-memory return is written into it.
                    SQLiteDbDriver dbDriver = new SQLiteDbDriver(sName, taxEngine.Password);
                    dbDriver.CreateNewDb();
                    taxEngine.SaveAsToDb(dbDriver);

                    //if it is the new file is being saved for the firt time or the return has been imported, then increment 
                    //  the counter
                    if (string.IsNullOrEmpty(_fileName) || taxProcessor.SinChanged)
                    {
                        // A linked pair takes two slots, so a counter of 5 drops to 3. The new
                        // value is stored in Usage right away.
                        _retCounter--;
                        if (taxEngine.IsLinkedReturns) _retCounter--;
                        ApplicationStorage.SetProperty("Usage", Convert.ToString(_retCounter));
                        // Clearing SinChanged stops the next save of this return from taking
                        // another slot.
                        taxProcessor.SinChanged = false;
                        isFirstTime = true;
                    }
                    _fileName = sName;
                    // The spouse return is written into the same database, so one file holds both
                    // linked returns.
                    if (taxEngine.IsLinkedReturns)
                    {
                        int spouseId = taxEngine.SpouseReturnId;
                        if (spouseId != -1)
                        {
                            TaxEngineManager eng = TaxApplication.EngineForId(spouseId);
                            eng.SaveAsToDb(dbDriver);
                            eng.CloseDriverDb();
                        }
                    }
                    //update the opened files list
                    if (LoadedFiles == null) LoadedFiles = new System.Collections.Specialized.StringCollection();
                    LoadedFiles.Add(_fileName);
                    // The folder part becomes the next default save directory; for /a/b/x.17t that
                    // is /a/b.
                    ApplicationStorage.TaxFileSaveDir = _fileName.Substring(0, _fileName.LastIndexOf(System.IO.Path.DirectorySeparatorChar));
                    string fName = taxEngine.GetData("UserInfo", "FirstName").ToString();
                    string lName = taxEngine.GetData("UserInfo", "LastName").ToString();
                    _ZenleRexEditor.Title = "ZenleRex " + TaxEngineManager.TAX_YEARST + " - " + fName + " " + lName + " - " + _fileName;
                    taxEngine.AddFileToHistory(_fileName);
                    // Only the save that took a slot tells the user how many returns remain.
                    if (isFirstTime)
                    {
                        int val = 0;
                        val = _retCounter;
                        string msgE = TaxEngineNLS.ErrorMessage1(MSGID.RETURN_USEAGE, Convert.ToString(val));
                        string msgF = "";
                        // ReportError takes French text in its second argument, so the message is
                        // moved there when the form language is French.
                        if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR) { msgF = msgE; msgE = ""; }
                        ReportError(this, msgE, msgF, TaxEngineSeverity.Information);
                    }
                    dlg.Dispose();
                }
            }
            catch (Exception ex)
            {
                ReportError(this, "Unable to save the return to file name:" + path + ".\nError details: " + ex.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString()
                    , "Impossible d'enregistrer la declaration:" + path + "\nErreur: " + ex.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString()
                    , TaxEngineSeverity.Error);
            }
        }
        /// <summary>
        /// Lets the user choose one .17t file and loads it through OpenReturn(string). On success
        /// it replaces the start window with the editor and tells the app delegate that a return is
        /// open.
        /// </summary>
        public void OpenReturn()
        {
            NSOpenPanel dlg = NSOpenPanel.OpenPanel;
            dlg.FloatingPanel=true;
            dlg.AllowedFileTypes = new string[] { "17t" };
            dlg.AllowsMultipleSelection = false;
            dlg.HidesOnDeactivate = true; //false=progress bar gets stuck
            
            if ((int)dlg.RunModal() == 1)
            {
                _fileName = dlg.Url.Path;
                // _fileName is replaced only when the user confirms the panel.
                dlg.CanHide = true;
            }
            if (_fileName.Length != 0)
            {
                try
                {
                    // The spinner runs until the finally block stops it, even when opening throws.
                    SetCursor(true);
                    if (OpenReturn(_fileName))
                    {
                        IsVisible = false; _ZenleRexEditor.IsVisible = true;
                        AppDelegate appDel = AppKit.NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                        if (appDel != null) appDel.ReturnOpen();
                    }
                }
                catch (Exception xe) { ReportError(this, "Unable to open the return.\nError details: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), "Impossible d'ouvrir la declaration.\nErreur: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), TaxEngineSeverity.Error); }
                finally { SetCursor(false); }
            }
        }
        /// <summary>
        /// Gives a TaxReturnsMgr the shared return state, lets it open the file, and copies the
        /// updated state back only on success. On failure the fields keep their previous values.
        /// </summary>
        public bool OpenReturn(string filePath)
        {
            TaxReturnsMgr tr= new TaxReturnsMgr(this);
            tr.CurrentReturnId = currentReturnId ;
            tr.taxProcessor = taxProcessor ;
            tr.FileName = filePath ;
            tr.LoadedFiles = LoadedFiles ;
            if (!tr.OpenFile(filePath)) return false;
            currentReturnId = tr.CurrentReturnId;
            taxProcessor = tr.taxProcessor;
            filePath = tr.FileName;
            LoadedFiles = tr.LoadedFiles;
            _fileName=tr.FileName ;
            return true;
        }
        /// <summary>
        /// Makes the selected taxpayer's return current. It switches the processor and engine,
        /// rebuilds all form views, reloads the current slip type, shows T1 page 1, and updates the
        /// file name and title. It does nothing for a null taxpayer or one without a processor.
        /// </summary>
        private void ActivateReturn(TaxPayer tp)
        {
            if (tp == null || tp.Processor == null) return;
            taxProcessor = tp.Processor ;
            // Activate changes the engine that TaxApplication treats as current, so every later
            // taxEngine access in this method reads the newly selected return.
            currentReturnId = taxEngine.Activate(tp.SIN);
            try
            {
                SetCursor(true);
                CreateReturnUI();
                // ReloadTSlip resets the slip index so the slip view is rebuilt for the new
                // return's data.
                ReloadTSlip();
                _mainTabGroup.Select(_t1TabView);
                NSTabViewItem item = _t1GeneralTabGroup.Items[0];
                if (item != null)
                {
                    _t1GeneralTabGroup.Select(item);
                }
                _fileName = taxEngine.FileName(taxEngine.ReturnName);
                SetTitle();
            }
            finally { SetCursor(false); }
        }
        /// <summary>
        /// Shorter activation used after a province change. It rebuilds the form views but leaves
        /// the slip, the tab selection and the title alone.
        /// </summary>
        private void ActivateReturn(int sin, TaxProcessor proc)
        {
            taxProcessor = proc;
            currentReturnId = taxEngine.Activate(sin);
            CreateReturnUI();
        }
        /// <summary>
        /// Applies the shared theme colour to the editor. A failure only shows a message.
        /// </summary>
        void SetColorTheme()
        {
            try
            {
                _ZenleRexEditor.BackgroundColor = Utilities.ThemeColor;
            }
            catch (Exception xe)
            {
                ShowMessage("", "Exception: " + xe.Message);
            }
        }
        public void CloseReturn() { CloseCurrent(); }
        /// <summary>
        /// Returns false and closes nothing when the user cancels the save prompt. Otherwise it
        /// deactivates the linked spouse's processor, closes the return and removes it from the
        /// tree. Then it either goes back to the start screen when no returns remain or selects the
        /// first remaining return.
        /// </summary>
        public bool CloseCurrent()
        {
            if (ConfirmSave() == DialogResult.Cancel) return false;
            try
            {
                SetCursor(true);
                // The SIN is read before Close so the tree entry can be removed afterwards.
                int sin = taxEngine.SIN;
                if (taxEngine.IsLinkedReturns)
                {
                    int ssin = taxEngine.GetInt("UserInfo", "SpouseSIN");
                    TaxPayer tp = _taxExplorer.TPforSIN(ssin);
                    TaxProcessor otaxProcessor = tp.Processor;
                    if (otaxProcessor != null)
                        otaxProcessor.Deactivate();
                }
                taxEngine.Close();
                taxProcessor.Deactivate();
                _taxExplorer.RemoveReturn(sin);
                if (LoadedFiles != null && LoadedFiles.Contains(_fileName)) LoadedFiles.Remove(_fileName);
                // If either count reaches zero, the editor is hidden, the start window returns,
                // and both form sets are disposed and set to null.
                if (taxEngine.NumberOfReturns() == 0 || TaxFileExplorer.ReturnsCount == 0)
                {
                    _ZenleRexEditor.IsVisible  = false;
                    this.IsVisible = true;
                    this.Title = "ZenleRex " + TaxEngineManager.TAX_YEARST;
                    _fileName = "";
                    if (federalForms != null) federalForms.Dispose();
                    federalForms = null;
                    if (provincialForms != null) provincialForms.Dispose();
                    provincialForms = null;
                    AppDelegate appDel = AppKit.NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                    if (appDel != null) appDel.MenuNoReturns();
                }
                else
                {
                    TaxFileExplorer.Select(0);
                }
            }
            finally { SetCursor(false); }
            return true;
        }
        /// <summary>
        /// Closes returns one at a time while the tree still has any. It returns false as soon as
        /// the user cancels a save prompt, leaving the remaining returns open.
        /// </summary>
        public bool DoExit()
        {
            try
            {
                string confirmDelNow = ApplicationStorage.GetProperty("SuppressExitPrompt");
                string confirmation = taxEngine.GetString("UserInfo", "Confirmation");
                //if not previously saved, then ask for confirmation on whether to delete back up uplaoded files
                if ((confirmDelNow == null || !confirmDelNow.Equals("Yes")) && (TaxFileExplorer != null && TaxFileExplorer.ReturnsCount != 0) && confirmation.Length < 4)
                {
                }
            }
            catch (Exception kxe) { }
            // Each pass closes the current return, and CloseCurrent selects the next one, so the
            // loop ends when the tree is empty.
            while ((TaxFileExplorer != null && TaxFileExplorer.ReturnsCount != 0))
            {
                if (!CloseCurrent()) return false;
            }
            return true;
        }
        public void SaveAsReturn() { TaxFileSaveAs(); }
        /// <summary>
        /// Sets the shared form scale, flags the scrollable form views for redraw and stores the
        /// factor as Scale, which AwakeFromNib reads at the next start.
        /// </summary>
        public void Zoom(int factor)
        {
            TaxFormComponent.ScaleFactor = factor;
            TaxFormScrollableCanves.NeedsRefresh();
            ApplicationStorage.SetProperty("Scale", Convert.ToString(factor));
        }
        /// <summary>
        /// Chooses the provincial form set from the residence province in UserInfo.ResDec31, using
        /// English or French names. Other spellings of Québec, such as "Quebec", are caught by the
        /// Qu…bec test in the default branch. Any other value is reported as unsupported, and no
        /// new set is built.
        /// </summary>
        protected void CreateProvTabGroup()
        {
            string province = taxEngine.GetData("UserInfo", "ResDec31").ToString();
            _provFormsTG = new FormTabPages(_provincialTabGroup, _formExplorer, false);
            switch (province)
            {
                case "Ontario": provincialForms = new ZenleRexOnForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Alberta": provincialForms = new ZenleRexABForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "British Columbia": case "Colombie-Britannique": provincialForms = new ZenleRexBCForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Québec": provincialForms = new ZenleRexQCForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Newfoundland and Labrador": case "Terre-Neuve-et-Labrador": provincialForms = new ZenleRexNLForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Prince Edward Island": case "Île-du-Prince-Édouard": provincialForms = new ZenleRexPEIForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Nova Scotia": case "Nouvelle-Écosse": provincialForms = new ZenleRexNSForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "New Brunswick": case "Nouveau-Brunswick": provincialForms = new ZenleRexNBForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Manitoba": provincialForms = new ZenleRexMBForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Saskatchewan": provincialForms = new ZenleRexSKForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Northwest Territories": case "Territoires du Nord-Ouest": provincialForms = new ZenleRexNWTForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Yukon": provincialForms = new ZenleRexYTForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                case "Nunavut": provincialForms = new ZenleRexNUForms(taxEngine, _provFormsTG, paperWidth, paperHeight); break;
                default:
                    if (province.StartsWith("Qu") && province.EndsWith("bec"))
                    {
                        provincialForms = new ZenleRexQCForms(taxEngine, _provFormsTG, paperWidth, paperHeight);
                    }
                    else ReportError(this, "Province or territory " + province + " not supported yet", "Province ou territoire " + province + " non traiter", TaxEngineSeverity.Error);
                    break;
            }
            // InitForms prepares the set before AddForms puts its forms into the provincial tab
            // group.
            if (provincialForms != null)
            {
                provincialForms.InitForms();
                provincialForms.AddForms();
            }
        }
        /// <summary>
        /// Builds the federal schedule tabs. The first four entries of AllForms are marked loaded
        /// and listed in the forms tree before AddForms runs. The provincial set then receives
        /// ReplaceFedForms with this federal set, so CreateProvTabGroup has to run first.
        /// </summary>
        protected void CreateFedSchedulesTabGroup()
        {
            _fedSchedTG = new FormTabPages(_federalFormsTabGroup, _formExplorer, true);
            federalForms = new ZenleRexFedForms(taxEngine, _fedSchedTG, paperWidth, paperHeight);
            federalForms.InitForms();
            ZenleRexForm[] forms = federalForms.AllForms;
            // Only indexes 0 to 3 are pre-loaded, and null entries are skipped.
            for (int i = 0; i < 4; i++)
            {
                if (forms[i] != null)
                {
                    forms[i].loaded = true;
                    _formExplorer.AddFedForm(forms[i].name, forms[i].ShortDesc);
                }
            }
            federalForms.AddForms();
            if (provincialForms != null) provincialForms.ReplaceFedForms(federalForms);
        }
        /// <summary>
        /// Shows enMsg or frMsg depending on the form language. The icon and title suffix come from
        /// the severity; any severity other than Information or Warning uses the error style.
        /// </summary>
        private void ReportError(object sender, String enMsg, String frMsg, TaxEngineSeverity sev)
        {
            MessageBoxIcon icon = MessageBoxIcon.Error;
            string msE = " Error";
            string msF = " Erreur";
            switch (sev) 
	        { 
		        case  TaxEngineSeverity.Information:
                        icon=MessageBoxIcon.Information;
                        msE = " Information";
                        msF = " Information";
                        break;
                case TaxEngineSeverity.Warning:
                        icon=MessageBoxIcon.Warning;
                        msE = " Warning";
                        msF = " Advertisement";
                        break;
	        } 
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
                Utilities.ShowMessage(ActiveWindow, enMsg, "ZenleRex " + TaxEngineManager.TAX_YEARST + msE
                , MessageBoxButtons.Close, icon);
            else Utilities.ShowMessage(ActiveWindow, frMsg, "ZenleRex " + TaxEngineManager.TAX_YEARST + msF
                , MessageBoxButtons.Close, icon);
        }
        /// <summary>
        /// Single-message variant used for engine errors. The title suffix is "Erreur" in French
        /// for errors and "Information" for both information and warnings.
        /// </summary>
        private void ReportError(object sender, String Msg, TaxEngineSeverity sev)
        {
            MessageBoxIcon icon = MessageBoxIcon.Error;
            string msE = " Error";
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR) msE = " Erreur";
            switch (sev)
            {
                case TaxEngineSeverity.Information:
                    icon = MessageBoxIcon.Information;
                    msE = " Information";
                    break;
                case TaxEngineSeverity.Warning:
                    icon = MessageBoxIcon.Warning;
                    msE = " Information";
                    break;
            }
            Utilities.ShowMessage(ActiveWindow, Msg, "ZenleRex " + TaxEngineManager.TAX_YEARST + msE,
                MessageBoxButtons.Close, icon);
        }
        public void SetOptions()
        {
            Options dlg = new Options();
            dlg.ShowModal(ActiveWindow);
        }
        /// <summary>
        /// Sets up the print helper for a partial return that includes federal forms and gives it
        /// to the T1135 dialog.
        /// </summary>
        public void FileT1135Form()
        {
            if (_NotCertifiedYet) NotCertifiedYet();
            else
            {
                File1035 dlg = new File1035();
                _printHelperView.taxProcessor = taxProcessor;
                _printHelperView.federalForms = federalForms;
                _printHelperView.provincialForms = provincialForms;
                _printHelperView.PrintProvOnly = false;
                _printHelperView.PartialReturn = true;
                dlg._printHelperView = _printHelperView;
                dlg.ShowModal(ActiveWindow);
            }
        }
        /// <summary>
        /// Puts the finish page inside the AFR panel and runs the panel as a modal sheet. _noaView
        /// is cleared first so AFRWinBntClose ends the modal session; the page view is detached
        /// afterwards.
        /// </summary>
        public void InvokeTDDWindow()
        {
            if (_NotCertifiedYet) NotCertifiedYet();
            else
            {
                _noaView = null;
                WizardFinishPage noaPage = new WizardFinishPage();
                noaPage.LoadView();
                noaPage.Initialize();
                noaPage.Parent = _AFRPanel;
                _AFRView.AddSubview(noaPage.View);
                NSApplication.SharedApplication.BeginSheet(_AFRPanel, ActiveWindow);
                NSApplication.SharedApplication.RunModalForWindow(_AFRPanel);
                noaPage.View.RemoveFromSuperview();
            }
        }
        /// <summary>
        /// Runs the disclaimer on the active window first and stops if the notice is not ready.
        /// Otherwise the NOA viewer goes into the AFR panel, the panel is shown without a modal
        /// loop, and the viewer is kept in _noaView so AFRWinBntClose only hides it.
        /// </summary>
        public void InvokeNOAWindow()
        {
            if (_NotCertifiedYet) NotCertifiedYet();
            else
            {
                WizardFinishPage noaPage = new WizardFinishPage();
                noaPage.LoadView();
                noaPage.Initialize();
                noaPage.Parent = ActiveWindow;
                noaPage.StartDisclaimer();
                if (!noaPage.NOAReady) return;
                noaPage.Parent = _AFRPanel;
                _AFRView.AddSubview(noaPage.NOAViewer);
                _AFRPanel.IsVisible = true;
                _noaView = noaPage.NOAViewer;
            }
        }
        /// <summary>
        /// Checks that the return can be refiled: it confirms a filing when no confirmation is
        /// stored, runs the exclusion checks, saves, validates and rejects non-residents. It then
        /// fills the refile sheet from RefileDiff and runs the sheet modally.
        /// </summary>
        public void InvokeReFile()
        {
            if (_NotCertifiedYet) NotCertifiedYet();
            else
            {
                string confirmation = taxEngine.GetString("UserInfo", "Confirmation");
                // An empty confirmation number means this return holds no record of a filing. The
                // user may still choose to continue.
                if (confirmation.Length == 0)
                {
                    string msg = "This return was not filed yet or was filed by another software.";
                    msg += "\r\n\r\nIf you did not file this return yet, then you need to use the NETFILE to file it.\r\n\r\nContinue anyway?";
                    if (Utilities.ShowMessage(ActiveWindow, msg, "ZenleRex " + TaxEngineManager.TAX_YEARST + "Initial filing", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        return;
                }
                _surveyCodes = null;
                WizardFinishPage noaPage = new WizardFinishPage();
                noaPage.LoadView();
                noaPage.Initialize();
                noaPage.Parent = ActiveWindow;
                // The exclusion step decides NOAReady; when it is false, refiling stops without a
                // message from this method.
                noaPage.StartReFILEExclusions();
                if (!noaPage.NOAReady) return;
                NetfileEfileHandlerInterface eh = taxEngine.NetfileEfileHandler;
                try
                {
                    // Refiling continues only when ConfirmSave returns Yes. If the save throws,
                    // the error is reported and the method still goes on to validation.
                    if (ConfirmSave() != DialogResult.Yes) return;
                }
                catch (Exception xe)
                {
                    ReportError(this, "Unable to properly save the return. Please use Save as to try save to a new file name and location. ", "Unable to properly save the return. Please use Save as to try save to a new file name and location.", TaxEngineSeverity.Error);
                }
                // Notifications are off while the NETFILE-only lines are processed and validated.
                // PostProcessNetfile runs right after validation, in the same order Validate uses.
                taxEngine.DisableNotification = true;
                eh.ProcessNetfileOnlyLines();
                StringCollection errors = eh.ValidateForNetfile(false);
                eh.PostProcessNetfile();
                taxEngine.DisableNotification = false;
                if (errors.Count != 0)
                {
                    ReportError(this, "The return contains errors. Please fix the errors and try again. ", "La déclaration contient des erreurs. Veuillez corriger les erreurs et réessayer.", TaxEngineSeverity.Error);
                    return;
                }
                string depDate = taxEngine.GetString("UserInfo", "DepartureDate");
                // A departure date of four or more characters marks a non-resident return, which
                // is refused.
                if (depDate.Length >= 4)
                {
                    ReportError(this, "A non-resident return is not elegible for ReFILE.", "Une déclaration de non-résident  n'est pas admissible pour ReTRANSMETTRE.", TaxEngineSeverity.Error);
                    return;
                }
                // RefileDiff supplies the last confirmation number, the filing date, the survey
                // codes and an HTML view of the differences.
                RefileDiff diffChecker = new RefileDiff();
                // Both confirmation boxes are cleared. RefileConfBoxChecked enables OK only when
                // both are ticked again.
                _RefileConfBox1.State = _RefileConfBox2.State = 0;
                _ReFileConfTxt.StringValue = diffChecker.LastConfirmation;
                _ReFileDateTxt.StringValue = diffChecker.LastFileDate;
                _surveyCodes = diffChecker.SurveyCodes;

                NSData aData = NSData.FromString(diffChecker.DiffHTMLContent);              
                _ReFileTextView.TextStorage.SetString(new NSMutableAttributedString(""));
                NSDictionary attribs;
                // The diff is parsed as HTML with "/" as its base URL and replaces the text view's
                // content before scrolling to the top.
                NSAttributedString htmlw = new NSAttributedString(aData, new NSUrl("/"), out attribs);
                                
                _ReFileTextView.InsertText(htmlw);
                _ReFileTextView.ScrollPoint(new CoreGraphics.CGPoint(0, 0));
                NSApplication.SharedApplication.BeginSheet(_ReFilePanel, ActiveWindow);
                NSApplication.SharedApplication.RunModalForWindow(_ReFilePanel);
            }
        }
        /// <summary>
        /// The default refresh option is 2. A FormsRefresh property that parses as an integer
        /// replaces it.
        /// </summary>
        void InitFormsRefresh()
        {
            int num = 2;
            ZenleRex.Graphics.TaxFormPage.FormsRefreshOption = num;//use class default
            string configVal = ApplicationStorage.GetProperty("FormsRefresh");
            if (!string.IsNullOrEmpty(configVal))
            {
                if (int.TryParse(configVal, out num)) ZenleRex.Graphics.TaxFormPage.FormsRefreshOption = num;
            }
        }
        public ITaxExplorer TaxFileExplorer
        {
            get { return _taxExplorer; }
        }
        public bool Enterprise
        {
            get { return false; }
        }
        public bool DBServicesEnabled
        {
            get { return false; }
        }
        /// <summary>
        /// Starts or stops the spinner of whichever window is showing: the editor's when it is
        /// visible, otherwise the start window's.
        /// </summary>
        public void SetCursor(bool busy)
        {
            if (busy)
            {
                if (_ZenleRexEditor.IsVisible) _spinnerEdt.StartAnimation(_ZenleRexEditor);
                else
                    _spinner.StartAnimation(this);
            }
            else
            {
                if (_ZenleRexEditor.IsVisible) _spinnerEdt.StopAnimation(_ZenleRexEditor);
                else
                    _spinner.StopAnimation(this);
            }
        }
        /// <summary>
        /// Picks the English or French message by form language and shows it with the error title
        /// and icon.
        /// </summary>
        public void ReportError(string msgE, string msgF, ZenleRex.TaxEngine.TaxEngineSeverity sev)
        {
            if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.EN)
                Utilities.ShowMessage(ActiveWindow, msgE, "ZenleRex Error", MessageBoxButtons.Close, MessageBoxIcon.Error);
            else Utilities.ShowMessage(ActiveWindow, msgF, "Erreur ZenleRex", MessageBoxButtons.Close, MessageBoxIcon.Error);
        }
        /// <summary>
        /// Shows an information box with an OK button and always returns true.
        /// </summary>
        public bool ShowMessage(string title,string message)
        {
            Utilities.ShowMessage(ActiveWindow, message, title, MessageBoxButtons.OK,MessageBoxIcon.Information );
            return true;
        }
        public void ShowHelpMessage(string title, string msg)
        {
            ShowMessage(title, msg);
        }
        /// <summary>
        /// Shows the password sheet with errMsg. On OK, ret is 1 and the typed text is returned; on
        /// cancel, ret is 0 and an empty string is returned.
        /// </summary>
        public string GetPassword(string errMsg, string backupLink, out int ret)
        {
            string retrnStr = "";
            if (ShowGetPAssword(errMsg, out retrnStr))
            {
                ret = 1;
                return retrnStr;
            }
            else
            {
                ret = 0;
                return "";
            }
        }
        /// <summary>
        /// Always reads TaxApplication.CurrentEngineManager. After any Activate call it refers to a
        /// different return, which is why callers re-activate the original return before touching
        /// its data.
        /// </summary>
        ZenleRex.TaxEngine.TaxEngineManager taxEngine { get { return ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager; } }
        /// <summary>
        /// Rebuilds the whole editor for the current return: the provincial set first, then the
        /// four T1 page views, the federal schedules, the summary page and the slip entries in the
        /// forms tree, and finally the theme. An exception is shown in a message box.
        /// </summary>
        public void CreateReturnUI()
        {
            try
            {
                taxEngine.RefreshTable("UserInfo");
               _formExplorer.Clear();
                // The provincial set must exist before the T1 pages, because the four page
                // definition files come from provincialForms.T1P1 to T1P4.
                CreateProvTabGroup();
                TaxFormPage taxPage1 = new TaxFormPage(taxEngine, -1, paperWidth, paperHeight, 0.0f, tfdFileRepository + provincialForms.T1P1, true);
                TaxFormPage taxPage2 = new TaxFormPage(taxEngine, -1, paperWidth, paperHeight, 0.0f, tfdFileRepository + provincialForms.T1P2, true);
                TaxFormPage taxPage3 = new TaxFormPage(taxEngine, -1, paperWidth, paperHeight, 0.0f, tfdFileRepository + provincialForms.T1P3, true);
                TaxFormPage taxPage4 = new TaxFormPage(taxEngine, -1, paperWidth, paperHeight, 0.0f, tfdFileRepository + provincialForms.T1P4, true);
                // Each T1 tab gets its own scrollable canvas over a fresh page, replacing the
                // views of the previously active return.
                _t1GeneralTabGroup.Items[0].View = new TaxFormScrollableCanves(taxPage1);
                _t1GeneralTabGroup.Items[1].View = new TaxFormScrollableCanves(taxPage2);
                _t1GeneralTabGroup.Items[2].View = new TaxFormScrollableCanves(taxPage3);
                _t1GeneralTabGroup.Items[3].View = new TaxFormScrollableCanves(taxPage4);
                _formExplorer.AddFedForm("T1 Page 1", "T1 Page 1");
                _formExplorer.AddFedForm("T1 Page 2", "T1 Page 2");
                _formExplorer.AddFedForm("T1 Page 3", "T1 Page 3");
                _formExplorer.AddFedForm("T1 Page 4", "T1 Page 4");
                CreateFedSchedulesTabGroup();
                //summary view
                TaxFormPage summaryTFPage = new TaxFormPage(taxEngine, -1, 600, 770, 0.0f, tfdFileRepository + "Federal\\Summary.tfd", false);
                summaryTFPage.SetAutoRefresh();
                taxExplorerSummaryView.AddSubview(summaryTFPage);
                summaryTFPage.SetFrameOrigin(new CoreGraphics.CGPoint(3, -475));
                AddTslipToTree();
                SetColorTheme();
            }
            catch (Exception xe) { ShowMessage("Unexpected error", xe.Message); }
        }
        /// <summary>
        /// Adds the slip entries to the forms tree as id and label pairs. The id is what ShowTSlip
        /// receives, for example "T4AOAS" is listed as "T4A(OAS)".
        /// </summary>
        void AddTslipToTree()
        {
            _formExplorer.AddTslip("T4", "T4");
            _formExplorer.AddTslip("RC62", "RC62");
            _formExplorer.AddTslip("T4A", "T4A");
            _formExplorer.AddTslip("T4E", "T4E");
            _formExplorer.AddTslip("T4F", "T4F");
            _formExplorer.AddTslip("T4RSP", "T4RSP");
            _formExplorer.AddTslip("T4RIF", "T4RIF");
            _formExplorer.AddTslip("T4PS", "T4PS");
            _formExplorer.AddTslip("T4AOAS", "T4A(OAS)");
            _formExplorer.AddTslip("T4AP", "T4A(P)");
            _formExplorer.AddTslip("T4ARCA", "T4A-RCA");
            _formExplorer.AddTslip("T5", "T5");
            _formExplorer.AddTslip("T5007", "T5007");
            _formExplorer.AddTslip("T5008", "T5008");
            _formExplorer.AddTslip("T3", "T3");
            _formExplorer.AddTslip("T5013", "T5013");
            _formExplorer.AddTslip("T10", "T10");
            _formExplorer.AddTslip("T2202", "T2202");
        }
        public void SetTitle(string title) { _ZenleRexEditor.Title = title; }
        /// <summary>
        /// The title is the name plus the file path. Once the return has a confirmation number, the
        /// number and the filing time are appended.
        /// </summary>
        public void SetTitle()
        {
            string fName = taxEngine.GetData("UserInfo", "FirstName").ToString();
            string lName = taxEngine.GetData("UserInfo", "LastName").ToString();
            string confirmation = taxEngine.GetString("UserInfo", "Confirmation");
            string fileDate = taxEngine.GetString("UserInfo", "FileTmDt");
            string title = "ZenleRex " + TaxEngineManager.TAX_YEARST + " - " + fName + " " + lName + " - " + _fileName;
            if (confirmation.Length != 0) title = title + " Conf# " + confirmation + " Date: " + fileDate;
            _ZenleRexEditor.Title = title;
        }
        public void ReturnLoaded(bool isNewRet)
        {
        }
        public void ReturnSelected(int sin, TaxProcessor proc)
        {
        }
        public void InitT183()
        {
        }
        /// <summary>
        /// Closes the AFR panel in two ways. With an NOA viewer attached, the panel is only hidden
        /// and the viewer detached. Otherwise the modal sheet begun in InvokeTDDWindow is ended.
        /// </summary>
        [Export("AFRWinBntClose:")]
        void AFRWinBntClose(NSObject sender)
        {
            if (_noaView != null)
            {
                _AFRPanel.IsVisible=false;
                WizardFinishPage p = sender as WizardFinishPage;
                _noaView.RemoveFromSuperview();
            }
            else
            {
                NSApplication.SharedApplication.StopModal();
                NSApplication.SharedApplication.EndSheet(_AFRPanel);
                _AFRPanel.OrderOut(sender);
            }
        }

        /// <summary>
        /// Ends the modal loop started in ShowAboutPanel. The other sheets here close with the same
        /// StopModal, EndSheet and OrderOut sequence.
        /// </summary>
        [Export("CloseAboutBox:")]
        void CloseAboutBox(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_aboutPanel);
            _aboutPanel.OrderOut(sender);
        }

        /// <summary>
        /// Process.Start hands the address to the system's default handler.
        /// </summary>
        [Export("Donate:")]
        void Donate(NSObject sender)
        {
            Process.Start("http://www.returnfiler.example/en/?page=4");
        }

        [Export("FaceBook:")]
        void FaceBook(NSObject sender)
        {
            Process.Start("https://www.facebook.com/ZenleRex");
        }

        /// <summary>
        /// Opens the installed help page through a file URL built from InstallDir.
        /// </summary>
        [Export("HelpBnt:")]
        void HelpBnt(NSObject sender)
        {
            Process.Start("file:///" + ApplicationStorage.InstallDir + "Support/WebHelp/index.htm");
        }

        [Export("HowToBnt:")]
        void HowToBnt(NSObject sender)
        {
            Process.Start("file:///" + ApplicationStorage.InstallDir + "Support/WebHelp/scr/How_to_....htm");
        }

        /// <summary>
        /// Import runs the same new-return flow with the wizard in import mode.
        /// </summary>
        [Export("ImportBnt:")]
        void ImportBnt(NSObject sender)
        {
            NewReturn(true);
        }

        [Export("PassCancelClicked:")]
        void PassCancelClicked(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordSetPanel);
            _passwordSetPanel.OrderOut(sender);
        }

        /// <summary>
        /// Records a cancel before ending the loop, so ShowGetPAssword returns false.
        /// </summary>
        [Export("PassGetCancelClicked:")]
        void PassGetCancelClicked(NSObject sender)
        {
           _getPassResult = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordGetPanel);
            _passwordGetPanel.OrderOut(sender);
        }

        [Export("PassGetOKClicked:")]
        void PassGetOKClicked(NSObject sender)
        {
            _getPassResult = true;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_passwordGetPanel);
            _passwordGetPanel.OrderOut(sender);
        }

        /// <summary>
        /// Validates the two password fields, then changes or removes the return's password. When
        /// the file exists, it rewrites the file so it opens with the new password, keeping a .bak
        /// copy until the rewrite ends.
        /// </summary>
        [Export("PassOKClicked:")]
        void PassOKClicked(NSObject sender)
        {
            // The backup sits next to the file, so /a/x.17t is backed up to /a/x.17t.bak.
            string bakFileName = _fileName + ".bak";
            // A new password with an empty retype is rejected and both fields are cleared. So is
            // any pair that differs, such as "abc" and "abd".
            if (_passText1.StringValue.Length != 0 && _passText2.StringValue.Length == 0)
            {
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN) ShowMessage("Password error", "You need to re-type your password");
                else ShowMessage("Erreur", "Vous devez retaper votre mot de passe");
                _passText1.StringValue = "";
                _passText2.StringValue = "";
            }
            else if (!_passText1.StringValue.Equals(_passText2.StringValue))
            {
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN) ShowMessage("Password error", "Entered passwords are not identical; please make sure to re-type the same password");
                else ShowMessage("Erreur", "Les mots de passe ne sont pas identiques ; veillez svp retaper le même mot de passe");

                _passText1.StringValue = "";
                _passText2.StringValue = "";
            }
            else
            {
                try
                {
                    string oldPassword = taxEngine.Password;
                    bool needChange = false;
                    // The reset box removes an existing password. Otherwise a non-empty password
                    // that differs from the old one replaces it. Any other input leaves needChange
                    // false and the file untouched.
                    if (_passCheckReset.State==NSCellStateValue.On && oldPassword.Length != 0)
                    {
                        taxEngine.Password = "";
                        needChange = true;
                    }
                    else if (_passText1.StringValue.Length != 0 && !_passText1.StringValue.Equals(oldPassword))
                    {
                        taxEngine.Password = _passText1.StringValue;
                        needChange = true;
                    }
                    // The rewrite saves, closes the database, copies the file to .bak, deletes it,
                    // creates a fresh database opened with the new password and writes the
                    // in-memory return into it, followed by a linked spouse return.
                    if (needChange && _fileName != null && _fileName.Length != 0 && File.Exists(_fileName))
                    {
                        taxEngine.Save();
                        taxEngine.CloseDb();//save to db from mem
                        File.Copy(_fileName, bakFileName, true);
                        File.Delete(_fileName);
                        SQLiteDbDriver dbDriver = new SQLiteDbDriver(_fileName, taxEngine.Password);
                        dbDriver.CreateNewDb();
                        taxEngine.SaveAsToDb(dbDriver);
                        taxEngine.CloseDriverDb();
                        if (taxEngine.IsLinkedReturns)
                        {
                            int spouseId = taxEngine.SpouseReturnId;
                            if (spouseId != -1)
                            {
                                TaxEngineManager eng = TaxApplication.EngineForId(spouseId);
                                eng.SaveAsToDb(dbDriver);
                                eng.CloseDriverDb();
                                eng.Password = _passText1.StringValue;
                            }
                        }
                    }
                }
                catch (Exception pxe)
                {
                    // If the rewrite failed after the original was deleted, the backup is copied
                    // back into its place.
                    if (!File.Exists(_fileName) && File.Exists(bakFileName)) File.Copy(bakFileName, _fileName, true);
                }
                finally
                {
                    // The backup is deleted and the sheet is closed in the finally block, so a
                    // failure still ends the modal loop.
                    if (bakFileName != null && bakFileName.Length != 0 && File.Exists(bakFileName)) File.Delete(bakFileName);
                    NSApplication.SharedApplication.StopModal();
                    NSApplication.SharedApplication.EndSheet(_passwordSetPanel);
                    _passwordSetPanel.OrderOut(sender);
                }
            }
        }

        /// <summary>
        /// The button tag, 1 to 4, selects which stored recent path is opened.
        /// </summary>
        [Export("RecentReturnClick:")]
        void RecentReturnClick(NSObject sender)
        {
            NSButton n = sender as NSButton;
            if (n != null)
            {
                OpenRecentReturn((int)n.Tag);
            }
        }

        [Export("ReFileCancel:")]
        void ReFileCancel(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_ReFilePanel);
            _ReFilePanel.OrderOut(sender);
        }

        /// <summary>
        /// OK is enabled only while both confirmation boxes are ticked.
        /// </summary>
        [Export("RefileConfBoxChecked:")]
        void RefileConfBoxChecked(NSObject sender)
        {
            _RefileOKbnt.Enabled = _RefileConfBox1.State == NSCellStateValue.On && _RefileConfBox2.State == NSCellStateValue.On;
        }

        /// <summary>
        /// Closes the refile sheet first, then runs the NETFILE wizard in refile mode with the
        /// survey codes from InvokeReFile. Messages attach to the wizard while it is open.
        /// </summary>
        [Export("ReFileOK:")]
        void ReFileOK(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_ReFilePanel);
            _ReFilePanel.OrderOut(sender);
            NetfileWizard dlg = new NetfileWizard(false);
            try
            {
                dlg.IsRefile = true;
                dlg.SurveyCodes = _surveyCodes;
                _clientErrorWindow = dlg.Window;
                dlg.ShowModal(_ZenleRexEditor);
            }
            finally { _clientErrorWindow = null; }
        }
        /// <summary>
        /// Tag 1 maps to the RL1 relevé, and the id is remembered for ReleveIdList.
        /// </summary>
        [Export("ReleveButton:")]
        void ReleveButton(NSObject sender)
        {
            string id = "";
            NSButton p = sender as NSButton;
            switch ((long)p.Tag)
            {
                case 1: id = "RL1"; break;
            }
            ShowRLlip(id, 0);
            _currentRLslip = id;
        }

        /// <summary>
        /// The popup's selected index is used as the relevé instance row.
        /// </summary>
        [Export("ReleveIdList:")]
        void ReleveIdList(NSObject sender)
        {
            NSPopUpButton p = sender as NSPopUpButton;
            ShowRLlip(_currentRLslip, (int)p.IndexOfSelectedItem);
        }

        /// <summary>
        /// Shows the dependants editor inside a generic dialog over the editor.
        /// </summary>
        [Export("ToolBarDependants:")]
        void ToolBarDependants(NSObject sender)
        {
            DependantInfo dlg = new DependantInfo();
            GenericDialog diag = new GenericDialog();
            diag.SetClient(dlg);
            try
            {
                diag.ShowModal(_ZenleRexEditor);
            }
            finally { _clientErrorWindow = null; }
        }

        /// <summary>
        /// Shows the forms dialog. After OK, each form whose changed flag is set is toggled: opened
        /// if it was not loaded, removed from the tabs and the forms tree if it was. The forms tree
        /// is refreshed only when something changed.
        /// </summary>
        [Export("ToolBarForms:")]
        void ToolBarForms(NSObject sender)
        {
            bool needRefresh = false;
            TaxForms dlg = new TaxForms(federalForms, provincialForms);
            try
            {
                _clientErrorWindow = dlg.Window;
                if (dlg.ShowModal(_ZenleRexEditor))
                {
                    _clientErrorWindow = null;
                    ZenleRexForm[] forms = federalForms.AllForms;
                    foreach (ZenleRexForm f in forms)
                    {
                        // For example, ticking an unloaded federal schedule sets changed, so
                        // AddForm opens it. Clearing changed keeps the form from toggling again on
                        // the next OK.
                        if (f != null && f.changed)
                        {
                            if (!f.loaded)
                            {
                                federalForms.AddForm(f.name);
                            }
                            else
                            {
                                federalForms.RemoveForm(f.name);
                                _formExplorer.RemoveFedForm(f.name);
                            }
                            f.changed = false;
                            needRefresh = true;
                        }
                    }
                    forms = provincialForms.AllForms;
                    foreach (ZenleRexForm f in forms)
                    {
                        if (f != null && f.changed)
                        {
                            if (!f.loaded)
                            {
                                provincialForms.AddForm(f.name);
                            }
                            else
                            {
                                provincialForms.RemoveForm(f.name);
                                _formExplorer.RemoveProvForm(f.name);
                            }
                            f.changed = false;
                            needRefresh = true;
                        }
                    }
                }
            }
            finally { _clientErrorWindow = null; }
            if (needRefresh) _formExplorer.Refresh();
        }

        [Export("ToolBarHelp:")]
        void ToolBarHelp(NSObject sender)
        {
            Process.Start("file:///" + ApplicationStorage.InstallDir + "Support/WebHelp/index.htm");
        }

        /// <summary>
        /// Both exported selectors start the same NETFILE flow.
        /// </summary>
        [Export("ToolBarNetfile:")]
        void ToolBarNetfile(NSObject sender)
        {
            StartNetfile();
        }

        [Export("ToolBarNetile:")]
        void ToolBarNetile(NSObject sender)
        {
            StartNetfile();
        }

        [Export("ToolBarNew:")]
        void ToolBarNew(NSObject sender)
        {
            NewReturn(false);
        }

        [Export("ToolBarOpen:")]
        void ToolBarOpen(NSObject sender)
        {
            OpenReturn();
        }

        /// <summary>
        /// When Optimizer.CanInvoke is false, a notice is shown instead of the optimizer.
        /// </summary>
        [Export("ToolBarOptimizer:")]
        void ToolBarOptimizer(NSObject sender)
        {
            if (!Optimizer.CanInvoke)
            {
                Utilities.ShowMessage(_ZenleRexEditor, TaxEngineNLS.ErrorMessage(MSGID.OPTIMIZER)
                    , "ZenleRex " + TaxEngineManager.TAX_YEARST,
                     MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                Optimizer dlg = new Optimizer();
                dlg.ShowModal(_ZenleRexEditor);
            }
        }

        [Export("ToolBarPrint:")]
        void ToolBarPrint(NSObject sender)
        {
            PrintReturn();
        }

        [Export("ToolBarRRSP:")]
        void ToolBarRRSP(NSObject sender)
        {
            RRSPWindow dlg = new RRSPWindow();
            try
            {
                _clientErrorWindow = dlg.Window;
                dlg.ShowModal(_ZenleRexEditor);
            }
            finally { _clientErrorWindow = null; }
        }

        [Export("ToolBarSave:")]
        void ToolBarSave(NSObject sender)
        {
            SaveReturn();
        }

        [Export("ToolBarValidate:")]
        void ToolBarValidate(NSObject sender)
        {
            Validate();
        }

        [Export("ToolBarWizard:")]
        void ToolBarWizard(NSObject sender)
        {
            StartWizard(false);
        }

        [Export("ToolButtonNew:")]
        void ToolButtonNew(NSObject sender)
        {
            try { NewReturn(false); }
            catch (Exception xe) { ShowMessage("Unexpected error", xe.Message); }
        }

        [Export("ToolButtonOpen:")]
        void ToolButtonOpen(NSObject sender)
        {
            OpenReturn();
        }

        /// <summary>
        /// Maps the button tag to a slip id, such as tag 2 to "T4" or tag 71 to "T5013-1", and
        /// shows instance 0. An unknown tag passes an empty id.
        /// </summary>
        [Export("TslipButton:")]
        void TslipButton(NSObject sender)
        {
            string idVal = "";
            NSButton p = sender as NSButton;
            switch ((long)p.Tag)
            {
                case 1:
                    idVal = "T3";
                    break;
                case 2:
                    idVal = "T4";
                    break;
                case 3:
                    idVal = "T5";
                    break;
                case 4:
                    idVal = "T10";
                    break;
                case 5:
                    idVal = "T5007";
                    break;
                case 6:
                    idVal = "T5008";
                    break;
                case 7:
                    idVal = "T5013";
                    break;
                case 71:
                    idVal = "T5013-1";
                    break;
                case 8:
                    idVal = "T4A";
                    break;
                case 9:
                    idVal = "T4AP";
                    break;
                case 10:
                    idVal = "T4AOAS";
                    break;
                case 11:
                    idVal = "T4ARCA";
                    break;
                case 12:
                    idVal = "T4E";
                    break;
                case 13:
                    idVal = "T4RSP";
                    break;
                case 14:
                    idVal = "T4RIF";
                    break;
                case 15:
                    idVal = "T4PS";
                    break;
                case 16:
                    idVal = "RC62";
                    break;
                case 17:
                    idVal = "T2202";
                    break;
            }
            ShowTSlip(idVal, 0);
        }

        [Export("TslipCountryCancel:")]
        void TslipCountryCancel(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipCountryIdPanel);
            _tslipCountryIdPanel.OrderOut(sender);
        }

        /// <summary>
        /// Stores the internal country code and shows the chosen label on the button. For example,
        /// "USA" (or "EUA" in French) is written as CN1. Nothing is written when no item is
        /// selected.
        /// </summary>
        [Export("TslipCountryOK:")]
        void TslipCountryOK(NSObject sender)
        {
            if (_tslipCountryList.IndexOfSelectedItem != -1)
            {
                taxEngine.SetData(_currentTslipBnt.TableName, _currentTslipBnt.ColumnName,
                    _currentTslipBnt.Row, GetCNIdForCountry(_tslipCountryList.Title));
                _currentTslipBnt.Title = _tslipCountryList.Title;
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipCountryIdPanel);
            _tslipCountryIdPanel.OrderOut(sender);
        }

        /// <summary>
        /// The popup's selected index is used as the slip instance row for the current slip type.
        /// </summary>
        [Export("TslipIdList:")]
        void TslipIdList(NSObject sender)
        {
            NSPopUpButton p = sender as NSPopUpButton;
            ShowTSlip(_currentTslip, (int)p.IndexOfSelectedItem);
        }

        /// <summary>
        /// Cancel forgets the pending button without writing anything.
        /// </summary>
        [Export("TslipT4ProvCancel:")]
        void TslipT4ProvCancel(NSObject sender)
        {
            _currentTslipBnt = null;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipT4ProvPanel);
            _tslipT4ProvPanel.OrderOut(sender);
        }

        /// <summary>
        /// Stores the province name exactly as shown in the current language. GetProvForLang
        /// translates it back for display.
        /// </summary>
        [Export("TslipT4ProvOKPressed:")]
        void TslipT4ProvOKPressed(NSObject sender)
        {
            if (_tslipT4ProvList.IndexOfSelectedItem != -1)
            {
                taxEngine.SetData(_currentTslipBnt.TableName, _currentTslipBnt.ColumnName,
                    _currentTslipBnt.Row, _tslipT4ProvList.Title);
                _currentTslipBnt.Title = _tslipT4ProvList.Title;
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipT4ProvPanel);
            _tslipT4ProvPanel.OrderOut(sender);
        }

        [Export("TslipYesNo_Cancel:")]
        void TslipYesNo_Cancel(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipYesNoPanel);
            _tslipYesNoPanel.OrderOut(sender);
        }

        /// <summary>
        /// The button title changes only when one radio is on. The stored value is "Y" when Yes is
        /// on and "N" otherwise, so OK with neither selected stores "N".
        /// </summary>
        [Export("TslipYesNo_OK:")]
        void TslipYesNo_OK(NSObject sender)
        {
            if (_tslipYesNo_Yes.State == NSCellStateValue.On) _currentTslipBnt.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.FR ? "Oui" : "Yes";
            else if (_tslipYesNo_No.State == NSCellStateValue.On) _currentTslipBnt.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.FR ? "Non" : "No";
            taxEngine.SetData(_currentTslipBnt.TableName, _currentTslipBnt.ColumnName
                , _currentTslipBnt.Row, _tslipYesNo_Yes.State == NSCellStateValue.On ? "Y" : "N");
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_tslipYesNoPanel);
            _tslipYesNoPanel.OrderOut(sender);

        }

        [Export("TutorielsBnt:")]
        void TutorielsBnt(NSObject sender)
        {
            Process.Start("file:///" + ApplicationStorage.InstallDir + "Support/WebHelp/scr/Tutorials.htm");
        }

        /// <summary>
        /// Disposes each outlet that is not null and sets its property to null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (_aboutImage != null)
            {
                _aboutImage.Dispose();
                _aboutImage = null;
            }

            if (_aboutPanel != null)
            {
                _aboutPanel.Dispose();
                _aboutPanel = null;
            }

            if (_AFRPanel != null)
            {
                _AFRPanel.Dispose();
                _AFRPanel = null;
            }

            if (_AFRView != null)
            {
                _AFRView.Dispose();
                _AFRView = null;
            }

            if (_AFRWinView != null)
            {
                _AFRWinView.Dispose();
                _AFRWinView = null;
            }

            if (_backgroundImage != null)
            {
                _backgroundImage.Dispose();
                _backgroundImage = null;
            }

            if (_buildDate != null)
            {
                _buildDate.Dispose();
                _buildDate = null;
            }

            if (_certifiedImg != null)
            {
                _certifiedImg.Dispose();
                _certifiedImg = null;
            }

            if (_donateBnt != null)
            {
                _donateBnt.Dispose();
                _donateBnt = null;
            }

            if (_donateImg != null)
            {
                _donateImg.Dispose();
                _donateImg = null;
            }

            if (_donateLbl != null)
            {
                _donateLbl.Dispose();
                _donateLbl = null;
            }

            if (_explorerView != null)
            {
                _explorerView.Dispose();
                _explorerView = null;
            }

            if (_facebookBnt != null)
            {
                _facebookBnt.Dispose();
                _facebookBnt = null;
            }

            if (_facebookImg != null)
            {
                _facebookImg.Dispose();
                _facebookImg = null;
            }

            if (_facebookLbl != null)
            {
                _facebookLbl.Dispose();
                _facebookLbl = null;
            }

            if (_federalFormsTabGroup != null)
            {
                _federalFormsTabGroup.Dispose();
                _federalFormsTabGroup = null;
            }

            if (_fedTabView != null)
            {
                _fedTabView.Dispose();
                _fedTabView = null;
            }

            if (_fedTslipSplitView != null)
            {
                _fedTslipSplitView.Dispose();
                _fedTslipSplitView = null;
            }

            if (_fedTslipTab != null)
            {
                _fedTslipTab.Dispose();
                _fedTslipTab = null;
            }

            if (_fedTslipView != null)
            {
                _fedTslipView.Dispose();
                _fedTslipView = null;
            }

            if (_formsListSplitView != null)
            {
                _formsListSplitView.Dispose();
                _formsListSplitView = null;
            }

            if (_formsSplitView != null)
            {
                _formsSplitView.Dispose();
                _formsSplitView = null;
            }

            if (_formsView != null)
            {
                _formsView.Dispose();
                _formsView = null;
            }

            if (_helpBnt != null)
            {
                _helpBnt.Dispose();
                _helpBnt = null;
            }

            if (_howToBnt != null)
            {
                _howToBnt.Dispose();
                _howToBnt = null;
            }

            if (_importBnt != null)
            {
                _importBnt.Dispose();
                _importBnt = null;
            }

            if (_infoSplitView != null)
            {
                _infoSplitView.Dispose();
                _infoSplitView = null;
            }

            if (_logoImage != null)
            {
                _logoImage.Dispose();
                _logoImage = null;
            }

            if (_mainTabGroup != null)
            {
                _mainTabGroup.Dispose();
                _mainTabGroup = null;
            }

            if (_messagesTextView != null)
            {
                _messagesTextView.Dispose();
                _messagesTextView = null;
            }

            if (_netfileTreeImage != null)
            {
                _netfileTreeImage.Dispose();
                _netfileTreeImage = null;
            }

            if (_newBnt != null)
            {
                _newBnt.Dispose();
                _newBnt = null;
            }

            if (_openBnt != null)
            {
                _openBnt.Dispose();
                _openBnt = null;
            }

            if (_outputTextView != null)
            {
                _outputTextView.Dispose();
                _outputTextView = null;
            }

            if (_passCheckReset != null)
            {
                _passCheckReset.Dispose();
                _passCheckReset = null;
            }

            if (_passGetMsg != null)
            {
                _passGetMsg.Dispose();
                _passGetMsg = null;
            }

            if (_passGetText != null)
            {
                _passGetText.Dispose();
                _passGetText = null;
            }

            if (_passText1 != null)
            {
                _passText1.Dispose();
                _passText1 = null;
            }

            if (_passText2 != null)
            {
                _passText2.Dispose();
                _passText2 = null;
            }

            if (_passwordGetPanel != null)
            {
                _passwordGetPanel.Dispose();
                _passwordGetPanel = null;
            }

            if (_passwordSetPanel != null)
            {
                _passwordSetPanel.Dispose();
                _passwordSetPanel = null;
            }

            if (_printHelperView != null)
            {
                _printHelperView.Dispose();
                _printHelperView = null;
            }

            if (_provincialTabGroup != null)
            {
                _provincialTabGroup.Dispose();
                _provincialTabGroup = null;
            }

            if (_provTabView != null)
            {
                _provTabView.Dispose();
                _provTabView = null;
            }

            if (_qcReleveList != null)
            {
                _qcReleveList.Dispose();
                _qcReleveList = null;
            }

            if (_qcReleveListSplitView != null)
            {
                _qcReleveListSplitView.Dispose();
                _qcReleveListSplitView = null;
            }

            if (_qcReleveSplitView != null)
            {
                _qcReleveSplitView.Dispose();
                _qcReleveSplitView = null;
            }

            if (_qcReleveView != null)
            {
                _qcReleveView.Dispose();
                _qcReleveView = null;
            }

            if (_rc62SlipBnt != null)
            {
                _rc62SlipBnt.Dispose();
                _rc62SlipBnt = null;
            }

            if (_ReFileConfTxt != null)
            {
                _ReFileConfTxt.Dispose();
                _ReFileConfTxt = null;
            }

            if (_ReFileDateTxt != null)
            {
                _ReFileDateTxt.Dispose();
                _ReFileDateTxt = null;
            }

            if (_ReFilePanel != null)
            {
                _ReFilePanel.Dispose();
                _ReFilePanel = null;
            }

            if (_ReFileTextView != null)
            {
                _ReFileTextView.Dispose();
                _ReFileTextView = null;
            }

            if (_return1Bnt != null)
            {
                _return1Bnt.Dispose();
                _return1Bnt = null;
            }

            if (_return2Bnt != null)
            {
                _return2Bnt.Dispose();
                _return2Bnt = null;
            }

            if (_return3Bnt != null)
            {
                _return3Bnt.Dispose();
                _return3Bnt = null;
            }

            if (_return4Bnt != null)
            {
                _return4Bnt.Dispose();
                _return4Bnt = null;
            }

            if (_returnsSplitView != null)
            {
                _returnsSplitView.Dispose();
                _returnsSplitView = null;
            }

            if (_softwareVersion != null)
            {
                _softwareVersion.Dispose();
                _softwareVersion = null;
            }

            if (_spinner != null)
            {
                _spinner.Dispose();
                _spinner = null;
            }

            if (_spinnerEdt != null)
            {
                _spinnerEdt.Dispose();
                _spinnerEdt = null;
            }

            if (_spinnerR != null)
            {
                _spinnerR.Dispose();
                _spinnerR = null;
            }

            if (_ZenleRexEditor != null)
            {
                _ZenleRexEditor.Dispose();
                _ZenleRexEditor = null;
            }

            if (_summarySplitView != null)
            {
                _summarySplitView.Dispose();
                _summarySplitView = null;
            }

            if (_t10SlipBnt != null)
            {
                _t10SlipBnt.Dispose();
                _t10SlipBnt = null;
            }

            if (_t1GeneralTabGroup != null)
            {
                _t1GeneralTabGroup.Dispose();
                _t1GeneralTabGroup = null;
            }

            if (_t1TabView != null)
            {
                _t1TabView.Dispose();
                _t1TabView = null;
            }

            if (_t3SlipBnt != null)
            {
                _t3SlipBnt.Dispose();
                _t3SlipBnt = null;
            }

            if (_t4a_rcaSlipBNt != null)
            {
                _t4a_rcaSlipBNt.Dispose();
                _t4a_rcaSlipBNt = null;
            }

            if (_t4aoasSlipBNt != null)
            {
                _t4aoasSlipBNt.Dispose();
                _t4aoasSlipBNt = null;
            }

            if (_t4apSlipBnt != null)
            {
                _t4apSlipBnt.Dispose();
                _t4apSlipBnt = null;
            }

            if (_t4aSlipBnt != null)
            {
                _t4aSlipBnt.Dispose();
                _t4aSlipBnt = null;
            }

            if (_t4eSlipBnt != null)
            {
                _t4eSlipBnt.Dispose();
                _t4eSlipBnt = null;
            }

            if (_t4psSlipBnt != null)
            {
                _t4psSlipBnt.Dispose();
                _t4psSlipBnt = null;
            }

            if (_t4rifSlipBnt != null)
            {
                _t4rifSlipBnt.Dispose();
                _t4rifSlipBnt = null;
            }

            if (_t4rspSlipBnt != null)
            {
                _t4rspSlipBnt.Dispose();
                _t4rspSlipBnt = null;
            }

            if (_t4SlipBnt != null)
            {
                _t4SlipBnt.Dispose();
                _t4SlipBnt = null;
            }

            if (_t5007SlipBnt != null)
            {
                _t5007SlipBnt.Dispose();
                _t5007SlipBnt = null;
            }

            if (_T5008SlipBnt != null)
            {
                _T5008SlipBnt.Dispose();
                _T5008SlipBnt = null;
            }

            if (_t5013SlipBnt != null)
            {
                _t5013SlipBnt.Dispose();
                _t5013SlipBnt = null;
            }

            if (_t5SlipBnt != null)
            {
                _t5SlipBnt.Dispose();
                _t5SlipBnt = null;
            }

            if (_taxExplorerBgrnd != null)
            {
                _taxExplorerBgrnd.Dispose();
                _taxExplorerBgrnd = null;
            }

            if (_toolBarDepend != null)
            {
                _toolBarDepend.Dispose();
                _toolBarDepend = null;
            }

            if (_toolBarForms != null)
            {
                _toolBarForms.Dispose();
                _toolBarForms = null;
            }

            if (_toolBarHelp != null)
            {
                _toolBarHelp.Dispose();
                _toolBarHelp = null;
            }

            if (_toolBarImage != null)
            {
                _toolBarImage.Dispose();
                _toolBarImage = null;
            }

            if (_toolbarImport != null)
            {
                _toolbarImport.Dispose();
                _toolbarImport = null;
            }

            if (_toolBarNetfile != null)
            {
                _toolBarNetfile.Dispose();
                _toolBarNetfile = null;
            }

            if (_toolBarNew != null)
            {
                _toolBarNew.Dispose();
                _toolBarNew = null;
            }

            if (_toolBarOpen != null)
            {
                _toolBarOpen.Dispose();
                _toolBarOpen = null;
            }

            if (_toolBarOptimizer != null)
            {
                _toolBarOptimizer.Dispose();
                _toolBarOptimizer = null;
            }

            if (_toolBarPrint != null)
            {
                _toolBarPrint.Dispose();
                _toolBarPrint = null;
            }

            if (_toolBarRRSP != null)
            {
                _toolBarRRSP.Dispose();
                _toolBarRRSP = null;
            }

            if (_toolBarSave != null)
            {
                _toolBarSave.Dispose();
                _toolBarSave = null;
            }

            if (_toolBarValidate != null)
            {
                _toolBarValidate.Dispose();
                _toolBarValidate = null;
            }

            if (_toolBarWizard != null)
            {
                _toolBarWizard.Dispose();
                _toolBarWizard = null;
            }

            if (_toolBnt1New != null)
            {
                _toolBnt1New.Dispose();
                _toolBnt1New = null;
            }

            if (_toolBnt1Open != null)
            {
                _toolBnt1Open.Dispose();
                _toolBnt1Open = null;
            }

            if (_toolImage1 != null)
            {
                _toolImage1.Dispose();
                _toolImage1 = null;
            }

            if (_tslipCountryIdPanel != null)
            {
                _tslipCountryIdPanel.Dispose();
                _tslipCountryIdPanel = null;
            }

            if (_tslipCountryList != null)
            {
                _tslipCountryList.Dispose();
                _tslipCountryList = null;
            }

            if (_tslipFedBox != null)
            {
                _tslipFedBox.Dispose();
                _tslipFedBox = null;
            }

            if (_tslipIdList != null)
            {
                _tslipIdList.Dispose();
                _tslipIdList = null;
            }

            if (_tslipsTabGroup != null)
            {
                _tslipsTabGroup.Dispose();
                _tslipsTabGroup = null;
            }

            if (_tslipT4ProvList != null)
            {
                _tslipT4ProvList.Dispose();
                _tslipT4ProvList = null;
            }

            if (_tslipT4ProvPanel != null)
            {
                _tslipT4ProvPanel.Dispose();
                _tslipT4ProvPanel = null;
            }

            if (_tslipTabView != null)
            {
                _tslipTabView.Dispose();
                _tslipTabView = null;
            }

            if (_tslipTitle != null)
            {
                _tslipTitle.Dispose();
                _tslipTitle = null;
            }

            if (_tslipYesNo_No != null)
            {
                _tslipYesNo_No.Dispose();
                _tslipYesNo_No = null;
            }

            if (_tslipYesNo_Yes != null)
            {
                _tslipYesNo_Yes.Dispose();
                _tslipYesNo_Yes = null;
            }

            if (_tslipYesNoPanel != null)
            {
                _tslipYesNoPanel.Dispose();
                _tslipYesNoPanel = null;
            }

            if (_tutorielsBnt != null)
            {
                _tutorielsBnt.Dispose();
                _tutorielsBnt = null;
            }

            if (taxExplorerFormsTree != null)
            {
                taxExplorerFormsTree.Dispose();
                taxExplorerFormsTree = null;
            }

            if (taxExplorerRetTreeView != null)
            {
                taxExplorerRetTreeView.Dispose();
                taxExplorerRetTreeView = null;
            }

            if (taxExplorerSummaryView != null)
            {
                taxExplorerSummaryView.Dispose();
                taxExplorerSummaryView = null;
            }

            if (_RefileConfBox1 != null)
            {
                _RefileConfBox1.Dispose();
                _RefileConfBox1 = null;
            }

            if (_RefileConfBox2 != null)
            {
                _RefileConfBox2.Dispose();
                _RefileConfBox2 = null;
            }

            if (_RefileOKbnt != null)
            {
                _RefileOKbnt.Dispose();
                _RefileOKbnt = null;
            }
        }
        #region ITaxProcessEvents//Tslip data changed event
        /// <summary>
        /// Maps a slip index to a slip id and opens it on the slip tab. Indexes 0 to 11 and 13 to
        /// 18 have slips; 12 and any other value do nothing.
        /// </summary>
        public void gotoTSlip(int indx)
        {
            switch (indx)
            {
                case 0: ShowTslipForm("T4"); break;
                case 1: ShowTslipForm("RC62"); break;
                case 2: ShowTslipForm("T4A"); break;
                case 3: ShowTslipForm("T4E"); break;
                case 4: ShowTslipForm("T4F"); break;
                case 5: ShowTslipForm("T4RSP"); break;
                case 6: ShowTslipForm("T4RIF"); break;
                case 7: ShowTslipForm("T4PS"); break;
                case 8: ShowTslipForm("T4AOAS"); break;
                case 9: ShowTslipForm("T4AP"); break;
                case 10: ShowTslipForm("T4ARCA"); break;
                case 11: ShowTslipForm("T5"); break;
                case 13: ShowTslipForm("T5007"); break;
                case 14: ShowTslipForm("T5008"); break;
                case 15: ShowTslipForm("T3"); break;
                case 16: ShowTslipForm("T5013"); break;
                case 17: ShowTslipForm("T10"); break;
                case 18: ShowTslipForm("T2202"); break;
                default: break;
            }
        }
        public void gotoRL(int indx)
        {
        }
        #endregion
        #region ITaxProcessEvents methods
        public void ShowLRCodes() { }
       
        /// <summary>
        /// index is 1-based, so T1Page(1) selects tab item 0.
        /// </summary>
        public void T1Page(int index)
        {
            _mainTabGroup.Select(_t1TabView);
            NSTabViewItem item = _t1GeneralTabGroup.Items[index - 1];
            if (item != null)
            {
                _t1GeneralTabGroup.Select(item);
            }
        }
        /// <summary>
        /// Returns false without asking when the returns are not linked. Otherwise it returns the
        /// user's yes or no.
        /// </summary>
        public bool ConfirmCopy(string form)
        {
            if (!taxEngine.IsLinkedReturns) return false;
            DialogResult result = Utilities.ShowMessage(ActiveWindow, ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage1(ZenleRex.TaxEngine.MSGID.COPY_SPOUS_FORM, form), "ZenleRex " + TaxEngineManager.TAX_YEARST,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return result == DialogResult.Yes;
        }
        /// <summary>
        /// Asks whether the form should be cleared and returns true only for Yes.
        /// </summary>
        public bool ConfirmClear(string form)
        {
            DialogResult result = Utilities.ShowMessage(ActiveWindow, ZenleRex.TaxEngine.TaxEngineNLS.ErrorMessage1(ZenleRex.TaxEngine.MSGID.CLEAR_SPOUS_FORM, form), "ZenleRex " + TaxEngineManager.TAX_YEARST,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            return result == DialogResult.Yes;
        }
        public void ShowFS12Att() { AddTaxForm("FS12Att"); }
        public void ShowPS12Att() { AddTaxForm("PS12Att"); }
        public void ShowFS3Att() { AddTaxForm("FS3Attach"); }
        /// <summary>
        /// Opens the amount list for table, titled with the message in the current form language.
        /// </summary>
        public void ShowDetailedAmount(string table, string msgE, string msgF)
        {
            EditAmountList dlg = new EditAmountList(table, true);
            dlg.Window.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.EN ? msgE : msgF;
            dlg.ShowModal(_ZenleRexEditor);
        }
        public void ShowT1Line104()
        {
            T1Line104 dlg = new T1Line104();
            dlg.ShowModal(_ZenleRexEditor);
        }
        public void ShowTslipForm(string form)
        {
            _mainTabGroup.Select(_tslipTabView);
            ShowTSlip(form, 0);
        }
        public void ShowT1Line130()
        {
            T1Line130 dlg = new T1Line130();
            dlg.ShowModal(_ZenleRexEditor);
        }
        public void ShowT1Line115()
        {
            T1Line115 dlg = new T1Line115();
            dlg.ShowModal(_ZenleRexEditor);
        }
        /// <summary>
        /// Opens a form by name, looking in the federal set first and then the provincial set, and
        /// switches to that tab. The forms tree is refreshed when GoToForms reports it needs it.
        /// </summary>
        public void AddTaxForm(string toForm)
        {
            bool needRefresh = false;
            string lnkTitle = "";
            if (federalForms.GoToForms(toForm, out needRefresh))
            {
                _mainTabGroup.Select(_fedTabView);
                ZenleRexForm f = federalForms.FindForm(toForm);
                if (f != null) lnkTitle = f.ShortDesc;
                _fedSchedTG.ActivateTab(toForm);
            }
            else if (provincialForms.GoToForms(toForm, out needRefresh))
            {
                _mainTabGroup.Select(_provTabView);
                ZenleRexForm f = provincialForms.FindForm(toForm);
                if (f != null) lnkTitle = f.ShortDesc;
                _provFormsTG.ActivateTab(toForm);
            }
            if (needRefresh) _taxExplorer.Refresh();
        }
        public void ShowT1Line6802()
        {
            T1Lin6802 dlg = new T1Lin6802();
            dlg.ShowModal(_ZenleRexEditor);
        }
        public void ShowFormHelp(string tab, string col) { }
        public DateTime PickDate(DateTime maxDate, DateTime dateVal, out bool isClear)
        {
            isClear = true;
            return new DateTime();
        }
        public void ShowT1Line207() { T1AdditionalInputManager.Show_Line207(); }
        public void ShowT1Line256() { T1AdditionalInputManager.Show_Line256(); }
        public void ShowMedicaExp() { MedicalExpenses(); }
        public void ShowRRSP() { RRSP(); }
        public void ShowDEPS() { ToolBarDependants(null); }
        public void ShowMovingExpenses() { AddTaxForm("FT1M(1)"); }
        public void ShowFT777() { AddTaxForm("FT777(1)"); }
        public void ShowFT776() { AddTaxForm("FT776(1)"); }
        public void ShowTP128() { }
        public void ShowFT2042() { AddTaxForm("FT2042(1)"); }
        /// <summary>
        /// The type code picks the form: 0 for FT2124, 6 for FT2124C, 12 for FT2032 and 18 for
        /// FT2121. Other codes open nothing.
        /// </summary>
        public void ShowFT2124(int type)
        {
            if (type == 0) AddTaxForm("FT2124(1)"); else if (type == 6) AddTaxForm("FT2124C(1)");
            else if (type == 12) AddTaxForm("FT2032(1)"); else if (type == 18) AddTaxForm("FT2121(1)");
        }
        /// <summary>
        /// Returns the T778Index the picker holds after its modal run.
        /// </summary>
        public int PickDependantId()
        {
            DependantPicker dlg = new DependantPicker();
            dlg.ShowModal(_ZenleRexEditor);
            return dlg.T778Index;
        }
        public void ShowDonations() { CharitableDonations(); }
        public void ListSelection(ListSelectionType type, string tab, string col, int row)
        {
            ListSelection dlg = new ListSelection(type, tab, col, row);
            dlg.ShowModal(_ZenleRexEditor);
        }
        /// <summary>
        /// Shows the marital status dialog with a starting state derived from MaritalStatus: "1" or
        /// "2" becomes M, "3" becomes W, and anything else becomes S.
        /// </summary>
        public void MaritalStatusChange()
        {
            MaritalStatusChange dlg = new MaritalStatusChange();
            string status = taxEngine.GetData("UserInfo", "MaritalStatus").ToString();
            if (status.Equals("1") || status.Equals("2")) dlg.MStatus = 'M'; else if (status.Equals("3")) dlg.MStatus = 'W'; else dlg.MStatus = 'S';
            dlg.ShowModal(_ZenleRexEditor);
            // When the dialog result is S and the NETFILE box L5522_1 is checked, the spouse net
            // income has to be entered.
            if (dlg.MStatus == 'S' && taxEngine.IsChecked("NETFILE", "L5522_1"))
            {
                T1AdditionalInputManager.Show_SpouceInc();
                double net = taxEngine.GetValue("UserInfo", "SpouceNetIncome");
                //if the value is 0 ($00.00) then we need to make sure the we do not want to enter 0(ie: click sStop and NOT ok)
                while (net - 0.001 < 0 && net + 0.001 > 0 && !taxEngine.GetData("UserInfo", "SpouseNoInc").ToString().StartsWith("Y"))
                {
                    // A value of 0.0005 still counts as zero and brings the input back, while 0.01
                    // or a SpouseNoInc starting with Y ends the loop.
                    ShowError(TaxEngineNLS.ErrorMessage(MSGID.LINE_236_REQUIRED));
                    T1AdditionalInputManager.Show_SpouceInc();
                    net = taxEngine.GetValue("UserInfo", "SpouceNetIncome");
                }
            }
        }
        public void ShowError(string error)
        {
            ReportError(this, error, TaxEngineSeverity.Error);
        }
        public void ShowError(string enMsg, string frMsg, TaxEngineSeverity sev)
        {
            ReportError(enMsg, frMsg, sev);
        }
        public void ShowNLInsert() { }
        /// <summary>
        /// Logging income input applies only when the processor's province symbol is BC or QC.
        /// </summary>
        public void ShowLogging()
        {
            if (taxProcessor.ProvSymbol.Equals("BC") || taxProcessor.ProvSymbol.Equals("QC")) T1AdditionalInputManager.Show_LoggingInc();
        }
        public void ShowMBL6130()
        {
            MBL6130Info dlg = new MBL6130Info();
            dlg.ShowModal(_ZenleRexEditor);
        }
        public void ShowTP1Line128() { }
        public void FileT1013() { }
        public void FileT1135() { FileT1135Form(); }
        public void ShowHTTPpage(string url)
        {
        }
        public void ShowOntarioONBENHelp()
        {
        }
        public void ShowCPT30() { CPT30Info dlg = new CPT30Info(); dlg.ShowModal(_ZenleRexEditor); }
        public void ShowPensionOptimizer(bool isT10132) { ToolBarOptimizer(null); }
        public void PrintForm(string tabName, string colName) { _printHelperView.PrintForm(tabName, colName); }
        /// <summary>
        /// The second character of tabName picks the attachment form; a tabName of "X4" opens
        /// "T1135A4".
        /// </summary>
        public void ShowT1135_AT(string tabName)
        {
            string suffix = tabName.Substring(1, 1);
            AddTaxForm("T1135A" + suffix);
        }
        public static bool NotCertified { get { return _NotCertifiedYet; } }
        #endregion
        #region "page 1 buttons"
        /// <summary>
        /// Loads the toolbar and start-screen images from embedded resources, sets the button
        /// titles and then lists recent returns. A missing Arial font throws out of SetButtonTitle
        /// and stops the rest of this method.
        /// </summary>
        void InitToolBar()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Stream bgrndImgS = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.ToolBarBgrn.png");
            // One background image is shared by the toolbar and the start-screen image view, sized
            // to the latter's bounds.
            _toolBarImage.Image = _toolImage1.Image = ImageFromStream(bgrndImgS, new CGSize(_toolImage1.Bounds.Width, _toolImage1.Bounds.Height));
            Stream bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.new.png");
            SetButtonTitle(_toolBnt1New, "New", NSColor.White, 12);
            SetButtonTitle(_toolBarNew, "New", NSColor.White, 12);
            _toolBarNew.Image = _toolBnt1New.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.open.png");
            SetButtonTitle(_toolBnt1Open, "Open", NSColor.White, 12);
            SetButtonTitle(_toolBarOpen, "Open", NSColor.White, 12);
            _toolBarOpen.Image = _toolBnt1Open.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.save.png");
            SetButtonTitle(_toolBarSave, "Save", NSColor.White, 12);
            _toolBarSave.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.printer.png");
            SetButtonTitle(_toolBarPrint, "Print", NSColor.White, 12);
            _toolBarPrint.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.wizard.png");
            SetButtonTitle(_toolBarWizard, "Wizard", NSColor.White, 12);
            _toolBarWizard.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.dependants.png");
            SetButtonTitle(_toolBarDepend, "Dependants", NSColor.White, 12);
            _toolBarDepend.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.rrsp.png");
            SetButtonTitle(_toolBarRRSP, "RRSP/PRPP/HBP/LLP", NSColor.White, 12);
            _toolBarRRSP.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.optimizer.png");
            SetButtonTitle(_toolBarOptimizer, "Optimizer", NSColor.White, 12);
            _toolBarOptimizer.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.validate.png");
            SetButtonTitle(_toolBarValidate, "Validate", NSColor.White, 12);
            _toolBarValidate.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.forms.png");
            SetButtonTitle(_toolBarForms, "Forms", NSColor.White, 12);
            _toolBarForms.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.netfile.png");
            SetButtonTitle(_toolBarNetfile, "NETFILE", NSColor.White, 12);
            _toolBarNetfile.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.help.png");
            SetButtonTitle(_toolBarHelp, "Help", NSColor.White, 12);
            _toolBarHelp.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".ToolBar.Upload.png");
            SetButtonTitle(_toolbarImport, "Import 2016 return", NSColor.White, 12);
            _toolbarImport.Image = ImageFromStream(bnt1Image, new CGSize(60, 40));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.canada_bkgrnd.jpg");
            _backgroundImage.Image = ImageFromStream(bnt1Image, new CGSize(800, 810));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.Help.png");
            SetButtonTitle(_helpBnt, "Help...", NSColor.White, 20);
            _helpBnt.Image = ImageFromStream(bnt1Image, new CGSize(100, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.Book library.png");
            SetButtonTitle(_tutorielsBnt, "Tutorials...", NSColor.White, 20);
            _tutorielsBnt.Image = ImageFromStream(bnt1Image, new CGSize(100, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.Options.png");
            SetButtonTitle(_howToBnt, "How to...", NSColor.White, 20);
            _howToBnt.Image = ImageFromStream(bnt1Image, new CGSize(100, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.About.png");
            _aboutImage.Image = ImageFromStream(bnt1Image, new CGSize(580, 96));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.Open.png");
            _openBnt.Image = ImageFromStream(bnt1Image, new CGSize(420, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.New.png");
            _newBnt.Image = ImageFromStream(bnt1Image, new CGSize(420, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.Import.png");
            _importBnt.Image = ImageFromStream(bnt1Image, new CGSize(420, 100));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.facebook.png");
            _facebookBnt.Image = ImageFromStream(bnt1Image, new CGSize(48, 48));
            bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.donate.png");
            _donateBnt.Image = ImageFromStream(bnt1Image, new CGSize(130, 55));
            // The certified badge is loaded only when _NotCertifiedYet is false.
            if (!_NotCertifiedYet)
            {
                bnt1Image = assembly.GetManifestResourceStream(assemblyName + ".images.certified.png");
                _certifiedImg.Image = ImageFromStream(bnt1Image, new CGSize(130, 55));
            }
            // The two labels become clickable links to the social page and the donation page.
            Utilities.MakeLink(_facebookLbl, "https://www.facebook.com/ZenleRex");
            Utilities.MakeLink(_donateLbl, "http://www.returnfiler.example/en/?page=4");
            InitRecentReturns();
        }
        /// <summary>
        /// Hides the four recent-return buttons, clears their paths and resets the app menu. It
        /// then fills the buttons in order from TaxApplication.RecentReturns, whose entries have
        /// the form "name|path".
        /// </summary>
        void InitRecentReturns()
        {
            _return1Bnt.Hidden = true;
            _return2Bnt.Hidden = true;
            _return3Bnt.Hidden = true;
            _return4Bnt.Hidden = true;
            _return1Path = "";
            _return2Path = "";
            _return3Path = "";
            _return4Path = "";
            AppDelegate appDel = AppKit.NSApplication.SharedApplication.WeakDelegate as AppDelegate;
            if (appDel != null)
            {
                appDel.DisableRecentReturns();
                appDel.MenuNoReturns();
            }
            int indx = 1;
            foreach (string returnDesc in TaxApplication.RecentReturns)
            {
                // The entry is split at the first '|'. "A&B|/x/a.17t" gives the path /x/a.17t and
                // the button "A and B" in English or "A et B" in French.
                string retName = returnDesc.Substring(0, returnDesc.IndexOf("|"));
                string retPath = returnDesc.Substring(returnDesc.IndexOf("|") + 1);
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN) retName = retName.Replace("&", " and ");
                else retName = retName.Replace("&", " et ");
                // Files that no longer exist are skipped before indx advances, so they don't use a
                // button. Entries after the fourth existing file are ignored.
                if (!File.Exists(retPath)) continue;
                switch (indx++)
                {
                    case 1:
                        _return1Bnt.Hidden = false;
                        _return1Bnt.Title = retName;
                        _return1Path = retPath;
                        _return1Bnt.ToolTip = retPath;
                        if (appDel != null) appDel.SetRencentTitle(1, retName);
                        break;
                    case 2:
                        _return2Bnt.Hidden = false;
                        _return2Bnt.Title = retName;
                        _return2Path = retPath;
                        _return2Bnt.ToolTip = retPath;
                        if (appDel != null) appDel.SetRencentTitle(2, retName);
                        break;
                    case 3:
                        _return3Bnt.Hidden = false;
                        _return3Bnt.Title = retName;
                        _return3Path = retPath;
                        _return3Bnt.ToolTip = retPath;
                        if (appDel != null) appDel.SetRencentTitle(3, retName);
                        break;
                    case 4:
                        _return4Bnt.Hidden = false;
                        _return4Bnt.Title = retName;
                        _return4Path = retPath;
                        _return4Bnt.ToolTip = retPath;
                        if (appDel != null) appDel.SetRencentTitle(4, retName);
                        break;
                }
            }
        }

        /// <summary>
        /// IDs 1 to 4 map to the stored recent paths; any other id does nothing.
        /// </summary>
        public void OpenRecentReturn(int id)
        {
            switch (id)
            {
                case 1: OpenRecentReturn(_return1Path); break;
                case 2: OpenRecentReturn(_return2Path); break;
                case 3: OpenRecentReturn(_return3Path); break;
                case 4: OpenRecentReturn(_return4Path); break;
                default: break;
            }
        }
        /// <summary>
        /// SuspendUI is set while the file loads and cleared in finally together with the spinner.
        /// </summary>
        public void OpenRecentReturn(string fielName)
        {
            if (fielName.Length != 0)
            {
                try
                {
                    SetCursor(true);
                    TaxApplication.SuspendUI = true;
                    if (OpenReturn(fielName)) { IsVisible = false; _ZenleRexEditor.IsVisible = true;
                        AppDelegate appDel = AppKit.NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                        if (appDel != null) appDel.ReturnOpen(); }
                }
                catch (Exception xe) { ReportError(this, "Unable to open the return.\nError details: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), "Impossible d'ouvrir la declaration.\nErreur: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), TaxEngineSeverity.Error); }
                finally { SetCursor(false); TaxApplication.SuspendUI = false;  }
            }
        }
        /// <summary>
        /// Notice shown by the filing entry points while _NotCertifiedYet is true.
        /// </summary>
        private void NotCertifiedYet()
        {
            Utilities.ShowMessage(ActiveWindow,
            "ZenleRex " + TaxEngineManager.TAX_YEARST + " is not ReFILE certified by CRA yet and it is still going through the CRA certification proccess.\n\n" +
                "A new software update will be provided once this feature is certified. Use \"Check for updates...\" from the ElbeNor menu to find out if a new update is available. ",
            "ZenleRex " + TaxEngineManager.TAX_YEARST,
            MessageBoxButtons.Close, MessageBoxIcon.Information);
        }
        /// <summary>
        /// Starts NETFILE after making sure the return is saved and warning about a duplicate
        /// filing. The wizard then runs modally over the editor, and messages attach to it.
        /// </summary>
        public void StartNetfile()
        {
            if (_NotCertifiedYet)
                NotCertifiedYet();
            else
            {
                // Filing stops if the save prompt does not return Yes, or if data is still unsaved
                // after it.
                if (ConfirmSave() != DialogResult.Yes) return;
                if (!taxEngine.DataSaved) return;
                string confirmation = taxEngine.GetString("UserInfo", "Confirmation");
                string fileDate = taxEngine.GetString("UserInfo", "FileTmDt");
                string confirmationQC = "";
                string fileDateQC = "";
                bool criaOnly = true;
                if (taxEngine.ProvSymbol.Equals("QC"))
                {
                    criaOnly = false;
                    confirmationQC = taxEngine.GetString("EfileInfo", "ConfirmQC");
                    fileDateQC = taxEngine.GetString("EfileInfo", "FileTimeQC");
                }
                // A duplicate warning appears when the federal confirmation is longer than four
                // characters. For Québec returns the Québec confirmation must be longer than four
                // characters as well.
                if (confirmation.Length > 4 && (criaOnly || confirmationQC.Length > 4))
                {
                    string msg = "";
                    string tit = "";
                    if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR)
                    {
                        tit = "Deuxième dépôt";
                        if (criaOnly) msg += "La déclaration a déjà été déposé:\r\n    date de dépôt: " + fileDate + "\r\n    Numéro de confirmation de l'ARC: " + confirmation + "\r\n\r\nContinuer?";
                        else msg += "La déclaration a déjà été déposé:\r\n    date de dépôt(ARC): " + fileDate + "\r\n    Numéro de confirmation(ARC): " + confirmation + "\r\n    date de dépôt(Revenu Québec): " + fileDateQC + "\r\n    Numéro de confirmation(Revenu Québec): " + confirmationQC + "\r\n\r\nContinuer?"; ;
                    }
                    else
                    {
                        tit = "Duplicate filing";
                        if (criaOnly) msg += "This return was already filed:\r\n    filing date: " + fileDate + "\r\n    CRA Confirmation number: " + confirmation;
                        else msg += "This return was already filed:\r\n    filing date(CRA): " + fileDate + "\r\n    Confirmation number(CRA): " + confirmation + "\r\n    filing date(Revenue Quebec): " + fileDateQC + "\r\n    Confirmation number(Revenue Quebec): " + confirmationQC;
                        msg += "\r\n\r\nIf you already filed the return, then you can use NETFILE to file it again. You need to file an adjustment using the CRA->ReFILE menu.\r\n\r\nContinue anyway?";

                    }
                    if (Utilities.ShowMessage(ActiveWindow, msg, "ZenleRex " + TaxEngineManager.TAX_YEARST + tit, MessageBoxButtons.YesNo
                        , MessageBoxIcon.Question) != DialogResult.Yes) return;
                }
                NetfileWizard dlg = new NetfileWizard(false);
                try
                {
                    _clientErrorWindow = dlg.Window;
                    dlg.ShowModal(_ZenleRexEditor);//shows error windows as well
                }
                finally { _clientErrorWindow = null; }
            }
        }
        /// <summary>
        /// Runs the print wizard with the print helper set up for a full return, after the same
        /// save checks as StartNetfile.
        /// </summary>
        public void PrintReturn()
        {
            if (_NotCertifiedYet)
                Utilities.ShowMessage(ActiveWindow,
                    "We are seeking approval of this product from CRA for printed forms. However at this time, the printed forms of this product is not approved yet by the Canada  Revenue Agency (“CRA”).\n\n" +
                    "Please consult www.returnfiler.example to determine the status of our application for approval. Or check for updates by choosing \"Check for updates...\" from the ElbeNor menu. \n\n" +
                    "Please note that in previous years ZenleRex was approved few days before the start of filing(mid-February)",
                    "ZenleRex " + TaxEngineManager.TAX_YEARST,
                    MessageBoxButtons.Close, MessageBoxIcon.Information);
            else
            {
                if (ConfirmSave() != DialogResult.Yes) return;
                if (!taxEngine.DataSaved) return;
                _printHelperView.taxProcessor = taxProcessor;
                _printHelperView.federalForms = federalForms;
                _printHelperView.provincialForms = provincialForms;
                _printHelperView.PrintProvOnly = false;
                _printHelperView.PartialReturn = false;
                NetfileWizard dlg = new NetfileWizard(true);
                try
                {
                dlg._printHelperView = _printHelperView;
                    _clientErrorWindow = dlg.Window;
                dlg.ShowModal(_ZenleRexEditor);
                }
                finally { _clientErrorWindow = null; }
            }
        }
        public void RRSP()
        {
            ToolBarRRSP(null);
        }
        /// <summary>
        /// Saves to the current file, or goes to Save As when there is none. A return with a
        /// changed SIN takes a slot, and a linked spouse return is saved alongside.
        /// </summary>
        public void SaveReturn()
        {
            try
            {
                if (_fileName == null || _fileName.Length == 0) { TaxFileSaveAs(); return; }
                bool res = false;
                TaxProcessor sectaxProcessor = null;
                if (taxEngine.IsLinkedReturns)
                {
                    // The spouse's processor is found through the tree by the spouse engine's SIN.
                    TaxPayer tp = _taxExplorer.TPforSIN(taxEngine.SpouseEngineMgr.SIN);
                    sectaxProcessor = tp.Processor;
                }
                if (taxProcessor.SinChanged)
                {
                    // A changed SIN counts as a new return, so with no slots left the save is
                    // refused, unless the spouse return also has a changed SIN.
                    if (_retCounter <= 0 && (sectaxProcessor == null || !sectaxProcessor.SinChanged))
                    {
                        string msgE = TaxEngineNLS.ErrorMessage1(MSGID.RETURN_LIMIT, "20");
                        string msgF = "";
                        if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR) { msgF = msgE; msgE = ""; }
                        ReportError(this, msgE, msgF, TaxEngineSeverity.Error);
                        return;
                    }
                }

                // When both linked SINs changed, the file is rebuilt from memory and both flags
                // and OldSIN values are reset. This branch leaves _retCounter unchanged.
                if (taxProcessor.SinChanged && sectaxProcessor != null && sectaxProcessor.SinChanged)
                {
                    ResaveFromMemory();
                    taxProcessor.SinChanged = false;
                    sectaxProcessor.SinChanged = false;
                    taxProcessor.OldSIN = sectaxProcessor.OldSIN = -1;
                }
                else
                {
                    // Normal path: save the current return and close its driver, then do the same
                    // for a linked spouse.
                    taxEngine.Save();
                    taxEngine.CloseDriverDb();
                    // A changed SIN takes one slot, and the new count is stored and reported
                    // afterwards.
                    if (taxProcessor.SinChanged)
                    {
                        _retCounter--;
                        ApplicationStorage.SetProperty("Usage", Convert.ToString(_retCounter));
                        taxProcessor.SinChanged = false;
                        _ReturnsCounterChanged = true;
                        res = true;
                    }
                    if (taxEngine.IsLinkedReturns)
                    {
                        int spouseId = taxEngine.SpouseReturnId;
                        if (spouseId != -1)
                        {
                            TaxEngineManager eng = TaxApplication.EngineForId(spouseId);
                            eng.Save();
                            eng.CloseDriverDb();
                        }
                    }
                    if (res)
                    {
                        string msgE = TaxEngineNLS.ErrorMessage1(MSGID.RETURN_USEAGE, Convert.ToString(_retCounter));
                        string msgF = "";
                        if (TaxApplication.taxFormLanguage == TaxFormLanguage.FR) { msgF = msgE; msgE = ""; }
                        ReportError(this, msgE, msgF, TaxEngineSeverity.Information);
                    }
                }
            }
            catch (Exception xe) { ReportError(this, "Unable to save the return.\nError details: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), "Impossible d'enregistrer la declaration.\nErreur: " + xe.Message + "\nZenleRex Version: " + TaxFormProcessor.CurrentVersion + "  Date: " + TaxFormProcessor.BuildDate + "\n.Net Framework version: " + Environment.Version.ToString(), TaxEngineSeverity.Error); }
        }
        /// <summary>
        /// Rewrites the file from the in-memory return and a linked spouse, using the same .bak
        /// copy, delete and recreate steps as the password change. The backup is restored if the
        /// original is gone after a failure, and it is deleted in finally.
        /// </summary>
        private void ResaveFromMemory()
        {
            string bakFileName = _fileName + ".bak";
            try
            {
                taxEngine.CloseDb();
                File.Copy(_fileName, bakFileName, true);
                File.Delete(_fileName);
                SQLiteDbDriver dbDriver = new SQLiteDbDriver(_fileName, taxEngine.Password);
                dbDriver.CreateNewDb();
                taxEngine.SaveAsToDb(dbDriver);
                taxEngine.CloseDriverDb();
                if (taxEngine.IsLinkedReturns)
                {
                    int spouseId = taxEngine.SpouseReturnId;
                    if (spouseId != -1)
                    {
                        TaxEngineManager eng = TaxApplication.EngineForId(spouseId);
                        eng.SaveAsToDb(dbDriver);
                        eng.CloseDriverDb();
                        eng.Password = taxEngine.Password;
                    }
                }
            }
            catch (Exception pxe)
            {
                if (!File.Exists(_fileName) && File.Exists(bakFileName)) File.Copy(bakFileName, _fileName, true);
            }
            finally
            {
                if (bakFileName != null && bakFileName.Length != 0 && File.Exists(bakFileName)) File.Delete(bakFileName);
            }
        }
        /// <summary>
        /// Runs NETFILE validation. Errors are shown in red, and otherwise warnings are shown. With
        /// neither, a no-errors message is shown.
        /// </summary>
        public void Validate()
        {
            StringCollection errs = new StringCollection();
            NetfileEfileHandlerInterface efh = taxEngine.NetfileEfileHandler;
            // postNeeded is true only between ProcessNetfileOnlyLines and PostProcessNetfile, so
            // the finally block finishes the pairing when validation throws.
            bool postNeeded = false;
            try
            {
                taxEngine.DisableNotification = true;
                efh.ProcessNetfileOnlyLines();
                postNeeded = true;
                errs = efh.ValidateForNetfile(taxProcessor.ProvSymbol.Equals("QC"));
                efh.PostProcessNetfile();
                postNeeded = false;
                taxEngine.DisableNotification = false;
                // Errors are shown in red and end the method before any warnings are collected.
                if (errs.Count != 0)
                {
                    ShowReturnMessages(errs, true);
                    return;
                }
                // Warnings are collected only after validation found no errors.
                errs = taxProcessor.GetNetfileWarnings();
                if (errs.Count != 0)
                {
                    ShowReturnMessages(errs, false);
                    return;
                }
            }
            catch (Exception xe)
            {
            }
            finally
            {
                if (postNeeded) efh.PostProcessNetfile();
                if (taxEngine.DisableNotification) taxEngine.DisableNotification = false;
            }
            // Reached with an empty collection when there are no errors or warnings, which prints
            // the no-errors message. After a caught exception, it shows whatever errs held.
            ShowReturnMessages(errs, false);
        }
        /// <summary>
        /// Empties the message view and writes a bold header: blue for no errors or warnings, red
        /// for errors. Each message follows as a black bullet line. Exceptions while writing are
        /// swallowed.
        /// </summary>
        private void ShowReturnMessages(StringCollection errors, bool isError)
        {
            try
            {
                string st = "";
                NSColor color = NSColor.Blue;

                _messagesTextView.TextStorage.SetString(new NSMutableAttributedString(""));

                // An empty collection gets the no-errors header and no bullets.
                if (errors.Count == 0)
                {
                    st = "\n" + TaxEngineNLS.ErrorMessage(MSGID.VALIDATE_NO_ERRORS);
                }
                else
                {
                    if (isError)
                    {
                        st = TaxEngineNLS.ErrorMessage(MSGID.VALIDATE_ERRORS);
                        color = NSColor.Red;
                    }
                    else st = TaxEngineNLS.ErrorMessage(MSGID.VALIDATE_MSG);
                }
                NSMutableAttributedString attrString0 = new NSMutableAttributedString(st);
                int l = st.Length;
                attrString0.AddAttribute(NSStringAttributeKey.ForegroundColor, color, new NSRange(0, l));
                NSFont font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Bold, 2, 12);
                attrString0.AddAttribute(NSStringAttributeKey.Font, font, new NSRange(0, l));
                _messagesTextView.InsertText(attrString0);
                color = NSColor.Black;
                foreach (string error in errors)
                {
                    // Each message becomes one line such as "▪  text" followed by a newline.
                    st = "▪  " + error + "\n";
                    NSMutableAttributedString attrString = new NSMutableAttributedString(st);
                    l = st.Length;
                    attrString.AddAttribute(NSStringAttributeKey.ForegroundColor, color, new NSRange(0, l));
                    font = NSFontManager.SharedFontManager.FontWithFamily("Arial", NSFontTraitMask.Unbold, 2, 12);
                    attrString.AddAttribute(NSStringAttributeKey.Font, font, new NSRange(0, l));
                    _messagesTextView.InsertText(attrString);
                }
            }
            catch (Exception mxe) { }
        }
        /// <summary>
        /// With no argument the wizard runs in new-return mode.
        /// </summary>
        public void StartWizard() { StartWizard(true); }
        /// <summary>
        /// Runs the interview wizard for the current return, then reacts to what changed. It
        /// handles a new SIN, a switch from married to single, and a change of province, which
        /// rebuilds the processors and forms.
        /// </summary>
        public void StartWizard(bool isNew)
        {
            string province = taxEngine.GetData("UserInfo", "ResDec31").ToString();
            // SIN, marital state and spouse SIN are captured before the wizard so the results can
            // be compared afterwards.
            int mySIN = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
            bool wasMaried = taxEngine.IsMaried;
            int spSIN = -1;
            if (taxEngine.IsLinkedReturns) spSIN = Convert.ToInt32(taxEngine.GetData(taxEngine.SpouseReturnId, "UserInfo", "SIN"));
            // The wizard is created once and reused; later runs only reapply the theme.
            if (wizard == null)
            {
                wizard = new WizardController(isNew);
            }
            else wizard.SetTheme();
            wizard.IsNewReturn = isNew;
            try
            {
                NSWindow parentWindow = ActiveWindow;
                _clientErrorWindow = wizard.Window;
                wizard.ShowModal(parentWindow);
                SetColorTheme();
            }
            finally { _clientErrorWindow = null; }
            int newSIN = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
            //check if a sin has changed, which needs to be saved to the taxreturns explorer refereces
            if (mySIN != newSIN)
            {
                // A new SIN marks the return as changed, so the next save takes a slot. When the
                // new SIN equals the spouse's, the two returns swapped SINs: the spouse is marked
                // too, and its tree entry moves to the old SIN.
                taxProcessor.SinChanged = true;
                _taxExplorer.UpdateCurrentReturnSin(newSIN);
                if (newSIN == spSIN)
                {
                    TaxPayer tp = _taxExplorer.TPforSIN(spSIN);
                    TaxProcessor otaxProcessor = tp.Processor;
                    otaxProcessor.SinChanged = true;
                    otaxProcessor.OldSIN = spSIN;
                    _taxExplorer.UpdateSin(spSIN, mySIN);
                }
            }
            //reset the inc if marital status is changed from marriad ro single
            if (wasMaried && !taxEngine.IsMaried)
            {
                // Moving from married to single clears the stored spouse income amounts, names and
                // SIN.
                taxEngine.SetData("UserInfo", "SpouceNetIncome", (double)0);
                taxEngine.SetData("UserInfo", "SpouceUCCB", (double)0);
                taxEngine.SetData("UserInfo", "SpouceUCCR", (double)0);
                taxEngine.SetData("UserInfo", "SpouseFirstName", "");
                taxEngine.SetData("UserInfo", "SpouseLastName", "");
                taxEngine.SetData("UserInfo", "SpouseSIN", "");
            }
            //get updates from the wizard
            if (wizard.RequiresRefresh)
            {
                System.GC.Collect();
                try
                {
                    taxEngine.RefreshTable("T1206");
                    // ProvIsTheSame treats English and French names of the same province as
                    // unchanged.
                    if (!ProvIsTheSame(province, taxEngine.GetData("UserInfo", "ResDec31").ToString()))
                    {
                        ShowMessage("ZenleRex " + TaxEngineManager.TAX_YEARST, TaxEngineNLS.ErrorMessage(MSGID.PROVINCE_CHANGED));
                        SetCursor(true);
                        // The old processor is dropped and the engine's processors cleared before
                        // new ones are created for the new province.
                        taxProcessor.Deactivate();
                        taxProcessor = null;
                        taxEngine.ClearProcessors();
                        if (taxEngine.IsLinkedReturns)
                        {
                            // For linked returns the spouse is activated and rebuilt first. Its
                            // Line236 is read while it is current, then this return is
                            // re-activated and that amount is stored as SpouceNetIncome.
                            int spurProcId = taxEngine.SpouseReturnId;
                            int spurSIN = Convert.ToInt32(taxEngine.GetData(spurProcId, "UserInfo", "SIN"));
                            taxEngine.Activate(spurSIN);
                            TaxReturnsMgr tr= new TaxReturnsMgr(this);
                            taxProcessor = tr.CreateTaxProcessorForId(true, spurProcId, true);
                            taxEngine.DisableNotification = true;
                            string spprovSy = taxProcessor.ProvSymbol;
                            if (!spprovSy.Equals("ON") && !spprovSy.Equals("AB") && !spprovSy.Equals("PE") && !spprovSy.Equals("SK"))
                                federalForms.RemoveForm("FT11_not63");
                            taxEngine.DisableNotification = false;
                            _taxExplorer.UpdateCurrentReturn(spurSIN, taxProcessor);
                            ActivateReturn(spurSIN, taxProcessor);
                            double amt = taxEngine.GetValue("UserNetIncome", "Line236");
                            currentReturnId = taxEngine.Activate(mySIN);
                            taxEngine.SetData("UserInfo", "SpouceNetIncome", amt);
                        }
                        // Rebuilds this return's processor and forms for the new province and
                        // makes it current again.
                        ReSetProvince();
                    }
                    else
                    {
                        taxEngine.RefreshTable("UserIncome");
                    }
                }
                finally { SetCursor(false); }
            }
            else
            {
                System.GC.Collect();
            }
            TaxFormScrollableCanves.NeedsRefresh();
        }
        /// <summary>
        /// Creates a processor for currentReturnId, installs its print mapping table and rebuilds
        /// the in-memory database with notifications off. It then updates the tree and activates
        /// the return.
        /// </summary>
        private void ReSetProvince()
        {
            TaxReturnsMgr tr = new TaxReturnsMgr(this);
            taxProcessor = tr.CreateTaxProcessorForId(true, currentReturnId, true);
            taxEngine.PrintMappingTable = taxProcessor.GetProvNetFileTable();
            taxEngine.DisableNotification = true;
            string provSy = taxProcessor.ProvSymbol;
            // FT1163 is removed for provinces other than ON, AB, PE and SK.
            if (!provSy.Equals("ON") && !provSy.Equals("AB") && !provSy.Equals("PE") && !provSy.Equals("SK")) federalForms.RemoveForm("FT1163");
            taxEngine.ReInitIODbFromMemory();
            taxEngine.DisableNotification = false;
            int mySIN = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
            _taxExplorer.UpdateCurrentReturn(mySIN, taxProcessor);
            ActivateReturn(mySIN, taxProcessor);
        }
        /// <summary>
        /// Returns true for equal names or for an English and French pair. "Nova Scotia" and
        /// "Nouvelle-Écosse" match, but "Québec" and "Quebec" do not.
        /// </summary>
        private bool ProvIsTheSame(string prov1, string prov2)
        {
            if (prov1.Equals(prov2)) return true;
            switch (prov1)
            {
                case "Colombie-Britannique": return prov2.Equals("British Columbia");
                case "Terre-Neuve-et-Labrador": return prov2.Equals("Newfoundland and Labrador");
                case "Île-du-Prince-Édouard": return prov2.Equals("Prince Edward Island");
                case "Nouvelle-Écosse": return prov2.Equals("Nova Scotia");
                case "Nouveau-Brunswick": return prov2.Equals("New Brunswick");
                case "Territoires du Nord-Ouest": return prov2.Equals("Northwest Territories");
                case "British Columbia": return prov2.Equals("Colombie-Britannique");
                case "Newfoundland and Labrador": return prov2.Equals("Terre-Neuve-et-Labrador");
                case "Prince Edward Island": return prov2.Equals("Île-du-Prince-Édouard");
                case "Nova Scotia": return prov2.Equals("Nouvelle-Écosse");
                case "New Brunswick": return prov2.Equals("Nouveau-Brunswick");
                case "Northwest Territories": return prov2.Equals("Territoires du Nord-Ouest");
                default: return false;
            }
        }
        /// <summary>
        /// Creates a return and runs the wizard on it, optionally in import mode. On cancel the new
        /// return is removed and the previous one re-activated. On OK the editor is shown and
        /// TaxReturnsMgr finishes setting up the new return.
        /// </summary>
        public void NewReturn(bool import)
        {
            // No new return can start once the saves counter is used up.
            if (_retCounter <= 0)
            {
                string size = Convert.ToString(TaxEngineManager.MAX_RETURN_COUNT);
                ReportError(this, "The maximum number of allowed returns(" + size + ") is reached", "Le nombre maximum des déclarations(" + size + ") est atteint", TaxEngineSeverity.Error);
                return;
            }
            if (ConfirmSave() == DialogResult.OK) return;
            TaxReturnsMgr nOpen = new TaxReturnsMgr(this);
            int oldId = -1;
            int oldSIN = 0;
            // The previous return's id and SIN are kept so a cancelled wizard can switch back to
            // it.
            if (taxEngine.NumberOfReturns() != 0)
            {
                oldId = currentReturnId;
                oldSIN = Convert.ToInt32(taxEngine.GetData("UserInfo", "SIN"));
            }
            // The new return exists in TaxApplication before the wizard runs, so the wizard edits
            // it as the current engine.
            currentReturnId = TaxApplication.NewReturn(true).ID;
            if (wizard == null)
            {
                wizard = new WizardController(true);
            }
            else wizard.SetTheme();
            wizard.IsNewReturn = true;
            if (import) wizard.ImportReturn(this);
            try
            {
                NSWindow parentWindow = ActiveWindow;
                _clientErrorWindow = wizard.Window;
                wizard.ShowModal(parentWindow);
                SetColorTheme();
            }
            finally { _clientErrorWindow = null; }
            // Cancel removes the new return. The old one is re-activated only if one existed, and
            // the tree then selects its first entry.
            if (wizard.CancelPressed)
            {
                TaxApplication.RemoveReturnById(currentReturnId);
                if (oldSIN != 0 && oldId != -1)
                {
                    taxEngine.Activate(oldSIN);
                    currentReturnId = oldId;
                    if (taxEngine.NumberOfReturns() != 0 && TaxFileExplorer !=null && TaxFileExplorer.ReturnsCount>0)
                    {
                        TaxFileExplorer.Select(0);
                    }
                }
                System.GC.Collect();
                return;
            }
            else
            {
                if (!_ZenleRexEditor.IsVisible)
                {
                    IsVisible = false;
                    _ZenleRexEditor.IsVisible = true;
                    AppDelegate appDel = AppKit.NSApplication.SharedApplication.WeakDelegate as AppDelegate;
                    if (appDel != null) appDel.ReturnOpen();
                }
                System.GC.Collect();
                // Shared state is copied into TaxReturnsMgr, NewReturn runs, and the updated state
                // is copied back.
                nOpen.CurrentReturnId = currentReturnId;
                nOpen.taxProcessor = taxProcessor;
                nOpen.FileName = filePath;
                nOpen.LoadedFiles = LoadedFiles;
                nOpen.NewReturn();
                currentReturnId = nOpen.CurrentReturnId;
                taxProcessor = nOpen.taxProcessor;
                filePath = nOpen.FileName;
                LoadedFiles = nOpen.LoadedFiles;
                taxEngine.RefreshTable("UserInfo");
                // The new return has no file yet, so its first save goes through Save As and takes
                // a slot.
                _fileName = "";
            }
        }
        /// <summary>
        /// Shows the medical expense editor inside a generic dialog; messages attach to that dialog
        /// while it is open.
        /// </summary>
        public void MedicalExpenses()
        {
            MedicalExpense dlg = new MedicalExpense();
            GenericDialog diag = new GenericDialog();
            diag.SetClient(dlg);
            try
            {
                
                _clientErrorWindow = diag.Window;
                diag.ShowModal(_ZenleRexEditor);
            }
            finally { _clientErrorWindow = null; }
        }
        public void CharitableDonations()
        {
            CharitableDonations dlg = new CharitableDonations();
                dlg.ShowModal(_ZenleRexEditor);
        }
        /// <summary>
        /// Links this return with the spouse's open return. Both must be married, in the same
        /// province and name each other's SIN; then each engine links to the other and the tree
        /// shows the pair.
        /// </summary>
        public void LinkReturn()
        {
            //can only be done from an opened spouse's return
            if (!taxEngine.IsMaried) return;
            int sinVal = Convert.ToInt32(taxEngine.GetData("UserInfo", "SpouseSIN"));
            // A SpouseSIN of 0 means no spouse SIN is entered, so nothing happens.
            if (sinVal == 0) return;
            TaxEngineManager engMg = TaxApplication.Engine(sinVal);
            if (engMg == null || engMg.ID == -1)
            {
                ReportError(this, "Your spouse return is not open. Please open your spouse's return and try again.\nIf you did not create a return for your spouse, then create a new UNLINKED return for your spouse and use the Link returns again.", "La déclaration de votre conjoint n'est pas ouvert.", TaxEngineSeverity.Error);
                return;
            }
            // The two returns must have the same province symbol.
            if (!taxEngine.ProvSymbol.Equals(engMg.ProvSymbol))
            {
                ReportError(this, "The taxing province of your spouse is different from your taxing province", "Votre province de résidence et celle de votre conjoint ne sont pas les mêmes", TaxEngineSeverity.Error);
                return;
            }
            int secSIN = engMg.GetNumber("UserInfo", "SpouseSIN");
            // The spouse return must be marked married and store this return's SIN as its spouse
            // SIN.
            if (!engMg.IsMaried || secSIN != taxEngine.SIN)
            {
                ReportError(this, "Please ensure that the second return has all the spouse information set including marital status and SIN", "Veuillez s'assurer que la deuxième déclaration a tout l'information du conjoint incluant l'état civil et le NAS", TaxEngineSeverity.Error);
                return;
            }
            // Linking is set on both engines so each side can reach the other.
            taxEngine.LinkReturns(sinVal);//set this to link to the second return
            engMg.LinkReturns(taxEngine.SIN);//set second return to link to htis one
            _taxExplorer.LinkReturn(engMg.ReturnName, sinVal);
            engMg.RefreshTable("UserIncome");
            taxEngine.RefreshTable("UserIncome");
            // The file name is cleared, so the next save of the linked pair goes through Save As.
            _fileName = "";
            _ZenleRexEditor.Title = "ZenleRex " + TaxEngineManager.TAX_YEARST + " - ";
            // If either return has dependants, the user is asked to re-initialise the lists on
            // both.
            int mydeps = engMg.RowCount("Dependant");
            int spdeps = taxEngine.RowCount("Dependant");
            if (mydeps != 0 || spdeps != 0)
                ShowMessage("", "Please ensure that the dependants info is initialized on both returns.\nClear the dependants list from one returns, select the second return, click on the Dependants button and click OK to re-initialize the first return's dependants list.");
        }
        /// <summary>
        /// Removes the link in the tree and the engine, refreshes income, and clears the file name
        /// so the next save asks for a path.
        /// </summary>
        public void UnLinkReturn()
        {
            _taxExplorer.UnlinkReturns();
            taxEngine.UnlinkReturns();
            taxEngine.RefreshTable("UserIncome");
            _fileName = "";
            _ZenleRexEditor.Title = "ZenleRex " + TaxEngineManager.TAX_YEARST + " - ";
        }
        /// <summary>
        /// Shows the password sheet, replacing the prompt only when msg is not empty, so an empty
        /// msg keeps the previous text. Returns the typed text and whether OK was pressed.
        /// </summary>
        private bool ShowGetPAssword(string msg, out string passTxt)
        {
            if (msg.Length > 0) _passGetMsg.StringValue = msg;
            
            NSApplication.SharedApplication.BeginSheet(_passwordGetPanel, ActiveWindow  );
            // The modal loop runs on ActiveWindow. PassGetOKClicked or PassGetCancelClicked ends
            // it after setting _getPassResult.
            NSApplication.SharedApplication.RunModalForWindow(ActiveWindow);
            passTxt = _passGetText.StringValue;
            return _getPassResult;
        }
        /// <summary>
        /// The set-password sheet runs over the editor until PassOKClicked or PassCancelClicked
        /// ends the modal loop.
        /// </summary>
        private void ShowSetPAssword()
        {
            NSApplication.SharedApplication.BeginSheet(_passwordSetPanel, _ZenleRexEditor);
            NSApplication.SharedApplication.RunModalForWindow(_ZenleRexEditor);
        }
        public void SetPassword()
        {
            ShowSetPAssword();
        }

        /// <summary>
        /// Both helpers pass the current processor and the two form sets to CommonUIHandlers.
        /// </summary>
        public void OpenUsedForms()
        {
            CommonUIHandlers cu = new CommonUIHandlers(taxProcessor);
             cu.OpenUsedForms(federalForms, provincialForms);
        }

        public void CloseUnusedForms()
        {
            CommonUIHandlers cu = new CommonUIHandlers(taxProcessor);
            cu.CloseUnusedForms(federalForms, provincialForms);
        }
        /// <summary>
        /// releves and tslips
        /// </summary>
        private void ShowRLlip(string tslip, int index)
        {
            // Nothing is rebuilt when the same relevé and instance are already shown.
            if (_currentRLslip.Equals(tslip) && index == _lastRLslipIndex) return;
            // The dynamic form manager builds the slip layout for the requested relevé and
            // instance. An empty form list returns before any view or state changes.
            ZenleRexDynamicFormMgr slipFormMgr = new ZenleRexDynamicFormMgr(taxEngine, true);
            TSlipDefinitions.AddTslipDisplayInfo(slipFormMgr, taxEngine, tslip, index);
            if (slipFormMgr.FormList.Count < 1) return;
            _lastRLslipIndex = index;
            if (_lastQCView != null)
            {
                _lastQCView.RemoveFromSuperview();
                _lastQCView = null;
            }
            if (!_currentRLslip.Equals(tslip))
            {
                _qcReleveList.RemoveAllItems();
                // The popup gets 20 entries, such as RL1[1] to RL1[20], only when the relevé type
                // changes.
                for (int i = 20, n = 1; n <= i; n++) _qcReleveList.AddItem(tslip + "[" + n.ToString () + "]");
                _qcReleveList.Enabled = true;
            }
            TaxComponentWinCollection coll = slipFormMgr.FormList[0] as TaxComponentWinCollection;
            coll.isTransparent = true;

            // The instance index is passed as the page's row, so the form reads and writes that
            // row of the slip tables.
            TaxFormPage slipTFPage = new TaxFormPage(taxEngine, index, paperWidth, paperHeight, 0, coll, true);
            _lastQCView = new TaxFormScrollableCanves(slipTFPage);
            // The view is sized to the fed slip box minus 20 by 10 units and resizes with its
            // container.
            _lastQCView.SetFrameSize(new CGSize(_tslipFedBox.Frame.Width - 20, _tslipFedBox.Frame.Height - 10));
            _lastQCView.SetFrameOrigin(new CGPoint(0, 5));
            _lastQCView.AutoresizingMask = (NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable);
            _qcReleveView.AddSubview(_lastQCView);
            InitTslipButtons(coll);
            _currentRLslip = tslip;
        }
        /// <summary>
        /// Setting the index to -1 defeats ShowTSlip's early return, so the current slip type is
        /// rebuilt at instance 0.
        /// </summary>
        private void ReloadTSlip()
        {
            if (_currentTslip == null) return;
            _lastTslipIndex = -1;
            ShowTSlip(_currentTslip, 0);
        }
        /// <summary>
        /// Shows one instance of a slip type in the slip tab. It builds the form, refills the
        /// instance popup when the type changes, adjusts some labels, and replaces the previous
        /// view. Its buttons then get titles from the stored values.
        /// </summary>
        private void ShowTSlip(string tslip, int index)
        {
            // The same slip and instance already on screen are not rebuilt.
            if (_currentTslip.Equals(tslip) && index == _lastTslipIndex) return;
            ZenleRexDynamicFormMgr slipFormMgr = new ZenleRexDynamicFormMgr(taxEngine, true);
            TSlipDefinitions.AddTslipDisplayInfo(slipFormMgr, taxEngine, tslip, index);
            // If the definitions give no form, the method returns before any state changes.
            if (slipFormMgr.FormList.Count < 1) return;
            _lastTslipIndex = index;
            if (_lastView != null)
            {
                _lastView.RemoveFromSuperview();
                _lastView = null;
            }
            // A new slip type refills the popup: 20 instances by default, 1 for RC62 and 60 for
            // T5008, T5 and T3. For example, T5 lists T5[1] to T5[60].
            if (!_currentTslip.Equals(tslip))
            {
                _tslipIdList.RemoveAllItems();
                int num = 20;
                switch (tslip)
                {
                    case "RC62":
                        num = 1;
                        break;
                    case "T5008":
                    case "T5":
                    case "T3":
                        num = 60;
                        break;
                }
                // The popup is filled only when the slip type changes at instance 0.
                if (index == 0)
                {
                    for (int i = 1; i <= num; i++) _tslipIdList.AddItem(tslip + "[" + i.ToString () + "]");
                    _tslipIdList.Enabled = true;
                }
            }
            TaxFormLabel tlabelCCPC = null;
            TaxComponentWinCollection coll = slipFormMgr.FormList[0] as TaxComponentWinCollection;
            // Labels containing "privacy notice" are dropped. The label reading "136" is cloned
            // for later use.
            for (int i = 0; i < coll.Count; i++)
            {
                if (coll[i] != null && coll[i] is TaxFormLabel)
                {
                    TaxFormLabel lb = coll[i] as TaxFormLabel;
                    if (lb.Label.Contains("privacy notice")) coll.RemoveAt(i);
                    if (lb.Label.Trim().Equals("136")) tlabelCCPC = lb.Clone() as TaxFormLabel;
                }
            }
            // On T5013 the cloned label is reused as a black hint 40 units below the original,
            // pointing to T5013-1.
            if (tslip.Equals("T5013"))
            {
                if (tlabelCCPC != null)
                {
                    tlabelCCPC.FormColor = "Black";
                    tlabelCCPC.Location = new STPointF(tlabelCCPC.Location.X, tlabelCCPC.Location.Y + 40);
                    tlabelCCPC.Label = "Use T5013-1 to access more T5013 entry boxes";
                    coll.Add(tlabelCCPC);
                }
            }
            coll.isTransparent = true;

            TaxFormPage slipTFPage = new TaxFormPage(taxEngine, index, paperWidth, paperHeight, 0, coll, true);
            _lastView = new TaxFormScrollableCanves(slipTFPage);
            // The view fills the fed slip box minus 20 by 50 units, starts at the origin and
            // resizes with it.
            _lastView.SetFrameSize(new CGSize(_tslipFedBox.Frame.Width - 20, _tslipFedBox.Frame.Height - 50));
            _lastView.SetFrameOrigin(new CGPoint(0, 0));
            _lastView.AutoresizingMask = (NSViewResizingMask.WidthSizable | NSViewResizingMask.HeightSizable);
            _fedTslipView.AddSubview(_lastView);
            // Each slip view starts scrolled to the top.
            _lastView.VerticalScroller.FloatValue = 0;

            InitTslipButtons(coll);
            _currentTslip = tslip;
        }
        /// <summary>
        /// Sets each slip button's title from its stored value, translated by function: province
        /// names and country codes follow the form language, Y/N values become Yes/No or Oui/Non,
        /// and NAICS codes show unchanged. Empty values leave the title alone.
        /// </summary>
        private void InitTslipButtons(TaxComponentWinCollection impList)
        {
            foreach (TaxFormComponent comp in impList)
            {
                if (!(comp is TaxFormButton)) continue;
                TaxFormButton bnt = comp as TaxFormButton;
                string val = taxEngine.GetString(bnt.TableName, bnt.ColumnName, bnt.Row);
                if (val.Length > 0)
                {
                    switch (bnt.FunctionName)
                    {
                        case "BNT:PROV":
                            bnt.Title = GetProvForLang(val);
                            break;
                        case "BNT:YN":
                            // Only values shorter than four characters are read as yes/no, by
                            // their first letter.
                            if (val.Length < 4)
                            {
                                if (val.StartsWith("Y")) bnt.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.FR ? "Oui" : "Yes";
                                else if (val.StartsWith("N")) bnt.Title = TaxApplication.taxFormLanguage == TaxFormLanguage.FR ? "Non" : "No";
                            }
                            break;
                        case "BNT:NM":
                            bnt.Title =GetCountryForLang( val);
                            break;
                        case "BNT:NAICS":
                            bnt.Title = val;
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Opens the picker that matches the slip button's function; other functions and non-button
        /// senders do nothing.
        /// </summary>
        public void HandleTSLIPButton(object sender)
        {
            TaxFormButton bnt = sender as TaxFormButton;
            if (bnt == null) return;
            switch (bnt.FunctionName)
            {
                case "BNT:PROV": ShowT4ProvList(bnt); break;
                case "BNT:YN": ShowYesNoList(bnt); break;
                case "BNT:NM": ShowCountryList(bnt); break;
                case "BNT:NAICS": ListNAICS(bnt); break;
            }
        }
        /// <summary>
        /// Province names in the current form language, in the order the T4 province picker shows
        /// them. "ZZ" is listed after the provinces and territories.
        /// </summary>
        string[] ProvList
        {
            get
            {
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
                    return new string[] { "Newfoundland and Labrador", "Prince Edward Island", "Nova Scotia", "New Brunswick", "Québec", 
                "Ontario", "Manitoba", "Saskatchewan", "Alberta", "British Columbia", "Northwest Territories", "Yukon", "Nunavut", "ZZ" };
                else return new string[] { "Terre-Neuve-et-Labrador", "Île-du-Prince-Édouard", "Nouvelle-Écosse", "Nouveau-Brunswick", "Québec", 
                "Ontario", "Manitoba", "Saskatchewan", "Alberta", "Colombie-Britannique", "Territoires du Nord-Ouest", "Yukon", "Nunavut", "ZZ" };
            }
        }
        /// <summary>
        /// Country labels in the current language. Their order matches codes CN1 to CN3, followed
        /// by an empty entry.
        /// </summary>
        string[] CountryList
        {
            get
            {
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
                    return new string[] { "USA", "Country2/Unknown", "Country3", "" };
                else return new string[] { "EUA", "Pays2/Inconnue", "Pays3", "" };
            }
        }
        /// <summary>
        /// Turns a stored code into a label, such as CN2 into "Country2/Unknown" in English.
        /// Unknown codes give an empty string.
        /// </summary>
        string GetCountryForLang(string enumTYpe)
        {
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
            {
                switch (enumTYpe)
                {
                    case "CN1": return "USA";
                    case "CN2": return "Country2/Unknown";
                    case "CN3": return "Country3";
                    default:
                        return "";
                }
            }
            switch (enumTYpe)
            {
                case "CN1": return "EUA";
                case "CN2": return "Pays2/Inconnue";
                case "CN3": return "Pays3";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Inverse of GetCountryForLang for the current language. A label it does not know is
        /// returned unchanged.
        /// </summary>
        string GetCNIdForCountry(string val)
        {
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
            {
                switch (val)
                {
                    case "USA": return "CN1";
                    case "Country2/Unknown": return "CN2";
                    case "Country3": return "CN3";
                }
            }
            else
            {
                switch (val)
                {
                    case "EUA": return "CN1";
                    case "Pays2/Inconnue": return "CN2";
                    case "Pays3": return "CN3";
                }
            }
            return val;
        }
        /// <summary>
        /// Translates only province names that differ between the two languages. Names such as
        /// "Ontario" or "Québec" pass through unchanged.
        /// </summary>
        string GetProvForLang(string provName)
        {
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.EN)
            {
                switch (provName)
                {
                    case "Colombie-Britannique": return "British Columbia";
                    case "Terre-Neuve-et-Labrador": return "Newfoundland and Labrador";
                    case "Île-du-Prince-Édouard": return "Prince Edward Island";
                    case "Nouvelle-Écosse": return "Nova Scotia";
                    case "Nouveau-Brunswick": return "New Brunswick";
                    case "Territoires du Nord-Ouest": return "Northwest Territories";
                    default:
                        return provName;
                }
            }
            else
            {
                switch (provName)
                {
                    case "British Columbia": return "Colombie-Britannique";
                    case "Newfoundland and Labrador": return "Terre-Neuve-et-Labrador";
                    case "Prince Edward Island": return "Île-du-Prince-Édouard";
                    case "Nova Scotia": return "Nouvelle-Écosse";
                    case "New Brunswick": return "Nouveau-Brunswick";
                    case "Northwest Territories": return "Territoires du Nord-Ouest";
                    default:
                        return provName;
                }

            }
        }
        /// <summary>
        /// Fills the province sheet and preselects the stored value translated to the current
        /// language. It remembers the button and runs the sheet over the editor until OK or Cancel.
        /// </summary>
        private void ShowT4ProvList(TaxFormButton bnt)
        {
            _tslipT4ProvList.RemoveAllItems();
            _tslipT4ProvList.AddItems(ProvList);
            string curVal = taxEngine.GetString(bnt.TableName, bnt.ColumnName, bnt.Row);
            curVal = GetProvForLang(curVal);
            // SelectItem(-1) leaves nothing selected, which makes TslipT4ProvOKPressed skip the
            // write.
            if (curVal.Length != 0) _tslipT4ProvList.SelectItem(curVal); else _tslipT4ProvList.SelectItem(-1);
            _currentTslipBnt = bnt;
            NSApplication.SharedApplication.BeginSheet(_tslipT4ProvPanel, _ZenleRexEditor);
            NSApplication.SharedApplication.RunModalForWindow(_tslipT4ProvPanel);
        }
        /// <summary>
        /// Preselects Yes or No from a stored value shorter than four characters, clearing both for
        /// other short values. Longer values keep the radio states left from the last use.
        /// </summary>
        private void ShowYesNoList(TaxFormButton bnt)
        {
            string curVal = taxEngine.GetString(bnt.TableName, bnt.ColumnName, bnt.Row);
            if (curVal.Length < 4)
            {
                if (curVal.StartsWith("Y")) _tslipYesNo_Yes.State = NSCellStateValue.On;
                else if (curVal.StartsWith("N")) _tslipYesNo_No.State = NSCellStateValue.On;
                else { _tslipYesNo_Yes.State = NSCellStateValue.Off; _tslipYesNo_No.State = NSCellStateValue.Off; }
            }
            _currentTslipBnt = bnt;
            NSApplication.SharedApplication.BeginSheet(_tslipYesNoPanel, _ZenleRexEditor);
            NSApplication.SharedApplication.RunModalForWindow(_tslipYesNoPanel);
        }
        /// <summary>
        /// The list dialog writes the NAICS code itself; the button title is then reloaded from the
        /// stored value.
        /// </summary>
        private void ListNAICS(TaxFormButton bnt)
        {
            ListSelection dlg = new ListSelection(ListSelectionType.NAICS, bnt.TableName, bnt.ColumnName, bnt.Row);
            dlg.ShowModal(_ZenleRexEditor);
            bnt.Title = taxEngine.GetString(bnt.TableName, bnt.ColumnName, bnt.Row);
        }
        /// <summary>
        /// Fills the country sheet, preselects the stored code's label, remembers the button and
        /// runs the sheet until TslipCountryOK or TslipCountryCancel.
        /// </summary>
        private void ShowCountryList(TaxFormButton bnt)
        {
            _tslipCountryList.RemoveAllItems();
            _tslipCountryList.AddItems(CountryList);
            string curVal = taxEngine.GetString(bnt.TableName, bnt.ColumnName, bnt.Row);
            curVal = GetCountryForLang(curVal);
            if (curVal.Length != 0) _tslipCountryList.SelectItem(curVal); else _tslipCountryList.SelectItem(-1);
            _currentTslipBnt = bnt;
            NSApplication.SharedApplication.BeginSheet(_tslipCountryIdPanel, _ZenleRexEditor);
            NSApplication.SharedApplication.RunModalForWindow(_tslipCountryIdPanel);
        }
        #endregion
    }
}
