using System;

namespace ZenleRex.TaxEngine
{
    public partial class QuebecTaxProcessor : ProvincialTaxProcessor
    {
        /// <summary>
        /// TP-1029.RV-V (RénoVert) is kept in the TP1029_LR tables: form 1 at row 0, form 2 at row 10.
        /// </summary>
        public bool RequireTP1029_RV(int id)
        {
            return RequireTP1029_LR(id);
        }

        public bool RequireTP1029_RV1(int id)
        {
            return RequireTP1029_LR1(id);
        }

        // TP-1029.AE-V and TP-1029.RE-V cover work done under agreements made after March 31, 2017:
        // no 2016 return claims them, and the return holds no data for them.
        public bool RequireTP1029_AE(int id)
        {
            return false;
        }

        public bool RequireTP1029_AE1(int id)
        {
            return false;
        }

        public bool RequireTP1029_RE(int id)
        {
            return false;
        }

        public bool RequireTP1029_RE1(int id)
        {
            return false;
        }

        public bool RequireTP1029_TM
        {
            get
            {
                TaxQCDataRep.TP1029_TMRow TP1029_TM = _qcDataRep.TP1029_TM.Rows[0] as TaxQCDataRep.TP1029_TMRow;
                return Nzero(TP1029_TM.Line46);
            }
        }

        /// <summary>
        /// TP-274-V goes with the disposition of a principal residence (Schedule 3 proceeds) or the
        /// first T2091 designation.
        /// </summary>
        public bool RequireTP274
        {
            get
            {
                return Nzero(GetValue("UserSchedule3", "Line182")) || Nzero(GetValue("T2091", "L9954", 0));
            }
        }

        public bool RequireTP726_7
        {
            get
            {
                TaxQCDataRep.TP726_7Row TP726_7 = _qcDataRep.TP726_7.Rows[0] as TaxQCDataRep.TP726_7Row;
                return Nzero(TP726_7.Line43);
            }
        }

        /// <summary>
        /// TP-59-V for one employment (row index). Supplies, assistant, office rent, motor vehicle
        /// interest and CCA and the work space in the home (lines 9 to 13) are never limited. An
        /// employee who earns commissions (line 1) may add the other expenses (lines 2 to 5) to the
        /// travel and motor vehicle expenses (lines 6 to 8) up to the commissions, when that gives
        /// more than the travel and motor vehicle expenses alone; a salaried employee deducts the
        /// latter only. The deduction (line 16) goes to line 207 as point 5 (commissions) or point 7.
        /// </summary>
        private void ProcessTP59(int index)
        {
            if (_qcDataRep.TP59.Rows.Count <= index)
                return;
            TaxQCDataRep.TP59Row TP59 = _qcDataRep.TP59.Rows[index] as TaxQCDataRep.TP59Row;
            TaxQCDataRep.TP_D207Row TP_D_01 = _qcDataRep.TP_D207.Rows[0] as TaxQCDataRep.TP_D207Row;

            // Motor vehicle: the employment share by kilometres (line 17 over line 18), in percent.
            TP59.Line19 = 0;
            if (TP59.Line18 > 0)
            {
                TP59.Line19 = Math.Round(Math.Min(TP59.Line17 / TP59.Line18, 1.0) * 100, 2, MidpointRounding.AwayFromZero);
            }
            TP59.Line21 = DolMultiplyQC(TP59.Line20, TP59.Line19 / 100);
            TP59.Line24 = DolMultiplyQC(TP59.Line22 + TP59.Line23, TP59.Line19 / 100);
            TP59.Line8 = TP59.Line21;
            TP59.Line12 = TP59.Line24;

            // Meals, beverages and entertainment count at 50%.
            TP59.Line4_1 = DolMultiplyQC(TP59.Line4, 0.5);
            double travel = TP59.Line6 + TP59.Line7 + TP59.Line8;
            TP59.Line15 = travel;
            if (Nzero(TP59.Line1))
            {
                double other = Math.Min(travel + TP59.Line2 + TP59.Line3 + TP59.Line4_1 + TP59.Line5, TP59.Line1);
                if (other > travel)
                    TP59.Line15 = other;
            }

            // Work space in the home, with last year's carry-forward (line 26), is limited to the
            // employment income left after the other expenses; the rest carries forward (line 30).
            TP59.Line27 = TP59.Line25 + TP59.Line26;
            TP59.Line28 = Sub(TP_D.Line101, TP59.Line9 + TP59.Line10 + TP59.Line11 + TP59.Line12 + TP59.Line15);
            TP59.Line29 = Math.Min(TP59.Line27, TP59.Line28);
            TP59.Line30 = Sub(TP59.Line27, TP59.Line28);
            TP59.Line13 = TP59.Line29;

            TP59.Line14 = TP59.Line9 + TP59.Line10 + TP59.Line11 + TP59.Line12 + TP59.Line13;
            TP59.Line16 = TP59.Line14 + TP59.Line15;
            if (Nzero(TP59.Line1))
                TP_D_01.Line5 += TP59.Line16;
            else
                TP_D_01.Line7 += TP59.Line16;
        }

