using System.Data;
using ZenleRex.TaxEngine;

namespace A
{
    /// <summary>
    /// The names 004_A gives the members of the engine's return object (TaxEngineManager).
    /// </summary>
    public static class TaxEngineManagerJoins
    {
        extension(TaxEngineManager)
        {
            /// <summary>The tax year as text and as a number.</summary>
            public static string V { get { return TaxEngineManager.TAX_YEARST; } }
            public static int P { get { return TaxEngineManager.TAX_YEAR; } }
        }

        extension(TaxEngineManager m)
        {
            public object JU(string table, string column) { return m.GetData(table, column); }
            public object JU(int returnId, string table, string column) { return m.GetData(returnId, table, column); }
            public void QZ(string table, string column, object value) { m.SetData(table, column, value); }
            public void QZ(string table, string column, int row, object value) { m.SetData(table, column, row, value); }
            public void QZ(int returnId, string table, string column, object value) { m.SetData(returnId, table, column, value); }
            public void QZ(int returnId, string table, string column, int row, object value) { m.SetData(returnId, table, column, row, value); }
            public double MU(string table, string column) { return m.GetValue(table, column); }
            public double MU(string table, string column, int row) { return m.GetValue(table, column, row); }
            public string RU(string table, string column) { return m.GetString(table, column); }
            public string RU(string table, string column, int row) { return m.GetString(table, column, row); }
            public int AU(string table, string column) { return m.GetNumber(table, column); }
            public int AU(int returnId, string table, string column) { return m.GetNumber(returnId, table, column); }
            public int GU(string table, string column) { return m.GetInt(table, column); }
            public double IY(string table, string column) { return m.GetMultiValue(table, column); }
            public bool FV(string table, string column) { return m.IsChecked(table, column); }
            public DataTable NZ(string table) { return m.FindTable(table); }
            public DataTableCollection SZ { get { return m.DataCache.Tables; } }

            /// <summary>The taxpayer's SIN and the return's id, its linked spouse return and the link itself.</summary>
            public int RP { get { return m.SIN; } set { m.SIN = value; } }
            public int AP { get { return m.ID; } }
            public bool WV { get { return m.IsLinkedReturns; } set { m.IsLinkedReturns = value; } }
            public int QV { get { return m.SpouseReturnId; } }
            public TaxEngineManager OI { get { return m.SpouseEngineMgr; } }
            public void PI(int spouseSin) { m.LinkReturns(spouseSin); }
            public void VI() { m.UnlinkReturns(); }
            public bool GV { get { return m.IsMaried; } }
            public string UI { get { return m.ProvSymbol; } }
            public string VV { get { return m.ReturnName; } }
            public int XV() { return m.NewSpouseReturn(); }

            public int PZ(int id) { return m.Activate(id); }
            public int OZ() { return m.NumberOfReturns(); }
            public bool IZ(int sin) { return m.SinExists(sin); }
            public int YI() { return m.UserAge(); }
            public string EI { get { return m.Password; } set { m.Password = value; } }
            public void HI(string fileName, string password) { m.ImportFromLastYear(fileName, password); }
            public string YV(string returnName) { return m.FileName(returnName); }
            public void OV(string fileName) { m.AddFileToHistory(fileName); }
            public void WI() { m.Close(); }

            /// <summary>Saving, as 005's main window does it: the tax file, save, close, save as, backup copy.</summary>
            public DbDriverInterface JP { get { return m.DBDriver; } set { m.DBDriver = value; } }
            public bool WP { get { return m.DataSaved; } }
            public void AI() { m.Save(); }
            public void TI() { m.CloseDriverDb(); }
            public void RI(DbDriverInterface file) { m.SaveAsToDb(file); }
            public void DI(DbDriverInterface file) { m.SaveCopy(file); }

            /// <summary>Recalculation, as 005 does it around a province's processor and the netfile steps.</summary>
            public bool UZ { get { return m.Loading; } set { m.Loading = value; } }
            public bool MZ { get { return m.DisableNotification; } set { m.DisableNotification = value; } }
            public void JZ(string table) { m.RefreshTable(table); }
            public void JZ(string table, string column, int row, string value) { m.RefreshTable(table, column, row, value); }
            public void FZ() { m.RefreshReturn(); }
            public void DZ() { m.SuspendProcessing(); }
            public void TZ() { m.ResumeProcessing(); }
            public void BV() { m.AddQuebecDB(); }
            public int PU(string table) { return m.RowCount(table); }
            public int GU(string table, string column, int row) { return m.GetInt(table, column, row); }
            public void BY(object sender, string form) { m.GotoForm(sender, form); }
            public NetfileEfileHandlerInterface FP { get { return m.NetfileEfileHandler; } }
            public void EY(TaxEngineSeverity severity, MSGID id) { m.ReportError(severity, id); }
            public void XY(TaxEngineSeverity severity, MSGID id, string value) { m.ReportError1(severity, id, value); }

            /// <summary>After a return is built or its province changes, as 005 does it.</summary>
            public void PV() { m.RemoveFileFromHistory(); }
            public void HY() { m.ClearProcessors(); }
            public void GI() { m.ReInitIODbFromMemory(); }
            public DataTable FU { set { m.PrintMappingTable = value; } }
        }
    }
}
