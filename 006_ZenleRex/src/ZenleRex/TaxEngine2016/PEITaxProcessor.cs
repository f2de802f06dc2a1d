/*
 * Computes the provincial return for the "PE" province: it fills the P428 row (tax on taxable
 * income, non-refundable credits, surtax, low-income reduction and net provincial tax) and the
 * P479 credit row, and hands the results to the shared base-class flow. HandleProvincialTax is the
 * entry point when a P479 or MBDep field changes; it reruns ProcessP479 and then asks the base
 * class to recalculate P428. ProcessP428 depends on ProcessWorkSheet running first, because most
 * credit lines are copied from PWS values, and on the constructor having loaded the PWS, s2Value,
 * s11Value and political-contribution limits that the base class reads. On linked returns, several
 * lines are read from, or written to, the spouse's engine manager.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;

namespace ZenleRex.TaxEngine
{
    public class PEITaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Per-province amounts used in ProcessP428: Line5804Base feeds Line9, Line5812Base and
        /// Line5812Max bound the spouse amount, Line5816Max caps Line12, MedicalMax caps the 3%
        /// medical threshold, and Line49Subst is the amount Line48 is reduced by before the 10%
        /// surtax. The _PWS fields are returned by the PWSLine overrides below.
        /// </summary>
        double Line5804Base = 8000, Line5812Base = 7474, Line5812Max = 6795,
            Line5816Max = 6795, MedicalMax = 1678, Line49Subst = 12500,
            _PWSLine5808_1 = 3764, _PWSLine5808_3 = 28019, _PWSLine5816_1 = 7474,
            _PWSLine5820_1 = 7412, _PWSLine5840_1 = 14399, _PWSLine5848_1 = 6890;
        
        public PEITaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber): base(currentEngineMgr, rowNumber)
        {
            // Contribution table handed to the base class: each row pairs a fixed amount
            // (col12/22/32) with a rate (col14/24/34) and an amount (col16/26/36); limitcontrib
            // and limitclaim bound the contribution and the credit.
            politicalContib.limitcontrib = 1150;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;	// cols 1 & 2
            politicalContib.col14 = 0.75;   // cols 3 & 4
            politicalContib.col16 = 0;      // cols 5 & 6

            politicalContib.col22 = 100;   // cols 1 & 2
            politicalContib.col24 = 0.50;    // cols 3 & 4
            politicalContib.col26 = 75;  // cols 5 & 6

            politicalContib.col32 = 550;     // cols 1 & 2
            politicalContib.col34 = 0.3333;     // cols 3 & 4
            politicalContib.col36 = 300;    // cols 5 & 6
            
            PWS.Line5808_5                  = 0.15;
            line5820Limit = 2446;
            line5840Limit = 2446;

            PWS.Line5844_1 = 4019;
            PWS.Line5844_3 = 2354;
            PWS.Line5844_M1 = 6890;
            PWS.Line5844_M2 = 10909;
            PWS.Line5872_2M = 1678;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 28019;
            s2Value.line1Limit = 3764;
            s2Value.line2Limit = 1000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            // for PE428
            P428.Line39 = 0;
            userTaxResult.Line479 = 0;
        }

        #region Public/protected methods
        /// <summary>
        /// Resets the user-entered P428 and PS2 inputs, clears the override flags so the next
        /// ProcessP428 copies worksheet values back, and blanks the P479 address and check1 fields.
        /// </summary>
        public override void ClearInputFields() 
        {
            TaxDataRep.P428Row p428 = (TaxDataRep.P428Row)engMgr.DataCache.P428.Rows[rowId];
            p428.Line13 = p428.Line18 = p428.Line20 = p428.Line21 = p428.Line51 = 0;
            p428.LowTax = "no";
            p428.Line21 = 0;

            p428.Line68 = p428.Line72 = 0;

            TaxDataRep.PS2Row PS2 = (TaxDataRep.PS2Row)engMgr.DataCache.PS2.Rows[rowId];
            // If PS2 is null, the method returns here, so the override flags, the P479 fields and
            // Line5860 are left as they were.
            if (PS2 == null)
                return;
            TaxDataRep.PS2Row pEmp = PS2, pCDBP = PS2, pDonation = PS2,
                pMedical = PS2, pTransit = PS2,
                pInstitutional = PS2, pCAESInterest = PS2;

            pEmp.Line1 = pCDBP.Line2 = pDonation.Line3 = pMedical.Line4 = pCAESInterest.Line6 = pTransit.Line7 = 0;
            pCAESInterest.Line9 = 0;
            pCDBP.Line5 = pInstitutional.Line8 = 0;

            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";

            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";
            P479.check1 = "";
            // Line5860 writes through to P428.Line24 (see the property below).
            Line5860 = 0;
        }
        #endregion

        #region Protected working sheets properties
        protected override double PWSLine5808_1 { get { return _PWSLine5808_1; } }
        protected override double PWSLine5808_3 { get { return _PWSLine5808_3; } }

        protected override double PWSLine5816_1 { get { return _PWSLine5816_1; } }

        protected override double PWSLine5820_1 { get { return _PWSLine5820_1; } }

        protected override double PWSLine5840_1 { get { return _PWSLine5840_1; } }

        protected override double PWSLine5848_1 { get { return _PWSLine5848_1; } }
        #endregion

        #region Public properties
        public override double Line5860
        {
            get
            {
                return P428.Line24;
            }
            set
            {
                P428.Line24 = value;
            }
        }
        #endregion

        #region Protected Method
        /// <summary>
        /// Adds this province's bracket rate for P428.Line1 to the base rate: 9.8 up to Line3_3,
        /// 13.8 up to Line4_3, and 16.7 above it. Line3_3 and Line4_3 are set in ProcessP428, so
        /// that method must have run before the result is meaningful.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double baseRate = base.MarginalRate(netinc), lastCheck = 0;

            if (P428.Line1 <= P428.Line3_3)
            {
                lastCheck = 9.8;
            }
            else if (P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
            {
                lastCheck = 13.8;
            }
            else
            {
                lastCheck = 16.7;
            }

            return lastCheck + baseRate;
        }
        #endregion
        #region Protected properties
        public override string ProvSymbol
        {
            get
            {
                return "PE";
            }
        }
        /// <summary>
        /// Totals P428 Line9 through Line21 by building each column name from the loop index, then
        /// adds Line18_1, RC269 L5120 and federal Line317. Line14_1 and the other suffixed columns
        /// are not part of the loop.
        /// </summary>
        protected override double S11Line8()
        {
            double schdAmt = 0;

            for (int i = 9; i <= 21; i++)
                schdAmt += GetValue("P428", "Line" + Convert.ToString(i));

            schdAmt += P428.Line18_1;
            schdAmt += GetValue("RC269", "L5120");
            schdAmt += userFederalTax.Line317;

            return schdAmt;
        }
        protected override string ProvNetfile
        {
            get
            {
                return "PENetFile.xml";
            }
        }

        protected override double PoliticalContribution
        {
            get
            {
                return P428.Polit;
            }
        }

        protected override double T1206LineCol2
        {
            get
            {
                return 0.167;
            }
        }

        protected override double T1206LineCol3
        {
            set
            {
                P428.Line39 = value;
            }
        }

        protected override double T1206LineCol4
        {
            get
            {
                return 0.105;
            }
        }

        protected override double T1206LineCol5
        {
            get
            {
                return 0.0305;
            }
        }

        protected override double T1206LineCol6
        {
            get
            {
                return P428.Line64;
            }
        }

        protected override double T1206LineCol7
        {
            get
            {
                return P428.Line67;
            }
        }
        protected override double RC359_PROV_PER
        {
            get
            {
                return 51.37;
            }
        }

        /// <summary>
        /// Builds the NETFILE warnings. One is raised when a married filer's return has a Line54
        /// spouse credit while the spouse-incarcerated box is unchecked. The other is raised when
        /// young children exist but Line14_1 is zero.
        /// </summary>
        protected override StringCollection NetfileWarnings
        {
            get
            {
                StringCollection warnings = new StringCollection();
                if (IsMaried && !IsChecked(Netfile, "SpIncar") && P428.Line54 > 0)
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage1(MSGID.WARNING_23, "PE428"));
                }

                if (HasYoungChildren && P428.Line14_1 == 0)
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage2(MSGID.YoungChildrenAmount, "PE428", "5823"));
                }
                
                return warnings;
            }
        }

        /// <summary>
        /// The SPUCCB prompt is offered only when the LowTax box on P428 is checked.
        /// </summary>
        protected override bool PromptForSPUCCB
        {
            get
            {
                return IsChecked(P428, "LowTax");
            }
        }
        #endregion
        #region Protected Methods
        /// <summary>
        /// Writes "Y" or "N" into P428.LowTax, which turns the low-income reduction block in
        /// ProcessP428 on or off.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            if (claim)
                P428.LowTax = "Y";
            else
                P428.LowTax = "N";
        }

        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line10");
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line19");
        }
        /// <summary>
        /// When the spouse's taxable income is above the first bracket limit, the spouse's Line38
        /// tax is divided back by the 9.8% rate. For example, a Line38 of 4900 gives 4900 / 0.098 =
        /// 50000. Otherwise, the taxable income itself is returned.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue("UserTaxableIncome", "Line260");

            if (spouseTaxableInc > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / 0.098);
            }
            else
            {
                return spouseTaxableInc;
            }
        }

        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line9") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line14") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line15") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line16") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line23") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line317") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "L5120");
        }

        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// Uses the same rule as SpS2Line6 but for this filer: above Line3_3 the result is Line38
        /// grossed up by 1/0.098, otherwise it is Line260 unchanged.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line38, 1 / 0.098);
                }
                else
                {
                    return userTaxableIncome.Line260;
                }
            }
        }

        /// <summary>
        /// Sets a flat 500 on P479.Line1 when federal Line362 is positive and 0 otherwise, and
        /// copies it to the result's Line479.
        /// </summary>
        protected override void ProcessP479()
        {
            if (userFederalTax.Line362 > 0)
            {
                P479.Line1 = 500;
            }
            else
            {
                P479.Line1 = 0;
            }

            userTaxResult.Line479 = P479.Line1;
        }

        protected override void ProcessP428()
        {
            // Must run first, because the PWS lines read below (5808_7, 5816_3, 5820_5, 5840_5,
            // 5844_5, 5848_9, 5872_3, Line20) come from the worksheet.
            ProcessWorkSheet();

            TaxDataRep.P428Row p428 = (TaxDataRep.P428Row)engMgr.DataCache.P428.Rows[rowId];
            if (p428 == null) return;

            // Zeroes the bracket grid for rows 2 to 4 and columns 2 to 8, skipping column 5.
            // Columns 3 and 7 of rows 3 and 4 are refilled just below, so Line2_3 and Line2_7 stay
            // 0 and the first bracket has no threshold or base tax.
            for (int lnNum = 2; lnNum < 5; lnNum++)
            {
                for (int clnNum = 2; clnNum < 9; clnNum++)
                {
                    if (clnNum != 5)
                        p428["Line" + lnNum + "_" + clnNum] = 0d;
                }
            }

            double tempAmount = 0;

            p428.Line1 = GetValue("UserTaxableIncome", "Line260");

            // Bracket thresholds (column 3) and the tax already due at each threshold (column 7),
            // used by the rate selection further down.
            p428.Line3_3 = 31984;
            p428.Line3_7 = 3134;
            p428.Line4_3 = 63969;
            p428.Line4_7 = 7548;

            bool isBankRupt = engMgr.IsBankrupt;

            double bankruptcyfactor = 1;
            if (isBankRupt)
            {
                bankruptcyfactor = ProrateBankRuptFactor;
            }

            // Proration and the bankruptcy factor are applied line by line below. Some lines use
            // one, some the other, and Line10_1 uses proration only when the filer is not
            // bankrupt.
            float prorateFactor = ProrateFactor;

            p428.Line9 = Line5804Base * prorateFactor;

            p428.Line10 = PWS.Line5808_7;

            tempAmount = PWS.Line5816_3;
            // Line12 is the worksheet amount capped at the prorated Line5816Max, then scaled by
            // the bankruptcy factor.
            double tempMax = DolMultiply(Line5816Max, prorateFactor);
            p428.Line12 = DolMultiply(tempAmount > tempMax ? tempMax : tempAmount, bankruptcyfactor);

            // Override pattern, repeated for Line18 and Line20. Without the override flag, the
            // line follows the worksheet and is written only when it differs. With the flag, the
            // user's value is kept unless it exceeds the worksheet amount and no load is in
            // progress, in which case it is pulled down to the worksheet amount.
            if (!IsChecked(p428, "L5820Over"))
            {
                if (!DblEqual(p428.Line13, PWS.Line5820_5))
                    p428.Line13 = PWS.Line5820_5;
            }
            else if (p428.Line13 > PWS.Line5820_5 && !engMgr.Loading)
            {
                p428.Line13 = PWS.Line5820_5;
            }


            if (!IsChecked(p428, "L5840Over"))
            {
                if (!DblEqual(p428.Line18, PWS.Line5840_5))
                    p428.Line18 = PWS.Line5840_5;
            }
            else if (p428.Line18 > PWS.Line5840_5 && !engMgr.Loading)
            {
                p428.Line18 = PWS.Line5840_5;
            }

            // Under 18, a positive worksheet amount has Line5844_M1 (6890) added and is capped at
            // Line5844_M2 (10909). For example, 5000 + 6890 = 11890, which becomes 10909. At 18 or
            // older, the flat 6890 applies only when federal Line316 is positive.
            if (UserAge() < 18)
            {
                tempAmount = PWS.Line5844_5;
                if (tempAmount > 0)
                {
                    tempAmount += PWS.Line5844_M1;
                    p428.Line19 = tempAmount > PWS.Line5844_M2 ? PWS.Line5844_M2 : tempAmount;
                }
                else
                {
                    p428.Line19 = 0;
                }
            }
            else
            {
                if (userFederalTax.Line316 > 0)
                    p428.Line19 = PWS.Line5844_M1;
                else
                    p428.Line19 = 0;
            }

            p428.Line19 = DolMultiply(p428.Line19, ProrateBankRuptFactor);

            if (!IsChecked(p428, "L5848Over"))
            {
                if (!DblEqual(p428.Line20, PWS.Line5848_9))
                    p428.Line20 = PWS.Line5848_9;
            }
            else if (p428.Line20 > PWS.Line5848_9 && !engMgr.Loading)
            {
                p428.Line20 = PWS.Line5848_9;
            }

            p428.Line29 = PWS.Line5872_3;

            p428.Line14 = userFederalTax.Line308;
            p428.Line15 = userFederalTax.Line310;
            p428.Line16 = userFederalTax.Line312;
            p428.Line17 = userFederalTax.Line314;

            // Line17 is capped at s2Value.line2Limit (1000), and Line21 at 500 further down.
            if (p428.Line17 > s2Value.line2Limit) p428.Line17 = s2Value.line2Limit;

            p428.Line22 = userFederalTax.Line319;
            p428.Line23 = GetMultiValue(engMgr.DataCache.PS11, "Line13");
            // PS2 Line9 is prorated only for bankrupt filers; otherwise it is multiplied by 1.
            p428.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"), engMgr.IsBankrupt ? prorateFactor : 1.0);
            p428.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            p428.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");

            if (p428.Line21 > 500)
            {
                p428.Line21 = 500;
            }

            // Chooses the bracket by Line1 and fills one row: the amount over the threshold times
            // the rate, plus the base tax. For example, Line1 = 50000 falls in row 3: 50000 −
            // 31984 = 18016, × 0.138 ≈ 2486.21, + 3134 ≈ 5620.21 into Line38.
            if (p428.Line1 <= p428.Line3_3)
            {
                p428.Line2_2 = p428.Line1;
                p428.Line2_4 = p428.Line2_2 - p428.Line2_3;
                p428.Line2_6 = DolMultiply(p428.Line2_4, 0.098);
                p428.Line2_8 = p428.Line2_6 + p428.Line2_7;
                p428.Line38 = p428.Line2_8;
            }
            else if (p428.Line1 <= p428.Line4_3 && p428.Line1 > p428.Line3_3)
            {
                p428.Line3_2 = p428.Line1;
                p428.Line3_4 = p428.Line3_2 - p428.Line3_3;
                p428.Line3_6 = DolMultiply(p428.Line3_4, 0.138);
                p428.Line3_8 = p428.Line3_6 + p428.Line3_7;
                p428.Line38 = p428.Line3_8;
            }
            else
            {
                p428.Line4_2 = p428.Line1;
                p428.Line4_4 = p428.Line4_2 - p428.Line4_3;
                p428.Line4_6 = DolMultiply(p428.Line4_4, 0.167);
                p428.Line4_8 = p428.Line4_6 + p428.Line4_7;
                p428.Line38 = p428.Line4_8;
            }

            if (!isBankRupt)
            {
                p428.Line10_1 = DolMultiply(Line5812Base, prorateFactor);
            }
            else
            {
                p428.Line10_1 = Line5812Base;
            }

            // Spouse amount: the base (7474, prorated unless bankrupt) minus the spouse's net
            // income, capped at 6795. For example, a spouse income of 2000 gives 5474. The amount
            // is prorated for bankruptcy and forced to 0 when ClaimSpouseAmount is false.
            if (IsMaried)
            {
                p428.Line10_2 = userFederalTax.Line303_4;

                p428.Line10_3 = Sub(p428.Line10_1, p428.Line10_2);
                p428.Line11 = p428.Line10_3 > Line5812Max ? Line5812Max : p428.Line10_3;
                if (isBankRupt)
                    p428.Line11 = DolMultiply(p428.Line11, prorateFactor);

                if (!ClaimSpouseAmount)
                {
                    p428.Line11 = 0;
                }
            }
            else
            {
                p428.Line11 = p428.Line10_2 = 0;
            }

            // Only one of Line11 and Line12 survives. Line12 is kept only when it is larger and
            // federal Line305 exceeds Line303; otherwise Line12 is zeroed.
            if (p428.Line12 > p428.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
            {
                p428.Line11 = 0;
            }
            else
            {
                p428.Line12 = 0;
            }

            // Subtracting a negative Line127 adds it back to net income before taking 3%. The
            // threshold is capped at MedicalMax; for example, 60000 × 0.03 = 1800 becomes 1678.
            double netIncVal = userNetIncome.Line236;

            if (userIncome.Line127 < 0)
                netIncVal -= userIncome.Line127;

            netIncVal *= 0.03;

            p428.Line27 = netIncVal < MedicalMax ? netIncVal : MedicalMax;
            p428.Line26 = userFederalTax.Line330;

            p428.Line28 = Sub(p428.Line26, p428.Line27);
            p428.Line30 = p428.Line28 + p428.Line29;

            int YChildCount = processYoungDependants(true);

            // When P479 check1 is unset, Line14_1 gets the young-child count, but on linked
            // returns only for the spouse whose net income is not higher. The line after it caps
            // any user value at the count.
            if (!IsChecked(P479, "check1"))
            {
                p428.Line14_1 = 0;

                if (!engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && userNetIncome.Line236 <= userInfo.SpouceNetIncome))
                {
                    p428.Line14_1 = YChildCount;
                }
            }

            if (p428.Line14_1 > YChildCount) p428.Line14_1 = YChildCount;

            // Each counted child adds 100; for example, 2 children give 200 in Line18_1.
            p428.Line18_1 = p428.Line14_1 * 100;

            // Line31 is the sum of all credit amounts, including federal Line317 and RC269 L5120,
            // which have no P428 column of their own here. Line33 applies 9.8% to this sum.
            tempAmount = p428.Line9;
            tempAmount += p428.Line10;
            tempAmount += p428.Line11;
            tempAmount += p428.Line12;
            tempAmount += p428.Line13;
            tempAmount += p428.Line18_1;
            tempAmount += p428.Line14;
            tempAmount += p428.Line15;
            tempAmount += p428.Line16;
            tempAmount += userFederalTax.Line317;
            tempAmount += p428.Line17;
            tempAmount += p428.Line18;
            tempAmount += p428.Line19;
            tempAmount += p428.Line20;
            tempAmount += p428.Line21;
            tempAmount += p428.Line22;
            tempAmount += p428.Line23;
            tempAmount += p428.L5860_1;
            tempAmount += p428.Line25;
            tempAmount += p428.Line30;
            tempAmount += GetValue(engMgr.DataCache.RC269, "L5120");

            p428.Line31 = tempAmount;
            p428.Line33 = DolMultiply(tempAmount, 0.098);
            p428.Line34 = DolMultiply(p428.Line34_1, 0.098);
            // Schedule 9 Line17 is credited at 16.7% and Line16 at 9.8%.
            p428.Line35 = DolMultiply(p428.Line35_1, 0.167);

            p428.Line36 = p428.Line34 + p428.Line35;
            p428.Line37 = p428.Line33 + p428.Line36;

            p428.Line40 = p428.Line39 + p428.Line38;
            p428.Line41 = p428.Line37;

            p428.Line44_1 = userNetFederalTax.Line427;
            // The two dividend rates passed here match T1206LineCol4 and T1206LineCol5.
            p428.Line42 = DoDividentTaxCredit(0.105, 0.0305);

            p428.Line44 = DolMultiply(p428.Line44_1, 0.575);
            p428.Line45 = p428.Line41 + p428.Line42 + p428.Line44;
            p428.Line46 = Sub(p428.Line40, p428.Line45);

            // The T691 L117 amount counts only when T691 L95 is non-zero. It is taken at 57.5%,
            // like the federal Line427 amount in Line44.
            if (Nzero(GetValue(engMgr.DataCache.T691, "L95")))
            {
                p428.Line47_1 = GetValue(engMgr.DataCache.T691, "L117");
            }
            else
            {
                p428.Line47_1 = 0;
            }
            p428.Line47 = DolMultiply(p428.Line47_1, 0.575);
            p428.Line48 = p428.Line46 + p428.Line47;
            // Surtax is 10% of the part of Line48 above Line49Subst (12500). For example, Line48 =
            // 14000 gives 150, so Line50 = 14150.
            p428.Line49 = DolMultiply(Sub(p428.Line48, Line49Subst), 0.1);
            p428.Line50 = p428.Line48 + p428.Line49;

            // Line51 is valid only for married filers. A stray value is cleared, and an error is
            // reported only when the user was editing that very column.
            if (Nzero(p428.Line51) && !IsMaried)
            {
                p428.Line51 = 0;
                if (ProcessingColName.Equals("Line51"))
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.NotMarriedField, "53", "PE428");
                    ProcessingColName = "";
                }
            }

            // On linked returns, Line51 is the spouse's Line70, which is set at the end of this
            // method on the spouse's side. Bankruptcy overrides it to 0.
            if (engMgr.IsLinkedReturns)
                p428.Line51 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line70");

            if (engMgr.IsBankrupt)
                p428.Line51 = 0;

            p428.Line52 = Sub(p428.Line50, p428.Line51);

            // P479.inc is the family income used for the low-income reduction: each spouse's net
            // income, adjusted by the listed lines, added together.
            P479.L2_1 = Sub(userInfo.SpouceNetIncome, Netfile.L5230);
            P479.L2_2 = userInfo.SpouceUCCR;
            P479.L2_3 = P479.L2_1 + P479.L2_2;
            P479.L2_4 = userInfo.SpouceUCCB;
            P479.L2_5 = Sub(P479.L2_3, P479.L2_4);
            P479.L1_1 = Sub(userNetIncome.Line236, S3Line124Offset);
            P479.L1_2 = userNetIncome.Line213;
            P479.L1_3 = P479.L1_1 + P479.L1_2;
            P479.L1_4 = userIncome.Line117;
            P479.L1_5 = Sub(P479.L1_3, P479.L1_4);
            P479.inc = P479.L2_5 + P479.L1_5;
       
            // A filer under 19 with zero federal Line305 and zero P428.Line12 has "###" written
            // into LowTax through the engine manager before the check below.
            if (UserAge() < 19 && !Nzero(userFederalTax.Line305) && !Nzero(P428.Line12))
            {
                engMgr.SetData("P428", "LowTax", "###");
            }

            // Low-income reduction amounts. The filer and the spouse get 350 each and 250 each for
            // the age-based lines, the Line12 case gets 350, and each dependant from
            // DependantLTE18Count gets 300. Death or bankruptcy zeroes the 350 lines, and an
            // incarcerated spouse zeroes Line54.
            if (IsChecked(p428, "LowTax"))
            {
                if (!(engMgr.IsDeceased || engMgr.IsBankrupt)) 
                    p428.Line53 = 350;
                else
                    p428.Line53 = 0;

                p428.Line55_1 = Nzero(userFederalTax.Line301) ? 250 : 0;

                if (IsMariedNo5522)
                {
                    if (IsChecked(Netfile, "SpIncar") || (engMgr.IsDeceased || engMgr.IsBankrupt))
                        p428.Line54 = 0;
                    else
                        p428.Line54 = 350;

                    p428.Line56_1 = (SpouseAge() >= 65) ? 250 : 0;
                }
                else
                {
                    p428.Line54 = 0;
                    p428.Line56_1 = 0;
                }

                if (Nzero(p428.Line12))
                {
                    if (!(engMgr.IsDeceased || engMgr.IsBankrupt))
                        p428.Line55 = 350;
                    else
                        p428.Line55 = 0;
                    // When Line12 is claimed, a married filer's spouse amount Line54 is dropped.
                    if (IsMaried)
                        p428.Line54 = 0;
                }
                else
                {
                    p428.Line55 = 0;
                }

             

                p428.Line54_1 = 0;
                int noYoungChild = DependantLTE18Count;

                // The count is never negative, so Line54_1 is always the dependant count here
                // unless bankruptcy zeroes it below.
                if (noYoungChild >= 0)
                {
                    p428.Line54_1 = noYoungChild;
                }
                else if (engMgr.IsLinkedReturns)
                {
                    p428.Line54_1 = 0;
                }

                if (engMgr.IsBankrupt)
                {
                    p428.Line54_1 = 0;
                }

                // For example, 2 dependants × 300 = 600.
                p428.Line56 = p428.Line54_1 * 300;
                p428.Line57 = p428.Line53 + p428.Line55_1 + p428.Line54 + p428.Line56_1 + p428.Line55 + p428.Line56;
            }
            else
            {
                p428.Line56 = p428.Line56_1 = p428.Line57 = 0;
                p428.Line55_1 = p428.Line55 = p428.Line53 = p428.Line54 = 0;
                p428.Line54_1 = 0;
            }

            // The reduction shrinks by 5% of family income above 17000. For example, 20000 gives
            // 3000 × 0.05 = 150 off Line57, giving Line62.
            p428.Line58 = P479.inc;
            p428.Line59 = 17000;
            p428.Line60 = Sub(p428.Line58, p428.Line59);
            p428.Line61 = DolMultiply(p428.Line60, 0.05);

            p428.Line62 = Sub(p428.Line57, p428.Line61);
            p428.Line63 = Sub(p428.Line52, p428.Line62);
            // Line67 is first computed before the T2209 amount so that ProvincialForeignTax gets
            // the figure without it. Line65 and Line67 are then recomputed with Line64 deducted.
            p428.Line66 = PWS.Line20;
            p428.Line65 = p428.Line63;
            p428.Line67 = Sub(p428.Line65, p428.Line66);

            ProvincialForeignTax(p428.Line67);
             
            p428.Line64 = GetValue("T2209", "LP5");

            p428.Line65 = Sub(p428.Line63, p428.Line64);
           
            p428.Line67 = Sub(p428.Line65, p428.Line66);

            // The Line68 and Line72 amounts together are capped at 7000.
            p428.Line73 = p428.Line68 + p428.Line72;
            if (p428.Line73 > 7000)
            {
                p428.Line73 = 7000;
            }

            p428.Line69 = Sub(p428.Line67, p428.Line73);

            // At 17 or younger, the final tax is routed through ProcessT1206, which uses the
            // T1206LineCol rates and lines above. Otherwise, Line69 becomes the result's Line428.
            if (UserAge() <= 17)
            {
                ProcessT1206();
            }
            else
            {
                userTaxResult.Line428 = p428.Line69;
            }

            // Line70 is the part of the reduction not used against this return's tax. A linked
            // spouse reads it into their Line51.
            p428.Line70 = Sub(p428.Line62, p428.Line50);
            ProcessTaxResult();
        }

        /// <summary>
        /// Counts Dependant rows whose 8-character dob starts with a year at most 18 years before
        /// TAX_YEAR, that have no address, and whose name differs from the FS5 L305 first and last
        /// name. Convert.ToInt32 throws if the first four characters are not digits.
        /// </summary>
        protected override int DependantLTE18Count
        {
            get
            {
                int noYoungChild = 0;

                string firstName = engMgr.GetString(engMgr.DataCache.FS5, "L305FN");
                string lastName = engMgr.GetString(engMgr.DataCache.FS5, "L305LN");

                foreach (System.Data.DataRow dRow in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow rDepedant = dRow as TaxDataRep.DependantRow;

                    if (rDepedant.IsdobNull() == false && rDepedant.dob.Length == 8)
                    {
                        int birthYear = Convert.ToInt32(rDepedant.dob.Substring(0, 4));

                        if ((TaxEngineManager.TAX_YEAR - birthYear) <= 18)
                        {
                            if (rDepedant.IsaddrNull() || rDepedant.addr.Length == 0)
                            {
                                if (!(rDepedant.fname.Equals(firstName) && rDepedant.lname.Equals(lastName)))
                                    noYoungChild++;
                            }
                        }
                    }
                }

                return noYoungChild;
            }
        }

        /// <summary>
        /// A change to P479 or MBDep reruns ProcessP479 and then recalculates P428 through the base
        /// class. Other tables go straight to the base handler.
        /// </summary>
        public override bool HandleProvincialTax(string tableName, string colName, int row)
        {
            if (tableName == "P479" || tableName == "MBDep")
            {
                ProcessP479();
                // On linked returns, a check1 change is copied to the spouse's P479. In-memory
                // notification is switched on for these writes and restored afterwards. Checking
                // it zeroes Line14_1 on both returns, so the young-child amount is not claimed
                // twice.
                if (engMgr.IsLinkedReturns && colName.Equals("check1"))
                {
                    bool savedStatus = engMgr.EnableInMemDbNotification;
                    engMgr.EnableInMemDbNotification = true;

                    if (IsChecked(P479, "check1"))
                    {
                        engMgr.SpouseEngineMgr.SetData("P479", "check1", "Y");

                        if (P428.Line14_1 != 0)
                        {
                            P428.Line14_1 = 0;
                        }

                        engMgr.SpouseEngineMgr.SetData("P428", "Line14_1", 0);
                    }
                    else
                    {
                        engMgr.SpouseEngineMgr.SetData("P479", "check1", "N");
                    }

                    engMgr.EnableInMemDbNotification = savedStatus;
                }

                return base.HandleProvincialTax("P428");
            }

            return base.HandleProvincialTax(tableName);
        }
        #endregion
    }
}
