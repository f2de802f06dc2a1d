/*
 * Computes, validates and exports a farming-income form held in three rows that the constructor
 * fetches at index S from the T1163P1, T1163P2 and T1163P3 tables. SC fills every derived total.
 * It calls ComputeCapitalCostAllowance for per-class slots in the VEO.K(27277) table and a summary
 * row, then ComputeAdjustedNetIncome for the chain that ends in FH. TC and KR share one gate that
 * skips the form, and KR collects validation messages. GR writes carriage-return-ended text
 * records and JR fills an XML data object; both first rerun SC with R.RM forced true, then walk
 * LineMap to emit amounts. The static MFP passes every column of the three tables to P.KU for one
 * index.
 */
namespace A
{
    public class GFO : OSO
    {
        /// <summary>
        /// These three rows share index S and are fetched once, in the constructor. The instance
        /// methods read and write them directly. Because the casts use `as`, a row of another type
        /// leaves its field null, and SC checks for that before doing any work.
        /// </summary>
        private ZenleRex.TaxEngine2016.TaxDataRep.MZM identRow;
        private ZenleRex.TaxEngine2016.TaxDataRep.UZM incomeRow;
        private ZenleRex.TaxEngine2016.TaxDataRep.OZM expenseRow;
        /// <summary>
        /// Each entry holds three strings. Column 0 is a literal line code when its first character
        /// is a digit; otherwise it names a column whose value is a commodity code. Column 1 names
        /// the column holding the amount, and column 2 picks the row. KR checks only the VEO.K(475)
        /// and VEO.K(478) selectors. GR and JR also map VEO.K(472) to identRow and VEO.K(340026) to
        /// the T1175P2 row, and send anything else to expenseRow. Output follows array order.
        /// Column 0 must never be empty, because its first character is read directly.
        /// </summary>
        private static string[,] LineMap = {
                                          {VEO.K(353221), VEO.K(353239), VEO.K(475)},
                                          {VEO.K(353250), VEO.K(353257), VEO.K(475)},
                                          {VEO.K(353264), VEO.K(353271), VEO.K(475)},
                                          {VEO.K(353278), VEO.K(353285), VEO.K(475)},
                                          {VEO.K(353292), VEO.K(353299), VEO.K(475)},
                                          {VEO.K(353306), VEO.K(353313), VEO.K(475)},
                                          {VEO.K(353320), VEO.K(353327), VEO.K(475)},
                                          {VEO.K(353334), VEO.K(353341), VEO.K(475)},
                                          {VEO.K(353348), VEO.K(353355), VEO.K(475)},
                                          {VEO.K(353362), VEO.K(353369), VEO.K(475)},
                                          {VEO.K(353376), VEO.K(353385), VEO.K(475)},
                                          {VEO.K(353394), VEO.K(353403), VEO.K(475)},
                                          {VEO.K(353412), VEO.K(353421), VEO.K(475)},
                                          {VEO.K(353430), VEO.K(353439), VEO.K(475)},
                                          {VEO.K(353448), VEO.K(353457), VEO.K(475)},
                                          {VEO.K(353466), VEO.K(353475), VEO.K(475)},
                                          {VEO.K(353484), VEO.K(353493), VEO.K(475)},
                                          {VEO.K(353502), VEO.K(353511), VEO.K(475)},
                                          {VEO.K(353520), VEO.K(353529), VEO.K(475)},
                                          {VEO.K(353538), VEO.K(353547), VEO.K(475)},
                                          {VEO.K(353556), VEO.K(353565), VEO.K(475)},
                                          {VEO.K(353574), VEO.K(353583), VEO.K(475)},
                                          {VEO.K(353592), VEO.K(353601), VEO.K(475)},
                                          {VEO.K(353610), VEO.K(353619), VEO.K(475)},
                                          {VEO.K(353628), VEO.K(353637), VEO.K(475)},
                                          {VEO.K(353646), VEO.K(353655), VEO.K(475)},
                                          {VEO.K(353664), VEO.K(353673), VEO.K(475)},
                                          {VEO.K(353682), VEO.K(353691), VEO.K(475)},
                                          {VEO.K(353700), VEO.K(353709), VEO.K(475)},
                                          {VEO.K(353718), VEO.K(353727), VEO.K(475)},
                                          {VEO.K(353738), VEO.K(353747), VEO.K(475)},
                                          {VEO.K(353758), VEO.K(353767), VEO.K(475)},
                                          {VEO.K(353778), VEO.K(353787), VEO.K(475)},
                                          {VEO.K(353798), VEO.K(353807), VEO.K(475)},
                                          {VEO.K(353818), VEO.K(353827), VEO.K(475)},
                                          {VEO.K(353838), VEO.K(353847), VEO.K(475)},
                                          {VEO.K(353858), VEO.K(353867), VEO.K(475)},
                                          {VEO.K(353878), VEO.K(353887), VEO.K(475)},
                                          {VEO.K(353898), VEO.K(353907), VEO.K(475)},
                                          {VEO.K(353918), VEO.K(353927), VEO.K(475)},
                                          {VEO.K(353938), VEO.K(353947), VEO.K(475)},
                                          {VEO.K(353958), VEO.K(353967), VEO.K(475)},
                                          {VEO.K(353978), VEO.K(353987), VEO.K(475)},
                                          {VEO.K(353996), VEO.K(354005), VEO.K(475)},
                                          {VEO.K(353230), VEO.K(354014), VEO.K(478)},
                                          {VEO.K(353250), VEO.K(353257), VEO.K(478)},
                                          {VEO.K(353264), VEO.K(353271), VEO.K(478)},
                                          {VEO.K(353278), VEO.K(353285), VEO.K(478)},
                                          {VEO.K(353292), VEO.K(353299), VEO.K(478)},
                                          {VEO.K(353306), VEO.K(353313), VEO.K(478)},
                                          {VEO.K(353320), VEO.K(353327), VEO.K(478)},
                                          {VEO.K(353334), VEO.K(353341), VEO.K(478)},
                                          {VEO.K(353348), VEO.K(353355), VEO.K(478)},
                                          {VEO.K(353362), VEO.K(353369), VEO.K(478)},
                                          {VEO.K(353376), VEO.K(353385), VEO.K(478)},
                                          {VEO.K(353394), VEO.K(353403), VEO.K(478)},
                                          {VEO.K(353412), VEO.K(353421), VEO.K(478)},
                                          {VEO.K(353430), VEO.K(353439), VEO.K(478)},
                                          {VEO.K(353448), VEO.K(353457), VEO.K(478)},
                                          {VEO.K(354025), VEO.K(354034), VEO.K(478)},
                                          {VEO.K(354045), VEO.K(354054), VEO.K(478)},
                                          {VEO.K(354065), VEO.K(354074), VEO.K(478)},
                                          {VEO.K(354085), VEO.K(354094), VEO.K(478)},
                                          {VEO.K(354105), VEO.K(354114), VEO.K(478)},
                                          {VEO.K(354125), VEO.K(354134), VEO.K(478)},
                                          {VEO.K(354145), VEO.K(354154), VEO.K(478)},
                                          {VEO.K(354165), VEO.K(354174), VEO.K(478)},
                                          {VEO.K(354185), VEO.K(354194), VEO.K(478)},
                                          {VEO.K(354205), VEO.K(354214), VEO.K(478)},
                                          {VEO.K(354225), VEO.K(354234), VEO.K(478)},
                                          {VEO.K(354245), VEO.K(354254), VEO.K(478)},
                                          {VEO.K(354265), VEO.K(354274), VEO.K(478)},
                                          {VEO.K(354285), VEO.K(354294), VEO.K(478)},
                                          {VEO.K(354305), VEO.K(354314), VEO.K(478)},
                                          {VEO.K(354323), VEO.K(354314), VEO.K(478)},
                                          {VEO.K(354332), VEO.K(354341), VEO.K(478)},
                                          {VEO.K(354350), VEO.K(354359), VEO.K(478)},
                                          {VEO.K(354368), VEO.K(354377), VEO.K(478)},
                                          {VEO.K(354386), VEO.K(354395), VEO.K(478)},
                                          {VEO.K(354404), VEO.K(354413), VEO.K(478)},
                                          {VEO.K(354422), VEO.K(354431), VEO.K(478)},
                                          {VEO.K(354440), VEO.K(354451), VEO.K(478)},
                                          {VEO.K(354462), VEO.K(354473), VEO.K(478)},
                                          {VEO.K(354484), VEO.K(354495), VEO.K(478)},
                                          {VEO.K(354506), VEO.K(354517), VEO.K(478)},
                                          {VEO.K(354528), VEO.K(354539), VEO.K(478)},
                                          {VEO.K(354550), VEO.K(354561), VEO.K(478)},
                                          {VEO.K(354572), VEO.K(354583), VEO.K(478)},
                                          {VEO.K(354594), VEO.K(354605), VEO.K(478)},
                                          {VEO.K(354616), VEO.K(354627), VEO.K(478)},
                                          {VEO.K(354638), VEO.K(354647), VEO.K(478)},
                                          {VEO.K(354658), VEO.K(354667), VEO.K(478)},
                                          {VEO.K(354678), VEO.K(354687), VEO.K(478)},
                                          {VEO.K(354698), VEO.K(354707), VEO.K(478)},
                                          {VEO.K(354718), VEO.K(354727), VEO.K(478)},
                                          {VEO.K(354738), VEO.K(354747), VEO.K(478)},
                                          {VEO.K(354758), VEO.K(354767), VEO.K(478)},
                                          {VEO.K(354778), VEO.K(354787), VEO.K(478)},
                                          {VEO.K(354798), VEO.K(354807), VEO.K(478)},
                                          {VEO.K(354818), VEO.K(354827), VEO.K(478)},
                                          {VEO.K(354838), VEO.K(354847), VEO.K(478)},
                                          {VEO.K(354858), VEO.K(354867), VEO.K(478)},
                                          {VEO.K(354878), VEO.K(354887), VEO.K(478)},
                                          {VEO.K(354898), VEO.K(354907), VEO.K(478)},
                                          {VEO.K(354918), VEO.K(354927), VEO.K(478)},
                                          {VEO.K(354938), VEO.K(354947), VEO.K(478)},
                                          {VEO.K(354958), VEO.K(354967), VEO.K(478)},
                                          {VEO.K(354978), VEO.K(354987), VEO.K(478)},
                                          {VEO.K(354998), VEO.K(355007), VEO.K(478)},
                                          {VEO.K(355018), VEO.K(355027), VEO.K(478)},
                                          {VEO.K(355038), VEO.K(355047), VEO.K(478)},
                                          {VEO.K(355058), VEO.K(355067), VEO.K(478)},
                                          {VEO.K(355078), VEO.K(355087), VEO.K(478)},
                                          {VEO.K(355098), VEO.K(355107), VEO.K(478)},
                                          {VEO.K(355118), VEO.K(355127), VEO.K(478)},
                                          {VEO.K(355138), VEO.K(355147), VEO.K(478)},
                                          {VEO.K(355158), VEO.K(355167), VEO.K(478)},
                                          {VEO.K(355178), VEO.K(355187), VEO.K(478)},
                                          {VEO.K(355198), VEO.K(355209), VEO.K(478)},
                                          {VEO.K(355220), VEO.K(355231), VEO.K(478)},
                                          {VEO.K(355242), VEO.K(355231), VEO.K(478)},
                                          {VEO.K(355253), VEO.K(355264), VEO.K(478)},
                                          {VEO.K(355275), VEO.K(355286), VEO.K(478)},
                                          {VEO.K(355297), VEO.K(355308), VEO.K(478)},
                                          {VEO.K(355319), VEO.K(355330), VEO.K(478)},
                                          {VEO.K(355341), VEO.K(355352), VEO.K(478)},
                                          {VEO.K(355363), VEO.K(355372), VEO.K(472)},
                                          {VEO.K(355385), VEO.K(355394), VEO.K(472)},
                                          {VEO.K(11570), VEO.K(355405), VEO.K(472)},
                                          {VEO.K(355418), VEO.K(355427), VEO.K(472)},
                                          {VEO.K(355438), VEO.K(355447), VEO.K(472)},
                                          {VEO.K(355458), VEO.K(355467), VEO.K(472)},
                                          {VEO.K(11552), VEO.K(355478), VEO.K(472)},
                                          {VEO.K(355489), VEO.K(355498), VEO.K(472)},
                                          {VEO.K(355509), VEO.K(355518), VEO.K(472)},
                                          {VEO.K(11561), VEO.K(355529), VEO.K(472)},
                                          {VEO.K(7040), VEO.K(1235), VEO.K(478)},
                                          {VEO.K(7049), VEO.K(1261), VEO.K(478)},
                                          {VEO.K(355542), VEO.K(355551), VEO.K(340026)},
                                          {VEO.K(355562), VEO.K(355571), VEO.K(340026)},
                                          {VEO.K(355582), VEO.K(355591), VEO.K(340026)},
                                          {VEO.K(355602), VEO.K(355611), VEO.K(340026)},
                                          {VEO.K(355622), VEO.K(355631), VEO.K(340026)},
                                          {VEO.K(355642), VEO.K(355651), VEO.K(340026)},
                                          {VEO.K(355662), VEO.K(355671), VEO.K(340026)}
                                      };

