using System;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// AB428 for 2016. P428 holds the form: lines 9 to 37 the non-refundable credits, 38 to 48
    /// basic Alberta tax, 49 to 52 the foreign tax and political contribution credits. Alberta has
    /// no AB479 credits.
    /// </summary>
    public class AlbertaTaxProcessor : ProvincialTaxProcessor
    {
        // 2016 brackets: lower limit, tax at that limit, rate.
        static readonly double[] Thresholds = { 0, 125000, 150000, 200000, 300000 };
        static readonly double[] BaseTax = { 0, 12500, 15500, 22000, 36000 };
        static readonly double[] Rates = { 0.10, 0.12, 0.13, 0.14, 0.15 };

        double Line5804Base = 18451, Line5812Base = 18451, Line5812Max = 18451, MedicalMax = 2384,
            _PWSLine5808_1 = 5141, _PWSLine5808_3 = 38276, _PWSLine5816_1 = 18451,
            _PWSLine5820_1 = 17736, _PWSLine5840_1 = 27662, _PWSLine5848_1 = 14232;

        public AlbertaTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 2300;
            politicalContib.limitclaim = 1000;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 200;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = 150;
            politicalContib.col32 = 1100;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 600;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 10680;
            line5840Limit = 10681;

            PWS.Line5844_1 = 10680;
            PWS.Line5844_3 = 2734;
            PWS.Line5844_M1 = 14232;
            PWS.Line5844_M2 = 24912;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 38276;
            s2Value.line1Limit = 5141;
            s2Value.line2Limit = 1421;

            s11Value.line3Base = 210;
            s11Value.line4Base = 700;
            s11Value.line17Max = 5000;

            userTaxResult.Line479 = 0;
        }

        public override void ClearInputFields()
        {
            P428.L5833Over = P428.L5820Over = P428.L5840Over = P428.L5848Over = "";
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

        protected override double AdoptionExpenseMax { get { return 12619; } }

        public override double Line5860
        {
            get { return P428.Line24; }
            set { P428.Line24 = value; }
        }

        public override string ProvSymbol { get { return "AB"; } }

        protected override string ProvNetfile { get { return "ABNetFile.xml"; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        protected override double RC359_PROV_PER { get { return 48; } }

        protected override double T1206LineCol2 { get { return 0.15; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.10; } }
        protected override double T1206LineCol5 { get { return 0.031; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line52; } }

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

        protected override double S11Line8()
        {
            double amount = 0;
            for (int i = 9; i <= 20; i++)
                amount += GetValue("P428", "Line" + Convert.ToString(i));
            return amount + P428.L5833 + userFederalTax.Line317 + GetValue("RC269", "L5120");
        }

        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (userTaxableIncome.Line260 > Thresholds[1])
                    return DolMultiply(P428.Line38, 1 / Rates[0]);
                return userTaxableIncome.Line260;
            }
        }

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
            if (row.Line12 > row.Line11 && userFederalTax.Line305 > userFederalTax.Line303)
                row.Line11 = 0;
            else
                row.Line12 = 0;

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

            if (UserAge() < 18)
                row.Line19 = PWS.Line5844_5 > 0 ? Math.Min(PWS.Line5844_5 + PWS.Line5844_M1, PWS.Line5844_M2) : 0;
            else
                row.Line19 = userFederalTax.Line316 > 0 ? PWS.Line5844_M1 : 0;
            row.Line19 = DolMultiply(row.Line19, ProrateBankRuptFactor);

            row.Line22 = userFederalTax.Line319;
            row.Line23 = GetValue(engMgr.DataCache.PS11, "Line13");
            row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line9"), isBankRupt ? prorateFactor : 1.0);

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

            // Donations: the first 200 at 10%, the rest at 21%.
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, Rates[0]);
            row.Line35 = DolMultiply(row.Line35_1, 0.21);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;
            #endregion

            #region Step 2, Alberta tax
            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.10, 0.031);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.35);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);

            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.35);
            row.Line48 = row.Line46 + row.Line47;

            row.Line49 = 0;
            ProvincialForeignTax(row.Line48);
            row.Line49 = GetValue("T2209", "LP5");
            row.Line50 = Sub(row.Line48, row.Line49);
            row.Line51 = PWS.Line20;
            row.Line52 = Sub(row.Line50, row.Line51);
            #endregion

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line52;

            ProcessTaxResult();
        }

        protected override void ProcessP479()
        {
            userTaxResult.Line479 = 0;
            ProcessTaxResult();
        }
    }
}
