/*
 * Helpers for a tax form processor that work on the engine's DataTables. They read, sum or find
 * the largest value in a column across rows, write values into the current row (rowId) or a given
 * row, read checkbox answers, round money products, validate a PIN check digit, and derive NETFILE
 * flags (marital status, 5522, 5773, 5565, 6089) from the user's data. Most table lookups go
 * through engMgr.FindTable by name. The summing and checkbox readers swallow failures and fall
 * back to 0 or false. InitMarriedStatus fills the fields that IsMaried, IsMariedNo5522, F5522 and
 * F5773 read, so it has to run before they are used.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxFormProcessor: NetfileEfileHandlerInterface
    {
        protected bool CheckMod10(string pin)
        {
            try
            {
                // Rejects anything Convert.ToInt32 cannot parse, including values past the int
                // range, before the digit-by-digit work below.
                Convert.ToInt32(pin);
            }
            catch (Exception e)
            {
                return false;
            }
            // Parsing still accepts signs and surrounding spaces, so this second check keeps the
            // PIN to plain digits only.
            if (!pin.All(ch => ch >= '0' && ch <= '9'))
                return false;

            int i, j, len;
            string thePIN = pin;

            // Short PINs get leading zeros up to 8 digits, so "123" is checked as "00000123".
            // Longer PINs keep their length, and the weights are still counted from the right.
            while (thePIN.Length < 8)
                thePIN = "0" + thePIN;

            len = thePIN.Length;

            int[] PINdigits = new int[len];
            int[] weightTable = new int[len];
            int[] productTable = new int[len];

            for (i = 0; i < len; i++)
                PINdigits[i] = Convert.ToInt32(thePIN.Substring(i, 1));


            // Create the weight table;
            j = 0;
            // Weights alternate 1, 2, 1, 2 going leftward from the last digit. The check digit's
            // weight is then replaced by 0, so the digit just before it has weight 2.
            for (i = len - 1; i >= 0; i--)
                weightTable[i] = (j++ % 2) + 1;

            // The last PIN digit has a weight of 0 since its the check
            // digit:

            weightTable[len - 1] = 0;

            // Create the product table;
            for (i = 0; i < len - 1; i++)
                productTable[i] = PINdigits[i] * weightTable[i];

            // Products are joined as text so that a two-digit product adds its digits separately,
            // e.g. 14 counts as 1+4.
            string productString = "";
            for (i = 0; i < len - 1; i++)
                productString += Convert.ToString(productTable[i]);

            int[] digits = new int[productString.Length];

            for (i = 0; i < productString.Length; i++)
                digits[i] = Convert.ToInt32(productString.Substring(i, 1));

            int total = 0;
            for (i = 0; i < productString.Length; i++)
                total += digits[i];

            // A total that is a multiple of 10 maps to remainder 10, which gives check digit 0
            // rather than 10. Example "12345674": products 2,2,6,4,10,6,14 give digits summing to
            // 26, remainder 6, check digit 4, so the PIN passes.
            int remainder = total % 10 != 0 ? total % 10 : 10;
            int lastDigit = 10 - remainder;

            return lastDigit == PINdigits[len - 1];

        }

        public bool HasSelfEmployment
        {
            get
            {
                // True when Nzero holds for any of the five listed income lines. The evaluation
                // stops at the first match.
                return Nzero(userIncome.Line135) || Nzero(userIncome.Line137) || Nzero(userIncome.Line139) || Nzero(userIncome.Line141) || Nzero(userIncome.Line143);
            }
        }

        public bool HasSelfEmploymentN
        {
            get
            {
                // Same test as HasSelfEmployment, but over Line122 and the N-suffixed lines.
                return Nzero(userIncome.Line122) || Nzero(userIncome.Line135N) || Nzero(userIncome.Line137N) || Nzero(userIncome.Line139N) || Nzero(userIncome.Line141N) || Nzero(userIncome.Line143N);
            }
        }

        public string ProvicialSymbol(string prov)
        {
            return engMgr.ProvicialSymbol(prov);
        }

        protected bool MultipleRows(string tableName, string columnName)
        {
            DataTable dt = engMgr.FindTable(tableName);
            if (dt == null)
                return false;

            // A missing table or one with at most one row cannot have multiple rows, so both cases
            // give false.
            if (dt.Rows.Count <= 1)
                return false;

            int i = 0;
            double val;
            // The loop stops as soon as two rows with a non-zero value are counted, since that
            // already settles the answer.
            for (int c = 0; c < dt.Rows.Count && i <= 1; c++)
            {
                try
                {
                    val = (double)dt.Rows[c][columnName];
                    if (Nzero(val)) i++;
                }
                catch (Exception ex)
                {
                    try
                    {
                        val = Convert.ToDouble(dt.Rows[c][columnName]);
                        if (Nzero(val)) i++;
                    }
                    catch (Exception ex1)
                    {
                        // A cell that cannot be converted, such as DBNull, ends the whole scan
                        // with false, even if an earlier row was counted.
                        return false;
                    }
                }
            }
            return i > 1;
        }
        protected double GetMultiValue(string tableName, string columnName)
        {
            return GetMultiValue(engMgr.FindTable(tableName), columnName);
        }
        /// <summary>
        /// Sums a column over every row. Null cells are skipped, cells boxed as other numeric types
        /// are converted, and cells that cannot be converted add nothing. An unknown column name
        /// makes each row fail quietly, so the sum is 0.
        /// </summary>
        protected double GetMultiValue(DataTable dt, string columnName)
        {
            if (dt == null)
                return 0;
            double thesum = 0;
            DataColumn dc = null;
            try
            {
                dc = dt.Columns[columnName];
            }
            catch (Exception e)
            {

            }
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    if (!dt.Rows[i].IsNull(dc))
                        thesum += (double)dt.Rows[i][dc.Ordinal];
                }
                catch (Exception e)
                {
                    try
                    {
                        thesum += Convert.ToDouble(dt.Rows[i][dc.Ordinal]);
                    }
                    catch (Exception ex)
                    {
                        // ignore it
                    }
                }
            }

            return thesum;
        }

        /// <summary>
        /// Integer version of the column sum. Values that are not boxed as int go through
        /// Convert.ToInt32, which rounds to the nearest integer with ties to even, so 2.5 adds 2.
        /// </summary>
        protected int GetMultiInt(DataTable dt, string columnName)
        {
            if (dt == null)
                return 0;
            int thesum = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    if (!dt.Rows[i].IsNull(dt.Columns[columnName]))
                        thesum += (int)dt.Rows[i][columnName];
                }
                catch (Exception e)
                {
                    try
                    {
                        thesum += Convert.ToInt32(dt.Rows[i][columnName]);
                    }
                    catch (Exception ex)
                    {
                        // ignore it
                    }
                }
            }

            return thesum;
        }

        protected int GetLargerInt(DataTable dt, string columnName)
        {
            if (dt == null)
                return 0;
            // Starting at 0 means an empty table, or one whose values are all zero or negative,
            // returns 0.
            int large = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    // Only cells boxed as int take part in the comparison here. Other numeric types
                    // go to the catch below, which converts them before comparing.
                    if (!dt.Rows[i].IsNull(dt.Columns[columnName]) && (int)dt.Rows[i][columnName] > large)
                        large = (int)dt.Rows[i][columnName];
                }
                catch (Exception e)
                {
                    try
                    {
                        // Here the converted value is compared in the same way.
                        int conv = Convert.ToInt32(dt.Rows[i][columnName]);
                        if (conv > large)
                            large = conv;
                    }
                    catch (Exception ex)
                    {
                        // ignore it
                    }
                }
            }

            return large;
        }
        /// <summary>
        /// Same sum as GetMultiValue(DataTable, string), but the table is looked up in the engine
        /// that TaxApplication.EngineForId returns for id, not in this processor's engMgr.
        /// </summary>
        protected double GetMultiValue(int id, string tableName, string columnName)
        {
            TaxEngineManager mgr = TaxApplication.EngineForId(id);
            double thesum = 0;
            DataTable dt = mgr.FindTable(tableName);
            if (dt == null)
                return 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    if (!dt.Rows[i].IsNull(dt.Columns[columnName]))
                        thesum += (double)dt.Rows[i][columnName];
                }
                catch (Exception e)
                {
                    try
                    {
                        thesum += Convert.ToDouble(dt.Rows[i][columnName]);
                    }
                    catch (Exception ex)
                    {
                        // ignore it
                    }
                }
            }

            return thesum;
        }
        protected double GetDetailedAmount(string tableName)
        {
            return engMgr.GetDetailedAmount(tableName);
        }
        protected double GetDetailedAmount(DataTable dt)
        {
            return engMgr.GetDetailedAmount(dt);
        }

        protected DataRowCollection GetRows(string tableName)
        {
            int sin = Convert.ToInt32(engMgr.FindTable("UserInfo").Rows[rowId]["SIN"]);
            // Returns the table's live row collection, so edits through it change the table
            // itself. A missing table gives null.
            DataTable dt = engMgr.FindTable(tableName);
            if (dt == null)
                return null;
            return dt.Rows;
        }

        /// <summary>
        /// Writes into the processor's current row, rowId. A bad row index, an unknown column or a
        /// rejected value is swallowed, and nothing is written.
        /// </summary>
        protected void SetValue(DataTable dt, string columnName, double val)
        {
            try
            {
                dt.Rows[rowId][columnName] = val;
            }
            catch (Exception e)
            {
            }
    
        }

        protected void SetValue(string tableName, string columnName, double val)
        {
            try
            {
                engMgr.FindTable(tableName).Rows[rowId][columnName] = val;
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// Same as the rowId version, but for an explicit row index. A missing table also ends
        /// silently.
        /// </summary>
        protected void SetValue(string tableName, string columnName, int index, double val)
        {
            try
            {
                engMgr.FindTable(tableName).Rows[index][columnName] = val;
            }
            catch (Exception e)
            {
            }
        }
        protected void SetValue(DataTable dt, string columnName, int index, double val)
        {
            try
            {
                dt.Rows[index][columnName] = val;
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Floors the difference at zero, e.g. Sub(5, 8) is 0 and Sub(8, 5) is 3.
        /// </summary>
        protected double Sub(double val1, double val2)
        {
            double val = val1 - val2;
            if (val < 0)
                return 0;
            return val;
        }
        /// <summary>
        /// The first operand is rounded to cents before multiplying, and the product is rounded
        /// again, with halves going away from zero. For example, 19.99 × 0.15 = 2.9985, which
        /// becomes 3.00.
        /// </summary>
        protected double DolMultiply(double val1, double val2)
        {
            double dv1 = Math.Round(val1, 2, MidpointRounding.AwayFromZero);
            double subt = dv1 * val2;
            return Math.Round(subt, 2, MidpointRounding.AwayFromZero);
        }
        protected double DolMultiplyQC(double val1, double val2)
        {
            double dv1 = Math.Round(val1, 2, MidpointRounding.AwayFromZero);
            double subt = dv1 * val2;
            // Products whose magnitude is above 0.001 get 0.0005 added before rounding. A product
            // of 2.0046 becomes 2.0051 and rounds to 2.01, where DolMultiply gives 2.00. The
            // positive nudge also moves negative products toward zero.
            if (subt > 0.001 || subt < -0.001)
                subt += 0.0005;
            return Math.Round(subt, 2, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Returns the value stored by InitMarriedStatus, including a spouse declared only through
        /// form 5522.
        /// </summary>
        public bool IsMaried
        {
            get { return _isMaried; }
        }
        public bool IsMariedNo5522
        {
            get { return _isMariedNo5522;  }
        }


        protected void InitMarriedStatus()
        {
            // MaritalStatus codes "1" and "2" count as married on their own. The comparison is
            // exact-string.
            _isMariedNo5522 = userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2");

            // A "Yes" answer to L5522_1 on the NETFILE table also makes the user married. The
            // match is case-sensitive, so "yes" does not count.
            _isMaried = _isMariedNo5522 || GetString(Netfile, "L5522_1").Equals("Yes");
        }

        protected int F5522
        {
            get
            {
                // The checks run in order and the first match decides. Married by status gives 0,
                // then a non-zero Line305 gives 0, then a non-zero Line303 gives 1.
                if (_isMariedNo5522)
                    return 0;
                if (!Zero(userFederalTax.Line305))
                    return 0;

                if (!Zero(userFederalTax.Line303))
                    return 1;

                // The tuition exception applies only when FS6 L382 starts with "N" and L391 starts
                // with "Y". In that case a 5522 "Yes" alone does not set the flag.
                bool noTuition = GetString("FS6", "L382").StartsWith("N") && GetString("FS6", "L391").StartsWith("Y");
                if (GetString(Netfile, "L5522_1").Equals("Yes") && !noTuition) 
                    return 1;
                return 0;
            }
        }

        protected bool F5773
        {
            get
            {
                // True only for a user not married by status who answered 5522 "Yes" and did not
                // check L5522_b on NETFILE.
                return !_isMariedNo5522 && GetString(Netfile, "L5522_1").Equals("Yes") && !engMgr.IsChecked("NETFILE", "L5522_b");
            }
        }

        protected bool IsChecked(string valstr)
        {
            try
            {
                // Case-insensitive, so "y", "Yes" and "YES" all count. A null string throws inside
                // the try and gives false.
                if (valstr.ToUpper().Equals("Y"))
                    return true;
                if (valstr.ToUpper().Equals("YES"))
                    return true;
            }
            catch (Exception e)
            {
            }
            return false;
        }

        protected bool IsChecked(DataRow row, string val)
        {
            try
            {
                if (row.IsNull(val))
                    return false;
                string valstr = row[val].ToString();
                if (valstr.ToUpper().Equals("Y"))
                    return true;
                if (valstr.ToUpper().Equals("YES"))
                    return true;
                // A cell whose text equals its own column name (case-sensitive) also counts as
                // checked, e.g. column "check1" holding "check1".
                if (valstr.Equals(val))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        protected bool IsChecked(string table, string col)
        {
            try
            {
                string valstr = GetString(table, col);
                // Unlike the string and DataRow overloads, these comparisons are case-sensitive:
                // only "Y", "Yes" or the column name itself count.
                if (valstr.Equals("Y"))
                    return true;
                if (valstr.Equals("Yes"))
                    return true;
                if (valstr.Equals(col))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        protected bool IsChecked(DataTable dt, string col)
        {
            try
            {
                // Only the first row is read. An empty table throws, which is caught and gives
                // false.
                return IsChecked(dt.Rows[0], col);
            }
            catch
            {
            }
            return false;
        }

        protected bool IsChecked(string table, string col, int row)
        {
            try
            {
                string valstr = GetString(table, col, row);
                if (valstr.Equals("Y"))
                    return true;
                if (valstr.Equals("Yes"))
                    return true;
                if (valstr.Equals(col))
                    return true;
            }
            catch
            {
            }
            return false;
        }
        protected bool IsChecked(int id, string table, string col)
        {
            try
            {
                // Reads the value through engMgr for the given id. The matching rules are the same
                // as the table-and-column overload.
                string valstr = engMgr.GetString(id, table, col);
                if (valstr.Equals("Y"))
                    return true;
                if (valstr.Equals("Yes"))
                    return true;
                if (valstr.Equals(col))
                    return true;
            }
            catch
            {
            }
            return false;
        }

        protected double ToDbl(object val)
        {
            try
            {
                // A null reference converts to 0. DBNull, non-numeric text or other failures are
                // caught and also give 0.
                return Convert.ToDouble(val);
            }
            catch (Exception e)
            {
            }
            return 0;
        }

        protected void SetF5565()
        {
            bool prov = ProvSymbol.Equals("QC");

            // Reset first, so the flag stays 0 unless a branch below sets it. Foreign tax on FS8
            // L1 blocks every branch.
            Netfile.L5565 = 0;
            bool foreignTax = GetValue("FS8", "L1") > 0;
            if (prov)
            {
                // For Quebec, value 1 needs a T4 Line16 total with no Line17 total, plus either
                // age 70 or over, or a non-zero UserT4AP Line20 total.
                if (!foreignTax && UserAge() >= 70 && Zero(GetMultiValue("T4", "Line17")) && Nzero(GetMultiValue("T4", "Line16")))
                {
                    Netfile.L5565 = 1;
                    return;
                }
                if (!foreignTax && Zero(GetMultiValue("T4", "Line17")) && Nzero(GetMultiValue("T4", "Line16")) && Nzero(GetMultiValue("UserT4AP", "Line20")))
                {
                    Netfile.L5565 = 1;
                    return;
                }
                return;
            }

            // Outside Quebec the T4 lines are swapped: Line17 must be non-zero and Line16 zero,
            // with the same age or UserT4AP Line20 alternative. Value 2 is set.
            if (!foreignTax && UserAge() >= 70 && Nzero(GetMultiValue("T4", "Line17")) && Zero(GetMultiValue("T4", "Line16")))
            {
                Netfile.L5565 = 2;
                return;
            }
            if (!foreignTax && Nzero(GetMultiValue("T4", "Line17")) && Zero(GetMultiValue("T4", "Line16")) && Nzero(GetMultiValue("UserT4AP", "Line20")))
            {
                Netfile.L5565 = 2;
                return;
            }

        }

        protected int Line6089
        {
            get
            {

                try
                {
                    // BC depends only on the check1 box of P479.
                    if (ProvSymbol.Equals("BC"))
                    {
                        if (IsChecked(P479, "check1"))
                            return 1;
                        return 0;
                    }
                    else if (ProvSymbol.Equals("ON") || ProvSymbol.Equals("NB"))
                    {
                        // Ontario and New Brunswick need both a non-zero PS12 Line5 and at least
                        // one non-empty P479 address line.
                        if (!Zero(GetValue("PS12", "Line5")))
                            if (GetString(P479, "Addr1").Length > 0 || GetString(P479, "Addr2").Length > 0 || GetString(P479, "Addr3").Length > 0)
                                return 1;
                        return 0;
                    }
                    else
                    {
                        if (GetString(P479, "Addr1").Length > 0 || GetString(P479, "Addr2").Length > 0 || GetString(P479, "Addr3").Length > 0)
                        {
                            // For other provinces any address line gives 1. The exception is
                            // Manitoba when Netfile.L5527 is 1, which gives 0.
                            if (Netfile.L5527 == 1 && ProvSymbol.Equals("MB"))
                                return 0;
                            return 1;
                        }
                        return 0;
                    }
                }
                catch(Exception e)
                {
                }
                return 0;
            }
        }

        /// <summary>
        /// The base version always throws, so any caller depends on a subclass overriding it to
        /// write the file.
        /// </summary>
        public virtual void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint)
        {
            throw new Exception("Used by Quebec prince only");
        }
    }
}
