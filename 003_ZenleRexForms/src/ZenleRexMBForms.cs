/*
 * Describes the Manitoba form set: twelve entries in one static table, with multi-page files for
 * MB428 and MB479, plus two lists of form names for printing. PrintForms always lists PF428 and
 * PF479 and lets PrintAll force MB428A, PS2 and PS11. It tests the six credit forms only on their
 * own lines. GetNonCondensedPrintForms repeats the MB428A and credit-form tests without PrintAll,
 * making it the value-driven subset of those forms. Both read engine values at the moment they are
 * called.
 */
using System;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    /// <summary>
    /// Manitoba's forms. The array is static, so every instance shares the same ZenleRexForm
    /// objects.
    /// </summary>
    public class ZenleRexMBForms : ZenleRexProvForms
    {
        /// <summary>
        /// Two-page MB428 files, in page order, for the PF428 entry.
        /// </summary>
        private static String[] mb428 = { "Manitoba\\5007-c-p1.tfd", "Manitoba\\5007-c-p2.tfd" };
        /// <summary>
        /// Four-page MB479 files, handed whole to the PF479 entry.
        /// </summary>
        private static String[] mb479 = { "Manitoba\\5007-tc-p1.tfd",
                                          "Manitoba\\5007-tc-p2.tfd",
                                          "Manitoba\\5007-tc-p3.tfd",
                                          "Manitoba\\5007-tc-p4.tfd"};

        /// <summary>
        /// MB428A is listed by PrintForms on a value from the P428 table. Each MBT entry is listed
        /// on values from the table of the same name.
        /// </summary>
        private static ZenleRexForm[] _ManitobaForms = {
                    new ZenleRexForm(20, "PF428",  -1, mb428, "MB428: Manitoba Tax", "MB428: Impôt du Manitoba"),
                    new ZenleRexForm(21, "PF479",  -1, mb479, "MB479: Manitoba Credits", "MB479: Crédits du Manitoba"),
                    new ZenleRexForm(22, "MB428A", "Manitoba\\5007-a.tfd", "MB428-A: Manitoba Family Tax Benefit", "MB428-A: Prestation fiscale pour les familles du Manitoba"),
                    new ZenleRexForm(23, "PS2", "Manitoba\\5007-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(24, "PS11", "Manitoba\\5007-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(25, "MBT1005", "Manitoba\\T1005.tfd", "T1005: Manitoba tuition fee income tax rebate", "T1005: Remboursement de l'impôt sur le revenu du manitoba pour les frais de scolarité", true),
                    new ZenleRexForm(26, "MBT1241", "Manitoba\\T1241.tfd", "T1241: Manitoba mineral exploration tax credit", "T1241: Crédit d'impôt du manitoba pour exploration minière", true),
                    new ZenleRexForm(27, "MBT1256", "Manitoba\\T1256.tfd", "T1256: Manitoba community enterprise development tax credit", "T1256: Crédit d'impôt du manitoba pour l'expansion des entreprises dans les collectivités", true),
                    new ZenleRexForm(28, "MBT1256_1", "Manitoba\\T1256_1.tfd", "T1256-1: Manitoba community enterprise investment tax credit", "T1256-1: Crédit d'impôt du manitoba pour placement dans une entreprise communautaire", true),
                    new ZenleRexForm(28, "MBT1256_2", "Manitoba\\T1256_2.tfd", "T1256-2: Manitoba Employee Share Purchase Tax Credit", "T1256-2: Crédit d’impôt du Manitoba au titre de l'achat d'actions destiné aux employés", true),
                    new ZenleRexForm(29, "MBT4164", "Manitoba\\T4164.tfd", "T4164: Manitoba odour-control tax credit", "T4164: Crédit d'impôt du manitoba pour la lutte contre l'émission d'odeurs", true),
                    new ZenleRexForm(30, "PWS", "Manitoba\\5007-d-p1.tfd", "Manitoba\\5007-d-p2.tfd", wrkEnLabel, wrkFrLabel),
                    };
                
        public ZenleRexMBForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return _ManitobaForms; }
        }

        /// <summary>
        /// PrintAll adds MB428A, PS2 and PS11. The credit forms are added only when their values
        /// are non-zero.
        /// </summary>
        public override StringCollection PrintForms
        {
            get
            {
                // Example: PrintAll off, P428 L6147 = 0, MBT1241 Line15 = 75 and every other
                // tested line zero gives PF428, PF479, MBT1241.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                NotCondensedForms.Add("PF479");

                // The value comes from the P428 table rather than from a table named after the
                // MB428A form.
                if (PrintAll || GetValue("P428", "L6147") != 0)
                    NotCondensedForms.Add("MB428A");


                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");


                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                // PrintAll has no effect from here on. Each credit form is listed only when one of
                // its own lines is non-zero.
                if (GetValue("MBT1241", "Line8") != 0 || GetValue("MBT1241", "Line15") != 0)
                    NotCondensedForms.Add("MBT1241");

                if (GetValue("MBT1256", "Line6") != 0 || GetValue("MBT1256", "Line14") != 0 ||
                    GetValue("MBT1256", "Line2") != 0)
                    NotCondensedForms.Add("MBT1256");

                if (GetValue("MBT1256_1", "L6093") != 0 || GetValue("MBT1256_1", "Line3") != 0)
                    NotCondensedForms.Add("MBT1256_1");

                if (GetValue("MBT1256_2", "L6094") != 0)
                    NotCondensedForms.Add("MBT1256_2");

                // Any one of L6087, Line14 or Line17 being non-zero lists MBT1005.
                if (GetValue("MBT1005", "L6087") != 0 || GetValue("MBT1005", "Line14") != 0 ||
                    GetValue("MBT1005", "Line17") != 0)
                    NotCondensedForms.Add("MBT1005");

                // All four MBT4164 lines are tested, and any single non-zero one lists the form.
                if (GetValue("MBT4164", "Line5") != 0 || GetValue("MBT4164", "Line10") != 0 ||
                    GetValue("MBT4164", "Line17") != 0 || GetValue("MBT4164", "Line18") != 0)
                    NotCondensedForms.Add("MBT4164");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Holds MB428A and the six credit forms under the same tests as PrintForms, without
        /// PrintAll. With PrintAll on and L6147 = 0, MB428A is printed but missing here; with L6147
        /// = 10 it appears in both lists.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            // This test and each one below mirror a test in PrintForms, so they need changing
            // together.
            if (GetValue("P428", "L6147") != 0)
                NonCondensedForms.Add("MB428A");

            if (GetValue("MBT1241", "Line8") != 0 || GetValue("MBT1241", "Line15") != 0)
                NonCondensedForms.Add("MBT1241");

            if (GetValue("MBT1256", "Line6") != 0 || GetValue("MBT1256", "Line14") != 0 ||
                    GetValue("MBT1256", "Line2") != 0)
                NonCondensedForms.Add("MBT1256");

            if (GetValue("MBT1256_1", "L6093") != 0 || GetValue("MBT1256_1", "Line3") != 0)
                NonCondensedForms.Add("MBT1256_1");

            if (GetValue("MBT1256_2", "L6094") != 0)
                NonCondensedForms.Add("MBT1256_2");

            if (GetValue("MBT1005", "L6087") != 0 || GetValue("MBT1005", "Line14") != 0 ||
                    GetValue("MBT1005", "Line17") != 0)
                NonCondensedForms.Add("MBT1005");

            if (GetValue("MBT4164", "Line5") != 0 || GetValue("MBT4164", "Line10") != 0 ||
                GetValue("MBT4164", "Line17") != 0 || GetValue("MBT4164", "Line18") != 0)
                NonCondensedForms.Add("MBT4164");

            return NonCondensedForms;
        }

    }
}
