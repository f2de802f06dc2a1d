/*
 * Declares shared enums, the DataInfoInterface commit/cancel contract, and the delegates and
 * interface through which wizard pages talk to their host.
 */
using AppKit;
using Foundation;

namespace ElbeNor
{
    public enum FormType
    {
        FEDERAL, PROVINCIAL, TSLIP
    }
    public enum ZenleRexTextFormaterType
    {
        INT_ONLY, AMOUNT, PC1, PC2
    }
    public interface DataInfoInterface
    {
        void Commit();
        void Cancel();
        void SetParent(NSWindow win);
    }

    /// <summary>
    /// For Process ChildController
    /// </summary>
    public delegate void ProcessEnableNext(object sender, bool enable);
    public delegate void ProcessEnableFinish(object sender, bool enable);
    public delegate void ProcessRequireRefresh(object sender);

    public delegate void ProcessReportError(object sender, ZenleRex.TaxEngine.TaxEngineSeverity sev, ZenleRex.TaxEngine.MSGID msgId);
    /// <summary>
    /// Same as ProcessReportError with an extra info string.
    /// </summary>
    public delegate void ProcessReportError1(object sender, ZenleRex.TaxEngine.TaxEngineSeverity sev, ZenleRex.TaxEngine.MSGID msgId, string info);
    /// <summary>
    /// A page signals its host through these events. Its host sets IsNewReturn and
    /// ProcessingSpouseReturn, which are write-only here, and calls Initialize, PageEnter and
    /// PageLeave.
    /// </summary>
    public interface WizardPageInterface
    {
        event ProcessEnableNext EnableNext;
        event ProcessEnableFinish EnableFinish;
        event ProcessRequireRefresh RequireRefresh;
        event ProcessReportError ReportError;
        event ProcessReportError1 ReportError1;
        string SubTitle { get;}
        bool IsNewReturn { set;}
        bool ProcessingSpouseReturn { set; }
        void Initialize();
        void PageEnter();
        void PageLeave();
    }
}
