using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// Each property fills the shared format with one of two stored values, picked by comparing
    /// YFI.B with TaxFormLanguage.English on every read, not once at load.
    /// </summary>
    public class WD
    {
        /// <summary>Определяет конструктор класса WD</summary>
        public WD() { }
        
        /// <summary>
        /// All five properties format through this string, so it may use only placeholder {0}; a
        /// higher index makes every getter throw FormatException.
        /// </summary>
        private static string pathFormat = OJ.V(690076);
        private static string dataFolderOther = OJ.V(690878);
        private static string dataFolderSelected = OJ.V(692224);
        private static string folderOther = OJ.V(693954);
        private static string folderSelected = OJ.V(698340);
        private static string ppValueOther = OJ.V(703718);
        private static string ppValueSelected = OJ.V(704902);
        private static string opValueOther = OJ.V(706080);
        private static string opValueSelected = OJ.V(709886);
        private static string executableOther = OJ.V(730818);
        private static string executableSelected = OJ.V(735272);

        public static string A
        {
            // Any YFI.B other than TaxFormLanguage.English selects the Other value.
            get { return (YFI.B == TaxFormLanguage.English ? string.Format(pathFormat, executableSelected) : string.Format(pathFormat, executableOther)); }
        }

        public static string W
        {
            get { return (YFI.B == TaxFormLanguage.English ? string.Format(pathFormat, folderSelected) : string.Format(pathFormat, folderOther)); }
        }

        public static string Q
        {
            get { return (YFI.B == TaxFormLanguage.English ? string.Format(pathFormat, dataFolderSelected) : string.Format(pathFormat, dataFolderOther)); }
        }

        public static string OP
        {
            get { return (YFI.B == TaxFormLanguage.English ? string.Format(pathFormat, opValueSelected) : string.Format(pathFormat, opValueOther)); }
        }

        public static string PP
        {
            get { return (YFI.B == TaxFormLanguage.English ? string.Format(pathFormat, ppValueSelected) : string.Format(pathFormat, ppValueOther)); }
        }
    }
}
