/*
 * Builds the Quebec return's filing XML. Dependant rows from the Quebec data tables and the
 * engine's dependant table are turned into arrays of the serialized TP-1D types. Releve (slip)
 * amounts are written under a Releves element, and single values are appended to the document root
 * as the mapping tables direct. Everything reads shared state on the partial class: _qcDataRep,
 * engMgr, DS and TP_D. The counting properties repeat the filters of their matching fill methods,
 * so an array sized from a count gets one slot per entry written. AddReleves runs ReleveNetTab and
 * then ProcessRL1 before it reads any releve value.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// Fills the array with one entry per TP_A_C row that qualifies. The array must already
        /// have a slot for each qualifying row, because i only advances on a match and is never
        /// checked against the array length.
        /// </summary>
        private void AddAutresPersonnesCharge(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[] enfants)
        {
            // i is the write position in enfants. It counts only rows that pass the filter, not
            // every row visited.
            int i = 0;
            foreach(TaxQCDataRep.TP_A_CRow dr in _qcDataRep.TP_A_C.Rows)
            {
                // Age comes from the birth year alone, taken from the first four characters of an
                // eight-character Dob. For example, a birth year 18 less than TAX_YEAR gives 18
                // whatever the month. An unparsable year leaves -1, which fails the test below.
                int age = -1;
                if (!dr.IsDobNull() && dr.Dob.Length == 8)
                {
                    int year = 0;
                    if (int.TryParse(dr.Dob.Substring(0, 4), out year)) { age = TaxEngineManager.TAX_YEAR - year; }
                }
                // A row needs both names, an age of at least 18 and a non-zero Line54. Without a
                // non-zero Line54 the row is skipped even if other amounts are present.
                if (!dr.IsFnameNull() && !string.IsNullOrEmpty(dr.Fname) &&
                    !dr.IsLnameNull() && !string.IsNullOrEmpty(dr.Lname) &&
                    age != -1 && age >= 18 && !Zero(dr.Line54))
                {
                    var enf = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge();
                    enf.A31 = dr.Lname;
                    enf.A32 = dr.Fname;
                    // A Csin of 0 means none was entered, so A33 is left unset.
                    if (dr.Csin != 0) enf.A33 = Convert.ToString(dr.Csin);
                    if (dr.Dob.Length == 8) enf.A34 = ToQCDate(dr.Dob);
                    enf.A35 = GetXmlRel(dr.Rel);
                    // The first pass counts the non-zero amount lines so
                    // Montant_autre_personne_charge can be sized exactly. The second pass then
                    // fills it in the same fixed order 40, 42, 44, 48, 52, 54, so the element
                    // order always follows line order.
                    int j = 0;
                    if (Nzero(dr.Line40)) { j++; }
                    if (Nzero(dr.Line42)) { j++; }
                    if (Nzero(dr.Line44)) { j++; }
                    if (Nzero(dr.Line48)) { j++; }
                    if (Nzero(dr.Line52)) { j++; }
                    if (Nzero(dr.Line54)) { j++; }
                    // Line54 is non-zero here because of the filter above, so j is at least 1 and
                    // the array is never empty.
                    enf.Montant_autre_personne_charge = new object[j];
                    // j is reset so the second pass writes from slot 0. It must be the same set of
                    // Nzero tests as the count, or the array would be left with gaps or overrun.
                    j = 0;
                    if (Nzero(dr.Line40)) 
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA40();
                        e.ligne = "ligne";
                        e.Value = string.Format("{0:0.00}", dr.Line40);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    if (Nzero(dr.Line42))
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA42();
                        e.ligne = "ligne";
                        e.Value = string.Format("{0:0.00}", dr.Line42);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    if (Nzero(dr.Line44)) 
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA44();
                        e.ligne = "ligne";
                        e.Value = string.Format("{0:0.00}", dr.Line44);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    if (Nzero(dr.Line48))
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA48();
                        e.ligne = "ligne";
                        e.Value = string.Format("{0:0.00}", dr.Line48);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    if (Nzero(dr.Line52)) 
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA52();
                        e.ligne = "ligne";
                        // Each amount is formatted with two decimals, so for example 1250.5
                        // becomes "1250.50".
                        e.Value = string.Format("{0:0.00}", (decimal)dr.Line52);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    if (Nzero(dr.Line54)) 
                    {
                        MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54 e = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_chargeA54();
                        e.ligne = "ligne";
                        e.Value = string.Format("{0:0.00}", (decimal)dr.Line54);
                        enf.Montant_autre_personne_charge[j++] = e;
                    }
                    // The finished entry goes into the next free slot, so qualifying rows land in
                    // table order without gaps.
                    enfants[i++] = enf;
                }
            }
        }

        /// <summary>
        /// Searches TP_A_A for a row whose non-empty first and last names exactly match both
        /// arguments. String.Equals is ordinal, so case and spacing must be identical. Rows with a
        /// missing or empty name never match.
        /// </summary>
        private bool IncludeEnfantsMinTransfer(string fname, string lname)
        {
            foreach (TaxQCDataRep.TP_A_ARow mineur in _qcDataRep.TP_A_A.Rows)
            {
                if (!mineur.IsFnameNull() && !string.IsNullOrEmpty(mineur.Fname) && !mineur.IsLnameNull() && !string.IsNullOrEmpty(mineur.Lname))
                {
                    // The first match ends the search. Duplicate name pairs count as one match.
                    if (fname.Equals(mineur.Fname) && lname.Equals(mineur.Lname)) { return true; }
                }
            }
            return false;
        }

        /// <summary>
        /// Counts the TP_A_A rows that AddEnfantsMineurTransfer will write, using the same age,
        /// name, Line21 and name-match tests. Use it to size the array passed to that method.
        /// </summary>
        private int EnfantsMinTransfer
        {
            get
            {
                int num = 0;
                foreach (TaxQCDataRep.TP_A_ARow mineur in _qcDataRep.TP_A_A.Rows)
                {
                    int age = -1;
                    if (!mineur.IsDobNull() && mineur.Dob.Length == 8)
                    {
                        int year = 0;
                        if (int.TryParse(mineur.Dob.Substring(0, 4), out year)) { age = TaxEngineManager.TAX_YEAR - year; }
                    }
                    // Minors here are aged 18 or less, so an 18-year-old passes this test as well
                    // as the age of at least 18 used for adult entries. A zero Line21 excludes the
                    // row.
                    if (!mineur.IsFnameNull() && !string.IsNullOrEmpty(mineur.Fname) && !mineur.IsLnameNull() && !string.IsNullOrEmpty(mineur.Lname) &&
                        age != -1 && age <= 18 && !Zero(mineur.Line21))
                    {
                        if (IncludeEnfantsMinTransfer(mineur.Fname, mineur.Lname)) { num++; }
                    }
                }
                return num;
            }
        }

        /// <summary>
        /// Writes one Enfant_mineur entry per counted TP_A_A row into a caller-sized array. The
        /// filters must stay identical to EnfantsMinTransfer, or i runs past the array or leaves
        /// null slots.
        /// </summary>
        private void AddEnfantsMineurTransfer(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[] enfants)
        {
            int i = 0;
            foreach (TaxQCDataRep.TP_A_ARow mineur in _qcDataRep.TP_A_A.Rows)
            {
                int age = -1;
                if (!mineur.IsDobNull() && mineur.Dob.Length == 8)
                {
                    int year = 0;
                    if (int.TryParse(mineur.Dob.Substring(0, 4), out year)) { age = TaxEngineManager.TAX_YEAR - year; }
                }
                if (!mineur.IsFnameNull() && !string.IsNullOrEmpty(mineur.Fname) && !mineur.IsLnameNull() && !string.IsNullOrEmpty(mineur.Lname) &&
                    age != -1 && age <= 18 && !Zero(mineur.Line21))
                {
                    if (IncludeEnfantsMinTransfer(mineur.Fname, mineur.Lname))
                    {
                        var enf = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur();
                        enf.A02 = mineur.Lname;
                        enf.A03 = mineur.Fname;
                        if (mineur.Csin != 0) enf.A04 = Convert.ToString(mineur.Csin);
                        if (mineur.Dob.Length == 8) enf.A05 = ToQCDate(mineur.Dob);
                        enf.A06 = GetXmlRel(mineur.Rel);

                        // A07 is always written, even when Line7 is zero. The other amounts below
                        // are added only when non-zero.
                        enf = AddNode(enf, "A07", mineur.Line7) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur;
                        // For each optional amount the matching Specified flag is set next to it.
                        // XmlSerializer emits an optional value-type member only when its
                        // Specified flag is true, so without the flag the value set by AddNode
                        // would be dropped.
                        if (Nzero(mineur.Line10)) { enf = AddNode(enf, "A10", mineur.Line10) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur; enf.A10Specified = true; }
                        if (Nzero(mineur.Line12)) { enf = AddNode(enf, "A12", mineur.Line12) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur; enf.A12Specified = true; }
                        if (Nzero(mineur.Line16)) { enf = AddNode(enf, "A16", mineur.Line16) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur; enf.A16Specified = true; }
                        if (Nzero(mineur.Line20)) { enf = AddNode(enf, "A20", mineur.Line20) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur; enf.A20Specified = true; }
                        if (Nzero(mineur.Line21)) { enf = AddNode(enf, "A21", mineur.Line21) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur; enf.A21Specified = true; }
                        enfants[i++] = enf;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when some TP_A_B row aged 18 or more, with both names present, exactly
        /// matches the given first and last name. This ties a dependant from the engine's table to
        /// an adult child entered on the Quebec form.
        /// </summary>
        private bool IncludeEnfMaj(string fname, string lname)
        {
            foreach (TaxQCDataRep.TP_A_BRow majeur in _qcDataRep.TP_A_B.Rows)
            {
                int age = -1;
                if (!majeur.IsDobNull() && majeur.Dob.Length == 8)
                {
                    int year = 0;
                    if (int.TryParse(majeur.Dob.Substring(0, 4), out year)) { age = TaxEngineManager.TAX_YEAR - year; }
                }
                    // Rows without a usable eight-character Dob get age -1 and can never match,
                    // even if the names are equal.
                    if (!majeur.IsFnameNull() && !string.IsNullOrEmpty(majeur.Fname) &&
                        !majeur.IsLnameNull() && !string.IsNullOrEmpty(majeur.Lname) && 
                        age!=-1 && age >= 18)
                    {
                        if (fname.Equals(majeur.Fname) && lname.Equals(majeur.Lname)) { return true; }
                    }
            }
            return false;
        }

        /// <summary>
        /// Counts the engine Dependant rows that AddEnfantsMajeurTransfer will write. A row needs
        /// age 18 or more, a non-zero TuiTr_p and a name match in TP_A_B.
        /// </summary>
        private int EnfantsMajTransfer
        {
            get
            {
                int num = 0;
                foreach (TaxDataRep.DependantRow dr in engMgr.DataCache.Dependant.Rows)
                {
                    if (!dr.IsdobNull() && dr.dob.Length == 8)
                    {
                        // Unlike the Quebec tables, the year here goes through Convert.ToInt32,
                        // which throws a FormatException when the first four characters are not a
                        // number.
                        int year = Convert.ToInt32(dr.dob.Substring(0, 4));
                        if (!dr.IsdobNull() && dr.dob.Length == 8 && (TaxEngineManager.TAX_YEAR - year) >= 18 && !dr.IsTuiTr_pNull() && Nzero(dr.TuiTr_p))
                        {
                            if (IncludeEnfMaj(dr.fname, dr.lname)) { num++; }
                        }
                    }
                }
                return num;
            }
        }

        /// <summary>
        /// Fills a caller-sized array of Enfant_majeur entries from the engine Dependant rows. The
        /// filters must stay identical to EnfantsMajTransfer so that each counted row has exactly
        /// one slot.
        /// </summary>
        private void AddEnfantsMajeurTransfer(MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[] enfants)
        {
            int i = 0;
            foreach (TaxDataRep.DependantRow dr in engMgr.DataCache.Dependant.Rows)
            {
                if (!dr.IsdobNull() && dr.dob.Length == 8)
                {
                    int year = Convert.ToInt32(dr.dob.Substring(0, 4));
                    // The dependant needs age 18 or more and a non-zero tuition transfer amount
                    // TuiTr_p, which becomes A28 below.
                    if ((TaxEngineManager.TAX_YEAR - year) >= 18 && !dr.IsTuiTr_pNull() && Nzero(dr.TuiTr_p))
                    {
                        if(IncludeEnfMaj(dr.fname, dr.lname))
                        {
                            var enf = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur();
                            enf.A23 = dr.lname;
                            enf.A24 = dr.fname;
                            // A25 is set only from a nine-character sin_d. Other lengths leave it
                            // empty rather than writing a partial number.
                            if (!dr.Issin_dNull() && dr.sin_d.Length == 9) enf.A25 = dr.sin_d;
                            if (dr.dob.Length == 8) enf.A26 = ToQCDate(dr.dob);
                            enf.A27 = GetXmlRel(dr.relat);
                            // AddNode returns the object, which is cast back to its type. A28
                            // carries the same TuiTr_p that passed the non-zero filter.
                            enf = AddNode(enf, "A28", dr.TuiTr_p) as MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur;
                            enfants[i++] = enf;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rewrites each Declaration's noSeqDecl attribute, under the TP-1D root in the given
        /// namespace, to at least four digits with leading zeros. For example "7" becomes "0007",
        /// while a value already four or more characters long is left as is.
        /// </summary>
        private void FixXmlForMEQServer(XmlDocument xdoc)
        {
            // Pad the number of noSeqDecl
            XmlNamespaceManager ns = new XmlNamespaceManager(xdoc.NameTable);
            // The root is in this namespace and must be matched through the ted prefix.
            // Declaration has no prefix in the path, so it is matched only when it is in no
            // namespace.
            ns.AddNamespace("ted", "http://www.revenu.gouv.qc.ca/T3");
            XmlNodeList nodeList = xdoc.SelectNodes("/ted:TP-1D/Declaration", ns);
            foreach (XmlNode node in nodeList)
            {
                node.Attributes["noSeqDecl"].InnerText = node.Attributes["noSeqDecl"].InnerText.PadLeft(4, '0');
            }
        }

        /// <summary>
        /// Appends a child element holding val with two decimals, but only when NzeroDol accepts
        /// it. isSet is only ever set to true, never cleared, so one flag passed through several
        /// calls tells the caller whether any of them wrote something.
        /// </summary>
        private void AddNode(XmlDocument xdoc, XmlNode caseX, string name, double val, ref bool isSet)
        {
            if (NzeroDol(val))
            {
                isSet = true;
                var x = xdoc.CreateElement(name);
                x.InnerText = string.Format("{0:0.00}", val);
                caseX.AppendChild(x);
            }
        }

        /// <summary>
        /// The integer version writes val as plain digits and skips only exact zero. Like the
        /// double version, it only ever raises isSet.
        /// </summary>
        private void AddNode(XmlDocument xdoc, XmlNode caseX, string name, int val, ref bool isSet)
        {
            if (val != 0)
            {
                isSet = true;
                var x = xdoc.CreateElement(name);
                x.InnerText = Convert.ToString(val);
                caseX.AppendChild(x);
            }
        }

        /// <summary>
        /// Maps a source table name to the releve group element its values are written under. T4
        /// and RL1 both go to Releve1, Netfile and RL2 both go to Releve2, and TP_L goes to
        /// Releve15. Any other name gives an empty string.
        /// </summary>
        private string RelName(string tabName)
        {
            switch (tabName)
            {
                case "RL1": return "Releve1";
                case "T4": return "Releve1";
                case "Netfile": return "Releve2";
                case "RL2": return "Releve2";
                case "RL3": return "Releve3";
                case "RL22": return "Releve22";
                case "TP_L": return "Releve15";
                default: return "";
            }
        }

        //Clear the 154A-154J releve fields if TP_D.Line154 has no value
        private System.Data.DataTable ReleveNetTab(QCNetfileDS.RelevesDataTable dt)
        {
            var r1 = _qcDataRep.TP_E.Rows[0];
            // A positive Line154 keeps every row as is. Otherwise the rows are cleared on a copy
            // from DataTable.Copy, so DS.Releves itself is never changed.
            if (TP_D.Line154 > 0) { return dt; }
            var dt2 = dt.Copy();
            var dtr = dt2.Select("CHAMP='154A' or CHAMP='154B' or CHAMP='154C' or CHAMP='154D' or CHAMP='154E' or CHAMP='154F' or CHAMP='154G' or CHAMP='154H'or CHAMP='154I' or CHAMP='154J'");
            foreach (System.Data.DataRow dr in dtr)
            {
                var r = (QCNetfileDS.RelevesRow)dr;
                // Blanking _Table and Col leaves the row in the table but removes its source, so
                // later lookups find nothing to read for those fields.
                r._Table = "";
                r.Col = "";
            }
            // AcceptChanges commits the edits on the copy so its rows are read back as unchanged
            // rows.
            dt2.AcceptChanges();
            return dt2;
        }

        /// <summary>
        /// Stores each RL1 row's LineA into RL1 LineA1 through Sub, or 0 when LineA is null. It
        /// stops early if either the T4 or the RL1 table is missing.
        /// </summary>
        private void ProcessRL1()
        {
            var t4s = engMgr.FindTable("T4"); if (t4s == null) { return; }
            var rl1s = engMgr.FindTable("RL1"); if (rl1s == null) { return; }
            var num = t4s.Rows.Count;
            // The loop runs to the larger of the T4 and RL1 row counts. Any exception for an index
            // is swallowed by the catch and the next index is tried.
            if (num < rl1s.Rows.Count) num = rl1s.Rows.Count;
            for (var i = 0; i < num; i++)
            {
                try
                {
                    // When this processor's own province is not QC, only indexes whose T4 Line10
                    // maps to QC through ProvicialSymbol are processed. All others are skipped.
                    if (!ProvSymbol.Equals("QC"))
                    {
                        var prov = ProvicialSymbol(t4s.Rows[i]["Line10"].ToString());
                        if (!prov.Equals("QC")) { continue; }
                    }
                    var rl1ao = 0d;
                    // A null LineA still stores 0 in LineA1, so each processed index ends up with
                    // a value.
                    if (!rl1s.Rows[i].IsNull(rl1s.Columns["LineA"]))
                    {
                        engMgr.SetData("RL1", "LineA1", i, Sub((double)rl1s.Rows[i]["LineA"], rl1ao));
                    }
                    else
                    {
                        engMgr.SetData("RL1", "LineA1", i, 0d);
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>
        /// For each mapping row, reads a value by type code and creates an element named by
        /// ElemName(TIA01). The element is appended under the Releves container, inside the group
        /// from RelName and, for most groups, inside a Case child. Group and Case elements are
        /// created the first time they are needed and then found again by XPath.
        /// </summary>
        private void AddReleves(XmlDocument xdoc)
        {
            // a is the XPath used to look up the Releves container and its groups.
            var a = "/TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres/Releves";
            // ReleveNetTab may blank the 154A to 154J rows, so they are read from the returned
            // table rather than from DS.Releves.
            var z = (QCNetfileDS.RelevesDataTable)ReleveNetTab(DS.Releves);
            // ProcessRL1 runs before any value is read, so RL1 LineA1 already holds its stored
            // values for any mapping row that reads it.
            ProcessRL1();
            // One Releves container is created for the whole call and holds every group element.
            XmlNode rx = xdoc.CreateElement("Releves");
            foreach (QCNetfileDS.RelevesRow dr in z.Rows)
            {
                // IsSet starts true and is set to false only when a value is to be written. The
                // negated test after the switch therefore means "emit".
                bool IsSet = true;
                var x = xdoc.CreateElement(ElemName(dr.TIA01));
                switch (dr.TIA02)
                {
                    case "$":
                        {
                            double v = 0;
                            // A row of -1 means the column is summed across all rows with
                            // GetMultiValue. Otherwise the single row is read.
                            if (dr.row == -1) { v = GetMultiValue(dr._Table, dr.Col); }
                            else { v = GetValue(dr._Table, dr.Col, dr.row); }
                            // For one RL1 row with a non-zero LineO, the value is replaced by the
                            // sum of the sixteen RL1O component lines for that same row.
                            if (dr.row != -1 && Nzero(v) && dr._Table.Equals("RL1") && dr.Col.Equals("LineO"))
                            {
                                v = GetValue(_qcDataRep.RL1O, "LineRB", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRS", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRC", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRG", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRH", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineCD", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRU", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRV", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRA", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRL", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRQ", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRZ", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRX", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRI", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineRJ", dr.row);
                                v += GetValue(_qcDataRep.RL1O, "LineCA", dr.row);
                            }
                            // Amounts that ZeroDol treats as zero are not written. Written amounts
                            // get two decimals, so 42 becomes "42.00".
                            if (ZeroDol(v)) { break; }
                            IsSet = false;
                            x.InnerText = string.Format("{0:0.00}", v);
                            break;
                        }
                    case "1":
                        {
                            // A check field is written as "1" when its text starts with "Y" or
                            // equals "1". Any other text, including an empty string, writes
                            // nothing.
                            if (!GetString(dr._Table, dr.Col, dr.row).StartsWith("Y") && !GetString(dr._Table, dr.Col, dr.row).Equals("1")) { break; }
                            IsSet = false;
                            x.InnerText = "1";
                            break;
                        }
                    case "N":
                        {
                            var v = GetInt(dr._Table, dr.Col, dr.row);
                            if (v != 0)
                            {
                                IsSet = false;
                                x.InnerText = Convert.ToString(v);
                            }
                            break;
                        }
                    case "C3":
                    // C3 and T write the text as read. An empty string writes nothing.
                    case "T":
                        {
                            var v = GetString(dr._Table, dr.Col, dr.row);
                            if (v.Length != 0) { IsSet = false; x.InnerText = v; }
                            break;
                        }
                    default: { break; }
                }
                // rx is added to the document element only when path a finds no Releves container.
                // Each group found missing is then created inside rx.
                if (!IsSet)
                {
                    var rName = RelName(dr._Table);
                    var xpath = a + "/" + rName;
                    var reli = xdoc.SelectSingleNode(xpath);
                    // The group lookup needs rName to match its element name. An empty name from
                    // RelName would never be found by this lookup.
                    if (reli == null)
                    {
                        if (xdoc.SelectSingleNode(a) == null)
                        {
                            xdoc.DocumentElement.AppendChild(rx);
                        }
                        reli = xdoc.CreateElement(rName);
                        rx.AppendChild(reli);
                    }
                    // Releve22 and Releve15 values go directly under their group. The other groups
                    // first nest each value inside a child element named by the row's Case.
                    if (rName.Equals("Releve22") || rName.Equals("Releve15"))
                    {
                        reli.AppendChild(x);
                    }
                    else
                    {
                        // Values that share a Case within a group are appended to one common Case
                        // element, in table row order.
                        var node = xdoc.SelectSingleNode(xpath + "/" + dr.Case);
                        if (node == null)
                        {
                            node = xdoc.CreateElement(dr.Case);
                            reli.AppendChild(node);
                        }
                        node.AppendChild(x);
                    }
                }
            }
        }

        /// <summary>
        /// Walks the mapping table dt and appends one element per written value directly to the
        /// document root. A CHAMP that starts with "F" and has no Table is resolved through the
        /// federal mapping fedDT. Other rows are read directly from engMgr using their own Table,
        /// Col and row and the TIA02 or TIA03 type code.
        /// </summary>
        private void GenTable(System.Data.DataTable dt, System.Data.DataTable fedDT, XmlDocument xdoc)
        {
            // val, intval and str are reused across all rows and cases. Each case sets them again
            // before use.
            double val = 0;
            int intval = 0;
            string str = "";
            XmlElement r = xdoc.DocumentElement;

            foreach (System.Data.DataRow dr in dt.Rows)
            {
                bool isProc = false;
                // isProc becomes true once a federal mapping with a column is found. That stops
                // the same row from also going through the direct branch below.
                if (dr["CHAMP"].ToString().StartsWith("F"))
                {
                    if (dr.IsNull("Table") || dr["Table"].ToString().Length == 0)
                    {
                        // The field id is CHAMP without its first character. For example "F5034"
                        // becomes 5034, which is used in the fedDT Select expression "Field =
                        // 5034".
                        var fieldID = dr["CHAMP"].ToString().Substring(1);
                        var altTIA02 = "";
                        if (!dr.IsNull("TIA02") && dr["TIA02"].ToString().Length != 0) { altTIA02 = dr["TIA02"].ToString(); }
                        // Several fedDT rows can share one Field, and each one with a Col may
                        // append its own element under the same TIA01 name.
                        foreach (System.Data.DataRow drf in fedDT.Select("Field = " + fieldID))
                        {
                            if (drf["Col"].ToString().Length != 0)
                            {
                                isProc = true;
                                switch (drf["Type"].ToString())
                                {
                                    case "$":
                                    case "$/c":
                                        {
                                            if (drf["IsMultiple"].Equals("true")) { val = GetMultiValue(drf["Table"].ToString(), drf["Col"].ToString()); }
                                            else { val = GetValue(drf["Table"].ToString(), drf["Col"].ToString()); }
                                            // Amounts are rounded to cents before testing. Field
                                            // 5034 is written even below 0.015. Field 5033 is
                                            // written when TP_D.Line452 is non-zero, even if
                                            // GenIfSupportField rejects it.
                                            val = Math.Round(val, 2);
                                            if (Nzero(val) && ((val >= .015) || drf["Field"].ToString().Equals("5034")) && (GenIfSupportField(int.Parse(drf["Field"].ToString())) || (drf["Field"].ToString().Equals("5033") && Nzero(TP_D.Line452))))
                                            {
                                                XmlNode y = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                                y.InnerText = string.Format("{0:0.00}", val);
                                                r.AppendChild(y);
                                            }
                                            break;
                                        }
                                    case "N":
                                        {
                                            if (!drf["IsMultiple"].Equals("true")) { intval = GetInt(drf["Table"].ToString(), drf["Col"].ToString()); }
                                            else { intval = (int)GetMultiValue(drf["Table"].ToString(), drf["Col"].ToString()); }
                                            if (intval != 0 && (GenIfSupportField(int.Parse(drf["Field"].ToString()))))
                                            {
                                                str = Convert.ToString(intval);
                                                var x = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                                x.InnerText = str;
                                                // When the mapping's TIA02 is "1", the codes 7 and 2
                                                // are both written as "1". Any other number is
                                                // written as is.
                                                if (altTIA02.Equals("1"))
                                                {
                                                    if (str.Equals("7") || str.Equals("2")) { x.InnerText = "1"; }
                                                }
                                                r.AppendChild(x);
                                            }
                                            break;
                                        }
                                    case "S":
                                        {
                                            str = GetString(drf["Table"].ToString(), drf["Col"].ToString());
                                            // Here continue moves on to the next fedDT row, not to
                                            // the next dt row, because it is inside the inner
                                            // loop.
                                            if (str.Length == 0) { continue; }
                                            XmlNode y = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                            y.InnerText = str;
                                            r.AppendChild(y);
                                            break;
                                        }
                                    case "B":
                                        {
                                            // A checked box writes "1", and an unchecked one whose
                                            // text is "NO" in any case writes "2". Any other state
                                            // writes nothing.
                                            if (!GenIfSupportField(int.Parse(drf["Field"].ToString()))) { continue; }
                                            str = GetString(drf["Table"].ToString(), drf["Col"].ToString()).ToUpper();
                                            if (IsChecked(drf["Table"].ToString(), drf["Col"].ToString()))
                                            {
                                                XmlNode y = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                                y.InnerText = "1";
                                                r.AppendChild(y);
                                            }
                                            else
                                            {
                                                // str was upper-cased above, so "No" and "no" also
                                                // match.
                                                if (str.Equals("NO"))
                                                {
                                                    XmlNode y = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                                    y.InnerText = "2";
                                                    r.AppendChild(y);
                                                }
                                            }

                                            break;
                                        }
                                    default: break;
                                }
                            }
                        }
                    }
                }
                // Rows without both a Table and a Col, or already handled through fedDT, are
                // skipped. Inside this branch every continue moves on to the next dt row.
                if (!isProc && !dr.IsNull("Table") && !dr.IsNull("Col") && dr["Table"].ToString().Length != 0 && dr["Col"].ToString().Length != 0)
                {
                    string TIA = "";
                    // TIA02 is used first and TIA03 only when TIA02 is empty. If both are empty
                    // the row writes nothing.
                    if (!dr.IsNull("TIA02") && dr["TIA02"].ToString().Length != 0) { TIA = dr["TIA02"].ToString(); }
                    else if (!dr.IsNull("TIA03") && dr["TIA03"].ToString().Length != 0) { TIA = dr["TIA03"].ToString(); }
                    else { continue; }
                    switch (TIA)
                    {
                        case "B3":
                        case "B1":
                        case "N":
                            intval = engMgr.GetInt((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);
                            // B1, B2 and N values are read as integers. Zero writes nothing, and
                            // other values are written as plain digits.
                            if (intval == 0) { continue; }
                            XmlNode y1 = xdoc.CreateElement(ElemName(dr["TIA01"]));
                            y1.InnerText = Convert.ToString(intval);
                            r.AppendChild(y1);
                            break;
                        case "$":
                        case "B2":
                            if (dr["IsMultiple"].ToString().Equals("True")) { val = engMgr.GetMultiValue((string)dr["Table"], (string)dr["Col"]); }
                            else { val = engMgr.GetValue((string)dr["Table"], (string)dr["Col"], (int)dr["row"]); }
                            // B2 and $ amounts are rounded to cents and written with two decimals.
                            // IsMultiple "True" sums the column across rows instead of reading the
                            // given row.
                            val = Math.Round(val, 2);
                            if (!Nzero(val) || ((val <= 0.015) && (val >= 0.015))) { continue; }
                            XmlNode y2 = xdoc.CreateElement(ElemName(dr["TIA01"]));
                            y2.InnerText = string.Format("{0:0.00}", val);
                            r.AppendChild(y2);
                            break;
                        case "1":
                            // The TP_SD columns Line12, Line13 and Line40 are answers rather than
                            // check boxes. Yes or Y writes "O", and No or N writes "N". Empty text
                            // and "###" write nothing, and any other text appends an empty
                            // element.
                            if (dr["Table"].ToString().Equals("TP_SD"))
                            {
                                if (dr["Col"].ToString().Equals("Line12") || dr["Col"].ToString().Equals("Line13") || dr["Col"].ToString().Equals("Line40"))
                                {
                                    str = engMgr.GetString(dr["Table"].ToString(), dr["Col"].ToString());
                                    if (str.Length == 0 || str.Equals("###")) { continue; }
                                    XmlNode y3 = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                    if (str.Equals("Yes") || str.Equals("Y")) { y3.InnerText = "O"; }
                                    else if (str.Equals("No") || str.Equals("N")) { y3.InnerText = "N"; }
                                    r.AppendChild(y3);
                                    continue;
                                }
                            }
                            // Other "1" fields write "1" when checked or when the stored text is
                            // "1". If either lookup throws, nothing is written for the row.
                            try
                            {
                                if (IsChecked(dr["Table"].ToString(), dr["Col"].ToString(), (int)dr["row"]) ||
                                    GetString((string)dr["Table"], (string)dr["Col"], (int)dr["row"]).Equals("1"))
                                {
                                    XmlNode y = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                    y.InnerText = "1";
                                    r.AppendChild(y);
                                }
                            }
                            catch (Exception)
                            {
                                continue;
                            }
                            break;
                        case "A11":
                            {
                                str = engMgr.GetString((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);
                                // A11 dates must be exactly eight characters before ToQCDate
                                // converts them. Any other length, including empty, writes
                                // nothing.
                                if (str.Length != 8) { continue; }
                                XmlNode y5 = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                y5.InnerText = ToQCDate(str);
                                r.AppendChild(y5);
                                break;
                            }
                        case "T":
                        case "C13":
                        case "C12":
                        case "C11":
                        case "C10":
                        case "C9":
                        case "C8":
                        case "C6":
                        case "C4":
                        case "C3":
                        case "C2":
                        case "C1":
                            {
                                str = engMgr.GetString((string)dr["Table"], (string)dr["Col"], (int)dr["row"]);
                                if (str.Length == 0) { continue; }
                                XmlNode y6 = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                y6.InnerText = str;
                                r.AppendChild(y6);
                                break;
                            }
                        case "CX": 
                            {
                                var c = (string)dr["Col"];
                                var t = (string)dr["Table"];
                                str = engMgr.GetString(t, c, (int)dr["row"]);
                                if (str.Length >= 1)
                                {
                                    // Len from the mapping row is the maximum text length for the
                                    // element. It is passed to MakeQCValidName and enforced again
                                    // by truncation below.
                                    var mlen = (int)dr["Len"];
                                    XmlNode z = xdoc.CreateElement(ElemName(dr["TIA01"]));
                                    // Since && binds tighter than ||, the UserInfo test needs both
                                    // the table and a Name column. Columns that match get name
                                    // cleaning, and the two address columns get MakeValidAddress.
                                    // All other CX text is used as read.
                                    if (t.Equals("UserInfo") && c.Contains("Name") ||
                                        ((t.Equals("TP_SD") && (c.Equals("Line1") || c.Equals("Line2") || (c.Equals("Line15")))) ||
                                         (t.Equals("TP1029_LR") && c.Equals("L12"))))
                                    { str = MakeQCValidName(str, mlen); }
                                    else if ((t.Equals("TP_SD") && c.Equals("Line14_3")) ||
                                         (t.Equals("TP1029_LR") && c.Equals("L11_3")))
                                    { str = MakeValidAddress(str); }
                                    // Text longer than Len is cut to its first Len characters. For
                                    // example, with Len 30 a 35-character value keeps its first
                                    // 30.
                                    z.InnerText = (str.Length <= mlen) ? str : str.Substring(0, mlen);
                                    r.AppendChild(z);
                                }
                                break;
                            }
                        default: { break; }

                    }

                }
            }
        }

        private void FamilyInfo(XmlDocument xdoc)
        {

        }

    }
}
