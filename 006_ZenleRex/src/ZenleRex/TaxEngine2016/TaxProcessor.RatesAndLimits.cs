/*
 * Holds the fixed amounts, caps and rates that the partial TaxProcessor class shares as static
 * fields, plus a list of slip tab names. Every field is static and none is readonly, so one
 * assignment anywhere changes the value for all instances. Several fields repeat the same figure,
 * so changing one may need matching changes to its twins.
 */
using System.Collections.Specialized;
using System.Resources;
using System.Data.SqlClient;

namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor : T5013ProcessorBase
    {
        #region Member Variables

        /// <summary>
        /// The same 73756 also sits in Line250Max and FWSLine235_16, as separate fields that are
        /// not linked.
        /// </summary>
        public static double OAS_CLAWBACK_MIN = 73756;
        public static double OAS_CLAWBACK_MAX = 119615;
        public static double OAS_MAX_BENEFIT_BOTH = 6942.36;
        public static double OAS_MAX_BENEFIT_ONE = 6942.36;

        private static double s1L300BaseAmnt = 11474;
        private static double _s1SpouseBaseAmnt = 11474;
        private static double s1Line314Max = 2000;
        private static double medicalExpMax = 2237;
        private static double familyCA = 2121;
        private static double line363Max = 1161;
        private static double line367MaxB = 2121;
        private static double line369Max = 5000;
        private static double line375Max = 391.82;
        private static double line235Max = 63500;
        private static double s11MaxTransfer = 5000;
        private static double T2204MaxLine1 = 54900;
        /// <summary>
        /// CPPContribOnSelf, 0.1065, is exactly twice CPPQCContriPer (2 × 0.05325).
        /// </summary>
        private static double CPPContribPer = 0.0495;
        private static double CPPQCContriPer = 0.05325;
        /// <summary>
        /// Each multiplier is the reciprocal of its rate: 1 / 0.0495 ≈ 20.202 and 1 / 0.05325 ≈
        /// 18.7793, so a rate changed without its multiplier no longer matches it.
        /// </summary>
        private static double CPPMultiplier = 20.202;   // Standard Deduction
        private static double CPPQCMultiplier = 18.7793;   //Quebec Deduction
        private static double CPPContribOnSelf = 0.1065;
        private static double T2204MaxLine2 = 3500;
        /// <summary>
        /// The EI caps equal this ceiling times each rate: 50800 × 0.0188 = 955.04 and 50800 ×
        /// 0.0152 = 772.16. They stay consistent only if these values change together.
        /// </summary>
        private static double T2204EIMax = 50800;
        private static double T2204EIMin = 2000;
        private static double T2204EINqcPerc = 0.0188;
        private static double T2204EINqcMax = 955.04;
        private static double T2204EIQcPerc = 0.0152;
        private static double T2204EIQcMax = 772.16;
        private static double Line250Max = 73756;
        private static double FWSLine235_16 = 73756;
        private static double FWSLine301_1 = 7125;
        private static double FWSLine301_3 = 35927;
        private static double FS5Line305_1 = 11474;
        /// <summary>
        /// FS5Line306_1 exceeds FS5Line305_1 by exactly familyCA: 13595 − 11474 = 2121.
        /// </summary>
        private static double FS5Line306_1 = 13595;
        private static double line306Max = 6788;
        private static double FS5Line315_1 = 20607;
        private static double line315MaxA = 4667;
        private static double line315MaxB = 6788;
        private static double FWSLine316_1 = 4667;
        private static double FWSLine316_3 = 2734;
        /// <summary>
        /// line316Max2 exceeds line316Max1 by 4667, the same value as FWSLine316_1 and line315MaxA.
        /// </summary>
        protected static double line316Max1 = 8001;
        protected static double line316Max2 = 12668;
        private static double FWSLine318_1 = 8001;
        private static double FWSLine452_12 = 26277;
        private static double line452_14Max = 1187;
        private static double line452_IncMax = 3465;

        private static double dividOtherEligPer = 0.105217;
        private static double dividEligPer = 0.150198;

        /// <summary>
        /// There are eleven names in a fixed order, and both the array reference and its elements
        /// can be changed at runtime.
        /// </summary>
        private static string[] tslipTabs =
            new string[]{"T4", "UserT4A", "RC62", "UserT5007", "UserT4RSP",
                         "UserT4RIF", "UserT4PS", "T4ARCA", "UserT3", "T5",
                         "T2202"};
        /// <summary>
        /// This starts as null, and nothing here fills it.
        /// </summary>
        private static System.Collections.Specialized.StringCollection tslipCol = null;

        #endregion

    }
}
