/*
 * Computes the provincial worksheet, provincial schedule 2 (amounts transferred from a spouse),
 * schedule 11 and a political contribution credit for one return. Each step reads and writes typed
 * rows at index rowId in tables of engMgr.DataCache. Subclasses supply the province-specific
 * parts: P428 and P479 processing, base amounts and the limits held in the protected struct
 * fields. Base defaults for those amounts are zero. ProcessProvincialTax runs every step in a
 * fixed order. HandleProvincialTax reruns only the steps tied to the table that changed, then
 * always P428 and T1206.
 */
using System;
using System.Text;
using System.Data;


namespace ZenleRex.TaxEngine
{
    public abstract class ProvincialTaxProcessor : TaxProcessor
    {
        /// <summary>
        /// Bracket table for ProcessPoliticalContribution, filled in by subclasses. Contributions
        /// up to col22 use row 1 (col12 threshold, col14 rate, col16 fixed amount), up to col32 use
        /// row 2, and up to limitcontrib use row 3. Anything higher gets the flat limitclaim.
        /// </summary>
        protected PoliticalContributionType politicalContib;
        protected struct PoliticalContributionType
        {
            public double limitcontrib;
            public double limitclaim;

            public double col12;
            public double col14;
            public double col16;

            public double col22;
            public double col24;
            public double col26;

            public double col32;
            public double col34;
            public double col36;
        }

        /// <summary>
        /// Only line1Limit and line2Limit are read in this class. Line1 is zeroed when it exceeds
        /// its limit, while Line2 is clamped down to its limit.
        /// </summary>
        protected S2ValueType s2Value;
        protected struct S2ValueType
        {
            public double netIncomeLimit;
            public double line1Limit;
            public double line2Limit;
        }

        /// <summary>
        /// line3Base and line4Base multiply the unit counts in ComputeS11Education. line17Max caps
        /// schedule 11 Line17, zeroes an oversized schedule 2 Line4 and is exposed as Line5860Max.
        /// </summary>
        protected S11ValueType s11Value;

        protected struct S11ValueType
        {
            public double line3Base;
            public double line4Base;
            public double line17Max;
        }

        /// <summary>
        /// Per-person caps in the 5820 and 5840 sections of ProcessWorkSheet. They are prorated for
        /// new immigrants there, and line5820Limit is left unprorated for bankrupt returns.
        /// </summary>
        protected double line5820Limit;
        protected double line5840Limit;
        protected double line5816Limit;

        /// <summary>
        /// Runs twice in ProcessProvincialTax, once before and once after ProcessS11. It also runs
        /// after every table handled by HandleProvincialTax.
        /// </summary>
        protected abstract void ProcessP428();

        protected abstract void ProcessP479();

        /// <summary>
        /// Read at the end of ProcessWorkSheet and passed to ProcessPoliticalContribution. A
        /// subclass returning 0.0 yields the bracket 1 result for a zero contribution.
        /// </summary>
        protected abstract double PoliticalContribution
        {
            get;
        }

        /// <summary>
        /// The SpS2 members supply the spouse's figures that InitSchedule2FromSp copies into
        /// schedule 2 on linked returns. Only the Line1 value is prorated there.
        /// </summary>
        protected abstract double SpS2Line1();

        protected abstract double SpS2Line3();

        protected abstract double SpS2Line6();

        protected abstract double SpS2Line7();

        /// <summary>
        /// Supplies schedule 11 Line8, which is subtracted from Line7 before any unused amount is
        /// applied.
        /// </summary>
        protected abstract double S11Line8();

        protected abstract double S11TaxOnTaxableIncome
        {
            get;
        }

        /// <summary>
        /// Registers this processor on the manager as the netfile handler and publishes its
        /// province symbol, so the manager can reach it once it is constructed.
        /// </summary>
        public ProvincialTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber)
            : base(currentEngineMgr, rowNumber)
        {
            this.engMgr.NetfileEfileHandler = this;
            this.engMgr.ProvSymbol = ProvSymbol;
        }

        /// <summary>
        /// Exposes the schedule 11 Line17 cap to the base class.
        /// </summary>
        public override double Line5860Max
        {
            get 
            {
                return this.s11Value.line17Max;
            }
        }

        public override void ClaimProvincialCredits(bool claim)
        {
            ClaimCredits(claim);
        }

        /// <summary>
        /// Copies the user-entered schedule 2 Line2 into the computed PS2 row when setit is true,
        /// and clears it otherwise.
        /// </summary>
        protected virtual void InitS2Line2(bool setit)
        {

            if (setit)
            {
                this.SetValue("PS2", "Line2", this.GetValue("UserSchedule2", "Line2"));
            }
            else
            {
                this.SetValue("PS2", "Line2", 0.0);
            }
        }

        /**
         * Spouse's Schedule 11
         */
        protected virtual double SpS2Line4()
        {
            // Takes the spouse's PS11 Line20 only when the spouse's Line20_1 flag is exactly "Y".
            // Any other value, including a different case, gives 0.0.
            if (this.spouseEngMgr.GetString(spouseEngMgr.DataCache.PS11, "Line20_1").Equals("Y"))
            {
                return this.spouseEngMgr.GetValue(spouseEngMgr.DataCache.PS11, "Line20");
            }

            return 0.0;
        }

        /// <summary>
        /// Extra schedule 2 amount added into Line5 and cleared when no spouse transfer is claimed.
        /// The base getter returns 0.0 and the setter discards its value, so only an override
        /// contributes anything.
        /// </summary>
        protected virtual double S2L5900
        {
            get
            {
                return 0.0;
            }
            set
            {
            }
        }

        protected virtual double S2L5904
        {
            get
            {
                return 0.0;
            }
            set
            {
            }
        }


