/*
 * Drives a modal, paged setup wizard shown as a sheet over a parent window, and holds validation
 * and enabling helpers used by its pages. Initialize builds an ordered list of page controllers,
 * wires each page's events to this window's Next, Finish and error handling, and shows the page at
 * _currentVcIndex. NextClicked and BackClicked move that index, calling PageLeave on the old page
 * before PageEnter on the new one, and slide the new view in with animateView. Leaving some pages
 * reshapes the list: the marital status page adds or drops the spouse income page, and the page at
 * index 2 can add a provincial page. ShowModal blocks in RunModalForWindow until Cancel or Finish
 * calls StopModal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register ("WizardController")]
    public partial class WizardController : NSWindowController
    {
        /// <summary>
        /// Read on each access, so the wizard works against whatever engine manager TaxApplication
        /// holds at that moment.
        /// </summary>
        private TaxEngineManager taxEngine {
            get { return TaxApplication.CurrentEngineManager; }
        }
        static internal TmpQuebecTaxProcessor _qcTmpTaxProcessor;
        static internal TmpQuebecTaxProcessor _qcTmpSpTaxProcessor;

        bool _isNewReturn = false;
        bool _isImported = false;
        /// <summary>
        /// Index into _pages of the page on screen; -1 means nothing has been shown yet, and
        /// Initialize and ShowModal turn it into 0.
        /// </summary>
        int _currentVcIndex = -1;
        /// <summary>
        /// Set by CancelClicked and cleared each time the wizard is initialized or shown, so
        /// CancelPressed reports only the latest run.
        /// </summary>
        bool _cancelPressed = false;
        /// <summary>
        /// English month names with January at index 0; mois holds the French names at the same
        /// indexes.
        /// </summary>
        static internal string[] months = {
            "January", "February", "March", "April", "May", "June",
            "July", "August", "September", "October", "November", "December" };
        static internal string[] mois = {
            "Janvier", "Février", "Mars", "Avril", "Mai", "Juin",
            "Juillet", "Août", "Septembre", "Octobre", "Novembre", "Décembre" };
        /// <summary>
        /// Rebuilt by Initialize in display order, and changed while the wizard runs by PageLeave
        /// and the Next handling, so indexes past the marital status page are not fixed.
        /// </summary>
        List<NSViewController> _pages = null;
        WizardInstPageController _instPg = null;
        WizardInfoPage _infoPg = null;
        WizardAddrPage _addrPg = null;
        WizardMaritalStatus _mrtstPg = null;
        WizardSpouseIncome _spInc = null;
        WizardMoreInfo _moreInfoPg = null;
        WizardLanguagePage _languagePg = null;
        WizardElectionCanada _electionPg = null;
        WizardFinishPage _finishPg = null;

        public WizardController (IntPtr handle) : base (handle)
        {
        }

        /// <summary>
        /// Loads the window from the WizardController nib; newRet is later handed to every page as
        /// IsNewReturn.
        /// </summary>
        public WizardController( bool newRet )
            : base( "WizardController" ) {
            _isNewReturn = newRet;
        }

        public bool IsNewReturn {
            set { _isNewReturn = value; }
        }

        /// <summary>
        /// Reads the one-character MaritalStatus code. A code of 1 or 2 counts as married, any
        /// other single-character code falls back to either NETFILE L5522 box being checked, and an
        /// empty or longer value gives false. For example "2" gives true, "5" gives the checkbox
        /// result and "12" gives false.
        /// </summary>
        internal static bool IsMarried {
            get {
                string maritalStatus = TaxApplication.CurrentEngineManager.GetString( "UserInfo", "MaritalStatus" );
                if (maritalStatus.Length == 1) {
                    switch (Convert.ToInt32( maritalStatus )) {
                    case 1:
                    case 2:
                        return true;
                    default:
                        return TaxApplication.CurrentEngineManager.IsChecked( "NETFILE", "L5522_1" ) || TaxApplication.CurrentEngineManager.IsChecked( "NETFILE", "L5522_2" );
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Lets the user pick one .16t file and imports it as last year's data. Returns true only
        /// when the import finished, and false on a cancelled dialog, a missing file, a cancelled
        /// password prompt or any reported error.
        /// </summary>
        public bool ImportReturn( MainWindow mainWindow ) {
            NSOpenPanel panel = NSOpenPanel.OpenPanel;
            panel.FloatingPanel = true;
            panel.AllowedFileTypes = new []{ "16t" };
            panel.AllowsMultipleSelection = false;
            panel.HidesOnDeactivate = true;
            if (panel.RunModal() == (int)NSFileHandlingPanelButton.OK) {
                string path = panel.Url.Path;
                panel.CanHide = true;
                try {
                    if (!File.Exists( path )) {
                        taxEngine.ReportError1( TaxEngineSeverity.Error, MSGID.MSG_BadFile, path );
                        return false;
                    }
                    // The first attempt uses no password; the engine signals that one is needed by
                    // throwing an exception whose message is PASSWORD.
                    string password= "";
                    try {
                        taxEngine.ImportFromLastYear( path, password );
                    }
                    catch (Exception e) {
                        // Any other failure is rethrown to the outer catch, which reports it as
                        // MSG_CantReadSAve and returns false.
                        if (!e.Message.Equals( "PASSWORD" ))
                            throw e;
                        string err = "";
                        // Up to three more attempts are made, each with a password asked through
                        // the open prompt, which shows err after a wrong one; Cancel stops the import.
                        for (int tries = 0; tries < 3; tries++) {
                            try {
                                int ret;
                                password = mainWindow.GetPassword( err, "", out ret );
                                if (ret == 0)
                                    return false;
                                taxEngine.ImportFromLastYear( path, password );
                                break;
                            }
                            catch (Exception e1) {
                                // When the third prompt's attempt also fails, the first exception
                                // is rethrown so the outer handler reports it.
                                if (tries == 2)
                                    throw e;
                                // A wrong password sets err, in the form's language, for the next
                                // prompt; any other failure leaves the loop through the outer
                                // catch.
                                if (e1.Message.Equals( "PASSWORD" )) {
                                    if (TaxApplication.taxFormLanguage == TaxFormLanguage.Français)
                                        err = "Le mot de passe est incorrect ou non valide";
                                    else
                                        err = "The password is incorrect or invalid. Try again or press Cancel";
                                }
                                else
                                    throw e1;
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    taxEngine.ReportError1( TaxEngineSeverity.Error, MSGID.MSG_CantReadSAve, ex.Message );
                    return false;
                }
                // Marks the import so the next ShowModal reopens the wizard at index 1 rather than
                // 0; Cancel and Finish clear it again.
                _isImported = true;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Walks the view tree depth first. Each NSControl is switched directly and its own
        /// subviews are not visited, while any other view is searched for controls below it. A null
        /// or empty array does nothing.
        /// </summary>
        public static void SetViewsEnable( NSView[] views, bool enable ) {
            if (views == null || views.Length == 0)
                return;
            foreach (NSView v in views) {
                if (v is NSControl)
                    (v as NSControl).Enabled = enable;
                else
                    SetViewsEnable( v.Subviews, enable );
            }
        }

        public static void SetBoxEnable( NSBox box, bool enable ) {
            SetViewsEnable( box.Subviews, enable );
        }

        /// <summary>
        /// Accepts the text only when its first and last characters are letters or digits and it
        /// holds no # or &amp;. Both ends are read directly, so the string must not be empty. For
        /// example "12 Main St" passes and "#4 Elm" fails.
        /// </summary>
        internal static bool ValidAddress( string inAddress ) {
            char[] cc = inAddress.ToCharArray();
            int max = cc.Length - 1;
            if (!((char.IsLetter( cc[max] ) || char.IsNumber( cc[max] )) && (char.IsLetter( cc[0] ) || char.IsNumber( cc[0] ))))
                return false;
            for (int i = 0; i <= max; i++) {
                if (cc[i] == '#')
                    return false;
                if (cc[i] == '&')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Requires a letter first, a letter or period last, and no digits, slashes, backslashes or
        /// &amp; anywhere. "Smith Jr." passes and "O2" fails. Both ends are read directly, so the
        /// string must not be empty.
        /// </summary>
        internal static bool ValidName( string name ) {
            char[] cc = name.ToCharArray();
            int max = cc.Length - 1;
            if (!(char.IsLetter( cc[max] ) || cc[max] == '.'))
                return false;
            if (!char.IsLetter( cc[0] ))
                return false;
            if (cc[0] == '.')
                return false;
            for (int i = 0; i <= max; i++) {
                if (char.IsNumber( cc[i] ))
                    return false;
                if ((cc[i] == '\\') || (cc[i] == '/'))
                    return false;
                if (cc[i] == '&')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects only text containing &amp;; an empty string passes.
        /// </summary>
        internal static bool ValidStreetAddress( string name ) {
            char[] cc = name.ToCharArray();
            int max = cc.Length - 1;
            for (int i = 0; i <= max; i++) {
                if (cc[i] == '&')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Rejects slashes, backslashes and &amp;; an empty string passes.
        /// </summary>
        internal static bool ValidCity( string name ) {
            char[] cc = name.ToCharArray();
            int max = cc.Length - 1;
            for (int i = 0; i <= max; i++) {
                if ((cc[i] == '\\') || (cc[i] == '/'))
                    return false;
                if (cc[i] == '&')
                    return false;
            }
            return true;
        }

        /// <summary>
        /// When a page past the first was on screen from an earlier run, it is swapped for the
        /// first page, or for the second after an import, and that page's PageEnter runs again.
        /// BeginSheet attaches the window to NewParent, and RunModalForWindow blocks until
        /// CancelClicked or FinishClicked calls StopModal.
        /// </summary>
        public void ShowModal( NSWindow NewParent ) {
            if (_currentVcIndex > 0) {
                _pages[_currentVcIndex].View.RemoveFromSuperview();
                _currentVcIndex = (_isImported ? 1 : 0);
                (_pages[_currentVcIndex] as WizardPageInterface).PageEnter();
                _contentView.AddSubview( _pages[_currentVcIndex].View );
            }
            if (_currentVcIndex == -1)
                _currentVcIndex = 0;
            _cancelPressed = false;
            NSApplication.SharedApplication.BeginSheet( Window, NewParent );
            NSApplication.SharedApplication.RunModalForWindow( Window );
        }

        public override void AwakeFromNib() {
            base.AwakeFromNib();
        }

        /// <summary>
        /// Reuses page controllers kept from an earlier run but always rebuilds _pages, so the list
        /// starts from the full fixed order each time. The finish page is added only when
        /// MainWindow.NotCertified is false, and _lastPageViewControler from the nib is always
        /// last.
        /// </summary>
        public void Initialize() {
            _buttonNext.Enabled = true;
            _buttonBack.Enabled = false;

            SetTheme();

            _pages = new List<NSViewController>();

            if (_instPg == null)
                _instPg = new WizardInstPageController();
            _instPg.LoadView();
            _pages.Add( _instPg );

            if (_infoPg == null)
                _infoPg = new WizardInfoPage( this.Window );
            _infoPg.LoadView();
            _pages.Add( _infoPg );

            if (_addrPg == null)
                _addrPg = new WizardAddrPage();
            _addrPg.LoadView();
            _addrPg.ParentWindow = Window;
            _pages.Add( _addrPg );

            if (_mrtstPg == null)
                _mrtstPg = new WizardMaritalStatus( this.Window );
            _mrtstPg.LoadView();
            _pages.Add( _mrtstPg );

            if (_spInc == null)
                _spInc = new WizardSpouseIncome();
            _spInc.LoadView();
            _pages.Add( _spInc );

            if (_moreInfoPg == null)
                _moreInfoPg = new WizardMoreInfo();
            _moreInfoPg.LoadView();
            _pages.Add( _moreInfoPg );

            if (_languagePg == null)
                _languagePg = new WizardLanguagePage();
            _languagePg.LoadView();
            _pages.Add( _languagePg );

            if (_electionPg == null)
                _electionPg = new WizardElectionCanada();
            _electionPg.LoadView();
            _pages.Add( _electionPg );

            if (!MainWindow.NotCertified) {
                if (_finishPg == null)
                    _finishPg = new WizardFinishPage();
                _finishPg.LoadView();
                _finishPg.Parent = this.Window;
                _pages.Add( _finishPg );
            }
            _pages.Add( _lastPageViewControler );

            foreach (NSViewController vc in _pages) {
                // Each page view is made layer-backed because animateView animates and sets the
                // frame through View.Layer.
                vc.View.WantsLayer = true;

                // A controller that is not a WizardPageInterface, such as the nib's last page,
                // gets no initialization and no event handlers.
                if (!(vc is WizardPageInterface))
                    continue;
                WizardPageInterface pg = vc as WizardPageInterface;
                if (vc != null) {
                    pg.Initialize();
                    pg.IsNewReturn = _isNewReturn;

                    // Pages switch the shared buttons and raise errors through these handlers
                    // instead of reaching into this window.
                    pg.EnableNext += ( object sender, bool enable ) => {
                        _buttonNext.Enabled = enable;
                    };

                    pg.EnableFinish += ( object sender, bool enable ) => {
                        _buttonFinish.Enabled = enable;
                    };

                    // Only sets RequiresRefresh; nothing in this class acts on it.
                    pg.RequireRefresh += ( object sender ) => {
                        RequiresRefresh = true;
                    };

                    pg.ReportError += ( object sender, TaxEngineSeverity sev, MSGID msgId ) => {
                        this.ReportError( sev, msgId );
                    };
                }
            }

            // Set again after the pages are initialized, so the first page starts with Next on and
            // Back off whatever the handlers did meanwhile.
            _buttonNext.Enabled = true;
            _buttonBack.Enabled = false;
            if (_currentVcIndex == -1)
                _currentVcIndex = 0;
            (_pages[_currentVcIndex] as WizardPageInterface).PageEnter();
            _contentView.AddSubview( _pages[_currentVcIndex].View );

            SetTitle();
            _cancelPressed = false;
        }

        public void SetTheme() {
            _titleBox.FillColor = Utilities.ThemeColor;
            SetTitle();
        }

        void ReportError1( TaxEngineSeverity sev, MSGID msgId, string info ) {
            string msg = TaxEngineNLS.ErrorMessage1( msgId, info );
            LocalError( sev, msg );
        }

        void ReportError( TaxEngineSeverity sev, MSGID msgId ) {
            string msg = TaxEngineNLS.ErrorMessage( msgId );
            LocalError( sev, msg );
        }

        /// <summary>
        /// Maps the severity to an icon and a title suffix, with Error used for any severity other
        /// than Information or Warning. A warning's title is ZenleRex, then the TAX_YEARST value,
        /// then Warning.
        /// </summary>
        void LocalError( TaxEngineSeverity sev, string errorMsg ) {
            MessageBoxIcon icon = MessageBoxIcon.Error;
            string temp = " Error";
            switch (sev) {
            case TaxEngineSeverity.Information:
                icon = MessageBoxIcon.Information;
                temp = " Information";
                break;
            case TaxEngineSeverity.Warning:
                icon = MessageBoxIcon.Warning;
                temp = " Warning";
                break;
            default:
                break;
            }
            Utilities.ShowMessage( Window, errorMsg, "ZenleRex " + TaxEngineManager.TAX_YEARST + temp, MessageBoxButtons.Close, icon );
        }

        /// <summary>
        /// Leaves the title unchanged while no first name is entered; the French text is used for
        /// any form language other than English.
        /// </summary>
        private void SetTitle() {
            string fName = taxEngine.GetString( "UserInfo", "FirstName" );
            string lName = taxEngine.GetString( "UserInfo", "LastName" );

            if (fName.Length != 0) {
                if (TaxApplication.taxFormLanguage == TaxFormLanguage.English)
                    _title.StringValue = "ZenleRex Quick Start Wizard - " + fName + " " + lName;
                else
                    _title.StringValue = "ZenleRex assistant du début - " + fName + " " + lName;
            }
        }

        public override void WindowDidLoad() {
            base.WindowDidLoad();
            Initialize();
        }

        public bool RequiresRefresh { get; set; }

        public bool CancelPressed {
            get { return _cancelPressed; }
        }

        /// <summary>
        /// The page gets the current IsNewReturn flag before PageEnter so its enter logic sees it.
        /// </summary>
        void PageEnter( NSObject page ) {
            if (!(page is WizardPageInterface))
                return;
            if (page is WizardPageInterface) {
                (page as WizardPageInterface).IsNewReturn = _isNewReturn;
                (page as WizardPageInterface).PageEnter();
            }
        }

        /// <summary>
        /// Leaving the marital status page takes the spouse income page out of the list when the
        /// user is not married or the returns are linked, so the indices of the pages after it
        /// shift down by one; otherwise it is put back after that page, since the main window
        /// keeps this wizard for the next return.
        /// </summary>
        void PageLeave( NSObject page ) {
            if (!(page is WizardPageInterface))
                return;
            if (page is WizardPageInterface)
                (page as WizardPageInterface).PageLeave();
            if (page is WizardMaritalStatus) {
                if (!IsMarried || taxEngine.IsLinkedReturns)
                    _pages.Remove( _spInc );
                else if (!_pages.Contains( _spInc ))
                    _pages.Insert( _pages.IndexOf( _mrtstPg ) + 1, _spInc );
            }
        }

        /// <summary>
        /// Slides the view horizontally over half a second: going forward it starts one frame width
        /// to the right, going back one width to the left, and it ends at toFrame.X. With a
        /// 600-point-wide content view, Next animates x from 600 to 0. The animation is kept on the
        /// layer after it ends, and the stop handler sets the layer frame to toFrame so the final
        /// position holds.
        /// </summary>
        void animateView( NSView subView, CGRect toFrame, bool isNext ) {
            CABasicAnimation moveAni = CABasicAnimation.FromKeyPath( "position.x" );
            moveAni.To = NSNumber.FromFloat( (float)toFrame.X );
            moveAni.From = NSNumber.FromFloat( (float)(isNext ? toFrame.Width : -toFrame.Width));
            moveAni.Duration = .5;
            moveAni.AutoReverses = false;
            moveAni.RemovedOnCompletion = false;
            moveAni.FillMode = (isNext ? CAFillMode.Backwards : CAFillMode.Forwards);
            moveAni.AnimationStopped += ( object sender, CAAnimationStateEventArgs e ) => {
                subView.Layer.Frame = toFrame;
            };
            subView.Layer.AddAnimation( moveAni, "moveX" );
        }

        [Outlet]
        NSButton _buttonBack { get; set; }

        [Outlet]
        NSButton _buttonCancel { get; set; }

        [Outlet]
        NSButton _buttonFinish { get; set; }

        [Outlet]
        NSButton _buttonNext { get; set; }

        [Outlet]
        NSBox _buttonsBox { get; set; }

        [Outlet]
        NSView _contentView { get; set; }

        [Outlet]
        NSViewController _lastPageViewControler { get; set; }

        [Outlet]
        NSView _lastWizardPage { get; set; }

        [Outlet]
        NSTextField _subTitle { get; set; }

        [Outlet]
        NSTextField _title { get; set; }

        [Outlet]
        NSBox _titleBox { get; set; }

        #region -- Button Actions --

        [Action ("BackClicked:")]
        void BackClicked (Foundation.NSObject sender)
        {
            // At the first page there is nothing to go back to, so only Back is disabled.
            if (_currentVcIndex <= 0) {
                _buttonBack.Enabled = false;
                return;
            }
            _pages[_currentVcIndex].View.RemoveFromSuperview();
            // PageLeave runs after the view is removed and may drop or re-add the spouse income
            // page. Those changes lie after the current index, so stepping back by one still lands
            // on the page before.
            PageLeave( _pages[_currentVcIndex] );
            _currentVcIndex--;
            PageEnter( _pages[_currentVcIndex] );
            _contentView.AddSubview( _pages[_currentVcIndex].View );
            _subTitle.StringValue = (_pages[_currentVcIndex] as WizardPageInterface).SubTitle;
            animateView( _pages[_currentVcIndex].View, _contentView.Bounds, false );
            // Reaching the first page turns Back off and Next back on.
            if (_currentVcIndex == 0) {
                _buttonBack.Enabled = false;
                _buttonNext.Enabled = true;
            }
            else
                _buttonBack.Enabled = true;
        }

        [Action ("CancelClicked:")]
        void CancelClicked (Foundation.NSObject sender)
        {
            // Skipped when Cancel comes before Initialize built the list; otherwise the current
            // page runs its leave logic as it would on Finish.
            if (_currentVcIndex != -1 && _pages != null)
                PageLeave( _pages[_currentVcIndex] );
            // CancelPressed exposes this once the modal loop returns; clearing _isImported makes
            // the next ShowModal start at the first page.
            _cancelPressed = true;
            _isImported = false;
            // StopModal ends the RunModalForWindow loop in ShowModal, then the sheet is ended and
            // the window hidden.
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet( this.Window );
            this.Window.OrderOut( sender );
        }

        [Action ("FinishClicked:")]
        void FinishClicked (Foundation.NSObject sender)
        {
            // The same closing sequence as Cancel, except that CancelPressed stays false.
            PageLeave( _pages[_currentVcIndex] );
            _isImported = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet( this.Window );
            this.Window.OrderOut( sender );
        }

        [Action ("NextClicked:")]
        void NextClicked (Foundation.NSObject sender)
        {
            // On the last page Next only disables itself.
            if (_currentVcIndex >= _pages.Count - 1) {
                _buttonNext.Enabled = false;
                return;
            }
            _pages[_currentVcIndex].View.RemoveFromSuperview();
            // Leaving the marital status page can remove the spouse income page just after it, so
            // the increment below then lands on the page that followed it.
            PageLeave( _pages[_currentVcIndex] );
            // As Initialize builds the list, index 1 is the info page, so the title picks up the
            // name just entered; index 2 is the address page, whose residence province decides
            // which provincial page, if any, goes to AddProvPage.
            if (_currentVcIndex == 1)
                SetTitle();
            else if (_currentVcIndex == 2) {
                string resProv = taxEngine.GetString( "UserInfo", "ResDec31" );
                // The prefix and suffix test also matches the spelling without the accent, such as
                // Quebec.
                if ((resProv.Equals( "Québec" ) || (resProv.StartsWith( "Qu" ) && resProv.EndsWith( "bec" ))))
                    AddProvPage( new WizardQCProvInfo() );
                if ((resProv.Equals( "Northwest Territories" ) || resProv.Equals( "Territoires du Nord-Ouest" )))
                    AddProvPage( new WizardNTProvInfo() );
                if ((resProv.Equals( "Newfoundland and Labrador" ) || resProv.Equals( "Terre-Neuve-et-Labrador" )))
                    AddProvPage( new WizardNLProvInfo() );
            }
            _currentVcIndex++;
            // The nib's last page is not a WizardPageInterface, so it gets a fixed subtitle
            // instead.
            if (_pages[_currentVcIndex] is WizardPageInterface) {
                (_pages[_currentVcIndex] as WizardPageInterface).IsNewReturn = _isNewReturn;
                (_pages[_currentVcIndex] as WizardPageInterface).PageEnter();
                _subTitle.StringValue = (_pages[_currentVcIndex] as WizardPageInterface).SubTitle;
            }
            else {
                _subTitle.StringValue = "End of the Quick start Wizard";
            }
            _contentView.AddSubview( _pages[_currentVcIndex].View );
            animateView( _pages[_currentVcIndex].View, _contentView.Bounds, true );
            _buttonBack.Enabled = true;
            // Reaching the final page swaps Next for Finish.
            if (_currentVcIndex == _pages.Count - 1) {
                _buttonNext.Enabled = false;
                _buttonFinish.Enabled = true;
            }
            // Reapplies the theme colour and title after each forward step.
            SetTheme();
        }

        #endregion

        /// <summary>
        /// Disposes each designer outlet that is set and clears the reference, so a second call
        /// does nothing.
        /// </summary>
        void ReleaseDesignerOutlets() {
            if (_buttonBack != null) {
                _buttonBack.Dispose();
                _buttonBack = null;
            }

            if (_buttonCancel != null) {
                _buttonCancel.Dispose();
                _buttonCancel = null;
            }

            if (_buttonFinish != null) {
                _buttonFinish.Dispose();
                _buttonFinish = null;
            }

            if (_buttonNext != null) {
                _buttonNext.Dispose();
                _buttonNext = null;
            }

            if (_buttonsBox != null) {
                _buttonsBox.Dispose();
                _buttonsBox = null;
            }

            if (_contentView != null) {
                _contentView.Dispose();
                _contentView = null;
            }

            if (_lastPageViewControler != null) {
                _lastPageViewControler.Dispose();
                _lastPageViewControler = null;
            }

            if (_lastWizardPage != null) {
                _lastWizardPage.Dispose();
                _lastWizardPage = null;
            }

            if (_subTitle != null) {
                _subTitle.Dispose();
                _subTitle = null;
            }

            if (_title != null) {
                _title.Dispose();
                _title = null;
            }

            if (_titleBox != null) {
                _titleBox.Dispose();
                _titleBox = null;
            }
        }
    }
}
