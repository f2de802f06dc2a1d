/*
 * Computes the provincial part of a return for the province whose symbol is NL, as a
 * ProvincialTaxProcessor subclass that fills the P428 row and its side forms from federal, income
 * and worksheet values. ProcessP428 is the main path. It sets bracket thresholds, builds the
 * non-refundable credit lines and takes bracket tax, then applies dividend credits, the T1272 and
 * T1297 credits, a low-income reduction and the DeficitLevy amount before calling
 * ProcessTaxResult. ProvTax runs twice, around ProvincialForeignTax, so that the second pass uses
 * the T2209 credit. Spouse figures come through spouseEngMgr, and HandleProvincialTax sends edits
 * of this province's own forms to ProcessP428 or ProcessP479.
 */
using System;
using System.Collections.Specialized;
namespace ZenleRex.TaxEngine 
{
	public class NewfoundlandTaxProcessor:ProvincialTaxProcessor
	{
		/// <summary>
		/// Loads the province's constants into the base-class tables. In the political contribution
		/// values, 100 × .75 = 75 matches col26, 75 + 450 × .5 = 300 matches col36, and 300 + 600 ×
		/// .3333 ≈ 500 matches limitclaim at the 1150 contribution limit, so the three bands must
		/// be edited together.
		/// </summary>
		public NewfoundlandTaxProcessor(TaxEngineManager currentEngineMgr,int rowNumber):base(currentEngineMgr,rowNumber)
		{
			userTaxResult.Line479 = 0;
            politicalContib.limitcontrib = 1150;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;
            politicalContib.col14 = .75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 100;
            politicalContib.col24 = .5;
            politicalContib.col26 = 75;
            politicalContib.col32 = 550;
            politicalContib.col34 = .3333;
            politicalContib.col36 = 300;
            PWS.Line5808_5 = .15;
            line5820Limit = 2795;
            line5840Limit = 2783;
            PWS.Line5844_1 = 2795;
            PWS.Line5844_3 = 2376;
            PWS.Line5844_M1 = 5939;
            PWS.Line5844_M2 = 8734;
            PWS.Line5872_2M = 1917;
            PWS.Line5872_3M = 100000000;
            // These two s2Value limits hold the same numbers as _PWSLine5808_3 and _PWSLine5808_1
            // below, so a change to one pair should be matched in the other.
            s2Value.netIncomeLimit = 30790;
            s2Value.line1Limit = 5619;
            s2Value.line2Limit = 1000;
            s11Value.line3Base = 60;
			s11Value.line4Base=200;
			s11Value.line17Max=5000;
			userTaxResult.Line479 = 0;
		}	
		/// <summary>
		/// Line5804Base holds the same value as _PWSLine5820_1, and Line5812Base the same as
		/// _PWSLine5816_1. ProcessP428 uses these private copies while the base worksheet reads the
		/// overrides.
		/// </summary>
		private double Line5804Base=8802;
		private double Line5816Max=7192;
		private double Line5812Base=7912;
		private double Line5812Max=7192;

        public override void ClearInputFields()
        {
            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P428.LowTax = "no";
            P428.Line40_1 = 0;
            P428.Line41_1 = 0;
            P428.Line56 = 0;
            P428.Line58 = 0;
            P428.Line60 = 0;
            P428.Line63_1 = 0;
            P428.Line75 = 0;
            P479.Line40MB0 = 0;
            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";
            // Line5860 is mapped onto P428.Line23, so this clears Line23.
            Line5860 = 0;
            TaxDataRep.PS2Row oPs2Row = (TaxDataRep.PS2Row)engMgr.DataCache.PS2.Rows[rowId];
            if (oPs2Row != null)
            {
                oPs2Row.Line1 = oPs2Row.Line2 = oPs2Row.Line3 = oPs2Row.Line4 = oPs2Row.Line5 =
                oPs2Row.Line6 = oPs2Row.Line7 = oPs2Row.Line8 = oPs2Row.Line9 = 0;
            }
            ClearT1163();
        }

		protected override double AdoptionExpenseMax
        {
			get
			{
				return TaxGlobalContants.AdoptionExpNLMax;
			}
		}

        /// <summary>
        /// Same value as PWS.Line5844_M1 set in the constructor's neighbour _PWSLine5848_1? No:
        /// same value as s2Value.line1Limit in the constructor.
        /// </summary>
        private double _PWSLine5808_1 = 5619;
		protected override double PWSLine5808_1
        {
			get
			{
				return _PWSLine5808_1;
			}
		}

        private double _PWSLine5808_3 = 30790;
		protected override double PWSLine5808_3
        {
			get
			{
				return _PWSLine5808_3;
			}
		}

        private double _PWSLine5816_1 = 7912;
		protected override double PWSLine5816_1
        {
			get
			{
				return _PWSLine5816_1;
			}
		}

        private double _PWSLine5820_1 = 8802;
		protected override double PWSLine5820_1
        {
			get
			{
				return _PWSLine5820_1;
			}
		}

        private double _PWSLine5840_1 = 16455;
		protected override double PWSLine5840_1
        {
			get
			{
				return _PWSLine5840_1;
			}
		}

        /// <summary>
        /// Same value as PWS.Line5844_M1, which ProcessP428 uses for Line19.
        /// </summary>
        private double _PWSLine5848_1 = 5939;
		protected override double PWSLine5848_1
        {
			get
			{
				return _PWSLine5848_1;
			}
		}

		public override double Line5860
        {
			get
			{
				return P428.Line23;
			}
			set
			{
				P428.Line23 = value;
			}
		}

