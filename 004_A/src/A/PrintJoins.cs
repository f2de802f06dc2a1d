// The print wizard's, the PDF's and the barcode's names for the engine's members and values.

using System;
using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace A
{
    public static class PrintJoins
    {
        extension(TaxEngineManager m)
        {
            /// <summary>Bankrupt returns print no SFD barcodes (KV).</summary>
            public bool KV { get { return m.IsBankrupt; } }

            /// <summary>The tables left out while the Quebec net file was built for printing are back.</summary>
            public void PY() { m.ClearExcludeList(); }

            // VU's reads of a return's data by form and key.
            public object getKeyForm(string form, string key) { return m.GetData(form, key); }
            public string getKeyFormSchedule(string form, string key) { return m.GetString(form, key); }
            public int getNumAttachment(string form, string key) { return m.GetInt(form, key); }
            public int getLineCount(string form) { return m.RowCount(form); }
            public void showLog(TaxEngineSeverity priority, MSGID area, string message) { m.ReportError1(priority, area, message); }
        }

        /// <summary>VU's key names for the return's data.</summary>
        extension(TaxEngineManager)
        {
            public static string TAXPAYER { get { return "UserInfo"; } }
            public static string PREPARER { get { return "PREPARER"; } }
            public static string EMAIL { get { return "EMAIL"; } }
            public static string FILER_DATE { get { return "FILER_DATE"; } }
            public static string FILER_TYPE { get { return "FILER_TYPE"; } }
            public static string PREPARER_EMAIL { get { return "PREPARER_EMAIL"; } }
            public static string FORM_CA_POWER_OF_ATTORNEY { get { return "FORM_CA_POWER_OF_ATTORNEY"; } }
        }

        extension(TaxFormProcessor p)
        {
            /// <summary>The 2D barcodes: whether this return prints them, the data of the first page's, and the SFD ones.</summary>
            public bool DQ() { return p.canGenBarCode(); }
            public string FQ() { return p.GenBarCodeData(); }
            public int TQ { get { return p.SFDBarCodeCount; } }
            public string JQ(bool first) { return p.GenBarCodeDataForSFD(first); }
            /// <summary>The points to review before printing (Quebec's netfile warnings).</summary>
            public StringCollection QA { get { return p.NetfileQCWarnings; } }
        }

        extension(NetfileEfileHandlerInterface h)
        {
            /// <summary>The return may be eligible for the WITB: the print wizard asks the eligibility questions.</summary>
            public bool HA() { return h.IsEligibleForWITB(); }

            /// <summary>What is still missing or incomplete before the return can be filed.</summary>
            public StringCollection getMissingImplementation() { return h.ValidateForNetfile(false); }

            /// <summary>The engine files Canadian returns; it builds no US form 8879.</summary>
            public string makeForm8879() { throw new NotSupportedException("Form 8879"); }
        }
    }

    /// <summary>VU's two products are the two languages (PersonalTax shows the English texts).</summary>
    public static class ApplicationID
    {
        public const TaxFormLanguage PersonalTax = TaxFormLanguage.English;
        public const TaxFormLanguage BusinessTax = TaxFormLanguage.French;
    }

    /// <summary>VU logs print failures as the print wizard reports them: an error, PrintError.</summary>
    public static class LogManager
    {
        public const TaxEngineSeverity PRIORITY_HIGHEST = TaxEngineSeverity.Error;
        public const MSGID FORM_WINDOWS = MSGID.PrintError;
    }
}
