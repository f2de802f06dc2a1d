using System;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// SK428 for 2016. P428 holds the form: lines 9 to 37 the non-refundable credits (line 14 the
    /// amount for dependent children, line 15 the senior supplementary amount), 38 to 48 basic
    /// Saskatchewan tax, 49 to 54 the foreign tax, political contribution and T1237 credits.
    /// Schedule SK(S2) has two more lines than the other provinces' (lines 10 and 11 hold what
    /// lines 8 and 9 hold elsewhere). Saskatchewan has no SK479 credits.
    /// </summary>
    public class SaskatchewanTaxProcessor : ProvincialTaxProcessor
    {
        // 2016 brackets: lower limit, tax at that limit, rate.
        static readonly double[] Thresholds = { 0, 44601, 127430 };
        static readonly double[] BaseTax = { 0, 4906, 15674 };
        static readonly double[] Rates = { 0.11, 0.13, 0.15 };

        double Line5804Base = 15843, Line5812Base = 17428, Line5812Max = 15843, MedicalMax = 2237,
            Line5821Child = 6010, Line5822Max = 1274,
            _PWSLine5808_1 = 4826, _PWSLine5808_3 = 35927, _PWSLine5816_1 = 17428,
            _PWSLine5820_1 = 15957, _PWSLine5840_1 = 25274, _PWSLine5848_1 = 9334;

        public SaskatchewanTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            politicalContib.limitcontrib = 1275;
            politicalContib.limitclaim = 650;
            politicalContib.col12 = 0;
            politicalContib.col14 = 0.75;
            politicalContib.col16 = 0;
            politicalContib.col22 = 400;
            politicalContib.col24 = 0.50;
            politicalContib.col26 = 300;
            politicalContib.col32 = 750;
            politicalContib.col34 = 0.3333;
            politicalContib.col36 = 475;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 9334;
            line5840Limit = 9334;

            PWS.Line5844_1 = 9334;
            PWS.Line5844_3 = 2734;
            PWS.Line5844_M1 = 9334;
            PWS.Line5844_M2 = 18668;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 35927;
            s2Value.line1Limit = 4826;
            s2Value.line2Limit = 1000;

            s11Value.line3Base = 120;
            s11Value.line4Base = 400;
            s11Value.line17Max = 5000;

            userTaxResult.Line479 = 0;
        }

        public override void ClearInputFields()
        {
            P428.L5820Over = P428.L5840Over = P428.L5848Over = "";
            Line5860 = 0;
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (row == null)
                return;
            ClearS2(row);
            ClearT1163();
        }

        protected override double PWSLine5808_1 { get { return _PWSLine5808_1; } }
        protected override double PWSLine5808_3 { get { return _PWSLine5808_3; } }
        protected override double PWSLine5816_1 { get { return _PWSLine5816_1; } }
        protected override double PWSLine5820_1 { get { return _PWSLine5820_1; } }
        protected override double PWSLine5840_1 { get { return _PWSLine5840_1; } }
        protected override double PWSLine5848_1 { get { return _PWSLine5848_1; } }

        public override double Line5860
        {
            get { return P428.Line32; }
            set { P428.Line32 = value; }
        }

        public override string ProvSymbol { get { return "SK"; } }

        protected override string ProvNetfile { get { return "SKNetFile.xml"; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

        protected override double RC359_PROV_PER { get { return 48; } }

        protected override double T1206LineCol2 { get { return 0.15; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.11; } }
        protected override double T1206LineCol5 { get { return 0.03367; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line54; } }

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
            return spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line21");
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
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line16") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line17") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line18") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line24") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserFederalTax, "Line317") +
                spouseEngMgr.GetValue(spouseEngMgr.DataCache.RC269, "L5120");
        }

        /// <summary>
        /// The credits claimed before tuition: P428 lines 9 to 22, EI on self-employment and the
        /// RC269 amount.
        /// </summary>
        protected override double S11Line8()
        {
            double amount = 0;
            for (int i = 9; i <= 22; i++)
                amount += GetValue("P428", "Line" + Convert.ToString(i));
            return amount + userFederalTax.Line317 + GetValue("RC269", "L5120");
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

        private static void ClearS2(TaxDataRep.PS2Row row)
        {
            row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line5 = row.Line6 = 0;
            row.Line7 = row.Line8 = row.Line9 = row.Line10 = row.Line11 = 0;
        }

        /// <summary>
        /// SK(S2): line 1 dependent children, 2 age, 3 senior supplementary, 4 pension, 5
        /// disability, 6 tuition, 7 their total, 8 the spouse's taxable income, 9 the spouse's
        /// credits, 10 line 8 less line 9, 11 the amount transferred. Linked returns take the
        /// spouse's amounts; the children's amount is then claimed by the higher-income spouse on
        /// SK428 itself.
        /// </summary>
        protected override void ProcessS2()
        {
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[rowId] as TaxDataRep.PS2Row;
            if (row == null)
                return;

            if (!IsMariedNo5522 || !ClaimSpouseTransfer)
            {
                ClearS2(row);
                return;
            }

            if (engMgr.IsLinkedReturns && !IsChecked(engMgr.DataCache.UserSchedule2, "Clear"))
            {
                row.Line1 = 0;
                row.Line2 = DolMultiply(SpS2Line1(), ProrateFactor);
                row.Line3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line15");
                row.Line5 = SpS2Line3();
                row.Line6 = SpS2Line4();
                row.Line8 = SpS2Line6();
                row.Line9 = SpS2Line7();
            }
            row.Line4 = GetValue("UserSchedule2", "Line2");

            if (SpouseAge() < 65 && !userInfo.IsSpouseDOBNull() && userInfo.SpouseDOB.Length == 8)
                row.Line2 = row.Line3 = 0;
            row.Line2 = Math.Min(row.Line2, s2Value.line1Limit);
            row.Line3 = Math.Min(row.Line3, Line5822Max);
            row.Line4 = Math.Min(row.Line4, s2Value.line2Limit);
            row.Line6 = Math.Min(row.Line6, s11Value.line17Max);

            row.Line7 = row.Line1 + row.Line2 + row.Line3 + row.Line4 + row.Line5 + row.Line6;
            row.Line10 = Sub(row.Line8, row.Line9);
            row.Line11 = Sub(row.Line7, row.Line10);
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

        /// <summary>
        /// Dependants under 18 at the end of the year, for the amount for dependent children.
        /// </summary>
        private int ChildrenUnder18
        {
            get
            {
                int count = 0;
                foreach (System.Data.DataRow dr in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dep = dr as TaxDataRep.DependantRow;
                    if (!dep.IsdobNull() && dep.dob.Length == 8 && TaxEngineManager.TAX_YEAR - Convert.ToInt32(dep.dob.Substring(0, 4)) < 18)
                        count++;
                }
                return count;
            }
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
                row.Line20 = PWS.Line5840_5;
            else if (row.Line20 > PWS.Line5840_5 && !engMgr.Loading)
                row.Line20 = PWS.Line5840_5;
            if (!IsChecked(row, "L5848Over"))
                row.Line22 = PWS.Line5848_9;
            else if (row.Line22 > PWS.Line5848_9 && !engMgr.Loading)
                row.Line22 = PWS.Line5848_9;

            // Children under 18 are claimed by the spouse with the higher net income.
            row.Line14 = !IsMaried || MyIncMoreSpInc ? DolMultiply(Line5821Child * ChildrenUnder18, prorateFactor) : 0;
            row.Line15 = UserAge() >= 65 ? DolMultiply(Line5822Max, prorateFactor) : 0;

            row.Line16 = userFederalTax.Line308;
            row.Line17 = userFederalTax.Line310;
            row.Line18 = userFederalTax.Line312;
            row.Line19 = userFederalTax.Line314 > s2Value.line2Limit ? s2Value.line2Limit : userFederalTax.Line314;

            if (UserAge() < 18)
                row.Line21 = PWS.Line5844_5 > 0 ? Math.Min(PWS.Line5844_5 + PWS.Line5844_M1, PWS.Line5844_M2) : 0;
            else
                row.Line21 = userFederalTax.Line316 > 0 ? PWS.Line5844_M1 : 0;
            row.Line21 = DolMultiply(row.Line21, ProrateBankRuptFactor);

            row.Line23 = userFederalTax.Line319;
            row.Line24 = GetValue(engMgr.DataCache.PS11, "Line13");
            row.Line25 = DolMultiply(GetValue(engMgr.DataCache.PS2, "Line11"), isBankRupt ? prorateFactor : 1.0);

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
                row.Line15 + row.Line16 + row.Line17 + row.Line18 + userFederalTax.Line317 + row.Line19 +
                row.Line20 + row.Line21 + row.Line22 + row.Line23 + row.Line24 + row.L5860_1 + row.Line25 +
                row.Line30 + GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, Rates[0]);

            // Donations: the first 200 at 11%, the rest at 15%.
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, Rates[0]);
            row.Line35 = DolMultiply(row.Line35_1, 0.15);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;
            #endregion

            #region Step 2, Saskatchewan tax
            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.11, 0.03367);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.50);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);

            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.50);
            row.Line48 = row.Line46 + row.Line47;

            row.Line49 = 0;
            ProvincialForeignTax(row.Line48);
            row.Line49 = GetValue("T2209", "LP5");
            row.Line50 = Sub(row.Line48, row.Line49);
            row.Line51 = PWS.Line20;
            row.Line52 = Sub(row.Line50, row.Line51);
            // Farm and small business capital gains tax credit from form T1237.
            row.Line53 = Math.Min(GetValue("T1237", "Line32"), row.Line52);
            row.Line54 = Sub(row.Line52, row.Line53);
            #endregion

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line54;

            ProcessTaxResult();
        }

        protected override void ProcessP479()
        {
            userTaxResult.Line479 = 0;
            ProcessTaxResult();
        }

        public override bool HandleProvincialTax(string tableName)
        {
            if (tableName == "T1237")
                return base.HandleProvincialTax("P428");
            return base.HandleProvincialTax(tableName);
        }
    }
}
