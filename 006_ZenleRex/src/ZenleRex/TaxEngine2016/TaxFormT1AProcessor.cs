/*
 * Fills a T1A row from the user's info, income, net income and taxable income data. Each net
 * income source is split by sign into an Inc (positive) or Los (magnitude of a non-positive
 * amount) column. Inc1–Inc12 sum to LA and Los1–Los17 sum to LB. These feed a chain of Sub results
 * through LC, LD, LE and LF and on to LV. Entries L6636–L6638 are trimmed against LK except while
 * the engine is loading. Both exit paths return "UserIncome".
 */
using System;
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex.TaxEngine
{
    public class TaxFormT1AProcessor:TaxFormProcessor    
    {
        public TaxFormT1AProcessor(TaxEngineManager currentEngineMgr):base(currentEngineMgr)
        {
        }


        public override string ProcessForm()
        {

            // A null result, including an entry of another type, ends the method before any field
            // is set.
            T1ARow row = engMgr.DataCache.T1A.Rows[rowId] as T1ARow;

            if (row == null)
            {
                return "UserIncome";
            }
            row.Line260 = userTaxableIncome.Line260;

            row.Name = userInfo.FirstName + " " + userInfo.LastName;
            row.Name = row.Name.ToUpper();

            // The address is written only when none of the four parts is null; otherwise any
            // earlier Address value stays in place.
            if (!( userInfo.IsStreetNoNull() || userInfo.IsCityNull() || userInfo.IsProvTerrNull() || userInfo.IsPostalCodeNull()))
            {
                row.Address = userInfo.StreetNo + ", " + userInfo.City + " " + userInfo.ProvTerr + ", " + userInfo.PostalCode;
            }

            // If val = -1,200, then Inc1 = 0 and Los1 = 1,200. A value of exactly zero takes the
            // else branch, so Inc1 = 0.
            double val = userIncome.Line101 + userIncome.Line104 - userNetIncome.Line207 - userNetIncome.Line212 - userNetIncome.Line229 - userNetIncome.Line231;
            if (val > 0)
            {
                row.Inc1 = val;
                row.Los1 = 0;
            }
            else
            {
                row.Inc1 = 0;
                row.Los1 = -val;
            }

            val = userIncome.Line120 + userIncome.Line121 - userNetIncome.Line221;
            if (val > 0)
            {
                row.Inc2 = val;
                row.Los2 = 0;
            }
            else
            {
                row.Inc2 = 0;
                row.Los2 = -val;
            }

            val = userIncome.Line122;
            if (val > 0)
            {
                row.Inc3 = val;
                row.Los3 = 0;
            }
            else
            {
                row.Inc3 = 0;
                row.Los3 = -val;
            }

            val = userIncome.Line126;
            if (val > 0)
            {
                row.Inc4 = val;
                row.Los4 = 0;
            }
            else
            {
                row.Inc4 = 0;
                row.Los4 = -val;
            }
            val = userIncome.Line135;
            if (val > 0)
            {
                row.Inc5 = val;
                row.Los5 = 0;
            }
            else
            {
                row.Inc5 = 0.0;
                row.Los5 = -val;
            }
            val = userIncome.Line137;
            if (val > 0)
            {
                row.Inc6 = val;
                row.Los6 = 0;
            }
            else
            {
                row.Inc6 = 0;
                row.Los6 = -val;
            }
            val = userIncome.Line139;
            if (val > 0)
            {
                row.Inc7 = val;
                row.Los7 = 0;
            }
            else
            {
                row.Inc7 = 0;
                row.Los7 = -val;
            }

            val = userIncome.Line141;
            if (val > 0)
            {
                row.Inc8 = val;
                row.Los8 = 0;
            }
            else
            {
                row.Inc8 = 0;
                row.Los8 = -val;
            }
            val = userIncome.Line143;
            if (val > 0)
            {
                row.Inc9 = val;
                row.Los9 = 0;
            }
            else
            {
                row.Inc9 = 0;
                row.Los9 = -val;
            }
            // These fields are copied as-is, with no sign split, so a negative value stays
            // negative in its column.
            row.Inc10 = userIncome.Line127;
            row.Inc11 = userIncome.Line147;
            row.Los10 = userTaxableIncome.Line253;
            row.Los11 = userTaxableIncome.Line254;
            row.Los12 = userNetIncome.Line217;
            row.Los13 = userTaxableIncome.Line248;
            row.Los14 = userTaxableIncome.Line249;
            row.Los15 = userTaxableIncome.Line250;
            row.Los16 = userTaxableIncome.Line256_1 + userTaxableIncome.Line256_5;
            row.Los17 = userTaxableIncome.Line244;
            row.Inc12 = userIncome.Line113 + userIncome.Line114 + userIncome.Line115 + userIncome.Line116 + userIncome.Line117 + userIncome.Line119 + userIncome.Line125 + userIncome.Line128 + userIncome.Line129 + userIncome.Line130;

            val = 0;
            // The loop reads the columns by their built names "Inc1" to "Inc12", so it includes
            // the fields set above and no others.
            for (int i = 1; i <= 12; i++)
            {
                val += ToDbl(row["Inc" + Convert.ToString(i)]);
            }
            row.LA = val;
            val = 0;
            for (int i = 1; i <= 17; i++)
            {
                val += ToDbl(row["Los" + Convert.ToString(i)]);
            }
            row.LB = val;
            // Eleven deduction lines are added, then Line232_2 is subtracted.
            val = userNetIncome.Line208 + userNetIncome.Line210 + userNetIncome.Line213 + userNetIncome.Line214 + userNetIncome.Line215 + userNetIncome.Line219 + userNetIncome.Line220
                    + userNetIncome.Line222 + userNetIncome.Line223 + userNetIncome.Line232 + userNetIncome.Line235 - userNetIncome.Line232_2;
            row.LC1 = val;
            row.LC = Sub(row.LA, row.LC1);
            row.LD = Sub(row.LB, row.LC);
            row.LH = Sub(row.LH1, row.LH2);
            row.LE = row.LH;
            // LE starts as LH but never exceeds LD; LF is then Sub(LD, LE).
            if (row.LE > row.LD)
            {
                row.LE = row.LD;
            }
            row.LF = Sub(row.LD, row.LE);
            row.LG = row.L6625 + row.L6626 + row.L6627;
            row.LFG = Sub(row.LF , row.LG);
            row.LI = row.LE;
            row.LJ = row.L6630 + row.L6631 + row.L6632;
            row.LIJ = Sub(row.LI , row.LJ);
            // LK keeps only the magnitude of a negative Schedule 3 Line199. For example, -800
            // gives 800, while zero or a positive value gives 0.
            row.LK = GetValue(engMgr.DataCache.UserSchedule3, "Line199");
            if (row.LK < 0)
            {
                row.LK = -row.LK;
            }
            else
            {
                row.LK = 0.0;
            }

            // The checks run in order so that each running sum stays within LK. For example, LK =
            // 1,000, L6636 = 600 and L6637 = 700 leaves L6636 unchanged and replaces L6637 with
            // Sub(1,000, 600). While loading, the stored entries are kept unchanged.
            if (!engMgr.Loading)
            {
                if (row.L6636 > row.LK)
                {
                    row.L6636 = row.LK;
                }
                if ((row.L6636 + row.L6637) > row.LK)
                {
                    row.L6637 = Sub(row.LK , row.L6636);
                }
                if ((row.L6636 + row.L6637 + row.L6638) > row.LK)
                {
                    row.L6638 = Sub(row.LK , row.L6636 + row.L6637);
                }
            }
            // LOR is what remains of LK after the three entries used.
            row.LO = row.L6636 + row.L6637 + row.L6638;
            row.LOR = Sub(row.LK , row.LO);
            row.LIV1 = row.L6642 + row.L6643 + row.L6644;
            row.LIV = Sub(row.LIV2 , row.LIV1);
            row.LV2 = row.L6648 + row.L6649 + row.L6650;
            row.LV = Sub(row.LV1 , row.LV2);


            // Returns the same string as the null-row path.
            return "UserIncome";
        }
    }
}
