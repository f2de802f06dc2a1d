namespace ZenleRex.TaxEngine
{
    public abstract partial class TaxProcessor
    {
        /// <summary>
        /// True only in a build made for CRA testing; this build is not one.
        /// </summary>
        public static bool IsForCRAEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// Line 305: a parent or grandparent, who qualifies at any age.
        /// </summary>
        public static bool ValidParentF305(string rel)
        {
            switch (rel)
            {
                case "Mother":
                case "Mère":
                case "Father":
                case "Père":
                case "Grandmother":
                case "Grand-mère":
                case "Grandfather":
                case "Grand-père":
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Line 305: a relation that qualifies while under 18 or infirm, the same list EligibleDepend uses.
        /// </summary>
        public static bool ValidChildF305(string rel)
        {
            return ValidDepend18(rel);
        }
    }
}
