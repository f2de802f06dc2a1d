/*
 * Edits a second income line in a sheet. It splits one entered amount into a portion carried into
 * the line total and a remainder, then writes the parts back to the tax engine. Init fills the
 * fields from stored data and shows Line01 net of the stored L105_T part. Edits to textBoxL105_2
 * trigger ComputeClaim, which derives textBoxL105_1, textBoxL205T and the total. OKClicked adds
 * L205T back into Line01, stores every field, and rejects recoveries larger than the total by
 * leaving the sheet open.
 */
using System;
using ZenleRex.TaxEngine;

using Foundation;
using AppKit;

namespace ElbeNor
{
    public partial class T1Line130 : NSWindowController
    {
        /// <summary>
        /// Fetched fresh on each access instead of being cached.
        /// </summary>
        TaxEngineManager taxEngine
        {
            get
            {
                return TaxApplication.CurrentEngineManager;
            }
        }

        public T1Line130(IntPtr handle) : base(handle)
        {
        }
        public T1Line130() : base("T1Line130")
        {
        }

        /// <summary>
        /// Init needs the connected outlets, so it runs after base.AwakeFromNib.
        /// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            Init();
        }

        void Init()
        {
            int amt130 = taxEngine.GetInt("UserSchedule11", "Line6_1");
            int amt11 = taxEngine.GetInt("UserSchedule11", "Line3_1");

            if (amt130 == 0 && amt11 == 0)
            {
                textBoxL105_2.StringValue = "";
            }
            // Shows Line01 minus the stored L105_T; OKClicked adds textBoxL205T back before
            // saving. For example, stored 2000 with L105_T of 300 displays 1700, and on OK 1700 +
            // 300 = 2000 is stored again.
            fromT4AVal.StringValue = AdditionInfo.AmountToString(taxEngine.GetValue("UserT1Line130", "Line01") - taxEngine.GetValue("UserT1Line130", "L105_T"));
            fromT3Val.StringValue = taxEngine.GetData("UserT1Line130", "Line02").ToString();
            fromT4RIF.StringValue = taxEngine.GetData("UserT1Line130", "Line03").ToString();
            fromRecovery.StringValue = taxEngine.GetData("UserT1Line130", "L6811").ToString();
            fromOtherProp.StringValue = taxEngine.GetData("UserT1Line130", "L6810").ToString();
           
            fromOther.StringValue = taxEngine.GetData("UserT1Line130", "Line04").ToString();
            textBoxL105.StringValue = taxEngine.GetData("UserT1Line130", "L105").ToString();
            textBoxL105_1.StringValue = taxEngine.GetData("UserT1Line130", "L105_1").ToString();
            textBoxL105_2.StringValue = taxEngine.GetData("UserT1Line130", "L105_2").ToString();
            textBoxL205T.StringValue = taxEngine.GetData("UserT1Line130", "L105_T").ToString();
            // Only textBoxL105_2 recomputes on edit, and Init does not call ComputeClaim, so
            // totalVal stays as loaded until the first edit or OK.
            textBoxL105_2.Changed += delegate
            {
                ComputeClaim(textBoxL105_2);
            };
        }
        /// <summary>
        /// Blocks in RunModalForWindow until StopModal is called from CancelClicked or OKClicked.
        /// </summary>
        public void ShowModal(NSWindow NewParent)
        {
            NSApplication.SharedApplication.BeginSheet(this.Window, NewParent);
            NSApplication.SharedApplication.RunModalForWindow(this.Window);
        }

