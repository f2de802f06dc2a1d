/*
 * Builds the checks run before electronic filing. GetNetfilePrompts returns NetfilePrompt objects,
 * some tied to a table, field and value, and GetNetfileWarnings appends plain warning strings to
 * the NetfileWarnings collection. Both read the current return through helpers such as GetValue,
 * GetMultiValue, GetString and IsChecked and through cached user rows. When returns are linked,
 * they also read the spouse's return through engMgr. DividendError and GetCountryError build
 * slip-numbered messages from individual rows and tables. The file also supplies the embedded XSD
 * schema set and two wrappers that send both XML entry points to one GenXMLNetFile overload with a
 * refile flag.
 */
using System;
using System.Data;
using System.Reflection;
using System.Text;
using System.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Xml.Schema;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// TaxFormProcessor is the based class of form process driver. It contains methods common to many forms
    /// </summary>
    public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
        /// <summary>
        /// Check if Eligible Dividend Entry on T5 slips is incorrectly entered or not.
        /// </summary>
        private bool DividendError(System.Data.DataRow row, string line1, string line2, 
                                     string tslip, String box1, String box2, out string error)
        {
            // Starting at zero means a null line1 column counts as no eligible dividend, and the
            // method returns false.
            Double eDiv = 0;
            if (!row.IsNull(line1))
            {
                eDiv = (Double)row[line1];
            }
            // Only amounts above one dollar are checked. For example, 0.50 in line1 skips the test
            // and returns false with an empty error.
            if (eDiv > 1)
            {
                // eDiv is reused to hold the line2 amount, so it is cleared before line2 is read.
                eDiv = 0;
                Boolean f = row.IsNull(line2);
                if (!f)
                {
                    eDiv = (Double)row[line2];
                }
                // The entry is flagged when line2 is null or equal to zero under DblEqual. For
                // example, line1 = 250 with line2 null sets f to true and produces the error.
                if (f || DblEqual(eDiv, 0))
                {
                    // Seq is zero-based, so adding one gives the slip number shown in the message.
                    // For example, Seq 0 with tslip "T5" gives "T5(1)".
                    int k = (int)row["Seq"] + 1;
                    String n = tslip + "(" + k + ")";
                    error = TaxEngineNLS.ErrorMessage3(MSGID.DividEntryError, n, box1, box2);
                    return true;
                }
            }
            // The out parameter must be assigned on every path, and an empty string goes with a
            // false result.
            error = "";
            return false;
        }

        /// <summary>
        /// Check table entries if any non-canadian info is needed
        /// </summary>
        /// <param name="dt">Data Table to be checked</param>
        /// <param name="colName">Income Column</param>
        /// <param name="colNameT">Tax Column</param>
        /// <param name="tname">Name of data Table</param>
        /// <returns>A list of slip names having non-canadian income and tax.</returns>
        protected String GetCountryError(DataTable dt, string colName, string colNameT, string tname)
        {
            // percent scales each row's income and tax to the user's share before the thresholds
            // are tested.
            Double percent = 1;
            String countryError = "";

            // A null table gives the same empty result as a table with no matching rows.
            if (dt == null)
            {
                return countryError;
            }

            // Any exception, such as a missing column or a failed cast, ends the scan silently,
            // and the entries collected up to that row are returned.
            try
            {
                foreach (System.Data.DataRow row in dt.Rows)
                {
                    // Only rows with no country name, whether Cname is null or empty, are
                    // examined. Rows that name a country are skipped.
                    if (row.IsNull("Cname") || ((String)row["Cname"]).Length <= 0)
                    {
                        // percent is reset for each row so that one row's share never carries over
                        // to the next.
                        percent = 1;
                        // For UserT4PS and T5013 the Perc column is not read, so those rows always
                        // use their full amounts.
                        if (!dt.TableName.Equals("UserT4PS") && !dt.TableName.Equals("T5013"))
                        {
                            if (!row.IsNull("Perc"))
                            {
                                // Perc holds a percentage, so a stored 40 becomes 0.4.
                                percent = ((Double)row["Perc"]) / 100;
                            }
                            // Negative shares clamp to 0, and zero or anything above 100% becomes
                            // 100%. For example, Perc -5 gives 0, while Perc 0 and Perc 150 both
                            // give 1.
                            if (percent < 0)
                            {
                                percent = 0;
                            }
                            else if (DblPercEqual(percent, 0) || percent > 1)
                            {
                                percent = 1;
                            }
                        }
                        // Both the income and tax columns must be present. A row missing either
                        // one is never reported.
                        if (!row.IsNull(colName) && !row.IsNull(colNameT))
                        {
                            double dol = ((Double)row[colName]) * percent;
                            double tax = ((Double)row[colNameT]) * percent;
                            // A row is listed when scaled income is at least 1 and scaled tax is
                            // positive. For example, income 500, tax 75 and Perc 50 give 250 and
                            // 37.5, so the row is listed.
                            if (dol >= 1 && tax > 0)
                            {
                                int seq = (int)row["Seq"] + 1;
                                // Each hit adds "tname[n] " with a trailing space, so two hits
                                // look like "T5[1] T5[3] ".
                                countryError = countryError + tname + "[" + Convert.ToString(seq) + "] ";
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return countryError;
        }

        /// <summary>
        /// Get an Arraylist of NetfilePrompt objects
        /// </summary>
        /// <returns>A list of messages that can have perticular focus for a check box</returns>
        public ArrayList GetNetfilePrompts()
        {
            // The capacity of 6 is only initial, and the list grows as needed. Each check below is
            // independent, and prompts appear in the order the checks run.
            ArrayList alist = new ArrayList(6);

            // Check if principal residence (T2091) is not completed
            if (Zero(GetValue("UserSchedule3", "Line182")))
            {
                // Prompts that carry only a message pass "none", "null", 0 and "". Prompts tied to
                // a checkbox pass its table, field and value instead.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.PrincialRestPrompt), "none", "null", 0, ""));
            }

            // Check if L206 is zero and L207 is not zero
            if (Nzero(userNetIncome.Line207) && Zero(userNetIncome.Line206))
            {
                // Raised when Line207 is non-zero while Line206 is zero.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_1), "none", "null", 0, ""));
            }
            // Check if NoIncome
            if (NoIncome)
            {
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_2), "none", "null", 0, ""));
            }
            // Check if UserT3 has Line24 section
            if (Nzero(GetT3Value("Line24")))
            {
                // GetT3Value reads Line24 from the T3 data, and any non-zero amount raises this
                // prompt.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.T3Box24), "none", "null", 0, ""));
            }

            //Check if L453 >=  110 to look for L453T if it is a student
            if (Nzero(userTaxResult.Line453) && GetInt("UserSchedule11", "Line6_1") == 0
                    && !IsChecked(userTaxResult, "Line453T"))
            {
                // Raised when Line453 is non-zero, Schedule 11 Line6_1 reads as integer zero, and
                // Line453T is unchecked. The prompt carries the UserTaxResult table, the Line453T
                // field and the value "Yes".
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line453Student), "UserTaxResult", "Line453T", "Yes", ""));
            }

            //Check user has Line 125 from foriegn source but did not add deduction to Line256
            if (Nzero(GetValue("UserT1Line115", "Line07")) && Zero(GetValue("UserTaxableIncome", "Line256_7")))
            {
                // Raised when T1 Line115 Line07 has an amount but nothing was entered at
                // UserTaxableIncome Line256_7.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.ForeignPensionDeduc), "none", "null", 0, ""));
            }

            // Check if L210 is not zero
            if (Nzero(userNetIncome.Line210))
            {
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line210Prompt), "none", "null", 0, ""));
            }

            //Check Line 357
            if (NzeroDol(GetValue("UserSchedule2", "Line3")))
            {
                // NzeroDol is used here rather than Nzero, so the Schedule 2 Line3 amount is
                // tested with the dollar-level helper.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning357), "none", "null", 0, ""));
            }

            // Check if linked up double check spouce net income
            if (engMgr.IsLinkedReturns && ZeroDol(userInfo.SpouceNetIncome))
            {
                // In linked mode, a zero spouse net income under ZeroDol prompts the user to
                // recheck it.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.LinkSpouceNetIncome), "none", "null", 0, ""));
            }

            //Check spouse transfer when returns are not linked
            if (IsMaried && !engMgr.IsLinkedReturns && (int)GetValue("UserSchedule2", "Line8") == 1)
            {
                // GetValue is cast to int, so the Schedule 2 Line8 flag truncates before the
                // comparison. For example, 1.9 counts as 1.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line351IsNilPrompt), "none", "null", 0, ""));
            }

            //Check provincial spouse transfer when returns are not linked
            if (IsMaried && !engMgr.IsLinkedReturns)
            {
                // The provincial transfer flag comes from PS2 Line8, except in SK, where Line10 is
                // read instead.
                int transfer = (int)GetValue("PS2", "Line8");
                if (ProvSymbol.Equals("SK"))
                {
                    transfer = (int)GetValue("PS2", "Line10");
                }
                // Quebec returns never get this prompt, even when the flag is 1.
                if (transfer == 1 && !ProvSymbol.Equals("QC"))
                {
                    alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line5912IsNilPrompt), "none", "null", 0, ""));
                }
            }

            // Both the Line113 prompt and the CPP30 checks apply only from age 65, and the CPP30
            // checks stop at 70.
            if (UserAge() >= 65)
            {
                if (Zero(userIncome.Line113))
                {
                    // This prompt points at Netfile L9917 with the integer value 7.
                    alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_4), "Netfile", "L9917", 7, ""));
                }

                // Check CPP30
                if (UserAge() < 70 && Nzero(userIncome.Line114))
                {
                    // These flags are built only for ages 65 to 69 with a non-zero Line114, and
                    // the checks below read them.
                    bool hasEmployment = false;
                    bool hasIncomePensionFromQC = false;
                    bool hasSelfEmploy = HasSelfEmployment;

                    // A missing T4 table leaves both employment flags false, so only the
                    // self-employment status drives the checks.
                    DataTable dT4 = engMgr.FindTable("T4");

                    if (dT4 != null)
                    {
                        for (int i = 0; i < dT4.Rows.Count; i++)
                        {
                            try
                            {
                                // Rows that are not typed T4Row are skipped. An exception in one
                                // row is swallowed, and the loop moves on to the next row.
                                TaxDataRep.T4Row row = dT4.Rows[i] as TaxDataRep.T4Row;
                                if (row != null)
                                {
                                    // && binds tighter than ||, so a row qualifies when Line14 is
                                    // non-null and non-zero, or when Line26 is non-null and
                                    // non-zero.
                                    if (!row.IsLine14Null() && Nzero(row.Line14) || !row.IsLine26Null() && Nzero(row.Line26))
                                    {
                                        // The province comes from Line10 through ProvicialSymbol.
                                        // A QC slip sets the QC flag, and any other slip,
                                        // including one with a null Line10, counts as employment.
                                        if (!row.IsLine10Null() && ProvicialSymbol(row.Line10).Equals("QC"))
                                        {
                                            hasIncomePensionFromQC = true;
                                        }
                                        else
                                        {
                                            hasEmployment = true;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }

                    // None of the CPP30 prompts are raised when the return's province is QC.
                    if (!ProvSymbol.Equals("QC"))
                    {
                        // bqualified comes from FS8 L372. When that is zero, a Pr_el value
                        // starting with "Y" also counts as qualified.
                        int bqualified = GetInt("FS8", "L372");
                        if ((bqualified == 0) && GetString("FS8", "Pr_el").StartsWith("Y"))
                        {
                            bqualified = 1;
                        }
                        String cpp30Data = GetString("FS8", "CPT30dt1");

                        // Line372CPT30 is added for a qualified user who has no self-employment or
                        // who has T4 employment outside QC.
                        if (bqualified != 0)
                        {
                            if (!hasSelfEmploy || hasEmployment)
                            {
                                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.Line372CPT30), "none", "null", 0, ""));
                            }
                        }
                        // IncomeNoCPT30 is added when there is employment and the CPT30dt1 string
                        // is not exactly eight characters long, including when it is empty.
                        if (hasEmployment && cpp30Data.Length != 8)
                        {
                            alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.IncomeNoCPT30), "none", "null", 0, ""));
                        }

                        // For self-employed users, qualified plus employed gives
                        // EarlySelfEmplCPT30, and unqualified with no employment gives
                        // SelfEmplNoCPT30. Other combinations add nothing here. For example,
                        // self-employed, employed and qualified adds Line372CPT30 and
                        // EarlySelfEmplCPT30.
                        if (hasSelfEmploy)
                        {
                            if (bqualified != 0 && hasEmployment)
                            {
                                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.EarlySelfEmplCPT30), "none", "null", 0, ""));
                            }
                            else if (bqualified == 0 && !hasEmployment)
                            {
                                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.SelfEmplNoCPT30), "none", "null", 0, ""));
                            }
                        }
                    }
                }
            }

            if (ProvSymbol.Equals("QC"))
            {
                //Check T778 Child care expense that is eligible 
                if (Nzero(GetValue("TP_D", "Line434")))
                {
                    // Quebec-only check, raised when TP_D Line434 is non-zero.
                    alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.AnnexeI_T778Prompt), "none", "null", 0, ""));
                }
            }

            // WARNING_5 becomes a prompt only outside EFILE_PLUS. GetNetfileWarnings runs the same
            // test for EFILE_PLUS as a plain warning, so only one of the two methods reports it.
            if (TaxApplication.ProductVersion != ProductVersionType.EFILE_PLUS
                    && Nzero(userIncome.Line121)
                    && !IsChecked(Netfile, "L121S"))
            {
                // This prompt points at Netfile L121S with "Yes" and passes "Netfile" as its fifth
                // argument.
                alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_5),
                    "Netfile",
                    "L121S",
                    "Yes",
                    "Netfile"));
            }

            //Re-commend the user that he is eleigble for Manitoba tax credit
            if (ProvSymbol.Equals("MB"))
            {
                // Manitoba-only check, raised when P479 Line18 has an amount and Line19 is zero.
                if (Nzero(P479.Line18) && Zero(P479.Line19))
                {
                    alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_17), "none", "null", 0, ""));
                }
                // This check is skipped while _isMac is set through IsMAC. It uses the
                // two-argument constructor with NetfilePromptInfoId instead of a table and field.
                if (!_isMac && Nzero(userIncome.Line145) && Nzero(userTaxResult.Line479)
                        && (GetString(P479, "Line40MBS").Length == 0))
                {
                    alist.Add(new NetfilePrompt(TaxEngineNLS.ErrorMessage(MSGID.WARNING_18), NetfilePrompt.NetfilePromptInfoId));
                }
            }

            // The list is empty, not null, when no check fires.
            return alist;
        }


        /// <summary>
        ///  Whether the working income tax benefit can be claimed
        /// </summary>
        public virtual Boolean CanClaimWITB
        {
            // The base class always answers false, so the WITB checks in this file never succeed
            // unless a derived processor overrides this property.
            get { return false; }
        }

        /// <summary>
        /// Check if eligible for WITB
        /// </summary>
        /// <returns></returns>
        public bool IsEligibleForWITB()
        {
            // bChecked is true when L391 on this return is not checked. If it is checked and
            // returns are linked, the spouse's L391 decides. For example, both checked gives true.
            bool bChecked = !IsChecked("FS6", "L391");
            if (!bChecked && engMgr.IsLinkedReturns)
            {
                bChecked = engMgr.SpouseEngineMgr.IsChecked("FS6", "L391");
            }
            // Even when the checkbox logic passes, the result is false unless CanClaimWITB is
            // true.
            bool bRetVal = (bChecked && CanClaimWITB);

            return bRetVal;
        }

        /// <summary>
        /// Get the list of all warning messages for file return-to-CAR
        /// </summary>
        /// <returns></returns>
        public StringCollection GetNetfileWarnings()
        {
            // Warnings are appended to whatever collection NetfileWarnings returns, after any
            // entries it already holds.
            StringCollection wmessage = NetfileWarnings;

            // The T691 L95 value is truncated to int before the test. For example, 1.9 becomes 1
            // and adds no warning.
            if ((int)GetValue("T691", "L95") > 1)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.MINIMUM_TAX));
            }
            // The null test on ForeignProperty comes first so that Equals is never called on a
            // null column.
            if (!userIncome.IsForeignPropertyNull()
                    && userIncome.ForeignProperty.Equals("ForeignPropYes"))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.ForeignPropYes));
            }

            // The T4 Line81 and Line29 totals are summed across all T4 rows by GetMultiValue.
            if (Nzero(GetMultiValue("T4", "Line81")) && Zero(GetMultiValue("T4", "Line29")))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.AGENCY_INC_NO_CODE));
            }

            // The spouse UCCB warning is considered only when the user's own UCCB warning was not
            // added.
            if (PromptForUCCB)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.UCCB_NOT_PROVIDED));
            }
            else if (IsMaried && Zero(userInfo.SpouceUCCB) && PromptForSPUCCB)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.SPOUSE_UCCB_NOT_PROVIDED));
            }

            // Any EntryDate of at least four characters adds one partial-income warning per
            // non-zero line. The line number is passed as text into the message.
            if (GetString("UserInfo", "EntryDate").Length >= 4)
            {
                if (Nzero(userIncome.Line113))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "113"));
                }
                if (Nzero(userIncome.Line114))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "114"));
                }
                if (Nzero(userIncome.Line115))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "115"));
                }
                if (Nzero(userIncome.Line119))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "119"));
                }
                if (Nzero(userIncome.Line126))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "126"));
                }
                if (Nzero(userIncome.Line129))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage1(MSGID.NewComerPartialInc, "129"));
                }
            }

            if (IsMaried)
            {
                if (engMgr.IsLinkedReturns)
                {
                    // Net income for this comparison is Line214 minus Line235, computed by Sub.
                    // The spouse's figure is derived the same way from the spouse return.
                    double ThisNetIncome = Sub(userNetIncome.Line214, userNetIncome.Line235);

                    double SpouceCreditDonation = engMgr.GetValue(engMgr.SpouseReturnId, "UserIncome", "Line145");

                    double SpouceNetIncome = Sub(engMgr.GetValue(engMgr.SpouseReturnId, "UserNetIncome", "Line214"),
                            engMgr.GetValue(engMgr.SpouseReturnId, "UserNetIncome", "Line235"));
                    // Spouse side is SpouceNetIncome minus spouse Line145 plus spouse net, and own
                    // side is Line236 minus own Line145 plus own net. The warning fires when this
                    // return claims Line145 with the lower side, or the spouse claims it with the
                    // lower side.
                    if (((Nzero(userIncome.Line145) && userInfo.SpouceNetIncome - SpouceCreditDonation + SpouceNetIncome >
                            userNetIncome.Line236 - userIncome.Line145 + ThisNetIncome))
                          || ((Nzero(SpouceCreditDonation) && userInfo.SpouceNetIncome - SpouceCreditDonation + SpouceNetIncome <
                            userNetIncome.Line236 - userIncome.Line145 + ThisNetIncome)))
                    {
                        wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.F145_NOT_ON_Higher_INC));
                    }

                    // The UCCB test below uses the same two sides, this time subtracting UCCB as
                    // well as Line145.
                    double spouceTotUCCB = userInfo.SpouceUCCB + SpouceCreditDonation;

                    double ThisTotUCCB = userIncome.Line117 + userIncome.Line145;

                    // The warning fires when this return reports Line117 while its side is higher,
                    // or the spouse reports UCCB while the spouse side is higher.
                    if ((Nzero(userIncome.Line117) && userInfo.SpouceNetIncome - spouceTotUCCB + SpouceNetIncome <
                            userNetIncome.Line236 - ThisTotUCCB + ThisNetIncome)
                          || (Nzero(userInfo.SpouceUCCB) && userInfo.SpouceNetIncome - spouceTotUCCB + SpouceNetIncome >
                            userNetIncome.Line236 - ThisTotUCCB + ThisNetIncome))
                    {
                        wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.UCCB_NOT_ON_LOWER_INC));
                    }
                }

                // Add warning if line 364 > 10 and line 236 is well below the spouse net income
                if (userFederalTax.Line364 > 10 && userNetIncome.Line236 < userInfo.SpouceNetIncome - 1000)
                {
                    // For example, Line364 = 50, Line236 = 20000 and spouse net income 25000 give
                    // 20000 < 24000, so the warning is added.
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.SpouseLine236));
                }
            }

            // The Line319 and Line324 warnings are raised only when federal tax at Line420 is
            // zero.
            if (Zero(userNetFederalTax.Line420))
            {
                if (Nzero(userFederalTax.Line319))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.Line319NotNeeded));
                }

                if (Nzero(userFederalTax.Line324))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.Line324NotNeeded));
                }
            }

            if (Nzero(GetValue("UserT4A", "Line20")) && Nzero(GetValue("T2124P1", "L8299", 6)))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_3));
            }

            if (UserAge() < 5)
            {
                // A computed age below five adds AGE_WARNING.
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.AGE_WARNING));
            }

            if (Nzero(GetMultiValue("UserT4F", "Line14")) && Zero(GetMultiValue("UserT4F", "Line16")))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_9));
            }
            if (Nzero(userIncome.Line115) && !IsChecked("T1032", "LSplit") && IsMaried)
            {
                // Raised for a married user with Line115 income when the T1032 LSplit box is
                // unchecked.
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.SavingT1032));
            }
            if (Nzero(userFederalTax.Line330) && IsMaried && Zero(userFederalTax.Line330_TF)
                    && Zero(userFederalTax.Line330_FS))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.SavingMedical));
            }

            if (TaxApplication.ProductVersion == ProductVersionType.EFILE_PLUS
                    && Nzero(userIncome.Line121)
                    && !IsChecked(Netfile, "L121S"))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_5));
            }

            if (NzeroDol(userIncome.Line125))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning125));
            }

            if (NzeroDol(userFederalTax.Line316))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning316));
            }
            else if (NzeroDol(userIncome.Line152))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DisabilityLine152_316));
            }

            // This Schedule 11 row is read at rowId and used only by the T778 check that follows.
            TaxDataRep.UserSchedule11Row us11 = engMgr.DataCache.UserSchedule11.Rows[rowId] as TaxDataRep.UserSchedule11Row;

            // Check T778 and S11
            if (Nzero(GetValue("UserT778", "LineB4")) && Zero(GetValue("UserT778", "LineB8")))
            {
                // The T778 warning needs LineB4 set, LineB8 zero, and a non-zero Schedule 11
                // Line6_1 or Line3_1.
                if (us11.Line6_1 != 0 || us11.Line3_1 != 0)
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T778_S11));
                }
            }

            // Each dependant marked MedClm "Yes", while Line331 is non-zero in dollars, is checked
            // for a minor child or grandchild. Errors in a row are swallowed per dependant.
            for (int i = 0; i < engMgr.DataCache.Dependant.Rows.Count; i++)
            {
                TaxDataRep.DependantRow rowDepend = engMgr.DataCache.Dependant.Rows[i] as TaxDataRep.DependantRow;
                if (rowDepend != null)
                {
                    try
                    {
                        if (!rowDepend.IsMedClmNull() && rowDepend.MedClm.Equals("Yes")
                                && NzeroDol(userFederalTax.Line331))
                        {
                            // dob must be eight characters with the year first, and age is
                            // TAX_YEAR minus that year. A short dob or an unparsable year leaves
                            // dobYear at 0, which counts as under 18.
                            String dob = engMgr.GetString("Dependant", "dob", i);
                            int dobYear = 0;
                            if (dob.Length == 8 && int.TryParse(dob.Substring(0, 4), out dobYear))
                            {
                                dobYear = TaxEngineManager.TAX_YEAR - dobYear;
                            }
                            if (dobYear < 18)
                            {
                                bool founded = false;
                                string relat = engMgr.GetString("Dependant", "relat", i);
                                // The relationship is matched in English and French. Each matching
                                // dependant adds its own warning, so the same message can appear
                                // more than once.
                                switch (relat)
                                {
                                    case "Daughter":
                                    case "Fille":
                                    case "Son":
                                    case "Fils":
                                    case "Granddaughter":
                                    case "Petite-fille":
                                    case "Grandson":
                                    case "Petit-fils":
                                        founded = true;
                                        break;
                                    default:
                                        break;
                                }
                                if (founded)
                                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPEND331LS18));
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The first DependExp row whose exp exceeds 100 times a positive board adds one
            // warning and ends the loop. For example, board 2 and exp 250 give 250 > 200.
            foreach (DataRow row in engMgr.DataCache.DependExp.Rows)
            {
                TaxDataRep.DependExpRow dep = row as TaxDataRep.DependExpRow;
                if (!dep.IsboardNull() && !dep.IsexpNull() && dep.board > 0
                        && dep.exp > 100 * dep.board)
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPENDBORDING_INC));
                    break;
                }
            }


            if (NzeroDol(GetValue("UserT3", "Line42")))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T3Box42));
            }

            if (NzeroDol(userFederalTax.Line318))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.DisabilityClaimWarning318));
            }

            // The split-pension checks run only when LSplit is checked. A zero L6804 always warns,
            // and linked returns must also agree on L6804.
            if (IsChecked("T1032", "LSplit"))
            {
                if (Zero(GetValue("T1032", "L6804")))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6804));
                }
                if (engMgr.IsLinkedReturns)
                {
                    int spId = engMgr.SpouseReturnId;
                    // A spouse id of -1 skips the comparison even in linked mode.
                    if (spId != -1)
                    {
                        double spcsSplit = engMgr.GetValue(spId, "T1032", "L6804");
                        // DblEqual compares the two L6804 amounts, so values it treats as equal
                        // add no warning.
                        if (!DblEqual(spcsSplit, GetValue("T1032", "L6804")))
                        {
                            wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6804LNK));
                        }
                    }
                }
            }

            if (ZeroDol(GetMultiValue("RL1", "LineE"))
                    && NzeroDol(GetMultiValue("RL1", "LineA")) && !ProvSymbol.Equals("QC"))
            {
                // Outside Quebec, RL1 slips with LineA amounts but no LineE amount add ERROR_31_1.
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_31_1));
            }

            if (!ProvSymbol.Equals("QC"))
            {
                // Raised outside QC when L5349 is non-zero but below 1% of L5350. For example,
                // L5350 = 10000 and L5349 = 50 gives 50 < 100.
                if (Nzero(Netfile.L5349) && Netfile.L5349 < Netfile.L5350 * 0.01)
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.F5349_F5350));
                }
            }

            // The T1M values are read from row 0. Line19 must be filled whenever Line8 or Line18
            // is non-zero.
            if (Nzero(GetValue("T1M", "Line8", 0)) || Nzero(GetValue("T1M", "Line18", 0)))
            {
                if (Zero(GetValue("T1M", "Line19", 0)))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T1MNotCompleted));
                }
            }

            // This repeats the IsEligibleForWITB logic, so the SavingS6 warning follows the same
            // own-then-spouse L391 rule.
            bool bCheckedWitb = !IsChecked("FS6", "L391");
            if (!bCheckedWitb && engMgr.IsLinkedReturns)
            {
                bCheckedWitb = engMgr.SpouseEngineMgr.IsChecked("FS6", "L391");
            }
            if (bCheckedWitb && CanClaimWITB)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.SavingS6));
            }

            if (HasSelfEmployment)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_6));
            }

            // OAS amounts at Line18 before age 65 or at Line21 before age 60 add WARNING_7.
            if ((UserAge() < 65 && Nzero(GetMultiValue("UserT4AOAS", "Line18")))
                    || (UserAge() < 60 && Nzero(GetMultiValue("UserT4AOAS", "Line21"))))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_7));
            }

            if (Nzero(userIncome.Line141))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_8));
            }

            // A non-zero Line221 adds WARNING_10 only when L9913 is 0, while WARNING_13 below is
            // added for any non-zero Line221.
            if (Nzero(userNetIncome.Line221) && Netfile.L9913 == 0)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_10));
            }

            if (!IsMaried && Zero(userFederalTax.Line303) && Zero(userFederalTax.Line305))
            {
                // Dependants count only when they have both a dob and a first name. One counted
                // dependant is enough for a single EligDependSaving warning.
                int cn = 0;
                foreach (DataRow drow in engMgr.DataCache.Dependant.Rows)
                {
                    TaxDataRep.DependantRow crow = drow as TaxDataRep.DependantRow;
                    if (drow == null || crow.IsdobNull() || crow.IsfnameNull())
                    {
                        continue;
                    }
                    ++cn;
                }
                if (cn != 0)
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.EligDependSaving));
                }
            }

            // GetMultiValue here sums Line66 over the cached T4 table directly, and the warning
            // needs Schedule 7 Line11 to be zero.
            if (Nzero(GetMultiValue(engMgr.DataCache.T4, "Line66")) && Zero(GetValue("UserSchedule7", "Line11")))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.S7Transfers));
            }

            if (Nzero(userIncome.Line122))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_11));
            }

            if (Nzero(userIncome.Line126))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_12));
            }

            if (Nzero(userNetIncome.Line221))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_13));
            }

            if (Nzero(userNetIncome.Line224) && Zero(GetValue("T691", "L16")))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_14));
            }

            if (Nzero(userNetIncome.Line232))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_15));
            }

            if (!ProvSymbol.Equals("QC"))
            {
                // Raised outside QC when exactly one of PS11 Line20 and Schedule 11 Line24 is
                // non-zero.
                if ((Nzero(GetValue("PS11", "Line20")) && Zero(GetValue("UserSchedule11", "Line24")))
                        || (Zero(GetValue("PS11", "Line20")) && Nzero(GetValue("UserSchedule11", "Line24"))))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_16));
                }
            }

            if (Nzero(userIncome.Line130))
            {
                // With Line130 income, a zero in either T936 Line11 or Line12 adds WARNING_21.
                if (Zero(GetValue("T936", "Line11")) || Zero(GetValue("T936", "Line12")))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_21));
                }
            }

            if (Nzero(userTaxResult.Line459) && IsMaried && !engMgr.IsLinkedReturns)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.FitnessClaimed));
            }

            if (Nzero(userFederalTax.Line370) && IsMaried && !engMgr.IsLinkedReturns)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.ArtsClaimed));
            }

            // In linked mode, a missing spouse confirmation with a non-zero stated spouse net
            // income adds this warning.
            if (engMgr.IsLinkedReturns && engMgr.SpouseEngineMgr.GetString("UserInfo", "Confirmation").Length == 0
                    && !ZeroDol(userInfo.SpouceNetIncome))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.LinkSpouceNetIncomeW));
            }

            // Raised when exactly one of PS11 Line1 and Schedule 11 Line1 is non-zero, and never
            // for QC.
            if ((Nzero(GetValue("PS11", "Line1")) && Zero(GetValue("UserSchedule11", "Line1")))
                    || (Zero(GetValue("PS11", "Line1")) && Nzero(GetValue("UserSchedule11", "Line1"))))
            {
                if (!ProvSymbol.Equals("QC"))
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.TUITION_CARRYFORWARD));
                }
            }

            // L6803 reading as integer 0, a non-zero L6802 and L5522 equal to 1 are all required.
            if (GetInt("T1032", "L6803") == 0 && Nzero(GetValue("T1032", "L6802")) && Netfile.L5522 == 1)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.L6803_6802));
            }

            // Each flag is set if any T4 row matches and yields at most one warning. An exception
            // in a row skips that row's remaining tests.
            DataTable dt4 = engMgr.FindTable("T4");
            bool bNoPP = false;
            bool bNoCPP = false;
            bool bNoEI = false;
            bool bNoProvOK = false;
            if (dt4 != null)
            {
                for (int i = 0; i < dt4.Rows.Count; i++)
                {
                    try
                    {
                        DataRow row = dt4.Rows[i];
                        // Code 11 at Line29 with a zero Line14 sets bNoPP.
                        if (Convert.ToInt32(dt4.Rows[i]["Line29"]) == 11 && Zero((double)dt4.Rows[i]["Line14"]))
                        {
                            bNoPP = true;
                        }
                        double dol = (double)dt4.Rows[i]["Line56"];
                        // A non-zero Line56 on a slip whose Line10 province is not QC sets
                        // bNoProvOK.
                        if (Nzero(dol) && !ProvicialSymbol(dt4.Rows[i]["Line10"].ToString()).Equals("QC"))
                        {
                            bNoProvOK = true;
                        }
                        dol = (double)dt4.Rows[i]["Line26"];
                        // Line26 earnings with the Line28_1 exemption box checked set bNoCPP, and
                        // the Line24 and Line28_2 pair sets bNoEI.
                        if (Nzero(dol) && IsChecked(row, "Line28_1"))
                        {
                            bNoCPP = true;
                        }
                        dol = (double)dt4.Rows[i]["Line24"];
                        if (Nzero(dol) && IsChecked(row, "Line28_2"))
                        {
                            bNoEI = true;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            if (bNoPP)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_22));
            }
            if (bNoProvOK)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T4PROVOK));
            }
            if (bNoCPP)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T4CPPExempt));
            }
            if (bNoEI)
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T4EIExempt));
            }

            if (IsChecked(Netfile, "L488"))
            {
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.L488_CHECKED));
            }

            // Check if YT claimed transit amount is on net tax payable line
            if (userNetFederalTax.Line424_1 - userNetFederalTax.Line428 < 0 && NzeroDol(userFederalTax.Line364_1))
            {
                // Raised when Line424_1 minus Line428 is negative while Line364_1 has a dollar
                // amount.
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.TRANSIT_NOT_NEEDED));
            }

            if (userNetIncome.Line232_2_1 > 200)
            {
                // The threshold is a strict 200, so exactly 200 adds nothing.
                wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.L232ForTaxExcessWarning));
            }

            // The scan counts rows of the table FindTable returns but reads rows from
            // DataCache.T2222Att, starting at index 8. Any exception ends the scan with the result
            // found so far.
            DataTable dtblT2222 = engMgr.FindTable("T2222Att");
            bool isAttended = false;
            // dolT4 sums T4 Line33 and T4A Line116 across all slips.
            double dolT4 = engMgr.GetMultiValue("T4", "Line33") +
                            engMgr.GetMultiValue("UserT4A", "Line116");
            if (dtblT2222 != null)
            {
                try
                {
                    for (int i = 8; i < dtblT2222.Rows.Count; i++)
                    {
                        TaxDataRep.T2222AttRow rowT2222 = engMgr.DataCache.T2222Att.Rows[i] as TaxDataRep.T2222AttRow;
                        if (rowT2222 != null)
                        {
                            if (rowT2222.Col7 > 0 || rowT2222.Col6 > 0)
                            {
                                isAttended = true;
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
                // An attended row with no T4 or T4A amount adds T2222MedTravel. No attended row,
                // with an amount and a positive Line255, adds T2222MedTravel2. A missing table
                // adds neither.
                if (isAttended)
                {
                    if (Zero(dolT4))
                    {
                        wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T2222MedTravel));
                    }
                }
                else if (Nzero(dolT4) && userTaxableIncome.Line255 > 0)
                {
                    wmessage.Add(TaxEngineNLS.ErrorMessage(MSGID.T2222MedTravel2));
                }
            }

            return wmessage;
        }

        /// <summary>
        /// The static flag is shared by every processor instance, and GetNetfilePrompts reads it to
        /// skip the Manitoba WARNING_18 prompt.
        /// </summary>
        public static Boolean IsMAC
        {
            get { return _isMac; }
            set { _isMac = value; }
        }

        /// <summary>
        ///  Get XML Schema object in the current exwcutable assembly
        /// </summary>
        public static XmlSchemaSet TED_XSD
        {
            get
            {
                // Each read builds a new set from ten embedded resources named assemblyName plus
                // ".XML." plus the file name. The null namespace argument makes each schema use
                // its own target namespace.
                Assembly asm = Assembly.GetExecutingAssembly();
                XmlSchemaSet xsdSet = new XmlSchemaSet();

                XmlTextReader xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.efile.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.efilecommon.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.electronicfilingcommon.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.sfd.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.cracommonstructures.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.standarddatatypes.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.t1return.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.taxpayer.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.xml.xsd"));
                xsdSet.Add(null, xtr);
                xtr = new XmlTextReader(asm.GetManifestResourceStream(assemblyName + ".XML.survey.xsd"));
                xsdSet.Add(null, xtr);
                return xsdSet;
            }
        }

        /// <summary>
        /// Interface to generate CARRA XML file.
        /// </summary>
        public void GenXMLRefile(String fileName, NetfileProgress progress)
        {
            // Passing true selects the refile path of the shared GenXMLNetFile overload.
            GenXMLNetFile(fileName, true, progress);
        }

        /// <summary>
        /// Interface to generate CARRA XML file.
        /// </summary>
        public void GenXMLNetFile(String fileName, NetfileProgress progress)
        {
            // Passing false selects the regular filing path of the same overload used by
            // GenXMLRefile.
            GenXMLNetFile(fileName, false, progress);
        }
    }
}