        /// <summary>
        /// TP-64.3-V of the same employment: the employer's address with its postal code, as one
        /// line of at most 68 characters.
        /// </summary>
        private void Process64_3(int index)
        {
            if (_qcDataRep.TP64_3.Rows.Count <= index)
                return;
            TaxQCDataRep.TP64_3Row row = _qcDataRep.TP64_3.Rows[index] as TaxQCDataRep.TP64_3Row;
            if (!row.IsEmpANull())
            {
                string address = row.EmpA;
                if (!row.IsPCNull())
                {
                    address = address + " " + row.PC;
                }
                row.Addr = address.Length < 69 ? address : address.Substring(0, 68);
            }
        }

        /// <summary>
        /// TP-726.7-V: the capital gains deduction is the least of the taxable capital gains on
        /// qualified property, the annual gains limit (line 23), the cumulative gains limit (line
        /// 33) and what is left of the lifetime limit (line 40). Gains on qualified farm or fishing
        /// property are deducted first, up to TP726_7Line40Max2; the rest, on shares of a small
        /// business corporation, only up to TP726_7Line40Max1. The result (line 43) is line 292.
        /// </summary>
        private void ProcessTP726_7()
        {
            TaxQCDataRep.TP726_7Row TP726_7 = _qcDataRep.TP726_7.Rows[0] as TaxQCDataRep.TP726_7Row;
            TaxQCDataRep.TP_GRow TP_G = _qcDataRep.TP_G.Rows[0] as TaxQCDataRep.TP_GRow;

            // Net capital gains on qualified property (Schedule G line 84), of which farm or
            // fishing property, and their taxable halves.
            TP726_7.Line10 = TP_G.Line84;
            TP726_7.Line11 = TP_G.GC02 + TP_G.GC04;
            TP726_7.Line12 = DolMultiplyQC(Math.Max(TP726_7.Line10, 0), 0.5);
            TP726_7.Line13 = Math.Min(DolMultiplyQC(Math.Max(TP726_7.Line11, 0), 0.5), TP726_7.Line12);

            // Annual gains limit: the taxable capital gains of the year, less the net capital
            // losses of other years and the allowable business investment losses deducted.
            TP726_7.Line20 = TP_D.Line139;
            TP726_7.Line21 = Math.Min(TP726_7.Line12, TP726_7.Line20);
            TP726_7.Line22 = TP_D.Line290 + TP_D.Line234;
            TP726_7.Line23 = Sub(TP726_7.Line21, TP726_7.Line22);

            // Cumulative gains limit: the annual gains limits since 1985 (line 30 for the years
            // before) less the deductions already claimed (line 31) and the cumulative net
            // investment loss (line 32).
            TP726_7.Line33 = Sub(TP726_7.Line30 + TP726_7.Line23, TP726_7.Line31 + TP726_7.Line32);

            TP726_7.Line40 = Sub(Nzero(TP726_7.Line13) ? TP726_7Line40Max2 : TP726_7Line40Max1, TP726_7.Line31);
            TP726_7.Line41 = Math.Min(Math.Min(TP726_7.Line13, TP726_7.Line40), Math.Min(TP726_7.Line23, TP726_7.Line33));
            TP726_7.Line42 = Math.Min(Math.Min(TP726_7.Line12 - TP726_7.Line13, Sub(TP726_7Line40Max1, TP726_7.Line31 + TP726_7.Line41)),
                Math.Min(TP726_7.Line23, TP726_7.Line33) - TP726_7.Line41);
            TP726_7.Line43 = TP726_7.Line41 + TP726_7.Line42;
            TP_D.Line292 = TP726_7.Line43;
        }
    }
}
