/*
 * Computes derived lines for several tax forms kept in the engine's shared data cache, and
 * supplies the dependant lookups used elsewhere in the processor. Each Process method takes its
 * row from engMgr.DataCache at rowId (ProcessTL2 takes the first rows instead). It fills output
 * fields from entered fields and from other forms' values. Some results are pushed into other
 * forms with SetValue, or another form's processor is rerun so its totals refresh. ProcessT2017
 * writes UserSchedule3 Line192, which ProcessT936 tests before reading T2017 totals, so T2017
 * should be processed before T936. The dependant helpers scan the Dependant and DependExp tables
 * by first name, take an age from the first four characters of an eight-character birth date, and
 * classify relationship strings given in English or French.
 */
using System;
using System.Data;
using System.Linq;

namespace ZenleRex.TaxEngine
{
    /**************************** TaxProcessor Class **************************/
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        private void ProcessT936()
        {
            // Both rows are read at the same rowId, so the Schedule 3 row and the T936 row must
            // sit at matching positions in their tables.
            TaxDataRep.UserSchedule3Row s3 = this.engMgr.DataCache.UserSchedule3.Rows[this.rowId] as TaxDataRep.UserSchedule3Row;
            TaxDataRep.T936Row r = this.engMgr.DataCache.T936.Rows[this.rowId] as TaxDataRep.T936Row;
            if (r == null) { return; }

            r.LA1 = s3.Line199;
            r.LA2 = s3.Line173;
            // LA3 is the sum of Line199 and Line173, floored at zero.
            r.LA3 = r.LA1 + r.LA2;
            if (r.LA3 < 0)
                r.LA3 = 0;
            // LA4 keeps LA1 only when it is non-negative, for example 500 stays 500 while -200
            // becomes 0.
            r.LA4 = (r.LA1 < 0) ? 0 : r.LA1;
            r.LA5 = s3.Line107 + s3.Line110 + s3.Line124;
            // T2017 amounts are added only when Schedule 3 Line192 is nonzero. ProcessT2017 sets
            // Line192 from a total that includes L6683 and L_F, so these two values are normally
            // present whenever the test passes.
            if (Nzero(s3.Line192))
            {
                r.LA6 = GetValue(this.engMgr.DataCache.T2017, "L6683") + GetValue(this.engMgr.DataCache.T2017, "L_F");
            }
            else
            {
                r.LA6 = 0;
            }
            r.LA7 = r.LA5 + r.LA6;
            if (r.LA7 < 0)
                r.LA7 = 0;
            // LA8 is half of the floored LA7. LA9 then reduces LA4 by it through Sub.
            r.LA8 = r.LA7 * .5;
            r.LA9 = this.Sub(r.LA4, r.LA8);
            // LA10 is the smaller of LA3 and LA9. For example, LA3 = 3000 and LA9 = 1800 give LA10
            // = 1800.
            r.LA10 = r.LA3;
            if (r.LA10 > r.LA9)
                r.LA10 = r.LA9;
            r.LA11 = GetT3Value("Line21");
            r.LA12 = GetT3Value("Line30") + GetT3Value("Line30_1");
            r.LA13 = Sub(r.LA11, r.LA12);
            r.LA14 = r.LA13 * .5;
            r.LA15 = Sub(r.LA10, r.LA14);

            r.Line1 = userNetIncome.Line221;
            // Line126 and Line122 are split by sign: a negative amount enters LineA through Line2
            // and Line3 as a positive number, and a positive amount enters LineB through Line9 and
            // Line10. For example, Line126 = -400 gives Line2 = 400 and Line9 = 0.
            r.Line2 = (userIncome.Line126 < 0) ? -userIncome.Line126 : 0;
            r.Line3 = (userIncome.Line122 < 0) ? -userIncome.Line122 : 0;
            r.Line4 = userTaxableIncome.Line251;
            r.Line5 = userNetIncome.Line224 * .5;
           
            // Line7 starts from LA15 and is capped at Line253. For example, LA15 = 900 and Line253
            // = 600 give Line7 = 600.
            r.Line7 = r.LA15;
            if (r.Line7 > userTaxableIncome.Line253)
                r.Line7 = userTaxableIncome.Line253;
            // Line6 is not computed here, so LineA uses whatever value the row already holds.
            r.LineA = r.Line1 + r.Line2 + r.Line3 + r.Line4 + r.Line5 + r.Line6 + r.Line7;
            r.Line8 = userIncome.Line120 + userIncome.Line121;
            r.Line9 = (userIncome.Line126 > 0) ? userIncome.Line126 : 0;
            r.Line10 = (userIncome.Line122 > 0) ? userIncome.Line122 : 0;
            r.Line13 = r.LA15;

            // Each of these lines combines a cached UserT1Line130 value with the user-entered _1
            // part already on the row.
            r.Line12 = GetValue(this.engMgr.DataCache.UserT1Line130, "L6811") + r.Line12_1;
            r.Line11 = GetValue(this.engMgr.DataCache.UserT1Line130, "L6810") + r.Line11_1;
            
            r.LineB = r.Line8 + r.Line9 + r.Line10 + r.Line11 + r.Line12 + r.Line13;
            r.Line14 = r.LineA;
            r.Line16 = r.Line14 + r.Line15;
            r.Line17 = r.LineB;
            r.Line19 = r.Line17 + r.Line18;

            r.L5334 = r.LA11;
            r.L5365 = r.LA13;
            // A zero L5365 paired with a nonzero L5334 is replaced by 1.
            if (ZeroDol(r.L5365) && NzeroDol(r.L5334))
                r.L5365 = 1;

            r.LineC = Sub(r.Line16, r.Line19);
            // T657P1 is recomputed only after every T936 field is set, so it sees the final
            // values.
            TaxFormProcessor proc = this.engMgr.GetProcessor("T657P1", 0);
            if (proc != null) { proc.ProcessForm(); }
        }
        private void ProcessTL2()
        {
            // At most three TL2 rows are processed. Each is paired with the TL2_1 row at the same
            // index when that row exists, and otherwise the second-part sums stay 0.
            for (int i = 0; i < 3 && i < this.engMgr.DataCache.TL2.Rows.Count; i++)
            {
                TaxDataRep.TL2Row tl2 = this.engMgr.DataCache.TL2.Rows[i] as TaxDataRep.TL2Row;
                TaxDataRep.TL2_1Row tl2_1 = null;
                if (i < this.engMgr.DataCache.TL2_1.Rows.Count)
                    tl2_1 = this.engMgr.DataCache.TL2_1.Rows[i] as TaxDataRep.TL2_1Row;
                if (tl2 == null) { return; }
                tl2.year = this._taxYear;
                double L_i = 0;
                for (int j = 1; j <= 7; j++)
                {
                    // Adds the columns MC1 through MC7 by name.
                    L_i += ToDbl(tl2["MC" + j]);
                }
                tl2.L_i = L_i;

                L_i = 0;
                if (tl2_1 != null)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        // Builds the column names by appending "1", so j = 3 reads column "MC31".
                        // The same pattern reads LC11 through LC71 below.
                        L_i += ToDbl(tl2_1["MC" + j + "1"]);
                    }
                }
                tl2.L_iii = L_i;
                // L8523 and L8528 mirror the two MC sums. They feed Line3_1 and Line6_1 below.
                tl2.L8523 = tl2.L_i;
                tl2.L8528 = tl2.L_iii;

