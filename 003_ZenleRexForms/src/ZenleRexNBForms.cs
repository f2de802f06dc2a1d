/*
 * Describes the New Brunswick form set, chooses the forms to print from the engine's current
 * values, and adds a Schedule 12 page to a dynamic form manager. In PrintForms, PrintAll forces
 * PS2 and PS11, while S12, its attachment and NB1258 follow their own values.
 * GetNonCondensedPrintForms reports NB1258 alone. AddSpecificForms overrides a base hook and
 * builds the Schedule 12 form from rows of a supplied table.
 */
using System;
using System.Data;
using System.Collections.Specialized;
using ZenleRex.Graphics;
using ZenleRex.TaxEngine;

namespace ZenleRex.Forms
{
    public class ZenleRexNBForms : ZenleRexProvForms
    {
        /// <summary>
        /// Two-page worksheet files for the PWS entry.
        /// </summary>
        private static String[] pws = { "NewBrunswick\\5004-d-p1.tfd", "NewBrunswick\\5004-d-p2.tfd" };

        /// <summary>
        /// Three-page NB428 files, in page order, for the PF428 entry.
        /// </summary>
        private static String[] nb428 = { "NewBrunswick\\5004-c-p1.tfd", "NewBrunswick\\5004-c-p2.tfd", "NewBrunswick\\5004-c-p3.tfd" };

        /// <summary>
        /// Per-instance table returned by AllForms. NB1258 is listed under that name, but its
        /// values are read from the NBT1258 table.
        /// </summary>
        private ZenleRexForm[] _NewBrunswickForms = {
                    new ZenleRexForm(20, "PF428", -1, nb428, "NB428: New Brunswick Tax and Credits", "NB428: Impôt et crédits du Nouveau-Brunswick"),
                    new ZenleRexForm(21, "PS2", "NewBrunswick\\5004-s2.tfd",  s2Enlabel, s2Frlabel, true),
                    new ZenleRexForm(22, "PS11", "NewBrunswick\\5004-s11.tfd", s11Enlabel, s11Frlabel, true),
                    new ZenleRexForm(23, "S12", "NewBrunswick\\5004-s12.tfd", "Schedule12: New Brunswick Seniors' Home Renovation Tax Credit", "Annexe12: Crédit d'impôt du Nouveau-Brunswick pour la rénovation domiciliaire pour les personnes âgées", true),
                    new ZenleRexS12AttachForm(24, true, true),
                    new ZenleRexForm(25, "NB1258", "NewBrunswick\\T1258.tfd", "T1258: New Brunswick Small Business Investor Tax Credit", "T1258: Crédit d'impôt du Nouveau-Brunswick pour les investisseurs dans les petites entreprises", true),
                    new ZenleRexForm(26, "PWS", -1, pws, wrkEnLabel, wrkFrLabel, true),
                };

        public ZenleRexNBForms(TaxEngineManager taxEngine, TabPageColInterface tabG, int deviceWidth, int deviceHeight)
            : base(taxEngine, tabG, deviceWidth, deviceHeight)
        {
        }

        override public ZenleRexForm[] AllForms
        {
            get { return _NewBrunswickForms; }
        }

        public override StringCollection PrintForms
        {
            get
            {
                StringCollection NotCondensedForms = new StringCollection();

                NotCondensedForms.Add("PF428");

                if (PrintAll || GetValue("PS2", "Line9") != 0)
                    NotCondensedForms.Add("PS2");

                if (PrintAll || GetValue("PS11", "Line13") != 0 || GetValue("PS11", "Line2") != 0 ||
                                GetValue("PS11", "Line3") != 0 || GetValue("PS11", "Line4") != 0 ||
                                GetValue("PS11", "Line21") != 0 || GetValue("PS11", "Line20") != 0)
                    NotCondensedForms.Add("PS11");

                // Schedule 12 and its attachment depend on their values even when PrintAll is set.
                if (Nzero(GetValue("PS12", "Line5")))
                {
                    NotCondensedForms.Add("S12");
                    // Tested only after S12 has been listed, so a non-zero LineT on its own never
                    // adds S12Att.
                    if (Nzero(taxEngine.GetValue("PS12", "LineT")))
                        NotCondensedForms.Add("S12Att");
                }

                // Any one of the three NBT1258 lines being non-zero lists NB1258, whatever
                // PrintAll is.
                if (GetValue("NBT1258", "Line6") != 0 || GetValue("NBT1258", "Line12") != 0 || GetValue("NBT1258", "Line13") != 0)
                    NotCondensedForms.Add("NB1258");

                return NotCondensedForms;
            }
        }

        /// <summary>
        /// Only the NB1258 test from PrintForms is repeated here. S12 and S12Att can be printed but
        /// never appear in this list.
        /// </summary>
        public override StringCollection GetNonCondensedPrintForms(TaxProcessor processor)
        {
            // Get the generic provincial forms that cannot be condensed
            StringCollection NonCondensedForms = new StringCollection();

            if (GetValue("NBT1258", "Line6") != 0 || GetValue("NBT1258", "Line12") != 0 || GetValue("NBT1258", "Line13") != 0)
                NonCondensedForms.Add("NB1258");

            return NonCondensedForms;
        }

        protected override void AddSpecificForms(ZenleRexDynamicFormMgr frm, DataTable tab, String title)
        {
            // The DataTable.Select filter keeps rows whose Table or TabOv column equals PS12,
            // sorted by Field ascending. The table must have all three columns, or Select throws.
            DataRow[] rows = tab.Select("Table = 'PS12' or TabOv = 'PS12'", "Field ASC");
            // Nothing is added when PrintIt rejects the rows. Otherwise an empty PS12-shaped table
            // is filled with them, and the form is then registered under the given title with the
            // Schedule 12 label.
            if (PrintIt(rows))
            {
                DataTable dt = frm.EmptyTable("PS12");
                AddRows(dt, rows, frm);
                frm.AddFormFromDT(dt, title, "Schedule 12");
            }
        }


    }
}
