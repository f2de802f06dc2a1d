using System.Collections;
using System.Collections.Specialized;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// What the programs call on a return's processor (TaxEngineManager.NetfileEfileHandler) to check
    /// and file it electronically.
    /// </summary>
    public interface NetfileEfileHandlerInterface
    {
        StringCollection EligibleForNetfile(bool forQC);
        StringCollection ValidateForNetfile(bool forQC);
        StringCollection GetNetfileWarnings();
        ArrayList GetNetfilePrompts();
        bool IsEligibleForWITB();
        void ProcessNetfileOnlyLines();
        void GenQCNetFile(string fileName, NetfileProgress progress, bool forPrint);
        string GenT1135XMLNetFile();
        StringCollection ValidateT1135();
        void GenNetFile(string fileName, NetfileProgress progress);
        void GenRefile(string fileName, NetfileProgress progress);
        void PostProcessNetfile();
        void SaveSnapShot(string confirmation, string fileTime);
        TaxDataRep.FilingsTabDataTable FilingsTab { get; }
        TaxDataRep.FilingsValuesDataTable FilingsValues { get; }
    }
}
