using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The program's context: the engine's registry of open returns (TaxApplication), its language
    /// and its events, under the names 004_A gives them.
    /// </summary>
    public static partial class YFI
    {
        public static DFI NV { get { return TaxApplication.CurrentEngineManager; } }
        public static DFI MV(int id) { return TaxApplication.EngineForId(id); }
        public static DFI DV(int sin) { return TaxApplication.Engine(sin); }
        public static int TV(int sin) { return TaxApplication.Activate(sin); }
        public static DFI BV(bool activate) { return TaxApplication.NewReturn(activate); }
        public static void XV(int id) { TaxApplication.RemoveReturnById(id); }
        public static int RV(DJI file, CJI taxpayer) { return TaxApplication.Load(file, taxpayer); }
        public static void JV(DFI engine) { TaxApplication.InitListOfdependants(engine); }
        public static KJI B { get { return TaxApplication.taxFormLanguage; } set { TaxApplication.taxFormLanguage = value; } }
        public static StringCollection UV { get { return TaxApplication.RecentReturns; } }

        public static event TaxApplication.ProcessErrorEventHandler A
        {
            add { TaxApplication.ProcessError += value; }
            remove { TaxApplication.ProcessError -= value; }
        }

        public static event TaxApplication.ProcessChangeFormEventHandler K
        {
            add { TaxApplication.ProcessChangeForm += value; }
            remove { TaxApplication.ProcessChangeForm -= value; }
        }
    }
}
