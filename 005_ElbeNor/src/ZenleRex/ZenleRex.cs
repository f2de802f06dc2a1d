/*
 * Declares result enums and three callback interfaces. IFormLinkDriver lets form code ask the user
 * interface to navigate, show dialogs and pick values. ITaxExplorer manages the list of loaded
 * returns, and ITaxReturnsMgr exposes that explorer along with cursor, message and password hooks.
 */
using System;
using System.Linq;

namespace ZenleRex
{
    public enum ListSelectionType {TPS, NAICS}
    public enum ReturnType
    {
        REQUEST_ACCEPTED,
        NOT_READY,
        FOUND,
        INVALID_REQUEST,
        INVALID_SP_ID,
        INVALID_TAX_YEAR,
        INVALID_TOKEN,
        INVALID_SIN,
        SERVICE_UNAVAILABLE,
        SYSTEM_BUSY,
        SYSTEM_ERROR,
        UNEXPECTED_ERROR
    };
    /// <summary>
    /// Has the same four member names, in the same order, as the generated ResultCode enum in
    /// ZenleRex.TDD_SOAP, so the two share underlying values.
    /// </summary>
    public enum SINLevelReturnType
    {
        FOUND, FOUND_INCOMPLETE, NO_DATA, ERROR
    };
    public interface IFormLinkDriver
    {
        void SetCursor(bool busy);
        void gotoTSlip(int indx);
        void gotoRL(int indx);
        void T1Page(int index);
        bool ConfirmCopy(string from);
        bool ConfirmClear(string from);
        void ShowFS12Att();
        void ShowPS12Att();
        void ShowFS3Att();
        void ShowDetailedAmount(string table,string msgE,string msgF);
        void StartWizard();
        void ShowT1Line104();
        void ShowTslipForm(string form);
        void ShowT1Line130();
        void ShowT1Line115();
        void AddTaxForm(string toForm);
        void ShowT1Line6802();
        /// <summary>
        /// Returns a DateTime and also sets isClear through its out parameter, so callers read
        /// both.
        /// </summary>
        DateTime PickDate(DateTime maxDate, DateTime dateVal, out bool isClear);
        void ShowT1Line207();
        void ShowT1Line256();
        void ShowMedicaExp();
        void ShowRRSP();
        void ShowDEPS();
        void ShowMovingExpenses();
        void ShowFT777();
        void ShowFT776();
        void ShowTP128();
        void ShowFT2042();
        void ShowFT2124(int type);
        int PickDependantId();
        void ShowDonations();
        void ListSelection(ListSelectionType type, String tab, String col, int row);
        void MaritalStatusChange();
        void ShowError(string error);
        /// <summary>
        /// Overload that takes English and French text plus a severity, unlike the single-string
        /// form above.
        /// </summary>
        void ShowError(string enMsg, string frMsg, ZenleRex.TaxEngine.TaxEngineSeverity sev);
        void ShowNLInsert();
        void ShowLogging();
        void ShowMBL6130();
        void ShowTP1Line128();
        void FileT1013();
        void FileT1135();

        void ShowOntarioONBENHelp();
        void ShowCPT30();

        void HandleTSLIPButton(object sender);
        void ShowHelpMessage(string title, string msg);
        void ShowPensionOptimizer(bool isT10132);
        void ShowLRCodes();
        void PrintForm(string tab, string col);
        void ShowT1135_AT(string colName);
        void ShowHTTPpage(string url);
    }

    public interface ITaxExplorer
    {
        /// <summary>
        /// SINs are passed as int here, while TaxPayerData carries a string user_id.
        /// </summary>
        bool SinExists(int sin);
        void AddReturn(string name, int sin, ZenleRex.TaxEngine.TaxProcessor processor);
        void LinkReturn(string retname, string name, int sin, ZenleRex.TaxEngine.TaxProcessor processor);
        int ReturnsCount { get; }
        void Select(int index);
    }
    public interface ITaxReturnsMgr
    {
        /// <summary>
        /// Gives access to the explorer that holds the returns, alongside the Enterprise and
        /// DBServicesEnabled flags.
        /// </summary>
        ITaxExplorer TaxFileExplorer{get;}
        bool Enterprise { get; }
        bool DBServicesEnabled { get; }
        void SetCursor(bool busy);
        void ReportError(string msgE, string msgF, ZenleRex.TaxEngine.TaxEngineSeverity sev);
        bool ShowMessage(string title, string message);
        /// <summary>
        /// Returns the entered password and passes a status code back through ret.
        /// </summary>
        string GetPassword(string errMsg, string backupLink,out int ret);
        void CreateReturnUI();
        void SetTitle(string title);
        void ReturnLoaded(bool isNewRet);
        void ReturnSelected(int sin, ZenleRex.TaxEngine.TaxProcessor proc);
        void InitT183();
    }
}
