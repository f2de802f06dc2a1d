/*
 * Two forms whose printed pages depend on engine values. Schedule 5 always prints page 1, and adds
 * page 2 when any of rows 1–4 of FS5List L307L3 is non-zero. The fishing form always prints its
 * first five files, and adds the last two when T2124P4 LineG or LineI is positive for its row.
 */
using CoreGraphics;
using Foundation;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
	public class ZenleRexS5Form : ZenleRexForm
	{
		public ZenleRexS5Form (int id, string name, int row, string enDesc, string frDesc)
			: base (id, name, row, enDesc, frDesc, true)
		{
			// The base constructor leaves the file list null, so TpsFiles supplies both pages and
			// a matching page array.
			TpsFiles = new string[2] { fs5[0], fs5[1] };
		}

		static string[] fs5 = new string[] { "Federal\\5000-s5-p1.tfd",
				   "Federal\\5000-s5-p2.tfd" };
		bool Nzero (double val)
		{ return !(val > -0.0099 && val < 0.0099); }

		public override int[] AddPrintForms (System.Collections.Specialized.StringCollection col)
		{
			TaxEngineManager m = TaxApplication.CurrentEngineManager;
			col.Add (fs5 [0]);
			int sz = 1;

			if (Nzero (m.GetValue ("FS5List", "L307L3", 1)) || Nzero (m.GetValue ("FS5List", "L307L3", 2)) ||
			    Nzero (m.GetValue ("FS5List", "L307L3", 3)) || Nzero (m.GetValue ("FS5List", "L307L3", 4))) {
				sz++;
				col.Add (fs5 [1]);
			}
			int[] rows = new int[sz];
			for (int i = 0; i < sz; i++) {
				rows [i] = row;
			}
			return rows;
		}
	}

	public class ZenleRexFishingForm : ZenleRexForm
	{

		public ZenleRexFishingForm (int id, string name, int row, string enDesc, string frDesc)
			: base (id, name, row, t2121Form, enDesc, frDesc, true)
		{
		}

		static string[] t2121Form = new string[] { "Federal\\t2121p1.tfd",
				"Federal\\t2121p2.tfd",
				"Federal\\t2121p3.tfd",
				"Federal\\t2121p4.tfd",
				"Federal\\t2121p5.tfd",
                "Federal\\T1139p1.tfd",
                "Federal\\T1139p2.tfd" };

		public override int[] AddPrintForms (System.Collections.Specialized.StringCollection col)
		{
			// Read for this form's row; the local names do not match the lines read.
			double li = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.GetValue ("T2124P4", "LineG", row);
			double lk = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.GetValue ("T2124P4", "LineI", row);
			int sz = 5;

			// Values must be strictly positive; negative amounts leave the two T1139 pages off.
			if (li > 0 || lk > 0) {
				sz = sz + 2;
			}
			int[] rows = new int[sz];
			for (int i = 0; i < sz; i++) {
				col.Add (formFiles [i]);
				rows [i] = row;
			}
			return rows;
		}
	}
}
