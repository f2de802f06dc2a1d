using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Text;

namespace ZenleRex.TaxEngine {
    public abstract partial class TaxProcessor : T5013ProcessorBase {

        private void ProcessSchedule5() {
            // Holds the 1-based dependant indexes registered in the first FS5List pass, with t as
            // the next free slot. FindT778Index returns 0 for an unknown name, and 0 is never
            // stored, so zero entries are unused slots.
            int[] eligibleDependants = new int[20];
            ClaimingEligibleDependant = false;

            TaxDataRep.FS5Row S5Row = engMgr.DataCache.FS5.Rows[rowId] as TaxDataRep.FS5Row;
            TaxDataRep.UserFedWorkSheetRow userWsRow = engMgr.DataCache.UserFedWorkSheet.Rows[rowId] as TaxDataRep.UserFedWorkSheetRow;
            // Both rows are required; without either, nothing on the schedule is changed.
            if (S5Row == null || userWsRow == null)
                return;
            int numLine315Claims = 0, t = 0;
            // mstatus is read as four digits, month then day. For "0715" the month is 7 and the
            // day 15, so it is kept. For "1332" the month is over 12, so an error is reported and
            // the field is cleared. A part that does not parse becomes 0, which also counts as
            // invalid.
            string mstatus = GetString(S5Row, "mstatus");
            if (!mstatus.Equals("")) {
                bool invalid = false;
                if (mstatus.Length != 4)
                    invalid = true;
                else {
                    int month = 0, day = 0;
                    if (!int.TryParse(mstatus.Substring(0, 2), out month)) month = 0;
                    if (!int.TryParse(mstatus.Substring(2, 2), out day)) day = 0;
                    if ((month > 12) || (day > 31) || (month == 0) || (day == 0)) invalid = true;
                }
                if (invalid) {
                    engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DateNotValid);
                    S5Row.mstatus = "";
                }
            }
            bool hasLine305AndClaimed = false;

            bool eligible = false;
            double factor = 1.0, bkfactor = 1.0;
            if (engMgr.IsBankrupt)
                bkfactor = ProrateBankRuptFactor;
            else
                factor = ProrateFactor;

            // Base amounts come from the FS5Line properties. Only L306L1 is prorated here, and
            // only for new immigrants.
            S5Row.L305L1 = FS5Line305_1;
            S5Row.L306L1 = DolMultiply(FS5Line306_1, IsNewImmigrant ? factor : 1.0);
            S5Row.L315L1 = FS5Line315_1;

