/*
 * Checks and computes Quebec schedules J, K, L, M, N and O, mostly by reading the first row of
 * each schedule's table in _qcDataRep or of TP_D and TP_K and writing derived lines back. The
 * Error methods only append localized messages to the caller's StringCollection and change no
 * data. ProcessSK must run before RequireSK, PostProcessAnnexeK and ErrorScheduleK give meaningful
 * answers, because those read TP_D.Line449, Line48, Line62, Line76 and Line98 as ProcessSK left
 * them. Results flow into TP_D (Line449, Line449N, Line385, Line252, Line260), where other
 * schedules pick them up. ProcessSL can re-run Schedule 8, Schedule 10 and federal tax, guarded by
 * the shared avoid_reentry flag.
 */
using System;
using System.Collections.Specialized;
using System.Xml;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        #region Processing Code

        /// <summary>
        /// Validates schedule J and appends one localized message per failed rule, so a single call
        /// can add several messages. The Line2 rules come first, then the box 3 and box 6 rule,
        /// then one pass over the twelve months that range-checks columns 2 to 7 and the age-factor
        /// lines.
        /// </summary>
        private void ErrorSJ(StringCollection errors)
        {
            // Indexing Rows[0] throws if TP_J has no rows, so the table must already hold its
            // single row.
            var tp_j = (TaxQCDataRep.TP_JRow)_qcDataRep.TP_J.Rows[0];

            // Box 1 - Line 2
            if (Nzero(tp_j.Line2) && Nzero(tp_j.Line36))
            {
                // The else-if below runs only when Line36 is zero, so at most one of the two Line2
                // messages is added per call.
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleJLine2TPZ1029));
            }
            else if (Nzero(tp_j.Line2))
            {
                // A text field counts as filled only when it is non-null and non-empty, and a
                // single filled field or nonzero amount is enough to add the message.
                if ((!tp_j.IsPCNull() && tp_j.PC.Length > 0) || (!tp_j.Isck6Null() && IsChecked(tp_j.ck6)) || (!tp_j.IsAdNumNull() && tp_j.AdNum.Length > 0) || (!tp_j.IsAdStrNull() && tp_j.AdStr.Length > 0) || (!tp_j.IsAdCityNull() && tp_j.AdCity.Length > 0) || (!tp_j.IsAdCityNull() && tp_j.AdCity.Length > 0) || (!tp_j.IsPhoneNull() && tp_j.Phone.Length > 0) || (Nzero(tp_j.Line22) || Nzero(tp_j.Line34) || Nzero(tp_j.Line75) || Nzero(tp_j.Line90)))
                {
                    errors.Add(TaxEngineNLS.ErrorMessage(MSGID.ScheduleJLine2Error));
                }
            }
            // This rule is independent of the Line2 checks, so it can add its message alongside
            // either of them.
            if (!tp_j.Isck3Null() && tp_j.ck3.StartsWith("Y") && !tp_j.Isck6Null() && tp_j.ck6.StartsWith("Y"))
            {
                errors.Add(TaxEngineNLS.ErrorMessage(MSGID.Box6Error));
            }
            #region Lines 10 - 21
            // Each min/max pair bounds one monthly column suffix: 2 uses min and maxAmt, 3 the
            // care pair, 4 the elder-care pair, 5 the kid pair, 6 the baggip pair and 7 minMedical
            // with maxMedandTransp.
            const double min = 100;
            const double maxAmt = 375;
            const double minCare = 50;
            const double maxCareLimit = 125;
            const double minElderCare = 50;
            const double maxElderCareLimit = 125;
            const double minKid = 100;
            const double maxKindergardenLimit = 800;
            const double minBaggip = 100;
            const double maxBaggiepLimit = 250;
            const double minMedical = 100;
            // Not const because the loop raises it by 10% of each month's column-1 value before
            // testing column 7, so a month's cap includes all earlier months. Example: column 1 at
            // 1000 in Jan and 2000 in Feb gives a Jan cap of 700 and a Feb cap of 900.
            double maxMedandTransp = 600;
            bool french = (TaxApplication.taxFormLanguage == TaxFormLanguage.FRENCH);
            // The English abbreviations are also used to build column names such as "Jan1" to
            // "Jan7", so they must match TP_J's columns; the French names appear only in message
            // text.
            string[] months = new string[] { "Jan", "Feb", "Mar", "Apr", "May", "Jun", "Jul", "Aug", "Sep", "Oct", "Nov", "Dec" };
            string[] months_french = new string[] { "Janvier", "Février", "Mars", "Avril", "Mai", "Juin", "Juillet", "Août", "Septembre", "Octobre", "Novembre", "Décembre" };
            // Index i maps month i to one of Line10 to Line21, and the message reports 10 + i, so
            // index 0 reports "10" and index 11 reports "21".
            string[] ageFactor = new string[] { "Line10", "Line11", "Line12", "Line13", "Line14", "Line15", "Line16", "Line17", "Line18", "Line19", "Line20", "Line21" };
            for (int i = 0; i < 12; i++)
            {
                // A zero column-1 value for a month skips every range check for that month, though
                // the age-factor check below still runs.
                double lUser = GetValue(_qcDataRep.TP_J, months[i] + "1");
                maxMedandTransp += lUser * 0.1;
                string lMonth = french ? months_french[i] : months[i];
                double lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "2");
                if (Nzero(lUser) && Nzero(lSpouse))
                {
                    // A zero value is never flagged, only a nonzero one outside the bounds.
                    // Example: Jan1 = 500 and Jan2 = 50 gives 50 < 100, so TPJ_ERR1 is added with
                    // "Jan" and "2".
                    if (lSpouse < min || lSpouse > maxAmt)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "2"));
                    }
                }
                lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "3");
                if (Nzero(lUser) && Nzero(lSpouse))
                {
                    if (lSpouse < minCare || lSpouse > maxCareLimit)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "3"));
                    }
                }
                lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "4");
                if (Nzero(lUser) && Nzero(lSpouse))
                {
                    if (lSpouse < minElderCare || lSpouse > maxElderCareLimit)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "4"));
                    }
                }
                lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "5");
                if (Nzero(lUser) && Nzero(lSpouse) && Nzero(lSpouse))
                {
                    if (lSpouse < minKid || lSpouse > maxKindergardenLimit)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "5"));
                    }
                }
                lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "6");
                if (Nzero(lUser) && Nzero(lSpouse))
                {
                    if (lSpouse < minBaggip || lSpouse > maxBaggiepLimit)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "6"));
                    }
                }
                lSpouse = GetValue(_qcDataRep.TP_J, months[i] + "7");
                if (Nzero(lUser) && Nzero(lSpouse))
                {
                    // The upper bound here is the running cap, so the same column-7 amount can
                    // fail in January and pass in a later month.
                    if (lSpouse < minMedical || lSpouse > maxMedandTransp)
                    {
                        errors.Add(TaxEngineNLS.ErrorMessage2(MSGID.TPJ_ERR1, lMonth, "7"));
                    }
                }
                // This check is not gated on lUser: when the month's column-1 value is zero, any
                // positive age-factor value exceeds 0 and is flagged. Example: lUser = 1000 and
                // Line10 = 900 exceeds 800, so the message reports "10".
                if (GetValue(_qcDataRep.TP_J, ageFactor[i]) > lUser * 0.8)
                {
                    errors.Add(TaxEngineNLS.ErrorMessage1(MSGID.TPJ_ERR2, Convert.ToString((10 + i))));
                }
            }
            #endregion
        }

        #region Calculation
        /// <summary>
        /// True when ProcessSK produced a nonzero Line98, or when no box is set in Line449 and
        /// Line447 is zero; both inputs are written by ProcessSK, so it should run first.
        /// </summary>
        public bool RequireSK
        {
            get { return Nzero(TP_K.Line98) || (TP_D.Line449 == 0 && Zero(TP_D.Line447)); }
        }
        /// <summary>
        /// Fills schedule K in a fixed order: first the box code in TP_D.Line449, then income and
        /// exemptions, month counts, the column A/B amount in Line84, the reductions to Line90 and
        /// Line97, and finally Line98 and Line449N. Later branches test Line449 and
        /// serviceCapacity, so the box must be settled before the amounts are computed.
        /// </summary>
        private void ProcessSK()
        {
            var D148 = (TaxQCDataRep.TP_D148Row)_qcDataRep.TP_D148.Rows[0];
            // Holds only for a married return with SpClm checked; it gates the spouse month
            // counts, the Line91 to Line97 block and the box-14 zeroing.
            bool serviceCapacity = (IsQcMaried && IsChecked(TP_K, "SpClm"));
            // Autofill boxes 22, 27, 28, 29, 31, 32 & 34 from forms
            int box = TP_D.Line449;
            int DepChild;
            // do not overwrite boxes that were allocated manually
            if (box <= 0 || box == 22 || (box >= 27 && box != 33 && box != 35))
            {
                // Autofill happens only when the stored code is non-positive, 22, or 27 and above
                // other than 33 and 35; codes such as 15 or 33 are left as entered. Starting from
                // 0 means that when no rule matches, Line449 ends at 0. Example: a stored 28 is
                // recomputed, a stored 15 is kept.
                box = 0;
                int Age = UserAge();
                double TotalIncome;
                int Age2 = SpouseAge();

                if (IsQcMaried)
                {
                    // The age tests are strict, so an Age of exactly 65 matches none of these, and
                    // an Age2 of exactly 60 or 65 misses box 29.
                    if (Age > 65 && Age2 > 65 && D148.Line7 > Box28Threshold)
                        box = 28;
                    else if (Age > 65 && D148.Line7 > Box29Threshold && Age2 > 60 && Age2 < 65)
                        box = 29;
                    else if (Age > 65 && D148.Line7 > Box31Threshold && Age2 < 60)
                        box = 31;
                    TotalIncome = TP_D.Line275 + TP_D.Line51;
                    // This test runs after the age chain and overrides any box chosen there when
                    // combined Line275 and Line51 is at or below Box34Threshold.
                    if (TotalIncome <= Box34Threshold)
                        box = 34;
                }
                else
                {
                    // For a single return the first match wins: under 18 gives 22, over 65 with
                    // D148.Line7 above Box27Threshold gives 27, otherwise low combined income
                    // gives 32.
                    if (Age < 18)
                        box = 22;
                    else if (Age > 65 && D148.Line7 > Box27Threshold)
                        box = 27;
                    else if (TP_D.Line275 + TP_D.Line51 <= Box32Threshold)
                        box = 32;

                }
            }
            // Written back on every call, so the kept or recomputed code is what the rest of this
            // method, RequireSK and ErrorScheduleK read.
            TP_D.Line449 = box;

            // Line 41 - 46
            #region 41 - 46
            if (IsQcMaried)
                TP_K.Line41 = VAL_SKLine41a;
            else
                TP_K.Line41 = VAL_SKLine41b;
            // DependantChildrens rescans the dependants on each access, so it is read once into a
            // local.
            DepChild = DependantChildrens;
            // Both are reset first so a married return can only get Line42 and a single return
            // only Line44; zero dependants leaves both at 0.
            TP_K.Line42 = TP_K.Line44 = 0;
            if (IsQcMaried)
            {
                if (DepChild == 1)
                    TP_K.Line42 = VAL_SKLine42a;
                else if (DepChild > 1)
                    TP_K.Line42 = VAL_SKLine42b;
            }
            else if (DepChild == 1)
                TP_K.Line44 = VAL_SKLine44a;
            else if (DepChild > 1)
                TP_K.Line44 = VAL_SKLine44b;
            if (TP_D.Line449 >= 14 && !serviceCapacity)
            {
                TP_K.Line36 = TP_K.Line37 = 0;
                TP_K.Line41 = TP_K.Line44 = 0;
            }
            else
            {
                TP_K.Line36 = TP_D.Line275;
                TP_K.Line37 = TP_D.Line51;
            }
            TP_K.Line40 = TP_K.Line36 + TP_K.Line37;
            TP_K.Line46 = TP_K.Line41 + TP_K.Line42 + TP_K.Line44;
            #endregion
            // Line 48
            TP_K.Line48 = Sub(TP_K.Line40, TP_K.Line46);
            // When Line48 is zero, the half-year counts and their totals are cleared instead of
            // being recounted from the month boxes.
            if (Zero(TP_K.Line48))
            {
                TP_K.Line74 = 0;
                TP_K.Line61 = 0;
                TP_K.Line62 = 0;
                TP_K.Line75 = 0;
                TP_K.Line76 = 0;
            }
            else
            {
                // Calculate only when required
                #region 60 - 62
                if (IsChecked(TP_K, "Line50") || IsChecked(TP_K, "Line51") || IsChecked(TP_K, "Line52") || IsChecked(TP_K, "Line53") ||
                    IsChecked(TP_K, "Line54") || IsChecked(TP_K, "Line55") || IsChecked(TP_K, "Line56") || IsChecked(TP_K, "Line57") ||
                    IsChecked(TP_K, "Line58") || IsChecked(TP_K, "Line59"))
                {
                    // Months are counted only when at least one of boxes 50 to 59 is checked;
                    // column names are used exactly as stored, including "Fev1" and "Mai1".
                    // Example: Jan1, Mar1 and Jul1 checked gives Line60 = 2, Line61 = 1 and Line62
                    // = 3.
                    TP_K.Line60 = 0;
                    if (IsChecked(TP_K, "Jan1")) TP_K.Line60++;
                    if (IsChecked(TP_K, "Fev1")) TP_K.Line60++;
                    if (IsChecked(TP_K, "Mar1")) TP_K.Line60++;
                    if (IsChecked(TP_K, "Apr1")) TP_K.Line60++;
                    if (IsChecked(TP_K, "Mai1")) TP_K.Line60++;
                    if (IsChecked(TP_K, "Jun1")) TP_K.Line60++;
                    TP_K.Line61 = 0;
                    if (IsChecked(TP_K, "Jul1")) TP_K.Line61++;
                    if (IsChecked(TP_K, "Aug1")) TP_K.Line61++;
                    if (IsChecked(TP_K, "Sep1")) TP_K.Line61++;
                    if (IsChecked(TP_K, "Oct1")) TP_K.Line61++;
                    if (IsChecked(TP_K, "Nov1")) TP_K.Line61++;
                    if (IsChecked(TP_K, "Dec1")) TP_K.Line61++;
                    TP_K.Line62 = TP_K.Line60 + TP_K.Line61;
                }
                else
                {
                    TP_K.Line60 = 0;
                    TP_K.Line61 = 0;
                    TP_K.Line62 = 0;
                }
                #endregion
                #region 73 - 75
                // Same counting with the "2" suffix, but it also requires serviceCapacity, so a
                // single return always ends with Line74 to Line76 at 0.
                if (serviceCapacity && (IsChecked(TP_K, "Line64") || IsChecked(TP_K, "Line65") || IsChecked(TP_K, "Line66") || IsChecked(TP_K, "Line67") ||
                    IsChecked(TP_K, "Line68") || IsChecked(TP_K, "Line69") || IsChecked(TP_K, "Line70") || IsChecked(TP_K, "Line71") ||
                    IsChecked(TP_K, "Line72") || IsChecked(TP_K, "Line73")))
                {
                    TP_K.Line74 = 0;
                    if (IsChecked(TP_K, "Jan2")) TP_K.Line74++;
                    if (IsChecked(TP_K, "Fev2")) TP_K.Line74++;
                    if (IsChecked(TP_K, "Mar2")) TP_K.Line74++;
                    if (IsChecked(TP_K, "Apr2")) TP_K.Line74++;
                    if (IsChecked(TP_K, "Mai2")) TP_K.Line74++;
                    if (IsChecked(TP_K, "Jun2")) TP_K.Line74++;
                    TP_K.Line75 = 0;
                    if (IsChecked(TP_K, "Jul2")) TP_K.Line75++;
                    if (IsChecked(TP_K, "Aug2")) TP_K.Line75++;
                    if (IsChecked(TP_K, "Sep2")) TP_K.Line75++;
                    if (IsChecked(TP_K, "Oct2")) TP_K.Line75++;
                    if (IsChecked(TP_K, "Nov2")) TP_K.Line75++;
                    if (IsChecked(TP_K, "Dec2")) TP_K.Line75++;
                    TP_K.Line76 = TP_K.Line74 + TP_K.Line75;
                }
                else
                {
                    TP_K.Line74 = 0;
                    TP_K.Line75 = 0;
                    TP_K.Line76 = 0;
                }
                #endregion
            }
            // Line 77 onwards
            TP_K.Line78B1 = VAL_SKLine78b1;
            TP_K.Line78B2 = VAL_SKLine78b2;
            TP_K.Line82B1 = VAL_SKLine82b1;
            TP_K.Line82B2 = VAL_SKLine82b2;
            // Column A takes no reduction, so below Line79A1 and Line79A2 end up as Sub of the
            // Line77 value and zero.
            TP_K.Line78A1 = 0;
            TP_K.Line78A2 = 0;

            // Zeroes every A/B column cell so the column not chosen below keeps no stale value
            // from an earlier run. It also clears Line86, Line89, Line90, Line97 and L801, which
            // are recomputed only under the Line449 and serviceCapacity conditions.
            ClearSK_C();
            #region Line 77 - 88
            // if line 48 does not exceed the threshold take the A column else take the B column
            if (TP_K.Line48 <= VAL_SKTheshold1)
            {
                // Line48 at or below VAL_SKTheshold1 selects column A. A single return fills the
                // ...1 cells and Line78/Line80/Line82, and a married return fills the ...2 cells
                // and L781/L801/L821 with Line80 set to 0.
                if (!IsQcMaried)
                {
                    TP_K.Line77A1 = TP_K.Line48;
                    TP_K.Line79A1 = Sub(TP_K.Line77A1, TP_K.Line78A1);
                    TP_K.Line81A1 = DolMultiply(TP_K.Line79A1, VAL_SKLine80a1);
                    TP_K.Line83A1 = TP_K.Line81A1 + 0;
                    // Column A has no fixed addition (the + 0), and the result is capped at
                    // VAL_SKMax before it becomes Line84.
                    if (TP_K.Line83A1 > VAL_SKMax)
                        TP_K.Line83A1 = VAL_SKMax;
                    TP_K.Line84 = TP_K.Line83A1;
                    TP_K.Line78 = TP_K.Line78A1;
                    // The multiplier is stored times 100 for display, so a multiplier of 0.05 is
                    // shown as 5.
                    TP_K.Line80 = VAL_SKLine80a1 * 100;
                    TP_K.Line82 = 0;
                }
                else
                {
                    TP_K.Line77A2 = TP_K.Line48;
                    TP_K.Line79A2 = Sub(TP_K.Line77A2, TP_K.Line78A2);
                    TP_K.Line81A2 = DolMultiply(TP_K.Line79A2, VAL_SKLine80a2);
                    TP_K.Line83A2 = TP_K.Line81A2 + 0;
                    if (TP_K.Line83A2 > VAL_SKMax)
                        TP_K.Line83A2 = VAL_SKMax;
                    TP_K.Line84 = TP_K.Line83A2;
                    TP_K.Line80 = 0;
                    TP_K.L781 = TP_K.Line78A2;
                    TP_K.L801 = VAL_SKLine80a2 * 100;
                    TP_K.L821 = 0;
                }

            }
            else
            {
                // Above the threshold, column B subtracts the B reduction, multiplies by the B
                // multiplier, adds the fixed Line82 amount and then caps at VAL_SKMax.
                if (!IsQcMaried)
                {
                    TP_K.Line77B1 = TP_K.Line48;
                    TP_K.Line79B1 = Sub(TP_K.Line77B1, TP_K.Line78B1);
                    TP_K.Line81B1 = DolMultiply(TP_K.Line79B1, VAL_SKLine80b1);
                    TP_K.Line82 = VAL_SKLine82b1;
                    TP_K.Line83B1 = TP_K.Line81B1 + TP_K.Line82;
                    if (TP_K.Line83B1 > VAL_SKMax)
                        TP_K.Line83B1 = VAL_SKMax;
                    TP_K.Line84 = TP_K.Line83B1;
                    TP_K.Line78 = TP_K.Line78B1;
                    TP_K.Line80 = VAL_SKLine80b1 * 100;
                }
                else
                {
                    TP_K.Line77B2 = TP_K.Line48;
                    TP_K.Line79B2 = Sub(TP_K.Line77B2, TP_K.Line78B2);
                    TP_K.Line81B2 = DolMultiply(TP_K.Line79B2, VAL_SKLine80b2);
                    TP_K.Line83B2 = TP_K.Line81B2 + VAL_SKLine82b2;
                    if (TP_K.Line83B2 > VAL_SKMax)
                        TP_K.Line83B2 = VAL_SKMax;
                    TP_K.Line84 = TP_K.Line83B2;
                    TP_K.Line80 = 0;
                    TP_K.L781 = TP_K.Line78B2;
                    TP_K.L801 = VAL_SKLine80b2 * 100;
                    TP_K.L821 = VAL_SKLine82b2;
                }

            }

            if (TP_D.Line449 == 0)
            {
                TP_K.Line85 = DolMultiply(TP_K.Line84, TP_K.Line62 / 12.0);
                TP_K.Line86 = Sub(TP_K.Line84, TP_K.Line85);
                TP_K.Line87 = VAL_SKLine87;
                TP_K.Line88_1 = DolMultiply(TP_K.Line60, VAL_SKLine88_1);
                TP_K.Line88_2 = DolMultiply(TP_K.Line61, VAL_SKLine88_2);
                TP_K.Line88 = TP_K.Line88_1 + TP_K.Line88_2;
                TP_K.Line89 = Sub(TP_K.Line87, TP_K.Line88);
                // Line90 is the smaller of the month-reduced amount Line86 and the remaining
                // allowance Line89.
                if (TP_K.Line86 > TP_K.Line89)
                    TP_K.Line90 = TP_K.Line89;
                else
                    TP_K.Line90 = TP_K.Line86;
                // Line94 is assigned only inside this branch, and Line96 in the block below reads
                // it.
                TP_K.Line94 = VAL_SKLine94;
            }
            #endregion
            #region 91 - 97
            // Mirrors the Line85 to Line90 steps for the spouse months and takes the smaller of
            // Line93 and Line96 as Line97.
            if (serviceCapacity)
            {
                TP_K.Line91 = TP_K.Line84;
                TP_K.Line92 = DolMultiply(TP_K.Line91, TP_K.Line76 / 12.0);
                TP_K.Line93 = Sub(TP_K.Line91, TP_K.Line92);
                TP_K.Line95_1 = DolMultiply(TP_K.Line74, VAL_SKLine95_1);
                TP_K.Line95_2 = DolMultiply(TP_K.Line75, VAL_SKLine95_2);
                TP_K.Line95 = TP_K.Line95_1 + TP_K.Line95_2;
                TP_K.Line96 = Sub(TP_K.Line94, TP_K.Line95);
                if (TP_K.Line93 < TP_K.Line96)
                    TP_K.Line97 = TP_K.Line93;
                else
                    TP_K.Line97 = TP_K.Line96;
                // For a linked spouse, 20 is written to the spouse's Line449. By this method's own
                // autofill rule, 20 is a code that is kept rather than recomputed.
                if (IsLinked)
                {
                    spouseEngMgr.SetData("TP_D", "Line449", 20);
                }
            }
            else
            {
                TP_K.Line91 = 0;
                TP_K.Line92 = 0;
                TP_K.Line93 = 0;
                TP_K.Line95 = 0;
                TP_K.Line96 = 0;
                TP_K.Line97 = 0;
                TP_K.Line95_1 = 0;
                TP_K.Line95_2 = 0;
            }
            #endregion
            // Line98 is the figure RequireSK tests, so a zero here leaves schedule K required only
            // through the Line449/Line447 condition.
            TP_K.Line98 = TP_K.Line90 + TP_K.Line97;
            if (TP_D.Line449 >= 14 && !serviceCapacity)
                TP_K.L801 = 0;

            // Line449N repeats the box code only when no amount was claimed; otherwise it is 0.
            TP_D.Line449N = Nzero(TP_K.Line98) ? 0 : TP_D.Line449;
        }
        /// <summary>
        /// Removes the unused month-box elements from the output XML: K80 and K50 to K59 when a box
        /// of 14 or higher applies without serviceCapacity, or when Line48 is zero. In that same
        /// case it also removes K64 to K73 when Line76 is zero. It reads ProcessSK's results, so it
        /// must run after ProcessSK.
        /// </summary>
        private void PostProcessAnnexeK(XmlDocument xdoc)
        {
            bool serviceCapacity = (IsQcMaried && IsChecked(TP_K, "SpClm"));
            if ((TP_D.Line449 >= 14 && !serviceCapacity) || Zero(TP_K.Line48))
            {
                string[] Ks = new string[] { "K80", "K50", "K51", "K52", "K53", "K54", "K55", "K56", "K57", "K58", "K59" };
                foreach (string k in Ks)
                {
                    XmlElement acct = xdoc.DocumentElement;
                    XmlNode aNode;
                    // The absolute path matches only direct children of the root, and
                    // SelectSingleNode returns just the first match, so at most one element per
                    // name is removed; a missing element is skipped through the null check.
                    aNode = acct.SelectSingleNode("/" + acct.Name + "/" + k);
                    if (aNode != null)
                        acct.RemoveChild(aNode);
                }

                if (TP_K.Line76 == 0)
                {
                    Ks = new string[] { "K64", "K65", "K66", "K67", "K68", "K69", "K70", "K71", "K72", "K73" };
                    foreach (string k in Ks)
                    {
                        XmlElement acct = xdoc.DocumentElement;
                        XmlNode aNode;
                        aNode = acct.SelectSingleNode("/" + acct.Name + "/" + k);
                        if (aNode != null)
                            acct.RemoveChild(aNode);
                    }
                }

            }
        }
        /// <summary>
        /// The spouse output drops K64 to K73 whenever Line76 is zero, with no box or Line48
        /// condition.
        /// </summary>
        private void PostProcess_SP_AnnexeK(XmlDocument xdoc)
        {
            if (TP_K.Line76 == 0)
            {
                string[] Ks;
                Ks = new string[] { "K64", "K65", "K66", "K67", "K68", "K69", "K70", "K71", "K72", "K73" };
                foreach (string k in Ks)
                {
                    XmlElement acct = xdoc.DocumentElement;
                    XmlNode aNode;
                    aNode = acct.SelectSingleNode("/" + acct.Name + "/" + k);
                    if (aNode != null)
                        acct.RemoveChild(aNode);
                }
            }

        }
        /// <summary>
        /// Counts a dependant only when dob has exactly 8 characters, taking the first four as the
        /// year. A year difference of 18 or less counts when addr is null or empty; a larger
        /// difference counts when TuiTr_p is nonzero. A non-numeric year makes Convert.ToInt32
        /// throw.
        /// </summary>
        private int DependantChildrens
        {
            get
            {
                int childrens = 0;

                foreach (TaxDataRep.DependantRow dRow in engMgr.DataCache.Dependant.Rows)
                {
                    if (!dRow.IsdobNull() && dRow.dob.Length == 8)
                    {
                        int year = Convert.ToInt32(dRow.dob.Substring(0, 4));
                        if (TaxEngineManager.TAX_YEAR - year <= 18)
                        {
                            if (dRow.IsaddrNull() || dRow.addr.Length == 0)
                                childrens++;
                        }
                        else if (TaxEngineManager.TAX_YEAR - year > 18 && !dRow.IsTuiTr_pNull() && Nzero(dRow.TuiTr_p))
                            childrens++;
                    }
                }
                return childrens;
            }
        }

        private void ErrorScheduleK(StringCollection errors)
        {
            bool english = (TaxApplication.taxFormLanguage == TaxFormLanguage.ENGLISH);
            string errString = english ? "Schedule K: If one of boxes 14 to 35 has a check mark, then the rest of schedule K should not be completed." : "Annexe K: Si l'une des cases 14 à 35 a une coche, alors le reste de l'annexe K ne devrait pas être complété.";
            if (TP_D.Line449 >= 14)
            {
                // The month totals fail on any nonzero value, but Line97 fails only when positive.
                if (TP_K.Line62 != 0 || TP_K.Line76 != 0 || TP_K.Line97 > 0d)
                {
                    errors.Add(errString);
                }
            }
            // Month boxes 50 to 59 checked while Line62 is zero is reported; ProcessSK can leave
            // Line62 at zero with boxes checked when Line48 is zero.
            if (TP_K.Line62 == 0)
            {
                if (IsChecked(TP_K, "Line50") || IsChecked(TP_K, "Line51") || IsChecked(TP_K, "Line52") || IsChecked(TP_K, "Line53") ||
                    IsChecked(TP_K, "Line54") || IsChecked(TP_K, "Line55") || IsChecked(TP_K, "Line56") || IsChecked(TP_K, "Line57") ||
                    IsChecked(TP_K, "Line58") || IsChecked(TP_K, "Line59"))
                {
                    if (TP_D.Line449 >= 14)
                        errors.Add(errString);
                    else
                        errors.Add(english ? "Schedule K: Line 62 is equal to 0 and one or more boxes from 50 to 59 has a check mark." : "Annexe K: Ligne 62 est égal à 0 et une ou plusieurs cases 50-59 a une coche.");
                }
            }
            // Same rule for boxes 64 to 73 against Line76, which ProcessSK also zeroes when
            // serviceCapacity is false.
            if (TP_K.Line76 == 0)
            {
                if (IsChecked(TP_K, "Line64") || IsChecked(TP_K, "Line65") || IsChecked(TP_K, "Line66") || IsChecked(TP_K, "Line67") ||
                    IsChecked(TP_K, "Line68") || IsChecked(TP_K, "Line69") || IsChecked(TP_K, "Line70") || IsChecked(TP_K, "Line71") ||
                    IsChecked(TP_K, "Line72") || IsChecked(TP_K, "Line73"))
                {
                    if (TP_D.Line449 >= 14)
                        errors.Add(errString);
                    else
                        errors.Add(english ? "Schedule K: Line 76 is nil and one or more boxes from 64 to 73 has a check mark." : "Annexe K: Ligne 76 est égal à 0 et une ou plusieurs cases 64-73 a une coche.");
                }
            }

        }
        /// <summary>
        /// Resets every A/B column cell plus the reduction results, so only the branch ProcessSK
        /// takes afterwards holds nonzero values.
        /// </summary>
        private void ClearSK_C()
        {
            TP_K.Line77A1 = 0;
            TP_K.Line79A1 = 0;
            TP_K.Line81A1 = 0;
            TP_K.Line83A1 = 0;

            TP_K.Line77A2 = 0;
            TP_K.Line79A2 = 0;
            TP_K.Line81A2 = 0;
            TP_K.Line83A2 = 0;

            TP_K.Line77B1 = 0;
            TP_K.Line79B1 = 0;
            TP_K.Line81B1 = 0;
            TP_K.Line83B1 = 0;

            TP_K.Line77B2 = 0;
            TP_K.Line79B2 = 0;
            TP_K.Line81B2 = 0;
            TP_K.Line83B2 = 0;

            TP_K.Line97 = 0;

            TP_K.Line90 = 0;
            TP_K.Line86 = 0;
            TP_K.Line89 = 0;
            TP_K.L801 = 0;
        }
        #endregion
        #region Schedule L
        /// <summary>
        /// Schedule L is needed when the total Line34 or any of the listed income pairs is nonzero;
        /// it reads stored values and computes nothing.
        /// </summary>
        public bool RequireSL
        {
            get
            {
                var TP_L = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];
                return (Nzero(TP_L.Line34) ||
                        Nzero(TP_L.Line12) ||
                        Nzero(TP_L.Line22) ||
                        Nzero(TP_L.Line13) ||
                        Nzero(TP_L.Line23) ||
                        Nzero(TP_L.Line14) ||
                        Nzero(TP_L.Line24) ||
                        Nzero(TP_L.Line15) ||
                        Nzero(TP_L.Line25) ||
                        Nzero(TP_L.Line16) ||
                        Nzero(TP_L.Line26));
            }
        }
        /// <summary>
        /// Depends only on LM53.Line1 being nonzero.
        /// </summary>
        public bool RequireLM53
        {
            get
            {
                var lm53 = (TaxQCDataRep.LM53Row)_qcDataRep.LM53.Rows[0];
                return (Nzero(lm53.Line1));
            }
        }
        private void ProcessSL()
        {
            TaxQCDataRep.TP_LRow TP_L = (TaxQCDataRep.TP_LRow)_qcDataRep.TP_L.Rows[0];

            TP_L.Line13 = userIncome.Line168;
            // L1006 is "Yes" only when Line168 is zero in dollars while Line168N is nonzero;
            // otherwise it is cleared to an empty string.
            if (ZeroDol(userIncome.Line168) && Nzero(userIncome.Line168N))
            {
                TP_L.L1006 = "Yes";
            }
            else
            {
                TP_L.L1006 = "";
            }
            TP_L.Line23 = userIncome.Line141;
            TP_L.Line14 = userIncome.Line170;
            TP_L.Line24 = userIncome.Line143;

            TP_L.Line12 = TP_L.Line12_1 + TP_L.Line12_2;
            TP_L.Line22 = TP_L.Line22_1 + TP_L.Line22_2;
            TP_L.Line15 = TP_L.Line15_1 + TP_L.Line15_2;
            TP_L.Line25 = TP_L.Line25_1 + TP_L.Line25_2;
            TP_L.Line27 = TP_L.Line22 + TP_L.Line23 + TP_L.Line24 + TP_L.Line25 + TP_L.Line26;

            // Skipped when L12Over is checked on FS10. A mismatch is a positive Line27 that
            // differs from L12, or a negative Line27 while L12 is nonzero.
            if (!IsChecked(engMgr.DataCache.FS10.Rows[0], "L12Over"))
            {
                double L12 = GetValue(engMgr.DataCache.FS10, "L12");
                if ((TP_L.Line27 > 0 && !DblEqual(L12, TP_L.Line27)) || (TP_L.Line27 < 0 && Nzero(L12)))
                {
                    // Re-process the values that depend on line 27
                    if (!avoid_reentry)
                    {
                        // The flag stops a nested call from starting the same three re-runs again
                        // while they are in progress; it is set back to false once they return.
                        avoid_reentry = true;

                        ProcessSchedule8();
                        ProcessSchedule10();
                        ProcessFederalTax();
                        avoid_reentry = false;
                    }
                }
            }
            // The RL16 LineE amount from GetMultiValue plus the manual part gives Line29, which
            // feeds Line34.
            TP_L.Line29_1 = GetMultiValue("RL16", "LineE");
            TP_L.Line29 = TP_L.Line29_1 + TP_L.Line29_2;
            TP_L.Line34 = TP_L.Line27 + TP_L.Line28 + TP_L.Line29;

            TaxQCDataRep.LM53Row lm53 = (TaxQCDataRep.LM53Row)_qcDataRep.LM53.Rows[0];
            // Line8 is Line6 multiplied by Line7 / 100 and is stored in both LM53 and TP_L.Line40.
            lm53.Line5 = lm53.Line2 + lm53.Line3 + lm53.Line4;
            lm53.Line6 = Sub(lm53.Line1, lm53.Line5);
            TP_L.Line40 = lm53.Line8 = DolMultiply(lm53.Line6, lm53.Line7 / 100);
        }
        #endregion
        #region Schedule M
        /// <summary>
        /// Schedule M is needed when Line60 or Line62 is nonzero.
        /// </summary>
        public bool RequireSM
        {
            get
            {
                double line60 = GetValue(_qcDataRep.TP_M, "Line60");
                double line62 = GetValue(_qcDataRep.TP_M, "Line62");
                return (Nzero(line60) || Nzero(line62));
            }
        }
        /// <summary>
        /// Builds Line52 from Line46 and federal Line319, splits it into the used Line60 and the
        /// remainder Line62, and passes Line60 to TP_D.Line385.
        /// </summary>
        private void ProcessSM()
        {
            TaxQCDataRep.TP_MRow TP_M = (TaxQCDataRep.TP_MRow)_qcDataRep.TP_M.Rows[0];

            // During engMgr.Loading the stored Line48 and Line60 are left untouched, and outside
            // loading their override boxes keep user-entered values.
            if (!IsChecked(TP_M, "L48Over") && !engMgr.Loading)
            {
                TP_M.Line48 = userFederalTax.Line319;
            }
            TP_M.Line52 = TP_M.Line46 + TP_M.Line48;
            if (!IsChecked(TP_M, "L60Over") && !engMgr.Loading)
            {
                TP_M.Line60 = TP_M.Line52;
            }
            // Even an overridden Line60 is capped at Line52 outside loading. Example: Line52 = 500
            // with Line60 entered as 700 gives Line60 = 500 and Line62 = Sub(500, 500).
            if (TP_M.Line60 > TP_M.Line52 && !engMgr.Loading)
            {
                TP_M.Line60 = TP_M.Line52;
            }
            TP_M.Line62 = Sub(TP_M.Line52, TP_M.Line60);
            TP_D.Line385 = TP_M.Line60;
        }
        #endregion
        #region Schedule N
        /// <summary>
        /// Schedule N is needed when Line80 or Line70 is nonzero.
        /// </summary>
        public bool RequireSN
        {
            get
            {
                double line80 = GetValue(_qcDataRep.TP_N, "Line80");
                double line70 = GetValue(_qcDataRep.TP_N, "Line70");
                return (Nzero(line80) || Nzero(line70));
            }
        }
        /// <summary>
        /// Gathers one group of amounts into Line18 and another into Line36, then derives the
        /// Line252 amount for TP_D, the Line80 balance and TP_D.Line260.
        /// </summary>
        private void ProcessSN()
        {
            TaxQCDataRep.TP_NRow TP_N = (TaxQCDataRep.TP_NRow)_qcDataRep.TP_N.Rows[0];

            TP_N.Line12 = TP_D.Line231;
            TP_N.Line18 = TP_N.Line10 + TP_N.Line12 + TP_N.Line14 + TP_N.Line16;

            TP_N.Line20 = TP_D.Line128;
            TP_N.Line22 = TP_D.Line130;
            TP_N.Line26 = GetMultiValue("RL3", "LineJ");
            TP_N.Line28 = GetValue(_qcDataRep.TP_D154, "Line11") * VAL_SNLine28Per;
            TP_N.Line30 = GetMultiValue("RL2", "LineB2");
            if (!IsChecked(TP_N, "Line34_1"))
            {
                TP_N.Line34 = Sub(TP_D.Line139, TP_D.Line292);
            }
            TP_N.Line36 = TP_N.Line20 + TP_N.Line22 + TP_N.Line24 + TP_N.Line26 + TP_N.Line28 + TP_N.Line30 + TP_N.Line32 + TP_N.Line34;
            // Line40 and Line252 take opposite differences of Line18 and Line36. Example: Line18 =
            // 1000 and Line36 = 1500 give Sub(1000, 1500) and Sub(1500, 1000), and Line252 is then
            // lowered to Line70 if it is above it.
            TP_N.Line40 = Sub(TP_N.Line18, TP_N.Line36);
            TP_D.Line252 = Sub(TP_N.Line36, TP_N.Line18);
            if (TP_D.Line252 > TP_N.Line70)
                TP_D.Line252 = TP_N.Line70;

            TP_N.Line50 = TP_D.Line289;
            TP_N.Line54 = TP_N.Line50 + TP_N.Line52;
            TP_N.Line56 = TP_N.Line36;
            TP_N.Line58 = TP_N.Line18;
            TP_N.Line60 = Sub(TP_N.Line56, TP_N.Line58);
            TP_N.Line64 = Sub(TP_N.Line54, TP_N.Line60);

            TP_N.Line72 = TP_N.Line40;
            TP_N.Line74 = TP_N.Line64;
            TP_N.Line76 = TP_N.Line70 + TP_N.Line72 + TP_N.Line74;

            // Line78 reads Line252 after the cap, so Line80 is Line76 minus the capped amount.
            TP_N.Line78 = TP_D.Line252;
            TP_N.Line80 = Sub(TP_N.Line76, TP_N.Line78);

            TP_D.Line260 = TP_N.Line40;//cw line 260 = sw line 72;
        }
        #endregion
        #region Schedule O
        /// <summary>
        /// When Line35 is nonzero, this getter also rewrites Line12a/b and Line14a/b from
        /// PreProcessSIKeyingSum, so each read repeats that work; an empty or null Line12 or Line14
        /// is left alone.
        /// </summary>
        public bool RequireSO
        {
            get
            {
                bool requiresSO = Nzero(TP_O.Line35);
                if (requiresSO)
                {
                    string strSum;
                    if (!TP_O.IsLine12Null() && TP_O.Line12.Length > 0)
                    {
                        TP_O.Line12a = PreProcessSIKeyingSum(TP_O.Line12, out strSum);
                        TP_O.Line12b = strSum;
                    }
                    if (!TP_O.IsLine14Null() && TP_O.Line14.Length > 0)
                    {
                        TP_O.Line14a = PreProcessSIKeyingSum(TP_O.Line14, out strSum);
                        TP_O.Line14b = strSum;
                    }
                }
                return requiresSO;
            }
        }
        /// <summary>
        /// True when any of Line14_1, Line14_2 or Line14_3 is non-null and non-empty; the first
        /// match ends the checks.
        /// </summary>
        public bool RequireSOAtt
        {
            get
            {
                bool requiresSOAtt = false;
                if (!TP_O.IsLine14_1Null() && TP_O.Line14_1.Length > 0)
                {
                    requiresSOAtt = true;
                }
                else if (!TP_O.IsLine14_2Null() && TP_O.Line14_2.Length > 0)
                {
                    requiresSOAtt = true;
                }
                else if (!TP_O.IsLine14_3Null() && TP_O.Line14_3.Length > 0)
                {
                    requiresSOAtt = true;
                }
                return requiresSOAtt;
            }
        }
        #endregion
        #endregion
    }
}
