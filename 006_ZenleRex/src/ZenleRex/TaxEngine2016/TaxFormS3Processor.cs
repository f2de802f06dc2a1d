/*
 * Computes the capital-gains schedule for the current return. The constructor caches the
 * UserCapitalGain row. A full ProcessForm runs ProcessSection3 first, which gathers attached rows
 * into slot 9 and T5008 slips into slot 8, then nets and totals slots 1 to 10. ProcessSection4to8
 * then totals the UserSchedule3 categories into LineG and LineH, and LineH uses the Line132 total
 * just computed. A shared tail then adds partnership, T5, T4PS and prorated T3 amounts and halves
 * the total into userIncome.Line127. It may rerun the T1A processor, copies values to a linked
 * spouse return, and runs the T657P1 processor if one is found.
 */
using System;
using System.Data;
using System.Linq;


namespace ZenleRex.TaxEngine
{
    public class TaxFormS3Processor : TaxFormProcessor
    {
        /// <summary>
        /// Read once in the constructor at rowId; ProcessSection3 fetches the same index again as
        /// uc and writes to both references.
        /// </summary>
        TaxDataRep.UserCapitalGainRow userCapitalGain;

        public TaxFormS3Processor(TaxEngineManager currentEngineMgr)
            : base(currentEngineMgr)
        {
            userCapitalGain = engMgr.DataCache.UserCapitalGain.Rows[rowId] as TaxDataRep.UserCapitalGainRow;
        }

        /// <summary>
        /// A qualifying slip adds Line21 to proceeds, Line20 to AC and Line21_1 to OE; for example
        /// 1000, 600 and 50 add 350 to line132.
        /// </summary>
        public void GetT5008Amounts()
        {
            double line131 = 0;
            double ac = 0;
            double oe = 0;
            double line132 = 0;
            DataTable tbl = engMgr.FindTable("T5008");
            if (tbl == null)
            {
                // With no T5008 table, all slot-8 amounts are reset.
                userCapitalGain.AC_8 = ac;
                userCapitalGain.OE_8 = oe;
                userCapitalGain.Line131_8 = line131;
                userCapitalGain.Line132_8 = line132;
                return;
            }

            foreach (DataRow t5008 in tbl.Rows)
            {
                try
                {
                    // A slip qualifies when CapG is null, contains "Gains" or starts with "Y";
                    // other slips are ignored.
                    if (t5008.IsNull("CapG") || t5008["CapG"].ToString().Contains("Gains") || t5008["CapG"].ToString().StartsWith("Y"))
                    {
                        line131 = line131 + System.Convert.ToDouble(t5008["Line21"]);
                        ac = ac + System.Convert.ToDouble(t5008["Line20"]);
                        oe = oe + System.Convert.ToDouble(t5008["Line21_1"]);
                        line132 = line132 + System.Convert.ToDouble(t5008["Line21"]) - System.Convert.ToDouble(t5008["Line20"]) - System.Convert.ToDouble(t5008["Line21_1"]);
                    }
                }
                catch (Exception)
                {
                    // A conversion that throws moves on to the next slip.
                    continue;
                }
            }
            // The slot 8 fields are overwritten on every call rather than added to, so repeated
            // runs do not double-count.
            userCapitalGain.AC_8 = ac;
            userCapitalGain.OE_8 = oe;
            userCapitalGain.Line131_8 = line131;
            userCapitalGain.Line132_8 = line132;
        }

