/*
 * Supplies the Alberta form set to the shared provincial base class. It holds a fixed table of
 * four forms with their page files and English and French labels. It also swaps the federal
 * Schedule 6 pages for Alberta ones and decides which forms to print. PrintForms reads computed
 * values through GetValue and the PrintAll flag, so its answer reflects whatever values the tax
 * engine holds when the property is read.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexABForms : ZenleRexProvForms
    {
        /// <summary>
        /// Page files for the worksheet entry, in page order; the PWS entry takes them whole
        /// through the array-taking ZenleRexForm constructor.
        /// </summary>
        private static String[] worksheet = { "Alberta\\5009-d-p1.tfd",
                                              "Alberta\\5009-d-p2.tfd",
                                              "Alberta\\5009-d-p3.tfd", };

        /// <summary>
        /// Per-instance table returned by AllForms. The names here (PF428, PS2, PS11, PWS) are the
        /// keys PrintForms uses when it builds its list.
        /// </summary>
        private ZenleRexForm[] abForms = {
                    new ZenleRexForm(20, "PF428", "Alberta\\5009-c-p1.tfd",
                                                   "Alberta\\5009-c-p2.tfd",
                                                   "AB428: Alberta Tax and Credits",
                                                   "AB428: Impôt et crédits de l’Alberta"),
                    new ZenleRexForm(21, "PS2", "Alberta\\5009-s2.tfd", s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(22, "PS11", "Alberta\\5009-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(23, "PWS", -1, worksheet, wrkEnLabel, wrkFrLabel, true)
                };

        public ZenleRexABForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return this.abForms; }
        }

        /// <summary>
        /// Only a form found under the name FS6 is changed, and if the federal set has none the
        /// call does nothing. The new array replaces whatever page files FS6 held before.
        /// </summary>
        public override void ReplaceFedForms(ZenleRexForms forms)
        {
            ZenleRexForm s6 = forms.FindForm("FS6");
            if (s6 != null)
                s6.TaxForms = new String[] { "Alberta\\5009-s6-p1.tfd", "Alberta\\5009-s6-p2.tfd" };
        }

        public override StringCollection PrintForms
        {
            get
            {
                // A new collection is built on each read, and PF428 is always in it. Example:
                // PrintAll off, PS2 Line9 = 0 and PS11 Line20 = 150 gives PF428, PS11.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");

                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Returns a new, empty collection on every call, so no Alberta form is ever reported as
        /// non-condensed.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            return NonCondensedForms;
        }

    }

}
