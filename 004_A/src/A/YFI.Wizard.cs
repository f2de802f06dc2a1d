using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    public static partial class YFI
    {
        /// <summary>The returns opened lately ("name|file"); the newest one's folder is where the wizard looks for last year's file.</summary>
        public static StringCollection YV { get { return TaxApplication.RecentReturns; } }

        /// <summary>Set when the wizard is to leave out its page KE.</summary>
        public static bool XP { get; set; }
    }
}
