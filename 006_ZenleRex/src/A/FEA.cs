/*
 * Computes derived amounts for one form row, issues counters and identifiers kept in application
 * storage, loads a shared dataset from an embedded resource, and checks the return by adding
 * message text to a StringCollection. FC sets R.RM, prepares fields through EC and CWP, overrides
 * three inputs while UNP runs, puts them back, and always ends with ZR. EWP runs a long series of
 * independent checks against the same data objects (DH, KP, OH, HH, R.DM) and then passes the same
 * collection to ten more check methods, so messages appear in the order the checks run. JWP, IWP
 * and QWP share storage keys, and JWP and QWP both read IWP.
 */
using ZenleRex;
using ZenleRex.TaxEngine2016;
using System;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;

namespace A
{
    public partial class FEA : TRO
    {
        /// <summary>
        /// Works only when UO equals one particular key text, and then fills the KK, HK, NK, JK, RK
        /// and TK fields of the first SZO row. Which of three branches runs depends on whether L or
        /// T holds an eight-character value.
        /// </summary>
        private void WWP()
        {
            // Rows[0] needs the table to hold at least one row, and the as cast gives null if that
            // row is of another type.
            TaxQCDataRep.SZO form = OH.TP1029_8_36.Rows[0] as TaxQCDataRep.SZO;
            if (UO.Equals(VEO.K(22029)))
            {
                // Z is set before the branches, so it is stored whichever branch runs.
                form.Z = UFO.A;
                // First branch: L has eight characters, HM() is false, and T is either flagged by
                // NM() or not eight characters long, so T never feeds into this result.
                if (!form.HM() && form.L.Length == 8 && (form.NM() || form.T.Length != 8))
                {
                    // Q is used as the percentage only when KT accepts it; otherwise a full 100 is
                    // used.
                    if (KT(form.Q))
                    {
                        form.KK = form.Q;
                    }
                    else
                    {
                        form.KK = 100.0;
                    }
                    // The percentage is divided by 100 before it is passed on, so KK 100 gives
                    // factor 1.0 and KK 50 gives 0.5.
                    form.HK = NXP(form.BP, form.KK / 100.0);
                    form.NK = 0.0;
                    form.JK = 0.0;
                    // No reduction from NK applies in this branch, so RK takes HK unchanged.
                    form.RK = form.HK;
                }
                else if (!form.NM() && form.T.Length == 8)
                {
                    if (KT(form.Q))
                    {
                        form.KK = form.Q;
                    }
                    else
                    {
                        form.KK = 100.0;
                    }
                    form.HK = NXP(form.BP, form.KK / 100.0);
                    // Second branch: NK is the VWP step percentage for XP. For example, XP 30
                    // gives 40, so JK is NXP(HK, 0.40) and RK takes that reduced value.
                    form.NK = VWP(form.XP);
                    form.JK = NXP(form.HK, form.NK / 100.0);
                    form.RK = form.JK;
                }
                else
                {
                    // If neither L nor T qualifies, every computed field is cleared to zero so no
                    // earlier values remain.
                    form.KK = 0.0;
                    form.HK = 0.0;
                    form.NK = 0.0;
                    form.JK = 0.0;
                    form.RK = 0.0;
                }
                // FK, EK and BK are read here but not set by this method, so they must already
                // hold their values when it runs.
                form.TK = form.RK + form.FK + form.EK + form.BK;
            }
        }

        /// <summary>
        /// Maps a month count to a step percentage in bands of twelve: below 12 gives 0, 12 to 23
        /// gives 25, 24 to 35 gives 40, 36 to 47 gives 55, 48 to 59 gives 70, 60 to 71 gives 80,
        /// and 72 or more gives 85. For example, 35 gives 40 and 36 gives 55. Negative counts fall
        /// into the first band and give 0.
        /// </summary>
        private double VWP(int months)
        {
            if (months < 12)
            {
                return 0.0;
            }
            if (months >= 12 && months < 24)
            {
                return 25.0;
            }
            if (months >= 24 && months < 36)
            {
                return 40.0;
            }
            if (months >= 36 && months < 48)
            {
                return 55.0;
            }
            if (months >= 48 && months < 60)
            {
                return 70.0;
            }
            if (months >= 60 && months < 72)
            {
                return 80.0;
            }
            if (months >= 72)
            {
                return 85.0;
            }
            return 0.0;
        }

