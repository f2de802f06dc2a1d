namespace A
{
    /// <summary>What the return-opening code asks of the main window (005's ITaxReturnsMgr).</summary>
    public interface XS
    {
        MS EU { get; }
        bool HU { get; }
        bool LU { get; }
        void XU(bool busy);
        void CU(string message, string alternateMessage, CVI severity);
        bool GU(string message, string title);
        string MU(string message, string backupFile, out int choice);
        void DU();
        void TU(string title);
        void KU(bool isNewReturn);
        void RU(int sin, IJ page);
        void AU();
    }

    /// <summary>The main window as the forms' links see it (005's IFormLinkDriver).</summary>
    public interface TS
    {
    }
}
