/*
 * Edits eight amounts kept in the UserT1Line115 table, together with their total, which is stored
 * as Line115 of UserIncome. Init copies each stored line into its text field and attaches a
 * Changed handler to one field only, so the total label refreshes while that field is edited.
 * OKClicked recomputes the total and writes the eight amounts while engine processing is
 * suspended. It then resumes processing, writes the total and closes the sheet, whether or not the
 * writes succeed.
 */
using System;
using System.Data;
using AppKit;
using Foundation;
using Drawing = System.Drawing;
using ZenleRex;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
    [Register("T1Line115")]
    public class T1Line115 : NSWindowController
    {
        #region Constructors

        // Called when created from unmanaged code
        public T1Line115(nint handle) : base(handle)
        {
        }
        private TaxEngineManager taxEngine
        {
            get
            { return TaxApplication.CurrentEngineManager; }
        }
        // Call to load from the XIB/NIB file
        public T1Line115() : base("T1Line115")
        {
        }
        // Shared initialization code
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }
        private void Init()
        {
            // Line06 feeds fromOther and Line07 feeds fromForeign, which is not the order the
            // fields are declared in. OKClicked writes them back with the same mapping.
            fromT4Val.StringValue = taxEngine.GetData("UserT1Line115", "Line01").ToString();
            fromT4RIF.StringValue = taxEngine.GetData("UserT1Line115", "Line02").ToString();
            fromT5Val.StringValue = taxEngine.GetData("UserT1Line115", "Line03").ToString();
            fromT3.StringValue = taxEngine.GetData("UserT1Line115", "Line04").ToString();
            fromUsSecurity.StringValue = taxEngine.GetData("UserT1Line115", "Line05").ToString();
            fromUsSecurity50.StringValue = taxEngine.GetData("UserT1Line115", "Line05_1").ToString();
            fromForeign.StringValue = taxEngine.GetData("UserT1Line115", "Line07").ToString();
            fromOther.StringValue = taxEngine.GetData("UserT1Line115", "Line06").ToString();

            // Only this field recomputes the total as the user types. Edits to the other fields
            // reach totalVal only after this field changes or when OK is pressed.
            fromUsSecurity50.Changed += (sender, e) =>
            {
                ComputeClaim(fromUsSecurity50);
            };
        }

        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(Window);
        }

        /// <summary>
        /// Adds up every non-empty field through AdditionInfo.ConvertToDouble and shows the sum in
        /// totalVal. When txt is given and non-empty, its text is first checked with
        /// double.TryParse and blanked if it is not a number. The parsed value is then thrown away,
        /// because the additions below read that field again.
        /// </summary>
        private void ComputeClaim(NSTextField txt)
        {
            double dValue = 0.0;
            try
            {
                if (txt != null && txt.StringValue.Length != 0)
                {
                    dValue = 0.0;
                    if (!double.TryParse(txt.StringValue, out dValue))
                        txt.StringValue = "";
                    dValue = 0.0;
                }

                if (fromT4Val.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromT4Val.StringValue);
                if (fromT5Val.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromT5Val.StringValue);
                if (fromT4RIF.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromT4RIF.StringValue);
                if (fromT3.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromT3.StringValue);
                if (fromUsSecurity.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromUsSecurity.StringValue);
                if (fromUsSecurity50.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromUsSecurity50.StringValue);
                if (fromOther.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromOther.StringValue);
                if (fromForeign.StringValue.Length != 0)
                    dValue = dValue + AdditionInfo.ConvertToDouble(fromForeign.StringValue);

                // Fields of 1000 and 250 give 1250, whose text has no decimal point, so the check
                // below shows "1250.0". A sum like 12.5 is shown unchanged.
                totalVal.StringValue = dValue.ToString();

                if (totalVal.StringValue.IndexOf(".") == -1)
                    totalVal.StringValue = totalVal.StringValue + ".0";

            }
            catch (Exception ex)
            {
            }
        }

        #endregion
        #region Ouletsec
        [Outlet]
        NSTextField fromForeign { get; set; }
        [Outlet]
        NSTextField fromOther { get; set; }
        [Outlet]
        NSTextField fromT3 { get; set; }
        [Outlet]
        NSTextField fromT4RIF { get; set; }
        [Outlet]
        NSTextField fromT4Val { get; set; }
        [Outlet]
        NSTextField fromT5Val { get; set; }
        [Outlet]
        NSTextField fromUsSecurity { get; set; }
        [Outlet]
        NSTextField fromUsSecurity50 { get; set; }
        [Outlet]
        NSTextField totalVal { get; set; }
        #endregion

        #region Actions
        /// <summary>
        /// Closes the sheet without writing anything, so edits made in the fields are discarded.
        /// </summary>
        [Action("CancelClicked:")]
        private void CancelClicked(NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }

        [Action("OKClicked:")]
        private void OKClicked(NSObject sender)
        {
            double dValue = 0;
            try
            {
                // Passing null skips the parse check and only refreshes totalVal, so the Line115
                // written below reflects the fields as they stand now.
                ComputeClaim(null);

                // All eight line writes happen while processing is suspended, and ResumeProcessing
                // is called only after the last of them.
                taxEngine.SuspendProcessing(true);
                dValue = AdditionInfo.ConvertToDouble(fromT4Val.StringValue);
                taxEngine.SetData("UserT1Line115", "Line01", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromT4RIF.StringValue);
                taxEngine.SetData("UserT1Line115", "Line02", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromT5Val.StringValue);
                taxEngine.SetData("UserT1Line115", "Line03", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromT3.StringValue);
                taxEngine.SetData("UserT1Line115", "Line04", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromUsSecurity.StringValue);
                taxEngine.SetData("UserT1Line115", "Line05", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromUsSecurity50.StringValue);
                taxEngine.SetData("UserT1Line115", "Line05_1", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromOther.StringValue);
                taxEngine.SetData("UserT1Line115", "Line06", 0, dValue);

                dValue = AdditionInfo.ConvertToDouble(fromForeign.StringValue);
                taxEngine.SetData("UserT1Line115", "Line07", 0, dValue);

                taxEngine.ResumeProcessing();

                // The total is written after processing resumes, and only when its text is
                // non-empty.
                if (totalVal.StringValue.Length != 0)
                {
                    dValue = AdditionInfo.ConvertToDouble(totalVal.StringValue);
                    taxEngine.SetData("UserIncome", "Line115", 0, dValue);
                }

            }
            catch (Exception ex)
            {
                // If any conversion or write throws, processing is resumed here so the engine is
                // not left suspended. The remaining writes are skipped, and the sheet still closes
                // below.
                taxEngine.ResumeProcessing();
            }

            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            this.Window.OrderOut(sender);
        }
        #endregion

        void ReleaseDesignerOutlets()
        {
            if (fromForeign != null)
            {
                fromForeign.Dispose();
                fromForeign = null;
            }

            if (fromOther != null)
            {
                fromOther.Dispose();
                fromOther = null;
            }

            if (fromT3 != null)
            {
                fromT3.Dispose();
                fromT3 = null;
            }

            if (fromT4RIF != null)
            {
                fromT4RIF.Dispose();
                fromT4RIF = null;
            }

            if (fromT4Val != null)
            {
                fromT4Val.Dispose();
                fromT4Val = null;
            }

            if (fromT5Val != null)
            {
                fromT5Val.Dispose();
                fromT5Val = null;
            }

            if (fromUsSecurity != null)
            {
                fromUsSecurity.Dispose();
                fromUsSecurity = null;
            }

            if (fromUsSecurity50 != null)
            {
                fromUsSecurity50.Dispose();
                fromUsSecurity50 = null;
            }

            if (totalVal != null)
            {
                totalVal.Dispose();
                totalVal = null;
            }
        }
    }
}
