/*
 * Edits the medical expense inputs and shows their capped federal and provincial amounts with
 * running totals. The inputs are two rows each of attendant care, van and moving costs, an
 * other-expense amount, and transfers to and from a spouse. AwakeFromNib reads the residence
 * province and locks transfer fields by province and linked-return state, then Init loads saved
 * values, runs Recalc once and hooks change handlers so edits recalculate. Recalc only updates
 * display fields. Commit writes the entered amounts back to the UserFederalTax table and refreshes
 * it, and SetParent supplies the window that OtherMedClicked passes to ShowModal.
 */
using System;
using Foundation;
using AppKit;
using ZenleRex.TaxEngine;

namespace ElbeNor
{
	[Register ("MedicalExpense")]
	public class MedicalExpense : NSViewController, DataInfoInterface
	{
		#region Data Members
		/// <summary>
		/// Set once in AwakeFromNib by an exact match of the ResDec31 value on "Ontario". In Recalc
		/// it selects the Ontario caps for the provincial column, and it keeps the provincial
		/// transfer fields editable.
		/// </summary>
		bool IsOntario;
		/// <summary>
		/// Owner window handed to the other-expenses dialog; it stays null until SetParent is
		/// called.
		/// </summary>
		NSWindow _parent;
		#endregion Data Members

		#region Constructors
		public MedicalExpense (IntPtr handle) : base (handle)
		{
		}

		public MedicalExpense () : base ("MedicalExpense", null)
		{
		}

		/// <summary>
		/// Resolved from TaxApplication.CurrentEngineManager on every access, so each read or write
		/// goes to whichever engine is current at that moment.
		/// </summary>
		TaxEngineManager taxEngine => TaxApplication.CurrentEngineManager;
		#endregion Constructors
		public void SetParent(NSWindow parent)
		{
			_parent = parent;
		}   
		#region DataInfoInterface implementation
		/// <summary>
		/// Left empty, so cancelling writes nothing; only Commit stores values in the engine.
		/// </summary>
		public void Cancel()
		{
		}

		#endregion DataInfoInterface implementation
		public override void AwakeFromNib()
		{
			base.AwakeFromNib();

			string prov = taxEngine.GetData("UserInfo", "ResDec31").ToString();
			IsOntario = prov.Equals("Ontario");
			// Outside Ontario and QC the provincial transfer fields become read-only, with the
			// background of _attCareFed, and Recalc copies the federal transfer text into them.
			// With linked returns the federal from-spouse field is locked as well.
			if(!IsOntario && !taxEngine.ProvSymbol.Equals("QC"))
			{
				_trsfToSpProv.Editable = false;
				_trsfToSpProv.BackgroundColor = _attCareFed.BackgroundColor;
				_trsfFromSpProv.Editable = false;
				_trsfFromSpProv.BackgroundColor = _attCareFed.BackgroundColor;
				if (taxEngine.IsLinkedReturns)
				{
					_trsfFromSpFed.Editable = false;
					_trsfFromSpFed.BackgroundColor = _attCareFed.BackgroundColor;
				}
			}
			else if (taxEngine.IsLinkedReturns)
			{
					// In Ontario or QC with linked returns, only the two from-spouse fields are
					// locked and the to-spouse transfers stay editable.
					_trsfFromSpFed.Editable = false;
					_trsfFromSpFed.BackgroundColor = _attCareFed.BackgroundColor;
					_trsfFromSpProv.Editable = false;
					_trsfFromSpProv.BackgroundColor = _attCareFed.BackgroundColor;
			}
			// Init needs the outlets, which are connected by the time AwakeFromNib runs.
			Init();
		}

