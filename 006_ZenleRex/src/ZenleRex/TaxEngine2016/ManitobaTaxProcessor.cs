/*
 * Computes the Manitoba provincial forms for one taxpayer row. The constructor loads Manitoba
 * limits and rates into inherited worksheet structures. HandleProvincialTax sends a changed table
 * either to ProcessP479, which covers MB479, MB479A and T4164 and ends in userTaxResult.Line479,
 * or to ProcessP428, which covers MB428, MB428A and the T1256/T1241/T1005 reductions and ends in
 * userTaxResult.Line428. All steps read and write rows of engMgr.DataCache at the shared rowId.
 * Many helpers write a line back into P428 or P479 that the next step reads, so the order of calls
 * carries the result. Linked spouse returns are read, and in one case written, through
 * spouseEngMgr.
 */
using System;
using System.Collections.Specialized;
using System.Text;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex.TaxEngine
{
    public class ManitobaTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Guard for the spouse sync in ProcessP479. It is cleared around the spouseEngMgr.SetData
        /// calls so that, if those calls lead back into this same instance, the spouse's
        /// ClmIntr/pst pair is not reset a second time. It is per instance, so it guards only this
        /// processor.
        /// </summary>
        private bool re_enter = true;

        /// <summary>
        /// Sets every Manitoba figure that later processing reads from politicalContib, PWS,
        /// s2Value and s11Value. These values are written only here, so each later ProcessP428 or
        /// ProcessP479 run on this instance sees them unchanged.
        /// </summary>
        public ManitobaTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 1275;
            politicalContib.limitclaim = 650;

            // The contribution bands chain together. The first band starts at 0 at rate 0.75. The
            // second starts at 400 with base 300, which is 400 × 0.75. The third starts at 750
            // with base 475, which is 300 + 350 × 0.50. Adding 525 × 0.3333, about 175, at the
            // 1275 contribution limit gives the 650 claim limit.
            politicalContib.col12 = 0.00;
            politicalContib.col14 = (1.0 - 0.25);
            politicalContib.col16 = 0.00;

            politicalContib.col22 = 400.00;
            politicalContib.col24 = (1.0 - 0.50);
            politicalContib.col26 = 300.00;

            politicalContib.col32 = 750.00;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 475.00;

           
            PWS.Line5808_5 = 0.150;   // MB special, not an exact percentage; not used.

            // The fitness line (5820) and the arts line (5840) share the same 3605 limit.
            line5820Limit = 3605;
            line5840Limit = 3605;

            // MB specific values for PWS
            
            PWS.Line5844_1 = 3605.00;
            // Line5844_M1 (6180) and Line5844_M2 (9785) are the add-on and the cap that
            // ProcessP428 uses to build P428.Line19.
            PWS.Line5844_3 = 2112.00;
            PWS.Line5844_M1 = 6180.00;
            PWS.Line5844_M2 = 9785.00;

            // Adoption expenses
            PWS.Line5872_2M = 1728.00; // subject to Prorating !!
            // Set to 1e8, so wherever it serves as an upper limit it does not bind for any
            // realistic amount.
            PWS.Line5872_3M = (1e8);

            // OntarioTax values
            s2Value.netIncomeLimit = 27749;
            // line2Limit (1000) is read in ProcessP428 to cap P428.Line17.
            s2Value.line1Limit = 3728;
            s2Value.line2Limit = 1000;

            // dependant values
            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            // not used in MB , we use T691 line 108 instead
            P428.Line38 = 0;
        }

        /// <summary>
        /// Puts the user-entered Manitoba inputs back to defaults. Override flags become empty, so
        /// ProcessP428 goes back to the worksheet values for L5820, L5840 and L5848, and to the
        /// recalculated L5833. Checkboxes become "no", and counts and amounts become zero. The PS2
        /// row is zeroed last.
        /// </summary>
        public override void ClearInputFields()
        {
            // intialize our fields
            P428.L5833Over = String.Empty; // reset the override
            P428.L5820Over = String.Empty; // fitness reset the override
            P428.L5840Over = String.Empty; // arts reset the override
            P428.L5848Over = String.Empty; // reset the override of P428Row

            // MB428A
            P428.Line52_1 = 0;
            P428.Line53_1 = 0;
            P428.Line54_1 = 0;
            P428.Line64 = 0.00;

            // dependant
            P428.Line70 = 0.00;


            // MB479

            P479.check1 = "no"; //"ClmIntr";
            P479.check2 = "no"; //"qualify";
            P479.check3 = "no"; //"claim65";
            P479.check4 = "no"; //"NHP";

            P479.Line11_1 = 0;  // dependants
            P479.Line12_1 = 0;  // PST
            P479.Line13_1 = 0;  // rent
            P479.Line17_1 = 0.00;
            P479.Line18 = 0.00;
            P479.Line19 = 0.00;
            P479.Line30_1 = 0.00;
            P479.Line36 = 0.00;
            P479.Line42 = 0.00;
            P479.Line46 = 0.00;
            P479.Line47 = 0.00;

            // A multiplier of 1 makes ProcessP479 set Line40 to 100 and Line41 equal to Line39, as
            // long as Line145 is nonzero.
            P479.Line40MB0 = 1;
            P479.Line40MB1 = String.Empty;

            P479.Addr1 = String.Empty;
            P479.Addr2 = String.Empty;
            P479.Addr3 = String.Empty;

            // not used in MB
            P479.Line50 = 0.00;

            //====
            Line5860 = 0.00;

            // MB478 P2
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            // With no PS2 row the method returns here, and ClearT1163 is not called.
            if (row == null)
                return;

            row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line6 = row.Line7 = 0.00;
            row.Line5 = row.Line8 = row.Line9 = 0.00;
            
            ClearT1163();
        }

        #region PWS

        /// <summary>
        /// These static values are shared by every instance. line5804 becomes P428.Line9 after
        /// prorating, line5812Base is the base of the spouse amount (Line10_1), and line6080Max
        /// caps P428.Line64.
        /// </summary>
        static private double line5804 = 9134.0;
        static private double line5812Base = 9134.0;
        static private double line6080Max = 1800.0;

        static private double _PWSLine5808_1 = 3728.0;
        static private double _PWSLine5808_3 = 27749.0;

        static private double _PWSLine5816_1 = 9134.0;

        static private double _PWSLine5820_1 = 8720.0;

        static private double _PWSLine5840_1 = 15917.0;

        static private double _PWSLine5848_1 = 6180.0;


        /// <summary>
        /// These overrides hand the static Manitoba values to the base class's worksheet code.
        /// </summary>
        protected override double PWSLine5808_1 { get { return _PWSLine5808_1; } }

        protected override double PWSLine5808_3 { get { return _PWSLine5808_3; } }

        protected override double PWSLine5816_1 { get { return _PWSLine5816_1;} }

        protected override double PWSLine5820_1 { get { return _PWSLine5820_1;} }
        protected override double PWSLine5840_1 { get { return _PWSLine5840_1; } }
        protected override double PWSLine5848_1 { get { return _PWSLine5848_1; } }

        #endregion PWS

        /// <summary>
        /// Returns the federal marginal percent from the base class plus a Manitoba bracket
        /// percent. The bracket is chosen from P428.Line1 against Line3_3 (31000) and Line4_3
        /// (67000), which ProcessP428 fills; the netinc argument is used only by the base call.
        /// Example: Line1 = 40000 falls in the middle bracket and adds 12.75.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double fedPer = base.MarginalRate(netinc);

            double mbPer = 0;
            if (P428.Line1 <= P428.Line3_3)
                mbPer = 10.8;
            else if(P428.Line1 <= P428.Line4_3 && P428.Line1 > P428.Line3_3)
                mbPer = 12.75;
            else
                mbPer = 17.40;

            return mbPer + fedPer;
        }

        /// <summary>
        /// Line5860 has no storage of its own. Reading or writing it reads or writes P428.Line23,
        /// so ClearInputFields clears that P428 line.
        /// </summary>
        public override double Line5860
        {
            get { return P428.Line23; }
            set { P428.Line23 = value; }
        }

        public override String ProvSymbol 
        {
            get { return "MB"; }
        }

        protected override String ProvNetfile
        {
            get { return "MBNetFile.xml"; }
        }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        /// <summary>
        /// Appends Manitoba warnings to the base list and never removes any. The three checks are
        /// independent, so one call can add all three messages.
        /// </summary>
        protected override StringCollection NetfileWarnings
        {
            get
            {
                TaxDataRep.MB428ARow mb428Row = engMgr.DataCache.MB428A.Rows[rowId] as TaxDataRep.MB428ARow;

                StringCollection warnings = base.NetfileWarnings;

                // A nonzero P428.Line19 draws a warning when either the dependant count in
                // P479.Line11_1 or the MB428A count L6072 is zero.
                if (Nzero(P428.Line19)) // MB479 col 40
                {
                    if ((P479.Line11_1 == 0) || (mb428Row.L6072 == 0))
                        warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.MB479DisabledCredit));
                }

                // Check L5839 Fitness cost
                if (Zero(P428.L5839) && Nzero(userTaxResult.Line459))
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.MB48FitnessCredit));
                }

                // 18-25 year olds are eligible for the credit
                int age = 0;
                int spouceAge = 0;

                age = UserAge();
                if (IsMaried)
                {
                    spouceAge = SpouseAge();
                }
                if ((age >= 18 && age < 25) || (spouceAge >= 18 && spouceAge < 25))
                {
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.MB48FitnessCredit2));
                }


                return warnings;
            }
        }

        /// <summary>
        /// Appends Manitoba sanity errors to the base list. Each check adds at most one message,
        /// and all five are checked on every read.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                TaxDataRep.MB479ARow mb479Row = engMgr.DataCache.MB479A.Rows[rowId] as TaxDataRep.MB479ARow;
                TaxDataRep.MBT4164Row t4164Row = engMgr.DataCache.MBT4164.Rows[rowId] as TaxDataRep.MBT4164Row;
                TaxDataRep.MBT1256_2Row mbt1256_2Row = engMgr.DataCache.MBT1256_2.Rows[rowId] as TaxDataRep.MBT1256_2Row;

                StringCollection errors = base.NetfileErrors;

                // An error is added when L6145 and P428.Line76 are both nonzero, and another when
                // L6145 exceeds Schedule 11 Line2.
                if (Nzero(mb479Row.L6145) && Nzero(P428.Line76))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6145_6086_SANITY));
                }

                if (mb479Row.L6145 > userSchedule11.Line2)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6145_SANITY));
                }

                if (Nzero(P479.Line52) && 
                    Zero(userIncome.Line122 + userIncome.Line135N + userIncome.Line137N))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6148_SANITY));
                }

                if (mb479Row.L6136 > 0 && 
                    Zero(userIncome.Line122) && 
                    Zero(userIncome.Line141N))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6136));
                }
                if (t4164Row.L6132 > 0 && Zero(userIncome.Line141N))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MBL6132));
                }
                

                return errors;
            }
        }

        protected override double AdoptionExpenseMax { get { return TaxGlobalContants.AdoptionExpMBMax; } }

        // only needed for MB & ON to enable the County box in P428
        protected override bool PromptForSPUCCB
        {
            get
            {
                // The MB479 check1 box decides whether the prompt applies.
                return IsChecked(P479, "check1");
            }
        }

        /// <summary>
        /// Writes "Y" or "N" to check1. ClaimProvSpousalCredits and ClearInputFields write "no" for
        /// the unchecked state instead.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            if (claim)
                P479.check1 = "Y";
            else
                P479.check1 = "N";
        }

        #region T1206 Col2-7

        /// <summary>
        /// 0.174 matches the top bracket rate in ProcessP428, and 0.08 and 0.007835 are the same
        /// rates passed to DoDividentTaxCredit there. The Col3 setter writes P428.Line38, which
        /// ProcessP428 adds into Line39.
        /// </summary>
        protected override double T1206LineCol2 { get { return 0.174; } }
        protected override double T1206LineCol3 { set { P428.Line38 = value; } }
        protected override double T1206LineCol4 { get { return 0.08; /* line 40 */ } }
        protected override double T1206LineCol5 { get { return 0.007835; /* line 41 */ } }
        protected override double T1206LineCol6 { get { return P428.Line68; } }
        protected override double T1206LineCol7 { get { return userTaxResult.Line428; } }

        /// <summary>
        /// Returned as a percentage figure, 50.4, not as a fraction.
        /// </summary>
        protected override double RC359_PROV_PER { get { return 50.4; } }

        #endregion T1206 Col2-7

        #region Spouse S2, S11

        /// <summary>
        /// Line 1
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line1()
        {
            // Reads the spouse's P428 Line10, looked up by column name on the spouse's data cache.
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line10");
        }

        /// <summary>
        /// MB only
        /// </summary>
        /// <returns></returns>
        protected override double SpS2Line3()
        {
            // Reads the spouse's P428 Line19 by column name.
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line19");
        }

        /// <summary>
        /// Above the first threshold (this return's Line3_3), the spouse's bracket tax Line37 is
        /// turned back into an income figure by dividing it by the 10.8% first rate. Example:
        /// Line37 = 3600 gives about 33333. At or below the threshold, the spouse's taxable income
        /// Line260 is returned unchanged. Like S11TaxOnTaxableIncome for this return, but applied
        /// to the spouse.
        /// </summary>
        protected override double SpS2Line6()
        {
            double line1 = spouseEngMgr.GetValue(
                spouseEngMgr.DataCache.UserTaxableIncome,
                TAXABLE_INCOME.Line260);

            if (line1 > P428.Line3_3)
            {
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,
                    P428_Constants.Line37),
                    (100.00 / 10.8)); // same as on this P428 form
            }
            else
            {
                return line1;
            }
        }

        protected override double SpS2Line7()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.Line9)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.Line14)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.Line15)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.Line16)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.L5833)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.L5839)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.Line22)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax,FEDERAL_TAX.Line317)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428,P428_Constants.L5841)
                 + spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269,RC269_Constants.L5120);
        }

        /// <summary>
        /// With no ClmIntr or pst answer on file, the claim flag alone sets all four checks.
        /// Otherwise the ClmIntr answer decides: when checked, all four become "Y" and pst is set
        /// to "N"; when unchecked, all four become "no" and pst "Y". In the prompted cases, pst
        /// always ends as the opposite of the claim.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;

            // backward compatible: no prompt
            if (row.IsClmIntrNull() || row.IspstNull())
            {
                if(claim)
                {
                    row.check1 = "Y";
                    row.check2 = "Y";
                    row.check3 = "Y";
                    row.check4 = "Y";
                }
                else
                {
                    row.check1 = "no";
                    row.check2 = "no";
                    row.check3 = "no";
                    row.check4 = "no";
                }
            }
            else if (IsChecked(row, "ClmIntr"))  // with prompt
            {
                row.check1 = "Y";
                row.check2 = "Y";
                row.check3 = "Y";
                row.check4 = "Y";
                row.pst = "N";
            }
            else
            {
                row.check1 = "no";
                row.check2 = "no";
                row.check3 = "no";
                row.check4 = "no";
                row.pst = "Y";
            }
        }

        /// <summary>
        /// Adds P428 Line9 through Line20 by column name (twelve lines), then L5833, L5839, RC269
        /// L5120, federal Line317 and L5841. It reads values already stored, so it reflects the
        /// last ProcessP428 run.
        /// </summary>
        protected override double S11Line8()
        {
            double line8 = 0.00;

            for (int line = 9; line <= 20; line++)
                line8 += GetValue("P428", "Line" + Convert.ToString(line));

            line8 += P428.L5833;
            line8 += P428.L5839;
            line8 += GetValue(RC269_Constants.TableName, RC269_Constants.L5120);
            line8 += userFederalTax.Line317;
            line8 += P428.L5841;

            return line8;
        }

        /// <summary>
        /// overriding Line12...
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            // Same rule as SpS2Line6, applied to this return's own P428.Line37 and Line260.
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                {
                    return DolMultiply(P428.Line37, (100.00 / 10.8));
                }
                else
                {
                    return userTaxableIncome.Line260;
                }
            }
        }

        #endregion

        /// <summary>
        /// Fills MB428A and hands its result to P428.L6147. Each qualifying status adds a fixed
        /// 2065 (self always, spouse, eligible dependant, age 65+, and L6070). L6071 adds 2752, and
        /// each count in L6072, L6074 and L6076 adds 2752. The total Line10 is reduced by 9% of
        /// adjusted net income, then prorated. Example: a single filer under 65 with nothing else
        /// has Line10 = 2065; with net income 15000, Line11 = 1350 and Line12 = 715 before
        /// prorating.
        /// </summary>
        private void ProcessMB428A()
        {
            MB428ARow row = (engMgr.DataCache.MB428A.Rows[rowId] as MB428ARow);


            if (row == null)
                return;  // get out quite!   


                     row.Line1 = 2065;

                     row.Line2 = 0.00;

                     if (IsMaried)
                     {
                         // The spouse 2065 counts only when married and either the Line2_1 box is
                         // checked or P428.Line11 (the spouse amount) is nonzero.
                         if (IsChecked(row, "Line2_1") || Nzero(P428.Line11))
                             row.Line2 = 2065;
                         else
                             row.Line2 = 0.00;
                     }


                     if (CanClainEligibleDependant)
                         row.Line3 = 2065;
                     else
                         row.Line3 = 0.00;

                     if (UserAge() >= 65)
                         row.Line4 = 2065;
                     else
                         row.Line4 = 0.00;

                     double dox = GetMultiValue("PS2", "Line1");  // Pub Trans Sub
                     double dix = GetMultiValue("PS2", "Line8");  // Natural gas Sub
                     // L6070 needs PS2 Line1 to be positive and larger than PS2 Line8.
                     if (dox > 0 && (dox > dix))
                         row.L6070 = 2065;
                     else
                         row.L6070 = 0.00;

                     dox = GetMultiValue("PS2", "Line3");         // Home Heating Sub
                     dix = GetMultiValue("PS2", "Line9");         // NG heqat
                     // L6071 needs PS2 Line3 to be positive and PS2 Line9 to exceed PS2 Line4.
                     if (dox > 0 && dix > GetMultiValue("PS2", "Line4"))
                         row.L6071 = 2752;
                     else
                         row.L6071 = 0.00;

                     /*
                      * Dependant #  MB428(Dep) MB428A
                      *        1                2752
                      *        2                2752
                      *        3                2752
                      *        4                2752
                      */
                     if (engMgr.IsLinkedReturns)
                     {
                         // Only linked returns recount L6076 from the dependant table. Otherwise
                         // L6076 keeps the value already in the row.
                         InitDependantCount(row);
                     }

                     row.Line7 = DolMultiply(row.L6072, 2752);

                     row.Line8 = DolMultiply(row.L6074, 2752);

                     row.Line9 = DolMultiply(row.L6076, 2752);

                     row.Line10 = row.Line1 + row.Line2 + row.Line3 + row.Line4 +
                         row.L6070 + row.L6071 + row.Line7 + row.Line8 + row.Line9;

                     // Post-bankruptcy income is added, and a negative Line127 is added back.
                     // Example: Line236 = 30000 with Line127 = -2000 gives 32000.
                     double netIncomeStyle = userNetIncome.Line236;
                     if (engMgr.IsBankrupt)
                         netIncomeStyle += userInfo.PostBankruptInc;

                     if (userIncome.Line127 < 0)
                         netIncomeStyle -= userIncome.Line127;

                     row.Line11 = DolMultiply(netIncomeStyle, 0.09);
                     row.Line12 = Sub(row.Line10, row.Line11);
                     // Prorating comes after the 9% reduction, so the factor scales the net amount
                     // and not each line.
                     row.Line12 *= ProrateFactor;
                     P428.L6147 = row.Line12;
        }


        #region P428 MB

        /// <summary>
        /// Rebuilds MB428 in a fixed order. The worksheet runs first, then bracket tax, the credit
        /// amounts, the MB428A amount, and the 10.8% credit. Dividend and other credits follow,
        /// then the reduction chain twice, T1206 for minors, the dependant listing, and the tax
        /// result. Helpers such as ProcessMB428A, SetL5841 and the T-form processors write P428
        /// lines that later steps read, so reordering the steps changes the totals.
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();

            P428Row row = engMgr.DataCache.P428.Rows[rowId] as P428Row;

            if (row == null)
                return;

            // Zeroes columns 2, 3, 4, 6, 7 and 8 of bracket rows Line2 to Line4, leaving column 5
            // alone. This leaves values only in the one bracket row filled below, even if the
            // income moved to another bracket since the last run.
            for (int line = 2; line < 5; line++)
            {
                for (int col = 2; col < 9; col++)
                {
                    if (col != 5)
                        row["Line" + line + "_" + col] = 0.00;
                }
            }

            // The bracket bases follow from the rates. 31000 × 0.108 = 3348, and 3348 + 36000 ×
            // 0.1275 = 7938.
            row.Line3_3 = 31000.00;
            row.Line3_7 = 3348.00;
            row.Line4_3 = 67000.00;
            row.Line4_7 = 7938.00;

            bool isBankRupt = engMgr.IsBankrupt;
            double bnkProrateFactor = 1;
            double prorateFactor = 1;

            if (isBankRupt)
                bnkProrateFactor = ProrateBankRuptFactor;

            prorateFactor = ProrateFactor;

            row.Line9 = DolMultiply(line5804, prorateFactor);

            // line 19
            double t19 = 0;

            row.Line1 = userTaxableIncome.Line260;
            row.Line10 = PWS.Line5808_7;
            row.Line12 = PWS.Line5816_3;
            row.Line12 = DolMultiply(row.Line12,bnkProrateFactor);


            // Without an override, Line13 follows the worksheet value PWS.Line5820_5 and is
            // written only when it differs. With an override, the user's value is kept but capped
            // at the worksheet value, except while engMgr.Loading, so saved values are loaded as
            // stored. Line18 and Line20 below follow the same pattern.
            if (!IsChecked(row, "L5820Over"))
            {
                if (!DblEqual(row.Line13, PWS.Line5820_5))
                    row.Line13 = (PWS.Line5820_5);
            }
            else
            {
                if ((row.Line13 > PWS.Line5820_5) && !engMgr.Loading)
                    row.Line13 = PWS.Line5820_5;
            }

            if (!IsChecked(row, "L5840Over"))
            {
                if (!DblEqual(row.Line18, PWS.Line5840_5))
                    row.Line18 = PWS.Line5840_5;
            }
            else
            {
                if ((row.Line18 > PWS.Line5840_5) && !engMgr.Loading)
                    row.Line18 = PWS.Line5840_5;
            }

            // For users under 18, t19 = PWS.Line5844_5. When positive, 6180 is added and the sum
            // is capped at 9785: 2000 gives 8180, and 4000 gives 9785. Adults get 6180 only when
            // federal Line316 is positive. The result is then scaled by the bankruptcy factor.
            if (UserAge() < 18)  // this is for deceased too
            {
                t19 = PWS.Line5844_5;

                if (t19 > 0)
                {
                    t19 += PWS.Line5844_M1; 
                    row.Line19 = (t19 > PWS.Line5844_M2) ? 
                                    (PWS.Line5844_M2) : t19;
                }
                else
                {
                    row.Line19 = 0.00;
                }
            }
            else if (userFederalTax.Line316 > 0)
            {
                row.Line19 = PWS.Line5844_M1;
            }
            else
            {
                row.Line19 = 0.00;
            }
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);


            if (!IsChecked(row,"L5848Over"))
            {
                if (!DblEqual(row.Line20, PWS.Line5848_9))
                    row.Line20 = PWS.Line5848_9;
            }
            else
            {
                if ((row.Line20 > PWS.Line5848_9) && !engMgr.Loading)
                    row.Line20 = PWS.Line5848_9;
            }

            // Line28 comes from PWS.Line5872_3 and is added into Line29 below.
            row.Line28 = PWS.Line5872_3;

            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314;

            // Line17 takes federal Line314 and is capped at s2Value.line2Limit (1000).
            if (row.Line17 > s2Value.line2Limit)
                row.Line17 = s2Value.line2Limit;

            row.Line21 = userFederalTax.Line319;
            row.Line22 = GetValue(engMgr.DataCache.PS11, PS11_Constants.Line13);
            // The PS2 Line9 amount is prorated only for bankrupt returns.
            row.Line24 = DolMultiply(GetValue(engMgr.DataCache.PS2,PS2_Constants.Line9),
                                        engMgr.IsBankrupt ? prorateFactor : 1);
            // books
            row.Line33_1 = GetValue(engMgr.DataCache.UserSchedule9, SCHEDULE_9.Line16);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, SCHEDULE_9.Line17);

            // Exactly one bracket row is filled, and its total becomes Line37. Example: Line1 =
            // 50000 uses the middle row, giving 19000 × 0.1275 = 2422.50 plus 3348, so Line37 =
            // 5770.50.
            if (row.Line1 <= row.Line3_3)
            {
                row.Line2_2 = row.Line1;
                row.Line2_4 = row.Line2_2 - row.Line2_3;
                row.Line2_6 = DolMultiply(row.Line2_4, 0.108);
                row.Line2_8 = row.Line2_6 + row.Line2_7;
                row.Line37 = row.Line2_8;
            }
            else if (row.Line1 <= row.Line4_3 && row.Line1 > row.Line3_3)
            {
                row.Line3_2 = row.Line1;
                row.Line3_4 = row.Line3_2 - row.Line3_3;
                row.Line3_6 = DolMultiply(row.Line3_4, 0.1275);
                row.Line3_8 = row.Line3_6 + row.Line3_7;
                row.Line37 = row.Line3_8;
            }
            else
            {
                row.Line4_2 = row.Line1;
                row.Line4_4 = row.Line4_2 - row.Line4_3;
                row.Line4_6 = DolMultiply(row.Line4_4, 0.174);
                row.Line4_8 = row.Line4_6 + row.Line4_7;
                row.Line37 = row.Line4_8;
            }

            // Basic Personal Amt
            if (isBankRupt == false)
                row.Line10_1 = DolMultiply(line5812Base, prorateFactor);
            else
                row.Line10_1 = line5812Base;

            // Spouse amount = 9134 minus federal Line303_4. Example: 3000 gives 6134. It is forced
            // to 0 when ClaimSpouseAmount is false, and all three lines are 0 for a single filer.
            if (IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                row.Line10_3 = row.Line11 = Sub(row.Line10_1, row.Line10_2);
                if (isBankRupt)
                {
                    row.Line11 = DolMultiply(row.Line10_3, prorateFactor);
                }
                if (ClaimSpouseAmount == false)
                    row.Line11 = 0;
            }
            else
            {
                row.Line11 = row.Line10_2 = row.Line10_3 = 0;
            }

            // Only one of Line11 and Line12 survives. Line12 is kept, and Line11 zeroed, only when
            // Line12 is larger and federal Line305 exceeds Line303. Otherwise Line12 is zeroed.
            if (row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
            {
                row.Line11 = 0;
            }
            else
            {
                row.Line12 = 0;
            }

            #region line 21, L6650, line 11

            // Line26 is the smaller of 3% of net income (with a negative Line127 added back) and
            // 1728. Example: net 40000 gives 1200, while net 80000 gives 2400, which is held at
            // 1728.
            double col1 = PWS.Line5872_2M;
            double col0 = userNetIncome.Line236;

            if (userIncome.Line127 < 0)
                col0 -= userIncome.Line127;

            double col3 = col0 * (0.03);

            if (col3 < col1)
                row.Line26 = col3;
            else
                row.Line26 = col1;

            #endregion

            row.Line25 = userFederalTax.Line330;
            // Line27 takes federal Line330 less Line26, and Line29 adds the Line28 amount.
            row.Line27 = Sub(row.Line25,row.Line26);

            row.Line29 = row.Line27 + row.Line28;

            // starts here

            if (!IsChecked(row, "L5833Over") || !IsMaried) //empty or 'N'
            {
                bool incr=engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                SetL5833(row, GetProvAdoptionExpenses());
                if (engMgr.IsLinkedReturns && (!MyIncMoreSpInc))//Reset for non high inc spouse even if overriden
                {
                    SetL5833(row, 0);
                }
                engMgr.EnableInMemDbNotification = incr;
            }

            // Without an override, L5839 gets FitnessAmount only for the single filer, unlinked
            // returns, or the higher-income linked spouse; the other linked spouse gets 0. Values
            // are written only when they differ, with notifications temporarily on.
            if ((row.IsL5839OverNull() || !IsChecked(row.L5839Over)))
            {
                //The calc below takes care of the Not Linked as well as Linked with this spouse having the higher inc
                double lcl_Fitness_Amt_MB = FitnessAmount();

                bool incr=engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                //In the case of Linked Returns and this person not the High inc spouse, set to 0
                //For full Calc based on override either in full calc, this high inc calc would be 0 as well
                //If not linked returns, we don't need to look at linked returns variables
                if(!IsMaried || !engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && userNetIncome.Line236 > userInfo.SpouceNetIncome))
                {
                    if(!DblEqual(row.L5839, lcl_Fitness_Amt_MB))
                        row.L5839 = lcl_Fitness_Amt_MB;
                }
                else
                {
                    if(!DblEqual(row.L5839, 0))
                        row.L5839 = 0.00;
                }
                
                engMgr.EnableInMemDbNotification = incr;
            }
            else if (row.L5839 > 500 && ProcessingColName.Equals("L5839"))  //only if there has been a change in this col
            {
                engMgr.ReportError2(TaxEngineSeverity.INFO,
                    MSGID.FitnessArtMaxClaimed, "500", "18");
                ProcessingColName = ""; // reset
            }

            // SetL5841 has to run before the sum below, because t1 adds row.L5841.
            SetL5841();  // dump mini processor at this time!

            double t1 = row.Line9;
            t1 += row.Line10;
            t1 += row.Line11;
            t1 += row.Line12;
            t1 += row.Line13;
            t1 += row.Line14;
            t1 += row.Line15;
            t1 += row.Line16;
            t1 += row.L5833;    // books
            t1 += userFederalTax.Line317;
            t1 += row.L5841;    // books
            t1 += userFederalTax.Line362;
            t1 += userFederalTax.Line395;
            t1 += row.L5839;    // books
            t1 += row.Line17;  // books
            t1 += row.Line18;
            t1 += row.Line19;
            t1 += row.Line20;  // books
            t1 += row.Line21;  // books
            t1 += row.Line22;  // books
            t1 += row.L5860_1;  // mini books
            t1 += row.Line24;
            t1 += row.Line29;

            // ProcessMB428A has to run here, after the lines it reads are set and before row.L6147
            // is added, or a stale L6147 would be summed.
            ProcessMB428A();

            t1 += row.L6147;

            t1 += GetValue("RC269", "L5120");

            row.Line30 = t1;
            row.Line32 = DolMultiply(t1, 0.108);

            row.Line33 = DolMultiply(row.Line33_1, 0.108);

            // The two Line33/Line34 amounts copied from Schedule 9 take different rates, 10.8% and
            // 17.4%.
            row.Line34 = DolMultiply(row.Line34_1, 0.174);

            row.Line35 = row.Line33 + row.Line34;

            row.Line40 = row.Line36 = row.Line32 + row.Line35;

            // Line38 stays 0 from the constructor unless the T1206 Col3 setter has written it.
            row.Line39 = row.Line37 + row.Line38;

            row.Line42_1 = userNetFederalTax.Line426;
            row.Line43_1 = userNetFederalTax.Line427;

            row.Line41 = DoDividentTaxCredit(0.08,0.007835);
            row.Line42 = DolMultiply(row.Line42_1, 0.5);
            row.Line43 = DolMultiply(row.Line43_1, 0.5);

            row.Line44 = row.Line40 + row.Line41 + row.Line42 + row.Line43;
            row.Line45 = Sub(row.Line39, row.Line44);

            // When T691 L95 is nonzero, Line46 is half of (L108 − L111); otherwise it is 0.
            if (Nzero(GetValue("T691","L95")))
                row.Line46_1 = Sub(GetValue("T691","L108"),
                                   GetValue("T691","L111"));
            else
                row.Line46_1 = 0;

            row.Line46 = DolMultiply(row.Line46_1, 0.5);
            row.Line47 = row.Line45 + row.Line46;

            row.Line62 = PWS.Line20;
            row.Line63 = Sub(row.Line47, row.Line62);

            // Line64 is user-entered and is capped at line6080Max (1800).
            if (row.Line64 > line6080Max)
                row.Line64 = line6080Max;

            row.Line67 = Sub(row.Line63, row.Line64);

            // reset line 68
            row.Line68 = 0;

            ComputeForForeignTax(row);

            if (Nzero(GetValue("T691","L95")))
                ProvincialForeignTax(0);
            else
                ProvincialForeignTax(row.Line77);

            row.Line68 = GetValue("T2209","LP5");
            ComputeForForeignTax(row);

            // T1206 runs only for users 17 or younger.
            if (UserAge() <= 17)
                ProcessT1206();

            processMBDependants();

            ProcessTaxResult();
        }


        /// <summary>
        /// Works through tax after reductions. Line69 minus T1256's Line70 (capped 27000) gives
        /// Line71. Minus T1256_1's Line72 (capped 67500) gives Line73. Minus T1256_2's Line74 gives
        /// Line75, minus T1241's Line76 gives Line77, and minus T1005's Line78 gives
        /// userTaxResult.Line428. Each helper reads the line just computed, so the order is fixed.
        /// If a helper's row is missing, its P428 line keeps its previous value.
        /// </summary>
        private void ComputeForForeignTax(P428Row row)
        {
            row.Line69 = Sub(row.Line67, row.Line68);
            ProcessT1256();

            if (row.Line70 > 27000)
                row.Line70 = 27000;

            row.Line71 = Sub(row.Line69, row.Line70);

            ProcessT1256_1();

            if (row.Line72 > 67500)
                row.Line72 = 67500;

            row.Line73 = Sub(row.Line71, row.Line72);
            ProcessT1256_2();

            row.Line75 = Sub(row.Line73, row.Line74);

            ProcessT1241();

            row.Line77 = Sub(row.Line75, row.Line76);

            ProcessT1005();

            userTaxResult.Line428 = Sub(row.Line77, row.Line78);
           
        }

        /// <summary>
        /// Lists up to four dependants on the MBDep row. A dependant qualifies with an 8-character
        /// YYYYMMDD dob, a birth year no more than 18 before TAX_YEAR, and an empty or null
        /// address. For each, first name, year, month, day, SIN and relationship go into slots 1 to
        /// 4 in table order. Later qualifying dependants are ignored.
        /// </summary>
        private void processMBDependants()
        {
            MBDepRow row = engMgr.DataCache.MBDep.Rows[rowId] as MBDepRow;
            if (row == null)
                return;

            //Get the child data from the Dependant DB
            int dependantCount = 1;

            foreach (System.Data.DataRow record in engMgr.DataCache.Dependant.Rows)
            {
                DependantRow dependantRow = record as DependantRow;
                if (dependantRow.IsdobNull() || (dependantRow.dob.Length != 8))
                    continue; //Get out as DOB is Invalid
                //Handle a 8 character string without / or - separated as YYYYMMDD
                int intYr = Convert.ToInt32(dependantRow.dob.Substring(0, 4));

                //Children only eligible
                if ((TaxEngineManager.TAX_YEAR - intYr) <= 18)
                {
                    //Said to have an address, no mention of addresses in eligiblity
                    if ((!dependantRow.IsaddrNull() && dependantRow.addr.Length != 0))
                        continue;
                    // dependantCount is the next free slot. It is checked before use and
                    // incremented after, so the slots run 1 to 4.
                    if (dependantCount > 4)
                        break; //Only 4 available
                    string dStr = Convert.ToString(dependantCount++);
                    row["Fn" + dStr] = dependantRow.child;
                    row["DY" + dStr] = dependantRow.dob.Substring(0, 4);
                    row["DM" + dStr] = dependantRow.dob.Substring(4, 2);
                    row["DD" + dStr] = dependantRow.dob.Substring(6, 2);
                    //set blank on null condition
                    row["sin" + dStr] = dependantRow.IsNull("sin_d") ? "" : dependantRow.sin_d;
                    if (dependantRow.IsNull("relat"))
                    {
                        row["Rel" + dStr] = "";
                    }
                    else
                    {
                        row["Rel" + dStr] = dependantRow.relat;
                    }
                }
            }
            //Set unassigned Dependent records to blank
            for (int i = dependantCount; i <= 4; i++)
            {
                string dStr = Convert.ToString(i);
                row["Fn" + dStr] = "";
                row["DY" + dStr] = "";
                row["DM" + dStr] = ""; 
                row["DD" + dStr] = "";
                row["Rel" + dStr] = "";
                row["sin" + dStr] = ""; 
            }

        }


        /// <summary>
        /// Counts qualifying dependants with the same age, dob and address tests as
        /// processMBDependants, but with no limit of four. The count goes to MB428A L6076 (× 2752
        /// in ProcessMB428A) and P479.Line13_1 (× 26 in ProcessP479). Only the single filer or the
        /// strictly higher-income spouse gets the count; with equal incomes, both values stay 0.
        /// </summary>
        private void InitDependantCount(MB428ARow row)
        {
            double userIncome = userNetIncome.Line236;
            double spouseIncome = userInfo.SpouceNetIncome;
            row.L6076 = 0; //constant
            P479.Line13_1 = 0;//constant 1203
            if (!IsMaried || userIncome > spouseIncome)
            {
                //Count Dependents
                int dependantCount = 0;
                foreach (System.Data.DataRow record in engMgr.DataCache.Dependant.Rows)
                {
                    DependantRow dependantRow = record as DependantRow;
                    if (dependantRow.IsdobNull() || (dependantRow.dob.Length != 8))
                        continue;
                    int intYr = Convert.ToInt32(dependantRow.dob.Substring(0, 4));
                    //Children only eligible
                    if ((TaxEngineManager.TAX_YEAR - intYr) <= 18)
                    {
                        //Said to have an address, no mention of addresses in eligiblity
                        if ((dependantRow.IsaddrNull() || dependantRow.addr.Length == 0))
                            dependantCount++;
                    }
                }
                row.L6076 = dependantCount;
                P479.Line13_1 = dependantCount;
            }
        }

        /// <summary>
        /// True for a deceased return, and for marital status "3" with L5522_1 checked. When all
        /// three P479 address lines are empty, it follows Netfile.L5527 == 1. Any non-empty address
        /// line makes it true.
        /// </summary>
        bool LivingApart
        {
            get
            {
                if (engMgr.IsDeceased)
                    return true;

                if (userInfo.MaritalStatus.Equals("3") &&
                     IsChecked(Netfile, "L5522_1"))//widowed or invalid will consider living apart and allow credits
                    return true;

                if (GetString(P479, "Addr1").Length == 0 && GetString(P479, "Addr2").Length == 0 && GetString(P479, "Addr3").Length == 0)
                    return Netfile.L5527 == 1;

                return true;
            }
        }

        protected override void ProcessP479()
        {
            ProcessWorkSheet();

            MB479ARow row = engMgr.DataCache.MB479A.Rows[rowId] as MB479ARow;
            P479Row p479Row = engMgr.DataCache.P479.Rows[rowId] as P479Row;

            // copied from ON

            if (p479Row == null)
                return;

            // linked return
            if (engMgr.IsLinkedReturns && ProcessingTableName.Equals(P479_Constants.TableName))
            {
                if (ProcessingColName.Equals("ClmIntr") || ProcessingColName.Equals("pst"))
                {
                    if (ProcessingColName.Equals("ClmIntr") && IsChecked(p479Row, "ClmIntr"))
                    {
                        p479Row.check1 = "Y";
                        p479Row.check2 = "Y";
                        p479Row.check3 = "Y";
                        p479Row.check4 = "Y";
                        // reset spouse value
                        if (re_enter)
                        {
                            re_enter = false;
                            spouseEngMgr.SetData(P479_Constants.TableName, "ClmIntr", "N");
                            spouseEngMgr.SetData(P479_Constants.TableName, "pst", "Y");
                            re_enter = true;
                        }
                    }
                    // pst checked
                    else if (ProcessingColName.Equals("pst") && IsChecked(p479Row, "pst"))
                    {
                        p479Row.check1 = "no";
                        p479Row.check2 = "no";
                        p479Row.check3 = "no";
                        p479Row.check4 = "no";
                        // reset spouse value
                        if (re_enter)
                        {
                            re_enter = false;
                            spouseEngMgr.SetData(P479_Constants.TableName, "pst", "N");
                            spouseEngMgr.SetData(P479_Constants.TableName, "ClmIntr", "Y");
                            re_enter = true;
                        }
                    }
                }
            }
            // End linked returns

            // MB Worksheet

            #region Income calculation
            double forRow1 = Sub(userNetIncome.Line236, S3Line124Offset);
            // When the couple is not living apart and Netfile.L5527 is 0, the spouse's figures are
            // added. Otherwise the L2 lines are zeroed and noNeedAddSpInc is set.
            bool noNeedAddSpInc = false;
            if (!LivingApart && Netfile.L5527 == 0)  // copied from IN
            {
                p479Row.L2_1 = userInfo.SpouceNetIncome;
                p479Row.L2_2 = userInfo.SpouceUCCR + userInfo.SpouceRDSPR;
                p479Row.L2_3 = p479Row.L2_1 + p479Row.L2_2;
                p479Row.L2_4 = userInfo.SpouceUCCB + userInfo.SpouceRDSPI;
                p479Row.L2_5 = Sub(p479Row.L2_3, p479Row.L2_4);
            }
            else 
            {
                noNeedAddSpInc = true;
                p479Row.L2_1 = 0.00;
                p479Row.L2_2 = 0.00;
                p479Row.L2_3 = 0.00;
                p479Row.L2_4 = 0.00;
                p479Row.L2_5 = 0.00;
            }

            p479Row.L1_1 = forRow1;
            p479Row.L1_2 = userNetIncome.Line213 + userNetIncome.Line232_9;
            p479Row.L1_3 = p479Row.L1_1 + p479Row.L1_2;
            p479Row.L1_4 = userIncome.Line117 + userIncome.Line125;
            p479Row.L1_5 = Sub(p479Row.L1_3, p479Row.L1_4);
            p479Row.inc = p479Row.L2_5 + p479Row.L1_5;

            #endregion

            double prorateFactor = ProrateFactor;

            // household member
            if (!IsMaried && UserAge() < 19)
            {
                // A single user under 19 has check1 set to "###" through engMgr.SetData, before
                // IsChecked reads it below.
                engMgr.SetData(P479_Constants.TableName, "check1", "###");
            }

            if (IsChecked(p479Row, "check1"))
            {
                // Fixed amounts: 195 for the filer, plus 113 at age 65+, plus 195 when P428.Line12
                // is positive.
                p479Row.Line4 = 195;
                if (UserAge() >= 65)
                    p479Row.Line5 = 113;
                else
                    p479Row.Line5 = 0.00;

                if (P428.Line12 > 0.0)
                    p479Row.Line10 = 195;
                else
                    p479Row.Line10 = 0.00;

                //Reset spouse checkbox values to 0 when User does live alone

                bool ismaried = userInfo.MaritalStatus.Equals("1") ||
                    userInfo.MaritalStatus.Equals("2") ||
                    (userInfo.MaritalStatus.Equals("3") && GetString(Netfile,"L5522_1").Equals("Yes"));

                // Spouse amounts apply only when married by that test, L5527 is 0, Line10 is 0,
                // and the spouse is not in prison. They are also blocked when no spouse income was
                // added, the local married test is false, and P428.Line11 is 0.
                bool useSpouse = ismaried && Netfile.L5527 == 0 && Zero(p479Row.Line10) && SpouceInPrison==false;

                if (noNeedAddSpInc && !ismaried && Zero(P428.Line11))
                {
                    useSpouse = false;
                }

                if (useSpouse && IsChecked(p479Row, "check2"))//spouse not living apart
                {
                    p479Row.Line6 = 195;
                }
                else
                {
                    p479Row.Line6 = 0.00;
                }
                //enabled for check3
                if (useSpouse && IsChecked(p479Row, "check3") && SpouseAge() >= 65)
                {
                    p479Row.Line7 = 113;
                }
                else
                {
                    p479Row.Line7 = 0.00;
                }

                if (useSpouse && IsChecked(p479Row, "check4"))
                {
                    //If enabled for Spouse ensure they are not living apart as they would be ineligible otherwise
                    if (engMgr.IsLinkedReturns && 
                        !spouseEngMgr.GetString(spouseEngMgr.DataCache.UserFedWorkSheet,USER_FEDERAL_TAXCUT.Line316).Equals("Y"))
                        p479Row.Line8 = 0;
                    else
                        p479Row.Line8 = 113;
                }
                else
                {
                    p479Row.Line8 = 0.00;
                }
                p479Row.Line9 = p479Row.Line6 + p479Row.Line7 + p479Row.Line8;

                // Counts times fixed amounts. For example, two dependants give 226 and four rent
                // units give 104.
                p479Row.Line11 = p479Row.Line11_1 * 113;// dependent
                p479Row.Line12 = p479Row.Line12_1 * 62; // PST
                p479Row.Line13 = p479Row.Line13_1 * 26; // rent

                p479Row.Line14 = p479Row.Line4 + p479Row.Line5 + p479Row.Line9 + p479Row.Line10 + p479Row.Line11 + p479Row.Line12 + p479Row.Line13;

                if (engMgr.IsBankrupt)
                    p479Row.inc += userInfo.PostBankruptInc;

                // Line16 = Line14 − 1% of inc. Example: Line14 = 308 with inc 20000 gives 308 −
                // 200 = 108. Bankrupt returns add post-bankruptcy income to inc first.
                p479Row.Line15 = DolMultiply(p479Row.inc,0.01);
                p479Row.Line16 = Sub(p479Row.Line14,p479Row.Line15);
            }
            else
            {
                // Unchecked check1 zeroes Line4 through Line16 by column name.
                for (int line = 4; line < 17; line++)
                    p479Row["Line" + line] = 0.00;
            }

            p479Row.Line38 = p479Row.Line16;  // for P428 CP.

            // A value over 700 is replaced by 0, not capped, and an error for the 0 to 700 range
            // is reported.
            if (p479Row.Line19 > 700.00)  // user cannot type anything over 700
            {
                p479Row.Line19 = 0.00;
                engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", "700");
            }

            p479Row.Line17 = DolMultiply(p479Row.Line17_1, 0.2);//Line17-MB0 //1202 //col 30D, 62D
            p479Row.Line20 = p479Row.Line17 + p479Row.Line18 + p479Row.Line19;

            p479Row.Line21 = 250; //col 31B

            p479Row.Line22 = Sub(p479Row.Line20,p479Row.Line21);

            p479Row.Line23 = 1100; //col 32B

            // LINE 24 age is 65 or older
            int age = UserAge();

            // Under 65, the limit Line25 is 700. At 65+, it is 1100 − 1% of inc, floored at 700:
            // inc 30000 gives 800, and inc 50000 gives 600, raised to 700.
            if (UserAge() < 65)
            {
                p479Row.Line25 = 700.00;
                p479Row.Line24 = 0.00;
                p479Row.Line24_1 = 0.00;
            }
            else
            {
                p479Row.Line24_1 = DolMultiply(p479Row.inc,0.01);
                p479Row.Line24 = p479Row.Line25 = Sub(p479Row.Line23,p479Row.Line24_1);
            }
            if (p479Row.Line25 < 700.00)
                p479Row.Line25 = 700.00;

            // Line26 is the lesser of Line22 (Line20 − 250) and Line25. Line28 then takes away
            // Line19.
            if (p479Row.Line22 < p479Row.Line25)
                p479Row.Line26 = p479Row.Line22;
            else
                p479Row.Line26 = p479Row.Line25;    // smaller of 26 & 25

            p479Row.Line28 = Sub(p479Row.Line26,p479Row.Line19);

            // for

            double col1 = 40000;  //31B

            row.Line37 = col1;

            //Seniors or Persons with Disabilities Tax Cut
            if (age >= 55 && IsChecked(P428,"LowTax") && DblLess(p479Row.inc,63500.00))
            {
                row.Line34 = p479Row.Line26; // from P479 Line 26, 42 LOC
                row.Line35 = Sub(row.L6106, row.Line34);
                if (row.Line35 > 470)
                    row.Line35 = 470.00;

                row.Line38 = Sub(p479Row.inc, row.Line37);
                row.Line40 = DolMultiply(row.Line38, 0.02);
                row.Line41 = Sub(row.Line35,row.Line40);
            }
            else
            {
                double tmpVal = 0.00;
                row.Line34 = row.Line35 = row.Line40 = row.Line41 = row.Line38 = tmpVal;
            }

            row.Line42 = p479Row.Line28 + row.Line41;

            //Seniors or Persons with Disabilities Tax Cut Optional Calculation
            if (age >= 55 && IsChecked(P428, "LowTax") && DblLess(p479Row.inc, 23800.00))
            {
                p479Row.Line29 = FindLine29Value(p479Row);
                p479Row.Line30 = Sub(p479Row.Line30_1, 160); // 160 is constant
                p479Row.Line28_1 = Sub(p479Row.Line30, row.Line41);  // MB479A line41
                p479Row.Line31 = p479Row.Line22;
                p479Row.Line32 = p479Row.Line26;
                p479Row.Line33 = Sub(p479Row.Line31, p479Row.Line32);

                double t1 = (p479Row.Line29 < p479Row.Line28_1) ? p479Row.Line29 : p479Row.Line28_1;
                p479Row.Line34 = (t1 < p479Row.Line33) ? t1 : p479Row.Line33;
            }
            else
            {
                // reset value
                {
                    p479Row.Line30_1 = 0.00; // line 50, can be changed, MB478
                    p479Row.Line29 = p479Row.Line28_1 = p479Row.Line30 = p479Row.Line32 = p479Row.Line31 = p479Row.Line33 = p479Row.Line34 = 0.00;
                }
            }

            p479Row.Line35 = row.Line42 + p479Row.Line34;
            // Line37 subtracts the user-entered Line36, and Line39 adds Line38, which was copied
            // from Line16.
            p479Row.Line37 = Sub(p479Row.Line35, p479Row.Line36);  // line 37

            // for 48B
            p479Row.Line39 = p479Row.Line37 + p479Row.Line38;

            {
                // line 40 row
                p479Row.Line40 = 0.00;
                // A zero Line145 resets the multiplier to 1 and Line40 to 0. Otherwise Line40 is
                // 100 for a multiplier of 1, 101 for 0, and the multiplier × 100 for any other
                // value. Line41 always uses the raw multiplier, so a multiplier of 0 makes Line41
                // zero.
                if (Zero(userIncome.Line145))
                {
                    p479Row.Line40MB0 = 1;
                    p479Row.Line40MB1 = String.Empty;
                    p479Row.Line40 = 0.00;
                }
                else if (p479Row.Line40MB0 == 1)
                {
                    p479Row.Line40 = 100;
                }
                else if (Zero(p479Row.Line40MB0))
                {
                    p479Row.Line40 = 101;
                }
                else
                {
                    p479Row.Line40 = p479Row.Line40MB0 * 100; // 1.0, base 100 LOC
                }

                // Line 41
                p479Row.Line41 = p479Row.Line39 * p479Row.Line40MB0;

                // MB479A
                int numberOfDaysInYear =  TaxFormProcessor.NumberOfDaysInYear;

                // A day count above the year's length is reset to 0. Each count prorates 1400; for
                // example, 183 of 365 days gives about 701.92. L6125 sums the three.
                if (row.Day1 > numberOfDaysInYear)
                    row.Day1 = 0;

                if (row.Day2 > numberOfDaysInYear)
                    row.Day2 = 0;

                if (row.Day3 > numberOfDaysInYear)
                    row.Day3 = 0;

                row.Line1 = (double)row.Day1 / (double)numberOfDaysInYear * 1400.00;
                row.Line2 = (double)row.Day2 / (double)numberOfDaysInYear * 1400.00;
                row.Line3 = (double)row.Day3 / (double)numberOfDaysInYear * 1400.00;

                row.L6125 = row.Line1 + row.Line2 + row.Line3;

                row.Tot2 = p479Row.Line41 + row.L6125;

                // L6145 gives 5% capped at 500. L6146 gives 40% times the bankruptcy factor,
                // capped at 8000.
                row.L6145_1 = DolMultiply(row.L6145, 0.05);
                if (row.L6145_1 > 500.00)
                    row.L6145_1 = 500.00;

                double prorateFactorAdpt = 0.4;
                double prorateBankRuptFactor = ProrateBankRuptFactor;

                // row.L6146
                row.L6146_1 = DolMultiply(row.L6146, prorateFactorAdpt * prorateBankRuptFactor);
                if(row.L6146_1 > 8000.00)
                    row.L6146_1 = 8000.00;

                row.L6145_2 = row.Tot2 + row.L6145_1;
                row.L6146_2 = row.L6145_2 + row.L6146_1;
                p479Row.Line43 = row.L6146_2 + p479Row.Line42;

                // processT4164 writes P479.Line44, so it has to run before Line45 adds it.
                processT4164();

                p479Row.Line45 = p479Row.Line43 + p479Row.Line44;

                // 6136 Accessibility Equipment Tax Credit
                double factor = (float)prorateFactor;
                // 10% of L6136, scaled by the general prorate factor.
                row.L6136_1 = DolMultiply(row.L6136, 0.1 * factor);
                row.L6136_2 = row.L6136_1 + p479Row.Line45;

                p479Row.Line48 = p479Row.Line46 + p479Row.Line47;
                p479Row.Line49 = row.L6136_2 + p479Row.Line48;
                p479Row.Line51 = p479Row.Line49 + p479Row.Line50; // line 50 Nortern residents tax deduction, not yet handled..

                // line 53
                p479Row.Line53 = p479Row.Line51 + p479Row.Line52; // line 52

                if (p479Row.Line54 > 27000.00)
                    p479Row.Line54 = 27000.00;

                p479Row.Line55 = p479Row.Line53 + p479Row.Line54; // line 54

                if (p479Row.Line56 > 27000)
                    p479Row.Line56 = 27000.00;

                userTaxResult.Line479 = p479Row.Line55 + p479Row.Line56;
            }

        }

        /// <summary>
        /// T4164 gives 10% of L6132 plus Line1, passed to P479.Line44. With no MBT4164 row, Line44
        /// keeps its earlier value.
        /// </summary>
        private void processT4164()
        {
            MBT4164Row row = engMgr.DataCache.MBT4164.Rows[rowId] as MBT4164Row;
            if (row == null)
                return;

            // 6132 Children's Fitness Tax Credit

            row.Line4 = DolMultiply(row.L6132, 0.1);

            row.Line5 = row.Line1 + row.Line4;

            P479.Line44 = row.Line5;
        }

        /// <summary>
        /// Returns 175 up to an income of 15100 and 0 above 23800. In between, it takes 2 off for
        /// each full 100 of income over 15000. For example, inc 20000 gives 175 − 50 × 2 = 75, and
        /// inc 15101 gives 173.
        /// </summary>
        private double FindLine29Value(P479Row row)
        {
            double inc = row.inc,
                col1 = 15100.00,
                col2 = 23800.00,
                col3 = 100.00,
                col4 = 175.00;

            if (inc <= col1)
                return col4;
            else if (inc > col2)
                return 0;
            else
                return col4 - (int)((inc - (col1 - col3)) / col3) * 2;
        }

        /// <summary>
        /// Line5 = Line1 + 30% of Line2, limited in Line7 to P428.Line75. Line8 either follows
        /// Line7 or, when overridden, is capped at it. Line8 becomes P428.Line76, and Line11 keeps
        /// the part of Line5 not used.
        /// </summary>
        private void ProcessT1241()
        {
            MBT1241Row row = engMgr.DataCache.MBT1241.Rows[rowId] as MBT1241Row;
            if (row == null)
                return;

            row.Line4 = DolMultiply(row.Line2, 0.3);
            row.Line5 = row.Line1 + row.Line4;
            row.Line6 = P428.Line75;

            row.Line7 = (row.Line5 < row.Line6) ? row.Line5 : row.Line6;

            if (IsChecked(row, "Line8Over"))
            {
                if (row.Line8 > row.Line7)
                    row.Line8 = row.Line7;
            }
            else
            {
                bool incr = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification=true;
                if(!DblEqual(row.Line8,row.Line7))
                    row.Line8 = row.Line7;
                engMgr.EnableInMemDbNotification = incr;
            }

            P428.Line76 = row.Line8;

            row.Line9 = row.Line5;
            row.Line10 = row.Line8;
            row.Line11 = Sub(row.Line9 , row.Line10);
        }

        private void ProcessT1005()
        {
            TaxDataRep.MBT1005Row row = engMgr.DataCache.MBT1005.Rows[rowId] as MBT1005Row;
            if (row == null)
                return;

            // L6084 has to parse as an integer from 7 up to TAX_YEAR − 2000. Non-numeric text is
            // cleared with no message, while an out-of-range number is cleared with an error.
            if (!row.IsL6084Null() && row.L6084.Length != 0)
            {
                int val = 0;
                if (!int.TryParse(row.L6084, out val))
                {
                    row.L6084 = String.Empty;
                }
                else // 07-11
                {
                    int now = (TaxEngineManager.TAX_YEAR - 2000);
                    if (val < 7 || val > now)
                    {
                        row.L6084 = String.Empty;
                        engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.T1005L6084);
                    }
                }
            }

            bool deceased = engMgr.IsDeceased;
            // Deceased returns may not keep L6087. A nonzero value is zeroed and reported.
            if (deceased)
            {
                if(Nzero(row.L6087))
                {
                    row.L6087 = 0.00;
                    if(deceased)
                        engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.DeceasedNoCredits, "T1005", "6087");
                }
            }

            // Example: Line3 = 10000 gives Line5 = 1000 (10%, cap 2500) and Line8 = 6000 (60%, cap
            // 25000).
            row.Line3 = row.Line1 + row.L6087; // L = Transferred Tuitions together wiht P Row for col 1..

            row.Line5 = DolMultiply(row.Line3, 0.1);
            if (row.Line5 > 2500.00)
                row.Line5 = 2500.00;

            row.Line6 = row.Line3;
            row.Line8 = DolMultiply(row.Line6, 0.6);
            if (row.Line8 > 25000.00)
                row.Line8 = 25000.00;

            row.Line11 = row.Line9 + row.Line10;
            row.Line12 = Sub(row.Line8, row.Line11);
            row.Line13 = P428.Line77;

            /*
             *  The MB428 T1005 line 14 must be limited to the smaller of

                • The T1005 line 12, which is the unused federal tuition, education and textbook amounts of the spouse or 
                common-law partner to whom you transferred the amounts (if you are reporting those amounts on a consolidation 
                of the returns) or the unused federal tuition, education and textbook amounts of the dependant for whom you 
                can claim Manitoba tuition tax credit (if you are reporting those amounts on your return), and 

                •The MB428 line 12, which is the total of lines 9 to 11. 
                This limit applies even if you or the other person doesn't pay tax on the amount transferred.

             * CRA Code MB428
             * Total to transfer from column C & x Row 2 to column C the lesser of 
             *  amount F = E from original source C - D (nonref) 
             * 
             *  and (C - A) "A = Unused federal tuition, education and textbook amounts"
             *  and   
             * (amount F belore error? yes F = 150 in example as that is lesser amount of above 2)
             * "column E= tuition available", ie.. L6087 or L6084 on MBT1005

             */

            if (engMgr.IsDeceased)
            {
                row.Line14 = row.Line12;
                if (row.Line14 > row.Line13)
                    row.Line14 = row.Line13;
            }
            else
            {
                row.Line14 = row.Line5;
                if (row.Line14 > row.Line12)
                    row.Line14 = row.Line12;

                if (row.Line14 > row.Line13)
                    row.Line14 = row.Line13;
            }

            P428.Line78 = row.Line14;

            // L6084N echoes L6084 only when L6087 is nonzero and L6084 is not null; otherwise it
            // is empty.
            if (Zero(row.L6087))
                row.L6084N = String.Empty;
            else if (!row.IsL6084Null())
                row.L6084N = row.L6084;
            else
                row.L6084N = String.Empty;

            row.Line17 = Sub(row.Line12, row.Line14);
        }


        /// <summary>
        /// Caps Line2 at 229500 and Line3 at 27000. Their sum L6094 is capped at 27000 as Line6 and
        /// sent to P479.Line56. Line12 is the least of P428.Line73, Line8 and 67500 − Line6; it
        /// becomes P428.Line74, and Line15 keeps Line8 − Line12.
        /// </summary>
        private void ProcessT1256_2()
        {
            MBT1256_2Row row = engMgr.DataCache.MBT1256_2.Rows[rowId] as MBT1256_2Row;
            if (row == null)
                return;

            if (row.Line2 > 229500.00)
                row.Line2 = 229500.00;

            if (row.Line3 > 27000.00)
                row.Line3 = 27000.00;

            row.L6094 = row.Line2 + row.Line3;

            row.Line4 = row.L6094 + row.Line1;

            row.Line6 = row.L6094;

            if (row.Line6 > 27000.00)
                row.Line6 = 27000.00;

            P479.Line56 = row.Line6;

            row.Line5 = P428.Line73; // 67500.00 limit - line 6

            row.Line8 = row.Line4 - row.Line6;

            row.Line9 = 67500;
            row.Line11 = row.Line9 - row.Line6;

            row.Line12 = row.Line5;
            if (row.Line12 > row.Line8)
                row.Line12 = row.Line8;

            if (row.Line12 > row.Line11)
                row.Line12 = row.Line11;

            P428.Line74 = row.Line12;
            row.Line15 = row.Line8 - row.Line12;
        }

        /// <summary>
        /// L6091 is capped at 202500. Line5 (Line1 + L6091) is capped at 67500 and then limited to
        /// P428.Line71; the result becomes P428.Line72. Line10 keeps Line4 − Line71.
        /// </summary>
        private void ProcessT1256_1()
        {
            MBT1256_1Row row = engMgr.DataCache.MBT1256_1.Rows[rowId] as MBT1256_1Row;
            if (row == null)
                return;

            if (row.L6091 > 202500.00)
                row.L6091 = 202500.00;

            row.Line4 = row.Line1 + row.L6091;
            row.Line5 = row.Line4;

            if (row.Line5 > 67500.00) // 67500!!!
                row.Line5 = 67500.00;

            row.Line6 = P428.Line71;

            row.Line7 = row.Line5;
            if (row.Line7 > row.Line6)
                row.Line7 = row.Line6;

            P428.Line72 = row.Line7;
            row.Line10 = Sub(row.Line4, row.Line6);
        }

        /// <summary>
        /// L6845 and Line5 (Line1 + L6845) are each capped at 27000. Line7 = Line5 − L6845 is
        /// limited to P428.Line69 and becomes P428.Line70. L6845 itself goes to P479.Line54.
        /// </summary>
        private void ProcessT1256()
        {
            MBT1256Row row = engMgr.DataCache.MBT1256.Rows[rowId] as MBT1256Row;
            if (row == null)
                return;
                     
            if (row.L6845 > 27000.00)
                row.L6845 = 27000.00;

            row.Line5 = row.Line1 + row.L6845;

            if (row.Line5 > 27000.00)
                row.Line5 = 27000.00;

            row.Line6 = row.L6845;

            row.Line7 = Sub(row.Line5, row.Line6);

            row.Line8 = P428.Line69;

            row.Line9 = row.Line7;
            if (row.Line9 > row.Line8)
                row.Line9 = row.Line8;

            P428.Line70 = row.Line9;

            P479.Line54 = row.Line6;

            row.Line10 = row.Line1;
            row.Line11 = row.Line9;

            row.Line12 = Sub(row.Line10, row.Line11);
        }
        #endregion

        #region Misc
        /// <summary>
        /// Sums Fitn over dependants whose birth year is at most 18 before TAX_YEAR and whose dob
        /// is a valid 8-character string. Each Fitn counts up to 500. A dependant with infirm "2"
        /// and Fitn of at least 100 adds a further 500. Example: an infirm child with Fitn 300 adds
        /// 800, and another child with Fitn 700 adds 500.
        /// </summary>
        private double FitnessAmount()
        {
            double total = 0;

            foreach (System.Data.DataRow record in engMgr.DataCache.Dependant.Rows)
            {
                DependantRow dependantRow = record as DependantRow;
                if (dependantRow.IsdobNull() || (dependantRow.dob.Length != 8))
                    continue; //Get out as DOB is Invalid

                //Handle a 8 character string without / or - separated as YYYYMMDD
                int intYr = Convert.ToInt32(dependantRow.dob.Substring(0, 4));

                //Allow for child 18 and Infirm, infirm parents 65+ or aged dependants
                //Conditions below.
                if(!dependantRow.IsinfirmNull() && dependantRow.infirm.Equals("2") && (TaxEngineManager.TAX_YEAR - intYr) <= 18)
                {
                    //Calculates as appropriate if there is value for F on Deppandant table else zero
                    if (!dependantRow.IsFitnNull())
                    {
                        total += (dependantRow.Fitn <= 500) ? dependantRow.Fitn : 500.00;
                        if (dependantRow.Fitn >= 100)
                            total += 500.00;    // disable tax credit..
                    }
                }
                else if ((TaxEngineManager.TAX_YEAR - intYr) <= 18 && !dependantRow.IsFitnNull())
                {
                    if(dependantRow.Fitn <= 500)
                        total += dependantRow.Fitn;
                    else
                        total += 500;
                }
            }
            return total;
        }
        #endregion Misc

        protected override void ProcessWorkSheet()
        {
            // Adds nothing of its own; the Manitoba PWS values come from the constructor and the
            // overriding properties.
            base.ProcessWorkSheet();
        }

        /// <summary>
        /// Edits to MB479A or T4164 rerun ProcessP479. Edits to T1241, T1005, the three T1256 forms
        /// or MB428A rerun all of ProcessP428, because these forms feed its reduction chain. Either
        /// way the method returns true; any other table goes to the base handler.
        /// </summary>
        public override bool HandleProvincialTax(String tableName)
        {
            switch (tableName)
            {
                case MB479A_Constants.TableName:
                case MBT4164_Constants.TableName:

                    ProcessP479();
        
                    return true;

                case MBT1241_Constants.TableName:
                case MBT1005_Constants.TableName:
                case MBT1256_Constants.TableName:
                case MBT1256_1_Constants.TableName:
                case MBT1256_2_Constants.TableName:
                case MB428A_Constants.TableName:

                    ProcessP428();

                    return true;
            }

            return base.HandleProvincialTax(tableName);
        }
    }
}
