// 004_A names the engine's classes and members by other names. Here they are joined: each
// name is the engine's class, and each member stands for the engine's member of the same job.
global using DFI = ZenleRex.TaxEngine.TaxEngineManager;
global using KJI = ZenleRex.TaxEngine.TaxFormLanguage;
global using CVI = ZenleRex.TaxEngine.TaxEngineSeverity;
global using GVI = ZenleRex.TaxEngine.MSGID;
global using DVI = ZenleRex.TaxEngine.TaxEngineNLS;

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

            /// <summary>True while no serial is stored: the program runs as the unregistered edition.</summary>
            public static bool OP()
            {
                foreach (int key in SerialKeys)
                    if (!string.IsNullOrEmpty(ApplicationStorage.GetProperty(OJ.V(key))))
                        return false;
                return true;
            }

            /// <summary>The usage-count trial of the licensing library for these serials.</summary>
            public static UsageBomb PP(SerialsManager serials) { return new UsageBomb(serials); }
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
}
