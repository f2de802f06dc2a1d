/*
 * Computes a capped amount for row 0 of table TP_J, fills a second set of amounts on CH, checks
 * the results, and prunes an XmlDocument. BJP builds a six-by-twelve grid of row fields and caps
 * each of the twelve position totals at a matching row field times a rate. It adds the per-row
 * results that TJP derives from table TPZ1029MD5 and stores the final capped amount in DH.SD. XIP
 * reads fields that BJP writes (XO, VU, TU, WO, EO) and appends messages to a StringCollection, so
 * it sees BJP's results only after BJP has run. KIP sets DH.OD and many CH fields, and PIP and AIP
 * then read DH.OD, CH.PU, CH.W and CH.CK as KIP leaves them.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using ZenleRex.TaxEngine2016.TaxQCDataRep;

namespace A
{
    public partial class FEA : TRO
    {
        /// <summary>
        /// Works on row 0 of OH.TP_J, so that table must hold at least one row. The steps run in a
        /// fixed order: choose a cap and a rate, build and cap the twelve position totals while
        /// counting repeats, combine them with other amounts, then cap the result and store it in
        /// DH.SD, where an override read from OH.RL19 may replace it.
        /// </summary>
        private void BJP()
        {
            UZO row = (OH.TP_J.Rows[0] as UZO);

            double limit = VN;
            // VN, the default cap, is copied before LJP(row) runs. LJP runs before any row field
            // is read here, so every sum below sees any field changes it makes.
            LJP(row);

            // A code whose OH() or ZH() test is true is replaced by an empty string, so StartsWith
            // is called on a string value rather than on row.O or row.Z.
            string firstCode = (row.OH() ? "" : row.O);
            string secondCode = (row.ZH() ? "" : row.Z);
            // A code matches with either the K(987) or the K(7118) prefix but is exact only with
            // K(987), so an exact code also matches.
            bool firstMatches = (firstCode.StartsWith(VEO.K(987)) || firstCode.StartsWith(VEO.K(7118)));
            bool secondMatches = (secondCode.StartsWith(VEO.K(987)) || secondCode.StartsWith(VEO.K(7118)));
            bool firstExact = firstCode.StartsWith(VEO.K(987));
            bool secondExact = secondCode.StartsWith(VEO.K(987));

            // Cap table: both match and both are exact gives QN; both match and one is exact gives
            // IN; both match only through K(7118) gives JN. When just one code matches, an exact
            // one gives GN and otherwise VN; with no match, VN stays.
            if ((firstMatches && secondMatches))
            {
                if ((firstExact && secondExact))
                    limit = QN;
                else if ((firstExact || secondExact))
                    limit = IN;
                else
                    limit = JN;
            }
            else if ((firstMatches || secondMatches))
            {
                if ((firstExact || secondExact))
                    limit = GN;
                else
                    limit = VN;
            }

            // The rate defaults to MN. UN applies when VXP is false and CXP finds K(24510) on the
            // row. HN or ZN can apply only when QB() and CB() both return at least 70, and ZN wins
            // when either CXP test holds. So with VXP true, a K(24510) row can still reach ZN, for
            // example with QB() = 72 and CB() = 70.
            double rate = MN;

            if ((!VXP && CXP(row, VEO.K(24510))))
            {
                rate = UN;
            }
            else
            {
                if (((QB() >= 70) && (CB() >= 70)))
                {
                    rate = HN;
                    if ((CXP(row, VEO.K(24510)) || CXP(row, VEO.K(24517))))
                        rate = ZN;
                }
            }

            int matchCount = 0;
            double firstAmount = 0.0;
            int firstAmountCount = 0;
            bool noFirstAmount = true;

            // IU and FU are clamped to FN before CU and EU are built from them further down; if FN
            // were 1000, an IU of 1200 would be stored back as 1000.
            if (row.IU > FN) row.IU = FN;
            if (row.FU > FN) row.FU = FN;

            // OU through WU total six groups of twelve fields. The position totals below sum the
            // grid down its columns, for example SM takes the first field of each group (IP, MK,
            // QK, HA, RA, ZM).
            row.OU = row.IP + row.QP + row.RP + row.FP + row.EP + row.LP + row.BP + row.TP + row.XK + row.PK + row.KK + row.AK;
            row.HU = row.MK + row.UK + row.HK + row.ZK + row.DK + row.YK + row.NK + row.WK + row.VK + row.GK + row.JK + row.IK;
            row.ZU = row.QK + row.CK + row.RK + row.FK + row.EK + row.BK + row.TK + row.XA + row.PA + row.KA + row.AA + row.OA;
            row.DU = row.HA + row.ZA + row.DA + row.YA + row.NA + row.WA + row.VA + row.GA + row.JA + row.IA + row.QA + row.CA;
            row.YU = row.RA + row.FA + row.EA + row.BA + row.TA + row.XM + row.PM + row.KM + row.AM + row.UM + row.OM + row.HM;
            row.WU = row.ZM + row.DM + row.YM + row.NM + row.WM + row.VM + row.GM + row.JM + row.IM + row.QM + row.CM + row.RM;
            row.SM = row.IP + row.MK + row.QK + row.HA + row.RA + row.ZM;

            // Each position total is capped at a row field times the rate, here MP * rate. With MP
            // = 500 and rate = 0.5, a sum of 300 becomes 250 when IT(300, 250) holds.
            if (IT(row.SM, (row.MP * rate)))
                row.SM = (row.MP * rate);

            // When MT(row.SM) holds, SM counts as its own first match and later positions are
            // compared with it. Otherwise the first later position for which MT holds becomes
            // firstAmount.
            bool firstIsZero = !MT(row.SM);

            if ((!firstIsZero))
                matchCount = 1;

            // FM, the second position, is capped at UP * rate, and its tally sets the pattern that
            // the other ten positions repeat.
            row.FM = row.QP + row.UK + row.CK + row.ZA + row.FA + row.DM;

            if (IT(row.FM, (row.UP * rate)))
                row.FM = (row.UP * rate);

            // Tally rule for each later position: a total that DT-matches SM adds to matchCount.
            // Otherwise the first total for which MT holds becomes firstAmount with a count of 1,
            // and later totals that DT-match it while KT(firstAmount) holds add to
            // firstAmountCount. For example, if SM, FM and EM all DT-match, matchCount is 3 after
            // EM.
            if ((!firstIsZero))
            {
                if (DT(row.SM, row.FM))
                {
                    matchCount++;
                }
                else if (MT(row.FM))
                {
                    firstAmount = row.FM;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
            }
            else if (MT(row.FM))
            {
                firstAmount = row.FM;
                noFirstAmount = false;
                firstAmountCount = 1;
            }

            // EM, the third position, is capped at OP * rate and tallied the same way.
            row.EM = row.RP + row.HK + row.RK + row.DA + row.EA + row.YM;

            if (IT(row.EM, (row.OP * rate)))
                row.EM = (row.OP * rate);

            // Once noFirstAmount is false, a position that misses SM is compared with firstAmount
            // instead of replacing it, so firstAmount stays the earliest such total.
            if ((!firstIsZero))
            {
                if (DT(row.SM, row.EM))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.EM))
                    {
                        firstAmount = row.EM;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.EM) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.EM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.EM))
                {
                    firstAmount = row.EM;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.EM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.EM) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // LM, the fourth position, is capped at HP * rate and tallied like EM.
            row.LM = row.FP + row.ZK + row.FK + row.YA + row.BA + row.NM;

            if (IT(row.LM, (row.HP * rate)))
                row.LM = (row.HP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.LM))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.LM))
                    {
                        firstAmount = row.LM;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.LM) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.LM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.LM))
                {
                    firstAmount = row.LM;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.LM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.LM) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // BM, the fifth position, is capped at ZP * rate.
            row.BM = row.EP + row.DK + row.EK + row.NA + row.TA + row.WM;

            if (IT(row.BM, (row.ZP * rate)))
                row.BM = (row.ZP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.BM))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.BM))
                    {
                        firstAmount = row.BM;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.BM) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.BM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.BM))
                {
                    firstAmount = row.BM;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.BM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.BM) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // TM, the sixth position, is capped at DP * rate.
            row.TM = row.LP + row.YK + row.BK + row.WA + row.XM + row.VM;

            if (IT(row.TM, (row.DP * rate)))
                row.TM = (row.DP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.TM))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.TM))
                    {
                        firstAmount = row.TM;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.TM) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.TM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.TM))
                {
                    firstAmount = row.TM;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.TM) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.TM) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // The seventh position is stored in XU and capped at YP * rate.
            row.XU = row.BP + row.NK + row.TK + row.VA + row.PM + row.GM;

            if (IT(row.XU, (row.YP * rate)))
                row.XU = (row.YP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.XU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.XU))
                    {
                        firstAmount = row.XU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.XU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.XU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.XU))
                {
                    firstAmount = row.XU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.XU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.XU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // PU, the eighth position, is capped at NP * rate.
            row.PU = row.TP + row.WK + row.XA + row.GA + row.KM + row.JM;

            if (IT(row.PU, (row.NP * rate)))
                row.PU = (row.NP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.PU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.PU))
                    {
                        firstAmount = row.PU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.PU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.PU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.PU))
                {
                    firstAmount = row.PU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.PU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.PU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // KU, the ninth position, is capped at WP * rate.
            row.KU = row.XK + row.VK + row.PA + row.JA + row.AM + row.IM;

            if (IT(row.KU, (row.WP * rate)))
                row.KU = (row.WP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.KU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.KU))
                    {
                        firstAmount = row.KU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.KU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.KU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.KU))
                {
                    firstAmount = row.KU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.KU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.KU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // AU, the tenth position, is capped at VP * rate.
            row.AU = row.PK + row.GK + row.KA + row.IA + row.UM + row.QM;

            if (IT(row.AU, (row.VP * rate)))
                row.AU = (row.VP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.AU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.AU))
                    {
                        firstAmount = row.AU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.AU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.AU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.AU))
                {
                    firstAmount = row.AU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.AU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.AU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // MU, the eleventh position, is capped at GP * rate.
            row.MU = row.KK + row.JK + row.AA + row.QA + row.OM + row.CM;

            if (IT(row.MU, (row.GP * rate)))
                row.MU = (row.GP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.MU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.MU))
                    {
                        firstAmount = row.MU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.MU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.MU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.MU))
                {
                    firstAmount = row.MU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.MU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.MU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // UU, the twelfth and last position, is capped at JP * rate; the tallies are final
            // after it.
            row.UU = row.AK + row.IK + row.OA + row.CA + row.HM + row.RM;

            if (IT(row.UU, (row.JP * rate)))
                row.UU = (row.JP * rate);

            if ((!firstIsZero))
            {
                if (DT(row.SM, row.UU))
                {
                    matchCount++;
                }
                else if (noFirstAmount)
                {
                    if (MT(row.UU))
                    {
                        firstAmount = row.UU;
                        noFirstAmount = false;
                        firstAmountCount = 1;
                    }
                    else if ((DT(firstAmount, row.UU) && KT(firstAmount)))
                    {
                        firstAmountCount++;
                    }
                }
                else if ((DT(firstAmount, row.UU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if (noFirstAmount)
            {
                if (MT(row.UU))
                {
                    firstAmount = row.UU;
                    noFirstAmount = false;
                    firstAmountCount = 1;
                }
                else if ((DT(firstAmount, row.UU) && KT(firstAmount)))
                {
                    firstAmountCount++;
                }
            }
            else if ((DT(firstAmount, row.UU) && KT(firstAmount)))
            {
                firstAmountCount++;
            }

            // NH receives the three tallies: the earliest total that missed SM, the number of
            // positions that DT-matched SM, and the number that DT-matched that earliest total.
            NH.YH = firstAmount;
            NH.HH = matchCount;
            NH.JH = firstAmountCount;
            // VU adds the capped position totals, not the raw group totals OU to WU.
            row.VU = row.SM + row.FM + row.EM + row.LM + row.BM + row.TM + row.XU + row.PU + row.KU + row.AU + row.MU + row.UU;

            // GU keeps its value only when PVP is true and CB() returns at least 70; a CB() of 69
            // zeroes it even with PVP set.
            if ((!PVP || CB() < 70))
                row.GU = 0;

            row.JU = row.VU + row.GU;
            // CU and EU scale the clamped IU and FU by DN, then SU and BU apply RU and LU to them,
            // and TU is their sum.
            row.CU = row.IU * DN;
            row.SU = row.CU * row.RU;
            row.EU = row.FU * DN;
            row.BU = row.EU * row.LU;
            row.TU = row.SU + row.BU;
            // Reading TJP recomputes it from table TPZ1029MD5 and rewrites fields on that table's
            // rows each time, so this line has side effects.
            row.XO = TJP;
            row.NO = row.PO + row.KO + row.AO + row.MO;
            row.WO = row.JU + row.TU + row.XO + row.NO;
            // VO and GO copy DH.BM and DH.UP only when HT(row.AP) holds, and GO also needs PVP. QO
            // stays 0 without HT(row.AP).
            if (HT(row.AP))
                row.VO = DH.BM;
            else
                row.VO = 0;

            if ((PVP && HT(row.AP)))
                row.GO = DH.UP;
            else
                row.GO = 0;

            row.JO = row.VO + row.GO;
            row.IO = YN;

            if (HT(row.AP))
                row.QO = YXP(row.JO, row.IO);
            else
                row.QO = 0;

            row.CO = row.WO;
            // RO is NXP of the grand total with WN, then clamped to the cap chosen at the start.
            row.RO = NXP(row.CO, WN);

            if (row.RO > limit)
                row.RO = limit;

            // FO is zeroed when either CXP test on the row holds, so SO then comes from NXP(0, RN)
            // instead of from QO.
            if ((CXP(row, VEO.K(24510)) || CXP(row, VEO.K(24517))))
                row.FO = 0;
            else
                row.FO = row.QO;

            row.SO = NXP(row.FO, RN);
            row.EO = YXP(row.RO, row.SO);

            // EO is clamped to CN before it is published to DH.SD.
            if (row.EO > CN)
                row.EO = CN;

            DH.SD = row.EO;
            // MXP reads an amount from OH.RL19. It replaces DH.SD only when KT holds for it and
            // row fields A, M and U all equal K(496), each field checked only while its XH, KH or
            // MH test is false.
            double overrideAmount = MXP(OH.RL19, VEO.K(15742));

            if (KT(overrideAmount))
            {
                if ((!row.XH()))
                {
                    if (row.A.Equals(VEO.K(496)))
                    {
                        if ((!row.KH()))
                        {
                            if (row.M.Equals(VEO.K(496)))
                            {
                                if ((!row.MH()))
                                {
                                    if (row.U.Equals(VEO.K(496)))
                                    {
                                        DH.SD = overrideAmount;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sums XP over every row of OH.TPZ1029MD5 and returns 0 for an empty table. For each row,
        /// T becomes L as a percentage of B, so L = 30 and B = 120 give T = 25, and XP = NXP(S, T /
        /// 100). A B at or below 0.001 sets T to 0, which keeps zero and tiny values out of the
        /// division. Rows for which KT(XP) holds get O and W rebuilt; other rows keep their old O
        /// and W.
        /// </summary>
        private double TJP
        {
            get
            {
                double total = 0;

                for (int index = 0; (index < OH.TPZ1029MD5.Rows.Count); index++)
                {
                    PYO row = (OH.TPZ1029MD5.Rows[index] as PYO);

                    if (row.B > 0.001)
                        row.T = ((row.L / row.B) * 100);
                    else
                        row.T = 0;

                    row.XP = NXP(row.S, (row.T / 100));
                    total = (total + row.XP);

                    if (KT(row.XP))
                    {
                        // O joins Z, D and N, putting K(14670) after Z and after D. A part is
                        // skipped when its NP, VP or JP test is true or when it is empty.
                        row.O = "";
                        string text = "";

                        if (((!row.NP()) && (row.Z.Length > 0)))
                        {
                            text = (row.Z + VEO.K(14670));
                        }

                        if ((!row.VP()))
                        {
                            if ((row.D.Length > 0))
                            {
                                text = (text + (row.D + VEO.K(14670)));
                            }
                        }

                        if ((!row.JP()))
                        {
                            if ((row.N.Length > 0))
                            {
                                text = text + row.N;
                            }
                        }

                        row.O = text;
                        // Resetting text means W is built only from V (followed by K(14670)) and
                        // Q, each under its FP or LP test.
                        text = "";

                        if ((!row.FP()))
                        {
                            if ((row.V.Length > 0))
                            {
                                text = (row.V + VEO.K(14670));
                            }
                        }

                        if ((!row.LP()))
                        {
                            if ((row.Q.Length > 0))
                            {
                                text = text + row.Q;
                            }
                        }

                        row.W = text;
                    }
                }

                return total;
            }
        }

        /// <summary>
        /// Appends check messages to P from row 0 of OH.TP_J, including XO, VU, TU, WO and EO that
        /// BJP computes. FL and RL are exclusive: when KT holds for both AP and XO only FL is
        /// added, while RL needs KT(AP) plus any one of the listed field tests.
        /// </summary>
        private void XIP(StringCollection P)
        {
            UZO row = (OH.TP_J.Rows[0] as UZO);

            if ((KT(row.AP) && KT(row.XO)))
            {
                P.Add(CPO.N(IPO.FL));
            }
            else if (KT(row.AP) &&
                     (((!row.EH()) && (row.R.Length > 0)) ||
                      ((!row.YH()) && CXP(row.D)) ||
                      ((!row.WH()) && (row.N.Length > 0)) ||
                      ((!row.GH()) && (row.W.Length > 0)) ||
                      ((!row.SH()) && (row.C.Length > 0)) ||
                      ((!row.SH()) && (row.C.Length > 0)) ||
                      ((!row.TH()) && (row.S.Length > 0)) ||
                      KT(row.VU) || KT(row.TU) || KT(row.WO) || KT(row.EO)))
            {
                P.Add(CPO.N(IPO.RL));
            }

            // SL is added when U and D both start with K(987) and the MH and YH tests are both
            // false.
            if ((!row.MH()))
            {
                if ((row.U.StartsWith(VEO.K(987)) && (!row.YH())))
                {
                    if ((row.D.StartsWith(VEO.K(987))))
                    {
                        P.Add(CPO.N(IPO.SL));
                    }
                }
            }

            // Inclusive ranges for the six values checked each month: a value equal to a bound
            // passes, for example 50 or 125 in the second range.
            double firstMin = 100;
            double firstMax = 375;
            double secondMin = 50;
            double secondMax = 125;
            double thirdMin = 50;
            double thirdMax = 125;
            double fourthMin = 100;
            double fourthMax = 800;
            double fifthMin = 100;
            double fifthMax = 250;
            double sixthMin = 100;
            double sixthMax = 600;
            // useAlternateCodes changes only the label carried in each message; the fields read
            // always come from lineCodes.
            bool useAlternateCodes = SSO.Z == HSO.K;
            string[] lineCodes = { VEO.K(24426), VEO.K(24433), VEO.K(24440), VEO.K(24447), VEO.K(24454), VEO.K(24461), VEO.K(24468), VEO.K(24475), VEO.K(24482), VEO.K(24489), VEO.K(24496), VEO.K(24503) };
            string[] displayCodes = { VEO.K(24524), VEO.K(24539), VEO.K(24554), VEO.K(24563), VEO.K(24574), VEO.K(24581), VEO.K(24590), VEO.K(24605), VEO.K(24614), VEO.K(24633), VEO.K(24648), VEO.K(24665) };
            string[] limitCodes = { VEO.K(5506), VEO.K(4308), VEO.K(4806), VEO.K(4932), VEO.K(4693), VEO.K(3856), VEO.K(3869), VEO.K(4734), VEO.K(4760), VEO.K(4773), VEO.K(4260), VEO.K(4358) };

            // Twelve iterations, one for each entry of the three parallel twelve-element arrays;
            // lineCodes[i] plus a suffix names each field read through BB.
            for (int i = 0; i < 12; i++)
            {
                double monthAmount = BB(OH.TP_J, lineCodes[i] + VEO.K(472));
                // sixthMax is not reset between iterations, so it grows by a tenth of each month
                // amount. Starting from 600, month amounts of 1000 and 2000 give limits of 700 for
                // the first iteration and 900 for the second.
                sixthMax += (monthAmount * 0.1);
                string text = (useAlternateCodes ? displayCodes[i] : lineCodes[i]);
                double value = BB(OH.TP_J, lineCodes[i] + VEO.K(475));

                // A value is checked only when KT holds for both the value and the month amount.
                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((((value < firstMin) || (value > firstMax))))
                    {
                        P.Add(CPO.V(IPO.NXP, text, VEO.K(475)));
                    }
                }

                value = BB(OH.TP_J, lineCodes[i] + VEO.K(478));

                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((((value < secondMin) || (value > secondMax))))
                    {
                        P.Add(CPO.V(IPO.NXP, text, VEO.K(478)));
                    }
                }

                value = BB(OH.TP_J, lineCodes[i] + VEO.K(1919));

                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((((value < thirdMin) || (value > thirdMax))))
                    {
                        P.Add(CPO.V(IPO.NXP, text, VEO.K(1919)));
                    }
                }

                value = BB(OH.TP_J, lineCodes[i] + VEO.K(1927));

                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((KT(value)))
                    {
                        if ((((value < fourthMin) || (value > fourthMax))))
                        {
                            P.Add(CPO.V(IPO.NXP, text, VEO.K(1927)));
                        }
                    }
                }

                value = BB(OH.TP_J, lineCodes[i] + VEO.K(1935));

                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((((value < fifthMin) || (value > fifthMax))))
                    {
                        P.Add(CPO.V(IPO.NXP, text, VEO.K(1935)));
                    }
                }

                value = BB(OH.TP_J, lineCodes[i] + VEO.K(1943));

                if ((KT(monthAmount) && (KT(value))))
                {
                    if ((((value < sixthMin) || (value > sixthMax))))
                    {
                        P.Add(CPO.V(IPO.NXP, text, VEO.K(1943)));
                    }
                }

                // Flags the iteration when the limitCodes field exceeds 80 percent of the month
                // amount, for example anything above 400 for 500. The message carries i + 10, so
                // its codes run from 10 to 21.
                if ((BB(OH.TP_J, limitCodes[i]) > (monthAmount * 0.8)))
                {
                    P.Add(CPO.W(IPO.WXP, Convert.ToString((i + 10))));
                }
            }
        }

        /// <summary>
        /// True when KT holds for CH.PU; otherwise true only when DH.OD is 0 and HT(DH.BZ) holds. A
        /// DH.OD of 5 without KT(CH.PU) gives false whatever DH.BZ is. Both inputs are values that
        /// KIP sets.
        /// </summary>
        public bool PIP
        {
            get
            {
                if ((!KT(CH.PU)))
                {
                    if ((DH.OD == 0))
                    {
                        if ((HT(DH.BZ)))
                            return true;
                        else
                            return false;
                    }
                }
                else
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Reads row 0 of OH.TP_D148 together with DH.BM and DH.UP, and writes DH.OD, DH.HD and a
        /// long series of CH fields. Each step reads fields set by the steps before it, so their
        /// order matters.
        /// </summary>
        private void KIP()
        {
            JHO row = (OH.TP_D148.Rows[0] as JHO);
            // qualifies needs both PVP and a CXP match on CH; AIP recomputes the same test.
            bool qualifies = (PVP && CXP(CH, VEO.K(24682)));
            int reason = DH.OD;
            // An existing DH.OD is kept only when it is 1 to 26 but not 22, or exactly 33 or 35.
            // Values such as 0, 22 or 27 are recomputed below.
            bool keepReason = (reason > 0) && (((reason < 27) && (reason != 22)) || (reason == 33) || (reason == 35));

            if (!keepReason)
            {
                reason = 0;
                int age = QB();
                int otherAge = CB();

                // With PVP set, later tests win: a 28, 29 or 31 from the age tests is replaced by
                // 34 whenever DH.BM + DH.UP is at most AW. Code 29 needs CB() strictly between 60
                // and 65 and code 31 needs it below 60, so a CB() of exactly 60 or 65 gets none of
                // the three.
                if (PVP)
                {
                    if (age > 65 && otherAge > 65 && row.N > TN)
                    {
                        reason = 28;
                    }
                    else if (age > 65 && row.N > XW && otherAge > 60 && otherAge < 65)
                    {
                        reason = 29;
                    }
                    else if (age > 65 && row.N > PW && otherAge < 60)
                    {
                        reason = 31;
                    }

                    if (DH.BM + DH.UP <= AW)
                    {
                        reason = 34;
                    }
                }
                else
                {
                    // Without PVP the first true test wins, in the order 22, 27, 32.
                    if (age < 18)
                        reason = 22;
                    else if (age > 65 && row.N > EN)
                        reason = 27;
                    else if (DH.BM + DH.UP <= KW)
                        reason = 32;
                }
            }

            DH.OD = reason;

            // CH.O is set here but is zeroed further down when DH.OD is at least 14 and qualifies
            // is false.
            if (PVP)
                CH.O = MW;
            else
                CH.O = UW;

            // The count from UIP fills CH.Z under PVP and CH.D otherwise. Both start at 0, so the
            // other field stays 0, and a count of 0 leaves both at 0.
            int count = UIP;
            CH.Z = 0;
            CH.D = 0;

            if (PVP)
            {
                if (count == 1)
                    CH.Z = OW;
                else if (count > 1)
                    CH.Z = HW;
            }
            else
            {
                if (count == 1)
                    CH.D = ZW;
                else if (count > 1)
                    CH.D = DW;
            }

            // This test is the same one AIP uses. It zeroes A, M, O and D but leaves CH.Z as set
            // above.
            if ((DH.OD >= 14 && (!qualifies)))
            {
                CH.A = 0;
                CH.M = 0;
                CH.O = 0;
                CH.D = 0;
            }
            else
            {
                CH.A = DH.BM;
                CH.M = DH.UP;
            }

            // CH.W is YXP of U (A + M) and N (O + Z + D).
            CH.U = CH.A + CH.M;
            CH.N = (CH.O + CH.Z + CH.D);
            CH.W = YXP(CH.U, CH.N);

            // When HT(CH.W) holds, all the counts are zeroed and the counting below is skipped.
            if (HT(CH.W))
            {
                CH.IK = 0;
                CH.JP = 0;
                CH.IP = 0;
                CH.QK = 0;
                CH.CK = 0;
            }
            else
            {
                // The counts run only when any of the ten listed CXP tests on CH holds. GP and JP
                // each add one per matching test across six tests, so IP ends between 0 and 12.
                if ((CXP(CH, VEO.K(5565)) || CXP(CH, VEO.K(13949)) || CXP(CH, VEO.K(5588)) || CXP(CH, VEO.K(14699)) || CXP(CH, VEO.K(24693)) || CXP(CH, VEO.K(3922)) || CXP(CH, VEO.K(6313)) || CXP(CH, VEO.K(13975)) || CXP(CH, VEO.K(13962)) || CXP(CH, VEO.K(13988))))
                {
                    CH.GP = 0;

                    if ((CXP(CH, VEO.K(24706))))
                    {
                        CH.GP++;
                    }

                    if ((CXP(CH, VEO.K(24715))))
                    {
                        CH.GP++;
                    }

                    if ((CXP(CH, VEO.K(24724))))
                    {
                        CH.GP++;
                    }

                    if ((CXP(CH, VEO.K(24733))))
                    {
                        CH.GP++;
                    }

                    if ((CXP(CH, VEO.K(24742))))
                    {
                        CH.GP++;
                    }

                    if ((CXP(CH, VEO.K(24751))))
                    {
                        CH.GP++;
                    }

                    CH.JP = 0;

                    if ((CXP(CH, VEO.K(24760))))
                    {
                        CH.JP++;
                    }

                    if ((CXP(CH, VEO.K(24769))))
                    {
                        CH.JP++;
                    }

                    if ((CXP(CH, VEO.K(24778))))
                    {
                        CH.JP++;
                    }

                    if ((CXP(CH, VEO.K(24787))))
                    {
                        CH.JP++;
                    }

                    if ((CXP(CH, VEO.K(24796))))
                    {
                        CH.JP++;
                    }

                    if ((CXP(CH, VEO.K(24805))))
                    {
                        CH.JP++;
                    }

                    CH.IP = (CH.GP + CH.JP);
                }
                else
                {
                    CH.GP = 0;
                    CH.JP = 0;
                    CH.IP = 0;
                }

                // IK and QK, summed into CK, follow the same pattern but are counted only when
                // qualifies is true.
                if ((qualifies))
                {
                    if ((CXP(CH, VEO.K(23252)) || CXP(CH, VEO.K(19543)) || CXP(CH, VEO.K(6259)) || CXP(CH, VEO.K(12929)) || CXP(CH, VEO.K(24814)) || CXP(CH, VEO.K(24827)) || CXP(CH, VEO.K(21963)) || CXP(CH, VEO.K(13299)) || CXP(CH, VEO.K(24840)) || CXP(CH, VEO.K(24853))))
                    {
                        CH.IK = 0;

                        if ((CXP(CH, VEO.K(24866))))
                        {
                            CH.IK++;
                        }

                        if ((CXP(CH, VEO.K(24875))))
                        {
                            CH.IK++;
                        }

                        if ((CXP(CH, VEO.K(24884))))
                        {
                            CH.IK++;
                        }

                        if ((CXP(CH, VEO.K(24893))))
                        {
                            CH.IK++;
                        }

                        if ((CXP(CH, VEO.K(24902))))
                        {
                            CH.IK++;
                        }

                        if ((CXP(CH, VEO.K(24911))))
                        {
                            CH.IK++;
                        }

                        CH.QK = 0;

                        if ((CXP(CH, VEO.K(24920))))
                        {
                            CH.QK++;
                        }

                        if ((CXP(CH, VEO.K(24929))))
                        {
                            CH.QK++;
                        }

                        if ((CXP(CH, VEO.K(24938))))
                        {
                            CH.QK++;
                        }

                        if ((CXP(CH, VEO.K(24947))))
                        {
                            CH.QK++;
                        }

                        if ((CXP(CH, VEO.K(24956))))
                        {
                            CH.QK++;
                        }

                        if ((CXP(CH, VEO.K(24965))))
                        {
                            CH.QK++;
                        }

                        CH.CK = (CH.IK + CH.QK);
                    }
                    else
                    {
                        CH.IK = 0;
                        CH.QK = 0;
                        CH.CK = 0;
                    }
                }
                else
                {
                    CH.IK = 0;
                    CH.QK = 0;
                    CH.CK = 0;
                }
            }

            // These seed values, with TK and VA zeroed, are in place before HIP runs.
            CH.HA = YW;
            CH.RA = NW;
            CH.YA = IW;
            CH.BA = QW;
            CH.TK = 0;
            CH.VA = 0;
            HIP();

            // Four branches, chosen by CH.W against BW and by PVP. Each applies YXP to CH.W with a
            // base and NXP with a rate, adds any fixed part, clamps at XV, and copies the result
            // to CH.AM for the steps below.
            if (CH.W <= BW)
            {
                if (!PVP)
                {
                    CH.BK = CH.W;
                    CH.XA = YXP(CH.BK, CH.TK);
                    CH.PA = NXP(CH.XA, WW);
                    CH.AA = CH.PA + 0;

                    if (CH.AA > XV)
                        CH.AA = XV;

                    CH.AM = CH.AA;
                    CH.RK = CH.TK;
                    // FK holds the rate times 100; a WW of 0.15 would give 15.
                    CH.FK = (WW * 100);
                    CH.EK = 0;
                }
                else
                {
                    CH.WA = CH.W;
                    CH.GA = YXP(CH.WA, CH.VA);
                    CH.JA = NXP(CH.GA, GW);
                    CH.QA = CH.JA + 0;

                    if (CH.QA > XV)
                        CH.QA = XV;

                    CH.AM = CH.QA;
                    CH.FK = 0;
                    CH.XM = CH.VA;
                    CH.PM = (GW * 100);
                    CH.KM = 0;
                }
            }
            else
            {
                // Above BW the base is HA or RA, and a fixed part (IW or QW) is added after NXP.
                // At or below BW the base is TK or VA, both set to 0 before HIP, and nothing is
                // added.
                if (!PVP)
                {
                    CH.OA = CH.W;
                    CH.ZA = YXP(CH.OA, CH.HA);
                    CH.DA = NXP(CH.ZA, VW);
                    CH.EK = IW;
                    CH.NA = CH.DA + CH.EK;

                    if (CH.NA > XV)
                        CH.NA = XV;

                    CH.AM = CH.NA;
                    CH.RK = CH.HA;
                    CH.FK = (VW * 100);
                }
                else
                {
                    CH.CA = CH.W;
                    CH.FA = YXP(CH.CA, CH.RA);
                    CH.EA = NXP(CH.FA, JW);
                    CH.TA = CH.EA + QW;

                    if (CH.TA > XV)
                        CH.TA = XV;

                    CH.AM = CH.TA;
                    CH.FK = 0;
                    CH.XM = CH.RA;
                    CH.PM = (JW * 100);
                    CH.KM = QW;
                }
            }

            // Only when DH.OD is 0: UM is NXP(AM, IP / 12d), so IP = 3 gives NXP(AM, 0.25). The
            // 12d literal makes the division floating-point. GM ends as the smaller of OM and VM.
            if ((DH.OD == 0))
            {
                CH.UM = NXP(CH.AM, (CH.IP / 12d));
                CH.OM = YXP(CH.AM, CH.UM);
                CH.HM = CW;
                CH.NM = NXP(CH.GP, RW);
                CH.WM = NXP(CH.JP, SW);
                CH.YM = (CH.NM + CH.WM);
                CH.VM = YXP(CH.HM, CH.YM);

                if (CH.OM > CH.VM)
                    CH.GM = CH.VM;
                else
                    CH.GM = CH.OM;

                // CH.RM is assigned only on this path, so with a nonzero DH.OD the qualifies
                // branch below reads whatever CH.RM already holds.
                CH.RM = FW;
            }

            // With qualifies set, XU is the smaller of CM and TM, built from CK the way GM is
            // built from IP; otherwise these eight fields are zeroed.
            if ((qualifies))
            {
                CH.IM = CH.AM;
                CH.QM = NXP(CH.IM, (CH.CK / 12d));
                CH.CM = YXP(CH.IM, CH.QM);
                CH.LM = NXP(CH.IK, EW);
                CH.BM = NXP(CH.QK, LW);
                CH.EM = (CH.LM + CH.BM);
                CH.TM = YXP(CH.RM, CH.EM);

                if (CH.CM < CH.TM)
                    CH.XU = CH.CM;
                else
                    CH.XU = CH.TM;

                // When EM is true, OAP.KU is called with K(5869), K(24974) and 20; this happens
                // only on the qualifies path.
                if (EM)
                    OAP.KU(VEO.K(5869), VEO.K(24974), 20);
            }
            else
            {
                CH.IM = 0;
                CH.QM = 0;
                CH.CM = 0;
                CH.EM = 0;
                CH.TM = 0;
                CH.XU = 0;
                CH.LM = 0;
                CH.BM = 0;
            }

            CH.PU = CH.GM + CH.XU;

            // PM is cleared under the same DH.OD >= 14 without qualifies test, after it may have
            // been set from GW or JW.
            if ((DH.OD >= 14 && (!qualifies)))
            {
                CH.PM = 0;
            }

            // DH.HD copies DH.OD only when KT fails for the new CH.PU; otherwise it is 0.
            if ((KT(CH.PU)))
                DH.HD = 0;
            else
                DH.HD = DH.OD;
        }

        /// <summary>
        /// Leaves P untouched unless HT(CH.W) holds, or DH.OD is at least 14 and qualifies is
        /// false; KIP zeroes fields under the same condition. Otherwise it removes the eleven
        /// listed children of the document element, and ten more when CH.CK is 0.
        /// </summary>
        private void AIP(XmlDocument P)
        {
            bool qualifies = (PVP && CXP(CH, VEO.K(24682)));

            if (((DH.OD < 14 || qualifies) && (!HT(CH.W))))
                return;

            string[] array = { VEO.K(24989), VEO.K(24996), VEO.K(25003), VEO.K(25010), VEO.K(25017), VEO.K(25024), VEO.K(25031), VEO.K(25038), VEO.K(25045), VEO.K(25052), VEO.K(25059) };

            for (int i = 0; i < array.Length; i++)
            {
                string name = array[i];
                XmlElement xmlElement1 = P.DocumentElement;
                // The XPath is built from the document element's own name, so it finds nodes only
                // under that root, and a missing node returns null and is skipped. RemoveChild is
                // called on the document element, so the selected node must be its direct child,
                // since XmlNode.RemoveChild throws ArgumentException otherwise.
                XmlNode xmlNode1 = xmlElement1.SelectSingleNode(VEO.K(9467) + xmlElement1.Name + VEO.K(9467) + name);

                if ((xmlNode1 != null))
                {
                    xmlElement1.RemoveChild(xmlNode1);
                }
            }

            // The second list is removed only when CH.CK is 0, which KIP sets when qualifies is
            // false, when HT(CH.W) holds, or when no listed CXP test matched.
            if (CH.CK == 0)
            {
                string[] array2 = { VEO.K(25066), VEO.K(25073), VEO.K(25080), VEO.K(25087), VEO.K(25094), VEO.K(25101), VEO.K(25108), VEO.K(25115), VEO.K(25122), VEO.K(25129) };

                foreach (string text in array2)
                {
                    XmlElement xmlElement2 = P.DocumentElement;
                    XmlNode xmlNode2 = xmlElement2.SelectSingleNode(VEO.K(9467) + xmlElement2.Name + VEO.K(9467) + text);

                    if ((xmlNode2 != null))
                    {
                        xmlElement2.RemoveChild(xmlNode2);
                    }
                }
            }
        }
    }
}
