/*
 * Searches how much of one spouse's donations to move to the other, and how much each spouse
 * carries forward, using the ToSp, FromSp, ToNextY and Claim fields of each UserSchedule9 row.
 * DonInitBefore computes the amounts each spouse has available and snapshots ToSp/ToNextY. DonRun
 * tries moving spouse 2's amount, then spouse 1's amount, in equal portions and writes the better
 * result. It then raises each spouse's ToNextY step by step while that spouse's own total does not
 * drop. DonApplyResult writes the stored _new values and DonReset restores the snapshot. Unlike
 * MedRun, these steps do not suspend processing.
 */
using Foundation;
using ZenleRex.TaxEngine;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ElbeNor
{
	public partial class Optimizer
	{
		
		public void DonInitBefore()
		{
			donrow1 = engMgr1.FedTables["UserSchedule9"].Rows[0] as UserSchedule9Row;
			donrow2 = engMgr2.FedTables["UserSchedule9"].Rows[0] as UserSchedule9Row;

			// The available amount is T4 and UserT4A Line46, plus T5013 Line103, plus every
			// S9Details Amount row, plus FromLastY. This is the same sum HasDonations adds up
			// across both spouses.
			_available1 = engMgr1.GetMultiValue("T4", "Line46") +
				engMgr1.GetMultiValue("UserT4A", "Line46") +
				engMgr1.GetMultiValue("T5013", "Line103");
			for (int k = 0; k <engMgr1.RowCount("S9Details"); ++k)
				_available1 += engMgr1.GetValue("S9Details", "Amount", k);
			_available1 += donrow1.FromLastY;

			_available2 = engMgr2.GetMultiValue("T4", "Line46") +
				engMgr2.GetMultiValue("UserT4A", "Line46") +
				engMgr2.GetMultiValue("T5013", "Line103");
			for (int k = 0; k <engMgr2.RowCount("S9Details"); ++k)
				_available2 += engMgr2.GetValue("S9Details", "Amount", k);
			_available2 += donrow2.FromLastY;

			dontextAvl1.StringValue = Format(_available1);
			dontextAvl2.StringValue = Format(_available2);

			// The snapshot starts with _new equal to _old, so applying without a run writes back
			// the current values.
			_newDonTrfr1 = _oldTrfr1 = donrow1.ToSp;
			_newCarry1 = _oldCarry1 = donrow1.ToNextY;

			_newDonTrfr2 = _oldTrfr2 = donrow2.ToSp;
			_newCarry2 = _oldCarry2 = donrow2.ToNextY;

			dontextTrfB1.StringValue = Format(donrow1.ToSp);
			dontextCarryB1.StringValue = Format(donrow1.ToNextY);
			dontextClaimB1.StringValue = Format(donrow1.Claim);

			dontextTrfB2.StringValue = Format(donrow2.ToSp);
			dontextCarryB2.StringValue = Format(donrow2.ToNextY);
			dontextClaimB2.StringValue = Format(donrow2.Claim);

			dontextTrfA1.StringValue = "";
			dontextCarryA1.StringValue = "";
			dontextClaimA1.StringValue = "";
			dontextTrfA2.StringValue = "";
			dontextCarryA2.StringValue = "";
			dontextClaimA2.StringValue = "";
		}
		void DonInitAfter()
		{
			dontextTrfA1.StringValue = Format(donrow1.ToSp);
			dontextCarryA1.StringValue = Format(donrow1.ToNextY);
			dontextClaimA1.StringValue = Format(donrow1.Claim);
			dontextTrfA2.StringValue = Format(donrow2.ToSp);
			dontextCarryA2.StringValue = Format(donrow2.ToNextY);
			dontextClaimA2.StringValue = Format(donrow2.Claim);
		}

		public void DonRun()
		{
			double donpen = 0;
			double dontra = 0;
			int donimp = 0;
			// The baseline is taken before any field is zeroed, so it reflects the return as the
			// user entered it.
			_oldDonTotal = Total;
			donrow1.ToSp = 0.0;
			donrow1.FromSp = 0.0;
			donrow1.ToNextY = 0.0;
			donrow2.ToSp = 0.0;
			donrow2.FromSp = 0.0;
			donrow2.ToNextY = 0.0;
			double lasttotal = Total;
			if (_available2 > 0.0)
			{
				double portion = _available2 / _iterator;
				for (int k = 0; k < _iterator; ++k)
				{
					donrow2.ToSp +=  portion;
					engMgr2.RefreshTable("UserFederalTax");
					engMgr1.RefreshTable("UserFederalTax");
					// Only a strictly higher Total replaces the best. lasttotal carries over into
					// the second pass, so that pass must beat the first.
					if (lasttotal < Total)
					{
						lasttotal = Total;
						// The value kept is donrow1.FromSp, which is written into donrow2.ToSp
						// when this pass wins.
						donpen = donrow1.FromSp;
						donimp = 1;
					}
				}
			}
			donrow1.ToSp = 0.0;
			donrow1.FromSp = 0.0;
			donrow1.ToNextY = 0.0;
			donrow2.ToSp = 0.0;
			donrow2.FromSp = 0.0;
			donrow2.ToNextY = 0.0;
			if (_available1 > 0.0)
			{
				double portion = _available1 / _iterator;
				for (int k = 0; k < _iterator; ++k)
				{
					donrow1.ToSp += portion;
					engMgr2.RefreshTable("UserFederalTax");
					engMgr1.RefreshTable("UserFederalTax");
					if (lasttotal < Total)
					{
						lasttotal = Total;
						// The value kept is donrow2.FromSp, which is written into donrow1.ToSp
						// when this pass wins.
						dontra = donrow2.FromSp;
						donimp = 2;
					}
				}
			}
			donrow1.ToSp = 0.0;
			donrow1.FromSp = 0.0;
			donrow1.ToNextY = 0.0;
			donrow2.ToSp = 0.0;
			donrow2.FromSp = 0.0;
			donrow2.ToNextY = 0.0;

			// If neither pass improved Total, donimp stays 0 and every ToSp is left at zero.
			if (donimp == 1)
			{
				donrow2.ToSp = donpen;
			}
			else if (donimp == 2)
			{
				donrow1.ToSp = dontra;
			}
			engMgr2.RefreshTable("UserFederalTax");
			engMgr1.RefreshTable("UserFederalTax");
			if (_oldDonTotal > Total)
				Reset();

			// The step size comes from the Claim read once here. For example, with a Claim of 500
			// and _iterator at 5, the step is 100. If Total1 first falls at 300, that step is
			// undone and ToNextY ends at 200.
			double num = donrow1.Claim;
			if (num > 0)
			{
				lasttotal = Total1;
				double portion = num / _iterator;
				for (int i2 = 0; i2 < _iterator; ++i2)
				{
					donrow1.ToNextY += portion;
					engMgr2.RefreshTable("UserFederalTax");
					engMgr1.RefreshTable("UserFederalTax");
					if (lasttotal > Total1)
					{
						donrow1.ToNextY -= portion;
						break;
					}
				}
				// Caps the carry-forward at the Claim read before the loop.
				if (donrow1.ToNextY > num) donrow1.ToNextY = num;
			}
			num = donrow2.Claim;
			if (num > 0)
			{
				lasttotal = Total2;
				double portion = num / _iterator;
				for (int i2 = 0; i2 < _iterator; ++i2)
				{
					donrow2.ToNextY += portion;
					engMgr2.RefreshTable("UserFederalTax");
					engMgr1.RefreshTable("UserFederalTax");
					if (lasttotal > Total2)
					{
						donrow2.ToNextY -= portion;
						break;
					}
				}
				if (donrow2.ToNextY > num) donrow2.ToNextY = num;
			}
			// If the final state is worse than the baseline taken at the start, ToSp and ToNextY
			// go back to the snapshot.
			if (_oldDonTotal > Total)
				DonReset();
			// These stored values are what DonApplyResult writes if the donation box is ticked on
			// accept.
			_newDonTrfr1 = donrow1.ToSp;
			_newCarry1 = donrow1.ToNextY;
			_newDonTrfr2 = donrow2.ToSp;
			_newCarry2 = donrow2.ToNextY;
		}
		public void DonApplyResult()
		{
			donrow1.ToSp = _newDonTrfr1;
			donrow1.ToNextY = _newCarry1;
			donrow2.ToSp = _newDonTrfr2;
			donrow2.ToNextY = _newCarry2;
			engMgr2.RefreshTable("UserFederalTax");
			engMgr1.RefreshTable("UserFederalTax");
		}
		public void DonReset()
		{
			donrow1.ToSp = _oldTrfr1;
			donrow1.ToNextY = _oldCarry1;
			donrow2.ToSp = _oldTrfr2;
			donrow2.ToNextY = _oldCarry2;
			engMgr2.RefreshTable("UserFederalTax");
			engMgr1.RefreshTable("UserFederalTax");
		}	
	}
}
