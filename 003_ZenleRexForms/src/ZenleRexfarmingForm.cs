/*
 * Builds a farming-income form that always uses the one eight-entry T2042Form list. AddPrintForms
 * reads LineG and LineI of T2042P4 for this form's row and appends six or eight entries of
 * formFiles to the collection. It returns an equal-length array filled with that row.
 */
using ZenleRex.TaxEngine;
using System.Collections.Specialized;

namespace ZenleRex.Forms
{
    public class ZenleRexFarmingForm : ZenleRexForm
    {
        public ZenleRexFarmingForm(int id, string name, int row, string enDesc, string frDesc)
            : base(id, name, row, T2042Form, enDesc, frDesc, true)
        { 
        }

        public override int[] AddPrintForms(StringCollection col)
        {
            // Determine whether or not two more pages should be printed out
            double val1 = TaxApplication.CurrentEngineManager.GetValue("T2042P4", "LineG", row);
            double val2 = TaxApplication.CurrentEngineManager.GetValue("T2042P4", "LineI", row);
            // If both values are zero or negative, six pages print; a positive value in either
            // line, such as LineI = 40, raises the count to eight.
            int categoryCounter = 6;
            if (val1 > 0 || val2 > 0)
            {
                categoryCounter += 2;
            }

            int[] rows = new int[categoryCounter];
            for (int index = 0; index < categoryCounter; index++)
            {
                col.Add(formFiles[index]);
                // rows[index] matches the page added to col at the same position.
                rows[index] = row;
            }
            return rows;
        }

        /// <summary>
        /// The last two entries are added only when LineG or LineI is positive.
        /// </summary>
        private static string[] T2042Form = new string[] { "Federal\\t2042p1.tfd", "Federal\\t2042p2.tfd", "Federal\\t2042p3.tfd", "Federal\\t2042p4.tfd", "Federal\\t2042p5.tfd", "Federal\\t2042p6.tfd", "Federal\\T1139Fp1.tfd", "Federal\\T1139Fp2.tfd" };
    }
}
