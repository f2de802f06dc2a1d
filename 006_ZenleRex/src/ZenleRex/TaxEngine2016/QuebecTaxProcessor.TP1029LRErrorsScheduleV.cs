/*
 * Validates and computes Quebec tax schedules on the shared `_qcDataRep` tables and on the
 * current-row objects `TP_D`, `TP_E`, `TP_GR` and `TP776_42`. `ErrorT1029_LR` and `ErrorSV` add
 * messages to a caller's `StringCollection`; the `Process*` methods fill derived lines and copy
 * their totals into `TP_D` or `TP_E` lines that other calculations read. Some results are linked
 * across methods. `ProcessTP232_1` writes `TP_D.Line234`, which `ProcessTP776_42` reads.
 * `ProcessSV` writes `TP_D.Line395`, which `RequireSV` tests. `ProcessTP776_42` writes
 * `TP_E.Line15`, which `RequireTP776_42` tests. A `Require*` property therefore reflects the
 * latest run of the matching `Process*` method.
 */
namespace ZenleRex.TaxEngine
{
    using System;
    using System.Collections.Specialized;
    using System.Data;

    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        private void ErrorT1029_LR(StringCollection errors)
        {
            TaxQCDataRep.TP1029_LRRow tP1029_LR0 = null;
            TaxQCDataRep.TP1029_LRRow tP1029_LR10 = null;

            // If several rows share a `Seq` of 0 or 10, the last one in table order is the one
            // checked.
            foreach (DataRow tP1029_LRRow in _qcDataRep.TP1029_LR.Rows)
            {
                TaxQCDataRep.TP1029_LRRow row = tP1029_LRRow as TaxQCDataRep.TP1029_LRRow;

                if (row.Seq == 0)
                    tP1029_LR0 = row;

                if (row.Seq == 10)
                    tP1029_LR10 = row;
            }

            // With neither copy present there is nothing to validate, so even the date check at
            // the end is skipped.
            if (tP1029_LR0 == null && tP1029_LR10 == null)
                return;

            // Data entered only on the second copy is reported once, because the first copy must
            // be used before the second.
            if (tP1029_LR10 != null && tP1029_LR10.L109 > 0.01)
            {
                if (tP1029_LR0 == null || Zero(tP1029_LR0.L109))
                {
                    errors.Add(
                        TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH ?
                        "Si vous devez remplir un seul TP-1029.RV, alors remplir le premier formulaire, TP-1029.RV (1)" :
                        "If you need to complete only one TP-1029.RV, then complete the first form, TP-1029.RV(1)");
                }
            }

            if (tP1029_LR0 != null && tP1029_LR0.L109 > 0.01)
            {
                string sectionMissing1 = "TP-1029.RV(1): Section {0} is empty or not complete";
				string line37CodeMissing1 = "TP-1029.RV(1): Line 37 Code is missing";
				string line37CodeInvalid1 = "TP-1029.RV(1): Line 37 Code {0} is invalid";
                // The cutoff year is two years before `TAX_YEAR`: with `TAX_YEAR` 2016, any
                // completion year after 2014 is rejected.
                string invalidCompleteYear1 = "The year in which construction of the dwelling was completed is invalid or more recent than " + (TaxEngineManager.TAX_YEAR - 2);

                if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                {
                    sectionMissing1 = "TP-1029.RV(1): Section {0} est vide ou incomplète";
					line37CodeMissing1 = "TP-1029.RV(1): Le code de la ligne 37 est vide";
					line37CodeInvalid1 = "TP-1029.RV(1): Le code {0} de la ligne 37 n'est pas valide";
                    invalidCompleteYear1 = "L'année de fin de la construction de l’habitation est invalide ou plus récent que " + (TaxEngineManager.TAX_YEAR - 2);
                }

                // Section 2.1 counts as complete only when `L11_2`, `L11_3` and `L12` are
                // non-empty and `L13` is exactly six characters; one message covers all four
                // fields.
                if (tP1029_LR0.IsL11_2Null() || tP1029_LR0.L11_2.Length == 0 ||
                    tP1029_LR0.IsL11_3Null() || tP1029_LR0.L11_3.Length == 0 ||
                    tP1029_LR0.IsL12Null() || tP1029_LR0.L12.Length == 0 ||
                    tP1029_LR0.IsL13Null() || tP1029_LR0.L13.Length != 6)
                {
                    errors.Add(string.Format(sectionMissing1, "2.1"));
                }

                if (tP1029_LR0.IsL14Null() || tP1029_LR0.L14.Length != 4)
                {
                    errors.Add(string.Format(sectionMissing1, "2.2"));
                }
                else
                {
                    // `TryParse` leaves `year` at 0 on text such as "abcd", which the next test
                    // reports. With `TAX_YEAR` 2016, "2015" is reported and "2014" passes.
                    int year = 0;
                    int.TryParse(tP1029_LR0.L14, out year);

                    if (year == 0 || year > (TaxEngineManager.TAX_YEAR - 2))
                        errors.Add(invalidCompleteYear1);
                }

                // Section 2.3 is reported only when none of `L15` to `L19` is checked; any single
                // checked box satisfies it and skips the deeper tests.
                if (tP1029_LR0.IsL15Null() || !IsChecked(tP1029_LR0.L15))
                {
                    if (tP1029_LR0.IsL16Null() || !IsChecked(tP1029_LR0.L16))
                    {
                        if (tP1029_LR0.IsL17Null() || !IsChecked(tP1029_LR0.L17))
                        {
                            if (tP1029_LR0.IsL18Null() || !IsChecked(tP1029_LR0.L18))
                            {
                                if (tP1029_LR0.IsL19Null() || !IsChecked(tP1029_LR0.L19))
                                {
                                    errors.Add(string.Format(sectionMissing1, "2.3"));
                                }
                            }
                        }
                    }
                }

                // The flags start in the failing state. If no first-copy expense row has a
                // non-zero `L36`, the loop never resets them, so both the section 3.1 and the
                // missing-code messages are added.
                bool error = true;
                bool isCodeMissing = true;
                bool isCodeValid = true;
                string code = "";

                foreach (DataRow tP1029_LR1Row in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row row1 = tP1029_LR1Row as TaxQCDataRep.TP1029_LR1Row;

                    // Expense rows with `Seq` below 10 belong to the first copy; those at 10 and
                    // above belong to the second.
                    if (row1.Seq < 10)
                    {
                        // Rows whose `L36` is zero are ignored entirely. Each remaining row resets
                        // the code flags, so after the loop the flags describe only the last row
                        // examined.
                        if (!Zero(row1.L36))
                        {
                            isCodeMissing = true;
                            isCodeValid = true;

                            // A row is complete when `L30` is non-empty, `L34` is exactly eight
                            // characters, and `L35` and `L36` are both positive.
                            error = row1.IsL30Null() || row1.L30.Length == 0 ||
                                  row1.IsL34Null() || row1.L34.Length != 8 ||
                                  row1.IsL35Null() || row1.L35 <= 0.0 ||
                                  row1.IsL36Null() || row1.L36 <= 0.0;

                            // Each of the six code slots `L37_1` to `L37_6` is tested in turn. Any
                            // non-empty slot clears the missing flag. An invalid slot records its
                            // text, so when several are invalid, the last one in slot order is
                            // named in the message.
                            if (!row1.IsL37_1Null() && row1.L37_1.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_1))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_1;
                                }
                            }

                            if (!row1.IsL37_2Null() && row1.L37_2.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_2))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_2;
                                }
                            }

                            if (!row1.IsL37_3Null() && row1.L37_3.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_3))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_3;
                                }
                            }

                            if (!row1.IsL37_4Null() && row1.L37_4.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_4))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_4;
                                }
                            }

                            if (!row1.IsL37_5Null() && row1.L37_5.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_5))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_5;
                                }
                            }

                            if (!row1.IsL37_6Null() && row1.L37_6.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_6))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_6;
                                }
                            }

                            // The loop stops at the first row that is incomplete, has no code or
                            // holds an invalid code, so only that row's problems are reported. If
                            // every row passes, the last row leaves all flags clear and nothing is
                            // added.
                            if (error || isCodeMissing)
                                break;

                            if (!isCodeValid)
                                break;
                        }
                    }
                }

                // Example: a row with all fields filled but no code leaves `error` false and
                // `isCodeMissing` true, so only the missing-code message is added.
                if (error)
                    errors.Add(string.Format(sectionMissing1, "3.1"));

                if (isCodeMissing)
                    errors.Add(line37CodeMissing1);

                if (!isCodeValid)
                    errors.Add(string.Format(line37CodeInvalid1, code));
            }

            // Repeats the first copy's checks for the second copy with "(2)" messages and the
            // expense rows whose `Seq` is 10 or more. The exception is section 2.2, which tests
            // only that `L14` is four characters long.
            if (tP1029_LR10 != null && tP1029_LR10.L109 > 0.01)
            {
                string sectionMissing1 = "TP-1029.RV(2): Section {0} is empty or not complete";
				string line37CodeMissing1 = "TP-1029.RV(2): Line 37 Code is missing";
				string line37CodeInvalid1 = "TP-1029.RV(2): Line 37 Code {0} is invalid";

                if (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH)
                {
                    sectionMissing1 = "TP-1029.RV(2): Section {0} est vide ou incomplète";
					line37CodeMissing1 = "TP-1029.RV(2): Le code de la ligne 37 est vide";
					line37CodeInvalid1 = "TP-1029.RV(2): Le code {0} de la ligne 37 n'est pas valide";
                }

                if (tP1029_LR10.IsL11_2Null() || tP1029_LR10.L11_2.Length == 0 ||
                    tP1029_LR10.IsL11_3Null() || tP1029_LR10.L11_3.Length == 0 ||
                    tP1029_LR10.IsL12Null() || tP1029_LR10.L12.Length == 0 ||
                    tP1029_LR10.IsL13Null() || tP1029_LR10.L13.Length != 6)
                    errors.Add(string.Format(sectionMissing1, "2.1"));

                if (tP1029_LR10.IsL14Null() || tP1029_LR10.L14.Length != 4)
                    errors.Add(string.Format(sectionMissing1, "2.2"));

                if (tP1029_LR10.IsL15Null() || !IsChecked(tP1029_LR10.L15))
                {
                    if (tP1029_LR10.IsL16Null() || !IsChecked(tP1029_LR10.L16))
                    {
                        if (tP1029_LR10.IsL17Null() || !IsChecked(tP1029_LR10.L17))
                        {
                            if (tP1029_LR10.IsL18Null() || !IsChecked(tP1029_LR10.L18))
                            {
                                if (tP1029_LR10.IsL19Null() || !IsChecked(tP1029_LR10.L19))
                                {
                                    errors.Add(string.Format(sectionMissing1, "2.3"));
                                }
                            }
                        }
                    }
                }

                // These flags are fresh for the second copy, so a first-copy failure does not
                // carry over.
                bool error = true;
                bool isCodeMissing = true;
                bool isCodeValid = true;
                string code = "";

                foreach (DataRow tP1029_LR1Row in _qcDataRep.TP1029_LR1.Rows)
                {
                    TaxQCDataRep.TP1029_LR1Row row1 = tP1029_LR1Row as TaxQCDataRep.TP1029_LR1Row;

                    if (row1.Seq >= 10)
                    {
                        if (!Zero(row1.L36))
                        {
                            isCodeMissing = true;
                            isCodeValid = true;

                            error = row1.IsL30Null() || row1.L30.Length == 0 ||
                                  row1.IsL34Null() || row1.L34.Length != 8 ||
                                  row1.IsL35Null() || row1.L35 <= 0.0 ||
                                  row1.IsL36Null() || row1.L36 <= 0.0;

                            if (!row1.IsL37_1Null() && row1.L37_1.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_1))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_1;
                                }
                            }

                            if (!row1.IsL37_2Null() && row1.L37_2.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_2))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_2;
                                }
                            }

                            if (!row1.IsL37_3Null() && row1.L37_3.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_3))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_3;
                                }
                            }

                            if (!row1.IsL37_4Null() && row1.L37_4.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_4))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_4;
                                }
                            }

                            if (!row1.IsL37_5Null() && row1.L37_5.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_5))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_5;
                                }
                            }

                            if (!row1.IsL37_6Null() && row1.L37_6.Length > 0)
                            {
                                isCodeMissing = false;
                                if (!ValidCode(row1.L37_6))
                                {
                                    isCodeValid = false;
                                    code = row1.L37_6;
                                }
                            }

                            if (error || isCodeMissing)
                                break;

                            if (!isCodeValid)
                                break;
                        }
                    }
                }

                if (error)
                    errors.Add(string.Format(sectionMissing1, "3.1"));

                if (isCodeMissing)
                    errors.Add(line37CodeMissing1);

                if (!isCodeValid)
                    errors.Add(string.Format(line37CodeInvalid1, code));
            }

            // Runs over every expense row of both copies, whatever `L36` holds. Dates not exactly
            // eight characters long are left to the section 3.1 test. Each offending row adds its
            // own message.
            foreach (DataRow tP1029_LR1Row in _qcDataRep.TP1029_LR1.Rows)
            {
                TaxQCDataRep.TP1029_LR1Row row1 = tP1029_LR1Row as TaxQCDataRep.TP1029_LR1Row;
                if (!row1.IsL34Null() && row1.L34.Length == 8)
                {
                    // A date passes when it starts with `TAX_YEARST`, with the year after
                    // `TAX_YEAR` or with the year before it. With `TAX_YEAR` 2016, "20150615" and
                    // "20170101" pass, while "20140101" fails.
                    if (!row1.L34.StartsWith(TaxEngineManager.TAX_YEARST) &&
                        !row1.L34.StartsWith(Convert.ToString(TaxEngineManager.TAX_YEAR + 1)) &&
                        !row1.L34.StartsWith(Convert.ToString(TaxEngineManager.TAX_YEAR - 1)))
                    {
                        errors.Add((TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH) ?
                            "TP-1029.RV-V: Invalid date format on line 34. Enter the date using the Format YYYYMMDD as 20161231" :
                            "TP-1029.RV: Format du date de la ligne 34 est incorrect. Saisissez la date en utilisant le format AAAAMMJJ comme 20161231");
                    }
                }
            }
        }

        /// <summary>
        /// Accepts codes of at most three characters. These are either a letter F, A or B followed
        /// by text that `int.TryParse` accepts, or exactly C, D or E. For example, "F1" and "A12"
        /// pass. "B" fails because the empty remainder does not parse. "Fx" and "CC" fail. Callers
        /// pass only non-empty strings, so `Substring(0, 1)` always has a character to take.
        /// </summary>
        private bool ValidCode(string code)
        {
            if (code.Length > 3)
                return false;

            string prefix = code.Substring(0, 1);
            if (prefix == "F" || prefix == "A" || prefix == "B")
            {
                string num = code.Substring(1);
                int val = 0;
                if (!int.TryParse(num, out val))
                    return false;

                return true;
            }

            if (code == "C" || code == "D" || code == "E")
                return true;

            return false;
        }

        /// <summary>
        /// True when row `rowId` of `TP_V` has a non-zero `Line63` and `TP_D.Line395` exceeds 40.
        /// `ProcessSV` sets both values, so this is current only after that method has run.
        /// </summary>
        public bool RequireSV
        {
            get
            {
                TaxQCDataRep.TP_VRow row = _qcDataRep.TP_V.Rows[rowId] as TaxQCDataRep.TP_VRow;
                return Nzero(row.Line63) && TP_D.Line395 > 40;
            }
        }

        /// <summary>
        /// Has two paths. When `UseIt` is unchecked and every input line is zero, the schedule is
        /// cleared and the tax is computed straight from adjusted net income into `TP_GR`.
        /// Otherwise the schedule lines are built and their total goes to `TP_D.Line395`. Both
        /// paths write `TP_D.Line393` and `TP_D.Line395`.
        /// </summary>
        private void ProcessSV()
        {
            TaxQCDataRep.TP_VRow row = _qcDataRep.TP_V.Rows[rowId] as TaxQCDataRep.TP_VRow;
            TaxDataRep.UserSchedule9Row taxrow = engMgr.DataCache.UserSchedule9.Rows[rowId] as TaxDataRep.UserSchedule9Row;
            // Net income plus `NonElig` from the federal schedule row at the same `rowId`, reduced
            // by `TP_D.Line393_1`. The full schedule path recomputes this same value as `Line1`.
            double adjustedNetIncome = Sub(taxrow.Line1 + taxrow.NonElig, TP_D.Line393_1);

            if (!IsChecked(row, "UseIt") &&
                Zero(taxrow.Line2) &&
                Zero(taxrow.Line333) &&
                Zero(taxrow.Line334) &&
                Zero(row.Line3) &&
                Zero(row.Line5a) &&
                Zero(row.Line6) &&
                Zero(row.Line8) &&
                Zero(row.Line10) &&
                Zero(row.Line12) &&
                Zero(row.Line17) &&
                Zero(row.Line21) &&
                Zero(row.Line22) &&
                Zero(row.Line25) &&
                Zero(row.Line27) &&
                Zero(row.Line29) &&
                Zero(row.Line41) &&
                Zero(row.Line43) &&
                Zero(row.Line51))
            {
                // The schedule's totals are zeroed, so `RequireSV` reads a zero `Line63` on this
                // path.
                row.Line1 = 0;
                row.Line63 = row.Line34 = row.Line33 = 0;
                TP_GR.L395_1 = adjustedNetIncome;
                TP_D.Line393 = adjustedNetIncome;
                // The first 200 is taxed at 20% and the rest at 24%. Example: an income of 500
                // gives `L395_2` 200 and `L395_4` 300, so `L395_3` is 40, `L395_5` is 72 and
                // `L395_6` is 112.
                if (adjustedNetIncome > 200)
                {
                    TP_GR.L395_2 = 200;
                    TP_GR.L395_4 = adjustedNetIncome - 200;
                }
                else
                {
                    TP_GR.L395_2 = adjustedNetIncome;
                    TP_GR.L395_4 = 0;
                }

                TP_GR.L395_3 = DolMultiply(TP_GR.L395_2, 0.20);
                TP_GR.L395_5 = DolMultiply(TP_GR.L395_4, 0.24);
                TP_GR.L395_6 = TP_GR.L395_3 + TP_GR.L395_5;
                TP_D.Line395 = TP_GR.L395_6;
            }
            else
            {
                // Clears the shortcut figures in `TP_GR` so they do not linger next to the full
                // schedule's result.
                TP_GR.L395_1 = TP_GR.L395_2 = TP_GR.L395_4 = TP_GR.L395_5 = TP_GR.L395_6 = TP_GR.L395_3 = 0;
                row.Line1 = Sub(taxrow.Line1 + taxrow.NonElig, TP_D.Line393_1);
                row.Line2 = taxrow.Line2;
                row.Line4 = taxrow.Line333 + taxrow.Line334;
                // Inputs are grossed up by 1.5 or 1.25 before being totalled into `Line14` and
                // `Line31`; for example, 100 on `Line5a` becomes 150 on `Line5`.
                row.Line5 = DolMultiply(row.Line5a, 1.5);
                row.Line7 = DolMultiply(row.Line6, 1.5);
                row.Line9 = DolMultiply(row.Line8, 1.25);
                row.Line11 = DolMultiply(row.Line10, 1.25);
                row.Line13 = DolMultiply(row.Line12, 1.25);
                row.Line14 = row.Line1 + row.Line2 + row.Line3 + row.Line4 +
                             row.Line5 + row.Line7 + row.Line9 + row.Line11 + row.Line13;
                row.Line26 = DolMultiply(row.Line25, 1.5);
                row.Line28 = DolMultiply(row.Line27, 1.25);
                row.Line30 = DolMultiply(row.Line29, 1.25);
                row.Line31 = row.Line21 + row.Line22 + row.Line23 + row.Line26 + row.Line28 + row.Line30;
                // With `Line33_1` unchecked, `Line33` follows `Line14`. With it checked, the
                // entered amount is kept but capped at `Line14`, except while `engMgr.Loading` is
                // set, when stored values are left as they are. `Line34` follows the same rule
                // against `Line31`.
                if (!IsChecked(row, "Line33_1"))
                {
                    row.Line33 = row.Line14;
                }
                else
                {
                    if (row.Line33 > row.Line14 && !engMgr.Loading)
                        row.Line33 = row.Line14;
                }

                if (!IsChecked(row, "Line34_1"))
                {
                    row.Line34 = row.Line31;
                }
                else
                {
                    if (row.Line34 > row.Line31 && !engMgr.Loading)
                        row.Line34 = row.Line31;
                }

                row.Line35 = row.Line33 + row.Line34;
                TP_D.Line393 = row.Line35;

                // Splits `Line35` into the first 200 (`Line36`) and the remainder (`Line38`) at
                // the same 20% and 24% rates as the shortcut. Example: a `Line35` of 150 gives
                // `Line36` 150, `Line38` 0 and `Line37` 30.
                row.Line36 = row.Line35;
                if (row.Line36 > 200)
                    row.Line36 = 200;

                row.Line38 = Sub(row.Line35, row.Line36);
                row.Line37 = DolMultiply(row.Line36, 0.20);
                row.Line39 = DolMultiply(row.Line38, 0.24);
                row.Line40 = row.Line37 + row.Line39;
                row.Line60 = row.Line40;
                // `Line41` is kept only from 5000 to 25000 inclusive and is zeroed otherwise.
                // `Line42` then takes the larger of `Line41` and `Line43`, and `Line44` is 25% of
                // that amount.
                if (row.Line41 < 5000 || row.Line41 > 25000)
                    row.Line41 = 0;
                row.Line42 = row.Line41;
                if (row.Line42 < row.Line43)
                    row.Line42 = row.Line43;
                row.Line44 = DolMultiply(row.Line42, 0.25);
                row.Line45 = TP_D.Line401;
                row.Line46_1 = TP_D.Line359 + TP_D.Line381;
                row.Line46 = DolMultiply(row.Line46_1, 0.2);
                row.Line47 = TP_D.Line390 + TP_D.Line391 + TP_D.Line392 + TP_D.Line398_1;
                row.Line48 = row.Line46 + row.Line47;
                row.Line49 = Sub(row.Line45, row.Line48);
                row.Line50 = row.Line44;
                if (row.Line50 > row.Line49)
                    row.Line50 = row.Line49;
                row.Line61 = row.Line50;
                // Below 25000, `Line51` and its dependent lines are cleared, so `Line62` adds
                // nothing. From 25000 upward, 30% applies: 30000 gives 9000.
                if (row.Line51 < 25000)
                {
                    row.Line51 = 0;
                    row.Line53_1 = row.Line53 = row.Line54 = row.Line55 = row.Line57 = row.Line59 = 0;
                }
                else
                {
                    row.Line59 = DolMultiply(row.Line51, 0.3);
                }
               
                row.Line62 = row.Line59;
                // The sum of the three parts becomes `TP_D.Line395`, the value `RequireSV`
                // compares with 40.
                row.Line63 = row.Line60 + row.Line61 + row.Line62;
                TP_D.Line395 = row.Line63;
            }
        }

        /// <summary>
        /// Reads row 0 of `TP_V`, not `rowId`. It reports when `Line80` is filled in but the
        /// schedule produced no `Line63` amount.
        /// </summary>
        private void ErrorSV(StringCollection errors)
        {
            TaxQCDataRep.TP_VRow row = _qcDataRep.TP_V.Rows[0] as TaxQCDataRep.TP_VRow;
            if (Nzero(row.Line80))
            {
                if (Zero(row.Line63))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleVL80NoClaim));
                }
            }
        }

        public bool RequireTP232_1
        {
            get
            {
                // True when either the `Line3` total or the `Line22` result of `ProcessTP232_1` is
                // non-zero.
                TaxQCDataRep.TP232_1Row row = _qcDataRep.TP232_1.Rows[0] as TaxQCDataRep.TP232_1Row;
                return Nzero(row.Line3) || Nzero(row.Line22);
            }
        }

        public void ProcessTP232_1()
        {
            TaxQCDataRep.TP232_1Row row = _qcDataRep.TP232_1.Rows[0] as TaxQCDataRep.TP232_1Row;

            row.AT = row.A1 + row.A2 + row.A3 + row.A4;
            row.BT = row.B1 + row.B2 + row.B3 + row.B4;
            row.CT = row.C1 + row.C2 + row.C3 + row.C4;
            row.Line1 = Sub(row.AT + row.BT, row.CT);
            row.Line3 = row.Line1 + row.Line2;
            TP_D.Line233 = row.Line3;

            // The gross-up factors are 2, 1.5 and 1/0.75; for example, 75 on `Line32_1` becomes
            // 100 on `Line32`.
            row.Line30 = row.Line30_1 * 2;
            row.Line31 = DolMultiply(row.Line31_1, 1.5);
            row.Line32 = DolMultiply(row.Line32_1, 1.0 / 0.75);
            row.Line33 = DolMultiply(row.Line33_1, 1.0 / 0.75);
            row.Line34 = DolMultiply(row.Line34_1, 1.0 / 0.75);

            // `Line35_1` is divided by the ratio entered on `Line35_2`. A zero or negative ratio
            // gives 0 instead of a division by zero.
            if (row.Line35_2 > 0)
                row.Line35 = DolMultiply(row.Line35_1, 1.0 / row.Line35_2);
            else
                row.Line35 = 0;

            row.Line36 = row.Line36_1 * 2;
            row.Line37 = row.Line30 + row.Line31 + row.Line32 + row.Line33 + row.Line34 + row.Line35 + row.Line36;
            row.Line39 = Sub(row.Line37, row.Line38);
            row.Line20 = row.Line39;

            // Example: with `Line3` at 1000 and `Line39` at 400, `Line20` is 400, `Line21` is 600
            // and `TP_D.Line234` is 300.
            if (row.Line20 > row.Line3)
                row.Line20 = row.Line3;

            row.Line21 = Sub(row.Line3, row.Line20);
            row.Line22 = DolMultiply(row.Line21, 0.5);
            TP_D.Line234 = row.Line22;
        }

        public bool RequireTP348(int index)
        {
            // An index past the last `TP348` row yields false instead of an out-of-range access.
            if (_qcDataRep.TP348.Rows.Count <= index)
                return false;

            TaxQCDataRep.TP348Row row = _qcDataRep.TP348.Rows[index] as TaxQCDataRep.TP348Row;
            return Nzero(row.Line24);
        }

        /// <summary>
        /// The Quebec amounts are computed first, so `TP_D.Line228` is set before the base
        /// calculation runs.
        /// </summary>
        protected override void ProcessMovingExpenses()
        {
            ProcessTP348();
            base.ProcessMovingExpenses();
        }

        /// <summary>
        /// Returns at once while `_addingRow` is set. `ProcessMovingExpenses(int)` sets that flag
        /// around the `SetData` call that creates a missing `TP348` row. Otherwise `Line228` is
        /// rebuilt from zero as the sum over every `T1M` row.
        /// </summary>
        private void ProcessTP348()
        {
            if (_addingRow)
                return;

            TP_D.Line228 = 0;

            for (int i = 0; i < engMgr.DataCache.T1M.Rows.Count; i++)
            {
                TP_D.Line228 += ProcessMovingExpenses(i);
            }
        }

        /// <summary>
        /// Computes the deductible amount for one move, pairing `T1M` row `rowid` with the `TP348`
        /// row at the same index. A missing `TP348` row is first created through `SetData` with the
        /// taxpayer's SIN.
        /// </summary>
        private double ProcessMovingExpenses(int rowid)
        {
            if (_qcDataRep.TP348.Rows.Count <= rowid)
            {
                _addingRow = true;
                engMgr.SetData(_qcDataRep.TP348, nameof(TaxQCDataRep.TP348Row.SIN), rowid, engMgr.SIN);
            }
            // Cleared on every call, so the guard in `ProcessTP348` lasts only for the `SetData`
            // call above.
            _addingRow = false;

            TaxQCDataRep.TP348Row TP348row = _qcDataRep.TP348.Rows[rowid] as TaxQCDataRep.TP348Row;
            TaxDataRep.T1MRow qcT1M = engMgr.DataCache.T1M.Rows[rowid] as TaxDataRep.T1MRow;

            // Moves under 40 of distance difference contribute nothing and clear the `T1M` totals.
            // For example, 100 less 70 gives 30, which returns 0.
            qcT1M.Dst3 = Sub(qcT1M.Dst1, qcT1M.Dst2);
            if (qcT1M.Dst3 < 40)
            {
                qcT1M.Line20 = 0;
                qcT1M.Line18 = 0;
                return 0;
            }

            double totalExpenses = 0;
            for (int i = 1; i <= 15; i++)
            {
                totalExpenses += GetValue(engMgr.DataCache.T1M, "Line" + i, rowid);
            }

            totalExpenses += TP348row.Line13;
            totalExpenses += TP348row.Line17;
            TP348row.Line18 = totalExpenses;
            // `Line24` is the expense total less `Line21` (the `LD`, `LE` and `LG` result plus
            // `Line20`), capped at the `T1M` row's `Line19`. This capped value is what the caller
            // adds to `TP_D.Line228`.
            TP348row.Line19 = Sub(TP348row.LD + TP348row.LE, TP348row.LG);
            TP348row.Line21 = TP348row.Line19 + TP348row.Line20;
            TP348row.Line22 = Sub(TP348row.Line18, TP348row.Line21);
            TP348row.Line24 = TP348row.Line22;
            if (TP348row.Line24 > qcT1M.Line19)
                TP348row.Line24 = qcT1M.Line19;

            return TP348row.Line24;
        }

        public bool RequireTP776_42
        {
            get
            {
                // `TP_E.Line15` is written by `ProcessTP776_42`, so this reflects that method's
                // last run.
                return Nzero(TP_E.Line15);
            }
        }

        /// <summary>
        /// Builds the `TP776_42` worksheet from row 0 of `TP_G` and `TP_N`, the `TP_D` and `TP_E`
        /// lines and the worksheet's own input lines. It writes its two results to `TP_E.Line15`
        /// and `TP_E.Line13`. `L166` reads `TP_D.Line234`, so `ProcessTP232_1` must run first for a
        /// current figure.
        /// </summary>
        private void ProcessTP776_42()
        {
            TaxQCDataRep.TP_GRow TP_G0 = _qcDataRep.TP_G.Rows[0] as TaxQCDataRep.TP_GRow;
            TaxQCDataRep.TP_NRow TP_N0 = _qcDataRep.TP_N.Rows[0] as TaxQCDataRep.TP_NRow;

            TP776_42.L23 = 40000;
            TP776_42.L86 = TP_G0.Line98 + TP776_42.L85;
            // `L87` is `TP_G0.Line98` floored at zero. For example, with `Line98` at 300 and `L85`
            // at 50, `L86` is 350, `L87` is 300 and `L88` is 50.
            if (TP_G0.Line98 < 0)
                TP776_42.L87 = 0;
            else
                TP776_42.L87 = TP_G0.Line98;
            TP776_42.L88 = Sub(TP776_42.L86, TP776_42.L87);
            TP776_42.L97 = Sub(TP776_42.L95, TP776_42.L96);
            TP776_42.L101 = TP776_42.L99 + TP776_42.L100;
            TP776_42.L102 = Sub(TP776_42.L98, TP776_42.L101);
            TP776_42.L104 = TP776_42.L97 + TP776_42.L102 + TP776_42.L103;
            TP776_42.L109 = TP776_42.L107 + TP776_42.L108;
            TP776_42.L117 = TP776_42.L112 + TP776_42.L113 + TP776_42.L116;
            TP776_42.L119 = Sub(TP776_42.L117, TP776_42.L118);
            TP776_42.L126 = GetValue(_qcDataRep.TP_D297, "Line13");
            TP776_42.L127 = TP776_42.L122 + TP_D.Line241 + GetValue(_qcDataRep.TP_D250, "L09") + TP776_42.L126;
            TP776_42.L130 = TP776_42.L128 + TP776_42.L129;
            TP776_42.L131 = Sub(TP776_42.L127, TP776_42.L130);
            TP776_42.L137 = TP776_42.L135 + TP776_42.L136;
            TP776_42.L139 = Sub(TP776_42.L137, TP776_42.L138);
            TP776_42.L155 = TP776_42.L150 + TP776_42.L151 + TP776_42.L153 + TP776_42.L154;
            TP776_42.L158 = DolMultiply(TP776_42.L158_1, 0.5);
            TP776_42.L159 = TP776_42.L156 + TP776_42.L158;
            TP776_42.L160 = TP_D.Line287_1 + TP_D.Line287_2 + TP776_42.L155 + TP776_42.L159;
            TP776_42.L163_1 = TP_D.Line166 + TP_D.Line167;
            // This and some later lines use plain subtraction instead of `Sub`, so they can carry
            // negative values into the totals.
            TP776_42.L163_2 = TP_D.Line128 - TP776_42.L163_1;
            TP776_42.L166 = TP_D.Line234 + TP_D.Line290;
            TP776_42.L170 = TP776_42.L166 - TP776_42.L168;
            TP776_42.L171 = DolMultiply(TP776_42.L170, 0.6);
            TP776_42.L172 = TP776_42.L162 + TP776_42.L163_2 + TP776_42.L171;
            TP776_42.L182 = TP_N0.Line18 + TP_N0.Line54;
            TP776_42.L189 = TP776_42.L117;
            // `L189` is the smaller of `L117` and `L119`. Likewise, `L194` is the smaller of
            // `L192` and `L131`.
            if (TP776_42.L189 > TP776_42.L119)
                TP776_42.L189 = TP776_42.L119;
            TP776_42.L192 = TP_N0.Line14 + TP776_42.L122;
            TP776_42.L194 = TP776_42.L192;
            if (TP776_42.L194 > TP776_42.L131)
                TP776_42.L194 = TP776_42.L131;
            TP776_42.L198 = TP_N0.Line52 + TP776_42.L168;
            TP776_42.L199 = DolMultiply(TP776_42.L198, 0.6);
            TP776_42.L200 = TP776_42.L104 + TP776_42.L109 + TP776_42.L189 + TP776_42.L194 + TP776_42.L154 + TP776_42.L199;
            TP776_42.L201 = TP776_42.L182 - TP776_42.L200;
            TP776_42.L209 = TP_N0.Line34 + TP776_42.L88;
            TP776_42.L209_2 = TP776_42.L209 - TP776_42.L209_1;
            TP776_42.L210 = DolMultiply(TP776_42.L209_2, 0.6);
            TP776_42.L211 = TP_N0.Line36 + TP776_42.L88 + TP776_42.L210;
            TP776_42.L213 = TP776_42.L211 - TP776_42.L163_2;
            TP776_42.L215 = Sub(TP776_42.L201, TP776_42.L213);
            TP776_42.L222 = TP_N0.Line40 + TP_N0.Line64;
            TP776_42.L224 = TP776_42.L222 - TP776_42.L215;
            TP776_42.L233 = Sub(TP776_42.L213, TP776_42.L201);
            TP776_42.L235 = TP776_42.L233;
            // `L235` is limited by `L234` and by `TP_D.Line252`. `L244` keeps the part of
            // `Line252` not used by `L235`.
            if (TP776_42.L235 > TP776_42.L234)
                TP776_42.L235 = TP776_42.L234;
            if (TP776_42.L235 > TP_D.Line252)
                TP776_42.L235 = TP_D.Line252;
            TP776_42.L244 = TP_D.Line252 - TP776_42.L235;
            TP776_42.L1 = TP_D.Line299;
            TP776_42.L8 = TP776_42.L86;
            TP776_42.L10 = DolMultiply(TP776_42.L8, 0.6);
            TP776_42.L18 = TP776_42.L1 + TP776_42.L88 + TP776_42.L104 + TP776_42.L109 +
                TP776_42.L119 + TP776_42.L131 + TP776_42.L139 + TP776_42.L10 +
                TP776_42.L244 + TP776_42.L16 + TP776_42.L160;
            TP776_42.L21 = TP776_42.L172 + TP776_42.L224;
            TP776_42.L22 = TP776_42.L18 - TP776_42.L21;
            // The fixed 40000 on `L23` is deducted before the 16% rate. Example: an `L22` of 50000
            // gives `L24` 10000 and `L26` 1600.
            TP776_42.L24 = Sub(TP776_42.L22, TP776_42.L23);
            TP776_42.L26 = DolMultiply(TP776_42.L24, 0.16);
            TP776_42.L26_2 = TP_D.Line398_1;
            TP776_42.L27 = TP_D.Line399 - TP776_42.L26_2;
            TP776_42.L30 = Sub(TP776_42.L26, TP776_42.L27);
            // Unless `L31_1` is checked, the percentage `L31` is forced to 100. Example: an `L30`
            // of 1000 with `L31` at 60 gives `L32` 600.
            if (!IsChecked(TP776_42, nameof(TP776_42.L31_1)))
                TP776_42.L31 = 100;
            TP776_42.L32 = TP776_42.L30 * TP776_42.L31 / 100;
            // `L34` becomes `TP_E.Line15`, the value that `RequireTP776_42` tests.
            TP776_42.L34 = Sub(TP776_42.L32, TP_E.Line409);
            TP_E.Line15 = TP776_42.L34;
            TP776_42.L40 = TP_D.Line430;
            // A negative `TP_D.Line430` is treated as zero before `Line431` is subtracted.
            if (TP776_42.L40 < 0)
                TP776_42.L40 = 0;
            TP776_42.L42 = Sub(TP776_42.L40, TP_D.Line431);
            TP776_42.L43 = TP_E.Line405;
            TP776_42.L47 = TP_D.Line399 + TP_E.Line411 + TP_D.Line415 + TP_D.Line431 + TP776_42.L30;
            TP776_42.L47_1 = Sub(TP776_42.L43, TP776_42.L47);
            TP776_42.L48 = TP776_42.L47_1 * TP776_42.L31 / 100;
            TP776_42.L50 = TP776_42.L42;
            // `L50` is the smallest of `L42`, `L48` and `L49`. It becomes `TP_E.Line13`, and the
            // unused part of `L49` goes to `L60`.
            if (TP776_42.L50 > TP776_42.L48)
                TP776_42.L50 = TP776_42.L48;
            if (TP776_42.L50 > TP776_42.L49)
                TP776_42.L50 = TP776_42.L49;
            TP_E.Line13 = TP776_42.L50;
            TP776_42.L51 = TP776_42.L32;
            TP776_42.L56 = TP776_42.L42 + TP_E.Line409 + TP_D.Line414 + TP_D.Line422 + TP_D.Line424;
            TP776_42.L58 = Sub(TP776_42.L56, TP776_42.L50);
            TP776_42.L59 = Sub(TP776_42.L51, TP776_42.L58);
            TP776_42.L60 = Sub(TP776_42.L49, TP776_42.L50);
            TP776_42.L61 = TP776_42.L59 + TP776_42.L60;
            TP776_42.L63 = TP776_42.L61 + TP776_42.L62;
        }

        /// <summary>
        /// True when row 0 of `TP78_4` has a non-zero `Line12`.
        /// </summary>
        public bool RequireTP78_4
        {
            get
            {
                TaxQCDataRep.TP78_4Row row = _qcDataRep.TP78_4.Rows[0] as TaxQCDataRep.TP78_4Row;
                return Nzero(row.Line12);
            }
        }
    }
}
