using System;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Northwest Territories 2016: form NT428 (tax and credits) and the cost of living tax credit
    /// of form NT479.
    /// </summary>
    public class NWTTaxProcessor : ProvincialTaxProcessor
    {
        private double Line5804Base = 14081, Line5812Base = 14081, Line5812Max = 14081, Line5816Max = 14081,
            MedicalMax = 2237,
            _PWSLine5808_1 = 6888, _PWSLine5808_3 = 35927, _PWSLine5816_1 = 14081,
            _PWSLine5820_1 = 11474, _PWSLine5840_1 = 20607, _PWSLine5848_1 = 11419;

        private static double[] Rates = { 0.059, 0.086, 0.122, 0.1405 };

        public NWTTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            // 100% of the first 100 and 50% of the next 800, at most 500.
            politicalContib.limitcontrib = 900;
            politicalContib.limitclaim = 500;
            politicalContib.col12 = 0;
            politicalContib.col14 = 1;
            politicalContib.col16 = 0;
            politicalContib.col22 = 100;
            politicalContib.col24 = 0.5;
            politicalContib.col26 = 100;
            politicalContib.col32 = 900;
            politicalContib.col34 = 0;
            politicalContib.col36 = 500;

            PWS.Line5808_5 = 0.15;
            line5820Limit = 4667;
            line5840Limit = 4667;
            PWS.Line5844_1 = 4667;
            PWS.Line5844_3 = 2734;
            PWS.Line5844_M1 = 11419;
            PWS.Line5844_M2 = 16086;
            PWS.Line5872_2M = MedicalMax;
            PWS.Line5872_3M = 100000000;

            s2Value.netIncomeLimit = 35927;
            s2Value.line1Limit = 6888;
            s2Value.line2Limit = 1000;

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
            P479.Line11 = 0;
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
            if (P428.Line1 <= P428.Line3_3) return 5.9 + r;
            if (P428.Line1 <= P428.Line4_3) return 8.6 + r;
            if (P428.Line1 <= P428.Line5_3) return 12.2 + r;
            return 14.05 + r;
        }

        public override string ProvSymbol { get { return "NT"; } }

        protected override string ProvNetfile { get { return "NTNetFile.xml"; } }

        /// <summary>
        /// Residency on page 1: FirstNationId answers the land question (Yes or No) and Tlicho holds
        /// the community (1 to 5), which goes with a Yes only.
        /// </summary>
        protected override StringCollection NetfileErrors
        {
            get
            {
                StringCollection errors = base.NetfileErrors;
                string answer = GetString("UserInfo", "FirstNationId");
                int community;
                bool hasCommunity = int.TryParse(GetString("UserInfo", "Tlicho").Trim(), out community) && community >= 1 && community <= 5;
                if (answer.Length == 0)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.BC_NT_Tlicho_Empty));
                else if (answer.Equals("Yes") && !hasCommunity)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NWTFirstNationResidencyCode));
                else if (answer.Equals("No") && hasCommunity)
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NWTFirstNationResidencyCode2));
                return errors;
            }
        }

        protected override double T1206LineCol2 { get { return 0.1405; } }
        protected override double T1206LineCol3 { set { P428.Line39 = value; } }
        protected override double T1206LineCol4 { get { return 0.115; } }
        protected override double T1206LineCol5 { get { return 0.06; } }
        protected override double T1206LineCol6 { get { return P428.Line49; } }
        protected override double T1206LineCol7 { get { return P428.Line52; } }

        protected override double RC359_PROV_PER { get { return 47.05; } }

        protected override double PoliticalContribution { get { return P428.Polit; } }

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

        /// <summary>
        /// Above the first bracket the spouse's taxable income is worked back from the spouse's
        /// tax on taxable income at the 5.9% rate.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spouseTaxableInc = spouseEngMgr.GetValue(spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (spouseTaxableInc > P428.Line3_3)
                return DolMultiply(spouseEngMgr.GetValue(spouseEngMgr.DataCache.P428, "Line38"), 1 / 0.059);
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
                    return DolMultiply(P428.Line38, 1 / 0.059);
                return userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// NT479 cost of living tax credit: the basic credit on adjusted net income (Line6, at most
        /// 942) and, from age 18, the supplement that brings the credits of the family up to 350
        /// per adult (Line13), claimed once per couple.
        /// </summary>
        protected override void ProcessP479()
        {
            TaxDataRep.P479Row row = engMgr.DataCache.P479.Rows[rowId] as TaxDataRep.P479Row;
            if (row == null) return;

            row.Line1 = userNetIncome.Line236;
            row.Line2 = userTaxableIncome.Line244 + userTaxableIncome.Line250;
            row.Line3 = Sub(row.Line1, row.Line2);
            row.Line5 = Sub(row.Line3, row.Line4);

            // 2.6% of the first 12,000, 1.25% of the next 36,000 and 1% of the next 18,000.
            if (row.Line5 <= 12000)
                row.Line6 = DolMultiply(row.Line5, 0.026);
            else if (row.Line5 <= 48000)
                row.Line6 = 312 + DolMultiply(row.Line5 - 12000, 0.0125);
            else if (row.Line5 < 66000)
                row.Line6 = 762 + DolMultiply(row.Line5 - 48000, 0.01);
            else
                row.Line6 = 942;

            if (UserAge() >= 18 && (!engMgr.IsLinkedReturns || MyIncMoreSpInc))
            {
                row.Line7 = 350;
                row.Line8 = IsMaried ? 350 : 0;
                if (!IsMaried)
                    row.Line11 = 0;
                else if (engMgr.IsLinkedReturns)
                    row.Line11 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.P479, "Line6");
            }
            else
            {
                row.Line7 = row.Line8 = row.Line11 = 0;
            }
            row.Line9 = row.Line7 + row.Line8;
            row.Line10 = row.Line6;
            row.Line12 = row.Line10 + row.Line11;
            row.Line13 = Sub(row.Line9, row.Line12);
            row.Line14 = row.Line6 + row.Line13;

            userTaxResult.Line479 = row.Line14;
            ProcessTaxResult();
        }

        /// <summary>
        /// Part A tax on taxable income (bracket chart into Line38), Part B credits (Lines 9 to
        /// 37) and Part C tax (Lines 39 to 52).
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
            row.Line3_3 = 41011;
            row.Line3_7 = 2420;
            row.Line4_3 = 82024;
            row.Line4_7 = 5947;
            row.Line5_3 = 133353;
            row.Line5_7 = 12209;

            // Rate times the excess over the bracket threshold plus the tax up to it: 50,000 gives
            // (50,000 - 41,011) x 8.6% = 773.05 plus 2,420, which is 3,193.05.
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

            row.Line31 = row.Line9 + row.Line10 + row.Line11 + row.Line12 + row.Line13 + row.Line14 + row.Line15 + row.Line16
                + userFederalTax.Line317 + row.Line17 + row.Line18 + row.Line19 + row.Line20 + row.Line22
                + row.Line23 + row.L5860_1 + row.Line25 + row.Line30 + GetValue(engMgr.DataCache.RC269, "L5120");
            row.Line33 = DolMultiply(row.Line31, 0.059);
            row.Line34_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line16");
            row.Line35_1 = GetValue(engMgr.DataCache.UserSchedule9, "Line17");
            row.Line34 = DolMultiply(row.Line34_1, 0.059);
            row.Line35 = DolMultiply(row.Line35_1, 0.1405);
            row.Line36 = row.Line34 + row.Line35;
            row.Line37 = row.Line33 + row.Line36;

            row.Line40 = row.Line38 + row.Line39;
            row.Line41 = row.Line37;
            row.Line42 = DoDividentTaxCredit(0.115, 0.06);
            row.Line44_1 = userNetFederalTax.Line427;
            row.Line44 = DolMultiply(row.Line44_1, 0.45);
            row.Line45 = row.Line41 + row.Line42 + row.Line44;
            row.Line46 = Sub(row.Line40, row.Line45);
            row.Line47_1 = Nzero(GetValue(engMgr.DataCache.T691, "L95")) ? GetValue(engMgr.DataCache.T691, "L117") : 0;
            row.Line47 = DolMultiply(row.Line47_1, 0.45);
            row.Line48 = row.Line46 + row.Line47;

            // The foreign tax credit sees the tax before that credit, then the tax is worked out
            // again net of it; the political contribution credit comes last.
            row.Line49 = 0;
            ProvTax(row);
            ProvincialForeignTax(row.Line52);
            row.Line49 = GetValue("T2209", "LP5");
            ProvTax(row);

            if (UserAge() <= 17)
                ProcessT1206();
            else
                userTaxResult.Line428 = row.Line52;

            ProcessTaxResult();
        }

        private void ProvTax(TaxDataRep.P428Row row)
        {
            row.Line50 = Sub(row.Line48, row.Line49);
            row.Line51 = PWS.Line20 > row.Line50 ? row.Line50 : PWS.Line20;
            row.Line52 = Sub(row.Line50, row.Line51);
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
    }
}