		#region "Private methods"
		/// <summary>
		/// Rebuilds every derived field from the current inputs. txt is the field that fired, or
		/// null for a full pass. If its text is not a valid double it is cleared, and the rest of
		/// the pass still runs. Any exception is swallowed, so a failure partway leaves some
		/// display fields at their old text.
		/// </summary>
		private void Recalc(NSTextField txt)
		{
			double federalTotal     = 0.0, provExpense = 0.0;
			double amt = 0.0, amextFed = 0.0, amextProv = 0.0;

			try
			{
				amextFed = 0.0;
				amextProv = 0.0;
				if(txt != null && txt.StringValue.Length > 0)
				{
					double outVal = 0.0;

					if(!double.TryParse(txt.StringValue, out outVal))
						txt.StringValue = "";
				}

				#region Attendan care
				if (_attCare1.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_attCare1.StringValue);
					// Each attendant-care row is capped at MedicalExpAtt for both columns unless
					// its checkbox is on, in which case the full amount counts. In Ontario the
					// provincial column is capped at MedicalExpONAtt instead, with the same
					// checkbox override. For example, with a federal cap of 10000 and 15000
					// entered with the box off, the federal column gets 10000.
					double val = amt > TaxGlobalContants.MedicalExpAtt ? TaxGlobalContants.MedicalExpAtt : amt;
					amextProv = val;
					amextFed  = val;
					if (_checkON1.State == NSCellStateValue.On)
						amextFed = amextProv = amt;

					if (IsOntario)
					{
						if(_checkON1.State == NSCellStateValue.Off)
							amextProv = amt > TaxGlobalContants.MedicalExpONAtt ? TaxGlobalContants.MedicalExpONAtt : amt;
						else
							amextProv = amt;
					}
					// Each row feeds two things: the running totals federalTotal and provExpense,
					// and the category pair amextFed and amextProv. Row 2 adds into the same pair,
					// so the category fields show the sum of both rows.
					provExpense += amextProv;

					federalTotal    += amextFed;
				}
				if (_attCare2.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_attCare2.StringValue);
					double value = amt > TaxGlobalContants.MedicalExpAtt ? TaxGlobalContants.MedicalExpAtt : amt;
					if (_checkON2.State == NSCellStateValue.On)
						value = amt;
					double prov = value;
					if (IsOntario)
					{
						if (_checkON2.State == NSCellStateValue.Off)
							prov = amt > TaxGlobalContants.MedicalExpONAtt ? TaxGlobalContants.MedicalExpONAtt : amt;
						else
							prov = amt;
					}
					amextFed  += value;
					amextProv += prov;

					provExpense += prov;
					federalTotal    += value;
				}

				_attCareFed.StringValue  = AdditionInfo.AmountToString(amextFed);
				_attCareProv.StringValue = AdditionInfo.AmountToString(amextProv);
				#endregion Attendan care

				#region Vancost
				// The category pair is reset before each section so no category shows the previous
				// one's amount, while the two running totals keep accumulating.
				amextFed = 0.0;
				amextProv = 0.0;
				if (_vanCost1.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_vanCost1.StringValue);
					// Van costs have no checkbox override. The federal amount is always capped by
					// MedicalExpVan. The provincial amount is capped by MedicalExpONVan in Ontario
					// and otherwise equals the federal amount.
					double val = amt > TaxGlobalContants.MedicalExpVan ? TaxGlobalContants.MedicalExpVan : amt;
					amextProv = val;
					amextFed = val;

					if (IsOntario)
						amextProv = amt > TaxGlobalContants.MedicalExpONVan ? TaxGlobalContants.MedicalExpONVan : amt;

