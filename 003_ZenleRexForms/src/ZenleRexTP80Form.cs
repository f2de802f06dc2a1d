/*
 * Quebec TP80 form whose four TP80 pages always print. TP80Processor then decides from the form's
 * row whether the TP1086 pages and the two TP80_1 pages follow.
 */
#region Using Directives

using System.Collections.Specialized;


using STTE = ZenleRex.TaxEngine;
#endregion

namespace ZenleRex.Forms
{
    public class ZenleRexTP80Form : ZenleRexForm
    {
        public ZenleRexTP80Form(int id, string name, int row, string enDesc, string frDesc)
            : base(id, name, row, enDesc, frDesc, true)
        {
            TpsFiles = new string[] { tp80[0], tp80[1], tp80[2], tp80[3], tp1086[0], tp1086[1], tp1086[2], tp80_1[0], tp80_1[1] };
        }

		private static string[] tp80 = new string[] { @"Quebec\TP80_p1.tfd", @"Quebec\TP80_p2.tfd", @"Quebec\TP80_p3.tfd", @"Quebec\TP80_p4.tfd" };
		private static string[] tp80_1 = new string[] { @"Quebec\TP80_1_p1.tfd", @"Quebec\TP80_1_p2.tfd" };
		private static string[] tp1086 = new string[] { @"Quebec\TP1086_23_12_p_p1.tfd", @"Quebec\TP1086_23_12_p_p2.tfd", @"Quebec\TP1086_23_12_p_p3.tfd" };

        /// <summary>
        /// n counts the appended pages so the returned row array lines up one-to-one with the new
        /// entries in col. For example, TP1086 without its third page plus TP80_1 gives 4 + 2 + 2 =
        /// 8 rows, all equal to row. All checks true gives 9, the full TpsFiles list.
        /// </summary>
        public override int[] AddPrintForms(StringCollection col)
        {
            col.Add(tp80[0]);
            col.Add(tp80[1]);
            col.Add(tp80[2]);
            col.Add(tp80[3]);
            int n = 4;

            if (STTE.TP80Processor.HasTP1086_23_12(row))
            {
                n += 2;
                col.Add(tp1086[0]);
                col.Add(tp1086[1]);
                if (STTE.TP80Processor.HasTP1086_23_12A(row))
                {
                    ++n;
                    col.Add(tp1086[2]);
                }
            }

            // This check is independent of the TP1086 ones, so the TP80_1 pages can directly
            // follow the TP80 pages.
            if (STTE.TP80Processor.HasTP80_1(row))
            {
                n += 2;
                col.Add(tp80_1[0]);
                col.Add(tp80_1[1]);
            }

            int[] rows = new int[n];
            for (int i = 0; i < n; ++i)
                rows[i] = row;
            return rows;
        }
    }
}