        public GFO(UFO P)
            : base(P)
        {
            // The `as` casts give null instead of throwing when the row at index S has another
            // type.
            identRow = R.DM.T1163P1.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.MZM;
            incomeRow = R.DM.T1163P2.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.UZM;
            expenseRow = R.DM.T1163P3.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.OZM;
            // Assigned on every construction, so whatever B held in the expense row is replaced
            // each time a GFO is created, before SC or any export runs.
            expenseRow.B = 575;
        }

        /// <summary>
        /// Returns a percentage rate for a class number. ComputeCapitalCostAllowance multiplies a
        /// slot's base by it and divides by 100, so class 8, at 20, on a base of 10,000 gives a cap
        /// of 2,000. Any class left out of the switch, such as 15, returns 0, which makes that
        /// slot's cap zero.
        /// </summary>
        private double GetClassRate(double ccaClass)
        {
            // The fractional classes are tested before the switch because the cast truncates.
            // (int)43.2 is 43, which the switch maps to 30, so without the earlier test class 43.2
            // would lose its rate of 50. A value such as 7.9 also truncates and takes class 7's
            // rate of 15.
            if (DT(ccaClass, 10.1D) || DT(ccaClass, 43.1))
            {
                return 30D;
            }
            if (DT(ccaClass, 43.2))
            {
                return 50D;
            }
            switch ((int)ccaClass)
            {
                case 1:
                    return 4D;
                case 2:
                case 4:
                    return 6D;
                case 3:
                case 26:
                    return 5D;
                case 5:
                case 6:
                    return 10D;
                case 7:
                    return 15D;
                case 8:
                    return 20D;
                case 9:
                case 39:
                case 41:
                case 44:
                    return 25D;
                case 10:
                case 28:
                case 38:
                case 40:
                case 43:
                case 46:
                    return 30D;
                case 11:
                    return 35D;
                case 12:
                case 13:
                case 14:
                case 23:
                case 25:
                case 27:
                case 34:
                    return 100D;
                case 16:
                    return 40D;
                case 17:
                    return 8D;
                case 18:
                    return 60D;
                case 20:
                    return 20D;
                case 21:
                case 22:
                case 29:
                case 53:
                    return 50D;
                case 30:
                    return 40D;
                case 31:
                    return 5D;
                case 32:
                    return 10D;
                case 42:
                    return 12D;
                case 33:
                case 37:
                    return 15D;
                case 35:
                    return 7D;
                case 45:
                    return 45D;
                case 50:
                    return 55D;
            }
            // Reached for every truncated value without a case, including zero and negative
            // numbers.
            return 0D;
        }

        /// <summary>
        /// Adds up the amounts of the six class/amount pairs on the CCA row whose class column
        /// equals classNumber: A with XP, M with PP, U with KP, O with AP, UP with VP, and OP with
        /// GP. Pairs naming the same class all count, so A = 8 with XP = 1,200 and O = 8 with AP =
        /// 300 post 1,500. The amounts must already be computed, which ComputeCapitalCostAllowance
        /// does before calling here.
        /// </summary>
        private void PostClassAdditions(ZenleRex.TaxEngine2016.TaxDataRep.YZM row, double classNumber, int index)
        {
            double total = 0D;
            // The comparisons use exact double equality, so class 10 and class 10.1 never match
            // each other.
            if (row.A == classNumber)
            {
                total += row.XP;
            }
            if (row.M == classNumber)
            {
                total += row.PP;
            }
            if (row.U == classNumber)
            {
                total += row.KP;
            }
            if (row.O == classNumber)
            {
                total += row.AP;
            }
            if (row.UP == classNumber)
            {
                total += row.VP;
            }
            if (row.OP == classNumber)
            {
                total += row.GP;
            }
            // The total is written even when it is zero, so a slot whose pairs no longer match
            // gets 0 rather than keeping an earlier sum. The field name is VEO.K(352003) with the
            // slot number appended, so slots 1 to 6 each have their own column.
            DXP(VEO.K(27277), VEO.K(352003) + index, total);
        }

        /// <summary>
        /// Follows the same pattern as PostClassAdditions for four pairs: IP with XK, QP with PK,
        /// AK with WK, and MK with VK. It writes the matched sum under VEO.K(352008) plus the slot
        /// number. All four amounts are set in ComputeCapitalCostAllowance just before its posting
        /// loop.
        /// </summary>
        private void PostClassDispositions(ZenleRex.TaxEngine2016.TaxDataRep.YZM row, double classNumber, int index)
        {
            double num = 0.0;
            if (row.IP == classNumber)
                num = num + row.XK;
            if (row.QP == classNumber)
                num = num + row.PK;
            if (row.AK == classNumber)
                num = num + row.WK;
            if (row.MK == classNumber)
                num = num + row.VK;
            this.DXP(VEO.K(27277), VEO.K(352008) + index, num);
        }

        /// <summary>
        /// Fills the CCA row's derived amounts and posts per-class sums and rates into up to six
        /// slots of the VEO.K(27277) table. It then works out each slot's balances, caps the
        /// claimed amount, totals the claims into the T1175P1 summary row, and carries the results
        /// into expenseRow.XO and MO. SC calls it after the expense subtotals and before AO and OH,
        /// which read MO and XO.
        /// </summary>
        private void ComputeCapitalCostAllowance()
        {
            ZenleRex.TaxEngine2016.TaxDataRep.DZM summary = R.DM.T1175P1.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.DZM;
            ZenleRex.TaxEngine2016.TaxDataRep.YZM ccaRow = R.DM.T1175P2.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.YZM;
            // These are the classes a slot may post. A slot naming a class missing from this list,
            // such as 15 or 19, gets no additions, dispositions or rate from this method. The
            // entries are distinct, so at most one index can match a slot.
            double[] classNumbers = new double[]
                             {
                                 1.0,
                                 2.0,
                                 3.0,
                                 4.0,
                                 5.0,
                                 6.0,
                                 7.0,
                                 8.0,
                                 9.0,
                                 10.0,
                                 10.1,
                                 11.0,
                                 12.0,
                                 13.0,
                                 14.0,
                                 16.0,
                                 17.0,
                                 18.0,
                                 20.0,
                                 21.0,
                                 22.0,
                                 23.0,
                                 25.0,
                                 26.0,
                                 27.0,
                                 28.0,
                                 29.0,
                                 30.0,
                                 31.0,
                                 32.0,
                                 33.0,
                                 34.0,
                                 35.0,
                                 37.0,
                                 38.0,
                                 39.0,
                                 40.0,
                                 41.0,
                                 42.0,
                                 43.0,
                                 43.1,
                                 43.2,
                                 44.0,
                                 45.0,
                                 46.0,
                                 50.0
                             };
            // Each amount is YXP of two input columns, and the subtotals MP, JP, KK and GK are
            // plain sums of them. All of this must happen before the posting loop, which reads XP
            // through GP and XK through VK.
            ccaRow.XP = YXP(ccaRow.V, ccaRow.S);
            ccaRow.PP = YXP(ccaRow.Q, ccaRow.L);
            ccaRow.KP = YXP(ccaRow.C, ccaRow.B);
            ccaRow.AP = YXP(ccaRow.R, ccaRow.T);
            ccaRow.MP = ccaRow.XP + ccaRow.PP + ccaRow.KP + ccaRow.AP;
            ccaRow.VP = YXP(ccaRow.DP, ccaRow.NP);
            ccaRow.GP = YXP(ccaRow.YP, ccaRow.WP);
            ccaRow.JP = ccaRow.VP + ccaRow.GP;
            ccaRow.XK = YXP(ccaRow.EP, ccaRow.BP);
            ccaRow.PK = YXP(ccaRow.LP, ccaRow.TP);
            ccaRow.KK = ccaRow.XK + ccaRow.PK;
            ccaRow.WK = YXP(ccaRow.ZK, ccaRow.YK);
            ccaRow.VK = YXP(ccaRow.DK, ccaRow.NK);
            ccaRow.GK = ccaRow.WK + ccaRow.VK;
            // Tracks which classes have already been posted, so a class named in two slots is
            // posted only for the first of them. The later slot's addition, disposition and rate
            // fields are not written and keep whatever they held.
            bool[] classPosted = new bool[classNumbers.Length];
            for (int i = 0; i < classNumbers.Length; i++)
            {
                classPosted[i] = false;
            }
            for (int slot = 1; slot < 7; slot++)
            {
                // The slot's class number comes from VEO.K(352013) with the slot number appended.
                // Only values that KT accepts are looked up.
                double classNumber = BB(VEO.K(27277), VEO.K(352013) + slot);
                if (KT(classNumber))
                {
                    for (int j = 0; j < classNumbers.Length; j++)
                    {
                        // The inner loop has no break. Since classNumbers has no repeats and the
                        // flag is set on the match, at most one entry matches for each slot.
                        if (classPosted[j] == false && classNumber == classNumbers[j])
                        {
                            classPosted[j] = true;
                            PostClassAdditions(ccaRow, classNumber, slot);
                            PostClassDispositions(ccaRow, classNumber, slot);
                            // The rate goes under VEO.K(352018) plus the slot number, where the
                            // cap calculation below reads it.
                            DXP(VEO.K(27277), VEO.K(352018) + slot, GetClassRate(classNumber));
                        }
                    }
                }
            }
            // Kept so that a capped claim can be written straight into row 0 of the table that
            // R.WM returns for VEO.K(27277). When it is null, claims are never capped.
            System.Data.DataTable ccaTable = R.WM(VEO.K(27277));
            for (int slot = 1; slot < 7; slot++)
            {
                // Runs for all six slots, including those no class was posted to, using whatever
                // opening, addition, disposition and rate values their fields hold.
                double openingBalance = BB(VEO.K(27277), VEO.K(352023) + slot);
                double additions = BB(VEO.K(27277), VEO.K(352003) + slot);
                double dispositions = BB(VEO.K(27277), VEO.K(352008) + slot);
                // The undepreciated amount is opening plus additions minus dispositions, so 10,000
                // + 4,000 − 1,000 gives 13,000. The later steps read it through BB under the same
                // VEO.K(352028) name, so this write has to come first.
                DXP(VEO.K(27277), VEO.K(352028) + slot, openingBalance + additions - dispositions);
                double netAdditions = YXP(additions, dispositions);
                // Half of the YXP result is stored under VEO.K(352033). The same half is then
                // applied with YXP against the undepreciated amount to form the base under
                // VEO.K(352038).
                DXP(VEO.K(27277), VEO.K(352033) + slot, netAdditions / 2D);
                DXP(VEO.K(27277), VEO.K(352038) + slot, YXP(BB(VEO.K(27277), VEO.K(352028) + slot), netAdditions / 2D));
                // The cap is the base times the slot rate over 100, so a base of 11,500 at a rate
                // of 20 gives 2,300.
                double maxAllowance = BB(VEO.K(27277), VEO.K(352038) + slot) * BB(VEO.K(27277), VEO.K(352018) + slot) / 100D;
                // A claim under VEO.K(352043) larger than the cap is overwritten in the table
                // itself, so a claim of 3,000 against a cap of 2,300 becomes 2,300. Claims at or
                // below the cap are left as entered.
                if (ccaTable != null && maxAllowance < BB(VEO.K(27277), VEO.K(352043) + slot))
                {
                    ccaTable.Rows[0][VEO.K(352043) + slot] = maxAllowance;
                }
                // Uses the claim after any capping, so the example above closes at 13,000 − 2,300
                // = 10,700.
                DXP(VEO.K(27277), VEO.K(352048) + slot, BB(VEO.K(27277), VEO.K(352028) + slot) - BB(VEO.K(27277), VEO.K(352043) + slot));
            }
            // Summed only after every slot has been capped, so the total reflects the reduced
            // claims.
            double totalAllowance = 0D;
            for (int slot = 1; slot < 7; slot++)
            {
                totalAllowance += BB(VEO.K(27277), VEO.K(352043) + slot);
            }
            summary.NP = totalAllowance;
            // Two percentage products on the summary row. An HA of 2,000 at a DA of 50 gives an NA
            // of 1,000, and ZA by YA gives WA the same way. JA adds the two, and KM is the
            // eight-field XM plus PM.
            summary.NA = summary.HA * summary.DA / 100D;
            summary.WA = summary.ZA * summary.YA / 100D;
            summary.JA = summary.NA + summary.WA;
            summary.XM = summary.IA + summary.QA + summary.CA + summary.RA + summary.FA + summary.EA + summary.BA + summary.TA;
            summary.KM = summary.XM + summary.PM;
            // Both casts truncate toward zero. A KM of 1,234.99 stores 1,234 in MO, and any
            // fraction in YXP's result is dropped from XO.
            expenseRow.XO = (int)YXP(summary.JA + summary.NP, summary.BA);
            expenseRow.MO = (int)summary.KM;
        }

