/*
 * Computes Quebec worksheet lines and credits by reading rows from the Quebec data set and the
 * engine's data cache, filling intermediate worksheet fields on TP_GR and writing final amounts
 * and codes onto TP_D and related rows. Methods share state only through these rows, so order
 * matters: ProcessWC391 reads TP_D.Line401, which ProcessWC401 writes, and the LINE462 getter runs
 * the schedule processors before reading their outputs. The Line276 and LINE462 getters have side
 * effects: they rewrite row fields and set TP_D.Line277 or TP_D.Line461 as well as returning a
 * total.
 */
using System;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
	{
		/// <summary>
		/// Adoption expense ceiling for this province, taken from a global constant.
		/// </summary>
		protected override double AdoptionExpenseMax { get { return TaxGlobalContants.AdoptionExpQCMax; } }

		private double Line276
		{
			get
			{
				// Rows[0] assumes each table already holds one row; the as-cast gives null if the
				// row is of another type.
				TaxQCDataRep.TP_D276Row d276 = _qcDataRep.TP_D276.Rows[0] as TaxQCDataRep.TP_D276Row;
				TaxQCDataRep.TP_D250Row d250 = _qcDataRep.TP_D250.Rows[0] as TaxQCDataRep.TP_D250Row;
				TaxQCDataRep.TP_D246Row d246 = _qcDataRep.TP_D246.Rows[0] as TaxQCDataRep.TP_D246Row;

				d276.Line1 = GetMultiValue(_qcDataRep.RL5,"LineI");
				d276.Line2 = d246.L014;
				d276.Line3 = d246.L017;
				d276.Line4 = d250.L12_1;
				d276.Line9 = GetValue(_qcDataRep.TP_N,"Line64");
				// The sum is taken from the row after lines 1 to 4 and 9 are refreshed above, so
				// the returned total reflects the values just written.
				double sum = d276.Line1 + d276.Line2 + d276.Line3 + d276.Line4 + d276.Line5 + d276.Line6 + d276.Line7 + d276.Line9;
					
				int providerCnt = 0;
				if (Nzero(d276.Line1)) providerCnt = 1;
				// Code rule: the first nonzero line sets the code to its own number, and any
				// further nonzero line sets it to 28. For example, only Line3 nonzero gives 3,
				// Line1 and Line4 nonzero give 28, and all zero gives 0. Line8 counts toward
				// neither the sum nor the code.
				if (Nzero(d276.Line2)) providerCnt = providerCnt == 0 ? 2 : 28;
				if (Nzero(d276.Line3)) providerCnt = providerCnt == 0 ? 3 : 28;
				if (Nzero(d276.Line4)) providerCnt = providerCnt == 0 ? 4 : 28;
				if (Nzero(d276.Line5)) providerCnt = providerCnt == 0 ? 5 : 28;
				if (Nzero(d276.Line6)) providerCnt = providerCnt == 0 ? 6 : 28;
				if (Nzero(d276.Line7)) providerCnt = providerCnt == 0 ? 7 : 28;
				if (Nzero(d276.Line9)) providerCnt = providerCnt == 0 ? 9 : 28;

				TP_D.Line277 = providerCnt;
				return sum;
			}
		}

		#region Credits
		//--LINE 424
		private void ProcessLine424()
		{
			// RL10 rows whose LineG or LineG1 exceed 1 add G+G1 to the 20% group (KKamount); all
			// other rows add A1+A2 to the 15% group (Jamount). Kamount, the 25% group, starts at 0
			// and nothing here adds to it.
			double Jamount=0, Kamount=0, KKamount=0;
			System.Data.DataTable ChildTable = _qcDataRep.RL10;
			for(int i=0;i<ChildTable.Rows.Count;i++)
			{
				TaxQCDataRep.RL10Row aRow = ChildTable.Rows[i] as TaxQCDataRep.RL10Row;
				double dLineG = (false == aRow.IsLineGNull()) ? aRow.LineG : 0;
				double dLineG1 = (false == aRow.IsLineG1Null()) ? aRow.LineG1 : 0;
				if(dLineG > 1 || dLineG1 > 1)
				{
					KKamount = KKamount + dLineG;
					KKamount = KKamount + dLineG1;
				}
				else
				{
					double JAmount1 = (false == aRow.IsLineA1Null()) ? aRow.LineA1 : 0;
					Jamount = Jamount + JAmount1;

					double JAmount2 = (false == aRow.IsLineA2Null()) ? aRow.LineA2 : 0;
					Jamount = Jamount + JAmount2;
				}
			}
			// Each group is capped at 5000, and then the three together are capped at 5000.
			if (KKamount > 5000) KKamount=5000;
			if (Kamount > 5000) Kamount=5000;
			if (Jamount > 5000) Jamount=5000;
			// When the combined cap is exceeded, Kamount keeps priority, KKamount gets what is
			// left, and Jamount gets the remainder. Example: J=4000, KK=3000 totals 7000, so
			// KK=3000 and J=2000, giving a credit of 2000×0.15 + 3000×0.2 = 900.
			if (Jamount+KKamount+Kamount > 5000)
			{
				KKamount=Sub(5000,Kamount);
				Jamount=Sub(5000,Kamount+KKamount);
			}
			TP_D.Line424 = DolMultiplyQC(Jamount, 0.15) + DolMultiplyQC(KKamount, 0.2) + DolMultiplyQC(Kamount, 0.25);
			// Final cap on the credit, which equals 5000 at the top 25% rate.
			if (TP_D.Line424 > 1250) TP_D.Line424=1250;
		}


		#endregion

		#region WorkChart
		private void ProcessWC142()
		{
			TP_GR.L142_1 = userIncome.Line128;
			TP_GR.L142_4 = TP_GR.L142_2 + TP_GR.L142_3;
			TP_GR.L142_5 = TP_GR.L142_1 - TP_GR.L142_4;
		}

		private void ProcessWC225()
		{
			// Net income is copied into L225_1 only when it differs and the L225_1_1 override box
			// is unchecked, so a value the user overrode is kept.
			if (!DblEqual(TP_GR.L225_1,userNetIncome.Line220) && !IsChecked(TP_GR,"L225_1_1"))
			{
				// In-memory notifications are turned on just for this write, and the previous
				// setting is put back afterwards.
				bool enableInMemNotification = engMgr.EnableInMemDbNotification;
				engMgr.EnableInMemDbNotification = true;
				TP_GR.L225_1 = userNetIncome.Line220;
				engMgr.EnableInMemDbNotification = enableInMemNotification;
			}
			TP_GR.L225_4 = TP_GR.L225_2 + TP_GR.L225_3;
			TP_GR.L225_5 = Sub(TP_GR.L225_1,TP_GR.L225_4);
		}

		private void ProcessWC297()
		{
			// L297_7 ends as the smaller of L297_2 and L297_6. Example with a 0.5 rate:
			// L297_1=10000 and L297_2=4000 give L297_4=6000, L297_5=3000, L297_6=7000, so
			// L297_7=4000.
			TP_GR.L297_1 = VAL_L297_1;
			TP_GR.L297_3 = VAL_L297_3;
			TP_GR.L297_4 = Sub(TP_GR.L297_1,TP_GR.L297_2);
			TP_GR.L297_5 = DolMultiplyQC(TP_GR.L297_4, VAL_L297_5Per);
			TP_GR.L297_6 = Sub(TP_GR.L297_1, TP_GR.L297_5);
			
			if(TP_GR.L297_2 > TP_GR.L297_6)
				TP_GR.L297_7 = TP_GR.L297_6;
			else
				TP_GR.L297_7 = TP_GR.L297_2;
		}

        private void ProcessWC391()
        {
            int age = UserAge();
            TP_GR.L391_6 = L391_6;

            if (age >= 64 && IsQCResidentOnDec31)
            {
                TP_GR.L391_1 = TP_GR.L201_6;
            }
            else
            {
                TP_GR.L391_1 = 0;
            }

            TP_GR.L391_3 = Sub(TP_GR.L391_1, TP_GR.L391_2);

            if (age == 64) //Aged 64 years old
            {
                // L3911 takes line 5 as it is computed a few lines below, L391_3 less L391_4.
                TP_GR.L3911 = Sub(TP_GR.L391_3, TP_GR.L391_4);
            }

            TP_GR.L391_6 = L391_6;
            TP_GR.L391_5 = Sub(TP_GR.L391_3, TP_GR.L391_4);
            TP_GR.L391_7 = Sub(TP_GR.L391_5, TP_GR.L391_6);
            if (age >= 65)
            {
                if (TP_GR.L391_7 > L391_7Max1) TP_GR.L391_7 = L391_7Max1;
            }
            else if (age == 64)
            {
                if (TP_GR.L391_7 > L391_7Max2) TP_GR.L391_7 = L391_7Max2;
            }
            else
            {
                TP_GR.L391_7 = 0;
            }
            TP_GR.L391_12 = Sub(TP_GR.L391_5, TP_GR.L391_11);

            if (age == 65)
                TP_GR.L3912 = TP_GR.L391_12;

            TP_GR.L391_13 = 5000;
            TP_GR.L391_15 = Sub(TP_GR.L391_13, TP_GR.L391_11);
            TP_GR.L391_16 = Sub(TP_GR.L391_12, TP_GR.L391_15);
            TP_GR.L391_19 = 5000;
            TP_GR.L391_20 = Sub(TP_GR.L391_11, TP_GR.L391_19);
            if (TP_GR.L391_20 > 4000) TP_GR.L391_20 = 4000;
            TP_GR.L391_22 = TP_GR.L391_16 + TP_GR.L391_20;
            if (TP_GR.L391_22 > 6000) TP_GR.L391_22 = 6000;
            if (age >= 65)
            {
                TP_GR.L391_24 = TP_GR.L391_22;
            }
            else
            {
                TP_GR.L391_24 = TP_GR.L391_7;
            }
            TP_GR.L391_25 = DolMultiplyQC(TP_GR.L391_24, L391_25Per);

            //--Logic to calculate L391_35
            if (age > 65 && TP_GR.L391_25 < 601.6)
            {
                TP_GR.L391_35 = TP_GR.L391_25;
            }
            else
            {
                TP_GR.L391_27 = 33505;
                TP_GR.L391_28 = Sub(TP_GR.L391_3, TP_GR.L391_27);
                TP_GR.L391_29 = DolMultiplyQC(TP_GR.L391_28, L391_29Per);
                TP_GR.L391_30 = Sub(TP_GR.L391_25, TP_GR.L391_29);

                TP_GR.L391_35 = TP_GR.L391_30;
                if (age > 65 && TP_GR.L391_35 < 601.6) TP_GR.L391_35 = 601.6;
            }

            // Depends on TP_D.Line401 from ProcessWC401, so that method must have run first for
            // this line to be current.
            TP_GR.L391_37 = TP_D.Line401;

            TP_GR.L391_38_1 = TP_D.Line359 + TP_D.Line361 + TP_D.Line367;
            TP_GR.L391_38 = DolMultiplyQC(TP_GR.L391_38_1, L391_38Per);
            TP_GR.L391_39 = Sub(TP_GR.L391_37, TP_GR.L391_38);
            //--MIN FUNCTION
            TP_GR.L391_40 = TP_GR.L391_35;
            if (TP_GR.L391_40 > TP_GR.L391_39) TP_GR.L391_40 = TP_GR.L391_39;
            if (TP_GR.L391_40 > 902.4) TP_GR.L391_40 = 902.4;

            TP_D.Line391 = TP_GR.L391_40;
        }

        private void ProcessWC401()
        {
            // All four bracket columns are reset first, so only the bracket chosen below holds
            // income, excess and tax. Columns 3 and 7 hold each bracket's threshold and base
            // amount, and bracket A has both at 0.
            TP_GR.L401D_2 = 0; TP_GR.L401D_3 = VAL_L401_3d; TP_GR.L401D_4 = 0; TP_GR.L401D_6 = 0; TP_GR.L401D_7 = VAL_L401_7d; TP_GR.L401D_8 = 0;

            TP_GR.L401C_2 = 0; TP_GR.L401C_3 = VAL_L401_3c; TP_GR.L401C_4 = 0; TP_GR.L401C_6 = 0; TP_GR.L401C_7 = VAL_L401_7c; TP_GR.L401C_8 = 0;
            TP_GR.L401B_2 = 0; TP_GR.L401B_3 = VAL_L401_3b; TP_GR.L401B_4 = 0; TP_GR.L401B_6 = 0; TP_GR.L401B_7 = VAL_L401_7b; TP_GR.L401B_8 = 0;
            TP_GR.L401A_2 = 0; TP_GR.L401A_3 = 0; TP_GR.L401A_4 = 0; TP_GR.L401A_6 = 0; TP_GR.L401A_7 = 0; TP_GR.L401A_8 = 0;
            //--second part begins
            TP_GR.L401_1 = TP_D.Line299;
            // Brackets are tested from highest (D) to lowest, and each test is strict. Income
            // exactly at a threshold falls into the lower bracket, which assumes VAL_L401_3d > 3c
            // > 3b.
            if (TP_GR.L401_1 > VAL_L401_3d)
            {
                TP_GR.L401D_2 = TP_GR.L401_1;
                TP_GR.L401D_4 = Sub(TP_GR.L401D_2, TP_GR.L401D_3);
                // Tax = rate × (income − bracket threshold) + bracket base amount. Bracket D uses
                // DolMultiply, while the others use DolMultiplyQC.
                TP_GR.L401D_6 = DolMultiply(TP_GR.L401D_4, VAL_L401_5dPer);
                TP_GR.L401D_8 = TP_GR.L401D_6 + TP_GR.L401D_7;
                TP_D.Line401 = TP_GR.L401D_8;
            }
            else if (TP_GR.L401_1 > VAL_L401_3c)
            {
                TP_GR.L401C_2 = TP_GR.L401_1;
                TP_GR.L401C_4 = Sub(TP_GR.L401C_2, TP_GR.L401C_3);
                TP_GR.L401C_6 = DolMultiplyQC(TP_GR.L401C_4, VAL_L401_5cPer);
                TP_GR.L401C_8 = TP_GR.L401C_6 + TP_GR.L401C_7;
                TP_D.Line401 = TP_GR.L401C_8;
            }
            else if (TP_GR.L401_1 > VAL_L401_3b)
            {
                TP_GR.L401B_2 = TP_GR.L401_1;
                TP_GR.L401B_4 = Sub(TP_GR.L401B_2, TP_GR.L401B_3);
                TP_GR.L401B_6 = DolMultiplyQC(TP_GR.L401B_4, VAL_L401_5bPer);
                TP_GR.L401B_8 = TP_GR.L401B_6 + TP_GR.L401B_7;
                TP_D.Line401 = TP_GR.L401B_8;
            }
            else
            {
                TP_GR.L401A_2 = TP_GR.L401_1;
                TP_GR.L401A_4 = Sub(TP_GR.L401A_2, TP_GR.L401A_3);
                TP_GR.L401A_6 = DolMultiplyQC(TP_GR.L401A_4, VAL_L401_5aPer);
                TP_GR.L401A_8 = TP_GR.L401A_6 + TP_GR.L401A_7;
                TP_D.Line401 = TP_GR.L401A_8;
            }
            // L401A is flagged "Yes" only when the resulting tax is zero.
            if (Zero(TP_D.Line401))
                TP_D.L401A = "Yes";
            else
                TP_D.L401A = "";
        }

        private void ProcessWC414()
        {
            // L414_1 is clamped on the row itself, and then split into a first slice up to
            // VAL_L414_2Max at Per1 and the remainder at Per2. Example: with a 2000 slice limit,
            // 3000 gives L414_2=2000 and L414_3=1000.
            if (DblGreater(TP_GR.L414_1, VAL_L414_1Max)) TP_GR.L414_1 = VAL_L414_1Max;
            TP_GR.L414_2 = TP_GR.L414_1;
            if (TP_GR.L414_2 > VAL_L414_2Max) TP_GR.L414_2 = VAL_L414_2Max;
            TP_GR.L414_3 = Sub(TP_GR.L414_1, TP_GR.L414_2);
            TP_GR.L414_10 = DolMultiplyQC(TP_GR.L414_2, VAL_L414_Per1);
            TP_GR.L414_11 = DolMultiplyQC(TP_GR.L414_3, VAL_L414_Per2);
            TP_GR.L414_14 = TP_GR.L414_10 + TP_GR.L414_11;
            // The combined amount is capped before it is copied to TP_D.Line414.
            if (TP_GR.L414_14 > VAL_L414_Max) TP_GR.L414_14 = VAL_L414_Max;
            TP_D.Line414 = TP_GR.L414_14;
        }

        private void ProcessWC432()
        {
            TaxQCDataRep.TP_D250Row d250 = _qcDataRep.TP_D250.Rows[0] as TaxQCDataRep.TP_D250Row;
            TaxQCDataRep.TP_D297Row d297 = _qcDataRep.TP_D297.Rows[0] as TaxQCDataRep.TP_D297Row;
            TP_GR.L432_1 = TP_D.Line139;
            TP_GR.L432_2 = DolMultiplyQC(TP_GR.L432_1, VAL_L432_4Per);
            TP_GR.L432_5 = TP_D.Line241;
            TP_GR.L432_6 = d250.L09;
            TP_GR.L432_7 = Sub(TP_D.Line287, TP_D.Line287_3);
            TP_GR.L432_8 = d297.Line1 + d297.Line13;
            TP_GR.L432_11 = TP_GR.L432_2 + TP_GR.L432_4 + TP_GR.L432_5 + TP_GR.L432_6 + TP_GR.L432_7 + TP_GR.L432_8 + TP_GR.L432_9 + TP_GR.L432_10;

            TP_GR.L432_14 = TP_D.Line128;
            TP_GR.L432_15 = TP_D.Line166 + TP_D.Line167;
            TP_GR.L432_16 = Sub(TP_GR.L432_14, TP_GR.L432_15);
            TP_GR.L432_17 = DolMultiplyQC(TP_D.Line234, VAL_L432_17Per);
            TP_GR.L432_19 = VAL_L432_19;
            TP_GR.L432_20 = TP_GR.L432_16 + TP_GR.L432_17 + TP_GR.L432_18 + TP_GR.L432_19;
            TP_GR.L432_21 = Sub(TP_GR.L432_11, TP_GR.L432_20);
            TP_GR.L432_24 = DolMultiplyQC(TP_GR.L432_21, VAL_L432_24Per);
            TP_GR.L432_25 = TP_D.Line399;
            TP_GR.L432_26 = TP_D.Line398_1;
            TP_GR.L432_27 = Sub(TP_GR.L432_25, TP_GR.L432_26);
            TP_GR.L432_28 = Sub(TP_GR.L432_24, TP_GR.L432_27);
            TP_GR.L432_29 = TP_D.Line430;
            TP_GR.L432_30 = TP_D.Line431;
            TP_GR.L432_31 = Sub(TP_GR.L432_29, TP_GR.L432_30);
            TP_GR.L432_32 = TP_GR.L432_28 - TP_GR.L432_31;
        }

        private void ProcessWC445()
        {
            TaxQCDataRep.LE35Row le35 = _qcDataRep.LE35.Rows[0] as TaxQCDataRep.LE35Row;
            TaxQCDataRep.TP_LRow tpL = _qcDataRep.TP_L.Rows[0] as TaxQCDataRep.TP_LRow;

            // Both rows are indexed by rowId and are fetched before the RequireLE35 check, so they
            // must exist even when the method returns early.
            TaxDataRep.RC381Row rc381 = engMgr.DataCache.RC381.Rows[rowId] as TaxDataRep.RC381Row;
            TaxDataRep.FS8QRow fs8q = engMgr.DataCache.FS8Q.Rows[rowId] as TaxDataRep.FS8QRow;

            if (RequireLE35)
                return;

            double personalMonths = 0;
            // When both are positive, the FS8Q month count replaces the RC381 one.
            if (rc381.LineB > 0) personalMonths = rc381.LineB;
            if (fs8q.LineA > 0) personalMonths = fs8q.LineA;

            // tpL.Line27 is prorated by months/12; for example, 6 months keeps half. Negative
            // results are floored at 0.
            TP_GR.L445_1 = DolMultiplyQC(tpL.Line27, personalMonths / 12);
            if (TP_GR.L445_1 < 0) TP_GR.L445_1 = 0;
            TP_GR.L445_3 = le35.Line22_1;

            TP_GR.L445_4 = TP_D.Line98;
            TP_GR.L445_5 = DolMultiplyQC(TP_GR.L445_4, VAL_L445_5Per);
            TP_GR.L445_6 = VAL_L445_6;
            TP_GR.L445_7 = TP_GR.L445_5 + TP_GR.L445_6;
            TP_GR.L445_8 = TP_D.Line98_1;

            if (Zero(TP_D.Line98) && Zero(TP_D.Line98_1))
            {
                TP_GR.L445_15 = 0;
            }
            else
            {
                TP_GR.L445_15 = TP_GR.L445_8;
                if (TP_GR.L445_15 > TP_GR.L445_7) TP_GR.L445_15 = TP_GR.L445_7;
            }
            // Total of the parts, capped, less a fixed amount, times a rate, capped again, then
            // reduced by a rate of Line98. Results at or below the rounding tolerance become 0.
            TP_GR.L445_16 = TP_GR.L445_1 + tpL.Line40 + TP_GR.L445_3 + TP_GR.L445_15;
            if (DblGreater(TP_GR.L445_16, VAL_L445_16Max)) TP_GR.L445_16 = VAL_L445_16Max;
            TP_GR.L445_17 = VAL_L445_17;
            TP_GR.L445_18 = Sub(TP_GR.L445_16, TP_GR.L445_17);
            TP_GR.L445_19 = DolMultiplyQC(TP_GR.L445_18, VAL_L445_19Per);

            if (TP_GR.L445_19 > VAL_L445_19Max) TP_GR.L445_19 = VAL_L445_19Max;
            TP_GR.L445_20 = DolMultiplyQC(TP_GR.L445_4, VAL_L445_20);
            TP_GR.L445_21 = Sub(TP_GR.L445_19, TP_GR.L445_20);
            if (TP_GR.L445_21 <= VAL_L445_roundingOffError) TP_GR.L445_21 = 0;
            if (Zero(tpL.Line40))
                TP_GR.L445_37 = DolMultiplyQC(TP_GR.L445_21, VAL_L445_37Per);
            else
            {
                double Work_L445_16 = TP_GR.L445_1 + TP_GR.L445_3 + TP_GR.L445_15;
                if (DblGreater(Work_L445_16, VAL_L445_16Max)) Work_L445_16 = VAL_L445_16Max;
                double Work_L445_19 = DolMultiplyQC(Sub(Work_L445_16, TP_GR.L445_17), VAL_L445_19Per);
                if (Work_L445_19 > VAL_L445_19Max) Work_L445_19 = VAL_L445_19Max;
                double Work_L445_21 = Sub(Work_L445_19, DolMultiplyQC(TP_GR.L445_4, VAL_L445_20));
                if (Work_L445_21 <= VAL_L445_roundingOffError) Work_L445_21 = 0;
                TP_GR.L445_37 = DolMultiplyQC(Work_L445_21, VAL_L445_37Per);
            }
            if (Nzero(TP_GR.L445_2) && TP_GR.L445_21 > VAL_L445_roundingOffError)
                TP_D.Line444 = "Yes";
            else
                TP_D.Line444 = "No";

            // While processing LE35, Schedule 8 is re-run only if either Netfile field L5549 or
            // L5548 is zero.
            bool isL445Created = (!Zero(Netfile.L5549) && !Zero(Netfile.L5548));
            if (ProcessingTableName.Equals("LE35") && !isL445Created) ProcessSchedule8();
        }

        private void ProcessWC448()
        {
            TaxQCDataRep.TP_D148Row d148 = _qcDataRep.TP_D148.Rows[0] as TaxQCDataRep.TP_D148Row;
            TP_GR.L448_1 = TP_D.Line275;
            // Fixed thresholds: at or below 18570 no amount is due, and only income at or above
            // 134095 is charged.
            TP_GR.L448_3A = 18570;
            TP_GR.L448_3B = 41265;
            TP_GR.L448_3C = 134095;
            TP_GR.L448_7A = 0;
            TP_GR.L448_7B = 0;
            TP_GR.L448_7C = 0;

            const double TOTAL = 1000;
            TP_GR.L448_2A = TP_GR.L448_6A = TP_GR.L448_8A = TP_GR.L448_4A = TP_GR.L448_2B = TP_GR.L448_6B = TP_GR.L448_8B = TP_GR.L448_4B = TP_GR.L448_2C = TP_GR.L448_6C = TP_GR.L448_8C = TP_GR.L448_4C = 0;
            bool isSumZero = false;
            int userAge = UserAge();
            // A preset code survives only as 33 with age over 65, or as 34 with age exactly 65;
            // any other preset is cleared to 0.
            if (TP_D.Line448_2 != 33 || userAge <= 65)
            {
                if (TP_D.Line448_2 != 34 || userAge != 65)
                {
                    TP_D.Line448_2 = 0;
                }
            }

            // Unless Line448_1O is checked, Line448_1 is recomputed from L448_2 + L448_3 and then
            // selects the income limit below.
            if (!IsChecked(TP_D, "Line448_1O")) TP_D.Line448_1 = TP_D.L448_2 + TP_D.L448_3;
            // This test and the marital tests below both run, so a later match can replace code 10
            // with another code.
            if (TP_GR.L448_1 <= TP_GR.L448_3A)
            {
                isSumZero = true;
                TP_D.Line448_2 = 10;
            }
            if (!IsQcMaried)
            {
                if (TP_D.Line448_1 == 1 && TP_GR.L448_1 <= 23880)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 12;
                }
                else if (TP_D.Line448_1 >= 2 && TP_GR.L448_1 <= 27055)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 14;
                }
                else if (UserAge() > 65 && d148.Line7 > Box27Threshold)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 27;
                }
            }
            else
            {
                // For couples, the spouse amount Line51 is added to income before the limits
                // 23880, 27055 and 29985 are checked. The first true branch sets the code, so
                // branch order decides between 28, 29 and 31.
                double L448_1U = TP_GR.L448_1 + TP_D.Line51;
                int spouseAge = SpouseAge();

                if (L448_1U <= 23880 && TP_D.Line448_1 == 0)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 16;
                }
                else if (TP_D.Line448_1 == 1 && L448_1U <= 27055)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 18;
                }
                else if (TP_D.Line448_1 >= 2 && L448_1U <= 29985)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 20;
                }
                else if (userAge > 65 && spouseAge > 65 && d148.Line7 > Box28Threshold)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 28;
                }
                else if (userAge > 65 && spouseAge > 59 && spouseAge < 65 && d148.Line7 > Box29Threshold)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 29;
                }
                else if (userAge > 65 && spouseAge > 59 && d148.Line7 > Box31Threshold)
                {
                    isSumZero = true;
                    TP_D.Line448_2 = 31;
                }
            }
            // Any exemption code leaves the amount at 0.
            if (isSumZero)
                TP_D.Line448 = 0;
            else
            {
                TP_D.Line448 = 0;
                // Only income at or above 134095 is charged: 4% of the excess, capped at 1000.
                // Example: 144095 gives 10000 × 0.04 = 400. Income between 18570 and 134095
                // without an exemption also yields 0.
                if (TP_GR.L448_1 >= TP_GR.L448_3B && TP_GR.L448_1 >= TP_GR.L448_3C)
                {
                    TP_GR.L448_2C = TP_GR.L448_1;
                    TP_GR.L448_4C = Sub(TP_GR.L448_2C, TP_GR.L448_3C);
                    TP_GR.L448_6C = DolMultiplyQC(TP_GR.L448_4C, 0.04);
                    TP_GR.L448_8C = TP_GR.L448_6C + TP_GR.L448_7C;
                    if (TP_GR.L448_8C > TOTAL) TP_GR.L448_8C = TOTAL;
                    TP_D.Line448 = TP_GR.L448_8C;
                }
            }
        }
		#endregion

		#region LR

        //--Line 442 constant
        private int TP_DLine442
        {
            // Returns the number (1–6) of the single nonzero Line443 field, 55 when more than one
            // is nonzero, and 0 when none are.
            get
            {
                int nSummand = 0;
                if (Nzero(TP_D.Line443_1)) nSummand = 1;
                if (Nzero(TP_D.Line443_2)) nSummand = nSummand == 0 ? 2 : 55;
                if (Nzero(TP_D.Line443_3)) nSummand = nSummand == 0 ? 3 : 55;
                if (Nzero(TP_D.Line443_4)) nSummand = nSummand == 0 ? 4 : 55;
                if (Nzero(TP_D.Line443_5)) nSummand = nSummand == 0 ? 5 : 55;
                if (Nzero(TP_D.Line443_6)) nSummand = nSummand == 0 ? 6 : 55;
                return nSummand;
            }
        }

        /// <summary>
        /// Returns 99 at once when LO is nonzero. Otherwise it returns the number of the single
        /// nonzero line (L_RV maps to 32), 99 for two or more, and 0 for none.
        /// </summary>
        private int GetLine461(TaxQCDataRep.TP_D462Row TP_D462)
        {
            int result = 0;
            if (Nzero(TP_D462.LO)) return 99;
            if (Nzero(TP_D462.L01)) result = 1;
            if (Nzero(TP_D462.L02)) result = result == 0 ? 2 : 99;
            if (Nzero(TP_D462.L03)) result = result == 0 ? 3 : 99;
            if (Nzero(TP_D462.L04)) result = result == 0 ? 4 : 99;
            if (Nzero(TP_D462.L05)) result = result == 0 ? 5 : 99;
            if (Nzero(TP_D462.L06)) result = result == 0 ? 6 : 99;
            if (Nzero(TP_D462.L07)) result = result == 0 ? 7 : 99;
            if (Nzero(TP_D462.L08)) result = result == 0 ? 8 : 99;
            if (Nzero(TP_D462.L09)) result = result == 0 ? 9 : 99;
            if (Nzero(TP_D462.L10)) result = result == 0 ? 10 : 99;
            if (Nzero(TP_D462.L11)) result = result == 0 ? 11 : 99;
            if (Nzero(TP_D462.L15)) result = result == 0 ? 15 : 99;
            if (Nzero(TP_D462.L18)) result = result == 0 ? 18 : 99;
            if (Nzero(TP_D462.L19)) result = result == 0 ? 19 : 99;
            if (Nzero(TP_D462.L20)) result = result == 0 ? 20 : 99;
            if (Nzero(TP_D462.L21)) result = result == 0 ? 21 : 99;
            if (Nzero(TP_D462.L24)) result = result == 0 ? 24 : 99;
            if (Nzero(TP_D462.L25)) result = result == 0 ? 25 : 99;
            if (Nzero(TP_D462.L28)) result = result == 0 ? 28 : 99;
            if (Nzero(TP_D462.L29)) result = result == 0 ? 29 : 99;
            if (Nzero(TP_D462.L30)) result = result == 0 ? 30 : 99;
            if (Nzero(TP_D462.L_RV)) result = result == 0 ? 32 : 99;
            return result;
        }

        //--Adoption expenses
        private double GetAdoptionExpenses()
        {
            // Sums Adp_p over all dependants, skipping nulls; with no dependants the result is 0.
            double result = 0;
            foreach (DataRow childRow in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow _child = childRow as TaxDataRep.DependantRow;
                if (!_child.IsAdp_pNull()) result += _child.Adp_p;
            }
            return result;
        }

        /// <summary>
        /// Getter with side effects: it runs the schedule processors, writes each source line onto
        /// the TP_D462 row (and the TP1029_TM row), sets TP_D.Line461 from the filled row, and
        /// returns the total of all listed lines.
        /// </summary>
        private double LINE462
        {
            get
            {
                TaxQCDataRep.TP_D462Row TP_D462 = _qcDataRep.TP_D462.Rows[0] as TaxQCDataRep.TP_D462Row;
                TaxQCDataRep.TP1029_TMRow TP1029_TM = _qcDataRep.TP1029_TM.Rows[0] as TaxQCDataRep.TP1029_TMRow;
                double sum = 0;

                // Each Process call runs just before its output is read, so the values copied into
                // the row are current. L24 is set here but added to the sum only at the end.
                ProcessSB();
                TP_D462.L01 = TP_B.Line50;
                sum = sum + TP_D462.L01;
                TP_D462.L24 = TP_B.Line69;

                ProcessSH();
                TP_D462.L02 = TP_H.Line53 + TP_H.L84;
                sum = sum + TP_D462.L02;

                ProcessSE_C();
                TP_D462.L05 = TP_E.Line60;
                sum = sum + TP_D462.L05;

                bool enableInMemNotification = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                try
                {
                    double value07 = GetAdoptionExpenses();
                    // The cap is half of the provincial adoption expenses. With box L06_1 checked,
                    // the user's L06 is kept but capped; otherwise L06 is forced to the cap.
                    double max07 = DolMultiplyQC(GetProvAdoptionExpenses(), 0.5);
                    if (IsChecked(TP_D462, "L06_1"))
                    {
                        if (TP_D462.L06 > max07) TP_D462.L06 = max07;
                    }
                    else if (!DblEqual(TP_D462.L06, max07))
                    {
                        TP_D462.L06 = max07;
                    }
                    // L06A records the raw adoption total only when L06 is nonzero.
                    if (!DblEqual(TP_D462.L06, 0)) TP_D462.L06A = value07;
                }
                finally
                {
                    // The notification setting is restored in finally, so an exception above still
                    // leaves it as it was.
                    engMgr.EnableInMemDbNotification = enableInMemNotification;
                }

                TP_D462.L11 = ProcessTP1029_8_66_2(); sum = sum + TP_D462.L11;

                ProcessSO(); TP_D462.L21 = TP_O.Line35; sum = sum + TP_D462.L21;
                // L_RV is stored here and added in the final sum.
                TP_D462.L_RV = ProcessTP1029_LR();

                SetChildrenActivity(TP_D462);

                // Filers aged 70 or more with Line275 at or below 40865 get 20% of L28_1 + L28_2,
                // capped at 40, split in proportion. Example: 150 and 50 give 200 × 0.2 = 40,
                // split as 30 and 10.
                if (UserAge() >= 70 && TP_D.Line275 <= 40865)
                {
                    double childTotal = TP_D462.L28_1 + TP_D462.L28_2;
                    TP_D462.L28 = DolMultiplyQC(childTotal, 0.2);
                    if (TP_D462.L28 > 40) TP_D462.L28 = 40;
                    TP_D462.L28_1N = DolMultiplyQC(TP_D462.L28, TP_D462.L28_1 / childTotal);
                    TP_D462.L28_2N = DolMultiplyQC(TP_D462.L28, TP_D462.L28_2 / childTotal);
                }
                else
                {
                    TP_D462.L28 = TP_D462.L28_1N = TP_D462.L28_2N = 0;
                }
                if (UserAge() >= 65)
                {
                    // From age 65, Line41 and Line43 are each capped at 500 on the row, and L29 is
                    // their sum less Line45. Below 65, all these lines are zeroed.
                    if (TP1029_TM.Line41 > 500) TP1029_TM.Line41 = 500;
                    if (TP1029_TM.Line43 > 500) TP1029_TM.Line43 = 500;
                    TP1029_TM.Line44 = TP1029_TM.Line41 + TP1029_TM.Line43;
                    TP_D462.L29 = TP1029_TM.Line46 = Sub(TP1029_TM.Line44, TP1029_TM.Line45);
                }
                else
                {
                    TP1029_TM.Line44 = TP1029_TM.Line41 = TP1029_TM.Line43 = 0;
                    TP_D462.L29 = TP1029_TM.Line46 = 0;
                }

                // Lines not already added above are summed here; LO adds to the total even though
                // it also forces code 99.
                sum = sum + TP_D462.L03 + TP_D462.L04 + TP_D462.L06 + TP_D462.L07 + TP_D462.L08 + TP_D462.L09 + TP_D462.L10 +
                    TP_D462.L15 + TP_D462.L18 + TP_D462.L19 + TP_D462.L20 + TP_D462.L24 + TP_D462.L25 + TP_D462.L28 + TP_D462.L29 +
                    TP_D462.L30 + TP_D462.L_RV + TP_D462.LO;

                TP_D.Line461 = GetLine461(TP_D462);

                return sum;
            }
        }

		#endregion
    }
}
