/*
 * Shows one income line as a sheet and lets the user edit it before writing the figures back to
 * the current tax engine. Init loads the saved amounts and the two T4A amounts, hooks Changed
 * handlers on the editable fields, and runs ComputeClaim once. ComputeClaim nets each T4A amount
 * against its expense (never below zero), adds every source field, and shows the total. OKClicked
 * recomputes, stores each non-empty field while engine processing is suspended, then resumes and
 * stores the total. CancelClicked closes the sheet without writing.
 */
using System;
using AppKit;
using Foundation;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	public partial class T1Line104 : NSWindowController
	{
		/// <summary>
		/// Reads TaxApplication.CurrentEngineManager on every access rather than caching it, so
		/// each call uses whichever engine is current at that moment.
		/// </summary>
		TaxEngineManager taxEngine
		{
			get
			{
				return TaxApplication.CurrentEngineManager;
			}
		}

		#region Constructors

		// Called when created from unmanaged code
		public T1Line104 (IntPtr handle) : base (handle)
		{
		}
		
		// Call to load from the XIB/NIB file
		public T1Line104 () : base ("T1Line104")
		{
		}
        #endregion

        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }

        /// <summary>
        /// BeginSheet attaches the window to the parent, and RunModalForWindow then blocks until
        /// CancelClicked or OKClicked calls StopModal.
        /// </summary>
        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        /// <summary>
        /// Runs from AwakeFromNib, so the outlets are already connected when the fields are filled.
        /// </summary>
        void Init()
        {
            fromT4Val.StringValue = taxEngine.GetData("UserT1Line104", "Line01").ToString();
            fromT4AVal.StringValue = taxEngine.GetData("UserT1Line104", "Line02").ToString();
            fromT4ps.StringValue = taxEngine.GetData("UserT1Line104", "Line03").ToString();
            fromT5.StringValue = taxEngine.GetData("UserT1Line104", "Line04").ToString();
            fromOther.StringValue = taxEngine.GetData("UserT1Line104", "Line05").ToString();
            grantExp.StringValue = taxEngine.GetData("UserT1Line104", "GrantExp").ToString();
            wlppExp.StringValue = taxEngine.GetData("UserT1Line104", "WLPPExp").ToString();

            // The two T4A amounts are read here but never written back by OKClicked; they only
            // feed the net figures in ComputeClaim.
            grant.StringValue = taxEngine.GetMultiValue("UserT4A", "Line104").ToString();
            wlpp.StringValue = taxEngine.GetMultiValue("UserT4A", "Line107").ToString();
            ClericAllow.StringValue = taxEngine.GetData("UserT1Line104", "Line06").ToString();
            foreign.StringValue = taxEngine.GetData("UserT1Line104", "Foreign").ToString();

            // Only these five fields recompute on each edit; the other source fields are picked up
            // on the next recompute or when OK is pressed.
            grantExp.Changed += delegate
            {
                ComputeClaim(grantExp);
            };
            wlppExp.Changed += delegate
            {
                ComputeClaim(wlppExp);
            };
            ClericAllow.Changed += delegate
            {
                ComputeClaim(ClericAllow);
            };
            foreign.Changed += delegate
            {
                ComputeClaim(foreign);
            };
            fromOther.Changed += delegate
            {
                ComputeClaim(fromOther);
            };
            // Null skips the single-field parse check and only fills the net and total fields, so
            // they are correct before any edit.
            ComputeClaim(null);
        }
        /// <summary>
        /// Recomputes every derived field from the current text of all inputs, so the result does
        /// not depend on which field changed; the argument is only used to blank that field if its
        /// text is not a number. Any exception is swallowed, leaving the derived fields as they
        /// were when it happened.
        /// </summary>
        void ComputeClaim(NSTextField txt)
        {
            double total = 0;
            try
            {
                if (txt != null && txt.StringValue.Length > 0)
                {
                    total = 0;
                    if (!double.TryParse(txt.StringValue, out total))
                        txt.StringValue = "";
                }
                // The parse result is discarded; the total is rebuilt from scratch below.
                total = 0;
                double amt, exp;
                amt = exp = 0;
                if (grant.StringValue.Length > 0)
                    amt = AdditionInfo.ConvertToDouble(grant.StringValue);
                if (grantExp.StringValue.Length > 0)
                    exp = AdditionInfo.ConvertToDouble(grantExp.StringValue);
                // Net cannot go negative: a grant of 500 with expenses of 700 gives -200, which is
                // clamped to 0.
                amt -= exp;
                if (amt < 0)
                    amt = 0;
                total += amt;
                // A whole number such as 300 prints as "300", so ".0" is appended to give "300.0";
                // a value like 300.5 is left as is.
                grantNet2.StringValue = amt.ToString();
                if (grantNet2.StringValue.IndexOf(".") == -1)
                {
                    grantNet2.StringValue += ".0";
                }
                // The same net value is shown in two fields, so both are updated together.
                grantNet.StringValue = grantNet2.StringValue;
                amt = exp = 0;
                if (wlpp.StringValue.Length > 0)
                    amt = AdditionInfo.ConvertToDouble(wlpp.StringValue);
                if (wlppExp.StringValue.Length > 0)
                    exp = AdditionInfo.ConvertToDouble(wlppExp.StringValue);
                amt -= exp;
                if (amt < 0)
                    amt = 0;
                total += amt;
                wlppNet2.StringValue = amt.ToString();
                if (wlppNet2.StringValue.IndexOf(".") == -1)
                {
                    wlppNet2.StringValue += ".0";
                }
                wlppNet.StringValue = wlppNet2.StringValue;
                // Empty fields are skipped, so a blank field counts as zero.
                if (this.fromT4Val.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT4Val.StringValue);
                if (this.fromT4AVal.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT4AVal.StringValue);
                if (this.fromT4ps.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT4ps.StringValue);
                if (this.fromT5.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT5.StringValue);
                if (fromOther.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(fromOther.StringValue);
                if (ClericAllow.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(ClericAllow.StringValue);
                if (foreign.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(foreign.StringValue);
                totalVal.StringValue = total.ToString();
                if (totalVal.StringValue.IndexOf(".") == -1)
                {
                    totalVal.StringValue += ".0";
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Closes the sheet in the reverse order from ShowModal and writes nothing, so the engine
        /// keeps its earlier values.
        /// </summary>
        partial void CancelClicked(Foundation.NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        /// <summary>
        /// Rebuilds the total first so the stored Line104 matches the current inputs and not the
        /// last keystroke.
        /// </summary>
        partial void OKClicked(Foundation.NSObject sender)
        {
            double total = 0;
            try
            {
                ComputeClaim(null);
                // Engine processing is held while the detail lines are written. Blank fields are
                // skipped, so the engine keeps whatever value it already had for those lines.
                taxEngine.SuspendProcessing(true);
                if (fromT4Val.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT4Val.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line01", 0, total);
                }
                if (fromT4AVal.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT4AVal.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line02", 0, total);
                }
                if (fromT4ps.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT4ps.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line03", 0, total);
                }
                if (fromT5.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT5.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line04", 0, total);
                }
                if (fromOther.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromOther.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line05", 0, total);
                }
                if (ClericAllow.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(ClericAllow.StringValue);
                    taxEngine.SetData("UserT1Line104", "Line06", 0, total);
                }
                if (grantExp.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(grantExp.StringValue);
                    taxEngine.SetData("UserT1Line104", "GrantExp", 0, total);
                }
                if (wlppExp.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(wlppExp.StringValue);
                    taxEngine.SetData("UserT1Line104", "WLPPExp", 0, total);
                }
                if (foreign.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(this.foreign.StringValue);
                    taxEngine.SetData("UserT1Line104", "Foreign", 0, total);
                }

                // Processing resumes before the summary total is written to UserIncome.
                taxEngine.ResumeProcessing();
                if (totalVal.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(totalVal.StringValue);
                    taxEngine.SetData("UserIncome", "Line104", 0, total);
                }
            }
            catch (Exception)
            {
                // Resumes processing so an error partway through the writes does not leave the
                // engine suspended; the sheet then closes as usual.
                taxEngine.ResumeProcessing();
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        /// <summary>
        /// Opens a second sheet listing the individual other-income amounts and, if it returns
        /// true, puts their total in fromOther. OKClicked recomputes with ComputeClaim(null), so
        /// that total is included when it is saved.
        /// </summary>
        partial void OtherEmplInc(NSObject sender)
        {
            EditAmountList eg = new EditAmountList("L104Details", true);
            eg.Window.Title = "Other income";
            if (eg.ShowModal(this.Window))
            {
                fromOther.StringValue = AdditionInfo.AmountToString(eg.Total);
            }
        }
    }
}