        /// <param name="setFromSp">if setFromSp is true, checkbox stated needs to check as well.
        /// the flag changes if scheduel 2 is updated by user by the livea() even, so sp's schedule2
        /// no needs to be resetted again
        /// </param>
        protected virtual void InitSchedule2FromSp(TaxDataRep.PS2Row row, bool setFromSp)
        {
            // check we needs to copy from spouse here. easy solution

            if (setFromSp && !this.IsChecked(engMgr.DataCache.UserSchedule2, "Clear"))
            {
                // Copying happens only when requested and the user has not ticked "Clear" on their
                // own schedule 2. Line2 comes from the user's schedule rather than from the
                // spouse.
                this.InitS2Line2(true);

                float prorFactor = this.ProrateFactor;

                // This is tricky, for NB and only those who has sp
                // there is differ
                row.Line1 = this.DolMultiply(this.SpS2Line1(), prorFactor);
                row.Line3 = this.SpS2Line3();
                row.Line4 = this.SpS2Line4();
                row.Line6 = this.SpS2Line6();
                row.Line7 = this.SpS2Line7();
            }
            else
            {
                this.InitS2Line2(false);

                row.Line1 = 0.0;
                row.Line3 = 0.0;
                row.Line4 = 0.0;
                row.Line6 = 0.0;
                row.Line7 = 0.0;
            }
        }

        #region artist

        /// <summary>
        /// Writes L5833 only when the new value differs under DblEqual, so a value that is
        /// effectively unchanged leaves the row untouched.
        /// </summary>
        protected void SetL5833(TaxDataRep.P428Row row, double val)
        {
            if (!this.DblEqual(row.L5833, val))
            {
                row.L5833 = val;
            }
        }


        /// <summary>
        /// Per-dependant cap used by GetProvAdoptionExpenses. With the default of 0.0, any positive
        /// amount is capped to nothing.
        /// </summary>
        protected virtual double AdoptionExpenseMax
        {
            get
            {
                return 0.0;
            }
        }
        /// <summary>
        /// Sums each dependant's Adp_p after capping it individually and skips rows where it is
        /// null. For example, with a cap of 15000 and amounts 20000 and 5000, the total is 15000 +
        /// 5000 = 20000.
        /// </summary>
        protected double GetProvAdoptionExpenses()
        {
            double total = 0.0;
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                if (!dep.IsAdp_pNull())
                {
                    if (dep.Adp_p > this.AdoptionExpenseMax) total += this.AdoptionExpenseMax;
                    else total += dep.Adp_p;
                }
            }

