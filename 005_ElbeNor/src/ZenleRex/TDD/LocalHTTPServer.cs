namespace ZenleRex.TDD
{
    public class LocalHTTPServer
    {
        /// <summary>
        /// True only in a build made for CRA testing; this build is not one.
        /// </summary>
        public static bool IsForCRAEnabled
        {
            get { return false; }
        }
    }
}