        /// <summary>
        /// The argument is only used to blank a field whose text does not parse; every derived
        /// value is rebuilt from the field texts each time. Exceptions are swallowed.
        /// </summary>
        void ComputeClaim(NSTextField txt)
        {
            double total = 0, val = 0, exp = 0;
            try
            {
                if (txt != null && txt.StringValue.Length > 0)
                {
                    total = 0;
                    if (!double.TryParse(txt.StringValue, out total))
                        txt.StringValue = "";
                }

                if (textBoxL105.StringValue.Length > 0)
                    total = AdditionInfo.ConvertToDouble(textBoxL105.StringValue);
                if (textBoxL105_1.StringValue.Length > 0)
                    val = AdditionInfo.ConvertToDouble(textBoxL105_1.StringValue);
                if (textBoxL105_2.StringValue.Length > 0)
                    exp = AdditionInfo.ConvertToDouble(textBoxL105_2.StringValue);
                // Splits L105 by the amount in L105_2. With L105 1000 and L105_2 300: L105_1 = 700
                // and L205T = 300. With L105_2 1500: 1000 - 1500 is clamped to 0, so L105_1 = 0
                // and L205T = 1000.
                val = total - exp;
                if (val < 0)
                    val = 0;
                textBoxL105_1.StringValue = AdditionInfo.AmountToString(val);
                total = total - val;
                if (total < 0)
                    total = 0;
                val = 0;
                textBoxL205T.StringValue = AdditionInfo.AmountToString(total);

                // The total starts from the L205T part and adds the other sources; the two
                // recovery fields are not included.
                if (this.fromT4AVal.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT4AVal.StringValue);
                if (this.fromT3Val.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT3Val.StringValue);
                if(this.fromT4RIF.StringValue.Length > 0)
                    total += AdditionInfo.ConvertToDouble(this.fromT4RIF.StringValue);
                if (fromOther.StringValue.Length > 0)
                {
                    val = AdditionInfo.ConvertToDouble(fromOther.StringValue);
                    total += val;
                }
                totalVal.StringValue = total.ToString();
                // A whole number such as 1200 prints without a decimal point, so ".0" is appended.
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
        /// Closes the sheet without writing anything to the engine.
        /// </summary>
        partial void CancelClicked(Foundation.NSObject sender)
        {
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        /// <summary>
        /// Recomputes first so the derived fields and the total reflect the current inputs.
        /// </summary>
        partial void OKClicked(Foundation.NSObject sender)
        {
            double total = 0;
            try
            {
                ComputeClaim(null);
                total = 0;
                taxEngine.SuspendProcessing(true);
                // Line01 is stored gross (displayed net plus L205T), which undoes the subtraction
                // made in Init.
                if (fromT4AVal.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT4AVal.StringValue);
                    if (textBoxL205T.StringValue.Length > 0)
                        total += AdditionInfo.ConvertToDouble(textBoxL205T.StringValue);
                    taxEngine.SetData("UserT1Line130", "Line01", 0, total);
                }
                if (fromT3Val.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT3Val.StringValue);
                    taxEngine.SetData("UserT1Line130", "Line02", 0, total);
                }
                if (fromT4RIF.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(fromT4RIF.StringValue);
                    taxEngine.SetData("UserT1Line130", "Line03", 0, total);
                }
                // Processing resumes here, so the fields written after this point are stored
                // unsuspended; unlike the fields above, these are written even when blank, as
                // zero.
                taxEngine.ResumeProcessing();
                total = 0;
                if (textBoxL105_2.StringValue.Length > 0)
                    total = AdditionInfo.ConvertToDouble(textBoxL105_2.StringValue);
                taxEngine.SetData("UserT1Line130", "L105_2", 0, total);
                total = 0;
                if(fromRecovery.StringValue.Length > 0)
                    total = AdditionInfo.ConvertToDouble(fromRecovery.StringValue);
                taxEngine.SetData("UserT1Line130", "L6811", 0, total);
                total = 0;
                if (fromOtherProp.StringValue.Length > 0)
                    total = AdditionInfo.ConvertToDouble(fromOtherProp.StringValue);
                taxEngine.SetData("UserT1Line130", "L6810", 0, total);

                if (totalVal.StringValue.Length > 0)
                {
                    total = AdditionInfo.ConvertToDouble(totalVal.StringValue);
                    taxEngine.SetData("UserIncome", "Line130", 0, total);
                }

                // If the recovery amounts exceed the total, an error is shown and the method
                // returns before StopModal. All values have already been written, but the sheet
                // stays open for correction.
                double totalRecovery = 0;
                if (fromRecovery.StringValue.Length > 0)
                    totalRecovery += AdditionInfo.ConvertToDouble(fromRecovery.StringValue);
                if (fromOtherProp.StringValue.Length > 0)
                    totalRecovery += AdditionInfo.ConvertToDouble(fromOtherProp.StringValue);
                if (!(totalRecovery == 0))
                {
                    if (totalRecovery > total)
                    {
                        Utilities.ShowMessage(this.Window, TaxEngineNLS.ErrorMessage1(MSGID.MSGID_RECOVERY_EXCEEDS_INCOME, Convert.ToString(total)), "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                taxEngine.ResumeProcessing();
                Utilities.ShowMessage(this.Window, ex.Message, "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(this.Window);
            this.Window.OrderOut(sender);
        }

        /// <summary>
        /// Replaces fromOther with the total from the detail list only when that sheet returns
        /// true; OKClicked's recompute then includes it in the total.
        /// </summary>
        partial void OtherIncomeClicked(Foundation.NSObject sender)
        {
            EditAmountList eg = new EditAmountList("L130Details", true);
            eg.Window.Title = "Other income";
            if (eg.ShowModal(this.Window))
            {
                fromOther.StringValue = AdditionInfo.AmountToString(eg.Total);
            }
        }
    }
}
