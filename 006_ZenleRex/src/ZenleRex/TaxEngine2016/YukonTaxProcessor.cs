/*
 * Computes Yukon provincial tax for one filer row, working on rows picked by rowId from the engine
 * manager's DataCache. ProcessP428 fills the P428 row bracket by bracket, totals the
 * non-refundable credits and applies dividend, foreign-tax and minimum-tax steps. It then calls
 * ProcessP479, which caps the refundable credits, calls ProcessYT432 for the First Nation share
 * and ends with ProcessTaxResult. Step order matters because later steps read values that earlier
 * ones write, such as P428.Line58. Spouse-based overrides read from a second engine manager, and
 * the constructor sets fixed limits on the inherited worksheet objects.
 */
namespace ZenleRex.TaxEngine
{
    using ZenleRex;
using static ZenleRex.TaxEngine.TaxDataRep;
    using ZenleRex.TaxEngine;
    using System;
    using System.Collections.Specialized;
    using System.Data;

    public class YukonTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Static and not readonly, so the value is shared by all instances. ProcessP428 scales it
        /// by ProrateFactor to get P428.Line9.
        /// </summary>
        private static double L5804Max = 11474.0;
        /// <summary>
        /// Cap on the provincial medical threshold (P428.Line29). The constructor also copies it
        /// into PWS.Line5872_2M.
        /// </summary>
        private static double MedicalMax = 2237.0;

