using System;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// ON428 and ON479 for 2016. P428 holds the form: lines 9 to 37 the non-refundable credits,
    /// 38 to 48 basic Ontario tax, 49 to 53 the surtax and dividend credit, 54 to 61 the Ontario
    /// tax reduction, 62 to 65 the foreign tax credit and the health premium.
    /// </summary>
    public class OntarioTaxProcessor : ProvincialTaxProcessor
    {
        // 2016 brackets: lower limit, tax at that limit, rate.
        static readonly double[] Thresholds = { 0, 41536, 83075, 150000, 220000 };
        static readonly double[] BaseTax = { 0, 2098, 5898, 13367, 21879 };
        static readonly double[] Rates = { 0.0505, 0.0915, 0.1116, 0.1216, 0.1316 };

        double Line5804Base = 10011, Line5812Base = 9350, Line5812Max = 8500, MedicalMax = 2266,
            _PWSLine5808_1 = 4888, _PWSLine5808_3 = 36387, _PWSLine5816_1 = 9350,
            _PWSLine5820_1 = 11426, _PWSLine5840_1 = 20867, _PWSLine5848_1 = 8088;

        public OntarioTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            // The political contribution credit is refundable in Ontario and goes to ON479.
            politicalContib.limitcontrib = 3026;
            politicalContib.limitclaim = 1330;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 399;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = 299.25;
            politicalContib.col32 = 1330;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 764.75;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 4719;
            line5840Limit = 4719;

            PWS.Line5844_1 = 4719;
            PWS.Line5844_3 = 2763;
            PWS.Line5844_M1 = 8088;
            PWS.Line5844_M2 = 12807;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 36387;
            s2Value.line1Limit = 4888;
            s2Value.line2Limit = 1384;

            s11Value.line3Base = 161;
            s11Value.line4Base = 539;
            s11Value.line17Max = 6922;

            userTaxResult.Line479 = 0;
        }

        public override void ClearInputFields()
        {
            P428.L5833Over = P428.L5820Over = P428.L5840Over = P428.L5848Over = "";
            P479.Addr1 = P479.Addr2 = P479.Addr3 = "";
            Line5860 = 0;
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (row == null)
                return;
            row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line5 = row.Line6 = row.Line7 = row.Line8 = row.Line9 = 0;
            ClearT1163();
        }

        protected override double PWSLine5808_1 { get { return _PWSLine5808_1; } }
        protected override double PWSLine5808_3 { get { return _PWSLine5808_3; } }
        protected override double PWSLine5816_1 { get { return _PWSLine5816_1; } }
        protected override double PWSLine5820_1 { get { return _PWSLine5820_1; } }
        protected override double PWSLine5840_1 { get { return _PWSLine5840_1; } }
        protected override double PWSLine5848_1 { get { return _PWSLine5848_1; } }

        protected override double AdoptionExpenseMax { get { return 12214; } }

        public override double Line5860
        {
            get { return P428.Line24; }
            set { P428.Line24 = value; }
        }

        public override string ProvSymbol { get { return "ON"; } }

        protected override string ProvNetfile { get { return "ONNetFile.xml"; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        protected override double RC359_PROV_PER { get { return 53.53; } }

        protected override double T1206LineCol2 { get { return 0.1316; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.10; } }
        protected override double T1206LineCol5 { get { return 0.042863; } }
        protected override double T1206LineCol6 { get { return P428.Line62; } }
        protected override double T1206LineCol7 { get { return P428.Line65; } }

        /// <summary>
        /// The federal rate plus the Ontario bracket rate of P428 line 1, so it is current only
        /// after ProcessP428.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            int b = Rates.Length - 1;
            while (b > 0 && P428.Line1 <= Thresholds[b])
                b--;
            return Rates[b] * 100 + base.MarginalRate(netinc);
        }

        public override void ClaimCredits(bool claim)
        {
        }

        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        protected override double SpS2Line1()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line10");
        }

        protected override double SpS2Line3()
        {
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line19");
        }

        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue("UserTaxableIncome", "Line260");
            if (spouseTaxableInc > Thresholds[1])
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / Rates[0]);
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
        /// The credits claimed before tuition: P428 lines 9 to 20, adoption, EI on self-employment
        /// and the RC269 amount.
        /// </summary>
        protected override double S11Line8()
        {
            double amount = 0;
            for (int i = 9; i <= 20; i++)
                amount += GetValue("P428", "Line" + Convert.ToString(i));
            return amount + P428.L5833 + userFederalTax.Line317 + GetValue("RC269", "L5120");
        }

        /// <summary>
        /// Above the first bracket the tax on taxable income is turned back into an amount taxed at
        /// the lowest rate.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > Thresholds[1])
                    return DolMultiply(P428.Line38, 1 / Rates[0]);
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// Tax on taxable income from the bracket table: only the row of P428 line 1's bracket
        /// (rows 2 to 6) is filled, the others are zeroed.
        /// </summary>
        private double TaxOnTaxableIncome(TaxDataRep.P428Row row)
        {
            for (int i = 0; i < Rates.Length; i++)
            {
                string ln = "Line" + (i + 2);
                row[ln + "_2"] = row[ln + "_4"] = row[ln + "_6"] = row[ln + "_8"] = 0.0;
                row[ln + "_3"] = Thresholds[i];
                row[ln + "_7"] = BaseTax[i];
            }
            int b = Rates.Length - 1;
            while (b > 0 && row.Line1 <= Thresholds[b])
                b--;
            string l = "Line" + (b + 2);
            double tax = DolMultiply(row.Line1 - Thresholds[b], Rates[b]);
            row[l + "_2"] = row.Line1;
            row[l + "_4"] = row.Line1 - Thresholds[b];
            row[l + "_6"] = tax;
            row[l + "_8"] = tax + BaseTax[b];
            return tax + BaseTax[b];
        }

        /// <summary>
        /// Ontario health premium on taxable income: 6% above 20,000 up to 300, 6% above 36,000 up
        /// to 450, then 25% above 48,000, 72,000 and 200,000 up to 600, 750 and 900.
        /// </summary>
        private double HealthPremium(double income)
        {
            if (income <= 20000)
                return 0;
            if (income <= 36000)
                return Math.Min(300, DolMultiply(income - 20000, 0.06));
            if (income <= 48000)
                return Math.Min(450, 300 + DolMultiply(income - 36000, 0.06));
            if (income <= 72000)
                return Math.Min(600, 450 + DolMultiply(income - 48000, 0.25));
            if (income <= 200000)
                return Math.Min(750, 600 + DolMultiply(income - 72000, 0.25));
            return Math.Min(900, 750 + DolMultiply(income - 200000, 0.25));
        }

        protected override void ProcessP428()
        {
            ProcessWorkSheet();

            TaxDataRep.P428Row row = engMgr.DataCache.P428.Rows[rowId] as TaxDataRep.P428Row;
            if (row == null)
                return;

            row.Line1 = userTaxableIncome.Line260;
            row.Line38 = TaxOnTaxableIncome(row);

            bool isBankRupt = engMgr.IsBankrupt;
            float prorateFactor = ProrateFactor;

            #region Step 1, non-refundable credits
            row.Line9 = DolMultiply(Line5804Base, prorateFactor);
            row.Line10 = PWS.Line5808_7;

            // Spouse amount: base less the spouse's net income, at most the maximum; for a
            // bankrupt filer the proration comes after the maximum.
            row.Line10_1 = isBankRupt ? Line5812Base : DolMultiply(Line5812Base, prorateFactor);
            if (IsMaried && ClaimSpouseAmount)
            {
                row.Line10_2 = userFederalTax.Line303_4;
                row.Line10_3 = Sub(row.Line10_1, row.Line10_2);
                row.Line11 = row.Line10_3 > Line5812Max ? Line5812Max : row.Line10_3;
                if (isBankRupt)
                    row.Line11 = DolMultiply(row.Line11, prorateFactor);
            }
            else
            {
                row.Line11 = row.Line10_2 = row.Line10_3 = 0;
            }

            double maxDependant = DolMultiply(Line5812Max, prorateFactor);
            row.Line12 = DolMultiply(PWS.Line5816_3 > maxDependant ? maxDependant : PWS.Line5816_3, isBankRupt ? ProrateBankRuptFactor : 1);
            // Only the larger of the spouse and eligible dependant amounts stays.
            if (row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
                row.Line11 = 0;
            else
                row.Line12 = 0;

            // Worksheet amounts are followed unless the user overrode them; an override is held to
            // the worksheet amount except while loading.
            if (!IsChecked(row, "L5820Over"))
                row.Line13 = PWS.Line5820_5;
            else if (row.Line13 > PWS.Line5820_5 && !engMgr.Loading)
                row.Line13 = PWS.Line5820_5;
            if (!IsChecked(row, "L5840Over"))
                row.Line18 = PWS.Line5840_5;
            else if (row.Line18 > PWS.Line5840_5 && !engMgr.Loading)
                row.Line18 = PWS.Line5840_5;
            if (!IsChecked(row, "L5848Over"))
                row.Line20 = PWS.Line5848_9;
            else if (row.Line20 > PWS.Line5848_9 && !engMgr.Loading)
                row.Line20 = PWS.Line5848_9;

            row.Line14 = userFederalTax.Line308;
            row.Line15 = userFederalTax.Line310;
            row.Line16 = userFederalTax.Line312;
            row.Line17 = userFederalTax.Line314 > s2Value.line2Limit ? s2Value.line2Limit : userFederalTax.Line314;

            if (!IsChecked(row, "L5833Over"))
                SetL5833(row, engMgr.IsLinkedReturns && !MyIncMoreSpInc ? 0 : GetProvAdoptionExpenses());

            // Disability: under 18 the worksheet supplement is added to the amount, up to M2.
            if (UserAge() < 18)
                row.Line19 = PWS.Line5844_5 > 0 ? Math.Min(PWS.Line5844_5 + PWS.Line5844_M1, PWS.Line5844_M2) : 0;
            else
                row.Line19 = userFederalTax.Line316 > 0 ? PWS.Line5844_M1 : 0;
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);

            row.Line22 = userFederalTax.Line319;
            row.Line23 = GetValue(engMgr.DataCache.PS11, "Line13");
            row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"), isBankRupt ? prorateFactor : 1.0);

            // Medical expenses above the lesser of 3% of net income and the maximum.
            double netIncome = userNetIncome.Line236;
            if (userIncome.Line127 < 0)
                netIncome -= userIncome.Line127;
            netIncome *= 0.03;
            row.Line26 = userFederalTax.Line330;
            row.Line27 = netIncome < MedicalMax ? netIncome : MedicalMax;
            row.Line28 = Sub(row.Line26, row.Line27);
            row.Line29 = PWS.Line5872_3;
            row.Line30 = row.Line28 + row.Line29;

            row.Line31 = row.Line9 + row.Line10 + row.Line11 + row.Line12 + row.Line13 + row.Line14 +
                row.Line15 + row.Line16 + userFederalTax.Line317 + row.L5833 + row.Line17 + row.Line18 +
                row.Line19 + row.Line20 + row.Line22 + row.Line23 + row.L5860_1 + row.Line25 + row.Line30 +
                GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, Rates[0]);

            // Donations: the first 200 at the lowest rate, the rest at 11.16%.
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, Rates[0]);
            row.Line35 = DolMultiply(row.Line35_1, 0.1116);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;
            #endregion

            #region Step 2, Ontario tax
            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.3367);
            row.Line45 = row.Line41 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);

            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.3367);
            row.Line48 = row.Line46 + row.Line47;

            // Surtax: 20% of the tax above 4,484 plus 36% of the tax above 5,739; the dividend tax
            // credit comes off after it.
            row.Line49 = DolMultiply(Sub(row.Line48, 4484), 0.20);
            row.Line50 = DolMultiply(Sub(row.Line48, 5739), 0.36);
            row.Line51 = row.Line49 + row.Line50;
            row.Line52 = row.Line48 + row.Line51;
            row.Line42 = DoDividentTaxCredit(0.10, 0.042863);
            row.Line53 = Sub(row.Line52, row.Line42);
            #endregion

            #region Ontario tax reduction
            // Twice 231 plus 427 for each child of 18 or under and each impaired dependant, less
            // the tax. Only the spouse with the higher net income claims it, and not with
            // additional tax for minimum tax purposes.
            bool claimant = (!IsMaried || MyIncMoreSpInc) && Zero(row.Line47);
            row.Line54_1 = claimant ? Math.Max(DependantLTE18Count, 0) : 0;
            row.Line55_1 = claimant ? Math.Max(DependantDisabledOrInfirmCount, 0) : 0;
            row.Line54 = claimant ? 231 : 0;
            row.Line55 = row.Line54_1 * 427;
            row.Line56 = row.Line55_1 * 427;
            row.Line57 = row.Line54 + row.Line55 + row.Line56;
            row.Line58 = row.Line57 * 2;
            row.Line59 = Sub(row.Line58, row.Line53);
            row.Line60 = row.Line59 < row.Line53 ? row.Line59 : row.Line53;
            row.Line61 = Sub(row.Line53, row.Line60);
            #endregion

            // The foreign tax credit is worked out from the tax before it, then read back.
            row.Line62 = 0;
            ProvincialForeignTax(row.Line61);
            row.Line62 = GetValue("T2209", "LP5");
            row.Line63 = Sub(row.Line61, row.Line62);

            row.Line64 = HealthPremium(row.Line1);
            row.Line65 = row.Line63 + row.Line64;

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line65;

            ProcessTaxResult();
        }

        /// <summary>
        /// ON479: the political contribution tax credit (worksheet line 20) and the healthy homes
        /// renovation tax credit (15% of schedule ON(S12)).
        /// </summary>
        protected override void ProcessP479()
        {
            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
            if (row == null)
                return;

            row.Line1 = PWS.Line20;
            row.Line3 = DolMultiply(ProcessS12(), 0.15);
            row.Line4 = row.Line1 + row.Line3;
            userTaxResult.Line479 = row.Line4;
            ProcessTaxResult();
        }

        public override bool HandleProvincialTax(string tableName)
        {
            if (tableName == "PS12" || tableName == "PS12Att")
                return base.HandleProvincialTax("P479");
            return base.HandleProvincialTax(tableName);
        }
    }
}
