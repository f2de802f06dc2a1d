using static ZenleRex.TaxEngine.TaxDataRep;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Computes the federal alternative minimum tax (T691) and the minimum tax carryover. L95 is
    /// the amount by which the minimum tax exceeds the regular tax; while it is non-zero the
    /// net federal tax (line 417), the Quebec abatement (L102) and the provincial additional
    /// tax (L108 - L111, L117) come from this form.
    /// </summary>
    public class TaxFormT691Processor : TaxFormProcessor
    {
        public TaxFormT691Processor(TaxEngineManager currentEngineMgr) : base(currentEngineMgr)
        {
        }

        public override string ProcessForm()
        {
            T691Row row = engMgr.DataCache.T691.Rows[rowId] as T691Row;
            if (row == null)
            {
                return "UserIncome";
            }

            // Part 9: unapplied net capital losses converted from their inclusion rate to the
            // 80% rate of minimum tax (1/2 -> x1.6, 2/3 -> x1.2, 3/4 -> x16/15). The 2000 losses
            // are taken at 2/3, the rate that applied for most of that year.
            row.L125 = DolMultiply(Sub(userIncome.Line127, row.L21), 1.6);
            row.L133 = DolMultiply(row.L133_1, 1.6);
            row.L134 = DolMultiply(row.L134_1, 1.2);
            row.L135 = DolMultiply(row.L135_1, 16.0 / 15.0);
            row.L136 = DolMultiply(row.L136_1, 1.2);
            row.L137 = DolMultiply(row.L137_1, 1.6);
            row.L138 = row.L133 + row.L134 + row.L135 + row.L136 + row.L137;
            row.L139 = row.L138 < row.L125 ? row.L138 : row.L125;
            // Only the part beyond what line 253 already deducted lowers adjusted taxable income.
            row.L140 = Sub(row.L139, userTaxableIncome.Line253);

            // Part 1: adjusted taxable income. L4, L7, L11 and L16 are entered; the capital gains
            // and security options deductions are brought up to 80% by adding 3/5 of them. L40,
            // the total added to taxable income, stays 0 on a return without these items.
            row.L1 = userTaxableIncome.Line260;
            row.L17 = row.L4 + row.L7 + row.L11 + row.L16;
            row.L19 = userIncome.Line127;
            row.L22 = DolMultiply(Sub(row.L19, row.L21), 0.6);
            // Line 249 holds the L30 gifts of securities, which are not added back.
            row.L29 = userTaxableIncome.Line249;
            row.L31 = Sub(row.L29, row.L30);
            row.L32 = DolMultiply(row.L31, 0.6);
            row.L40 = row.L17 + row.L22 + row.L32;
            // Dividend gross-up: 17/117 of non-eligible (line 180) and 38/138 of eligible dividends.
            row.L45 = DolMultiply(userIncome.Line180, 0.145299) + DolMultiply(Sub(userIncome.Line120, userIncome.Line180), 0.275362);
            row.L46 = DolMultiply(userNetIncome.Line217, 0.6);
            row.L47 = row.L140;
            row.L48 = row.L45 + row.L46 + row.L47;
            row.L49 = Sub(row.L1 + row.L40, row.L48);
            row.L50 = 40000.0;
            row.L51 = Sub(row.L49, row.L50);
            row.L53 = DolMultiply(row.L51, 0.15);
            // Basic minimum tax credit: line 350 without the pension amount and the amounts
            // transferred (lines 314, 318, 324 and 326).
            row.L54 = userFederalTax.Line350;
            row.L55 = userFederalTax.Line314 + userFederalTax.Line318 + userFederalTax.Line324 + userFederalTax.Line326;
            row.L57 = DolMultiply(row.L55, 0.15);
            row.L58 = Sub(row.L54, row.L57);
            // Minimum amount. AMT does not apply to the year of death.
            row.L59 = engMgr.IsDeceased ? 0.0 : Sub(row.L53, row.L58);

            // Part 2 and 3: basic federal tax before the minimum tax carryover, and the regular
            // net federal tax computed the way line 417 is. The credits of line 416 are summed
            // with the regular investment tax credit (T2038 L_E), since line 412 holds the
            // smaller one allowed under AMT once L95 is set.
            row.L64 = Sub(userNetFederalTax.Line424_1, userNetFederalTax.Line350 + userNetFederalTax.Line425);
            row.L70 = Sub(Sub(row.L64, userNetFederalTax.Line405), userNetFederalTax.Line410 + GetValue(engMgr.DataCache.T2038, "L_E")
                    + userNetFederalTax.Line419 + userNetFederalTax.Line414 + userNetFederalTax.Line406_1);
            if (Nzero(userNetFederalTax.Line424))
                row.L70 = GetValue(engMgr.DataCache.T1206, "Line18");

            // Part 4: special foreign tax credit, the greater of the regular foreign tax credit and
            // the lesser of the foreign taxes paid and 15% of the net foreign income.
            row.L85 = GetValue(engMgr.DataCache.T2209, "Line2_1") + GetValue(engMgr.DataCache.T2209, "Line5_1");
            row.L86 = DolMultiply(row.L85, 0.15);
            row.L87 = userNetFederalTax.Line431 < row.L86 ? userNetFederalTax.Line431 : row.L86;
            row.L88 = row.L87 > userNetFederalTax.Line405 ? row.L87 : userNetFederalTax.Line405;

            // Part 5: net minimum tax payable against the regular net federal tax.
            row.L91 = Sub(row.L59, row.L88);
            row.L92 = row.L70;
            row.L95 = Sub(row.L91, row.L92);

            if (Nzero(row.L95))
            {
                // Part 6: federal tax under AMT, split income tax (T1206) kept apart.
                row.L97 = GetValue(engMgr.DataCache.T1206, "Line12");
                row.L98 = Sub(row.L64, row.L97);
                row.L100 = row.L98 > row.L59 ? row.L98 : row.L59;
                row.L102 = row.L100 + row.L97;
                row.L106 = GetValue(engMgr.DataCache.T1206, "Line14");
                row.L107 = row.L91 > row.L106 ? row.L91 : row.L106;
                userNetFederalTax.Line417 = row.L107;
                // Part 7: the excess of the federal tax under AMT over the basic federal tax, on
                // which the provinces compute their additional tax for minimum tax purposes.
                row.L108 = row.L102;
                row.L111 = row.L64;
                row.L117 = Sub(row.L108, row.L111);
                row.L120 = row.L122 = row.L124 = 0;
            }
            else
            {
                row.L97 = row.L98 = row.L100 = row.L102 = row.L106 = row.L107 = 0;
                row.L108 = row.L111 = row.L117 = 0;
                // Part 8: the carryover of minimum tax paid in the 7 previous years (L123) may
                // bring the tax down to the minimum amount, and no lower.
                row.L120 = Sub(row.L64, row.L88);
                row.L122 = Sub(row.L120, row.L59);
                row.L124 = row.L123 < row.L122 ? row.L123 : row.L122;
            }

            return "T691";
        }
    }
}
