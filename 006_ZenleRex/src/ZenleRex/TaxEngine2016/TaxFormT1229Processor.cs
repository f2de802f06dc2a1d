/*
 * Totals three-column entries into balances for three parallel pools (ce, cd, cc) and caps each
 * pool's claim. Each balance is opening plus additions minus reductions; the ce claim is limited
 * to the whole positive balance, the cd claim to 30% of it and the cc claim to 10%. The capped
 * claims, plus L32 and L34, become userNetIncome.Line224. The itc total minus L42 is written into
 * the T2038 form's L6717 field. The method then returns "UserNetIncome".
 */
using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex.TaxEngine
{
    public class TaxFormT1229Processor:TaxFormProcessor    
    {
        public TaxFormT1229Processor(TaxEngineManager currentEngineMgr):base(currentEngineMgr)
        {
        }


        public override string ProcessForm()
        {

            // The as cast yields null when the entry is not a T1229Row; the method then returns
            // without computing or writing anything.
            T1229Row row = engMgr.DataCache.T1229.Rows[rowId] as T1229Row;

            if (row == null)
            {
                return "UserIncome";
            }

            double value = 0;
            // Column names are prefix plus index, so cce1t = cce11 + cce12 + cce13. The shared
            // accumulator is reset before each group so totals do not carry over.
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cce1" + i]);
            }
            row.cce1t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cce2" + i]);
            }
            row.cce2t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cce3" + i]);
            }
            row.cce3t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cde1" + i]);
            }
            row.cde1t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cde2" + i]);
            }
            row.cde2t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["cde3" + i]);
            }
            row.cde3t = value;
            value = 0;
            for (int i = 1; i <= 3; i++)
            {
                value += ToDbl(row["itc1" + i]);
            }
            row.itc1t = value;
            // Only the first addition line of each balance comes from the totals above; ce22,
            // ce23, cd22 and cd23 are used as stored.
            row.ce21 = row.cce1t;
            row.ce2T = row.ce21 + row.ce22 + row.ce23;
            row.cd21 = row.cde1t;
            row.cd2T = row.cd21 + row.cd22 + row.cd23;
            row.cc2T = row.cc23;
            value = 0;
            for (int i = 1; i <= 6; i++)
            {
                value += ToDbl(row["ce3" + i]);
            }
            row.ce3T = value;
            row.cd3T = row.cd31 + row.cd32 + row.cd35 + row.cd36;
            row.cc3T = row.cc35 + row.cc36;
            row.ceA = row.ce11 + row.ce2T - row.ce3T;
            row.cdA = row.cd11 + row.cd2T - row.cd3T;
            row.ccA = row.cc11 + row.cc2T - row.cc3T;
            row.ce41 = row.ceA;
            if (row.ce41 < 0)
            {
                row.ce41 = 0;
            }
            // Limits are clamped at zero. For example, cdA = 10,000 gives a limit of 3,000, and
            // ccA = 10,000 gives cc41 = 1,000.
            row.cd41 = row.cdA * 0.3;
            if (row.cd41 < 0)
            {
                row.cd41 = 0;
            }
            row.cc41 = row.ccA * 0.1;
            if (row.cc41 < 0)
            {
                row.cc41 = 0;
            }
            // The claim entered in ceB is overwritten when it exceeds its limit. For example, ceA
            // = 2,000 and ceB = 2,500 gives ceB = 2,000 and ceT = 0.
            if (row.ceB > row.ce41)
            {
                row.ceB = row.ce41;
            }
            row.ceT = row.ceA - row.ceB;
            if (row.cdB > row.cd41)
            {
                row.cdB = row.cd41;
            }
            row.cdT = row.cdA - row.cdB;
            if (row.ccB > row.cc41)
            {
                row.ccB = row.cc41;
            }
            row.ccT = row.ccA - row.ccB;
            row.L31 = row.ceB + row.cdB + row.ccB;
            // For example, L33 = 1,000 and L33_1 = 50 gives 1,000 × 50 / 100 × 0.25 = 125.
            row.L34 = row.L33 * row.L33_1/100*.25;
            row.L35 = row.L31 + row.L32 + row.L34;
            userNetIncome.Line224 = row.L35;
            row.L41 = row.itc1t;
            row.L43 = row.L41 - row.L42;
            // The resulting net amount is pushed into another form's row rather than stored only
            // on this one.
            SetValue("T2038", "L6717", row.L43);

            return "UserNetIncome";
        }

    }
}
