/*
 * Describes the Newfoundland and Labrador form set: seven entries with page files and labels,
 * province copies of the T1 page files, four barcode areas for page one, and the list of forms to
 * print. PrintForms reads the engine's current values. PrintAll forces PS2 and PS11 but not the
 * three credit forms. GetNonCondensedPrintForms reports no form for this province, even when
 * credit forms are printed.
 */
using System;
using System.Collections.Specialized;

using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexNLForms : ZenleRexProvForms
    {
        /// <summary>
        /// Three-page worksheet files, in page order, for the PWS entry.
        /// </summary>
        private static String[] pws = { "NewfoundlandLabrator\\5001-d-p1.tfd",
                                        "NewfoundlandLabrator\\5001-d-p2.tfd",
                                        "NewfoundlandLabrator\\5001-d-p3.tfd" };

        /// <summary>
        /// Four-page NL428 files, in page order, handed whole to the PF428 entry.
        /// </summary>
        private static String[] nl428 = {
                    "NewfoundlandLabrator\\5001-c-p1.tfd",
                    "NewfoundlandLabrator\\5001-c-p2.tfd",
                    "NewfoundlandLabrator\\5001-c-p3.tfd",
                    "NewfoundlandLabrator\\5001-c-p4.tfd"
        };

        /// <summary>
        /// Per-instance table returned by AllForms. Its form names are the same strings PrintForms
        /// adds, and each credit form reads its values from the table of the same name.
        /// </summary>
        private ZenleRexForm[] _NewfoundlandLabratorForms = {
                    new ZenleRexForm(20, "PF428", -1, nl428, "NL428: Newfoundland and Labrador Tax and Credits", "NL428: Impôt et crédits de Terre-Neuve-et-Labrador"),
                    new ZenleRexForm(21, "PS2", "NewfoundlandLabrator\\5001-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(22, "PS11", "NewfoundlandLabrator\\5001-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(23, "NLT1129", "NewfoundlandLabrator\\T1129.tfd", "T1129: Newfoundland and labrador research and development tax credit (individuals)", "T1129: Crédit d'impôt de terre-neuve-et-labrador pour la recherche et le développement (particuliers)", true),
                    new ZenleRexForm(24, "NLT1272", "NewfoundlandLabrator\\T1272.tfd", "T1272: Newfoundland and Labrador Direct Equity Tax Credit", "T1272: Crédit d'impôt de Terre-Neuve-et-Labrador pour placements directs en capital de risque", true),
                    new ZenleRexForm(25, "NLT1297", "NewfoundlandLabrator\\T1297.tfd", "T1297: Newfoundland and Labrador Resort Property Investment Tax Credit", "T1297: Crédit d'impôt de Terre-Neuve-et-Labrador pour investissement dans un centre de villégiature", true),
                    new ZenleRexForm(26, "PWS", -1, pws, wrkEnLabel, wrkFrLabel, true), 
                    };

        public ZenleRexNLForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return _NewfoundlandLabratorForms; }
        }

        /// <summary>
        /// Replaces the base T1 first-page file with the NewfoundlandLabrator copy; T1PD2 below
        /// does the same for the second page file.
        /// </summary>
        override public string T1P1
        {
            get
            {
                return "NewfoundlandLabrator\\T1GenP1.tfd";
            }
        }

        override public string T1PD2
        {
            get
            {
                return "NewfoundlandLabrator\\T1GenPD2.tfd";
            }
        }

        /// <summary>
        /// Builds a new four-entry array on every read, so each caller gets its own copy. The
        /// corner points match the British Columbia override, but they are separate literals, so
        /// editing one layout leaves the other unchanged.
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
        /// PF428 is always listed. PS2 and PS11 follow the PrintAll or non-zero rule, and the three
        /// credit forms are listed when their lines are non-zero.
        /// </summary>
        public override StringCollection PrintForms
        {
            get
            {
                // Example: PrintAll on and every tested credit line zero gives PF428, PS2, PS11.
                // Setting NLT1129 Line3 = 500 also lists NLT1129.
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");

                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                // Any one of six NLT1272 lines being non-zero lists the form.
                if (GetValue("NLT1272", "Line6") != 0 || GetValue("NLT1272", "Line14") != 0 ||
                    GetValue("NLT1272", "Line1") != 0 || GetValue("NLT1272", "Line10") != 0 || GetValue("NLT1272", "Line11") != 0 || GetValue("NLT1272", "Line12") != 0)
                    NotCondensedForms.Add("NLT1272");

                // NLT1297 mixes L-numbered and Line-named fields, and each is read by its exact
                // name from the NLT1297 table.
                if (GetValue("NLT1297", "L6174") != 0 || GetValue("NLT1297", "Line2") != 0 ||
                    GetValue("NLT1297", "L6183") != 0 || GetValue("NLT1297", "L6184") != 0)
                    NotCondensedForms.Add("NLT1297");

                // NLT1129 is listed when Line1, Line3 or Line4 is non-zero.
                if (GetValue("NLT1129", "Line1") != 0 || GetValue("NLT1129", "Line3") != 0 || GetValue("NLT1129", "Line4") != 0)
                    NotCondensedForms.Add("NLT1129");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Returns a new empty collection on every call, so none of the three credit forms is ever
        /// reported here, unlike the British Columbia, Manitoba, New Brunswick and Nova Scotia
        /// versions.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            return NonCondensedForms;
        }
    }
}
