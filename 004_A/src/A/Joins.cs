// 004_A names the engine's members by other names. Here they are joined: each member stands
// for the engine's member of the same job.

using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using SeriousBit.Licensing;
using ZenleRex.TaxEngine;

namespace A
{
    public static class Joins
    {
        /// <summary>The five storage keys that hold the parts of the serial (read in a's constructor).</summary>
        private static readonly int[] SerialKeys = { 74679, 74692, 74705, 74718, 74731 };

        extension(ApplicationStorage)
        {
            public static string W(string name) { return ApplicationStorage.GetProperty(name); }
            public static string R(string name) { return ApplicationStorage.GetProperty(name); }
            public static void Q(string name, string value) { ApplicationStorage.SetProperty(name, value); }

            /// <summary>Creates the property, empty, when it does not exist yet.</summary>
            public static void KP(string name)
            {
                if (ApplicationStorage.GetProperty(name) == null)
                    ApplicationStorage.SetProperty(name, "");
            }

            /// <summary>The number of counted saves, kept between runs; 0 before the first.</summary>
            public static int RP()
            {
                int count;
                return int.TryParse(ApplicationStorage.GetProperty("SaveCount"), out count) ? count : 0;
            }

            public static void QP(int count) { ApplicationStorage.SetProperty("SaveCount", count.ToString()); }

            /// <summary>How many returns are saved in the folder: its files with the return extension.</summary>
            public static int WP(string folder)
            {
                return Directory.Exists(folder) ? Directory.GetFiles(folder, "*" + OJ.V(64199)).Length : 0;
            }

            /// <summary>True until the licence validates the stored serial: the program runs as the unregistered edition.</summary>
            public static bool OP()
            {
                string serial = "";
                foreach (int key in SerialKeys)
                    serial += ApplicationStorage.GetProperty(OJ.V(key));
                return !new SerialsManager(OJ.V(75730), serial) { PublicKey = OJ.V(75767) }.IsValid(serial);
            }

            /// <summary>The usage-count trial of the licensing library for these serials.</summary>
            public static UsageBomb PP(SerialsManager serials) { return new UsageBomb(serials); }
        }

        extension(TaxProcessor)
        {
            public static double DV { get { return TaxProcessor.OAS_MAX_BENEFIT_BOTH; } }
            public static double TV { get { return TaxProcessor.OAS_MAX_BENEFIT_ONE; } }
            public static double GV { get { return TaxProcessor.OAS_CLAWBACK_MIN; } }
            public static double MV { get { return TaxProcessor.OAS_CLAWBACK_MAX; } }
            public static bool RUP { get { return TaxProcessor.IsForCRAEnabled; } }
            public static void PHP(TaxEngineManager engine, string province) { TaxProcessor.InitReLeve1(engine, province); }
        }

        extension(TaxProcessor p)
        {
            public bool PYP { get { return p.SinChanged; } set { p.SinChanged = value; } }
            public int VYP { get { return p.OldSIN; } set { p.OldSIN = value; } }
            public bool IYP { get { return p.NewReturn; } set { p.NewReturn = value; } }
            public void JJ() { p.ClearInputFields(); }
            public void OYP() { p.Deactivate(); }
            public void TJ(bool claim) { p.ClaimCredits(claim); }
            public void DJ(bool claim) { p.ClaimProvincialCredits(claim); }
        }

        extension(TaxFormProcessor)
        {
            public static string JOP { get { return TaxFormProcessor.CurrentVersion; } }
            public static string B { get { return TaxFormProcessor.BuildDate; } }
            /// <summary>The version an update reply names when this one is to be replaced.</summary>
            public static string FOP { get { return TaxFormProcessor.CurrentVersion; } }
        }

        extension(TaxFormProcessor p)
        {
            public string VJ { get { return p.ProvSymbol; } }
            public bool RVP { get { return p.IsMaried; } }
            public System.Data.DataTable LIP() { return p.GetProvNetFileTable(); }
        }

        extension(DbDriverInterface d)
        {
            public void RP() { d.CreateNewDb(); }
            public void RP(bool backup) { d.CreateNewDb(backup); }
            public void VP() { d.Open(); }
            public void ZP() { d.Close(); }
            public List<UserId> UP(string filter) { return d.ListUsers(filter); }
            public void TP(int sin) { d.DeleteReturn(sin); }
        }

        extension(UserId u)
        {
            public int L { get { return u.SIN; } }
        }

        extension(TaxEngineNLS)
        {
            public static void Z() { TaxEngineNLS.InitAllMessages(); }
            public static string L(MSGID id) { return TaxEngineNLS.ErrorMessage(id); }
            public static string C(MSGID id, string value) { return TaxEngineNLS.ErrorMessage1(id, value); }
            public static string M(MSGID id, string value1, string value2) { return TaxEngineNLS.ErrorMessage2(id, value1, value2); }
            public static bool U { get { return TaxEngineNLS.IsFrensh; } set { TaxEngineNLS.IsFrensh = value; } }
        }
    }

    /// <summary>Kept out of Joins: there, the member OJ() would hide the class OJ that Joins reads.</summary>
    public static class NetfileJoins
    {
        extension(NetfileEfileHandlerInterface h)
        {
            public StringCollection FA(bool forQC) { return h.EligibleForNetfile(forQC); }
            public StringCollection BA(bool forQC) { return h.ValidateForNetfile(forQC); }
            public StringCollection XA() { return h.GetNetfileWarnings(); }
            public ArrayList NA() { return h.GetNetfilePrompts(); }
            public void DA() { h.ProcessNetfileOnlyLines(); }
            public void OJ() { h.PostProcessNetfile(); }
            public void BJ(string fileName, KFI progress) { h.GenNetFile(fileName, new Step(progress)); }
            public void GA(string fileName, KFI progress, bool forPrint) { h.GenQCNetFile(fileName, new Step(progress), forPrint); }
        }

        /// <summary>The engine reports each step of building a netfile; 004_A's progress takes it as YL.</summary>
        private class Step : NetfileProgress
        {
            private readonly KFI progress;
            public Step(KFI progress) { this.progress = progress; }
            public void NewStep() { progress.YL(); }
        }
    }
}
