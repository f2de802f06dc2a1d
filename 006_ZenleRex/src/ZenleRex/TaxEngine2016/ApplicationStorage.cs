using System;
using System.Globalization;
using System.IO;
using System.Xml;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Settings kept for the user between runs, as name/value properties in an XML file in the
    /// user's application-data folder, plus the folders the program reads from and saves to.
    /// </summary>
    public static class ApplicationStorage
    {
        private static XmlDocument _settings;

        private static string SettingsFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZenleRex", "Settings" + TaxEngineManager.TAX_YEARST + ".xml");
            }
        }

        private static XmlDocument Settings
        {
            get
            {
                if (_settings == null)
                {
                    _settings = new XmlDocument();
                    if (File.Exists(SettingsFile))
                        _settings.Load(SettingsFile);
                    else
                        _settings.AppendChild(_settings.CreateElement("Settings"));
                }
                return _settings;
            }
        }

        private static XmlElement Find(string name)
        {
            foreach (XmlElement e in Settings.DocumentElement.ChildNodes)
                if (e.GetAttribute("name") == name)
                    return e;
            return null;
        }

        /// <summary>
        /// The stored value, or null when the property was never set.
        /// </summary>
        public static string GetProperty(string name)
        {
            XmlElement e = Find(name);
            return e == null ? null : e.InnerText;
        }

        public static void SetProperty(string name, string value)
        {
            XmlElement e = Find(name);
            if (e == null)
            {
                e = (XmlElement)Settings.DocumentElement.AppendChild(Settings.CreateElement("Property"));
                e.SetAttribute("name", name);
            }
            e.InnerText = value ?? "";
            Directory.CreateDirectory(Path.GetDirectoryName(SettingsFile));
            Settings.Save(SettingsFile);
        }

        /// <summary>
        /// The folder the program runs from, ending with a directory separator; Support/ lies below it.
        /// </summary>
        public static string InstallDir
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar; }
        }

        private static string Folder(string name, string defaultDir)
        {
            string dir = GetProperty(name);
            if (string.IsNullOrEmpty(dir))
                dir = defaultDir;
            return dir.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// Where tax files are saved, ending with a directory separator; the user's documents
        /// folder until a folder is set.
        /// </summary>
        public static string TaxFileSaveDir
        {
            get { return Folder("TaxFileSaveDir", Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments)); }
            set { SetProperty("TaxFileSaveDir", value); }
        }

        /// <summary>
        /// Where NETFILE files and the transmission log are written, ending with a directory separator.
        /// </summary>
        public static string NetFileSaveDir
        {
            get { return Folder("NetFileSaveDir", TaxFileSaveDir); }
            set { SetProperty("NetFileSaveDir", value); }
        }

        /// <summary>
        /// The language of the forms and messages: the stored choice, else the user's culture.
        /// Setting it also switches the message catalogue.
        /// </summary>
        public static TaxFormLanguage Language
        {
            get
            {
                string lg = GetProperty("Language");
                if (string.IsNullOrEmpty(lg))
                    return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "fr" ? TaxFormLanguage.French : TaxFormLanguage.English;
                return lg == "F" ? TaxFormLanguage.French : TaxFormLanguage.English;
            }
            set
            {
                SetProperty("Language", value == TaxFormLanguage.French ? "F" : "E");
                TaxEngineNLS.IsFrensh = value == TaxFormLanguage.French;
            }
        }

        /// <summary>
        /// True only in a build made for CRA testing; this build is not one.
        /// </summary>
        public static bool IsForCRAEnabled
        {
            get { return false; }
        }

        /// <summary>
        /// The id of this computer that a new tax file records in its description.
        /// </summary>
        public static string GetCurrentHardwareId()
        {
            return Environment.MachineName;
        }
    }
}
