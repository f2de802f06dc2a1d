/*
 * Computes several Quebec worksheets from the first row of each form table in _qcDataRep and posts
 * their results into summary rows (TP_D207, TP_D154, TP_D, TP_E). Each Process method reads one
 * form row, derives its lines with Sub, DolMultiply, caps and ratios, and writes the final figure
 * to a summary line that a Require property or another form reads later. Several Require
 * properties read summary lines that a Process method here writes, so their answer reflects the
 * last processing run. Some getters change data as they are read: RequireTP75_2 builds TQS, and
 * RequireSD fills or clears the dependant's identity fields. FixSDIdSectionForXml and
 * ResetSDIdSection act as a pair around XML output.
 */
using System;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine 
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        private void ProcessTP78_4()
        {
            // Processing Rule
            TaxQCDataRep.TP78_4Row TP78_L4 = _qcDataRep.TP78_4.Rows[0] as TaxQCDataRep.TP78_4Row;
            // Every form here keeps its data in row 0 of its table; this summary row receives the
            // capped result at the end.
            TaxQCDataRep.TP_D207Row TP_D_01 = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;

            // Line4 is the ceiling applied to Line12 at the end of the method.
            TP78_L4.Line4 = TP78_L4.Line1 + TP78_L4.Line2;

            // One check box governs all three rows: when checked, the user's own L8_x_9 amounts
            // are kept but capped at 20%; when unchecked, they are overwritten with the full 20%.
            bool IsL9Over = IsChecked(TP78_L4, "L9Over");
            //Equivalent School Board
            TP78_L4.L8_1_5 = Sub(TP78_L4.L8_1_2 + TP78_L4.L8_1_3, TP78_L4.L8_1_4);
            if (TP78_L4.L8_1_3 > TP78_L4.L8_1_4)
            {
                TP78_L4.L8_1_6 = Sub(TP78_L4.L8_1_3, TP78_L4.L8_1_4) * 0.5;
            }
            else
            {
                TP78_L4.L8_1_6 = 0;
            }
            TP78_L4.L8_1_7 = Sub(TP78_L4.L8_1_5, TP78_L4.L8_1_6);
            if (IsL9Over)
            {
                // With L8_1_7 at 5000 the cap is 1000, so a user entry of 1200 drops to 1000 while
                // 800 is kept.
                if (TP78_L4.L8_1_9 > TP78_L4.L8_1_7 * 0.20)
                {
                    TP78_L4.L8_1_9 = TP78_L4.L8_1_7 * 0.20;
                }
            }
            else
            {
                TP78_L4.L8_1_9 = TP78_L4.L8_1_7 * 0.20;
            };

            TP78_L4.L8_1_10 = Sub(TP78_L4.L8_1_5, TP78_L4.L8_1_9);

            //Regular School Board
            TP78_L4.L8_2_5 = Sub(TP78_L4.L8_2_2 + TP78_L4.L8_2_3, TP78_L4.L8_2_4);
            // Same steps as the equivalent-board block above, applied to the regular-board row.
            if (TP78_L4.L8_2_3 > TP78_L4.L8_2_4)
            {
                TP78_L4.L8_2_6 = Sub(TP78_L4.L8_2_3, TP78_L4.L8_2_4) * 0.5;
            }
            else
            {
                TP78_L4.L8_2_6 = 0;
            }
            TP78_L4.L8_2_7 = Sub(TP78_L4.L8_2_5, TP78_L4.L8_2_6);
            if (IsL9Over)
            {
                if (TP78_L4.L8_2_9 > TP78_L4.L8_2_7 * 0.20)
                {
                    TP78_L4.L8_2_9 = TP78_L4.L8_2_7 * 0.20;
                }
            }
            else
            {
                TP78_L4.L8_2_9 = TP78_L4.L8_2_7 * 0.20;
            }
            TP78_L4.L8_2_10 = Sub(TP78_L4.L8_2_5, TP78_L4.L8_2_9);


            //Other School Boards
            TP78_L4.L8_3_5 = Sub(TP78_L4.L8_3_2 + TP78_L4.L8_3_3, TP78_L4.L8_3_4);
            // Same steps again for the other-boards row.
            if (TP78_L4.L8_3_3 > TP78_L4.L8_3_4)
            {
                TP78_L4.L8_3_6 = Sub(TP78_L4.L8_3_3, TP78_L4.L8_3_4) * 0.5;
            }
            else
            {
                TP78_L4.L8_3_6 = 0;
            }
            TP78_L4.L8_3_7 = Sub(TP78_L4.L8_3_5, TP78_L4.L8_3_6);
            if (IsL9Over)
            {
                if (TP78_L4.L8_3_9 > TP78_L4.L8_3_7 * 0.20)
                {
                    TP78_L4.L8_3_9 = TP78_L4.L8_3_7 * 0.20;
                }
            }
            else
            {
                TP78_L4.L8_3_9 = TP78_L4.L8_3_7 * 0.20;
            }

            TP78_L4.L8_3_10 = Sub(TP78_L4.L8_3_5, TP78_L4.L8_3_9);


            TP78_L4.Line8 = TP78_L4.L8_1_9 + TP78_L4.L8_2_9 + TP78_L4.L8_3_9;
            TP78_L4.Line9 = TP78_L4.Line5 + TP78_L4.Line6 + TP78_L4.Line7 + TP78_L4.Line8;
            TP78_L4.Line11 = Sub(TP78_L4.Line9, TP78_L4.Line10);
            TP78_L4.Line12 = TP78_L4.Line11;
            // Line12 is the lesser of Line11 and Line4; for example Line4 3000 and Line11 3500
            // give 3000.
            if (TP78_L4.Line12 > TP78_L4.Line4)
            {
                TP78_L4.Line12 = TP78_L4.Line4;
            }
            TP_D_01.Line3 = TP78_L4.Line12;
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP75_2
        {
            // True when Nzero holds for TP_D207 Line6 or TP_D154 Line13, the latter written by
            // ProcessTP75_2.
            get 
            {
                TaxQCDataRep.TP_D207Row TP_D_01 = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
                TaxQCDataRep.TP_D154Row TP_D_54 = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;
                TaxQCDataRep.TP75_2Row TP75_L2 = _qcDataRep.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
                // TQS is built only when the form is required and both Id parts are present and
                // non-empty; otherwise its current value stays. With Id1 "A" and Id2 "B" it
                // becomes "ATQB".
                bool processing = Nzero(TP_D_01.Line6) || Nzero(TP_D_54.Line13);
                // Special processing rule: fill TQS
                if (processing && !TP75_L2.IsId1Null() && !TP75_L2.IsId2Null() &&
                    TP75_L2.Id1.Length > 0 && TP75_L2.Id2.Length > 0)
                {
                    TP75_L2.TQS = TP75_L2.Id1 + "TQ" + TP75_L2.Id2;
                }
                return processing;

            }
        }
        /// <summary>
        /// Works in three stages: caps Line6 and posts it to TP_D207 Line6_1, computes Line33 and
        /// posts it to Line6_2, then prorates Line41 to get Line42 and posts Line44 to TP_D154
        /// Line13.
        /// </summary>
        private void ProcessTP75_2() 
        {
            TaxQCDataRep.TP75_2Row TP75_L2 = _qcDataRep.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
            TaxQCDataRep.TP_D207Row TP_D_01 = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            TaxQCDataRep.TP_D154Row TP_D_54 = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;

            // The combined address and the Q23 text are refreshed only while this table itself is
            // being processed.
            if (ProcessingTableName.Equals("TP75_2"))
            {
                // addr
                if (!TP75_L2.IsAddrNull())
                    TP75_L2.Addr1 = TP75_L2.Addr + (!TP75_L2.IsPcNull() ? " " + TP75_L2.Pc : "");
                // Q23 becomes "Yes" when Q23c has any text, and is cleared otherwise.
                if (!TP75_L2.IsQ23cNull() && TP75_L2.Q23c.Length != 0)
                {
                    TP75_L2.Q23 = "Yes";
                }
                else
                {
                    TP75_L2.Q23 = "";
                }
            }

            // Line4 is reset to this fixed amount on every run, so any stored value is replaced.
            TP75_L2.Line4 = 1140;
            TP75_L2.Line20 = TP_D.Line275;

            // Line3 is the lesser of Line1 and Line2.
            TP75_L2.Line3 = TP75_L2.Line1;
            if (TP75_L2.Line3 > TP75_L2.Line2)
            {
                TP75_L2.Line3 = TP75_L2.Line2;
            }

            // With Line3 at 2000, Line5 is 860 and Line6 is then capped at 500.
            TP75_L2.Line5 = Sub(TP75_L2.Line3, TP75_L2.Line4);
            TP75_L2.Line6 = TP75_L2.Line5;
            if (TP75_L2.Line6 > 500)
            {
                TP75_L2.Line6 = 500;
            }
            TP_D_01.Line6_1 = TP75_L2.Line6;

            // Line29 is 5% of Line22 but never less than 1640; Line22 of 40000 gives 2000, while
            // 20000 gives 1000, which is raised to 1640.
            TP75_L2.Line24 = TP75_L2.Line22 * 0.05;
            TP75_L2.Line29 = TP75_L2.Line24;
            if (TP75_L2.Line29 < 1640)
            {
                TP75_L2.Line29 = 1640;
            }
            TP75_L2.Line30 = Sub(TP75_L2.Line21, TP75_L2.Line29);
            TP75_L2.Line32 = TP75_L2.Line30 + TP75_L2.Line31;
            // These two display lines mirror Line20 and Line29 only when Line32 is non-zero, and
            // are 0 otherwise.
            TP75_L2.Line20_1 = Nzero(TP75_L2.Line32) ? TP75_L2.Line20 : 0;
            TP75_L2.Line29_1 = Nzero(TP75_L2.Line32) ? TP75_L2.Line29 : 0;
            // When L33_1 is checked the user's Line33 is kept; in both cases it is then capped at
            // Line20.
            if (!IsChecked(TP75_L2, "L33_1"))
            {
                TP75_L2.Line33 = TP75_L2.Line32;
            }
            if (TP75_L2.Line33 > TP75_L2.Line20)
            {
                TP75_L2.Line33 = TP75_L2.Line20;
            }
            TP_D_01.Line6_2 = TP75_L2.Line33;

            TP75_L2.Line34 = Sub(TP75_L2.Line32, TP75_L2.Line33);

            TP75_L2.Line50 = 0;
            TP75_L2.Line51 = 0;
            TP75_L2.Line52 = 0;
            TP75_L2.Line52_1 = 0;
            TP75_L2.Line52_2 = 0;

            // Line41 is prorated by the share that Line6 and/or Line30 take of a base amount;
            // which branch runs depends on which of the two is non-zero.
            if (Nzero(TP75_L2.Line41))
            {
                // Example: Line6 500, Line30 1500, Line1 10000, Line21 8000 give a base of 8000
                // and a share of 2000, so Line41 of 400 becomes 100.
                if (Nzero(TP75_L2.Line6) && Nzero(TP75_L2.Line30))
                {
                    TP75_L2.Line52_1 = TP75_L2.Line6 + TP75_L2.Line30;
                    TP75_L2.Line52_2 = TP75_L2.Line1;
                    if (TP75_L2.Line52_2 > TP75_L2.Line21)
                    {
                        TP75_L2.Line52_2 = TP75_L2.Line21;
                    }
                    // Each divisor must exceed 1 before dividing, which also rules out division by
                    // zero.
                    if (TP75_L2.Line52_2 > 1)
                    {
                        TP75_L2.Line52 = TP75_L2.Line41 * TP75_L2.Line52_1 / TP75_L2.Line52_2;
                        TP75_L2.Line42 = TP75_L2.Line52;
                    }
                }
                else if (Nzero(TP75_L2.Line6) && TP75_L2.Line1 > 1)
                {
                    TP75_L2.Line50 = TP75_L2.Line41 * TP75_L2.Line6 / TP75_L2.Line1;
                    TP75_L2.Line42 = TP75_L2.Line50;
                }
                else if (Nzero(TP75_L2.Line30) && TP75_L2.Line21 > 1)
                {
                    TP75_L2.Line51 = TP75_L2.Line41 * TP75_L2.Line30 / TP75_L2.Line21;
                    TP75_L2.Line42 = TP75_L2.Line51;
                }
            }

            // Line43 is the part of Line41 left after Line42, and Line44 takes it away from
            // Line40.
            TP75_L2.Line43 = Sub(TP75_L2.Line41, TP75_L2.Line42);
            TP75_L2.Line44 = Sub(TP75_L2.Line40, TP75_L2.Line43);

            TP_D_54.Line13 = TP75_L2.Line44;

        }

        /// <summary>
        /// Adds a localized message for each of Dt, DTo and DFrom whose value has more than one
        /// character but is shorter than four characters or does not start with TAX_YEARST; null
        /// and one-character values are skipped.
        /// </summary>
        private void ErrorTP75_2(StringCollection errors)
        {
            TaxQCDataRep.TP75_2Row TP75_L2 = _qcDataRep.TP75_2.Rows[0] as TaxQCDataRep.TP75_2Row;
            string errorFormat = "TP-75.2: Wrong date format({0}). Please enter the date using a {1}MMDD format";
            // The French message replaces the English one when the form language is French; both
            // take the bad value and the year.
            if(TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH) 
            {            
                errorFormat = "TP-75.2: Format de date incorrect ({0}). S'il vous plaît inscrire la date en utilisant le format {1}MMJJ"; 
            } 

            if (!TP75_L2.IsDtNull() && TP75_L2.Dt.Length > 1 && (TP75_L2.Dt.Length < 4 || !TP75_L2.Dt.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)))
            {
                errors.Add(String.Format(errorFormat, TP75_L2.Dt, TaxEngineManager.TAX_YEARST));
            }
            if (!TP75_L2.IsDToNull() && TP75_L2.DTo.Length > 1 && (TP75_L2.DTo.Length < 4 || !TP75_L2.DTo.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)))
            {
                errors.Add(String.Format(errorFormat, TP75_L2.DTo, TaxEngineManager.TAX_YEARST));
            }
            if (!TP75_L2.IsDFromNull() && TP75_L2.DFrom.Length > 1 && (TP75_L2.DFrom.Length < 4 || !TP75_L2.DFrom.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)))
            {
                errors.Add(String.Format(errorFormat, TP75_L2.DFrom, TaxEngineManager.TAX_YEARST));
            }
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP78
        {
            // True when TP78 Line42, the total that ProcessTP78 writes, is non-zero.
            get { 
                TaxQCDataRep.TP78Row TP78_L = _qcDataRep.TP78.Rows[0] as TaxQCDataRep.TP78Row;
                return Nzero(TP78_L.Line42); 
              }
        }

        /// <summary>
        /// Totals the income lines, computes a ratio from Line27 over Line28, applies it to the
        /// school-board and other amounts, and posts Line42 to TP_D207 Line1.
        /// </summary>
        private void ProcessTP78()
        {
            TaxQCDataRep.TP78Row TP78_L = _qcDataRep.TP78.Rows[0] as TaxQCDataRep.TP78Row;
            TaxQCDataRep.TP_D207Row TP_D_01 = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;
            
            // Processing Rule
            if (ProcessingTableName.Equals("TP78"))
            {
                // Adrs
                if (!TP78_L.IsAdrsNull())
                    TP78_L.Adrs1 = TP78_L.Adrs + (!TP78_L.IsPCNull() ? " " + TP78_L.PC : "");
                if (!TP78_L.IsQ23cNull() && TP78_L.Q23c.Length != 0)
                {
                    TP78_L.Q23 = "Yes";
                }
                else
                {
                    TP78_L.Q23 = "";
                }
            }


            TP78_L.Line6 = TP78_L.Line1 + TP78_L.Line2 + TP78_L.Line3 + TP78_L.Line4 + TP78_L.Line5;
            TP78_L.Line9 = Sub(TP78_L.Line7, TP78_L.Line8);
            TP78_L.Line10 = TP78_L.Line6 + TP78_L.Line9;
            TP78_L.Line12 = Sub(TP78_L.Line10, TP78_L.Line11);
            TP78_L.Line17 = TP78_L.Line14 + TP78_L.Line15 + TP78_L.Line16;
            TP78_L.Line19 = Sub(TP78_L.Line17, TP78_L.Line18);

            double Line29 = 0;
            // With Line28 at zero the ratio stays 0, so no division is attempted.
            if (Nzero(TP78_L.Line28))
            {
                // The ratio is rounded to four decimals first, so 1 over 3 becomes 0.3333 and is
                // stored below as 33.33.
                Line29 = Math.Round(TP78_L.Line27 / TP78_L.Line28, 4, MidpointRounding.AwayFromZero);
            }
            TP78_L.Line29 = Line29 * 100;

            // Same school-board steps as in ProcessTP78_4, but the check box and cap here use 30%
            // instead of 20%.
            bool IsL34_9 = IsChecked(TP78_L, "L34_9");
            //Equivalent School Board
            TP78_L.L34_5_1 = Sub(TP78_L.L34_2_1 + TP78_L.L34_3_1, TP78_L.L34_4_1);
            if (TP78_L.L34_3_1 > TP78_L.L34_4_1)
            {
                TP78_L.L34_6_1 = Sub(TP78_L.L34_3_1, TP78_L.L34_4_1) * 0.5;
            }
            else
            {
                TP78_L.L34_6_1 = 0; 
            }
            TP78_L.L34_7_1 = Sub(TP78_L.L34_5_1, TP78_L.L34_6_1);
            if (IsL34_9)
            {
                // With L34_7_1 at 5000 the cap is 1500.
                if (TP78_L.L34_9_1 > TP78_L.L34_7_1 * 0.30)
                {
                    TP78_L.L34_9_1 = TP78_L.L34_7_1 * 0.30;
                }
            }
            else
            {
                TP78_L.L34_9_1 = TP78_L.L34_7_1 * 0.30;
            }
            TP78_L.L34_10_1 = Sub(TP78_L.L34_5_1, TP78_L.L34_9_1);

            //Regular School Board
            TP78_L.L34_5_2 = Sub(TP78_L.L34_2_2 + TP78_L.L34_3_2, TP78_L.L34_4_2);
            if (TP78_L.L34_3_2 > TP78_L.L34_4_2)
            {
                TP78_L.L34_6_2 = Sub(TP78_L.L34_3_2, TP78_L.L34_4_2) * 0.5;
            }
            else
            {
                TP78_L.L34_6_2 = 0;
            }
            TP78_L.L34_7_2 = Sub(TP78_L.L34_5_2, TP78_L.L34_6_2);
            if (IsL34_9)
            {
                if (TP78_L.L34_9_2 > TP78_L.L34_7_2 * 0.30)
                {
                    TP78_L.L34_9_2 = TP78_L.L34_7_2 * 0.30;
                }
            }
            else
            {
                TP78_L.L34_9_2 = TP78_L.L34_7_2 * 0.30;
            }
            TP78_L.L34_10_2 = Sub(TP78_L.L34_5_2, TP78_L.L34_9_2);


            //Other School Boards
            TP78_L.L34_5_3 = Sub(TP78_L.L34_2_3 + TP78_L.L34_3_3, TP78_L.L34_4_3);
            if (TP78_L.L34_3_3 > TP78_L.L34_4_3)
            {
                TP78_L.L34_6_3 = Sub(TP78_L.L34_3_3, TP78_L.L34_4_3) * 0.5;
            }
            else
            {
                TP78_L.L34_6_3 = 0;
            }
            TP78_L.L34_7_3 = Sub(TP78_L.L34_5_3, TP78_L.L34_6_3);
            if (IsL34_9)
            {
                if (TP78_L.L34_9_3 > TP78_L.L34_7_3 * 0.30)
                {
                    TP78_L.L34_9_3 = TP78_L.L34_7_3 * 0.30;
                }
            }
            else
            {
                TP78_L.L34_9_3 = TP78_L.L34_7_3 * 0.30;
            }

            TP78_L.L34_10_3 = Sub(TP78_L.L34_5_3, TP78_L.L34_9_3);

            TP78_L.Line34 = TP78_L.L34_9_1 + TP78_L.L34_9_2 + TP78_L.L34_9_3;

            TP78_L.Line38 = TP78_L.Line30 + TP78_L.Line31 + TP78_L.Line32 + TP78_L.Line33 + TP78_L.Line34 + TP78_L.Line35 + TP78_L.Line36 + TP78_L.Line37;
            // Uses the local fraction, not the percentage stored in TP78 Line29; Line38 of 10000
            // with a ratio of 0.3333 gives about 3333.
            TP78_L.Line39 = DolMultiply(TP78_L.Line38, Line29);

            TP78_L.Line41 = Sub(TP78_L.Line39, TP78_L.Line40);

            // The sum is posted to TP_D207 Line1 and is also what RequireTP78 tests.
            TP78_L.Line42 = TP78_L.Line12 + TP78_L.Line19 + TP78_L.Line41;

            TP_D_01.Line1 = TP78_L.Line42;
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP772
        {
            // True when either of the two results that ProcessTP772 computes, Line90 or Line95, is
            // non-zero.
            get { 
                TaxQCDataRep.TP772Row TP772_L = _qcDataRep.TP772.Rows[0] as TaxQCDataRep.TP772Row;
                return (Nzero(TP772_L.Line90) || Nzero(TP772_L.Line95));
            }
        }

        /// <summary>
        /// Gathers amounts from TP_D, TP_E, TP_D276 and a T2209 row, limits Line52 to the least of
        /// Line10, Line36 and Line51, limits Line88 to the least of Line74, Line84 and Line87, and
        /// posts their sum to TP_E Line409.
        /// </summary>
        private void ProcessTP772()
        {
            // This row is taken at rowId rather than at row 0.
            TaxDataRep.T2209Row allData = engMgr.DataCache.T2209.Rows[rowId] as TaxDataRep.T2209Row;
            TaxQCDataRep.TP772Row TP772_L = _qcDataRep.TP772.Rows[0] as TaxQCDataRep.TP772Row;
            
            TP772_L.Line1 = TP_D.Line401;
            TP772_L.Line2 = TP_D.Line443;
            TP772_L.Line4 = TP772_L.Line1 + TP772_L.Line2 + TP772_L.Line3;
            TP772_L.Line5 = TP_D.Line399;
            TP772_L.Line6 = TP_E.Line13;
            TP772_L.Line7 = TP772_L.Line5 + TP772_L.Line6;
            TP772_L.Line8 = Sub(TP772_L.Line4 , TP772_L.Line7);
            
            TP772_L.Line10 = TP772_L.Line8;
            TP772_L.Line11 = TP_D.Line275 + GetValue(_qcDataRep.TP_D276, "Line8");
            TP772_L.Line12 = TP_D.Line290;
            TP772_L.Line13 = TP_D.Line292;
            TP772_L.Line15 = TP772_L.Line12 + TP772_L.Line13 + TP772_L.Line14;
            TP772_L.Line17 = Sub(TP772_L.Line11, TP772_L.Line15);

            TP772_L.Line20 = allData.Line1;
            TP772_L.Line31 = allData.Line3;
            TP772_L.Line35 = TP772_L.Line21 + TP772_L.Line22 + TP772_L.Line23 + TP772_L.Line24 + TP772_L.Line25 + TP772_L.Line26 + TP772_L.Line27 + TP772_L.Line28 + TP772_L.Line29 + TP772_L.Line30 + TP772_L.Line31;
            TP772_L.Line36 = Sub(TP772_L.Line20, TP772_L.Line35);

            TP772_L.Line40 = allData.Line2_1;
            TP772_L.Line43 = TP_D.Line292;
            TP772_L.Line49 = TP772_L.Line41 + TP772_L.Line42 + TP772_L.Line43 + TP772_L.Line44 + TP772_L.Line45;
            TP772_L.Line50 = Sub(TP772_L.Line40, TP772_L.Line49);

            // Line51 is Line10 scaled by Line50 over Line17; Line10 1000, Line50 2000 and Line17
            // 8000 give 250. A zero Line17 gives 0.
            if (Nzero(TP772_L.Line17))
            {
                TP772_L.Line51 = DolMultiply(TP772_L.Line10, TP772_L.Line50 / TP772_L.Line17);
            }
            else 
            {
                TP772_L.Line51 = 0;
            }

            TP772_L.Line52 = TP772_L.Line10;
            if (TP772_L.Line52 > TP772_L.Line36) 
            {
                TP772_L.Line52 = TP772_L.Line36;
            }

            if (TP772_L.Line52 > TP772_L.Line51)
            {
                TP772_L.Line52 = TP772_L.Line51;
            }

            TP772_L.Line68 = TP772_L.Line61 + TP772_L.Line62 + TP772_L.Line63 + TP772_L.Line64 + TP772_L.Line65 + TP772_L.Line66;
            TP772_L.Line69 = Sub(TP772_L.Line60, TP772_L.Line68);
            // Line70 is 45% of Line69.
            TP772_L.Line70 = DolMultiply(TP772_L.Line69, 0.45);
            TP772_L.Line73 = TP772_L.Line71 + TP772_L.Line72;
            TP772_L.Line74 = TP772_L.Line70 + TP772_L.Line73;

            TP772_L.Line82 = TP772_L.Line80 + TP772_L.Line81;
            if (Nzero(TP772_L.Line17))
            {
                // Same scaling as Line51, with Line82 in place of Line50.
                TP772_L.Line84 = DolMultiply(TP772_L.Line10, TP772_L.Line82 / TP772_L.Line17);
            }
            else
            {
                TP772_L.Line84 = 0;
            }
            // Line87 is the part of Line10 left after Line52, so capping Line88 by it keeps their
            // sum within Line10.
            TP772_L.Line87 = Sub(TP772_L.Line10, TP772_L.Line52);

            TP772_L.Line88 = TP772_L.Line74;
            if (TP772_L.Line88 > TP772_L.Line84)
            {
                TP772_L.Line88 = TP772_L.Line84;
            }
            if (TP772_L.Line88 > TP772_L.Line87)
            {
                TP772_L.Line88 = TP772_L.Line87;
            }

            TP772_L.Line90 = TP772_L.Line88 + TP772_L.Line52;
            TP_E.Line409 = TP772_L.Line90;

            // Line95 is the part of Line70 not used by Line88.
            TP772_L.Line95 = Sub(TP772_L.Line70, TP772_L.Line88);
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP965_32
        {
            get { 
                TaxQCDataRep.TP965_32Row TP965_L = _qcDataRep.TP965_32.Rows[0] as TaxQCDataRep.TP965_32Row;
                // True when Line29 or any of the L31C to L35C amounts is non-zero.
                return (Nzero(TP965_L.Line29) || Nzero(TP965_L.L31C) || Nzero(TP965_L.L32C) || Nzero(TP965_L.L33C) 
                        || Nzero(TP965_L.L34C) || Nzero(TP965_L.L35C));
            }
        }

        /// <summary>
        /// Sets Line29 to at most 30% of Line5, posts it to TP_D Line287_2, then spreads it across
        /// Line20 to Line24 and Line26 in that order and totals the shares in LTB.
        /// </summary>
        private void ProcessTP965_32()
        {
            TaxQCDataRep.TP965_32Row TP965_L = _qcDataRep.TP965_32.Rows[0] as TaxQCDataRep.TP965_32Row;

            TP965_L.Line1 = TP_D.Line275;
            TP965_L.Line2 = TP_D.Line292;
            TP965_L.Line3 = TP_D.Line148;
            TP965_L.Line4 = TP965_L.Line2 + TP965_L.Line3;
            TP965_L.Line5 = Sub(TP965_L.Line1, TP965_L.Line4);
            TP965_L.Line25 = TP965_L.Line20 + TP965_L.Line21 + TP965_L.Line22 + TP965_L.Line23 + TP965_L.Line24;
            TP965_L.Line26 = GetMultiValue(_qcDataRep.RL7, "LineG");
            TP965_L.Line27 = TP965_L.Line25 + TP965_L.Line26;

            TP965_L.Line28 = DolMultiply(TP965_L.Line5, 0.30);

            double tempLine29;
            if (IsChecked(TP965_L, "L29Over"))
            {
                // During loading the user's Line29 is kept even when it exceeds Line28.
                if(engMgr.Loading == false && TP965_L.Line29 > TP965_L.Line28)
                {
                    TP965_L.Line29 = TP965_L.Line28;
                }
            }
            else
            {
                // The notification flag is forced on just for this write and then restored, so the
                // caller's setting is kept.
                bool copyFlag = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                TP965_L.Line29 = TP965_L.Line27;
                if (TP965_L.Line29 > TP965_L.Line28)
                {
                    TP965_L.Line29 = TP965_L.Line28;
                }
                engMgr.EnableInMemDbNotification = copyFlag;
            }

            TP_D.Line287_2 = TP965_L.Line29;

            // tempLine29 holds what is left to allocate; each line takes all of its amount if
            // enough remains and otherwise takes the remainder. Line29 1000 with Line20 600,
            // Line21 300 and Line22 500 gives 600, 300, 100, then zeros.
            tempLine29 = TP965_L.Line29;
            if (TP965_L.Line20 <= tempLine29)
            {
                TP965_L.L30B = TP965_L.Line20;
                tempLine29 -= TP965_L.L30B;
            }
            else
            {
                TP965_L.L30B = tempLine29;
                tempLine29 = 0;
            }

            if (TP965_L.Line21 <= tempLine29)
            {
                TP965_L.L31B = TP965_L.Line21;
                tempLine29 -= TP965_L.L31B;
            }
            else
            {
                TP965_L.L31B = tempLine29;
                tempLine29 = 0; ;
            }

            if (TP965_L.Line22 <= tempLine29)
            {
                TP965_L.L32B = TP965_L.Line22;
                tempLine29 -= TP965_L.L32B;
            }
            else
            {
                TP965_L.L32B = tempLine29;
                tempLine29 = 0;
            }
            if (TP965_L.Line23 <= tempLine29)
            {
                TP965_L.L33B = TP965_L.Line23;
                tempLine29 -= TP965_L.L33B;
            }
            else
            {
                TP965_L.L33B = tempLine29;
                tempLine29 = 0;
            }
            if (TP965_L.Line24 <= tempLine29)
            {
                TP965_L.L34B = TP965_L.Line24;
                tempLine29 -= TP965_L.L34B;
            }
            else
            {
                TP965_L.L34B = tempLine29;
                tempLine29 = 0;
            }
            if (TP965_L.Line26 <= tempLine29)
            {
                TP965_L.L35B = TP965_L.Line26;
                tempLine29 -= TP965_L.L35B;
            }
            else
            {
                TP965_L.L35B = tempLine29;
                tempLine29 = 0;
            }

            // LTB equals Line29 when the listed amounts cover it, and otherwise equals their sum.
            TP965_L.LTB = TP965_L.L30B + TP965_L.L31B + TP965_L.L32B + TP965_L.L33B + TP965_L.L34B + TP965_L.L35B;
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP965_55
        {
            get { 
                TaxQCDataRep.TP_D154Row TP_D_54 = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;

                // TP_D154 Line14 is written by ProcessTP965_55, so this reflects its last run.
                return (Nzero(TP_D_54.Line14) || Nzero(TP_D.Line287_1));
            }
        }

        /// <summary>
        /// Builds the amounts from the GetMultiValue totals of RL7 boxes B, C and D and posts the
        /// lesser of Line36 and Line22 to TP_D154 Line14.
        /// </summary>
        private void ProcessTP965_55()
        {
            TaxQCDataRep.TP965_55Row TP965_L = _qcDataRep.TP965_55.Rows[0] as TaxQCDataRep.TP965_55Row;
            TaxQCDataRep.TP_D154Row TP_D_54 = _qcDataRep.TP_D154.Rows[0] as TaxQCDataRep.TP_D154Row;

            TP965_L.Line12 = GetMultiValue(_qcDataRep.RL7, "LineB");
            TP965_L.Line15 = TP965_L.Line10 + TP965_L.Line12;
            TP965_L.Line16 = GetMultiValue(_qcDataRep.RL7, "LineC");
            TP965_L.Line17 = Sub(TP965_L.Line15, TP965_L.Line16);
            TP965_L.Line21 = GetMultiValue(_qcDataRep.RL7, "LineD");
            TP965_L.Line22 = TP965_L.Line16 + TP965_L.Line21;

            TP965_L.Line27 = Sub(TP965_L.Line24, TP965_L.Line26);
            TP965_L.Line33 = TP965_L.Line21 + TP965_L.Line30 + TP965_L.Line31;
            TP965_L.Line34 = Sub(TP965_L.Line17, TP965_L.Line33);
            TP965_L.Line36 = Sub(TP965_L.Line27, TP965_L.Line34);

            TP965_L.Line37 = TP965_L.Line36;
            if (TP965_L.Line37 > TP965_L.Line22)
            {
                TP965_L.Line37 = TP965_L.Line22;
            }

            TP_D_54.Line14 = TP965_L.Line37;

        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireTP752_0_0_6
        {
            get { 
                TaxQCDataRep.TP752_0_0_6Row TP752_L = _qcDataRep.TP752_0_0_6.Rows[0] as TaxQCDataRep.TP752_0_0_6Row;
                return (Nzero(TP752_L.Line36));
            }
        }

        /// <summary>
        /// Returns Line36; when another table is being processed the stored Line36 is returned
        /// without being recomputed.
        /// </summary>
        private double ProcessTP752_0_0_6()
        {
            TaxQCDataRep.TP752_0_0_6Row TP752_L = _qcDataRep.TP752_0_0_6.Rows[0] as TaxQCDataRep.TP752_0_0_6Row;
            if (!ProcessingTableName.Equals("TP752_0_0_6"))
            {
                return TP752_L.Line36;
            }
            // Daily amounts below are divided by the number of days in the tax year.
            int days = TaxFormProcessor.NumberOfDaysInYear;
            // Both of these lines are reset to the same fixed rate on every run.
            TP752_L.Line6 = 31.56;
            TP752_L.Line25 = 31.56;

            // Percentages over 100 and day counts over the year length are reset to 0; for
            // example, Line4 of 120 becomes 0, which makes Line19 100.
            if(TP752_L.Line4 > 100) { TP752_L.Line4 = 0; }
            if(TP752_L.Line14 > 100) { TP752_L.Line14 = 0; }
            if(TP752_L.Line23 > days) { TP752_L.Line23 = 0; }
            if(TP752_L.Line34 > days) { TP752_L.Line34 = 0; }


            // Line19 is the complementary percentage; Line4 of 40 gives 60.
            TP752_L.Line19 = 100 - TP752_L.Line4;
            TP752_L.Line30 = TP752_L.Line19;

            TP752_L.Line2 = TP752_L.Line1 / days;
            TP752_L.Line3 = DolMultiply(TP752_L.Line2, 0.8);
            TP752_L.Line5 = DolMultiply(TP752_L.Line3, TP752_L.Line4 / 100);
            TP752_L.Line8 = DolMultiply(TP752_L.Line6, TP752_L.Line4 / 100);
            TP752_L.Line10 = TP752_L.Line9 / days;
            TP752_L.Line11 = DolMultiply(TP752_L.Line10, 0.8);
            TP752_L.Line13 = TP752_L.Line12 / days;
            TP752_L.Line15 = DolMultiply(TP752_L.Line13, TP752_L.Line14 / 100);
            TP752_L.Line16 = DolMultiply(TP752_L.Line15, 0.8);
            TP752_L.Line18 = Sub(TP752_L.Line16, TP752_L.Line5);
            TP752_L.Line20 = DolMultiply(TP752_L.Line18, TP752_L.Line19 / 100);
            TP752_L.Line22 = Sub(TP752_L.Line20, TP752_L.Line11);
            // Line24 uses plain multiplication, while Line35 below goes through DolMultiply.
            TP752_L.Line24 = TP752_L.Line22 * TP752_L.Line23;
            TP752_L.Line27 = DolMultiply(TP752_L.Line25, TP752_L.Line14/ 100);
            TP752_L.Line28 = TP752_L.Line5;
            if(TP752_L.Line28 > TP752_L.Line8)
            {
                TP752_L.Line28 = TP752_L.Line8;
            }
            TP752_L.Line29 = Sub(TP752_L.Line27, TP752_L.Line28); 
            TP752_L.Line31 = DolMultiply(TP752_L.Line30, TP752_L.Line29/ 100);
            TP752_L.Line33 = Sub(TP752_L.Line31, TP752_L.Line11);
            // Line34 copies Line23, so both limits use the same day count.
            TP752_L.Line34 = TP752_L.Line23;
            TP752_L.Line35 = DolMultiply(TP752_L.Line33, TP752_L.Line34);

            // The result is the lesser of the two limits, Line35 and Line24.
            TP752_L.Line36 = TP752_L.Line35;
            if(TP752_L.Line36 > TP752_L.Line24)
            {
                TP752_L.Line36 = TP752_L.Line24;
            }

            return TP752_L.Line36;
        }

        /// <summary>
        /// Gets a value indicating whether the form has any input (or should there even be such a form).
        /// </summary>
        public bool RequireSD
        {
            // Returns the Claim check. When it is checked and Line1 is null or differs from the
            // user's last name, the user's name, birth date and SIN are copied into the row; when
            // it is unchecked and Line1 has text, those fields are cleared.
            get 
            { 
                TaxQCDataRep.TP_SDRow TP_SD_01 = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
                bool claim = IsChecked(TP_SD_01, "Claim");
                if (claim)
                {
                    // Only the last name is compared, so when it already matches, the other
                    // identity fields are not refreshed.
                    if (TP_SD_01.IsLine1Null() || !TP_SD_01.Line1.Equals(userInfo.LastName))
                    {
                        TP_SD_01.Line1 = userInfo.LastName;
                        TP_SD_01.Line2 = userInfo.FirstName;
                        TP_SD_01.Line6 = userInfo.DateOfBirth;
                        TP_SD_01.Line11 = userInfo.SIN;
                        return claim;
                    }
                }
                else if (!TP_SD_01.IsLine1Null() && TP_SD_01.Line1.Length > 0)
                {
                    TP_SD_01.Line1 = "";
                    TP_SD_01.Line2 = "";
                    TP_SD_01.Line6 = "";
                    TP_SD_01.Line11 = 0;
                }

                return claim;
            }
        }

        /// <summary>
        /// When generating XML, ensure id of dependant is clear.  
        /// </summary>
        public void FixSDIdSectionForXml()
        {
            // When Line13 is set and checked, the identity fields are blanked before XML is
            // produced; ResetSDIdSection restores them under the same condition.
            TaxQCDataRep.TP_SDRow TP_SD_01 = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
            if (!TP_SD_01.IsLine13Null() && IsChecked(TP_SD_01.Line13))
            {
                TP_SD_01.Line1 = "";
                TP_SD_01.Line2 = "";
                TP_SD_01.Line6 = "";
                TP_SD_01.Line11 = 0;
            }
        } 

        /// <summary>
        /// When in memory db becomes dirty, need to restore Id of dependant since we didnt touch it
        /// </summary>
        public void ResetSDIdSection()
        {
            // Refills the fields that FixSDIdSectionForXml blanked, using the same Line13 test.
            TaxQCDataRep.TP_SDRow TP_SD_01 = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
            if (!TP_SD_01.IsLine13Null() && IsChecked(TP_SD_01.Line13))
            {
                TP_SD_01.Line1 = userInfo.LastName;
                TP_SD_01.Line2 = userInfo.FirstName;
                TP_SD_01.Line6 = userInfo.DateOfBirth;
                TP_SD_01.Line11 = userInfo.SIN;
            }
        }

        /// <summary>
        /// Both paths return String.Empty; when RequireTP350_1 is false the getter reads the TP_SD
        /// Claim check before returning.
        /// </summary>
        public string ValidSD
        {
            get
            {
                if (RequireTP350_1)
                    return String.Empty;

                TaxQCDataRep.TP_SDRow TP_SD_01 = _qcDataRep.TP_SD.Rows[0] as TaxQCDataRep.TP_SDRow;
                IsChecked(TP_SD_01, "Claim");
                return String.Empty;
            }
        }
    }



}