        /// <summary>
        /// Builds the shared dataset on first access and caches it in the static GO field, so later
        /// reads return the same instance without reading the resource again. The resource stream,
        /// named by REA.C plus a key, is deserialized with BinaryFormatter and merged into a new
        /// QCNetfileDS whose remoting format is set to binary. GetManifestResourceStream returns
        /// null when no resource has that name, and Deserialize then throws.
        /// </summary>
        public static QCNetfileDS GWP
        {
            get
            {
                if (GO != null)
                {
                    return GO;
                }
                GO = new QCNetfileDS();
                GO.RemotingFormat = System.Data.SerializationFormat.Binary;
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(REA.C + VEO.K(22052));
                GO.Merge((System.Data.DataSet)binaryFormatter.Deserialize(stream));
                return GO;
            }
        }

        /// <summary>
        /// Gives the next sequence identifier. Reading the property has a side effect: it advances
        /// the stored counter and writes it back, so two reads return two different values. A
        /// missing or empty stored value leaves the counter at 1. Parsable text is incremented, so
        /// a stored "41" becomes 42.
        /// </summary>
        public string JWP
        {
            get
            {
                int counter = 1;
                string stored = ZenleRex.TaxEngine2016.ApplicationStorage.B(VEO.K(22119));
                if (!string.IsNullOrEmpty(stored))
                {
                    if (int.TryParse(stored, out counter))
                    {
                        counter++;
                    }
                    else
                    {
                        // Stored text that does not parse is replaced by a random start value from
                        // 1 to 9998, because the upper bound of Next is exclusive.
                        counter = new Random().Next(1, 9999);
                    }
                }
                string text = Convert.ToString(counter);
                // The counter is saved before it is formatted, so it advances even if a later step
                // throws.
                ZenleRex.TaxEngine2016.ApplicationStorage.T(VEO.K(22119), text);
                string padded = YPP(text, 9, '0');
                // The first two characters of the padded text are dropped and the IWP prefix takes
                // their place. If YPP returns nine characters, seven of them remain after the
                // prefix.
                padded = this.IWP + padded.Substring(2);
                return padded;
            }
        }

        /// <summary>
        /// Uses the stored prefix only when it is exactly two characters long and parses to a
        /// number from 10 to 99. In every other case, such as "07", which parses to 7, or a missing
        /// value, the fixed fallback text is returned.
        /// </summary>
        public string IWP
        {
            get
            {
                string stored = ZenleRex.TaxEngine2016.ApplicationStorage.B(VEO.K(22132));
                string text = (stored != null && stored.Length == 2) ? stored : VEO.K(4371);
                int result = 0;
                if (int.TryParse(text, out result) && result > 9 && result < 100)
                {
                    return text;
                }
                return VEO.K(4371);
            }
        }

        /// <summary>
        /// The getter has three paths. An empty store starts at 111111, adds the number parsed from
        /// IWP plus a suffix key, and saves and returns that sum. A parsable stored value has the
        /// same offset added but is not saved again. Unparsable text is replaced by a random number
        /// from 111111 to 999998, which is not saved.
        /// </summary>
        public int QWP
        {
            get
            {
                string text = ZenleRex.TaxEngine2016.ApplicationStorage.B(VEO.K(22153));
                if (text == null || text.Equals(string.Empty))
                {
                    int number = 111111;
                    int result = 0;
                    if (int.TryParse(this.IWP + VEO.K(209), out result))
                    {
                        number += result;
                    }
                    ZenleRex.TaxEngine2016.ApplicationStorage.T(VEO.K(22153), Convert.ToString(number));
                    return number;
                }
                if (int.TryParse(text, out int storedNumber))
                {
                    int result2 = 0;
                    if (int.TryParse(this.IWP + VEO.K(209), out result2))
                    {
                        storedNumber += result2;
                    }
                    else
                    {
                        // In the last two paths, a prefix text that does not parse adds a fixed
                        // 11000000 instead. In the empty-store path the sum stays at 111111 in
                        // that case.
                        storedNumber += 11000000;
                    }
                    return storedNumber;
                }
                storedNumber = new Random().Next(111111, 999999);
                int result3 = 0;
                if (int.TryParse(this.IWP + VEO.K(209), out result3))
                {
                    storedNumber += result3;
                }
                else
                {
                    storedNumber += 11000000;
                }
                return storedNumber;
            }
            // The setter normalises the value to eight digits: longer text keeps its last eight
            // characters and shorter text is padded with leading zeros. Its first two digits are
            // then replaced by a fixed key text. For example, 123 becomes "00000123", and the
            // stored text is that key plus "000123".
            set
            {
                string text = Convert.ToString(value);
                if (text.Length > 8)
                {
                    text = text.Substring(text.Length - 8);
                }
                else if (text.Length < 8)
                {
                    text = text.PadLeft(8, '0');
                }
                text = VEO.K(675) + text.Substring(2);
                ZenleRex.TaxEngine2016.ApplicationStorage.T(VEO.K(22153), Convert.ToString(text));
            }
        }

