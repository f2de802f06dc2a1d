using System;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Fills L31 from the dependants' Fitn amounts, L32 from their Art amounts, and L25 as the
        /// claim. Each amount is capped and summed, 20% of the capped total becomes the ceiling for
        /// L25, and L31 and L32 are finally rescaled so that together they equal L25.
        /// </summary>
        private void SetChildrenActivity(TaxQCDataRep.TP_D462Row TP_D462)
        {
            // Income test first: when Line275 plus Line51 exceeds MaxChildActInc, all three
            // outputs are zeroed and nothing else runs, including the user-override handling
            // below.
            if (TP_D.Line275 + TP_D.Line51 > MaxChildActInc) // Revenue too hight
            {
                TP_D462.L25 = 0;
                TP_D462.L31 = 0;
                TP_D462.L32 = 0;
                return;
            }
            // Eligible unless the IsMariedNo5522 flag is set and the returns are linked; when both
            // hold, eligibility needs Line275 strictly greater than Line51, so equal values fail.
            // The flag only matters when L25_1 is unchecked.
            bool bEligible = (!IsMariedNo5522 || !engMgr.IsLinkedReturns || (engMgr.IsLinkedReturns && TP_D.Line275 > TP_D.Line51));
            double dChildAct = 0;
            // L31 and L32 are rebuilt from zero on every call as running sums over the dependants.
            TP_D462.L31 = 0;
            TP_D462.L32 = 0;
            foreach (TaxDataRep.DependantRow row in engMgr.DataCache.Dependant.Rows)
            {
                // Only dependants with an 8-character dob count. The first four characters are
                // read as the birth year, and age is TAX_YEAR minus that year, ignoring month and
                // day. A non-numeric year makes Convert.ToInt32 throw.
                if (!row.IsdobNull() && row.dob.Length == 8)
                {
                    int count = Convert.ToInt32(row.dob.Substring(0, 4));
                    int age = TaxEngineManager.TAX_YEAR - count;
                    //Dependant count - 6 to 16 or 18 if disabled
                    double expenses = 0;
                    double dLine;
                    // dMaxCredit caps each single activity amount; dMaxExp caps a flagged child's
                    // combined total in the first branch.
                    double dMaxCredit = ChildActMaxCredit;
                    double dMaxExp = ChildActMaxCreditInfirm;
                    // Children whose infirm value is "2" qualify from 6 to 18 inclusive; any other
                    // infirm value, or null, falls through to the 6-to-16 test below.
                    if (!row.IsinfirmNull() && row.infirm.Equals("2") && age <= 18 && age >= 6)
                    {
                        if (!row.IsFitnNull())
                        {
                            dLine = row.Fitn;
                            if (dLine > dMaxCredit)
                                dLine = dMaxCredit;
                            // A positive capped amount gets dMaxCredit added on top, so one
                            // activity can reach twice dMaxCredit. With a cap of 500, Fitn 300
                            // becomes 800 and Fitn 700 becomes 1000; a zero or negative amount
                            // gets nothing added.
                            if (dLine > 0)
                                dLine += dMaxCredit;// Add extra for handicap
                            TP_D462.L31 += dLine;
                            expenses += dLine;
                        }
                        if (!row.IsArtNull())
                        {
                            dLine = row.Art;
                            if (dLine > dMaxCredit)
                                dLine = dMaxCredit;
                            if (dLine > 0)
                                dLine += dMaxCredit;// Add extra for handicap
                            TP_D462.L32 += dLine;
                            expenses += dLine;
                        }
                        // The child's combined amount is limited to dMaxExp before it joins
                        // dChildAct. L31 and L32 keep the uncapped per-activity sums, which only
                        // the final rescale brings into line.
                        if (expenses <= dMaxExp)
                        {
                            dChildAct += expenses;
                        }
                        else
                        {
                            dChildAct += dMaxExp;
                        }
                    }
                    else if (age <= 16 && age >= 6)
                    {
                        // Children 6 to 16 without the infirm flag get the same per-activity cap
                        // but no extra amount, and their total is limited to dMaxCredit. With a
                        // cap of 500, Fitn 400 and Art 300 add 400 to L31 and 300 to L32, but only
                        // 500 to dChildAct.
                        if (!row.IsFitnNull())
                        {
                            dLine = row.Fitn;
                            if (dLine > dMaxCredit)
                                dLine = dMaxCredit;
                            TP_D462.L31 += dLine;
                            expenses += dLine;
                        }
                        if (!row.IsArtNull())
                        {
                            dLine = row.Art;
                            if (dLine > dMaxCredit)
                                dLine = dMaxCredit;
                            TP_D462.L32 += dLine;
                            expenses += dLine;
                        }
                        if (expenses <= dMaxCredit)
                        {
                            dChildAct += expenses;
                        }
                        else
                        {
                            dChildAct += dMaxCredit;
                        }
                    }
                }
            }
            // The claim ceiling is 20% of the capped total, computed through DolMultiplyQC; for
            // example, dChildAct 1000 gives 200.
            double dMaxClaim = DolMultiplyQC(dChildAct, 0.2);
            if (engMgr.IsLinkedReturns)
            {
                // With linked returns, the spouse's own L25, read from the first TP_D462 row of
                // the spouse data, is taken off this ceiling, so whatever the spouse claims
                // reduces what this return may claim.
                TaxQCDataRep.TP_D462Row spouseDataRow = (TaxQCDataRep.TP_D462Row)_spDataRep.TP_D462.Rows[0]; // Spouse table
                dMaxClaim = Sub(dMaxClaim, spouseDataRow.L25);
            }
            // When the user has not ticked L25_1, L25 is set to the ceiling, or to 0 if
            // ineligible. A ticked L25_1 keeps the user's value, which is still capped just below.
            if (!IsChecked(TP_D462, "L25_1")) // Not checked by user
            {
                if (!bEligible)
                    dMaxClaim = 0;
                // In-memory DB notification is switched on only around the L25 write and then
                // restored to its earlier value. The write is skipped when L25 already equals the
                // target, so an unchanged value is not written again.
                bool prev = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if(!DblEqual(TP_D462.L25, dMaxClaim))
                    TP_D462.L25 = dMaxClaim;
                engMgr.EnableInMemDbNotification = prev;
            }
            // This cap applies to a user-entered L25 as well; a value below the ceiling, including
            // a negative one, is kept.
            if (TP_D462.L25 > dMaxClaim)
                TP_D462.L25 = dMaxClaim;
            // With no claim, both activity lines are cleared and the method ends before the
            // division below.
            if(Zero(TP_D462.L25))
            {
                TP_D462.L31 = 0;
                TP_D462.L32 = 0;
                return;
            }
            // Splits L25 between the two activity lines in proportion to their sums. Example: L31
            // 300, L32 100 and L25 80 give dTotal 400, so L31 = 80 × 0.75 = 60 and L32 = 80 × 0.25
            // = 20.
            double dTotal = TP_D462.L31 + TP_D462.L32;
            TP_D462.L31 = DolMultiplyQC(TP_D462.L25, TP_D462.L31 / dTotal);
            TP_D462.L32 = DolMultiplyQC(TP_D462.L25, TP_D462.L32 / dTotal);
        }
        private void ProcessWC466()
        {
            TaxQCDataRep.TP_JRow taxRow = (TaxQCDataRep.TP_JRow)_qcDataRep.TP_J.Rows[0];
            TP_GR.L466_1 = this.GetMultiValue(_qcDataRep.RL19, "LineE");
            TP_GR.L466_2 = DolMultiplyQC(taxRow.Line89, 0.08333333333333333);
            TP_GR.L466_3 = Sub(TP_GR.L466_1, TP_GR.L466_2);
            // TP_J Line10 is preferred; only when it is zero does Line31_1 supply the base for
            // L466_6.
            TP_GR.L466_5 = taxRow.Line10;
            if (Zero(TP_GR.L466_5))
                TP_GR.L466_5 = taxRow.Line31_1;
            TP_GR.L466_6 = DolMultiplyQC(TP_GR.L466_5, 0.34);
            // L466_7 and L466_23 both copy L466_2, so the same Line89 share is subtracted in both
            // halves of the chain.
            TP_GR.L466_7 = TP_GR.L466_2;
            TP_GR.L466_8 = Sub(TP_GR.L466_6, TP_GR.L466_7);
            TP_GR.L466_9 = Sub(TP_GR.L466_3, TP_GR.L466_8);
            TP_GR.L466_15 = DolMultiplyQC(TP_GR.L466_9, TP_GR.L466_10);
            TP_GR.L466_20 = TP_GR.L466_3;
            TP_GR.L466_22 = DolMultiplyQC(TP_GR.L466_21, 0.34);
            TP_GR.L466_23 = TP_GR.L466_2;
            TP_GR.L466_24 = Sub(TP_GR.L466_22, TP_GR.L466_23);
            TP_GR.L466_25 = Sub(TP_GR.L466_20, TP_GR.L466_24);
            TP_GR.L466_27 = DolMultiplyQC(TP_GR.L466_25, TP_GR.L466_26);
            TP_GR.L466_28 = TP_GR.L466_15;
            TP_GR.L466_29 = TP_GR.L466_27;
            TP_GR.L466_30 = TP_GR.L466_28 + TP_GR.L466_29;
            TP_D.Line466 = TP_GR.L466_30;

        }
        /// <summary>
        /// True on the first dependant with an 8-character dob giving an age of 18 or less (by year
        /// only), no address (null or empty), and a relat value that ValidChild2 accepts. False if
        /// none qualifies or there are no dependants.
        /// </summary>
        private bool HasDependantChild
        {
            get
            {
                foreach (TaxDataRep.DependantRow row in engMgr.DataCache.Dependant.Rows)
                {
                    if (!row.IsdobNull() && row.dob.Length == 8)
                    {
                        int count = Convert.ToInt32(row.dob.Substring(0, 4));
                        if ((TaxEngineManager.TAX_YEAR - count) <= 18)
                        {
                            if (row.IsaddrNull() || row.addr.Length == 0)
                            {
                                if (!row.IsrelatNull() && ValidChild2(row.relat))
                                {
                                    //Dependant age must be 18 or less, without his own address and is relation to the taxpayer
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
        }
        /// <summary>
        /// Resets the TP_P1 columns from index 1 onward, so column 0 keeps its value. Double
        /// columns become 0 and string columns become an empty string. A double Line86_1_2 column
        /// keeps its value, since it fails the first test and is not a string; columns of other
        /// types are left alone.
        /// </summary>
        private void ClearTP1()
        {
            for (int i = 1; i < _qcDataRep.TP_P1.Columns.Count; ++i)
            {
                if (!_qcDataRep.TP_P1.Columns[i].ColumnName.Equals("Line86_1_2") && _qcDataRep.TP_P1.Columns[i].DataType == typeof(double))
                    TP_P1[i] = 0.00;
                else if (_qcDataRep.TP_P1.Columns[i].DataType == typeof(string))
                    TP_P1[i] = "";
            }
        }
        /// <summary>
        /// True only when both Netfile.L5549 and Netfile.L5548 are nonzero; if either is zero, the
        /// answer is false.
        /// </summary>
        public bool RequireLE35
        {
            get
            {
                TaxQCDataRep.LE35Row taxRow = (TaxQCDataRep.LE35Row)_qcDataRep.LE35.Rows[0];
                if (Nzero(Netfile.L5549) && Nzero(Netfile.L5548))
                    return true;
                return false;
            }
        }
        private void ProcessLE35()
        {
            TaxQCDataRep.LE35Row taxRow = (TaxQCDataRep.LE35Row)_qcDataRep.LE35.Rows[0];
            TaxDataRep.RC381Row rc381Row = (TaxDataRep.RC381Row)engMgr.DataCache.RC381.Rows[rowId];

            TaxQCDataRep.TP_LRow TP_L = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];

            taxRow.Line1 = rc381Row.Line1_1;
            taxRow.Line2 = rc381Row.Line1_2;
            taxRow.Line3 = TP_D.Line96_1;
            taxRow.Line5 = TP_D.Line98_1;
            taxRow.Line6 = taxRow.Line3 + taxRow.Line5;
            // Line7 is Line3's share of Line6, truncated to five decimals; the .0001 guard keeps a
            // zero or negative total from being divided. Example: Line3 300 and Line5 100 give
            // Line6 400 and Line7 0.75.
            if (taxRow.Line6 > .0001)
            {
                taxRow.Line7 = Truncate5Decimal(taxRow.Line3 / taxRow.Line6);
            }
            else
            {
                taxRow.Line7 = 0;
            }
            taxRow.Line8 = rc381Row.Line1_14;
            // Line9 and Line14 are plain products, not rounded through DolMultiplyQC, so they can
            // carry more than two decimals into the later subtractions.
            taxRow.Line9 = taxRow.Line7 * taxRow.Line8;
            taxRow.Line10 = taxRow.Line7;
            taxRow.Line13 = Sub(taxRow.Line1, taxRow.Line8);
            taxRow.Line14 = taxRow.Line10 * taxRow.Line13;
            taxRow.Line17 = Sub(taxRow.Line3, taxRow.Line9);
            taxRow.Line18 = taxRow.Line14;
            if (taxRow.Line18 > taxRow.Line17)
                taxRow.Line18 = taxRow.Line17;
            taxRow.Line19 = DolMultiplyQC(taxRow.Line18, 0.0495);
            // SD 4.8 Disposal of charitable gifts with experts opinion 30%+ increment
            if (TP_L.Line27 < 0)
            {
                // A negative TP_L.Line27 is floored at zero for Line21; a positive one is copied
                // as is.
                taxRow.Line21 = 0;
            }
            else
            {
                taxRow.Line21 = TP_L.Line27;
            }
            taxRow.Line22 = TP_L.Line40;	// Gift now and past 5 years
            // Line22_1 is read from the row as entered; this method never sets it.
            taxRow.Line23 = taxRow.Line5 + taxRow.Line21 + taxRow.Line22 + taxRow.Line22_1;
            taxRow.Line24 = rc381Row.Line1_23;
            taxRow.Line26 = Sub(taxRow.Line24, taxRow.Line9);
            taxRow.Line27 = Sub(taxRow.Line23, taxRow.Line26);
            taxRow.Line30 = Sub(taxRow.Line2, taxRow.Line24);
            taxRow.Line32 = Sub(taxRow.Line30, taxRow.Line18);
            taxRow.Line33 = taxRow.Line27;
            if (taxRow.Line33 > taxRow.Line32)
                taxRow.Line33 = taxRow.Line32;
            taxRow.Line34 = DolMultiplyQC(taxRow.Line33, 0.0525);
            taxRow.Line35 = TP_D.Line96;
            taxRow.Line36 = TP_D.Line98;
            taxRow.Line37 = taxRow.Line35 + taxRow.Line36;
            taxRow.Line40 = taxRow.Line19 + taxRow.Line34;
            taxRow.Line41 = Sub(taxRow.Line37,taxRow.Line40);

            // Line452 gets Line41 only when TP_L.Line27 is zero or negative. With a positive
            // Line27 it is zeroed here and may be replaced by the add-back at the end of the
            // method.
            if (!(TP_L.Line27 > 0))
                TP_D.Line452 = taxRow.Line41; // LE35 to FIN120 new field
            else
                TP_D.Line452 = 0;

            taxRow.Line42 = taxRow.Line19;
            if (taxRow.Line42 > taxRow.Line37)
                taxRow.Line42 = taxRow.Line37;
            // Line43 and Line47 scale the two parts of Line37 (Line42, and the remainder in
            // Line46) by different factors; Line48 adds them back together.
            taxRow.Line43 = DolMultiplyQC(taxRow.Line42, 20.2020202020202);
            taxRow.Line46 = Sub(taxRow.Line37 , taxRow.Line42);
            taxRow.Line47 = DolMultiplyQC(taxRow.Line46, 19.047619047619047);
            taxRow.Line48 = taxRow.Line43 + taxRow.Line47;
            taxRow.Line50 = taxRow.Line48 + taxRow.Line24;
            // Line52 is Line50 (Line48 plus RC381 Line1_23) less Line6. Line58 then takes Line52
            // from the gift amounts gathered in Line56.
            taxRow.Line52 = Sub(taxRow.Line50, taxRow.Line6);
            taxRow.Line56 = taxRow.Line21 + taxRow.Line22 + taxRow.Line22_1;
            taxRow.Line58 = Sub(taxRow.Line56, taxRow.Line52);
            taxRow.Line61 = Sub(taxRow.Line30, taxRow.Line48);
            taxRow.Line62 = taxRow.Line58;
            if (taxRow.Line62 > taxRow.Line61)
                taxRow.Line62 = taxRow.Line61;
            taxRow.Line63 = DolMultiplyQC(taxRow.Line62, 0.1065);
            // Line64 is half of Line63; both steps round through DolMultiplyQC.
            taxRow.Line64 = DolMultiplyQC(taxRow.Line63, .5);

            // SD 4.8 add back 30% increment to LE35 63
            if (TP_L.Line27 > 0 && taxRow.Line48 > taxRow.Line30)
            {
                // When Line27 is positive and Line48 exceeds Line30, the excess times 0.1065, then
                // halved, overwrites Line452 in place of the zero set above. Example: Line48 1000
                // and Line30 800 give 200, then 21.30, then 10.65.
                double tmpval = Sub(taxRow.Line48,taxRow.Line30);
                tmpval = DolMultiplyQC(tmpval, 0.1065);
                tmpval = DolMultiplyQC(tmpval, .5);
                TP_D.Line452 = tmpval;            
            }

            // Schedule 8 is refreshed only when LE35 is the table being processed, not when
            // ProcessLE35 is reached while another table is processed.
            if (ProcessingTableName.Equals("LE35"))
            {
                ProcessSchedule8();
            }
        }
        /// <summary>
        /// Rounds val1 to cents, multiplies, subtracts 0.001 and rounds away from zero, so an exact
        /// half cent goes down instead of up. For example, 1.00 × 0.125 = 0.125 becomes 0.124 and
        /// then 0.12, where plain rounding gives 0.13. Negative products move away from zero, so
        /// -0.125 becomes -0.13.
        /// </summary>
        private double DolMultiplyQCQC(double val1, double val2)
        {
            return Math.Round(Math.Round(val1, 2, MidpointRounding.AwayFromZero) * val2 - 0.001, 2, MidpointRounding.AwayFromZero);
        }

        #region Credits - process from ON 428 update method

        /// <summary>
        /// No-op override: ClaimCredits, and ProcessP479 below, change nothing in this processor
        /// whatever the argument.
        /// </summary>
        public override void ClaimCredits(bool claim)
        {
            return;
        }
        protected override void ProcessP479()
        {
            return;
        }

        #endregion
        /// <summary>
        /// SDBAS 5 - Loss Carryover and Special Amounts
        /// </summary>
        private void ProcessTP_1_R()
        {
            TaxQCDataRep.TP_1_R_2Row TP_1_R_2row = (TaxQCDataRep.TP_1_R_2Row)_qcDataRep.TP_1_R_2.Rows[0];
            // Each TP_1_R_2 row's Total becomes OldAmt plus or minus Delta, according to AddMinus;
            // a null or any other AddMinus value leaves Total as it was.
            foreach (TaxQCDataRep.TP_1_R_2Row row in _qcDataRep.TP_1_R_2.Rows)
            {
                if (row != null)
                {
                    if (!row.IsAddMinusNull() && row.AddMinus.Equals("+"))
                    {
                        row.Total = row.OldAmt + row.Delta;
                    }
                    else if (!row.IsAddMinusNull() && row.AddMinus.Equals("-"))
                    {
                        row.Total = row.OldAmt - row.Delta;
                    }
                }
            }
        }
        /// <summary>
        /// The one-argument overload always throws ApplicationException; callers must use the
        /// overload that takes a column and row.
        /// </summary>
        public override bool HandleProvincialTax(string tableName)
        {
            throw new System.ApplicationException("Not supported by Quebec");
        }
        /// <summary>
        /// Dispatcher for a change to tableName and colName. Slip handlers run first for specific
        /// tables; then the first matching branch recomputes and returns true. False means this
        /// processor does not react to the table.
        /// </summary>
        public override bool HandleProvincialTax(string tableName, string colName, int rownumb)
        {
            // _incomeTables is built on the first call only. StringCollection.Contains matches
            // names exactly and case-sensitively, and any column change in a listed table triggers
            // a ProcessP428 recompute.
            if (_incomeTables == null)// income effecting tables
            {
                _incomeTables = new StringCollection();
                _incomeTables.Add("TP_GR");
                _incomeTables.Add("TP_D");	//TP64
                _incomeTables.Add("TP_T");
                _incomeTables.Add("TP_M");
                _incomeTables.Add("TP_B");
                _incomeTables.Add("TP_C");	//776
                _incomeTables.Add("TP_G");
                _incomeTables.Add("TP_E");
                _incomeTables.Add("TP_F");
                _incomeTables.Add("TP_J");
                _incomeTables.Add("TP_H");
                _incomeTables.Add("TP_K");	//724 federal table
                _incomeTables.Add("TP_L");	//FIN103
                _incomeTables.Add("TP_I");
                _incomeTables.Add("TP_N");	//FIn651 forest credit
                _incomeTables.Add("TP_O");
                _incomeTables.Add("LE35");	//LE35
                _incomeTables.Add("TP_P");
                _incomeTables.Add("TP_P1");	//'DELP taxable
                _incomeTables.Add("TP_Q");	//TSD/TP428
                _incomeTables.Add("TP_R");	//'SRR
                _incomeTables.Add("TP_S");	//'SRZ
                _incomeTables.Add("TP_V");	//'SDF sales tax
                _incomeTables.Add("RL1");
                _incomeTables.Add("RL2");
                _incomeTables.Add("RL3");
                _incomeTables.Add("RL4");	//'prior year from PTR15
                _incomeTables.Add("RL5");
                _incomeTables.Add("RL6");
                _incomeTables.Add("RL7");
                _incomeTables.Add("RL8");
                _incomeTables.Add("RL16");
                _incomeTables.Add("RL10");	//'prior from PTR13
                _incomeTables.Add("RL18");	//'prior from RL19PenQC marital
                _incomeTables.Add("RL19");	//'prior from MaritalPen last year
                _incomeTables.Add("RL22");
                _incomeTables.Add("RL25");
                _incomeTables.Add("RL26");
                _incomeTables.Add("TPZ1029MD5");
                _incomeTables.Add("TP1029_BF");	//note this table is edited in TPSchedBF
                _incomeTables.Add("TP_A_A");	//'SA - foster kid
                _incomeTables.Add("TP_A_B");	//'SA - independent tax filer adult
                _incomeTables.Add("TP_A_C");	//'SA - adult dependant
                _incomeTables.Add("TP_A_D");
                _incomeTables.Add("TP_D148");
                _incomeTables.Add("TP_D154");
                _incomeTables.Add("TP_D250");
                _incomeTables.Add("TP_D246");
                _incomeTables.Add("TP_D297");
                _incomeTables.Add("TP_D462");
                _incomeTables.Add("TP1029_8_36");
                _incomeTables.Add("TP1029_8_66_2");
                _incomeTables.Add("TP232_1");
                _incomeTables.Add("TP59");
                _incomeTables.Add("TP78");
                _incomeTables.Add("TP78_4");
                _incomeTables.Add("TP75_2");
                _incomeTables.Add("TP772");
                _incomeTables.Add("TP776_42");
                _incomeTables.Add("TP726_7");
                _incomeTables.Add("TP350_1");
                _incomeTables.Add("TP1129");
                _incomeTables.Add("TP965_55");
                _incomeTables.Add("TP965_32");
                _incomeTables.Add("TP767_7");
                _incomeTables.Add("VD358");
                _incomeTables.Add("LM53");	
                _incomeTables.Add("TP776_1_ND");	
                _incomeTables.Add("TP752_0_0_6");
                _incomeTables.Add("TP1029_LR");
                _incomeTables.Add("TP1029_LR1");
                _incomeTables.Add("TP1029_TM");

            }
            // Slip handlers: RL2, RL3, RL5 and RL16 react only to the Unlnk column, and RL1 to any
            // column. These calls do not return, so the table still reaches the income-table check
            // below.
            if (tableName.Equals("RL2") && colName.Equals("Unlnk"))//'SDAQ
            {
                this.HandleRL2Update();
            }
            if (tableName.Equals("RL3") && colName.Equals("Unlnk"))
            {
                this.HandleT5Change();
            }
            if (tableName.Equals("RL5") && colName.Equals("Unlnk"))
            {
                this.HandleT5007Change();
            }
            if (tableName.Equals("RL16") && colName.Equals("Unlnk"))
            {
                this.HandleT3Change();
            }
            if (tableName.Equals("RL1"))// reversal only
            {
                this.HandleRL1Change();
            }
            // runOnceTP_Q guards against re-entry: it is set before ProcessP428 and the spouse's
            // TP_Q refresh, so a call that comes back in for TP_Q while the flag is set skips this
            // block.
            if (!this.runOnceTP_Q && tableName.Equals("TP_Q"))
            {
                this.runOnceTP_Q = true;
                this.ProcessP428();
                if (engMgr.IsLinkedReturns)
                {
                    engMgr.SpouseEngineMgr.RefreshTable("TP_Q");
                }
            }
            // The flag is cleared on every call after the block. Because TP_Q is also in
            // _incomeTables, a TP_Q change then reaches the ProcessP428 call below as well.
            this.runOnceTP_Q = false;
            if (_incomeTables.Contains(tableName))
            {
                this.ProcessP428();
                return true;
            }

            // Prefix matches come after the exact list. TP80P tables fetch the "T2124P1" processor
            // for rownumb and run its local processing when it is a TP80Processor; ProcessP428
            // then runs whether or not the processor was found.
            if (tableName.StartsWith("TP80P"))// TP80
            {
                TP80Processor proc = engMgr.GetProcessor("T2124P1", rownumb) as TP80Processor;
                if (proc != null)
                {
                    proc.LocalProcessForm();
                }
                this.ProcessP428();
                return true;
            }
            if (tableName.StartsWith("TP_SD"))// ContribRegis
            {
                // TP_SD tables run only ProcessSD, without ProcessP428.
                ProcessSD();
                return true;
            }
            if (tableName.StartsWith("TP348"))// 'Ministry of education
            {
                // TP348 tables run ProcessTP348 before ProcessP428, so the recompute sees its
                // results.
                ProcessTP348();
                ProcessP428();
                return true;
            }
            if (tableName.Equals("TP_1_R_2"))
            {
                // TP_1_R_2 only updates its own row totals, with no ProcessP428 recompute.
                ProcessTP_1_R();
                return true;
            }
            return false;
        }
        /// <summary>
        /// After loading, each listed slip handler runs once in this order. This includes the T4A,
        /// T4E, T4PS, T5008 and T5013 handlers, which HandleProvincialTax never calls;
        /// HandleRL1Change is not run here.
        /// </summary>
        protected override void OnEndLoading()
        {
            this.HandleRL2Update();
            this.HandleT4AChange();
            this.HandleT4EChange();
            this.HandleT4PSChange();
            this.HandleT5Change();
            this.HandleT3Change();
            this.HandleT5007Change();
            this.HandleT5008Change();
            this.HandleT5013Change();
        }
        /// <summary>
        /// Getter with side effects: before answering, it copies each TP_A_C row's Fname and Lname
        /// into two fields each. The first 10 characters go to L31_1 or L32_1 and up to 4 more to
        /// L31_2 or L32_2; anything past 14 characters is dropped. A 17-character first name puts
        /// 10 characters in L31_1 and 4 in L31_2, and loses 3.
        /// </summary>
        public bool RequireSA
        {
            get
            {
                foreach (TaxQCDataRep.TP_A_CRow tp_A_CRow in this._qcDataRep.TP_A_C.Rows)
                {
                    // A null Fname blanks only L31_1, so L31_2 keeps whatever it held; the same
                    // holds for a null Lname and L32_2.
                    if (tp_A_CRow.IsFnameNull())
                    {
                        tp_A_CRow.L31_1 = "";
                    }
                    else
                    {
                        string fname = tp_A_CRow.Fname;
                        if (fname.Length <= 10)
                        {
                            tp_A_CRow.L31_1 = fname;
                            tp_A_CRow.L31_2 = "";
                        }
                        else
                        {
                            int extraLength = fname.Length - 10;
                            if (extraLength > 4)
                            {
                                extraLength = 4;
                            }
                            tp_A_CRow.L31_1 = fname.Substring(0, 10);
                            tp_A_CRow.L31_2 = fname.Substring(10, extraLength);
                        }
                    }
                    if (tp_A_CRow.IsLnameNull())
                    {
                        tp_A_CRow.L32_1 = "";
                    }
                    else
                    {
                        string lname = tp_A_CRow.Lname;
                        if (lname.Length <= 10)
                        {
                            tp_A_CRow.L32_1 = lname;
                            tp_A_CRow.L32_2 = "";
                        }
                        else
                        {
                            int extraLength2 = lname.Length - 10;
                            if (extraLength2 > 4)
                            {
                                extraLength2 = 4;
                            }
                            tp_A_CRow.L32_1 = lname.Substring(0, 10);
                            tp_A_CRow.L32_2 = lname.Substring(10, extraLength2);
                        }
                    }
                }
                // The answer reads the four totals ProcessSA writes, so it reflects the last
                // ProcessSA run.
                return this.Nzero(this.TP_D.L367_22) || this.Nzero(this.TP_D.L367_29) || this.Nzero(this.TP_D.L367_56) || this.Nzero(this.TP_D.Line398_1);
            }
        }
        /// <summary>
        /// Recomputes Schedule A parts A to D from their row tables and writes the totals L367_22,
        /// L367_29 (with the count L448_2), L367_56 and Line398_1 to TP_D. Each total is reset
        /// before its loop, so repeated runs do not accumulate.
        /// </summary>
        private void ProcessSA()
        {
            this.TP_D.L367_22 = 0.0;
            foreach (TaxQCDataRep.TP_A_ARow tp_A_ARow in this._qcDataRep.TP_A_A.Rows)
            {
                // Line7 is capped at Line_A7_Max on the row itself before eligibility is checked,
                // so even an ineligible row keeps the capped value.
                if (tp_A_ARow.Line7 > QuebecTaxProcessor.Line_A7_Max)
                {
                    tp_A_ARow.Line7 = QuebecTaxProcessor.Line_A7_Max;
                }
                // Age stays -1 when Dob is null, is not 8 characters, or its first four characters
                // don't parse; -1 counts as ineligible. Age uses the year only.
                int age = -1;
                if (!tp_A_ARow.IsDobNull() && tp_A_ARow.Dob.Length == 8)
                {
                    int birthYear = 0;
                    if (int.TryParse(tp_A_ARow.Dob.Substring(0, 4), out birthYear))
                    {
                        age = TaxEngineManager.TAX_YEAR - birthYear;
                    }
                }
                // Part A rows need both names and an age of 18 or less; other rows have their
                // computed lines zeroed and add nothing.
                if (tp_A_ARow.IsFnameNull() || string.IsNullOrEmpty(tp_A_ARow.Fname) || tp_A_ARow.IsLnameNull() || string.IsNullOrEmpty(tp_A_ARow.Lname) || age == -1 || age > 18)
                {
                    tp_A_ARow.Line14 = 0.0;
                    tp_A_ARow.Line18 = 0.0;
                    tp_A_ARow.Line20 = 0.0;
                    tp_A_ARow.Line21 = 0.0;
                }
                else
                {
                    // Example: Line7 1000, Line10 500, Line12 0 and Line16 100 give Line14 500,
                    // Line18 400, Line20 320 (80%) and Line21 680, which is added to L367_22.
                    tp_A_ARow.Line14 = tp_A_ARow.Line10 + tp_A_ARow.Line12;
                    tp_A_ARow.Line18 = this.Sub(tp_A_ARow.Line14, tp_A_ARow.Line16);
                    tp_A_ARow.Line20 = this.DolMultiply(tp_A_ARow.Line18, 0.8);
                    tp_A_ARow.Line21 = this.Sub(tp_A_ARow.Line7, tp_A_ARow.Line20);
                    this.TP_D.L367_22 += tp_A_ARow.Line21;
                }
            }
            this.TP_D.L367_29 = 0.0;
            this.TP_D.L448_2 = 0;
            foreach (TaxQCDataRep.TP_A_BRow tp_A_BRow in this._qcDataRep.TP_A_B.Rows)
            {
                int adultAge = -1;
                if (!tp_A_BRow.IsDobNull() && tp_A_BRow.Dob.Length == 8)
                {
                    int adultBirthYear = 0;
                    if (int.TryParse(tp_A_BRow.Dob.Substring(0, 4), out adultBirthYear))
                    {
                        adultAge = TaxEngineManager.TAX_YEAR - adultBirthYear;
                    }
                }
                // Part B counts adults aged 18 or more with both names. Their Line28 is summed,
                // and L448_2 counts only the rows whose Line28 is nonzero.
                if (!tp_A_BRow.IsFnameNull() && !string.IsNullOrEmpty(tp_A_BRow.Fname) && !tp_A_BRow.IsLnameNull() && !string.IsNullOrEmpty(tp_A_BRow.Lname) && adultAge != -1 && adultAge >= 18)
                {
                    this.TP_D.L367_29 += tp_A_BRow.Line28;
                    if (this.Nzero(tp_A_BRow.Line28))
                    {
                        this.TP_D.L448_2++;
                    }
                }
            }
            this.TP_D.L367_56 = 0.0;
            foreach (TaxQCDataRep.TP_A_CRow tp_A_CRow in this._qcDataRep.TP_A_C.Rows)
            {
                // Line37 is set on every Part C row, eligible or not, as Line_C37_Max scaled by
                // ProrateFactor.
                tp_A_CRow.Line37 = this.DolMultiply(QuebecTaxProcessor.Line_C37_Max, this.ProrateFactor);
                int dependantAge = -1;
                if (!tp_A_CRow.IsDobNull() && tp_A_CRow.Dob.Length == 8)
                {
                    int dependantBirthYear = 0;
                    if (int.TryParse(tp_A_CRow.Dob.Substring(0, 4), out dependantBirthYear))
                    {
                        dependantAge = TaxEngineManager.TAX_YEAR - dependantBirthYear;
                    }
                }
                // Part C dependants need both names, a parsable Dob and an age of 18 or more;
                // other rows are zeroed.
                if (tp_A_CRow.IsFnameNull() || string.IsNullOrEmpty(tp_A_CRow.Fname) || tp_A_CRow.IsLnameNull() || string.IsNullOrEmpty(tp_A_CRow.Lname) || dependantAge == -1 || dependantAge < 18)
                {
                    tp_A_CRow.Line41 = 0.0;
                    tp_A_CRow.Line46 = 0.0;
                    tp_A_CRow.Line50 = 0.0;
                    tp_A_CRow.Line52 = 0.0;
                    tp_A_CRow.Line54 = 0.0;
                }
                else
                {
                    // Only when some Part B row had a nonzero Line28: a Part C person whose first
                    // and last names exactly match (case-sensitive) any named Part B row is zeroed
                    // and skipped. The match does not require that Part B row's own Line28 to be
                    // nonzero, and Line40 keeps its prior value on skipped rows.
                    if (this.TP_D.L448_2 != 0)
                    {
                        bool alreadyClaimed = false;
                        foreach (TaxQCDataRep.TP_A_BRow tp_A_BRow2 in this._qcDataRep.TP_A_B.Rows)
                        {
                            if (!tp_A_BRow2.IsFnameNull() && !string.IsNullOrEmpty(tp_A_BRow2.Fname) && !tp_A_BRow2.IsLnameNull() && !string.IsNullOrEmpty(tp_A_BRow2.Lname) && tp_A_CRow.Fname.Equals(tp_A_BRow2.Fname) && tp_A_CRow.Lname.Equals(tp_A_BRow2.Lname))
                            {
                                tp_A_CRow.Line41 = 0.0;
                                tp_A_CRow.Line46 = 0.0;
                                tp_A_CRow.Line50 = 0.0;
                                tp_A_CRow.Line52 = 0.0;
                                tp_A_CRow.Line54 = 0.0;
                                alreadyClaimed = true;
                                break;
                            }
                        }
                        if (alreadyClaimed)
                        {
                            continue;
                        }
                    }
                    tp_A_CRow.Line40 = 0.0;
                    // For a dependant who is 18 by year, Line40 is the birth month (characters 5
                    // and 6 of Dob) times Line_C40; March gives 3 × Line_C40. An unparsable month
                    // leaves Line40 at 0.
                    if (dependantAge == 18)
                    {
                        int birthMonth = 0;
                        if (int.TryParse(tp_A_CRow.Dob.Substring(4, 2), out birthMonth))
                        {
                            tp_A_CRow.Line40 = birthMonth * QuebecTaxProcessor.Line_C40;
                        }
                    }
                    // Line41 is Line37 less Line40. Line54 is Line41 less 80% of the net of Line42
                    // plus Line44 minus Line48, and only Line54 feeds L367_56.
                    tp_A_CRow.Line41 = this.Sub(tp_A_CRow.Line37, tp_A_CRow.Line40);
                    tp_A_CRow.Line46 = tp_A_CRow.Line42 + tp_A_CRow.Line44;
                    tp_A_CRow.Line50 = this.Sub(tp_A_CRow.Line46, tp_A_CRow.Line48);
                    tp_A_CRow.Line52 = this.DolMultiply(tp_A_CRow.Line50, 0.8);
                    tp_A_CRow.Line54 = this.Sub(tp_A_CRow.Line41, tp_A_CRow.Line52);
                    this.TP_D.L367_56 += tp_A_CRow.Line54;
                }
            }
            this.TP_D.Line398_1 = 0.0;
            // Part D sums Line65 over rows that have both names; age is not checked here.
            foreach (TaxQCDataRep.TP_A_DRow tp_A_DRow in this._qcDataRep.TP_A_D.Rows)
            {
                if (!tp_A_DRow.IsFnameNull() && !string.IsNullOrEmpty(tp_A_DRow.Fname) && !tp_A_DRow.IsLnameNull() && !string.IsNullOrEmpty(tp_A_DRow.Lname))
                {
                    this.TP_D.Line398_1 += tp_A_DRow.Line65;
                }
            }
        }
        #region SB

        /// <summary>
        /// Determines whether SB is required to be filled
        /// </summary>
        public bool RequireSB
        {
            // Reads only TP_B and TP_D values and changes nothing; true as soon as any of the six
            // lines is nonzero.
            get
            {
                return Nzero(TP_B.Line33) || Nzero(TP_B.Line36) || Nzero(TP_B.Line22) || Nzero(TP_B.Line50) || Nzero(TP_D.Line361) || Nzero(TP_D.Line381);
            }
        }
        #endregion

    }
}
