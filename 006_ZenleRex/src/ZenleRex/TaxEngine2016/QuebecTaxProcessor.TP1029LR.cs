/*
 * Computes, checks and exports two TP1029_LR rows, the one with Seq 0 and the one with Seq 10,
 * together with their TP1029_LR1 detail rows. Detail rows with Seq below 10 belong to the first
 * row, and those with Seq 10 or above belong to the second. RequireTP1029_LR and RequireTP1029_LR1
 * decide from stored values whether each part is needed; when RequireTP1029_LR returns true, it
 * also splits long L30 and L41 texts through FixLine30And40LR. ProcessTP1029_LR fills address
 * lines, totals L36 and L44 from the detail rows and derives L101 through L109, returning the sum
 * of both L109 values. GenTP1029_LRXML1 and GenTP1029_LRXML2 copy the same rows into the MRQXML
 * form object, and ErrorSI adds messages for incomplete Line47 entries of TP_I.
 */
namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor 
    {
        /// <summary>
        /// Checks eight numbered entries of the first TP_I row and adds one message for each
        /// checked entry whose data is incomplete; errors must be non-null and is only appended to.
        /// </summary>
        void ErrorSI(System.Collections.Specialized.StringCollection errors)
        {
            // Rows[0] is read directly, so TP_I must hold at least one row before this runs.
            TaxQCDataRep.TP_IRow TP_I = _qcDataRep.TP_I.Rows[0] as TaxQCDataRep.TP_IRow;

            for (int i = 1; i <= 8; i++)
            {
                // Column names are built from the index, so i = 3 reads Line47_3, Line35_3,
                // Line31_3, Line40_3 and Line41_3; any renamed column must keep this suffix
                // pattern.
                string si = System.Convert.ToString(i);
                string strLine47 = "Line47_"+si;
                string strLine35 = "Line35_" + si;
                string strLine31 = "Line31_" + si;
                string strLine40 = "Line40_" + si;
                string strLine41 = "Line41_" + si;
                
                // Only entries whose Line47 box is checked are validated; unchecked entries add
                // nothing.
                if(IsChecked(TP_I, strLine47))
                {
                    // An entry is incomplete when Line35 has fewer than 8 characters, Line31 is
                    // empty, or Line40 and Line41 are both zero; any one of these is enough, and
                    // the message carries the entry number si.
                    if ((GetString(TP_I, strLine35).Length < 8) ||
                        (GetString(TP_I, strLine31).Length == 0) ||
                        (GetInt(_qcDataRep.TP_I, strLine40) == 0 && GetInt(_qcDataRep.TP_I, strLine41) == 0)
                        )
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.AnnexeI_L47NOInfo, si));
                    }
                }
            }
        }

        /// <summary>
        /// Returns whether L109 of the chosen row is nonzero: id 0 reads it without a row argument
        /// and id 1 reads it with 10, while any other id leaves the result false.
        /// </summary>
        public bool RequireTP1029_LR(int id)
        {
            bool bOut = false;
            if (id == 0)
                bOut = Nzero(GetValue(_qcDataRep.TP1029_LR, "L109"));
            else if (id == 1)
                bOut = Nzero(GetValue(_qcDataRep.TP1029_LR, "L109",10));

            // The long L30 and L41 texts of the detail rows are split into their two parts only
            // when the form is needed.
            if (bOut)
                FixLine30And40LR();

            // L12_1 is set to "QC" by both calls whatever the result, so calling this method has
            // that side effect even when it returns false.
            engMgr.SetData(_qcDataRep.TP1029_LR, "L12_1", "QC");
            engMgr.SetData(_qcDataRep.TP1029_LR, "L12_1", 10, "QC");
            return bOut;
        }

        /// <summary>
        /// Returns true as soon as one detail row inside the window for id has data in one of three
        /// field groups; an empty table or no match gives false. id 0 uses the Seq windows 2–5, 5–9
        /// and 7–9, and any other id uses 12–15, 15–19 and 17–19.
        /// </summary>
        public bool RequireTP1029_LR1(int id)
        {
            int iStart = 0;
            int iEnd = 0;

            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
            {

                // The bounds are reassigned before each of the three tests on every row, so each
                // test uses its own window and nothing carries over from one row to the next.
                if (id == 0)
                { 
                    iStart = 2;
                    iEnd = 5;
                }
                else
                {
                    iStart = 12;
                    iEnd = 15;
                }

                TaxQCDataRep.TP1029_LR1Row LR1 = dr as TaxQCDataRep.TP1029_LR1Row;
                // First test: both L22 and L23 are non-empty. For id 0, a row with Seq 4 can pass
                // here, while a row with Seq 6 can only pass the L35/L36 test.
                if (LR1.Seq >= iStart && LR1.Seq <= iEnd)
                {
                    if (!LR1.IsL22Null() && LR1.L22.Length > 0 && !LR1.IsL23Null() && LR1.L23.Length > 0)
                        return true;
                }

                if (id == 0)
                {
                    iStart = 5;
                    iEnd = 9;
                }
                else
                {
                    iStart = 15;
                    iEnd = 19;
                }

                // Seq 5 (or 15) lies in both the first and the second window, so such a row is
                // checked for both groups.
                if (LR1.Seq >= iStart && LR1.Seq <= iEnd)
                {
                    if (LR1.L35 > 0 || LR1.L36 > 0)
                        return true;
                }

                if (id == 0)
                {
                    iStart = 7;
                    iEnd = 9;
                }
                else
                {
                    iStart = 17;
                    iEnd = 19;
                }

                // Third test: L43 or L44 is positive within Seq 7–9 (or 17–19).
                if (LR1.Seq >= iStart && LR1.Seq <= iEnd)
                {
                    if (LR1.L43 > 0 || LR1.L44 > 0)
                        return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Computes L101 to L109 on the Seq 0 row from detail rows with Seq below 10, and on the
        /// Seq 10 row from detail rows with Seq 10 or above. It returns the sum of the two L109
        /// values, and a row that cannot be found contributes nothing.
        /// </summary>
        private double ProcessTP1029_LR()
        {
            TaxQCDataRep.TP1029_LRRow LC = null;
            TaxQCDataRep.TP1029_LRRow LS = null;
            // If several rows share Seq 0 or Seq 10, the last one in table order is kept.
            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow LR = dr as TaxQCDataRep.TP1029_LRRow;
                if (LR.Seq == 0) LC = LR;
                if (LR.Seq == 10) LS = LR;
            }

            // When either row is absent, L101 for that Seq is set to 1.0 through the engine
            // manager.
            if (LC == null)
            {
                engMgr.SetData("TP1029_LR", "L101", 0, 1.0);
            }

            if (LS == null)
            {
                engMgr.SetData("TP1029_LR", "L101", 10, 1.0);
            }

            if (LC == null || LS == null)
            {
              
                // Scanning again after those calls lets LC and LS pick up a row the calls added;
                // if one of them is still null, its block below is skipped.
                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR.Rows)
                {
                    TaxQCDataRep.TP1029_LRRow LR = dr as TaxQCDataRep.TP1029_LRRow;
                    if (LR.Seq == 0) LC = LR;
                    if (LR.Seq == 10) LS = LR;
                }
            }

            // lC holds the detail total for one row at a time, and lQ holds the running result.
            double lC = 0.0;
            double lQ = 0.0;
            if (LC != null)
            {
                // L104 is overwritten with 2500 on every run, before L105 is derived from it.
                LC.L104 = 2500.0;
                // Address lines are refreshed only while the current entry column is L10 and L10
                // holds "1"; otherwise any earlier address values stay as they are.
                if (TaxApplication.CurrentEngineManager.EntryColumnName.Equals("L10") && !LC.IsL10Null() && LC.L10.Equals("1"))
                {
                    // processUserInfo runs first so that userInfo is current before its fields are
                    // read; a null field is written as an empty string.
                    processUserInfo("");
                    LC.L11_1 = !userInfo.IsAptNumbNull() ? userInfo.AptNumb : "";
                    if (!userInfo.IsStreetNumbNull())
                    {
                        // The street number is cut to its first 6 characters, e.g. "1234567"
                        // becomes "123456"; shorter values are copied whole.
                        if (userInfo.StreetNumb.Length > 6)
                            LC.L11_2 = userInfo.StreetNumb.Substring(0, 6);
                        else
                            LC.L11_2 = userInfo.StreetNumb;
                    }
                    else
                        LC.L11_2 = "";

                    // L11_3 comes from TP_D rather than from userInfo.
                    LC.L11_3 = !TP_D.IsStCpRRNull() ? TP_D.StCpRR : "";
                    LC.L12 = !userInfo.IsCityNull() ? userInfo.City : "";
                    LC.L13 = !userInfo.IsPostalCodeNull() ? userInfo.PostalCode : "";
                }
                // lC adds L36 and L44 of every detail row with Seq below 10; rows at 10 or above
                // are left for the LS block.
                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;
                    if (LR.Seq < 10)
                    {
                        lC += LR.L36;
                        lC += LR.L44;
                    }
                }
                // The chain runs in order: L101 is the detail total plus L52, L103 is Sub of L101
                // and L102, L105 is Sub of L103 and L104, L107 is DolMultiply of L105 by .20, and
                // L109 is Sub of L107 and L108. Each step reads the one before it, so reordering
                // the steps changes the result.
                LC.L101 = lC + LC.L52;
                LC.L103 = Sub(LC.L101, LC.L102);
                LC.L105 = Sub(LC.L103, LC.L104);
                LC.L107 = DolMultiply(LC.L105, .20);
                // L107 is capped after the multiply, so any larger product becomes exactly 10000
                // before L108 is taken away.
                if (LC.L107 > 10000)
                    LC.L107 = 10000;
                LC.L109 = Sub(LC.L107, LC.L108);
                // lQ accumulates L109 of both rows and is the value the method returns.
                lQ += LC.L109;
            }

            // lC is reset here so that the Seq 10 total does not include the Seq 0 detail amounts.
            lC = 0.0;
            if (LS != null)
            {
                // The same steps as above run for the Seq 10 row, with the same constants 2500,
                // .20 and 10000.
                LS.L104 = 2500.0;
                if (TaxApplication.CurrentEngineManager.EntryColumnName.Equals("L10") && !LS.IsL10Null() && LS.L10.Equals("1"))
                {
                    processUserInfo("");
                    LS.L11_1 = !userInfo.IsAptNumbNull() ? userInfo.AptNumb : "";
                    if (!userInfo.IsStreetNumbNull())
                    {
                        if (userInfo.StreetNumb.Length > 6)
                            LS.L11_2 = userInfo.StreetNumb.Substring(0, 6);
                        else
                            LS.L11_2 = userInfo.StreetNumb;
                    }
                    else
                        LS.L11_2 = "";

                    LS.L11_3 = !TP_D.IsStCpRRNull() ? TP_D.StCpRR : "";
                    LS.L12 = !userInfo.IsCityNull() ? userInfo.City : "";
                    LS.L13 = !userInfo.IsPostalCodeNull() ? userInfo.PostalCode : "";
                }

                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;
                    // Detail rows with Seq 10 or above feed the second total, since the Seq 0
                    // block took the rows below 10.
                    if (LR.Seq >= 10)
                    {
                        lC += LR.L36;
                        lC += LR.L44;
                    }
                }
                LS.L101 = lC + LS.L52;
                LS.L103 = Sub(LS.L101, LS.L102);
                LS.L105 = Sub(LS.L103, LS.L104);
                LS.L107 = DolMultiply(LS.L105, .20);
                if (LS.L107 > 10000)
                    LS.L107 = 10000;
                LS.L109 = Sub(LS.L107, LS.L108);
                lQ += LS.L109;
            }

            return lQ;
        }

        /// <summary>
        /// Splits L30 into L30_1 and L30_2, and L41 into L41_1 and L41_2, on every detail row.
        /// Texts of up to 19 characters go whole into the first part; longer texts give 20
        /// characters to the first part and at most 17 of the rest to the second.
        /// </summary>
        private void FixLine30And40LR()
        {
            try
            {
                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row LR1 = dr as TaxQCDataRep.TP1029_LR1Row;
                    // A null or empty L30 leaves L30_1 and L30_2 unchanged.
                    if (!LR1.IsL30Null() && LR1.L30.Length != 0)
                    {
                        // A 19-character text sets only L30_1 and leaves L30_2 with its previous
                        // value.
                        if (LR1.L30.Length < 20)
                        {
                            LR1.L30_1 = LR1.L30;
                        }
                        else
                        {
                            // Example: a 45-character L30 gives characters 0–19 to L30_1 and
                            // characters 20–36 to L30_2, dropping the last 8. A text of exactly 20
                            // characters takes this branch and leaves L30_2 empty.
                            LR1.L30_1 = LR1.L30.Substring(0, 20);

                            LR1.L30_2 = LR1.L30.Substring(20);
                            if (LR1.L30_2.Length > 17)
                                LR1.L30_2 = LR1.L30_2.Substring(0, 17);
                        }
                    }

                    // L41 is split the same way into L41_1 and L41_2.
                    if (!LR1.IsL41Null() && LR1.L41.Length != 0)
                    {
                        if (LR1.L41.Length < 20)
                        {
                            LR1.L41_1 = LR1.L41;
                        }
                        else
                        {
                            LR1.L41_1 = LR1.L41.Substring(0, 20);
                            LR1.L41_2 = LR1.L41.Substring(20);
                            if (LR1.L41_2.Length > 17)
                                LR1.L41_2 = LR1.L41_2.Substring(0, 17);
                        }
                    }

                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Fills the form-1 arrays of formulaire_TP1D from the Seq 0 row and from detail rows with
        /// Seq below 10. It builds Coproprietaires entries, Entrepreneurs entries where L36 is
        /// positive, and Commercants entries where L44 is positive. Each array is assigned only
        /// when it receives at least one entry.
        /// </summary>
        void GenTP1029_LRXML1(MRQXML.TP1DDeclarationFormulaire_TP1D formulaire_TP1D)
        {
            TaxQCDataRep.TP1029_LRRow LC = null;

            // LC stays null when no row has Seq 0, and the reads below dereference it, so a Seq 0
            // row must exist before this method is called.
            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow LR = dr as TaxQCDataRep.TP1029_LRRow;
                if (LR.Seq == 0) LC = LR;
            }

            // t first counts the entries so that the Coproprietaires array can be sized exactly.
            // The same three conditions are tested again, in the same order, to fill the array, so
            // both passes must stay in step or the array gets null slots or an index outside its
            // bounds.
            int t = 0;
            // The first pair counts only when both L21_1 and L22_1 are non-empty; a pair with one
            // side empty is skipped without a message.
            if (!LC.IsL21_1Null() 
                && LC.L21_1.Length > 0 
                && !LC.IsL22_1Null() 
                && LC.L22_1.Length > 0)
                t++;

            if (!LC.IsL21_2Null()
                && LC.L21_2.Length > 0
                && !LC.IsL22_2Null()
                && LC.L22_2.Length > 0)
                t++;


            // Each detail row with Seq below 10 and non-empty L22 and L23 adds one more entry.
            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;
                if (LR.Seq < 10 
                    && !LR.IsL22Null()
                    && LR.L22.Length > 0
                    && !LR.IsL23Null()
                    && LR.L23.Length > 0)
                    t++;
            }

            // When t is zero, the Coproprietaires array is not assigned.
            if(t!=0)
            {

                MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1
                        CopropFormulaire1 = null;

                formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_1
                    = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1[t];

                // From here on, t is reused as the write index.
                t = 0;
                if (!LC.IsL21_1Null()
                    && LC.L21_1.Length > 0
                    && !LC.IsL22_1Null()
                    && LC.L22_1.Length > 0)
                {
                    CopropFormulaire1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1();

                    CopropFormulaire1.RV220 = LC.L21_1;
                    CopropFormulaire1.RV230 = LC.L22_1;
                    // RV240 is set only when the number's decimal text has exactly 9 digits, e.g.
                    // 123456789; 12345678 has 8 digits and leaves RV240 unset.
                    if (!LC.IsL23_1Null() && LC.L23_1 > 0)
                    {
                        string s = System.Convert.ToString(LC.L23_1);
                        if (s.Length == 9)
                            CopropFormulaire1.RV240 = s;
                    }

                    formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_1[t++] = CopropFormulaire1;
                }

                if (!LC.IsL21_2Null()
                  && LC.L21_2.Length > 0
                  && !LC.IsL22_2Null()
                  && LC.L22_2.Length > 0)
                {
                    CopropFormulaire1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1();
                    CopropFormulaire1.RV220 = LC.L21_2;
                    CopropFormulaire1.RV230 = LC.L22_2;
                    if (!LC.IsL23_2Null() && LC.L23_2 > 0)
                    {
                        string s = System.Convert.ToString(LC.L23_2);
                        if (s.Length == 9)
                            CopropFormulaire1.RV240 = s;
                    }
                    formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_1[t++] = CopropFormulaire1;
                }

                // Detail rows are written in table order after the two pairs, the same order in
                // which they were counted.
                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;

                    if (LR.Seq < 10
                        && !LR.IsL22Null()
                        && LR.L22.Length > 0
                        && !LR.IsL23Null()
                        && LR.L23.Length > 0)
                    {
                        CopropFormulaire1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_1();
                        CopropFormulaire1.RV220 = LR.L22;
                        CopropFormulaire1.RV230 = LR.L23;
                        if (!LR.IsL24Null() && LR.L24 > 0)
                        {
                            string s = System.Convert.ToString(LR.L24);
                            if (s.Length == 9)
                                CopropFormulaire1.RV240 = s;
                        }

                        formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_1[t++] = CopropFormulaire1;
                    }
                }    
            }
            // Entrepreneurs and Commercants entries are collected in fixed buffers of 10 and
            // counted by iE and iC; an eleventh qualifying detail row would throw
            // IndexOutOfRangeException on its buffer.
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1 EntrepreneurNRFormulaire1 = null;
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1 CommercantNRFormulaire1 = null;
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1[]
                        EntrepreneurNRFormulaire1s
                        = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1[10];

            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1[]
                        CommercantNRFormulaire1s
                        = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1[10];

            int iE = 0;
            int iC = 0;
            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;

                if (LR.Seq < 10)
                {
                    // An Entrepreneurs entry is made only when L36 is positive, and L35 is written
                    // only when it is positive as well.
                    if (LR.L36 > 0)
                    {
                        EntrepreneurNRFormulaire1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1();
                        // Amounts are written with two decimals, e.g. 1234.5 becomes "1234.50",
                        // using the current culture's decimal separator.
                        EntrepreneurNRFormulaire1.RV360 = string.Format("{0:0.00}", LR.L36);
                        // The Specified flag makes XmlSerializer write the optional element; if it
                        // stays false, the value is dropped from the output.
                        EntrepreneurNRFormulaire1.RV360Specified = true;
                        if (LR.L35 > 0)
                        {
                            EntrepreneurNRFormulaire1.RV350 = string.Format("{0:0.00}", LR.L35);
                            EntrepreneurNRFormulaire1.RV350Specified = true;
                        }
                        // Each optional text is copied only when it passes a length test: L30
                        // longer than 2, L31 exactly 10, L33 longer than 5 and L34 exactly 8. A
                        // value that fails its test leaves the field unset.
                        if (!LR.IsL30Null() && LR.L30.Length > 2)
                            EntrepreneurNRFormulaire1.RV300 = LR.L30;

                        if (!LR.IsL31Null() && LR.L31.Length == 10)
                        {
                            EntrepreneurNRFormulaire1.RV310 = LR.L31;
                            EntrepreneurNRFormulaire1.RV310Specified = true;
                        }

                        if (!LR.IsL32_1Null() && LR.L32_1.Length == 10
                        && !LR.IsL32_2Null() && LR.L32_2.Length == 4)
                        {
                            // The two parts are joined around "TQ", so a 10-character L32_1 and a
                            // 4-character L32_2 give a 16-character RV320.
                            EntrepreneurNRFormulaire1.RV320 = LR.L32_1 + "TQ" + LR.L32_2;
                        }

                        if (!LR.IsL33Null() && LR.L33.Length > 5)
                            EntrepreneurNRFormulaire1.RV330 = LR.L33;

                        // ToQCDate converts the 8-character L34 for RV340.
                        if (!LR.IsL34Null() && LR.L34.Length == 8)
                            EntrepreneurNRFormulaire1.RV340 = ToQCDate(LR.L34);

                        // The six L37 parts map in order to RV3700 through RV3705, each only when
                        // non-empty.
                        if (!LR.IsL37_1Null() && LR.L37_1.Length > 0)
                            EntrepreneurNRFormulaire1.RV3700 = LR.L37_1;
                        
                        if (!LR.IsL37_2Null() && LR.L37_2.Length > 0)
                            EntrepreneurNRFormulaire1.RV3701 = LR.L37_2;

                        if (!LR.IsL37_3Null() && LR.L37_3.Length > 0)
                            EntrepreneurNRFormulaire1.RV3702 = LR.L37_3;

                        if (!LR.IsL37_4Null() && LR.L37_4.Length > 0)
                            EntrepreneurNRFormulaire1.RV3703 = LR.L37_4;

                        if (!LR.IsL37_5Null() && LR.L37_5.Length > 0)
                            EntrepreneurNRFormulaire1.RV3704 = LR.L37_5;

                        if (!LR.IsL37_6Null() && LR.L37_6.Length > 0)
                            EntrepreneurNRFormulaire1.RV3705 = LR.L37_6;

                        EntrepreneurNRFormulaire1s[iE++] = EntrepreneurNRFormulaire1;
                    }

                    // A row can yield both an Entrepreneurs entry and a Commercants entry when L36
                    // and L44 are both positive.
                    if (LR.L44 > 0)
                    {
                        CommercantNRFormulaire1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1();  
                        CommercantNRFormulaire1.RV440 = string.Format("{0:0.00}", LR.L44);
                        CommercantNRFormulaire1.RV440Specified = true;
                        if (LR.L43 > 0)
                        {
                            CommercantNRFormulaire1.RV430 = string.Format("{0:0.00}", LR.L43);
                            CommercantNRFormulaire1.RV430Specified = true;
                        }

                        // Commercants fields follow the same pattern: L41 must be longer than 2,
                        // L42_1 and L42_2 are joined around "TQ", and the six L45 parts go to
                        // RV4500 through RV4505.
                        if (!LR.IsL41Null() && LR.L41.Length > 2)
                            CommercantNRFormulaire1.RV410 = LR.L41;

                        if (!LR.IsL42_1Null() && LR.L42_1.Length == 10
                            && !LR.IsL42_2Null() && LR.L42_2.Length == 4)
                        {
                            CommercantNRFormulaire1.RV420 = LR.L42_1 + "TQ" + LR.L42_2;
                        }

                        if (!LR.IsL45_1Null() && LR.L45_1.Length > 0)
                            CommercantNRFormulaire1.RV4500 = LR.L45_1;

                        if (!LR.IsL45_2Null() && LR.L45_2.Length > 0)
                            CommercantNRFormulaire1.RV4501 = LR.L45_2;

                        if (!LR.IsL45_3Null() && LR.L45_3.Length > 0)
                            CommercantNRFormulaire1.RV4502 = LR.L45_3;

                        if (!LR.IsL45_4Null() && LR.L45_4.Length > 0)
                            CommercantNRFormulaire1.RV4503 = LR.L45_4;

                        if (!LR.IsL45_5Null() && LR.L45_5.Length > 0)
                            CommercantNRFormulaire1.RV4504 = LR.L45_5;

                        if (!LR.IsL45_6Null() && LR.L45_6.Length > 0)
                            CommercantNRFormulaire1.RV4505 = LR.L45_6;

                        CommercantNRFormulaire1s[iC++] = CommercantNRFormulaire1;
                    }
                }
            }

            // The buffers are copied into arrays of exactly iE and iC elements, so no null slots
            // reach the form.
            if (iE > 0)
            {
                formulaire_TP1D.TP1D_Entrepreneurs_RenoVert_Formulaire_1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_1[iE];
                for (int i = 0; i < iE; i++)
                    formulaire_TP1D.TP1D_Entrepreneurs_RenoVert_Formulaire_1[i] = EntrepreneurNRFormulaire1s[i];
            }

            if(iC>0)
            {
                formulaire_TP1D.TP1D_Commercants_RenoVert_Formulaire_1 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_1[iC];
                for (int i = 0; i < iC; i++)
                    formulaire_TP1D.TP1D_Commercants_RenoVert_Formulaire_1[i] = CommercantNRFormulaire1s[i];
            }
        }
        /// <summary>
        /// Works like GenTP1029_LRXML1 for the Seq 10 row and detail rows with Seq 10 or above. It
        /// writes the form-2 arrays and the RV fields ending in 1, such as RV221, RV361 and RV441.
        /// </summary>
        void GenTP1029_LRXML2(MRQXML.TP1DDeclarationFormulaire_TP1D formulaire_TP1D)
        {
            TaxQCDataRep.TP1029_LRRow LS = null;

            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow LR = dr as TaxQCDataRep.TP1029_LRRow;
                // As with LC in form 1, LS must be found here; a missing Seq 10 row leaves it null
                // before the reads below.
                if (LR.Seq == 10) LS = LR;
            }

            // The counting pass and the filling pass below use identical conditions, so the array
            // size t matches the number of entries written.
            int t = 0;
            if (!LS.IsL21_1Null()
                && LS.L21_1.Length > 0
                && !LS.IsL22_1Null()
                && LS.L22_1.Length > 0)
                t++;

            if (!LS.IsL21_2Null()
                && LS.L21_2.Length > 0
                && !LS.IsL22_2Null()
                && LS.L22_2.Length > 0)
                t++;


            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;
                // Detail rows with Seq 10 or above count here, the complement of the below-10
                // filter in form 1.
                if (LR.Seq >= 10
                    && !LR.IsL22Null()
                    && LR.L22.Length > 0
                    && !LR.IsL23Null()
                    && LR.L23.Length > 0)
                    t++;
            }

            if (t != 0)
            {

                MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2
                        CopropFormulaire2 = null;

                formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_2
                    = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2[t];

                t = 0;
                if (!LS.IsL21_1Null()
                    && LS.L21_1.Length > 0
                    && !LS.IsL22_1Null()
                    && LS.L22_1.Length > 0)
                {
                    CopropFormulaire2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2();

                    CopropFormulaire2.RV221 = LS.L21_1;
                    CopropFormulaire2.RV231 = LS.L22_1;
                    // RV241 takes the number only when its text is exactly 9 digits long.
                    if (!LS.IsL23_1Null() && LS.L23_1 > 0)
                    {
                        string s = System.Convert.ToString(LS.L23_1);
                        if (s.Length == 9)
                            CopropFormulaire2.RV241 = s;
                    }

                    formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_2[t++] = CopropFormulaire2;
                }

                if (!LS.IsL21_2Null()
                  && LS.L21_2.Length > 0
                  && !LS.IsL22_2Null()
                  && LS.L22_2.Length > 0)
                {

                    CopropFormulaire2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2();

                    CopropFormulaire2.RV221 = LS.L21_2;
                    CopropFormulaire2.RV231 = LS.L22_2;
                    if (!LS.IsL23_2Null() && LS.L23_2 > 0)
                    {
                        string s = System.Convert.ToString(LS.L23_2);
                        if (s.Length == 9)
                            CopropFormulaire2.RV241 = s;
                    }


                    formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_2[t++] = CopropFormulaire2;
                }

                foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;

                    if (LR.Seq >= 10
                        && !LR.IsL22Null()
                        && LR.L22.Length > 0
                        && !LR.IsL23Null()
                        && LR.L23.Length > 0)
                    {
                        CopropFormulaire2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Coproprietaires_RenoVert_Formulaire_2();

                        CopropFormulaire2.RV221 = LR.L22;
                        CopropFormulaire2.RV231 = LR.L23;
                        if (!LR.IsL24Null() && LR.L24 > 0)
                        {
                            string s = System.Convert.ToString(LR.L24);
                            if (s.Length == 9)
                                CopropFormulaire2.RV241 = s;
                        }

                        formulaire_TP1D.TP1D_Coproprietaires_RenoVert_Formulaire_2[t++] = CopropFormulaire2;
                    }
                }
            }

            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2 EntrepreneurNRFormulaire2 = null;
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2 CommercantNRFormulaire2 = null;

            // These are fixed buffers of 10, as in form 1; more than 10 qualifying rows would
            // overflow them.
            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2[]
                EntrepreneurNRFormulaire2s
                = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2[10];

            MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2[]
                CommercantNRFormulaire2s
                = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2[10];

            int iE = 0;
            int iC = 0;

            foreach (System.Data.DataRow dr in _qcDataRep.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row LR = dr as TaxQCDataRep.TP1029_LR1Row;

                // Only detail rows with Seq 10 or above yield form-2 Entrepreneurs and Commercants
                // entries.
                if (LR.Seq >= 10)
                {
                    if (LR.L36 > 0)
                    {
                        EntrepreneurNRFormulaire2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2();

                        EntrepreneurNRFormulaire2.RV361 = string.Format("{0:0.00}", LR.L36);
                        EntrepreneurNRFormulaire2.RV361Specified = true;
                        if (LR.L35 > 0)
                        {
                            EntrepreneurNRFormulaire2.RV351 = string.Format("{0:0.00}", LR.L35);
                            EntrepreneurNRFormulaire2.RV351Specified = true;
                        }
                        if (!LR.IsL30Null() && LR.L30.Length > 2)
                            EntrepreneurNRFormulaire2.RV301 = LR.L30;

                        if (!LR.IsL31Null() && LR.L31.Length == 10)
                        {
                            EntrepreneurNRFormulaire2.RV311 = LR.L31;
                            EntrepreneurNRFormulaire2.RV311Specified = true;
                        }

                        if (!LR.IsL32_1Null() && LR.L32_1.Length == 10
                        && !LR.IsL32_2Null() && LR.L32_2.Length == 4)
                        {
                            // This is the same "TQ" join as RV320, giving a 16-character value
                            // from parts of 10 and 4 characters.
                            EntrepreneurNRFormulaire2.RV321 = LR.L32_1 + "TQ" + LR.L32_2;
                        }

                        if (!LR.IsL33Null() && LR.L33.Length > 5)
                            EntrepreneurNRFormulaire2.RV331 = LR.L33;

                        if (!LR.IsL34Null() && LR.L34.Length == 8)
                            EntrepreneurNRFormulaire2.RV341 = ToQCDate(LR.L34);

                        if (!LR.IsL37_1Null() && LR.L37_1.Length > 0)
                            EntrepreneurNRFormulaire2.RV3710 = LR.L37_1;

                        if (!LR.IsL37_2Null() && LR.L37_2.Length > 0)
                            EntrepreneurNRFormulaire2.RV3711 = LR.L37_2;

                        if (!LR.IsL37_3Null() && LR.L37_3.Length > 0)
                            EntrepreneurNRFormulaire2.RV3712 = LR.L37_3;

                        if (!LR.IsL37_4Null() && LR.L37_4.Length > 0)
                            EntrepreneurNRFormulaire2.RV3713 = LR.L37_4;

                        if (!LR.IsL37_5Null() && LR.L37_5.Length > 0)
                            EntrepreneurNRFormulaire2.RV3714 = LR.L37_5;

                        if (!LR.IsL37_6Null() && LR.L37_6.Length > 0)
                            EntrepreneurNRFormulaire2.RV3715 = LR.L37_6;


                        EntrepreneurNRFormulaire2s[iE++] = EntrepreneurNRFormulaire2;
                    }
                    // Form-2 Commercants entries require L44 to be positive, independent of the
                    // Entrepreneurs test above.
                    if (LR.L44 > 0)
                    {
                        CommercantNRFormulaire2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2();

                        CommercantNRFormulaire2.RV441 = string.Format("{0:0.00}", LR.L44);
                        CommercantNRFormulaire2.RV441Specified = true;

                        if (LR.L43 > 0)
                        {
                            CommercantNRFormulaire2.RV431 = string.Format("{0:0.00}", LR.L43);
                            CommercantNRFormulaire2.RV431Specified = true;
                        }

                        if (!LR.IsL41Null() && LR.L41.Length > 2)
                            CommercantNRFormulaire2.RV411 = LR.L41;

                        if (!LR.IsL42_1Null() && LR.L42_1.Length == 10
                            && !LR.IsL42_2Null() && LR.L42_2.Length == 4)
                        {
                            CommercantNRFormulaire2.RV421 = LR.L42_1 + "TQ" + LR.L42_2;
                        }

                        if (!LR.IsL45_1Null() && LR.L45_1.Length > 0)
                            CommercantNRFormulaire2.RV4510 = LR.L45_1;

                        if (!LR.IsL45_2Null() && LR.L45_2.Length > 0)
                            CommercantNRFormulaire2.RV4511 = LR.L45_2;

                        if (!LR.IsL45_3Null() && LR.L45_3.Length > 0)
                            CommercantNRFormulaire2.RV4512 = LR.L45_3;

                        if (!LR.IsL45_4Null() && LR.L45_4.Length > 0)
                            CommercantNRFormulaire2.RV4513 = LR.L45_4;

                        if (!LR.IsL45_5Null() && LR.L45_5.Length > 0)
                            CommercantNRFormulaire2.RV4514 = LR.L45_5;

                        if (!LR.IsL45_6Null() && LR.L45_6.Length > 0)
                            CommercantNRFormulaire2.RV4515 = LR.L45_6;

                        CommercantNRFormulaire2s[iC++] = CommercantNRFormulaire2;
                    }
                }
            }

            // Copying into exact-size arrays keeps unused buffer slots out of the form; when there
            // are no entries, the arrays are not assigned here.
            if (iE > 0)
            {
                formulaire_TP1D.TP1D_Entrepreneurs_RenoVert_Formulaire_2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Entrepreneurs_RenoVert_Formulaire_2[iE];
                for (int i = 0; i < iE; i++)
                    formulaire_TP1D.TP1D_Entrepreneurs_RenoVert_Formulaire_2[i] = EntrepreneurNRFormulaire2s[i];
            }

            if (iC > 0)
            {
                formulaire_TP1D.TP1D_Commercants_RenoVert_Formulaire_2 = new MRQXML.TP1DDeclarationFormulaire_TP1DTP1D_Commercants_RenoVert_Formulaire_2[iC];
                for (int i = 0; i < iC; i++)
                    formulaire_TP1D.TP1D_Commercants_RenoVert_Formulaire_2[i] = CommercantNRFormulaire2s[i];
            }

        }

    }

}
