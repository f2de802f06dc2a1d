using System;
using ZenleRex.Forms;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The slips' pages of a client copy (as 005's TSlipDefinitions): every slip of the return with a
    /// box filled is added to the print set with its filled boxes, the title before the first slip
    /// of each kind. OV adds the relevés (the slips whose key has the second group's prefix, as in
    /// EY's tree), QP the other slips.
    /// </summary>
    public partial class LY
    {
        private static string[][,] All
        {
            get { return new[] { O, P, V, Z, U, S, B, N, L, C, M, D, T, K, R, A, W, Q, OP, PP, VP, IP, ZP, UP, YP, BP, NP, EP, HP, LP, XP, GP, MP, DP, TP, KP, RP, AP, JP, FP }; }
        }

        public static void OV(global::A.S print, TaxEngineManager data) { AddPrintInfo(print, data, true); }

        public static void QP(global::A.S print, TaxEngineManager data) { AddPrintInfo(print, data, false); }

        private static void AddPrintInfo(ZenleRexDynamicFormMgr print, TaxEngineManager data, bool releves)
        {
            foreach (string[,] def in All)
            {
                if (def == null || def[0, 3].StartsWith(OJ.V(110648)) != releves)
                {
                    continue;
                }
                bool first = true;
                int rows = data.PU(def[0, 3]);
                for (int r = 0; r < rows; r++)
                {
                    TslipInfoCollection boxes = new TslipInfoCollection();
                    for (int i = 1; i < def.GetLength(0); i++)
                    {
                        string type = PrintType(def[i, 4]);
                        if (IsFilled(data.GetData(def[0, 3], def[i, 3], r), type))
                        {
                            boxes.Add(new TslipInfo(def[i, 0], def[i, 1], def[i, 2], def[0, 3], def[i, 3], type, r));
                        }
                    }
                    if (boxes.Count == 0)
                    {
                        continue;
                    }
                    print.AddTslipInfo(first ? def[0, 0] : "", first ? def[0, 1] : "", def[0, 2] + "[" + (r + 1) + "]", boxes);
                    first = false;
                }
            }
        }

        /// <summary>How a box prints: amounts ("$"), whole numbers ("i"), yes/no ("b") or text ("T").</summary>
        private static string PrintType(string kind)
        {
            if (kind == OJ.V(66911) || kind == OJ.V(112991) || kind == OJ.V(112996) || kind == OJ.V(113002))
                return "$";
            if (kind == OJ.V(112999))
                return "i";
            if (kind == OJ.V(36908))
                return "b";
            return "T";
        }

        /// <summary>A box is filled by a non-zero number, a text other than "" and "0", or a yes.</summary>
        private static bool IsFilled(object value, string type)
        {
            if (value == null || value is DBNull)
                return false;
            if (value is string)
                return type == "b" ? ((string)value).StartsWith(OJ.V(8417)) : ((string)value).Length > 0 && !value.Equals("0");
            return Convert.ToDouble(value) != 0d;
        }
    }
}