        /// <summary>
        /// Sets fixed per-instance values on inherited objects: the political-contribution table,
        /// worksheet maximums, schedule 2 and schedule 11 limits, and a zero P428.Line14.
        /// </summary>
        public YukonTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber) : base(currentEngineMgr, rowNumber)
        {
            this.politicalContib.limitcontrib = 1275.0;
            this.politicalContib.limitclaim = 650.0;
            this.politicalContib.col12 = 0.0;
            this.politicalContib.col14 = 0.75;
            this.politicalContib.col16 = 0.0;
            this.politicalContib.col22 = 400.0;
            this.politicalContib.col24 = 0.5;
            this.politicalContib.col26 = 300.0;
            this.politicalContib.col32 = 750.0;
            this.politicalContib.col34 = 0.3333;
            this.politicalContib.col36 = 475.0;
            base.PWS.Line5872_2M = MedicalMax;
            base.PWS.Line5872_3M = 100000000.0;
            base.PWS.Line5844_M1 = TaxProcessor.line316Max1;
            base.PWS.Line5844_M2 = TaxProcessor.line316Max2;
            base.s2Value.netIncomeLimit = 35927.0;
            base.s2Value.line1Limit = 7125.0;
            base.s2Value.line2Limit = 2000.0;
            base.s11Value.line3Base = 120.0;
            base.s11Value.line4Base = 400.0;
            base.s11Value.line17Max = 5000.0;
            base.P428.Line14 = 0.0;
        }

        /// <summary>
        /// Does nothing here, so the claim flag is ignored.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
        }

        /// <summary>
        /// Also a no-op; the flag is ignored.
        /// </summary>
        public override void ClaimProvSpousalCredits(bool claim)
        {
        }

        /// <summary>
        /// Resets user-entered P428 and P479 amounts and address lines. Assigning Line5860 clears
        /// P428.Line26 through the property setter. The PS2 lines and ClearT1163 run only when a
        /// PS2 row exists for this rowId.
        /// </summary>
        public override void ClearInputFields()
        {
            base.P428.L5838 = 0.0;
            base.P428.L5838Over = "";
            base.P479.Line5 = 0.0;
            base.P479.Line6 = 0.0;
            base.P479.Line12 = 0.0;
            base.P479.Line13 = 0.0;
            base.P479.Line14 = 0.0;
            base.P479.Line15 = 0.0;
            base.P479.Line16 = 0.0;
            base.P479.Line22 = 0.0;
            base.P479.Line23 = 0.0;
            base.P479.Line24 = 0.0;
            base.P479.Line26 = 0.0;
            base.P479.Line40MB0 = 0.0;
            base.P479.Addr1 = "";
            base.P479.Addr2 = "";
            base.P479.Addr3 = "";
            this.Line5860 = 0.0;
            PS2Row row = this.engMgr.DataCache.PS2.Rows[base.rowId] as PS2Row;
            if (row != null)
            {
                row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line6 = row.Line7 = 0.0;
                row.Line5 = row.Line8 = row.Line9 = 0.0;
                base.ClearT1163();
            }
        }

        protected override double AdoptionExpenseMax
        {
            get
            {
                return TaxGlobalContants.AdoptionExpYTMax;
            }
        }

        /// <summary>
        /// Maps Line5860 onto P428.Line26 in both directions.
        /// </summary>
        public override double Line5860
        {
            get
            {
                return base.P428.Line26;
            }
            set
            {
                base.P428.Line26 = value;
            }
        }

        /// <summary>
        /// Runs the T691 form first, so L95 is current when it is read.
        /// </summary>
        protected override double Line440NoMinimumTax
        {
            get
            {
                this.engMgr.GetProcessor("T691", 0).ProcessForm();
                // With no T691 L95 amount, a full ProcessP428 run reaches ProcessYT432 through
                // ProcessP479, and that call stores Line441.
                if (base.Zero(this.GetValue("T691", "L95")))
                {
                    this.ProcessP428();
                    return base.userTaxResult.Line441;
                }
                // Otherwise the share is computed directly from federal Line429. A non-empty but
                // unlisted First Nation id gives a percentage of 0 and therefore a result of 0.
                bool useFirstNationTax = false;
                double percentage = this.percentage(out useFirstNationTax);
                if (!useFirstNationTax)
                {
                    return 0.0;
                }
                return base.DolMultiply(base.userNetFederalTax.Line429, percentage / 100.0);
            }
        }

        /// <summary>
        /// Adds this province's bracket rate, in percent, to the base marginal rate. The bracket
        /// comes from P428.Line1 and the thresholds stored by the last ProcessP428 run, not from
        /// netinc. Example: Line1 = 60000 lies between 45282 and 90563, so the result is 9.0 plus
        /// the base rate.
        /// </summary>
        protected override double MarginalRate(double netinc)
        {
            double num = base.MarginalRate(netinc);
            double num2 = 0.0;
            if (base.P428.Line1 <= base.P428.Line3_3)
            {
                return (6.4 + num);
            }
            if ((base.P428.Line1 <= base.P428.Line4_3) && (base.P428.Line1 > base.P428.Line3_3))
            {
                num2 = 9.0;
            }
            else if ((base.P428.Line1 <= base.P428.Line5_3) && (base.P428.Line1 > base.P428.Line4_3))
            {
                num2 = 10.9;
            }
            else if ((base.P428.Line1 <= base.P428.Line6_3) && (base.P428.Line1 > base.P428.Line5_3))
            {
                num2 = 12.8;
            }
            else
            {
                num2 = 15.0;
            }
            return (num2 + num);
        }

        protected override StringCollection NetfileErrors
        {
            get
            {
                // Starts from the base list and appends provincial checks.
                StringCollection netfileErrors = base.NetfileErrors;
                // Because && binds before ||, an empty Tlicho answer adds the error whatever the
                // id is. The other way to add it is a 5-character id together with the answer
                // "No".
                if (((base.GetString(this.userInfo, "FirstNationId").Length == 5) && base.GetString("UserInfo", "Tlicho").Equals("No")) || (base.GetString("UserInfo", "Tlicho").Length == 0))
                {
                    netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.YukonFirstNationError));
                }
                // A "Yes" answer needs both a Tlicho2 answer and a 5-character First Nation id, or
                // the question error is added.
                if (base.GetString("UserInfo", "Tlicho").Equals("Yes") && ((base.GetString("UserInfo", "Tlicho2").Length == 0) || (base.GetString(this.userInfo, "FirstNationId").Length != 5)))
                {
                    netfileErrors.Add(TaxEngineNLS.ErrorMessage(MSGID.YukonFirstNationQuestion));
                }
                return netfileErrors;
            }
        }

        protected override string ProvNetfile
        {
            get
            {
                return "YTNetFile.xml";
            }
        }

        public override string ProvSymbol
        {
            get
            {
                return "YT";
            }
        }

        protected override double RC359_PROV_PER
        {
            get
            {
                return 48.0;
            }
        }

        /// <summary>
        /// Above the first threshold, P428.Line40 is scaled back by the same factor SpS2Line6 uses.
        /// Example: income 60000 gives Line40 of about 4222.62, and 4222.62 × 15.625 is about
        /// 65978. At or below the threshold, taxable income is returned unchanged.
        /// </summary>
        protected override double S11TaxOnTaxableIncome
        {
            get
            {
                if (base.userTaxableIncome.Line260 > base.P428.Line3_3)
                {
                    return base.DolMultiply(base.P428.Line40, 15.625);
                }
                return base.userTaxableIncome.Line260;
            }
        }

        /// <summary>
        /// Casts the PS2 row for rowId and reads or writes its L5904.
        /// </summary>
        protected override double S2L5904
        {
            get
            {
                return (this.engMgr.DataCache.PS2.Rows[base.rowId] as PS2Row).L5904;
            }
            set
            {
                (this.engMgr.DataCache.PS2.Rows[base.rowId] as PS2Row).L5904 = value;
            }
        }

        /// <summary>
        /// Reads the spouse's P428.Line10 from the spouse engine manager.
        /// </summary>
        protected override double SpS2Line1()
        {
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line10");
        }

        /// <summary>
        /// Reads the spouse's P428.Line22.
        /// </summary>
        protected override double SpS2Line3()
        {
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line22");
        }

        /// <summary>
        /// Works like S11TaxOnTaxableIncome but uses the spouse's values, with the same factor
        /// 15.625, the inverse of 6.4%. The comparison uses this filer's own Line3_3.
        /// </summary>
        protected override double SpS2Line6()
        {
            double spValue = this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserTaxableIncome, "Line260");
            if (spValue > base.P428.Line3_3)
            {
                return base.DolMultiply(this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line40"), 15.625);
            }
            return spValue;
        }

        /// <summary>
        /// Sums the spouse's provincial credit lines plus federal Line317 and RC269 L5120. All
        /// values come from the spouse engine manager's cache.
        /// </summary>
        protected override double SpS2Line7()
        {
            return this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line9")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line14")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line15")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line16")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line17")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line18")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "L5833")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.P428, "Line25")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line317")
                + this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.RC269, "L5120");
        }

        protected override double S11Line8()
        {
            double num = 0.0;
            int num2 = 9;
            while (num2 < 0x18)
            {
                num += this.GetValue("P428", "Line" + Convert.ToString(num2));
                num2++;
            }
            num += base.P428.L5841;
            num += base.userFederalTax.Line367;
            num += base.userFederalTax.Line317;
            return (num + this.GetValue("RC269", "L5120"));
        }

        /// <summary>
        /// The rates in T1206LineCol2, Col4 and Col5 are the same rates ProcessP428 passes to
        /// DoDividentTaxCredit.
        /// </summary>
        protected override double T1206LineCol2
        {
            get
            {
                return 0.15;
            }
        }

        /// <summary>
        /// Write-only. The value lands in P428.Line41, which ProcessP428 adds to Line40 to form
        /// Line42.
        /// </summary>
        protected override double T1206LineCol3
        {
            set
            {
                base.P428.Line41 = value;
            }
        }

        protected override double T1206LineCol4
        {
            get
            {
                return 0.15;
            }
        }

        protected override double T1206LineCol5
        {
            get
            {
                return 0.0314;
            }
        }

        protected override double T1206LineCol6
        {
            get
            {
                return base.P428.Line57;
            }
        }

        protected override double T1206LineCol7
        {
            get
            {
                return base.P428.Line60;
            }
        }

        protected override double PoliticalContribution
        {
            get
            {
                return this.P428.Polit;
            }
        }
        /// <summary>
        /// When copying from the spouse, L5904 is set to the spouse's federal Line367 times this
        /// filer's ProrateFactor before the base logic runs. Otherwise Line11 is cleared first.
        /// </summary>
        protected override void InitSchedule2FromSp(PS2Row row, bool setFromSp)
        {
            if (setFromSp)
            {
                float num = base.ProrateFactor;
                row.L5904 = base.DolMultiply(this.spouseEngMgr.GetValue(this.spouseEngMgr.DataCache.UserFederalTax, "Line367"), (double) num);
                base.InitSchedule2FromSp(row, setFromSp);
            }
            else
            {
                row.Line11 = 0.0;
                base.InitSchedule2FromSp(row, setFromSp);
            }
        }

        /// <summary>
        /// Each amount is a count times the sum of two per-unit values. Example: Line3_1 = 4 gives
        /// Line3 = 4×120 + 4×20 = 560, and Line4_1 = 8 gives Line4 = 8×400 + 8×65 = 3720.
        /// </summary>
        protected override void ComputeS11Education(PS11Row row)
        {
            row.Line5_1 = row.Line3_1 * base.s11Value.line3Base;
            row.Line5_2 = row.Line3_1 * 20.0;
            row.Line3 = row.Line5_1 + row.Line5_2;
            row.Line8_1 = row.Line4_1 * base.s11Value.line4Base;
            row.Line8_2 = row.Line4_1 * 65.0;
            row.Line4 = row.Line8_1 + row.Line8_2;
        }

        /// <summary>
        /// Returns the First Nation share as a percentage: 95 for the ten listed ids, 75 for
        /// "11001", and 0 for any other id. useFirstNationTax becomes true for any non-empty id,
        /// even when the result is 0.
        /// </summary>
        private double percentage(out bool useFirstNationTax)
        {
            double num = 0.0;
            useFirstNationTax = false;
            // Any exception is swallowed, and the values set before it are returned.
            try
            {
                if (!base.userInfo.IsFirstNationIdNull() && (base.userInfo.FirstNationId.ToString().Length != 0))
                {
                    useFirstNationTax = true;
                    string firstNationId = base.userInfo.FirstNationId;
                    if (firstNationId != null)
                    {
                        if (!(firstNationId == "11002") && !(firstNationId == "11003") && !(firstNationId == "11004") && !(firstNationId == "11006") && !(firstNationId == "11007") && !(firstNationId == "11009") && !(firstNationId == "11010") && !(firstNationId == "11011") && !(firstNationId == "11012") && !(firstNationId == "11013"))
                        {
                            if (firstNationId == "11001")
                            {
                                num = 75.0;
                            }
                        }
                        else
                        {
                            num = 95.0;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return num;
        }

        /// <summary>
        /// Does nothing when this rowId has no P428 row. The base worksheet is processed first.
        /// </summary>
        protected override void ProcessP428()
        {
            P428Row row = this.engMgr.DataCache.P428.Rows[base.rowId] as P428Row;
            if (row != null)
            {
                base.ProcessWorkSheet();
                // Zeroes columns 2 to 8, except column 5, of rows Line2 through Line5. This clears
                // values from an earlier bracket and leaves Line2_3 and Line2_7 at 0 for the
                // lowest bracket. Row 6 is not cleared.
                int num = 2;
                while (num <= 5)
                {
                    int num2 = 2;
                    while (num2 < 9)
                    {
                        if (num2 != 5)
                        {
                            row["Line" + num + "_" + num2] = 0.0;
                        }
                        num2++;
                    }
                    num++;
                }
                row.Line1 = base.userTaxableIncome.Line260;
                // Each _3 value is a bracket's lower threshold and each _7 value is the tax
                // already owed below it. The rates used are 6.4%, 9%, 10.9%, 12.8% and 15%.
                row.Line3_3 = 45282.0;
                row.Line3_7 = 2898.0;
                row.Line4_3 = 90563.0;
                row.Line4_7 = 6973.0;
                row.Line5_3 = 140388.0;
                row.Line5_7 = 12404.0;
                row.Line6_3 = 500000.0;
                row.Line6_7 = 58435.0;
                // Exactly one branch fills its row and Line40. Example: Line1 = 60000 gives
                // Line3_4 = 14718, then 14718 × 0.09 ≈ 1324.62, plus 2898 = 4222.62.
                if (row.Line1 <= row.Line3_3)
                {
                    row.Line2_2 = row.Line1;
                    row.Line2_4 = row.Line2_2 - row.Line2_3;
                    row.Line2_6 = base.DolMultiply(row.Line2_4, 0.064);
                    row.Line2_8 = row.Line2_6 + row.Line2_7;
                    row.Line40 = row.Line2_8;
                }
                else if ((row.Line1 <= row.Line4_3) && (row.Line1 > row.Line3_3))
                {
                    row.Line3_2 = row.Line1;
                    row.Line3_4 = row.Line3_2 - row.Line3_3;
                    row.Line3_6 = base.DolMultiply(row.Line3_4, 0.09);
                    row.Line3_8 = row.Line3_6 + row.Line3_7;
                    row.Line40 = row.Line3_8;
                }
                else if ((row.Line1 <= row.Line5_3) && (row.Line1 > row.Line4_3))
                {
                    row.Line4_2 = row.Line1;
                    row.Line4_4 = row.Line4_2 - row.Line4_3;
                    row.Line4_6 = base.DolMultiply(row.Line4_4, 0.109);
                    row.Line4_8 = row.Line4_6 + row.Line4_7;
                    row.Line40 = row.Line4_8;
                }
                else if ((row.Line1 <= row.Line6_3) && (row.Line1 > row.Line5_3))
                {
                    row.Line5_2 = row.Line1;
                    row.Line5_4 = row.Line5_2 - row.Line5_3;
                    row.Line5_6 = base.DolMultiply(row.Line5_4, 0.128);
                    row.Line5_8 = row.Line5_6 + row.Line5_7;
                    row.Line40 = row.Line5_8;
                }
                else
                {
                    row.Line6_2 = row.Line1;
                    row.Line6_4 = row.Line6_2 - row.Line6_3;
                    row.Line6_6 = base.DolMultiply(row.Line6_4, 0.15);
                    row.Line6_8 = row.Line6_6 + row.Line6_7;
                    row.Line40 = row.Line6_8;
                }
                float prorateFactor = base.ProrateFactor;
                row.Line9 = base.DolMultiply(L5804Max, (double) prorateFactor);
                row.Line10 = base.userFederalTax.Line301;
                row.Line11 = base.userFederalTax.Line303;
                row.Line12 = base.userFederalTax.Line305;
                row.Line13 = base.userFederalTax.Line306;
                row.Line14 = base.userFederalTax.Line308;
                row.Line15 = base.userFederalTax.Line310;
                row.Line16 = base.userFederalTax.Line312;
                row.Line17 = base.userFederalTax.Line363;
                row.Line18 = base.userFederalTax.Line364;
                row.L5833 = base.userFederalTax.Line313;
                row.Line19 = row.L5833;
                row.Line20 = base.userFederalTax.Line314;
                row.Line21 = base.userFederalTax.Line315;
                row.Line22 = base.userFederalTax.Line316;
                row.Line23 = base.userFederalTax.Line318;
                row.Line24 = base.userFederalTax.Line319;
                row.Line25 = this.GetValue("PS11", "Line13");
                row.Line27 = base.DolMultiply(this.GetValue(this.engMgr.DataCache.PS2, "Line9"), this.engMgr.IsBankrupt ? ((double) prorateFactor) : 1.0);
                // Keeps only the larger of Line11 and Line12. If they are equal, Line12 is zeroed.
                if (row.Line12 > row.Line11)
                {
                    row.Line11 = 0.0;
                }
                else
                {
                    row.Line12 = 0.0;
                }
                row.Line28 = base.userFederalTax.Line330;
                // Net income, with a negative Line127 added back, times 3% and capped at
                // MedicalMax. Example: 50000 gives 1500, which is under 2237, so Line29 = 1500.
                double num4 = base.userNetIncome.Line236;
                if (base.userIncome.Line127 < 0.0)
                {
                    num4 -= base.userIncome.Line127;
                }
                num4 *= 0.03;
                row.Line29 = (num4 < MedicalMax) ? num4 : MedicalMax;
                row.Line30 = base.Sub(row.Line28, row.Line29);
                row.Line31 = base.userFederalTax.Line331;
                row.Line32 = row.Line30 + row.Line31;
                num4 = 0.0;
                // Sums P428 Line9 through Line25 by name, then adds the credits held outside that
                // range.
                int num3 = 9;
                while (num3 <= 0x19)
                {
                    num4 += Convert.ToDouble(row["Line" + num3]);
                    num3++;
                }
                // SetL5841 runs before L5841 is read, so the sum uses the current value.
                this.SetL5841();
                num4 += row.L5860_1;
                num4 += row.Line27;
                num4 += base.userFederalTax.Line317;
                num4 += row.L5841;
                num4 += base.userFederalTax.Line367;
                num4 += row.Line32;
                num4 += this.GetValue("RC269", "L5120");
                row.Line33 = num4;
                row.Line35 = base.DolMultiply(num4, 0.064);
                row.Line36 = base.DolMultiply(this.GetValue(this.engMgr.DataCache.UserSchedule9, "Line16"), 0.064);
                row.Line37 = base.DolMultiply(this.GetValue(this.engMgr.DataCache.UserSchedule9, "Line17"), 0.128);
                row.Line38 = row.Line36 + row.Line37;
                // Line39 and Line43 share the credit total, taken at 6.4% of Line33 plus the
                // Schedule 9 amounts.
                row.Line43 = row.Line39 = row.Line35 + row.Line38;
                row.Line42 = row.Line40 + row.Line41;
                row.Line44 = base.DoDividentTaxCredit(0.15, 0.0314);
                row.Line46 = base.DolMultiply(base.userNetFederalTax.Line427, 0.4267);
                row.Line47 = (row.Line43 + row.Line44) + row.Line46;
                row.Line48 = base.Sub(row.Line42, row.Line47);
                if (base.Nzero(this.GetValue("T691", "L95")))
                {
                    row.Line46_1 = this.GetValue("T691", "L117");
                }
                else
                {
                    row.Line46_1 = 0.0;
                }
                // Uses T691 L117 only when T691 L95 is non-zero, and zero otherwise.
                row.Line49 = base.DolMultiply(row.Line46_1, 0.4267);
                row.Line50 = row.Line48 + row.Line49;
                row.Line59 = base.PWS.Line20;
                // The first provtaxResult call runs with Line57 set to 0, so ProvincialForeignTax
                // gets the tax before any foreign credit. Line57 is then read from T2209, and the
                // result is recomputed into Line60.
                row.Line57 = 0.0;
                this.ProvincialForeignTax(this.provtaxResult(row));
                row.Line57 = this.GetValue("T2209", "LP5");
                row.Line60 = this.provtaxResult(row);
                // 0x11 = 17: at age 17 or under, ProcessT1206 runs instead of copying Line60 to
                // Line428.
                if (UserAge() <= 0x11)
                {
                    this.ProcessT1206();
                }
                else
                {
                    base.userTaxResult.Line428 = row.Line60;
                }
                this.ProcessP479();
            }
        }

        /// <summary>
        /// Besides returning Line58 minus Line59, this writes Line58 onto the row, and ProcessYT432
        /// later reads that value.
        /// </summary>
        private double provtaxResult(P428Row row)
        {
            row.Line58 = base.Sub(row.Line50, row.Line57);
            return base.Sub(row.Line58, row.Line59);
        }

        /// <summary>
        /// Runs after ProcessP428, because it reads userTaxResult Line428 and Line458.
        /// </summary>
        protected override void ProcessP479()
        {
            P479Row row = this.engMgr.DataCache.P479.Rows[base.rowId] as P479Row;
            if (row != null)
            {
                // 0x13 = 19: a Line5 amount entered by someone under 19 is cleared and an error is
                // reported.
                if ((UserAge() < 0x13) && base.Nzero(row.Line5))
                {
                    row.Line5 = 0.0;
                    this.engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.AgeLess19);
                }
                row.Line1 = base.DolMultiply(base.userTaxResult.Line458, 0.064);
                row.Line3 = base.userTaxResult.Line428;
                row.Line7 = row.Line5 + row.Line6;
                // Line11 is the smallest of Line7, Line3 and 25000.
                row.Line11 = row.Line7;
                if (row.Line11 > row.Line3)
                {
                    row.Line11 = row.Line3;
                }
                if (row.Line11 > 25000.0)
                {
                    row.Line11 = 25000.0;
                }
                // Amounts over 1250 are reset to 0 with a range error, not capped.
                if (row.Line15 > 1250.0)
                {
                    row.Line15 = 0.0;
                    this.engMgr.ReportError2(TaxEngineSeverity.ERROR, MSGID.Min_To_Max, "0", "1250");
                }
                row.Line17 = row.Line15 + row.Line16;
                row.Line18 = base.userTaxResult.Line428;
                row.Line19 = row.Line4 + row.Line11;
                row.Line20 = row.Line18 - row.Line19;
                row.Line21 = row.Line17;
                // Line21 is the smaller of Line17 and the tax left after Line19.
                if (row.Line21 > row.Line20)
                {
                    row.Line21 = row.Line20;
                }
                row.Line27 = (row.Line11 + row.Line21) + row.Line26;
                // ProcessYT432 reads Line27 and fills Line45, so it must run after Line27 is set
                // and before Line28 is read.
                this.ProcessYT432();
                row.Line28 = row.Line45;
                row.Line29 = (row.Line1 + row.Line27) + row.Line28;
                base.userTaxResult.Line479 = row.Line29;
                // Spreads the unused amount Line7 − Line11 over Line12, Line13 and Line14 in that
                // order. This is skipped while loading, so saved entries are kept. Example:
                // remaining 400 with Line12 = 300 and Line13 = 150 gives Line13 = 100 and Line14 =
                // 0.
                double remaining = row.Line7 - row.Line11;
                row.Line22A = remaining;
                if (!this.engMgr.Loading)
                {
                    if (row.Line12 > remaining)
                    {
                        row.Line12 = remaining;
                        row.Line13 = row.Line14 = 0.0;
                    }
                    else
                    {
                        remaining -= row.Line12;
                        if (row.Line13 > remaining)
                        {
                            row.Line13 = remaining;
                            row.Line14 = 0.0;
                        }
                        else
                        {
                            remaining -= row.Line13;
                            if (row.Line14 > remaining)
                            {
                                row.Line14 = remaining;
                            }
                        }
                    }
                }
                // The same cascade for the unused Line17 − Line21 over Line22, Line23 and Line24.
                // It runs even while loading.
                remaining = row.Line17 - row.Line21;
                row.Line22B = remaining;
                if (row.Line22 > remaining)
                {
                    row.Line22 = remaining;
                    row.Line23 = row.Line24 = 0.0;
                }
                else
                {
                    remaining -= row.Line22;
                    if (row.Line23 > remaining)
                    {
                        row.Line23 = remaining;
                        row.Line24 = 0.0;
                    }
                    else
                    {
                        remaining -= row.Line23;
                        if (row.Line24 > remaining)
                        {
                            row.Line24 = remaining;
                        }
                    }
                }
                this.ProcessTaxResult();
            }
        }

        /// <summary>
        /// Stores the percentage as an integer in Line11_1. Example: 95 applied to Line40 = 1000
        /// gives Line41 = 950, which becomes Line441.
        /// </summary>
        private void ProcessYT432()
        {
            P479Row row = this.engMgr.DataCache.P479.Rows[base.rowId] as P479Row;
            if (row != null)
            {
                bool useFirstNationTax = false;
                double val = this.percentage(out useFirstNationTax);
                row.Line11_1 = (int) val;
                if (useFirstNationTax)
                {
                    // The base is T691 L102 when T691 L95 is non-zero, and federal Line429
                    // otherwise.
                    if (base.Nzero(this.GetValue("T691", "L95")))
                    {
                        row.Line40 = this.GetValue("T691", "L102");
                    }
                    else
                    {
                        row.Line40 = base.userNetFederalTax.Line429;
                    }
                    row.Line41 = base.DolMultiply(row.Line40, val / 100.0);
                    base.userTaxResult.Line441 = row.Line41;
                    // P428.Line58 comes from the provtaxResult call in ProcessP428. Line45 is 95%
                    // of that amount less P479 Line27.
                    row.Line42 = base.P428.Line58;
                    row.Line43 = row.Line27;
                    row.Line44 = base.Sub(row.Line42, row.Line43);
                    row.Line45 = base.DolMultiply(row.Line44, 0.95);
                    row.Line46 = row.Line41 + row.Line45;
                    base.userTaxResult.Line432 = row.Line46;
                }
                else
                {
                    // Without a First Nation id, every YT432 line and both result lines are
                    // zeroed.
                    row.Line46 = row.Line45 = row.Line44 = row.Line43 = row.Line42 = row.Line41 = row.Line40 = 0.0;
                    base.userTaxResult.Line432 = base.userTaxResult.Line441 = 0.0;
                }
            }
        }
    }
}
