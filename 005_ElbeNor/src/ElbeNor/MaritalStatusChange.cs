/*
 * Collects the details of a change in marital status. It stores them as Yes/No flags in the
 * engine's NETFILE table, and stores the spouse's date of death in UserInfo. MStatus selects the
 * layout: 'W' shows the widowed view with a checkbox, a date picker and an optional child-care
 * claim. Any other value shows the status-change view, and 'M' also hides the breakdown checkbox.
 * Init loads the saved flags into the controls when the nib wakes, the checkbox actions keep
 * dependent controls in step, and okClicked writes the flags for the shown layout before ending
 * the modal sheet.
 */
using System;
using AppKit;
using Foundation;
using Drawing = System.Drawing;
using ZenleRex;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;
using System.Data;

namespace ElbeNor
{
    [Register("MaritalStatusChange")]
    public class MaritalStatusChange : NSWindowController
    {
        /// <summary>
        /// Init reads this status code from AwakeFromNib, so it must be set through MStatus before
        /// the window first loads. Changing it afterwards does not swap the view that was already
        /// added.
        /// </summary>
        char _mStatus;
        #region Constructors

        // Called when created from unmanaged code
        public MaritalStatusChange(nint handle) : base(handle)
        {
        }
        private TaxEngineManager taxEngine
        {
            get
            { return TaxApplication.CurrentEngineManager; }
        }
        // Call to load from the XIB/NIB file
        public MaritalStatusChange() : base("MaritalStatusChange")
        {
        }
        // Shared initialization code
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }

		/// <summary>
		/// Becomes true as soon as any DependExp row has a non-null exp greater than zero, and is
		/// false for an empty table. The rows are scanned again on every read. The result decides
		/// whether the child-care claim checkbox is shown.
		/// </summary>
		bool HasChildCareExp
		{
			get
			{
				TaxEngineManager tEngine = TaxApplication.CurrentEngineManager;
				foreach (DataRow aRow in tEngine.DataCache.DependExp.Rows)
				{
					DependExpRow dRow = aRow as DependExpRow;
					if (!dRow.IsexpNull() && dRow.exp > 0)
					    return true;
				}
				return false;
			}
		}

		public char MStatus
		{
			get { return _mStatus; }
			set { _mStatus = value; } 
		}

        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        private void Init()
        {
            TaxEngineManager tEngine = TaxApplication.CurrentEngineManager;

            // 'W' adds only the widowed view, and every other code adds only the status-change
            // view.
            if (_mStatus == 'W')
            {
                this.contentView.AddSubview(this.widowedView);
                checkBoxWidow.State = tEngine.IsChecked("NETFILE", "L5522_2") ? NSCellStateValue.On : NSCellStateValue.Off;

                // The date and the claim checkbox are restored only when the widow flag was saved
                // as checked.
                if (checkBoxWidow.State == NSCellStateValue.On)
			    {
				    string str = tEngine.GetData("UserInfo", "SpouseDOD").ToString();
				    // okClicked stores SpouseDOD as an eight-character YYYYMMDD string. Characters
				    // 0–3 hold the year, 4–5 the month and 6–7 the day. A string of any other
				    // length leaves the picker at its nib default and the claim checkbox as it is.
				    if (str.Length == 8)
				    {
					    int nMonth = Convert.ToInt32 (str.Substring(4, 2));
					    int nDay = Convert.ToInt32 ( str.Substring(6, 2));
					    int nYear = Convert.ToInt32 ( str.Substring(0, 4));
                        dateOfDeath.DateValue = Utilities.DateTimeToNSDate(nYear, nMonth, nDay);

				        if (HasChildCareExp)
				        {
					        checkClaimChildExp.Hidden = false;
					        checkClaimChildExp.State = tEngine.IsChecked("UserT778", "WdwClm") ? NSCellStateValue.On : NSCellStateValue.Off;
				        }
				        else
				        {
					        checkClaimChildExp.Hidden = true;
					        checkClaimChildExp.State = NSCellStateValue.Off;
				        }
				    }
			    }
			    // The picker can be edited only while the widow box is ticked. CheckWidowed keeps
			    // this in step after load.
			    dateOfDeath.Enabled = (checkBoxWidow.State == NSCellStateValue.On);
            }
            else
            {
                this.contentView.AddSubview(this.statusChangeView);
                // For 'M', the breakdown controls are hidden and the confirmation comes from
                // L5522_4. Any other code reads the confirmation from L5522_5 and the breakdown
                // from L5522_b.
                if (_mStatus == 'M')
			    {
                    labelBreakdown.Hidden = true;
                    checkBoxBreakDown.Hidden = true;
				    checkBoxConfirm.State = tEngine.IsChecked("NETFILE", "L5522_4") ? NSCellStateValue.On : NSCellStateValue.Off;
			    }            
			    else
			    {
				    checkBoxConfirm.State = tEngine.IsChecked("NETFILE", "L5522_5") ? NSCellStateValue.On : NSCellStateValue.Off;
				    checkBoxBreakDown.State = tEngine.IsChecked("NETFILE", "L5522_b") ? NSCellStateValue.On : NSCellStateValue.Off;
			    }
            }
            // The label text is set for every status, even though it is hidden for 'M'. It ends
            // with the engine's tax-year string.
            labelBreakdown.StringValue = "of 90 days or more that included December 31, " + TaxEngineManager.TAX_YEARST;

        }
		[Outlet]
        NSButton checkBoxBreakDown { get; set; }
		[Outlet]
        NSButton checkBoxConfirm { get; set; }
		[Outlet]
        NSButton checkBoxWidow { get; set; }
		[Outlet]
        NSButton checkClaimChildExp { get; set; }
		[Outlet]
        NSView contentView { get; set; }
		[Outlet]
        NSDatePicker dateOfDeath { get; set; }
		[Outlet]
        NSTextField labelBreakdown { get; set; }
		[Outlet]
        NSView statusChangeView { get; set; }
		[Outlet]
        NSView widowedView { get; set; }
        #endregion

