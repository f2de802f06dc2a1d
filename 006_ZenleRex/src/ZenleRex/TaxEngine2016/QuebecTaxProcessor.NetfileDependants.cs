/*
 * Builds the dependant sections of a TP1D declaration object from tax engine data: alimony
 * recipients from Alimony rows, childcare-expense children from DependExp, up to two caregivers
 * from the TP_H row, up to eight subsidized children from the first TP_I row, eligible children
 * from T778List, and a count of adult dependants in TP_A_C. Each count property scans its source
 * with a row test. Where an Add method exists, it rescans with that test and writes new objects
 * into a caller-supplied array from index 0. It never allocates or bounds-checks, so the array
 * must hold at least the count.
 */
using System;
using System.Text;
using System.Data;
using ZenleRex.TaxEngine.MRQXML;
using System.Xml.Serialization;


namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Counts Alimony rows that will produce an ex-spouse entry: Fname must be non-blank after
        /// trimming and the Line2 amount must pass NzeroDol. AddExConjoints applies the identical
        /// test, so this value is the array size it needs; changing one test without the other
        /// makes the Add write past the array or leave trailing slots unfilled.
        /// </summary>
        int ExConjoint
        {
            get
            {
                int taxSlipsCount = 0;
                int numRows = engMgr.RowCount("Alimony");
                for (int i = 0; i < numRows; ++i)
                {
                    string strFamilyName = engMgr.GetString("Alimony", "Fname", i);
                    double dblAlimonyPaid = GetValue("Alimony", "Line2", i);
                    // Fname is tested only after Trim, so a name made of spaces disqualifies the
                    // row just like an empty one.
                    if (strFamilyName.Trim().Length != 0 && NzeroDol(dblAlimonyPaid))
                    {
                        taxSlipsCount += 1;
                    }
                }

                return taxSlipsCount;
            }
        }

        /// <summary>
        /// Writes one ex-spouse object per qualifying Alimony row into exConjoints, in row order,
        /// using the same filter as ExConjoint; each object gets names, an optional TP224
        /// identifier and the TP225 amount.
        /// </summary>
        void AddExConjoints(TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[] exConjoints)
        {
            // taxSlipsCount is the next write index here, not a total; it advances only when a row
            // qualifies, so skipped rows leave no gaps in the array.
            int taxSlipsCount = 0;
            int numRows = engMgr.RowCount("Alimony");
            for (int i = 0; i < numRows; ++i)
            {
                string strFamilyName = engMgr.GetString("Alimony", "Fname", i);
                double dblAlimonyPaid = GetValue("Alimony", "Line2", i);
                if (strFamilyName.Trim().Length != 0 && NzeroDol(dblAlimonyPaid))
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint exConjoint = new TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint();

                    // TP241T takes Lname and TP2411T takes Fname as stored; Fname is trimmed only
                    // for the filter, not for the value written.
                    exConjoint.TP241T = engMgr.GetString("Alimony", "Lname", i);
                    exConjoint.TP2411T = strFamilyName;

                    // Psin is read as an int and a result of 0 means no value, in which case TP224
                    // is left unset.
                    int psin = GetInt("Alimony", "Psin", i);
                    if (psin != 0)
                    {
                        // Converting an int to text drops leading zeros, so a value stored with a
                        // leading zero comes back one digit short.
                        string psinStr = Convert.ToString(psin);
                        if (psinStr.Length == 8)
                        {
                            // Only 8-digit values whose first digit is 1 or 9 get a 0 prepended;
                            // e.g. 12345678 becomes "012345678", while 23456789 or a 7-digit value
                            // passes through unchanged.
                            if (psinStr.StartsWith("1") || psinStr.StartsWith("9"))
                            {
                                psinStr = "0" + psinStr;
                            }
                        }
                        exConjoint.TP224 = psinStr;
                    }

                    // The outer test already required NzeroDol, so every written entry gets TP225.
                    // AddNode's result replaces exConjoint after an as-cast back to the element
                    // type.
                    if (NzeroDol(dblAlimonyPaid))
                    {
                        exConjoint = AddNode(exConjoint, "TP225", dblAlimonyPaid) as TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint;
                    }

                    // No bounds check: exConjoints must have at least ExConjoint slots, and slots
                    // past the last qualifying row are left as they were.
                    exConjoints[taxSlipsCount++] = exConjoint;
                }
            }
        }

        /// <summary>
        /// Counts childcare-expense children: rows in DependExp with a non-blank first name and a
        /// nonzero "exp_qcT" value.
        /// </summary>
        int EnfantsFraisGarderie
        {
            get
            {
                int taxSlipsCount = 0;
                int numRows = engMgr.RowCount("DependExp");
                for (int i = 0; i < numRows; ++i)
                {
                    string strFirstName = engMgr.GetString("DependExp", "fname", i);
                    double expense2015 = GetValue("DependExp", "exp_qcT", i);
                    // This test must stay identical to the one in AddEnfantsFraisGarderie, which
                    // relies on this count for its array size.
                    if (strFirstName.Trim().Length != 0 && Nzero(expense2015))
                    {
                        taxSlipsCount += 1;
                    }
                }

                return taxSlipsCount;
            }
        }

        /// <summary>
        /// Fills enfants from index 0 with one childcare object per DependExp row passing the
        /// EnfantsFraisGarderie test: C291 gets the trimmed first name, C30 the converted dob, C302
        /// the number parsed from the prov column and C301 the exp_qcT amount.
        /// </summary>
        void AddEnfantsFraisGarderie(TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[] enfants)
        {
            string strFirstName = "";
            int count = 0;
            int numRows = engMgr.RowCount("DependExp");
            for (int i = 0; i < numRows; ++i)
            {
                strFirstName = engMgr.GetString("DependExp", "fname", i);
                string strLastName = engMgr.GetString("DependExp", "lname", i);
                double expense = GetValue("DependExp", "exp_qcT", i);
                if (strFirstName.Trim().Length != 0 && Nzero(expense))
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde();

                    // The first name is trimmed before writing, matching the trimmed test used to
                    // select the row.
                    enfant.C291 = strFirstName.Trim();

                    string dob = engMgr.GetString("DependExp", "dob", i);
                    // ToQCDate is only called on dob strings of exactly 8 characters; any other
                    // length leaves C30 unset.
                    if (dob.Length == 8)
                    {
                        enfant.C30 = ToQCDate(dob);
                    }

                    ulong NAS = 0;
                   // Spaces and hyphens are stripped before parsing, so "123 456-789" parses as
                   // 123456789; blank text, letters or a value beyond ulong range fail TryParse
                   // and C302 stays unset.
                   if (ulong.TryParse(engMgr.GetString("DependExp", "prov", i).Replace(" ", "").Replace("-", ""), out NAS))
                   {
                        // A parsed 0 is treated as absent. C302Specified must be set, or
                        // XmlSerializer omits the ulong element.
                        if (NAS > 0)
                        {
                            enfant.C302 = NAS;
                            enfant.C302Specified = true;
                        }
                    }

                    if (Nzero(expense))
                    {
                        enfant = AddNode(enfant, "C301", expense) as TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde;
                    }

                    // count stays in step with EnfantsFraisGarderie because both use the same row
                    // test; a longer array keeps its extra slots untouched.
                    enfants[count++] = enfant;
                }
            }
        }

        /// <summary>
        /// Counts the caregiver slots on the TP_H row, at most two: a slot counts when its L10 text
        /// is non-null and non-empty. AddAidantNaturel also requires at least one Proche_heberge
        /// value per slot, so it may write fewer entries than this returns, leaving trailing array
        /// slots as they were.
        /// </summary>
        int AidantNaturel
        {
            get
            {
                int taxSlipsCount = 0;
                if (!TP_H.IsL10_1Null() && TP_H.L10_1.Length != 0)
                {
                    taxSlipsCount += 1;
                }

                if (!TP_H.IsL10_2Null() && TP_H.L10_2.Length != 0)
                {
                    taxSlipsCount += 1;
                }

                return taxSlipsCount;
            }
        }

        /// <summary>
        /// Builds up to two caregiver objects from the _1 and _2 column sets of TP_H, in that
        /// order, with the same steps for each. H10 comes from L10, H12 from L12, H8 from L8 mapped
        /// by GetXmlRel, H14 from the numeric L14 as text, and H18 from an 8-character L18 via
        /// ToQCDate.
        /// </summary>
        void AddAidantNaturel(TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[] aidants)
        {
            int count = 0;
            // propertyAdded records whether any Proche_heberge value was set; the identity fields
            // H10 to H18 alone never make a slot qualify.
            bool propertyAdded = false;
            if (!TP_H.IsL10_1Null() && TP_H.L10_1.Length != 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel aidant = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();

                aidant.H10 = TP_H.L10_1;
                if (!TP_H.IsL12_1Null() && TP_H.L12_1.Length != 0)
                {
                    aidant.H12 = TP_H.L12_1;
                }

                if (!TP_H.IsL8_1Null() && TP_H.L8_1.Length != 0)
                {
                    aidant.H8 = GetXmlRel(TP_H.L8_1);
                }

                // A zero L14 is treated as absent; any other value is written as text via
                // Convert.ToString.
                if (TP_H.L14_1 != 0)
                {
                    aidant.H14 = Convert.ToString(TP_H.L14_1);
                }

                if (!TP_H.IsL18_1Null() && TP_H.L18_1.Length == 8)
                {
                    aidant.H18 = ToQCDate(TP_H.L18_1);
                }

                // Proche_heberge is always created, even when nothing goes into it, but the whole
                // aidant is discarded below unless propertyAdded becomes true.
                aidant.Proche_heberge = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
                // The count fields L24N, L26N and L28N are cast to ushort and flagged Specified so
                // XmlSerializer writes them; zero means not entered.
                if (TP_H.L24N_1 != 0)
                {
                    aidant.Proche_heberge.H24 = (ushort)TP_H.L24N_1;
                    aidant.Proche_heberge.H24Specified = true;
                    propertyAdded = true;
                }
                if (TP_H.L26N_1 != 0)
                {
                    aidant.Proche_heberge.H26 = (ushort)TP_H.L26N_1;
                    aidant.Proche_heberge.H26Specified = true;
                    propertyAdded = true;
                }
                if (TP_H.L28N_1 != 0)
                {
                    aidant.Proche_heberge.H28 = (ushort)TP_H.L28N_1;
                    aidant.Proche_heberge.H28Specified = true;
                    propertyAdded = true;
                }
                // This IsChecked overload takes the row and a column name; a checked box stores
                // indicateur.Item1 in H40, and no Specified flag is set for it.
                if (IsChecked(TP_H, "L40_1"))
                {
                    aidant.Proche_heberge.H40 = indicateur.Item1;
                    propertyAdded = true;
                }
                // Each dollar line from 42 to 52 goes through AddNode only when NzeroDol accepts
                // it. The result replaces Proche_heberge after an as-cast, and the Specified flag
                // is set afterwards so it lands on the object AddNode returned.
                if (NzeroDol(TP_H.Line42_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H42", TP_H.Line42_1)
                                            as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H42Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line44_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H44",
                                            TP_H.Line44_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H44Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line46_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H46",
                                            TP_H.Line46_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H46Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line47_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H47",
                                            TP_H.Line47_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H47Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line49_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H49",
                                            TP_H.Line49_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H49Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line50_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H50",
                                            TP_H.Line50_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H50Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line52_1))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H52",
                                            TP_H.Line52_1) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H52Specified = true;
                    propertyAdded = true;

                }

                // A slot whose Proche_heberge received nothing is dropped, so count only advances
                // for caregivers actually written.
                if (propertyAdded)
                {
                    aidants[count++] = aidant;
                }
            }

            // Reset so the second slot is judged only on its own _2 values, not on what the first
            // slot set.
            propertyAdded = false;
            // Same steps as the first slot with the _2 columns; if the first slot was dropped or
            // empty, this one is written at index 0.
            if (!TP_H.IsL10_2Null() && TP_H.L10_2.Length != 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel aidant = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel();

                aidant.H10 = TP_H.L10_2;
                if (!TP_H.IsL12_2Null() && TP_H.L12_2.Length != 0)
                {
                    aidant.H12 = TP_H.L12_2;
                }

                if (!TP_H.IsL8_2Null() && TP_H.L8_2.Length != 0)
                {
                    aidant.H8 = GetXmlRel(TP_H.L8_2);
                }

                if (TP_H.L14_2 != 0)
                {
                    aidant.H14 = Convert.ToString(TP_H.L14_2);
                }

                if (!TP_H.IsL18_2Null() && TP_H.L18_2.Length == 8)
                {
                    aidant.H18 = ToQCDate(TP_H.L18_2);
                }

                aidant.Proche_heberge = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge();
                if (TP_H.L24N_2 != 0)
                {
                    aidant.Proche_heberge.H24 = (ushort)TP_H.L24N_2;
                    aidant.Proche_heberge.H24Specified = true;
                    propertyAdded = true;
                }
                if (TP_H.L26N_2 != 0)
                {
                    aidant.Proche_heberge.H26 = (ushort)TP_H.L26N_2;
                    aidant.Proche_heberge.H26Specified = true;
                    propertyAdded = true;
                }
                if (TP_H.L28N_2 != 0)
                {
                    aidant.Proche_heberge.H28 = (ushort)TP_H.L28N_2;
                    aidant.Proche_heberge.H28Specified = true;
                    propertyAdded = true;
                }
                if (IsChecked(TP_H, "L40_2"))
                {
                    aidant.Proche_heberge.H40 = indicateur.Item1;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line42_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H42", TP_H.Line42_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H42Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line44_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H44", TP_H.Line44_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H44Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line46_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H46", TP_H.Line46_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H46Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line47_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H47", TP_H.Line47_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H47Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line49_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H49", TP_H.Line49_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H49Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line50_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H50", TP_H.Line50_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H50Specified = true;
                    propertyAdded = true;
                }
                if (NzeroDol(TP_H.Line52_2))
                {
                    aidant.Proche_heberge = AddNode(aidant.Proche_heberge, "H52", TP_H.Line52_2) as TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturelProche_heberge;
                    aidant.Proche_heberge.H52Specified = true;
                    propertyAdded = true;

                }

                if (propertyAdded)
                {
                    aidants[count++] = aidant;
                }
            }
        }

        /// <summary>
        /// Counts filled child slots on the first TP_I row: each of Line31_1 to Line31_8 that is
        /// non-null and non-empty adds one, so the result is 0 to 8. _qcDataRep.TP_I must have at
        /// least one row, since Rows[0] throws otherwise.
        /// </summary>
        int EnfantsSubventionnes
        {
            get
            {
                TaxQCDataRep.TP_IRow TP_I = _qcDataRep.TP_I.Rows[0] as TaxQCDataRep.TP_IRow;
                int taxSlipsCount = 0;

                if (!TP_I.IsLine31_1Null() && TP_I.Line31_1.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_2Null() && TP_I.Line31_2.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_3Null() && TP_I.Line31_3.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_4Null() && TP_I.Line31_4.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_5Null() && TP_I.Line31_5.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_6Null() && TP_I.Line31_6.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_7Null() && TP_I.Line31_7.Length > 0)
                {
                    taxSlipsCount += 1;
                }
                if (!TP_I.IsLine31_8Null() && TP_I.Line31_8.Length > 0)
                {
                    taxSlipsCount += 1;
                }

                return taxSlipsCount;
            }
        }

        /// <summary>
        /// Writes one subsidized-child object per non-empty Line31_n, for n from 1 to 8 in order,
        /// packing them from index 0 with no gaps. Each slot is selected by the same test as
        /// EnfantsSubventionnes, so that count is the array size needed.
        /// </summary>
        void AddEnfantsSubventionnes(TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i[] enfants)
        {
            TaxQCDataRep.TP_IRow TP_I = _qcDataRep.TP_I.Rows[0] as TaxQCDataRep.TP_IRow;
            TaxQCDataRep.TP1029_TMRow TP1029_TM = _qcDataRep.TP1029_TM.Rows[0] as TaxQCDataRep.TP1029_TMRow;

            int my_count = 0;
            // Each of the eight blocks repeats one mapping for its n: I31 from Line31_n, I32 from
            // Line32_n, I34 from an 8-character Line34_n, I35 to I37 from values of at least 8
            // characters, I40, I41 and I44 from nonzero counts, and I47 from a checked Line47_n.
            if (!TP_I.IsLine31_1Null() && TP_I.Line31_1.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                // For slot 1, both names pass through MakeQCValidName with arguments 2 and 30;
                // slots 2 to 8 copy Line31_n and Line32_n as entered.
                enfant.I31 = MakeQCValidName(TP_I.Line31_1, 2, 30);

                if (!TP_I.IsLine32_1Null() && TP_I.Line32_1.Length > 0)
                {
                    enfant.I32 = MakeQCValidName(TP_I.Line32_1, 2, 30);
                }

                if (!TP_I.IsLine34_1Null() && TP_I.Line34_1.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_1);
                }

                // Length > 7 means at least 8 characters; shorter text leaves I35 unset, and the
                // same rule applies to I36 and I37.
                if (!TP_I.IsLine35_1Null() && TP_I.Line35_1.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_1;
                }

                if (!TP_I.IsLine36_1Null() && TP_I.Line36_1.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_1;
                }

                if (!TP_I.IsLine37_1Null() && TP_I.Line37_1.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_1;
                }

                // Nonzero counts are narrowed to ushort and flagged Specified so XmlSerializer
                // writes them; zero leaves the element out.
                if (TP_I.Line40_1 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_1;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_1 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_1;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_1 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_1;
                    enfant.I44Specified = true;
                }

                // This IsChecked overload takes the cell value itself; a checked box stores
                // indicateur.Item1 and sets I47Specified.
                if (IsChecked(TP_I.Line47_1))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            // Slot 2, same mapping as slot 1 except the names skip MakeQCValidName. It is written
            // at my_count, so it lands at index 0 when slot 1 was empty.
            if (!TP_I.IsLine31_2Null() && TP_I.Line31_2.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_2;

                if (!TP_I.IsLine32_2Null() && TP_I.Line32_2.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_2;
                }

                if (!TP_I.IsLine34_2Null() && TP_I.Line34_2.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_2);
                }

                if (!TP_I.IsLine35_2Null() && TP_I.Line35_2.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_2;
                }

                if (!TP_I.IsLine36_2Null() && TP_I.Line36_2.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_2;
                }

                if (!TP_I.IsLine37_2Null() && TP_I.Line37_2.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_2;
                }

                if (TP_I.Line40_2 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_2;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_2 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_2;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_2 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_2;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_2))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            // Slot 3; as with every later slot, its index equals the number of earlier slots that
            // were filled.
            if (!TP_I.IsLine31_3Null() && TP_I.Line31_3.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_3;

                if (!TP_I.IsLine32_3Null() && TP_I.Line32_3.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_3;
                }

                if (!TP_I.IsLine34_3Null() && TP_I.Line34_3.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_3);
                }

                if (!TP_I.IsLine35_3Null() && TP_I.Line35_3.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_3;
                }

                if (!TP_I.IsLine36_3Null() && TP_I.Line36_3.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_3;
                }

                if (!TP_I.IsLine37_3Null() && TP_I.Line37_3.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_3;
                }

                if (TP_I.Line40_3 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_3;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_3 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_3;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_3 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_3;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_3))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            if (!TP_I.IsLine31_4Null() && TP_I.Line31_4.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_4;

                if (!TP_I.IsLine32_4Null() && TP_I.Line32_4.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_4;
                }

                if (!TP_I.IsLine34_4Null() && TP_I.Line34_4.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_4);
                }

                if (!TP_I.IsLine35_4Null() && TP_I.Line35_4.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_4;
                }

                if (!TP_I.IsLine36_4Null() && TP_I.Line36_4.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_4;
                }

                if (!TP_I.IsLine37_4Null() && TP_I.Line37_4.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_4;
                }

                if (TP_I.Line40_4 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_4;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_4 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_4;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_4 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_4;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_4))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            if (!TP_I.IsLine31_5Null() && TP_I.Line31_5.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_5;

                if (!TP_I.IsLine32_5Null() && TP_I.Line32_5.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_5;
                }

                if (!TP_I.IsLine34_5Null() && TP_I.Line34_5.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_5);
                }

                if (!TP_I.IsLine35_5Null() && TP_I.Line35_5.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_5;
                }

                if (!TP_I.IsLine36_5Null() && TP_I.Line36_5.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_5;
                }

                if (!TP_I.IsLine37_5Null() && TP_I.Line37_5.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_5;
                }

                if (TP_I.Line40_5 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_5;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_5 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_5;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_5 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_5;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_5))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            if (!TP_I.IsLine31_6Null() && TP_I.Line31_6.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_6;

                if (!TP_I.IsLine32_6Null() && TP_I.Line32_6.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_6;
                }

                if (!TP_I.IsLine34_6Null() && TP_I.Line34_6.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_6);
                }

                if (!TP_I.IsLine35_6Null() && TP_I.Line35_6.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_6;
                }

                if (!TP_I.IsLine36_6Null() && TP_I.Line36_6.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_6;
                }

                if (!TP_I.IsLine37_6Null() && TP_I.Line37_6.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_6;
                }

                if (TP_I.Line40_6 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_6;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_6 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_6;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_6 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_6;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_6))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            if (!TP_I.IsLine31_7Null() && TP_I.Line31_7.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_7;

                if (!TP_I.IsLine32_7Null() && TP_I.Line32_7.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_7;
                }

                if (!TP_I.IsLine34_7Null() && TP_I.Line34_7.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_7);
                }

                if (!TP_I.IsLine35_7Null() && TP_I.Line35_7.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_7;
                }

                if (!TP_I.IsLine36_7Null() && TP_I.Line36_7.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_7;
                }

                if (!TP_I.IsLine37_7Null() && TP_I.Line37_7.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_7;
                }

                if (TP_I.Line40_7 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_7;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_7 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_7;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_7 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_7;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_7))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }

            // Slot 8, the last; with all eight names filled, the array needs eight entries.
            if (!TP_I.IsLine31_8Null() && TP_I.Line31_8.Length > 0)
            {
                TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i();

                enfant.I31 = TP_I.Line31_8;

                if (!TP_I.IsLine32_8Null() && TP_I.Line32_8.Length > 0)
                {
                    enfant.I32 = TP_I.Line32_8;
                }

                if (!TP_I.IsLine34_8Null() && TP_I.Line34_8.Length == 8)
                {
                    enfant.I34 = ToQCDate(TP_I.Line34_8);
                }

                if (!TP_I.IsLine35_8Null() && TP_I.Line35_8.Length > 7)
                {
                    enfant.I35 = TP_I.Line35_8;
                }

                if (!TP_I.IsLine36_8Null() && TP_I.Line36_8.Length > 7)
                {
                    enfant.I36 = TP_I.Line36_8;
                }

                if (!TP_I.IsLine37_8Null() && TP_I.Line37_8.Length > 7)
                {
                    enfant.I37 = TP_I.Line37_8;
                }

                if (TP_I.Line40_8 != 0)
                {
                    enfant.I40 = (ushort)TP_I.Line40_8;
                    enfant.I40Specified = true;
                }

                if (TP_I.Line41_8 != 0)
                {
                    enfant.I41 = (ushort)TP_I.Line41_8;
                    enfant.I41Specified = true;
                }

                if (TP_I.Line44_8 != 0)
                {
                    enfant.I44 = (ushort)TP_I.Line44_8;
                    enfant.I44Specified = true;
                }

                if (IsChecked(TP_I.Line47_8))
                {
                    enfant.I47 = indicateur.Item1;
                    enfant.I47Specified = true;
                }

                enfants[my_count++] = enfant;
            }
        }

        /// <summary>
        /// Counts eligible children in T778List, but returns 0 outright when RequireSC is false,
        /// without reading any rows. Otherwise a row counts when childQC is non-blank after
        /// trimming and its Rel value maps through GetXmlRel to lienParente.Item0 or Item2; other
        /// relationships are skipped.
        /// </summary>
        int EnfantsAdmissiblesCount
        {
            get
            {
                if (!RequireSC)
                {
                    return 0;
                }

                int taxSlipsCount = 0;
                int numRows = engMgr.RowCount("T778List");
                for (int i = 0; i < numRows; ++i)
                {
                    string strFamilyName = engMgr.GetString("T778List", "childQC", i);
                    lienParente xmlrel = GetXmlRel(GetString("T778List", "Rel", i));

                    if (strFamilyName.Trim().Length != 0)
                    {
                        if (xmlrel == lienParente.Item0 || xmlrel == lienParente.Item2)
                        {
                            taxSlipsCount += 1;
                        }
                    }
                }

                return taxSlipsCount;
            }
        }

        /// <summary>
        /// Writes one eligible-child object per T778List row that passes the same name and
        /// relationship test as EnfantsAdmissiblesCount, from index 0 in row order. RequireSC is
        /// not consulted here; only EnfantsAdmissiblesCount tests it.
        /// </summary>
        void AddEnfantsAdmissibles(TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[] enfants)
        {
            int numRows = engMgr.RowCount("T778List");
            int count = 0;
            // firstName and lastName are declared outside the loop and filled by reference through
            // GetFandLname for each qualifying row.
            string firstName = "";
            string lastName = "";
            for (int i = 0; i < numRows; ++i)
            {
                string strFamilyName = engMgr.GetString("T778List", "childQC", i);
                lienParente xmlrel = GetXmlRel(GetString("T778List", "Rel", i));
                if (strFamilyName.Trim().Length != 0)
                {
                    if (xmlrel == lienParente.Item0 || xmlrel == lienParente.Item2)
                    {
                        TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible enfant = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible();

                        // GetFandLname splits the single childQC string into firstName and
                        // lastName through ref parameters; both are trimmed before going to C3001
                        // and C300.
                        GetFandLname(strFamilyName, ref firstName, ref lastName);

                        // C1A stores the mapped relationship, which can only be Item0 or Item2 at
                        // this point.
                        enfant.C1A = xmlrel;
                        enfant.C300 = lastName.Trim();
                        enfant.C3001 = firstName.Trim();

                        // Rev goes through AddNode as C1 only when NzeroDol accepts it, and the
                        // returned object replaces enfant.
                        double rev = GetValue("T778List", "Rev", i);
                        if (NzeroDol(rev))
                        {
                            enfant = AddNode(enfant, "C1", rev) as TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible;
                        }

                        enfants[count++] = enfant;
                    }
                }
            }
        }

        /// <summary>
        /// Counts TP_A_C rows for adult dependants: first and last names present, an age of at
        /// least 18, and a Line54 value that Zero rejects. Every row in the table is checked, not
        /// just the first.
        /// </summary>
        int AutresPersonnesCharge
        {
            get
            {
                int taxSlipsCount = 0;

                foreach (DataRow row in _qcDataRep.TP_A_C.Rows)
                {
                    TaxQCDataRep.TP_A_CRow TP_A_C = row as TaxQCDataRep.TP_A_CRow;

                    // -1 marks an unknown age; it remains when Dob is null, is not exactly 8
                    // characters, or its first four characters do not parse as an int.
                    int age = -1;
                    if (!TP_A_C.IsDobNull() && TP_A_C.Dob.Length == 8)
                    {
                        int year;
                        if (int.TryParse(TP_A_C.Dob.Substring(0, 4), out year))
                        {
                            // Age is by calendar year only: the first four Dob characters are
                            // taken as the birth year and subtracted from TAX_YEAR. A birth year
                            // 18 below TAX_YEAR gives 18 and qualifies, whatever the month and
                            // day.
                            age = TaxEngineManager.TAX_YEAR - year;
                        }
                    }

                    // The -1 sentinel and a birth year after TAX_YEAR, which gives a negative age,
                    // both fail the age test. Names that are null or empty also exclude the row.
                    if (!TP_A_C.IsFnameNull() && !String.IsNullOrEmpty(TP_A_C.Fname) && !TP_A_C.IsLnameNull() && !String.IsNullOrEmpty(TP_A_C.Lname) && age != -1 && age >= 18 && !Zero(TP_A_C.Line54))
                    {
                        taxSlipsCount += 1;
                    }
                }

                return taxSlipsCount;
            }
        }
    }
}