        /// <summary>
        /// Copies OZ, with a key prefix in front, into HZ whenever OZ is present and not empty.
        /// Otherwise HZ is left as it was. FC calls this before the main calculation.
        /// </summary>
        public void CWP()
        {
            if (!DH.YPP() && DH.OZ.Length != 0)
            {
                DH.HZ = VEO.K(22166) + DH.OZ;
            }
        }

        /// <summary>
        /// Adds up IHP(O) over dependant rows where DK() and NK() are both false and U is not
        /// empty. A row counts only when the age computed from the first four characters of U is 6
        /// or less. For example, a year three below UFO.K gives age 3.
        /// </summary>
        private double RWP
        {
            get
            {
                double total = 0.0;
                foreach (TaxDataRep.IMM row in R.DM.Dependant.Rows)
                {
                    if (!row.DK() && !row.NK())
                    {
                        string birthDate = row.U;
                        double amount = IHP(row.O);
                        if (birthDate.Length != 0)
                        {
                            // Convert.ToInt32 throws when the first four characters are not
                            // digits, and Substring throws when U is shorter than four characters.
                            int birthYear = Convert.ToInt32(birthDate.Substring(0, 4));
                            int age = UFO.K - birthYear;
                            // Besides the age test, the row must meet at least one of these: a
                            // year after UFO.K, which gives a negative age and so also passes the
                            // age test, a true TK(), or a Q value other than the compared key.
                            if (birthYear > UFO.K || row.TK() || !row.Q.Equals(VEO.K(475)))
                            {
                                if (age <= 6)
                                {
                                    total += amount;
                                }
                            }
                        }
                    }
                }
                return total;
            }
        }

        /// <summary>
        /// Runs the main calculation UNP with a temporary set of inputs. R.RM stays true for the
        /// whole run, and the finally block always calls ZR and clears R.RM, even if a step throws.
        /// </summary>
        public override void FC(string P, HFO K, bool A)
        {
            try
            {
                R.RM = true;
                EC();
                CWP();
                // The negated test also clears UY when AY is NaN, because any comparison with NaN
                // is false.
                if (!(DH.AY < 0.0))
                {
                    DH.UY = 0.0;
                }
                // The original WP.A, L.S and XP.XP are saved here so they can be put back once UNP
                // has run with the overridden values.
                double a = WP.A;
                double s = L.S;
                if (HT(WP.A))
                {
                    // When HT accepts WP.A, the RWP dependant total takes its place for the
                    // calculation. If that total passes KT and L.S passes HT, L.S is set to 10.
                    WP.A = RWP;
                    if (KT(WP.A) && HT(L.S))
                    {
                        L.S = 10.0;
                    }
                }
                double xP = XP.XP;
                // XP.XP is cleared for the calculation unless at least one of the five JH amounts
                // passes KT.
                if (!KT(JH.S) && !KT(JH.R) && !KT(JH.L) && !KT(JH.B) && !KT(JH.DP))
                {
                    XP.XP = 0.0;
                }
                UNP(P, K, A);
                WP.A = a;
                L.S = s;
                XP.XP = xP;
            }
            finally
            {
                ZR();
                R.RM = false;
            }
        }

        /// <summary>
        /// Finds the first dependant row, with VK() and NK() false, whose Z, a separator and O
        /// together equal the key. It returns that row's O and Z through the ref parameters. Both
        /// outputs are cleared first, so when no row matches the caller receives empty strings.
        /// </summary>
        private void SWP(string key, ref string suffix, ref string prefix)
        {
            suffix = "";
            prefix = "";
            foreach (TaxDataRep.IMM row in R.DM.Dependant.Rows)
            {
                if (!row.VK() && !row.NK() && key.Equals(row.Z + VEO.K(222) + row.O))
                {
                    suffix = row.O;
                    prefix = row.Z;
                    break;
                }
            }
        }

