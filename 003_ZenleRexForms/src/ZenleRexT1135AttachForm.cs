/*
 * Attached T1135 statement form numbered by idx; the base gets a fixed code, template path and
 * bilingual titles, then the name and form file take idx-suffixed values.
 */
using System.Collections.Specialized;
using ZenleRex.Graphics;

namespace ZenleRex.Forms
{
	public class ZenleRexT1135AttachForm : ZenleRexForm
	{
		private string _tabName;

		public ZenleRexT1135AttachForm(int index, string idx) : 
			base(index, "T1135A", "Federal\\T1135A.tfd", 
			"T1135(attach.): Foreign Income Verification Statement", 
			"T1135(attach.): Bilan de vérification du revenu étranger", true)
		{
			_tabName = "T1135_AT" + idx;
			name = "T1135A" + idx;
            // Replaces the base's form files with one idx-specific path, e.g. idx "2" gives
            // Federal\T1135A2.tfd.
            formFiles = new string[1];
            formFiles[0] = "Federal\\T1135A" + idx + ".tfd";
		}

		public override int[] AddPrintForms(StringCollection col)
		{
			// Empty array: this form adds no print forms and leaves col unchanged.
			return new int[0];
		}
	}
	

}
