namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Severity of a reported message. Callers spell the members several ways; each spelling is an
    /// alias of the same value.
    /// </summary>
    public enum TaxEngineSeverity
    {
        Information = 0, Info = Information, INFO = Information,
        Warning = 1, WARNING = Warning,
        Error = 2, ERROR = Error
    }

    /// <summary>
    /// Language of the forms and messages, and of a form component (Both and its aliases draw in
    /// every language).
    /// </summary>
    public enum TaxFormLanguage
    {
        English = 0, ENGLISH = English, EN = English, en = English, eEnglish = English, eng = English, en_CA = English,
        French = 1, FRENCH = French, FR = French, eFrench = French, FR_CA = French, Français = French,
        Both = 2, ubth = Both, Independent = Both, Bilingual = Both, none = Both
    }

    /// <summary>
    /// The product edition. Its number is written as the last character of a tax file's product
    /// type (SQLiteDbDriver.CreateNewDb) and checked by SchemaVersion.VersionCheck, so each value
    /// is a single digit.
    /// </summary>
    public enum ProductVersionType
    {
        NORMAL = 0, PERSONAL = NORMAL, Standard = NORMAL, Any = NORMAL, Studio = NORMAL, Tax = NORMAL, None = NORMAL,
        EFILE = 1, Diy = EFILE, CA = EFILE,
        EFILE_PLUS = 2,
        ENTERPRISE_BACKUP = 3, BackupBew = ENTERPRISE_BACKUP,
        EnterprisePre2012 = 4,
        Free = 5, FreeZenleRex = Free,
        Guest = 6
    }

    /// <summary>
    /// A return's state in a batch check before filing: OK not checked yet; DA errors found, CL questions
    /// to answer, EN warnings only, CA ready to file.
    /// </summary>
    public enum ReturnStatus
    {
        OK, DA, CL, EN, CA
    }

    /// <summary>
    /// Type codes of a name/value row (DataBaseAccess reads them back: 1 int, 2 double, 3 string).
    /// </summary>
    public enum DataRowType
    {
        INTEGER = 1,
        DOUBLE = 2,
        STRING = 3
    }

    /// <summary>
    /// One entry of the message catalogue kept by TaxEngineNLS.
    /// </summary>
    public class MessageCatalogDef
    {
        public MSGID id;
        public string message_en;
        public string message_fr;
        public string helpLink_en = "";
        public string helpLink_fr = "";

        public MessageCatalogDef(MSGID id, string en_msg, string fr_msg)
        {
            this.id = id;
            message_en = en_msg;
            message_fr = fr_msg;
        }

        public MessageCatalogDef(MSGID id, string en_msg, string fr_msg, string link_en, string link_fr)
            : this(id, en_msg, fr_msg)
        {
            helpLink_en = link_en;
            helpLink_fr = link_fr;
        }
    }

    /// <summary>
    /// Receives one step at a time while a NETFILE file is generated.
    /// </summary>
    public interface NetfileProgress
    {
        void NewStep();
    }
}