        /// <summary>
        /// Maps a code to a group value by exact, case-sensitive comparison with fixed lists,
        /// checked in order. An unknown or null code gives string.Empty, and EWP treats that empty
        /// result as an unrecognised code.
        /// </summary>
        private string FWP(string code)
        {
            if (code == VEO.K(6105) || code == VEO.K(6122) || code == VEO.K(6133) || code == VEO.K(6140) || code == VEO.K(6149) || code == VEO.K(6176) || code == VEO.K(6201) || code == VEO.K(6218))
            {
                return VEO.K(472);
            }
            if (code == VEO.K(15416) || code == VEO.K(15440) || code == VEO.K(15427) || code == VEO.K(15451) || code == VEO.K(15366) || code == VEO.K(15379) || code == VEO.K(15390) || code == VEO.K(15405))
            {
                return VEO.K(475);
            }
            if (code == VEO.K(15087) || code == VEO.K(15100) || code == VEO.K(15109) || code == VEO.K(15122))
            {
                return VEO.K(478);
            }
            if (code == VEO.K(15131) || code == VEO.K(15140) || code == VEO.K(15151) || code == VEO.K(15172))
            {
                return VEO.K(1919);
            }
            if (code == VEO.K(15191) || code == VEO.K(15226))
            {
                return VEO.K(1927);
            }
            if (code == VEO.K(15261) || code == VEO.K(15282) || code == VEO.K(15305) || code == VEO.K(15328))
            {
                return VEO.K(1943);
            }
            if (code == VEO.K(15349))
            {
                return VEO.K(198);
            }
            return string.Empty;
        }

