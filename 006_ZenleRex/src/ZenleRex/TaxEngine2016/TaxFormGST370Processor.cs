using System;
using System.Data;
using System.Text;


namespace ZenleRex.TaxEngine
{
    public class TaxFormGST370Processor : TaxFormProcessor
    {
        public TaxFormGST370Processor(TaxEngineManager currentEngineMgr)
            : base(currentEngineMgr)
        {
            
        }

        public override string ProcessForm()
        {
            // All four rows are read at the same rowId, so each HST table needs a row at that
            // index, or Rows[rowId] throws; the as-cast gives null for a row of another type.
            TaxDataRep.GST370Row gstInput = engMgr.DataCache.GST370.Rows[rowId] as TaxDataRep.GST370Row;
            TaxDataRep.HST370_12Row hstInputA = engMgr.DataCache.HST370_12.Rows[rowId] as TaxDataRep.HST370_12Row;
            TaxDataRep.HST370_13Row hstInputB = engMgr.DataCache.HST370_13.Rows[rowId] as TaxDataRep.HST370_13Row;
            TaxDataRep.HST370_14Row hstInputC = engMgr.DataCache.HST370_14.Rows[rowId] as TaxDataRep.HST370_14Row;

            // The name is built from the first name, a space and the Initial field, for example
            // "Ann" and "B" give "Ann B".
            gstInput.Fname = userInfo.FirstName + " " + this.GetString(userInfo, "Initial");
            gstInput.year = TaxEngineManager.TAX_YEARST;
            double linei;
            double sumi = 0;

            // Calculation for GST part

            string s;
            for (int j = 1; j <= 19; j++)
            {
                s = System.Convert.ToString(j);
                // For example, GST1_3 = 500 and GST2_3 = 120 store 380 in GST3_3 and add 380 to
                // sumi.
                linei = System.Convert.ToDouble(gstInput["GST1_" + s]) - System.Convert.ToDouble(gstInput["GST2_" + s]);
                gstInput["GST3_" + s] = linei;
                sumi = sumi + linei;
            }
            //record sum in line1
            gstInput.Line1 = gstInput.GSTA = sumi;
            //calculate line2
            gstInput.Line2 = gstInput.GSTB = gstInput.GSTB1 - gstInput.GSTB2;

            // Calculation for HST part
            sumi = 0;
            // This section has 20 items where the GST section has 19, and it reads the same
            // gstInput row; sumi was reset above so this total starts at zero.
            for (int j = 1; j <= 20; j++)
            {
                s = System.Convert.ToString(j);
                linei = System.Convert.ToDouble(gstInput["HST1_" + s]) - System.Convert.ToDouble(gstInput["HST2_" + s]);
                gstInput["HST3_" + s] = linei;
                sumi = sumi + linei;
            }
            //calculate line E in HST form
            gstInput.HSTE = sumi;
            //calculate line conversion table line E
            gstInput.CCA_E = gstInput.HSTD1 - gstInput.HSTD2;

            // Calculation for HST part 2
            sumi = 0;
            // The same pattern runs on the 12% row, but its total goes back into gstInput.HSTB and
            // not into the HST row itself.
            for (int j = 1; j <= 20; j++)
            {
                s = System.Convert.ToString(j);
                linei = System.Convert.ToDouble(hstInputA["HST1_" + s]) - System.Convert.ToDouble(hstInputA["HST2_" + s]);
                hstInputA["HST3_" + s] = linei;
                sumi = sumi + linei;
            }
            //calculate line B in HST=12% form
            gstInput.HSTB = sumi;
            //calculate line conversion table line B
            gstInput.CCA_B = Sub(hstInputA.CCA_1, hstInputA.CCA_2);

            // Calculation for HST part 3
            sumi = 0;
            for (int j = 1; j <= 20; j++)
            {
                s = System.Convert.ToString(j);
                linei = System.Convert.ToDouble(hstInputB["HST1_" + s]) - System.Convert.ToDouble(hstInputB["HST2_" + s]);
                hstInputB["HST3_" + s] = linei;
                sumi = sumi + linei;
            }
            //calculate line C in HST=13% form
            gstInput.HSTC = sumi;
            //calculate line conversion table line C
            gstInput.CCA_C = Sub(hstInputB.CCA_1, hstInputB.CCA_2);

            // Calculation for HST part 4
            sumi = 0;
            for (int j = 1; j <= 20; j++)
            {
                s = System.Convert.ToString(j);
                linei = System.Convert.ToDouble(hstInputC["HST1_" + s]) - System.Convert.ToDouble(hstInputC["HST2_" + s]);
                hstInputC["HST3_" + s] = linei;
                sumi = sumi + linei;
            }
            //calculate line D in HST=14% form
            gstInput.HSTD = sumi;
            //calculate line conversion table line D
            gstInput.CCA_D = Sub(hstInputC.CCA_1, hstInputC.CCA_2);

            gstInput.Line3 = gstInput.Line1 + gstInput.Line2;
            // For example, a Line3 of 2100 gives a Line4 of 2100 * 5 / 105 = 100.
            gstInput.Line4 = gstInput.Line3 * 5 / 105;

            // The suffixes do not follow the letters: Line7_2 pairs with B, Line7_1 with C,
            // Line7_3 with D and the plain Line7 with E.
            gstInput.Line7_2 = gstInput.HSTB + gstInput.CCA_B;
            gstInput.Line7_1 = gstInput.HSTC + gstInput.CCA_C;
            gstInput.Line7_3 = gstInput.HSTD + gstInput.CCA_D;
            gstInput.Line7 = gstInput.HSTE + gstInput.CCA_E;
            gstInput.Line8 = gstInput.Line7 + gstInput.Line7_1 + gstInput.Line7_2 + gstInput.Line7_3;
            // Each line takes its own n/(100+n) share; for example, a Line7_2 of 1120 gives a
            // Line9 of 120.
            gstInput.Line9 = gstInput.Line7_2 * 12 / 112;
            gstInput.Line10 = gstInput.Line7_1 * 13 / 113;
            gstInput.Line11 = gstInput.Line7_3 * 14 / 114;
            gstInput.Line12 = gstInput.Line7 * 15 / 115;
            gstInput.Line13 = gstInput.Line9 + gstInput.Line10 + gstInput.Line11 + gstInput.Line12;
            // Each of A to G adds its two inputs into column 3, and L6486 totals the seven
            // results.
            gstInput.A3 = gstInput.A1 + gstInput.A2;
            gstInput.B3 = gstInput.B1 + gstInput.B2;
            gstInput.C3 = gstInput.C1 + gstInput.C2;
            gstInput.D3 = gstInput.D1 + gstInput.D2;
            gstInput.E3 = gstInput.E1 + gstInput.E2;
            gstInput.F3 = gstInput.F1 + gstInput.F2;
            gstInput.G3 = gstInput.G1 + gstInput.G2;
            gstInput.L6486 = gstInput.A3 + gstInput.B3 + gstInput.C3 + gstInput.D3 + gstInput.E3 + gstInput.F3 + gstInput.G3;
            // Each pair total is scaled by its own fixed factor through the base helper
            // DolMultiply; F12 sums the seven products and becomes Line14.
            gstInput.F5 = DolMultiply(gstInput.A3, 0.009900990099009901);
            gstInput.F6 = DolMultiply(gstInput.B3, 0.0196078431372549);
            gstInput.F7 = DolMultiply(gstInput.C3, 0.02912621359223301);
            gstInput.F8 = DolMultiply(gstInput.D3, 0.06542056074766354);
            gstInput.F9 = DolMultiply(gstInput.E3, 0.07407407407407407);
            gstInput.F10 = DolMultiply(gstInput.F3, 0.08256880733944955);
            gstInput.F11 = DolMultiply(gstInput.G3, 0.09090909090909091);
            gstInput.F12 = gstInput.F5 + gstInput.F6 + gstInput.F7 + gstInput.F8 + gstInput.F9 + gstInput.F10 + gstInput.F11;
            gstInput.Line14 = gstInput.F12;
            // Line15 is the method's final figure, and the returned string is the same for every
            // run that completes.
            gstInput.Line15 = gstInput.Line4 + gstInput.Line13 + gstInput.Line14;
            userTaxResult.Line457 = gstInput.Line15;
            return "UserTaxResult";
        }
    }
}
