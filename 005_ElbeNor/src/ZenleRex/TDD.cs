/*
 * TaxPayerData bundles a user id, a SIN-level result code and a TDD data representation.
 * TaxRowType names kinds of rows, from slip types such as T4 to items such as ClientInfo and
 * LoadLogs.
 */
namespace ZenleRex
{
    public struct TaxPayerData
    {
        public string user_id;
        public SINLevelReturnType code;
        public TDD.Schema.TDDDataRep data_rep;
    }
}

namespace ZenleRex.TDD
{
    public enum TaxRowType
    {
        T4,
        T4A,
        T4E,
        T4AOAS,
        T4AP,
        T4RSP,
        T4RIF,
        T5007,
        T3,
        T5,
        T5008,
        T1204,
        RRSP,
        RC62,
        RC210,
        RRSPInfo,
        HBPInfo,
        LLPInfo,
        Instalment,
        HasEmail,
        HasDD,
        Tuition,
        ClientInfo,
        CapitalGainDeductions,
        CapitalGainLosses,
        NonCapitalLosses,
        PRPP,
        RENT_ASSIST,
        LoadLogs
    }
}
