/*
 * Edits the carry-forward, spouse-transfer and claim figures of "UserSchedule9" in a modal sheet.
 * Init loads slip totals, stored values and the sum of the "S9Details" amounts into text fields.
 * It then hooks the editable fields to Calculate, which recomputes the total available and the
 * amount left to claim. OtherDonations edits "S9Details" through an EditAmountList and feeds its
 * total back into the form. okClicked writes the carry-forward and transfer amounts inside an
 * engine transaction; the claim amount shown is never written.
 */
using System;
using System.Linq;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	[Register ("CharitableDonations")]
	public partial class CharitableDonations : NSWindowController
	{
		/// <summary>
		/// Created in Init and reused by OtherDonations; okClicked calls its Commit, so Init must
		/// have run before OK is pressed.
		/// </summary>
		EditAmountList detail;
		public CharitableDonations (IntPtr handle) : base (handle)
		{
		}

		private TaxEngineManager engMgr { get { return TaxApplication.CurrentEngineManager; } }

		// Call to load from the XIB/NIB file
		public CharitableDonations () : base ("CharitableDonations")
		{
		}

		public override void AwakeFromNib ()
		{
			base.AwakeFromNib ();
			Init ();
		}
		public void ShowModal(NSWindow NewParent)
		{
			NSApplication.SharedApplication.BeginSheet (this.Window, NewParent);
			NSApplication.SharedApplication.RunModalForWindow (this.Window);
		}

		void Init ()
		{
			detail = new EditAmountList ("S9Details", false);
			detail.Window.Title = "Other charitable donations";
			// Sums the multi-values of three slip columns for display only; Calculate does not use
			// this figure.
			double val1 = engMgr.GetMultiValue ("T4", "Line46") + engMgr.GetMultiValue ("UserT4A", "Line46") + engMgr.GetMultiValue ("T5013", "Line103");
			// The "#.##" format shows at most two decimals and prints an empty string for zero, so
			// 12.5 shows "12.5" and 0 shows nothing.
			fromTslips.StringValue =string.Format("{0:#.##}", val1);
			// Without linked returns the spouse fields are hidden and set to zero text, so
			// Calculate adds and subtracts nothing for them.
			if (engMgr.IsLinkedReturns) {
				val1 = engMgr.GetValue ("UserSchedule9", "FromSp");
				textFromSpouse.StringValue = string.Format ("{0:#.##}", val1);
				double val2 = engMgr.GetValue ("UserSchedule9", "ToSp");
				textToSpouse.StringValue = string.Format ("{0:#.##}", val2);
			} else {
				textFromSpouse.Hidden = true;
				labelFromSp.Hidden = true;
				lineFromSp.Hidden = true;
				textFromSpouse.StringValue = "0.0";
				textToSpouse.StringValue = "0.0";
				textToSpouse.Hidden = true;
				labelToSpouse.Hidden = true;
				lineToSpouse.Hidden = true;
			}
			val1 = engMgr.GetValue ("UserSchedule9", "FromLastY");
			textCarryForward.StringValue = string.Format("{0:#.##}", val1);
			double val3 = engMgr.GetValue ("UserSchedule9", "Claim");
			this.textTOClaim.StringValue = string.Format("{0:#.##}", val3);
			double val4 = engMgr.GetValue ("UserSchedule9", "ToNextY");
			textToCarryForward.StringValue = string.Format("{0:#.##}", val4);

			string table = "S9Details";
			double  val = 0;
			// Adds every "S9Details" amount, skipping values within 0.0001 of zero.
			for (int row = 0; row < engMgr.RowCount (table); row++) {
				double td = engMgr.GetValue(table,"Amount",row);
				if (td < 0.0001 && td > -0.0001)
					continue;  //allow a little inaccuracy!
				val += td;
			}
			this.textOther.StringValue = AdditionInfo.AmountToString (val);
			// Each edit to these four fields recalculates; textOther is left out because
			// OtherDonations calls Calculate itself. The call at the end makes the totals match
			// the loaded values.
			this.textCarryForward.Changed +=(object sender, EventArgs e) =>{Calculate();};
			this.textFromSpouse.Changed +=(object sender, EventArgs e) =>{Calculate();};
			this.textToCarryForward.Changed +=(object sender, EventArgs e) =>{Calculate();};
			this.textToSpouse.Changed +=(object sender, EventArgs e) =>{Calculate();};
			Calculate ();
		}
		/// <summary>
		/// Adds the spouse amount, other donations, carry-forward and the engine's Line1_1,
		/// counting unparsable text as zero. It then takes off the transfer to the spouse and the
		/// carry-forward to next year in that order, capping each at what remains and rewriting a
		/// capped field. With 100 available, 30 to the spouse and 90 to carry forward, the
		/// carry-forward is cut to 70 and the claim shows 0.
		/// </summary>
		void Calculate()
		{
			double val1 = 0;
			double sum = 0;
			if (Double.TryParse (textFromSpouse.StringValue, out val1))
				sum += val1;
			if (Double.TryParse (textOther.StringValue, out val1))
				sum += val1;
			if (Double.TryParse (textCarryForward.StringValue, out val1))
				sum += val1;
			sum += engMgr.GetValue ("UserSchedule9", "Line1_1");
			textTotalAvailable.StringValue = string.Format("{0:#.##}", sum);
			if (Double.TryParse (textToSpouse.StringValue, out val1)) {
				if (val1 < sum)
					sum -= val1;
				else {
					val1 = sum;
					sum = 0;
					textToSpouse.StringValue = string.Format ("{0:#.##}", val1);
				}
			}
			if (Double.TryParse (textToCarryForward.StringValue, out val1)) {
				if (val1 < sum)
					sum -= val1;
				else {
					val1 = sum;
					sum = 0;
					textToCarryForward.StringValue = string.Format ("{0:#.##}", val1);
				}
			}
			this.textTOClaim.StringValue = string.Format("{0:#.##}", sum);
		}
		partial void cancelClicked (Foundation.NSObject sender)
		{
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		partial void okClicked (Foundation.NSObject sender)
		{
			try {
				// The finally block commits even when a write throws. That exception is shown, and
				// the sheet stays open.
				engMgr.StartTransaction ();
				double val1 = 0;

				// The detail list is committed first, inside the same transaction as the field
				// writes.
				detail.Commit ();
				//Carry forward from last year's S9
				if (Double.TryParse (textCarryForward.StringValue, out val1))
					engMgr.SetData ("UserSchedule9", "FromLastY", val1);
				else
					engMgr.SetData ("UserSchedule9", "FromLastY",  0.0);
				//To spouse, also recorded as received in the spouse's return
				if (Double.TryParse (textToSpouse.StringValue, out val1)) {
					if(engMgr.IsLinkedReturns)
						engMgr.SetData(engMgr.SpouseReturnId,"UserSchedule9", "FromSp", val1);
					// Unparsable text is stored as 0.0 here and in the spouse's return alike.
					engMgr.SetData ("UserSchedule9", "ToSp", val1);
				} else {
					if(engMgr.IsLinkedReturns)
						engMgr.SetData(engMgr.SpouseReturnId,"UserSchedule9", "FromSp", 0.0);
					engMgr.SetData ("UserSchedule9", "ToSp", 0.0);
				}
				//Carry forward to next year
				if (Double.TryParse (textToCarryForward.StringValue, out val1))
					engMgr.SetData ("UserSchedule9", "ToNextY", val1);
				else
					engMgr.SetData ("UserSchedule9", "ToNextY", 0.0);
			} catch (Exception ex) {
				Utilities.ShowMessage (this.Window, ex.Message, "ZenleRex " + TaxEngineManager.TAX_YEARST, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			} finally {
				engMgr.CommitTransaction ();
			}
			NSApplication.SharedApplication.StopModal ();
			NSApplication.SharedApplication.EndSheet (this.Window);
			this.Window.OrderOut (sender);
		}
		//All the other donations
		partial void OtherDonations (Foundation.NSObject sender)
		{
			// The form changes only when the detail dialog returns true; otherwise textOther and
			// the totals stay as they were.
			if (detail.ShowModal (this.Window)) {
				this.textOther.StringValue = AdditionInfo.AmountToString (detail.Total);
				Calculate ();
			}
		}
	}
}