            return total;
        }


        #endregion

        protected virtual void ProcessS2()
        {
            // Nothing is computed when this return has no PS2 row.
            TaxDataRep.PS2Row row = engMgr.DataCache.PS2.Rows[this.rowId] as TaxDataRep.PS2Row;
            if (row == null)
                return;

            // This is to default the status, we sould not reset again. 
            if (engMgr.IsLinkedReturns) this.InitSchedule2FromSp(row, true);

            // On linked returns, the spouse's figures are recopied before every recalculation, so
            // user edits to those lines are replaced unless "Clear" is ticked.
            this.DoProcessSchedule2(row);
        }

        protected bool SpouceInPrison
        {
            get
            {
                // True only when SpIncar is checked on the Netfile table.
                if (this.IsChecked(this.Netfile, "SpIncar")) return true;
                return false;
            }
        }

        /// <summary>
        /// This is a generic function to compute the dividend tax credit.
        /// the line6152_4 doesnt have same rate used for all province and territory, 
        /// Ultimately, each province need to define these values
        /// </summary>
        protected double DoDividentTaxCredit(double eligRate, double taxRate)
        {
            // When there is a Line120 amount and no Line180 amount, the whole amount is credited
            // at eligRate, and the split lines are zeroed so no stale breakdown remains.
            // Otherwise, Line180 is credited at taxRate and the remainder at eligRate. For
            // example, Line120 1000 and Line180 400 with eligRate 0.1 and taxRate 0.05 give 6152_3
            // = 20, 6152_2 = 600, 6152_4 = 60 and 6152_5 = 80. When both incomes are zero, the
            // second branch runs.
            if (!this.Zero(this.userIncome.Line120) && this.Zero(this.userIncome.Line180))
            {
                PWS.Line6152_3 = PWS.Line6152_2 = PWS.Line6152_4 = PWS.Line6152_5 = 0.0;
                PWS.Line6152_1 = DolMultiply(this.userIncome.Line120, eligRate);
                return PWS.Line6152_1;
            }
            else
            {
                PWS.Line6152_1 = 0.0;
                PWS.Line6152_3 = this.DolMultiply(this.userIncome.Line180, taxRate);

                PWS.Line6152_2 = this.Sub(this.userIncome.Line120, this.userIncome.Line180);
                PWS.Line6152_4 = this.DolMultiply(PWS.Line6152_2, eligRate);
                PWS.Line6152_5 = PWS.Line6152_3 + PWS.Line6152_4;

                return PWS.Line6152_5;
            }
        }

        /// <summary>
        /// Processor the schedule.
        /// </summary>
        private void DoProcessSchedule2(TaxDataRep.PS2Row row)
        {
            // The schedule is kept for an unmarried filer only when a status change without a
            // breakdown of 90 days or more (F5773) allows spouse transfers, as federally.
            bool printed = this.F5773;
            bool prinedNB = this.ProvSymbol.Equals("PE") && this.IsChecked(P479, "check1");


            #region NC, so, zero out everything for non-marriaged
            // Skipped while the engine is loading, so saved values survive a load. The error is
            // raised only when L5522_b is unticked, some input line is non-zero and PS2 is the
            // table being edited. The lines are zeroed either way.
            if (!this.IsMariedNo5522 && !printed && !engMgr.Loading)
            {
                if (!this.IsChecked(this.engMgr.DataCache.NETFILE, "L5522_b"))
                {
                    if (
                        this.Nzero(row.Line1 + row.Line2 + row.Line3 + row.Line4)
                        || this.Nzero(row.Line6 + row.Line7)
                        )
                    {
                        string rep = "provincial schedule 2";
                        if (TaxEngineNLS.IsFrensh)
                            rep = "annexe 2 provincial";

                        if (this.ProcessingTableName.Equals("PS2"))
                        {
                            engMgr.ReportError1(
                                TaxEngineSeverity.ERROR,
                                MSGID.NotMarried,
                                rep
                            );
                        }
                    }
                }

                row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line5 = row.Line6 = row.Line7 = row.Line8 = row.Line9 = 0.0;
                return;
            }
            #endregion

            #region Line 1
            // Line1 is kept only for a spouse aged 65 or more, or when the spouse birth date is
            // missing or not eight characters. An amount above line1Limit is dropped to zero
            // rather than reduced.
            if (this.SpouseAge() >= 65 || userInfo.IsSpouseDOBNull() || userInfo.SpouseDOB.Length != 8)
            {
                if (prinedNB)
                {
                    row.Line1 = this.GetValue("UserSchedule2", "Line1");
                }
                else
                {
                    if (row.Line1 > s2Value.line1Limit) row.Line1 = 0.0;
                }
            }
            else
            {
                // for age undert 65, 
                row.Line1 = 0.0;
            }
            #endregion

            #region Line2
            // Without linked returns, Line2 is reread from the user's schedule on each pass. With
            // linked returns, the value placed by InitS2Line2 is used.
            if (!engMgr.IsLinkedReturns)
            {
                row.Line2 = this.GetValue("UserSchedule2", "Line2");
            }

            if (row.Line2 > s2Value.line2Limit && !prinedNB)
            {
                row.Line2 = s2Value.line2Limit;
            }
            #endregion

            #region Line 3
            if (prinedNB)
            {
                row.Line3 = this.GetValue("UserSchedule2", "Line3");
            }
            else
            {
                // A spouse age of 0 is treated like an adult and uses the M1 limit. Only ages 1 to
                // 17 use M2. In both cases an amount over the limit is zeroed.
                if (this.SpouseAge() < 18 && this.SpouseAge() != 0)
                {
                    if (row.Line3 > PWS.Line5844_M2) row.Line3 = 0.0;
                }
                else
                {
                    if (row.Line3 > PWS.Line5844_M1) row.Line3 = 0.0;
                }
            }
            #endregion

            #region Line4
            if (row.Line4 > s11Value.line17Max) row.Line4 = 0.0;
            #endregion

            #region Line5
            row.Line5 = row.Line1 + row.Line2 + row.Line3 + row.Line4 + this.S2L5900 + this.S2L5904;
            #endregion

            #region Line 8
            // spouse tax payable not fields no virtually all provence 
            row.Line8 = this.Sub(row.Line6, row.Line7);
            #endregion

            #region Line 9
            // Line9 is the transferable total less the spouse's own need from Line8.
            row.Line9 = this.Sub(row.Line5, row.Line8);
            #endregion

            #region Eligibility checking  
            // Runs last so that earlier branches cannot leave a partial transfer. The overridable
            // extras are also cleared through their setters.
            if (!ClaimSpouseTransfer)
            {
                row.Line9 = 0.0;
                this.S2L5900 = 0.0;
                this.S2L5904 = 0.0;
                row.Line1 = row.Line2 = row.Line3 = row.Line4 = row.Line5 = row.Line6 = row.Line7 = row.Line8 = row.Line9 = 0.0;
            }
            #endregion
        }

        #region "Work sheets"


        /// <summary>
        /// Callers subtract 1 from the returned index to address zero-based Dependant rows.
        /// </summary>
        private int FindT778Index(string fname, string lname)
        {
            return this.engMgr.FindT778Index(fname, lname);
        }

        protected void SetL5841()
        {
            if (this.P428.IsL5841OverNull() || !this.IsChecked(this.P428.L5841Over))
            {
                // The art amount is shown for an unmarried filer or a return without linking. With
                // linked returns, it is shown only when this filer's net income is higher than the
                // spouse's, so only one spouse gets it.
                bool showRefund = (!this.IsMaried || !this.engMgr.IsLinkedReturns || (this.engMgr.IsLinkedReturns &&
                    (this.userNetIncome.Line236 > this.userInfo.SpouceNetIncome)));

                double artAmount = this.Art500LimitAmount;

                bool notify = engMgr.EnableInMemDbNotification;

                // Notifications are forced on for the write and then restored to their previous
                // setting, so the caller's mode is unchanged afterwards.
                engMgr.EnableInMemDbNotification = true;

                if (showRefund)
                {
                    if (!this.DblEqual(this.P428.L5841, artAmount))
                    {
                        this.P428.L5841 = artAmount;
                    }
                }
                else
                {
                    if (!this.DblEqual(this.P428.L5841, 0))
                    {
                        this.P428.L5841 = 0;
                    }
                }

                engMgr.EnableInMemDbNotification = notify;
            }
            else
            {
                // With the user override ticked, the limit message is raised only while column
                // 5841 itself is being edited. Clearing ProcessingColName stops the same message
                // from repeating on later passes.
                if (this.P428.L5841 > 0 && ProcessingColName.Equals("5841"))
                {
                    // Mantis 23699: Prints wrong reason for limit in policy 00500.  Should print 16 
                    engMgr.ReportError2(
                        TaxEngineSeverity.INFO,
                        MSGID.FitnessArtMaxClaimed,
                        "500",
                        "16"
                    ); //Mantis 2788: Updated message
                    ProcessingColName = "";
                }
            }
        }

        /// <summary>
        /// Fills up to four child slots in this return's MBDep row. A child qualifies with a first
        /// and last name, an eight-character date of birth within six years of TAX_YEAR by birth
        /// year, and no address. With getMonthCount, it returns the sum of the month counts entered
        /// in the Sin columns. Otherwise, it writes each child's sin_d there and returns the number
        /// of children placed.
        /// </summary>
        protected int processYoungDependants(bool getMonthCount)
        {

            TaxDataRep.MBDepRow row = engMgr.DataCache.MBDep.Rows[rowId] as TaxDataRep.MBDepRow;
            TaxDataRep.UserT778Row userT778 = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            TaxDataRep.FS5Row fs5 = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            // Returns 0 without touching any slot when either row is missing.
            if (userT778 == null || row == null) return 0;

            int totalInMonth = 0;

            int idx = 1;
            int tmp, tmp1;
            foreach (DataRow drow in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dep = drow as TaxDataRep.DependantRow;

                if (!dep.IsfnameNull() && !dep.IslnameNull() && dep.fname.Length > 0 && dep.lname.Length > 0)
                {
                    if (!dep.IsdobNull() && dep.dob.Length == 8)
                    {
                        tmp = Convert.ToInt32(dep.dob.Substring(0, 4));
                        // idx only advances when a child is placed, so the fifth and later
                        // qualifying children are ignored.
                        if ((TaxEngineManager.TAX_YEAR - tmp <= 6) && (idx <= 4))
                        {
                            // make sure it is not alimony
                            if (dep.IsaddrNull() || dep.addr.Length <= 0)
                            {
                                string si = Convert.ToString(idx++);

                                row["Fn" + si] = dep.child;
                                row["DY" + si] = dep.dob.Substring(0, 4);
                                row["DM" + si] = dep.dob.Substring(4, 2);
                                row["DD" + si] = dep.dob.Substring(6, 2);
                                row["Rel" + si] = dep.IsrelatNull() ? "" : dep.relat;

                                #region fromNB, this was to calculate incombase on months of care giving.  Only for NB???
                                if (getMonthCount)
                                {
                                    // Conversion failures from non-numeric dates or entries are
                                    // swallowed, and that child then adds nothing to the total.
                                    try
                                    {
                                        int numMonth = 12;
                                        if (TaxEngineManager.TAX_YEAR == tmp)
                                        {
                                            // A child born in the tax year counts months from the
                                            // birth month inclusive. For example, a birth month of
                                            // 09 gives 12 - 9 + 1 = 4, and an entry of 6 then
                                            // raises the range error and resets the entry to 0.
                                            numMonth = 12 - Convert.ToInt32(dep.dob.Substring(4, 2)) + 1;
                                        }

                                        int userInputMonths = 0;

                                        if (!row.IsNull("Sin" + si))
                                            userInputMonths = Convert.ToInt32(row["Sin" + si]);

                                        // Guards against a month value below 1, such as 00, which
                                        // would give 13.
                                        if (numMonth > 12)
                                            numMonth = 12;

                                        if (userInputMonths > numMonth)
                                        {
                                            this.engMgr.ReportError2(
                                                TaxEngineSeverity.ERROR,
                                                MSGID.Min_To_Max,
                                                "0",
                                                Convert.ToString(numMonth));

                                            row["Sin" + si] = 0;
                                        }

                                        totalInMonth += userInputMonths;
                                    }
                                    catch (Exception )
                                    {

                                    }
                                }
                                #endregion
                                else
                                {
                                    row["Sin" + si] = dep.Issin_dNull() ? "" : dep.sin_d;
                                    totalInMonth++;
                                }

                            }
                        }
                    }
                }
            }

            // Empty slots are blanked so that children from a previous run do not remain when
            // fewer qualify now.
            for (tmp1 = idx; tmp1 <= 4; tmp1++)
            {
                // must clear it 
                string si = Convert.ToString(tmp1);

                row["Fn" + si] = "";
                row["DY" + si] = "";
                row["DM" + si] = "";
                row["DD" + si] = "";
                row["Rel" + si] = "";
                row["Sin" + si] = "";
            }

            return totalInMonth;
        }

        /// <summary>
        /// Counts dependants whose infirm code is "2". The count is given only when the filer is
        /// unmarried, or on linked returns where this filer's income is higher. Otherwise it
        /// returns -1 so callers can tell "not claimable here" apart from zero.
        /// </summary>
        protected int DependantDisabledCount
        {
            get
            {
                // Claim it only for marraied case
                if ((!this.IsMaried) || (engMgr.IsLinkedReturns && MyIncMoreSpInc))
                {
                    int ret = 0;
                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                        if (!dep.IsinfirmNull())
                        {
                            if (dep.infirm.Equals("2"))
                            {
                                ret++;
                            }
                        }
                    }
                    return ret;
                }

                return -1;
            }
        }

        /// <summary>
        /// Same rule as DependantDisabledCount, but it also counts infirm code "1". It returns -1
        /// in the same cases.
        /// </summary>
        protected int DependantDisabledOrInfirmCount
        {
            get
            {
                // Claim it only for marraied case
                if ((!this.IsMaried) || (engMgr.IsLinkedReturns && MyIncMoreSpInc))
                {
                    int ret = 0;
                    foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                    {
                        TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                        if (!dep.IsinfirmNull())
                        {
                            if (dep.infirm.Equals("2") || dep.infirm.Equals("1"))
                            {
                                ret++;
                            }
                        }
                    }
                    return ret;
                }

                return -1;
            }
        }

        #endregion


        protected override void FixProvincialMed(int idx)
        {
            // idx is one-based, and the Dependant rows are addressed zero-based.
            int i = idx - 1;

            bool ageOverNine = this.IsChecked("Dependant", "medAov", i);

            double medA = this.GetValue("Dependant", "medA", i);
            double medV = this.GetValue("Dependant", "medV", i);
            double medM = this.GetValue("Dependant", "medM", i);
            double medO = this.GetValue("Dependant", "medO", i);

            // override the max amount limit allowanable 
            if (!ageOverNine && medA > TaxGlobalContants.MedicalExpAtt)
            {
                medA = TaxGlobalContants.MedicalExpAtt;
            }

            if (medV > TaxGlobalContants.MedicalExpVan)
            {
                medV = TaxGlobalContants.MedicalExpVan;
            }

            if (medM > TaxGlobalContants.MedicalExpMov)
            {
                medM = TaxGlobalContants.MedicalExpMov;
            }

            this.SetValue("Dependant", "medP", i, medA + medV + medM + medO);
        }


        private void ProcessDisabilityTransfer(TaxDataRep.PWSRow row)
        {
            TaxDataRep.UserT778Row userT778 = engMgr.DataCache.UserT778.Rows[rowId] as TaxDataRep.UserT778Row;
            row.Line5848_9 = 0.0; // very important, because every time we recompute it, we need to reset it back to zero

            // Bankrupt returns scale each allowed amount by the bankruptcy factor. Other returns
            // prorate the base amount instead, and only for new immigrants.
            double line5848_1 = 1.0;
            double mybase = 1.0;
            if (engMgr.IsBankrupt)
            {
                mybase = this.ProrateBankRuptFactor;
            }
            else
            {
                line5848_1 = this.ProrateFactor;
            }

            row.Line5848_1 = DolMultiply(PWSLine5848_1, !IsNewImmigrant ? 1 : line5848_1);

            double line5848_2, tmp, tmp1, basedPayment, thisyearPayment, basedDeduction;

            foreach (DataRow row1 in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dep1 = row1 as TaxDataRep.DependantRow;

                if (dep1 != null)
                {
                    #region Disable Transfer
                    if (!dep1.IslnameNull() && !dep1.IsfnameNull()
                        && !dep1.IsinfirmNull()
                        && dep1.infirm.Equals("2")
                        && !dep1.IsclaimNull()
                        && dep1.claim.Equals("Yes"))
                    {
                        basedPayment = dep1.PWS_2;
                        thisyearPayment = dep1.PWS_4;
                        basedDeduction = dep1.PWS_6;

                        if (!dep1.IsdobNull() && dep1.dob.Length > 4)
                        {

                            int tmp11 = Convert.ToInt32(dep1.dob.Substring(0, 4));

                            // A dependant 18 or older by birth year loses the supplement amount.
                            if ((TaxEngineManager.TAX_YEAR - tmp11) >= 18)
                            {
                                basedPayment = 0.0;
                            }
                        }

                        line5848_2 = row.Line5848_1 + basedPayment;
                        tmp = line5848_2 + thisyearPayment;

                        tmp1 = tmp - basedDeduction;

                        tmp1 = tmp1 > 0 ? tmp1 : 0;
                        double allowed = line5848_2 < tmp1 ? line5848_2 : tmp1;

                        row.Line5848_9 += DolMultiply(allowed, mybase);

                        // just for view purpose
                        row.Line5848_2 = basedPayment;
                        row.Line5848_3 = line5848_2;
                        row.Line5848_4 = thisyearPayment;
                        row.Line5848_5 = tmp; // tmp is important value

                        row.Line5848_6 = basedDeduction;
                        row.Line5848_7 = tmp1;
                        row.Line5848_8 = allowed;
                    }
                    #endregion
                }
            }
        }

        /// <summary>
        /// Base amounts for the worksheet, zero unless a subclass overrides them. ProcessWorkSheet
        /// prorates them for new immigrants.
        /// </summary>
        protected virtual double PWSLine5808_1
        {
            get
            {
                return 0.0;
            }
        }

        protected virtual double PWSLine5808_3
        {
            get
            {
                return 0.0;
            }
        }

        protected virtual double PWSLine5816_1
        {
            get
            {
                return 0.0;
            }
        }

        protected virtual double PWSLine5820_1
        {
            get
            {
                return 0.0;
            }
        }

        protected virtual double PWSLine5840_1
        {
            get
            {
                return 0.0;
            }
        }


        protected virtual double PWSLine5848_1
        {
            get
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Fills this return's PWS row section by section. Most sections are wrapped in try blocks
        /// so that a missing FS5 row or unprepared table leaves that section at its reset values
        /// instead of stopping the pass. The disability transfer and the political contribution run
        /// last.
        /// </summary>
        protected virtual void ProcessWorkSheet()
        {
            TaxDataRep.FS5Row fs5 = engMgr.DataCache.FS5.Rows[this.rowId] as TaxDataRep.FS5Row;
            TaxDataRep.PWSRow row = engMgr.DataCache.PWS.Rows[this.rowId] as TaxDataRep.PWSRow;

            if (row == null) return;

            double line236 = this.GetValue("UserNetIncome", "Line236");

            double ret = 0.0;

            // Two scaling modes. A bankrupt return keeps unprorated base amounts and multiplies
            // results by mybase. Any other return prorates base amounts by the prorate factor, but
            // only for new immigrants.
            double line5848_1 = 1.0;
            double mybase = 1.0;
            bool IsBank = engMgr.IsBankrupt;

            if (IsBank)
            {
                mybase = this.ProrateBankRuptFactor;
            }
            else
            {
                line5848_1 = this.ProrateFactor;
            }

            #region 85, 87
            row.Line5808_1 = DolMultiply(PWSLine5808_1, !IsNewImmigrant ? 1 : line5848_1);
            row.Line5808_3 = DolMultiply(PWSLine5808_3, !IsNewImmigrant ? 1 : line5848_1);
            #endregion

            #region 103
            row.Line5808_7 = row.Line5808_6 = row.Line5808_2 = 0.0;
            if (this.UserAge() >= 65)
            {
                row.Line5808_2 = this.Sub(this.userNetIncome.Line236 + this.userInfo.PostBankruptInc, S3Line124Offset);

                // age plus, jsut the front part ????	
                ret = row.Line5808_2 - row.Line5808_3;
                row.Line5808_4 = (ret < 0.0) ? 0.0 : ret;
                row.Line5808_6 = row.Line5808_4 * row.Line5808_5;
                ret = row.Line5808_1 - row.Line5808_6;
                row.Line5808_7 = DolMultiply((ret < 0.0) ? 0.0 : ret, mybase);  // the last multiplier is for IsBankruptcy
            }

            #endregion

            #region M103-M118
            row.Line5816_2 = row.Line5816_3 = 0.0;
            try
            {
                row.Line5816_1 = DolMultiply(PWSLine5816_1, !IsNewImmigrant ? 1 : line5848_1);

                // Line5816_3 is the base amount less the named dependant's income. It is set only
                // when the FS5 name is non-empty, claiming is allowed and EligibleDependant
                // accepts the name.
                if (!fs5.IsL305FNNull() && fs5.L305FN.Length > 0 &&
                    this.CanClainEligibleDependant &&
                    TaxProcessor.EligibleDepend(engMgr, fs5.L305FN))
                {
                    row.Line5816_2 = fs5.L305NI;
                    row.Line5816_3 = this.Sub(row.Line5816_1, row.Line5816_2);
                }
                else
                {
                    row.Line5816_2 = 0;
                    row.Line5816_3 = 0;
                }
            }
            catch (Exception )
            {
            }
            #endregion

            #region 119-131
            try
            {
                if (!IsBank)
                {
                    row.Line5820_1 = DolMultiply(PWSLine5820_1, !IsNewImmigrant ? 1 : line5848_1);
                }
                else
                {
                    row.Line5820_1 = PWSLine5820_1;
                }

                row.Line5820_3 = row.Line5820_4 = row.Line5820_5 = row.Line5820_2 = 0.0;

                // Each FS5List entry with both L306 names adds max(0, min(base - dependant income,
                // limit) - offset). The offset is Line5816_3 when the entry names the same person
                // as FS5 L305, so the same person is not counted twice.
                for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; i++)
                {
                    TaxDataRep.FS5ListRow tfs5 = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;
                    if (tfs5 != null)
                    {
                        if (!tfs5.IsL306FNNull() && !tfs5.IsL306LNNull()
                            && tfs5.L306FN.Length > 0 && tfs5.L306LN.Length > 0)
                        {
                            int idx = this.FindT778Index(tfs5.L306FN, tfs5.L306LN) - 1;

                            row.Line5820_2 = engMgr.GetValue(engMgr.DataCache.Dependant, "inc", idx);

                            row.Line5820_4 = 0.0;
                            try
                            {
                                if (tfs5.L306FN.Equals(fs5.L305FN) && tfs5.L306LN.Equals(fs5.L305LN))
                                {
                                    row.Line5820_4 = row.Line5816_3;
                                }
                            }
                            catch (Exception )
                            {
                            }

                            double limit_amount = this.line5820Limit;
                            if (!IsBank)
                            {
                                limit_amount = DolMultiply(this.line5820Limit, !IsNewImmigrant ? 1 : line5848_1);
                            }

                            ret = row.Line5820_1 - row.Line5820_2;
                            ret = ret > limit_amount ? limit_amount : ret;
                            row.Line5820_3 = (ret < 0.0) ? 0.0 : ret;
                            ret = row.Line5820_3 - row.Line5820_4;
                            row.Line5820_5 = row.Line5820_5 + ((ret < 0.0) ? 0.0 : ret);
                        }
                    }
                }

                // For bankruptcy, the whole accumulated sum is scaled once, after the loop.
                if (IsBank)
                {
                    row.Line5820_5 = this.DolMultiply(row.Line5820_5, mybase);
                }
            }
            catch (Exception )
            {
                // we need this deice because it needs some variables on tables P428 and FS5, 
                // which may not be prepored atthat point.
            }
            #endregion

            #region M136 - M151
            try
            {
                if (!IsBank)
                {
                    row.Line5840_1 = this.DolMultiply(this.PWSLine5840_1, !IsNewImmigrant ? 1 : line5848_1);
                }
                else
                {
                    row.Line5840_1 = this.PWSLine5840_1;
                }

                row.Line5840_5 = row.Line5840_2 = row.Line5840_3 = row.Line5840_4 = 0.0;

                // Same pattern as the 5820 section for entries with an L315 name. Here income
                // comes from L315L4, the offset is Line5816_3 prorated for new immigrants, and the
                // limit is prorated for new immigrants even on bankrupt returns.
                for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; i++)
                {
                    TaxDataRep.FS5ListRow tfs5 = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;
                    if (tfs5 != null && !tfs5.IsL315nameNull() && tfs5.L315name.Length > 0)
                    {
                        if (!tfs5.IsL315FNNull() && !tfs5.IsL315LNNull()
                            && tfs5.L315FN.Length > 0 && tfs5.L315LN.Length > 0)
                        {
                            row.Line5840_2 = tfs5.L315L4;

                            row.Line5840_4 = 0.0;
                            try
                            {
                                if (!fs5.IsL305FNNull() && !fs5.IsL305LNNull() && tfs5.L315FN.Equals(fs5.L305FN) && tfs5.L315LN.Equals(fs5.L305LN))
                                {
                                    row.Line5840_4 = this.DolMultiply(row.Line5816_3, !IsNewImmigrant ? 1 : line5848_1);
                                }
                            }
                            catch (Exception )
                            {

                            }

                            ret = row.Line5840_1 - row.Line5840_2;
                            ret = (ret < 0.0) ? 0 : ret;

                            double limit_amount = this.DolMultiply(this.line5840Limit, !IsNewImmigrant ? 1 : line5848_1);

                            row.Line5840_3 = ret > limit_amount ? limit_amount : ret;
                            ret = this.Sub(row.Line5840_3, row.Line5840_4);
                            row.Line5840_5 = row.Line5840_5 + (ret < 0 ? 0 : ret);
                        }
                    }
                }
            }
            catch (Exception )
            {

            }
            #endregion

            #region MA 151 - 155
            try
            {
                if (this.GetString("UserFedWorkSheet", "Line316").ToString().Equals("Y"))
                {
                    if (this.UserAge() < 18)
                    {
                        ret = row.Line5844_2 - row.Line5844_3;

                        row.Line5844_4 = (ret < 0.0) ? 0.0 : ret;

                        ret = row.Line5844_1 - row.Line5844_4;

                        row.Line5844_5 = (ret < 0.0) ? 0.0 : ret;
                    }
                    else
                    {
                        row.Line5844_5 = row.Line5844_4 = row.Line5844_2 = 0.0;
                    }
                }
                else
                {
                    row.Line5844_5 = row.Line5844_4 = row.Line5844_2 = 0.0;
                }
            }
            catch (Exception )
            {
            }
            #endregion

            // this is important	
            // Disibiilty transfer
            this.ProcessDisabilityTransfer(row);

            // Read after the disability transfer so it uses this pass's worksheet state.
            double political_contribution = this.PoliticalContribution;

            this.ProcessPoliticalContribution(row, political_contribution);
        }

        /// <summary>
        /// Process political contribution as many provenance has same funture used
        /// in the work sheet. If --PoliticalContribution returns constant 0.0,
        /// we do not need do extra thing
        /// </summary>
        protected void ProcessPoliticalContribution(TaxDataRep.PWSRow row, double contrib)
        {
            // clear all before procssing
            for (int j = 1; j < 4; j++)
            {
                // Clears Line20_1_1 through Line20_3_6 by column name, so only the chosen
                // bracket's lines are non-zero afterwards.
                for (int i = 1; i < 7; i++)
                {
                    row["Line20_" + j + "_" + i] = 0.0;
                }
            }

            // Zero and negative contributions also fall into the first bracket. For example, with
            // values such as col12 0, col14 0.75 and col16 0, a contribution of 80 gives (80 - 0)
            // × 0.75 + 0 = 60.
            if (contrib <= politicalContib.col22)
            {
                row.Line20_1_1 = contrib;
                row.Line20_1_2 = politicalContib.col12;
                row.Line20_1_3 = (row.Line20_1_1 - row.Line20_1_2);
                row.Line20_1_4 = row.Line20_1_3 * politicalContib.col14;
                row.Line20_1_5 = politicalContib.col16;
                row.Line20 = row.Line20_1_6 = row.Line20_1_4 + row.Line20_1_5;
            }
            else
            {
                if (contrib > politicalContib.col22
                    && contrib <= politicalContib.col32)
                {
                    row.Line20_2_1 = contrib;
                    row.Line20_2_2 = politicalContib.col22;
                    row.Line20_2_3 = row.Line20_2_1 - row.Line20_2_2;
                    row.Line20_2_4 = row.Line20_2_3 * politicalContib.col24;
                    row.Line20_2_5 = politicalContib.col26;
                    row.Line20 = row.Line20_2_6 = row.Line20_2_4 + row.Line20_2_5;
                }
                else
                    if (contrib > politicalContib.col32
                        && contrib <= politicalContib.limitcontrib)
                    {
                        row.Line20_3_1 = contrib;
                        row.Line20_3_2 = politicalContib.col32;
                        row.Line20_3_3 = row.Line20_3_1 - row.Line20_3_2;
                        row.Line20_3_4 = row.Line20_3_3 * politicalContib.col34;
                        row.Line20_3_5 = politicalContib.col36;
                        row.Line20 = row.Line20_3_6 = row.Line20_3_4 + row.Line20_3_5;
                    }
                    else
                        row.Line20 = politicalContib.limitclaim;
            }
        }

        protected virtual void ComputeS11Education(TaxDataRep.PS11Row row)
        {
            // Each line is a unit count times the province's base. For example, 4 × 400 = 1600
            // with a base of 400.
            row.Line3 = row.Line3_1 * s11Value.line3Base;
            row.Line4 = row.Line4_1 * s11Value.line4Base;
        }

        protected virtual void ProcessS11()
        {
            TaxDataRep.PS11Row row = engMgr.DataCache.PS11.Rows[this.rowId] as TaxDataRep.PS11Row;
            TaxDataRep.UserSchedule11Row uInput = engMgr.DataCache.UserSchedule11.Rows[this.rowId] as TaxDataRep.UserSchedule11Row;

            if (row == null) return;

            row.Line2 = uInput.Line2;

            row.Line3_1 = uInput.Line3_1;
            // Line4_1 is taken from the user's Line6_1, not from a Line4_1 input.
            row.Line4_1 = uInput.Line6_1;

            #region Now do the calculations
            // It is different from province to province, maybe legal changings. Fixed
            ComputeS11Education(row);

            // Line1 is read as already present in the row and is not set here. Line6 is the total
            // available: Line1 plus this year's Line5.
            row.Line5 = row.Line2 + row.Line3 + row.Line4;

            row.Line6 = row.Line1 + row.Line5;

            #endregion
            // Oct 21, 2008, now fined out why it is different from prov to prov
            // Check if it copied of not?
            row.Line7 = this.S11TaxOnTaxableIncome;

            // spouce
            row.Line8 = this.S11Line8();

            // Line9 is the tax left after Line8. Line10 applies Line1 first, up to Line9, and
            // Line12 applies this year's amounts from whatever remains. For example, Line1 1000,
            // Line5 3000, Line7 2500 and Line8 0 give Line9 2500, Line10 1000, Line11 1500, Line12
            // 1500, Line13 2500 and Line16 1500.
            double ret = row.Line7 - row.Line8;
            row.Line9 = (ret > 0.0) ? ret : 0.0;

            row.Line10 = row.Line1 > row.Line9 ? row.Line9 : row.Line1;

            ret = row.Line9 - row.Line10;
            row.Line11 = ret > 0.0 ? ret : 0.0;

            // if infirm marged claming eample so,
            row.Line12 = row.Line11 > row.Line5 ? row.Line5 : row.Line11;

            row.Line13 = row.Line10 + row.Line12;


            row.Line14 = row.Line6;
            row.Line15 = row.Line13;
            ret = row.Line14 - row.Line15; // again, Line13 = Line10 + Line12 here because spouce can't transfer part of paymetn
            // if infrim transfoer is applied.
            row.Line16 = (ret > 0.0) ? ret : 0.0;

            // The amount available for Line20 is this year's Line5, capped at line17Max, less what
            // was used in Line12. In the example above, Line17 is 3000 and Line19 is 1500.
            ret = row.Line5;
            row.Line17 = (ret > s11Value.line17Max) ? s11Value.line17Max : ret;

            row.Line18 = row.Line12;
            ret = row.Line17 - row.Line18;
            row.Line19 = (ret > 0.0) ? ret : 0.0;

            ret = DolMultiply(row.Line19, ProrateBankRuptFactor);

            // While loading, the saved Line20 is kept as entered. Otherwise, it is capped at
            // Line19 times the bankruptcy factor.
            if (!engMgr.Loading)
            {
                if (row.Line20 > ret)
                {
                    row.Line20 = ret;
                }
            }

            row.Line21 = Sub(row.Line16, row.Line20);
        }

 
        /// <summary>
        /// True when any dependant's birth year is within six years of TAX_YEAR. Unlike
        /// processYoungDependants, it ignores names, addresses and the four-child limit.
        /// </summary>
        protected bool HasYoungChildren
        {
            get
            {
                int count = 0;
                foreach (DataRow row in this.engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                    if (!dep.IsdobNull() && dep.dob.Length == 8)
                    {
                        int tmp = Convert.ToInt32(dep.dob.Substring(0, 4));
                        if (TaxEngineManager.TAX_YEAR - tmp <= 6)
                        {
                            count++;
                        }
                    }
                }

                return count > 0 ? true : false;
            }
        }

        /// <summary>
        /// Counts dependants whose age by birth year is 4 to 17. Rows without an eight-character
        /// date of birth are skipped.
        /// </summary>
        protected int SchoolAgeChildren
        {
            get
            {
                int count = 0;
                foreach (DataRow row in this.engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow dep = row as TaxDataRep.DependantRow;
                    if (!dep.IsdobNull() && dep.dob.Length == 8)
                    {
                        int tmp = Convert.ToInt32(dep.dob.Substring(0, 4));
                        int age = TaxEngineManager.TAX_YEAR - tmp;
                        if (age >= 4 && age < 18)
                        {
                            count++;
                        }
                    }
                }

                return count;
            }
        }

       
        /// <summary>
        /// called in BaseHandler. This function split kinds of each processor.
        /// </summary>
        public override void ProcessProvincialTax()
        {
            // The worksheet runs first because schedule 2 reads its Line5844_M1 and Line5844_M2
            // limits. P428 runs once before schedule 11 and once after it, so its second pass uses
            // the schedule 11 row just computed.
            this.ProcessWorkSheet();
            this.ProcessS2();
            
            this.ProcessP428();
            this.ProcessS11();

            this.ProcessP428();
            this.ProcessP479();
        }

        protected double ProcessS12()
        {
            // Returns 0.0 without writing anything when this return has no PS12 row.
            TaxDataRep.PS12Row row = engMgr.DataCache.PS12.Rows[this.rowId] as TaxDataRep.PS12Row;
            if (row == null) return 0.0;

            double sum = 0.0, sumt = 0.0;


            // Every PS12Att row adds to Line1. Rows with Seq above 15 also add to LineT.
            foreach (TaxDataRep.PS12AttRow r1 in engMgr.DataCache.PS12Att.Rows)
            {
                sum += r1.Amount;
                if (r1.Seq > 15)
                {
                    // we do not need those amont for sclholarships/bursaries
                    // process in base class file ProcessSubS11
                    sumt += r1.Amount;
                }
            }

            row.LineT = sumt;

            row.Line1 = sum;
            row.Line3 = this.Sub(row.Line1, row.Line2);

            double tmp = 10000;

            // The difference Line1 - Line2 is capped at 10000 before Line4 is subtracted. Line5 is
            // both stored and returned.
            if (row.Line3 > tmp)
            {
                row.Line3 = tmp;
            }

            row.Line5 = this.Sub(row.Line3, row.Line4);

            return row.Line5;
        }

        public override bool HandleProvincialTax(string tableName)
        {
            bool handled = false;
            // A P428 change reruns only the worksheet, and P479 or PWS changes rerun the worksheet
            // and P479. Any table not listed returns false and runs nothing.
            switch (tableName)
            {
                case "P428":
                    this.ProcessWorkSheet();

                    handled = true;
                    break;
                case "PS2":
                    this.ProcessS2();

                    handled = true;
                    break;
                case "PS11":
                    ProcessS11();

                    handled = true;
                    break;
                case "P479":
                case "PWS":
                    this.ProcessWorkSheet();
                    this.ProcessP479();
                    handled = true;
                    break;
            }

            // Every handled table ends with P428 and then T1206, so both reflect the step just
            // rerun.
            if (handled)
            {
                this.ProcessP428();
                this.ProcessT1206();
            }

            return handled;
        }
    }
}
