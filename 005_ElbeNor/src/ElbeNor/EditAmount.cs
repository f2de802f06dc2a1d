/*
 * A modal sheet that edits one description/amount pair and returns it as a dictionary shaped like
 * the list rows. ShowModal attaches the sheet to a parent window, fills the fields from the
 * starting values when any are given, and blocks in RunModalForWindow until OkClick or CancelClick
 * stops the modal loop. The caller reads DialogResult after ShowModal returns. It is true only
 * when OK was clicked with an amount that parsed, and in that case savedFields holds the new
 * description and the formatted amount text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AppKit;
using Foundation;

namespace ElbeNor
{
    public partial class EditAmount : NSWindowController
    {
        /// <summary>
        /// Returned by ShowModal and kept between calls on the same instance. A non-null starting
        /// value replaces it with a copy, and a successful OK replaces it with the new row.
        /// </summary>
        private NSMutableDictionary savedFields;
        // Called when created from unmanaged code
        public EditAmount(IntPtr handle) : base(handle) { }

        public EditAmount() : base("EditAmount") { }

        public bool DialogResult { get; set; }
        public NSMutableDictionary ShowModal(NSDictionary startingValues, NSWindow NewParent)
        {
            // The sheet is attached first; RunModalForWindow then returns only after a click
            // handler calls StopModal.
            NSApplication.SharedApplication.BeginSheet(Window, NewParent);
            if (startingValues != null)
            {
                savedFields = NSMutableDictionary.FromDictionary(startingValues);
                // The fields show the stored text, so an amount saved as ".25" appears that way.
                _descField.StringValue = startingValues[DetailedAmountViewController.DESC].ToString();
                _amountField.StringValue = startingValues[DetailedAmountViewController.AMOUNT].ToString();
            }
            else
            {
                _descLine.StringValue = string.Empty;
                _amountLine.StringValue = string.Empty;
            }
            NSApplication.SharedApplication.RunModalForWindow(Window);
            return savedFields;
        }

        partial void CancelClick(NSObject sender)
        {
            this.DialogResult = false;
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }

        partial void OkClick(NSObject sender)
        {
            // Reset first, so an empty or unparsable amount closes the sheet as not accepted.
            this.DialogResult = false;
            double val = 0.0;
            if (!string.IsNullOrEmpty(_amountField.StringValue))
            {
                // Spaces are removed. In French a comma is read as the decimal separator unless a
                // period is also present; other commas are removed, so "1 234,5" parses as 1234.5 in
                // French and "1,234.5" as 1234.5. The value is then rounded to two decimals by the
                // same "#.##" format the list uses.
                string amountText = _amountField.StringValue.Trim().Replace(" ", "");
                if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.French && !amountText.Contains("."))
                    amountText = amountText.Replace(",", ".");
                // NumberStyles.Float with the invariant culture accepts a leading sign and "." as
                // the decimal point.
                if(double.TryParse(amountText.Replace(",", ""), NumberStyles.Float, CultureInfo.InvariantCulture, out val))
                {
                    List<NSString> Objs = new List<NSString>() { new NSString(_descField.StringValue), new NSString($"{val:#.##}") };
                    savedFields = NSMutableDictionary.FromObjectsAndKeys(Objs.ToArray(), DetailedAmountViewController.Keys.ToArray());
                    this.DialogResult = true;
                }
                
            }
            NSApplication.SharedApplication.StopModal();
            NSApplication.SharedApplication.EndSheet(Window);
            Window.OrderOut(sender);
        }
    }
}
