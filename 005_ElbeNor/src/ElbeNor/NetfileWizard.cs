/*
 * Runs a modal sheet wizard that takes the current tax return through Netfile or ReFILE generation
 * and transmission, or through a print flow. Pages are NSViews kept in the ordered list _pages and
 * are identified by their ToolTip label, which drives the switches in PageEnter, PageLeave and
 * PageSubtitle. Next and Back always call PageLeave on the old page before moving, and leaving the
 * exclusion page rebuilds the tail of the list from eligibility, validation, prompt and warning
 * results. needPostProcess pairs each ProcessNetfileOnlyLines call with one PostProcessNetfile
 * call, and engine notifications are switched off around those calls. The final pages generate the
 * file through the engine's handler and send it through a web service handler whose events fill
 * the message view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ZenleRex.TaxEngine; using ElbeNor;
using ZenleRex;
using AppKit;
namespace ElbeNor
{
    public partial class NetfileWizard : AppKit.NSWindowController, NetfileProgress
    {
        /// <summary>
        /// Exclusion messages, either the fixed text added when the user answers Yes on the
        /// exclusion page or the list returned by EligibleForNetfile. InitErrorPage lists them
        /// ahead of errErrorsList.
        /// </summary>
        StringCollection excErrorsList;
        /// <summary>
        /// Validation errors from ValidateForNetfile. The count also picks the Errors page
        /// subtitle, so an empty list makes that page read as "Return Warnings".
        /// </summary>
        StringCollection errErrorsList;
        /// <summary>
        /// Warnings from GetNetfileWarnings. They are shown on the same Errors page by
        /// InitWarningPage when there are no blocking errors.
        /// </summary>
        StringCollection warErrorsList;

        /// <summary>
        /// NetfilePrompt items from GetNetfilePrompts. Prompt matrix cells carry 1-based tags that
        /// index into this list, so tag 1 is element 0.
        /// </summary>
        private ArrayList _netPrompts;
        /// <summary>
        /// Passed to ValidateForNetfile, and it selects GenQCNetFile over GenRefile and GenNetFile
        /// in both transmission pages.
        /// </summary>
        private Boolean _isQC = false;
        /// <summary>
        /// True while ProcessNetfileOnlyLines has run without its matching PostProcessNetfile. Each
        /// finally block that sees it true runs the post-process and clears it, so the two calls
        /// stay paired even when generation throws.
        /// </summary>
        private bool needPostProcess;
        private NetfileEfileHandlerInterface _NetfileEfileHandler;

        #region Initialization

        /// <summary>
        /// Must be set before a print-mode wizard is shown. It receives ForRecords, Print2DBar and
        /// NetfileExclYes, and its Print call runs on the Payment page.
        /// </summary>
        public PrintHelperView _printHelperView { get; set; }
        /// <summary>
        /// Index into _pages of the page on screen. It is -1 until Initialize sets it to 0.
        /// </summary>
        int _currentVcIndex = -1;
        /// <summary>
        /// Set only by CancelClicked and reset by ShowModal, so CancelPressed tells the caller how
        /// the last modal run ended.
        /// </summary>
        bool _cancelPressed = false;

        /// <summary>
        /// Ordered wizard pages. Initialize fills the fixed front part, and exclusionPageEnter and
        /// exclusionPageLeave remove and re-add everything after the exclusion page.
        /// </summary>
        List<NSView> _pages;
        // Called when created from unmanaged code
        public NetfileWizard(IntPtr handle) : base(handle)
        {
        }

        bool _isForPrinting = false;
        bool _isReFile = false;

        /// <summary>
        /// Set after construction and before the exclusion page is left. It changes the title, the
        /// terms text and link, the generation call, and whether surveys appear.
        /// </summary>
        public bool IsRefile { set { _isReFile = value; } }
        /// <summary>
        /// Five survey codes, one per survey page in order. A non-zero entry makes HasSurveyData
        /// add that survey; a null array turns surveys off.
        /// </summary>
        public int[] SurveyCodes { set { _surveyCodes = value; } }
        #endregion
        /// <summary>
        /// forprint has to be fixed here because Initialize, run from AwakeFromNib, reads
        /// _isForPrinting to choose the instruction page and the tooltips.
        /// </summary>
        public NetfileWizard(bool forprint) : base("NetfileWizard")

        {
            this._isForPrinting = forprint;
            this._isReFile = false;
        }

        public void NewStep()
        {
        }


        /// <summary>
        /// The current web service handler. A new one is made on each Terms page entry and on each
        /// transmit click, and its event delegates write to this window's outlets.
        /// </summary>
        CRAWebServiceHandler handler;
        /// <summary>
        /// Reads the application's current engine manager on every access and does not cache it.
        /// </summary>
        TaxEngineManager taxEngine
        {
            get { return TaxApplication.CurrentEngineManager; }
        }

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // Initialize needs the nib outlets, so it runs here after base.AwakeFromNib has
            // connected them.
            Initialize();
        }

        public override void WindowDidLoad()
        {
            base.WindowDidLoad();
        
            // PageEnter paints the title box again on every page change.
            this._titleBox.FillColor = Utilities.ThemeColor;
        }

       
        /// <summary>
        /// Shows the wizard as a sheet on NewParent and blocks in RunModalForWindow until
        /// CancelClicked or FinishClicked calls StopModal. A reopened wizard returns to the first
        /// page: if it was closed on page 3, that view is removed, the index becomes 0, and page 0
        /// is entered and added again.
        /// </summary>
        public void ShowModal(NSWindow NewParent)
        {

            if (_currentVcIndex > 0)
            {
                _pages[_currentVcIndex].RemoveFromSuperview();
                _currentVcIndex = 0;
                PageEnter(_pages[_currentVcIndex]);
                _contentView.AddSubview(_pages[_currentVcIndex]);
            }
            // -1 here means Initialize never set the index. After Initialize the first page is
            // already in the content view, so only the index is fixed.
            if (_currentVcIndex == -1) _currentVcIndex = 0;


            // The print title wins over the ReFILE title; if neither flag is set the title from
            // the nib stays.
            if (this._isForPrinting)
            {
                this._wizardTitle.StringValue = "Print Wizard";
            }
            else if (_isReFile)
                    {
                        this._wizardTitle.StringValue = "ReFILE Wizard";
                    }

        
            _cancelPressed = false;
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        
        }
        #region PageChanging
        /// <summary>
        /// Dispatches on the page's ToolTip label. The labels must match the strings assigned in
        /// Initialize and HasSurveyData exactly, including the "Exlusion list" spelling, because
        /// PageLeave and PageSubtitle switch on the same strings. Unknown labels only get the title
        /// color.
        /// </summary>
        private void PageEnter(NSView page)
        {
            switch (page.ToolTip)
            {
                case "Instructions":

                    break;
                case "Transmission Options":
                    // Decides from the balance and refund amounts which boxes the options page
                    // shows.
                    TransPageOptionEnter();

                    break;
                case "Information changes":
                    // Next stays off until InfoChgConfirmCheck sees the confirmation box ticked.
                    _nextButton.Enabled = false;
                    break;
                case "GST claim":
                    // Every entry clears all six WITB answers, so WITBSelection always starts from
                    // no answer.
                    this._witbQ1No.State = this._witbQ2No.State = this._witbQ3No.State = NSCellStateValue.Off;
                    this._witbQ1Yes.State = this._witbQ2Yes.State = this._witbQ3Yes.State = NSCellStateValue.Off;
                    break;

                case "Exlusion list":
                    // Entering the exclusion page strips every page after it, so leaving it again
                    // rebuilds the tail from fresh checks.
                    exclusionPageEnter();
                    break;
                case "Errors":
                    break;
                case "Prompts":
                    break;
                case "File path and name":
                    // The email box is hidden when the stored email has 4 or more characters. For
                    // example, a 3-character value shows the box, and Next is then allowed only
                    // with "No" selected until EmailRadioChange enables it.
                    emailBox.Hidden = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.GetString("UserInfo", "Email").Length >= 4;
                   
                    if (!emailBox.Hidden) _nextButton.Enabled = emailRadioNo.State == NSCellStateValue.On;
                    break;

                case "CRA Terms and Conditions":
                    TermAndConditionEnter();
                    break;
                case "CRA Web service":
                    // Back, Cancel and Finish are hidden while the file is generated, so the page
                    // can't be left mid-generation. The transmit failure paths show Finish again.
                    _backButton.Hidden = _cancelButton.Hidden = _finishButton.Hidden = true;
                    WebserviceTransmitEnter();
                    break;
                case "Netfile Ready":
                    _backButton.Hidden = _cancelButton.Hidden = _finishButton.Hidden = true;
                    WebSiteTransmitEnter();
                    break;
                case "Payment":
                    // In print mode, reaching Payment prints with the ForRecords, Print2DBar and
                    // NetfileExclYes values collected on earlier pages.
                    if (this._isForPrinting) _printHelperView.Print();
                    // Payment is an end page: only Finish stays visible.
                    this._finishButton.Hidden = false;
                    this._finishButton.Enabled = true;
                    this._nextButton.Hidden = true;
                    this._backButton.Hidden = true;
                    this._cancelButton.Hidden = true;
                    break;
                case "Netfile fail":

                    // The failure page is also an end page, and Finish is the only way out.
                    this._finishButton.Hidden = false;
                    this._finishButton.Enabled = true;
                    this._nextButton.Hidden = true;
                    this._backButton.Hidden = true;
                    this._cancelButton.Hidden = true;

                    break;
                case "RRSP contributions survey":
                    // The survey pages share one view, _surveyView. Its current ToolTip decides
                    // which question set is loaded here.
                    SetSurveyQ1();
                    break;
                case "RRSP deductions survey":
                    SetSurveyQ2();
                    break;
                case "RRSP income survey":
                    SetSurveyQ3();
                    break;
                case "Disability Tax Credit survey":
                    SetSurveyQ4();
                    break;
                case "Medical expenses survey":
                    SetSurveyQ5();
                    break;

            }
            _titleBox.FillColor = Utilities.ThemeColor;
        }
        /// <summary>
        /// Runs for the page being left on Next, Back, Cancel and Finish, even when Next or Back
        /// then refuses to move because the index is at an end.
        /// </summary>
        private void PageLeave(NSView page)
        {
            switch (page.ToolTip)
            {
                case "Instructions":
                    if (_isForPrinting)
                    {
                        // The records-or-government choice is copied to the print helper before
                        // the print pages follow.
                        _printHelperView.ForRecords = this._printForRecords.State == NSCellStateValue.On;
                    }
                    break;
                case "Transmission Options":
                    break;
                case "Information changes":
                    break;
                case "GST claim":
                    break;
                case "Exlusion list":
                    // Leaving the exclusion page runs the eligibility and validation checks and
                    // appends the pages that follow.
                    exclusionPageLeave();
                    break;
                case "Errors":
                    break;
                case "Prompts":
                    break;
                case "File path and name":
                    break;
                case "CRA Terms and Conditions":
                    break;
                case "CRA Web service":
                    break;
                case "Netfile Ready":
                    break;
                case "Payment":
                    break;
                case "Netfile fail":
                    break;
                case "RRSP contributions survey":
                    // Saves the answers under SurvQ1 and retargets the shared survey view to the
                    // next non-empty survey. For example, with codes {1,0,1,0,0}, leaving this
                    // page skips index 1 and sets the ToolTip to "RRSP income survey".
                    SaveSurveyData("1");
                    SetNextSurveyPage(1);
                    break;
                case "RRSP deductions survey":
                    SaveSurveyData("2");
                    SetNextSurveyPage(2);
                    break;
                case "RRSP income survey":
                    SaveSurveyData("3");
                    SetNextSurveyPage(3);
                    break;
                case "Disability Tax Credit survey":
                    SaveSurveyData("4");
                    SetNextSurveyPage(4);
                    break;
                case "Medical expenses survey":
                    // Medical expenses is the last survey, so nothing is retargeted after it is
                    // saved.
                    SaveSurveyData("5");
                    break;
            }
        }

        /// <summary>
        /// Scans _surveyPages from start upward and puts the first non-empty label into the survey
        /// view's ToolTip. If every later entry is empty, the ToolTip is left as it was.
        /// </summary>
        private void SetNextSurveyPage(int start)
        {
            for(int i = start; i<NUM_SURVEYS;i++)
            {
                if (_surveyPages[i].Length > 0)
                {
                    this._surveyView.ToolTip = _surveyPages[i];
                    return; // We have content.
                }
            }
        }
        /// <summary>
        /// Maps a page label to the subtitle text. The default case returns the label itself, so
        /// survey pages show their survey name.
        /// </summary>
        private string PageSubtitle(NSView page)
        {
            switch (page.ToolTip)
            {
                case "Instructions":
                    if (_isForPrinting) return "Print Instructions";
                    return "Netfile Instructions";
                case "Transmission Options":
                    return "Select the transmission option";
                case "Information changes":
                    return "Additional information";
                case "GST claim":
                    return "Working Income tax benefit (WITB) eligibility";
                case "Exlusion list":
                    return "Netfile exclusions";
                case "Errors":
                    // The Errors page serves both the blocking-error case and the warnings-only
                    // case. The subtitle follows whether any validation errors remain.
                    if (errErrorsList.Count > 0) return "Return Errors";
                    return "Return Warnings";
                case "Prompts":
                    return "Please answer the following questions";
                case "File path and name":
                    return "Select Netfile name and location";
                case "CRA Terms and Conditions":
                    return "CRA Terms and Conditions";
                case "CRA Web service":
                    return "CRA Webservice transmission";
                case "Netfile Ready":
                    return "CRA Netfile ready";
                case "Payment":
                    return "Your turn to help us maintain ZenleRex";
                case "Netfile fail":
                    return "Unable to generate a Netfile file";
                default:
                    return page.ToolTip;
            }
        }
        /// <summary>
        /// Slides the page's layer on position.x from one content width away to toFrame.X over 0.5
        /// s. For a width of 600 and X of 0, Next animates from 600 to 0 and Back from -600 to 0.
        /// Because RemovedOnCompletion is false, the stop handler writes toFrame into the layer
        /// frame so the final position holds.
        /// </summary>
        void animateView(NSView subView, CGRect toFrame, bool isNext)
        {
            var anim = CABasicAnimation.FromKeyPath("position.x");
            anim.To = NSNumber.FromFloat((float)toFrame.X);
            anim.From = NSNumber.FromFloat((float)(isNext ? toFrame.Width : -toFrame.Width));
            anim.Duration = 0.5;
            anim.AutoReverses = false;
            anim.RemovedOnCompletion = false;
            anim.FillMode = (string)(isNext ? CAFillMode.Backwards : CAFillMode.Forwards);
            anim.AnimationStopped += (sender, e) =>
            {
                subView.Layer.Frame = toFrame;
            };
            subView.Layer.AddAnimation(anim, "moveX");
        }

        #endregion
        #region Actions

        /// <summary>
        /// Opens a save panel limited to the TAX type, starting in the saved tax directory when it
        /// exists. The name field is filled with the text after the last "/": "/a/b/X.TAX" gives
        /// "X.TAX". A path with no "/" gives index -1 + 1 = 0, so the whole string is used.
        /// </summary>
        partial void _fileBrowse(NSObject sender)
        {
            NSSavePanel savePanel = NSSavePanel.SavePanel;
            savePanel.FloatingPanel = true;
            savePanel.AllowedFileTypes = new string[] { "TAX" };
            string saveDir = ApplicationStorage.TaxFileSaveDir;
            // A bad saved directory is ignored, and the panel opens in its default location.
            try
            {
                if (saveDir != null && Directory.Exists(saveDir))
                    savePanel.DirectoryUrl = new NSUrl(saveDir);
            }
            catch (System.Exception)
            {
            }
            savePanel.NameFieldStringValue = this._filePathText.StringValue.Substring(this._filePathText.StringValue.LastIndexOf("/") + 1);
            // A result of 1 is the panel's OK button. Any other result leaves the path text
            // unchanged.
            if (savePanel.RunModal() == 1)
            {
                this._filePathText.StringValue = savePanel.Url.Path;
            }
        }

        /// <summary>
        /// PageLeave runs before the index check, so a survey page's answers are saved even on a
        /// refused move. The old view is removed, the previous page is entered, added, titled and
        /// slid in from the left.
        /// </summary>
        partial void BackClicked(NSObject sender)
        {
            PageLeave(_pages[_currentVcIndex]);
            if (_currentVcIndex <= 0) return;

            _pages[_currentVcIndex].RemoveFromSuperview();
            _currentVcIndex--;
            PageEnter(_pages[_currentVcIndex]);
            _contentView.AddSubview(_pages[_currentVcIndex]);
            this._subtitleLbl.StringValue = PageSubtitle(_pages[_currentVcIndex]);
            animateView(_pages[_currentVcIndex], _contentView.Bounds, false);

            // At the first page Back is disabled and Next is re-enabled, undoing any Next lock a
            // later page had set.
            if (_currentVcIndex == 0)
            {
                this._backButton.Enabled = false;
                this._nextButton.Enabled = true;
            }
            else this._backButton.Enabled = true;
        }

        partial void CancelClicked(NSObject sender)
        {
            // The current page's leave logic still runs on cancel, so survey answers are saved. On
            // the exclusion page it also runs the full eligibility pass.
            if (_currentVcIndex != -1 && _pages != null) PageLeave(_pages[_currentVcIndex]);
            _cancelPressed = true;
            // StopModal ends the RunModalForWindow loop in ShowModal, and EndSheet and OrderOut
            // then remove the sheet.
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        partial void CRAWebServFirstFilerCheck(NSObject sender)
        {
            // The name fields are shown only while the first-time filer box is ticked. They are
            // the names passed to TransmitReturn.
            this._craWebServNameBox.Hidden = this._craWebServFirstTimeCheck.State == NSCellStateValue.Off;
        }

        partial void CRAWebServPrint(NSObject sender)
        {
            NSPrintOperation printOperation = NSPrintOperation.FromView(this._craWebServMsgTextView);
            // 576 x 792 points is 8 x 11 inches at 72 points per inch. Fit pagination in both
            // directions scales the message view onto the page.
            printOperation.PrintInfo.PaperSize = new CGSize(576, 792);
            printOperation.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
            printOperation.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
            printOperation.PrintInfo.TopMargin = 10;
            printOperation.PrintInfo.RightMargin = 10;
            printOperation.PrintInfo.BottomMargin = 10;
            printOperation.PrintInfo.LeftMargin = 10;
            printOperation.PrintInfo.ScalingFactor = 1;
            printOperation.RunOperation();
        }

        /// <summary>
        /// Sends the generated file. If NameChanged is "NA" and the first-time filer box is
        /// unticked, it shows a bilingual message and returns, and the finally block leaves the
        /// button enabled for a retry. Any other path disables the transmit button, including
        /// ShowMessage's own finally.
        /// </summary>
        partial void CRAWebServTransmitBnt(NSObject sender)
        {
            bool firstFilerUnticked = false;
            try
            {
                string nameChanged = taxEngine.GetString("UserInfo", "NameChanged");
                if (nameChanged.Equals("NA") && this._craWebServFirstTimeCheck.State != NSCellStateValue.On)
                {
                    Utilities.ShowMessage(this.Window, TaxApplication.taxFormLanguage == TaxFormLanguage.English
                        ? "When you created your return using the quick start Wizard, you indicated that you are filing an income tax return for the first time.\r\nMake sure to tick the First time filer box on this page, verify the name fields and press the transmit button again.\r\nOtherwise, Start the quick start Wizard(not the Netfile wizard) again and change your selection."
                        : "Vous avez indiqu柽sur l'assistant que vous produisez une d閏laration d'imp魌 哌l'ARC pour la premi鑢e fois.\r\nVous devrez cocher la case Premi鑢e d閏laration sur cette page, v閞ifier les champs de nom et appuyez de nouveau sur le bouton de transmission.\r\nSinon, redemarrer l'assistant et modifier vos selections.",
                        TaxApplication.taxFormLanguage == TaxFormLanguage.French ? "Premi鑢e d閏laration" : "First return",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    firstFilerUnticked = true;
                    return;
                }

                SetCursor(true);
                handler = new CRAWebServiceHandler();
                // Shared by the completion delegate and the synchronous result check below, and
                // both pass it to ShowMessage.
                string tranMsg = "";

                // The completion event repeats the synchronous result handling: an exception text
                // means failure, otherwise the confirmation and the service message are shown.
                handler.TasKCompleted += delegate (CRAWebServiceHandler hdlr)
                {
                    try
                    {
                        if (handler.TransmissionException.Length > 0)
                        {
                            this._craWebServConfIdText.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.English ? "Transmission failure" : "Échec de l'envoi";
                            tranMsg = handler.TransmissionException;
                            this._nextButton.Hidden = true;
                            this._finishButton.Hidden = false;
                        }
                        else
                        {
                            this._craWebServConfirmText.StringValue = handler.Confirmation;
                            tranMsg = handler.CraMessage;
                        }
                        ShowMessage(tranMsg);
                        SetCursor(false);
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("Exception :" + ex.Message);
                    }
                };

                // A service error marks the failure, shows the error in the message view, and
                // leaves Finish as the only way forward.
                handler.TaskException += delegate (string exception)
                {
                    try
                    {
                        SetCursor(false);
                        this._craWebServConfIdText.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.English ? "Transmission failure" : "Échec de l'envoi";
                        ShowMessage("Web service error: " + exception);
                        this._nextButton.Hidden = true;
                        this._finishButton.Hidden = false;
                    }
                    catch (Exception ex)
                    {
                        ShowMessage("Exception 2:" + ex.Message);
                    }
                };

                bool transmitted = handler.TransmitReturn(this._craWebServFileText.StringValue,
                    this._transOptionsPayCheck.State == NSCellStateValue.On,
                    this._craWebServFirstTimeCheck.State == NSCellStateValue.On,
                    this._craWebserviceFname.StringValue,
                    this._craWebserviceSname.StringValue,
                    this._craWebserviceLname.StringValue);

                // It counts as a failure only when the call returned false and an exception text
                // exists. A false result with empty exception text still shows the confirmation
                // and service message.
                if (!transmitted && handler.TransmissionException.Length > 0)
                {
                    this._craWebServConfIdText.StringValue = TaxApplication.taxFormLanguage == TaxFormLanguage.English ? "Transmission failure" : "Échec de l'envoi";
                    tranMsg = handler.TransmissionException;
                    this._nextButton.Hidden = true;
                    this._finishButton.Hidden = false;
                }
                else
                {
                    this._craWebServConfirmText.StringValue = handler.Confirmation;
                    tranMsg = handler.CraMessage;
                }
                ShowMessage(tranMsg);
            }
            finally
            {
                // firstFilerUnticked is true only on the early return above, so every real attempt
                // disables the button.
                if (!firstFilerUnticked) this._craWebServTrsmtBnt.Enabled = false;
            }
        }

        partial void EmailRadioChange(NSObject sender)
        {
            // "No" allows Next at once. "Yes" opens the email sheet from the address page and then
            // allows Next whatever was entered there.
            _nextButton.Enabled = emailRadioNo.State == NSCellStateValue.On;
            if (emailRadioYes.State == NSCellStateValue.On)
            {
                WizardAddrPage addrPage = new WizardAddrPage();
                addrPage.LoadView();
                addrPage.ShowEmailWindow(this.Window);
                _nextButton.Enabled = true;
            }
        }

        partial void FinishClicked(NSObject sender)
        {
            // Same close sequence as CancelClicked, but CancelPressed stays false.
            if (_currentVcIndex != -1 && _pages != null) PageLeave(_pages[_currentVcIndex]);
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        partial void InfoChgConfirmCheck(NSObject sender)
        {
            _nextButton.Enabled = _infoChgConfirmCheck.State == NSCellStateValue.On;
        }

        partial void LinkPressBnt(NSObject sender)
        {
            // Opens the terms address with the system handler. Next then needs both the
            // acknowledgement box and this click.
            System.Diagnostics.Process.Start(_termAndCondURL);
            _linkTermsCondClicked = true;
            _nextButton.Enabled = _termCondAckCheck.State == NSCellStateValue.On && _linkTermsCondClicked;
        }

        partial void NewsPaneClose(NSObject sender)
        {
            // Ends the modal run started in ShowNewsMessage and closes the news sheet.
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this._newsPanel);
            this._newsPanel.OrderOut(sender);
        }

        partial void NextClicked(NSObject sender)
        {
            // PageLeave must run before the bounds check. Leaving the exclusion page appends
            // pages, so with [instructions, options, info, exclusion] at index 3, Count grows past
            // 4 before the check and the move goes ahead.
            PageLeave(_pages[_currentVcIndex]);
            if (_currentVcIndex >= _pages.Count - 1) return;

            _pages[_currentVcIndex].RemoveFromSuperview();
            _currentVcIndex++;
            PageEnter(_pages[_currentVcIndex]);
            _contentView.AddSubview(_pages[_currentVcIndex]);
            this._subtitleLbl.StringValue = PageSubtitle(_pages[_currentVcIndex]);
            animateView(_pages[_currentVcIndex], _contentView.Bounds, true);

            this._backButton.Enabled = true;
            if (_currentVcIndex == _pages.Count) this._nextButton.Enabled = false;
        }

        /// <summary>
        /// Handles the "No" matrix of the prompt page; the cell tag selects the prompt. Selecting
        /// No on an ordinary prompt sets its flag to 1, which keeps Next off. On L488 the flag is
        /// reversed, so No clears it.
        /// </summary>
        partial void PrmtNo(NSObject sender)
        {
            bool oldDisableNotification = taxEngine.DisableNotification;
            taxEngine.DisableNotification = true;

            NSMatrix matrix = sender as NSMatrix;
            // Cells without a tag in 1..Count are ignored.
            if (matrix == null || matrix.SelectedCell.Tag < 1 || matrix.SelectedCell.Tag > _netPrompts.Count) return;

            int index = (int)matrix.SelectedCell.Tag - 1;
            NetfilePrompt prompt = _netPrompts[index] as NetfilePrompt;
            bool selected = matrix.SelectedCell.State == NSCellStateValue.On;

            // Prompts without YesVal store 0 for No and Val when No is cleared. Prompts with
            // YesVal store NoVal or YesVal.
            _promptFlags[index] = selected ? 1 : 0;
            if (prompt.ColName.Equals("L488"))
                _promptFlags[index] = matrix.SelectedCell.State == NSCellStateValue.Off ? 1 : 0;

            if (prompt.YesVal == null)
            {
                if (selected) taxEngine.SetData(prompt.TabName, prompt.ColName, 0, 0);
                else taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.Val);
            }
            else
            {
                if (selected) taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.NoVal);
                else taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.YesVal);
            }
            taxEngine.DisableNotification = oldDisableNotification;

            // Next turns on only when no flag is still 1. It is never turned off here, so a later
            // answer that sets a flag back to 1 leaves Next on.
            int i = 0;
            for (; i < _netPrompts.Count; i++)
            {
                if (_promptFlags[i] == 1) break;
            }
            if (i >= _netPrompts.Count) _nextButton.Enabled = true;
        }

        /// <summary>
        /// Mirror of PrmtNo. Selecting Yes clears an ordinary prompt's flag and stores Val or
        /// YesVal. On L488 selecting Yes sets the flag to 1. Notifications are off only around the
        /// SetData call.
        /// </summary>
        partial void PrmtYes(NSObject sender)
        {
            bool oldDisableNotification = taxEngine.DisableNotification;
            taxEngine.DisableNotification = true;

            NSMatrix matrix = sender as NSMatrix;
            if (matrix == null || matrix.SelectedCell.Tag < 1 || matrix.SelectedCell.Tag > _netPrompts.Count) return;

            int index = (int)matrix.SelectedCell.Tag - 1;
            NetfilePrompt prompt = _netPrompts[index] as NetfilePrompt;
            bool selected = matrix.SelectedCell.State == NSCellStateValue.On;

            _promptFlags[index] = selected ? 0 : 1;
            if (prompt.ColName.Equals("L488"))
                _promptFlags[index] = matrix.SelectedCell.State == NSCellStateValue.Off ? 0 : 1;

            if (prompt.YesVal == null)
            {
                if (selected) taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.Val);
                else taxEngine.SetData(prompt.TabName, prompt.ColName, 0, 0);
            }
            else
            {
                if (selected) taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.YesVal);
                else taxEngine.SetData(prompt.TabName, prompt.ColName, 0, prompt.NoVal);
            }
            taxEngine.DisableNotification = oldDisableNotification;

            int i = 0;
            for (; i < _netPrompts.Count; i++)
            {
                if (_promptFlags[i] == 1) break;
            }
            if (i >= _netPrompts.Count) _nextButton.Enabled = true;
        }

        partial void RadioInstalment(NSObject sender)
        {
            // Answering either way allows Next, which TransPageOptionEnter disabled when refund
            // options are shown.
            _nextButton.Enabled = true;
            bool instalmentYes = _radioInstalmentYes.SelectedCell.State == NSCellStateValue.On;
            // The warning names the year after TAX_YEAR, for which the refund would be applied.
            if (instalmentYes)
                Utilities.ShowMessage(this.Window, "This is to let you know that you requested that your refund be used for your " + (TaxEngineManager.TAX_YEAR + 1).ToString()
                    + " tax installments and NOT sent to you or deposited into your bank account. If that is not what you want, then check NO", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Yes stores "Yes" in NETFILE L488, and No stores "##".
            taxEngine.SetData("NETFILE", "L488", 0, instalmentYes ? "Yes" : "##");
        }

        partial void TermAndCondClicked(NSObject sender)
        {
            // Marks the terms as opened without changing Next; TermCndCheck applies the rule.
            _linkTermsCondClicked = true;
        }

        partial void TermCndCheck(NSObject sender)
        {
            _nextButton.Enabled = _termCondAckCheck.State == NSCellStateValue.On && _linkTermsCondClicked;
        }

        /// <summary>
        /// All three No answers show the may-be-eligible text. Any Yes then overwrites it with the
        /// not-eligible text, so a Yes always wins. Partly answered sets leave the label unchanged.
        /// </summary>
        partial void WITBSelection(NSObject sender)
        {
            if (_witbQ1No.State == NSCellStateValue.On && _witbQ2No.State == NSCellStateValue.On && _witbQ3No.State == NSCellStateValue.On)
                this._witbResultLbl.StringValue = "This return may be eligible for the WITB. Please press Cancel and complete Schedule 6 to calculate the WITB credit before filing the return.";
            if (_witbQ1Yes.State == NSCellStateValue.On || _witbQ2Yes.State == NSCellStateValue.On || _witbQ3Yes.State == NSCellStateValue.On)
                this._witbResultLbl.StringValue = "This return is not eligible for the Working Income tax benefit (WITB). Press Next to continue.";
        }

        #endregion
        #region INITIALIZE

        /// <summary>
        /// Runs once from AwakeFromNib. It sets the buttons, empties the message lists, builds the
        /// default file name, fills the front of the page list, tags every page with its label,
        /// loads the help HTML, and shows page 0.
        /// </summary>
        void Initialize()
        {
            this._nextButton.Enabled = true;
            this._backButton.Enabled = false;
            this._finishButton.Enabled = true;
            this._finishButton.Hidden = true;
            _NetfileEfileHandler = taxEngine.NetfileEfileHandler;
            excErrorsList = new StringCollection();
            errErrorsList = new StringCollection();
            warErrorsList = new StringCollection();
            needPostProcess = false;

            // The default name joins up to 8 characters of each name, turns spaces and hyphens
            // into "_", and uppercases the result. "AB CD" and "EF-GH" give "AB_CDEF_GH", then the
            // save directory prefix, "_", TAX_YEARST and ".TAX".
            string fn = taxEngine.GetData("UserInfo", "FirstName").ToString();
            string ln = taxEngine.GetData("UserInfo", "LastName").ToString();
            int fnn = fn.Length > 8 ? 8 : fn.Length;
            int lnn = ln.Length > 8 ? 8 : ln.Length;

            string fnln = fn.Substring(0, fnn) + ln.Substring(0, lnn);
            fnln = fnln.Replace(" ", "_");
            fnln = fnln.Replace("-", "_");
            fnln = ApplicationStorage.NetFileSaveDir + fnln.ToUpper() + "_" + TaxEngineManager.TAX_YEARST + ".TAX";
            this._filePathText.StringValue = fnln;
            
            _pages = new List<NSView>();

            // Netfile mode starts with instructions, transmission options and information changes.
            // Print mode starts with the print instructions only.
            if (!_isForPrinting)
            {
                _pages.Add(_instructionPage);
                _pages.Add(_transOptionPage);
                _pages.Add(_infoChgPage);
            }
            else

                _pages.Add(_printInstView);


            // The WITB question page is added only when the handler reports WITB eligibility, and
            // its result label starts empty.
            bool witbEligible = taxEngine.NetfileEfileHandler.IsEligibleForWITB();
            if (witbEligible)
            {
                this._witbResultLbl.StringValue = "";
                _pages.Add(_gstIncHighPage);
            }
            // The exclusion page is always the last fixed page. Its leave step appends the rest.
            _pages.Add(_netfileExclusionPage);

            if (!_isForPrinting)
            {
                // Every page gets a layer for animateView and its ToolTip label. Pages that are
                // not in the list yet are tagged too, because exclusionPageLeave adds them later.
                this._instructionPage.WantsLayer = true;
                this._instructionPage.ToolTip = "Instructions";

                this._transOptionPage.WantsLayer = true;
                this._transOptionPage.ToolTip = "Transmission Options";

                this._infoChgPage.WantsLayer = true;
                this._infoChgPage.ToolTip = "Information changes";

                this._filePage.WantsLayer = true;
                this._filePage.ToolTip = "File path and name";

                this._termCndPage.WantsLayer = true;
                this._termCndPage.ToolTip = "CRA Terms and Conditions";

                this._craWebServPage.WantsLayer = true;
                this._craWebServPage.ToolTip = "CRA Web service";

                this._craNetfileReadPage.WantsLayer = true;
                this._craNetfileReadPage.ToolTip = "Netfile Ready";

                this._lastErrorPage.WantsLayer = true;
                this._lastErrorPage.ToolTip = "Netfile fail";
            }
            else
            {
                _printInstView.WantsLayer = true;
                this._printInstView.ToolTip = "Instructions";
            }

            this._gstIncHighPage.WantsLayer = true;
            this._gstIncHighPage.ToolTip = "GST claim";

            this._netfileExclusionPage.WantsLayer = true;
            this._netfileExclusionPage.ToolTip = "Exlusion list";

            this._errorsPage.WantsLayer = true;
            this._errorsPage.ToolTip = "Errors";

            this._paymentPage.WantsLayer = true;
            this._paymentPage.ToolTip = "Payment";

            

            this._prmtPage.WantsLayer = true;
            this._prmtPage.ToolTip = "Prompts";

            // The payment text is read from an HTML file under the install directory. A missing
            // file makes StreamReader throw out of Initialize.
            using (StreamReader reader = new StreamReader(ApplicationStorage.InstallDir + "Support/Help/STmsg_en.html"))
            {

                string html = reader.ReadToEnd();
                NSData data = NSData.FromString(html);
                NSDictionary dc;

                // The HTML bytes are parsed into an attributed string with "/" as the base URL
                // before they are inserted into the text view.
                NSAttributedString s = new NSAttributedString(data, new NSUrl("/"), out dc);
                this._paymentTextView.InsertText(s);

            }

            this._netfileExclusionText.RichText = true;
            string excTxtFile = "Support/Help/Exclusion_e.htm";
            // Print mode shows a different exclusion text file in the same view.
            if (_isForPrinting) excTxtFile = "Support/Help/PrintExclusion_e.htm";
            using (StreamReader reader = new StreamReader(ApplicationStorage.InstallDir + excTxtFile))
            {

                string html = reader.ReadToEnd();
                NSData data = NSData.FromString(html);
                NSDictionary dc;

                NSAttributedString s = new NSAttributedString(data, new NSUrl("/"), out dc);
                this._netfileExclusionText.InsertText(s);
                // Scrolls back to the top after the insert so the text reads from its start.
                this._netfileExclusionText.ScrollPoint(new CGPoint(0, 0));
            }

            Utilities.MakeLink(this._craNetfileReadyLink, this._craNetfileReadyLink.StringValue);
            Utilities.MakeLink(this._infoChgMyAccountLink, "https://www.canada.ca/fr/agence-revenu/services/services-electroniques/services-electroniques-particuliers/dossier-particuliers.html");

             // The first page is added without PageEnter, so it has no entry logic.
             _currentVcIndex = 0;
            _contentView.AddSubview(_pages[_currentVcIndex]);
            _craWebServBusy.Hidden = true;
        }
        #endregion

        /// <summary>
        /// Read by the caller after ShowModal returns to tell Cancel from Finish.
        /// </summary>
        public bool CancelPressed { get { return _cancelPressed; } }


        #region Exclusion
        private void SetCursor(bool busy)
        {
        }
        /// <summary>
        /// Removes every page that exclusionPageLeave can append, so leaving the exclusion page
        /// again does not add duplicates. The radios then show the stored NetExlude answer; print
        /// mode always shows No.
        /// </summary>
        private void exclusionPageEnter() {

            if (_pages.Contains(_errorsPage)) _pages.Remove(_errorsPage);
            if (_pages.Contains(_prmtPage)) _pages.Remove(_prmtPage);
            if (_pages.Contains(_filePage)) _pages.Remove(_filePage);
            if (_pages.Contains(_termCndPage)) _pages.Remove(_termCndPage);
            if (_pages.Contains(_craWebServPage)) _pages.Remove(_craWebServPage);
            if (_pages.Contains(_craNetfileReadPage)) _pages.Remove(_craNetfileReadPage);
            if (_pages.Contains(_paymentPage)) _pages.Remove(_paymentPage);
            if (_pages.Contains(_lastErrorPage)) _pages.Remove(_lastErrorPage);

            if (!_isForPrinting && taxEngine.GetData("UserInfo", "NetExlude").Equals("Yes"))
                {
               _netfileExclusionRadioYes.State = NSCellStateValue.On;
               _netfileExclusionRadioNO.State = NSCellStateValue.Off;
            }
                    else
                    {
                _netfileExclusionRadioYes.State = NSCellStateValue.Off;
                _netfileExclusionRadioNO.State = NSCellStateValue.On;
            }
                }

        /// <summary>
        /// Saves the exclusion answer, then builds the rest of the flow in order: a user-declared
        /// exclusion, the eligibility check, processing and validation, prompts, warnings, surveys,
        /// and the filing pages. Each blocking result adds the Errors page plus the failure page,
        /// or in print mode the Payment page, and returns. Exceptions are swallowed, so a failure
        /// can leave only part of the tail added.
        /// </summary>
        private void exclusionPageLeave()
        {
            try
            {
                SetCursor(true);
                if (this._netfileExclusionRadioYes.State == NSCellStateValue.On)
                    taxEngine.SetData("UserInfo", "NetExlude", "Yes");
                else taxEngine.SetData("UserInfo", "NetExlude", "No");

                if (_isForPrinting)
                {
                    // Print defaults are a 2D bar code with no exclusion. The blocking branches
                    // below reverse both.
                    _printHelperView.Print2DBar = true;
                    _printHelperView.NetfileExclYes = false;
                }
                // Start the procees
                if (!_isForPrinting && this._netfileExclusionRadioYes.State== NSCellStateValue.On)
                {
                    if (!_isForPrinting)
                    {
                        // A Yes answer adds the exclusion message, the Errors page and the failure
                        // page, and skips every engine check.
                        excErrorsList.Add("Your answer to the previous page indicate that one or more Netfile exclusions apply to you. In that case you cannot file your return using Netfile. You still can file using a paper return.");
                        _pages.Add(_errorsPage);
                        _pages.Add(_lastErrorPage);

                        InitErrorPage();
                    }
                    else
                    {
                        _printHelperView.NetfileExclYes = true;
                        _printHelperView.Print2DBar = false;
                    }
                    return;
                }

                // Replaces the exclusion list with the handler's eligibility messages. Any message
                // stops the flow before processing.
                excErrorsList = _NetfileEfileHandler.EligibleForNetfile(false);

                if (excErrorsList.Count > 0)
                {
                    _pages.Add(_errorsPage);
                    if (!_isForPrinting) _pages.Add(_lastErrorPage);
                    else
                    {
                        _printHelperView.NetfileExclYes = true;
                        _printHelperView.Print2DBar = false;
                        _pages.Add(_paymentPage);
                    }

                    InitErrorPage();
                    return;
                }
                warErrorsList = _NetfileEfileHandler.GetNetfileWarnings();
                // Netfile-only lines are processed with notifications off. Setting needPostProcess
                // makes the finally block undo this on every later exit.
                taxEngine.DisableNotification = true;
                _NetfileEfileHandler.ProcessNetfileOnlyLines();
                _netPrompts = _NetfileEfileHandler.GetNetfilePrompts();
                needPostProcess = true;
                taxEngine.DisableNotification = false;
                // Validation runs while the Netfile-only lines are still processed, before any
                // PostProcessNetfile call.
                errErrorsList = _NetfileEfileHandler.ValidateForNetfile(_isQC);

                // remove errors if no de copies
                if (_isForPrinting && errErrorsList.Count > 0)
                {
                    // In print mode this one message does not block. Any other validation error
                    // still does.
                    string err192 = TaxEngineNLS.ErrorMessage(MSGID.MSG192);
                    if (errErrorsList.Contains(err192))
                        errErrorsList.Remove(err192);
                }

                if (errErrorsList.Count > 0)
                {
                    _pages.Add(_errorsPage);
                    if (!_isForPrinting) _pages.Add(_lastErrorPage);
                    else
                    {
                        _printHelperView.NetfileExclYes = true;
                        _printHelperView.Print2DBar = false;
                        _pages.Add(_paymentPage);
                    }

                    InitErrorPage();
                    return;
                }

                // When there are prompts, the post-process runs now and the flag is cleared, so
                // the prompt answers written later through SetData are not followed by a second
                // post-process in finally.
                if (_netPrompts.Count > 0)
                {
                    taxEngine.DisableNotification = true;
                    _NetfileEfileHandler.PostProcessNetfile();
                    taxEngine.DisableNotification = false;
                    needPostProcess = false;
                    InitPromptPage();
                    _pages.Add(_prmtPage);

                }

                // The warning text is put into the Errors view and the page comes after the
                // prompts. Warnings do not stop the flow.
                if (warErrorsList.Count > 0)
                {
                    InitWarningPage();
                    _pages.Add(_errorsPage);
                }

                if (!_isForPrinting)
                {
                    if (this.HasSurveyData)
                    {
                        // The loop runs from 4 down to 0 and adds the shared survey view once per
                        // active survey. Its ToolTip ends on the lowest active survey. With codes
                        // {0,3,0,0,7} the view is added twice and starts as "RRSP deductions
                        // survey".
                        for (int i = 4; i >= 0; i--)
                        {
                            if (_surveyPages[i].Length > 0)
                            {
                                this._surveyView.ToolTip = _surveyPages[i];
                                _surveyView.WantsLayer = true;
                                _pages.Add(_surveyView);
                            }
                        }

                    }
                    // Netfile tail: file name, terms, web service, then payment. Print mode gets
                    // only the payment page.
                    _pages.Add(_filePage);
                    _pages.Add(_termCndPage);
                    _pages.Add(_craWebServPage);
                    _pages.Add(_paymentPage);
                }
                else _pages.Add(_paymentPage);
            }
            catch (System.Exception)
            {

            }
            finally
            {
                // Runs after the early returns as well, so processed lines are always
                // post-processed unless the prompt branch already did it.
                if (needPostProcess)
                {
                    taxEngine.DisableNotification = true;
                    _NetfileEfileHandler.PostProcessNetfile();
                    taxEngine.DisableNotification = false;
                    needPostProcess = false;
                }
                SetCursor(false);
            }

        }

        #endregion
        #region Surveys

        /// <summary>
        /// Number of survey pages and of entries used in _surveyCodes and _surveyPages.
        /// </summary>
        private const int NUM_SURVEYS = 5;
        private int[] _surveyCodes = new int[NUM_SURVEYS];
        private string[] _surveyPages = new string[NUM_SURVEYS];

        /// <summary>
        /// Rebuilds _surveyPages on every read: each non-zero code gets its fixed survey label, and
        /// the others get "". It returns false without touching the array when the wizard is not a
        /// ReFILE or the codes are null.
        /// </summary>
        private bool HasSurveyData
        {
            get
            {
                if (!_isReFile || _surveyCodes == null) return false;
                bool hasSurvey = false;
                for (int i = 0; i < NUM_SURVEYS; i++)
                {
                    _surveyPages[i] = "";
                    if (_surveyCodes[i] != 0)
                    {
                        hasSurvey = true;

                        if (i == 0) _surveyPages[i] = "RRSP contributions survey";
                        if (i == 1) _surveyPages[i] = "RRSP deductions survey";
                        if (i == 2) _surveyPages[i] = "RRSP income survey";
                        if (i == 3) _surveyPages[i] = "Disability Tax Credit survey";
                        if (i == 4) _surveyPages[i] = "Medical expenses survey";

                    }
                }
                return hasSurvey;
            }
        }

        #endregion
        #region Transmission options

        /// <summary>
        /// Reads the balance owing (Line485) and the refund (Line484). A balance above 2 shows the
        /// payment box, moved up to the direct-deposit box's Y. Otherwise a refund above 2 shows
        /// the refund options and turns off Next until RadioInstalment. With balance 1.50 and
        /// refund 100, the refund options are shown; when both are 2 or less, neither box appears.
        /// </summary>
        private void TransPageOptionEnter()
        {
            double bal = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.GetValue("UserTaxResult", "Line485");
            double refund = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.GetValue("UserTaxResult", "Line484");
            if(bal > 2)
            {
                this._transOptionsBalanceBox.Hidden = false;
                this._refundOptions.Hidden = true;
                this._pressNextLabel.Hidden = true;
                this._transOptionsBalanceBox.SetFrameOrigin(new CGPoint( _transOptionsBalanceBox.Frame.X, _transDDbox.Frame.Y));
            }
            else
            {
                this._refundOptions.Hidden = !(refund > 2);
                this._transOptionsBalanceBox.Hidden = true;
                if (!this._refundOptions.Hidden)
                {
                    this._pressNextLabel.Hidden = true;
                    this._nextButton.Enabled = false;
                }
            }
           
        }
        #endregion
        #region Netfile Prompts
        /// <summary>
        /// Fills up to five prompt boxes, in list order, with the prompt text. Each shown prompt's
        /// flag is set to 1 so it blocks Next until answered. Items that are not a NetfilePrompt
        /// are skipped without using a box. Entries past the fifth get no box, and their flags stay
        /// 0.
        /// </summary>
        private void InitPromptPage()
        {
           
            ArrayList boxes = new ArrayList(_netPrompts.Count);

            boxes.Add(_prmtBox1);
            
            _promptFlags = new int[_netPrompts.Count];
            _nextButton.Enabled = false;
            int i = 1;
            foreach (Object item in _netPrompts)
            {
                ZenleRex.TaxEngine.NetfilePrompt prompItem = item as ZenleRex.TaxEngine.NetfilePrompt;
                if (prompItem == null) continue;



                if (i == 1)
                {
                    _prmtBox1.Hidden = false;
                    _prmtMsg1.StringValue = prompItem.Prompt;

                    _promptFlags[0] = 1;
                }
                else if (i == 2)
                {
                    _prmtBox2.Hidden = false;
                    _prmtMsg2.StringValue = prompItem.Prompt;

                    _promptFlags[1] = 1;
                }
                else if (i == 3)
                {
                    _prmtBox3.Hidden = false;
                    _prmtMsg3.StringValue = prompItem.Prompt;

                    _promptFlags[2] = 1;
                }
                else if (i == 4)
                {
                    _prmtBox4.Hidden = false;
                    _prmtMsg4.StringValue = prompItem.Prompt;

                    _promptFlags[3] = 1;
                }
                else if (i == 5)
                {
                    _prmtBox5.Hidden = false;
                    _prmtMsg5.StringValue = prompItem.Prompt;

                    _promptFlags[4] = 1;
                }
                i++;
            }
        }

        /// <summary>
        /// One flag per prompt, parallel to _netPrompts: 1 means the answer still blocks Next and 0
        /// means it does not.
        /// </summary>
        int[] _promptFlags;
        #endregion
        #region error page
        /// <summary>
        /// Joins the exclusion messages and then the validation errors, each as a bullet followed
        /// by a blank line, and inserts them into the Errors text view with a fixed subtitle.
        /// </summary>
        private void InitErrorPage()
        {
            string errorsMessage = "";
            foreach (string error in excErrorsList)
                errorsMessage += "▪ " + error + "\n\n";

            foreach (string error in errErrorsList)
                errorsMessage += "▪ " + error + "\n\n";

            NSAttributedString s = new NSAttributedString(errorsMessage);
            this._errorsPgTextView.InsertText(s);

            this._errorsPgSubTitle.StringValue = "Your return contains error(s) that need to be corrected before you can generate a NETFILE. Otherwise you have to file a paper return."
                + "Refer to the appropriate guide for help on how to fix the following error(s).";
        }

        /// <summary>
        /// Same bullet layout for warnings, with a subtitle asking the user to check them.
        /// </summary>
        private void InitWarningPage()
        {
            string warningsMessage = "";
            foreach (string warning in warErrorsList)
                warningsMessage += "▪ " + warning + "\n\n";
            NSAttributedString s = new NSAttributedString(warningsMessage);
            this._errorsPgTextView.InsertText(s);
            
            this._errorsPgSubTitle.StringValue = "Your return contains the warning(s) listed below. Please verify that the statements are correct and not due to overlooked or missing information.";
        }
        #endregion
        #region Term and condtion
        /// <summary>
        /// Set by either terms button and reset on each Terms page entry. Next needs it together
        /// with the acknowledgement box.
        /// </summary>
        bool _linkTermsCondClicked = false;
        /// <summary>
        /// The address LinkPressBnt opens. The service reply or the ReFILE branch replaces it.
        /// </summary>
        string _termAndCondURL = "https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/netfile-overview/netfile-terms-conditions-privacy-notice.html";
        /// <summary>
        /// Sets the ReFILE wording when needed, makes a new handler, resets the click flag and
        /// disables Next, then asks the service for the terms. The completion event fills the label
        /// and link from the reply, or the fixed ReFILE link. A service error or a thrown exception
        /// shows the news page when there is one, and otherwise an error and an OS version check.
        /// </summary>
        private void TermAndConditionEnter()
        {
            try
            {
                if (_isReFile)
                {
                    this._termCndLabel.StringValue = "I have read the Privacy Notice related to the submission of my tax information to CRA, and I have read"
                    + " and agree with ReFILE Terms and Conditions and Legal Obligations.";  // don,t remove end '.
                    this._termCndBox.Title = "ReFILE Terms and Conditions and Privacy Notice";
                    this._termCondAckCheck.Title = "Check to confirm that you agree with the ReFILE Terms and Conditions and Privacy Notice.";
                }

                handler = new CRAWebServiceHandler();
                _linkTermsCondClicked = false;
                this._nextButton.Enabled = false;

                _TermCondLinkBnt.ResetCursorRects();
                // Gives the link button a pointing-hand cursor over its full bounds.
                this._TermCondLinkBnt.AddCursorRect(_TermCondLinkBnt.Bounds, NSCursor.PointingHandCursor);
                
                SetCursor(true);
                handler.TasKCompleted += delegate (CRAWebServiceHandler sender)
                 {
                     if (!_isReFile)
                     {
                         this._termCndLabel.StringValue = sender.TermAndConditionLabel;
                         this._termCndLink.StringValue = sender.TermAndConditionLinkTitle;
                         Utilities.MakeLink(_termCndLink, sender.TermAndConditionLinkHTTP);
                         _termAndCondURL = sender.TermAndConditionLinkHTTP;
                     }
                     else
                     {
                         this._termCndLink.StringValue = "ReFILE Terms and Conditions and Privacy Notice";
                         Utilities.MakeLink(_termCndLink, "https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/netfile-overview/refile-terms-conditions-privacy-notice.html");
                         _termAndCondURL = "https://www.canada.ca/en/revenue-agency/services/e-services/e-services-individuals/netfile-overview/refile-terms-conditions-privacy-notice.html";
                     }
                     SetCursor(false);
                 };

                handler.TaskException += delegate (string exception)
                {
                    SetCursor(false);
                    if (ShowNewsMessage())
                    {
                        Utilities.ShowMessage(this.Window, "Web service error: " + exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Utilities.CheckOsVersion(this.Window);
                    }
                };

                handler.RequestTermAndCondition();
            }
            catch (Exception ex)
            {
                SetCursor(false);
                if (ShowNewsMessage())
                {
                    Utilities.ShowMessage(this.Window, "Web service error: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Utilities.CheckOsVersion(this.Window);
                }
            }


        }


        /// <summary>
        /// Downloads the news page from the configured address or the built-in default. A non-empty
        /// body is shown in a modal sheet, and the method returns false. An empty body or any
        /// exception returns true, which tells the caller to show its own error instead.
        /// </summary>
        private bool ShowNewsMessage()
        {
            bool messageFlag = true;
            try
            {
                String url = ApplicationStorage.GetProperty("NewsUrl") ?? "http://www.zenlerex.com/news/updates.html";
                WebRequest theRequest = WebRequest.Create(url);
                WebResponse theResponse = theRequest.GetResponse();
                Stream sm = theResponse.GetResponseStream();
                string htmlText = string.Empty;
                using (System.IO.StreamReader reader = new System.IO.StreamReader(sm))
                {

                 htmlText    = reader.ReadToEnd();
                    if (!string.IsNullOrEmpty(htmlText))
                    {
                        NSData data = NSData.FromString(htmlText);
                        NSDictionary dc;

                        NSAttributedString s = new NSAttributedString(data, new NSUrl("/"), out dc);
                        this._newsTextView.InsertText(s);
                       
                        NSApplication.SharedApplication.BeginSheet(this._newsPanel, this.Window);
                        NSApplication.SharedApplication.RunModalForWindow(this._newsPanel);
                        messageFlag = false;
                    }
                }


            }
            catch (System.Exception) { } //doesn't matter of can't display message
            return messageFlag;
        }

        /// <summary>
        /// Copies the chosen path and the stored names into the web service page. It then processes
        /// the Netfile-only lines if that is still pending and writes the file with the QC, ReFILE
        /// or Netfile generator, passing this wizard for progress. On failure it strips two
        /// prefixes from the message, shows it, disables transmit and leaves only Finish. finally
        /// always runs the post-process.
        /// </summary>
        private void WebserviceTransmitEnter()
        {
            this._craWebServFileText.StringValue = this._filePathText.StringValue;

            string fn = taxEngine.GetData("UserInfo", "FirstName").ToString();
            string ln = taxEngine.GetData("UserInfo", "LastName").ToString();
            _craWebserviceFname.StringValue = fn;
            _craWebserviceLname.StringValue = ln;

                TaxFormProcessor.IsMAC = true;
                SetCursor(true);
                try
                {
                    if (!needPostProcess)
                    {
                        taxEngine.DisableNotification = true;
                        _NetfileEfileHandler.ProcessNetfileOnlyLines();
                        needPostProcess = true;
                        taxEngine.DisableNotification = false;
                    }

                    if (_isQC)
                        _NetfileEfileHandler.GenQCNetFile(_craWebServFileText.StringValue, this, false);
                    else
                    {
                        if (_isReFile)
                            _NetfileEfileHandler.GenRefile(_craWebServFileText.StringValue, this);
                        else
                            _NetfileEfileHandler.GenNetFile(_craWebServFileText.StringValue, this);
                    }
                
                
                }
                catch (Exception ex)
                {
                    taxEngine.DisableNotification = false;
                    string errorMessage = ex.Message;
                    // The prefixes are removed before the message is parsed as HTML into the
                    // message view.
                    errorMessage = errorMessage.Replace("XMLERROR:", "");
                    errorMessage = errorMessage.Replace("'http://www.revenu.gouv.qc.ca/T3:", "");
                    NSData data = NSData.FromString(errorMessage);
                    NSDictionary dc;

                    NSAttributedString s = new NSAttributedString(data, new NSUrl("/"), out dc);
                    this._craWebServMsgTextView.InsertText(s);
                    this._craWebServTrsmtBnt.Enabled = false;
                this._nextButton.Hidden = true;
                this._finishButton.Hidden = false;
                }
                finally
                {
                    if (needPostProcess)
                    {
                        taxEngine.DisableNotification = true;
                        _NetfileEfileHandler.PostProcessNetfile();
                        needPostProcess = false;
                        taxEngine.DisableNotification = false;
                    }
                    SetCursor(false);
                }

        }

        /// <summary>
        /// Converts the message from the default encoding to UTF-8 and changes any "ISO-8859-1"
        /// declaration to "UTF-8", so the charset named in the HTML matches the bytes. It then
        /// parses it into the message view. Even for an empty message, finally disables the
        /// transmit button.
        /// </summary>
        void ShowMessage(string tranMsg)
        {

            try
            {

                if (tranMsg.Length == 0) return;
                // UTF conversion
                Encoding iso = Encoding.Default;
                Encoding utf8 = Encoding.UTF8;
                byte[] utfBytes = Encoding.Convert(iso, utf8, iso.GetBytes(tranMsg));
                tranMsg = utf8.GetString(utfBytes);
                // utf 8


                tranMsg = tranMsg.Replace("ISO-8859-1", "UTF-8");
                NSData data = NSData.FromString(tranMsg);
                NSDictionary dc;

                NSAttributedString s = new NSAttributedString(data, new NSUrl("/"), out dc);
                this._craWebServMsgTextView.InsertText(s);
            }
            finally
            {
                SetCursor(false);
                this._craWebServTrsmtBnt.Enabled = false;
            }
        }
        /// <summary>
        /// Fills the file path, SIN and date of birth for the Netfile-ready page, then generates
        /// the file with the same processing and post-processing pairing as
        /// WebserviceTransmitEnter. The date must have at least 8 characters in year-month-day
        /// order: "19800131" gives 1980, 01, 31. A shorter value makes Substring throw before the
        /// try block.
        /// </summary>
        private void WebSiteTransmitEnter()
        {
            SetCursor(true);

            this._craNetfileReadyFilePath.StringValue = "";
            this._craNetfileReadSINText.StringValue = taxEngine.GetData("UserInfo", "SIN").ToString();
            string dob = taxEngine.GetData("UserInfo", "DateOfBirth").ToString();
            
            this._craNetfileReadyDOBYY.StringValue = dob.Substring(0, 4);
            this._craNetfileReadyDOBMM.StringValue = dob.Substring(4, 2);
            this._craNetfileReadyDOBDD.StringValue = dob.Substring(6, 2);
            
            TaxFormProcessor.IsMAC = true;
            
            try
            {
                if (!needPostProcess)
                {
                    taxEngine.DisableNotification = true;
                    _NetfileEfileHandler.ProcessNetfileOnlyLines();
                    needPostProcess = true;
                    taxEngine.DisableNotification = false;
                }

                // The QC generator writes to the file path field; the other two write to the web
                // service page's path field.
                if (_isQC)
                    _NetfileEfileHandler.GenQCNetFile(_filePathText.StringValue, this, false);
                else
                {
                    if (_isReFile)
                        _NetfileEfileHandler.GenRefile(_craWebServFileText.StringValue, this);
                    else
                        _NetfileEfileHandler.GenNetFile(_craWebServFileText.StringValue, this);
                }


                // The path is shown only after generation succeeded. On failure the field stays
                // empty from the reset above.
                this._craNetfileReadyFilePath.StringValue = this._filePathText.StringValue;

            }
            catch (Exception ex)
            {
                taxEngine.DisableNotification = false;
                string errorMessage = ex.Message;
                errorMessage = errorMessage.Replace("XMLERROR:", "");
                errorMessage = errorMessage.Replace("'http://www.revenu.gouv.qc.ca/T3:", "");

                this._nextButton.Hidden = true;
                this._finishButton.Hidden = false;
                // The cleaned message is shown in a dialog here, not in the web service message
                // view.
                Utilities.ShowMessage(this.Window, errorMessage, "Generation error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                if (needPostProcess)
                {
                    taxEngine.DisableNotification = true;
                    _NetfileEfileHandler.PostProcessNetfile();
                    needPostProcess = false;
                    taxEngine.DisableNotification = false;
                }
                SetCursor(false);
            }
        }

        /// <summary>
        /// Fetches a text file from the configured update address or the default one. When the
        /// reply has 30 or more characters, it sets the CheckUpdates property to "Yes". Errors are
        /// ignored, and as an async void method it returns at the first await.
        /// </summary>
        private static async void SeeIfItIsUsed()
        {


            try
            {
                string versionUrl = ApplicationStorage.GetProperty("CheckUpdatesUrl") ?? "http://www.zenlerex.com/ver15/CheckUpdatesMC.txt";
                using (var client = new HttpClient())
                {
                    using (var response = await client.GetAsync(versionUrl))
                    using (var content = response.Content)
                    {
                        // ... Read the string.
                        string result = await content.ReadAsStringAsync();

                        if (result != null && result.Length >= 30)
                        {
                            ApplicationStorage.SetProperty("CheckUpdates", "Yes");
                        }
                    }
                }




            }
            catch (Exception) { }
        }
        #endregion

        #region survey
        /// <summary>
        /// Builds the answer as the letters of the ticked boxes in order A to G and stores it as
        /// Survey/SurvQ followed by Qid. With A and D ticked it stores "AD"; with none ticked it
        /// stores "".
        /// </summary>
        private void SaveSurveyData(string Qid)
        {

            string surveyAns = "";

            if (_surveyQ_A.State == NSCellStateValue.On)
                surveyAns = surveyAns + "A";
            if (_surveyQ_B.State == NSCellStateValue.On)
                surveyAns = surveyAns + "B";
            if (_surveyQ_C.State == NSCellStateValue.On)
                surveyAns = surveyAns + "C";
            if (_surveyQ_D.State == NSCellStateValue.On)
                surveyAns = surveyAns + "D";
            if (_surveyQ_E.State == NSCellStateValue.On)
                surveyAns = surveyAns + "E";
            if (_surveyQ_F.State == NSCellStateValue.On)
                surveyAns = surveyAns + "F";
            if (_surveyQ_G.State == NSCellStateValue.On)
                surveyAns = surveyAns + "G";


            TaxApplication.CurrentEngineManager.SetData("Survey", "SurvQ" + Qid, surveyAns);
        }

        /// <summary>
        /// Clears all seven boxes so each survey page starts unanswered.
        /// </summary>
        void SetQcheckPosition()
        {
            _surveyQ_A.State = _surveyQ_B.State = _surveyQ_C.State = _surveyQ_D.State = _surveyQ_E.State = _surveyQ_F.State = _surveyQ_G.State = NSCellStateValue.Off;
        }
        /// <summary>
        /// Survey 1 uses boxes A to E and hides F and G, then sets the titles and the question
        /// text.
        /// </summary>
        void SetSurveyQ1()
        {
            _surveyQ_A.Hidden = _surveyQ_B.Hidden = _surveyQ_C.Hidden = false;
            _surveyQ_D.Hidden = _surveyQ_E.Hidden = false;
            _surveyQ_F.Hidden = _surveyQ_G.Hidden = true;


            _surveyQ_E.Title = "RRSP contribution limit found on the NOA/MyAccount was not clear.";
            _surveyQ_C.Title = "You received an amended RRSP contribution slip.";
            _surveyQ_B.Title = "You received an RRSP contribution slip after filing your return.";
            _surveyQ_A.Title = "You received an RRSP slip for contributions made in the first 60 days of the year following the tax year.";
            _surveyQ_D.Title = "The CRA published information(web pages, tax manuals, letters etc.) is not clear on how to report RRSP contributions.";
            _surveyQ1.StringValue = "Field 245 - Why are you changing your RRSP contributions? (Please check all that apply)";
            SetQcheckPosition();
        }
        /// <summary>
        /// Survey 2 is the only one that uses all seven boxes, A to G.
        /// </summary>
        void SetSurveyQ2()
        {
            _surveyQ_A.Hidden = _surveyQ_B.Hidden = _surveyQ_C.Hidden = false;
            _surveyQ_D.Hidden = _surveyQ_E.Hidden = false;
            _surveyQ_F.Hidden = _surveyQ_G.Hidden = false;

            _surveyQ_G.Title = "RRSP deduction limit statement found on the Notice of Assessment / MyAccount was not clear..";
            _surveyQ_E.Title = "You filed your return before March 15.";
            _surveyQ_D.Title = "You received a receipt late, after April 30, from the financial institution.";
            _surveyQ_C.Title = "You could not find the receipt when you filed your initial return.";
            _surveyQ_B.Title = "You did not think the deduction would make a difference on your tax return.";
            _surveyQ_A.Title = "You did not know you could claim a certain deduction.";
            _surveyQ_F.Title = "The CRA published information(web pages, tax manuals, letters etc.) is not clear on how to report RRSP deductions.";
            _surveyQ1.StringValue = "Field 208 - Why are you changing your RRSP deductions? (Please check all that apply)";
            SetQcheckPosition();
        }
        /// <summary>
        /// Survey 3 uses boxes A to E, like survey 1.
        /// </summary>
        void SetSurveyQ3()
        {
            _surveyQ_A.Hidden = _surveyQ_B.Hidden = _surveyQ_C.Hidden = false;
            _surveyQ_D.Hidden = _surveyQ_E.Hidden = false;
            _surveyQ_F.Hidden = _surveyQ_G.Hidden = true;

            _surveyQ_E.Title = "The CRA published information(web pages, tax manuals, letters etc.) is not clear on how to report a change of income.";
            _surveyQ_D.Title = "You received an income slip after you filed.";
            _surveyQ_C.Title = "You received a new or amended income slip after April 30.";
            _surveyQ_B.Title = "You did not receive an income slip.";
            _surveyQ_A.Title = "You did not know the income was taxable.";
            _surveyQ1.StringValue = "Field 129 - Why are you changing your RRSP income? (Please check all that apply)";
            SetQcheckPosition();
        }
        /// <summary>
        /// Survey 4 uses boxes A to F and hides G.
        /// </summary>
        void SetSurveyQ4()
        {
            _surveyQ_A.Hidden = _surveyQ_B.Hidden = _surveyQ_C.Hidden = _surveyQ_D.Hidden = false;
            _surveyQ_E.Hidden = _surveyQ_F.Hidden = false;
            _surveyQ_G.Hidden = true;

            _surveyQ_F.Title = "The CRA published information(web pages, tax manuals, letters etc.) is not clear on how to report changes to your DTC.";
            _surveyQ_E.Title = "You did not know you could transfer the unused DTC from your spouse or dependent.";
            _surveyQ_D.Title = "You did not think the DTC made a difference on your tax return.";
            _surveyQ_C.Title = "Your doctor recently completed Form T2201.";
            _surveyQ_B.Title = "You did not think you qualified.";
            _surveyQ_A.Title = "You did not know about the DTC.";


            _surveyQ1.StringValue = "Fields 316 and 318 - Why are you changing your Disability Tax Credit (DTC) for self and the transfer? (Please check all that apply)";
            SetQcheckPosition();
        }
        /// <summary>
        /// Survey 5 uses boxes A to D and hides E to G.
        /// </summary>
        void SetSurveyQ5()
        {
            _surveyQ_A.Hidden = _surveyQ_B.Hidden = false;
            _surveyQ_C.Hidden = _surveyQ_D.Hidden = false;

            _surveyQ_E.Hidden = _surveyQ_F.Hidden = _surveyQ_G.Hidden = true;

            _surveyQ_D.Title = "The CRA published information is not clear or is confusing on what qualifies to be claimed as medical expenses.";
            _surveyQ_C.Title = "You did not think the medical expenses would make a difference on your tax return.";
            _surveyQ_B.Title = "You did not know you could claim certain medical expenses.";
            _surveyQ_A.Title = "You found some medical receipts you did not know you had.";
            _surveyQ1.StringValue = "Fields 330 and 331 - Why are you changing your Medical expenses? (Please check all that apply)";
            SetQcheckPosition();
        }

        #endregion

    }

}
