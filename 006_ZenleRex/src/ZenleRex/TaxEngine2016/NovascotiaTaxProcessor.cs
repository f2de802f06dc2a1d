using System;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Nova Scotia 2016: form NS428 (tax, credits, low-income tax reduction, volunteer firefighters
    /// credit, equity tax credit T1285). Nova Scotia has no refundable 479 credits.
    /// </summary>
    public class NovascotiaTaxProcessor : ProvincialTaxProcessor
    {
        private double Line5804Base = 8481, Line5812Base = 9329, Line5812Max = 8481, Line5816Max = 8481,
            MedicalMax = 1637, AgeSupplementMax = 1465, AgeSupplementBase = 24000,
            _PWSLine5808_1 = 4141, _PWSLine5808_3 = 30828, _PWSLine5816_1 = 9329,
            _PWSLine5820_1 = 8481, _PWSLine5840_1 = 18575, _PWSLine5848_1 = 7341;

        private static double[] Rates = { 0.0879, 0.1495, 0.1667, 0.175, 0.21 };

        public NovascotiaTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 2325;
            politicalContib.limitclaim = 1000;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 400;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 300;
            politicalContib.col32 = 750;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 475;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 2798;
            line5840Limit = 4898;
            PWS.Line5844_1 = 3449;
            PWS.Line5844_3 = 2049;
            PWS.Line5844_M1 = 7341;
            PWS.Line5844_M2 = 10790;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 30828;
            s2Value.line1Limit = 5606;
            s2Value.line2Limit = 1173;

            s11Value.line3Base = 60;
            s11Value.line4Base = 200;
            s11Value.line17Max = 5000;

            userTaxResult.Line479 = 0;
        }

        public override void ClearInputFields()
        {
            P428.L5833Over = "";
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P428.LowTax = "no";
            P428.Line64 = 0;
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

        protected override double AdoptionExpenseMax { get { return TaxGlobalContants.AdoptionExpFedMax; } }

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
            if (P428.Line1 <= P428.Line3_3) return 8.79 + r;
            if (P428.Line1 <= P428.Line4_3) return 14.95 + r;
            if (P428.Line1 <= P428.Line5_3) return 16.67 + r;
            if (P428.Line1 <= P428.Line6_3) return 17.5 + r;
            return 21 + r;
        }

        public override string ProvSymbol { get { return "NS"; } }

        protected override string ProvNetfile { get { return "NSNetFile.xml"; } }

        /// <summary>
        /// The volunteer firefighters credit (Line64) and the federal line 362 amount are expected
        /// together.
        /// </summary>
        protected override StringCollection NetfileWarnings
        {
            get
            {
                StringCollection warnings = base.NetfileWarnings;
                if (Nzero(P428.Line64) != Nzero(userFederalTax.Line362))
                    warnings.Add(TaxEngineNLS.ErrorMessage(MSGID.NS428FireFighter));
                return warnings;
            }
        }

        protected override bool PromptForSPUCCB { get { return IsChecked(P428, "LowTax"); } }

        protected override double T1206LineCol2 { get { return 0.21; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.0885; } }
        protected override double T1206LineCol5 { get { return 0.035; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line67; } }

        protected override double RC359_PROV_PER { get { return 54; } }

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
        /// tax on taxable income at the 8.79% rate.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (spouseTaxableInc > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / 0.0879);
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
        /// Credits on Lines 9 to 22 (Line21 is not used) plus adoption, line 317 and RC269.
        /// </summary>
        protected override double S11Line8()
        {
            double sum = 0;
            for (int i = 9; i <= 22; i++)
                sum += GetValue("P428", "Line" + Convert.ToString(i));
            return sum + P428.L5833 + userFederalTax.Line317 + GetValue("RC269", "L5120");
        }

        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line38, 1 / 0.0879);
                return userTaxableIncome.Line260;
            }
        }

        protected override void ProcessP479()
        {
            userTaxResult.Line479 = 0;
        }

        /// <summary>
        /// Part A tax on taxable income (Lines 2 to 8 of the bracket chart into Line38), Part B
        /// credits (Lines 9 to 37) and Part C tax (Lines 39 to 67).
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
            row.Line3_3 = 29590;
            row.Line3_7 = 2601;
            row.Line4_3 = 59180;
            row.Line4_7 = 7025;
            row.Line5_3 = 93000;
            row.Line5_7 = 12663;
            row.Line6_3 = 150000;
            row.Line6_7 = 22638;

            // Rate times the excess over the bracket threshold plus the tax up to it: 50,000 gives
            // (50,000 - 29,590) x 14.95% = 3,051.30 plus 2,601, which is 5,652.30.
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

            // The age amount supplement (seniors with taxable income up to 24,000) is reduced by
            // 29.3% of taxable income above 24,000, so it is gone at 29,000.
            row.Line10 = PWS.Line5808_7;
            if (UserAge() >= 65)
                row.Line10 += DolMultiply(Sub(AgeSupplementMax, DolMultiply(Sub(row.Line1, AgeSupplementBase), 0.293)), bankruptcyfactor);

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
            // 1,637 of threshold.
            double netIncVal = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
                netIncVal -= userIncome.Line127;
            netIncVal *= 0.03;
            row.Line26 = userFederalTax.Line330;
            row.Line27 = netIncVal < MedicalMax ? netIncVal : MedicalMax;
            row.Line28 = Sub(row.Line26, row.Line27);
            row.Line29 = PWS.Line5872_3;
            row.Line30 = row.Line28 + row.Line29;

            bool notify = engMgr.EnableInMemDbNotification;
            engMgr.EnableInMemDbNotification = true;
            try
            {
                if (!IsChecked(row, "L5833Over") || !IsMaried)
                {
                    SetL5833(row, GetProvAdoptionExpenses());
                    if (engMgr.IsLinkedReturns && !MyIncMoreSpInc)
                        SetL5833(row, 0);
                }
            }
            finally
            {
                engMgr.EnableInMemDbNotification = notify;
            }

            row.Line31 = row.Line9 + row.Line10 + row.Line11 + row.Line12 + row.Line13 + row.Line14 + row.Line15 + row.Line16
                + userFederalTax.Line317 + row.Line17 + row.Line18 + row.Line19 + row.Line20 + row.L5833 + row.Line22
                + row.Line23 + row.L5860_1 + row.Line25 + row.Line30 + GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, 0.0879);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, 0.0879);
            row.Line35 = DolMultiply(row.Line35_1, 0.21);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;

            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.0885, 0.035);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.575);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);
            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.575);
            row.Line48 = row.Line46 + row.Line47;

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

            ProcessTaxResult();
        }

        /// <summary>
        /// Line48 less the foreign tax credit, the political contribution credit, the low-income
        /// tax reduction (Lines 53 to 62), the volunteer firefighters credit (at most 500) and the
        /// equity tax credit from T1285.
        /// </summary>
        private void ProvTax(TaxDataRep.P428Row row)
        {
            row.Line50 = Sub(row.Line48, row.Line49);
            row.Line51 = PWS.Line20 > row.Line50 ? row.Line50 : PWS.Line20;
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

            // 300 for the filer, 300 for a spouse or eligible dependant and 165 per child under
            // 19, less 5% of family income above 15,000; a married couple claims it once.
            if ((!IsMaried || IsChecked(row, "LowTax")) && !engMgr.IsBankrupt)
            {
                row.Line53 = 300;
                row.Line54 = ((IsMariedNo5522 && !SpouceInPrison) || Nzero(row.Line12)) ? 300 : 0;
                int children = DependantLTE18Count;
                row.Line54_1 = children > 0 ? children : 0;
                row.Line55 = row.Line54_1 * 165;
                row.Line56 = row.Line53 + row.Line54 + row.Line55;
            }
            else
            {
                row.Line53 = row.Line54 = row.Line54_1 = row.Line55 = row.Line56 = 0;
            }
            row.Line58 = P479.inc;
            row.Line59 = 15000;
            row.Line60 = Sub(row.Line58, row.Line59);
            row.Line61 = DolMultiply(row.Line60, 0.05);
            row.Line62 = Sub(row.Line56, row.Line61);
            row.Line63 = Sub(row.Line52, row.Line62);

            if (row.Line64 > 500)
                row.Line64 = 500;
            row.Line65 = Sub(row.Line63, row.Line64);

            ProcessT1285();
            row.Line67 = Sub(row.Line65, row.Line66);
        }

        /// <summary>
        /// T1285: credits for the year (Line1) plus those carried forward (Line2), used up to the
        /// tax left on P428 Line65; what is not used is carried back (Lines 10 to 12) or forward
        /// (Line14).
        /// </summary>
        private void ProcessT1285()
        {
            TaxDataRep.NST1285Row row = engMgr.DataCache.NST1285.Rows[rowId] as TaxDataRep.NST1285Row;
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
            row.Line13 = row.Line10 + row.Line11 + row.Line12;
            row.Line14 = Sub(row.Line9, row.Line13);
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
            if (tableName == "NST1285")
            {
                ProcessP428();
                return true;
            }
            return base.HandleProvincialTax(tableName);
        }
    }
}