        private double ProcessSection3()
        {
            TaxDataRep.UserCapitalGainRow uc = engMgr.DataCache.UserCapitalGain.Rows[rowId] as TaxDataRep.UserCapitalGainRow;
            if (uc == null)
                return 0;

            DataTable tbl = engMgr.DataCache.Tables["AttachS3"];
            double t1;
            double sum1 = 0;
            double sum2 = 0;
            if (tbl != null)
            {
                try
                {
                    for (int i = 0; i < tbl.Rows.Count; i++)
                    {
                        // Only rows with Line131, AC and OE all non-null are used, and each row's
                        // net is written back to its own Line132. The try encloses the whole loop,
                        // so an exception stops the remaining rows but keeps the sums gathered so
                        // far.
                        if (!tbl.Rows[i].IsNull(tbl.Columns["Line131"]) && !tbl.Rows[i].IsNull(tbl.Columns["AC"]) && !tbl.Rows[i].IsNull(tbl.Columns["OE"]))
                        {
                            t1 = System.Convert.ToDouble(tbl.Rows[i]["Line131"]);
                            sum1 = sum1 + t1;
                            t1 = t1 - System.Convert.ToDouble(tbl.Rows[i]["AC"]) - System.Convert.ToDouble(tbl.Rows[i]["OE"]);
                            sum2 = sum2 + t1;
                            tbl.Rows[i]["Line132"] = t1;
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            // Slot 9 holds the attached-row totals and is not recomputed by the loop below.
            userCapitalGain.Line131_9 = sum1;
            userCapitalGain.Line132_9 = sum2;

            // This must run before the netting loop, because that loop reads slot 8.
            GetT5008Amounts();

            // Slots 1 to 8 are re-netted as proceeds minus AC minus OE. Slots 9 and 10 keep their
            // stored Line132 values, and a DBNull in any slot throws here uncaught.
            for (int i = 1; i <= 8; i++)
                uc["Line132_" + i] = System.Convert.ToDouble(uc["Line131_" + i]) - System.Convert.ToDouble(uc["AC_" + i]) - System.Convert.ToDouble(uc["OE_" + i]);

            double sum = 0;
            for (int i = 1; i <= 10; i++)
                sum += System.Convert.ToDouble(uc["Line131_" + i]);
            uc["Line131"] = sum;

            sum = 0;
            for (int i = 1; i <= 10; i++)
                sum += System.Convert.ToDouble(uc["Line132_" + i]);
            uc["Line132"] = sum;

            // When proceeds are positive but the net tests as zero, Line132 becomes 0.000005; the
            // returned sum is still the unadjusted total.
            if (uc.Line131 > 0 && Zero(uc.Line132))
                uc.Line132 = 0.000005;

            return sum;
        }

        private void ProcessSection4to8()
        {
            TaxDataRep.UserSchedule3Row u3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            if (u3 == null)
                return;

            u3.Line106 = u3.Line106_1 + u3.Line106_2;
            u3.Line107_1 = u3.Line106_1 - u3.Line107AC_1 - u3.Line107OE_1;

            u3.Line107_2 = u3.Line106_2 - u3.Line107AC_2 - u3.Line107OE_2;

            u3.Line107_t = GetT3Value("Line30");

            u3.Line107 = u3.Line107_1 + u3.Line107_2 + u3.Line107_t;

            u3.Line109 = u3.Line109_1 + u3.Line109_2;
            u3.Line110_1 = u3.Line109_1 - u3.Line110AC_1 - u3.Line110OE_1;

            u3.Line110_2 = u3.Line109_2 - u3.Line110AC_2 - u3.Line110OE_2;

            u3.Line110_t = GetT3Value("Line30_1");

            u3.Line110 = u3.Line110_1 + u3.Line110_2 + u3.Line110_t;

            u3.Line123 = u3.Line123_1 + u3.Line123_2;
            u3.Line124_1 = u3.Line123_1 - u3.Line124AC_1 - u3.Line124OE_1;

            u3.Line124_2 = u3.Line123_2 - u3.Line124AC_2 - u3.Line124OE_2;

            u3.Line124 = u3.Line124_1 + u3.Line124_2;

            u3.LineG = u3.Line107 + u3.Line110 + u3.Line124;

            u3.Line136 = u3.Line136_1 + u3.Line136_2 + u3.Line136_3 + u3.Line136_4;
            u3.Line138_1 = u3.Line136_1 - u3.Line138AC_1 - u3.Line138OE_1;
            u3.Line138_2 = u3.Line136_2 - u3.Line138AC_2 - u3.Line138OE_2;
            u3.Line138_3 = u3.Line136_3 - u3.Line138AC_3 - u3.Line138OE_3;
            u3.Line138_4 = u3.Line136_4 - u3.Line138AC_4 - u3.Line138OE_4;
            u3.Line138 = u3.Line138_1 + u3.Line138_2 + u3.Line138_3 + u3.Line138_4;

            u3.Line151 = u3.Line151_1 + u3.Line151_2 + u3.Line151_3;
            u3.Line153_1 = u3.Line151_1 - u3.Line151AC_1 - u3.Line151OE_1;
            u3.Line153_2 = u3.Line151_2 - u3.Line151AC_2 - u3.Line151OE_2;
            u3.Line153 = u3.Line153_1 + u3.Line153_2 + u3.Line153_3;

            u3.Line154 = u3.Line154_1 + u3.Line154_2;
            u3.Line155_1 = u3.Line154_1 - u3.Line155AC_1 - u3.Line155OE_1;
            u3.Line155_2 = u3.Line154_2 - u3.Line155AC_2 - u3.Line155OE_2;
            u3.Line155 = u3.Line155_1 + u3.Line155_2;

            u3.Line158_1 = u3.Line158Pd - u3.Line158Ac - u3.Line158Oe;
            u3.Line158 = u3.Line158_1 + u3.Line158_2;
            // The net is floored at zero; for example a Line158_1 of -200 plus a Line158_2 of 50
            // gives -150, which becomes 0.
            if (u3.Line158 < 0)
                u3.Line158 = 0;

            u3.Line159_1 = u3.Line159Pd - u3.Line159Ac - u3.Line159Oe;
            u3.Line159 = u3.Line159_1 - u3.Line159_2;
            if (u3.Line159 < 0)
                u3.Line159 = 0;

            // This reads userCapitalGain.Line132, so ProcessSection3 must already have run in this
            // pass.
            u3.LineH = userCapitalGain.Line132 + u3.Line138 + u3.Line153 + u3.Line155 + u3.Line158 + u3.Line159;
        }

        public override string ProcessForm()
        {
            return ProcessForm(false);
        }

        /// <summary>
        /// With partial set, both sections are skipped, and LineG, LineH and Line132 keep whatever
        /// values were last stored.
        /// </summary>
        public string ProcessForm(bool partial)
        {
            TaxDataRep.UserSchedule3Row u3 = engMgr.DataCache.UserSchedule3.Rows[rowId] as TaxDataRep.UserSchedule3Row;
            if (u3 == null)
                return "UserIncome";

            if (!partial)
            {
                ProcessSection3();
                ProcessSection4to8();
            }
            else if (Zero(userCapitalGain.Line132))
            {
            }

            u3.LineJ = u3.LineG + u3.LineH;
            u3.LineL = u3.LineJ - u3.Line161;

            u3.Line174 = GetMultiValue("T5013", "Line70") + GetT5Value("Line18") + GetMultiValue("UserT4PS", "Line34");

            double line21Sum = 0;
            double line30Sum = 0;
            double line37Sum = 0;
            bool hasInvestInfo = false;
            DataTable t3Table = engMgr.DataCache.UserT3;
            if (t3Table != null)
            {
                // The share is Perc/100. A null share means 1, a negative one 0, and zero or above
                // 1 also becomes 1. For example, a Perc of 50 and a Line21 of 1000 add 500.
                double perc = 1;
                double amount = 0;
                foreach (DataRow row in t3Table.Rows)
                {
                    // A row that throws, including one that is not a UserT3Row and so casts to
                    // null, is skipped.
                    try
                    {
                        TaxDataRep.UserT3Row t3 = row as TaxDataRep.UserT3Row;
                        perc = 1;
                        if (!t3.IsPercNull())
                            perc = t3.Perc / 100;
                        if (perc < 0)
                            perc = 0;
                        else if (DblEqual(perc, 0) || perc > 1)
                            perc = 1;

                        if (!t3.IsLine21Null())
                        {
                            amount = t3.Line21 * perc;
                            // The flag turns true at the first non-zero prorated amount and then
                            // stays true.
                            if (!hasInvestInfo)
                                hasInvestInfo = !ZeroDol(amount);
                            line21Sum += amount;
                        }
                        if (!t3.IsLine30Null())
                        {
                            amount = t3.Line30 * perc;
                            if (!hasInvestInfo)
                                hasInvestInfo = !ZeroDol(amount);
                            line30Sum += amount;
                        }
                        if (!t3.IsLine30_1Null())
                        {
                            amount = t3.Line30_1 * perc;
                            if (!hasInvestInfo)
                                hasInvestInfo = !ZeroDol(amount);
                            line30Sum += amount;
                        }
                        if (!t3.IsLine37Null())
                        {
                            amount = t3.Line37 * perc;
                            if (!hasInvestInfo)
                                hasInvestInfo = !ZeroDol(amount);
                            line37Sum += amount;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            u3.Line176 = line21Sum - line30Sum - line37Sum;
            u3.Line176N = u3.Line176;
            // When the net rounds to zero dollars but some slip carried an amount, the N copy is
            // forced to 1 while Line176 keeps its value.
            if (ZeroDol(u3.Line176) && hasInvestInfo)
                u3.Line176N = 1;

            u3.LineR = u3.LineL + u3.Line174 + u3.Line176;
            u3.Line191 = u3.LineR - u3.Line178;
            u3.Line197 = u3.Line191 + u3.Line192;
            u3.Line199 = DolMultiply(u3.Line197, 0.5);
            // A negative Line199 gives a Line127 of 0 unless the return is for a deceased person,
            // in which case the negative amount is carried.
            if (u3.Line199 > 0 || engMgr.IsDeceased)
                userIncome.Line127 = u3.Line199;
            else
                userIncome.Line127 = 0;


            u3.Line182 = u3.Line182_1 + u3.Line182_2 + u3.Line182_3;
            // The three parts are joined with no separator, and null parts are skipped.
            u3.Line181 = "";
            if (!u3.IsLine181_1Null())
                u3.Line181 += u3.Line181_1;
            if (!u3.IsLine181_2Null())
                u3.Line181 += u3.Line181_2;
            if (!u3.IsLine181_3Null())
                u3.Line181 += u3.Line181_3;

            TaxDataRep.T1ARow t1a = engMgr.DataCache.T1A.Rows[rowId] as TaxDataRep.T1ARow;
            // T1A is reprocessed when Line127 differs from its Inc10, or when Line199 is negative
            // and not the negation of its LK; for example a Line199 of -200 with an LK of 150.
            if (!DblEqual(userIncome.Line127, t1a.Inc10) || (u3.Line199 < 0 && !DblEqual(u3.Line199, -t1a.LK)))
            {
                TaxFormProcessor p = engMgr.GetProcessor("T1A", 0);
                if (p != null)
                    p.ProcessForm();
            }

            // For linked returns, these three values are written into the spouse return's NETFILE
            // data.
            if (engMgr.IsLinkedReturns == true)
            {
                engMgr.SetData(engMgr.SpouseReturnId, "NETFILE", "L5230_1", userIncome.Line127);
                engMgr.SetData(engMgr.SpouseReturnId, "NETFILE", "L5230_2", u3.Line124);
                engMgr.SetData(engMgr.SpouseReturnId, "NETFILE", "L5230_3", u3.Line155);

            }

            // T657P1 is reprocessed on every run whenever the manager returns a processor for it.
            TaxFormProcessor p2 = engMgr.GetProcessor("T657P1", 0);
            if (p2 != null)
                p2.ProcessForm();

            return "UserIncome";
        }
    }
}
