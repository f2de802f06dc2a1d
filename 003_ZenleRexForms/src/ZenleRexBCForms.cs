/*
 * Describes the British Columbia form set: eleven entries with page files and labels, British
 * Columbia copies of the first and second T1 page files, four barcode areas for page one, and a
 * Schedule 6 page swap. It also builds two lists of form names for printing from the engine's
 * values as they stand when read. PrintForms never consults PrintAll. GetNonCondensedPrintForms
 * repeats exactly the S12, S12Att, BCT1231, BCT1014_1 and BCT1014 tests from PrintForms.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexBCForms : ZenleRexProvForms
    {
        /// <summary>
        /// Page files of the three-page BC428, handed whole to the array-taking constructor for the
        /// PF428 entry.
        /// </summary>
        private static String[] bc428 = { "BC\\5010-c-p1.tfd",
                                          "BC\\5010-c-p2.tfd",
                                          "BC\\5010-c-p3.tfd",};

        /// <summary>
        /// Per-instance table returned by AllForms. BCT1014_2 has no test in either print list, so
        /// neither list ever adds it.
        /// </summary>
        private ZenleRexForm[] bcForms = {
                    new ZenleRexForm(20, "PF428",  -1, bc428, "BC428: British Columbia Tax", "BC428: Impôt de la Colombie-Britannique"),
                    new ZenleRexForm(21, "PF479",  "BC\\5010-tc-p1.tfd", "BC\\5010-tc-p2.tfd",
                                                 "BC479: British Columbia Credits", "BC479: Crédits de la Colombie-Britannique"),
                    new ZenleRexForm(22, "PS2", "BC\\5010-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(23, "PS11", "BC\\5010-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(24, "BCT1231", "BC\\T1231.tfd", "T1231: British Columbia mining flow-through share tax credit", "T1231: Crédit d’impôt de la Colombie-Britannique pour actions accréditives de sociétés minières", true),
                    new ZenleRexForm(25, "BCT1014_1", "BC\\T1014_1.tfd", "T1014-1: British columbia training tax credit (employers)", "T1014-1: Crédit d'impôt de la colombie-britannique pour la formation (employeurs)", true),
                    new ZenleRexForm(26, "BCT1014_2", "BC\\T1014_2.tfd", "T1014-2: British Columbia Shipbuilding and Ship Repair Industry Tax Credit (employers)", "T1014-2: Crédit d’impôt de la Colombie-Britannique pour l’industrie de la construction et de la réparation navales (employeurs)", true),
                    new ZenleRexForm(27, "BCT1014", "BC\\T1014p1.tfd", "BC\\T1014p2.tfd",  "T1014: British columbia training tax credit (individuals)", "T1014: Crédit d'impôt de la colombie-britannique pour la formation (particuliers)", true),
                    new ZenleRexForm(28, "S12", "BC\\5010-s12.tfd", "Schedule12: British Columbia Seniors’ Home Renovation Tax Credit", "Annexe12: Crédit d'impôt de la Colombie-Britannique pour la rénovation domiciliaire pour les personnes âgées", true),
                    new ZenleRexS12AttachForm(29, true),
                    new ZenleRexForm(30, "PWS", "BC\\5010-d-p1.tfd", "BC\\5010-d-p2.tfd", wrkEnLabel, wrkFrLabel),
                };

        public ZenleRexBCForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return this.bcForms; }
        }

        /// <summary>
        /// Overrides the base path for T1 page one with a British Columbia file; T1PD2 below does
        /// the same for the second T1 page file.
        /// </summary>
        override public string T1P1
        {
            get
            {
                return "BC\\T1GenP1.tfd";
            }
        }

        override public string T1PD2
        {
            get
            {
                return "BC\\T1GenPD2.tfd";
            }
        }

        /// <summary>
        /// Allocates a new four-entry array on every read, so a caller can change its copy without
        /// affecting later reads. Each BarCodeSpace is given two corner points, and the values are
        /// the same as in the Newfoundland and Labrador override.
        /// </summary>
        override public BarCodeSpace[] BarCodeOffsetP1
        {
            get
            {
                BarCodeSpace[] barcodeP1 = new BarCodeSpace[4];
                STPoint p1 = new STPoint(50, 970);
                STPoint p2 = new STPoint(1260, 1530);
                barcodeP1[0] = new BarCodeSpace(p1, p2);

                barcodeP1[1] = new BarCodeSpace(new STPoint(56, 35), new STPoint(1223, 137));
                barcodeP1[2] = new BarCodeSpace(new STPoint(51, 592), new STPoint(675, 967));
                barcodeP1[3] = new BarCodeSpace(new STPoint(51, 498), new STPoint(675, 914));
                return barcodeP1;
            }
        }

        /// <summary>
        /// Only a form found under FS6 is touched, and the call does nothing when the federal set
        /// lacks it. The two British Columbia pages replace whatever page files it held.
        /// </summary>
        public override void ReplaceFedForms(ZenleRexForms forms)
        {
            ZenleRexForm s6 = forms.FindForm("FS6");
            if (s6 != null)
                s6.TaxForms = new String[] { "BC\\5010-s6-p1.tfd", "BC\\5010-s6-p2.tfd" };
        }

        public override StringCollection PrintForms
        {
            get
            {
                // No test in this getter looks at PrintAll, so PS2 and PS11 appear only when their
                // lines are non-zero. PF428 and PF479 are always listed.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                NotCondensedForms.Add("PF479");

                if (Nzero(GetValue("PS2", "Line9")))
                    NotCondensedForms.Add("PS2");

                if (Nzero(GetValue("PS11", "Line13")) || Nzero(GetValue("PS11", "Line2")) ||
                                Nzero(GetValue("PS11", "Line3")) || Nzero(GetValue("PS11", "Line4")) ||
                                Nzero(GetValue("PS11", "Line21")) || Nzero(GetValue("PS11", "Line20")))
                    NotCondensedForms.Add("PS11");

                // S12Att is only considered after S12 qualifies. Example: Line5 = 0 with LineT =
                // 40 adds neither; Line5 = 200 with LineT = 0 adds S12 alone; both non-zero adds
                // both.
                if (Nzero(GetValue("PS12", "Line5")))
                {
                    NotCondensedForms.Add("S12");
                    // Reads through taxEngine directly rather than through the GetValue helper
                    // used by the other tests in this getter.
                    if (Nzero(taxEngine.GetValue("PS12", "LineT")))
                        NotCondensedForms.Add("S12Att");
                }

                // The value comes from the T1231 table, while the form is listed as BCT1231. Table
                // names and form names are separate strings here, so renaming either one does not
                // update the other.
                if (Nzero(GetValue("T1231", "Line9")))
                    NotCondensedForms.Add("BCT1231");

                if (Nzero(GetValue("BCT1014_1", "Line4")))
                    NotCondensedForms.Add("BCT1014_1");

                // The form is listed when any one of these three fields on BCT1014 is non-zero.
                if (Nzero(GetValue("BCT1014", "6343")) || Nzero(GetValue("BCT1014", "Line6")) || Nzero(GetValue("BCT1014", "L6346")))
                    NotCondensedForms.Add("BCT1014");


                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Holds the same S12, S12Att, BCT1231, BCT1014_1 and BCT1014 conditions as PrintForms, so
        /// a change to one of those conditions needs making in both places. PF428, PF479, PS2 and
        /// PS11 never appear in this list.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            if (Nzero(GetValue("PS12", "Line5")))
            {
                NonCondensedForms.Add("S12");
                if (Nzero(taxEngine.GetValue("PS12", "LineT")))
                    NonCondensedForms.Add("S12Att");
            }

            if (Nzero(GetValue("T1231", "Line9")))
                NonCondensedForms.Add("BCT1231");

            if (Nzero(GetValue("BCT1014_1", "Line4")))
                NonCondensedForms.Add("BCT1014_1");

            if (Nzero(GetValue("BCT1014", "6343")) || Nzero(GetValue("BCT1014", "Line6")) || Nzero(GetValue("BCT1014", "L6346")))
                NonCondensedForms.Add("BCT1014");

            return NonCondensedForms;
        }
    }
}
