using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// Requests about the returns of a client database: open one (O), start a new one (V), close
    /// one (P, by SIN). The main window handles them.
    /// </summary>
    public static class YH
    {
        public delegate void Open(DbDriverInterface database, UserId taxpayer);
        public delegate void Start(DbDriverInterface database);
        public delegate void Close(DbDriverInterface database, int sin);

        public static event Open O;
        public static event Start V;
        public static event Close P;

        internal static void OV(DbDriverInterface database, UserId taxpayer) { O?.Invoke(database, taxpayer); }
        internal static void NV(DbDriverInterface database) { V?.Invoke(database); }
        internal static void PV(DbDriverInterface database, int sin) { P?.Invoke(database, sin); }
    }

    /// <summary>Kinds of message the main window shows: P in the short dialog, the others in the long one.</summary>
    public enum LS { O, P }
}
