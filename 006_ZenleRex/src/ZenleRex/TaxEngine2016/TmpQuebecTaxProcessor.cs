namespace ZenleRex.TaxEngine
{
    public class TmpQuebecTaxProcessor : QuebecTaxProcessor
    {
        /// <summary>
        /// Passes P on to the QuebecTaxProcessor base with a zero setting and the flag off.
        /// </summary>
        public TmpQuebecTaxProcessor(TaxEngineManager P)
            : base(P, 0, false)
        {
        }

        /// <summary>
        /// Empty override, so a state change has no effect here.
        /// </summary>
        protected override void ProcessIncome(bool P)
        {
        }
    }
}
