namespace ZenleRex
{
    /// <summary>
    /// Slip kinds. The T-slips follow the order of the slip tree, so a value is the index that
    /// gotoTSlip takes (T5006, index 12, has no page); the relevés follow.
    /// </summary>
    public enum EnumTSlip
    {
        T4, RC62, T4A, T4E, T4F, T4RSSP, T4RIF, T4PS, T4AOAS, T4AP, T4ARCA, T5, T5006, T5007, T5008, T3, T5013, T10, T2202,
        RL1, RL2, RL3, RL4, RL5, RL6, RL7, RL8, RL10, RL16, RL18, RL19, RL20, RL22, RL24, RL25, RL26, RL30, RL31
    }
}