        /// <summary>
        /// Recomputes every derived field across the three rows and returns VEO.K(5953) whether or
        /// not the rows are present. The steps run in order: the four date parts are checked, the
        /// income and expense totals are summed, and ComputeCapitalCostAllowance supplies MO and
        /// XO. The expense total then flows through identRow down to XA, ComputeAdjustedNetIncome
        /// produces FH, and PA and the flag fields are derived last, before JSP.
        /// </summary>
        public override string SC()
        {
            if (identRow == null || incomeRow == null || expenseRow == null)
            {
                return VEO.K(5953);
            }
            // This is the start-date part between VEO.K(352129) and VEO.K(352068), which
            // ComputeAdjustedNetIncome parses as the month. A two-character value over 12 raises a
            // message through R.QO and clears identRow.LP. A value that int.Parse rejects clears
            // LP with no message, and a one-character value gets VEO.K(206) prefixed to LP. Any
            // other length is left untouched.
            string mmm = TB((System.Data.DataRow)identRow, VEO.K(352055));
            if (mmm.Length == 2)
            {
                try
                {
                    if (int.Parse(mmm) > 12)
                    {
                        R.QO(JPO.A, IPO.WP, VEO.K(472), VEO.K(15563));
                        identRow.LP = "";
                    }
                }
                catch (System.Exception)
                {
                    identRow.LP = "";
                }
            }
            else
            {
                if (mmm.Length == 1)
                {
                    identRow.LP = VEO.K(206) + identRow.LP;
                }
            }
            // Same handling for the last part of the start date, which is parsed as the day. The
            // limit is 31, and identRow.BP is the field cleared or prefixed.
            mmm = TB((System.Data.DataRow)identRow, VEO.K(352068));
            if (mmm.Length == 2)
            {
                try
                {
                    if (int.Parse(mmm) > 31)
                    {
                        R.QO(JPO.A, IPO.WP, VEO.K(472), VEO.K(352081));
                        identRow.BP = "";
                    }
                }
                catch (System.Exception)
                {
                    identRow.BP = "";
                }
            }
            else
            {
                if (mmm.Length == 1)
                {
                    identRow.BP = VEO.K(206) + identRow.BP;
                }
            }
            // Same again for the middle part of the end date, with a limit of 12, writing
            // identRow.XK.
            mmm = TB((System.Data.DataRow)identRow, VEO.K(352086));
            if (mmm.Length == 2)
            {
                try
                {
                    if (int.Parse(mmm) > 12)
                    {
                        R.QO(JPO.A, IPO.WP, VEO.K(472), VEO.K(15563));
                        identRow.XK = "";
                    }
                }
                catch (System.Exception)
                {
                    identRow.XK = "";
                }
            }
            else
            {
                if (mmm.Length == 1)
                {
                    identRow.XK = VEO.K(206) + identRow.XK;
                }
            }
            // Same for the last part of the end date, with a limit of 31, writing identRow.PK. A
            // day such as 30 passes here even for a month that lacks it. The later DateTime
            // construction then throws, and the proration is skipped.
            mmm = TB((System.Data.DataRow)identRow, VEO.K(352097));
            if (mmm.Length == 2)
            {
                try
                {
                    if (int.Parse(mmm) > 31)
                    {
                        R.QO(JPO.A, IPO.WP, VEO.K(472), VEO.K(352081));
                        identRow.PK = "";
                    }
                }
                catch (System.Exception)
                {
                    identRow.PK = "";
                }
            }
            else
            {
                if (mmm.Length == 1)
                {
                    identRow.PK = VEO.K(206) + identRow.PK;
                }
            }
            // MP is set only when BU returns false and AP starts with VEO.K(987); otherwise MP
            // keeps its value.
            if (!identRow.BU())
            {
                if (identRow.AP.StartsWith(VEO.K(987)))
                {
                    identRow.MP = VEO.K(352108);
                }
            }
            int total = 0;
            // DA is rebuilt on every run from two fields of KP joined by VEO.K(222).
            identRow.DA = TB((System.Data.DataRow)KP, VEO.K(344000)) + VEO.K(222) + TB((System.Data.DataRow)KP, VEO.K(344019));
            // Adds the 28 fields named VEO.K(21402) followed by 1 to 28, read through XT from the
            // VEO.K(27262) table, and stores the sum in TA.
            for (int t = 1; t < 29; t++)
            {
                total += XT(VEO.K(27262), VEO.K(21402) + t);
            }
            incomeRow.TA = total;
            // FM is RM plus SM plus fourteen further income fields, and EM adds TA to it. The
            // chained assignment then copies EM into both identRow.HK and AP.QK.
            total = incomeRow.RM;
            total += incomeRow.SM;
            incomeRow.FM = total + incomeRow.XM + incomeRow.PM + incomeRow.KM + incomeRow.AM + incomeRow.UM + incomeRow.OM + incomeRow.HM + incomeRow.ZM + incomeRow.DM + incomeRow.YM + incomeRow.NM + incomeRow.WM + incomeRow.VM;
            incomeRow.EM = incomeRow.TA + incomeRow.FM;
            AP.QK = identRow.HK = incomeRow.EM;
            total = 0;
            // Fields VEO.K(21402) plus 1 to 14 of the VEO.K(7025) table make AK. The next loop
            // starts at 2, so VEO.K(352113) followed by 1 is never included; it covers 16 fields,
            // and fourteen named expense fields are added to form TM.
            for (int v = 1; v < 15; v++)
            {
                total += XT(VEO.K(7025), VEO.K(21402) + v);
            }
            expenseRow.AK = total;
            total = 0;
            for (int w = 2; w < 18; w++)
            {
                total += XT(VEO.K(7025), VEO.K(352113) + w);
            }
            expenseRow.TM = total + expenseRow.MK + expenseRow.UK + expenseRow.HK + expenseRow.ZK + expenseRow.DK + expenseRow.NK + expenseRow.YK + expenseRow.WK + expenseRow.VK + expenseRow.GK + expenseRow.JK + expenseRow.QK + expenseRow.CK + expenseRow.IK;
            // Must run at this point: AO on the next line reads the MO it sets, and OH reads both
            // the XO it sets and AO.
            ComputeCapitalCostAllowance();
            expenseRow.AO = expenseRow.MO + expenseRow.UO;
            total = 0;
            // VEO.K(352120) plus 1 to 8 from the VEO.K(7025) table, together with 28 named expense
            // fields, make OH. HH is then AK + TM + OH.
            for (int x = 1; x < 9; x++)
            {
                total += XT(VEO.K(7025), VEO.K(352120) + x);
            }
            expenseRow.OH = total + expenseRow.XU + expenseRow.PU + expenseRow.KU + expenseRow.AU + expenseRow.MU + expenseRow.UU + expenseRow.OU + expenseRow.HU + expenseRow.ZU + expenseRow.DU + expenseRow.YU + expenseRow.WU + expenseRow.VU + expenseRow.GU + expenseRow.JU + expenseRow.IU + expenseRow.CU + expenseRow.RU + expenseRow.SU + expenseRow.FU + expenseRow.EU + expenseRow.LU + expenseRow.BU + expenseRow.TU + expenseRow.XO + expenseRow.PO + expenseRow.KO + expenseRow.AO;
            expenseRow.HH = expenseRow.AK + expenseRow.TM + expenseRow.OH;
            // DK takes the expense total, and WK and YK both get HK − DK, so 50,000 less 32,000
            // leaves 18,000. GK then subtracts VK, and CK adds QK, which is JK + IK.
            identRow.DK = expenseRow.HH;
            identRow.WK = identRow.YK = identRow.HK - identRow.DK;
            identRow.GK = identRow.WK - identRow.VK;
            identRow.QK = identRow.JK + identRow.IK;
            identRow.CK = identRow.GK + identRow.QK;
            // When FA is zero, FK takes CK in full and RK is zeroed. Otherwise RK is CK × FA /
            // 100, truncated, and FK copies it; a CK of 18,000 at an FA of 33.3 gives 5,994.
            if (identRow.FA == 0D)
            {
                identRow.RK = 0;
                identRow.FK = identRow.CK;
            }
            else
            {
                identRow.RK = (int)(identRow.CK * identRow.FA / 100D);
                identRow.FK = identRow.RK;
            }
            // XA must be final before ComputeAdjustedNetIncome, which takes it as netIncome and
            // sets the FH that PA reads next. PA truncates FH toward zero.
            identRow.BK = identRow.FK + identRow.EK;
            identRow.XA = identRow.BK + identRow.TK;
            ComputeAdjustedNetIncome(identRow.XA);
            identRow.PA = (int)expenseRow.FH;
            // Three flags follow one pattern. ZK becomes 1 when KT holds for XA and HT holds for
            // HK, and otherwise copies HK. AA becomes 1 when HT holds for XA and KT holds for HK,
            // and otherwise copies XA. NK does what AA does, with YK in place of XA.
            if (KT(identRow.XA) && HT(identRow.HK))
            {
                identRow.ZK = 1;
            }
            else
            {
                identRow.ZK = identRow.HK;
            }
            if (HT(identRow.XA) && KT(identRow.HK))
            {
                identRow.AA = 1;
            }
            else
            {
                identRow.AA = identRow.XA;
            }
            if (HT(identRow.YK) && KT(identRow.HK))
            {
                identRow.NK = 1;
            }
            else
            {
                identRow.NK = identRow.YK;
            }
            // KA is reset on every run, so a value set by an earlier run does not survive once the
            // conditions below no longer hold.
            identRow.KA = 0;
            // Entered only for a negative PA, with CXP true for VEO.K(13277) on identRow and false
            // on AP. z is the negated PA, capped at 32,500, and y is 2,500 plus half of YXP(z,
            // 2,500). PA becomes −y, truncated, only when z exceeds y. KA is set to −XA whenever
            // this inner branch runs, whether or not PA changed.
            if (identRow.PA < 0D)
            {
                if (CXP((System.Data.DataRow)identRow, VEO.K(13277)))
                {
                    if (CXP((System.Data.DataRow)AP, VEO.K(13277)) == false)
                    {
                        double y;
                        double z = -identRow.PA;
                        if (z > 32500D)
                        {
                            z = 32500D;
                        }
                        y = 2500D + YXP(z, 2500D) * 0.5D;
                        if (z > y)
                        {
                            identRow.PA = (int)(-y);
                        }
                        identRow.KA = -identRow.XA;
                    }
                }
            }
            // JSP runs only after every field above has been set.
            JSP();
            return VEO.K(5953);
        }

