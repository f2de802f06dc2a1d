using System.Drawing;

namespace A
{
    /// <summary>
    /// Row colours of the print wizard's form lists: W for provincial forms, A for federal forms, the
    /// tints their pages have.
    /// </summary>
    public static class GQY
    {
        public static readonly Color W = XOS.ColorOf("Pink");
        public static readonly Color A = XOS.ColorOf("FedBlue");
    }
}
