/*
 * Describes the Nunavut form set, swaps the federal Schedule 6 pages for Nunavut ones, and lists
 * which forms to print from the engine's current values. PF428 and PF479 are always printed.
 * PrintAll forces PS2, PS11 and NUT1317. GetNonCondensedPrintForms reports no form for this
 * province.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexNUForms : ZenleRexProvForms
    {
        /// <summary>
        /// Two-page worksheet files, in page order, for the PWS entry.
        /// </summary>
        private static String[] pws = { "Nunavut\\5014-d-p1.tfd", "Nunavut\\5014-d-p2.tfd" };


        /// <summary>
        /// PF428 takes its two pages as separate arguments, while PF479 takes a single page file.
        /// </summary>
        private ZenleRexForm[] _NunavutForms = {
                    new ZenleRexForm(20, "PF428", "Nunavut\\5014-c-p1.tfd", "Nunavut\\5014-c-p2.tfd", "NU428: Nunavut Tax", "NU428: Impôt du Nunavut"),
                    new ZenleRexForm(21, "PF479", "Nunavut\\5014-tc.tfd", "NU479: Nunavut Credits", "NU479: Crédits du Nunavut"),
                    new ZenleRexForm(23, "PS2", "Nunavut\\5014-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(24, "PS11", "Nunavut\\5014-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(25, "PWS", -1, pws, wrkEnLabel, wrkFrLabel, true),
                    };

        public ZenleRexNUForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return _NunavutForms; }
        }

        public override StringCollection PrintForms
        {
            get
            {
                // Example: PrintAll off, NUT1317 Line24 = 20 and the PS2 and PS11 lines all zero
                // gives PF428, PF479, NUT1317.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                NotCondensedForms.Add("PF479");

                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");

                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                if (PrintAll || GetValue("NUT1317", "Line24") != 0)
                    NotCondensedForms.Add("NUT1317");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Returns a new, empty collection on every call.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            return NonCondensedForms;
        }

        /// <summary>
        /// Only a form found as FS6 is changed, and the call does nothing when none exists. Its
        /// page files are replaced by the two Nunavut pages.
        /// </summary>
        public override void ReplaceFedForms(ZenleRexForms forms)
        {
            ZenleRexForm s6 = forms.FindForm("FS6");
            if (s6 != null)
                s6.TaxForms = new String[] { "Nunavut\\5014-s6-p1.tfd", "Nunavut\\5014-s6-p2.tfd" };
        }
    }
}
