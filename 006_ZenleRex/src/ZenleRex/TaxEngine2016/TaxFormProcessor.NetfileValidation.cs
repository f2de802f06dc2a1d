/*
 * Runs a long, fixed sequence of consistency checks over one return's data before it is filed
 * electronically. Each failed rule adds a localized message from TaxEngineNLS to one error
 * collection, and that same collection is returned. Most checks read the current return's rows
 * through the shared rowId and helpers such as GetValue, GetMultiValue and GetString. For linked
 * returns, some checks also read the spouse's figures through engMgr. Bankrupt returns stop after
 * the T1032 check. Otherwise the method then gathers the errors already held by the
 * self-employment and rental processors, and ends with the T2017, dividend and T5013 checks.
 */
using System;
using System.Collections.Generic;
using static ZenleRex.TaxEngine.TaxDataRep;
using System.Collections.Specialized;
using System.Data;
using System.Management;

namespace ZenleRex.TaxEngine
{
     public abstract partial class TaxFormProcessor : NetfileEfileHandlerInterface
    {
       /// <summary>
       /// The forQC flag picks which collection receives the messages, NetfileQCErrors or
       /// NetfileErrors, and it also suppresses the residence check on ResSelf. This method only
       /// appends to the chosen collection and never clears it. Whatever it held before the call is
       /// still in the returned collection, ahead of the new messages.
       /// </summary>
       public StringCollection ValidateForNetfile(bool forQC)
        {
            StringCollection netfileErrorList;

            // The branch only picks the target collection; every check after this writes to
            // netfileErrorList, so both modes run the same rules except where forQC is tested
            // again.
            if (!forQC)
                netfileErrorList = NetfileErrors;
            else
                netfileErrorList = NetfileQCErrors;

            // The bankruptcy flag is read once here and tested again near the end for the home
            // buyers', lifelong learning and L488 checks, while other bankruptcy checks read
            // engMgr.IsBankrupt directly.
            bool isBanrkupt = engMgr.IsBankrupt;
            // The date of birth is stored as an eight-character yyyyMMdd string, which is why
            // year, month and day are cut at offsets 0, 4 and 6; any other length skips this
            // check.
            string dob = GetString(userInfo, "DateOfBirth");
            if (dob.Length == 8)
            {
                int iMonth, iDay, iYear;

                iMonth = Convert.ToInt32(dob.Substring(4, 2));
                iDay = Convert.ToInt32(dob.Substring(6, 2));
                iYear = Convert.ToInt32(dob.Substring(0, 4));

                // Rejects impossible calendar dates by comparing the day with DateTime.DaysInMonth
                // for that year and month. For example, "19850231" gives month 2 and day 31, which
                // is more than the 28 days of February 1985, so DOB_NOT_VALID is added.
                if (iMonth < 1 || iMonth > 12 || iDay > DateTime.DaysInMonth(iYear, iMonth))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DOB_NOT_VALID));
            }


