/*
 * Prints the Schedule 3 attachment as one sheet per 50 rows of the AttachS3 table, giving each
 * sheet its starting row.
 */
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
	public class ZenleRexS3AttachForm : ZenleRexForm
	{
		public ZenleRexS3AttachForm (int index)
			: base (index, "FS3Attach",
		   "Federal\\AttachS3.tfd",
		   "Schedule3(attach.): Capital Gains (or Losses)",
		   "Annexe3(attach.): Gains (ou pertes) en capital", true)
		{
		}
		// One sheet per 50 rows
		public override int[] AddPrintForms (StringCollection col)
		{
			int i = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.RowCount ("AttachS3");
			// For example, 120 rows gives 2 full sheets plus 1 for the remainder: offsets 0, 50
			// and 100. Zero rows gives no sheets.
			int j = (i / 50);
			if (i % 50 != 0)
				j++;
			int[] rows = new int[j];
			string Form = this.formFiles [0];
			for (int m = 0; m < j; m++) {
				col.Add (Form);
				rows [m] = m * 50;
			}
			return rows;
		}
	}
}
