/*
 * Saskatchewan set of provincial forms: the form table gives each form's code name and page files,
 * and PrintForms and GetNonCondensedPrintForms read return values through GetValue to pick which
 * codes are printed. PF428 is always printed. Every other form is chosen by testing specific table
 * lines, so a new form needs both a table entry and a test here.
 */
#region Using Directives

using System.Collections.Specialized;

using STEM = ZenleRex.TaxEngine.TaxEngineManager;

#endregion

namespace ZenleRex.Forms
{
    public class ZenleRexSKForms : ZenleRexProvForms
    {
        public ZenleRexSKForms(ZenleRex.TaxEngine.TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

		public override ZenleRexForm[] AllForms
		{
			get { return _SaskatchewanForms; }
		}

		/// <summary>
		/// The leading numbers run 20, 22 to 25 and 27. PF428 passes -1 and the page array p428
		/// instead of one file, and PWS passes two page files. p428 is static, so it is set before
		/// this instance array reads it.
		/// </summary>
		private ZenleRexForm[] _SaskatchewanForms = new ZenleRexForm[] 
        {
			// Provincial Forms
			new ZenleRexForm(20, "PF428", -1, p428, @"SK428: Saskatchewan Income Tax and Credits", @"SK428: Impôt sur le revenu et crédits de la Saskatchewan", false),
			new ZenleRexForm(22, "RC360", @"Saskatchewan\RC360.tfd", "RC360: Saskatchewan Graduate Retention Program", "RC360: Programme pour la rétention des diplômés de la Saskatchewan", false),
            new ZenleRexForm(23, "PS2", @"Saskatchewan\5008-s2.tfd", ZenleRexProvForms.s2Enlabel, ZenleRexProvForms.s2Frlabel, true),
            new ZenleRexForm(24, "PS11", @"Saskatchewan\5008-s11.tfd", ZenleRexProvForms.s11Enlabel, ZenleRexProvForms.s11Frlabel, true),
        	new ZenleRexForm(25, "SKT1237", @"Saskatchewan\t1237.tfd",  "T1237: Saskatchewan farm and small business capital gains tax credit", "T1237: Crédit d’impôt de la saskatchewan pour gains en capital sur biens agricoles et actions de petites entreprises", true),
			new ZenleRexForm(27, "PWS", @"Saskatchewan\5008-d-p1.tfd", @"Saskatchewan\5008-d-p2.tfd", ZenleRexProvForms.wrkEnLabel, ZenleRexProvForms.wrkFrLabel, true)
        };

        /// <summary>
        /// Pages of the provincial 428 form
        /// </summary>
		private static string[] p428 = { @"Saskatchewan\5008-c-p1.tfd", @"Saskatchewan\5008-c-p2.tfd", @"Saskatchewan\5008-c-p3.tfd" };


		/// <summary>
		/// Returns a list of the print forms based on the values of the return
		/// </summary>
		public override StringCollection PrintForms
		{
			get
			{
				StringCollection col = new StringCollection();
				col.Add("PF428");

                if (Nzero(GetValue("SK479A", "Line10")) || Nzero(GetValue("SK479A", "Line11"))) col.Add("RC360");
				if (Nzero(GetValue("PS2", "Line11"))) col.Add("PS2");
                // PS11 prints if any of six lines (2, 3, 4, 13, 20 or 21) passes the Nzero test.
                if (Nzero(GetValue("PS11", "Line13")) || Nzero(GetValue("PS11", "Line2")) || Nzero(GetValue("PS11", "Line3")) || Nzero(GetValue("PS11", "Line4")) || Nzero(GetValue("PS11", "Line21")) || Nzero(GetValue("PS11", "Line20"))) col.Add("PS11");
                if (Nzero(GetValue("T1237", "Line32"))) col.Add("SKT1237");
				if (Nzero(GetValue("T1284", "Line1")) || Nzero(GetValue("T1284", "Line2"))) col.Add("SKT1284");

				return col;
			}
		}

        protected override bool PrintS2
        {
            get
            {
				return Nzero(GetValue("PS2", "Line1")) || Nzero(GetValue("PS2", "Line2")) || Nzero(GetValue("PS2", "Line3")) || Nzero(GetValue("PS2", "Line4")) || Nzero(GetValue("PS2", "Line5")) || Nzero(GetValue("PS2", "Line6")) ||
                       (Nzero(GetValue("PS2", "Line10")) && GetValue("PS2", "Line10") != 1) ;
            }
        }

		/// <summary>
		/// Returns a list of print forms to print that cannot be 
		/// condensed to save paper
		/// </summary>
		public override StringCollection GetNonCondensedPrintForms(ZenleRex.TaxEngine.TaxProcessor processor)
		{
			// These three tests repeat the PrintForms conditions for RC360, SKT1237 and SKT1284,
			// so those forms appear in both lists. The processor argument is not read.
			StringCollection col = new StringCollection();
            if (Nzero(GetValue("SK479A", "Line10")) || Nzero(GetValue("SK479A", "Line11"))) col.Add("RC360");
			if (Nzero(GetValue("T1237", "Line32"))) col.Add("SKT1237");

			if (Nzero(GetValue("T1284", "Line1")) || Nzero(GetValue("T1284", "Line2"))) col.Add("SKT1284");

			return col;
		}



    }
}
