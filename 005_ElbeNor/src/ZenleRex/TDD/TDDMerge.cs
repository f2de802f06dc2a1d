using System;
using System.Data;
using ZenleRex.TaxEngine;

namespace ZenleRex.TDD
{
    /// <summary>
    /// Adds downloaded slips to a return: each becomes a new slip of the return's table, box by box as
    /// TSlipDefinitions maps them. Other items (carry-overs, receipts, losses) are left to the user.
    /// </summary>
    public class TDDMerge
    {
        private TaxEngineManager _engine;

        public TDDMerge(TaxEngineManager engine)
        {
            _engine = engine;
        }

        private static string[,] Definition(TaxRowType type)
        {
            switch (type)
            {
            case TaxRowType.T4: return TSlipDefinitions.T4Def;
            case TaxRowType.T4A: return TSlipDefinitions.T4ADef;
            case TaxRowType.T4E: return TSlipDefinitions.T4EDef;
            case TaxRowType.T4AOAS: return TSlipDefinitions.T4AOASDef;
            case TaxRowType.T4AP: return TSlipDefinitions.T4APDef;
            case TaxRowType.T4RSP: return TSlipDefinitions.T4RSPDef;
            case TaxRowType.T4RIF: return TSlipDefinitions.T4RIFDef;
            case TaxRowType.T5007: return TSlipDefinitions.T5007Def;
            case TaxRowType.T3: return TSlipDefinitions.T3Def;
            case TaxRowType.T5: return TSlipDefinitions.T5Def;
            case TaxRowType.T5008: return TSlipDefinitions.T5008Def;
            case TaxRowType.T1204: return TSlipDefinitions.T1204Def;
            case TaxRowType.RENT_ASSIST: return TSlipDefinitions.RentAssitDef;
            case TaxRowType.PRPP: return TSlipDefinitions.PRPPDef;
            case TaxRowType.RC62: return TSlipDefinitions.RC62Def;
            }
            return null;
        }

        /// <summary>
        /// A slip can be added when the return has a table for its kind; otherwise error names it, one
        /// item a line.
        /// </summary>
        public bool CanMergeItem(TaxListItem item, out string error)
        {
            string[,] def = Definition(item.type);
            error = "";
            if (def != null && _engine.FindTable(def[0, 3]) != null)
                return true;
            error = (def == null ? item.type.ToString() : def[0, TaxApplication.taxFormLanguage == TaxFormLanguage.French ? 1 : 0]) + "\n";
            return false;
        }

        public void MergeItem(TaxListItem item)
        {
            string[,] def = Definition(item.type);
            DataRow slip = (DataRow)item.data;
            int row = _engine.NewRow(def[0, 3]);
            for (int i = 1; i < def.GetLength(0); i++)
            {
                object val = slip[def[i, 3]];
                if (!(val is DBNull))
                    _engine.SetData(def[0, 3], def[i, 3], row, val);
            }
        }
    }
}
