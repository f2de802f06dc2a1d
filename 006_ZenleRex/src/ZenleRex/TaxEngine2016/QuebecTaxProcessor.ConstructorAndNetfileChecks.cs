/*
 * Builds the Quebec provincial tax processor for one taxpayer row and runs its Netfile checks. The
 * constructor binds the processor to the Quebec data set held by the engine manager, creating and
 * registering one if none is there. It then caches that row from each Quebec schedule table along
 * with the shared federal slip tables. SetQCNetfileErrors appends blocking error messages to a
 * collection the caller passes in, and ends by handing the same collection to the Error* schedule
 * helpers in a fixed order. NetfileQCWarnings builds and returns a new collection of non-blocking
 * warnings each time it is read. Both rely on the rows cached by the constructor, and several
 * checks discard exceptions, so a failed read drops only that check.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// TaxProcessor for Quebec
    /// </summary>
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        #region Constructor
        /// <summary>
        /// The row fields below are read with Rows[rowId] outside the try block, so a table without
        /// that row throws out of the constructor rather than leaving a null field.
        /// </summary>
        public QuebecTaxProcessor(TaxEngineManager currentEngineMgr, int rowNumber, bool newDb) :
            base(currentEngineMgr, rowNumber)
        {
            // The 'as' cast yields null when the manager holds no provincial data set or holds one
            // of another type. In either case a new Quebec data set is created and registered
            // under the taxpayer's SIN, with newDb passed through.
            _qcDataRep = currentEngineMgr.ProvincialDb as TaxQCDataRep;
            if (_qcDataRep == null)
            {
                _qcDataRep = new TaxQCDataRep();
                currentEngineMgr.SetProvincialDb(_qcDataRep, currentEngineMgr.SIN, newDb);
            }
            TP_D = _qcDataRep.TP_D.Rows[rowId] as TaxQCDataRep.TP_DRow;
            TP_GR = _qcDataRep.TP_GR.Rows[rowId] as TaxQCDataRep.TP_GRRow;
            TP_P = _qcDataRep.TP_P.Rows[rowId] as TaxQCDataRep.TP_PRow;
            TP_P1 = _qcDataRep.TP_P1.Rows[rowId] as TaxQCDataRep.TP_P1Row;
            TP_T = _qcDataRep.TP_T.Rows[rowId] as TaxQCDataRep.TP_TRow;
            TP_R = _qcDataRep.TP_R.Rows[rowId] as TaxQCDataRep.TP_RRow;
            TP_B = _qcDataRep.TP_B.Rows[rowId] as TaxQCDataRep.TP_BRow;
            TP_K = _qcDataRep.TP_K.Rows[rowId] as TaxQCDataRep.TP_KRow;
            TP_E = _qcDataRep.TP_E.Rows[rowId] as TaxQCDataRep.TP_ERow;
            TP_O = _qcDataRep.TP_O.Rows[rowId] as TaxQCDataRep.TP_ORow;
            TP_H = _qcDataRep.TP_H.Rows[rowId] as TaxQCDataRep.TP_HRow;
            TP776_42 = _qcDataRep.TP776_42.Rows[rowId] as TaxQCDataRep.TP776_42Row;

            // Federal slip tables are looked up by name on the manager, while _dt4A28 comes from
            // DataCache. RL1 is found by name, but RL1O and RL2 come from the Quebec data set
            // itself.
            _dt4 = engMgr.FindTable("T4");
            _dt4A = engMgr.FindTable("UserT4A");
            _dt4AP = engMgr.FindTable("UserT4AP");
            _dt4A28 = engMgr.DataCache.UserT4A;
            _dt4RSP = engMgr.FindTable("UserT4RSP");
            _dt4RIF = engMgr.FindTable("UserT4RIF");
            _QcdtRL1 = engMgr.FindTable("RL1");
            _QcdtRL1_O = _qcDataRep.RL1O;
            _QcdtRL2 = _qcDataRep.RL2;

            // Preset before Init and InitQCFields run, so both see this value.
            PWS.Line5872_3M = 100000000;
            // Any exception from either initializer is discarded. The processor is still
            // constructed, with whatever those methods had set before they failed.
            try
            {
                Init();
                InitQCFields();
            }
            catch (Exception)
            {
            }
            // Starts unlinked from any spouse. The linked-spouse checks in SetQCNetfileErrors read
            // _spDataRep only when _isQcLinked is true, so both must be set together later.
            _spDataRep = null;
            _isQcLinked = false;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// A null status counts as not married. Codes "1" and "2" count as married, and code "3"
        /// counts only when the NETFILE box L5522_2 is checked. For example, status "3" with that
        /// box clear gives false.
        /// </summary>
        public bool IsQcMaried
        {
            get
            {
                return !userInfo.IsMaritalStatusNull() &&
                    (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2") ||
                    (userInfo.MaritalStatus.Equals("3") && IsChecked("NETFILE", "L5522_2")));
            }
        }

        /// <summary>
        /// A taxpayer with no departure date, whether null or empty, is treated as resident on
        /// December 31.
        /// </summary>
        public bool IsQCResidentOnDec31
        {
            get
            {
                return userInfo.IsDepartureDateNull() || userInfo.DepartureDate.Length == 0;
            }
        }
        #endregion

        #region override properties and methods
        /// <summary>
        /// Validates the Quebec Return for Netfile
        /// </summary>
        /// <param name="errors"></param>
        private void SetQCNetfileErrors(StringCollection errors)
        {
            // T4 slips are walked by index. A slip with no province on Line10 but a nonzero Line14
            // gets T4PROV and skips its Quebec check. A Quebec slip is checked against the RL1 row
            // at the same index.
            DataTable dtT4 = engMgr.DataCache.T4;

            /* Quebec T4 slips validation */
            double value;
            if (dtT4 != null)
            {
                try
                {
                    // Any exception inside this loop, such as a Line14 value that is not a double,
                    // is caught outside the loop, so the remaining slips go unchecked.
                    for (int i = 0; i < dtT4.Rows.Count; i++)
                    {
                        DataRow T4Row = null;
                        try
                        {
                            // A row that cannot be fetched is skipped, and the loop moves on to
                            // the next slip.
                            T4Row = dtT4.Rows[i];
                        }
                        catch (Exception)
                        {

                            continue;
                        }
                        if (dtT4.Rows[i].IsNull(dtT4.Columns["Line10"]) || dtT4.Rows[i]["Line10"].ToString().Length == 0)
                        {
                            if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line14"]) && Nzero((double)dtT4.Rows[i]["Line14"]))
                            {
                                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T4PROV));
                                continue;
                            }
                        }

                        if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line10"]) && ProvicialSymbol(dtT4.Rows[i]["Line10"].ToString()).Equals("QC"))
                        {
                            DataTable dtRL1 = engMgr.DataCache.RL1;
                            // RL1 rows are matched to T4 slips by position, so slip i is checked
                            // only when RL1 has at least i+1 rows. The error is raised when RL1
                            // LineA is null. It is also raised when LineA is zero while T4 Line14
                            // is nonzero and either Line17 or Line55 is nonzero. For example,
                            // LineA 0, Line14 40000 and Line55 120 raise T4RL1PROV.
                            if (dtRL1.Rows.Count > i)
                            {
                                if (dtRL1.Rows[i].IsNull(dtRL1.Columns["LineA"]) ||
                                    (Zero((double)dtRL1.Rows[i]["LineA"]) && !dtT4.Rows[i].IsNull(dtT4.Columns["Line14"]) && Nzero((double)dtT4.Rows[i]["Line14"])
                                    && ((!dtT4.Rows[i].IsNull(dtT4.Columns["Line17"]) && Nzero((double)dtT4.Rows[i]["Line17"])) ||
                                    (!dtT4.Rows[i].IsNull(dtT4.Columns["Line55"]) && Nzero((double)dtT4.Rows[i]["Line55"])))))
                                {
                                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T4RL1PROV));
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            /* End of Q. */

            /* Q. There are differences between some amounts you reported within your return */
            value = engMgr.GetMultiValue("RL16", "LineC1") + engMgr.GetMultiValue("RL16", "LineC2");
            // Both sides are totals over all RL16 slips. The mismatch is reported when exactly one
            // side is nonzero. For example, C1+C2 = 500 with J = 0 raises it, while both zero or
            // both nonzero do not.
            double value1 = engMgr.GetMultiValue("RL16", "LineJ");

            if ((Nzero(value) && Zero(value1)) || (Zero(value) && Nzero(value1)))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.RL16DataMismatch));
            }
            #region UserInfo Validation

            // A missing street number is a blocking error here and is also raised as a warning in
            // NetfileQCWarnings.
            if (userInfo.IsStreetNumbNull() || userInfo.StreetNumb.Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_STRNUM));
            }
            
            /* Q. The maximum length of the address is 50 characters.
             * Part of your address will not be printed on the Notice of Assessment,
               and this may cause a problem with the identification of the taxpayer or with some notices 
               sent by Revenu Québec. Please check your address to make sure that 
               the words "Apartment", "Street", "City", "P.O. Box"  or "Rural route" 
               are abbreviated or replaced by with the correct symbols. */

            string address = "";
            // The address is built from the cleaned street name, then one space, then the PO box
            // and rural route appended with no separator between them. Each part is added only
            // when it is present.
            if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length != 0)
            {
                address = MakeValidAddress(userInfo.StreetName);
            }
         

            if (address.Length != 0)
            {
                address += " ";
            }
            if (!userInfo.IsPoBoxNull() && userInfo.PoBox.Length != 0)
            {
                address += MakeValidAddress(userInfo.PoBox);
            }
            
            if (!userInfo.IsRRNull() && userInfo.RR.Length != 0)
            {
                address += MakeValidAddress(userInfo.RR);
            }
           
            // An empty address becomes one space so the length test works. It is then cut to the
            // 50-character print limit and trimmed, so an empty result means that no address part
            // was entered.
            if (address.Length == 0)
            {
                address = " ";
            }
            if (address.Length > 50)
            {
                address = address.Substring(0, 50);
            }
            address = address.Trim();
            // When there is no street name, the address begins with the box text. A result that
            // starts with one of the CP forms is then reported as ADDR_CP_ONLY instead of passing.
            if (string.IsNullOrEmpty(address))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_MISS));
            }
            else if (address.StartsWith(", CP") || address.StartsWith("CP") || address.StartsWith("C P"))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_CP_ONLY));    
            }

            if (string.IsNullOrEmpty(userInfo.City))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_CITY));
            }

            // The postal code must be exactly 6 characters, so a code entered with a space or dash
            // fails.
            if (string.IsNullOrEmpty(userInfo.PostalCode) || userInfo.PostalCode.Length != 6)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDR_CP));
            }
            #endregion
            #region TP-1 Tab
            /*Q. Pour vous identifier par EDI, vous devez avoir un numéro d'assurance sociale valide. Veuillez vérifier puis saisir le bon numéro de la carte.*/
            string SIN = userInfo.SIN.ToString();
            // The SIN is held as a number, so leading zeros are lost. An 8-digit value starting
            // with 1 or 3 gets a "0" prefix. For example, 12345678 becomes 012345678, which still
            // raises SIN_ZERO below because it starts with 0. Any other 8-digit value fails the
            // length test.
            if (SIN.Length == 8)
            {
                if (SIN.StartsWith("1") || SIN.StartsWith("3"))
                {
                    SIN = "0" + SIN;
                }
            }
            if (SIN.Length != 9 || SIN.StartsWith("0"))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.SIN_ZERO));
            }

            if (!userInfo.ProvTerr.Equals("QC"))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NOT_QC_RES));
            }

            // The phone error is raised only when neither the home nor the work number has exactly
            // 10 characters.
            if(userInfo.IsPhoneHomeNull() || userInfo.PhoneHome.Length != 10)
            {
                if (userInfo.IsPhoneWorkNull() || userInfo.PhoneWork.Length != 10)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.PHONE_REQ));
                }
            }
            /* Q. Revenu Québec informera Service Canada de votre statut matrimonial, conformément à l'information déclarée à Revenue Canada dans votre déclaration de revenus. Cela peut mettre en danger votre droit de recevoir certaines prestations comme le Crédit pour la taxe sur les produits et services ou le remboursement de la TVH.   VEUILLEZ SÉLECTIONNER LA RÉPONSE APPROPRIÉE */

            if (!TP_D.IsLine13Null() && TP_D.Line13.Length == 8)
            {
                // The first four characters of an 8-character Line13 date are read as a year. If
                // they do not parse, or do not equal TAX_YEAR, the marital-status-change error is
                // raised. For example, 20150701 fails unless TAX_YEAR is 2015.
                int yearofSt = 0;
                if (!int.TryParse(TP_D.Line13.Substring(0, 4), out yearofSt) || yearofSt != TaxEngineManager.TAX_YEAR)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.MART_ST_CHG_ERR));
                }
            }
            /* Before you fill the Year of entry canada*/
            if (!userInfo.IsEntryDateNull() && userInfo.EntryDate.Length == 4)
            {
                // Any 4-character entry date raises EMIGRATED.
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.EMIGRATED));
            }
            //Marined or Common-law
            if (IsQcMaried)
            {
                {
                    // For a married taxpayer, per IsQcMaried, this block checks: the spouse birth
                    // date has 8 characters; both spouse names have at least 2 characters; a zero
                    // spouse income (Line51) is backed by the L511 box; and the spouse SIN differs
                    // from Line224.
                    if (userInfo.IsSpouseDOBNull() || userInfo.SpouseDOB.Length != 8)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.DOB_SP_REQ));
                    }
                }
                if (userInfo.IsSpouseFirstNameNull() || userInfo.IsSpouseLastNameNull()
                  || userInfo.SpouseFirstName.Length < 2 || userInfo.SpouseLastName.Length < 2
                  )
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.NAME_SP_REQ));
                }
                if (Zero(TP_D.Line51) && !IsChecked(TP_D,"L511"))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.INC_SP_NIL));
                }

                // A spouse SIN of zero is skipped, so only an entered SIN that equals TP_D.Line224
                // is reported.
                if (userInfo.SpouseSIN!=0 && userInfo.SpouseSIN == TP_D.Line224)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.SP_SIN_SUP_SIN));
                }
            }
            
            /*Sex must be 1 or 2 */
            if (TP_D.IsSexNull() || TP_D.Sex.Length == 0 || (!TP_D.Sex.Equals("1") && !TP_D.Sex.Equals("2")))
            {
                // A null, empty or any other code fails.
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_SEX));
            }

            /* Q. The social insurance numbers for beneficiaries you reported within Relevé 3 do not match those within the related tab or subtab.  */
            if (Nzero(GetMultiValue("RL3", "LineB")) && Zero(GetMultiValue("RL3", "LineA1")) && Zero(GetMultiValue("RL3", "LineA2")))
            {
                // The error is raised when the RL3 LineB total is nonzero while both the A1 and A2
                // totals are zero.
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.RL3_ERR1));
            }

            /* Q. Line 97 contains an amount although the entry in line 94 indicates that your return is a non-residency return. Please correct. */
            if (IsChecked(TP_D, "Line94") && Zero(TP_R.Line31) && !DblEqual(TP_D.Line97, Line97Max) && !IsChecked(TP_R, "L4391"))
            {
                // All four conditions must hold together: Line94 checked, TP_R.Line31 zero, Line97
                // not equal to Line97Max, and L4391 unchecked.
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L94_L31));
            }
            /* Q. Le montant admissible de certaines dépenses de location ou d’amélioration locative que vous avez inscrit aux lignes 96 et 100 dépasse le montant permis. Veuillez corriger.
             */
            if (Nzero(TP_D.Line97) && Zero(TP_D.Line101))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L97_L101));
            }

            /*Q  Please specify the type of your Immigration Document*/

            if (TP_D.Line106 == 5 || TP_D.Line106 == 9)
            {
                // Immigration-document codes 5 and 9 require the Line1071 text.
                if (TP_D.IsLine1071Null() || TP_D.Line1071.Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.Line1071));
                }
            }

            // Here and in the checks that follow, certain codes on a TP_D line require a free-text
            // field in a related table, read through GetString. An empty string for that field
            // raises the matching error.
            if (TP_D.Line149 == 19 && GetString("TP_D148","Line1481").Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.Line1481));
            }

            if (TP_D.Line153 == 15 || TP_D.Line153 == 66)
            {
                if (GetString("TP_D154","L1541").Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L1541));
                }
            }

            if (TP_D.Line206 == 13 || TP_D.Line206 == 22)
            {
                if (GetString("TP_D207","Line2071").Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.Line2071));
                }
            }

            if (TP_D.Line249 == 16 || TP_D.Line249 == 77)
            {
                if (GetString("TP_D250","L2501").Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L2501));
                }
            }

            if (TP_D.Line277 == 28 && GetString("TP_D276","L2761").Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L2761));
            }

            if (TP_D.Line286 == 80 && GetString("TP_D","L2871").Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L2871));
            }

            // This uses the three-argument message form, passing the form name and the two line
            // numbers being compared.
            if (TP_D.Line292 > TP_D.Line139 && Zero(GetValue(_qcDataRep.TP_G,"Line86")))
            {
                errors.Add(TaxEngineNLS.ErrorMessage3(MSGID.Line127_253,"TP-1.D","292","139"));
            }

            if (TP_D.Line296 == 88 && GetString("TP_D297","L2971").Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L2971));
            }

            // Any of these five codes on Line296 raises C0296T, whatever else was entered.
            if (TP_D.Line296 == 7 || TP_D.Line296 == 11 || TP_D.Line296 == 15 || TP_D.Line296 == 18 || TP_D.Line296 == 20)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.C0296T));
            }

            // Line437 is required once Line436 is checked or Line438 holds an amount.
            if (IsChecked(TP_D, "Line436") || Nzero(TP_D.Line438))
            {
                if (TP_D.IsLine437Null() || TP_D.Line437.Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLine436));
                }
            }

            // A filled Line437 must have 8 characters, pass CheckMod10, and start with a digit of
            // at least 4. The tests short-circuit, so IsLine437Valid runs only on an 8-character
            // value. For example, 31234567 fails on its first digit.
            if (!TP_D.IsLine437Null() && TP_D.Line437.Length > 0)
            {
                if (TP_D.Line437.Length != 8 || !CheckMod10(TP_D.Line437) || !IsLine437Valid)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLine437));
                }

            }

            // Code 20 on Line449 is accepted only for a married taxpayer, per IsQcMaried.
            if (TP_D.Line449 == 20 && !IsQcMaried)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QLine449));
            }

            if (TP_D.Line461 == 99 && GetString("TP_D462","L4611").Length == 0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L4611));
            }

            if (TP_D.Line461 == 3 && GetString("TP_D462","L4621").Length==0 && GetString("TP_D462","L4621").Length==0)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L4621));
            }

            // Each alimony row whose amount passes NzeroDol needs a nonzero payer SIN plus first
            // and last names. An error is added for each row that fails.
            int count = engMgr.RowCount("Alimony");
            for (int i = 0; i < count; i++)
            {
                //Alimony
                double alimonyAmount = GetValue("Alimony", "Line2", i);
                if (NzeroDol(alimonyAmount))
                {
                    int Psin = GetInt("Alimony", "Psin", i);
                    string Fname = engMgr.GetString("Alimony", "Fname", i);
                    string Lname = engMgr.GetString("Alimony", "Lname", i);
                    if (Psin == 0 || Fname.Length == 0 || Lname.Length == 0)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCAlimony));
                    }
                }
            }
            if (TP_D.Line249 == 16 || TP_D.Line249 == 77)
            {
                if (GetString("TP_D250","L2501").Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.L2501));
                }
            }

            // Only rows with childQC filled are counted. The first such row whose relationship
            // GetRel cannot map adds QCT778List and ends the loop. More than 6 counted children
            // adds QCDepsCNT; for example, 7 marked rows that all have valid relationships.
            int rowcount = engMgr.RowCount("T778List");
            int chilentries = 0;
            for (int i = 0; i < rowcount; i++)
            {
                //Children Quebec under 18
                if (engMgr.GetString("T778List", "childQC", i).Length != 0)
                {
                    if (GetRel(GetString("T778List","Rel",i)).Length == 0)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCT778List));
                        break;
                    }
                    chilentries++;
                }
            }
            if (chilentries > 6)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCDepsCNT));
            }

            // Row 0 of LM_3_M is used. When Claim is checked, L515 must have 5 characters, L516
            // must have 3, and L517 must be filled. When Claim is not checked, filling any of the
            // three is itself an error.
            TaxQCDataRep.LM_3_MRow lmRow = _qcDataRep.LM_3_M.Rows[0] as TaxQCDataRep.LM_3_MRow;
            if (IsChecked(lmRow,"Claim"))
            {
                if (lmRow.IsL515Null() || lmRow.L515.Length != 5
                  || lmRow.IsL516Null() || lmRow.L516.Length != 3
                  || lmRow.IsL517Null() || lmRow.L517.Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLM_3_M));
                }
            }
            else if ((!lmRow.IsL515Null() && lmRow.L515.Length != 0)
                    || (!lmRow.IsL516Null() && lmRow.L516.Length != 0)
                    || (!lmRow.IsL517Null() && lmRow.L517.Length != 0))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QCLM_L515));
            }

            // ValidSD returns an error text or an empty string. When TP-350.1 is required, only
            // that text is reported. Otherwise, if SD is required but EligibleForSIC fails,
            // ANN_D_NOT is added instead of the text. ErrorSD then runs whenever SD is required.
            string errSD = ValidSD;
            if (RequireTP350_1)
            {
                if (!errSD.Equals(string.Empty))
                {                    
                    errors.Add(errSD);
                }
            }
            else if (RequireSD && !EligibleForSIC)
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_NOT));
            }
            else if ( !errSD.Equals(string.Empty))
            {                
                errors.Add(errSD);
            }

            if (RequireSD)
            {
                ErrorSD(errors);                
            }

            // Annexe C Linked
            if (_isQcLinked)
            {
                // These cross-checks compare this return with the linked spouse's data set. The
                // second Annexe C comparison runs only when the first one matches. Annexe B Line33
                // is checked in both directions under one message. Annexe Q Split checked on both
                // returns is reported as a duplicate.
                if (!DblEqual(GetValue(_qcDataRep.TP_C, "L96"), SP_D.Line455))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_C_L96_1));
                }
                else if (!DblEqual(GetValue(_spDataRep.TP_C, "L96"), TP_D.Line455))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_C_L96_2));
                }

                // TP_B Linked
                if (!DblEqual(GetValue(_qcDataRep.TP_B, "Line33"), SP_D.Line361) || !DblEqual(GetValue(_spDataRep.TP_B, "Line33"), TP_D.Line361))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_B_L33_1));
                }

                // TP_P /R Linked
                if (!DblEqual(GetValue(_spDataRep.TP_P, "Line89"), GetValue(_qcDataRep.TP_P1, "Line86_1_2")))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AN_P_L86_89));
                }

                // TP_Q / R Linked
                if (IsChecked(_qcDataRep.TP_Q, "Split") && IsChecked(_spDataRep.TP_Q, "Split"))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_AQ_DUPLICATE));
                }
            }
            /*Annexe P TP-1029.2 Cannot enter an empty fields */
            if ((!TP_P.IsLine57Null() && TP_P.Line57 > 0 && (TP_P.IsLine58Null() || TP_P.Line58==0))
                || (!TP_P.IsLine58Null() && TP_P.Line58 > 0 && (TP_P.IsLine57Null() || TP_P.Line57 == 0)))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_P_L57_58));
            }

            // The year is compared as text: the first four characters of an 8-character Line37
            // must equal TAX_YEARST.
            if (!TP_D.IsLine37Null() && TP_D.Line37.Length == 8 && !TP_D.Line37.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST))
            {
                 errors.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_SpouseDD));
            }
            // The argument selects one of two entries, and the message receives "1" or "2" to
            // match.
            if (RequireTP59(0) && !HasTP64_3(0))
            {
                errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.TP59_TP64_3,"1"));
            }
            if (RequireTP59(1) && !HasTP64_3(1))
            {
                errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.TP59_TP64_3,"2"));
            }

            if (RequireVD358)
            {
                // Row 0 of VD358 must have a Gst value whenever RequireVD358 holds.
                TaxQCDataRep.VD358Row vd358 = _qcDataRep.VD358.Rows[0] as TaxQCDataRep.VD358Row;
                if (vd358.IsGstNull() || vd358.Gst.Length == 0)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.VD358Error));
                }
            }

            #region
            if (_isQcLinked)
            {
                TaxQCDataRep.TP1029_BFRow tp1029_bf1 = _qcDataRep.TP1029_BF.Rows[0] as TaxQCDataRep.TP1029_BFRow;
                TaxQCDataRep.TP1029_BFRow tp1029_bf2 = _spDataRep.TP1029_BF.Rows[0] as TaxQCDataRep.TP1029_BFRow;
                // For linked spouses, each nonzero Line96 must equal the combined Line98 of both
                // returns. For example, 400 + 600 = 1000, so a Line96 of 900 raises T1029BFL98.
                // When either spouse checks Line98_1, both Line96 values must match.
                double line98Total = tp1029_bf1.Line98 + tp1029_bf2.Line98;
                if ((Nzero(tp1029_bf1.Line96) && !DblEqual(line98Total, tp1029_bf1.Line96)) ||
                    (Nzero(tp1029_bf2.Line96) && !DblEqual(line98Total, tp1029_bf2.Line96)))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1029BFL98));
                }

                /* Q. Linked Income is Required */
                if ((!tp1029_bf1.IsLine98_1Null() && IsChecked(tp1029_bf1.Line98_1) && !DblEqual(tp1029_bf1.Line96, tp1029_bf2.Line96)) ||
                    (!tp1029_bf2.IsLine98_1Null() && IsChecked(tp1029_bf2.Line98_1) && !DblEqual(tp1029_bf1.Line96, tp1029_bf2.Line96)))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1029BFL96));
                }
            }
            else if (!IsQcMaried)
            {
                TaxQCDataRep.TP1029_BFRow bfRow = _qcDataRep.TP1029_BF.Rows[0] as TaxQCDataRep.TP1029_BFRow;
                double liability = bfRow.Line30 + bfRow.Line31 + bfRow.Line32 + bfRow.Line33 + bfRow.Line34;
                double credit = bfRow.Line40 + bfRow.Line41 + bfRow.Line42 + bfRow.Line43 + bfRow.Line44;

                if (Nzero(liability) || Nzero(credit))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1029BFL38_48));
                }
            }
            #endregion

            /* Q. The amount you used in the preparation of the configuration worksheet (Form TP-1029.BF) differs from the amount you reported in Part X of Schedule S (Form TP-773-S). Please correct. */
            if (Nzero(TP_D.Line460))
            {
                // A nonzero Line460 requires the Conf box on TP1029_BF.
                if (!IsChecked(_qcDataRep.TP1029_BF, "Conf"))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.T1029BFError));
                }
            }

            int age = UserAge();

            // The L391_1_1 box is required only at ages 64 and 65, and only when Line391 holds an
            // amount.
            if (age == 64 || age == 65)
            {
                if (Nzero(TP_D.Line391))
                {
                    if (!IsChecked(_qcDataRep.TP_GR, "L391_1_1"))
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage(MSGID.TP391Error));
                    }
                }
            }
            if (Nzero(GetValue("TP1029_TM", "Line46")))
            {
                // Once Line46 is nonzero, Line27 must begin with Y or N. Each of Line40_1 to
                // Line40_3 must then have at least 4 characters.
                TaxQCDataRep.TP1029_TMRow tm = _qcDataRep.TP1029_TM.Rows[0] as TaxQCDataRep.TP1029_TMRow;
                if (tm.IsLine27Null() || (!tm.Line27.StartsWith("Y") && !tm.Line27.StartsWith("N")))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.TP1029TML27));
                }
                if (tm.IsLine40_1Null() || tm.Line40_1.Length < 4 || 
                    tm.IsLine40_2Null() || tm.Line40_2.Length < 4 ||
                    tm.IsLine40_3Null() || tm.Line40_3.Length < 4)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.TP1029TML40));
                }
            }
            try
            {
                TaxQCDataRep.TP_LRow tpL = _qcDataRep.TP_L.Rows[0] as TaxQCDataRep.TP_LRow;
                if (Nzero(tpL.Line22_2) || Nzero(tpL.Line12_2))
                {
                    if (tpL.IsL221Null() || tpL.L221.Length < 15)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPL_PIN, "22", "12"));
                    }
                }
                if (Nzero(tpL.Line25_2) || Nzero(tpL.Line15_2))
                {
                    if (tpL.IsL251Null() || tpL.L251.Length < 15)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPL_PIN, "25", "15"));
                    }
                }
            }
            catch (Exception)
            {
            }
            #endregion
            
            // Schedule-specific checks append to the same collection, so their messages follow the
            // ones above in this order.
            ErrorSS(errors);
            ErrorSV(errors);
            ErrorST(errors);
            ErrorSI(errors);
            ErrorSH(errors);
            ErrorSJ(errors);
            ErrorScheduleK(errors);
            SetAnnexeCErrors(errors); 
            ErrorT1029_LR(errors);
            ErrorTP75_2(errors);

        }
        #endregion

        #region Private methods
        private bool IsLine437Valid
        {
            get
            {
                // Only the first character is parsed. A non-digit leaves value at 0, which returns
                // false. The caller ensures the text has 8 characters before this runs.
                string line437 = Convert.ToString(TP_D.Line437);
                int value = 0;
                int.TryParse(line437.Substring(0, 1), out value);
                if (value < 4)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region Methods for Warning only
        /// <summary>
        /// Q. Revenu Québec informera Service Canada de votre statut matrimonial, conformément 
        ///    à l'information déclarée à Revenue Canada dans votre déclaration de revenus. Cela 
        ///    peut mettre en danger votre droit de recevoir certaines prestations comme le Crédit 
        ///    pour la taxe sur les produits et services ou le remboursement de la TVH.
        /// </summary>

        private bool EligibleForSIC
        {
            get
            {
                string rdob = Convert.ToString(engMgr.DataCache.UserInfo.Rows[rowId]["DateOfBirth"]);
                try
                {
                    // This uses IsMaried, not IsQcMaried. An exception while computing the age
                    // counts as not eligible.
                    if (UserAge() < 18 && !IsMaried)
                    {
                        return false;
                    }
                }
                catch (Exception)
                {
                    return false;
                }

                // The income ceiling is Line448_1 × 2003, plus 55711 when married per IsQcMaried
                // or 51182 otherwise. Eligibility holds when Line275 + Line51 does not exceed the
                // ceiling. For example, Line448_1 = 2 for a single taxpayer gives 4006 + 51182 =
                // 55188.
                double max = TP_D.Line448_1 * 2003;
                if (IsQcMaried)
                {
                    max += 55711;
                }
                else
                {
                    max += 51182;
                }
                return (TP_D.Line275+TP_D.Line51) <= max;
            }
        }
        #endregion

        #region Warnings
        public bool RequiredLM
        {
            get
            {
                // Reads the same LM_3_M row 0 Claim box that SetQCNetfileErrors uses.
                TaxQCDataRep.LM_3_MRow lmRow = _qcDataRep.LM_3_M.Rows[0] as TaxQCDataRep.LM_3_MRow;
                return IsChecked(lmRow, "Claim");
            }
        }
        public override StringCollection NetfileQCWarnings
        {
            get
            {
                // A new collection is built on every read, so each access re-evaluates all the
                // conditions.
                StringCollection warning = new StringCollection();
                // The warning needs all four conditions: ParD unchecked, TP_B Line14 at or below
                // the threshold, age 18 or over, and employment income above the minimum.
                if (!IsChecked(TP_B,"ParD") && TP_B.Line14 <= VAL_SBLine41Thr &&
                    UserAge() >= 18 && EmploymentIncome > VAL_SBLine41Min)
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_B_PartD));
                }
                // These two checks mirror each other. An amount above 1 on the federal lines with
                // both Quebec lines zero warns one way, and the reverse warns the other way. Using
                // 1 rather than zero keeps tiny amounts from triggering them.
                if (userIncome.Line116 > 1 || userNetIncome.Line210 > 1)
                {
                    if (Zero(TP_D.Line245) && Zero(TP_D.Line123))
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032NoSQ));
                    }
                }

                if (TP_D.Line245 > 1 || TP_D.Line123 > 1)
                {
                    if (Zero(userIncome.Line116) && Zero(userNetIncome.Line210))
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.SQNoT1032));
                    }
                }


                // The warning applies from age 65 when the combined Line275 and Line51 is at most
                // 50.
                if (UserAge() >= 65 && TP_D.Line275+TP_D.Line51 <= 50)
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_1029_TM));
                }
                // When the T4 Line85 or T4A Line135 total exceeds 1, Line449 is expected to hold
                // code 14.
                if (GetMultiValue(engMgr.DataCache.T4,"Line85") > 1 ||
                    GetMultiValue(engMgr.DataCache.UserT4A,"Line135") > 1)
                {
                    if (TP_D.Line449 != 14)
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_K_Line14Required));
                    }
                }

                if (GetMultiValue(engMgr.DataCache.T4,"Line44") > 1)
                {
                    if ( TP_D.IsL397_DNull() || TP_D.L397_D.Length == 0)
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.Line397_1UnionName));
                    }
                }
                if (Nzero(GetValue(engMgr.DataCache.UserT1Line104, "Line05")) && Zero(TP_D.Line107_6))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.Line104_TPD_Line107));
                }

                // These checks run only when Line454 is zero. Line22 is summed over non-Quebec T4
                // slips, and any nonzero sum gives one TP_D_Line454 warning. Each non-Quebec slip
                // with a nonzero Line55 adds its own T4L55NoQC warning, so that message can appear
                // several times. A slip that throws is skipped.
                if (Zero(TP_D.Line454))
                {
                    double tempSum = 0;
                    DataTable dtT4 = engMgr.FindTable("T4");
                    if (dtT4 != null)
                    {
                        try
                        {
                            for (int i = 0; i < dtT4.Rows.Count; i++)
                            {
                                try
                                {
                                    TaxDataRep.T4Row T4Row = dtT4.Rows[i] as TaxDataRep.T4Row;
                                    bool IsQCRow = ProvicialSymbol(dtT4.Rows[i]["Line10"].ToString()).Equals("QC");
                                    if (!dtT4.Rows[i].IsNull(dtT4.Columns["Line22"]) && !IsQCRow)
                                    {
                                        tempSum += Convert.ToDouble(dtT4.Rows[i]["Line22"]);
                                    }
                                    if (!IsQCRow && Nzero(T4Row.Line55))
                                    {
                                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.T4L55NoQC));
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    if (Nzero(tempSum))
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_D_Line454));
                    }
                }

                // The RL5 and T5007 totals are compared only when at least one of them is nonzero,
                // so two zero totals give no warning.
                double T5007LineC = GetMultiValue(_qcDataRep.RL5, "LineC");
                double T5007Line10 = GetMultiValue(engMgr.DataCache.UserT5007, "Line10");
                if (Nzero(T5007LineC) || Nzero(T5007Line10))
                {
                    if (!DblEqual(T5007LineC, T5007Line10))
                    {
                        warning.Add(TaxEngineNLS.ErrorMessage(MSGID.T5007_RL5));
                    }
                }
                if ( Nzero(TP_D.Line122) && Nzero(GetValue("TP_Q","Line50")))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_Q_RL2));
                }
                /* Q. Eligible Contribution added without RSP slips */
                if (Nzero(GetMultiValue(_qcDataRep.RL10, "LineA1") + GetMultiValue(_qcDataRep.RL10, "LineA2"))
                    && Zero(userNetIncome.Line208))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.QC_RRSP_WRN));
                }
                /* Q. Employee contribution but does not indicate to print  
                   or Indicated to print without employee contribution */
                if ((Nzero(GetMultiValue(_qcDataRep.RL10, "LineA1") + GetMultiValue(_qcDataRep.RL10, "LineA2"))
                    && Zero(GetMultiValue(_qcDataRep.RL10, "LineB"))) ||
                    (Nzero(GetMultiValue(_qcDataRep.RL10, "LineB"))
                    && Zero(GetMultiValue(_qcDataRep.RL10, "LineA1") + GetMultiValue(_qcDataRep.RL10, "LineA2"))))
                {
                    // Raised when exactly one of the RL10 A1+A2 total and the LineB total is
                    // nonzero.
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.RL10_WRN));

                }
                /* Q. Speacial Labour contributes but no L413 on Federal Return */
                if (Nzero(GetMultiValue(_qcDataRep.RL10, "LineA1") + GetMultiValue(_qcDataRep.RL10, "LineA2"))
                    && Zero(userNetFederalTax.Line413))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.RL10_L413));
                }
                // These mirror the ANN_D_NOT error. Being eligible when SD is not required gives a
                // warning, as does requiring SD without an LM claim.
                if (!RequireSD && EligibleForSIC)
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_WRN));
                }
                if (RequireSD && !RequiredLM)
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.ANN_D_WRN2));
                }

                // The warning fires when Line293 is zero while the RL1 slips report a nonzero R1
                // total.
                if (Zero(TP_D.Line293) && Nzero(GetMultiValue(engMgr.DataCache.RL1,"LineR1")))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.L293_RL1_WARNING));
                }

                if (userInfo.IsStreetNumbNull() || userInfo.StreetNumb.Length == 0)
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_STNUMB_WARNING));
                }
                if (Zero(TP_D.Line241_2) && Nzero(TP_D.Line241))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_D_L241_WARNING));
                }

                // From age 70, both TP_B Line60 and Line66 being zero gives a warning.
                if (UserAge() >= 70 && Zero(TP_B.Line60) && Zero(TP_B.Line66))
                {
                    warning.Add(TaxEngineNLS.ErrorMessage(MSGID.TP_B_LINE60));
                }

                return warning;
            }
        }

        /// <summary>
        /// Returns an empty list with room for 5 entries, since nothing is added before it is
        /// returned.
        /// </summary>
        public ArrayList QCNetfilePrompts()
        {
            ArrayList ht = new ArrayList(5);
            return ht;
        }

        #endregion
    }
}
