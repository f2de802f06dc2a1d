using System;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The e-file settings (AE.DV): the e-filer's number and password and the Quebec preparer number
    /// are the engine's; the addresses, folders and counts are kept in the program's settings.
    /// </summary>
    public class AE
    {
        public static readonly AE DV = new AE();

        private static string Get(string name) { return ApplicationStorage.GetProperty(name) ?? ""; }
        private static void Set(string name, string value) { ApplicationStorage.SetProperty(name, value); }

        public string Z { get { return TaxApplication.eFilerNumber; } set { TaxApplication.eFilerNumber = value; } }
        public string S { get { return TaxApplication.eFilerPassword; } set { TaxApplication.eFilerPassword = value; } }
        public string U { get { return TaxApplication.QCPreparerNumber; } set { TaxApplication.QCPreparerNumber = value; } }
        public string B { get { return Get("EfileQCPassword"); } set { Set("EfileQCPassword", value); } }
        public string VP { get { return Get("EfileFirmName"); } set { Set("EfileFirmName", value); } }
        public string NP { get; set; } = "";

        /// <summary>How many e-files have been made.</summary>
        public int D
        {
            get { int count; return int.TryParse(Get("EfileCount"), out count) ? count : 0; }
            set { Set("EfileCount", value.ToString()); }
        }

        /// <summary>The folders of a batch's file (LP) and of the netfiles (HP; empty means NetFileSaveDir).</summary>
        public string LP { get { return Get("EfileBatchDir"); } set { Set("EfileBatchDir", value); } }
        public string HP { get { return Get("EfileDir"); } set { Set("EfileDir", value); } }

        /// <summary>The services' addresses: the filing page (K), the transmission (EP) and the acknowledgements (R).</summary>
        public string K { get { return Get("EfileAddress"); } set { Set("EfileAddress", value); } }
        public string EP { get { return Get("EfileTransmitAddress"); } set { Set("EfileTransmitAddress", value); } }
        public string R { get { return Get("EfileAcknowledgementAddress"); } set { Set("EfileAcknowledgementAddress", value); } }

        /// <summary>Where acknowledgements are written unless another folder is chosen: the desktop.</summary>
        public string XP
        {
            get { string dir = Get("EfileAcknowledgementDir"); return dir.Length != 0 ? dir : Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory); }
            set { Set("EfileAcknowledgementDir", value); }
        }

        /// <summary>A backup copy after each save (UP), into GP, protected by the password BP.</summary>
        public bool UP { get { return Get("BackupOnSave") == "1"; } set { Set("BackupOnSave", value ? "1" : "0"); } }
        public string GP { get { return Get("BackupDir"); } set { Set("BackupDir", value); } }
        public string BP { get { return Get("BackupPassword"); } set { Set("BackupPassword", value); } }
    }
}
