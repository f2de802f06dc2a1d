/*
 * Supplies the Northwest Territories form set to the shared provincial base. It holds a fixed
 * table of form entries, replacement paths for the T1 pages and four barcode regions for page 1.
 * PrintForms reads current values through GetValue on every read, so its list follows the latest
 * entered data, and the non-condensed list is always empty.
 */
using System.Collections.Specialized;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;

namespace ZenleRex.Forms
{
    public class ZenleRexNWTForms : ZenleRexProvForms
    {

        /// <summary>
        /// Page files for the two-page PF428 entry. Multi-page entries use the constructor overload
        /// that takes -1 and a path array, while single-page entries pass one path.
        /// </summary>
        static string[] nt428 = new string[] { "NWT\\5012-c-p1.tfd",
										       "NWT\\5012-c-p2.tfd" };
        static string[] pws = new string[] { "NWT\\5012-d-p1.tfd",
                                             "NWT\\5012-d-p2.tfd",
                                             "NWT\\5012-d-p3.tfd" };

        /// <summary>
        /// PWS has an entry here, but PrintForms never adds its key.
        /// </summary>
        private ZenleRexForm[] _NWTForms = new ZenleRexForm[]
        { 
        new ZenleRexForm(20,"PF428",-1,nt428,"NT428: Northwest Territories Tax",
                    "NT428: Impôt des Territoires du Nord-Ouest", false),
        new ZenleRexForm(21,"PF479","NWT\\5012-tc.tfd","NT479: Northwest Territories Credits",
                    "NT479: Crédits des Territoires du Nord-Ouest" , false),
        new ZenleRexForm(22,"PS2","NWT\\5012-s2.tfd",s2Enlabel,s2Frlabel),
        new ZenleRexForm(23,"PS11","NWT\\5012-s11.tfd",s11Enlabel,s11Frlabel),
        new ZenleRexForm(24,"PWS",-1,pws,wrkEnLabel,wrkFrLabel)
        };

        public ZenleRexNWTForms(TaxEngineManager taxEngine, TabPageColInterface tabG,
                                     int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        public override ZenleRexForm[] AllForms
        { get { return _NWTForms; } }

        public override string T1P1
        {
            get { return "NWT\\T1GenP1.tfd"; }
        }

        public override string T1PD2
        {
            get { return "NWT\\T1GenPD2.tfd"; }
        }

        public override BarCodeSpace[] BarCodeOffsetP1
        {
            get
            {
                // A new array is built on every read, so a caller that changes it does not affect
                // later results. Each region is built from two fixed points.
                BarCodeSpace[] bc =
                    new BarCodeSpace[4];
                ZenleRex.Graphics.STPoint p0 = new ZenleRex.Graphics.STPoint(50,970);
                ZenleRex.Graphics.STPoint p1 = new ZenleRex.Graphics.STPoint(1260, 1530);
                bc[0] = new BarCodeSpace(p0, p1);
                bc[1] = new BarCodeSpace(new STPoint(56, 35),
                                                            new STPoint(1223, 137));
                bc[2] = new BarCodeSpace(new STPoint(51, 592),
                                                            new STPoint(675, 967));
                bc[3] = new BarCodeSpace(new STPoint(51, 498),
                                                           new STPoint(675, 914));
                return bc;
            }
        }

        public override StringCollection PrintForms
        {
            get
            {
                StringCollection forms = new StringCollection();
                forms.Add("PF428");
                forms.Add("PF479");
                // PS2 is printed when PrintAll is set or its Line9 is nonzero, and PS11 when
                // PrintAll is set or any of six lines is nonzero. For example, with PrintAll false
                // and only PS11 Line20 = 5, the result is PF428, PF479, PS11.
                if (PrintAll || GetValue("PS2", "Line9") != 0)
                {
                    forms.Add("PS2");
                }
                if (PrintAll || GetValue("PS11", "Line13") != 0 ||
                    GetValue("PS11", "Line2") != 0 ||
                    GetValue("PS11", "Line3") != 0 ||
                    GetValue("PS11", "Line4") != 0 ||
                    GetValue("PS11", "Line21") != 0 ||
                    GetValue("PS11", "Line20") != 0)
                {
                    forms.Add("PS11");
                }
                return forms;
            }
        }

        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Returns a fresh empty collection on each call, so no form of this set goes on the
            // non-condensed list.
            return new StringCollection();
        }

    }
}