		/// <summary>
		/// Adds to the base rate the bracket rate picked by comparing P428.Line1 with the
		/// thresholds Line3_3..Line6_3 that ProcessP428 writes. The rates match the bracket
		/// multipliers used there. For example, Line1 = 50,000 lies between 35,148 and 70,295, so
		/// 13.5 is added.
		/// </summary>
		protected override double MarginalRate(double netinc)
        {
			double r = base.MarginalRate(netinc);
			double fed=0;
			if(P428.Line1 <= P428.Line3_3)
            {
                fed = 8.2;
            }
			else if(P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                fed = 13.5;
            }
            else if (P428.Line1 <= P428.Line5_3 && P428.Line1 > P428.Line4_3)
            {
                fed = 14.55;
            }
            else if (P428.Line1 <= P428.Line6_3 && P428.Line1 > P428.Line5_3)
            {
                fed = 15.8;
            }
            else
            {
                fed = 16.8;
            }
            
			return fed+r;
		}

		public override string ProvSymbol
        {
			get
			{
				return "NL";
			}
		}

		protected override string ProvNetfile
        {
			get
			{
				return "NLNetFile.xml";
			}
		}

		/// <summary>
		/// Adds province-specific consistency errors to the base list. Line41_1 may not exceed
		/// income Line180. The T1206 amounts L5572 and L5589 are bounded by Line1 and L6834. When
		/// T1206 Line1 is above 0.99, Line40_1 + Line41_1 must not exceed it.
		/// </summary>
		protected override StringCollection NetfileErrors
        {
			get
			{
                TaxDataRep.P428Row p428Row = (TaxDataRep.P428Row)engMgr.DataCache.P428.Rows[rowId];
                StringCollection errors = base.NetfileErrors;
                if (p428Row.Line41_1 > userIncome.Line180)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6168_SANITY180));
                }
                TaxDataRep.T1206Row t1206Row = (TaxDataRep.T1206Row)engMgr.DataCache.T1206.Rows[rowId];
                if(t1206Row.L5572 > (t1206Row.Line1 - t1206Row.L6834))
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5572_SANITY));
                if(t1206Row.L5589 > t1206Row.L6834)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5589_SANITY));
                if(t1206Row.L5589 > p428Row.Line41_1)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NL6168_5589_SANITY));
                if(t1206Row.Line1 > 0.99 && p428Row.Line41_1 + p428Row.Line40_1 > t1206Row.Line1)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NL5572_5589_SANITY));
                return errors;
            }
		}

		protected override StringCollection NetfileWarnings
        {
			get
			{
				StringCollection warnings = base.NetfileWarnings;
				// Warns when a dividend credit exists in Line41 but neither dividend split field
				// Line40_1 nor Line41_1 was entered.
				if(Nzero(P428.Line41) && Zero(P428.Line40_1) && Zero(P428.Line41_1))
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.NL_DIVIDENT));
                }
				return warnings;
			}
		}

		protected override double T1206LineCol2
        {
			get
			{
				return 0.168;

			}
		}

		/// <summary>
		/// Only a setter: the T1206 processing writes its result into P428.Line38, which
		/// ProcessP428 adds to Line37 to form Line39.
		/// </summary>
		protected override double T1206LineCol3
        {
			set
			{
				P428.Line38 = value;
			}
		}

		protected override double T1206LineCol4
        {
			get
			{
				return 0.054;
			}
		}

		protected override double T1206LineCol5
        {
			get
			{
				return 0.041;
			}
		}

		protected override double T1206LineCol6
        {
			get
			{
				return P428.Line50;
			}
		}

		protected override double T1206LineCol7
        {
			get
			{
				return P428.Line78;
			}
		}

		protected override double PoliticalContribution
        {
			get
			{
				return P428.Polit;
			}
		}

		protected override bool PromptForSPUCCB
        {
			get
			{
				// Returns the state of the LowTax checkbox, which ProvTax also checks before it
				// computes the low-income reduction for a married filer.
				return IsChecked(P428, "LowTax");
			}
		}

		public override void ClaimCredits(bool claim)
        {
			// Stores "Y" or "N" in LowTax; ClaimProvSpousalCredits below writes the same field in
			// the same way.
			if(claim)
            {
                P428.LowTax = "Y";
            }
			else
            {
                P428.LowTax = "N";
            }
		}

		/// <summary>
        /// Tax For Children
        /// </summary>
		protected override double RC359_PROV_PER
        {
			get
			{
				return 49.8;
			}
		}

		/// <summary>
		/// Spousal Non Refundable Tax Credit...
		/// </summary>
		protected override double SpS2Line1()
        {
            // Reads the spouse's own P428 Line10 from the spouse engine's cache, not from this
            // return.
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line10");
		}


		/// <summary>
        /// Spousal Non Refundable Tax Credit...
        /// </summary>
		protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line19");
		}

		/// <summary>
        /// Spousal Non Refundable Tax Credit...
        /// </summary>
		protected override double SpS2Line6()
        {
			// Above the first threshold the spouse's taxable income is worked back from their
			// bracket tax Line37. The 8.2 divisor is the same rate used in
			// S11TaxOnTaxableIncome.
			double Line260 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
			if(Line260 > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line37"), (100/8.2));
            }
			else
            {
                return Line260;
            }   
		}

		/// <summary>
        /// Spousal Non Refundable Tax Credit...
        /// </summary>
		protected override double SpS2Line7()
        {
			// Adds the spouse's credit lines from P428, federal tax, net income and RC269. This is
			// the spouse-side counterpart of S11Line8.
			return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line9") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line14") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line15") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line16") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "L5833") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line22") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line317") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line362") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserNetIncome, "Line214") +
				   spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "L5120");
		}

		/// <summary>
        /// Spousal Non Refundable Tax Credit...
        /// </summary>
		protected override double S11Line8()
        {
			// Adds P428 Line9 through Line20 by name, then L5833, RC269 L5120, federal Line317 and
			// Line362, and net income Line214.
			double line8Val = 0;
			
			for(int i=9; i<21; i++)
            {
                line8Val += GetValue("P428", "Line" + Convert.ToString(i));
            }

			line8Val += P428.L5833;
			line8Val += GetValue("RC269", "L5120");

			line8Val += userFederalTax.Line317;

			line8Val += userFederalTax.Line362;

            line8Val += userNetIncome.Line214;

			return line8Val;
		}

		public override void ClaimProvSpousalCredits(bool claim)
        {
			if(claim)
            {
                P428.LowTax = "Y";
            }
			else
            {
                P428.LowTax = "N";
            }
		}

		/// <summary>
        /// Spousal Non Refundable Tax Credit...
        /// </summary>
		protected override double S11TaxOnTaxableIncome
        {
			get
			{
				// Same rule as SpS2Line6, applied to this return. For example, Line37 = 4,887.02
				// gives about 4,887.02 × 100 / 8.2 ≈ 59,597.8.
				if(userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line37, (100/8.2));
                }
				else
                {
                    return userTaxableIncome.Line260;
                }
		
			}
		}

		protected override void ProcessP428()
        {
			// The worksheet runs first because most credit lines below copy PWS results.
			ProcessWorkSheet();
			TaxDataRep.P428Row row = (TaxDataRep.P428Row)engMgr.DataCache.P428.Rows[rowId];
			if (row == null) return;
			// Clears the Line2_x to Line4_x working cells, except the _5 column, so that only the
			// bracket chosen below keeps values from this run. The thresholds are then set again.
			for(int i=2; i<5; i++)
            {
				for(int k=2; k<9; k++)
                {
					if(k!=5) 
						row["Line"+i+"_"+k] = 0;
                }
            }
			row.Line3_3 = 35148;
			row.Line3_7 = 2882;
			row.Line4_3 = 70295;
			row.Line4_7 = 7627;
			row.Line5_3 = 125500;
			row.Line5_7 = 15659;
			row.Line6_3 = 175700;
			row.Line6_7 = 23591;
			bool IsBankRupt = engMgr.IsBankrupt;
			double BRFactor=1;
			if(IsBankRupt) 
                BRFactor = ProrateBankRuptFactor;
			// Factor prorates base amounts. BRFactor stays 1 unless the return is bankrupt.
			double Factor = ProrateFactor;
			row.Line9 = DolMultiply(Line5804Base,Factor);
			double Temp=0;
			row.Line1 = GetValue("UserTaxableIncome","Line260");
			row.Line10 = PWS.Line5808_7;
			Temp = PWS.Line5816_3;
			double Max = DolMultiply(Line5816Max , Factor);
			// Line12 is the worksheet amount capped at the prorated Line5816Max, then scaled by
			// BRFactor.
			row.Line12 = Temp > Max ? Max : Temp;
			row.Line12 = DolMultiply(row.Line12,BRFactor);
			// With the override unchecked, Line13 follows the worksheet result. With it checked,
			// the user's value is kept but pulled down to the worksheet result, except while the
			// engine is loading. Line18 and Line20 below follow the same rule.
			if(!IsChecked(row, "L5820Over"))
            {
                if (!DblEqual(row.Line13, PWS.Line5820_5))
                {
                    row.Line13 = PWS.Line5820_5;
                }
            }
            else
            {
                if (row.Line13 > PWS.Line5820_5 && !engMgr.Loading)
                {
                    row.Line13 = PWS.Line5820_5;
                }
            }
			if(!IsChecked(row, "L5840Over"))
            {
                if (!DblEqual(row.Line18, PWS.Line5840_5))
                {
                    row.Line18 = PWS.Line5840_5;
                }
            }
            else
            {
                if (row.Line18 > PWS.Line5840_5 && !engMgr.Loading)
                {
                    row.Line18 = PWS.Line5840_5;
                }
            }

			// Under 18, Line19 is the worksheet Line5844_5 plus M1, capped at M2. For example,
			// 3,000 + 5,939 = 8,939 becomes 8,734. Otherwise Line19 is M1 only when federal
			// Line316 is positive.
			if(UserAge() < 18)
            {
                Temp = GetValue("PWS", "Line5844_5");
                if (Temp > 0)
                {
                    Temp += PWS.Line5844_M1;
                    row.Line19 = Temp > PWS.Line5844_M2 ? PWS.Line5844_M2 : Temp;
                }
                else
                {
                    row.Line19 = 0;
                }
            }
			else
            {
                if(userFederalTax.Line316 > 0)
                    row.Line19 = PWS.Line5844_M1;
                else
                    row.Line19 = 0;
            }

			row.Line19 = DolMultiply(row.Line19,ProrateBankRuptFactor);
			if(!IsChecked(row, "L5848Over"))
            {
                if (!DblEqual(row.Line20, PWS.Line5848_9))
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }
            else
            {
                if (row.Line20 > PWS.Line5848_9 && !engMgr.Loading)
                {
                    row.Line20 = PWS.Line5848_9;
                }
            }

            row.Line28 = PWS.Line5872_3;
			row.Line14 = userFederalTax.Line308;
			
			row.Line15 = userFederalTax.Line310;
			
			row.Line16 = userFederalTax.Line312;
			
			row.Line17 = userFederalTax.Line314;
			
			// Line17 is capped at s2Value.line2Limit (1000).
			if(row.Line17 > s2Value.line2Limit)
                row.Line17 = s2Value.line2Limit;
			
			row.Line21 = userFederalTax.Line319;
			
			row.Line22 = GetValue(engMgr.DataCache.PS11, "Line13");
			
			row.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"),engMgr.IsBankrupt ? Factor : 1);
			
			row.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
			
			row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
			// Bracket tax: the part of Line1 above the bracket's lower threshold times the bracket
			// rate, plus the fixed tax for the brackets below. For example, Line1 = 50,000 takes
			// the second branch: (50,000 − 35,148) × .135 = 2,005.02, plus 2,882, gives Line37 =
			// 4,887.02.
			if(row.Line1 <= row.Line3_3)
            {
                row.Line2_2 = row.Line1;
                row.Line2_4 = row.Line2_2 - row.Line2_3;
                row.Line2_6 = DolMultiply(row.Line2_4, .082);
                row.Line2_8 = row.Line2_6 + row.Line2_7;
                row.Line37 = row.Line2_8;
            }
            else if (row.Line1 <= row.Line4_3 && row.Line1 > row.Line3_3)
            {
                row.Line3_2 = row.Line1;
                row.Line3_4 = row.Line3_2 - row.Line3_3;
                row.Line3_6 = DolMultiply(row.Line3_4,.135);
                row.Line3_8 = row.Line3_6 + row.Line3_7;
                row.Line37 = row.Line3_8;
            }
            else if (row.Line1 <= row.Line5_3 && row.Line1 > row.Line4_3)
            {
                row.Line4_2 = row.Line1;
                row.Line4_4 = row.Line4_2 - row.Line4_3;
                row.Line4_6 = DolMultiply(row.Line4_4,.1455);
                row.Line4_8 = row.Line4_6 + row.Line4_7;
                row.Line37 = row.Line4_8;
            }
            else if (row.Line1 <= row.Line6_3 && row.Line1 > row.Line5_3)
            {
                row.Line5_2 = row.Line1;
                row.Line5_4 = row.Line5_2 - row.Line5_3;
                row.Line5_6 = DolMultiply(row.Line5_4,.158);
                row.Line5_8 = row.Line5_6 + row.Line5_7;
                row.Line37 = row.Line5_8;
            }
            else
            {
                row.Line6_2 = row.Line1;
                row.Line6_4 = row.Line6_2 - row.Line6_3;
                row.Line6_6 = DolMultiply(row.Line6_4,.168);
                row.Line6_8 = row.Line6_6 + row.Line6_7;
                row.Line37 = row.Line6_8;
            }

			if(!IsBankRupt)
                row.Line10_1 = DolMultiply(Line5812Base , Factor);
			else
                row.Line10_1 = Line5812Base;
			// For a married filer, Line11 is Line10_1 less the federal Line303_4, floored at zero
			// and capped at Line5812Max. It is prorated if bankrupt and dropped when the spouse
			// amount is not claimed.
			if(IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;

                Temp = row.Line10_1 - row.Line10_2;
                Temp = Temp < 0 ? 0 : Temp;
                row.Line11_1 = Temp;
                row.Line11 = Temp > Line5812Max ? Line5812Max : Temp;

                if(IsBankRupt) 
                    row.Line11 = DolMultiply(row.Line11 , Factor);

                if(!ClaimSpouseAmount)
                    row.Line11 = 0;
            }
            else 
                row.Line10_2 = row.Line10_3 = row.Line11 = 0;
			// After this step at most one of Line11 and Line12 is nonzero. Line12 survives only
			// when it is larger and federal Line305 exceeds Line303.
			if(row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
            {
                row.Line11 = 0;
            }
            else
            {
                row.Line12 = 0;
            }
			
			// Line26 is 3% of net income, with a negative Line127 added back, capped at
			// PWS.Line5872_2M. For example, 40,000 with Line127 = −1,000 gives 41,000 × .03 =
			// 1,230.
			Temp = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
            {
                Temp -= userIncome.Line127;
            }
            Temp *= .03;
            row.Line26 = Temp < PWS.Line5872_2M ? Temp : PWS.Line5872_2M;

			row.Line25 = userFederalTax.Line330;
			
			row.Line27 = Sub(row.Line25 , row.Line26);
			
			row.Line29 = row.Line27 + row.Line28;

			// Notification is forced on only while L5833 is set, and the finally block restores
			// the caller's setting even if SetL5833 throws.
			bool saveEnableInEnableNotificationMemDbNotification = engMgr.EnableInMemDbNotification;
			engMgr.EnableInMemDbNotification = true;
			try
            {
                // L5833 is recalculated unless its override is checked on a married return. With
                // linked returns it goes to zero on the lower-income spouse's side, so only one
                // return claims it.
                if (!IsChecked(row, "L5833Over") || !IsMaried)
                {
                    SetL5833(row, GetProvAdoptionExpenses());
                    if (engMgr.IsLinkedReturns && !MyIncMoreSpInc)
                    {
                        SetL5833(row, 0);
                    }
                }
            }
			finally
            {
				engMgr.EnableInMemDbNotification = saveEnableInEnableNotificationMemDbNotification;
			}
		
			Temp = row.Line9;
           
			Temp += row.Line10;
            Temp += row.Line11;
			Temp += row.Line12;
			Temp += row.Line13;
			Temp += row.Line14;
			Temp += row.Line15;
			Temp += row.Line16;
			Temp += row.Line17;
			Temp += row.L5833;
			Temp += userFederalTax.Line317;
			Temp += userFederalTax.Line362;
			Temp += userNetIncome.Line214;
			Temp += row.Line18;
			Temp += row.Line19;
			Temp += row.Line20;
			Temp += row.Line21;
			Temp += row.Line22;
			Temp += row.L5860_1;
			Temp +=row.Line24;
			Temp += row.Line29;

			Temp +=GetValue(engMgr.DataCache.RC269,"L5120");

			row.Line30 = Temp;
			
			// The total credit base Line30 is converted at 8.2%. For donations, Line33_1 uses 8.2%
			// and Line34_1 uses 16.8%.
			row.Line32 = DolMultiply(Temp , .082);

			row.Line33 = DolMultiply(row.Line33_1 , .082);
			row.Line34 = DolMultiply(row.Line34_1 , .168);
			row.Line35 = row.Line33 + row.Line34;
			row.Line36 = row.Line40 = row.Line32 + row.Line35;
			row.Line39 = row.Line37 + row.Line38;
			row.Line43_1 = userNetFederalTax.Line427;

			// Must run before Line44, because it sets Line41.
			DoDividentTaxCredit();
			row.Line43 = DolMultiply(row.Line43_1 , .547);
			row.Line44 = row.Line40 + row.Line41 + row.Line42 + row.Line43;
			row.Line45 = Sub(row.Line39 ,row.Line44);
			// T691 L117 is used only when T691 L95 is nonzero.
			if(Nzero(GetValue(engMgr.DataCache.T691,"L95"))) 
                row.Line46_1 = GetValue(engMgr.DataCache.T691,"L117");
			else 
                row.Line46_1 = 0;


            
			row.Line46 = DolMultiply(row.Line46_1 ,.547);
			row.Line47 = row.Line45+ row.Line46;

			// The first ProvTax pass runs with no foreign credit, so that ProvincialForeignTax
			// receives a Line72 figure. The second pass reruns with the T2209 LP5 credit in
			// Line50.
			row.Line50 = 0;
			ProvTax(row);

			ProvincialForeignTax(row.Line72);
			row.Line50 = GetValue(engMgr.DataCache.T2209, "LP5");
			ProvTax(row);
			//L78 - Surtax for Deficit Budgets
			DeficitLevy();
			// Filers aged 17 or under go through T1206, whose overrides read Line50 and Line78 and
			// write Line38. Other filers take Line78 directly as Line428.
			if(UserAge() <= 17)
                ProcessT1206();
			else
                userTaxResult.Line428 = row.Line78;
         
			// Line76 is the part of the low-income reduction that this return could not use. A
			// linked spouse's ProvTax reads it into their Line60.
			row.Line76 = Sub(row.Line71 , row.Line62_1);

			ProcessTaxResult();	
		}

		/// <summary>
		/// Adds a levy based on P428.Line1. In each band it is 10% of the amount over the band's
		/// start plus the band's base, capped at that base plus 100. For example, 57,000 gives
		/// 2,000 × .10 + 100 = 300, capped at 200. Half of Line89 goes to Line91, which is added to
		/// Line72 to give Line78.
		/// </summary>
		private void DeficitLevy()
        {
			TaxDataRep.NL428ARow NL428ARow = (TaxDataRep.NL428ARow)engMgr.DataCache.NL428A.Rows[rowId];
			double Line1value = P428.Line1;
			
			// Taxable income of 50,000 or less carries no levy, and the band working cells are not
			// touched.
			if(Line1value <= 50000)
            {
                NL428ARow.Line89 = 0;
            }
			else if(Line1value > 50000 && Line1value <= 55000)
			{
                NL428ARow.L50_1 = Line1value;
                NL428ARow.L50_2 = NL428ARow.L50_1 - 50000;
                NL428ARow.L50_3 = NL428ARow.L50_2 * 0.10;
                NL428ARow.Line89 = NL428ARow.L50_3 <100 ? NL428ARow.L50_3 : 100;
            }
			else if(Line1value > 55000 && Line1value <= 60000)
			{
                NL428ARow.L55_1 = Line1value;
                NL428ARow.L55_2 = NL428ARow.L55_1 - 55000;
                NL428ARow.L55_3 = NL428ARow.L55_2 * 0.10;
                NL428ARow.L55_4 = NL428ARow.L55_3 + 100;
                NL428ARow.Line89 = NL428ARow.L55_4 < 200 ? NL428ARow.L55_4 : 200;
            }
			else if(Line1value > 60000 && Line1value <= 65000)
			{
                NL428ARow.L60_1 = Line1value;
                NL428ARow.L60_2 = NL428ARow.L60_1 - 60000;
                NL428ARow.L60_3 = NL428ARow.L60_2 * 0.10;
                NL428ARow.L60_4 = NL428ARow.L60_3 + 200;
                NL428ARow.Line89 = NL428ARow.L60_4 < 300 ? NL428ARow.L60_4 : 300;
            }
			else if(Line1value > 65000 && Line1value <= 70000)
			{
                NL428ARow.L65_1 = Line1value;
                NL428ARow.L65_2 = NL428ARow.L65_1 - 65000;
                NL428ARow.L65_3 = NL428ARow.L65_2 * 0.10;
                NL428ARow.L65_4 = NL428ARow.L65_3 + 300;
                NL428ARow.Line89 = NL428ARow.L65_4 < 400 ? NL428ARow.L65_4 : 400;
            }
			else if(Line1value > 70000 && Line1value <= 75000)
			{
                NL428ARow.L70_1 = Line1value;
                NL428ARow.L70_2 = NL428ARow.L70_1 - 70000;
                NL428ARow.L70_3 = NL428ARow.L70_2 * 0.10;
                NL428ARow.L70_4 = NL428ARow.L70_3 + 400;
                NL428ARow.Line89 = NL428ARow.L70_4 < 500 ? NL428ARow.L70_4 : 500;
            }
			else if(Line1value > 75000 && Line1value <= 80000)
            {
                NL428ARow.L75_1 = Line1value;
                NL428ARow.L75_2 = NL428ARow.L75_1 - 75000;
                NL428ARow.L75_3 = NL428ARow.L75_2 * 0.10;
                NL428ARow.L75_4 = NL428ARow.L75_3 + 500;
                NL428ARow.Line89 = NL428ARow.L75_4 < 600 ? NL428ARow.L75_4 : 600;
            }
			else if(Line1value > 80000 && Line1value <= 100000)
			{
                NL428ARow.L80_1 = Line1value;
                NL428ARow.L80_2 = NL428ARow.L80_1 - 80000;
                NL428ARow.L80_3 = NL428ARow.L80_2 * 0.10;
                NL428ARow.L80_4 = NL428ARow.L80_3 + 600;
                NL428ARow.Line89 = NL428ARow.L80_4 < 700 ? NL428ARow.L80_4 : 700;
            }
			else if(Line1value > 100000 && Line1value <= 125000)
			{
                NL428ARow.L100_1 = Line1value;
                NL428ARow.L100_2 = NL428ARow.L100_1 - 100000;
                NL428ARow.L100_3 = NL428ARow.L100_2 * 0.10;
                NL428ARow.L100_4 = NL428ARow.L100_3 + 700;
                NL428ARow.Line89 = NL428ARow.L100_4 < 800 ? NL428ARow.L100_4 : 800;
            }
			else if(Line1value > 125000 && Line1value <= 175000)
			{
                NL428ARow.L125_1 = Line1value;
                NL428ARow.L125_2 = NL428ARow.L125_1 - 125000;
                NL428ARow.L125_3 = NL428ARow.L125_2 * 0.10;
                NL428ARow.L125_4 = NL428ARow.L125_3 + 800;
                NL428ARow.Line89 = NL428ARow.L125_4 < 900 ? NL428ARow.L125_4 : 900;
            }
			else if(Line1value > 175000 && Line1value <= 250000)
			{
                NL428ARow.L175_1 = Line1value;
                NL428ARow.L175_2 = NL428ARow.L175_1 - 175000;
                NL428ARow.L175_3 = NL428ARow.L175_2 * 0.10;
                NL428ARow.L175_4 = NL428ARow.L175_3 + 900;
                NL428ARow.Line89 = NL428ARow.L175_4 < 1000 ? NL428ARow.L175_4 : 1000;
            }
			else if(Line1value > 250000 && Line1value <= 300000)
			{
                NL428ARow.L250_1 = Line1value;
                NL428ARow.L250_2 = NL428ARow.L250_1 - 250000;
                NL428ARow.L250_3 = NL428ARow.L250_2 * 0.10;
                NL428ARow.L250_4 = NL428ARow.L250_3 + 1000;
                NL428ARow.Line89 = NL428ARow.L250_4 < 1100 ? NL428ARow.L250_4 : 1100;
            }
			else if(Line1value > 300000 && Line1value <= 350000)
			{
                NL428ARow.L300_1 = Line1value;
                NL428ARow.L300_2 = NL428ARow.L300_1 - 300000;
                NL428ARow.L300_3 = NL428ARow.L300_2 * 0.10;
                NL428ARow.L300_4 = NL428ARow.L300_3 + 1100;
                NL428ARow.Line89 = NL428ARow.L300_4 < 1200 ? NL428ARow.L300_4 : 1200;
            }
			else if(Line1value > 350000 && Line1value <= 400000)
			{
                NL428ARow.L350_1 = Line1value;
                NL428ARow.L350_2 = NL428ARow.L350_1 - 350000;
                NL428ARow.L350_3 = NL428ARow.L350_2 * 0.10;
                NL428ARow.L350_4 = NL428ARow.L350_3 + 1200;
                NL428ARow.Line89 = NL428ARow.L350_4 < 1300 ? NL428ARow.L350_4 : 1300;
            }
			else if(Line1value > 400000 && Line1value <= 450000)
			{
                NL428ARow.L400_1 = Line1value;
                NL428ARow.L400_2 = NL428ARow.L400_1 - 400000;
                NL428ARow.L400_3 = NL428ARow.L400_2 * 0.10;
                NL428ARow.L400_4 = NL428ARow.L400_3 + 1300;
                NL428ARow.Line89 = NL428ARow.L400_4 < 1400 ? NL428ARow.L400_4 : 1400;
            }
			else if(Line1value > 450000 && Line1value <= 500000)
			{
                NL428ARow.L450_1 = Line1value;
                NL428ARow.L450_2 = NL428ARow.L450_1 - 450000;
                NL428ARow.L450_3 = NL428ARow.L450_2 * 0.10;
                NL428ARow.L450_4 = NL428ARow.L450_3 + 1400;
                NL428ARow.Line89 = NL428ARow.L450_4 < 1500 ? NL428ARow.L450_4 : 1500;
            }
			else if(Line1value > 500000 && Line1value <= 550000)
			{
                NL428ARow.L500_1 = Line1value;
                NL428ARow.L500_2 = NL428ARow.L500_1 - 500000;
                NL428ARow.L500_3 = NL428ARow.L500_2 * 0.10;
                NL428ARow.L500_4 = NL428ARow.L500_3 + 1500;
                NL428ARow.Line89 = NL428ARow.L500_4 < 1600 ? NL428ARow.L500_4 : 1600;
            }
			else if(Line1value > 550000 && Line1value <= 600000)
			{
                NL428ARow.L550_1 = Line1value;
                NL428ARow.L550_2 = NL428ARow.L550_1 - 550000;
                NL428ARow.L550_3 = NL428ARow.L550_2 * 0.10;
                NL428ARow.L550_4 = NL428ARow.L550_3 + 1600;
                NL428ARow.Line89 = NL428ARow.L550_4 < 1700 ? NL428ARow.L550_4 : 1700;
            }
			else
			{
                NL428ARow.L600_1 = Line1value;
                NL428ARow.L600_2 = NL428ARow.L600_1 - 600000;
                NL428ARow.L600_3 = NL428ARow.L600_2 * 0.10;
                NL428ARow.L600_4 = NL428ARow.L600_3 + 1700;
                NL428ARow.Line89 = NL428ARow.L600_4 < 1800 ? NL428ARow.L600_4 : 1800;
            }
			
			NL428ARow.Line91 = NL428ARow.Line89 * .5;
			P428.Line78 = P428.Line72 + NL428ARow.Line91;
		}

		/// <summary>
		/// Runs from net bracket tax Line47 to Line72, after the foreign credit Line50, the
		/// PWS.Line20 deduction, the T1272 and T1297 credits, the Line63_1 and Line75 amounts, the
		/// spouse transfer Line60 and the low-income reduction Line71.
		/// </summary>
		private void ProvTax(TaxDataRep.P428Row row)
        {
			row.Line51 = Sub(row.Line47,row.Line50);
			
			row.Line53 = PWS.Line20;
			row.Line54 = Sub( row.Line51 , row.Line53);
			// ProcessT1272 reads P428.Line57 and writes Line58, which the next line needs.
			// ProcessT1297 reads Line59, so it must come after it.
			ProcessT1272();
			row.Line59 = Sub(row.Line54 , row.Line58);
			ProcessT1297();
			row.Line62_1 = Sub(row.Line59 ,row.Line56_1);
			
			// Line63_1 is capped at 75,000 before it joins Line75.
			if(row.Line63_1 > 75000)
                row.Line63_1 = 75000;
			row.Line77 = row.Line63_1 + row.Line75;
			
			row.Line69_1 = Sub(row.Line62_1 ,row.Line77);
			// The transfer from the spouse is their unused reduction, Line76. It is zeroed when
			// bankrupt, and also when the return is not IsMariedNo5522 and Netfile L5522_3 is
			// unchecked.
			if(engMgr.IsLinkedReturns)
                row.Line60 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line76");
			if(engMgr.IsBankrupt) 
                row.Line60 = 0;
            
			if(!IsMariedNo5522 && Nzero(row.Line60) && !IsChecked(Netfile, "L5522_3"))
                row.Line60 = 0;
			
			row.Line61 = Sub(row.Line69_1 , row.Line60);

			// Builds the family income P479.inc. The L1 cells hold the filer's net income after
			// the listed adjustments, and the L2 cells hold the spouse's net income less L5230,
			// adjusted by the spouse's UCCR/RDSPR and UCCB/RDSPI amounts.
			double Line2_1 = Sub(userNetIncome.Line236 ,S3Line124Offset+ P479.RC310);
            P479.L2_1 = Sub(userInfo.SpouceNetIncome , Netfile.L5230);
			P479.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
			P479.L2_3 = P479.L2_1 + P479.L2_2;
			P479.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
			P479.L2_5 = Sub(P479.L2_3 ,P479.L2_4);
			
			P479.L1_1 = Line2_1;
			
			P479.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
            P479.L1_3 = P479.L1_1 + P479.L1_2;
			
            P479.L1_4 = userIncome.Line117 + userIncome.Line125;
			P479.L1_5 = Sub(P479.L1_3,P479.L1_4);
            P479.inc = P479.L2_5 + P479.L1_5;

			if((!IsMaried || (Zero(row.Line60) && IsChecked(row, "LowTax"))) && !engMgr.IsBankrupt)
            {
				row.Line62 = 746;
				if(IsMaried)
				{
					row.Line63 = 415;
				}
				else row.Line63 = 0;
				if(Nzero(row.Line12))
				{
					row.Line64 = 415;
				}
				else row.Line64 = 0;
				// The base is 746, plus 415 for a spouse and 415 when Line12 is nonzero, capped at
				// 1,161. For example, 746 + 415 + 415 = 1,576 is cut to 1,161.
				row.Line65 = row.Line62 + row.Line63 + row.Line64;
				if(row.Line65 > 1161)
                    row.Line65 = 1161;
				
				row.Line66 = P479.inc;
					
				// The income threshold is 32,180 with a spouse or Line12 amount, and 19,031
				// otherwise. For a single filer with a family income of 22,000: 2,969 × .16 =
				// 475.04, so Line71 = 746 − 475.04 = 270.96.
				if(Nzero(row.Line63) || Nzero(row.Line64))
                    row.Line67 = 32180;
				else 
                    row.Line67 = 19031;
				
				row.Line68 = Sub(row.Line66 , row.Line67);
				row.Line69 = DolMultiply(row.Line68 , .16);
				
				row.Line71 = Sub(row.Line65 , row.Line69);
            }
			else
            {
				for(int i=62; i<=71; i++)
					row["Line"+i] = 0;
            }
			row.Line72 = Sub(row.Line61 , row.Line71);		
		}

		/// <summary>
		/// Under 18, any Line1 amount is reported as an error and removed. The credit Line6 is the
		/// smaller of Line1 + Line2 (capped at 50,000) and P428.Line57, and it is written to
		/// P428.Line58. Line9 keeps the part not used.
		/// </summary>
		private void ProcessT1272()
        {
			TaxDataRep.NLT1272Row row = (TaxDataRep.NLT1272Row)engMgr.DataCache.NLT1272.Rows[rowId];
			if (row == null) return;
			if(UserAge() < 18 && row.Line1 > 0)
            {
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.AgeLess18, "1",  "T1272");
                row.Line1 = 0;
            }
			row.Line3 = row.Line1 + row.Line2;
			row.Line4 = row.Line3;
			if(row.Line4 > 50000)
                row.Line4 = 50000;
			row.Line5 = P428.Line57;
			row.Line6 = row.Line4;
			if(row.Line6 > row.Line5)
                row.Line6 = row.Line5;
			P428.Line58 = row.Line6;
			row.Line7 = row.Line3;
			row.Line8 = row.Line6;
			row.Line9 = Sub( row.Line7,row.Line8);
			row.Line13 = row.Line10 + row.Line11 + row.Line12;
			row.Line14 = Sub( row.Line9 , row.Line13);
		}

		/// <summary>
		/// Same pattern as ProcessT1272, using L6174 + Line2 capped at 50,000 and limited by
		/// P428.Line59. The amount used goes to P428.Line56_1.
		/// </summary>
		private void ProcessT1297()
        {

			TaxDataRep.NLT1297Row row = (TaxDataRep.NLT1297Row)engMgr.DataCache.NLT1297.Rows[rowId];
			if (row == null) return;
			row.Line3 = row.L6174 + row.Line2;
			row.Line4 = row.Line3;
			if(row.Line4 > 50000)
            {
                row.Line4 = 50000;
            }
			row.Line5 = P428.Line59;
			row.Line6 = row.Line4;
			if(row.Line6 > row.Line5)
            {
                row.Line6 = row.Line5;
            }
			P428.Line56_1 = row.Line6;
			row.Line7 = row.Line3;
			row.Line8 = row.Line6;
			row.Line9 = Sub( row.Line7, row.Line8);
			row.Line12 = row.L6183 + row.L6184 + row.L6185;
			row.Line13 = Sub(row.Line9 , row.Line12);
		}

		/// <summary>
		/// Fills NLT1129 as 15% of Line1 plus Line3 and Line4, and stores the total as Line479. For
		/// example, Line1 = 1,000 with no other amounts gives 150.
		/// </summary>
		override protected void ProcessP479()
        {
			TaxDataRep.NLT1129Row NLT1129Row = (TaxDataRep.NLT1129Row)engMgr.DataCache.NLT1129.Rows[rowId];
			if (NLT1129Row == null) return;
			NLT1129Row.Line2 = DolMultiply(NLT1129Row.Line1 , .15);
			NLT1129Row.Line5 = NLT1129Row.Line3 + NLT1129Row.Line4;
			NLT1129Row.Line6 = NLT1129Row.Line2 + NLT1129Row.Line5;
			userTaxResult.Line479 = NLT1129Row.Line6;
		}

		/// <summary>
		/// Sets the dividend credit P428.Line41. When only Line120 is present, the credit is 5.4%
		/// of it. Otherwise the split is: (Line120 − Line180) at 5.4%, Line41_1 at 4.1%, and the
		/// rest of Line180 at 3.5%. For example, 1,000/600/200 gives 21.6 + 8.2 + 14 = 43.8.
		/// </summary>
		private void DoDividentTaxCredit()
        {
            if (!Zero(userIncome.Line120) && Zero(userIncome.Line180))
            {
                PWS.Line6152_1 = DolMultiply(userIncome.Line120, .054);
                P428.Line41 = PWS.Line6152_1;

                PWS.Line6152_2 = PWS.Line6152_3 = PWS.Line6152_4 = PWS.Line6152_5 = PWS.LinePad0 = PWS.LinePad1 = 0;
            }
            else
            {
                PWS.Line6152_1 = 0;
                PWS.Line6152_2 = Sub(userIncome.Line120, userIncome.Line180);
                PWS.Line6152_3 = DolMultiply(PWS.Line6152_2, .054);
                PWS.Line6152_4 = Sub(userIncome.Line180, P428.Line41_1);
                PWS.Line6152_5 = DolMultiply(P428.Line41_1, .041);
                PWS.LinePad0 = DolMultiply(PWS.Line6152_4, .035);
                PWS.LinePad1 = PWS.Line6152_3 + PWS.Line6152_5 + PWS.LinePad0;
                P428.Line41 = PWS.LinePad1;
            }
		}

		/// <summary>
		/// Edits to NLT1272 or NLT1297 rerun all of ProcessP428, because those credits feed Line58
		/// and Line56_1 in the middle of its calculation. NLT1129 only needs ProcessP479, and every
		/// other table goes to the base class.
		/// </summary>
		public override bool HandleProvincialTax(string tableName)
        {
			switch (tableName) 
			{
				case "NLT1272":
                case "NLT1297":
                    ProcessP428();
                    return true;
                case "NLT1129":
                    ProcessP479();
                    return true;
				default :
					return base.HandleProvincialTax(tableName);
			}
		}
	}
}
