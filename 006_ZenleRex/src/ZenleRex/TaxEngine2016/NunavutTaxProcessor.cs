using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Nunavut 2016: form NU428 (tax and credits, including the amount for young children and the
    /// volunteer firefighters amount) and form NU479 (cost of living tax credit, political
    /// contribution tax credit, business training tax credit from T1317).
    /// </summary>
    public class NunavutTaxProcessor : ProvincialTaxProcessor
    {
        private double Line5804Base = 12947, Line5812Base = 12947, Line5812Max = 12947, Line5816Max = 12947,
            MedicalMax = 2237, YoungChildAmount = 1200,
            _PWSLine5808_1 = 9711, _PWSLine5808_3 = 35927, _PWSLine5816_1 = 12947,
            _PWSLine5820_1 = 11474, _PWSLine5840_1 = 20607, _PWSLine5848_1 = 12947;

        private static double[] Rates = { 0.04, 0.07, 0.09, 0.115 };

        // Other than eligible dividends: 20% of the 17% gross-up, as a share of the taxable amount.
        private const double OtherDividendRate = 0.2 * 0.17 / 1.17;

        public NunavutTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 1150;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 100;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 75;
            politicalContib.col32 = 550;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 300;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 4667;
            line5840Limit = 4667;
            PWS.Line5844_1 = 4667;
            PWS.Line5844_3 = 2734;
            PWS.Line5844_M1 = 12947;
            PWS.Line5844_M2 = 17614;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 35927;
            s2Value.line1Limit = 9711;
            s2Value.line2Limit = 2000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;
        }

        public override void ClearInputFields()
        {
            P428.L5820Over = "";
            P428.L5840Over = "";
            P428.L5848Over = "";
            P479.Line4 = 0;
            P479.check1 = "";
            P479.Addr1 = "";
            P479.Addr2 = "";
            P479.Addr3 = "";
            Line5860 = 0;
            TaxDataRep.PS2Row ps2 = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (ps2 != null)
            {
                ps2.Line1 = ps2.Line2 = ps2.Line3 = ps2.Line4 = ps2.Line5 = ps2.Line6 = ps2.Line7 = ps2.Line8 = ps2.Line9 = 0;
                ps2.L5900 = 0;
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
            if (P428.Line1 <= P428.Line3_3) return 4 + r;
            if (P428.Line1 <= P428.Line4_3) return 7 + r;
            if (P428.Line1 <= P428.Line5_3) return 9 + r;
            return 11.5 + r;
        }

        public override string ProvSymbol { get { return "NU"; } }

        protected override string ProvNetfile { get { return "NUNetFile.xml"; } }

        /// <summary>
        /// The young children amount is claimed either on NU428 or as a transfer on NU(S2); the
        /// business training tax credit needs business income.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = base.NetfileErrors;
                if (Nzero(P428.Line18_1) && Nzero(GetValue(engMgr.DataCache.PS2, "L5900")))
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_NU_5823_5900));
                bool hasSelfIncome = Nzero(userIncome.Line122) || Nzero(userIncome.Line135) || Nzero(userIncome.Line137)
                    || Nzero(userIncome.Line139) || Nzero(userIncome.Line141) || Nzero(userIncome.Line143);
                if (Nzero(P479.Line21) && !hasSelfIncome)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_NU_6399));
                return errors;
            }
        }

        protected override double T1206LineCol2 { get { return 0.115; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.0551; } }
        protected override double T1206LineCol5 { get { return OtherDividendRate; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line50; } }

        protected override double RC359_PROV_PER { get { return 44.5; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        public override void ClaimCredits(bool claim)
        {
        }

        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// The young children amount transferred from the spouse (line 5900) is part of the
        /// schedule 2 total.
        /// </summary>
        protected override double S2L5900
        {
            get { return (engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row).L5900; }
            set { (engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row).L5900 = value; }
        }

        protected override void InitSchedule2FromSp(TaxDataRep.PS2Row row, bool setFromSp)
        {
            if (setFromSp)
                row.L5900 = DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line18_1"), ProrateFactor);
            base.InitSchedule2FromSp(row, setFromSp);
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
        /// tax on taxable income at the 4% rate.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (spouseTaxableInc > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / 0.04);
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
        /// Credits on Lines 9 to 22 plus the young children amount, line 317 and RC269.
        /// </summary>
        protected override double S11Line8()
        {
            double sum = 0;
            for (int i = 9; i <= 22; i++)
                sum += GetValue("P428", "Line" + Convert.ToString(i));
            return sum + P428.Line18_1 + userFederalTax.Line317 + GetValue("RC269", "L5120");
        }

        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > P428.Line3_3)
                    return DolMultiply(P428.Line38, 1 / 0.04);
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// The education amount adds the textbook amount: 20 a month part time and 65 a month full
        /// time.
        /// </summary>
        protected override void ComputeS11Education(TaxDataRep.PS11Row row)
        {
            row.Line5_1 = row.Line3_1 * s11Value.line3Base;
            row.Line5_2 = row.Line3_1 * 20.0;
            row.Line3 = row.Line5_1 + row.Line5_2;
            row.Line8_1 = row.Line4_1 * s11Value.line4Base;
            row.Line8_2 = row.Line4_1 * 65.0;
            row.Line4 = row.Line8_1 + row.Line8_2;
        }

        /// <summary>
        /// Children born in 2010 or later (under 6 at some time in the year).
        /// </summary>
        private int YoungChildrenCount
        {
            get
            {
                int count = 0;
                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                    if (!dep.IsdobNull() && dep.dob.Length == 8 && TaxEngineManager.TAX_YEAR - Convert.ToInt32(dep.dob.Substring(0, 4)) <= 6)
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// NU479: cost of living tax credit (2% of adjusted net income, at most 1,200, plus for a
        /// single parent, check1, 2% of the income above 60,000, at most 255.12), the political
        /// contribution credit up to the tax left, and the business training tax credit (T1317
        /// Line24).
        /// </summary>
        protected override void ProcessP479()
        {
            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
            if (row == null) return;

            row.Line1 = userNetIncome.Line236;
            row.Line2 = userTaxableIncome.Line244 + userTaxableIncome.Line250;
            row.Line3 = Sub(row.Line1, row.Line2);
            row.Line5 = Sub(row.Line3, row.Line4);
            row.Line6 = row.Line5;
            row.Line8 = DolMultiply(row.Line6, 0.02);
            if (row.Line8 > 1200)
                row.Line8 = 1200;

            row.Line9 = row.Line5;
            row.Line10 = 60000;
            row.Line11 = Sub(row.Line9, row.Line10);
            row.Line13 = IsChecked(row, "check1") ? DolMultiply(row.Line11, 0.02) : 0;
            if (row.Line13 > 255.12)
                row.Line13 = 255.12;
            row.Line14 = row.Line8 + row.Line13;

            row.Line16 = PWS.Line20;
            row.Line17 = userTaxResult.Line428;
            row.Line18 = row.Line14;
            row.Line19 = Sub(row.Line17, row.Line18);
            row.Line20 = row.Line16 > row.Line19 ? row.Line19 : row.Line16;

            row.Line21 = GetValue(engMgr.DataCache.NUT1317, "Line24");
            row.Line22 = row.Line14 + row.Line20 + row.Line21;

            userTaxResult.Line479 = row.Line22;
            ProcessTaxResult();
        }

        /// <summary>
        /// Part A tax on taxable income (bracket chart into Line38), Part B credits (Lines 9 to
        /// 37) and Part C tax (Lines 39 to 50).
        /// </summary>
        protected override void ProcessP428()
        {
            ProcessWorkSheet();
            TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (row == null) return;

            // Only the bracket that holds Line1 is filled; the others are zeroed so that an
            // earlier bracket does not linger.
            for (int i = 2; i <= 5; i++)
                for (int k = 2; k < 9; k++)
                    if (k != 5) row["Line" + i + "_" + k] = 0d;

            row.Line1 = userTaxableIncome.Line260;
            row.Line3_3 = 43176;
            row.Line3_7 = 1727;
            row.Line4_3 = 86351;
            row.Line4_7 = 4749;
            row.Line5_3 = 140388;
            row.Line5_7 = 9612;

            // Rate times the excess over the bracket threshold plus the tax up to it: 50,000 gives
            // (50,000 - 43,176) x 7% = 477.68 plus 1,727, which is 2,204.68.
            int b = 2;
            while (b < 5 && row.Line1 > Convert.ToDouble(row["Line" + (b + 1) + "_3"])) b++;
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

            // The amount for young children (1,200 each) is claimed by the spouse with the lower
            // net income; the other can take an unused part on schedule 2 (line 5900).
            row.Line14_1 = (!engMgr.IsLinkedReturns || userNetIncome.Line236 <= userInfo.SpouceNetIncome) ? YoungChildrenCount : 0;
            row.Line18_1 = row.Line14_1 * YoungChildAmount;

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
            // Volunteer firefighters amount, as claimed on line 362.
            row.Line21 = userFederalTax.Line362;
            row.Line22 = userFederalTax.Line319;
            row.Line23 = GetValue(engMgr.DataCache.PS11, "Line13");
            row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"), isBankRupt ? prorateFactor : 1.0);

            // Medical expenses above 3% of net income (a negative line 127 added back), at most
            // 2,237 of threshold.
            double netIncVal = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
                netIncVal -= userIncome.Line127;
            netIncVal *= 0.03;
            row.Line26 = userFederalTax.Line330;
            row.Line27 = netIncVal < MedicalMax ? netIncVal : MedicalMax;
            row.Line28 = Sub(row.Line26, row.Line27);
            row.Line29 = PWS.Line5872_3;
            row.Line30 = row.Line28 + row.Line29;

            row.Line31 = row.Line9 + row.Line10 + row.Line11 + row.Line12 + row.Line13 + row.Line18_1 + row.Line14 + row.Line15
                + row.Line16 + userFederalTax.Line317 + row.Line17 + row.Line18 + row.Line19 + row.Line20 + row.Line21
                + row.Line22 + row.Line23 + row.L5860_1 + row.Line25 + row.Line30 + GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, 0.04);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, 0.04);
            row.Line35 = DolMultiply(row.Line35_1, 0.115);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;

            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.0551, OtherDividendRate);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.45);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);
            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.45);
            row.Line48 = row.Line46 + row.Line47;

            // The foreign tax credit sees the tax before that credit, then the tax is worked out
            // again net of it.
            row.Line49 = 0;
            ProvincialForeignTax(row.Line48);
            row.Line49 = GetValue("T2209", "LP5");
            row.Line50 = Sub(row.Line48, row.Line49);

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line50;

            ProcessTaxResult();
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
            if (tableName == "NUT1317")
                return base.HandleProvincialTax("P479");
            return base.HandleProvincialTax(tableName);
        }
    }
}
