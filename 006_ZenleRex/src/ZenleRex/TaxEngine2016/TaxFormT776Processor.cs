/*
 * Computes one rental form row, stored as two rows at the same index in tables T776P1 and T776P2,
 * and then emits that row as electronic-filing segments, a CRAXML data object and a barcode
 * string. ProcessForm calls ReProcessForCCA. That method fills the class columns A3 to A10 of
 * T776P2, totals the A9 claims and caps the claim against income after adjustments. It then sets
 * the result lines, partner shares and the N columns that the output methods read. The three
 * output methods walk the same RentNetTable, so changing a line code or column there changes all
 * three outputs together. Two static helpers either copy the row to the linked spouse return or
 * blank it, calling SuspendProcessing before the writes and resuming in finally.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Text;

namespace ZenleRex.TaxEngine {
    // TaxFormT776Processor

    public class TaxFormT776Processor : T5013ProcessorBase {
        /// <summary>
        /// The T776P1 row at the constructor's index. It holds the ownership percent, up to four
        /// partner slots (P1 to P4), the gross and expense lines and the result lines.
        /// </summary>
        protected TaxDataRep.T776P1Row row1;         // T776P1_Row
        /// <summary>
        /// The T776P2 row at the same index as row1. It holds the six class columns (A1x to A10x
        /// for x from 1 to 6) and the addition and disposition sections B, C, D and E.
        /// </summary>
        TaxDataRep.T776P2Row row2;						// t776P2_Row
        /// <summary>
        /// Used by LocalGetValue and LocalSetValue, and also to index the T776P2 DataTable rows
        /// directly when the A9 columns are written.
        /// </summary>
        protected int _rowId;							// current row position in the DataTable
        /// <summary>
        /// The A9 total saved by ReProcessForCCA after any loss offset but before the Sub3 cap. It
        /// is zero until ReProcessForCCA runs on this instance, and CCAExcess reads it.
        /// </summary>
        double L_A9T;
        #region Public Methods
        /// <summary>
        /// row_id must be a valid index in both T776P1 and T776P2, because the two rows are paired
        /// only by position. Each construction overwrites IndCode and sets the period to the whole
        /// tax year: for a year string Y, from becomes Y0101 and to becomes Y1231.
        /// </summary>
        public TaxFormT776Processor(TaxEngineManager currentEngineMgr, int row_id)
            : base(currentEngineMgr) {
            row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;

            // The same industry code is set again in GenerateXMLNetfileSFD and is written as a
            // literal in GetBarCode.
            row1.IndCode = "531111";
            row1.from = TaxEngineManager.TAX_YEARST + "0101";
            row1.to = TaxEngineManager.TAX_YEARST + "1231";
            _rowId = row_id;  //  row_id -  table is zero based dataTable=> 0 - T776-1
        }

        protected int row {
            get { return _rowId; }
        }

        /// <summary>
        /// The base processor returns false; a derived processor can override this.
        /// </summary>
        protected virtual bool IsQC {
            get { return false; }
        }

        public static int T776COUNT = 12;

        /// <summary>
        /// Copies this row into the same row index of the linked spouse return, then writes this
        /// return's holder into the partner slot that names the spouse. Returns false, after
        /// reporting an error, when the returns are not linked or no slot matches. Returns false
        /// without reporting an error when an exception is thrown during the copy. The finally
        /// block runs in every case once a slot has matched, so the spouse's name and IndCode are
        /// rebuilt even after a failed copy.
        /// </summary>
        public static bool CopyToSpouceReturn(TaxEngineManager engMgr, int row_id) {
            // These T776P1 columns keep the spouse's own values. The comparison uses
            // string.Equals, which is ordinal and case-sensitive, so only a column with exactly
            // this spelling is skipped. name and Perc are rewritten further down.
            string[] skippedFields = { "SIN", "name", "bn1", "bn2", "bn3", "Perc" };

            // Without linked returns there is no spouse engine to copy into.
            if (!engMgr.IsLinkedReturns) {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyLinkError);
                return false;
            }
            TaxEngineManager spouseEngMgr = TaxApplication.EngineForId(engMgr.SpouseReturnId);
            TaxDataRep.T776P1Row row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            TaxDataRep.T776P2Row row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;

            // Only first names are compared, exactly and case-sensitively, and P1 is tried first.
            // For example, if the spouse is "Ann" and only P3FName equals "Ann", part becomes "3".
            string userFname = spouseEngMgr.GetString("UserInfo", "FirstName");
            string part = "";
            if (!row1.IsP1FNameNull() && row1.P1FName.Equals(userFname)) part = "1";
            else if (!row1.IsP2FNameNull() && row1.P2FName.Equals(userFname)) part = "2";
            else if (!row1.IsP3FNameNull() && row1.P3FName.Equals(userFname)) part = "3";
            else if (!row1.IsP4FNameNull() && row1.P4FName.Equals(userFname)) part = "4";

            if (part.Length == 0) {
                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.FormCopyPartError);
                return false;
            }

            try {
                // Each table is suspended before its bulk SetData loop. T776P1 is suspended a
                // third time below, before the partner-slot writes.
                spouseEngMgr.SuspendProcessing("T776P1");
                foreach (DataColumn col in row1.Table.Columns) {
                    bool skip = false;
                    foreach (string field in skippedFields)
                        if (field.Equals(col.ColumnName)) skip = true;
                    if (!skip)
                        spouseEngMgr.SetData("T776P1", col.ColumnName, row_id, engMgr.GetData("T776P1", col.ColumnName, row_id));
                }
                // In T776P2, every column except SIN and Seq is copied, so the spouse's copy keeps
                // its own key columns.
                spouseEngMgr.SuspendProcessing("T776P2");
                foreach (DataColumn col in row2.Table.Columns) {
                    if (!(col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq"))) {
                        spouseEngMgr.SetData("T776P2", col.ColumnName, row_id, engMgr.GetData("T776P2", col.ColumnName, row_id));
                    }
                }
                spouseEngMgr.SuspendProcessing("T776P1");
                // The slot that named the spouse now names this return's holder, with this row's
                // SIN and Perc. The spouse's own Perc becomes the percent this return recorded for
                // that slot. Example: if this row has Perc 60 and P2Perc 40, and the spouse
                // matched P2, the spouse gets P2Perc 60 and Perc 40.
                spouseEngMgr.SetData("T776P1", "P" + part + "FName", row_id, engMgr.GetString("UserInfo", "FirstName"));
                spouseEngMgr.SetData("T776P1", "P" + part + "LName", row_id, engMgr.GetString("UserInfo", "LastName"));
                spouseEngMgr.SetData("T776P1", "P" + part + "Sin", row_id, row1.SIN);
                spouseEngMgr.SetData("T776P1", "P" + part + "Perc", row_id, row1.Perc);
                spouseEngMgr.SetData("T776P1", "Perc", row_id, engMgr.GetValue("T776P1", "P" + part + "Perc", row_id));
            }
            catch (Exception) {
                return false;
            }
            finally {
                // Resumes T776P1 on the spouse engine, turns in-memory notifications off, and
                // rebuilds the spouse's display name before calling RefreshTable with the fixed
                // industry code.
                spouseEngMgr.ResumeProcessing("T776P1");
                spouseEngMgr.EnableInMemDbNotification = false;
                // The name is the first name, the initial and the last name separated by single
                // spaces. Without an initial it is the first and last name with one space, for
                // example "Jo K Lee" or "Jo Lee".
                string initial = spouseEngMgr.GetString("UserInfo", "Initial");
                if (initial.Length == 0)
                    initial = " ";
                else
                    initial = " " + initial + " ";
                spouseEngMgr.SetData("T776P1", "name", row_id, spouseEngMgr.GetString("UserInfo", "FirstName") + initial + spouseEngMgr.GetString("UserInfo", "LastName"));
                spouseEngMgr.RefreshTable("T776P1", "IndCode", row_id, "531111");
            }
            return true;
        }

        /// <summary>
        /// Blanks every column of this return's T776P1 and T776P2 rows except SIN and Seq by
        /// writing empty strings through SetData. Returns false if any write throws. The finally
        /// block still resumes T776P2, turns notifications off and calls RefreshTable with an empty
        /// IndCode.
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row_id) {
            TaxDataRep.T776P1Row row1 = engMgr.DataCache.T776P1.Rows[row_id] as TaxDataRep.T776P1Row;
            TaxDataRep.T776P2Row row2 = engMgr.DataCache.T776P2.Rows[row_id] as TaxDataRep.T776P2Row;

            try {
                engMgr.SuspendProcessing("T776P1");
                foreach (DataColumn col in row1.Table.Columns) {
                    if (!(col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq"))) {
                        engMgr.SetData("T776P1", col.ColumnName, row_id, "");
                    }
                }
                engMgr.SuspendProcessing("T776P2");
                foreach (DataColumn col in row2.Table.Columns) {
                    if (!(col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq"))) {
                        engMgr.SetData("T776P2", col.ColumnName, row_id, "");
                    }
                }

            }
            catch (Exception) {
                return false;
            }
            finally {
                engMgr.ResumeProcessing("T776P2");
                engMgr.EnableInMemDbNotification = false;
                engMgr.RefreshTable("T776P1", "IndCode", row_id, "");
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Converts a cell value to double, with 0 for any value that fails conversion. Convert
        /// returns 0 for null, while DBNull or text that does not parse throws and is caught here.
        /// </summary>
        double toDbl(object obj) {
            try {
                return Convert.ToDouble(obj);
            }
            catch (Exception) {
                return 0;
            }
        }
        /// <summary>
        /// Decides whether half of column i's net additions (amount) are taken out before the rate
        /// is applied. The class in A1i is truncated to int, so 10.1 is tested as 10 and 43.1 or
        /// 43.2 as 43. Class 12 returns false when amount is below 500.001 per DblLess. Classes 13,
        /// 14, 27, 34 and 52 always return false, and every other class returns true. Example:
        /// class 8 with net additions of 1000 gives true, so A6 becomes 500.
        /// </summary>
        protected bool Is50PercentApply(int i, double amount) {
            double classNumber = toDbl(row2["A1" + i]);
            switch ((int)classNumber) {
                case 12:
                    if (DblLess(amount, 500.001))
                        return false;
                    break;

                case 13:
                case 14:
                case 27:
                case 34:
                case 52:
                    return false;

                default:
                    break;
            }
            return true;
        }


        /// <summary>
        /// Returns the rate in percent for a class number, and 0 for any class not listed. A rate
        /// of 0 makes A8 and the computed A9 zero for that column.
        /// </summary>
        protected double percentForClass(double classNumber) {
            // The fractional classes are checked before the int cast below, because the cast would
            // turn 43.2 into 43 and give 30 instead of 50.
            if (DblEqual(classNumber, 10.1) || DblEqual(classNumber, 43.1))
                return 30;
            else if (DblEqual(classNumber, 43.2))
                return 50;

            switch ((int)classNumber) {
                case 1:
                    return 4;

                case 2:
                case 4:
                    return 6;

                case 3:
                case 26:
                    return 5;

                case 5:
                case 6:
                    return 10;

                case 7:
                    return 15;

                case 8:
                    return 20;

                case 9:
                case 39:
                case 41:
                case 44:
                    return 25;

                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30;

                case 11:
                    return 35;

                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                case 52:
                    return 100;

                case 16:
                    return 40;

                case 17:
                    return 8;

                case 18:
                    return 60;

                case 20:
                    return 20;

                case 21:
                case 22:
                case 29:
                case 53:
                    return 50;

                case 30:
                    return 40;

                case 31:
                    return 5;

                case 32:
                    return 10;

                case 42:
                    return 12;

                case 33:
                case 37:
                    return 15;

                case 35:
                    return 7;

                case 45:
                    return 45;

                case 50:
                    return 55;

                default:
                    return 0;
            }
        }



        /// <summary>
        /// Reads and writes are tied to this processor's row index, so every class-column access in
        /// this class goes to the same row.
        /// </summary>
        protected void LocalSetValue(string tableName, string colName, double val) {
            SetValue(tableName, colName, _rowId, val);
        }

        protected double LocalGetValue(string tableName, string colName) {
            return GetValue(tableName, colName, _rowId);
        }

        /// <summary>
        /// Called after each A3 and A4 column total is written. It does nothing here, so a derived
        /// processor can mirror the values into other columns.
        /// </summary>
        protected virtual void SetCCACol3and4(string colName, double val) {

        }

        /// <summary>
        /// Sums the net amounts of the three lines in sections B and C (B51 to B53, C51 to C53)
        /// whose class column equals cls exactly, and writes the sum to A3 of the given column. It
        /// must run after ReProcessForCCA has computed those net amounts. Example: if B11 is 8 with
        /// B51 2000, and C12 is 8 with C52 500, then class 8 gets A3 2500.
        /// </summary>
        void InitCCAAdditions(double cls, int ccaRowIdx) {
            double sum = 0;
            if (row2.B11 == cls)
                sum += row2.B51;
            if (row2.B12 == cls)
                sum += row2.B52;
            if (row2.B13 == cls)
                sum += row2.B53;
            if (row2.C11 == cls)
                sum += row2.C51;
            if (row2.C12 == cls)
                sum += row2.C52;
            if (row2.C13 == cls)
                sum += row2.C53;
            LocalSetValue("T776P2", "A3" + ccaRowIdx, sum);
            SetCCACol3and4("A3" + ccaRowIdx, sum);
        }

        /// <summary>
        /// Does the same as InitCCAAdditions for the disposition sections D and E, writing the sum
        /// to A4 of the given column. Classes are compared with == on doubles, so 10.1 must be
        /// stored exactly as entered to match.
        /// </summary>
        void InitCCADispositions(double cls, int ccaRowIdx) {
            double sum = 0;
            if (row2.D11 == cls)
                sum += row2.D51;
            if (row2.D12 == cls)
                sum += row2.D52;
            if (row2.D13 == cls)
                sum += row2.D53;
            if (row2.E11 == cls)
                sum += row2.E51;
            if (row2.E12 == cls)
                sum += row2.E52;
            if (row2.E13 == cls)
                sum += row2.E53;
            LocalSetValue("T776P2", "A4" + ccaRowIdx, sum);
            SetCCACol3and4("A4" + ccaRowIdx, sum);
        }

        /// <summary>
        /// The class numbers the processing loop accepts. A nonzero A1 value not in this list
        /// leaves that column's A3, A4 and A8 as they were. A class added here needs a rate in
        /// percentForClass, or it gets 0.
        /// </summary>
        protected static double[] ClsNumbers = {1 ,2 ,3 ,4 ,5 ,6 ,7 ,8 ,9 ,10 ,10.1 ,11 ,12 ,13 ,14 ,16 ,17 ,18 ,20 ,21 ,22 ,23 ,25 ,26 ,27 ,28 ,29 ,30 ,31 ,32 ,33 ,34 ,35 ,37 ,38 ,39 ,40 ,41 ,42 ,43 ,43.1 ,43.2 ,44 ,45 ,46 ,50 ,52 ,53};

        /// <summary>
        /// The number of class columns; column names carry the suffix 1 to 6.
        /// </summary>
        protected static int CCA_AREA_COL_CNT = 6;

        /// <summary>
        /// True when L9946 is zero or negative while the saved A9 total is positive. When SolePar
        /// is "P" and Perc is nonzero, the total is first scaled by Perc. Example: L_A9T 1000, Perc
        /// 50 and SolePar "P" give 500, so with L9946 at -200 the result is true. The result
        /// reflects only the most recent ReProcessForCCA call on this instance.
        /// </summary>
        public bool CCAExcess {
            get {
                bool solo=GetString(row1,"SolePar").Equals("P");
                double A9T=L_A9T;
                if(row1.Perc != 0 && solo)
                    A9T*=row1.Perc/100;
                return (row1.L9946 < 0 || Zero(row1.L9946)) && A9T > 0;
               
            }
        }

       
        /// <summary>
        /// Passing zero means there is no available amount to restore a capped claim and no loss
        /// offset.
        /// </summary>
        public override string ProcessForm() {
            double profitLoss = 0;
            return ReProcessForCCA(ref profitLoss);
        }

        /// <summary>
        /// Recomputes the whole form row and returns "T936", or returns "UserIncome" when a row is
        /// missing. A nonnegative profitLoss is kept as availableCCA, which can restore a claim cut
        /// by the Sub3 cap. A negative profitLoss reduces the A9 total and is written back through
        /// ref.
        /// </summary>
        public string ReProcessForCCA(ref double profitLoss) {
            double availableCCA=0;
            if(profitLoss >= 0)
                availableCCA = profitLoss;
           
            if (row1 == null || row2 == null) {
                return ("UserIncome");
            }
            // When the row has no SIN or no name, the SIN is taken from the user's info.
            if (row1.SIN == 0 || row1.IsnameNull() || row1.name.Length == 0) {
                row1.SIN = 0;
                row1.SIN = userInfo.SIN;
            }
            string initial = GetString(userInfo, "Initial");
            if (initial.Length == 0)
                initial = " ";
            else
                initial = " " + initial + " ";
            row1.name = userInfo.FirstName + initial + userInfo.LastName;
            // Each section from B to E nets column 3 minus column 4 into column 5 for its three
            // lines, using Sub, and totals the three into one line: B into L9925, C into L9927, D
            // into L9926 and E into L9928. This must come before the class loop, because
            // InitCCAAdditions and InitCCADispositions read these column-5 values.
            row2.B51 = Sub(row2.B31, row2.B41);
            row2.B52 = Sub(row2.B32, row2.B42);
            row2.B53 = Sub(row2.B33, row2.B43);
            row2.L9925 = row2.B51 + row2.B52 + row2.B53;

            row2.C51 = Sub(row2.C31, row2.C41);
            row2.C52 = Sub(row2.C32, row2.C42);
            row2.C53 = Sub(row2.C33, row2.C43);
            row2.L9927 = row2.C51 + row2.C52 + row2.C53;

            row2.D51 = Sub(row2.D31, row2.D41);
            row2.D52 = Sub(row2.D32, row2.D42);
            row2.D53 = Sub(row2.D33, row2.D43);
            row2.L9926 = row2.D51 + row2.D52 + row2.D53;

            row2.E51 = Sub(row2.E31, row2.E41);
            row2.E52 = Sub(row2.E32, row2.E42);
            row2.E53 = Sub(row2.E33, row2.E43);
            row2.L9928 = row2.E51 + row2.E52 + row2.E53;

            // Marks which entries of ClsNumbers already have a column in this run, so that a
            // second column with the same class is rejected.
            bool[] usedClasses = new bool[ClsNumbers.Length];
            for (int i = 0; i < ClsNumbers.Length; i++)
                usedClasses[i] = false;
            // For each column, a listed class seen for the first time gets its A3, A4 and A8. A
            // repeated class reports CCA_CLASS_DUP and sets that column's A1 to 0. An empty class
            // sets A8 to 0. Example: A11 = 8 and A13 = 8 gives column 1 a rate of 20, while column
            // 3 is reported and cleared.
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++) {
                double cls = LocalGetValue("T776P2", "A1" + i);
                if (Nzero(cls)) {
                    for (int j = 0; j < ClsNumbers.Length; j++) {
                        if (!usedClasses[j] && cls == ClsNumbers[j]) {
                            usedClasses[j] = true;
                            InitCCAAdditions(cls, i);
                            InitCCADispositions(cls, i);
                            LocalSetValue("T776P2", "A8" + i, percentForClass(cls));
                        }
                        else if (usedClasses[j] && cls == ClsNumbers[j]) {
                            engMgr.ReportError1(TaxEngineSeverity.ERROR, MSGID.CCA_CLASS_DUP, Convert.ToString(cls));
                            LocalSetValue("T776P2", "A1" + i, 0);
                            break;
                        }
                    }
                }
                else {
                    LocalSetValue("T776P2", "A8" + i, 0);
                }
            }


            // The A9 columns are written through this table's row directly, with notification
            // switched on only around each write.
            DataTable DTT = engMgr.FindTable("T776P2");

            // Per column: A5 = A2 + A3 - A4, net additions are Sub(A3, A4), A6 is half the net
            // additions when Is50PercentApply allows it, A7 = Sub(A5, A6), and the maximum claim
            // is A7 × A8 / 100. Example: A2 10000, A3 2000, A4 0 and class 8 give A5 12000, A6
            // 1000, A7 11000 and a maximum of 2200.
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++) {
                double First = LocalGetValue("T776P2", "A2" + i);
                double Me = LocalGetValue("T776P2", "A3" + i);
                double Wu = LocalGetValue("T776P2", "A4" + i);
                LocalSetValue("T776P2", "A5" + i, (First + Me - Wu));
                double MinMe = Sub(Me, Wu);

                if (Is50PercentApply(i, MinMe))
                    LocalSetValue("T776P2", "A6" + i, MinMe / 2);
                else
                    LocalSetValue("T776P2", "A6" + i, 0);

                LocalSetValue("T776P2", "A7" + i, Sub(LocalGetValue("T776P2", "A5" + i), LocalGetValue("T776P2", "A6" + i)));

                double amount = LocalGetValue("T776P2", "A7" + i) * LocalGetValue("T776P2", "A8" + i) / 100;

                // When A9Over is not checked, A9 is set to the computed maximum. Notification is
                // enabled only for the write and restored to its earlier state in finally. The
                // write happens only when the stored value differs per DblEqual.
                if (!IsChecked(row2, "A9Over")) {
                    bool enabled = engMgr.EnableInMemDbNotification;
                    try {
                        engMgr.EnableInMemDbNotification = true;
                        if (!DblEqual(DTT.Rows[_rowId]["A9" + i], amount))
                            DTT.Rows[_rowId]["A9" + i] = amount;
                    }
                    finally {
                        engMgr.EnableInMemDbNotification = enabled;
                    }
                }

                // Even when A9Over is checked, an entered A9 above the computed maximum is lowered
                // to it, while a smaller entry is kept. Example: with a maximum of 2200, an entry
                // of 3000 becomes 2200 and an entry of 1500 stays 1500.
                if (DTT != null && amount < LocalGetValue("T776P2", "A9" + i)) {
                    bool enabled = engMgr.EnableInMemDbNotification;
                    try {
                        engMgr.EnableInMemDbNotification = true;
                        if (!DblEqual(DTT.Rows[_rowId]["A9" + i], amount))
                            DTT.Rows[_rowId]["A9" + i] = amount;
                    }
                    finally {
                        engMgr.EnableInMemDbNotification = enabled;
                    }
                }

                // A10 is the balance left after this column's claim, and it is recomputed from the
                // final A9 value.
                LocalSetValue("T776P2", "A10" + i, LocalGetValue("T776P2", "A5" + i) - LocalGetValue("T776P2", "A9" + i));
            }
            // This is the total claim for the whole table, before any ownership share is applied.
            double L9936_0 = 0;
            for (int i = 1; i <= CCA_AREA_COL_CNT; i++) {
                L9936_0 += LocalGetValue("T776P2", "A9" + i);
            }

            // A negative profitLoss is offset against the claim total, which is floored at zero,
            // and profitLoss is returned as the loss plus the original total. Example: -300 with a
            // total of 1000 gives a total of 700 and profitLoss 700. With -1500 instead, the total
            // becomes 0 and profitLoss becomes -500.
            if(profitLoss < 0 && L9936_0 > 0) {
                double presaveProfitLoss=profitLoss+L9936_0;

                if(profitLoss > 0)
                    profitLoss=0;
                L9936_0 += profitLoss;
                if(L9936_0 < 0)
                    L9936_0=0;

                //restore profit/loss if available CCA > 0
                profitLoss=presaveProfitLoss;
            }
            // L_A9T keeps this uncapped total even after row2.A9T is rewritten further down.
            L_A9T = row2.A9T = L9936_0;

            // When SolePar is "P" or Perc is 0, the full total is claimed; otherwise only the Perc
            // share is. Example: a total of 1000 with Perc 40 and no "P" gives L9936 400.
            bool SolePar = GetString(row1, "SolePar").Equals("P");

            if (row1.Perc == 0 || SolePar)
                row1.L9936 = L9936_0;
            else
                row1.L9936 = L9936_0 * row1.Perc / 100.0;

            // L8299 is the three gross lines plus L8230.
            row1.L8141 = row1.Gross1 + row1.Gross2 + row1.Gross3;
            row1.L8299 = row1.L8141 + row1.L8230;

            // Each column ending in _1 is capped at its matching full column. Example: L8710 1000
            // with L8710_1 1200 leaves L8710_1 at 1000.
            if (row1.L8521_1 > row1.L8521) row1.L8521_1 = row1.L8521;
            if (row1.L8690_1 > row1.L8690) row1.L8690_1 = row1.L8690;
            if (row1.L8710_1 > row1.L8710) row1.L8710_1 = row1.L8710;
            if (row1.L8960_1 > row1.L8960) row1.L8960_1 = row1.L8960;
            if (row1.L8871_1 > row1.L8871) row1.L8871_1 = row1.L8871;
            if (row1.L9281_1 > row1.L9281) row1.L9281_1 = row1.L9281;
            if (row1.L8810_1 > row1.L8810) row1.L8810_1 = row1.L8810;
            if (row1.L8860_1 > row1.L8860) row1.L8860_1 = row1.L8860;
            if (row1.L9180_1 > row1.L9180) row1.L9180_1 = row1.L9180;
            if (row1.L9060_1 > row1.L9060) row1.L9060_1 = row1.L9060;
            if (row1.L9200_1 > row1.L9200) row1.L9200_1 = row1.L9200;
            if (row1.L9220_1 > row1.L9220) row1.L9220_1 = row1.L9220;
            if (row1.L9270_1 > row1.L9270) row1.L9270_1 = row1.L9270;
            row1.L9949_1 = (row1.L8521 + row1.L8690 + row1.L8710 + row1.L8960 + row1.L8871 + row1.L9281 +
                row1.L8810 + row1.L8860 + row1.L9180 + row1.L9060 + row1.L9200 + row1.L9220 + row1.L9270);
            row1.L9949 = (row1.L8521_1 + row1.L8690_1 + row1.L8710_1 + row1.L8960_1 + row1.L8871_1 +
                row1.L9281_1 + row1.L8810_1 + row1.L8860_1 + row1.L9180_1 + row1.L9060_1 + row1.L9200_1 + row1.L9220_1 + row1.L9270_1);

            // Lb is the sum of the full columns minus the sum of the capped _1 columns. Example:
            // if only L8810 differs, at 500 against an L8810_1 of 300, Lb is 200 and L9369 is
            // L8299 - 200.
            row1.Lb = row1.L9949_1 - row1.L9949;
            row1.L9369 = row1.L8299 - row1.Lb;

            // Lc is L9369 at the owner's share, using the same rule as L9936. Then L9945 is
            // subtracted, L9947 added and L9948 subtracted to give Sub3.
            if (row1.Perc == 0 || SolePar)
                row1.Lc = row1.L9369;
            else
                row1.Lc = row1.L9369 * row1.Perc / 100.0;
            row1.Sub1 = row1.Lc - row1.L9945;
            row1.Sub2 = row1.Sub1 + row1.L9947;
            row1.Sub3 = row1.Sub2 - row1.L9948;

            // The claim may not exceed Sub3, and it becomes 0 when Sub3 is negative. Example: a
            // claim of 400 against a Sub3 of 250 becomes 250.
            if (row1.Sub3 < 0)
                row1.L9936 = 0;
            else if (row1.L9936 > row1.Sub3)
                row1.L9936 = row1.Sub3;

            // percent is the share fraction, where 1 means the full amount. new_A9T converts the
            // capped claim back to the whole-table basis.
            double new_A9T = 0;
            double percent = 1.0;
            if (row1.Perc == 0 || SolePar)
                percent = 1;
            else
                percent = row1.Perc / 100.0;
            new_A9T = row1.L9936 * 1.0 / percent;

            // LL9936 is the share amount the cap removed. Example: a total of 1000 at Perc 40 is
            // capped from 400 to 250, so new_A9T is 625 and LL9936 is 375 × 0.4 = 150.
            double LL9936 = Sub(L9936_0, new_A9T) * percent;
            if (!Zero(LL9936)) {
                // If the available amount exceeds what was removed, the full share is restored.
                // Otherwise all of it is added to the capped claim: with 100 available against 150
                // removed, L9936 becomes 350. From ProcessForm the available amount is 0, so the
                // capped value stands.
                if (availableCCA > LL9936) {
                    row1.L9936 = L9936_0 * percent;
                    availableCCA -= LL9936;
                } else {
                    row1.L9936 += availableCCA;
                    availableCCA = 0; // all available cca is used
                }
                // The final claim on the whole-table basis is spread over the A9 columns in order,
                // but only when A9Over is unchecked. A column below the remaining amount keeps its
                // value. The first column at or above the remainder gets the remainder, and later
                // columns are then set to 0, with A10 recomputed for each column written. Example:
                // A91 200, A92 300 and a claim of 350 leave 200, set 150, then 0.
                row2.A9T = row1.L9936 * 1.0 / percent;
                double amount = row1.L9936 * 1.0 / percent;
                for (int i = 1; i <= CCA_AREA_COL_CNT; i++) {
                    double dbl = LocalGetValue("T776P2", "A9" + i);
                    if (dbl < amount) {
                        amount -= dbl;
                    } else {
                        if (!IsChecked(row2, "A9Over")) {
                            bool enabled = engMgr.EnableInMemDbNotification;
                            try {
                                engMgr.EnableInMemDbNotification = true;
                                if (!DblEqual(DTT.Rows[_rowId]["A9" + i], amount))
                                    DTT.Rows[_rowId]["A9" + i] = amount;
                                LocalSetValue("T776P2", "A10" + i, LocalGetValue("T776P2", "A5" + i) - LocalGetValue("T776P2", "A9" + i));
                                amount = 0;
                            }
                            finally {
                                engMgr.EnableInMemDbNotification = enabled;
                            }
                        }
                    }
                }
            }
            // Ld is the income left after the claim. It is scaled by Perc only when SolePar is "P"
            // and Perc is nonzero, which is the opposite of the rule used for Lc and L9936.
            row1.Ld = row1.Sub3 - row1.L9936;
            if (row1.Perc == 0 || !SolePar)
                row1.Ld_1 = row1.Ld;
            else
                row1.Ld_1 = row1.Ld * row1.Perc / 100.0;

            // L9946 is the final net result: L9974 plus Ld_1 minus L9943.
            row1.L9946 = row1.L9974 + row1.Ld_1 - row1.L9943;
            if (NzeroDol(row1.L9946) && ZeroDol(row1.L8299))
                row1.L8299N = 1;
            else
                row1.L8299N = row1.L8299;
            if (ZeroDol(row1.L9946) && NzeroDol(row1.L8299))
                row1.L9946N = 1;
            else
                row1.L9946N = row1.L9946;
            SetT1RentalFields();
            // new_L9369 is L9369 minus the claim on the whole-table basis, and it stays 0 when
            // Perc is 0. Example: L9369 5000, L9936 250 and Perc 40 without "P" give 5000 - 625 =
            // 4375.
            double new_L9369 = 0;
            if (row1.Perc != 0) {
                new_L9369 = row1.L9369 - ((SolePar? row1.L9936 : row1.L9936 *100 / row1.Perc)) ;
                
            }
            // Each partner's share is new_L9369 × PnPerc / 100 when the percent is above 0 and at
            // most 100, with a tiny tolerance; otherwise it is 0. Example: 4375 at 25 percent
            // gives 1093.75.
            for (int part = 0; part < 4; part++) {
                string colPrefix = Convert.ToString(part + 1);
                double Perc = ToDbl(row1["P" + colPrefix + "Perc"]);

                if (Perc > 0 && Perc <= 100.00000001)
                    row1["P" + colPrefix + "Shr"] = new_L9369 * Perc / 100;
                else
                    row1["P" + colPrefix + "Shr"] = 0.0;
            }
  
           
            return "T936";
        }

        #region Netfile

        /// <summary>
        /// Netfile errors and segments are produced only when L9946 or L8299 is nonzero per Zero.
        /// </summary>
        public override bool HasSFDRecords {
            get {
                return !Zero(row1.L9946) || !Zero(row1.L8299);
            }
        }

        /// <summary>
        /// Collects one message per failed check, labelled with the 1-based row, for example
        /// "T776(1)". The checks cover the fiscal dates, a 9-character numeric ParId, an
        /// 8-character TaxShId that passes ValidPartNumber, a non-empty address, and a trimmed
        /// 6-character postal code that passes ValidPostalCode.
        /// </summary>
        protected override StringCollection NetfileErrors {
            get {
                StringCollection warningStr = new StringCollection();
                if (!HasSFDRecords)
                    return warningStr;
                int rowNum = _rowId + 1;

                FiscalDateCheck(warningStr, GetString(row1, "from"), GetString(row1, "to"),
                    IsChecked(row1, "final"), "T776(" + rowNum + ")");

                string s = GetString(row1, "ParId");
                if (s.Length != 0) {
                    int partNum = 0;
                    if (s.Length != 9 || !int.TryParse(s, out partNum))
                        warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNumberError, "T776(" + rowNum + ")"));
                }
                s = GetString(row1, "TaxShId");

                if (s.Length != 0) {
                    if (s.Length != 8 || !TaxFormProcessor.ValidPartNumber(s))
                        warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.TaxShelterNumberError, "T776(" + rowNum + ")"));
                }
                s = MakeValidAddress(GetString(row1, "PrAddr"));
                string postalCode = GetString(row1, "PrPC").Trim();
                if (s.Length == 0 || postalCode.Length != 6 || !ValidPostalCode(postalCode))
                    warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.AddressMissing, "T776(" + rowNum + ")"));


                // remaining starts at this row's own Perc and adds each partner's percent, so
                // their combined total above 100 gives TotPercError. Example: Perc 60 plus P1Perc
                // 50 gives 110. A partner's percent in hundredths above 10000, or zero when a
                // first name is set, gives PartPercError. A first name without a last name gives
                // PartNameError, and these messages can repeat once per partner.
                double remaining = row1.Perc;
                for (int partIdx = 0; partIdx < 4; partIdx++) {
                    string part = Convert.ToString(partIdx + 1);
                    if (GetString(row1, "P" + part + "FName").Length != 0 && GetString(row1, "P" + part + "LName").Length == 0)
                        warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartNameError, "T776(" + rowNum + ")"));
                    double val = ToDbl(row1["P" + part + "Perc"]);
                    remaining += val;
                    int Percent = (int)(val * 100);
                    if (Percent > 10000 || (GetString(row1, "P" + part + "FName").Length != 0 && Percent == 0)) {
                        warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.PartPercError, "T776(" + rowNum + ")"));
                    }
                }
                if (remaining > 100)
                    warningStr.Add(TaxEngineNLS.ErrorMessage1(MSGID.TotPercError, "T776(" + rowNum + ")"));
                return warningStr;
            }
        }

        /// <summary>
        /// Each entry holds a line code, a column name and a source flag. A flag of "1" reads the
        /// T776P1 row and any other value reads the T776P2 row. All three output methods walk this
        /// table in the same order.
        /// </summary>
        static string[,] RentNetTable = {
                {"8141", "L8141","1"},     {"8230", "L8230","1"},    {"8299", "L8299N","1"},    {"8521", "L8521","1"},    {"8690", "L8690","1"},     {"8710", "L8710","1"},   {"8960", "L8960","1"},    
                {"8871", "L8871","1"},     {"9281", "L9281","1"},    {"8810", "L8810","1"},     {"8860", "L8860","1"},    {"9180", "L9180","1"},     {"9060", "L9060","1"},   {"9200", "L9200","1"},    
                {"9220", "L9220","1"},     {"9270", "L9270","1"},    {"9949", "L9949","1"},     {"9369", "L9369","1"},    {"9945", "L9945","1"},     {"9947", "L9947","1"},   {"9948", "L9948","1"},    
                {"9936", "L9936","1"},     {"9974", "L9974","1"},    {"9943", "L9943","1"},     {"9946", "L9946N","1"},   {"9925", "L9925","2"},     {"9927", "L9927","2"},   {"9926", "L9926","2"},     
                {"9928", "L9928","2"},     {"9923", "L9923","2"},    {"9924", "L9924","2"}
                };
        /// <summary>
        /// Writes this row's segments, each ended by a carriage return (char 13), and returns
        /// segCount plus one for every segment written. With no records, it returns segCount
        /// unchanged. Identifiers such as ParId and TaxShId are written only at their exact
        /// lengths, and the business name is cut to 30 characters, or a single space when empty.
        /// </summary>
        public override int GenerateNetfileSFD(StreamWriter outStream, int segCount, int nextSFDId) {
            char chSeg = Convert.ToChar(13);
            if (!HasSFDRecords)
                return segCount;

            string sfdId = Convert.ToString(nextSFDId);
            outStream.Write("TFS*1Z*SFD*55*" + sfdId + chSeg);
            ++segCount;

            outStream.Write("FGS*X2" + chSeg);
            ++segCount;

            string s;
            string busNumber = GetString(row1, "BN1") + GetString(row1, "BN2") + GetString(row1, "BN3");
            if (busNumber.Length != 0) {
                outStream.Write("REF*GT*" + busNumber + chSeg);
                ++segCount;
            }

            outStream.Write("REF*IJ*" + GetString(row1, "IndCode") + chSeg);
            ++segCount;
            s = GetString(row1, "ParId");
            if (s.Length == 9) {
                outStream.Write("REF*M8*" + s + chSeg);
                ++segCount;
            }

            s = GetString(row1, "TaxShId");
            if (s.Length == 8) {
                outStream.Write("REF*M9*" + s + chSeg);
                ++segCount;
            }

            outStream.Write("DTM*193*" + GetString(row1, "from") + chSeg);
            ++segCount;
            outStream.Write("DTM*194*" + GetString(row1, "to") + chSeg);
            ++segCount;

            s = MakeValidName(GetString(row1, "BusName"));
            if (s.Length == 0) s = " ";
            else if (s.Length > 30) s = s.Substring(0, 30);

            outStream.Write("N1*DH*" + s + chSeg);
            ++segCount;

            // The address segment is written only when both the address and the postal code are
            // non-empty. The address is cut to 30 characters.
            s = MakeValidAddress(GetString(row1, "PrAddr"));
            string pc = GetString(row1, "PrPC");
            if (s.Length != 0 && pc.Length != 0) {
                if (s.Length > 30) s = s.Substring(0, 30);
                outStream.Write("N3*" + s + "*" + pc + chSeg);
                ++segCount;
            }

            outStream.Write("TIA*BTC**1" + chSeg);
            ++segCount;

            if (IsChecked(row1, "final")) {
                outStream.Write("TIA*FYB**1" + chSeg);
                ++segCount;
            }

            // Perc is written in hundredths as exactly four digits, and values that produce more
            // digits are left out. Example: 50 gives 5000, 7.5 gives 0750, and 100 gives 10000,
            // which is skipped.
            if (Nzero(row1.Perc)) {
                string Percent = Convert.ToString((int)(row1.Perc * 100));
                for (; Percent.Length < 4; Percent = "0" + Percent) { }
                if (Percent.Length == 4) {
                    outStream.Write("TIA*PSB*****" + Percent + chSeg);
                    ++segCount;
                }
            }


            // Partner groups are numbered consecutively over the slots that have a first or last
            // name. For example, P1 and P3 present gives FGS*P1 and FGS*P2. Only four of the five
            // flags are used.
            bool[] hasPart = new bool[5];
            bool wasPart = false;
            for (int part = 0; part < 4; part++) {
                if (GetString(row1, "P" + Convert.ToString(part + 1) + "FName").Length != 0 || GetString(row1, "P" + Convert.ToString(part + 1) + "LName").Length != 0) {
                    hasPart[part] = true;
                    wasPart = true;
                }
                else
                    hasPart[part] = false;
            }
            if (wasPart) {
                int partIdx = 1;
                for (int part = 0; part < 4; part++) {
                    if (hasPart[part]) {
                        string prefixPart = Convert.ToString(part + 1);
                        string sin = GetString("T776P1", "P" + prefixPart + "Sin");
                        // A SIN not exactly 8 characters long is sent as eight zeros.
                        if (sin.Length != 8) sin = "00000000";
                        outStream.Write("FGS*P" + Convert.ToString(partIdx) + chSeg);
                        ++segCount;
                        outStream.Write("N1*2K**50*" + sin + chSeg);
                        ++segCount;
                        // When one name part is missing, its segment carries a single space, and
                        // the other part is cut to 30 characters by MaxStrSize.
                        if (GetString("T776P1", "P" + prefixPart + "LName").Length == 0) {
                            outStream.Write("IN2*02*" + MaxStrSize(GetString("T776P1", "P" + prefixPart + "FName"), 30) + chSeg);
                            ++segCount;
                            outStream.Write("IN2*05* " + chSeg);
                            ++segCount;
                        }
                        else if (GetString("T776P1", "P" + prefixPart + "FName").Length == 0) {
                            outStream.Write("IN2*02* " + chSeg);
                            ++segCount;
                            outStream.Write("IN2*05*" + MaxStrSize(GetString("T776P1", "P" + prefixPart + "LName"), 30) + chSeg);
                            ++segCount;
                        }
                        else {
                            outStream.Write("IN2*02*" + MaxStrSize(GetString("T776P1", "P" + prefixPart + "FName"), 30) + chSeg);
                            ++segCount;
                            outStream.Write("IN2*05*" + MaxStrSize(GetString("T776P1", "P" + prefixPart + "LName"), 30) + chSeg);
                            ++segCount;
                        }
                        // A partner percent is sent in ten-thousandths, padded to six digits, with
                        // only the first six kept. Example: 25 gives 250000, 2.5 gives 025000, and
                        // 100 gives 1000000, which is cut to 100000.
                        int percVal = (int)(ToDbl(row1["P" + prefixPart + "Perc"]) * 10000);
                        if (percVal != 0) {
                            string partPercent = Convert.ToString(percVal);
                            for (; partPercent.Length < 6; partPercent = "0" + partPercent) { }
                            partPercent = partPercent.Substring(0, 6);
                            outStream.Write("TIA*POP*****" + partPercent + chSeg);
                            ++segCount;
                        }
                        partIdx++;
                    }
                }
            }
            outStream.Write("FGS*F2" + chSeg);
            ++segCount;
            // Amounts are rounded to cents and then truncated to whole dollars. Values whose
            // integer part is 0 are skipped. Example: 1234.56 gives 1234, -12.9 gives -12, and
            // -0.7 is skipped.
            for (int i = 0; i < RentNetTable.GetLength(0); i++) {
                DataRow dtR;
                if (!RentNetTable[i, 2].Equals("1"))
                    dtR = row2;
                else
                    dtR = row1;

                double val = ToDbl(dtR[RentNetTable[i, 1]]);

                if ((int)val == 0) continue;

                val = Math.Round(val, 2);
                s = Convert.ToString((int)val);
                outStream.Write("TIA*" + RentNetTable[i, 0] + "*" + s + chSeg);
                ++segCount;
            }
            if ((int)row1.L9369 == 0) {
                outStream.Write("TIA*9369*1" + chSeg);
                ++segCount;
            }


            return segCount;
        }

        /// <summary>
        /// Builds the same data as GenerateNetfileSFD as a CRAXML rental object. Here the business
        /// number must be exactly 15 characters, the postal code exactly 6, and the final-year
        /// indicator is always set. A partner percent is kept only when it is between 0 and 1000000
        /// exclusive, so 100 percent is left out.
        /// </summary>
        public override void GenerateXMLNetfileSFD(CRAXML.SelectedFinancialDataType selectedFinancialData, int id) {
            CRAXML.RealEstateRentalDataType netFileData = new CRAXML.RealEstateRentalDataType();

            string busNumber = GetString(row1, "BN1") + GetString(row1, "BN2") + GetString(row1, "BN3");
            if (busNumber.Length == 15) {
                netFileData.BusinessNumber = busNumber;
            }

            // IndCode is reset before being copied into NAICSCode, so the stored value is always
            // the fixed code.
            row1.IndCode = "531111";
            netFileData.NAICSCode = GetString(row1, "IndCode");
            string s;
            s = GetString(row1, "ParId");
            if (s.Length == 9) {
                netFileData.PartnershipNumber = s;
            }

            s = GetString(row1, "TaxShId");
            if (s.Length == 8) {
                netFileData.TaxShelterNumber = s;
            }

            netFileData.FiscalPeriodStartDate = ToXmlDate(GetString(row1, "from"));
            netFileData.FiscalPeriodEndDate = ToXmlDate(GetString(row1, "to"));

            s = MakeValidAddress(GetString(row1, "PrAddr"));
            String pc = GetString(row1, "PrPC");
            if (s.Length != 0 && pc.Length == 6) {
                netFileData.BusinessAddress = new CRAXML.BusinessAddressType();
                if (s.Length > 30) s = s.Substring(0, 30);

                netFileData.BusinessAddress.BusinessAddressStreetText = new CRAXML.BusinessAddressStreetText();
                netFileData.BusinessAddress.BusinessAddressStreetText.Value = s;
                netFileData.BusinessAddress.AddressPostalCode = pc;
            }

            if (IsChecked(row1, "final")) {
                netFileData.FinalBusinessYearIndicator = CRAXML.FinalBusinessYearIndicator.Item1; //is final
            }
            else {
                netFileData.FinalBusinessYearIndicator =CRAXML.FinalBusinessYearIndicator.Item2; //Not last year
            }
            netFileData.FinalBusinessYearIndicatorSpecified = true;

            if (Nzero(row1.Perc)) {
                string Percent = Convert.ToString((int)(row1.Perc * 100));
                for (; Percent.Length < 4; Percent = "0" + Percent) { }
                if (Percent.Length == 4) {
                    netFileData.BusinessOwnershipPercent = Percent;
                    netFileData.BusinessOwnershipPercentSpecified = true;
                }
            }

            bool[] hasPart = new bool[5];
            int partNum = 0;
            for (int part = 0; part < 4; part++) {
                if (GetString(row1, "P" + Convert.ToString(part + 1) + "FName").Length != 0 || GetString(row1, "P" + Convert.ToString(part + 1) + "LName").Length != 0) {
                    hasPart[part] = true;
                    partNum++;
                }
                else
                    hasPart[part] = false;
            }
            if (partNum != 0) {
                int cnt = 0;
                // The array is sized by the count above, and cnt fills it in slot order.
                // PartnerName is created for whichever name part is present.
                netFileData.PartnerCoOwnerData = new CRAXML.PartnerCoOwnerDataType[partNum];
                for (int part = 0; part < 4; part++) {
                    if (hasPart[part]) {
                        CRAXML.PartnerCoOwnerDataType p = new CRAXML.PartnerCoOwnerDataType();
                        netFileData.PartnerCoOwnerData[cnt++] = p;

                        string prefixPart = Convert.ToString(part + 1);

                        if (GetString(row1, "P" + prefixPart + "FName").Length != 0) {
                            p.PartnerName = new CRAXML.IndividualNameType();
                            p.PartnerName.GivenName = new CRAXML.GivenName1();
                            p.PartnerName.GivenName.Value = MaxStrSize(GetString(row1, "P" + prefixPart + "FName"), 30);
                        }

                        if (GetString(row1, "P" + prefixPart + "LName").Length != 0) {
                            if (p.PartnerName == null)
                                p.PartnerName = new CRAXML.IndividualNameType();
                            p.PartnerName.FamilyName = new CRAXML.FamilyName1();
                            p.PartnerName.FamilyName.Value = MaxStrSize(GetString(row1, "P" + prefixPart + "LName"), 30);
                        }

                        int percVal = (int)(ToDbl(row1["P" + prefixPart + "Perc"]) * 10000);
                        if (percVal > 0 && percVal < 1000000) {
                            string prtPercent = Convert.ToString(percVal);
                            for (; prtPercent.Length < 6; prtPercent = "0" + prtPercent) { }
                            p.PartnerBusinessOwnershipPercent = prtPercent;
                        }
                    }
                }
            }

            // The first pass counts the lines with the same skip test the second pass uses,
            // because the ReturnLine array is sized from this count. Changing one test without the
            // other would leave empty slots or overflow the array.
            int retLinesCount = 0;
            for (int i = 0; i < RentNetTable.GetLength(0); i++) {
                DataRow dtR;
                if (!RentNetTable[i, 2].Equals("1"))
                    dtR = row2;
                else
                    dtR = row1;

                if ((int)Math.Round(ToDbl(dtR[RentNetTable[i, 1]]), 2) == 0) continue;
                retLinesCount++;
            }
            if ((int)row1.L9369 == 0)
                retLinesCount++;

            netFileData.ReturnLine = new CRAXML.GenericReturnLineType[retLinesCount];
            int lineNum = 0;
            for (int i = 0; i < RentNetTable.GetLength(0); i++) {
                DataRow dtR;
                if (!RentNetTable[i, 2].Equals("1"))
                    dtR = row2;
                else
                    dtR = row1;

                double val = ToDbl(dtR[RentNetTable[i, 1]]);

                if ((int)Math.Round(val, 2) == 0) continue;

                netFileData.ReturnLine[lineNum++] = RTLineTR(RentNetTable[i, 0], Math.Round(val, 2), "T776", row1.Seq);
            }
            if ((int)row1.L9369 == 0) {
                netFileData.ReturnLine[lineNum] = RTLine("9369", 1);
            }

            selectedFinancialData.Item = netFileData;
            selectedFinancialData.ItemElementName = CRAXML.ItemChoiceType.RealEstateRentalData;

        }

        #endregion

        /// <summary>
        /// Builds a fixed-width header from the widths noted on each line, then a variable list of
        /// amounts ending with -EOD. Only partner slots P1 to P3 are included, each as a
        /// 30-character first name, a 30-character last name, an 8-character SIN filled with '0'
        /// and a 6-digit percent.
        /// </summary>
        public override string GetBarCode() {
            string bar = "1";											// length 1
            bar += "  ";												// length 2
            bar += "0";												// length 1
            bar += "531111";											// len 6 rental
            bar += userInfo.SIN.ToString();								// length 9
            bar += FixStrSize(MakeValidName(GetString(row1, "BusName")), 30);		// len 30
            bar += FixStrSize(MakeValidAddress(GetString(row1, "PrAddr")), 30);		// len 30
            bar += FixStrSize(GetString(row1, "PrPC"), 6);					// len 6
            bar += FixStrSize(GetString(row1, "from"), 8);								// len 8
            bar += FixStrSize(GetString(row1, "to"), 8);								// len 8
            bar += FixStrSize(GetString(row1, "ParId"), 9, '0');						// len 9
            string Percent = "0000";
            // Perc is written as four digits in hundredths, and it stays 0000 when null, zero or
            // 100. Example: 40 gives 4000.
            if (!row1.IsPercNull() && Nzero(row1.Perc) && !DblEqual(row1.Perc, 100.0)) {
                Percent = Convert.ToString((int)(row1.Perc * 100));
                for (; Percent.Length < 4; Percent = "0" + Percent) { }
            }
            bar += Percent;									//leanth 4
            bar += FixStrSize(GetString(row1, "TaxShId"), 8);							// len 8
            if (IsChecked(row1, "final")) {
                bar += "1";					// len 1
            }
            else {
                bar += "2";					// len 1
            }
            string busNumber = GetString(row1, "BN1") + GetString(row1, "BN2") + GetString(row1, "BN3");
            bar += FixStrSize(busNumber, 15);								// len 15
            bar += "    ";												// len 4

            bar += FixStrSize(" ", 96);									// address part is not implemented
            bar += FixStrSize(" ", 96);									// address part is not implemented
            bar += "   ";												// len 3

            for (int part = 0; part < 3; part++) {
                string prefixPart = Convert.ToString(part + 1);
                bar += FixStrSize(MakeValidName(GetString(row1, "P" + prefixPart + "FName")), 30);
                bar += FixStrSize(GetString(row1, "P" + prefixPart + "LName"), 30);
                bar += FixStrSize(GetString(row1, "P" + prefixPart + "Sin"), 8, '0');

                string partPercent = "000000";
                int percVal = (int)(ToDbl(row1["P" + prefixPart + "Perc"]) * 10000);
                if (percVal != 0) {
                    partPercent = Convert.ToString(percVal);
                    for (; partPercent.Length < 6; partPercent = "0" + partPercent) { }
                    partPercent = partPercent.Substring(0, 6);
                }
                bar += partPercent;							//leanth 6
            }
            // Amounts are joined with "-". Each is the line code, then "&" if negative, then the
            // absolute whole-dollar value. Example: L8141 1500.4 then L9946N -200 gives
            // 81411500-...-9946&200. Values that are zero, or whose rounded integer part is 0, are
            // skipped.
            bool first = true;
            for (int i = 0; i < RentNetTable.GetLength(0); i++) {
                DataRow dtR;
                if (!RentNetTable[i, 2].Equals("1"))
                    dtR = row2;
                else
                    dtR = row1;

                double val = ToDbl(dtR[RentNetTable[i, 1]]);

                if (!Nzero(val)) continue;
                val = Math.Round(val, 2);
                if ((int)val == 0) continue;
                if (!first) {
                    bar += "-";
                }
                else {
                    first = false;
                }
                string amount = Convert.ToString((int)Math.Abs(val));
                bar += (RentNetTable[i, 0] + (val < 0 ? "&" : "") + amount);
            }
            // A zero L9369 appends the 9369 code with the value 1, directly after the last amount.
            if (row1.L9369 == 0)
                bar += "93691";
            bar += "-EOD";
            return bar;
        }
    }
}