            // Married or common-law returns must either mark the spouse as having no income or
            // enter a spouse net income.
            if (IsMaried)
            {
                // ERROR_1 is added only when the SpouseNoInc answer does not start with "Y" and
                // the spouse net income is zero at the same time.
                if (!GetString(userInfo, "SpouseNoInc").StartsWith("Y") && Zero(userInfo.SpouceNetIncome))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_1));
                // The spouse-income match is only enforced when EntryDate holds at least four
                // characters. Once it does, the entered spouse net income must agree with L5263
                // plus L5267 within half a dollar.
                if (GetString("UserInfo", "EntryDate").Length >= 4)
                {
                    // Worked example: with L5263 = 30000 and L5267 = 200, any spouse net income
                    // outside 30199.5 to 30200.5 adds WorldSPIncError.
                    if (userInfo.SpouceNetIncome < userIncome.L5263 + userIncome.L5267 - 0.5 ||
                        userInfo.SpouceNetIncome > userIncome.L5263 + userIncome.L5267 + 0.5)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.WorldSPIncError));

                }
            }
            // Linked returns combine the couple's figures, so these limits apply to the sum of
            // both returns rather than to either one alone.
            if (engMgr.IsLinkedReturns)
            {

                // The spouse's Line369 is read through the spouse's engine manager, and the
                // combined amount may not exceed 5000.
                if (userFederalTax.Line369 + engMgr.SpouseEngineMgr.GetValue("UserFederalTax", "Line369") > 5000)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Line369Error));

                // This check only runs when the spouse return has Line303 or Line326 filled in;
                // the current return must then tick Line24_1 whenever its Schedule 11 Line24 is
                // nonzero.
                if (Nzero(spUserFederalTax.Line303) || Nzero(spUserFederalTax.Line326))
                {
                    if (Nzero(GetValue("UserSchedule11", "Line24")) && !IsChecked(GetString("UserSchedule11", "Line24_1")))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Line303_326S11Tr));

                }


                // The transfer limit is checked when either partner ticks Line318_1.
                if (IsChecked(userFederalTax, "Line318_1") || IsChecked(engMgr.SpouseEngineMgr.DataCache.UserFederalTax, "Line318_1"))
                {
                    // The cap is the sum of both partners' worksheet Line318_9 values, and the
                    // claimed amount is the sum of both Line318 values. For example, caps of 2000
                    // and 1500 give 3500, so claims of 2500 and 1200 (3700) exceed the cap by 200
                    // and add Line318Error with "3500" formatted into the message.
                    double maxTrasferAmt = GetMultiValue(engMgr.DataCache.UserFedWorkSheet, "Line318_9") +
                        engMgr.SpouseEngineMgr.GetMultiValue(engMgr.SpouseEngineMgr.DataCache.UserFedWorkSheet, "Line318_9");
                    double curTrasferAmt = userFederalTax.Line318 + engMgr.SpouseEngineMgr.GetValue("UserFederalTax", "Line318");
                    if (curTrasferAmt - maxTrasferAmt > 0.5 && !Zero(curTrasferAmt))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.Line318Error, string.Format("{0:#.##}", maxTrasferAmt)));

                }


            }

            if (engMgr.IsLinkedReturns)
            {

                // SpouseReturnId is -1 when no spouse return can be addressed, and the refund
                // comparison is skipped in that case.
                int id = engMgr.SpouseReturnId;
                if (id != -1)
                {
                    double spouseRefund = engMgr.GetValue(id, "UserTaxResult", "Line453");
                    // Line453 may be nonzero on only one of the two linked returns; when both the
                    // current return and the spouse return carry a value, Line453LNK is added.
                    if (Nzero(userTaxResult.Line453) && Nzero(spouseRefund))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Line453LNK));


                }
            }
                // These ten placeholder numbers, each a single digit repeated ten times, are
                // rejected as phone numbers even though they parse as digits.
                string[] sPhones = { "0000000000",
                "1111111111",
                "2222222222",
                "3333333333",
                "4444444444",
                "5555555555",
                "6666666666",
                "7777777777",
                "8888888888",
                "9999999999"
            };

            // The array is copied into a StringCollection so its Contains method can test
            // membership directly below.
            StringCollection invNum = new StringCollection();
            invNum.AddRange(sPhones);

            string sHomePhone = GetString(userInfo, "PhoneHome");
            long lPhone = 0;

            // Only ten-character entries are validated; shorter or longer strings pass these two
            // checks untouched. A ten-character value fails if long.TryParse cannot read it or if
            // it is one of the repeated-digit placeholders. The parsed number in lPhone is not
            // used further.
            if (sHomePhone.Length == 10)
                if (!long.TryParse(sHomePhone, out lPhone) || invNum.Contains(sHomePhone))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.HOME_PHONE_ERROR));

            // The same variable and rules are reused for the work number, which gets its own
            // WORK_PHONE_ERROR message.
            sHomePhone = GetString(userInfo, "PhoneWork");
            if (sHomePhone.Length == 10)
                if (!long.TryParse(sHomePhone, out lPhone) || invNum.Contains(sHomePhone))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.WORK_PHONE_ERROR));


            // The address string is assembled only to test whether any usable address part exists.
            // Only its emptiness is checked later, so the order and the lack of separators between
            // the parts do not matter.
            String address = "";
            if (GetString(userInfo, "PoBox").Length != 0)
                address = GetString(userInfo, "PoBox");
            // A street number counts only when a street name is also present. For example, number
            // "12" with an empty street name adds nothing, while a street name with no number is
            // still added through the else branch.
            if (!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length > 0)
            {
                if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length > 0)
                {
                    address += userInfo.StreetNumb;
                    address += userInfo.StreetName;
                }
            }
            else if (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length > 0)
                address += userInfo.StreetName;


            // Care-of and rural route text passes through MakeValidAddress before being appended,
            // so what those parts add depends on what that helper returns.
            if (!userInfo.IsCareOfNull() && userInfo.CareOf.Length != 0)
                address += MakeValidAddress(userInfo.CareOf);
            if (!userInfo.IsRRNull() && userInfo.RR.Length != 0)
                address += MakeValidAddress(userInfo.RR);


            // A street number, street name or city that begins with a period adds
            // ADDRESS_INV_CHAR, whether or not the address is otherwise complete.
            if ((!userInfo.IsStreetNumbNull() && userInfo.StreetNumb.Length > 0 && userInfo.StreetNumb.StartsWith(".")) ||
                (!userInfo.IsStreetNameNull() && userInfo.StreetName.Length > 0 && userInfo.StreetName.StartsWith(".")) ||
                (!userInfo.IsCityNull() && userInfo.City.Length > 0 && userInfo.City.StartsWith(".")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_INV_CHAR));


            // ADDRESS_INVALID is added when none of the PO box, street, care-of or rural route
            // parts contributed any text.
            if (string.IsNullOrEmpty(address))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_INVALID));


            if (string.IsNullOrEmpty(userInfo.City))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_CITY_ERROR));

            // The format check runs first: empty, not exactly six characters, or rejected by
            // ValidPostalCode. The else-if means ValidPCForProv only compares the code with the
            // province when the format is acceptable, so at most one postal-code message is added.
            if (string.IsNullOrEmpty(userInfo.PostalCode) || userInfo.PostalCode.Length != 6 || !ValidPostalCode(userInfo.PostalCode))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ADDRESS_CP_ERROR));
            else if (!ValidPCForProv(userInfo.ProvTerr, userInfo.PostalCode))           
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.InvalidPCForProv)); 


            // Line103 alone and Line103 plus Line102 are each compared with Line101; a large
            // Line103 can add both messages.
            if (userIncome.Line103 > userIncome.Line101)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE103_101));
            if (userIncome.Line103 + userIncome.Line102 > userIncome.Line101)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE103_102_101));
            // When Line185 is nonzero, three rules apply. Line117 must truncate to zero, Line185
            // may not exceed Line117_1 (both truncated), and marital status codes "1" and "2" are
            // not allowed.
            if (Nzero(userIncome.Line185))
            {
                if ((int)userIncome.Line117 != 0)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_2));
                if ((int)userIncome.Line185 > (int)userIncome.Line117_1)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_3));
                if (userInfo.MaritalStatus.Equals("1") || userInfo.MaritalStatus.Equals("2"))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LINE185_4));
            }

            // F232Error is added once if any of the listed Line232 sub-amounts is negative.
            if (userNetIncome.Line232_3 < 0 || userNetIncome.Line232_2_1 < 0 || userNetIncome.Line232_2_1_2 < 0 || userNetIncome.Line232_7 < 0 || userNetIncome.Line232_5 < 0 ||
                userNetIncome.Line232_1 < 0 || userNetIncome.Line232_2 < 0 || userNetIncome.Line232_4 < 0 || userNetIncome.Line232_3 < 0 || userNetIncome.Line232_8 < 0
                || userNetIncome.Line232_9 < 0 || userNetIncome.Line232_10 < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F232Error));


            // The dependant income check runs when Line305 or PWS Line5816_3 is nonzero by the
            // dollar test. It looks up the dependant named by L305FN and L305LN on the FS5 row.
            if (NzeroDol(userFederalTax.Line305) || NzeroDol(PWS.Line5816_3))
            {
                FS5Row row = engMgr.DataCache.FS5.Rows[rowId] as FS5Row;
                // Both the first and last name must be present, because FindT778Index matches on
                // the pair.
                if (!row.IsL305FNNull() && !row.IsL305LNNull() && row.L305FN.Length != 0 && row.L305LN.Length != 0)
                {
                    // FindT778Index returns a 1-based position, so index - 1 is used as the row of
                    // the Dependant table for both the income and the IncNil lookups.
                    int index = FindT778Index(row.L305FN, row.L305LN);
                    double line27inc = GetValue("Dependant", "inc", index - 1);
                    // Income between -0.001 and 0.01 counts as nil. In that case the dependant's
                    // IncNil flag must start with "Y"; otherwise DEPEND_INC_NIL is added.
                    if (line27inc < 0.01 && line27inc > -0.001 && !GetString("Dependant", "IncNil", index - 1).StartsWith("Y"))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DEPEND_INC_NIL));

                }
            }

            // Direct deposit is not allowed on a bankrupt return, and the deceased block below
            // applies the same rule to deceased returns.
            if (engMgr.IsBankrupt && HasDirectDeposit())
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.BankrupNoDD));


            if (engMgr.IsDeceased)
            {
                if (HasDirectDeposit())
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DeceasedNoDD));

                // When a deceased return shows a Line453 amount, the date of death is parsed as
                // yyyyMMdd, like the date of birth.
                if (!Zero(userTaxResult.Line453))
                {
                    dob = userInfo.DateOfDeath;
                    int iMonth, iDay;
                    iMonth = Convert.ToInt32(dob.Substring(4, 2));
                    iDay = Convert.ToInt32(dob.Substring(6, 2));

                    // Only a date of death on June 30 or in a later month passes. For example,
                    // "20160615" gives month 6 and day 15, which adds DeceasedNo453, while month 7
                    // with any day passes.
                    if (iMonth < 6 || (iMonth == 6 && iDay != 30))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DeceasedNo453));
                }
            }



            // RC269 figures are read from the current return's row at rowId.
            RC269Row rc269 = engMgr.DataCache.RC269.Rows[rowId] as RC269Row;

            // L5118 and L5119 must be both zero or both nonzero, and L5119 may not exceed L5118.
            // For example, L5118 = 500 with L5119 = 600 adds RC269_L5118_L5119.
            if ((ZeroDol(rc269.L5118) && !ZeroDol(rc269.L5119)) ||
                (!ZeroDol(rc269.L5118) && ZeroDol(rc269.L5119)) ||
                rc269.L5119 > rc269.L5118)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC269_L5118_L5119));

            // When L5122 is zero, L5119 may not exceed L5120 and L5121 must also be zero.
            if (ZeroDol(rc269.L5122))
            {
                if ((rc269.L5119 > rc269.L5120) || !ZeroDol(rc269.L5121))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC269_L5122_Zero));

            }


            // L5122 and L5123 each need a companion amount in L5119 or L5121, and the message
            // names the offending line.
            if (!ZeroDol(rc269.L5122) && ZeroDol(rc269.L5119) && ZeroDol(rc269.L5121))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.RC269_L5122_L5123_NotZero, "5122"));

            if (!ZeroDol(rc269.L5123) && ZeroDol(rc269.L5119) && ZeroDol(rc269.L5121))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.RC269_L5122_L5123_NotZero, "5123"));

            RC268Row rc268 = engMgr.DataCache.RC268.Rows[rowId] as RC268Row;

            // On RC268 a nonzero L5123 requires L5125. On RC267, L5124 and L5122 must be present
            // together, and L5123 requires L5124.
            if (!ZeroDol(rc268.L5123) && ZeroDol(rc268.L5125))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC268_L5123_5125));

            RC267Row rc267 = engMgr.DataCache.RC267.Rows[rowId] as RC267Row;

            if ((!ZeroDol(rc267.L5124) && ZeroDol(rc267.L5122)) ||
                (ZeroDol(rc267.L5124) && !ZeroDol(rc267.L5122)))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_L5124_5122));
            if (!ZeroDol(rc267.L5123) && ZeroDol(rc267.L5124))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC267_L5123_5124));


            FS13Row fs13 = engMgr.DataCache.FS13.Rows[rowId] as FS13Row;

            // FS13 L5493 is capped by Line101, and L5494 is capped by Netfile L5363.
            if (fs13.L5493 > userIncome.Line101)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line101));
            if (fs13.L5494 > Netfile.L5363)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line5363));

            double line5355 = 0;
            line5355 += userIncome.Line122;
            line5355 += userIncome.Line135N;
            line5355 += userIncome.Line137N;
            line5355 += userIncome.Line139N;
            line5355 += userIncome.Line141N;
            line5355 += userIncome.Line143N;

            // The error also requires L5478 to be 1 or less. A larger L5478 suppresses
            // FS13_Line5355 even when there is no self-employment income.
            if (Nzero(fs13.Line1_2) && Zero(line5355) && fs13.L5478 <= 1)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS13_Line5355));


            //Validation T2209

            // Net: Not a business
            T2209Row fs2209 = engMgr.DataCache.T2209.Rows[rowId] as T2209Row;
            // noTSInd starts true for each block and becomes false when a T2209 mismatch is
            // reported, so the later totals comparison only runs when no mismatch was found in
            // that block.
            bool noTSInd = true;
            string NonBusinessString = "non business";
            // The text that describes the income kind is chosen from the form language and is
            // inserted into every message of this part.
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                NonBusinessString = "non tiré d'une entreprise";

            // For each of the three country slots, a nonzero foreign tax (ForTcn) with zero
            // foreign income (ForIcn) adds ForeignTaxNoInc. One message covers all three slots.
            if ((Nzero(fs2209.ForTcn1) && Zero(fs2209.ForIcn1)) || (Nzero(fs2209.ForTcn2) && Zero(fs2209.ForIcn2)) || (Nzero(fs2209.ForTcn3) && Zero(fs2209.ForIcn3)))
            {
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, "T2209", NonBusinessString));
                noTSInd = false;
            }

            // 3 Income without tax
            if ((Zero(fs2209.ForTcn1) && Nzero(fs2209.ForIcn1)) || (Zero(fs2209.ForTcn2) && Nzero(fs2209.ForIcn2)) || (Zero(fs2209.ForTcn3) && Nzero(fs2209.ForIcn3)))
            {
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignIncNoTax,"T2209",NonBusinessString));
                noTSInd = false;
            }

            // T2209_TslipInError holds slip names that are already in error, and a non-empty value
            // adds ForeignTaxNoInc naming those slips.
            if (T2209_TslipInError.Length != 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, T2209_TslipInError,NonBusinessString));

            // 4 Tax without country
            string TSList = "";
            // GetCountryError is run over T3, T5, T4PS and T5013 with each slip's amount and
            // country columns. Its non-empty results are concatenated into TSList, so a single
            // ForeignTslipTaxNoCountry2 message lists every slip that has tax but no country.
            string tmpTSList = GetCountryError(engMgr.DataCache.UserT3, "Line25", "Line34", "T3");

            if (tmpTSList.Length > 0)
                TSList += tmpTSList;
            tmpTSList = GetCountryError(engMgr.DataCache.UserT3, "Line25_1", "Line34", "T3");

            if (tmpTSList.Length > 0)
                TSList += tmpTSList;
            tmpTSList = GetCountryError(engMgr.DataCache.T5, "Line15", "Line16", "T5");

            if (tmpTSList.Length > 0)
                TSList += tmpTSList;
            tmpTSList = GetCountryError(engMgr.DataCache.UserT4PS, "Line37", "Line39", "T4PS");

            if (tmpTSList.Length > 0)
                TSList += tmpTSList;
            tmpTSList = GetCountryError(engMgr.DataCache.T5013, "Line55", "Line81", "T5013");

            if (tmpTSList.Length > 0)
                TSList += tmpTSList;
            if (TSList.Length > 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTslipTaxNoCountry2, NonBusinessString, TSList));


            //Business
            noTSInd = true;
            // The business block repeats the non-business rules on the ForB columns, with the
            // description text switched to business.
            NonBusinessString = "business";
            if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                NonBusinessString = "tiré d'une entreprise";

            if ((Nzero(fs2209.ForBTcn1) && Zero(fs2209.ForBIcn1)) || (Nzero(fs2209.ForBTcn2) && Zero(fs2209.ForBIcn2)) ||
                (Nzero(fs2209.ForBTcn3) && Zero(fs2209.ForBIcn3)))
            {
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, "T2209", NonBusinessString));
                noTSInd = false;
            }
            if ((Zero(fs2209.ForBTcn1) && Nzero(fs2209.ForBIcn1)) || (Zero(fs2209.ForBTcn2) && Nzero(fs2209.ForBIcn2)) ||
                (Zero(fs2209.ForBTcn3) && Nzero(fs2209.ForBIcn3)))
            {
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignIncNoTax,"T2209",NonBusinessString));
                noTSInd = false;
            }


            if (T2209_TslipInError.Length != 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.ForeignTaxNoInc, T2209_TslipInError, NonBusinessString));


            // F5022Total sums the business income columns ending in N over the three slots, and
            // F5023Total sums the business tax columns in the same way.
            double F5022Total = (fs2209.ForBIcn1N + fs2209.ForBIcn2N + fs2209.ForBIcn3N);
            double F5023Total = (fs2209.ForBTcn1N + fs2209.ForBTcn2N + fs2209.ForBTcn3N);

            if (noTSInd)
            {
                // The && binds before the ||, so this reads as (income total differs from Line5_1
                // and Line5_2 differs from Line5_1) or (tax total differs from Line4). The message
                // is added only when Line5_1 also truncates to a nonzero integer.
                if (!DblEqual(F5022Total, fs2209.Line5_1) && !DblEqual(fs2209.Line5_2, fs2209.Line5_1) ||
                    !DblEqual(F5023Total, fs2209.Line4)
                    )
                    if ((int)fs2209.Line5_1 !=0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.ForeignTslipTaxNoCountry, NonBusinessString));

            }


            // Netfile L5522 and L5529 may not both equal 1.
            if (Netfile.L5522 == 1 && Netfile.L5529 == 1)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F5529_F5522));

            // The product version gates the alternative payment and AAA rules, which are not
            // checked for the Standard version.
            if (TaxApplication.ProductVersion != ProductVersionType.Standard)
            {
                bool altPayMet = Nzero(GetValue("RC71", "L6507"));
                string sAAAtype = GetString("EfileInfo", "AAA");

         

                // A two-character AAA type other than "00" is not allowed on a bankrupt or
                // deceased return.
                if (sAAAtype.Length == 2 && !sAAAtype.Equals("00"))
                {
                    if (engMgr.IsBankrupt)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.AltBankrupt));
                    if (engMgr.IsDeceased)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.AltDead));
                }
                // When RC71 L6507 is nonzero, EfileSettings must exist with an eight-character
                // DiscounterNumber. The signing date must also be filled as a four-character year
                // and two-character month and day.
                if (altPayMet)
                {
                    if (TaxApplication.EfileSettings == null || TaxApplication.EfileSettings.DiscounterNumber.Length != 8)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DiscountNumbEmpty));
                    if (GetString("RC71", "L6509Y").Length != 4 || GetString("RC71", "L6509M").Length != 2 ||
                        GetString("RC71", "L6509D").Length != 2)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.DiscountSignDt));
               
                }

            }

            // The per-dependant limits are built from the shared Dependant table and then compared
            // with the couple's combined claims.
            if (engMgr.IsLinkedReturns)
            {
                double maxLine365 = 0;
                double maxLine370 = 0;
                double maxTuitionTransferAmount = 0;
                double maxTuitionTransferAmount_p = 0;


                foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
                {
                    DependantRow dependant = row as DependantRow;
                    // The age is the tax year minus the birth year from the yyyyMMdd date of
                    // birth, and dependants without a full eight-character date add nothing. Code
                    // "2" in infirm at age 18 or under adds 1500 and 1000. Otherwise, age 16 or
                    // under adds 1000 and 500.
                    if (!dependant.IsdobNull() && dependant.dob.Length == 8)
                    {
                        int dobYear = Convert.ToInt32(dependant.dob.Substring(0, 4));
                        if (!dependant.IsinfirmNull() && dependant.infirm.Equals("2") &&
                            TaxEngineManager.TAX_YEAR - dobYear <= 18)
                        {
                            // Worked example: one infirm dependant aged 10 and another aged 5 give
                            // maxLine365 = 2500 and maxLine370 = 1500.
                            maxLine365 += 1500;
                            maxLine370 += 1000;

                        }
                        else if (TaxEngineManager.TAX_YEAR - dobYear <= 16)
                        {
                            maxLine365 += 1000;
                            maxLine370 += 500;
                        }
                    }

                    // Tuition transfer amounts are summed here across all dependants, skipping
                    // null values.
                    if (!dependant.IsTuiTrNull())
                        maxTuitionTransferAmount += dependant.TuiTr;

                    if (!dependant.IsTuiTr_pNull())
                        maxTuitionTransferAmount_p += dependant.TuiTr_p;


                }

                // The spouse's UserTaxResult Line458 plus the current return's Line458 is compared
                // with maxLine365. Line370 is compared with maxLine370 in the same way.
                if (engMgr.GetValue(engMgr.SpouseReturnId, "UserTaxResult", "Line458") + userTaxResult.Line458 > maxLine365)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LNK_L365));


                if (engMgr.GetValue(engMgr.SpouseReturnId, "UserFederalTax", "Line370") + userFederalTax.Line370 > maxLine370)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LNK_L370));



            }

            // A return filed with the Netfile product version may not carry direct deposit
            // details.
            if (TaxApplication.IsProductVersionNetfile)
            {
                if (HasDirectDeposit())
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.haveDirectDeposit));
            }


            // The language must be exactly "English" or "Francais", and the foreign property
            // answer must be exactly "ForeignPropYes" or "ForeignPropNo". Null values fail both
            // checks.
            if (userInfo.IsLanguageNull() || (!userInfo.Language.Equals("English") && !userInfo.Language.Equals("Francais")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Language_missing));

            if (userIncome.IsForeignPropertyNull() || (!userIncome.ForeignProperty.Equals("ForeignPropYes") 
                && !userIncome.ForeignProperty.Equals("ForeignPropNo")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ForeignProprerty_missing));
            

            // The null and length tests come first so Convert.ToInt32 only sees a four-character
            // year. AGE_ERROR is added for a birth year after the tax year or an age over 120 from
            // UserAge.
            if (userInfo.IsDateOfBirthNull() || userInfo.DateOfBirth.Length < 4 || Convert.ToInt32(userInfo.DateOfBirth.Substring(0, 4)) > TaxEngineManager.TAX_YEAR || UserAge() > 120)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.AGE_ERROR));

            // Ticking L488 requires a nonzero Line484.
            if (IsChecked(Netfile, "L488") && Zero(userTaxResult.Line484))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_3));


            if (DblGreater(userIncome.Line102, userIncome.Line101))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_4));


            // A marital status change answered "Yes" must be matched by "Yes" in Netfile L5529_1
            // or L5522_1. The FS5 mstatus check further down applies the same rule.
            if (GetString("UserInfo", "MaritStChg").Equals("Yes"))
            {
                if (!GetString(Netfile, "L5529_1").Equals("Yes") && !GetString(Netfile, "L5522_1").Equals("Yes"))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_5));
            }


            // FS5 L5109 and L5110 may not both be nonzero.
            if (NzeroDol(GetValue("FS5", "L5109")) && NzeroDol(GetValue("FS5", "L5110")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5109_5110));

            // A nonzero FS8 L372 requires both a Line114 amount and a nonzero Netfile L5540.
            if (GetInt("FS8", "L372") != 0)
            {
                if (ZeroDol(userIncome.Line114) || Netfile.L5540 == 0)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L372_NoPension));
            }

            // This block applies only when UserAge returns 65 to 69.
            int userAge = UserAge();

            if (userAge >= 65 && userAge < 70)
            {
                bool hasSelfEmployment = HasSelfEmployment;
                FS8Row fs8 = engMgr.DataCache.FS8.Rows[rowId] as FS8Row;

                // Each year defaults to the tax year when the date is absent, and becomes 0 when
                // an eight-character date has a non-numeric year. In both cases the prior-year
                // flags below stay false, because they require a year before the tax year.
                int ctp30rev1 = TaxEngineManager.TAX_YEAR;
                int ctp30rev2 = TaxEngineManager.TAX_YEAR;

                if (!fs8.IsCPT30dt1Null() && fs8.CPT30dt1.Length == 8 &&
                    !int.TryParse(fs8.CPT30dt1.Substring(0, 4), out ctp30rev1))
                    ctp30rev1 = 0;

                if (!fs8.IsCPT30dt2Null() && fs8.CPT30dt2.Length == 8 &&
                    !int.TryParse(fs8.CPT30dt2.Substring(0, 4), out ctp30rev2))
                    ctp30rev2 = 0;

                // The current-year flags are true when the yyyyMMdd date's year text equals
                // TAX_YEARST.
                bool carefPPlan1YearRevoc = !fs8.IsCPT30dt1Null() && fs8.CPT30dt1.Length == 8 && fs8.CPT30dt1.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST);
                bool carefPPlan2YearRevoc = !fs8.IsCPT30dt2Null() && fs8.CPT30dt2.Length == 8 && fs8.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST);


                // The prior-year flags need a year from 2012 (first date) or 2013 (second date) up
                // to the year before the tax year. For example, "20140301" in CPT30dt1 gives 2014,
                // which counts as prior for any tax year after 2014.
                bool priorCarefPPlan1YearRevoc = !fs8.IsCPT30dt1Null() && fs8.CPT30dt1.Length == 8 && (ctp30rev1 >= 2012 && ctp30rev1 < TaxEngineManager.TAX_YEAR);
                bool priorCarefPPlan2YearRevoc = !fs8.IsCPT30dt2Null() && fs8.CPT30dt2.Length == 8 && (ctp30rev2 >= 2013 && ctp30rev2 < TaxEngineManager.TAX_YEAR);


                // CPT30ElecRevoke is added when both dates fall in the current year, and
                // CPT30PriorElecRevoke when both fall in earlier years.
                if (carefPPlan1YearRevoc && carefPPlan2YearRevoc)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30ElecRevoke));
                if (priorCarefPPlan1YearRevoc && priorCarefPPlan2YearRevoc)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30PriorElecRevoke));

                // The remaining FS8 rules do not apply to QC returns.
                if (!ProvSymbol.Equals("QC"))
                {
                    // L372 and L374 each need self-employment, may not both be nonzero, and may
                    // not exceed 12. An earlier first date with no current second date also rules
                    // out L374.
                    int L372 = GetInt("FS8", "L372");
                    if (!hasSelfEmployment && L372 != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L372NoSelfEmplNoEmpl));
                    int L374 = GetInt("FS8", "L374");
                    if (!hasSelfEmployment && L374 != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L374NoSelfEmplNoEmpl));

                    if (priorCarefPPlan1YearRevoc && !carefPPlan2YearRevoc && L374 != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L374WithElecNoRevoc));

                    if (L374 != 0 && L372 != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L372And374));

                    if (fs8.L372 > 12)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.L372L374GT12, "372"));

                    if (fs8.L374 > 12)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.L372L374GT12, "374"));


                    // When Netfile L5030 equals 5, a current-year first date, or a current-year
                    // second date with zero L5034, adds CPT30ElecRevokeL5030.
                    if (Netfile.L5030 == 5)
                    {
                        if (carefPPlan1YearRevoc || (carefPPlan2YearRevoc && Zero(Netfile.L5034)))
                            netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30ElecRevokeL5030));
                    }

                    // A second date from any year other than the tax year adds
                    // CPT30InvalidRevocation.
                    if ((!fs8.IsCPT30dt2Null() && fs8.CPT30dt2.Length == 8 && !fs8.CPT30dt2.Substring(0, 4).Equals(TaxEngineManager.TAX_YEARST)))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.CPT30InvalidRevocation));

                    // The single | evaluates both operands, so the Pr_el tick or an earlier first
                    // date forbids L372. When neither applies, L374 is forbidden instead.
                    if (IsChecked("FS8", "Pr_el") | priorCarefPPlan1YearRevoc)
                    {
                        if (GetInt("FS8", "L372") != 0)
                            netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L372_AndPrevElec));
                    }
                    else if (GetInt("FS8", "L374") != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L374_NoPrevElec));


                    if (IsChecked("FS8", "Pr_el") && IsChecked("FS8", "Pr_rv"))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.PrevElecAndPrevRevoc));


                    // Because && binds tighter than |, this reads as L374 nonzero and (Pr_rv
                    // ticked or an earlier second date).
                    if ((GetInt("FS8", "L374") != 0) && IsChecked("FS8", "Pr_rv") | priorCarefPPlan2YearRevoc)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L374_WithPrevRevoc));

                    // Without a current-year first date, a nonzero L372 is reported when any T4
                    // has box 14 or box 26 and its province is missing or not QC.
                    if (!carefPPlan1YearRevoc && L372 != 0)
                    {
                        bool bElecOut = false;
                        DataTable dt2 = engMgr.FindTable("T4");
                        if (dt2 != null)
                        {
                            // An exception while reading a row is caught and that row is skipped,
                            // so the scan continues with the next T4.
                            for (int jj = 0; jj < dt2.Rows.Count; jj++)
                            {
                                try
                                {
                                    T4Row T4 = dt2.Rows[jj] as T4Row;
                                    if (T4 != null)
                                    {
                                        if ((!T4.IsLine14Null() && Nzero(T4.Line14)) || (!T4.IsLine26Null() && Nzero(T4.Line26)))
                                        {
                                            if (T4.IsLine10Null() || !ProvicialSymbol(T4.Line10).Equals("QC"))
                                                bElecOut = true;
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                        if (bElecOut)
                            netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L372NoElection));
                    }
                }

            }

            // A non-empty FS5 mstatus has the same requirement: "Yes" in Netfile L5529_1 or
            // L5522_1.
            if (!GetString("FS5", "mstatus").Equals(""))
            {
                if (!GetString(Netfile, "L5529_1").Equals("Yes") && !GetString(Netfile, "L5522_1").Equals("Yes"))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_6));
            }

            // A nonzero T4A Line20 requires a nonzero T2124P1 L8299, which is read with the extra
            // argument 6.
            if (Nzero(GetValue("UserT4A", "Line20")) && Zero(GetValue("T2124P1", "L8299", 6)))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_7));

            // Line352 may not exceed 22.
            if (userFederalTax.Line352 > 22)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F366_F352));


            // T5013 Line24 needs a Line122 or L126N amount to go with it.
            if (Nzero(GetMultiValue("T5013", "Line24")) && Zero(userIncome.Line122) && Zero(userIncome.L126N))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F5354_F122_F126));


            // The F5013L24 message is reused for each slip, with the box number and the slip name
            // filled in.
            if (GetMultiValue("T5013", "Line24") < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "24", "T5013"));
            if (GetMultiValue("UserT5007", "Line11") < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "11", "T5007"));
            if (GetMultiValue("UserT4AOAS", "Line21") < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "21", "T4A(OAS)"));
            if (GetMultiValue("UserT3", "Line21") < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.F5013L24, "21", "T3"));

            // Line104 and Line130 on page 2 may not be negative.
            if (userIncome.Line104 < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.NegativeAmountLine, "104", "T1 Page 2"));
            if (userIncome.Line130 < 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage2(MSGID.NegativeAmountLine, "130", "T1 Page 2"));

            // Each row of GetFedNetFileTable names a field to check for a negative value. Rows
            // with an empty Col are skipped. IsMultiple "true" sums the column over all rows of
            // the table, and any other value reads a single value.
            foreach (DataRow row in GetFedNetFileTable().Rows)
            {
                if (row["Col"].ToString().Length != 0)
                {
                    double val;

                    switch (row["Type"].ToString())
                    {
                        // In the "$" case the rounded value must also truncate to a nonzero
                        // integer. For example, -0.75 truncates to 0 and is not reported here.
                        case "$":
                            if (row["IsMultiple"].Equals("true"))
                                val = GetMultiValue(row["Table"].ToString(), row["Col"].ToString());
                            else
                                val = GetValue(row["Table"].ToString(), row["Col"].ToString());
                            val = Math.Round(val, 2);
                            if ((int)val != 0 && (val < 0) && !CanBeNegative(row["Field"].ToString()))
                            {
                                netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.NegativeAmountLine2, row["Field"].ToString()));
                            }
                            break;
                        // In the "$/c" case the nonzero test is Nzero, so amounts under a dollar
                        // can still be reported. CanBeNegative exempts the listed fields in both
                        // cases.
                        case "$/c":
                            if (row["IsMultiple"].Equals("true"))
                                val = GetMultiValue(row["Table"].ToString(), row["Col"].ToString());
                            else
                                val = GetValue(row["Table"].ToString(), row["Col"].ToString());
                            val = Math.Round(val, 2);
                            if (Nzero(val))
                                if ((val < 0) && !CanBeNegative(row["Field"].ToString()))
                                {
                                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.NegativeAmountLine2, row["Field"].ToString()));
                                }
                            break;
                    }
                }
            }


            // Bankrupt returns may not carry home buyers' (Line129_2) or lifelong learning
            // (Line129_3) amounts, and may not tick L488.
            if (isBanrkupt)
            {
                if (Nzero(userIncome.Line129_2))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_HBP));
                if (Nzero(userIncome.Line129_3))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_LPP));
                if (IsChecked(Netfile, "L488"))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.BankRupt_L488));
            }


            // A nonzero Netfile L5507 requires HasSelfEmployment.
            if (Nzero(Netfile.L5507) && !HasSelfEmployment)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5507NoSelfEmployment));

            // Deceased returns are exempt unless Line127 is negative while Line253 is positive.
            // For example, Line127 = -100 and Line253 = 50 is reported even for a deceased
            // taxpayer.
            if (DblGreater(userTaxableIncome.Line253, userIncome.Line127))
            {
                 if (!engMgr.IsDeceased || (userIncome.Line127 < 0 && userTaxableIncome.Line253 > 0))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage3(MSGID.Line127_253, "T1 Page3", "253", "127"));
            }

            // Line116 or Line210 requires a spouse SIN that is neither null nor zero.
            if ((Nzero(userIncome.Line116) || Nzero(userNetIncome.Line210)) &&
                (userInfo.IsSpouseSINNull() || userInfo.SpouseSIN == 0))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032SpouceSinMissing));

            // When LSplit is ticked, a zero L_CC adds T1032NoPensionToSplit. Otherwise L6804 may
            // not equal L6802 plus L6806, compared as truncated integers.
            if (IsChecked("T1032", "LSplit"))
            {
                if (Zero(GetValue("T1032", "L_CC")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032NoPensionToSplit));

                else if ((int)GetValue("T1032", "L6804") != 0 && (int)GetValue("T1032", "L6804") == (int)(GetValue("T1032", "L6802") +
                    GetValue("T1032", "L6806")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6802L6804));

                // This runs whether or not the L_CC test passed. Without LSp ticked and with L6802
                // at zero, L6806 may not exceed Line130.
                if (!IsChecked("T1032", "LSp") && (int)GetValue("T1032", "L6802") == 0 && (int)GetValue("T1032", "L6806") > userIncome.Line130)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1032L6806L130));
            }



            if (Nzero(Netfile.L5345) && Zero(GetValue("UserT1Line104", "Line05")) && Zero(userIncome.Line130) &&
                userIncome.Line135 <= 0 && userIncome.Line137 <= 0 && userIncome.Line139 <= 0 && userIncome.Line141 <= 0 && userIncome.Line141 <= 0 &&
                Zero(userTaxResult.Line437))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_8));

            // This residence check is skipped in QC mode. Otherwise, a non-empty ResSelf must
            // equal ResDec31.
            if (!forQC && !GetString(userInfo, "ResSelf").Equals("") && !GetString(userInfo, "ResSelf").Equals(userInfo.ResDec31))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_9));


            // Each of the two pairs of T4A(P) boxes must come together. Line23 needs Line14, and
            // Line21 needs Line16.
            if (Zero(GetMultiValue("UserT4AP", "Line14")) && Nzero(GetMultiValue("UserT4AP", "Line23")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_10_16));
            if (Zero(GetMultiValue("UserT4AP", "Line16")) && Nzero(GetMultiValue("UserT4AP", "Line21")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_10_14));

            // B21 valid value check
            DataTable dataTable = engMgr.FindTable("UserT4AP");
            // Line21 and Line23 are summed as integers over all T4A(P) rows, and a total above 12
            // adds T4AP_B21GT12. For example, rows holding 6 and 7 give 13. A row whose value
            // cannot be converted stops adding at that point, but any earlier column of that row
            // is still counted.
            if (dataTable != null)
            {
                int total = 0;
                for (int jj = 0; jj < dataTable.Rows.Count; jj++)
                {
                    try
                    {
                        if (!dataTable.Rows[jj].IsNull(dataTable.Columns["Line21"]))
                            total += Convert.ToInt32(dataTable.Rows[jj]["Line21"]);
                        if (!dataTable.Rows[jj].IsNull(dataTable.Columns["Line23"]))
                            total += Convert.ToInt32(dataTable.Rows[jj]["Line23"]);
                    }
                    catch (Exception)
                    {
                    }
                }
                if (total > 12)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4AP_B21GT12));


            }



            // Only the first named dependant without an eight-character date of birth is reported,
            // and the break ends the scan there.
            foreach (DataRow row in engMgr.DataCache.Dependant.Rows)
            {
                DependantRow dependant = row as DependantRow;

                if (!dependant.IsfnameNull() && dependant.fname.Trim().Length != 0 && (dependant.IsdobNull() ||
                    dependant.dob.Length != 8))
                {
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.DEP_DOB_NOT, dependant.fname));
                    break;
                }
            }


            // p1 is read here and compared with the box total p2 further down.
            double p1 = GetMultiValue("UserT4AP", "Line20");

            // Line152 requires Line114 and T4A(P) Line21, and T4A(P) Line14 requires Line114 and
            // Line23.
            if (Nzero(userIncome.Line152) && Zero(userIncome.Line114))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_11));


            if (Nzero(GetMultiValue("UserT4AP", "Line14")) && Zero(userIncome.Line114))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_12));


            if (Zero(GetMultiValue("UserT4AP", "Line21")) && Nzero(userIncome.Line152))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_13_B16));


            if (Zero(GetMultiValue("UserT4AP", "Line23")) && Nzero(GetMultiValue("UserT4AP", "Line14")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_13_B14));


            double t4eTotalInc = GetMultiValue("UserT4E", "Line15") + GetMultiValue("UserT4E", "Line17") + GetMultiValue("UserT4E", "Line33");
            if (DblLess(GetMultiValue("UserT4E", "Line14"), t4eTotalInc))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4EB14_INVALID));



            double p2 = GetMultiValue("UserT4AP", "Line14") + GetMultiValue("UserT4AP", "Line15") + GetMultiValue("UserT4AP", "Line16") +
                GetMultiValue("UserT4AP", "Line17") + GetMultiValue("UserT4AP", "Line18") + GetMultiValue("UserT4AP", "Line19");

            if ((int)p1 > (int)p2 || (Zero(p2) && Nzero(p1)))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_14));


            // Line121 truncated may not be below the truncated sum of Netfile L9909 to L9912.
            if ((int)userIncome.Line121 < (int)(Netfile.L9909 + Netfile.L9910 + Netfile.L9912 + Netfile.L9911))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_15));


            // Each T936 line is checked against the return lines that could produce it, using the
            // dollar-level zero tests.
            if (NzeroDol(GetValue("T936", "Line6")) && ZeroDol(userNetIncome.Line232) && ZeroDol(userIncome.Line141) && ZeroDol(userIncome.Line143))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_16));


            if (NzeroDol(GetValue("T936", "Line11")) && ZeroDol(userIncome.Line114) && ZeroDol(userIncome.Line115) && ZeroDol(userIncome.Line130) &&
                ZeroDol(userIncome.Line141) && ZeroDol(userIncome.Line143) && ZeroDol(userTaxableIncome.Line251))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_17));

            if (NzeroDol(GetValue("T936", "Line12")) && ZeroDol(userIncome.Line130))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_18));

            if (NzeroDol(GetValue("T936", "LA13")) && ZeroDol(GetValue("UserSchedule3", "Line176N")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_19));

            // ERROR_20 is added when Line214 is greater than both T778 LineB6 and LineD21.
            if (DblGreater(userNetIncome.Line214, GetValue("UserT778", "LineB6"))
                && DblGreater(userNetIncome.Line214, GetValue("UserT778", "LineD21")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_20));
            if (NzeroDol(GetValue("T691", "L4")) && ZeroDol(userNetIncome.Line221) && ZeroDol(userNetIncome.Line232))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_21));



            // This reads as (Line5496 nonzero and Line141 at most 0.0001) or (Line5496 nonzero and
            // greater than Line141).
            if (userTaxableIncome.Line5496 != 0 && userIncome.Line141 <= 0.0001 || userTaxableIncome.Line5496 != 0 && DblGreater(userTaxableIncome.Line5496, userIncome.Line141))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5496_L141));

            if (DblGreater(userTaxableIncome.Line244, userIncome.Line101))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_22));

            if (NzeroDol(GetValue("T2222", "Line8")) && ZeroDol(GetValue("T2222", "Line7")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_23));
            if (NzeroDol(GetValue("T2222", "Line13")) && ZeroDol(GetValue("T2222", "Line12")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_24));

            // Tax deducted on Line437 with all the listed income lines and Netfile L5345 and L5347
            // at zero adds TaxDeductedAndNoIncome.
            if (Nzero(userTaxResult.Line437) && Zero(userIncome.Line101) && Zero(userIncome.Line113) && Zero(userIncome.Line114) &&
                Zero(userIncome.Line115) && Zero(userIncome.Line116) && Zero(userIncome.Line119) && Zero(userIncome.Line129) && Zero(Netfile.L5345) && Zero(Netfile.L5347))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.TaxDeductedAndNoIncome));

            // The T4 box checks apply only when UserAge returns 18 to 70 inclusive.
            if (Nzero(GetMultiValue("T4", "Line16")) || Nzero(GetMultiValue("T4", "Line17")))
                if (Zero(Netfile.L5554) && UserAge() >= 18 && UserAge() <= 70)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_25));

            if (Nzero(GetMultiValue("T4", "Line18")) && Zero(Netfile.L5478) && Zero(userTaxResult.Line450_2) &&
                UserAge() >= 18 && UserAge() <= 70)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.EI_AND_NO_INC));

            // T4 Line81 with no Line29 code, no Line101 and a nonzero Line308 adds
            // AGENCY_INC_NO_CODE.
            if (Nzero(GetMultiValue("T4", "Line81")) && Zero(GetMultiValue("T4", "Line29")) && Zero(userIncome.Line101) &&
                Nzero(userFederalTax.Line308))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.AGENCY_INC_NO_CODE));



            // The T1206 amounts are capped by Line120 and Line180, and L6834 may not exceed Line1.
            T1206Row fs1206 = engMgr.DataCache.T1206.Rows[rowId] as T1206Row;
            if (DblGreater(fs1206.Line1, userIncome.Line120))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6835));

            if (DblGreater(fs1206.L6834, userIncome.Line180))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6834));
            if (DblGreater(fs1206.L6834, fs1206.Line1))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1206_F6835_F6834));

            T1170Row fs1170 = engMgr.DataCache.T1170.Rows[rowId] as T1170Row;

            // On T1170, L6822 and L6823 must be present together, and so must L6824 and L6825.
            if ((Nzero(fs1170.L6822) && Zero(fs1170.L6823)) || ((Nzero(fs1170.L6823) && Zero(fs1170.L6822))))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1170_F6822_F6823));
            if ((Nzero(fs1170.L6824) && Zero(fs1170.L6825)) || ((Nzero(fs1170.L6825) && Zero(fs1170.L6824))))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1170_F6824_F6825));


           // T1172 Line1 plus Line11 may not exceed the summed T4A Line40.
           if (DblGreater(GetValue("T1172", "Line1") + GetValue("T1172", "Line11"), GetMultiValue("UserT4A", "Line40")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1172));


            if (NzeroDol(GetValue("T1212", "Line4")) && ZeroDol(GetValue("UserCapitalGain", "Line132")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_27));

            // The Schedule 7 Line11 cap is Line115 plus Line129 plus Sub(Line130, T936 Line11).
            if (DblGreater(GetValue("UserSchedule7", "Line11"), 0) && DblGreater(GetValue("UserSchedule7", "Line11"),
                userIncome.Line115 + userIncome.Line129 + Sub(userIncome.Line130, GetValue("T936", "Line11"))))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_28));

            UserSchedule3Row userS3Row = engMgr.DataCache.UserSchedule3.Rows[rowId] as UserSchedule3Row;

            // total11 adds the Schedule 3 gain lines and the capital gain Line131. Schedule 9
            // Line339 is reported if it is nonzero and greater than this total, both truncated.
            double total11 = userS3Row.Line106 + userS3Row.Line109 + userS3Row.Line123 + GetValue("UserCapitalGain", "Line131") +
                userS3Row.Line136 + userS3Row.Line151 + userS3Row.Line154 + userS3Row.Line159Pd + userS3Row.Line158Pd + userS3Row.Line153_3;

            int S9_11 = (int)GetValue("UserSchedule9", "Line339");

            if (Nzero(S9_11) && DblGreater(S9_11, (int)total11))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_29, "339"));

            // Schedule 9 Line354 may not exceed Line340 plus Line342.
            if (GetValue("UserSchedule9", "Line354") > GetValue("UserSchedule9", "Line340") + GetValue("UserSchedule9", "Line342"))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS9L354));



            // Code 179 must be 1, 2 or 3, code 181 must be non-empty, and Line182 must be nonzero.
            // All three must be present or all absent. For example, code 179 = "2" with code 181
            // set but Line182 at zero adds FS3L179.
            bool isCode179 = !userS3Row.IsLine179Null() && userS3Row.Line179.Length != 0 &&
                (userS3Row.Line179.Equals("1") || userS3Row.Line179.Equals("2") || userS3Row.Line179.Equals("3"));

            bool isCode181 = !userS3Row.IsLine181Null() && userS3Row.Line181.Length != 0;

            bool isLine182 = !ZeroDol(userS3Row.Line182);
            if ((isCode179 && (!isCode181 || !isLine182)) || (isCode181 && (!isCode179 || !isLine182)) ||
                (isLine182 && (!isCode179 || !isCode181)))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS3L179));


            // The couple's combined Schedule 9 Line343 may not exceed 1000.
            if (engMgr.IsLinkedReturns)
            {
                int id = engMgr.SpouseReturnId;
                double line343 = GetValue("UserSchedule9", "Line343");
                double spouseLine343 = engMgr.GetValue(id, "UserSchedule9", "Line343");
                if (line343 + spouseLine343 > 1000)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.FS9L343));
            }

            // RC383 L5875 plus L5881 may not exceed Netfile L5363.
            if ((GetValue(engMgr.DataCache.RC383, "L5875") + GetValue(engMgr.DataCache.RC383, "L5881")) > Netfile.L5363)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.RC383L5363));



            // For SK, the PS2 line compared with Schedule 2 is Line4 instead of Line2. The two
            // amounts must be both zero or both nonzero.
            double provW5 = 0;

            if (ProvSymbol.Equals("SK"))
                provW5 = GetValue("PS2", "Line4");
            else
                provW5 = GetValue("PS2", "Line2");


            if (!ProvSymbol.Equals("QC"))
            {
                if ((NzeroDol(provW5) && ZeroDol(GetValue("UserSchedule2", "Line2"))) ||
                (ZeroDol(provW5) && NzeroDol(GetValue("UserSchedule2", "Line2"))))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_30));
            }


            
            // Outside QC, RL1 LineE requires LineA, and may not exceed LineA plus LineO.
            if (!ProvSymbol.Equals("QC"))
            {
                if (NzeroDol(GetMultiValue("RL1", "LineE")) && ZeroDol(GetMultiValue("RL1", "LineA")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_31));


                if (Nzero(GetMultiValue("RL1", "LineE")) && Nzero(GetMultiValue("RL1", "LineA")) &&
                    DblGreater(GetMultiValue("RL1", "LineE"), GetMultiValue("RL1", "LineA") + GetMultiValue("RL1", "LineO")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_32));

          
            }
            else
            {
                // For QC, the T4 and RL1 rows are paired by index, and the loop runs over the RL1
                // row count. Any exception ends the remaining comparisons without a message,
                // including one from a missing table or a T4 table with fewer rows.
                try
                {
                    DataTable tableT4 = engMgr.FindTable("T4");
                    DataTable tableRL1 = engMgr.FindTable("RL1");

                    int iRowCount = tableRL1.Rows.Count;

                    for (int i = 0; i < iRowCount; i++)
                    {
                        T4Row SourceT4 = tableT4.Rows[i] as T4Row;
                        RL1Row RL1 = tableRL1.Rows[i] as RL1Row;
                        // Only pairs whose T4 province is QC are compared. Flags G_1 with box 28_1
                        // and I_1 with box 28_3 must agree whenever either one starts with "Y".
                        // The message carries the 1-based row number.
                        if (!SourceT4.IsLine10Null() && ProvicialSymbol(SourceT4.Line10.ToString()).Equals("QC"))
                        {
                            string lineG_1RL1 = !RL1.IsLineG_1Null() ? RL1.LineG_1 : "";
                            string lineG_1T4 = !SourceT4.IsLine28_1Null() ? SourceT4.Line28_1 : "";
                            if (!lineG_1RL1.Equals(lineG_1T4))
                            {
                                if (lineG_1RL1.StartsWith("Y") || lineG_1T4.StartsWith("Y"))
                                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.T4RL1_LineG_1, Convert.ToString(i + 1)));
                            }

                            lineG_1RL1 = !RL1.IsLineI_1Null() ? RL1.LineI_1 : "";
                            lineG_1T4 = !SourceT4.IsLine28_3Null() ? SourceT4.Line28_3 : "";
                            if (!lineG_1RL1.Equals(lineG_1T4))
                            {
                                if (lineG_1RL1.StartsWith("Y") || lineG_1T4.StartsWith("Y"))
                                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.T4RL1_LineI_1, Convert.ToString(i + 1))); 
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

            }



            // provW5 is reused for the second pair, PS2 Line5 for SK or Line3 otherwise, compared
            // with Schedule 2 Line3 by the same both-or-neither rule.
            if (ProvSymbol.Equals("SK"))
                provW5 = GetValue("PS2", "Line5");
            else
                provW5 = GetValue("PS2", "Line3");

            if (!ProvSymbol.Equals("QC"))
            {
                if ((NzeroDol(provW5) && ZeroDol(GetValue("UserSchedule2", "Line3"))) ||
                ZeroDol(provW5) && NzeroDol(GetValue("UserSchedule2", "Line3")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_33));
            }



            // For SK, P428 Line14 and PS2 Line1 may not both be nonzero. SKT1284 amounts need
            // Line101 or Line104.
            if (ProvSymbol.Equals("SK"))
            {
                if (NzeroDol(P428.Line14) && NzeroDol(GetValue("PS2", "Line1")))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_34));

                if (Nzero(GetValue("SKT1284", "Line1")) || Nzero(GetValue("SKT1284", "Line2")))
                {
                    if (Zero(userIncome.Line101) && Zero(userIncome.Line104))
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1284_ERR2));
                }

            }

            if (ProvSymbol.Equals("PE") || ProvSymbol.Equals("NB"))
            {

                // For PE and NB, P428 Line53 and Line51 may not both be nonzero.
                if (Nzero(P428.Line53) && Nzero(P428.Line51))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_35));

            }


            // For ON, MB and BC, when Netfile L5527 is 1 all three P479 address lines must be
            // empty.
            if (ProvSymbol.Equals("ON") || ProvSymbol.Equals("MB") || ProvSymbol.Equals("BC"))
            {
                if (Netfile.L5527 == 1)
                {
                    if (GetString(P479, "Addr1").Length != 0 || GetString(P479, "Addr2").Length != 0 ||
                        GetString(P479, "Addr3").Length != 0)
                        netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_54));

                }
            }
            // hasSelfIncome is true when any self-employment line from 122 to 143 is nonzero. It
            // is used below for the MB credit on P479 Line42.
            bool hasSelfIncome = Nzero(userIncome.Line122) || Nzero(userIncome.Line135) || Nzero(userIncome.Line137)
                || Nzero(userIncome.Line139) || Nzero(userIncome.Line141) || Nzero(userIncome.Line143);
            
            if (ProvSymbol.Equals("MB"))
            {
                // The _isMac flag gates the Line40MBS check, which needs Line145 and Line479 with
                // an empty Line40MBS.
                if (_isMac && Nzero(userIncome.Line145) && Nzero(userTaxResult.Line479) && GetString(P479, "Line40MBS").Length == 0)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.WARNING_18));

                // A return that is not married with no Line145 must have P479 Line40MB0 equal to
                // 1.
                if (!IsMaried && Zero(userIncome.Line145) && GetValue("P479","Line40MB0")!= 1)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_55));

                if (Nzero(P479.Line29) && Zero(P479.Line30_1))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.ERROR_50_1));


                // The MB T4164 row comes from rowId, and L6132 requires Line141.
                MBT4164Row t4164 = engMgr.DataCache.MBT4164.Rows[rowId] as MBT4164Row;
                if (Zero(userIncome.Line141) && Nzero(t4164.L6132))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4164_LINE141));



                if (!hasSelfIncome && Nzero(P479.Line42))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.MB6131_NOSELFEMP));



                if (Nzero(GetValue("MBT1005", "L6087")) && GetString("MBT1005", "L6084N").Length == 0)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T1005L6087));



                if (Nzero(P479.Line50) && Zero(userIncome.Line122) && Zero(userIncome.Line135N) && Zero(userIncome.Line137N))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.MBBookCreditsNoSelfEmpl));
                

            }

            // For BC, MB and YT, P428 L5841 requires Line370 (both truncated).
            if (ProvSymbol.Equals("BC") || ProvSymbol.Equals("MB") || ProvSymbol.Equals("YT"))
            {
                if ((int)P428.L5841 != 0 && (int)userFederalTax.Line370 == 0)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5841_Line370));

            }
            
            // FS6 is read from its first row. L385 requires L388, and when L391 is ticked, L5363
            // needs L385, L5378 needs L388 greater than L385, and L382 must be "Yes" or "No".
            FS6Row fs6 = engMgr.DataCache.FS6.Rows[0] as FS6Row;
            
            if (Nzero(fs6.L385) && Zero(fs6.L388))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L385_388));

            if (IsChecked(fs6, "L391"))
            {
                if (Nzero(Netfile.L5363) && Zero(fs6.L385))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5363_385));
                if (Nzero(Netfile.L5378) && !DblGreater(fs6.L388, fs6.L385))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L5378_385));

                string lq382 = GetString("FS6", "L382");
                if (!lq382.Equals("Yes") && !lq382.Equals("No"))
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.LQ382));
            }


            dataTable = engMgr.FindTable("T4");
            bool isLine81Missing = false;
            bool isLine81Extra = false;
            bool isLine11Extra = false;

            // The T4 scan sets five flags, each reported after the loop. t4C1 is cleared by any T4
            // with box 14, 16 or 17 but no province, and only when Netfile L5548 or L5549 is
            // nonzero.
            bool t4C1 = true;
            bool hasEIPremiums = false;
            bool isT4QC = false;

            if (dataTable != null)
            {
                for (int jj = 0; jj < dataTable.Rows.Count; jj++)
                {
                    try
                    {
                        T4Row T4 = dataTable.Rows[jj] as T4Row;
                        if (T4 != null)
                        {
                            if (Nzero(Netfile.L5548) || Nzero(Netfile.L5549))
                            {
                                if ((!T4.IsLine14Null() && Nzero(T4.Line14)) || (!T4.IsLine16Null() && Nzero(T4.Line16)) ||
                                    (!T4.IsLine17Null() && Nzero(T4.Line17)))
                                {
                                    if (T4.IsLine10Null() || T4.Line10.Length == 0)
                                        t4C1 = false;
                                }
                            }

                        }
                        // The indexer reads of Line29, Line81, Line14 and Line18 throw on null or
                        // non-numeric values. The catch then skips the rest of that row.
                        int otherinformCode = Convert.ToInt32(dataTable.Rows[jj]["Line29"]);
                        // Other-information code 11 with a zero Line81 sets isLine81Missing. A
                        // nonzero Line81 sets isLine81Extra, which is tested later against the
                        // T2124P1 records, and also sets isLine11Extra when Line14 is nonzero.
                        if (otherinformCode == 11)
                        {
                            if (Zero((double)dataTable.Rows[jj]["Line81"]))
                                isLine81Missing = true;
                            else
                            {
                                isLine81Extra = true;
                                if (Nzero((double)dataTable.Rows[jj]["Line14"]))
                                    isLine11Extra = true;
                            }
                        }
                        // The !hasEIPremiums guard latches the flag, so once any coded T4 has a
                        // nonzero Line18, later rows cannot reset it.
                        if (otherinformCode != 0 && !hasEIPremiums)
                            hasEIPremiums = Nzero((double)dataTable.Rows[jj]["Line18"]);


                        // isT4QC is set by any T4 with box 17 whose province is missing or not QC.
                        if ((!T4.IsLine17Null() && Nzero(T4.Line17)))
                        {
                            if (T4.IsLine10Null() || !ProvicialSymbol(T4.Line10.ToString()).Equals("QC"))
                                isT4QC = true;
                        }
                    }

                    catch (Exception)
                    {
                    }
                }
            }
            if (isLine81Missing)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4L81Missing));
            if (isLine11Extra)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4C11L14Extra));
            if (hasEIPremiums && IsChecked("FS13", "Claim") && Zero(GetValue("FS13", "Line1_2")))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F5355Missing));
            if (!t4C1)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F5548_5549_Prov));

            if (isT4QC)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Box17SetNonQC));

            T1032Row t1032 = engMgr.DataCache.T1032.Rows[rowId] as T1032Row;
            // Line116 and Line210 may not both be nonzero.
            if (Nzero(userIncome.Line116) && Nzero(userNetIncome.Line210))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage3(MSGID.LINES_MISSMATCH, "T1032", "116", "210"));

            if (engMgr.IsLinkedReturns)
            {
                // The spouse's T1032 L6803 is parsed as an integer, with 0 when it cannot be
                // parsed. It must equal the current return's L6803.
                int id = engMgr.SpouseReturnId;
                int splitAmt = 0;
                if (!int.TryParse(engMgr.GetData(id, "T1032", "L6803").ToString(), out splitAmt))
                    splitAmt = 0;

                if (t1032.L6803 != splitAmt)
                    netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.Linked_L6803));

            }

            // Bankrupt returns return here, so the processor messages, the T2017, dividend and
            // T5013 checks below never run for them.
            if (engMgr.IsBankrupt)
                return netfileErrorList;

            // More than six records from SFDCount adds ERROR_57 with the count.
            int count = SFDCount;
            bool hasSFD = false;
            bool isSFD = false;

            if (count > 6)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage1(MSGID.ERROR_57, Convert.ToString(count)));
            
           
            
            // Messages already held by the other processors are copied in. These are up to 24
            // T2124P1, 6 T2042P1, one T1163P1, TaxFormT776Processor.T776COUNT T776P1, and 3 T777
            // instances. Only those with HasSFDRecords contribute, except T777, which contributes
            // whenever it exists.
            for (int i = 0; i < 24; i++)
            {
                TaxFormProcessor proc = engMgr.GetProcessor("T2124P1", i);
                if (proc != null && proc.HasSFDRecords)
                {
                    // hasSFD is set by the T2124P1, T2042P1 and T1163P1 records, and isSFD by
                    // T2124P1 alone; T776 and T777 set neither.
                    hasSFD = true;
                    isSFD = true;
                    foreach (string msg in proc.NetfileErrors)
                        netfileErrorList.Add(msg);
                }
            }

            for (int i = 0; i < 6; i++)
            {
                TaxFormProcessor proc = engMgr.GetProcessor("T2042P1", i);
                if (proc != null && proc.HasSFDRecords)
                {
                    hasSFD = true;
                    foreach (string msg in proc.NetfileErrors)
                        netfileErrorList.Add(msg);
                }
            }
  
            TaxFormProcessor processor = engMgr.GetProcessor("T1163P1", 0);
            if (processor != null && processor.HasSFDRecords)
            {
                hasSFD = true;
                foreach (string msg in processor.NetfileErrors)
                    netfileErrorList.Add(msg);
            }

            for (int i = 0; i < TaxFormT776Processor.T776COUNT; i++)
            {
                processor = engMgr.GetProcessor("T776P1", i);
                if (processor != null && processor.HasSFDRecords)
                {
                    foreach (string msg in processor.NetfileErrors)
                        netfileErrorList.Add(msg);
                }
            }

            for (int i = 0; i < 3; i++)
            {
                processor = engMgr.GetProcessor("T777", i);
                if (processor != null)
                {
                    foreach (string msg in processor.NetfileErrors)
                        netfileErrorList.Add(msg);
                }
            }
            // Any of those self-employment records requires ResSelf to be filled.
            if (hasSFD && GetString(userInfo, "ResSelf").Length == 0)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.SelfProvMissing));
            // A code-11 T4 with box 81 and no T2124P1 records adds T4box81SfdError.
            if (!isSFD && isLine81Extra)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T4box81SfdError));
        
            T2017Row t2017 = engMgr.DataCache.T2017.Rows[rowId] as T2017Row;
            UserSchedule3Row userSchedule3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as UserSchedule3Row;

            if (t2017.L6684 > 0 && t2017.L6684 > t2017.L6708 && Zero(userSchedule3.Line110))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error1));

            if (t2017.L6685 > 0 && t2017.L6685 > t2017.L6709 && Zero(userSchedule3.Line107))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error2));

            if (t2017.L6694 > t2017.L6684)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error3));

            if (t2017.L6695 > t2017.L6685)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error4));

            if (t2017.L6684 > 0 && t2017.L6684 > t2017.L6708 && Nzero(userSchedule3.Line110) && Zero(t2017.L6694))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error5));

            if (t2017.L6685 > 0 && t2017.L6685 > t2017.L6709 && Nzero(userSchedule3.Line107) && Zero(t2017.L6695))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error6));

            if (t2017.L6684 > 0 && t2017.L6684 > t2017.L6708 && Zero(t2017.L6694))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error7));

            if (t2017.L6685 > 0 && t2017.L6685 > t2017.L6709 && Zero(t2017.L6695))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error8));

            // A positive L6702 requires Schedule 3 Line110_2.
            if (t2017.L6702 > 0 && Zero(userSchedule3.Line110_2))
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T2017Error9));

            // Line232_8 requires Line114, and Line232_2_1_2 plus Line232_2_1 may not exceed
            // Line232_2_1_3.
            if (!ZeroDol(userNetIncome.Line232_8) && ZeroDol(userIncome.Line114))
               netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.F5363F114));

            if ((userNetIncome.Line232_2_1_2 + userNetIncome.Line232_2_1) > userNetIncome.Line232_2_1_3)
                netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.L232ForTaxExcessError));



            // The dividend checks stop at the first error across T5, T3 and T5013. Only one
            // message, the text DividendError returns through errorCode, is added. An exception
            // anywhere in the block skips the remaining checks and the add.
            try
            {
            T5DataTable t5Table = engMgr.DataCache.T5;
            bool dividendError = false;
            string errorCode = "";
            foreach (DataRow row in t5Table.Rows)
            {
                // The assignment inside the condition both records the result and decides whether
                // to break out of the row loop.
                if (dividendError = DividendError(row, "Line10", "Line11", "T5", "10", "11", out errorCode))
                    break;
                if (dividendError = DividendError(row, "Line24", "Line25", "T5", "24", "25", out errorCode))
                    break;
            }

            // Each later slip table is checked only while no error has been found.
            if (!dividendError)
            {
                DataTable t3Table = engMgr.DataCache.UserT3;
                foreach (DataRow row in t3Table.Rows)
                {
                    if (dividendError = DividendError(row, "Line23", "Line32", "T3", "23", "32", out errorCode))
                        break;
                    if (dividendError = DividendError(row, "Line49", "Line50", "T3", "49", "50", out errorCode))
                        break;
                }
            }

            if (!dividendError)
            {
                DataTable t5013Table = engMgr.DataCache.T5013;
                foreach (DataRow row in t5013Table.Rows)
                {
                    if (dividendError = DividendError(row, "Line132", "Line52", "T5013", "132", "133", out errorCode))
                        break;
                }
            }


            if (dividendError)
                netfileErrorList.Add (errorCode);
        }
            catch (Exception)
        {
        }



            // Only the first T5013 row whose Line156 exceeds Line70 is reported, and the break
            // ends the scan there.
            T5013Row t5013Row;
            foreach (DataRow row in engMgr.DataCache.T5013.Rows)
            {
               t5013Row = row as T5013Row;
               if (t5013Row.Line156 > t5013Row.Line70)
               {
                  netfileErrorList.Add(TaxEngineNLS.ErrorMessage(MSGID.T5013L156));
                  break;
               }
            }



           // The collection returned is the one picked at the start, NetfileErrors or
           // NetfileQCErrors, now holding every message added above.
           return netfileErrorList;

       }
     }
}