            try {
                if (!S5Row.IsL305FNNull() && !S5Row.IsL305LNNull() && (S5Row.L305FN.Length > 0 && S5Row.L305LN.Length > 0)) {
                    int dep_idx = FindT778Index(S5Row.L305FN, S5Row.L305LN);
                    if ((dep_idx != 0) && (DependLiveWithTaxPayer(S5Row.L305FN) && EligibleDepend(engMgr, S5Row.L305FN))) {
                        setFS5Line("L305", 0, dep_idx);
                        // The flag is raised before CanClainEligibleDependant is tested. If that
                        // test fails, hasLine305AndClaimed stays false and the reset block below
                        // lowers the flag again.
                        ClaimingEligibleDependant = true;
                        if (CanClainEligibleDependant) {
                            int idx = dep_idx - 1;
                            double line5110 = 0.0;
                            var dependantRow = engMgr.DataCache.Dependant.Rows[idx] as TaxDataRep.DependantRow;
                            string dob = dependantRow.IsdobNull() ? "" : dependantRow.dob;
                            string infirm = dependantRow.IsinfirmNull() ? "0" : dependantRow.infirm;
                            int age = -1;
                            // The first four characters of an eight-character dob are read as the
                            // birth year. For example, "20010315" with a tax year of 2016 gives
                            // age 15. A dob that is missing or malformed leaves age at -1.
                            if (dob.Length == 8 && int.TryParse(dob.Substring(0, 4), out age)) {
                                age = TaxEngineManager.TAX_YEAR - age;
                            }
                            // Any infirm value other than "0" counts as infirm, and a null value
                            // is treated as "0". An infirm dependant gets familyCA only at 18 or
                            // older, or when Line352_1 is checked. A younger infirm dependant is
                            // marked "Yes" but gets 0.
                            if (age != -1 && (!infirm.Equals("0"))) {
                                S5Row.L305IF = "Yes";
                                if ((age >= 18) || IsChecked(engMgr.DataCache.UserFederalTax, "Line352_1"))
                                    line5110 = familyCA;
                                else
                                    line5110 = 0.0;
                            }
                            else
                            {
                                S5Row.L305IF = "No";
                                line5110 = 0.0;
                            }

                            // With the L5110ov override unchecked, the computed amount is stored.
                            // With it checked, the user's value is kept only if it equals familyCA
                            // or zero; any other value is reset to 0.
                            if (!IsChecked(S5Row, "L5110ov"))
                                S5Row.L5110 = line5110;
                            else if (!DblEqual(S5Row.L5110, familyCA) && !DblEqual(S5Row.L5110, 0.0)) {
                                S5Row.L5110 = 0.0;
                            }
                            // The dependant's income feeds both L305L4 and L5106.
                            S5Row.L305L4 = S5Row.L5106 = dependantRow.inc;
                            // For example, for a non-immigrant, L305L1 10,000 plus L5110 2,000
                            // gives L305L3 12,000. With income 3,000, L305CL is Sub(12,000, 3,000)
                            // scaled by bkfactor.
                            S5Row.L305L3 = DolMultiply(S5Row.L305L1 + S5Row.L5110, IsNewImmigrant ? factor : 1.0);
                            S5Row.L305CL = DolMultiply(Sub(S5Row.L305L3, S5Row.L305L4), bkfactor);
                            hasLine305AndClaimed = true;
                            eligible = true;
                            // The 1.0 substitution happens after L305CL is computed, so the claim
                            // uses the real zero income and L305L4 keeps zero.
                            if (ZeroDol(S5Row.L5106))
                                S5Row.L5106 = 1.0;
                            S5Row.L305name = String.Format("{0} {1}", S5Row.L305FN, S5Row.L305LN);
                            S5Row.L305year = (dob.Length > 4) ? dob.Substring(0, 4) : "";
                            S5Row.L305RL = dependantRow.IsrelatNull() ? "0" : dependantRow.relat;
                            string addr = dependantRow.IsaddrNull() ? "0" : dependantRow.addr;
                            // An address over 25 characters is split at the first space found from
                            // position 20 onward, and the space starts L305AD2. For example, a
                            // 30-character address with a space at position 22 gives 22 characters
                            // in AD1 and 8 in AD2.
                            if (addr.Length > 25) {
                                int index = addr.IndexOf(" ", 20, addr.Length - 20);
                                S5Row.L305AD1 = addr.Substring(0, index);
                                S5Row.L305AD2 = addr.Substring(index);
                            }
                            else
                                S5Row.L305AD1 = addr;
                        }
                    }
                }
            }
            catch (Exception ex) {}

            if (!hasLine305AndClaimed) {
                S5Row.L305AD1 = S5Row.L305AD2 = S5Row.L305name = S5Row.L305RL = S5Row.L305IF = S5Row.L305year = "";
                S5Row.L305CL = 0.0;
                S5Row.L5110 = 0.0;
                S5Row.L5106 = 0.0;
                S5Row.L305L3 = 0.0;
                ClaimingEligibleDependant = false;
            }
            hasLine305AndClaimed = false;

