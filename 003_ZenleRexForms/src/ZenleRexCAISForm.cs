/*
 * Uses the same printing scheme for a single form that has no row. The constructor passes row -1
 * and a seven-entry page list. AddPrintForms reads LineG and LineI of T1163P3 without a row index
 * and appends five or seven entries of formFiles.
 */
using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexCAISForm : ZenleRexForm
    {
        public ZenleRexCAISForm(int id)
            : base(id, "FT1163", -1, T1163Form, "T1163: AgriStability and AgriInvest programs", "T1163: Programmes Agri-stabilité et Agri-investissement ", true)
        {
        }
        public override int[] AddPrintForms(StringCollection col)
        {
            double val1 = TaxApplication.CurrentEngineManager.GetValue("T1163P3", "LineG");
            double val2 = TaxApplication.CurrentEngineManager.GetValue("T1163P3", "LineI");
            // Five pages print by default; a positive LineG or LineI adds the final two entries,
            // for seven in all.
            int categoryCounter = 5;
            if (val1 > 0 || val2 > 0)
            {
                categoryCounter += 2;
            }
            int[] res = new int[categoryCounter];
            for (int i = 0; i < categoryCounter; i++)
            {
                col.Add(formFiles[i]);
                // Every entry of the returned array is 0, not a form row.
                res[i] = 0;
            }
            return res;
        }

        private static string[] T1163Form = new string[] { "Federal\\t1163p1.tfd", "Federal\\t1163p2.tfd", "Federal\\t1163p3.tfd", "Federal\\t1163p4.tfd", "Federal\\t1163p5.tfd", "Federal\\T1139Ap1.tfd", "Federal\\T1139Ap2.tfd" };
    }
}