        private void EWP(StringCollection errors)
        {
            // The slip checks are wrapped in a catch-all, so an exception from a missing column or
            // from unboxing a value that is not a double as double ends all remaining slip checks
            // without a message, while the checks after the loop still run.
            DataTable slips = R.DM.T4;
            if (slips != null)
            {
                try
                {
                    for (int i = 0; i < slips.Rows.Count; i++)
                    {
                        DataRow dataRow = null;
                        try
                        {
                            dataRow = slips.Rows[i];
                        }
                        catch (Exception)
                        {
                            continue;
                        }
                        // A slip with an empty key column but an amount that passes KT gets one
                        // message and skips the paired-row check below.
                        if (slips.Rows[i].IsNull(slips.Columns[VEO.K(5506)]) || slips.Rows[i][VEO.K(5506)].ToString().Length == 0)
                        {
                            if (!slips.Rows[i].IsNull(slips.Columns[VEO.K(4693)]) && KT((double)slips.Rows[i][VEO.K(4693)]))
                            {
                                errors.Add(CPO.N(IPO.OI));
                                continue;
                            }
                        }
                        if (!slips.Rows[i].IsNull(slips.Columns[VEO.K(5506)]) && KXP(slips.Rows[i][VEO.K(5506)].ToString()).Equals(VEO.K(1206)))
                        {
                            // Slips are paired by row index with the RL1 table, so only indexes
                            // that exist in both tables are compared. A pair is reported when the
                            // RL1 value is null, or when HT accepts it while the slip amount and
                            // one of two other amounts pass KT.
                            DataTable provincialSlips = R.DM.RL1;
                            if (provincialSlips.Rows.Count > i && (provincialSlips.Rows[i].IsNull(provincialSlips.Columns[VEO.K(5256)]) || (HT((double)provincialSlips.Rows[i][VEO.K(5256)]) && !slips.Rows[i].IsNull(slips.Columns[VEO.K(4693)]) && KT((double)slips.Rows[i][VEO.K(4693)]) && ((!slips.Rows[i].IsNull(slips.Columns[VEO.K(4734)]) && KT((double)slips.Rows[i][VEO.K(4734)])) || (!slips.Rows[i].IsNull(slips.Columns[VEO.K(3922)]) && KT((double)slips.Rows[i][VEO.K(3922)]))))))
                            {
                                errors.Add(CPO.N(IPO.HI));
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            double firstAmount = R.OO(VEO.K(22171), VEO.K(22180)) + R.OO(VEO.K(22171), VEO.K(22193));
            double secondAmount = R.OO(VEO.K(22171), VEO.K(22206));
            // Reports when one of the two amounts passes KT while the other passes HT, in either
            // order.
            if (KT(firstAmount) && HT(secondAmount) || HT(firstAmount) && KT(secondAmount))
            {
                errors.Add(CPO.N(IPO.QE));
            }
            if (KP.XM() || KP.W.Length == 0)
            {
                errors.Add(CPO.N(IPO.JI));
            }
            // Builds one line from Q, a separator and then B and T. The separator is added only
            // when Q contributed text, and the result is cut to 50 characters before it is
            // trimmed. When nothing contributes, the line is the separator alone, and the Trim and
            // empty test then decide whether it counts as missing.
            string address = "";
            if (!KP.UM() && KP.Q.Length != 0)
            {
                address = VPP(KP.Q);
            }
            if (address.Length != 0)
            {
                address += VEO.K(222);
            }
            if (!KP.JM() && KP.B.Length != 0)
            {
                address += VPP(KP.B);
            }
            if (!KP.QM() && KP.T.Length != 0)
            {
                address += VPP(KP.T);
            }
            if (address.Length == 0)
            {
                address = VEO.K(222);
            }
            if (address.Length > 50)
            {
                address = address.Substring(0, 50);
            }
            address = address.Trim();
            if (string.IsNullOrEmpty(address))
            {
                errors.Add(CPO.N(IPO.WI));
            }
            else if (address.StartsWith(VEO.K(22217)) || address.StartsWith(VEO.K(546)) || address.StartsWith(VEO.K(22226)))
            {
                // A non-empty line that starts with any of three fixed texts gets a different
                // message from an empty line.
                errors.Add(CPO.N(IPO.VI));
            }
            if (string.IsNullOrEmpty(KP.XP))
            {
                errors.Add(CPO.N(IPO.GI));
            }
            if (string.IsNullOrEmpty(KP.KP) || KP.KP.Length != 6)
            {
                errors.Add(CPO.N(IPO.II));
            }
            string number = KP.K.ToString();
            // An eight-digit number that starts with either of two prefixes gets a key text put in
            // front. Such a number then always starts with that text, so it always fails the next
            // test as well.
            if (number.Length == 8 && (number.StartsWith(VEO.K(472)) || number.StartsWith(VEO.K(478))))
            {
                number = VEO.K(206) + number;
            }
            if (number.Length != 9 || number.StartsWith(VEO.K(206)))
            {
                errors.Add(CPO.N(IPO.UI));
            }
            if (!KP.PP.Equals(VEO.K(1206)))
            {
                errors.Add(CPO.N(IPO.QI));
            }
            // Reports only when both HP and ZP fail the ten-character rule, so one valid value is
            // enough.
            if (KP.HU() || KP.HP.Length != 10)
            {
                if (KP.DU() || KP.ZP.Length != 10)
                {
                    errors.Add(CPO.N(IPO.CI));
                }
            }
            if (!DH.VN())
            {
                // Only an eight-character W is checked. Its first four characters must parse to a
                // number equal to UFO.K, and values of other lengths pass this check.
                if (DH.W.Length == 8)
                {
                    int year = 0;
                    if (!int.TryParse(DH.W.Substring(0, 4), out year) || year != UFO.K)
                    {
                        errors.Add(CPO.N(IPO.MR));
                    }
                }
            }
            if (!KP.WH() && KP.NK.Length == 4)
            {
                errors.Add(CPO.N(IPO.K));
            }
            if (PVP)
            {
                if (KP.NO() || KP.LP.Length != 8)
                {
                    errors.Add(CPO.N(IPO.RI));
                }
                if (KP.HO() || KP.DO() || KP.FP.Length < 2 || KP.EP.Length < 2)
                {
                    errors.Add(CPO.N(IPO.FI));
                }
                if (HT(DH.UP) && !CXP(DH, VEO.K(22233)))
                {
                    errors.Add(CPO.N(IPO.EI));
                }
                // An RP of zero is never compared with XM.
                if (KP.RP != 0 && KP.RP == DH.XM)
                {
                    errors.Add(CPO.N(IPO.BI));
                }
            }
            // Z must equal one of exactly two key values, and a flagged or empty Z is reported the
            // same way.
            if (DH.UN() || DH.Z.Length == 0 || (!DH.Z.Equals(VEO.K(472)) && !DH.Z.Equals(VEO.K(475))))
            {
                errors.Add(CPO.N(IPO.TI));
            }
            if (KT(MXP(VEO.K(20807), VEO.K(14569))) && HT(MXP(VEO.K(20807), VEO.K(21214))) && HT(MXP(VEO.K(20807), VEO.K(22242))))
            {
                errors.Add(CPO.N(IPO.XQ));
            }
            if (CXP(DH, VEO.K(22255)) && HT(JH.B))
            {
                if (!DT(DH.WP, JO) && !CXP(JH, VEO.K(22268)))
                {
                    errors.Add(CPO.N(IPO.KQ));
                }
            }
            if (KT(DH.WP) && HT(DH.EP))
            {
                errors.Add(CPO.N(IPO.XXP));
            }
            if ((DH.PK == 5 || DH.PK == 9) && (DH.XJ() || DH.YK.Length == 0))
            {
                errors.Add(CPO.N(IPO.AQ));
            }
            // Each of these coded choices needs matching text from TB. An empty lookup reports the
            // message tied to that code.
            if (DH.YA == 19 && TB(VEO.K(22279), VEO.K(22294)).Length == 0)
            {
                errors.Add(CPO.N(IPO.MQ));
            }
            if ((DH.NA == 15 || DH.NA == 66) && TB(VEO.K(22311), VEO.K(22326)).Length == 0)
            {
                errors.Add(CPO.N(IPO.UQ));
            }
            if ((DH.RA == 13 || DH.RA == 22) && TB(VEO.K(22337), VEO.K(22352)).Length == 0)
            {
                errors.Add(CPO.N(IPO.OQ));
            }
            if ((DH.CM == 16 || DH.CM == 77) && TB(VEO.K(22369), VEO.K(22384)).Length == 0)
            {
                errors.Add(CPO.N(IPO.HQ));
            }
            if (DH.XU == 28 && TB(VEO.K(22395), VEO.K(22410)).Length == 0)
            {
                errors.Add(CPO.N(IPO.ZQ));
            }
            if (DH.AU == 80 && TB(VEO.K(5869), VEO.K(22421)).Length == 0)
            {
                errors.Add(CPO.N(IPO.DQ));
            }
            if (DH.FU > DH.OA && HT(BB(OH.TP_G, VEO.K(22432))))
            {
                errors.Add(CPO.Q(IPO.KN, VEO.K(22445), VEO.K(22458), VEO.K(11433)));
            }
            if (DH.AO == 88 && TB(VEO.K(22465), VEO.K(22480)).Length == 0)
            {
                errors.Add(CPO.N(IPO.YQ));
            }
            // These five AO codes are always reported, whatever other fields hold.
            if (DH.AO == 7 || DH.AO == 11 || DH.AO == 15 || DH.AO == 18 || DH.AO == 20)
            {
                errors.Add(CPO.N(IPO.HR));
            }
            if ((CXP(DH, VEO.K(22491)) || KT(DH.DZ)) && (DH.YPP() || DH.OZ.Length == 0))
            {
                errors.Add(CPO.N(IPO.NQ));
            }
            // A present OZ must be eight characters long, pass TT and meet the LWP rule. The ||
            // stops early on a wrong length, so LWP runs only on an eight-character value.
            if (!DH.YPP() && DH.OZ.Length > 0 && (DH.OZ.Length != 8 || (!TT(DH.OZ) || !LWP)))
            {
                errors.Add(CPO.N(IPO.WQ));
            }
            if (DH.OD == 20 && !PVP)
            {
                errors.Add(CPO.N(IPO.VQ));
            }
            if (DH.TD == 99 && TB(VEO.K(22506), VEO.K(22521)).Length == 0)
            {
                errors.Add(CPO.N(IPO.GQ));
            }
            if (DH.TD == 3 && TB(VEO.K(22506), VEO.K(22532)).Length == 0 && TB(VEO.K(22506), VEO.K(22532)).Length == 0)
            {
                errors.Add(CPO.N(IPO.JQ));
            }
            int rowCount = R.MU(VEO.K(15813));
            for (int i = 0; i < rowCount; i++)
            {
                // A row whose amount passes MT needs a non-zero code and both texts filled. Each
                // such row that fails adds its own message.
                double amount = BB(VEO.K(15813), VEO.K(5200), i);
                if (MT(amount))
                {
                    int code = XT(VEO.K(15813), VEO.K(20394), i);
                    string firstText = R.BU(VEO.K(15813), VEO.K(20372), i);
                    string secondText = R.BU(VEO.K(15813), VEO.K(20383), i);
                    if (code == 0 || firstText.Length == 0 || secondText.Length == 0)
                    {
                        errors.Add(CPO.N(IPO.IQ));
                    }
                }
            }
            if ((DH.CM == 16 || DH.CM == 77) && TB(VEO.K(22369), VEO.K(22384)).Length == 0)
            {
                errors.Add(CPO.N(IPO.HQ));
            }
            int entryCount = R.MU(VEO.K(20569));
            int filledCount = 0;
            // Counts entries that have text. The first entry whose code FWP does not recognise
            // adds one message and stops the loop, so entries after it are not counted. More than
            // six recognised entries, for example seven, adds a further message.
            for (int i = 0; i < entryCount; i++)
            {
                if (R.BU(VEO.K(20569), VEO.K(20586), i).Length != 0)
                {
                    if (FWP(TB(VEO.K(20569), VEO.K(20601), i)).Length == 0)
                    {
                        errors.Add(CPO.N(IPO.QQ));
                        break;
                    }
                    filledCount++;
                }
            }
            if (filledCount > 6)
            {
                errors.Add(CPO.N(IPO.CQ));
            }
            TaxQCDataRep.DOO detailRow = OH.LM_3_M.Rows[0] as TaxQCDataRep.DOO;
            if (CXP(detailRow, VEO.K(5455)))
            {
                // With the flag set, D must have five characters, N three, and W must not be
                // empty. Without the flag, any of the three that holds a value is reported
                // instead.
                if (detailRow.MP() || detailRow.D.Length != 5 || detailRow.OP() || detailRow.N.Length != 3 || detailRow.ZP() || detailRow.W.Length == 0)
                {
                    errors.Add(CPO.N(IPO.RQ));
                }
            }
            else if ((!detailRow.MP() && detailRow.D.Length != 0) || (!detailRow.OP() && detailRow.N.Length != 0) || (!detailRow.ZP() && detailRow.W.Length != 0))
            {
                errors.Add(CPO.N(IPO.SQ));
            }
            string jYP = JYP;
            string item = jYP;
            // In RYP mode the JYP text is added as it stands when it is not empty. Otherwise, WYP
            // without BWP adds a fixed message in place of JYP. WYP then runs the extra IYP checks
            // in either mode.
            if (RYP)
            {
                if (!jYP.Equals(string.Empty))
                {
                    errors.Add(item);
                }
            }
            else
            {
                if (WYP && !BWP)
                {
                    errors.Add(CPO.N(IPO.FQ));
                }
                else
                {
                    if (!jYP.Equals(string.Empty))
                    {
                        errors.Add(item);
                    }
                }
            }
            if (WYP)
            {
                IYP(errors);
            }
            if (ZH)
            {
                // The BQ comparison runs only when the LQ comparison passes, so at most one of the
                // two messages is added.
                if (!DT(BB(OH.TP_C, VEO.K(22543)), YH.QD))
                {
                    errors.Add(CPO.N(IPO.LQ));
                }
                else if (!DT(BB(HH.TP_C, VEO.K(22543)), DH.QD))
                {
                    errors.Add(CPO.N(IPO.BQ));
                }
                if (!DT(BB(OH.TP_B, VEO.K(4747)), YH.YO) || !DT(BB(HH.TP_B, VEO.K(4747)), DH.YO))
                {
                    errors.Add(CPO.N(IPO.TQ));
                }
                if (!DT(BB(HH.TP_P, VEO.K(22550)), BB(OH.TP_P1, VEO.K(22563))))
                {
                    errors.Add(CPO.N(IPO.XC));
                }
                if (CXP(OH.TP_Q, VEO.K(22584)) && CXP(HH.TP_Q, VEO.K(22584)))
                {
                    errors.Add(CPO.N(IPO.RE));
                }
            }
            // && binds before ||, so this reports VP above zero with GP flagged or zero, and also
            // GP above zero with VP flagged or zero. Both present or both absent passes.
            if (!WH.PU() && (WH.VP > 0 && (WH.AU() || WH.GP == 0)) || !WH.AU() && WH.GP > 0 && (WH.PU() || WH.VP == 0))
            {
                errors.Add(CPO.N(IPO.TT));
            }
            // An eight-character DP must start with the same text as UFO.A, which WWP also stores
            // into form Z.
            if (!DH.XV() && DH.DP.Length == 8 && !DH.DP.Substring(0, 4).Equals(UFO.A))
            {
                errors.Add(CPO.N(IPO.KC));
            }
            // Indexes 0 and 1 are checked the same way, and the message takes one key text as its
            // argument to show which of the two failed.
            if (TYP(0) && !XNP(0))
            {
                errors.Add(CPO.W(IPO.OS, VEO.K(472)));
            }
            if (TYP(1) && !XNP(1))
            {
                errors.Add(CPO.W(IPO.OS, VEO.K(475)));
            }
            if (LYP)
            {
                TaxQCDataRep.KYO declarationRow = OH.VD358.Rows[0] as TaxQCDataRep.KYO;
                if (declarationRow.UM() || declarationRow.N.Length == 0)
                {
                    errors.Add(CPO.N(IPO.HS));
                }
            }
            if (ZH)
            {
                TaxQCDataRep.EZO firstForm = OH.TP1029_BF.Rows[0] as TaxQCDataRep.EZO;
                TaxQCDataRep.EZO secondForm = HH.TP1029_BF.Rows[0] as TaxQCDataRep.EZO;
                // Each GA that passes KT must equal the combined JA of both forms, as judged by
                // DT.
                double combined = firstForm.JA + secondForm.JA;
                if ((KT(firstForm.GA) && !DT(combined, firstForm.GA)) || (KT(secondForm.GA) && !DT(combined, secondForm.GA)))
                {
                    errors.Add(CPO.N(IPO.IB));
                }
                if ((!firstForm.GY() && CXP(firstForm.IA) && !DT(firstForm.GA, secondForm.GA)) || (!secondForm.GY() && CXP(secondForm.IA) && !DT(firstForm.GA, secondForm.GA)))
                {
                    errors.Add(CPO.N(IPO.QB));
                }
            }
            else if (!PVP)
            {
                // When neither ZH nor PVP holds, any of the ten amounts across the two groups that
                // passes KT is reported.
                TaxQCDataRep.EZO form = OH.TP1029_BF.Rows[0] as TaxQCDataRep.EZO;
                double firstTotal = form.T + form.XP + form.PP + form.KP + form.AP;
                double secondTotal = form.UP + form.OP + form.HP + form.ZP + form.DP;
                if (KT(firstTotal) || KT(secondTotal))
                {
                    errors.Add(CPO.N(IPO.CB));
                }
            }
            if (KT(DH.ED) && !CXP(OH.TP1029_BF, VEO.K(22595)))
            {
                errors.Add(CPO.N(IPO.GB));
            }
            // QB is called once, and its result is compared only with 64 and 65.
            int category = QB();
            if ((category == 64 || category == 65) && KT(DH.PH) && !CXP(OH.TP_GR, VEO.K(22604)))
            {
                errors.Add(CPO.N(IPO.JB));
            }
            if (KT(BB(VEO.K(20223), VEO.K(14432))))
            {
                TaxQCDataRep.TZO tZO = OH.TP1029_TM.Rows[0] as TaxQCDataRep.TZO;
                if (tZO.XK() || (!tZO.D.StartsWith(VEO.K(987)) && !tZO.D.StartsWith(VEO.K(7118))))
                {
                    errors.Add(CPO.N(IPO.UXP));
                }
                if (tZO.PA() || tZO.PP.Length < 4 || tZO.AA() || tZO.KP.Length < 4 || tZO.HA() || tZO.AP.Length < 4)
                {
                    errors.Add(CPO.N(IPO.OXP));
                }
            }
            // The catch-all means a missing TP_L row or a failed cast skips both checks without
            // adding a message. Both checks add the same message, so it can appear twice.
            try
            {
                TaxQCDataRep.HZO hZO = OH.TP_L.Rows[0] as TaxQCDataRep.HZO;
                if (KT(hZO.D) || KT(hZO.Z))
                {
                    if (hZO.TA() || hZO.YP.Length < 15)
                    {
                        errors.Add(CPO.V(IPO.YXP, VEO.K(22166), VEO.K(15563)));
                    }
                }
                if (KT(hZO.XP) || KT(hZO.L))
                {
                    if (hZO.AM() || hZO.WP.Length < 15)
                    {
                        errors.Add(CPO.V(IPO.YXP, VEO.K(22166), VEO.K(15563)));
                    }
                }
            }
            catch (Exception)
            {
            }
            // The remaining checks are delegated to these methods, which append to the same
            // collection in this order.
            UQP(errors);
            IDP(errors);
            ZQP(errors);
            UDP(errors);
            SJP(errors);
            XIP(errors);
            OIP(errors);
            AJP(errors);
            WDP(errors);
            PYP(errors);
        }

        /// <summary>
        /// True when the first character of OZ is a digit from 4 to 9. A non-digit leaves TryParse
        /// at 0 and gives false. Substring throws on an empty string, but the only caller here
        /// reaches it only after checking that OZ has eight characters.
        /// </summary>
        private bool LWP
        {
            get
            {
                string s = Convert.ToString(DH.OZ);
                int.TryParse(s.Substring(0, 1), out int result);
                if (result >= 4)
                {
                    return true;
                }
                return false;
            }
        }
    }
}