            for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; ++i) {
                TaxDataRep.FS5ListRow curRow = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;
                if (curRow == null) continue;

                hasLine305AndClaimed = false;
                try {
                    if (!curRow.IsL306FNNull() && !curRow.IsL306LNNull() && (curRow.L306FN.Length > 0 && curRow.L306LN.Length > 0)) {
                        int dep_idx = FindT778Index(curRow.L306FN, curRow.L306LN);
                        if (dep_idx != 0) {
                            if (!IsFound(eligibleDependants, dep_idx)) {
                                eligibleDependants[t++] = dep_idx;
                                setFS5ListLine(i, dep_idx);
                                hasLine305AndClaimed = true;
                            }
                            else {
                                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DuplicateDepend);
                                // In-memory notification is switched on around the SetData calls
                                // and then restored to its earlier setting.
                                bool tempno = engMgr.EnableInMemDbNotification;
                                engMgr.EnableInMemDbNotification = true;
                                engMgr.SetData("FS5List", "L306LN", i, "");
                                engMgr.SetData("FS5List", "L306FN", i, "");
                                engMgr.EnableInMemDbNotification = tempno;
                            }
                        }
                    }

                    if (!curRow.IsL315FNNull() && !curRow.IsL315LNNull() && (curRow.L315FN.Length > 0 && curRow.L315LN.Length > 0)) {
                        int dep_idx = FindT778Index(curRow.L315FN, curRow.L315LN);
                        if (dep_idx != 0) {
                            if (!IsFound(eligibleDependants, dep_idx)) {
                                eligibleDependants[t++] = dep_idx;
                                setFS5ListLine(i, dep_idx);
                                hasLine305AndClaimed = true;
                            }
                            else {
                                engMgr.ReportError(TaxEngineSeverity.ERROR, MSGID.DuplicateDepend);
                                bool tempno = engMgr.EnableInMemDbNotification;
                                engMgr.EnableInMemDbNotification = true;
                                engMgr.SetData("FS5List", "L315FN", i, "");
                                engMgr.SetData("FS5List", "L315LN", i, "");
                                engMgr.EnableInMemDbNotification = tempno;
                            }
                        }
                    }
                }
                catch (Exception ex) {}
            }

            StringCollection addedDependants = new StringCollection();
            double line306Total = 0.0;

            double line315Total = 0.0;
            double line300Total = 0.0;
            double line330DTotal = 0.0;

            double medical = 0.0, medInc = 0.0;
            // Line5872_3 is reset here because the medical loop below adds to it for each adult
            // dependant.
            PWS.Line5872_3 = 0.0;
            double medicalExpMax2 = DolMultiply(line306Max, factor);

            for (int i = 0; i < engMgr.DataCache.FS5List.Rows.Count; ++i) {
                TaxDataRep.FS5ListRow curRow = engMgr.DataCache.FS5List.Rows[i] as TaxDataRep.FS5ListRow;
                if (curRow == null) continue;
                try {
                    hasLine305AndClaimed = false;
                    if (!curRow.IsL306FNNull() && !curRow.IsL306LNNull() && (curRow.L306FN.Length > 0 && curRow.L306LN.Length > 0)) {
                        int dep_idx = FindT778Index(curRow.L306FN, curRow.L306LN);
                        // If the name is not found, no dependant row is read, age stays 0 and the
                        // row's L306 fields are cleared below.
                        int idx = dep_idx - 1;
                        var dependantRow = dep_idx != 0 ? engMgr.DataCache.Dependant.Rows[idx] as TaxDataRep.DependantRow : null;
                        string dob = (dependantRow == null || dependantRow.IsdobNull()) ? "" : dependantRow.dob;
                        int age = 0;
                        if (dob.Length == 8 && int.TryParse(dob.Substring(0, 4), out age)) {
                            age = (TaxEngineManager.TAX_YEAR - age);
                        }
                        if (age >= 18 && IsFound(eligibleDependants, dep_idx)) {
                            if (eligible && S5Row.L305FN.Equals(curRow.L306FN) && S5Row.L305LN.Equals(curRow.L306LN)) {
                                //skip this dependant in Schedule 5-Part V
                            }
                            else {
                                // For example, with L306L1 7,000 and income 2,000, L306L3 is
                                // Sub(7,000, 2,000). That result is capped at medicalExpMax2
                                // before bkfactor is applied, and then added to line306Total.
                                curRow.L306L2 = engMgr.GetValue(engMgr.DataCache.Dependant, "inc", idx);
                                curRow.L306L3 = Sub(S5Row.L306L1, curRow.L306L2);
                                if ((curRow.L306L3 > medicalExpMax2)) {
                                    curRow.L306L3 = medicalExpMax2;
                                }
                                curRow.L306L3 = DolMultiply(curRow.L306L3, bkfactor);
                                line306Total += curRow.L306L3;
                                hasLine305AndClaimed = true;
                                curRow.L306name = String.Format("{0} {1}", curRow.L306FN, curRow.L306LN);
                                addedDependants.Add(curRow.L306name);

                                curRow.L306RL = dependantRow.IsrelatNull() ? "0" : dependantRow.relat;
                                curRow.L306year = (dob.Length > 4) ? dob.Substring(0, 4) : "";
                                string addr = dependantRow.IsaddrNull() ? "0" : dependantRow.addr;
                                if (addr.Length > 25) {
                                    int index = addr.IndexOf(" ", 20, addr.Length - 20);
                                    // If there is no space from position 20 on, the split falls
                                    // back to position 25.
                                    if (index < 0) index = 25;
                                    curRow.L306AD1 = addr.Substring(0, index);
                                    curRow.L306AD2 = addr.Substring(index);
                                }
                                else
                                    curRow.L306AD1 = addr;

                            }
                        }
                    }

                    if (!hasLine305AndClaimed) {
                        curRow.L306AD1 = curRow.L306AD2 = curRow.L306name = curRow.L306RL = curRow.L306year = "";
                        curRow.L306L2 = curRow.L306L3 = 0.0;
                    }

                    hasLine305AndClaimed = false;
                    if (!curRow.IsL315FNNull() && !curRow.IsL315LNNull() && (curRow.L315FN.Length > 0 && curRow.L315LN.Length > 0)) {
                        int dep_idx = FindT778Index(curRow.L315FN, curRow.L315LN);
                        int idx = dep_idx - 1;
                        var dependantRow = engMgr.DataCache.Dependant.Rows[idx] as TaxDataRep.DependantRow;
                        string infirmAge = dependantRow.IsdobNull() ? "" : dependantRow.dob;
                        int age = -1;
                        if (infirmAge.Length == 8 && int.TryParse(infirmAge.Substring(0, 4), out age)) {
                            age = (TaxEngineManager.TAX_YEAR - age);
                        }
                        string inf = dependantRow.IsinfirmNull() ? "0" : dependantRow.infirm;
                        if (age >= 18 && IsFound(eligibleDependants, dep_idx) && (!addedDependants.Contains(String.Format("{0} {1}", curRow.L315FN, curRow.L315LN)))) {
                            if ((!inf.Equals("0")) || (age >= 65)) {
                                // The cap starts at line315MaxA. It rises to line315MaxB only when
                                // familyCA ends up in L315L2, whether computed or kept from an
                                // override.
                                double LINE315_MAX = line315MaxA;
                                double L315FAMCA = 0.0;
                                if (!inf.Equals("0")) {
                                    curRow.L315IF = "Yes";
                                    L315FAMCA = familyCA;
                                    LINE315_MAX = line315MaxB;
                                }
                                else {
                                    curRow.L315IF = "No";
                                    L315FAMCA = 0.0;
                                }
                                // The override rule matches L5110: a checked L315L2ov keeps only
                                // familyCA or zero, and any other value becomes 0.
                                if (!IsChecked(curRow, "L315L2ov"))
                                    curRow.L315L2 = L315FAMCA;
                                else if (!DblEqual(curRow.L315L2, familyCA) && !DblEqual(curRow.L315L2, 0.0)) {
                                    LINE315_MAX = line315MaxA;
                                    curRow.L315L2 = 0.0;
                                }

                                // Each claim that carries familyCA is counted, and the count is
                                // stored in L5112 after the loop.
                                if (DblEqual(curRow.L315L2, familyCA)) {
                                    ++numLine315Claims;
                                    LINE315_MAX = line315MaxB;
                                }
                                else
                                    LINE315_MAX = line315MaxA;

                                if (eligible && S5Row.L305FN.Equals(curRow.L315FN) && S5Row.L305LN.Equals(curRow.L315LN)) {
                                    curRow.L315L6 = S5Row.L305CL;
                                }
                                else
                                    curRow.L315L6 = 0.0;
                                curRow.L315L4 = engMgr.GetValue(engMgr.DataCache.Dependant, "inc", idx);
                                // For example, with L315L1 6,000, L315L2 2,000 and income 1,000,
                                // L315L5 is Sub(8,000, 1,000). It is capped at LINE315_MAX and
                                // scaled by factor. L315L7 is then L315L5 minus L315L6, scaled by
                                // bkfactor.
                                curRow.L315L3 = S5Row.L315L1 + curRow.L315L2;
                                curRow.L315L5 = Sub(curRow.L315L3, curRow.L315L4);
                                if ((curRow.L315L5 > LINE315_MAX)) {
                                    curRow.L315L5 = LINE315_MAX;
                                }
                                curRow.L315L5 = DolMultiply(curRow.L315L5, factor);
                                curRow.L315L7 = DolMultiply(Sub(curRow.L315L5, curRow.L315L6), bkfactor);
                                line315Total += curRow.L315L7;
                                hasLine305AndClaimed = true;
                                curRow.L315name = String.Format("{0} {1}", curRow.L315FN, curRow.L315LN);
                                curRow.L315year = (infirmAge.Length > 4) ? infirmAge.Substring(0, 4) : "";

                                curRow.L315RL = engMgr.GetString(engMgr.DataCache.Dependant, "relat", idx);
                                string addr = engMgr.GetString(engMgr.DataCache.Dependant, "addr", idx);
                                if (addr.Length > 25) {
                                    int index = addr.IndexOf(" ", 20, addr.Length - 20);
                                    curRow.L315AD1 = addr.Substring(0, index);
                                    curRow.L315AD2 = addr.Substring(index);
                                }
                                else
                                    curRow.L315AD1 = addr;
                            }
                        }
                    }

                    if (!hasLine305AndClaimed) {
                        curRow.L315AD1 = curRow.L315AD2 = curRow.L315name = curRow.L315RL = curRow.L315year = curRow.L315IF = "";
                        curRow.L315L2 = curRow.L315L3 = curRow.L315L4 = curRow.L315L5 = curRow.L315L6 = curRow.L315L7 = 0.0;
                    }
                }
                catch (Exception ex) {}
            }

            S5Row.L5112 = numLine315Claims;

            // Line330_DP is reset because the loop below adds each child's provincial medical
            // amount to it, and for Quebec returns each adult's as well.
            userFederalTax.Line330_DP = 0.0;
            for (int i = 0; i < engMgr.DataCache.Dependant.Rows.Count; ++i) {
                var curRow = engMgr.DataCache.Dependant.Rows[i] as TaxDataRep.DependantRow;
                if (curRow == null)
                    continue;
                try {
                    string dob = curRow.IsdobNull() ? "" : curRow.dob;
                    int age = 0;
                    if (dob.Length == 8 && int.TryParse(dob.Substring(0, 4), out age)) {
                        age = TaxEngineManager.TAX_YEAR - age;
                    }
                    // Only dependants whose MedClm is exactly "Yes" are processed; a null MedClm
                    // is skipped.
                    if (curRow.IsMedClmNull())
                        continue;
                    if (curRow.MedClm.Equals("Yes")) {
                        FixProvincialMed(i + 1);
                        medInc = curRow.inc;
                        medical = curRow.med;
                        PWS.Line5872_1 = curRow.medP;
                        // The 3% income threshold is kept twice. medInc is capped at medicalExpMax
                        // for the federal result, and line5872_2 is capped later at Line5872_2M
                        // for the provincial worksheet. For example, income 20,000 gives 600
                        // before either cap.
                        double line5872_2 = medInc = medInc * 0.03;
                        if (medInc > medicalExpMax) {
                            medInc = medicalExpMax;
                        }
                        PWS.Line5872_2 = medInc;
                        double result = Sub(medical, medInc);
                        // Children under 18 who pass ValidChild2 add their federal amount to
                        // Line330_D and their provincial amount to Line330_DP instead of the line
                        // 331 total.
                        if (age < 18 && ValidChild2(curRow.relat)) {
                            // Children add their full med and medP amounts, with no income
                            // threshold deducted.
                            line330DTotal += curRow.med;
                            userFederalTax.Line330_DP += curRow.medP;
                        }
                        else {
                            if (_IsQuebecReturn) userFederalTax.Line330_DP += curRow.medP;
                            line300Total += result;
                            {
                                // Provincial amount per adult dependant: medP minus the capped
                                // threshold, capped again at Line5872_3M. It is stored in
                                // Line5872_3_1 and added to Line5872_3. Line5872_1, Line5872_2 and
                                // Line5872_3_1 keep only the last dependant's values.
                                if (line5872_2 > PWS.Line5872_2M) line5872_2 = PWS.Line5872_2M;
                                double line5872_3_1 = Sub(PWS.Line5872_1, line5872_2);
                                if (line5872_3_1 > PWS.Line5872_3M) line5872_3_1 = PWS.Line5872_3M;
                                PWS.Line5872_3_1 = line5872_3_1;
                                PWS.Line5872_3 += line5872_3_1;
                            }
                        }
                    }
                }
                catch (Exception ex) {}
            }

            // With the L306Over override checked, the user's total is kept unless it is above the
            // computed total outside of loading, in which case it is lowered. With the override
            // unchecked, the computed total is written while notification is enabled.
            if (IsChecked(S5Row, "L306Over")) {
                if (S5Row.L306T > line306Total && !engMgr.Loading) {
                    S5Row.L306T = line306Total;
                }
            }
            else {
                bool tempno = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(S5Row.L306T, line306Total)) {
                    S5Row.L306T = line306Total;
                }
                engMgr.EnableInMemDbNotification = tempno;
            }

            if (IsChecked(S5Row, "L315Over")) {
                if (S5Row.L315T > line315Total && !engMgr.Loading) {
                    S5Row.L315T = line315Total;
                }
            }
            else {
                bool tempno = engMgr.EnableInMemDbNotification;
                engMgr.EnableInMemDbNotification = true;
                if (!DblEqual(S5Row.L315T, line315Total)) {
                    S5Row.L315T = line315Total;
                }
                engMgr.EnableInMemDbNotification = tempno;
            }

            // L331T receives the adult medical total net of thresholds, and Line330_D receives the
            // children's total.
            S5Row.L331T = line300Total;
            userFederalTax.Line330_D = line330DTotal;
        }

        /// <summary>
        /// Copies the spouse return's own-column Schedule 6 values (L1_x, L383, L385, L388) into
        /// this row's spouse columns (L2_x, L384, L386, L389). spouseEngMgr must be set before this
        /// is called.
        /// </summary>
        void InitS6SpFieldsFromSpRet(TaxDataRep.FS6Row row) {
            row.L2_3 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L1_3");
            row.L384 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L383");
            row.L2_5 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L1_5");
            row.L386 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L385");
            row.L2_9 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L1_9");
            row.L389 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L388");
            row.L2_11 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L1_11");
            row.L2_13 = spouseEngMgr.GetValue(spouseEngMgr.DataCache.FS6, "L1_13");
        }

        /// <summary>
        /// Adds every positive value of eight T5013 columns across all rows. Null and negative
        /// entries are skipped, so a loss on one box or slip does not offset income on another.
        /// </summary>
        private double GetT5013PositiveIncome() {
            double val = 0.0;
            foreach (TaxDataRep.T5013Row row in engMgr.DataCache.T5013.Rows) {
                if (!row.IsNull("Line35") && row.Line35 > 0.0) val += row.Line35;
                if (!row.IsNull("Line37") && row.Line37 > 0.0) val += row.Line37;
                if (!row.IsNull("Line39") && row.Line39 > 0.0) val += row.Line39;
                if (!row.IsNull("Line20") && row.Line20 > 0.0) val += row.Line20;
                if (!row.IsNull("Line20_1") && row.Line20_1 > 0.0) val += row.Line20_1;
                if (!row.IsNull("Line41") && row.Line41 > 0.0) val += row.Line41;
                if (!row.IsNull("Line21") && row.Line21 > 0.0) val += row.Line21;
                if (!row.IsNull("Line43") && row.Line43 > 0.0) val += row.Line43;
            }
            return val;
        }

        /// <summary>
        /// Returns 0 when the table is not found. A row whose value cannot be converted is skipped,
        /// and only positive values are summed.
        /// </summary>
        private double GetPositiveValue(string tableName, string columnName) {
            double val = 0.0;
            DataTable table = engMgr.FindTable(tableName);
            if (table == null) return 0.0;
            for (int i = 0; i < table.Rows.Count; ++i) {
                try {
                    if (!table.Rows[i].IsNull(table.Columns[columnName])) {
                        double temp = Convert.ToDouble(table.Rows[i][columnName]);
                        if (temp > 0.0)
                            val += temp;
                    }
                }
                catch (Exception e) {}
            }
            return val;
        }

        private double S6Line5Amount {
            get {
                double result = 0.0;
                double line135 = 0.0;

                result += GetPositiveValue("T2042P2", "L9946_1");
                result += _useT1163 ? GetPositiveValue("T1163P1", "L9946_1") : 0.0; //T1163  
                result += GetPositiveValue("T2124P2", "L9946"); //T2124
                result += GetT5013PositiveIncome();

                if (userIncome.Line135 > 0.0) line135 += userIncome.Line135;
                if (userIncome.Line137 > 0.0) line135 += userIncome.Line137;
                if (userIncome.Line139 > 0.0) line135 += userIncome.Line139;

                if (userIncome.Line143 > 0.0) line135 += userIncome.Line143;
                if (userIncome.Line141 > 0.0) line135 += userIncome.Line141;

                result = Sub(result, Netfile.L5532_1);
                Netfile.L5532 = Sub(result, line135);

                if (ZeroDol(Netfile.L5532) && !Netfile.IsL9905Null() && IsChecked(Netfile.L9905))
                    Netfile.L5532 = 1.0;
                return result;
            }
        }

        public override bool CanClaimWITB {
            get {
                TaxDataRep.FS6Row row = engMgr.DataCache.FS6.Copy().Rows[0] as TaxDataRep.FS6Row;
                if (row == null)
                    return false;
                var tempdis = engMgr.DisableNotification;
                engMgr.DisableNotification = true;
                row.L391 = "Yes";
                var var453before = userTaxResult.Line453;
                ProcessSchedule6(row);
                var var453 = userTaxResult.Line453;
                userTaxResult.Line453 = var453before;
                engMgr.DisableNotification = tempdis;
                return Nzero(var453);
            }
        }        
        
        /// <summary>
        /// Looks up the FS6 row at rowId and passes it to the row overload; nothing happens when
        /// there is no such row.
        /// </summary>
        private void ProcessSchedule6() {
            TaxDataRep.FS6Row S6Row = engMgr.DataCache.FS6.Rows[rowId] as TaxDataRep.FS6Row;
            if (S6Row == null)
                return;
            ProcessSchedule6(S6Row);
        }
    }
}
