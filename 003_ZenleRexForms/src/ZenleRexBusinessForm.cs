/*
 * Builds a business-income form from a fixed list of page files and decides at print time how many
 * of those pages to send. The constructor chooses one of two eight-entry page lists based on the
 * row and passes it to the base form. AddPrintForms reads LineG and LineI of T2124P4 for that row.
 * It then appends six or eight entries of formFiles to the caller's collection and returns a
 * matching array that holds the row once per page.
 */
using ZenleRex.TaxEngine;
using System.Collections.Specialized;
namespace ZenleRex.Forms
{
    public class ZenleRexBusinessForm : ZenleRexForm
    {
        public ZenleRexBusinessForm(int id, string name, int row, string enDesc, string frDesc)
            : base(id, name, row, row >= 12 && row <= 17 ? t2125ProfForm : t2125Form, enDesc, frDesc, true)
        {
        }

        public override int[] AddPrintForms(StringCollection col)
        {
            // Determine whether or not two more pages should be printed out
            double val1 = TaxApplication.CurrentEngineManager.GetValue("T2124P4", "LineG", row);
            double val2 = TaxApplication.CurrentEngineManager.GetValue("T2124P4", "LineI", row);
            // Six pages always print; a positive value in either line, for example LineG = 120,
            // raises the count to eight, while zero in both keeps it at six.
            int categoryCounter = 6;
            if (val1 > 0 || val2 > 0)
            {
                categoryCounter += 2;
            }

            int[] rows = new int[categoryCounter];
            for (int index = 0; index < categoryCounter; index++)
            {
                col.Add(formFiles[index]);
                // Each page is paired with this form's row, so the returned array has the same
                // length and order as the entries just added to col.
                rows[index] = row;
            }
            return rows;
        }
        private static string[] t2125Form = new string[] { "Federal\\T2125p1.tfd", "Federal\\T2125P2.tfd", "Federal\\T2125p3.tfd", "Federal\\T2125p4.tfd", "Federal\\T2125p5.tfd", "Federal\\T2125p6.tfd", "Federal\\T1139p1.tfd", "Federal\\T1139p2.tfd" };
        private static string[] t2125ProfForm = new string[] { "Federal\\T2125p1.tfd", "Federal\\T2125p2.tfd", "Federal\\T2125p3.tfd", "Federal\\T2125p4.tfd", "Federal\\T2125p5.tfd", "Federal\\T2125p6.tfd", "Federal\\T1139p1.tfd", "Federal\\T1139p2.tfd" };
    }
}