        #region Actions
        [Action("cancelClicked:")]
        private void cancelClicked(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }

		[Action("CheckWidowed:")]
		private void CheckWidowed(NSObject sender)
		{
			dateOfDeath.Enabled = (checkBoxWidow.State == NSCellStateValue.On);
			// Unticking the widow box hides the claim checkbox and also turns it off, so it cannot
			// stay on while hidden.
			if (checkBoxWidow.State == NSCellStateValue.On && HasChildCareExp)
			{
				checkClaimChildExp.Hidden = false;
			}
			else
			{
				checkClaimChildExp.Hidden = true;
				checkClaimChildExp.State = NSCellStateValue.Off;
			}
		}

		[Action("childCareClaim:")]
        private void childCareClaim(NSObject sender)
        {
			// This flag is written to the engine straight away rather than in okClicked, so
			// cancelling the sheet does not undo it.
			TaxApplication.CurrentEngineManager.SetData("UserT778", "WdwClm", 
                (checkClaimChildExp.State == NSCellStateValue.On || checkClaimChildExp.State == NSCellStateValue.On) ? "Yes" : "No");
        }

        [Action("okClicked:")]
        private void okClicked(NSObject sender)
        {            
            TaxEngineManager tEngine = TaxApplication.CurrentEngineManager;

            if (_mStatus == 'W') //widowed
            {
                // A widowed status always clears the breakdown flag.
                tEngine.SetData ("NETFILE", "L5522_b", "No");

                tEngine.SetData("NETFILE", "L5522_2", checkBoxWidow.State == NSCellStateValue.On ? "Yes" : "No");

                if (checkBoxWidow.State == NSCellStateValue.On)
			    {
				    // Only the year, month and day of dDeath are used below, to build the stored
				    // string.
				    DateTime dDeath = DateTime.SpecifyKind(Utilities.NsDateToDateTime(dateOfDeath.DateValue), DateTimeKind.Unspecified);

                    // L5522_3 is "Yes" only when the picked date comes before June 30 of TAX_YEAR,
                    // as NSDate compares them.
                    tEngine.SetData ("NETFILE", "L5522_3", 
                        dateOfDeath.DateValue.Compare(Utilities.DateTimeToNSDate(TaxEngineManager.TAX_YEAR, 6, 30)) == NSComparisonResult.Ascending ? "Yes" : "No" );

                    bool bGt183 = true;
                    tEngine.SetData("NETFILE", "L5522_5", bGt183 ? "Yes" : "No");


				    //Set UserInfo SpouseDOD (YYYYMMDD);
				    string dDod = Convert.ToString(dDeath.Year) 
					    + 	(( dDeath.Month < 10) ? "0" : "") + Convert.ToString(dDeath.Month) 
					    + 	(( dDeath.Day < 10) ? "0" : "")	+ Convert.ToString(dDeath.Day);

                    // dDod pads the month and day to two digits, so month 4 and day 7 become "04"
                    // and "07". This matches the YYYYMMDD layout that Init parses back.
                    tEngine.SetData("UserInfo", "SpouseDOD", 0, dDod);
                }
			    else
			    {
                    // Unticking the widow box clears the stored date of death, so Init will not
                    // restore a date later.
                    tEngine.SetData("NETFILE", "L5522_3", "No");
                    tEngine.SetData("UserInfo", "SpouseDOD", 0, "");
                }
            }
            else if (_mStatus == 'M') //married
            {
                tEngine.SetData("NETFILE", "L5522_b", "No");
                tEngine.SetData("NETFILE", "L5522_4", checkBoxConfirm.State == NSCellStateValue.On ? "Yes" : "No");
            }
		    else  //divorced or separated
            {
                tEngine.SetData("NETFILE", "L5522_5", checkBoxConfirm.State == NSCellStateValue.On ? "Yes" : "No");
                tEngine.SetData("NETFILE", "L5522_b", checkBoxBreakDown.State == NSCellStateValue.On ? "Yes" : "No");
            }

            // L5522_1 is "Yes" when either the widow checkbox or the confirm checkbox is ticked,
            // whichever layout was shown.
            tEngine.SetData("NETFILE", "L5522_1", 
                (checkBoxWidow.State == NSCellStateValue.On || checkBoxConfirm.State == NSCellStateValue.On) ? "Yes" : "No");

            //close modal
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }
        #endregion

        /// <summary>
        /// Each outlet, including the two swapped views, is disposed and nulled only if it is set.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (checkBoxBreakDown != null)
            {
                checkBoxBreakDown.Dispose();
                checkBoxBreakDown = null;
            }

            if (checkBoxConfirm != null)
            {
                checkBoxConfirm.Dispose();
                checkBoxConfirm = null;
            }

            if (checkBoxWidow != null)
            {
                checkBoxWidow.Dispose();
                checkBoxWidow = null;
            }

            if (checkClaimChildExp != null)
            {
                checkClaimChildExp.Dispose();
                checkClaimChildExp = null;
            }

            if (dateOfDeath != null)
            {
                dateOfDeath.Dispose();
                dateOfDeath = null;
            }

            if (statusChangeView != null)
            {
                statusChangeView.Dispose();
                statusChangeView = null;
            }

            if (labelBreakdown != null)
            {
                labelBreakdown.Dispose();
                labelBreakdown = null;
            }

            if (widowedView != null)
            {
                widowedView.Dispose();
                widowedView = null;
            }

            if (contentView != null)
            {
                contentView.Dispose();
                contentView = null;
            }
        }
    }
}
