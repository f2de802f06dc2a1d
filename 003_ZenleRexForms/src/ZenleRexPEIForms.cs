/*
 * Supplies the Prince Edward Island form set to the shared provincial base: a fixed entry table
 * and a print list rebuilt on each read from current values. The set has no PF479 entry, so PF428
 * is the only form printed unconditionally. Its non-condensed list is always empty.
 */
using System.Collections.Specialized;
using ZenleRex.TaxEngine;
using ZenleRex.Graphics;

namespace ZenleRex.Forms
{
    public class ZenleRexPEIForms : ZenleRexProvForms
    {
        static string[] pws = new string[] { "PEI\\5002-d-p1.tfd",
                                             "PEI\\5002-d-p2.tfd" };
        static string[] p428 = new string[] { "PEI\\5002-c-p1.tfd",
                                            "PEI\\5002-c-p2.tfd",
                                            "PEI\\5002-c-p3.tfd" };

        /// <summary>
        /// PWS has an entry here, but PrintForms never adds its key.
        /// </summary>
        private ZenleRexForm[] _PEIForms = new ZenleRexForm[] 
        { 
        new ZenleRexForm(20,"PF428",-1,p428,"PE428: Prince Edward Island Tax and Credits",
                    "PE428: Impôt et crédits de l’Île-du-Prince-Édouard", false),
        new ZenleRexForm(21,"PS2","PEI\\5002-s2.tfd",s2Enlabel,s2Frlabel),
        new ZenleRexForm(22,"PS11","PEI\\5002-s11.tfd",s11Enlabel,s11Frlabel),
        new ZenleRexForm(23,"PWS",-1,pws,wrkEnLabel,wrkFrLabel)
        };

        public ZenleRexPEIForms(TaxEngineManager taxEngine, TabPageColInterface tabG,
                                     int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        public override ZenleRexForm[] AllForms
        { get { return _PEIForms; } }

        public override StringCollection PrintForms
        {
            get
            {
                StringCollection forms = new StringCollection();
                forms.Add("PF428");
                // PrintAll forces both PS2 and PS11. Otherwise PS2 needs Line9 to be nonzero and
                // PS11 needs any of six lines to be nonzero; for example, Line9 = 0 and Line2 =
                // 100 gives PF428, PS11.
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
