/*
 * Quebec TP128 form whose printed pages depend on the return. Its two TP128 pages always print,
 * and the TP1086 pages follow only when TP128Processor reports them for this form's row.
 */
#region Using Directives

using System.Collections.Specialized;


using STTE = ZenleRex.TaxEngine;
#endregion

namespace ZenleRex.Forms
{
    public class ZenleRexTP128Form : ZenleRexForm
    {
        public ZenleRexTP128Form(int id, string name, int row, string enDesc, string frDesc)
            : base(id, name, row, enDesc, frDesc, true)
        {
            TpsFiles = new string[] { tp128[0], tp128[1], tp1086[0], tp1086[1], tp1086[2] };
        }

		private static string[] tp128 = new string[] { @"Quebec\TP128_p1.tfd", @"Quebec\TP128_p2.tfd" };
		private static string[] tp1086 = new string[] { @"Quebec\TP1086_23_12_p1.tfd", @"Quebec\TP1086_23_12_p2.tfd", @"Quebec\TP1086_23_12_p3.tfd" };

        /// <summary>
        /// Appends page files to col and returns a row array of equal length, with every entry set
        /// to the form's row. With both TP1086 checks true, n is 2 + 2 + 1 = 5, matching the five
        /// files in TpsFiles.
        /// </summary>
        public override int[] AddPrintForms(StringCollection col)
        {
            col.Add(tp128[0]);
            col.Add(tp128[1]);
            int n = 2;

            if (STTE.TP128Processor.HasTP1086_23_12(row))
            {
                n += 2;
                col.Add(tp1086[0]);
                col.Add(tp1086[1]);
                // The third TP1086 page is checked only inside the first test, so it never prints
                // without pages one and two.
                if (STTE.TP128Processor.HasTP1086_23_12A(row))
                {
                    ++n;
                    col.Add(tp1086[2]);
                }
            }

            int[] rows = new int[n];
            for (int i = 0; i < n; ++i)
                rows[i] = row;
            return rows;
        }
    }
}
