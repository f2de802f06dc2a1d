/*
 * Describes the Nova Scotia form set of five entries and chooses which of them to print from the
 * engine's current values. PF428 is always listed, PrintAll forces PS2 and PS11, and NST1285 is
 * listed only when one of six of its lines is non-zero. GetNonCondensedPrintForms repeats that
 * NST1285 test and nothing else.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexNSForms : ZenleRexProvForms
    {
        /// <summary>
        /// Two-page worksheet files, in page order, for the PWS entry.
        /// </summary>
        private static String[] pws = { "NovaScotia\\5003-d-p1.tfd", 
                                        "NovaScotia\\5003-d-p2.tfd" };

        /// <summary>
        /// Three-page NS428 files, handed whole to the PF428 entry.
        /// </summary>
        private static String[] ns428 = {
                    "NovaScotia\\5003-c-p1.tfd",
                    "NovaScotia\\5003-c-p2.tfd",
                    "NovaScotia\\5003-c-p3.tfd"
        };

        /// <summary>
        /// Per-instance table returned by AllForms. NST1285 is listed under the same name as the
        /// table its values come from.
        /// </summary>
        private ZenleRexForm[] _NovaScotiaForms = {
                    new ZenleRexForm(20, "PF428", -1, ns428, "NS428: Nova Scotia Tax", "NS428: Impôt de la Nouvelle-Écosse"),
                    new ZenleRexForm(21, "PS2", "NovaScotia\\5003-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(22, "PS11", "NovaScotia\\5003-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(23, "NST1285", "NovaScotia\\T1285.tfd", "T1285: Nova Scotia Equity Tax Credit", "T1285: Crédit d'impôt de la Nouvelle-Écosse pour capital de risque", true),
                    new ZenleRexForm(24, "PWS", -1, pws, wrkEnLabel, wrkFrLabel, true), 
                    };

 
        public ZenleRexNSForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return _NovaScotiaForms; }
        }
        public override StringCollection PrintForms
        {
            get
            {
                // Example: PrintAll off, PS2 Line9 = 0, every PS11 line zero and NST1285 Line10 =
                // 300 gives PF428, NST1285.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");

                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                // Uses the same six lines as GetNonCondensedPrintForms, so the two tests need
                // editing together. PrintAll does not force this form.
                if (GetValue("NST1285", "Line6") != 0 || GetValue("NST1285", "Line14") != 0 ||
                    GetValue("NST1285", "Line1") != 0 || GetValue("NST1285", "Line10") != 0 || GetValue("NST1285", "Line11") != 0 || GetValue("NST1285", "Line12") != 0)
                    NotCondensedForms.Add("NST1285");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Holds only NST1285, under the PrintForms test without PrintAll. PF428, PS2 and PS11
        /// never appear here.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            if (GetValue("NST1285", "Line6") != 0 || GetValue("NST1285", "Line14") != 0 ||
                GetValue("NST1285", "Line1") != 0 || GetValue("NST1285", "Line10") != 0 || GetValue("NST1285", "Line11") != 0 || GetValue("NST1285", "Line12") != 0)
                NonCondensedForms.Add("NST1285");

            return NonCondensedForms;
        }

    }
}
