namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Base of the processors that read the T5013 partnership slips (the return's TaxProcessor and T1163).
    /// </summary>
    public abstract class T5013ProcessorBase : TaxFormProcessor
    {
        /// <summary>
        /// T1163 farming income is part of the return's farming income (line 141).
        /// </summary>
        protected bool _useT1163 = true;

        protected T5013ProcessorBase(TaxEngineManager currentEngineMgr)
            : base(currentEngineMgr)
        {
        }

        /// <summary>
        /// A change on a T5013 slip: the slips feed the income lines and Schedule 4, so the
        /// income is processed again.
        /// </summary>
        protected string ProcessT5013(string colName, int row)
        {
            return "UserIncome";
        }
    }
}
