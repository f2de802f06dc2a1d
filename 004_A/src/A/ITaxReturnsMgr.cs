using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>What the return-opening code asks of the main window (005's ITaxReturnsMgr).</summary>
    public interface ITaxReturnsMgr
    {
        MS TaxFileExplorer { get; }
        bool Enterprise { get; }
        bool DBServicesEnabled { get; }
        void SetCursor(bool busy);
        void ReportError(string message, string alternateMessage, TaxEngineSeverity severity);
        bool ShowMessage(string message, string title);
        string GetPassword(string message, string backupFile, out int choice);
        void CreateReturnUI();
        void SetTitle(string title);
        void ReturnLoaded(bool isNewReturn);
        void ReturnSelected(int sin, TaxProcessor page);
        void InitT183();
    }

    /// <summary>The main window as the forms' links see it (005's IFormLinkDriver).</summary>
    public interface IFormLinkDriver
    {
    }
}
