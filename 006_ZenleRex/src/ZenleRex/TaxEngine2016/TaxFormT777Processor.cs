using System;
using System.Data;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Statement of employment expenses (T777), one per row (Seq 0 to 2). Its total, L9368, is
    /// added up over the rows into line 229 by the net income calculation.
    /// </summary>
    public class TaxFormT777Processor : TaxFormProcessor
    {
        TaxDataRep.T777Row row;

        public TaxFormT777Processor(TaxEngineManager currentEngineMgr, int row_id)
            : base(currentEngineMgr)
        {
            row = engMgr.DataCache.T777.Rows[row_id] as TaxDataRep.T777Row;
        }

        /// <summary>
        /// Blanks every column of the row but SIN and Seq. L9368 is blanked last, once processing
        /// has resumed, so that line 229 follows.
        /// </summary>
        public static bool ClearForm(TaxEngineManager engMgr, int row_id)
        {
            try
            {
                engMgr.SuspendProcessing("T777");
                foreach (DataColumn col in engMgr.DataCache.T777.Columns)
                {
                    if (!(col.ColumnName.Equals("SIN") || col.ColumnName.Equals("Seq") || col.ColumnName.Equals("L9368")))
                        engMgr.SetData("T777", col.ColumnName, row_id, "");
                }
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                engMgr.ResumeProcessing("T777");
            }
            engMgr.SetData("T777", "L9368", row_id, "");
            return true;
        }

        public override string ProcessForm()
        {
            if (row == null)
            {
                return "UserIncome";
            }

            // Parts A and B: capital cost allowance on musical instruments (class 8, 20%) and on
            // the motor vehicle (class 10 and class 10.1, 30% each).
            row.L1777 = CCA("A", "", 0.2);
            row.Line9 = CCA("B", "_1", 0.3) + CCA("B", "_2", 0.3);

            // Motor vehicle: the employment share of lines 5 to 12 by kilometres (line 3 over
            // line 4), less the allowances and reimbursements not included in income (line 15).
            row.Line13 = row.Line5 + row.Line6 + row.Line7 + row.Line8 + row.Line9 + row.Line10 + row.Line11 + row.Line12;
            double km = row.Line3 < row.Line4 ? row.Line3 : row.Line4;
            row.Line14 = row.Line4 > 0 ? DolMultiply(row.Line13, km / row.Line4) : 0.0;
            row.Line16 = Sub(row.Line14, row.Line15);
            row.L9281 = row.Line16;

            // Meals and entertainment count at 50%; tradesperson's tools at most 500.
            row.L8523 = DolMultiply(row.L8523_1, 0.5);
            if (row.L1770 > 500.0)
            {
                row.L1770 = 500.0;
            }
            row.Line2 = row.L8862 + row.L8520 + row.L9281 + row.L8523 + row.L9200 + row.L8910 + row.L8810 + row.L9270
                    + row.L1770 + row.L9131 + row.L1776 + row.L1777 + row.L9973;

            // Work space in the home: lines 17 to 21 less the personal part (line 22), plus the
            // amount carried from last year (line 23). The claim is limited to the employment
            // income left after the other expenses (line 25); the rest carries forward (Line26).
            row.Line24 = Sub(row.Line17 + row.Line18 + row.Line19 + row.Line20 + row.Line21, row.Line22) + row.Line23;
            row.Line25_1 = userIncome.Line101 + userIncome.Line104;
            row.Line25_3 = row.Line2 + row.Line25_2;
            row.Line25 = Sub(row.Line25_1, row.Line25_3);
            row.L9945 = row.Line24 < row.Line25 ? row.Line24 : row.Line25;
            row.Line26 = Sub(row.Line24, row.Line25);

            row.L9368 = row.Line2 + row.L9945;
            return "UserNetIncome";
        }

        /// <summary>
        /// One class of a CCA schedule. Columns 2 (UCC at the start of the year), 3 (acquisitions)
        /// and 4 (proceeds of dispositions) are entered; half of the net acquisitions stays out of
        /// this year's base. Writes the CCA (column 9) and the closing UCC (column 10) and returns
        /// the CCA. For example, 0 + 20000 - 0 at 30% gives 3000 and a closing UCC of 17000.
        /// </summary>
        private double CCA(string part, string cls, double rate)
        {
            double additions = ToDbl(row[part + "3" + cls]);
            double disposals = ToDbl(row[part + "4" + cls]);
            double ucc = ToDbl(row[part + "2" + cls]) + additions - disposals;
            double cca = DolMultiply(Sub(ucc, Sub(additions, disposals) / 2), rate);
            row[part + "9" + cls] = cca;
            row[part + "10" + cls] = ucc - cca;
            return cca;
        }
    }
}