					provExpense += amextProv;
					federalTotal    += amextFed;
				}
				if (_vanCost2.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_vanCost2.StringValue);
					double val = amt > TaxGlobalContants.MedicalExpVan ? TaxGlobalContants.MedicalExpVan : amt;
					double prov = val;
					if (IsOntario)
						prov = amt > TaxGlobalContants.MedicalExpONVan ? TaxGlobalContants.MedicalExpONVan : amt;
					amextFed  += val;
					amextProv += prov;
					provExpense += prov;
					federalTotal    += val;
				}
				_vanCostFed.StringValue  = AdditionInfo.AmountToString(amextFed);
				_vanCostProv.StringValue = AdditionInfo.AmountToString(amextProv);
				#endregion Vancost

				#region Moving
				amextFed = 0.0;
				amextProv = 0.0;
				if (_moving1.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_moving1.StringValue);
					// Moving costs follow the van pattern, using MedicalExpMov and
					// MedicalExpONMov.
					double val = amt > TaxGlobalContants.MedicalExpMov ? TaxGlobalContants.MedicalExpMov : amt;
					amextProv = val;
					amextFed = val;
					if (IsOntario)
						amextProv = amt > TaxGlobalContants.MedicalExpONMov ? TaxGlobalContants.MedicalExpONMov : amt;

					provExpense += amextProv;
					federalTotal  += amextFed;
				}
				if (_moving2.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_moving2.StringValue);
					double val = amt > TaxGlobalContants.MedicalExpMov ? TaxGlobalContants.MedicalExpMov : amt;
					double prov = val;
					if (IsOntario)
						prov = amt > TaxGlobalContants.MedicalExpONMov ? TaxGlobalContants.MedicalExpONMov : amt;

					amextFed  += val;
					amextProv += prov;
					provExpense += prov;
					federalTotal  += val;
				}
				_movingFed.StringValue  = AdditionInfo.AmountToString(amextFed);
				_movingProv.StringValue = AdditionInfo.AmountToString(amextProv);
				#endregion Moving

				#region Other Expense
				if (_otherExp.StringValue.Length > 0)
				{
					// Other expenses are not capped and count the same in both columns.
					amt = AdditionInfo.ConvertToDouble(_otherExp.StringValue);
					federalTotal  += amt;
					provExpense += amt;
					_otherExpFed.StringValue = _otherExpProv.StringValue = AdditionInfo.AmountToString(amt);
				}
				#endregion Other Expense

				#region Box85
				// The T4 Line85 and UserT4A Line135 values are added uncapped to both totals. Init
				// shows the same sum in the two box 85 display fields.
				double box85Total = taxEngine.GetMultiValue("T4", "Line85") + taxEngine.GetMultiValue("UserT4A", "Line135");
				federalTotal  += box85Total;
				provExpense += box85Total;
				#endregion

				#region Transfer section
				// The copy runs before the from-spouse amounts are added, so outside Ontario and
				// QC the provincial total takes exactly the federal transfer amounts.
				if (!IsOntario && !taxEngine.ProvSymbol.Equals("QC"))
				{
					// Prov transfer are not allow for all but Quebec and Ontario
					// We just disable this textblock and copy what's in fed text to prov
					_trsfToSpProv.StringValue   = _trsfToSpFed.StringValue;
					_trsfFromSpProv.StringValue = _trsfFromSpFed.StringValue;
				}

				// From-spouse amounts are added before the to-spouse deduction, so the deduction
				// is limited by a total that already includes them.
				federalTotal += AdditionInfo.ConvertToDouble(_trsfFromSpFed.StringValue);
				provExpense  += AdditionInfo.ConvertToDouble(_trsfFromSpProv.StringValue);

				if (_trsfToSpFed.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_trsfToSpFed.StringValue);
					// A to-spouse transfer can't exceed the running total: the field is rewritten
					// with the clamped amount. For example, with a federal total of 1200 and 1500
					// entered, the field shows 1200 and the total becomes 0.
					if (amt > federalTotal)
					{
						_trsfToSpFed.StringValue = AdditionInfo.AmountToString(federalTotal);
						amt = federalTotal;
					}
					federalTotal -= amt;
					if (federalTotal < 0)
						federalTotal = 0;
				}

				if (_trsfToSpProv.StringValue.Length > 0)
				{
					amt = AdditionInfo.ConvertToDouble(_trsfToSpProv.StringValue);
					if (amt > provExpense)
					{
						// This is the same clamp on the provincial side, measured against the
						// provincial total rather than the federal one.
						_trsfToSpProv.StringValue = AdditionInfo.AmountToString(provExpense);
						amt = provExpense;
					}
					provExpense -= amt;
					if (provExpense < 0)  // This should never happen
						provExpense = 0;
				}
				#endregion
				// The totals are written last, so an exception anywhere above leaves them at their
				// previous values.
				_totalFed.StringValue  = AdditionInfo.AmountToString(federalTotal);
				_totalProv.StringValue = AdditionInfo.AmountToString(provExpense);
			}
			catch (Exception){}
		}
		#endregion

		/// <summary>
		/// Stores the raw entered amounts, not the capped figures; the caps are recomputed from
		/// these inputs on the next load. Engine processing is suspended during the writes and
		/// resumed in both the normal path and the catch, so a failed write doesn't leave it
		/// suspended. The table refresh happens only after the resume.
		/// </summary>
		public void Commit()
		{
			double amt = 0.0;
			try
			{
				taxEngine.SuspendProcessing(true);
				// Attendant care
				amt = AdditionInfo.ConvertToDouble(_attCare1.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_A", 0, amt);
				// Van cost
				amt = AdditionInfo.ConvertToDouble(_vanCost1.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_V", 0, amt);
				// Moving cost
				amt = AdditionInfo.ConvertToDouble(_moving1.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_M", 0, amt);

				// Attendant care
				amt = AdditionInfo.ConvertToDouble(_attCare2.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_A2", 0, amt);
				// Van cost
				amt = AdditionInfo.ConvertToDouble(_vanCost2.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_V2", 0, amt);
				// Moving cost
				amt = AdditionInfo.ConvertToDouble(_moving2.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_M2", 0, amt);

				// Checkbox states are stored as "Yes" or "No". Init restores On only for an exact
				// "Yes".
				taxEngine.SetData("UserFederalTax", "L330_AO",  0, _checkON1.State == NSCellStateValue.On ? "Yes" : "No");
				taxEngine.SetData("UserFederalTax", "L330_AO2", 0, _checkON2.State == NSCellStateValue.On ? "Yes" : "No");

				taxEngine.SetData("UserFederalTax", "L330_N", 0, _medName1.StringValue);
				taxEngine.SetData("UserFederalTax", "L330_N2", 0, _medName2.StringValue);

				amt = AdditionInfo.ConvertToDouble(_otherExp.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_O", 0, amt);
				// Transfer section
				amt = AdditionInfo.ConvertToDouble(_trsfToSpFed.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_TF", 0, amt);

				amt = AdditionInfo.ConvertToDouble(_trsfToSpProv.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_TP", 0, amt);

				amt = AdditionInfo.ConvertToDouble(_trsfFromSpFed.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_FS", 0, amt);

				amt = AdditionInfo.ConvertToDouble(_trsfFromSpProv.StringValue);
				taxEngine.SetData("UserFederalTax", "Line330_PS", 0, amt);
				taxEngine.ResumeProcessing();

				taxEngine.RefreshTable("UserFederalTax");
				// With linked returns, the spouse engine's UserFederalTax table is refreshed as
				// well.
				if (taxEngine.IsLinkedReturns)
					taxEngine.SpouseEngineMgr.RefreshTable("UserFederalTax");
			}
			catch (Exception){
				taxEngine.ResumeProcessing();
			}
		}
		#region Private Method
		/// <summary>
		/// Row and other-expense fields take GetData(...).ToString() as is, while the transfer
		/// fields are formatted through AmountToString. Handlers are attached after the first
		/// Recalc(null), so loading doesn't trigger per-field passes. The ten amount fields get
		/// Changed handlers, but _otherExp and the name fields don't.
		/// </summary>
		private void Init()
		{
			_attCare1.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_A").ToString();
			_vanCost1.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_V").ToString();
			_moving1.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_M").ToString();

			_attCare2.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_A2").ToString();
			_vanCost2.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_V2").ToString();
			_moving2.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_M2").ToString();

			_otherExp.StringValue		= taxEngine.GetData("UserFederalTax", "Line330_O").ToString();

			_t4Box85Fed.StringValue		= _t4Box85Prov.StringValue = AdditionInfo.AmountToString(taxEngine.GetMultiValue("T4", "Line85") + taxEngine.GetMultiValue("UserT4A", "Line135"));

			_trsfToSpFed.StringValue	= AdditionInfo.AmountToString(taxEngine.GetValue("UserFederalTax", "Line330_TF"));
			_trsfToSpProv.StringValue	= AdditionInfo.AmountToString(taxEngine.GetValue("UserFederalTax", "Line330_TP"));
			_trsfFromSpFed.StringValue	= AdditionInfo.AmountToString(taxEngine.GetValue("UserFederalTax", "Line330_FS"));
			_trsfFromSpProv.StringValue	= AdditionInfo.AmountToString(taxEngine.GetValue("UserFederalTax", "Line330_PS"));

			_medName1.StringValue       = taxEngine.GetString("UserFederalTax", "L330_N");
			_medName2.StringValue       = taxEngine.GetString("UserFederalTax", "L330_N2");

			_checkON1.State = taxEngine.GetString("UserFederalTax", "L330_AO").Equals("Yes") ? NSCellStateValue.On : NSCellStateValue.Off;
			_checkON2.State = taxEngine.GetString("UserFederalTax", "L330_AO2").Equals("Yes") ? NSCellStateValue.On : NSCellStateValue.Off;

			// This first full pass fills the category, box 85 transfer and total fields from the
			// loaded values.
			Recalc(null);

			_attCare1.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_attCare1);
			};
			_attCare2.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_attCare2);
			};  
			_moving1.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_moving1);
			};
			_moving2.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_moving2);
			};
			_vanCost1.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_vanCost1);
			};
			_vanCost2.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_vanCost2);
			};
			_trsfToSpFed.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_trsfToSpFed);
			};
			_trsfToSpProv.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_trsfToSpProv);
			};
			_trsfFromSpFed.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_trsfFromSpFed);
			};
			_trsfFromSpProv.Changed += delegate(object sender, EventArgs e) 
			{
				Recalc(_trsfFromSpProv);
			};
			// Checkboxes pass null because they have no text to validate; a full pass picks up the
			// new cap choice.
			_checkON1.Activated += delegate(object sender, EventArgs e) 
			{
				Recalc(null);
			};
			_checkON2.Activated += delegate(object sender, EventArgs e) 
			{
				Recalc(null);
			};
		}
		#endregion Private Methods

		#region Outlets

		[Outlet]
		AppKit.NSTextField _attCare1 { get; set; }

		[Outlet]
		AppKit.NSTextField _attCare2 { get; set; }

		[Outlet]
		AppKit.NSTextField _attCareFed { get; set; }

		[Outlet]
		AppKit.NSTextField _attCareProv { get; set; }

		/// <summary>
		/// When on, this checkbox lifts the attendant-care cap for row 1. It is stored as L330_AO.
		/// </summary>
		[Outlet]
		AppKit.NSButton _checkON1 { get; set; }

		[Outlet]
		AppKit.NSButton _checkON2 { get; set; }

		[Outlet]
		AppKit.NSTextField _medName1 { get; set; }

		[Outlet]
		AppKit.NSTextField _medName2 { get; set; }

		[Outlet]
		AppKit.NSTextField _moving1 { get; set; }

		[Outlet]
		AppKit.NSTextField _moving2 { get; set; }

		[Outlet]
		AppKit.NSTextField _movingFed { get; set; }

		[Outlet]
		AppKit.NSTextField _movingProv { get; set; }

		[Outlet]
		AppKit.NSTextField _otherExp { get; set; }

		[Outlet]
		AppKit.NSTextField _otherExpFed { get; set; }

		[Outlet]
		AppKit.NSTextField _otherExpProv { get; set; }

		/// <summary>
		/// The box 85 fields are display only; nothing reads them back in Recalc or Commit.
		/// </summary>
		[Outlet]
		AppKit.NSTextField _t4Box85Fed { get; set; }

		[Outlet]
		AppKit.NSTextField _t4Box85Prov { get; set; }

		/// <summary>
		/// The two total fields are written only by Recalc and are never saved by Commit.
		/// </summary>
		[Outlet]
		AppKit.NSTextField _totalFed { get; set; }

		[Outlet]
		AppKit.NSTextField _totalProv { get; set; }

		[Outlet]
		AppKit.NSTextField _trsfFromSpFed { get; set; }

		[Outlet]
		AppKit.NSTextField _trsfFromSpProv { get; set; }

		[Outlet]
		AppKit.NSTextField _trsfToSpFed { get; set; }

		[Outlet]
		AppKit.NSTextField _trsfToSpProv { get; set; }

		[Outlet]
		AppKit.NSTextField _vanCost1 { get; set; }

		[Outlet]
		AppKit.NSTextField _vanCost2 { get; set; }

		[Outlet]
		AppKit.NSTextField _vanCostFed { get; set; }

		[Outlet]
		AppKit.NSTextField _vanCostProv { get; set; }

		#endregion Outlets

		#region Actions
		/// <summary>
		/// Opens EditAmountList with key "MedDetails". When ShowModal returns true, its Total
		/// replaces _otherExp and Recalc runs explicitly, because _otherExp has no Changed handler.
		/// </summary>
		[Action ("OtherMedClicked:")]
		void OtherMedClicked (NSObject sender)
		{
			EditAmountList dialog = new EditAmountList("MedDetails", true);
			dialog.Window.Title = "Other medical expenses";
			if(dialog.ShowModal(_parent))
			{
				_otherExp.StringValue = AdditionInfo.AmountToString(dialog.Total);
				Recalc (null);
			}
		}
		#endregion Actions

		/// <summary>
		/// Disposes each outlet and sets it to null. The null checks skip any outlet that is unset
		/// or already released.
		/// </summary>
		void ReleaseDesignerOutlets ()
		{
			if (_medName1 != null) {
				_medName1.Dispose ();
				_medName1 = null;
			}

			if (_medName2 != null) {
				_medName2.Dispose ();
				_medName2 = null;
			}

			if (_attCare1 != null) {
				_attCare1.Dispose ();
				_attCare1 = null;
			}

			if (_attCare2 != null) {
				_attCare2.Dispose ();
				_attCare2 = null;
			}

			if (_attCareFed != null) {
				_attCareFed.Dispose ();
				_attCareFed = null;
			}

			if (_attCareProv != null) {
				_attCareProv.Dispose ();
				_attCareProv = null;
			}

			if (_vanCost1 != null) {
				_vanCost1.Dispose ();
				_vanCost1 = null;
			}

			if (_vanCost2 != null) {
				_vanCost2.Dispose ();
				_vanCost2 = null;
			}

			if (_vanCostFed != null) {
				_vanCostFed.Dispose ();
				_vanCostFed = null;
			}

			if (_vanCostProv != null) {
				_vanCostProv.Dispose ();
				_vanCostProv = null;
			}

			if (_moving1 != null) {
				_moving1.Dispose ();
				_moving1 = null;
			}

			if (_moving2 != null) {
				_moving2.Dispose ();
				_moving2 = null;
			}

			if (_movingFed != null) {
				_movingFed.Dispose ();
				_movingFed = null;
			}

			if (_movingProv != null) {
				_movingProv.Dispose ();
				_movingProv = null;
			}

			if (_otherExp != null) {
				_otherExp.Dispose ();
				_otherExp = null;
			}

			if (_otherExpFed != null) {
				_otherExpFed.Dispose ();
				_otherExpFed = null;
			}

			if (_otherExpProv != null) {
				_otherExpProv.Dispose ();
				_otherExpProv = null;
			}

			if (_t4Box85Fed != null) {
				_t4Box85Fed.Dispose ();
				_t4Box85Fed = null;
			}

			if (_t4Box85Prov != null) {
				_t4Box85Prov.Dispose ();
				_t4Box85Prov = null;
			}

			if (_trsfFromSpFed != null) {
				_trsfFromSpFed.Dispose ();
				_trsfFromSpFed = null;
			}

			if (_trsfFromSpProv != null) {
				_trsfFromSpProv.Dispose ();
				_trsfFromSpProv = null;
			}

			if (_trsfToSpFed != null) {
				_trsfToSpFed.Dispose ();
				_trsfToSpFed = null;
			}

			if (_trsfToSpProv != null) {
				_trsfToSpProv.Dispose ();
				_trsfToSpProv = null;
			}

			if (_totalFed != null) {
				_totalFed.Dispose ();
				_totalFed = null;
			}

			if (_totalProv != null) {
				_totalProv.Dispose ();
				_totalProv = null;
			}

			if (_checkON1 != null) {
				_checkON1.Dispose ();
				_checkON1 = null;
			}

			if (_checkON2 != null) {
				_checkON2.Dispose ();
				_checkON2 = null;
			}
		}
	}
}