        /// <summary>
        /// Sets the expense row's chain that ends in FH, starting from netIncome. JH starts at 0
        /// and stays 0 unless the proration below succeeds. ZH is set only when WO, GO and IO all
        /// return false. SC reads FH immediately after this call.
        /// </summary>
        private void ComputeAdjustedNetIncome(double netIncome)
        {
            string sss = TB((System.Data.DataRow)identRow, VEO.K(352129)) + TB((System.Data.DataRow)identRow, VEO.K(352055)) + TB((System.Data.DataRow)identRow, VEO.K(352068));
            string uuu = TB((System.Data.DataRow)identRow, VEO.K(352144)) + TB((System.Data.DataRow)identRow, VEO.K(352086)) + TB((System.Data.DataRow)identRow, VEO.K(352097));
            expenseRow.JH = 0D;
            expenseRow.GH = netIncome;
            if (!identRow.WO())
            {
                if (!identRow.GO())
                {
                    if (identRow.IO() == false)
                    {
                        expenseRow.ZH = identRow.YP + identRow.NP + identRow.WP;
                    }
                }
            }
            // Adjust Capital Cost Allowance (CCA)- Capital cost allowance is adjusted based on the number of days the business was open as it relates to 365 days. 
            if (sss.Length == 8 && uuu.Length == 8 && CXP((System.Data.DataRow)expenseRow, VEO.K(352157)))
            {
                // Reached only when both date strings are exactly eight characters and CXP holds
                // for VEO.K(352157) on the expense row. Each string splits into a four-digit year,
                // a two-digit month and a two-digit day. A non-digit part makes Convert.ToInt32
                // throw, and an impossible date makes the DateTime constructor throw; the empty
                // catch then leaves JH at 0 and QH as it was.
                int yy1 = -1, mm1 = -1, dd1 = -1, yy2 = -1, mm2 = -1, dd2 = -1;
                try
                {
                    yy1 = System.Convert.ToInt32(sss.Substring(0, 4));
                    mm1 = System.Convert.ToInt32(sss.Substring(4, 2));
                    dd1 = System.Convert.ToInt32(sss.Substring(6, 2));
                    yy2 = System.Convert.ToInt32(uuu.Substring(0, 4));
                    mm2 = System.Convert.ToInt32(uuu.Substring(4, 2));
                    dd2 = System.Convert.ToInt32(uuu.Substring(6, 2));
                    // dtb and dte are the first and last days of year UFO.K. Proration applies
                    // only when the period ends before dte.
                    System.DateTime dt1 = new System.DateTime(yy1, mm1, dd1), dt2 = new System.DateTime(yy2, mm2, dd2), dtb = new System.DateTime(UFO.K, 1, 1), dte = new System.DateTime(UFO.K, 12, 31);
                    if (dt2 < dte)
                    {
                        // The divisor defaults to REA.LT and becomes the period's day count only
                        // when the start falls after dtb. For a 200-day period ending 65 days
                        // before dte, d1 is 65 / 200 = 0.325, and JH takes NXP of netIncome and
                        // that ratio.
                        int i1 = REA.LT;
                        if (dt1 > dtb)
                        {
                            System.TimeSpan ts = dt2 - dt1;
                            i1 = (int)ts.TotalDays;
                        }
                        if (dt2 < dte)
                        {
                            System.TimeSpan ts = dte - dt2;
                            double d1 = ((double)(int)ts.TotalDays) / ((double)i1);
                            expenseRow.JH = NXP(netIncome, d1);
                        }
                    }
                    else
                    {
                        // QH is zeroed only when the period runs to dte or later, or when the
                        // proration preconditions fail. The other paths leave it unchanged.
                        expenseRow.QH = 0D;
                    }
                }
                catch (System.Exception)
                {
                }
            }
            else
            {
                expenseRow.QH = 0D;
            }
            // IH adds any proration to netIncome, and CH removes QH from it. VH is DH + YH − WH,
            // and FH combines VH and CH.
            expenseRow.GH = netIncome;
            expenseRow.IH = expenseRow.JH + expenseRow.GH;
            expenseRow.CH = expenseRow.IH - expenseRow.QH;
            expenseRow.NH = expenseRow.DH + expenseRow.YH;
            expenseRow.VH = expenseRow.NH - expenseRow.WH;
            expenseRow.FH = expenseRow.VH + expenseRow.CH;
        }

        /// <summary>
        /// Returns false only when HT holds for both incomeRow.EM and expenseRow.HH. That is the
        /// same test on which KR returns an empty collection and GR writes nothing.
        /// </summary>
        public override bool TC
        {
            get
            {
                if (HT(incomeRow.EM)) // Income reported
                {
                    return HT(expenseRow.HH) == false; // Expenses reported
                }
                return true;
            }
        }

        /// <summary>
        /// Builds the form's message list, one CPO-created entry per failed check, in the order the
        /// checks run. It returns with no messages under the gate TC uses, and with a single
        /// message when R.DA is none of four accepted values. Otherwise every check below runs, and
        /// several may add entries.
        /// </summary>
        protected override System.Collections.Specialized.StringCollection KR
        {
            get
            {
                string sss;
                System.Collections.Specialized.StringCollection col = new System.Collections.Specialized.StringCollection();
                if (HT(incomeRow.EM))
                {
                    // Income reported
                    if (HT(expenseRow.HH))
                    {
                        // Expenses reported
                        return col;
                    }
                }
                string styp = R.DA;
                if (styp.Equals(VEO.K(5325)) == false && styp.Equals(VEO.K(7445)) == false && styp.Equals(VEO.K(5315)) == false && styp.Equals(VEO.K(5188)) == false)
                {
                    int a1 = col.Add(CPO.W(IPO.CN, TB(VEO.K(905), VEO.K(6771))));
                    return col;
                }
                // VEO.K(352168) must equal VEO.K(472) or VEO.K(475); any other value adds IPO.FO.
                // Only when it is VEO.K(472) are expenseRow.PO and KO and identRow.JK and IK
                // tested, and KT holding for any one of them adds IPO.IN.
                if (TB((System.Data.DataRow)identRow, VEO.K(352168)).Equals(VEO.K(472)) || TB((System.Data.DataRow)identRow, VEO.K(352168)).Equals(VEO.K(475)))
                {
                    if (TB((System.Data.DataRow)identRow, VEO.K(352168)).Equals(VEO.K(475)) == false)
                    {
                        if (KT(expenseRow.PO) || KT(expenseRow.KO) || KT(identRow.JK) || KT(identRow.IK))
                        {
                            int b1 = col.Add(CPO.W(IPO.IN, VEO.K(340000)));    // Class of depreciable property--- SELECT ONE
                        }
                    }
                }
                else
                {
                    int c1 = col.Add(CPO.N(IPO.FO));  // Accounting method--- SELECT ONE
                }
                // VEO.K(341980) must be VEO.K(352187) or VEO.K(338147). The second value also
                // switches on the partner checks further down.
                if (TB((System.Data.DataRow)identRow, VEO.K(341980)).Equals(VEO.K(352187)) == false && TB((System.Data.DataRow)identRow, VEO.K(341980)).Equals(VEO.K(338147)) == false)
                {
                    int d1 = col.Add(CPO.N(IPO.EO));
                }
                // The start and end strings are built from the same three parts that SC normalised
                // and ComputeAdjustedNetIncome parses. TXP receives them along with the CXP result
                // for VEO.K(352192).
                string ssb = TB((System.Data.DataRow)identRow, VEO.K(352129)) + TB((System.Data.DataRow)identRow, VEO.K(352055)) + TB((System.Data.DataRow)identRow, VEO.K(352068));
                string ssc = TB((System.Data.DataRow)identRow, VEO.K(352144)) + TB((System.Data.DataRow)identRow, VEO.K(352086)) + TB((System.Data.DataRow)identRow, VEO.K(352097));
                TXP(col, ssb, ssc, CXP((System.Data.DataRow)identRow, VEO.K(352192)), VEO.K(340000));
                // Compared as text, so any difference between the leading end-date part and UFO.A
                // adds IPO.SO.
                if (TB((System.Data.DataRow)identRow, VEO.K(352144)).Equals(UFO.A) == false)
                {
                    col.Add(CPO.W(IPO.SO, VEO.K(340000)));
                }
                // When the KXP form of VEO.K(352201) equals VEO.K(201), IPO.TO is added. Any other
                // value must match KXP of VEO.K(4661) from the VEO.K(905) table, or IPO.PH is
                // added.
                sss = KXP(TB((System.Data.DataRow)identRow, VEO.K(352201)));
                if (sss.Equals(VEO.K(201)))
                {
                    int e1 = col.Add(CPO.N(IPO.TO));   // Main farmstead province, -- SELECT ONE, -- OR--No Farmstead
                }
                else
                {
                    if (KXP(sss).Equals(KXP(TB(VEO.K(905), VEO.K(4661)))) == false)
                    {
                        int f1 = col.Add(CPO.N(IPO.PH)); // Farming income must be 100% if main farmstead in another province
                    }
                }

                // The ZA check runs only when VEO.K(352218) is non-empty and is not a
                // nine-character value that long.TryParse accepts. Inside it, ZA is ignored when
                // TD returns true; otherwise a non-empty ZA must be nine characters long and pass
                // REA.VB.
                sss = TB((System.Data.DataRow)identRow, VEO.K(352218));
                if (sss.Length > 0)
                {
                    long lr = 0L;
                    if (sss.Length != 9 || long.TryParse(sss, out lr) == false)
                    {
                        if (identRow.TD() == false)
                        {
                            if (identRow.ZA.Length > 0)
                            {
                                if (identRow.ZA.Length != 9 || REA.VB(identRow.ZA) == false)
                                {
                                    col.Add(CPO.W(IPO.EW, VEO.K(340000)));
                                }
                            }
                        }
                    }
                }
                // Only the first failure is reported. An empty VEO.K(352231), or a VEO.K(352248)
                // that is not six characters, adds IPO.YA. Otherwise a failing FT adds IPO.HH, and
                // ET is tried for IPO.DZ only when FT passes.
                if (TB((System.Data.DataRow)identRow, VEO.K(352231)).Length == 0 || TB((System.Data.DataRow)identRow, VEO.K(352248)).Length != 6)
                {
                    int g1 = col.Add(CPO.W(IPO.YA, VEO.K(340000)));
                }
                else
                {
                    if (FT(TB((System.Data.DataRow)identRow, VEO.K(352248))) == false)
                    {
                        int h1 = col.Add(CPO.W(IPO.HH, VEO.K(340000)));
                    }
                    else
                    {
                        if (ET(TB((System.Data.DataRow)identRow, VEO.K(352248))) == false)
                        {
                            int i1 = col.Add(CPO.W(IPO.DZ, VEO.K(340000)));
                        }
                    }
                }
                string tm1;
                // An empty VEO.K(352261), or one that both OSP and HSP reject, adds IPO.FP with a
                // text chosen by CPO.U.
                if (TB((System.Data.DataRow)identRow, VEO.K(352261)).Length == 0 || (OSP(TB((System.Data.DataRow)identRow, VEO.K(352261))) == false && HSP(TB((System.Data.DataRow)identRow, VEO.K(352261))) == false))
                {
                    if (CPO.U)
                    {
                        tm1 = VEO.K(352266);
                    }
                    else
                    {
                        tm1 = VEO.K(352359);
                    }
                    int j1 = col.Add(CPO.V(IPO.FP, VEO.K(340000), tm1));
                }
                // The two tests are independent, so a value that TT rejects and that also parses
                // above 30,000,000 adds IPO.XH twice.
                sss = TB((System.Data.DataRow)identRow, VEO.K(352444));
                if (sss.Length > 0)
                {
                    if (TT(sss) == false)
                    {
                        int k1 = col.Add(CPO.N(IPO.XH));
                    }
                    int x1 = 0;
                    if (int.TryParse(sss, out x1) && x1 > 30000000)
                    {
                        int l1 = col.Add(CPO.N(IPO.XH));
                    }
                }
                // IPO.OH is added when ZO returns true, or when ZP is blank or trims to
                // VEO.K(206).
                if (identRow.ZO() || identRow.ZP.Trim().Equals(VEO.K(206)) || identRow.ZP.Trim().Length == 0)
                {
                    col.Add(CPO.N(IPO.OH));
                }
                // VEO.K(352453) and, just below, VEO.K(352462) must each be VEO.K(573) or
                // VEO.K(496).
                sss = TB((System.Data.DataRow)identRow, VEO.K(352453));
                if (sss.Equals(VEO.K(573)) == false && sss.Equals(VEO.K(496)) == false)
                {
                    int m1 = col.Add(CPO.N(IPO.MH));
                }
                sss = TB((System.Data.DataRow)identRow, VEO.K(352462));
                if (sss.Equals(VEO.K(573)) == false && sss.Equals(VEO.K(496)) == false)
                {
                    int n1 = col.Add(CPO.N(IPO.AH));
                }
                // sss still holds VEO.K(352462) at this point. When it is VEO.K(573),
                // VEO.K(352473) must be one of the two values. When it is VEO.K(496),
                // VEO.K(352473) must be neither, and either value adds IPO.AH. Any other
                // VEO.K(352462) has already added IPO.AH once and skips this follow-up.
                if (sss.Equals(VEO.K(573)))
                {
                    sss = TB((System.Data.DataRow)identRow, VEO.K(352473));
                    if (sss.Equals(VEO.K(573)) == false && sss.Equals(VEO.K(496)) == false)
                    {
                        col.Add(CPO.N(IPO.AH));
                    }
                }
                else
                {
                    if (sss.Equals(VEO.K(496)))
                    {
                        sss = TB((System.Data.DataRow)identRow, VEO.K(352473));
                        if (sss.Equals(VEO.K(573)) || sss.Equals(VEO.K(496)))
                        {
                            int o1 = col.Add(CPO.N(IPO.AH));
                        }
                    }
                }
                int p;
                // Partner columns in the VEO.K(120) table are named VEO.K(338147), then the slot
                // number 1 to 5, then a suffix. The first slot with VEO.K(352484) filled and
                // VEO.K(352495) empty adds IPO.KH, and the break keeps this to one message.
                for (p = 0; p < 5; p++)
                {
                    if (TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(p + 1) + VEO.K(352484)).Length > 0)
                    {
                        if (TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(p + 1) + VEO.K(352495)).Length == 0)
                        {
                            int q1 = col.Add(CPO.N(IPO.KH));
                            break;
                        }
                    }
                }

