/*
 * Edits one fraction that the P479 form stores as three fields: a choice code in Line40MB1, a
 * value in Line40MB0 and a flag in Line40MBS. Init maps the stored code back to one of two radio
 * cells or to the text field. A Changed handler turns both radios off once the text no longer
 * matches their preset values. The radio actions write "1.0" or "0.0" into the text. okClicked
 * checks that the text lies between 0 and 1, then writes all three fields and closes the sheet.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using AppKit;
using Foundation;
using Drawing = System.Drawing;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register("MBL6130Info")]
    public class MBL6130Info : NSWindowController
    {
        #region Constructors

        // Called when created from unmanaged code
        public MBL6130Info(nint handle) : base(handle)
        {
        }
        private TaxEngineManager taxEngine
        {
            get
            { return TaxApplication.CurrentEngineManager; }
        }
        // Call to load from the XIB/NIB file
        public MBL6130Info() : base("MBL6130Info")
        {
        }
        // Shared initialization code
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }
		[Outlet]
        NSButtonCell mbFullYear { get; set; }
		[Outlet]
        NSButtonCell notMb { get; set; }
		[Outlet]
        NSTextField percText { get; set; }
        #endregion

        #region Actions
        [Action("cancelClicked:")]
        private void cancelClicked(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }

        [Action("okClicked:")]
        private void okClicked(NSObject sender)
        {
            // Non-empty text must convert to a value from 0 to 1. "0.5" passes, while "1.5" shows
            // an error and returns before StopModal, so the sheet stays open for correction.
            double dTest = 0.0;
            if (percText.StringValue.Length != 0)
            {
                dTest = AdditionInfo.ConvertToDouble(percText.StringValue);
                if (dTest < 0.0 || dTest > 1.0)
                {
                    Utilities.ShowMessage(Window, TaxEngineNLS.ErrorMessage2(MSGID.EXC_FieldValue, "0", "1.0"), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
            }
            // The flag is set to "Y" first. Only the last branch, where no radio is on and the
            // text is empty, clears it again.
            taxEngine.SetData("P479", "Line40MBS", "Y");
            // notMb is tested first, so it wins if both cells read as on. Code "1" goes with value
            // 1.0, code "2" goes with 0.0, and a typed value gets an empty code.
            if ((long)notMb.State == 1)
            {
                taxEngine.SetData("P479", "Line40MB1", "1");
                taxEngine.SetData("P479", "Line40MB0", 1.0);
            }
            else if ((long)mbFullYear.State == 1)
            {
                taxEngine.SetData("P479", "Line40MB1", "2");
                taxEngine.SetData("P479", "Line40MB0", 0.0);
            }
            else if (percText.StringValue.Length > 0)
            {
                taxEngine.SetData("P479", "Line40MB1", "");
                taxEngine.SetData("P479", "Line40MB0", AdditionInfo.ConvertToDouble(percText.StringValue));
            }
            else
            {
                // When nothing is chosen or typed, the value falls back to 1.0, as in the notMb
                // case, but the code and the flag are left empty.
                taxEngine.SetData("P479", "Line40MB1", "");
                taxEngine.SetData("P479", "Line40MB0", 1.0);
                taxEngine.SetData("P479", "Line40MBS", "");
            }

            //close modal
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);   
        }

        [Action("radioChanged:")]
        private void radioChanged(NSObject sender)
        {
            // Writes the same value okClicked stores for this choice, so the text agrees with the
            // radio.
            if ((long)notMb.State == 1)
                percText.StringValue = "1.0";
        }
        [Action("radioFullChanged:")]
        private void radioFullChanged(NSObject sender)
        {
            if ((long)mbFullYear.State == 1)
                percText.StringValue = "0.0";
        }
        #endregion

        /// <summary>
        /// Each outlet is disposed and nulled only if it is set, so a repeated call does nothing.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (mbFullYear != null)
            {
                mbFullYear.Dispose();
                mbFullYear = null;
            }

            if (notMb != null)
            {
                notMb.Dispose();
                notMb = null;
            }

            if (percText != null)
            {
                percText.Dispose();
                percText = null;
            }
        }

        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        private void Init()
        {
            string mbs = "";
            string mb0 = ""; 

            // Both values are compared as strings below, so the stored value counts as the default
            // only if its text form is "1.0" or "1".
            mbs = taxEngine.GetData("P479", "Line40MB1").ToString();
            mb0 = taxEngine.GetData("P479", "Line40MB0").ToString();


            // The text starts blank. It is filled only when the code is neither "1" nor "2" and
            // the stored value is not the 1.0 default.
            percText.StringValue = "";

            if (mbs.Equals("1"))
                    notMb.State = NSCellStateValue.On;
            else if (mbs.Equals("2"))
                mbFullYear.State = NSCellStateValue.On;
            else if (!mb0.Equals("1.0") && !mb0.Equals("1"))
                    percText.StringValue = mb0;


            // Any text other than exactly "1.0" or "0.0" turns both radios off, which sends
            // okClicked to the typed-value branch. Init attaches this handler once each time the
            // nib loads.
            percText.Changed += (sender, e) =>
            {
				if (!percText.StringValue.Equals ("1.0") && !percText.StringValue.Equals ("0.0")) {
					notMb.State = 0;
					mbFullYear.State = 0;
				}
            };
        }
    }
}
