/*
 * Shows the wizard's first page, which carries instructions and one yes-or-no choice stored in the
 * engine as NETFILE MYtax. PageEnter enables Next and loads the choice into the Yes button;
 * PageLeave writes Yes or No back and turns Finish off.
 */
using System;

using Foundation;
using AppKit;
using ZenleRex.TaxEngine;
namespace ElbeNor
{
    [Register ("WizardInstPageController")]
    public class WizardInstPageController : NSViewController, WizardPageInterface
    {
        bool _isNewReturn;

        TaxEngineManager taxEngine {
            get {
                return TaxApplication.CurrentEngineManager;
            }
        }

        public WizardInstPageController(IntPtr handle) : base(handle)
        {
        }

        public WizardInstPageController() : base("WizardInstPageController", null) 
        {
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
        }

        public override void LoadView() {
            base.LoadView();
        }

        #region WizardPageInterface implementation

        /// <summary>
        /// Of these events only EnableNext and EnableFinish are raised here, each only when
        /// something has subscribed.
        /// </summary>
        public event ProcessEnableNext EnableNext;
        public event ProcessEnableFinish EnableFinish;
        public event ProcessRequireRefresh RequireRefresh;
        public event ProcessReportError ReportError;
        public event ProcessReportError1 ReportError1;
        #endregion

        #region WizardPageInterface implementation

        public bool IsNewReturn {
            set { _isNewReturn = value; }
        }

        /// <summary>
        /// The value is ignored by this page.
        /// </summary>
        public bool ProcessingSpouseReturn {
            set {}
        }

        public string SubTitle {
            get {
                return "Instructions of using the Quick Start Wizard";
            }
        }

        public void PageEnter() {
            if (EnableNext != null) EnableNext( this, true );
            // The Yes button is on only when the engine has MYtax checked; otherwise it shows off.
            _radioYes.State = TaxApplication.CurrentEngineManager.IsChecked( "NETFILE", "MYtax" ) ? NSCellStateValue.On : NSCellStateValue.Off;
        }

        public void PageLeave() {
            // Stores "Yes" when the Yes button is on and "No" in every other state, so the engine
            // value is rewritten each time the page is left.
            TaxApplication.CurrentEngineManager.SetData( "NETFILE", "MYtax", _radioYes.State == NSCellStateValue.On ? "Yes" : "No" );
            if (EnableFinish != null) EnableFinish( this, false );
        }

        public void Initialize() {
        }
        #endregion

        [Outlet]
        NSButtonCell _radioNo { get; set; }

        [Outlet]
        NSButtonCell _radioYes { get; set; }

        [Outlet]
        NSScrollView _textView { get; set; }

        [Outlet]
        WebKit.WebView _webView { get; set; }

        void ReleaseDesignerOutlets() {
            if (_textView != null) {
                _textView.Dispose();
                _textView = null;
            }

            if (_webView != null) {
                _webView.Dispose();
                _webView = null;
            }

            if (_radioYes != null) {
                _radioYes.Dispose();
                _radioYes = null;
            }

            if (_radioNo != null) {
                _radioNo.Dispose();
                _radioNo = null;
            }
        }
    }
}