                if (TB((System.Data.DataRow)identRow, VEO.K(341980)).Equals(VEO.K(338147)))
                {
                    // A slot counts as populated when its VEO.K(352495) column is non-empty. With
                    // no slot populated, only IPO.NZ is added and no share total is checked.
                    bool anySlotPopulated = false;
                    bool[] hasSlot = new bool[5];
                    int i2;
                    for (i2 = 0; i2 < 5; i2++)
                    {
                        if (TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(i2 + 1) + VEO.K(352495)).Length > 0)
                        {
                            hasSlot[i2] = true;
                            anySlotPopulated = true;
                        }
                        else
                        {
                            hasSlot[i2] = false;
                        }
                    }
                    if (anySlotPopulated == false)
                    {
                        col.Add(CPO.V(IPO.NZ, VEO.K(340000), VEO.K(475)));
                    }
                    else
                    {
                        // ssPIN_Test holds the value that a partner PIN must not repeat:
                        // VEO.K(222) when MO returns true, otherwise identRow.OP. After the first
                        // match it is replaced by VEO.K(675) for all later comparisons.
                        string ssPIN_Test = identRow.MO() ? VEO.K(222) : identRow.OP;
                        double ownershipSum = identRow.FA;
                        for (int v = 0; v < 5; v++) // Max 5 partners
                        {
                            string ssSlot = System.Convert.ToString(v + 1);
                            // The share is read for every slot, populated or not, and added to
                            // ownershipSum at the end of the loop. A share left in an unpopulated
                            // slot therefore still counts toward the total.
                            double partnerShare = BB(VEO.K(120), VEO.K(338147) + ssSlot + VEO.K(352506));
                            if (hasSlot[v])
                            {
                                string sPIN = TB(VEO.K(120), VEO.K(338147) + ssSlot + VEO.K(344117));
                                {
                                    // The PIN checks apply only to eight-character values. A PIN
                                    // repeated in slots 1, 2 and 3 adds IPO.GZ once when slot 2 is
                                    // compared with slot 1, and twice when slot 3 is compared with
                                    // slots 1 and 2.
                                    if (sPIN.Length == 8)
                                    {
                                        if (sPIN.Equals(ssPIN_Test))
                                        {
                                            col.Add(CPO.V(IPO.GZ, VEO.K(340000), sPIN));
                                            ssPIN_Test = VEO.K(675);
                                        }
                                        if (TT(sPIN) == false)
                                        {
                                            col.Add(CPO.V(IPO.VZ, VEO.K(340000), TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(v + 1) + VEO.K(352495))));
                                        }
                                        for (int w = 0; w < v; w++)
                                        {
                                            string s1 = System.Convert.ToString(w + 1);
                                            string s2 = TB(VEO.K(120), VEO.K(338147) + s1 + VEO.K(344117));
                                            if (sPIN.Equals(s2) || sPIN.Equals(ssPIN_Test)) // Duplicate PIN or Business PIN in slot
                                            {
                                                col.Add(CPO.V(IPO.GZ, VEO.K(340000), sPIN));
                                            }
                                        }
                                    }
                                }
                                // For a populated slot, HT holding for its share adds IPO.JZ,
                                // naming the slot's VEO.K(352495) value.
                                if (HT(partnerShare)) // Percentage share, must enter a value
                                {
                                    col.Add(CPO.V(IPO.JZ, VEO.K(340000), TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(v + 1) + VEO.K(352495))));
                                }
                            }
                            ownershipSum += partnerShare;
                        }
                        // FA plus all five shares must lie strictly between 99.99 and 100.01. FA
                        // 50 with one partner at 49.9 gives 99.9, which adds IPO.IZ.
                        if (ownershipSum <= 99.99 || ownershipSum >= 100.01)
                        {
                            int i1 = col.Add(CPO.W(IPO.IZ, VEO.K(340000)));  // Share percentages must total 100%
                        }
                    }
                }

                // Only entries with selector VEO.K(475) or VEO.K(478) are checked here. An amount
                // counts only when its truncation to int is non-zero, so 0.75 is ignored. For a
                // commodity entry, a code column that is empty or equal to VEO.K(206) adds IPO.CZ
                // with the truncated amount.
                for (int i = 0; i < LineMap.GetLength(0); i++)
                {
                    System.Data.DataRow tdr = null;
                    if (LineMap[i, 2] == VEO.K(475))
                    {
                        tdr = incomeRow;
                    }
                    else if (LineMap[i, 2] == VEO.K(478))
                    {
                        tdr = expenseRow;
                    }
                    else
                    {
                        tdr = null;
                    }
                    if (tdr != null)
                    {
                        double d = RXP(tdr[LineMap[i, 1]]);
                        if ((int)d != 0)
                        {
                            d = System.Math.Round(d, 2);
                            if (!char.IsDigit(LineMap[i, 0].ToCharArray()[0])) // This is a Commodity field : Needs a commodity code
                            {
                                string j2 = tdr[LineMap[i, 0]].ToString();
                                if (j2.Length == 0 || j2.Equals(VEO.K(206)))
                                {
                                    col.Add(CPO.W(IPO.CZ, System.Convert.ToString((int)d)));  // Code Required
                                }
                            }
                        }
                    }
                }
                return col;
            }
        }

        /// <summary>
        /// Writes the form to P as records, each ended by a carriage return with no line feed. K
        /// goes up by one per record and the new K is returned, and A is written into the first
        /// record. Under the same gate as TC and KR, nothing is written and K comes back unchanged.
        /// SC runs first with R.RM set true, and the previous value is put back afterwards.
        /// </summary>
        public override int GR(System.IO.StreamWriter P, int K, int A)
        {
            char c21 = System.Convert.ToChar(13);
            // d is fixed at 6 and written unchanged in the VEO.K(343375) record.
            int d = 6;
            string c;
            string k = System.Convert.ToString(A);
            if (HT(incomeRow.EM))
            {
                // Income reported
                if (HT(expenseRow.HH))
                {
                    // Expenses reported
                    return K;
                }
            }
            bool svrm = R.RM;
            R.RM = true;
            string s = SC();
            R.RM = svrm;

            P.Write(VEO.K(352513) + k + c21.ToString()); K++;
            P.Write(VEO.K(352542) + c21.ToString()); K++;
            string a;

            // Three parts of identRow are joined, and the record is written only when the result
            // is non-empty.
            a = TB((System.Data.DataRow)identRow, VEO.K(352555)) + TB((System.Data.DataRow)identRow, VEO.K(352562)) + TB((System.Data.DataRow)identRow, VEO.K(352569));
            if (a.Length > 0)
            {
                P.Write(VEO.K(343136) + a + c21.ToString()); K++; // File Number
            }
            P.Write(VEO.K(343151) + TB((System.Data.DataRow)identRow, VEO.K(352261)) + c21.ToString()); K++; // Type of Farming Operation

            // This is the condition KR validates: the record is written only when TD returns false
            // and ZA is exactly nine characters.
            if (identRow.TD() == false)
            {
                if (identRow.ZA.Length == 9)
                {
                    P.Write(VEO.K(343193) + identRow.ZA + c21.ToString()); K++; // Partnership Account Number
                }
            }
            a = TB((System.Data.DataRow)identRow, VEO.K(352129)) + TB((System.Data.DataRow)identRow, VEO.K(352055)) + TB((System.Data.DataRow)identRow, VEO.K(352068));
            P.Write(VEO.K(343249) + a + c21.ToString()); K++; // Fiscal Period Start Date

            a = TB((System.Data.DataRow)identRow, VEO.K(352144)) + TB((System.Data.DataRow)identRow, VEO.K(352086)) + TB((System.Data.DataRow)identRow, VEO.K(352097));
            P.Write(VEO.K(343266) + a + c21.ToString()); K++; // Fiscal Period End Date

            // An empty name is replaced by VEO.K(222), and a longer one is cut to its first 30
            // characters.
            c = TB((System.Data.DataRow)identRow, VEO.K(352576));
            if (c.Length == 0)
            {
                c = VEO.K(222);
            }
            else
            {
                if (c.Length > 30)
                {
                    c = c.Substring(0, 30);
                }
            }
            P.Write(VEO.K(343283) + c + c21.ToString()); K++; // Farm Name
            // Written only with a non-empty VEO.K(352231) and a six-character VEO.K(352248). The
            // address is upper-cased, cut to 30 characters and joined to the postal value by
            // VEO.K(469). An exception inside the block drops the record, and output carries on.
            try
            {
                if (TB((System.Data.DataRow)identRow, VEO.K(352231)).Length > 0)  // Farm principal place address?
                {
                    if (TB((System.Data.DataRow)identRow, VEO.K(352248)).Length == 6) // Valid Postal Code
                    {
                        string ssaddr = TB((System.Data.DataRow)identRow, VEO.K(352231)).ToUpper();
                        if (ssaddr.Length > 30)
                        {
                            ssaddr = ssaddr.Substring(0, 30);
                        }
                        P.Write(VEO.K(343318) + ssaddr + VEO.K(469) + TB((System.Data.DataRow)identRow, VEO.K(352248)) + c21.ToString()); K++; // Address
                    }
                }
            }
            catch (System.Exception)
            {
            }
            P.Write(VEO.K(352593) + TB((System.Data.DataRow)identRow, VEO.K(352168)) + c21.ToString()); K++; // Accounting Method
            P.Write(VEO.K(343375) + System.Convert.ToString(d) + c21.ToString()); K++; // Quantity of Operating Days Code-
            // The VEO.K(343394) record carries no value and is written only when CXP holds for
            // VEO.K(352192).
            if (CXP((System.Data.DataRow)identRow, VEO.K(352192)))
            {
                P.Write(VEO.K(343394) + c21.ToString()); K++; // Final Taxation Year on Deceased Individual Form
            }
            // FA × 100 is truncated and left-padded with VEO.K(206) to four characters, so 37.5
            // becomes 3750 and 5 becomes 500 before padding. An FA of 100 or more gives five or
            // more digits and is not written.
            if (identRow.LY() == false && KT(identRow.FA) && DT(identRow.FA, 100D) == false)
            {
                string ssp = System.Convert.ToString((int)(identRow.FA * 100D)); // Taxpayer's farming income business ownership percent
                while (ssp.Length < 4)
                {
                    ssp = VEO.K(206) + ssp;
                }
                if (ssp.Length == 4)
                {
                    P.Write(VEO.K(343350) + ssp + c21.ToString()); K++;
                }
            }
            // A slot is included here when its VEO.K(352506) column in the VEO.K(120) table is
            // non-empty. KR keys its checks on VEO.K(352495) and JR keys on the numeric share, so
            // any change to slot selection has to be weighed against both.
            bool[] hasSlot = new bool[5];
            bool hasPartners = false;
            for (int i = 0; i < 5; i++)
            {
                if (TB(VEO.K(120), VEO.K(338147) + System.Convert.ToString(i + 1) + VEO.K(352506)).Length > 0)
                {
                    hasSlot[i] = true;
                    hasPartners = true;
                }
                else
                {
                    hasSlot[i] = false;
                }
            }
            if (hasPartners)
            {
                // j numbers the written partners from 1 with no gaps, so filled slots 1 and 3 are
                // written as sequence 1 and 2.
                for (int i = 0, j = 1; i < 5; i++)
                {
                    if (hasSlot[i])
                    {
                        string sst = System.Convert.ToString(i + 1), spn = TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(344117)), pnm;
                        // A PIN that is not exactly eight characters is written as VEO.K(238).
                        if (spn.Length != 8)
                        {
                            spn = VEO.K(238);
                        }
                        P.Write(VEO.K(352612) + System.Convert.ToString(j) + c21.ToString()); K++; // Partner's Sequence Number
                        P.Write(VEO.K(352623) + spn + c21.ToString()); K++; // Partner's PIN
                        // Produce valid first/last name
                        pnm = WPP(TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(352484)), 30);
                        // An empty name after WPP becomes VEO.K(222), so both name records always
                        // carry a value.
                        if (pnm.Length == 0)
                        {
                            pnm = VEO.K(222);
                        }
                        string pln = WPP(TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(352495)), 30);
                        if (pln.Length == 0)
                        {
                            pln = VEO.K(222);
                        }
                        P.Write(VEO.K(352644) + pnm + c21.ToString()); K++; // Partner's First Name Line
                        P.Write(VEO.K(352659) + pln + c21.ToString()); K++; // Partner's Last Name or Declared Name Line
                        // The share is multiplied by 10,000 and truncated. 25.5 gives 255000, six
                        // digits written as they are, and 7 gives 70000, which is padded to six. A
                        // share of 100 gives 1000000, of which Substring keeps the first six
                        // characters. A share that truncates to 0 writes no record.
                        int ipbo = (int)(RXP(identRow[VEO.K(338147) + sst + VEO.K(352506)]) * 10000D);
                        if (ipbo != 0)
                        {
                            string sbo = System.Convert.ToString(ipbo);
                            while (sbo.Length < 6)
                            {
                                sbo = VEO.K(206) + sbo;
                            }
                            sbo = sbo.Substring(0, 6);
                            P.Write(VEO.K(352674) + sbo + c21.ToString()); K++; // Partner's Business Ownership Percent
                        }
                        j++;
                    }
                }
            }
            // Written even when no partner slot is filled.
            P.Write(VEO.K(352699) + c21.ToString()); K++; // End of Partner Loop
            try
            {
                // The contact block needs both VEO.K(352712) and VEO.K(352727), or VEO.K(352742)
                // alone. Each present value is cut to 30 characters and passed through WPP, and
                // each empty one is skipped.
                if ((TB((System.Data.DataRow)identRow, VEO.K(352712)).Length > 0 && TB((System.Data.DataRow)identRow, VEO.K(352727)).Length > 0) || TB((System.Data.DataRow)identRow, VEO.K(352742)).Length > 0)
                {
                    P.Write(VEO.K(352757) + c21.ToString()); K++; // Contact Details
                    c = TB((System.Data.DataRow)identRow, VEO.K(352712));
                    if (c.Length > 30)
                    {
                        c = c.Substring(0, 30);
                    }
                    if (c.Length > 0)
                    {
                        P.Write(VEO.K(352644) + WPP(c, 30) + c21.ToString()); K++; // Contact Last Name
                    }
                    c = TB((System.Data.DataRow)identRow, VEO.K(352727));
                    if (c.Length > 30)
                    {
                        c = c.Substring(0, 30);
                    }
                    if (c.Length > 0)
                    {
                        P.Write(VEO.K(352659) + WPP(c, 30) + c21.ToString()); K++; // Contact First Name
                    }
                    c = TB((System.Data.DataRow)identRow, VEO.K(352742));
                    if (c.Length > 30)
                    {
                        c = c.Substring(0, 30);
                    }
                    if (c.Length > 0)
                    {
                        P.Write(VEO.K(352774) + WPP(c, 30) + c21.ToString()); K++; // Contact Business Name
                    }
                    // The address records need all four of VEO.K(352789), VEO.K(352800),
                    // VEO.K(352813) and VEO.K(352822) to be non-empty, yet the text written comes
                    // from identRow.C, R, S and L. The street is cut to 30 characters and passed
                    // to VPP with 50. The city is cut to 28 and joined with KXP of S and with L by
                    // VEO.K(469).
                    if (TB((System.Data.DataRow)identRow, VEO.K(352789)).Length > 0)
                    {
                        if (TB((System.Data.DataRow)identRow, VEO.K(352800)).Length > 0)
                        {
                            if (TB((System.Data.DataRow)identRow, VEO.K(352813)).Length > 0)
                            {
                                if (TB((System.Data.DataRow)identRow, VEO.K(352822)).Length > 0)
                                {
                                    c = identRow.C;
                                    if (c.Length > 30)
                                    {
                                        c = c.Substring(0, 30);
                                    }
                                    P.Write(VEO.K(343318) + VPP(c, 50) + c21.ToString()); K++;  // Street Number & Name
                                    c = identRow.R;
                                    if (c.Length > 28)
                                    {
                                        c = c.Substring(0, 28);
                                    }
                                    P.Write(VEO.K(343343) + c + VEO.K(469) + KXP(identRow.S) + VEO.K(469) + identRow.L + c21.ToString()); K++; // Address(City/Province/PC)
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Exactly one of two fixed records is written, chosen by whether VEO.K(341980) equals
            // VEO.K(352187).
            c = TB((System.Data.DataRow)identRow, VEO.K(341980));
            if (c.Equals(VEO.K(352187)))
            {
                P.Write(VEO.K(352831) + c21.ToString()); K++; // Business type code
            }
            else
            {
                P.Write(VEO.K(352852) + c21.ToString()); K++; // Business type code
            }
            try
            {
                // The fax and phone records each need both parts non-zero and a text concatenation
                // of exactly ten characters, as a three-digit and a seven-digit part give. A local
                // part whose leading zero is lost in the numeric conversion falls short, and its
                // record is skipped.
                if (identRow.XP != 0 && identRow.PP != 0)
                {
                    c = System.Convert.ToString(identRow.XP) + System.Convert.ToString(identRow.PP);
                    if (c.Length == 10)
                    {
                        P.Write(VEO.K(352873) + c + c21.ToString()); K++; // Fax Number
                    }
                }
                if (identRow.B != 0 && identRow.T != 0)
                {
                    c = System.Convert.ToString(identRow.B) + System.Convert.ToString(identRow.T);
                    if (c.Length == 10)
                    {
                        P.Write(VEO.K(352892) + c + c21.ToString()); K++; // Telephone No.
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Each of the three flag records carries VEO.K(472) when CXP holds for its field, and
            // VEO.K(206) otherwise.
            c = CXP((System.Data.DataRow)identRow, VEO.K(352911)) ? VEO.K(472) : VEO.K(206);
            P.Write(VEO.K(352924) + c + c21.ToString()); K++; // Feeder Association Code
            c = CXP((System.Data.DataRow)identRow, VEO.K(352943)) ? VEO.K(472) : VEO.K(206);
            P.Write(VEO.K(352952) + c + c21.ToString()); K++; // Landlord of a crop share Farming Operation Code
            c = CXP((System.Data.DataRow)identRow, VEO.K(352971)) ? VEO.K(472) : VEO.K(206);
            P.Write(VEO.K(352984) + c + c21.ToString()); K++; // Tenant of a crop share Farming Operation Code
            // An empty participant value becomes VEO.K(238) first. A value of eight or more
            // characters is written unchanged.
            c = TB((System.Data.DataRow)identRow, VEO.K(352444));
            c = c.Length == 0 ? VEO.K(238) : c;
            // Pads on the left with VEO.K(206) until the value has at least eight characters.
            if (c.Length != 8)
            {
                while (c.Length < 8)
                {
                    c = VEO.K(206) + c;
                }
            }
            P.Write(VEO.K(353003) + c + c21.ToString()); K++; // Participant ID #
            if (TB((System.Data.DataRow)identRow, VEO.K(353022)).Equals(VEO.K(496)))
            {
                P.Write(VEO.K(353033) + c21.ToString()); K++;
            }
            // ZP gets VEO.K(206) prefixed only when it is shorter than two characters; longer
            // values are written as they are.
            c = System.Convert.ToString(identRow.ZP);
            if (c.Length < 2)
            {
                c = VEO.K(206) + c;
            }
            P.Write(VEO.K(353054) + c + c21.ToString()); K++; // Years farmed 
            c = KXP(TB((System.Data.DataRow)identRow, VEO.K(352201)));
            P.Write(VEO.K(353073) + c + c21.ToString()); K++; // Farming Operation is Main Farmstead in Zone
            // A VEO.K(352462) of VEO.K(573) writes VEO.K(475), and any other value writes
            // VEO.K(472). The next record applies the same mapping to VEO.K(352453), under the
            // VEO.K(352924) prefix already used above.
            c = TB((System.Data.DataRow)identRow, VEO.K(352462)).Equals(VEO.K(573)) ? VEO.K(475) : VEO.K(472);
            P.Write(VEO.K(353092) + c + c21.ToString()); K++; // Entry Type, Disaster or Production Cycle Completion
            c = TB((System.Data.DataRow)identRow, VEO.K(352453)).Equals(VEO.K(573)) ? VEO.K(475) : VEO.K(472);
            P.Write(VEO.K(352924) + c + c21.ToString()); K++; // Feeder Association Code
            // The VEO.K(353111) record appears only when VEO.K(352473) equals VEO.K(496).
            // VEO.K(353132) always follows, and VEO.K(352453) then selects one of two fixed
            // records.
            if (TB((System.Data.DataRow)identRow, VEO.K(352473)).Equals(VEO.K(496)))
            {
                P.Write(VEO.K(353111) + c21.ToString()); K++;
            }
            P.Write(VEO.K(353132) + c21.ToString()); K++;
            if (TB((System.Data.DataRow)identRow, VEO.K(352453)).Equals(VEO.K(496)))
            {
                P.Write(VEO.K(353145) + c21.ToString()); K++;
            }
            else
            {
                P.Write(VEO.K(353166) + c21.ToString()); K++;
            }
            P.Write(VEO.K(353187) + c21.ToString()); K++;     // Y2 Income & Expenses

            // This is the T1175P2 row that ComputeCapitalCostAllowance fills, used for entries
            // whose selector is VEO.K(340026).
            ZenleRex.TaxEngine2016.TaxDataRep.YZM y2r = R.DM.T1175P2.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.YZM;
            for (int i = 0; i < LineMap.GetLength(0); i++)
            {
                System.Data.DataRow tdr = null;
                if (LineMap[i, 2] == VEO.K(472))
                {
                    tdr = identRow;
                }
                else if (LineMap[i, 2] == VEO.K(475))
                {
                    tdr = incomeRow;
                }
                else if (LineMap[i, 2] == VEO.K(340026))
                {
                    tdr = y2r;
                }
                else
                {
                    tdr = expenseRow;
                }
                double amount = RXP(tdr[LineMap[i, 1]]);
                // The zero test runs on the unrounded amount, while the written value is the
                // rounded amount truncated. So 0.999 is skipped, but 2.999 rounds to 3.00 and is
                // written as 3.
                if ((int)amount != 0)
                {
                    amount = System.Math.Round(amount, 2);
                    c = System.Convert.ToString((int)amount);
                    if (char.IsDigit(LineMap[i, 0].ToCharArray()[0]))
                    {
                        // Commodity code missing
                        P.Write(VEO.K(9139) + LineMap[i, 0] + VEO.K(469) + c + c21.ToString()); K++;
                    }
                    else
                    {
                        // Commodity code
                        string c3 = tdr[LineMap[i, 0]].ToString(); // This is the field that contains the commodity code
                        // A commodity code shorter than three characters is left-padded with
                        // VEO.K(206).
                        while (c3.Length < 3)
                        {
                            c3 = VEO.K(206) + c3;
                        }
                        P.Write(VEO.K(9139) + c3 + VEO.K(469) + c + c21.ToString()); K++;
                    }
                }
            }
            // A zero FK adds one more record with no value at the end; JR adds a matching generic
            // line in the same case.
            if (identRow.FK == 0)
            {
                P.Write(VEO.K(353200) + c21.ToString()); K++; // Nil return flag
            }
            return K;
        }

        /// <summary>
        /// Generates XML data for Y2 form.
        /// </summary>
        /// <param name="SFD">XML Data Block</param>
        /// <param name="K">Not used</param>
        public override void JR(ZenleRex.TaxEngine2016.CRAXML.SelectedFinancialDataType SFD, int K)
        {
            // Carries the same content as GR in object form. X is filled from identRow, the
            // partner slots and LineMap, then stored in SFD.Item with the matching element name at
            // the very end. Optional parts are created only when their data is present, and SC
            // again runs first with R.RM forced true.
            ZenleRex.TaxEngine2016.CRAXML.AgriStabilityAgriInvestProgramFarmingDataType X = new ZenleRex.TaxEngine2016.CRAXML.AgriStabilityAgriInvestProgramFarmingDataType();
            bool svrm = R.RM;
            R.RM = true;
            string s = SC(); // So that percentages are adjusted before creating XML
            R.RM = svrm;

            X.NAICSCode = TB((System.Data.DataRow)identRow, VEO.K(352261));
            // The partnership number follows GR's rule: TD returns false and ZA is exactly nine
            // characters.
            if (identRow.TD() == false && identRow.ZA.Length == 9)
            {
                X.PartnershipNumber = identRow.ZA; // Optional field
            }
            string a;
            a = TB((System.Data.DataRow)identRow, VEO.K(352129)) + TB((System.Data.DataRow)identRow, VEO.K(352055)) + TB((System.Data.DataRow)identRow, VEO.K(352068));
            // OKP receives the same three-part date concatenations that SC normalises and GR
            // writes.
            X.FiscalPeriodStartDate = OKP(a);
            a = TB((System.Data.DataRow)identRow, VEO.K(352144)) + TB((System.Data.DataRow)identRow, VEO.K(352086)) + TB((System.Data.DataRow)identRow, VEO.K(352097));
            X.FiscalPeriodEndDate = OKP(a);

            a = TB((System.Data.DataRow)identRow, VEO.K(352576));
            if (a.Length > 30)
            {
                a = a.Substring(0, 30);
            }
            // FarmName is created only for a non-empty name, so an empty one leaves it null
            // instead of falling back to VEO.K(222) as GR does.
            if (a.Length > 0)
            {
                X.FarmName = new ZenleRex.TaxEngine2016.CRAXML.FarmName(); X.FarmName.Value = a; // Optional
            }

            try
            {
                if (TB((System.Data.DataRow)identRow, VEO.K(352231)).Length > 0)  // Farm principal place address?
                {
                    if (TB((System.Data.DataRow)identRow, VEO.K(352248)).Length == 6) // Valid Postal Code
                    {
                        string ssaddr = TB((System.Data.DataRow)identRow, VEO.K(352231)).ToUpper();
                        if (ssaddr.Length > 30)
                        {
                            ssaddr = ssaddr.Substring(0, 30);
                        }
                        X.FarmAddress = new ZenleRex.TaxEngine2016.CRAXML.BusinessAddressType();
                        X.FarmAddress.AddressPostalCode = TB((System.Data.DataRow)identRow, VEO.K(352248));
                        X.FarmAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2016.CRAXML.BusinessAddressStreetText();
                        X.FarmAddress.BusinessAddressStreetText.Value = ssaddr;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Only VEO.K(475) gives Item2; VEO.K(472), an empty value or anything else gives
            // Item1.
            if (TB((System.Data.DataRow)identRow, VEO.K(352168)).Equals(VEO.K(475)))
            {
                X.AccountingMethodCode = ZenleRex.TaxEngine2016.CRAXML.AccountingMethodCode.Item2;
            }
            else
            {
                X.AccountingMethodCode = ZenleRex.TaxEngine2016.CRAXML.AccountingMethodCode.Item1;
            }
            if (CXP((System.Data.DataRow)identRow, VEO.K(352192)))
            {
                X.FinalBusinessYearIndicator = ZenleRex.TaxEngine2016.CRAXML.FinalBusinessYearIndicator.Item1; // Optional
                X.FinalBusinessYearIndicatorSpecified = true;
            }
            // Same four-character rule as GR. BusinessOwnershipPercentSpecified is set only
            // together with the value.
            if (identRow.LY() == false && KT(identRow.FA) && DT(identRow.FA, 100D) == false)
            {
                string ssp = System.Convert.ToString((int)(identRow.FA * 100D)); // Taxpayer's farming income business ownership percent
                while (ssp.Length < 4)
                {
                    ssp = VEO.K(206) + ssp;
                }
                if (ssp.Length == 4)
                {
                    X.BusinessOwnershipPercent = ssp; // Optional
                    X.BusinessOwnershipPercentSpecified = true;
                }
            }
            bool[] hasSlot = new bool[5];
            int partnerCount = 0;
            // A slot is counted only when its share × 10,000 truncates to more than 0 and less
            // than 1,000,000, which means a share of at least 0.0001 and below 100. The count
            // sizes PartnerCoOwnerData exactly, and locPartnerIndex fills it in slot order.
            for (int i = 0; i < 5; i++)
            {
                string num = System.Convert.ToString(i + 1);
                int ipbo = (int)(RXP(identRow[VEO.K(338147) + num + VEO.K(352506)]) * 10000D);
                if (ipbo > 0 && ipbo < 1000000)
                {
                    hasSlot[i] = true;
                    partnerCount++;
                }
                else
                {
                    hasSlot[i] = false;
                }
            }
            if (partnerCount != 0)
            {
                int locPartnerIndex = 0;
                X.PartnerCoOwnerData = new ZenleRex.TaxEngine2016.CRAXML.PartnerCoOwnerDataType[partnerCount];
                for (int i = 0; i < 5; i++)
                {
                    if (hasSlot[i])
                    {
                        ZenleRex.TaxEngine2016.CRAXML.PartnerCoOwnerDataType partner = new ZenleRex.TaxEngine2016.CRAXML.PartnerCoOwnerDataType(); X.PartnerCoOwnerData[locPartnerIndex++] = partner;
                        string sst = System.Convert.ToString(i + 1), spn = TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(344117));
                        // As in GR, a PIN that is not exactly eight characters becomes VEO.K(238).
                        if (spn.Length == 8)
                        {
                            partner.PartnerPIN = spn;
                        }
                        else
                        {
                            partner.PartnerPIN = VEO.K(238);
                        }
                        // PartnerName is created by whichever name part is present first and
                        // reused by the other. With both parts empty it stays null.
                        a = WPP(TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(352484)), 30);
                        if (a.Length > 0)
                        {
                            partner.PartnerName = new ZenleRex.TaxEngine2016.CRAXML.IndividualNameType();
                            partner.PartnerName.GivenName = new ZenleRex.TaxEngine2016.CRAXML.GivenName1();
                            partner.PartnerName.GivenName.Value = a;
                        }
                        a = WPP(TB(VEO.K(120), VEO.K(338147) + sst + VEO.K(352495)), 30);
                        if (a.Length > 0)
                        {
                            if (partner.PartnerName == null) // GivenName will have been added by first name
                            {
                                partner.PartnerName = new ZenleRex.TaxEngine2016.CRAXML.IndividualNameType();
                            }
                            partner.PartnerName.FamilyName = new ZenleRex.TaxEngine2016.CRAXML.FamilyName1();
                            partner.PartnerName.FamilyName.Value = a;
                        }
                        int ipbo = (int)(RXP(identRow[VEO.K(338147) + sst + VEO.K(352506)]) * 10000D);
                        if (ipbo > 0 && ipbo < 1000000)
                        {
                            // The range test above keeps ipbo to at most six digits, so padding
                            // alone yields exactly six characters; for example, 70000 gets one
                            // pad.
                            string sbo = System.Convert.ToString(ipbo);
                            while (sbo.Length < 6)
                            {
                                sbo = VEO.K(206) + sbo;
                            }
                            partner.PartnerBusinessOwnershipPercent = sbo;
                        }
                    }
                }
            }

            try
            {
                // Uses the same entry condition as GR's contact block. ContactData is created here
                // up front, while the fax, phone and indicator code below create it only if it is
                // still null. ContactData can therefore exist holding only a number or the
                // indicator.
                if ((TB((System.Data.DataRow)identRow, VEO.K(352712)).Length > 0 && TB((System.Data.DataRow)identRow, VEO.K(352727)).Length > 0) || TB((System.Data.DataRow)identRow, VEO.K(352742)).Length > 0)
                {
                    X.ContactData = new ZenleRex.TaxEngine2016.CRAXML.ContactDataType();
                    a = TB((System.Data.DataRow)identRow, VEO.K(352712));
                    if (a.Length > 30)
                    {
                        a = a.Substring(0, 30);
                    }
                    if (a.Length > 0)
                    {
                        X.ContactData.ContactName = new ZenleRex.TaxEngine2016.CRAXML.IndividualNameType();
                        X.ContactData.ContactName.FamilyName = new ZenleRex.TaxEngine2016.CRAXML.FamilyName1();
                        X.ContactData.ContactName.FamilyName.Value = WPP(a, 30);
                    }
                    a = TB((System.Data.DataRow)identRow, VEO.K(352727));
                    if (a.Length > 30)
                    {
                        a = a.Substring(0, 30);
                    }
                    if (a.Length > 0)
                    {
                        if (X.ContactData.ContactName == null)
                        {
                            X.ContactData.ContactName = new ZenleRex.TaxEngine2016.CRAXML.IndividualNameType();
                        }
                        X.ContactData.ContactName.GivenName = new ZenleRex.TaxEngine2016.CRAXML.GivenName1();
                        X.ContactData.ContactName.GivenName.Value = WPP(a, 30);
                    }
                    a = TB((System.Data.DataRow)identRow, VEO.K(352742));
                    if (a.Length > 30)
                    {
                        a = a.Substring(0, 30);
                    }
                    if (a.Length > 0)
                    {
                        X.ContactData.ContactBusinessName = new ZenleRex.TaxEngine2016.CRAXML.ContactBusinessName();
                        X.ContactData.ContactBusinessName.Value = WPP(a, 30);
                    }
                    if (TB((System.Data.DataRow)identRow, VEO.K(352789)).Length > 0)
                    {
                        if (TB((System.Data.DataRow)identRow, VEO.K(352800)).Length > 0)
                        {
                            if (TB((System.Data.DataRow)identRow, VEO.K(352813)).Length > 0)
                            {
                                if (TB((System.Data.DataRow)identRow, VEO.K(352822)).Length > 0)
                                {
                                    a = identRow.C;
                                    if (a.Length > 30)
                                    {
                                        a = a.Substring(0, 30);
                                    }
                                    X.ContactData.ContactAddress = new ZenleRex.TaxEngine2016.CRAXML.ContactAddressType();
                                    X.ContactData.ContactAddress.BusinessAddressStreetText = new ZenleRex.TaxEngine2016.CRAXML.BusinessAddressStreetText();
                                    X.ContactData.ContactAddress.BusinessAddressStreetText.Value = VPP(a, 50);
                                    a = identRow.R;
                                    if (a.Length > 28)
                                    {
                                        a = a.Substring(0, 28);
                                    }
                                    X.ContactData.ContactAddress.AddressMunicipalityName = new ZenleRex.TaxEngine2016.CRAXML.AddressMunicipalityName();
                                    X.ContactData.ContactAddress.AddressMunicipalityName.Value = VPP(a);
                                    // The address uses identRow.C, R, S and L after the same
                                    // four-field check as GR, with AKP converting S into the
                                    // province code.
                                    X.ContactData.ContactAddress.AddressProvinceCode = AKP(identRow.S);
                                    X.ContactData.ContactAddress.AddressPostalCode = identRow.L;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // The same choice as GR's business-type record, mapped to Item1 or Item2.
            a = TB((System.Data.DataRow)identRow, VEO.K(341980));
            if (a.Equals(VEO.K(352187)))
            {
                X.AgriStabilityAgriInvestProgramBusinessTypeCode = ZenleRex.TaxEngine2016.CRAXML.AgriStabilityAgriInvestProgramBusinessTypeCode.Item1;
            }
            else
            {
                X.AgriStabilityAgriInvestProgramBusinessTypeCode = ZenleRex.TaxEngine2016.CRAXML.AgriStabilityAgriInvestProgramBusinessTypeCode.Item2;
            }
            try
            {
                if (identRow.XP != 0 && identRow.PP != 0)
                {
                    a = System.Convert.ToString(identRow.XP) + System.Convert.ToString(identRow.PP);
                    if (a.Length == 10)
                    {
                        if (X.ContactData == null)
                        {
                            X.ContactData = new ZenleRex.TaxEngine2016.CRAXML.ContactDataType();
                        }
                        X.ContactData.ContactFaxNumber = new ZenleRex.TaxEngine2016.CRAXML.NorthAmericanTelephoneNumberType();
                        X.ContactData.ContactFaxNumber.TelephoneAreaCode = System.Convert.ToString(identRow.XP);
                        X.ContactData.ContactFaxNumber.TelephoneLocalNumber = System.Convert.ToString(identRow.PP);
                    }
                }
                if (identRow.B != 0 && identRow.T != 0)
                {
                    a = System.Convert.ToString(identRow.B) + System.Convert.ToString(identRow.T);
                    if (a.Length == 10)
                    {
                        if (X.ContactData == null)
                        {
                            X.ContactData = new ZenleRex.TaxEngine2016.CRAXML.ContactDataType();
                        }
                        X.ContactData.ContactTelephoneNumber = new ZenleRex.TaxEngine2016.CRAXML.NorthAmericanTelephoneNumberType();
                        X.ContactData.ContactTelephoneNumber.TelephoneAreaCode = System.Convert.ToString(identRow.B);
                        X.ContactData.ContactTelephoneNumber.TelephoneLocalNumber = System.Convert.ToString(identRow.T);
                    }
                }
                // The contact-person indicator and its Specified flag are set only when
                // VEO.K(353022) equals VEO.K(496).
                if (TB((System.Data.DataRow)identRow, VEO.K(353022)).Equals(VEO.K(496)))
                {
                    if (X.ContactData == null)
                    {
                        X.ContactData = new ZenleRex.TaxEngine2016.CRAXML.ContactDataType();
                    }
                    X.ContactData.ContactPersonIndicator = ZenleRex.TaxEngine2016.CRAXML.ContactPersonIndicator.Item1;
                    X.ContactData.ContactPersonIndicatorSpecified = true;
                }
            }
            catch (System.Exception)
            {
            }
            X.FeederAssociationMemberIndicator = CXP((System.Data.DataRow)identRow, VEO.K(352911)) ? 1 : 0;
            X.LandlordCropShareIndicator = CXP((System.Data.DataRow)identRow, VEO.K(352943)) ? 1 : 0;
            X.TenantCropShareIndicator = CXP((System.Data.DataRow)identRow, VEO.K(352971)) ? 1 : 0;
            // CombinedFarmOperationData is always present and always set to Item2.
            X.CombinedFarmOperationData = new ZenleRex.TaxEngine2016.CRAXML.CombinedFarmOperationDataType();
            X.CombinedFarmOperationData.CombinedFarmOperationIndicator = ZenleRex.TaxEngine2016.CRAXML.CombinedFarmOperationIndicator.Item2;

            // The same participant value as GR: VEO.K(238) when empty, then padded to at least
            // eight characters.
            a = TB((System.Data.DataRow)identRow, VEO.K(352444));
            a = a.Length == 0 ? VEO.K(238) : a;
            if (a.Length != 8)
            {
                while (a.Length < 8)
                {
                    a = VEO.K(206) + a;
                }
            }
            X.AgriStabilityAgriInvestProgramParticipantIDNumber = a;
            a = System.Convert.ToString(identRow.ZP);
            if (a.Length < 2)
            {
                a = VEO.K(206) + a;
            }
            X.FarmedYearCount = a; // Just numeric
            a = KXP(TB((System.Data.DataRow)identRow, VEO.K(352201)));
            X.MainFarmsteadProvinceCode = AKP(a);
            // Item2 for VEO.K(573) and Item1 for any other value, the same split as GR's
            // entry-type record. PublicOfficeAAFCEmployeeIndicator below does the same with
            // VEO.K(352453).
            X.ProductionCycleCompletionIndicator = TB((System.Data.DataRow)identRow, VEO.K(352462)).Equals(VEO.K(573)) ? ZenleRex.TaxEngine2016.CRAXML.ProductionCycleCompletionIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.ProductionCycleCompletionIndicator.Item1;
            if (TB((System.Data.DataRow)identRow, VEO.K(352473)).Equals(VEO.K(496)))
            {
                X.ProductionCycleDisasterIndicator = ZenleRex.TaxEngine2016.CRAXML.ProductionCycleDisasterIndicator.Item1; // Optional
                X.ProductionCycleDisasterIndicatorSpecified = true;
            }
            X.PublicOfficeAAFCEmployeeIndicator = TB((System.Data.DataRow)identRow, VEO.K(352453)).Equals(VEO.K(573)) ? ZenleRex.TaxEngine2016.CRAXML.PublicOfficeAAFCEmployeeIndicator.Item2 : ZenleRex.TaxEngine2016.CRAXML.PublicOfficeAAFCEmployeeIndicator.Item1;
            ZenleRex.TaxEngine2016.TaxDataRep.YZM y2r = R.DM.T1175P2.Rows[S] as ZenleRex.TaxEngine2016.TaxDataRep.YZM;
            // There are two passes over LineMap: this one counts, and the next fills arrays sized
            // by the counts. Both passes must apply the same tests, or the fill runs past an array
            // or leaves null entries. Digit codes other than VEO.K(353221) and VEO.K(353230) count
            // as generic lines. Commodity entries count toward comms when the selector is
            // VEO.K(475), and toward comms2 otherwise.
            int itemreturnlines = 0, commodityreturnlines = 0, commoditycount = 0; ;
            for (int i = 0; i < LineMap.GetLength(0); i++)
            {
                System.Data.DataRow tdr = null;
                if (LineMap[i, 2] == VEO.K(472))
                {
                    tdr = identRow;
                }
                else if (LineMap[i, 2] == VEO.K(475))
                {
                    tdr = incomeRow;
                }
                else if (LineMap[i, 2] == VEO.K(340026))
                {
                    tdr = y2r;
                }
                else
                {
                    tdr = expenseRow;
                }
                double d = RXP(tdr[LineMap[i, 1]]);
                if ((int)d != 0)
                {
                    if (char.IsDigit(LineMap[i, 0].ToCharArray()[0]))
                    {
                        if (LineMap[i, 0].Equals(VEO.K(353221)) == false && LineMap[i, 0].Equals(VEO.K(353230)) == false)
                        {
                            itemreturnlines++;
                        }
                    }
                    else
                    {
                        if (LineMap[i, 2].Equals(VEO.K(475)))
                        {
                            commoditycount++;
                        }
                        else
                        {
                            commodityreturnlines++;
                        }
                    }
                }
            }
            // The zero-FK line is counted here and filled after the second pass with BPP, which
            // keeps genericreturnline's size exact.
            if (identRow.FK == 0)
            {
                itemreturnlines++;
            }
            int numcommoditytotal = 0;
            ZenleRex.TaxEngine2016.CRAXML.CommodityType[] comms = null;
            ZenleRex.TaxEngine2016.CRAXML.CommodityType[] comms2 = null;
            ZenleRex.TaxEngine2016.CRAXML.CommodityTotalReturnLineType[] commodityreturnline = null;
            ZenleRex.TaxEngine2016.CRAXML.GenericReturnLineType[] genericreturnline = null;
            // There are zero, one or two commodity groups; when both exist, the VEO.K(475) group
            // comes first in commodityreturnline.
            if (commoditycount != 0)
            {
                numcommoditytotal++;
            }
            if (commodityreturnlines != 0)
            {
                numcommoditytotal++;
            }
            if (numcommoditytotal != 0)
            {
                commodityreturnline = new ZenleRex.TaxEngine2016.CRAXML.CommodityTotalReturnLineType[numcommoditytotal];
                if (commoditycount != 0)
                {
                    comms = new ZenleRex.TaxEngine2016.CRAXML.CommodityType[commoditycount];
                }
                if (commodityreturnlines != 0)
                {
                    comms2 = new ZenleRex.TaxEngine2016.CRAXML.CommodityType[commodityreturnlines];
                }
            }
            if (itemreturnlines != 0)
            {
                genericreturnline = new ZenleRex.TaxEngine2016.CRAXML.GenericReturnLineType[itemreturnlines];
            }
            int itemlinescounter = 0, commoditylinecounter = 0, commoditylinecounter2 = 0;
            for (int i = 0; i < LineMap.GetLength(0); i++)
            {
                System.Data.DataRow tdr = null;
                if (LineMap[i, 2] == VEO.K(472))
                {
                    tdr = identRow;
                }
                else if (LineMap[i, 2] == VEO.K(475))
                {
                    tdr = incomeRow;
                }
                else if (LineMap[i, 2] == VEO.K(340026))
                {
                    tdr = y2r;
                }
                else
                {
                    tdr = expenseRow;
                }
                double d = RXP(tdr[LineMap[i, 1]]);
                if ((int)d != 0)
                {
                    d = System.Math.Round(d, 2);
                    if (char.IsDigit(LineMap[i, 0].ToCharArray()[0]))
                    {
                        if (LineMap[i, 0].Equals(VEO.K(353221)) == false && LineMap[i, 0].Equals(VEO.K(353230)) == false)
                        {
                            d = System.Math.Round(d, 2);
                            // XKP builds each generic line from the code and the rounded amount,
                            // together with VEO.K(340000) and −1.
                            genericreturnline[itemlinescounter++] = XKP(LineMap[i, 0], d, VEO.K(340000), -1L);
                        }
                    }
                    else
                    {
                        ZenleRex.TaxEngine2016.CRAXML.CommodityType comm = new ZenleRex.TaxEngine2016.CRAXML.CommodityType();
                        comm.CommodityAmount = System.Convert.ToString((int)d);
                        // The code is read from the row column named in column 0 and left-padded
                        // with VEO.K(206) to three characters.
                        string c = tdr[LineMap[i, 0]].ToString(); // This is the field that contains the commodity code
                        while (c.Length < 3)
                        {
                            c = VEO.K(206) + c;
                        }
                        comm.CommodityCode = c;
                        if (LineMap[i, 2].Equals(VEO.K(475)))
                        {
                            comms[commoditylinecounter++] = comm;
                        }
                        else
                        {
                            comms2[commoditylinecounter2++] = comm;
                        }
                    }
                }
            }
            if (identRow.FK == 0)
            {
                genericreturnline[itemlinescounter++] = BPP(VEO.K(11552), 1);
            }
            if (numcommoditytotal != 0)
            {
                int i = 0;
                if (commoditycount != 0)
                {
                    // The VEO.K(475) group is labelled Item9950 and carries incomeRow.TA as its
                    // amount; the other group uses Item9960 and expenseRow.AK. Both amounts are
                    // set by SC rather than summed from the listed commodities.
                    commodityreturnline[i] = new ZenleRex.TaxEngine2016.CRAXML.CommodityTotalReturnLineType();
                    commodityreturnline[i].Commodity = comms;
                    commodityreturnline[i].CommodityTotalFieldCode = ZenleRex.TaxEngine2016.CRAXML.CommodityTotalFieldCode.Item9950;
                    commodityreturnline[i].FieldAmount = System.Convert.ToString(incomeRow.TA);
                    i++;
                }
                if (commodityreturnlines != 0)
                {
                    commodityreturnline[i] = new ZenleRex.TaxEngine2016.CRAXML.CommodityTotalReturnLineType();
                    commodityreturnline[i].Commodity = comms2;
                    commodityreturnline[i].CommodityTotalFieldCode = ZenleRex.TaxEngine2016.CRAXML.CommodityTotalFieldCode.Item9960;
                    commodityreturnline[i].FieldAmount = System.Convert.ToString(expenseRow.AK);
                }
                X.CommodityTotalReturnLine = commodityreturnline;
            }
            if (itemreturnlines != 0)
            {
                X.ReturnLine = genericreturnline;
            }
            // SFD.Item is assigned only after X is complete.
            SFD.Item = X;
            SFD.ItemElementName = ZenleRex.TaxEngine2016.CRAXML.ItemChoiceType.AgriStabilityAgriInvestProgramFarmingData;

        }

        /// <summary>
        /// For index K, passes every column except VEO.K(7455) of the three tables to P.KU.
        /// Identification columns go under VEO.K(120) with VEO.K(222); income and expense columns
        /// go under VEO.K(27262) and VEO.K(7025), the tables SC sums through XT, with VEO.K(206).
        /// P.SM(true) runs first, and the finally block runs P.FM and then P.TM on every path.
        /// Anything thrown inside the try, such as from a row of another type, returns false. The
        /// row lookups sit outside the try, so an index beyond a table's rows throws to the caller.
        /// </summary>
        public static bool MFP(UFO P, int K)
        {
            ZenleRex.TaxEngine2016.TaxDataRep.MZM identification = P.DM.T1163P1.Rows[K] as ZenleRex.TaxEngine2016.TaxDataRep.MZM;
            ZenleRex.TaxEngine2016.TaxDataRep.UZM income = P.DM.T1163P2.Rows[K] as ZenleRex.TaxEngine2016.TaxDataRep.UZM;
            ZenleRex.TaxEngine2016.TaxDataRep.OZM expenses = P.DM.T1163P3.Rows[K] as ZenleRex.TaxEngine2016.TaxDataRep.OZM;
            try
            {
                P.SM(true);
                foreach (System.Data.DataColumn c in identification.Table.Columns)
                {
                    if (c.ColumnName.Equals(VEO.K(7455)) == false)
                    {
                        P.KU(VEO.K(120), c.ColumnName, VEO.K(222));
                    }
                }
                foreach (System.Data.DataColumn c in income.Table.Columns)
                {
                    if (c.ColumnName.Equals(VEO.K(7455)) == false)
                    {
                        P.KU(VEO.K(27262), c.ColumnName, VEO.K(206));
                    }
                }
                foreach (System.Data.DataColumn c in expenses.Table.Columns)
                {
                    if (c.ColumnName.Equals(VEO.K(7455)) == false)
                    {
                        P.KU(VEO.K(7025), c.ColumnName, VEO.K(206));
                    }
                }
            }
            catch (System.Exception)
            {
                return false;
            }
            finally
            {
                P.FM();
                P.TM(VEO.K(120));
            }
            return true;
        }
    }
}
