namespace ZenleRex.TaxEngine
{
    public class TmpQuebecTaxProcessor : QuebecTaxProcessor
    {
        /// <summary>
        /// Passes currentEngineMgr on to the QuebecTaxProcessor base with row number 0 and newDb false.
        /// </summary>
        public TmpQuebecTaxProcessor(TaxEngineManager currentEngineMgr)
            : base(currentEngineMgr, 0, false)
        {
        }

        /// <summary>
        /// Empty override, so a state change has no effect here.
        /// </summary>
        protected override void ProcessIncome(bool processAll)
        {
        }
    }
}