                L_i = 0;
                for (int j = 1; j <= 7; j++)
                {
                    L_i += ToDbl(tl2["LC" + j]);
                }
                tl2.Line7 = tl2.L_ii = L_i;

                L_i = 0;
                if (tl2_1 != null)
                {
                    for (int j = 1; j <= 7; j++)
                    {
                        L_i += ToDbl(tl2_1["LC" + j + "1"]);
                    }
                }
                tl2.Line8 = tl2.L_iv = L_i;
                tl2.Line3_1 = Sub(tl2.L8523, tl2.Line2);
                // Line3 is half of the gap between L8523 and Line2, and Line6 below is 0.8 of the
                // gap between L8528 and Line5. Both use DolMultiply.
                tl2.Line3 = DolMultiply(tl2.Line3_1, 0.5);
                tl2.Line6_1 = Sub(tl2.L8528, tl2.Line5);
                tl2.Line6 = DolMultiply(tl2.Line6_1, 0.8);
                tl2.Line9 = tl2.Line7 + tl2.Line8;
                tl2.L9200 = Sub(tl2.Line9, tl2.Line10);
                // Line12 is the total of both reduced MC amounts plus the LC difference L9200.
                tl2.Line12 = tl2.Line3 + tl2.Line6 + tl2.L9200;
            }
        }
        private void ProcessT2017()
        {
            TaxDataRep.T2017Row t = this.engMgr.DataCache.T2017.Rows[this.rowId] as TaxDataRep.T2017Row;
            if (t == null) { return; }
            // Each Tot and L_ value is a plain difference or sum with no flooring, so negative
            // results pass through to L6705 and L6706.
            t.Tot1 = t.L6708 - t.L6684;
            t.Tot2 = t.L6701 - t.L6702;
            t.Tot3 = t.Tot1 + t.Tot2;
            t.L6683 = t.L6680 + t.Tot3;
            t.L_E = t.L6709 - t.L6685;
            t.L_F = t.L6687 + t.L_E;
            t.L_G = t.L6691 - t.L6692;
            t.L_C = t.L6696 - t.L6699;
            t.L6705 = t.L6683 + t.L_F + t.L_G + t.L_C;
            t.L6706 = t.L6705 + t.L6703;
            // Sends the T2017 grand total into UserSchedule3 Line192. ProcessT936 checks that line
            // before it reads L6683 and L_F.
            SetValue("UserSchedule3", "Line192", t.L6706);
        }
        private void ProcessT1170()
        {
            TaxDataRep.T1170Row t = this.engMgr.DataCache.T1170.Rows[this.rowId] as TaxDataRep.T1170Row;
            if (t == null) { return; }

            t.LA5_1 = Sub(t.LA2_1, t.LA3_1 + t.LA4_1);
            t.LA5_2 = Sub(t.LA2_2, t.LA3_2 + t.LA4_2);
            t.LA5_3 = Sub(t.LA2_3, t.LA3_3 + t.LA4_3);

            if (Nzero(t.LA2_1))
            {
                t.LA7_1 = t.LA5_1 * t.LA6_1 / t.LA2_1;
            }
            else
            {
                t.LA7_1 = 0;
            }

            if (Nzero(t.LA2_2))
            {
                t.LA7_2 = t.LA5_2 * t.LA6_2 / t.LA2_2;
            }
            else
            {
                t.LA7_2 = 0;
            }

            if (Nzero(t.LA2_3))
            {
                t.LA7_3 = t.LA5_3 * t.LA6_3 / t.LA2_3;
            }
            else
            {
                t.LA7_3 = 0;
            }
            t.LA8_1 = this.Sub(t.LA5_1, t.LA7_1);
            t.LA8_2 = this.Sub(t.LA5_2, t.LA7_2);
            t.LA8_3 = this.Sub(t.LA5_3, t.LA7_3);

            t.L6823 = t.LA7_1 + t.LA7_2 + t.LA7_3;
            t.Line1 = t.LA8_1 + t.LA8_2 + t.LA8_3;
            t.L6822 = t.LA2_1 + t.LA2_2 + t.LA2_3;

            // The B block repeats the A calculation over four columns. Its totals are L6825, Line2
            // and L6824.
            t.LB5_1 = this.Sub(t.LB2_1, t.LB3_1 + t.LB4_1);
            t.LB5_2 = this.Sub(t.LB2_2, t.LB3_2 + t.LB4_2);
            t.LB5_3 = this.Sub(t.LB2_3, t.LB3_3 + t.LB4_3);
            t.LB5_4 = this.Sub(t.LB2_4, t.LB3_4 + t.LB4_4);

            if (Nzero(t.LB2_1)) { t.LB7_1 = t.LB5_1 * t.LB6_1 / t.LB2_1; }
            else { t.LB7_1 = 0; }

            if (Nzero(t.LB2_2)) { t.LB7_2 = t.LB5_2 * t.LB6_2 / t.LB2_2; }
            else { t.LB7_2 = 0; }

            if (Nzero(t.LB2_3)) { t.LB7_3 = t.LB5_3 * t.LB6_3 / t.LB2_3; }
            else { t.LB7_3 = 0; }

            if (Nzero(t.LB2_4)) { t.LB7_4 = t.LB5_4 * t.LB6_4 / t.LB2_4; }
            else { t.LB7_4 = 0; }

            t.LB8_1 = this.Sub(t.LB5_1, t.LB7_1);
            t.LB8_2 = this.Sub(t.LB5_2, t.LB7_2);
            t.LB8_3 = this.Sub(t.LB5_3, t.LB7_3);
            t.LB8_4 = this.Sub(t.LB5_4, t.LB7_4);

            t.L6825 = t.LB7_1 + t.LB7_2 + t.LB7_3 + t.LB7_4;
            t.Line2 = t.LB8_1 + t.LB8_2 + t.LB8_3 + t.LB8_4;
            t.L6824 = t.LB2_1 + t.LB2_2 + t.LB2_3 + t.LB2_4;

            // The A results go to UserCapitalGain only when Line1 is positive. Otherwise both
            // target lines are set to 0, which also clears values left from an earlier pass.
            if (t.Line1 > 0)
            {
                this.SetValue("UserCapitalGain", "Line132_10", t.Line1);
                this.SetValue("UserCapitalGain", "Line131_10", t.L6822);
            }
            else
            {
                this.SetValue("UserCapitalGain", "Line132_10", 0);
                this.SetValue("UserCapitalGain", "Line131_10", 0);
            }
            if (t.Line2 > 0)
            {
                this.SetValue("UserSchedule3", "Line153_3", t.Line2);
                this.SetValue("UserSchedule3", "Line151_3", t.L6824);
            }
            else
            {
                this.SetValue("UserSchedule3", "Line153_3", 0);
                this.SetValue("UserSchedule3", "Line151_3", 0);
            }
            // UserSchedule3 is reprocessed before T691, so T691 runs after Schedule 3 has taken in
            // the new lines.
            TaxFormProcessor proc = this.engMgr.GetProcessor("UserSchedule3", 0);
            if (proc != null) { proc.ProcessForm(); }
            proc = this.engMgr.GetProcessor("T691", 0);
            if (proc != null) { proc.ProcessForm(); }
        }
        private void ProcessS3()
        {
            TaxFormProcessor proc = this.engMgr.GetProcessor("UserSchedule3", 0);
            if (proc != null) { proc.ProcessForm(); }
        }

        private void ProcessT1172()
        {
            TaxDataRep.T1172Row row = this.engMgr.DataCache.T1172.Rows[this.rowId] as TaxDataRep.T1172Row;
            if (row == null) { return; }
            // The PO box is placed between single spaces. Without one, the separator is a single
            // space.
            string po = " ";
            if (GetString(userInfo, "PoBox").Length != 0)
                po = " " + GetString(userInfo, "PoBox") + " ";
            // The address is rebuilt only when FullAddress is present. Otherwise row.Adress keeps
            // its previous value.
            if (!userInfo.IsFullAddressNull())
                row.Adress = userInfo.FullAddress + po + userInfo.City + ", " + userInfo.ProvTerr + " "
                    + userInfo.PostalCode;
            // Line3 is the smaller of Line1 and Line2, and Line7 is the smaller of Line3 and Line6
            // = 50000 - Line5. For example, Line1 = 80000, Line2 = 60000 and Line5 = 10000 give
            // Line3 = 60000, Line6 = 40000, Line7 = 40000, Line8 = 40000 and Line10 = 8000.
            row.Line4 = 50000;
            row.Line3 = row.Line1;
            if (row.Line3 > row.Line2)
                row.Line3 = row.Line2;
            row.Line6 = row.Line4 - row.Line5;
            row.Line7 = row.Line3;
            if (row.Line7 > row.Line6)
                row.Line7 = row.Line6;
            row.Line8 = row.Line1 - row.Line7;
            row.Line10 = row.Line8 * 0.2;
            // Line418_1 can be overwritten twice below. The last branch that applies decides its
            // final value.
            userNetFederalTax.Line418_1 = row.Line10;

            // Line13 is computed only when Line10 is zero, so Line418_1 then takes 0.2 of Line11.
            if (Zero(row.Line10))
            {
                row.Line13 = row.Line11 * 0.2;
                userNetFederalTax.Line418_1 = row.Line13;
            }

            // When _IsQuebecReturn is set, Line14 takes whichever of Line10 or Line13 applies, and
            // Line418_1 becomes 0.6 of it.
            if (_IsQuebecReturn)
            {
                if (!Zero(row.Line10))
                {
                    row.Line14 = row.Line10;
                }
                else
                {
                    row.Line14 = row.Line13;
                }
                row.Line16 = row.Line14 * 0.6;
                userNetFederalTax.Line418_1 = row.Line16;
            }
        }
        private double GetAdoptionExpenses()
        {
            double adopt = 0;
            // Each dependant with an Adp value adds it up to AdoptionExpFedMax, so any amount
            // above the cap adds exactly the cap. Rows with a null Adp add nothing.
            foreach (DataRow r in this.engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow s = r as TaxDataRep.DependantRow;
                if (!s.IsAdpNull())
                {
                    if (s.Adp > TaxGlobalContants.AdoptionExpFedMax)
                    {
                        adopt += TaxGlobalContants.AdoptionExpFedMax;
                    }
                    else
                    {
                        adopt += s.Adp;
                    }
                }
            }
            return adopt;
        }
        private bool DependLiveWithTaxPayer(string fname)
        {
            int age = 0;
            return DependLiveWithTaxPayer(fname, out age);
        }
        /// <summary>
        /// Uses only the first dependant whose fname matches exactly (case-sensitive). When no
        /// dependant matches, it returns false and age stays 0.
        /// </summary>
        private bool DependLiveWithTaxPayer(string fname, out int age)
        {
            age = 0;

            foreach (DataRow r in this.engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow d = r as TaxDataRep.DependantRow;
                if (!d.IsfnameNull() && d.fname.Equals(fname))
                {
                    // The age is TAX_YEAR minus the first four characters of an eight-character
                    // dob. For example, "20100315" gives TAX_YEAR - 2010. A dob that fails to
                    // parse, or has another length, leaves the age at 0.
                    if (!d.IsdobNull() && d.dob.Length == 8)
                    {
                        try
                        {
                            age = TaxEngineManager.TAX_YEAR - System.Convert.ToInt32(d.dob.Substring(0, 4));
                        }
                        catch (Exception) { }
                    }
                    // The dependant counts as living with the taxpayer when no address is
                    // recorded, either null or empty.
                    return (d.IsaddrNull() || d.addr.Length == 0);
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the first matching dependant whose relation is in the ValidDepend18 list a final
        /// answer. Otherwise a matching row with no relation, or with a relation ValidDepend
        /// accepts, returns true, and a rejected relation lets the scan go on to later rows with
        /// the same name.
        /// </summary>
        public static bool EligibleDepend(TaxEngineManager engMgr, string fname)
        {

            foreach (DataRow r in engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow d = r as TaxDataRep.DependantRow;
                if (!d.IsfnameNull() && d.fname.Equals(fname))
                {
                    int age = 0;
                    if (!d.IsdobNull() && d.dob.Length == 8)
                    {
                        try
                        {
                            age = TaxEngineManager.TAX_YEAR - System.Convert.ToInt32(d.dob.Substring(0, 4));
                        }
                        catch (Exception) { }
                    }
                    if (!d.IsrelatNull() && ValidDepend18(d.relat))
                    {
                        // A missing or unparsable dob leaves the age at 0, which passes this age
                        // test.
                        if (age <= 18)
                            return true;
                        if (!d.IsinfirmNull())
                        {
                            // Past the age limit, only an infirm value of "1" or "2" keeps a
                            // listed relative eligible.
                            if (d.infirm.Equals("2") || d.infirm.Equals("1"))
                                return true;
                        }
                        return false;
                    }
                    if (d.IsrelatNull() || ValidDepend(d.relat))
                        return true;
                }
            }
            return false;
        }
        /// <summary>
        /// These overloads pass through to the full DependExp with ForQC false and discard whatever
        /// result they do not return.
        /// </summary>
        protected double DependExp(string fname, out double L6794)
        {
            return DependExp(fname, false, out L6794);
        }

        protected double DependExp(string fname)
        {
            return DependExp(fname, false);
        }

        /// <summary>
        /// Returns the age of the first matching dependant whose dob parses. A parse failure moves
        /// on to later rows, and 0 is returned when none qualifies.
        /// </summary>
        protected int DependAge(string fname)
        {
            foreach (DataRow r in this.engMgr.DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow d = r as TaxDataRep.DependantRow;
                if (!d.IsfnameNull() && d.fname.Equals(fname) && !d.IsdobNull() && d.dob.Length == 8)
                {
                    try
                    {
                        return TaxEngineManager.TAX_YEAR - System.Convert.ToInt32(d.dob.Substring(0, 4));
                    }
                    catch (Exception) { }
                }
            }
            return 0;
        }
        protected double DependExp(string fname, bool ForQC)
        {
            double L6794;
            return DependExp(fname, ForQC, out L6794);
        }
        /// <summary>
        /// With a null fname, totals expenses for every dependant who DependLiveWithTaxPayer says
        /// lives with the taxpayer, and adds those aged 6 or under to L6794. With a name, totals
        /// only that dependant's rows and leaves L6794 at 0. Each processed row also gets its
        /// exp_fedT and exp_qcT written back.
        /// </summary>
        protected double DependExp(string fname, bool ForQC, out double L6794)
        {
            double L_E = 0;
            double L_Q12 = 0;
            double L_Q45 = 0;
            L6794 = 0;
            bool isQC = this.ProvSymbol.Equals("QC");
            int dependNo = 0;
            foreach (DataRow r in this.engMgr.DataCache.DependExp.Rows)
            {
                TaxDataRep.DependExpRow d = r as TaxDataRep.DependExpRow;
                // Rows skipped here do not advance dependNo.
                if (d == null || d.IsfnameNull() || d.IsexpNull())
                    continue;
                int age = 0;
                if (fname == null)
                {
                    if (DependLiveWithTaxPayer(d.fname, out age))
                    {
                        d.exp_fedT = Sub(d.exp, d.exp_fed);
                        L_E += d.exp_fedT;
                        if (age <= 6)
                            L6794 = L6794 + d.exp_fedT;
                        d.exp_qcT = Sub(d.exp, d.exp_qc);
                        L_Q45 += d.exp_qcT;
                    }
                }
                else if (fname.Equals(d.fname))
                {
                    d.exp_fedT = Sub(d.exp, d.exp_fed);
                    L_E += d.exp_fedT;
                    d.exp_qcT = Sub(d.exp, d.exp_qc);
                    L_Q45 += d.exp_qcT;
                }

                // The non-short-circuit & still increments dependNo on every counted row. When
                // isQC is set, L_Q12 keeps the running QC total through the eighth counted row.
                // For example, ten rows of 100 give L_Q12 = 800 and L_Q45 = 1000, so TP_C L38
                // receives 200.
                if (dependNo++ <= 7 & isQC)
                {
                    L_Q12 = L_Q45;
                }
            }

            if (isQC)
                this.engMgr.SetData("TP_C", "L38", L_Q45 - L_Q12);
            // ForQC picks the QC-adjusted total instead of the federal one. TP_C L38 is written
            // beforehand either way.
            if (ForQC)
                return L_Q45;
            return L_E;
        }
        /// <summary>
        /// Rejects the listed relations. Any other string, including null, which matches no case,
        /// is accepted.
        /// </summary>
        private bool ValidChild(string rel)
        {
            switch (rel)
            {
                case "Father":
                case "Père":
                case "Mother":
                case "Mère":
                case "Grandfather":
                case "Grand-père":
                case "Grandmother":
                case "Grand-mère":
                case "Great Grandmother":
                case "Great Grandfather":
                case "Grantaunt":
                case "Grantuncle":
                case "Aunt":
                case "Uncle":
                case "Conjoint":
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Accepts a missing relation, or only daughter or son in English or French.
        /// </summary>
        protected bool ValidChild2(String rel)
        {
            if (string.IsNullOrEmpty(rel)) { return true; }
            if (rel == "Daughter" || rel == "Fille" || rel == "Son" || rel == "Fils")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlike ValidChild, this list leaves out parents and grandparents, so those relations
        /// pass here.
        /// </summary>
        private static bool ValidDepend(string rel)
        {
            switch (rel)
            {
                case "Great Grandfather":
                case "Great Grandmother":
                case "Grantaunt":
                case "Grantuncle":
                case "Aunt":
                case "Uncle":
                case "Conjoint":
                    return false;
            }
            return true;
        }
        /// <summary>
        /// Lists the relations that EligibleDepend holds to the age-or-infirmity test, given in
        /// English and in French.
        /// </summary>
        private static bool ValidDepend18(string rel)
        {
            switch (rel)
            {
                case "Daughter":
                case "Son":
                case "Sister":
                case "Brother":

                case "Fille":
                case "Fils":
                case "Soeur":
                case "Frère":

                case "Granddaughter":
                case "Grandson":
                case "Niece":
                case "Nephew":

                case "Petite-fille":
                case "Petit-fils":
                case "Nièce":
                case "Neveu":
                    return true;
            }
            return false;
        }

        public bool IsMariedForT778
        {
            get
            {
                // True for linked returns, or when MaritalStatus is "1" or "2".
                if (this.engMgr.IsLinkedReturns || this.userInfo.MaritalStatus.Equals("1")
                    || this.userInfo.MaritalStatus.Equals("2"))
                    return true;
                return false;
            }
        }
    }
}
