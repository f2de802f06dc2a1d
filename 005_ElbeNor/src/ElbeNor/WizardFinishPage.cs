/*
 * Runs a wizard page that downloads tax data or a notice of assessment for the current engine's
 * SIN, shows the result, and merges chosen tax items into the open return. StartTDD,
 * StartDisclaimer and StartReFILEExclusions show a disclaimer sheet modally. DisclaimerOK then
 * starts StartTDD2 or StartNOA2 unless the refile flag is set; these run the fetch on a
 * BackgroundWorker while a progress sheet blocks in its own modal loop. The shared string
 * _progressState is written by the worker, by progress reports, by TaskException and by
 * CancelPressed, and read by RunWorkerCompleted and ClosePressed. On a DONE close, tax data goes
 * through FillData, which builds one checkbox per previewed item whose Tag keys _taxListItems;
 * AddSelectedItems merges the checked items through TDDMerge and removes those that merged.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;
using ZenleRex.TDD;
using ZenleRex.TaxEngine;
using ZenleRex;

using AppKit;
using Foundation;
using CoreGraphics;


namespace ElbeNor
{
    public partial class WizardFinishPage : NSViewController, WizardPageInterface
    {
        /// <summary>
        /// Replaced with a new WorkerThread each time a download starts, and handed to the static
        /// fetch call.
        /// </summary>
        private static WorkerThread mainThread;
       
        /// <summary>
        /// Created by StartTDD2 or StartNOA2; CancelPressed and the TaskException handlers call
        /// CancelAsync on it, so they rely on one of those methods having run first.
        /// </summary>
        private static BackgroundWorker bgw;
        private NSWindow _parentWindow;
        /// <summary>
        /// Holds "" while running, "ERROR" or "ERROR2" after a failure, and "DONE" after success;
        /// completion handlers test the "ERROR" prefix, and ClosePressed loads results only on
        /// "DONE".
        /// </summary>
        private string _progressState = "";
        /// <summary>
        /// Prefix for the manifest resource names of the embedded images loaded in Initialize.
        /// </summary>
        private static string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
        /// <summary>
        /// Previewed items keyed by the id stored in each list checkbox's Tag.
        /// </summary>
        SortedDictionary<int, TaxListItem> _taxListItems;
        /// <summary>
        /// Carries the TaskException and TasKCompleted handlers; the downloads themselves go
        /// through static TDDEngine methods.
        /// </summary>
        TDDEngine engine;

        public WizardFinishPage(IntPtr handle) : base(handle)
        {
        }
        public WizardFinishPage() : base("WizardFinishPage", null)
        {
        }

        /// <summary>
        /// Exposes the NOAView outlet so another view can host it.
        /// </summary>
        public NSView NOAViewer
        {
            get { return NOAView; }
        }

#region WizardPageInterface

        public event ProcessEnableNext EnableNext;

        public event ProcessEnableFinish EnableFinish;

        public event ProcessRequireRefresh RequireRefresh;

        public event ProcessReportError ReportError;

        public event ProcessReportError1 ReportError1;

        public bool IsNewReturn
        {
            set{ }

        }

        public bool ProcessingSpouseReturn
        { set{}
            
        }

        public string SubTitle
        {
            get { return "Auto-fill my return";}
        }

        /// <summary>
        /// Reloads the SIN field on every entry, so a download uses the current engine manager's
        /// SIN rather than the one read in Initialize.
        /// </summary>
        public void PageEnter()
        {
            _testSIN.StringValue = Convert.ToString(TaxApplication.CurrentEngineManager.SIN);
            if (EnableFinish != null)
                EnableFinish(this, true);
        }

        /// <summary>
        /// On leaving, Next is turned off and Finish stays on.
        /// </summary>
        public void PageLeave()
        {
            if (EnableNext != null)
                EnableNext(this, false);
            if (EnableFinish != null)
                EnableFinish(this, true);
        }

        /// <summary>
        /// Both status icons start hidden, and the list buttons stay disabled until
        /// AdjustCheckedListItems finds a checkbox; the SIN field is shown read-only.
        /// </summary>
        public void Initialize()
        {
            var assembly = Assembly.GetExecutingAssembly();
            var stream = assembly.GetManifestResourceStream(assemblyName + ".images.No.png");
            _NoImageView.Image = ImageFromStream(stream, new CGSize(_NoImageView.Bounds.Width, _NoImageView.Bounds.Height));
            stream = assembly.GetManifestResourceStream(assemblyName + ".images.OK v2.png");
            _OKimageView.Image = ImageFromStream(stream, new CGSize(_OKimageView.Bounds.Width, _OKimageView.Bounds.Height));
            // Both icons share one frame, so the success or failure mark appears in the same spot;
            // only one is unhidden per download.
            _OKimageView.Frame = _NoImageView.Frame = new CGRect(9, 101, 32, 32);
            _OKimageView.Hidden = true; _NoImageView.Hidden = true;
            _addItemsBnt.Enabled = false;
            _selectAllCheckBox.Enabled = false;
            _printBnt.Enabled = false;
            _testSIN.StringValue = Convert.ToString(TaxApplication.CurrentEngineManager.SIN);
            _testSIN.Enabled = false;
        }

        /// <summary>
        /// Forces the image to the given size so it draws at the image view's bounds instead of its
        /// own pixel size.
        /// </summary>
        private NSImage ImageFromStream(Stream s, CGSize size)
        {
            NSImage image = NSImage.FromStream(s);
            image.Size = size;
            return image;
        }

#endregion WizardPageInterface

        public NSWindow Parent
        {
            set {_parentWindow = value; }
        }

        /// <summary>
        /// Set true only by DisclaimerOK and reset by a new disclaimer, a cancel or a failed notice
        /// download; read through NOAReady.
        /// </summary>
        bool _NOA_Continue = false;
        /// <summary>
        /// When true, DisclaimerOK only records consent and starts no download.
        /// </summary>
        bool _usingREFILEExclusions = false;
        public bool NOAReady
        {
            get { return _NOA_Continue; }
        }
        /// <summary>
        /// Switches to notice mode and shows its disclaimer. RunModalForWindow blocks this call
        /// until DisclaimerOK or DisclaimerCancel calls StopModal.
        /// </summary>
        public void StartDisclaimer()
        {
            IsTDD = false;
            _usingREFILEExclusions = false;
            NSData d = NSData.FromString(TDD_NOA_MSGS.Netfile_NOA_MSG);
            NSDictionary dict;
            // Parses the message data into styled text; the "/" base URL resolves any relative
            // references in it.
            NSAttributedString a = new NSAttributedString(d, new NSUrl("/"), out dict);
            _disclaimerTextView.InsertText(a);
            _disclaimerTextView.ScrollPoint(new CGPoint(0, 0));
            _NOA_Continue = false;
            // BeginSheet attaches the panel to the parent window; the modal run that follows keeps
            // input on the panel.
            NSApplication.SharedApplication.BeginSheet(_disclaimerPanel, _parentWindow);
            NSApplication.SharedApplication.RunModalForWindow(_disclaimerPanel);
        }

        /// <summary>
        /// Selects which download DisclaimerOK starts and whether ClosePressed fills the item list
        /// or the web view.
        /// </summary>
        bool IsTDD = true;
        /// <summary>
        /// Shows the same sheet with the refile message; because _usingREFILEExclusions is set, OK
        /// only sets _NOA_Continue.
        /// </summary>
        public void StartReFILEExclusions()
        {
            IsTDD = false;
            _usingREFILEExclusions = true;
            NSData d = NSData.FromString(TDD_NOA_MSGS.Netfile_REEFILE_MSG);
            NSDictionary dict;
            NSAttributedString a = new NSAttributedString(d, new NSUrl("/"), out dict);
            _disclaimerTextView.InsertText(a);
            _disclaimerTextView.ScrollPoint(new CGPoint(0, 0));
            _NOA_Continue = false;
            NSApplication.SharedApplication.BeginSheet(_disclaimerPanel, _parentWindow);
            NSApplication.SharedApplication.RunModalForWindow(_disclaimerPanel);
        }

        /// <summary>
        /// Reports reachability by one ping with a 32-byte payload and a 5000 ms timeout to the
        /// host in the TDDPingHost storage property, or to the built-in host when that property is
        /// null. Any exception, such as a failed name lookup, yields false.
        /// </summary>
        public static bool HasConnection()
        {
            try
            {
                System.Net.NetworkInformation.Ping myPing = new System.Net.NetworkInformation.Ping();
                String host = ApplicationStorage.GetProperty("TDDPingHost") ?? "www.tax-service.example";
                byte[] buffer = new byte[32];
                int timeout = 5000;
                System.Net.NetworkInformation.PingOptions pingOptions = new System.Net.NetworkInformation.PingOptions();
                System.Net.NetworkInformation.PingReply reply = myPing.Send(host, timeout, buffer, pingOptions);
                return (reply.Status == System.Net.NetworkInformation.IPStatus.Success);
            }
            catch (Exception)
            {
                return false;
            }
        }
  
        /// <summary>
        /// Starts the tax data download. The SIN text must be exactly 9 characters and parse as an
        /// Int32: "123456789" passes, while "12345678" or "12345678a" returns at once and no
        /// progress sheet appears.
        /// </summary>
        private void StartTDD2()
        {
            int SIN = 0;
            engine = new TDDEngine();
            mainThread = new WorkerThread();
            if (_testSIN.StringValue.Length != 9 || Int32.TryParse(_testSIN.StringValue, out SIN) == false)
                return;
            // Checked once, before the fetch; in this path it only adds the offline note to a
            // failure message and does not stop the download.
            bool isOnline = HasConnection();
            _AFRMsgTest.StringValue = ""; _progressState = "";
            _AFRCloseBnt.Enabled = false;
            _AFRCancelBnt.Enabled = true;

            engine.TasKCompleted += delegate(TDDEngine tddsender)
            {
            };

            // Raised by the engine on failure: marks the run as failed, asks the worker to stop
            // and shows the exception text with the failure icon.
            engine.TaskException += delegate(string exception)
            {
                _AFRProgressSpinner.StopAnimation(this);
                _progressState = "ERROR";
                bgw.CancelAsync();
                _AFRMsgTest.StringValue = "Internal error: " + exception;
                _AFRCloseBnt.Enabled = true;
                _AFRCancelBnt.Enabled = false;
                _AFRProgressSpinner.Hidden = true;
                _NoImageView.Hidden = false;
            };
            // Progress reports carry their status text in UserState; cancellation is requested
            // through CancelAsync.
            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            bgw.WorkerSupportsCancellation = true;
            // Chooses the outcome from _progressState alone. For "ERROR2" the last progress text
            // stays and only the offline note may be added; for "ERROR" the text becomes "Internal
            // error". Any other state counts as success and becomes "DONE".
            bgw.RunWorkerCompleted += delegate(object sender2, RunWorkerCompletedEventArgs e2)
            {
               _AFRProgressSpinner.StopAnimation(this);
                _AFRCloseBnt.Enabled = true;
                _AFRCancelBnt.Enabled = false;
                if (_progressState.StartsWith("ERROR"))
                {
                    if (!_progressState.Equals("ERROR2")) _AFRMsgTest.StringValue = "Internal error";
                    if (!isOnline) _AFRMsgTest.StringValue += ": No internet connection. Your computer seems to be offline";
                    _AFRProgressSpinner.Hidden = true; _NoImageView.Hidden = false;
                }
                else
                {
                    _AFRMsgTest.StringValue = "The tax data is retrieved successfully. Press Close to manage the retrieved data.";
                    _progressState = "DONE";
                    _AFRProgressSpinner.Hidden = true; _OKimageView.Hidden = false;
                }
            };

            // Runs on the worker thread; it returns only after the fetch task ends, so
            // RunWorkerCompleted sees the final state.
            bgw.DoWork += delegate(object sender3, DoWorkEventArgs e3)
            {
                try
                {
                    _progressState = "";
                    // Exceptions inside the download are not rethrown. A failure is only shown
                    // through _progressState, which is set by progress reports, by
                    // TaskException or by the catch below.
                    Task process = Task.Run(async () =>
                    {
                        try
                        {
                            // The worker is passed in so the fetch can raise ProgressChanged with
                            // status text.
                            await TDDEngine.GetTaxData(bgw, false, true, SIN, mainThread);
                        }
                        catch (Exception)
                        {
                            _progressState = "ERROR";

                        }
                    });
                    // Blocks the worker thread until the async fetch finishes; without the wait,
                    // DoWork would return at once and completion would report success too early.
                    process.Wait();
                }
                catch (Exception)
                {
                }
            };
            // Shows each status text; a report with percentage 10 marks a failure as "ERROR2", so
            // the completion handler keeps this text. For example, a report of (10, "X") leaves
            // "X" on screen after completion.
            bgw.ProgressChanged += delegate(object sender4, ProgressChangedEventArgs e4)
            {
                _AFRMsgTest.StringValue = e4.UserState.ToString();
                if (e4.ProgressPercentage == 10)
                    _progressState = "ERROR2";
            };
            // The worker starts before the sheet because RunModalForWindow blocks here until
            // ClosePressed calls StopModal.
            bgw.RunWorkerAsync();
            _AFRProgressSpinner.StartAnimation(this);
            _AFRCloseBnt.Enabled = false;
            NSApplication.SharedApplication.BeginSheet(_AFRProgressPanel, _parentWindow);
            NSApplication.SharedApplication.RunModalForWindow(_AFRProgressPanel);
        }

        /// <summary>
        /// Same flow as StartTDD2 for the notice download, with an early stop when offline,
        /// _NOA_Continue cleared on failure and percentage 10 mapped to "ERROR".
        /// </summary>
        private void StartNOA2()
        {
            int SIN = 0;
            engine = new TDDEngine();
            mainThread = new WorkerThread();
            if (_testSIN.StringValue.Length != 9 || Int32.TryParse(_testSIN.StringValue, out SIN) == false)
                return;
            bool isOnline = HasConnection();
            _AFRMsgTest.StringValue = ""; _progressState = "";
            _AFRCloseBnt.Enabled = false;
            _AFRCancelBnt.Enabled = true;

            engine.TasKCompleted += delegate(TDDEngine tddsender)
            {
            };

            engine.TaskException += delegate(string exception)
            {
                _AFRProgressSpinner.StopAnimation(this);
                _progressState = "ERROR";
                bgw.CancelAsync();
                _AFRMsgTest.StringValue = "Internal error: " + exception;
                _AFRCloseBnt.Enabled = true;
                _AFRCancelBnt.Enabled = false;
                _AFRProgressSpinner.Hidden = true;
                _NoImageView.Hidden = false;
            };

            bgw = new BackgroundWorker();
            bgw.WorkerReportsProgress = true;
            bgw.WorkerSupportsCancellation = true;
            bgw.RunWorkerCompleted += delegate(object sender2, RunWorkerCompletedEventArgs e2)
            {
                _AFRProgressSpinner.StopAnimation(this);

                _AFRCloseBnt.Enabled = true;
                _AFRCancelBnt.Enabled = false;
                if (_progressState.StartsWith("ERROR"))
                {
                    if (!_progressState.Equals("ERROR2")) _AFRMsgTest.StringValue = "Internal error";
                    if (!isOnline) _AFRMsgTest.StringValue += ": No internet connection. Your computer seems to be offline";
                    _AFRProgressSpinner.Hidden = true; _NoImageView.Hidden = false;
                    // A failed notice download withdraws any consent given in the disclaimer.
                    _NOA_Continue = false;
                }
                else
                {
                    _AFRMsgTest.StringValue = "The notice of assessment is retrieved successfully. Press Close to manage the retrieved data.";
                    _progressState = "DONE";
                    _AFRProgressSpinner.Hidden = true; _OKimageView.Hidden = false;
                }
            };

            bgw.DoWork += delegate(object sender3, DoWorkEventArgs e3)
            {
                try
                {
                    _progressState = "";
                    // When offline, no fetch runs; completion then shows "Internal error: No
                    // internet connection. Your computer seems to be offline" with the failure
                    // icon.
                    if (!isOnline)
                    {
                        _progressState = "ERROR";
                        _NOA_Continue = false;
                        return;
                    }
                    Task process = Task.Run(async () =>
                    {
                        try
                        {
                            
                            await TDDEngine.GetNOAData(bgw, false, true, SIN, mainThread);
                        }
                        catch (Exception)
                        {
                            _progressState = "ERROR";

                        }
                    });
                    process.Wait();
                }
                catch (Exception)
                {
                }
            };
            bgw.ProgressChanged += delegate(object sender4, ProgressChangedEventArgs e4)
            {
                _AFRMsgTest.StringValue = e4.UserState.ToString();
                // Unlike the tax data path, this is plain "ERROR", so completion replaces the
                // shown text with "Internal error".
                if (e4.ProgressPercentage == 10)
                    _progressState = "ERROR";
            };

            bgw.RunWorkerAsync();
            _AFRProgressSpinner.StartAnimation(this);
            _AFRCloseBnt.Enabled = false;
            NSApplication.SharedApplication.BeginSheet(_AFRProgressPanel, _parentWindow);
            NSApplication.SharedApplication.RunModalForWindow(_AFRProgressPanel);
        }

        /// <summary>
        /// Colours the whole title; blue marks the item being previewed and black the others.
        /// </summary>
        private NSMutableAttributedString AttributedTitle(NSButton checkBox, NSColor color)
        {
            string title = checkBox.Title;
            var newString = new NSMutableAttributedString(title);
            NSRange range = new NSRange(0, title.Length);
            newString.AddAttribute(NSStringAttributeKey.ForegroundColor, color, range);
            return newString;
        }

        /// <summary>
        /// Y position for the next new checkbox, starting at 255 and dropping by 20 for each one;
        /// ids count up from 0.
        /// </summary>
        int _nextPos = 255;
        int _nextId = 0;
        /// <summary>
        /// Rebuilds the item list. Only the first element's data_rep is previewed, so an empty
        /// array throws. PreviewTaxData raises NewDataItem once per item, and the handler creates
        /// the matching checkbox.
        /// </summary>
        private void FillData(TaxPayerData[] dataArray)
        {
             _nextPos = 255;
             _nextId = 0;

            // Subviews yields an array, so removing the old checkboxes inside the loop does not
            // disturb the enumeration.
            foreach (var subv in _bgListView.Subviews)
            {
                if (subv is NSButton)
                    subv.RemoveFromSuperview();
            }

            // Subscribed only for the preview call and removed afterwards, so a later FillData
            // does not add a second handler.
            TDDPreview.NewDataItem += TDDPreview_NewDataItem;
            _taxListItems = TDDPreview.PreviewTaxData(dataArray[0].data_rep);

            // Grows the list view by 20 points per subview beyond 12: 15 subviews add (15 - 12) *
            // 20 = 60 to the height.
            if (_bgListView.Subviews.Length > 12)
            {
                float sum = (_bgListView.Subviews.Length - 12) * 20;
                _bgListView.Frame = new CGRect(_bgListView.Frame.X, _bgListView.Frame.Y, _bgListView.Frame.Width, _bgListView.Frame.Height + sum);
            }
            AdjustCheckedListItems();
            TDDPreview.NewDataItem -= TDDPreview_NewDataItem;
        }

        /// <summary>
        /// Restacks the checkboxes from the top: in AppKit's bottom-up coordinates each gets y =
        /// height - count * 20 - 35, so a 300-high view puts them at 265, 245, 225 and so on.
        /// </summary>
        private void AdjustCheckedListItems()
        {
            int count = 0;
            float lastY = 0;
            foreach (var subv in _bgListView.Subviews)
            {
                if (subv is NSButton)
                {
                    lastY = (float)(_bgListView.Frame.Height - (count * 20) - 35);
                    subv.Frame = new CGRect(subv.Frame.X, lastY, subv.Frame.Width, subv.Frame.Height);
                    count++;
                }
            }
            // Only the first checkbox is checked and previewed; with no checkbox left, nothing is
            // previewed and the buttons keep their state.
            foreach (var subv in _bgListView.Subviews)
            {
                if (subv is NSButton)
                {
                    (subv as NSButton).State = NSCellStateValue.On;
                    (subv as NSButton).AttributedTitle = AttributedTitle(subv as NSButton, NSColor.Blue);
                    PreviewItem((int)subv.Tag);
                    _printBnt.Enabled = _addItemsBnt.Enabled = _selectAllCheckBox.Enabled = true;
                    break;
                }
            }
        }
        
        /// <summary>
        /// Handler for NewDataItem. The id returned through the out parameter is the same number
        /// stored in Tag, which PreviewItem and AddSelectedItems use to find the item in
        /// _taxListItems.
        /// </summary>
        void TDDPreview_NewDataItem(string title, out int id)
        {
            CGRect frame = new CGRect(10, _nextPos, 400, 20);
            NSButton checkBox = new NSButton(frame);
            checkBox.SetButtonType(NSButtonType.Switch);
            checkBox.Title = title;
            checkBox.StringValue = title;
            checkBox.Enabled = true;
            checkBox.State = NSCellStateValue.Off;
            checkBox.Tag = _nextId;
            id = _nextId;
            // The click previews first and colours the title blue afterwards, because PreviewItem
            // resets every title to black.
            checkBox.Activated += delegate
            {
                PreviewItem((int)checkBox.Tag);
                checkBox.AttributedTitle = AttributedTitle(checkBox, NSColor.Blue);
            };
            _bgListView.AddSubview(checkBox);
            _nextPos -= 20; _nextId++;
        }

        /// <summary>
        /// Replaces the preview with the formatted text of one item and resets all titles to black;
        /// an id missing from _taxListItems throws.
        /// </summary>
        private void PreviewItem(int idx)
        {
           string t5format = TDDPreview.PreviewItem(_taxListItems[idx]);
           NSData d = NSData.FromString(t5format);
           NSDictionary dict; 
           NSAttributedString a = new NSAttributedString(d, new NSUrl("/"), out dict);
           _previewTextView.TextStorage.SetString(new NSAttributedString(""));
           _previewTextView.InsertText(a);

            foreach (var subv in _bgListView.Subviews)
            {
                if (subv is NSButton)
                {
                      (subv as NSButton).AttributedTitle = AttributedTitle(subv as NSButton, NSColor.Black);
                }
            }
        }

        /// <summary>
        /// Merges the checked items into the return after an OK/Cancel warning that existing data
        /// is not replaced. With nothing checked, it only shows an error.
        /// </summary>
        [Action("AddSelectedItems:")]
        void AddSelectedItems(NSObject sender)
        {
            List<int> toremove = new List<int>();
            TaxEngineManager engine = TaxApplication.CurrentEngineManager;

            int _selected=0;foreach (var subv in _bgListView.Subviews)
                {
                    if (subv is NSButton && (subv as NSButton).State == NSCellStateValue.On)
                        _selected++;
                }

            // Any form language other than English gets the French text.
            bool isEnlgish = (TaxApplication.taxFormLanguage == TaxFormLanguage.English);
            bool isQuebec = engine.ProvSymbol.Equals("QC");

            if (_selected == 0)
            {
                Utilities.ShowMessage(_parentWindow, isEnlgish ? "Please tick one or more items before pressing the button." : "S'il vous plaît cocher un ou plusieurs éléments avant d'appuyer sur le bouton.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                DialogResult dialogRes = Utilities.ShowMessage(_parentWindow, isEnlgish ? "Please note that the selected tax data will be added to the return and will NOT replace or update existing data. Please ensure that the same tax data is not added more than one time." : "S'il vous plaît noter que les données fiscales sélectionnés seront ajoutés à la déclaration et ne remplaceront pas ou mettre à jour les données existantes. S'il vous plaît assurez-vous que les mêmes données d'impôt ne sont pas ajoutés plus d'une fois.", "", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
                if (dialogRes == DialogResult.Cancel)
                    return;

                TDDMerge merge = new TDDMerge(engine);
                bool isT5008ToUpdate = false;
                bool isT4AToUpdate = false;
                string _failedItems = "";
                bool _loadLogs = false;
                bool _clientInfo = false;
                try
                {
                    // Engine processing is held off during the merges; the finally block resumes
                    // it and refreshes tables even if a merge throws. Items merged before the
                    // exception are already in toremove and leave the list.
                    engine.SuspendProcessing(true);

                    foreach (var subv in _bgListView.Subviews)
                    {
                        if (!(subv is NSButton) || (subv as NSButton).State == NSCellStateValue.Off)
                            continue;
                        int idx = (int)(subv as NSButton).Tag;
                        // Client info and log rows are never merged; they only set flags for the
                        // closing message.
                        if (_taxListItems[idx].type == TaxRowType.ClientInfo)
                        {
                            _clientInfo = true;
                            continue;
                        }
                        else if (_taxListItems[idx].type == TaxRowType.LoadLogs)
                        {
                            _loadLogs = true;
                            continue;
                        }
                        string error = "";
                        // Items that cannot merge append their error text and stay in the list
                        // with their checkbox.
                        if (merge.CanMergeItem(_taxListItems[idx], out error) == false)
                            _failedItems += error;
                        else
                        {
                            toremove.Add(idx);
                            merge.MergeItem(_taxListItems[idx]);
                            // The flags only go from false to true, so one matching item among
                            // many is enough.
                            if (isT5008ToUpdate == false)
                            {
                                isT5008ToUpdate = ((_taxListItems[idx].type == TaxRowType.T5008) || (_taxListItems[idx].type == TaxRowType.T3) || (_taxListItems[idx].type == TaxRowType.T5));
                            }
                            if (isT4AToUpdate == false)
                            {
                                isT4AToUpdate = (_taxListItems[idx].type == TaxRowType.T4A);
                            }
                        }
                    }
                }
                catch (Exception) { }
                finally
                {
                    engine.ResumeProcessing();
                    // Only one table is refreshed here, by precedence: merging a T4A and a T5
                    // together refreshes "T5008" only, because T5 sets the first flag.
                    if (isT5008ToUpdate)
                        engine.RefreshTable("T5008");
                    else if (isT4AToUpdate)
                        engine.RefreshTable("UserT4A");
                    else
                        engine.RefreshTable("UserIncome");
                    // For Quebec, each still-checked row also refreshes the table for its type,
                    // including rows that did not merge; a type checked twice is refreshed twice.
                    if (isQuebec)
                    {
                        foreach (var subv in _bgListView.Subviews)
                        {
                            if (!(subv is NSButton) || (subv as NSButton).State == NSCellStateValue.Off)
                                continue;
                            int idx = (int)(subv as NSButton).Tag;
                            switch (_taxListItems[idx].type)
                            {
                                case TaxRowType.T4:
                                    engine.RefreshTable("T4");
                                    break;
                                case TaxRowType.T4E:
                                    engine.RefreshTable("UserT4E");
                                    break;
                                case TaxRowType.T3:
                                    engine.RefreshTable("UserT3");
                                    break;
                                case TaxRowType.T4A:
                                    engine.RefreshTable("UserT4A");
                                    break;
                                case TaxRowType.T4AP:
                                    engine.RefreshTable("UserT4AP");
                                    break;
                                case TaxRowType.T4RIF:
                                    engine.RefreshTable("UserT4RIF");
                                    break;
                                case TaxRowType.T4RSP:
                                    engine.RefreshTable("UserT4RSP");
                                    break;
                                case TaxRowType.T5:
                                    engine.RefreshTable("T5");
                                    break;
                                case TaxRowType.T5007:
                                    engine.RefreshTable("UserT5007");
                                    break;
                            }
                        }
                    }
                }
                // Each merged id loses both its checkbox and its dictionary entry, so it cannot be
                // added again from this list.
                for (var i = toremove.Count - 1; i >= 0; i--)
                {
                    foreach (var subv in _bgListView.Subviews)
                    {
                        if (subv is NSButton && (subv as NSButton).Tag == toremove[i])
                        {
                            subv.RemoveFromSuperview();
                            break;
                        }
                    }   
                    _taxListItems.Remove(toremove[i]);
                }
                // Restacks the remaining checkboxes and checks and previews the first.
                AdjustCheckedListItems();
                if (_taxListItems.Count == 0)
                {
                    _previewTextView.Value = "";
                    _addItemsBnt.Enabled = _selectAllCheckBox.Enabled = false;
                }
                // The closing note joins up to three parts: the list of unmerged items, the log
                // note and the client info note.
                if (_failedItems.Length > 0 | _loadLogs | _clientInfo)
                {
                    string str = "";
                    if (_failedItems.Length > 0)
                        str = (isEnlgish ? "The following items are not added by the software. Please review their content and, if applicable, add the data manually to the return:\n" : "Les éléments suivants ne sont pas ajoutés par le logiciel. S'il vous plaît examiner leur contenu et, le cas échéant, ajouter les données manuellement à la déclaration:\n") + _failedItems + "\n\n";
                    if (_loadLogs)
                        str += (isEnlgish ? "The items in the log are not added. They are either not needed to prepare and file a return or not supported. Please refer to the CRA T slip instructions on the CRA web site to learn how to handle the values of those boxes.\n\n" : "Les éléments dans le journal ne sont pas ajoutés. Ils sont soit non nécessaire pour préparer et produire une déclaration ou non pris en charge. S'il vous plaît se référer aux instructions des feuillets sur le site Web de l'ARC pour apprendre comment gérer les valeurs de ces cases.\n\n");
                    if (_clientInfo)
                        str += (isEnlgish ? "The client data information cannot be added to the return. Please review the content and, if applicable, apply the information to the return." : "Les informations de données du client ne peut pas être ajouté à la déclaration. S'il vous plaît examiner le contenu et, le cas échéant, ajouter les informations à la déclaration.");
                    Utilities.ShowMessage(_parentWindow, str, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Marks the run as failed and asks the worker to stop; the progress sheet stays open until
        /// Close, with the failure icon and consent cleared.
        /// </summary>
        [Action("CancelPressed:")]
        void CancelPressed(NSObject sender)
        {
            _AFRProgressSpinner.StopAnimation(this);
            _progressState = "ERROR";
            bgw.CancelAsync();
            _AFRMsgTest.StringValue = "The operation is canceled. Press close to continue.";
            _AFRCloseBnt.Enabled = true;
            _AFRCancelBnt.Enabled = false;
            _AFRProgressSpinner.Hidden = true;
            _NoImageView.Hidden = false;
            _NOA_Continue = false;
        }

        /// <summary>
        /// Loads results only when the run ended in "DONE"; any other state just closes the
        /// progress sheet. StopModal ends the modal loop begun in StartTDD2 or StartNOA2.
        /// </summary>
        [Action("ClosePressed:")]
        void ClosePressed(NSObject sender)
        {
            if (_progressState.Equals("DONE"))
            {
                if (IsTDD)
                    FillData(TDDEngine.TDDData);
                else
                {
                    // The bundle's Contents folder is the base URL for the notice HTML, so
                    // relative resource paths in it resolve inside the app; the true argument
                    // marks the URL as a directory.
                    String resourcePath = Path.Combine(NSBundle.MainBundle.BundlePath, "Contents/");
                    _NOAWebView.MainFrame.LoadHtmlString(TDDEngine.NOAHtmlContent, new NSUrl(resourcePath, true));
                    _NOAWebView.MainFrame.Reload();
                    _NOAWebView.NeedsDisplay = true;
                }
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_AFRProgressPanel);
            _AFRProgressPanel.OrderOut(sender);
        }

        [Action("StartNOA:")]
        void StartNOA(NSObject sender)
        {
            _NOAWebView.NeedsDisplay = true;
        }

        /// <summary>
        /// Switches to tax data mode and shows that disclaimer; OK then starts StartTDD2.
        /// </summary>
        [Action("StartTDD:")]
        void StartTDD(NSObject sender)
        {
            IsTDD = true;
            _usingREFILEExclusions = false;
            NSData d = NSData.FromString(TDD_NOA_MSGS.Netfile_TDD_MSG);
            NSDictionary dict;
            NSAttributedString a = new NSAttributedString(d, new NSUrl("/"), out dict);
            _disclaimerTextView.InsertText(a);
            _disclaimerTextView.ScrollPoint(new CGPoint(0, 0));
            NSApplication.SharedApplication.BeginSheet(_disclaimerPanel, _parentWindow);
            NSApplication.SharedApplication.RunModalForWindow(_disclaimerPanel);
        }

        /// <summary>
        /// The disclaimer sheet is closed before the download starts, because the download opens
        /// its own progress sheet on the same parent window.
        /// </summary>
        [Action("DisclaimerOK:")]
        void DisclaimerOK(NSObject sender)
        {
            _NOA_Continue = true;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_disclaimerPanel);
            _disclaimerPanel.OrderOut(sender);

            if (_usingREFILEExclusions)
                return;
            if (IsTDD)
                StartTDD2();
            else
                StartNOA2();
        }

        /// <summary>
        /// Closes the sheet with consent cleared; no download starts.
        /// </summary>
        [Action("DisclaimerCancel:")]
        void DisclaimerCancel(NSObject sender)
        {
            _NOA_Continue = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(_disclaimerPanel);
            _disclaimerPanel.OrderOut(sender);
        }

        /// <summary>
        /// Copies the select-all box's state to every checkbox; the preview is left as it is.
        /// </summary>
        [Action("SelectAllChecked:")]
        void SelectAllChecked(NSObject sender)
        {
            foreach (var subv in _bgListView.Subviews)
            {
                if (subv is NSButton)
                    (subv as NSButton).State = _selectAllCheckBox.State;
            }
        }

        /// <summary>
        /// Writes the notice HTML to a file the user picks, starting in TaxFileSaveDir when that
        /// folder exists. A result of 1 is the panel's OK response. A name such as "notice" becomes
        /// "notice.html". Any existing file is deleted first, and write errors are swallowed
        /// without a message.
        /// </summary>
        [Action("SaveAsHTML:")]
        void SaveAsHTML(NSObject sender)
        {
            NSSavePanel d = NSSavePanel.SavePanel;
            d.FloatingPanel = true;
            d.AllowedFileTypes = new string[] { "html" };
            String foldername = ApplicationStorage.TaxFileSaveDir;
            try
            {
                if (foldername != null && Directory.Exists(foldername))
                    d.DirectoryUrl = new NSUrl(foldername);
            }
            catch (Exception)
            {
            }
            if (d.RunModal() == (System.nint)1)
            {
                String filename = d.Url.Path;
                if (filename != null && filename.Length > 0)
                {
                    if (!filename.EndsWith("html"))
                    {
                        filename += ".html";
                    }
                    try
                    {
                        if (File.Exists(filename))
                        {
                            File.Delete(filename);
                        }
                        File.WriteAllText(filename, TDDEngine.NOAHtmlContent);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Prints the preview text view on a 576 by 792 point page with 10 point margins, scaled to
        /// fit one page in both directions.
        /// </summary>
        [Action("PrintThePreview:")]
        void PrintThePreview(NSObject sender)
        {
            NSPrintOperation operation = NSPrintOperation.FromView(_previewTextView);
            operation.PrintInfo.PaperSize = new CGSize(576, 792);
            operation.PrintInfo.HorizontalPagination = NSPrintingPaginationMode.Fit;
            operation.PrintInfo.VerticalPagination = NSPrintingPaginationMode.Fit;
            operation.PrintInfo.TopMargin = 10;
            operation.PrintInfo.RightMargin = 10;
            operation.PrintInfo.BottomMargin = 10;
            operation.PrintInfo.LeftMargin = 10;
            operation.PrintInfo.ScalingFactor = 1;
            operation.RunOperation();
        }

        /// <summary>
        /// Prints the web view's document view, which holds the loaded notice HTML.
        /// </summary>
        [Action("PrintNOA:")]
        void PrintNOA(NSObject sender)
        {
            _NOAWebView.MainFrame.FrameView.DocumentView.Print(this);
        }

    }
}
