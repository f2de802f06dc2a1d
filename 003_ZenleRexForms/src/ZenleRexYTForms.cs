#region Using Directives


using SG = ZenleRex.Graphics;
using System.Collections.Specialized;

#endregion

namespace ZenleRex.Forms
{
    public class ZenleRexYTForms : ZenleRexProvForms
    {
        public ZenleRexYTForms(ZenleRex.TaxEngine.TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
		{
		}

		public override ZenleRexForm[] AllForms
		{
			get { return _YukonForms;}
		}

		/// <summary>
		/// PF428 takes -1 and the two-page yt428 array instead of one file. yt428 is static, so it
		/// exists before this instance array is built.
		/// </summary>
		private ZenleRexForm[] _YukonForms = new ZenleRexForm[] 
        {  
            //Provincial Forms
			new ZenleRexForm(20, "PF428", -1, yt428, "YT428: Yukon Tax", "YT428: Impôt du Yukon", false),
			new ZenleRexForm(21, "PF432", @"Yukon\5011-c1.tfd", "YT432: Yukon First Nations Tax", "YT432: Impôt des Premières nations du Yukon", false),
			new ZenleRexForm(22, "PF479", @"Yukon\5011-tc.tfd", "YT479: Yukon Credits", "YT479: Crédits du Yukon", false),
			new ZenleRexForm(23, "PS2", @"Yukon\5011-s2.tfd", ZenleRexProvForms.s2Enlabel, ZenleRexProvForms.s2Frlabel, true),
			new ZenleRexForm(24, "PS11", @"Yukon\5011-s11.tfd", ZenleRexProvForms.s11Enlabel, ZenleRexProvForms.s11Frlabel, true),
			new ZenleRexForm(25, "PWS", @"Yukon\5011-d.tfd", ZenleRexProvForms.wrkEnLabel, ZenleRexProvForms.wrkFrLabel, true)
        };

		private static string[] yt428 = { @"Yukon\5011-c-p1.tfd", @"Yukon\5011-c-p2.tfd" };

		public override string T1P1
		{
            get { return @"Yukon\T1GenP1.tfd";  }
		}

		public override string T1PD2
		{
			get { return @"Yukon\T1GenPD2.tfd"; }
		}

        public override string T1P4
        {
            get { return @"Yukon\T1GenP4.tfd"; }
        }

        public override BarCodeSpace[] BarCodeOffsetP1
        {
            get
            {
				// Each rectangle is given by two points. The third and fourth share an x range of
				// 51 to 675 and overlap in y from 592 to 914.
				BarCodeSpace[] barCodes = new BarCodeSpace[4];
				SG.STPoint p1 = new SG.STPoint(50, 970);
				SG.STPoint p2 = new SG.STPoint(1260, 1530);
				barCodes[0] = new BarCodeSpace(p1, p2);
				barCodes[1] = new BarCodeSpace(new SG.STPoint(56, 35), new SG.STPoint(1223, 137));
				barCodes[2] = new BarCodeSpace(new SG.STPoint(51, 592), new SG.STPoint(675, 967));
				barCodes[3] = new BarCodeSpace(new SG.STPoint(51, 498), new SG.STPoint(675, 914));
				return barCodes;
            }
        }



		public override StringCollection PrintForms
		{
			get
			{
				StringCollection col = new StringCollection();
				col.Add("PF428");
				col.Add("PF432");
				col.Add("PF479");

				if (PrintAll || GetValue("PS2", "Line9") != 0)
					col.Add("PS2");

				if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 || GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 || GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
					col.Add("PS11");

				return col;
			}
		}

		/// <summary>
		/// Returns a list of print forms to print that cannot be 
		/// condensed to save paper
		/// </summary>
		public override StringCollection GetNonCondensedPrintForms(ZenleRex.TaxEngine.TaxProcessor processor)
		{
			StringCollection col = new StringCollection();
			// PF432 is listed here as well as in PrintForms so that it is among the forms that
			// cannot be condensed. The processor argument is not read.
			if (Nzero(GetValue("UserTaxResult", "Line432")))
				col.Add("PF432");

			return col;
		}


    }
}
