namespace ZenleRex.TaxEngine
{
    public partial class NetfilePrompt
    {
        /// <summary>
        /// What a yes and a no answer store in a prompt that carries a text value; null for a prompt
        /// that stores its number Val.
        /// </summary>
        public string YesVal
        {
            get { return StrVal; }
        }

        public string NoVal
        {
            get { return StrVal == null ? null : "No"; }
        }
    }
}
