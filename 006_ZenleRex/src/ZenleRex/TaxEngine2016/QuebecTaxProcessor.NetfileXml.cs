/*
 * Builds the Quebec return as one XML file, either for transmission or for print rendering. It
 * fills a typed TP1D object graph in stages: the transmission header, the declaration info,
 * identity, spouse, dependants and professional data. The financial and spouse sections take a
 * round trip instead: the typed section is serialized to an XmlDocument, GenTable and the
 * post-process helpers append fields from tables of the shared dataset DS, and the document is
 * then deserialized back into the typed object. Schedules that are not required are normally added
 * to engMgr's exclude list. At the end the whole graph is serialized, adjusted, validated against
 * the schema and saved as indented UTF-8.
 */
using System;
using ZenleRex;
using System.Data;
using System.Drawing.Printing;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Xsl;
using System.Text;
using ZenleRex.TaxEngine.MRQXML;
using ZenleRex.TaxEngine;

namespace ZenleRex.TaxEngine 
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor 
    {
        #region Net File Methods

        /// <summary>
        /// Writes the finished declaration to fileName. The progress object is only handed on to
        /// GenProfNetfile. When forPrint is true, most unrequired schedules are left out of the
        /// exclude list so that rendering still sees their tables, and the exclude list is not
        /// cleared at the end. The method reads and writes shared state (TP_D, userInfo, engMgr,
        /// DCN_Number, the support field set), so it also has side effects beyond the file it
        /// writes.
        /// </summary>
        private void GenXMLNetFileForMRQ(string fileName, NetfileProgress progress, bool forPrint)
        {
            // The try/finally ensures that, in non-print mode, the exclude list built up below is
            // cleared whether generation finishes or throws partway, such as on a validation
            // failure. Without it, exclusions from this run would still be in effect for whatever
            // engMgr does next.
            try
            {
                // === Setup declaration data ===
                XmlDocument submittedXML;
                QCNetfileDS myDataSet = DS;
                // The SIN is text from here on. When the text has 8 characters, a leading zero is
                // added to make the 9-digit form, so 12345678 becomes "012345678".
                string SIN = userInfo.SIN.ToString();
                if (SIN.Length == 8) SIN = "0" + SIN;
                // Date and time come from two separate reads of the clock. They are formatted as
                // yyyy-MM-dd and 24-hour HH:mm:ss for the DateTransm and HeureTransm elements.
                string elementValueDate = System.DateTime.Now.ToString("yyyy-MM-dd");
                string elementValueTime = System.DateTime.Now.ToString("HH:mm:ss");

                string nextQCISANum = Next_QC_ISA;
                ushort nextDeclCount = 1;
                // In Studio mode this post-increments the shared DCN_Number, so every call
                // advances the counter even if the method later throws. For example, if DCN_Number
                // is 5, the value is "Z30025" and the counter becomes 6. Other editions join the
                // preparer number and DCN_Number2 without touching the counter.
                string DCN_Number2 = (ProductVersionType.Studio != TaxApplication.ProductVersion) ? TaxApplication.QCPreparerNumber + TaxApplication.DCN_Number2 : "Z3002" + Convert.ToString(DCN_Number++);

                TP1D tp1d = new TP1D();
                TP1DDeclaration Declaration = new TP1DDeclaration();
                TP1DTransmission transmission = new TP1DTransmission();
                transmission.DateTransm = elementValueDate;
                transmission.NoTransm = nextQCISANum;
                transmission.HeureTransm = elementValueTime;
                // --------------------------------------------------------------------
                // Declaration NoSeqDecl =  "0,1,2,3, ..., 9999" - Test and Production
                // --------------------------------------------------------------------
                Declaration.noSeqDecl = Convert.ToString(nextDeclCount).PadLeft(4, '0');
                

                tp1d.Declaration = Declaration;
                tp1d.Transmission = transmission;

                // === Start with declaration No. ===
                Declaration.InfoDeclaration = new TP1DDeclarationInfoDeclaration();
                Declaration.InfoDeclaration.NoControleDecl = new TP1DDeclarationInfoDeclarationNoControleDecl();
                // Non-Studio editions send the configured preparer number. Studio sends the fixed
                // value "Z0000".
                Declaration.InfoDeclaration.NoControleDecl.NoPrep = (ProductVersionType.Studio != TaxApplication.ProductVersion) ? TaxApplication.QCPreparerNumber : "Z0000";
                // --------------------------------------------------------------------
                // Declaration NoSerieLogcl = "SSI00001 003VOL, ..., SSI00001 999VOL" (All in capital letters)
                // --------------------------------------------------------------------
                Declaration.InfoDeclaration.NoSerieLogcl = SerialNumber;
                // --------------------------------------------------------------------
                // Partner Code = "0000000000000034" - Test and Production
                // --------------------------------------------------------------------
                Declaration.InfoDeclaration.IdPartenaire = "0000000000000034";
                // --------------------------------------------------------------------
                // Version No. is based on the program's current version number
                // --------------------------------------------------------------------
                // Certification Request Number
                if (ProductVersionType.Studio != TaxApplication.ProductVersion)
                {
                    // The certification code and product id come in pairs chosen by product
                    // version. Keep each pair together when changing either value.
                    Declaration.InfoDeclaration.CodeCertification = "RQ16-IP017";
                    Declaration.InfoDeclaration.IdProduit = "0000000000001633";
                }
                else
                {
                    Declaration.InfoDeclaration.CodeCertification = "RQ16-IP018";
                    Declaration.InfoDeclaration.IdProduit = "000000000000105C";
                }
                // The software version sent in the declaration comes from
                // TaxFormProcessor.CurrentVersion and is not computed here.
                Declaration.InfoDeclaration.NoVersionLogcl = TaxFormProcessor.CurrentVersion;

                // === 1. Identity ===
                Declaration.Formulaire_TP1D = new TP1DDeclarationFormulaire_TP1D();
                Declaration.Formulaire_TP1D.TP1D_Particulier = new TP1DDeclarationFormulaire_TP1DTP1D_Particulier();

                if (ProductVersionType.Studio == TaxApplication.ProductVersion)
                {
                    if (!TP_D.IsemailNull() && TP_D.email.Length > 6 && TP_D.email.Length < 70) Declaration.Formulaire_TP1D.TP1D_Particulier.TP552 = TP_D.email;
                    if (!TP_D.IsL550Null() && TP_D.L550.Equals("Yes")) 
                    {
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP550 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP550Specified = true;
                    }
                    if (!TP_D.IsL551Null() && TP_D.L551.Equals("Yes"))
                    {
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP551 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP551Specified = true;
                    }
                }
                if (ProductVersionType.Studio != TaxApplication.ProductVersion)
                {
                    DataRow efileInfo = engMgr.DataCache.EfileInfo.Rows[0];
					// Non-Studio only. TP1815 is set the same way as the Studio flags, only when
					// L1815 holds exactly "Yes"; any other text, such as "yes", leaves it out.
					if (!TP_D.IsL1815Null() && TP_D.L1815.Equals("Yes"))
                    {
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP1815 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.TP1815Specified = true;
                    }
                }

                // Names and the city go through MakeQCValidName. The last two arguments are 2 and
                // 30 for names and 2 and 40 for the city.
                Declaration.Formulaire_TP1D.TP1D_Particulier.TP1 = MakeQCValidName(userInfo.LastName, 2, 30);
                Declaration.Formulaire_TP1D.TP1D_Particulier.TP2 = MakeQCValidName(userInfo.FirstName, 2, 30);

                // When PDE is "1", TP3 is flagged and TP5 gets "1" for English or "2" for any
                // other language, and TP10 is forced to "N". Otherwise TP10 is "O" only when the
                // QC_NETFILE AdrCh value starts with "Y", so "Yes" gives "O" and an empty value
                // gives "N".
                if (GetString(TP_D, "PDE").Equals("1")) 
                {
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP3 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP3Specified = true;
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP5 = (userInfo.Language.Equals("English")) ? "1" : "2";
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP10 = "N";
                } 
                else 
                {
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP10 = (GetString("QC_NETFILE", "AdrCh").StartsWith("Y")) ? "O" : "N";
                }

                Declaration.Formulaire_TP1D.TP1D_Particulier.TP4 = TP_D.Sex;

                // Dates are converted with ToQCDate only when the stored text has exactly 8
                // characters. Any other length leaves the element unset rather than raising an
                // error.
                if (userInfo.DateOfBirth.Length == 8) Declaration.Formulaire_TP1D.TP1D_Particulier.TP6 = ToQCDate(userInfo.DateOfBirth);
                if (!userInfo.IsAptNumbNull() && userInfo.AptNumb.Length > 0) Declaration.Formulaire_TP1D.TP1D_Particulier.TP701 = userInfo.AptNumb;
                if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length != 0)
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP702 = userInfo.StreetNumb;

                // The street line is built from the street name and a space, followed by the PO
                // box and the rural route with no separator between those two. For example, "Main
                // St" with "PO Box 5" gives "Main St PO Box 5". An empty result becomes one space,
                // is cut to 50 characters, then trimmed, and TP703 is set only when more than one
                // character remains. So a missing address leaves TP703 unset.
                string StreetAddr = "";
                if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length != 0) StreetAddr = MakeValidAddress(userInfo.StreetName);
                if (StreetAddr.Length != 0) StreetAddr += " ";
                if (!userInfo.IsPoBoxNull() && userInfo.PoBox.Length != 0) StreetAddr += MakeValidAddress(userInfo.PoBox);
                if (!userInfo.IsRRNull() && userInfo.RR.Length != 0) StreetAddr += MakeValidAddress(userInfo.RR);
                if (StreetAddr.Length == 0) StreetAddr = " ";
                if (StreetAddr.Length > 50) StreetAddr = StreetAddr.Substring(0, 50);
                StreetAddr = StreetAddr.Trim();
                if (StreetAddr.Length > 1) Declaration.Formulaire_TP1D.TP1D_Particulier.TP703 = StreetAddr;

                Declaration.Formulaire_TP1D.TP1D_Particulier.TP801 = MakeQCValidName(userInfo.City, 2, 40);
                Declaration.Formulaire_TP1D.TP1D_Particulier.TP802 = ProvForQC(userInfo.ProvTerr);
                Declaration.Formulaire_TP1D.TP1D_Particulier.TP9 = userInfo.PostalCode;

                Declaration.Formulaire_TP1D.TP1D_Particulier.TP11 = SIN;
                // TP12 is "2" when IsQcMaried is true and "1" otherwise. The same flag later
                // decides whether the spouse section is built.
                Declaration.Formulaire_TP1D.TP1D_Particulier.TP12 = (IsQcMaried) ? "2" : "1";
                if (!TP_D.IsLine13Null() && TP_D.Line13.Length == 8) Declaration.Formulaire_TP1D.TP1D_Particulier.TP13 = ToQCDate(TP_D.Line13);

                // --- 1.15 New, Jan 14 2014 (CRA Changes)
                if (!userInfo.IsPhoneHomeNull() && userInfo.PhoneHome.Length == 10) Declaration.Formulaire_TP1D.TP1D_Particulier.TP498 = userInfo.PhoneHome;
                // ---
                if (!userInfo.IsDateOfDeathNull() && userInfo.DateOfDeath.Length == 8) Declaration.Formulaire_TP1D.TP1D_Particulier.TP20 = ToQCDate(userInfo.DateOfDeath);
                
                // === Phone No ===
                if (!userInfo.IsPhoneWorkNull() && userInfo.PhoneWork.Length == 10)
                {
                    // The work phone is sent only when it has exactly 10 characters, and an
                    // extension is considered only in that case.
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP499 = userInfo.PhoneWork;
                    if (!userInfo.IsPhExtNull() && userInfo.PhExt.Length != 0)
                    {
                        // The extension must parse as an unsigned integer. Text such as "x12"
                        // fails TryParse and is silently left out, and only a parsed value sets
                        // TP4992Specified.
                        uint tmpExt = 0;
                        if (uint.TryParse(userInfo.PhExt, out tmpExt))
                        {
                            Declaration.Formulaire_TP1D.TP1D_Particulier.TP4992 = tmpExt;
                            Declaration.Formulaire_TP1D.TP1D_Particulier.TP4992Specified = true;
                        }
                    }
                }

                // === Prepare Support Field ===
                ResetSupportFieldSet();

                // The support field set was just reset. It is now filled from the federal netfile
                // table, and that same suppTable is passed to every GenTable call below, so this
                // must happen before the first GenTable.
                DataTable suppTable = GetFedNetFileTable();
                SetSupportFieldForTable(suppTable);

                // === 2. Income information ===
                Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = new TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres();
                // TP4811 or TP4812 is set only when Line479 is strictly above 2.0, so 2.0 itself
                // sends neither. L4811 equal to 1 selects TP4811 and also sends L4813 as text. Any
                // other value selects TP4812.
                if (TP_D.Line479 > 2.0)
                {
                    if (TP_D.L4811 == 1)
                    {
                        Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4811 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4811Specified = true;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4813 = Convert.ToString(TP_D.L4813);
                    }
                    else
                    {
                        Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4812 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                        Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP4812Specified = true;
                    }
                }
                // TP-18 is new for 2015
                if (!TP_D.IsLine18_1Null() && TP_D.Line18_1.Length == 8)
                {
                    // TP18 is nested under a valid Line18_1 date. It is sent only when Line18 is a
                    // single character other than "0" that parses as an integer: "3" becomes byte
                    // 3, while "0" and "12" are left out.
                    Declaration.Formulaire_TP1D.TP1D_Particulier.TP1801 = ToQCDate(TP_D.Line18_1);
                    //By default, if Line 18 is not 0... 
                    // On a chang pour permettre la valeur zro avec un Schema Enregistrement CX de V03R04
                    if (!TP_D.IsLine18Null() && TP_D.Line18.Length == 1 && !TP_D.Line18.Equals("0"))
                    {
                        int i18 = 0;
                        if (int.TryParse(TP_D.Line18, out i18))
                        {
                            byte tmpTP18 = Convert.ToByte(i18);
                            Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.TP18 = tmpTP18;
                        }
                    }//EndIf
                }//EndIf
                if (!TP_D.IsLine18_2Null() && TP_D.Line18_2.Length == 8) Declaration.Formulaire_TP1D.TP1D_Particulier.TP1802 = ToQCDate(TP_D.Line18_2);

                // Create the dynamic declaration - Part I from a structured XML document
                submittedXML = TaxFormProcessor.XmlDoc(SerializeObject(Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres));

                // Create the dynamic field - Alimony
                if (!TP_D.IsLine19Null() && Nzero(TP_D.Line19)) AddNode(submittedXML, "TP19", String.Format("{0:0.00}", TP_D.Line19));

                // From here on, the financial section lives in submittedXML, not in the typed
                // object. Each GenTable call below appends nodes from one dataset table into that
                // same document, in the order the calls run. Alimony, TP19, was added just before
                // this, formatted to two decimals (1234.5 becomes "1234.50"). Any typed assignment
                // to Informations_financieres before the deserialization after AddReleves would be
                // replaced.
                GenTable(myDataSet.Imponet, suppTable, submittedXML);
                // The LM3M table is added only when its Claim box is checked, not through a
                // Require property.
                if (IsChecked("LM_3_M", "Claim")) GenTable(myDataSet.LM3M, suppTable, submittedXML);

                // Schedule A has two parts: the AnnexeA table goes into the financial XML, and the
                // transferred-tuition entries go into the typed graph.
                if (RequireSA)
                {
                    GenTable(myDataSet.AnnexeA, suppTable, submittedXML);

                    int tp_annex_a_row_count = 0;

                    // The first pass counts rows that have both names and a nonzero Line65, so the
                    // array is sized exactly. For example, three rows where one has Line65 of zero
                    // give an array of 2.
                    foreach (TaxQCDataRep.TP_A_DRow row in _qcDataRep.TP_A_D.Rows)
                    {
                        if (!row.IsFnameNull() && !string.IsNullOrEmpty(row.Fname) && !row.IsLnameNull() && !string.IsNullOrEmpty(row.Lname) && Nzero(row.Line65))
                        {
                            tp_annex_a_row_count = tp_annex_a_row_count + 1;
                        }
                    }
                        
                    Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_transferes = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[tp_annex_a_row_count];
                    int imp_index = 0;

                    

                    // The second pass uses the same test as the count, so the fill lines up with
                    // the array. The imp_index bound stops an out-of-range write if the two tests
                    // ever differ.
                    foreach (TaxQCDataRep.TP_A_DRow row in _qcDataRep.TP_A_D.Rows)
                    {
                        if (!row.IsFnameNull() && !string.IsNullOrEmpty(row.Fname) && !row.IsLnameNull() && !string.IsNullOrEmpty(row.Lname) && Nzero(row.Line65) && imp_index < tp_annex_a_row_count)
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes a = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes();
                            a.A60 = row.Lname;
                            a.A61 = row.Fname;
                            // A62 is sent only for a nonzero child SIN. The birth date and
                            // relationship are optional, and AddNode returns the object with A65
                            // filled from Line65.
                            if (!row.IsCsinNull()&& row.Csin != 0) 
                            { 
                                a.A62 = Convert.ToString(row.Csin);
                            }
                            
                            if (!row.IsDobNull() && row.Dob.Length == 8) a.A63= ToQCDate(row.Dob);
                            if (!row.IsRelNull() && row.Rel.Length != 0) a.A64 = GetXmlRel(row.Rel);
                            a = AddNode(a, "A65", row.Line65) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes;
                            Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_transferes[imp_index++] = a;
                        }
                    }

                }// if RequireSA
                else
                {
                    // In non-print mode, every Schedule A table is excluded when the schedule is
                    // not required. In print mode they stay available so the forms can still be
                    // rendered.
                    if (!forPrint) // don't exclude for print rendering
                    {
                        engMgr.ExcludeTable("TP_A_A");
                        engMgr.ExcludeTable("TP_A_B");
                        engMgr.ExcludeTable("TP_A_C");
                        engMgr.ExcludeTable("TP_A_D"); //2014
                    }//EndIf forPrint
                }

                // The schedules that follow share one pattern: when required, their table is
                // appended to the financial XML; otherwise, outside print mode, their table is
                // excluded.
                if (RequireSB)
                {
                    GenTable(myDataSet.AnnexeB, suppTable, submittedXML);
                }//
                else
                {
                    if (!forPrint)                     {// don't exclude for print rendering
                        engMgr.ExcludeTable("TP_B");
                    }//EndIf forPrint
                }//EndIf RequireSB

                if (RequireSC)
                    GenTable(myDataSet.AnnexeC, suppTable, submittedXML);
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_C");
                }

                if (RequireSE)
                {
                    // The T691_1 fields are cleared before Schedule E is generated. Schedule E,
                    // like F and R below, goes through its own *NetTab transform before GenTable
                    // rather than being passed directly.
                    ClearT691_1_Fields();
                    GenTable(AnnexeENetTab(myDataSet.AnnexeE), suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_E");
                }

                if (RequireSD)
                {
                    GenTable(myDataSet.AnnexeD, suppTable, submittedXML);
                }//
                else
                {
                    if (!forPrint)                     // don't exclude for print rendering
                    {
                        engMgr.ExcludeTable("TP_SD");
                    }
                }//EndIf

                if (RequireSF)
                {
                    GenTable(AnnexeFNetTab(myDataSet.AnnexeF), suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_F");
                }

                if (RequireSG)  GenTable(myDataSet.AnnexeG, suppTable, submittedXML);
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_G");
                }

                if (RequireSH)  GenTable(myDataSet.AnnexeH, suppTable, submittedXML);
                else            
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_H");
                }

                if (RequireSK)
                {
                    GenTable(myDataSet.AnnexeK, suppTable, submittedXML);
                    // PostProcessAnnexeK works on nodes that GenTable has just written, so it must
                    // come after GenTable for AnnexeK.
                    PostProcessAnnexeK(submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_K");
                }

                if (RequireSL)
                {
                    GenTable(myDataSet.AnnexeL, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_L");
                }//EndIf RequireSL

                if (RequireSM)
                {
                    GenTable(myDataSet.AnnexeM, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_M");
                }//endif RequireSM

                if (RequireSN)
                {
                    GenTable(myDataSet.AnnexeN, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_N");
                }//endif RequireSN

                if (RequireSO)
                {
                    GenTable(myDataSet.AnnexeO, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_O");
                }//endif RequireSO

                if (RequireSI)
                {
                    GenTable(myDataSet.AnnexeI, suppTable, submittedXML);
                }//
                else
                {
                    if (!forPrint)                     {// don't exclude for print rendering
                        engMgr.ExcludeTable("TP_I");
                    }//EndIf forPrint
                }//EndIf RequireSI

                if (RequireSJ)
                {
                    GenTable(myDataSet.AnnexeJ, suppTable, submittedXML);
                    // The TPZ1029MD5 table is appended once if any of the instances 0, 1 or 2
                    // requires it, and only inside Schedule J.
                    if (RequireTPZ1029MD5(0) || RequireTPZ1029MD5(1) || RequireTPZ1029MD5(2))
                        GenTable(myDataSet.TPZ1029MD5, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_J");
                }//EndElse RequireSJ

                // In non forPrint mode we need to prepare result of SP Notice in the DB before
                // we copy appropriate table into the NoticeSla_J table that gets compiled
                // into the Quebec file
                if (RequireSP_XML)
                {
                    // NetfilePrepSP has to run before AnnexeP is generated, as the comment above
                    // explains. In the else branch, TP_P and TP_P1 are excluded without checking
                    // forPrint, unlike the other schedules.
                    NetfilePrepSP();
                    GenTable(myDataSet.AnnexeP, suppTable, submittedXML);
                }
                else
                {
                    engMgr.ExcludeTable("TP_P");
                    engMgr.ExcludeTable("TP_P1");
                }

                if (RequireSQ)
                {
                    GenTable(myDataSet.AnnexeQ, suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_Q");
                }//EndIf RequireSQ

                if (RequireSR)
                {
                    GenTable(AnnexeRNetTab(myDataSet.AnnexeR), suppTable, submittedXML);
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_R");
                }

                if (RequireSS)
                {
                    GenTable(myDataSet.AnnexeS, suppTable, submittedXML);
                    // Only the first TP_S row is read. Each of the four Line20 amounts that is
                    // nonzero adds one transfer entry.
                    TaxQCDataRep.TP_SRow tpsrow = _qcDataRep.TP_S.Rows[0] as TaxQCDataRep.TP_SRow;
                    int transferCount = 0;
                    if (Nzero(tpsrow.Line20_1)) transferCount++;
                    if (Nzero(tpsrow.Line20_2)) transferCount++;
                    if (Nzero(tpsrow.Line20_3)) transferCount++;
                    if (Nzero(tpsrow.Line20_4)) transferCount++;
                    // The array is sized to the number of nonzero amounts and filled in line
                    // order. For example, if only Line20_1 and Line20_3 are nonzero, the array has
                    // 2 slots, filled at index 0 and 1. A missing name is sent as an empty string,
                    // and a missing relationship leaves S204 unset. S20 is filled by AddNode.
                    if (transferCount != 0)
                    {
                        Declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post[transferCount];
                        int transferIndex = 0;
                        if (Nzero(tpsrow.Line20_1))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post xaVal = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            xaVal.S201 = (!tpsrow.IsLname1Null()) ? tpsrow.Lname1 : "";
                            xaVal.S202 = (!tpsrow.IsFname1Null()) ? tpsrow.Fname1 : "";
                            if (!tpsrow.IsRel1Null()) xaVal.S204 = GetXmlRel(tpsrow.Rel1);
                            xaVal = AddNode(xaVal, "S20", tpsrow.Line20_1) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            Declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[transferIndex++] = xaVal;
                        }//endif
                        if (Nzero(tpsrow.Line20_2))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post xaVal = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            xaVal.S201 = (!tpsrow.IsLname2Null()) ? tpsrow.Lname2 : "";
                            xaVal.S202 = (!tpsrow.IsFname2Null()) ? tpsrow.Fname2 : "";
                            if (!tpsrow.IsRel2Null()) xaVal.S204 = GetXmlRel(tpsrow.Rel2);
                            xaVal = AddNode(xaVal, "S20", tpsrow.Line20_2) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            Declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[transferIndex++] = xaVal;
                        }//endif
                        if (Nzero(tpsrow.Line20_3))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post xaVal = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            xaVal.S201 = (!tpsrow.IsLname3Null()) ? tpsrow.Lname3 : "";
                            xaVal.S202 = (!tpsrow.IsFname3Null()) ? tpsrow.Fname3 : "";
                            if (!tpsrow.IsRel3Null()) xaVal.S204 = GetXmlRel(tpsrow.Rel3);
                            xaVal = AddNode(xaVal, "S20", tpsrow.Line20_3) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            Declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[transferIndex++] = xaVal;
                        }//endif
                        if (Nzero(tpsrow.Line20_4))
                        {
                            TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post xaVal = new TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post();
                            xaVal.S201 = (!tpsrow.IsLname4Null()) ? tpsrow.Lname4 : "";
                            xaVal.S202 = (!tpsrow.IsFname4Null()) ? tpsrow.Fname4 : "";
                            if (!tpsrow.IsRel4Null()) xaVal.S204 = GetXmlRel(tpsrow.Rel4);
                            xaVal = AddNode(xaVal, "S20", tpsrow.Line20_4) as TP1DDeclarationFormulaire_TP1DTP1D_Transfert_enfant_majeur_post;
                            Declaration.Formulaire_TP1D.TP1D_Transfert_enfant_majeur_post[transferIndex++] = xaVal;
                        }//endif
                    }//endif
                }//
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_S");
                }//EndIf RequireSS

                if (RequireST)
                {
                    GenTable(myDataSet.AnnexeT, suppTable, submittedXML);
                    // This element is built only when line 68 is non-zero. A missing name is sent
                    // as an empty string, and a missing relationship leaves T684 at its default, 0.
                    if (Nzero(TP_T.Line68))
                    {
                        Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen();
                        Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen = AddNode(Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen, "T68", TP_T.Line68) as TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_examen;
                        Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T681 = (!TP_T.IsLnameNull()) ? TP_T.Lname : "";
                        Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T682 = (!TP_T.IsFnameNull()) ? TP_T.Fname : "";
                        if (!TP_T.IsRelNull()) Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_examen.T684 = GetXmlRel(TP_T.Rel);
                    }//endif
                }
                else
                {
                    if (!forPrint) engMgr.ExcludeTable("TP_T");
                }//EndElse

                if (RequireLM53)
                    GenTable(myDataSet.LM53, suppTable, submittedXML);
                if (RequireSV)
                    GenTable(myDataSet.AnnexeV, suppTable, submittedXML);
                if (RequireTP232_1)
                    GenTable(myDataSet.TP232_1, suppTable, submittedXML);

                // Two TP59 instances, 0 and 1, are handled separately. In each one, Process64_3
                // for that index must run before its TP64_3 table is generated.
                if (RequireTP59(0))
                {
                    GenTable(myDataSet.TP59, suppTable, submittedXML);
                    
                    //Added on November 16: Updated November 1 2012: codes for lines 1019, 1020 and 1021
                    //and changes to TABLE_TP64_3 and TABLE_TPZ59_T24 and ThirdOccupationRevenue3 control
                    Process64_3(0);
                    GenTable(myDataSet.TP64_3, suppTable, submittedXML);
                }
                if (RequireTP59(1))
                {
                    GenTable(myDataSet.TP59_2, suppTable, submittedXML);

                    //Added on November 16: Updated November 1 2012: codes for lines 1019, 1020 and 1021
                    //and changes to TABLE_TP64_3 and TABLE_TPZ59_T24 and ThirdOccupationRevenue3 control
                    Process64_3(1);
                    GenTable(myDataSet.TP64_3_2, suppTable, submittedXML);
                }
                if (RequireTP75_2)
                    GenTable(myDataSet.TP75_2, suppTable, submittedXML);
                if (RequireTP776_1_ND)
                    GenTable(myDataSet.TP776_1_ND, suppTable, submittedXML);
                if (RequireTP78)
                    GenTable(myDataSet.TP78, suppTable, submittedXML);
                if (RequireTP78_4)
                    GenTable(myDataSet.TP78_4, suppTable, submittedXML);

                // Each TP1029 LR instance writes both to the financial XML and, through
                // GenTP1029_LRXML1 or GenTP1029_LRXML2, directly to the typed form.
                if (RequireTP1029_LR(0))
                {
                    GenTable(myDataSet.TP1029_EL, suppTable, submittedXML);
                    GenTP1029_LRXML1(Declaration.Formulaire_TP1D);
                }
                if (RequireTP1029_LR(1))
                {
                    GenTable(myDataSet.TP1029_EL2, suppTable, submittedXML);
                    GenTP1029_LRXML2(Declaration.Formulaire_TP1D);
                }

                // TP1029_TM is added when its Line46 is nonzero, not through a Require property.
                if (Nzero(GetValue("TP1029_TM", "Line46")))
                    GenTable(myDataSet.TP1029_TM, suppTable, submittedXML);

                if (RequireTP1029_BF)                                                   //new with 2013
                    GenTable(myDataSet.TP1029_BF, suppTable, submittedXML);
                if (RequireTP776_42)
                    GenTable(myDataSet.TP776_42, suppTable, submittedXML);
                if (RequireVD358)
                    GenTable(myDataSet.VD358, suppTable, submittedXML);
                // TP965_55 is added when either TP_D Line287_1 or TP_D154 Line14 is nonzero.
                // TP965_32 depends only on Line287_2.
                if (Nzero(TP_D.Line287_1) || Nzero(GetValue(_qcDataRep.TP_D154, "Line14")))  //2014 Ajout de TP-965.55
                    GenTable(myDataSet.TP965_55, suppTable, submittedXML);
                if (Nzero(TP_D.Line287_2))
                    GenTable(myDataSet.TP965_32, suppTable, submittedXML);

                // Slips are appended last, and then the financial document is deserialized back
                // into Informations_financieres, replacing the earlier typed object. After that
                // step, an F9917 value of "7" is replaced with indicateur.Item1.
                AddReleves(submittedXML);

                // === Get Financial Information node back for completion ===
                Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres = DeserializeObject(submittedXML, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres))) as TP1DDeclarationFormulaire_TP1DTP1D_ParticulierInformations_financieres;

                // Ajout Changement CX V002R7
                if (Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917.Equals("7")) Declaration.Formulaire_TP1D.TP1D_Particulier.Informations_financieres.F9917 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;

                // === 3. Spouse information ===
                if (IsQcMaried)
                {
                    // The spouse section is built only when IsQcMaried is true. It gets the same
                    // round trip through XML as the financial section.
                    Declaration.Formulaire_TP1D.TP1D_Conjoint = new TP1DDeclarationFormulaire_TP1DTP1D_Conjoint();
                    Declaration.Formulaire_TP1D.TP1D_Conjoint.TP31 = userInfo.SpouseLastName;
                    Declaration.Formulaire_TP1D.TP1D_Conjoint.TP32 = userInfo.SpouseFirstName;
                    if (userInfo.SpouseDOB.Length == 8) Declaration.Formulaire_TP1D.TP1D_Conjoint.TP36 = ToQCDate(userInfo.SpouseDOB);
                    if (!TP_D.IsLine37Null() && TP_D.Line37.Length == 8) Declaration.Formulaire_TP1D.TP1D_Conjoint.TP37 = ToQCDate(TP_D.Line37);

                    // A spouse SIN of zero is treated as missing. A nonzero value is padded to 9
                    // digits like the filer's SIN.
                    if (userInfo.SpouseSIN != 0)
                    {
                        string spSIN = Convert.ToString(userInfo.SpouseSIN);
                        if (spSIN.Length == 8) spSIN = "0" + spSIN;
                        Declaration.Formulaire_TP1D.TP1D_Conjoint.TP41 = spSIN;
                    }

                    // Changes for 2012 V002R5
                    //TP-50 Provient du groupe "Your spouse and you" de l'cran Personal Info
                    //Ralit: c'est sur la Schedule 14 OnLine
                    if (!userInfo.IsSpouseSelfEmployedNull() && userInfo.SpouseSelfEmployed.Equals("SpouseSelfEmpl"))
                    {
                        Declaration.Formulaire_TP1D.TP1D_Conjoint.TP50 = ZenleRex.TaxEngine.MRQXML.indicateur.Item1;
                    }
                    // Besides setting TP52, this writes Line52N back into TP_D: "Yes" when Line52
                    // has at least 2 characters, and an empty string otherwise. So the stored data
                    // changes on every run.
                    if (!TP_D.IsLine52Null() && TP_D.Line52.Length >= 2)
                    {
                        Declaration.Formulaire_TP1D.TP1D_Conjoint.TP52 = "1";
                        TP_D.Line52N = "Yes";
                    }
                    else TP_D.Line52N = "";

                    //'TP-16' field is deprecated:TP-31 and TP-32 should have to be checked when transmitting

                    submittedXML = TaxFormProcessor.XmlDoc(SerializeObject(Declaration.Formulaire_TP1D.TP1D_Conjoint));

                    // The non-short-circuit & evaluates both operands, which does not change the
                    // result here. TP_P1 is excluded only outside print mode and when SP is not
                    // required.
                    if (!RequireSP_XML & !forPrint) engMgr.ExcludeTable("TP_P1");
                    // The spouse tables are appended to the serialized spouse document.
                    // PostProcess_SP_AnnexeK then works on those nodes, TP51 is always added with
                    // two decimals (even 0 becomes "0.00"), and the document is deserialized back
                    // into TP1D_Conjoint.
                    GenTable(myDataSet.Spouse, suppTable, submittedXML);
                    GenTable(myDataSet.SpouseLnk, suppTable, submittedXML);

                    PostProcess_SP_AnnexeK(submittedXML);

                    // Create the dynamic field - Alimony
                    // CX certification V002R4
                    // Attention: TP51 n'est pas dans sch_CX_bas.sql, il faut l'ajouter avant de requalifier schema
                    AddNode(submittedXML, "TP51", String.Format("{0:0.00}", TP_D.Line51));

                    Declaration.Formulaire_TP1D.TP1D_Conjoint = DeserializeObject(submittedXML, new XmlSerializer(typeof(TP1DDeclarationFormulaire_TP1DTP1D_Conjoint))) as TP1DDeclarationFormulaire_TP1DTP1D_Conjoint;

                }

                // === 4. Minor children ===
                string DefChildLN = GetString("TP_P", "Line50_2");
                // A designated child is sent only when both names are non-blank after trimming.
                // The SIN, P51, is added only when it has exactly 9 characters.
                string DefChildFN = GetString("TP_P", "Line50_1");
                if (DefChildLN.Trim().Length != 0 && DefChildFN.Trim().Length != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Enfant_designe = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_designe();
                    Declaration.Formulaire_TP1D.TP1D_Enfant_designe.P50 = DefChildFN;
                    Declaration.Formulaire_TP1D.TP1D_Enfant_designe.P501 = DefChildLN;
                    // --- 1.15 New, Jan 14 2014 (CRA Changes) P51 - SIN of Designated Child
                    string l51 = GetString("TP_P", "Line51");
                    if (l51.Length == 9) Declaration.Formulaire_TP1D.TP1D_Enfant_designe.P51 = l51;
                }

                // Each dependant group follows the same pattern: a count property sizes the array,
                // and the matching Add method fills it. A count of zero leaves the element null,
                // so it is not serialized.
                int EnfantsAdmissiblesCount = this.EnfantsAdmissiblesCount;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Enfant_admissible = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_admissible[EnfantsAdmissiblesCount];
                    AddEnfantsAdmissibles(Declaration.Formulaire_TP1D.TP1D_Enfant_admissible);
                }
                if (RequireSC)
                {
                    // Child-care children are considered only when Schedule C is required.
                    EnfantsAdmissiblesCount = EnfantsFraisGarderie;
                    if (EnfantsAdmissiblesCount != 0)
                    {
                        Declaration.Formulaire_TP1D.TP1D_Enfant_frais_garde = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_frais_garde[EnfantsAdmissiblesCount];
                        AddEnfantsFraisGarderie(Declaration.Formulaire_TP1D.TP1D_Enfant_frais_garde);
                    }//
                }

                EnfantsAdmissiblesCount = EnfantsMinTransfer;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Enfant_mineur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_mineur[EnfantsAdmissiblesCount];
                    AddEnfantsMineurTransfer(Declaration.Formulaire_TP1D.TP1D_Enfant_mineur);
                }

                EnfantsAdmissiblesCount = AutresPersonnesCharge;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Autres_personnes_charge = new TP1DDeclarationFormulaire_TP1DTP1D_Autres_personnes_charge[EnfantsAdmissiblesCount];
                    AddAutresPersonnesCharge(Declaration.Formulaire_TP1D.TP1D_Autres_personnes_charge);
                }
                EnfantsAdmissiblesCount = 0;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Frais_scolarite_transferes = new TP1DDeclarationFormulaire_TP1DTP1D_Frais_scolarite_transferes[EnfantsAdmissiblesCount];
                }

                EnfantsAdmissiblesCount = EnfantsMajTransfer;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Enfant_majeur = new TP1DDeclarationFormulaire_TP1DTP1D_Enfant_majeur[EnfantsAdmissiblesCount];
                    AddEnfantsMajeurTransfer(Declaration.Formulaire_TP1D.TP1D_Enfant_majeur);
                }

                // Ajout Changement CX V002R7 - TP-1009
                EnfantsAdmissiblesCount = AidantNaturel;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Aidant_naturel = new TP1DDeclarationFormulaire_TP1DTP1D_Aidant_naturel[EnfantsAdmissiblesCount];
                    AddAidantNaturel(Declaration.Formulaire_TP1D.TP1D_Aidant_naturel);
                }

                // Ajout Changement CX V002R7 - TP-1042
                EnfantsAdmissiblesCount = EnfantsSubventionnes;
                // Subsidized children also need a nonzero Line434. A positive count alone leaves
                // the array unset.
                if ((EnfantsAdmissiblesCount != 0)&& (Nzero(TP_D.Line434)))
                {
                    Declaration.Formulaire_TP1D.TP1D_Enfants_subventionnes_annexe_i = new TP1DDeclarationFormulaire_TP1DTP1D_Enfants_subventionnes_annexe_i[EnfantsAdmissiblesCount];
                    AddEnfantsSubventionnes(Declaration.Formulaire_TP1D.TP1D_Enfants_subventionnes_annexe_i);
                }

                EnfantsAdmissiblesCount = 0;
                // Up to four persons with a significant impairment are counted, one for each
                // non-empty Line14 field on TP_O, and the array gets exactly that many slots.
                if (!TP_O.IsLine14Null() && TP_O.Line14.Length != 0) EnfantsAdmissiblesCount++;
                if (!TP_O.IsLine14_1Null() && TP_O.Line14_1.Length != 0) EnfantsAdmissiblesCount++;
                if (!TP_O.IsLine14_2Null() && TP_O.Line14_2.Length != 0) EnfantsAdmissiblesCount++;
                if (!TP_O.IsLine14_3Null() && TP_O.Line14_3.Length != 0) EnfantsAdmissiblesCount++;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative[EnfantsAdmissiblesCount];
                }

                // TP-14
                EnfantsAdmissiblesCount = 0;
                // Entries are filled in field order with a running index. For example, if only
                // Line14 and Line14_2 are filled, they land at index 0 and 1. O16 is sent only
                // when nonzero, and O18 only for an 8-character date.
                if (!TP_O.IsLine14Null() && TP_O.Line14.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative a = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!TP_O.IsLine10Null() && TP_O.Line10.Length != 0) a.O10 = GetXmlRel(TP_O.Line10);
                    if (!TP_O.IsLine12Null() && TP_O.Line12.Length != 0) a.O12 = TP_O.Line12;
                    a.O14 = TP_O.Line14;
                    if (TP_O.Line16 != 0) a.O16 = Convert.ToString(TP_O.Line16);
                    if (!TP_O.IsLine18Null() && TP_O.Line18.Length == 8) a.O18 = ToQCDate(TP_O.Line18);
                    Declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[EnfantsAdmissiblesCount++] = a;
                }
                if (!TP_O.IsLine14_1Null() && TP_O.Line14_1.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative a = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!TP_O.IsLine10_1Null() && TP_O.Line10_1.Length != 0) a.O10 = GetXmlRel(TP_O.Line10_1);
                    if (!TP_O.IsLine12_1Null() && TP_O.Line12_1.Length != 0) a.O12 = TP_O.Line12_1;
                    a.O14 = TP_O.Line14_1;
                    if (TP_O.Line16_1 != 0) a.O16 = Convert.ToString(TP_O.Line16_1);
                    if (!TP_O.IsLine18_1Null() && TP_O.Line18_1.Length == 8) a.O18 = ToQCDate(TP_O.Line18_1);
                    Declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[EnfantsAdmissiblesCount++] = a;
                }
                if (!TP_O.IsLine14_2Null() && TP_O.Line14_2.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative a = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!TP_O.IsLine10_2Null() && TP_O.Line10_2.Length != 0) a.O10 = GetXmlRel(TP_O.Line10_2);
                    if (!TP_O.IsLine12_2Null() && TP_O.Line12_2.Length != 0) a.O12 = TP_O.Line12_2;
                    a.O14 = TP_O.Line14_2;
                    if (TP_O.Line16_2 != 0) a.O16 = Convert.ToString(TP_O.Line16_2);
                    if (!TP_O.IsLine18_2Null() && TP_O.Line18_2.Length == 8) a.O18 = ToQCDate(TP_O.Line18_2);
                    Declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[EnfantsAdmissiblesCount++] = a;
                }
                if (!TP_O.IsLine14_3Null() && TP_O.Line14_3.Length != 0)
                {
                    TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative a = new TP1DDeclarationFormulaire_TP1DTP1D_Personne_incapacite_significative();
                    if (!TP_O.IsLine10_3Null() && TP_O.Line10_3.Length != 0) a.O10 = GetXmlRel(TP_O.Line10_3);
                    if (!TP_O.IsLine12_3Null() && TP_O.Line12_3.Length != 0) a.O12 = TP_O.Line12_3;
                    a.O14 = TP_O.Line14_3;
                    if (TP_O.Line16_3 != 0) a.O16 = Convert.ToString(TP_O.Line16_3);
                    if (!TP_O.IsLine18_3Null() && TP_O.Line18_3.Length == 8) a.O18 = ToQCDate(TP_O.Line18_3);
                    Declaration.Formulaire_TP1D.TP1D_Personne_incapacite_significative[EnfantsAdmissiblesCount++] = a;
                }

                // Ex-spouses follow the same pattern of sizing by count and then filling.
                EnfantsAdmissiblesCount = ExConjoint;
                if (EnfantsAdmissiblesCount != 0)
                {
                    Declaration.Formulaire_TP1D.TP1D_ExConjoint = new TP1DDeclarationFormulaire_TP1DTP1D_ExConjoint[EnfantsAdmissiblesCount];
                    AddExConjoints(Declaration.Formulaire_TP1D.TP1D_ExConjoint);
                }


                // === 5. Professional ===
                // New June 17
                GenProfNetfile(Declaration.Formulaire_TP1D, progress);

                // The full tp1d graph, including the professional data added by GenProfNetfile, is
                // serialized to text. The literal attributes releve="releve", case="case" and
                // ligne="ligne" are stripped before parsing, so <X releve="releve"> becomes <X>.
                submittedXML = TaxFormProcessor.XmlDoc(
                     SerializeObject(tp1d)
                     .Replace(" releve=\"releve\"", "")
                     .Replace(" case=\"case\"", "")
                     .Replace(" ligne=\"ligne\"", "")
                    );

                // FixXmlForMEQServer adjusts the document before validation, so the schema check
                // sees the same content that is saved.
                FixXmlForMEQServer(submittedXML);

                // On a validation failure, only the message is carried over, prefixed with
                // "XMLERROR:". In that case no file is written, and the finally block still runs.
                try
                {
                    Validate(submittedXML);
                }//EndTry
                catch (Exception err)
                {
                    throw new Exception("XMLERROR:" + err.Message);
                }//EndCatch

                // Encoding.UTF8 writes a byte order mark. Indented formatting with Indentation 0
                // puts each element on its own line with no leading spaces.
                XmlTextWriter tw = new XmlTextWriter(fileName, Encoding.UTF8);
                tw.Formatting = Formatting.Indented;
                tw.Indentation = 0;
                submittedXML.Save(tw);
                tw.Flush();
                tw.Close();
            }//EndTry
            finally
            {
                // Clears the exclusions only in non-print mode. After a print run, the exclude
                // list is left as it is.
                if (!forPrint) engMgr.ClearExcludeList();
            }
        }//End of GenXMLNetFileForMRQ

        #endregion
    }
}
