using System;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>The program's e-file state: the preparer's settings, the product, and the batch in progress.</summary>
    public static partial class YFI
    {
        /// <summary>The preparer's e-file settings (W the discounter number, Q and OP the default city and province).</summary>
        public static TaxApplication.EfileSettingsType S { get { return TaxApplication.EfileSettings; } }

        /// <summary>The product edition; anything but RJI.None is a preparer's edition.</summary>
        public static RJI GP { get { return TaxApplication.ProductVersion; } }

        /// <summary>True on a system older than Windows 7, which has no TLS 1.2: the online services then use TLS and some are refused.</summary>
        public static bool DP()
        {
            return Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version < new Version(6, 1);
        }

        /// <summary>Returns made in the current batch.</summary>
        public static int JP { get; set; }

        /// <summary>Set while a batch of returns is checked or written.</summary>
        public static bool R { get; set; }

        /// <summary>Set while the batch worker runs.</summary>
        public static bool UP { get; set; }

        public static int TP { get; set; }
        public static string KP { get; set; }
        public static string AP { get; set; } = "";
        public static string EP { get; set; } = "";
        public static int RP { get; set; }
        public static string HP { get; set; } = "";
        public static string YP { get; set; } = "";
        public static string LP { get; set; } = "";
    }
}
