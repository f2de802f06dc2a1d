using System;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// New Brunswick 2016: form NB428 (tax, credits, low-income tax reduction, small business
    /// investor tax credit T1258) and the seniors' home renovation tax credit of Schedule 12 on
    /// line 479.
    /// </summary>
    public class NewBrunswickTaxProcessor : ProvincialTaxProcessor
    {
        private double Line5804Base = 9758, Line5812Base = 9115, Line5812Max = 8286, Line5816Max = 8286,
            MedicalMax = 2207, LowIncomeReduction = 633, LowIncomeBase = 16875,
            _PWSLine5808_1 = 4765, _PWSLine5808_3 = 35471, _PWSLine5816_1 = 9115,
            _PWSLine5820_1 = 11147, _PWSLine5840_1 = 20347, _PWSLine5848_1 = 7900;

        private static double[] Rates = { 0.0968, 0.1482, 0.1652, 0.1784, 0.203 };

        public NewBrunswickTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 1075;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 200;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 150;
            politicalContib.col32 = 550;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 325;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 4608;
            line5840Limit = 4609;
            PWS.Line5844_1 = 4608;
            PWS.Line5844_3 = 2700;
            PWS.Line5844_M1 = 7900;
            PWS.Line5844_M2 = 12508;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 35471;
            s2Value.line1Limit = 4765;
            s2Value.line2Limit = 1000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            userTaxResult.Line479 = 0;
        }

        public override void ClearInputFields()
        {
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P428.LowTax = "no";
            P428.Line51 = 0;
            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";
            Line5860 = 0;
            TaxDataRep.PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (ps2 != null)
            {
                ps2.Line1 = ps2.Line2 = ps2.Line3 = ps2.Line4 = ps2.Line5 = ps2.Line6 = ps2.Line7 = ps2.Line8 = ps2.Line9 = 0;
            }
            ClearT1163();
        }

        protected override double PWSLine5808_1 { get { return _PWSLine5808_1; } }
        protected override double PWSLine5808_3 { get { return _PWSLine5808_3; } }
        protected override double PWSLine5816_1 { get { return _PWSLine5816_1; } }
        protected override double PWSLine5820_1 { get { return _PWSLine5820_1; } }
        protected override double PWSLine5840_1 { get { return _PWSLine5840_1; } }
        protected override double PWSLine5848_1 { get { return _PWSLine5848_1; } }

        /// <summary>
        /// Line5860 is stored in P428 Line24; the total on Line31 adds L5860_1 instead.
        /// </summary>
        public override double Line5860
        {
            get { return P428.Line24; }
            set { P428.Line24 = value; }
        }

        protected override double MarginalRate(double netinc)
        {
            double r = base.MarginalRate(netinc);
            if (P428.Line1 <= P428.Line3_3) return 9.68 + r;
            if (P428.Line1 <= P428.Line4_3) return 14.82 + r;
            if (P428.Line1 <= P428.Line5_3) return 16.52 + r;
            if (P428.Line1 <= P428.Line6_3) return 17.84 + r;
            return 20.3 + r;
        }

        public override string ProvSymbol { get { return "NB"; } }

        protected override string ProvNetfile { get { return "NBNetFile.xml"; } }

        /// <summary>
        /// On linked returns only one spouse may claim the low-income tax reduction.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = base.NetfileErrors;
                if (engMgr.IsLinkedReturns && IsChecked(P428, "LowTax") && spouseEngMgr.IsChecked("P428", "LowTax"))
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NBLowIncomeCredit));
                return errors;
            }
        }

        protected override bool PromptForSPUCCB { get { return IsChecked(P428, "LowTax"); } }

        protected override double T1206LineCol2 { get { return 0.203; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.135; } }
        protected override double T1206LineCol5 { get { return 0.03625; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line67; } }

        protected override double RC359_PROV_PER { get { return 53.3; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        /// <summary>
        /// LowTax is the claim of the low-income tax reduction; a married couple claims it once.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            P428.LowTax = claim ? "Y" : "N";
        }

        public override void ClaimProvSpousalCredits(bool claim)
        {
            P428.LowTax = claim ? "Y" : "N";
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
        /// Above the first bracket the spouse's taxable income is worked back from the spouse's
        /// tax on taxable income at the 9.68% rate.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (spouseTaxableInc > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / 0.0968);
            return spouseTaxableInc;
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

        /// <summary>
        /// Credits on Lines 9 to 22 (Line21 is not used) plus line 317 and RC269.
        /// </summary>
        protected override double S11Line8()
        {
            double sum = 0;
            for (int i = 9; i <= 22; i++)
                sum += GetValue("P428", "Line" + Convert.ToString(i));
            return sum + userFederalTax.Line317 + GetValue("RC269", "L5120");
        }

        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line38, 1 / 0.0968);
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// The seniors' home renovation tax credit is 10% of the Schedule 12 expenses (at most
        /// 10,000).
        /// </summary>
        protected override void ProcessP479()
        {
            P479.Line1 = DolMultiply(ProcessS12(), 0.10);
            userTaxResult.Line479 = P479.Line1;
            ProcessTaxResult();
        }

        /// <summary>
        /// Part A tax on taxable income (bracket chart into Line38), Part B credits (Lines 9 to
        /// 37) and Part C tax (Lines 39 to 67).
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();
            TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (row == null) return;

            // Only the bracket that holds Line1 is filled; the others are zeroed so that an
            // earlier bracket does not linger.
            for (int i = 2; i <= 6; i++)
                for (int k = 2; k < 9; k++)
                    if (k != 5) row["Line" + i + "_" + k] = 0d;

            row.Line1 = userTaxableIncome.Line260;
            row.Line3_3 = 40492;
            row.Line3_7 = 3920;
            row.Line4_3 = 80985;
            row.Line4_7 = 9921;
            row.Line5_3 = 131664;
            row.Line5_7 = 18293;
            row.Line6_3 = 150000;
            row.Line6_7 = 21564;

            // Rate times the excess over the bracket threshold plus the tax up to it: 50,000 gives
            // (50,000 - 40,492) x 14.82% = 1,409.09 plus 3,920, which is 5,329.09.
            int b = 2;
            while (b < 6 && row.Line1 > Convert.ToDouble(row["Line" + (b + 1) + "_3"])) b++;
            string bracket = "Line" + b + "_";
            row[bracket + "2"] = row.Line1;
            row[bracket + "4"] = row.Line1 - Convert.ToDouble(row[bracket + "3"]);
            row[bracket + "6"] = DolMultiply(Convert.ToDouble(row[bracket + "4"]), Rates[b - 2]);
            row[bracket + "8"] = Convert.ToDouble(row[bracket + "6"]) + Convert.ToDouble(row[bracket + "7"]);
            row.Line38 = Convert.ToDouble(row[bracket + "8"]);

            bool isBankRupt = engMgr.IsBankrupt;
            double bankruptcyfactor = isBankRupt ? ProrateBankRuptFactor : 1;
            float prorateFactor = ProrateFactor;

            row.Line9 = DolMultiply(Line5804Base, prorateFactor);
            row.Line10 = PWS.Line5808_7;

            row.Line10_1 = isBankRupt ? Line5812Base : DolMultiply(Line5812Base, prorateFactor);
            if (IsMaried)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                row.Line10_3 = Sub(row.Line10_1, row.Line10_2);
                row.Line11 = row.Line10_3 > Line5812Max ? Line5812Max : row.Line10_3;
                if (isBankRupt)
                    row.Line11 = DolMultiply(row.Line11, prorateFactor);
                if (!ClaimSpouseAmount)
                    row.Line11 = 0;
            }
            else
            {
                row.Line11 = row.Line10_2 = row.Line10_3 = 0;
            }

            double tempMax = DolMultiply(Line5816Max, prorateFactor);
            row.Line12 = DolMultiply(PWS.Line5816_3 > tempMax ? tempMax : PWS.Line5816_3, bankruptcyfactor);
            // Only the larger of the spouse amount and the eligible dependant amount is kept.
            if (row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
                row.Line11 = 0;
            else
                row.Line12 = 0;

            FromWorksheet(row, "Line13", "L5820Over", PWS.Line5820_5);
            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314 > s2Value.line2Limit ? s2Value.line2Limit : userFederalTax.Line314;
            FromWorksheet(row, "Line18", "L5840Over", PWS.Line5840_5);

            if (UserAge() < 18)
                row.Line19 = PWS.Line5844_5 > 0 ? Math.Min(PWS.Line5844_5 + PWS.Line5844_M1, PWS.Line5844_M2) : 0;
            else
                row.Line19 = userFederalTax.Line316 > 0 ? PWS.Line5844_M1 : 0;
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);

            FromWorksheet(row, "Line20", "L5848Over", PWS.Line5848_9);
            row.Line22 = userFederalTax.Line319;
            row.Line23 = GetValue(engMgr.DataCache.PS11, "Line13");
            row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"), isBankRupt ? prorateFactor : 1.0);

            // Medical expenses above 3% of net income (a negative line 127 added back), at most
            // 2,207 of threshold.
            double netIncVal = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
                netIncVal -= userIncome.Line127;
            netIncVal *= 0.03;
            row.Line26 = userFederalTax.Line330;
            row.Line27 = netIncVal < MedicalMax ? netIncVal : MedicalMax;
            row.Line28 = Sub(row.Line26, row.Line27);
            row.Line29 = PWS.Line5872_3;
            row.Line30 = row.Line28 + row.Line29;

            row.Line31 = row.Line9 + row.Line10 + row.Line11 + row.Line12 + row.Line13 + row.Line14 + row.Line15 + row.Line16
                + userFederalTax.Line317 + row.Line17 + row.Line18 + row.Line19 + row.Line20 + row.Line22
                + row.Line23 + row.L5860_1 + row.Line25 + row.Line30 + GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, 0.0968);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, 0.0968);
            row.Line35 = DolMultiply(row.Line35_1, 0.1795);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;

            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.135, 0.03625);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.57);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);
            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.57);
            row.Line48 = row.Line46 + row.Line47;

            // Line51 is the spouse's unused reduction: the spouse's Line70 on linked returns,
            // never for an unmarried or bankrupt filer.
            if (Nzero(row.Line51) && !IsMaried)
            {
                row.Line51 = 0;
                if (ProcessingColName.Equals("Line51"))
                {
                    engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.NotMarriedField, "51", "NB428");
                    ProcessingColName = "";
                }
            }
            if (engMgr.IsLinkedReturns)
                row.Line51 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line70");
            if (engMgr.IsBankrupt)
                row.Line51 = 0;

            // The foreign tax credit sees the tax before that credit, then the tax is worked out
            // again net of it.
            row.Line49 = 0;
            ProvTax(row);
            ProvincialForeignTax(row.Line67);
            row.Line49 = GetValue("T2209", "LP5");
            ProvTax(row);

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line67;

            // The part of the reduction that this return does not need goes to the spouse's Line51.
            row.Line70 = Sub(row.Line62, row.Line50);
            ProcessTaxResult();
        }

        /// <summary>
        /// Line48 less the foreign tax credit, the spouse's unused reduction, the low-income tax
        /// reduction (Lines 53 to 62), the political contribution credit and the small business
        /// investor tax credit from T1258.
        /// </summary>
        private void ProvTax(TaxDataRep.P428Row row)
        {
            row.Line50 = Sub(row.Line48, row.Line49);
            row.Line52 = Sub(row.Line50, row.Line51);

            // Adjusted family net income: the spouse's part (L2) plus the filer's part (L1).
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

            // 633 for the filer and 633 for a spouse or else for an eligible dependant (at most
            // 1,266), less 3% of family income above 16,875; a married couple claims it once.
            if ((!IsMaried || IsChecked(row, "LowTax")) && !engMgr.IsBankrupt)
            {
                row.Line53 = LowIncomeReduction;
                row.Line54 = (IsMariedNo5522 && !SpouceInPrison) ? LowIncomeReduction : 0;
                row.Line55 = (Zero(row.Line54) && Nzero(row.Line12)) ? LowIncomeReduction : 0;
                row.Line57 = row.Line53 + row.Line54 + row.Line55;
                if (row.Line57 > 2 * LowIncomeReduction)
                    row.Line57 = 2 * LowIncomeReduction;
            }
            else
            {
                row.Line53 = row.Line54 = row.Line55 = row.Line57 = 0;
            }
            row.Line58 = P479.inc;
            row.Line59 = LowIncomeBase;
            row.Line60 = Sub(row.Line58, row.Line59);
            row.Line61 = DolMultiply(row.Line60, 0.03);
            row.Line62 = Sub(row.Line57, row.Line61);
            row.Line63 = Sub(row.Line52, row.Line62);

            row.Line64 = PWS.Line20 > row.Line63 ? row.Line63 : PWS.Line20;
            row.Line65 = Sub(row.Line63, row.Line64);

            ProcessT1258();
            row.Line67 = Sub(row.Line65, row.Line66);
        }

        /// <summary>
        /// T1258: credits for the year (Line1) plus those carried forward (Line2), used up to the
        /// tax left on P428 Line65; the rest is carried back (Line12, at most the unused part) or
        /// forward (Line13).
        /// </summary>
        private void ProcessT1258()
        {
            TaxDataRep.NBT1258Row row = engMgr.DataCache.NBT1258.Rows[rowId] as TaxDataRep.NBT1258Row;
            if (row == null)
            {
                P428.Line66 = 0;
                return;
            }
            row.Line3 = row.Line1 + row.Line2;
            row.Line5 = P428.Line65;
            row.Line6 = row.Line3 > row.Line5 ? row.Line5 : row.Line3;
            P428.Line66 = row.Line6;
            row.Line9 = Sub(row.Line3, row.Line6);
            if (row.Line12 > row.Line9)
                row.Line12 = row.Line9;
            row.Line13 = Sub(row.Line9, row.Line12);
        }

        // A worksheet line follows the worksheet unless overridden; an override is only capped by
        // it, and not while loading.
        private void FromWorksheet(TaxDataRep.P428Row row, string col, string over, double value)
        {
            double current = Convert.ToDouble(row[col]);
            if (!IsChecked(row, over))
            {
                if (!DblEqual(current, value))
                    row[col] = value;
            }
            else if (current > value && !engMgr.Loading)
            {
                row[col] = value;
            }
        }

        public override bool HandleProvincialTax(string tableName)
        {
            switch (tableName)
            {
                case "NBT1258":
                    ProcessP428();
                    return true;
                case "PS12":
                case "PS12Att":
                    return base.HandleProvincialTax("P479");
                default:
                    return base.HandleProvincialTax(tableName);
            }
        }
    }
}
