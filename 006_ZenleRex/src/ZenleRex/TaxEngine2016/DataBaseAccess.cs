/*
 * Loads one return's tables from a database driver into an in-memory typed dataset, pushes every
 * stored value into the TaxEngineManager, mirrors later engine column changes back into the
 * dataset, and writes changed rows back through the driver. The main constructor runs in a fixed
 * order: it builds the shared static lookups, reads the UserInventory rows for the SIN, loads each
 * listed table (schema tables directly, the rest as name/value rows spread over dataset tables),
 * copies the values into the engine, then accepts all changes. Only after that does it subscribe
 * to engine change events, so its own SetData calls are not echoed back. Dataset table names map
 * to storage table names on save, and the UserInventory table records which storage tables hold
 * data; it is always written after the other tables. A SIN mismatch seen in the change handler
 * sets a flag that makes later saves return false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Collections;
using System.Collections.Specialized;
using ZenleRex.TaxEngine;

namespace ZenleRex.TaxEngine
{
    internal class DataBaseAccess
    {
        /// <summary>
        /// Chooses which driver call SaveRow makes; SaveRow can turn UPDATE into DELETE when the
        /// row has become empty.
        /// </summary>
        private enum UpdateType
        {
            INSERT = 1,
            UPDATE = 2,
            DELETE = 3
        }

        /// <summary>
        /// Several dataset tables can share one storage table, e.g. UserIncome, UserNetIncome,
        /// UserTaxableIncome and UserTaxResult all map to FedGeneral.
        /// </summary>
        static private Hashtable tableMappings = null;          //TableName -> DbTableName
        /// <summary>
        /// When several names share a storage table, the value is those names joined with ';', in
        /// Hashtable enumeration order, e.g. FedS7 maps back to UserRRSP and UserSchedule7.
        /// </summary>
        static private Hashtable tableReverseMappings = null;   //DbTableName -> List of TableName
        /// <summary>
        /// Read by SaveRow for an otherwise empty row: a non-empty row at the same index in the
        /// dependent table keeps the row from being skipped or deleted.
        /// </summary>
        static private Hashtable tableDepends = null;           //Table which depends on another to be updated

        /// <summary>
        /// Only the keys matter. InitializeEngine never adds these tables to _loadedTables.
        /// </summary>
        static private Hashtable tableNoRefreshNeeded = null;
        /// <summary>
        /// For these tables a non-empty string counts as content when InitializeEngine fills
        /// _loadedTables and when SaveRow checks a dependent row.
        /// </summary>
        static private Hashtable tableUseStrValue = null;
        /// <summary>
        /// Maps province-prefixed dataset names to the generic engine table name, so
        /// InitializeEngine can find the engine table.
        /// </summary>
        static private Hashtable provReverseSpecialTabs = null; //P428, P479 rows
        /// <summary>
        /// These tables are loaded and saved as whole typed rows through the driver's DataTable
        /// overloads instead of as name/value rows.
        /// </summary>
        static private StringCollection maintainSchemaTabs;
        /// <summary>
        /// Engine table names whose "P" is replaced by the province symbol in the change handler to
        /// find the dataset table.
        /// </summary>
        static private StringCollection provSpecialTabs;

        /// <summary>
        /// Builds every static lookup lazily on first access. The other static fields stay null
        /// until this getter has run, which is why both constructors read it before anything uses
        /// the lookups.
        /// </summary>
        static private Hashtable TableMappings
        {
            get
            {
                // Only tableMappings is tested, because every other static collection is created
                // in the same pass.
                if (tableMappings != null)
                    return tableMappings;

                tableMappings = new Hashtable();
                tableReverseMappings = new Hashtable();
                tableDepends = new Hashtable();
                maintainSchemaTabs = new System.Collections.Specialized.StringCollection();
                tableNoRefreshNeeded = new Hashtable();
                tableUseStrValue = new Hashtable();
                provSpecialTabs = new StringCollection();
                provSpecialTabs.Add("P428");
                provSpecialTabs.Add("P479");
                provReverseSpecialTabs = new Hashtable();
                provReverseSpecialTabs.Add("AB428", "P428");
                provReverseSpecialTabs.Add("BC428", "P428");
                provReverseSpecialTabs.Add("MB428", "P428");
                provReverseSpecialTabs.Add("NB428", "P428");
                provReverseSpecialTabs.Add("NL428", "P428");
                provReverseSpecialTabs.Add("NS428", "P428");
                provReverseSpecialTabs.Add("NU428", "P428");
                provReverseSpecialTabs.Add("NT428", "P428");
                provReverseSpecialTabs.Add("ON428", "P428");
                provReverseSpecialTabs.Add("PE428", "P428");
                provReverseSpecialTabs.Add("SK428", "P428");
                provReverseSpecialTabs.Add("YT428", "P428");
                provReverseSpecialTabs.Add("AB479", "P479");
                provReverseSpecialTabs.Add("BC479", "P479");
                provReverseSpecialTabs.Add("MB479", "P479");
                provReverseSpecialTabs.Add("NB479", "P479");
                provReverseSpecialTabs.Add("NL479", "P479");
                provReverseSpecialTabs.Add("NS479", "P479");
                provReverseSpecialTabs.Add("NU479", "P479");
                provReverseSpecialTabs.Add("NT479", "P479");
                provReverseSpecialTabs.Add("ON479", "P479");
                provReverseSpecialTabs.Add("PE479", "P479");
                provReverseSpecialTabs.Add("SK479", "P479");
                provReverseSpecialTabs.Add("YT479", "P479");

                tableUseStrValue.Add("FS5", null);
                
                tableNoRefreshNeeded.Add("UserInfo", null);
                tableNoRefreshNeeded.Add("UserIncome", null);
                tableNoRefreshNeeded.Add("UserNetIncome", null);
                tableNoRefreshNeeded.Add("UserTaxableIncome", null);
                tableNoRefreshNeeded.Add("UserTaxResult", null);
                tableNoRefreshNeeded.Add("UserFederalTax", null);
                tableNoRefreshNeeded.Add("UserNetFederalTax", null);
                tableNoRefreshNeeded.Add("UserFedWorkSheet", null);
                tableNoRefreshNeeded.Add("UserT3", null);
                tableNoRefreshNeeded.Add("UserT4A28", null);
                tableNoRefreshNeeded.Add("UserT4AOAS", null);
                tableNoRefreshNeeded.Add("UserT4AP", null);
                tableNoRefreshNeeded.Add("UserT4E", null);
                tableNoRefreshNeeded.Add("UserT4RIF", null);
                tableNoRefreshNeeded.Add("UserT4RSP", null);
                tableNoRefreshNeeded.Add("UserT5007", null); 
                tableNoRefreshNeeded.Add("UserT1Line130", null);
                tableNoRefreshNeeded.Add("UserT1Line115", null);
                tableNoRefreshNeeded.Add("UserT1Line104", null);
                tableNoRefreshNeeded.Add("T1032", null);
                tableNoRefreshNeeded.Add("T2042P1", null);
                tableNoRefreshNeeded.Add("T2042P2", null);
                tableNoRefreshNeeded.Add("T2042P3", null);
                tableNoRefreshNeeded.Add("T2042P4", null);
                tableNoRefreshNeeded.Add("T2124P1", null);
                tableNoRefreshNeeded.Add("T2124P2", null);
                tableNoRefreshNeeded.Add("T2124P3", null);
                tableNoRefreshNeeded.Add("T2124P4", null);
                tableNoRefreshNeeded.Add("T1163P1", null);
                tableNoRefreshNeeded.Add("T1163P2", null);
                tableNoRefreshNeeded.Add("T1163P3", null);
                tableNoRefreshNeeded.Add("T776P1", null);
                tableNoRefreshNeeded.Add("T776P2", null);

                maintainSchemaTabs.Add("UserInfo");
                maintainSchemaTabs.Add("EfileInfo");
                maintainSchemaTabs.Add("AttachS3");
                maintainSchemaTabs.Add("UserInventory");
                maintainSchemaTabs.Add("LinkedReturns");
                maintainSchemaTabs.Add("UserFedForms");
                maintainSchemaTabs.Add("UserProvForms");

                // UserFederalTax, T2124P3, T2124P4 and T776P2 share column names with tables of FedS1,
                // T2124 and T776, so each keeps a storage table of its own name.
                tableMappings.Add("UserIncome", "FedGeneral");
                tableMappings.Add("UserNetIncome", "FedGeneral");
                tableMappings.Add("UserTaxableIncome", "FedGeneral");
                tableMappings.Add("UserTaxResult", "FedGeneral");
                tableMappings.Add("UserNetFederalTax", "FedS1");
                tableMappings.Add("UserFedWorkSheet", "FedS1");
                tableMappings.Add("T1163P1", "T1163");
                tableMappings.Add("T1163P2", "T1163");
                tableMappings.Add("T1163P3", "T1163_1");
                tableMappings.Add("T1175P1", "T1175");
                tableMappings.Add("T1175P2", "T1175");
                tableMappings.Add("T2042P1", "T2042");
                tableMappings.Add("T2042P2", "T2042");
                tableMappings.Add("T2042P3", "T2042");
                tableMappings.Add("T2042P4", "T2042");
                tableMappings.Add("T2124P1", "T2124");
                tableMappings.Add("T2124P2", "T2124");
                tableMappings.Add("T2222", "T2222");
                tableMappings.Add("T2222Att", "T2222");
                tableMappings.Add("T657P1", "T657");
                tableMappings.Add("T657P2", "T657");
                tableMappings.Add("T657P3", "T657");
                tableMappings.Add("T776P1", "T776");
                tableMappings.Add("T778List", "T778");
                tableMappings.Add("TL2", "TL2");
                tableMappings.Add("TL2_1", "TL2");
                tableMappings.Add("UserCapitalGain", "FedS3");
                tableMappings.Add("UserSchedule3", "FedS3");
                tableMappings.Add("UserRRSP", "FedS7");
                tableMappings.Add("UserSchedule7", "FedS7");
                tableMappings.Add("UserSchedule11", "FedS11");
                tableMappings.Add("UserSchedule2", "FedS2");
                tableMappings.Add("UserSchedule4", "FedS4");
                tableMappings.Add("UserSchedule9", "FedS9");
                tableMappings.Add("UserT1Line130", "T1Line130");
                tableMappings.Add("UserT1Line115", "T1Line115");
                tableMappings.Add("UserT1Line104", "T1Line104");
                tableMappings.Add("UserT2204", "T2204");
                tableMappings.Add("UserT3", "T3");
                tableMappings.Add("UserT4A", "T4A");
                tableMappings.Add("UserT4A28", "T4A28");
                tableMappings.Add("UserT4AOAS", "T4AOAS");
                tableMappings.Add("UserT4AP", "T4AP");
                tableMappings.Add("UserT4E", "T4E");
                tableMappings.Add("UserT4F", "T4F");
                tableMappings.Add("UserT4PS", "T4PS");
                tableMappings.Add("UserT4RIF", "T4RIF");
                tableMappings.Add("UserT4RSP", "T4RSP");
                tableMappings.Add("UserT5007", "T5007");
                tableMappings.Add("UserT778", "T778");

                // Inverts the mapping so InitializeDb can spread a storage table's name/value rows
                // over every dataset table that maps to it.
                foreach (string key in tableMappings.Keys)
                {
                    string val = tableMappings[key] as string;
                    if (tableReverseMappings.Contains(val) == false)
                        tableReverseMappings.Add(val, key);
                    else
                    {                           //The same DbTableName for many TableNames, resulting in a list of TableName
                        // A second name for the same storage table is appended, e.g. T2222 and
                        // T2222Att give "T2222;T2222Att" in enumeration order.
                        string tables = (string)tableReverseMappings[val] + ";" + (string)key;
                        tableReverseMappings[val] = tables;
                    }
                }

                return tableMappings;
            }
        }

        /// <summary>
        /// Null for the XML-only instance. Save, SaveAs and Remove return early or do nothing in
        /// that case.
        /// </summary>
        private DbDriverInterface _dbInterface;
        private TaxEngineManager _engineMgr;
        private ZenleRexDB _zenleRexDB;
        private ZenleRexDB.UserInventoryDataTable _tableInventory;
        private TransientDb _transientDb;
        /// <summary>
        /// One more than the highest inventory Seq, e.g. Seq values 3 and 7 give 8. SaveRow takes
        /// the next number for each new inventory row.
        /// </summary>
        private int _nextRowId;
        /// <summary>
        /// SIN under which the return was last written, or -1 if never. Save compares it with _sin
        /// to decide between an incremental save and a full rewrite.
        /// </summary>
        private int _saveSin;
        private int _sin;
        /// <summary>
        /// Set when the engine's UserInfo SIN differs from _sin. Once set, Save and SaveAs return
        /// false without writing.
        /// </summary>
        private bool _criticalError;
        /// <summary>
        /// Dataset tables that held at least one non-empty value at load, each listed once.
        /// </summary>
        private StringCollection _loadedTables;
        /// <summary>
        /// Processors for every engine table and seq that received a value during InitializeEngine,
        /// without duplicates.
        /// </summary>
        private List<TaxFormProcessor> _processorsForRefresh;

        /// <summary>
        /// Loads the return for the given SIN through the driver and feeds it into the engine.
        /// AcceptChanges at the end marks every loaded row Unchanged, so NeedsSave starts false and
        /// Save writes only later edits.
        /// </summary>
        public DataBaseAccess(TaxEngineManager currentEngineMgr, DbDriverInterface dbInterface, int sin)
        {
            // Read only to build the static lookups; the result is not used.
            Hashtable x = TableMappings;

            _criticalError = false;

            _engineMgr = currentEngineMgr;
            _dbInterface = dbInterface;
            _sin = sin;
            _saveSin = sin;

            _transientDb = new TransientDb();
            _zenleRexDB = new ZenleRexDB();

            _tableInventory = _zenleRexDB.UserInventory;

            _dbInterface.Load(_tableInventory, _sin);

            _nextRowId = 0;
            // Scans inventory Seq values to find the largest one, so new inventory rows get unused
            // numbers.
            foreach (ZenleRexDB.UserInventoryRow r in _tableInventory.Rows)
            {
                int seq = (int)r["Seq"];
                if (seq > _nextRowId)
                    _nextRowId = seq;
            }
            _nextRowId++;

            LoadReturn();

            _loadedTables = new StringCollection();
            // Must exist before InitializeEngine, which adds processors to it.
            _processorsForRefresh = new List<TaxFormProcessor>();

            InitializeEngine();
            _zenleRexDB.AcceptChanges();

            // Subscribed after InitializeEngine, so the SetData calls made while loading do not
            // reach the change handler.
            _engineMgr.ProcessMemDbColumnChanged += this._engineMgr_ProcessColumnChanged;
        }

        /// <summary>
        /// Builds an empty instance with no driver and SIN -1. Its dataset is filled later by
        /// InitFromMemory, and Save or SaveAs return true without writing.
        /// </summary>
        public DataBaseAccess(TaxEngineManager currentEngineMgr)    //only for Xml save/load
        {
            _criticalError = false;
            _engineMgr = currentEngineMgr;
            _dbInterface = null;
            _sin = -1;
            _saveSin = -1;

            _transientDb = new TransientDb();
            _zenleRexDB = new ZenleRexDB();

            _tableInventory = _zenleRexDB.UserInventory;
            
            _nextRowId = 0;
            
            _engineMgr.ProcessMemDbColumnChanged += this._engineMgr_ProcessColumnChanged;
            _loadedTables = new StringCollection();

            Hashtable x = TableMappings;
        }

        /// <summary>
        /// Schema tables are loaded straight into their typed table. Other tables go into the
        /// shared NameValue scratch table, which is cleared first so rows from the previous table
        /// are not applied again, and InitializeDb then spreads them. Any exception leaves the
        /// table as far as it got, and loading goes on with the next table.
        /// </summary>
        private void LoadTable(string tablename)
        {
            try
            {
                if (maintainSchemaTabs.Contains(tablename))
                {   //dataTable like the schema
                    DataTable schemaTable = _zenleRexDB.Tables[tablename];
                    _dbInterface.Load(schemaTable, _sin);
                }
                else
                {   //dataTable like the transient one
                    TransientDb.NameValueDataTable tabNameVal = _transientDb.NameValue;
                    tabNameVal.Rows.Clear();
                    _dbInterface.Load(tablename, _sin, tabNameVal);
                    InitializeDb(tablename, tabNameVal);
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// If the inventory lists UserInfo, only the inventory's table names are loaded; these are
        /// storage names, which InitializeDb maps back to dataset tables. Otherwise every dataset
        /// table name is tried.
        /// </summary>
        private void LoadReturn()
        {
            if (_tableInventory.Select("TableName = 'UserInfo'").GetLength(0) > 0)
            {
                foreach (ZenleRexDB.UserInventoryRow r in _tableInventory.Rows)
                {
                    string tablename = r["TableName"] as string;
                    this.LoadTable(tablename);
                }
            }
            else
            {
                foreach (DataTable t in _zenleRexDB.Tables)
                    LoadTable(t.TableName);
            }
        }

        /// <summary>
        /// E.g. "T657P1;T657P2;T657P3" yields three names; a string with no ';' yields itself as
        /// the only entry.
        /// </summary>
        private StringCollection ParseNames(string names)  //Separate all tableNames of this DB table mapping
        {
            string[] tokens = names.Split(new char[] { ';' });
            StringCollection mappings = new StringCollection();

            foreach (string t in tokens)
                mappings.Add(t);

            return mappings;
        }

        /// <summary>
        /// Tries the names in order and uses the first dataset table that has the column. The row
        /// is matched by SIN, and also by Seq when the table has a Seq column. If no row matches,
        /// one is added. Returns null when no listed table has the column, and the caller then
        /// drops the value.
        /// </summary>
        private DataRow GetRow(StringCollection tabNames, int sin, int seq, string colName)  //Find the row for current sin/seq 
        {
            foreach (string tabName in tabNames)
            {
                DataTable table = _zenleRexDB.Tables[tabName];

                if ((table != null) && table.Columns.Contains(colName))
                {
                    bool useSeq = table.Columns.Contains("Seq");    //F66A_3
                    string strSel = "SIN = " + sin;

                    if (useSeq)
                        strSel += " AND Seq = " + seq;

                    DataRow[] rows = table.Select(strSel);

                    if (rows.GetLength(0) == 0) //Create a new row for current sin/seq
                    {
                        DataRow newRow = table.NewRow();

                        newRow["SIN"] = sin;

                        // A seq of -1 means the name/value row had no Seq, so the new row keeps
                        // Seq null.
                        if (useSeq && seq != -1)
                            newRow["Seq"] = seq;

                        table.Rows.Add(newRow);

                        return newRow;
                    }
                    else
                        return rows[0];
                }
            }

            return null;
        }

        /// <summary>
        /// Each name/value row writes one column: Type 1 is an int, 2 a double and 3 a string. A
        /// null value is written as 0, 0.0 or "". Rows with a null or other Type write nothing,
        /// though GetRow may already have added an empty row. The name passed in may be a storage
        /// name such as FedGeneral, which is reversed into its dataset tables first.
        /// </summary>
        private void InitializeDb(string tableName, DataTable tab)  //Transient dataBaseTable->dataBaseTable
        {
            StringCollection mappings;

            if (tableReverseMappings.Contains(tableName) == false)
            {
                mappings = new StringCollection();
                mappings.Add(tableName);
            }
            else
                mappings = ParseNames(tableReverseMappings[tableName] as string);

            foreach (TransientDb.NameValueRow nvRow in tab.Rows)
            {
                int seq = -1;

                if (nvRow.IsSeqNull() == false)
                    seq = nvRow.Seq;

                DataRow row = GetRow(mappings, nvRow.SIN, seq, nvRow.Name);

                if ((row != null) && (nvRow.IsTypeNull() == false))
                {
                    switch (nvRow.Type)
                    {
                        case 2:
                            if (nvRow.IsDblValNull() == false)
                                row[nvRow.Name] = nvRow.DblVal;
                            else
                                row[nvRow.Name] = (double)0;
                            break;
                        case 1:
                            if (nvRow.IsIntValNull() == false)
                                row[nvRow.Name] = nvRow.IntVal;
                            else
                                row[nvRow.Name] = 0;
                            break;
                        case 3:
                            if (nvRow.IsStrValNull() == false)
                                row[nvRow.Name] = nvRow.StrVal;
                            else
                                row[nvRow.Name] = "";
                            break;
                    }
                    // Marks the row Unchanged, so loaded values are not treated as edits by
                    // SaveTable.
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Copies every non-null dataset value into the engine inside one transaction, which is
        /// committed even if an exception escapes. Province tables are renamed to their engine
        /// name. Columns the engine table lacks are skipped, but only when FindTable found the
        /// table. The same pass collects processors to refresh and the tables that carry real data.
        /// </summary>
        private void InitializeEngine()
        {
            _engineMgr.StartTransaction();
            try
            {
                _loadedTables = new StringCollection();

                foreach (DataTable tab in _zenleRexDB.Tables)
                {
                    bool useSeq = tab.Columns.Contains("Seq");      //F66A_3
                    // Declared per table. It stays -1 for tables without a Seq column and is read
                    // from each row otherwise, with a null Seq giving -1.
                    int seq = -1;
                    // Starts true for no-refresh tables so they are never listed. Otherwise it
                    // turns true at the first non-empty value, so a table is added at most once.
                    bool usefulTabUsed = tableNoRefreshNeeded.Contains(tab.TableName);
                    string tableName = tab.TableName;

                    if (provReverseSpecialTabs.ContainsKey(tableName))
                        tableName = (string)provReverseSpecialTabs[tableName];

                    DataTable engineTab = _engineMgr.FindTable(tableName);

                    foreach (DataRow r in tab.Rows)
                    {
                        if (useSeq)
                            seq = r.IsNull("Seq") ? -1 : (int)r["Seq"];

                        foreach (DataColumn col in tab.Columns)
                        {
                            if (!r.IsNull(col.ColumnName))
                            {
                                if (engineTab != null && !engineTab.Columns.Contains(col.ColumnName))
                                    continue;

                                if (useSeq)
                                    _engineMgr.SetData(tableName, col.ColumnName, seq, r[col.ColumnName]);
                                else
                                    _engineMgr.SetData(tableName, col.ColumnName, r[col.ColumnName]);

                                // Looked up with the same seq, which is -1 for tables without Seq.
                                TaxFormProcessor proc = _engineMgr.GetProcessor(tableName, seq);

                                if (proc != null)
                                {
                                    bool found = false;
                                    // Compares by reference to keep each processor once in the
                                    // list.
                                    foreach (TaxFormProcessor procObj in _processorsForRefresh)
                                    {
                                        if (procObj == proc)
                                        {
                                            found = true;
                                            break;
                                        }
                                    }
                                    if (found == false)
                                        _processorsForRefresh.Add(proc);
                                }

                                // Numbers count when non-zero. Strings count only for tables in
                                // tableUseStrValue, so a text-only table elsewhere is never
                                // listed.
                                if (!usefulTabUsed
                                    && !ValueIsEmpty(r[col.ColumnName], tableUseStrValue.Contains(tab.TableName)))
                                {
                                    _loadedTables.Add(tab.TableName);
                                    usefulTabUsed = true;
                                }
                            }
                        }
                    }
                }
            }
            finally
            {
                _engineMgr.CommitTransaction();
            }
        }

        public StringCollection LoadedTables
        {
            get { return _loadedTables; }
        }

        public List<TaxFormProcessor> ProcessorToRefresh
        {
            get { return _processorsForRefresh; }
        }

        /// <summary>
        /// Setting a new SIN rewrites the SIN column of every row whose SIN is not null. The rows
        /// become Modified, so NeedsSave turns true, and the next Save sees _saveSin differ,
        /// removes the old return and rewrites everything.
        /// </summary>
        public int SIN
        {
            get
            {
                return _sin;
            }
            set
            {
                if (_sin == value)
                    return;

                _sin = value;

                foreach (DataTable tab in _zenleRexDB.Tables)
                    foreach (DataRow row in tab.Rows)
                        if (row.IsNull("SIN") == false)
                            row["SIN"] = _sin;
            }
        }

        public DbDriverInterface DbDriver
        {
            get
            {
                return _dbInterface;
            }
            set
            {
                _dbInterface = value;
            }
        }

        /// <summary>
        /// True while any row has unaccepted changes, including the SIN rewrite and rows added by
        /// the change handler.
        /// </summary>
        public bool NeedsSave
        {
            get
            {
                return _zenleRexDB.HasChanges();
            }
        }

        public void Remove(int sin)
        {
            if (_dbInterface != null)
                _dbInterface.DeleteReturn(sin);
        }

        /// <summary>
        /// Fills the empty dataset from engine tables, used for XML loading. Engine rows whose
        /// columns other than SIN are all empty are skipped, and the method always returns true.
        /// </summary>
        public bool InitFromMemory(TaxEngineManager eng)            //aka Xml loading
        {
            foreach (System.Data.DataTable tab in _zenleRexDB.Tables)
            {
                DataTable engTable = eng.FindTable(tab.TableName);

                if (engTable == null)
                {
                    /*
                    Provincial stub
                    */
                    string prov = eng.ProvSymbol;

                    // Only tables whose first two letters equal the engine's province symbol are
                    // looked up under their generic name; other provinces' tables stay empty.
                    if (tab.TableName.Substring(0, 2).Equals(prov) == false)
                        continue;    // do not want to copy a table from another province 
                                        //into the zenleRexDb

                    string engTabName = tab.TableName.Replace(prov, "P");

                    engTable = eng.FindTable(engTabName);

                    if (engTable == null)
                        continue;
                }

                foreach (DataRow engRow in engTable.Rows)
                {
                    bool empty = true;

                    for (int i = 0; i < engTable.Columns.Count; i++)
                    {
                        if (engTable.Columns[i].ColumnName.Equals("SIN") == true)
                            continue;

                        // Strings count as content here, so a row with only text is kept.
                        if (ValueIsEmpty(engRow[i], true) == false)
                        {
                            empty = false;
                            break;
                        }
                    }
                    if (empty == false)
                    {
                        DataRow row;

                        row = tab.NewRow();
                        // SIN comes from the engine, not from _sin, which is -1 for the XML
                        // instance.
                        row["SIN"] = eng.SIN;

                        for (int i = 0; i < tab.Columns.Count; i++)
                        {
                            if (tab.Columns[i].ColumnName.Equals("SIN") == true)
                                continue;

                            // Seq is copied as is. Other columns are copied only when the engine
                            // row has them and they are non-empty, so the rest stay null.
                            if (tab.Columns[i].ColumnName.Equals("Seq") == true)
                                row[i] = engRow[tab.Columns[i].ColumnName];
                            else
                                if (engRow.Table.Columns.Contains(tab.Columns[i].ColumnName))
                                    if (ValueIsEmpty(engRow[tab.Columns[i].ColumnName], true) == false)
                                        row[i] = engRow[tab.Columns[i].ColumnName];
                        }
                        tab.Rows.Add(row);
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Writes every row of every table as an INSERT, whatever its row state, under its storage
        /// name, with UserInventory last. It returns true with no driver or no changes, and false
        /// after a critical error. Exceptions from other tables propagate, while inventory row
        /// errors are swallowed. With commit false the changes stay pending, so NeedsSave remains
        /// true.
        /// </summary>
        public bool SaveAs(bool commit)
        {
            // The functions fails when a sql/* exception is thrown
            // This exception could be be database lost connection, or lack of the schema

            if (_dbInterface == null)
            {
                return (true);     //xml save return
            }

            if (!_zenleRexDB.HasChanges())
            {
                return (true);
            }

            if (_criticalError == true)
            {
                return (false);
            }

            bool tabCreated = false;

            foreach (DataTable tab in _zenleRexDB.Tables)
            {
                // Reset per dataset table, so CreateTable is tried once for each dataset table
                // even when several map to the same storage table.
                tabCreated = false;

                if (tab.TableName.Equals("UserInventory") == false)
                {
                    string tableName = tab.TableName;
                    bool useTabSchema = maintainSchemaTabs.Contains(tableName);

                    // Reading the property here builds the static lookups if nothing has yet.
                    if (TableMappings.ContainsKey(tab.TableName))
                        tableName = (string)tableMappings[tab.TableName];

                    foreach (DataRow row in tab.Rows)
                        tabCreated = SaveRow(row, tabCreated, tableName,
                            useTabSchema, UpdateType.INSERT);
                }
            }
            // Saved last because SaveRow adds inventory rows for storage tables first written in
            // the loop above.
            DataTable TabInv = _zenleRexDB.Tables["UserInventory"];

            tabCreated = false;

            foreach (DataRow row in TabInv.Rows)
            {
                try
                {
                    tabCreated = SaveRow(row, tabCreated, TabInv.TableName,
                                            true, UpdateType.INSERT);
                }
                catch (Exception)
                {
                }
            }

            if (commit)
                _zenleRexDB.AcceptChanges();

            _saveSin = _sin;

            return (true);
        }

        /// <summary>
        /// Decides what to send for one row and returns tabCreated so the caller can pass it back
        /// and avoid repeated CreateTable calls. A row is empty when every column but SIN is zero,
        /// empty or null. An empty Modified row becomes a DELETE, an empty Added row is not
        /// written, and DELETE always goes ahead. Before writing, it tries to create the storage
        /// table (errors ignored) and records the storage name in the inventory.
        /// </summary>
        private bool SaveRow(DataRow row, bool tabCreated, string tabName,
            bool useTabSchema, UpdateType updType)
        {
            DataTable table = row.Table;
            UpdateType upd = updType;
            bool rowEmpty = true;

            // Strings count as content, so a row holding only text is saved.
            for (int c = 0; c < table.Columns.Count; c++)     //Column 0 <=> SIN
            {
                if (!table.Columns[c].ColumnName.Equals("SIN")
                    && !ValueIsEmpty(row[c], true))
                {
                    rowEmpty = false;
                    break;
                }
            }

            if (rowEmpty)
            {
                /*
                L'idée est que dans la table F69_1, il suffira que 1 des colonnes soit renseignée 
                pour que la ligne sera conservée...
                */

                if (tableDepends.Contains(table.TableName))
                {
                    string depTableName = (string)tableDepends[table.TableName];

                    // The dependent row is matched by position, so both tables must keep rows in
                    // the same order.
                    int irow = table.Rows.IndexOf(row);
                    DataTable depTable = row.Table.DataSet.Tables[depTableName];
                    DataRow depRow = depTable.Rows[irow];

                    for (int c = 0; c < depTable.Columns.Count; c++)     //Column 0 <=> SIN
                    {
                        if (!depTable.Columns[c].ColumnName.Equals("SIN"))
                        {
                            if (!ValueIsEmpty(depRow[c], useTabSchema || tableUseStrValue.Contains(tabName)))
                            {
                                rowEmpty = false;
                                break;
                            }
                        }
                    }
                }

                if (rowEmpty)
                {
                    // E.g. clearing the only value in a stored row sends a DELETE, while a new row
                    // with nothing in it is not written at all.
                    if (upd == UpdateType.UPDATE)
                        upd = UpdateType.DELETE;
                    else if (updType != UpdateType.DELETE)
                        return tabCreated;
                }
            }

            if (tabCreated == false)
            {
                try
                {
                    if (useTabSchema)
                        _dbInterface.CreateTable(table);
                    else
                        _dbInterface.CreateTable(tabName);
                    tabCreated = true;
                }
                catch (Exception)
                {

                }
            }

            // The inventory records storage names, e.g. UserSchedule3 is recorded as FedS3, once
            // per name. These are the names LoadReturn loads on the next open.
            if (tabName.Equals(_tableInventory.TableName) == false
                && _tableInventory.Select("TableName = '" + tabName + "'").GetLength(0) == 0)
            {
                DataRow r = _tableInventory.NewRow();
                r["SIN"] = _sin;
                r["TableName"] = tabName;
                r["Seq"] = _nextRowId++;
                _tableInventory.Rows.Add(r);
            }

            if (useTabSchema)       //use the tab with the schema (UserInfo...)
            {
                switch (upd)
                {
                    case UpdateType.INSERT:
                        _dbInterface.InsertRow(row);
                        break;
                    case UpdateType.UPDATE:
                        _dbInterface.UpdateRow(row);
                        break;
                    case UpdateType.DELETE:
                        _dbInterface.DeleteRow(row);
                        break;
                }
            }
            else
            {
                switch (upd)
                {
                    case UpdateType.INSERT:
                        bool wasDeleted = false;
                        // When the driver reports wasDeleted, the same row is also sent as an
                        // update.
                        _dbInterface.InsertRow(tabName, row, out wasDeleted);
                        if (wasDeleted)
                            _dbInterface.UpdateRow(tabName, row);
                        break;
                    case UpdateType.UPDATE:
                        _dbInterface.UpdateRow(tabName, row);
                        break;
                    case UpdateType.DELETE:
                        _dbInterface.DeleteRow(tabName, row);
                        break;
                }
            }

            return tabCreated;
        }

        /// <summary>
        /// Writes only changed rows when the return was already saved under the same SIN. A
        /// never-saved return (_saveSin -1) goes through SaveAs with commit. After a SIN change,
        /// the old return is removed first and then everything is rewritten. Exceptions are
        /// rethrown after the finally block runs.
        /// </summary>
        public bool Save()      //No DAL (Data Access Layer) 
        {
            bool failed = false;
            try
            {
                if (_dbInterface == null)
                {
                    return (true);     //xml save return
                }

                if (!_zenleRexDB.HasChanges())
                {
                    return (true);
                }

                if (_criticalError == true)
                {
                    return (false);
                }

                if (_saveSin == -1)
                {
                    return (SaveAs(true));
                }

                if (_saveSin != _sin)
                {
                    // Deletes the return stored under the old SIN before rewriting under the new
                    // one, so both do not remain.
                    this.Remove(_saveSin);
                    return (SaveAs(true));
                }

                foreach (DataTable tab in _zenleRexDB.Tables)
                {
                    if (!tab.TableName.Equals("UserInventory"))
                        SaveTable(tab);
                }
            }
            catch (Exception)
            {
                failed = true;
                throw;
            }
            finally
            {
                // The inventory is saved even after an early return or an exception, and errors
                // from the inventory save are swallowed. _saveSin moves only when no exception
                // or critical error occurred.
                try 
                {
                    SaveTable(_zenleRexDB.Tables["UserInventory"]);
                }
                catch(Exception) 
                {
                }
                if (!failed && !_criticalError)
                    _saveSin = _sin;
            }

            return (true);
        }

        /// <summary>
        /// Sends deleted rows first, taken from the GetChanges copy, then each Added, Modified or
        /// Deleted row of the live table with the matching update type. AcceptChanges after each
        /// row stops it from being sent again on the next save.
        /// </summary>
        private void SaveTable(DataTable table)
        {
            bool tabCreated = false;
            string tableName = table.TableName;
            bool useTabSchema = maintainSchemaTabs.Contains(tableName);

            if (TableMappings.ContainsKey(table.TableName))
                tableName = (string)tableMappings[table.TableName];

            // GetChanges returns null when nothing was deleted, hence the check below.
            DataTable deletedTable = table.GetChanges(DataRowState.Deleted);

            if (deletedTable != null)
            {
                foreach (DataRow r in deletedTable.Rows)
                {
                    if (r.RowState != DataRowState.Unchanged)
                    {
                        DataRowState ds = r.RowState;
                        switch (ds)
                        {
                            case DataRowState.Deleted:
                                tabCreated = SaveRow(r, tabCreated, tableName,
                                                    useTabSchema, UpdateType.DELETE);
                                break;
                        }
                        r.AcceptChanges();
                    }
                }
            }

            foreach (DataRow r in table.Rows)
            {
                if (r.RowState != DataRowState.Unchanged)
                {
                    switch (r.RowState)
                    {
                        case DataRowState.Added:
                            tabCreated = SaveRow(r, tabCreated, tableName,
                                                    useTabSchema, UpdateType.INSERT);
                            break;
                        case DataRowState.Modified:
                            tabCreated = SaveRow(r, tabCreated, tableName,
                                                    useTabSchema, UpdateType.UPDATE);
                            break;
                        case DataRowState.Deleted:
                            tabCreated = SaveRow(r, tabCreated, tableName,
                                                    useTabSchema, UpdateType.DELETE);
                            break;
                    }
                    r.AcceptChanges();
                }
            }
        }
        /// <summary>
        /// A seq of -1 leaves Seq null, matching the change handler's meaning of row -1 as no
        /// sequence.
        /// </summary>
        private DataRow AddNewRow(DataTable table, int sin, int seq)
        {
            DataRow row = table.NewRow();

            row["SIN"] = sin;
            if (seq != -1)
                row["Seq"] = seq;

            table.Rows.Add(row);

            return row;
        }
        /// <summary>
        /// Equal within an exclusive tolerance of 0.00001, e.g. 0.000005 equals 0.0 but 0.00002
        /// does not.
        /// </summary>
        private bool DblEql(double val1, double val2)
        {
            return (val1 > val2 - 0.00001 && val1 < val2 + 0.00001);
        }

        /// <summary>
        /// An int counts as empty when it is 0, and a double when it is within the tolerance of 0.
        /// With useStr false any other type counts as empty. With useStr true it is empty only when
        /// ToString gives "", which includes DBNull, e.g. "abc" is empty with false but not with
        /// true.
        /// </summary>
        private bool ValueIsEmpty(object data, bool useStr)
        {
            switch (data.GetType().ToString())
            {
                case "System.Int32":
                    return ((int)data == 0);

                case "System.Double":
                    return (DblEql((double)data, 0.0));

                default:
                    if (useStr == false)
                        return (true);
                    break;
            }

            return (data.ToString().Length == 0);
        }

        /// <summary>
        /// A row index of -1 means the column has no sequence, so the overload without a row index
        /// is used.
        /// </summary>
        private void AssignValue(DataRow row, TaxEngineManager.ProcessColumnChangedEventArgs args)
        {
            if (args.row != -1)
            {
                row[args.columnName] = _engineMgr.GetData(args.tableName, args.columnName, args.row);
                return;
            }

            row[args.columnName] = _engineMgr.GetData(args.tableName, args.columnName);
        }

        /// <summary>
        /// Mirrors one engine column change into the dataset row for the current SIN. Unknown
        /// tables or columns are ignored. A SIN mismatch sets _criticalError and stops. An empty
        /// value never creates a row. With a row index, the row with that Seq is updated or a new
        /// one added. Without one, there must be exactly one row or an exception is thrown. E.g. a
        /// change at row 2 when rows with Seq 0 and 1 exist adds a row with Seq 2.
        /// </summary>
        private void _engineMgr_ProcessColumnChanged(object sender, TaxEngineManager.ProcessColumnChangedEventArgs args)
        {
            string tableName = args.tableName;

            if (provSpecialTabs.Contains(tableName))
            {
                // Replace changes every "P", e.g. "P428" with province symbol "ON" becomes
                // "ON428".
                tableName = tableName.Replace("P", _engineMgr.ProvSymbol);
            }

            if (!_zenleRexDB.Tables.Contains(tableName))
            {
                // this should not happen...
                return;
            }

            DataTable table = _zenleRexDB.Tables[tableName];

            if (!table.Columns.Contains(args.columnName))
            {
                // this should not happen...
                return;
            }

            // The engine's current SIN is compared with this object's, so values are never written
            // under another return's SIN.
            int sin = _engineMgr.GetNumber("UserInfo", "SIN");

            if (sin != _sin)
            {
                _criticalError = true;
                return;
            }

            try
            {
                // Strings count here, so setting text creates a row while a zero or empty value
                // does not.
                bool isEmptyValue = ValueIsEmpty(_engineMgr.GetData(args.tableName, args.columnName, args.row), true);

                bool filterSeq = !(args.row == -1);

                string rowFilter = string.Format("SIN = {0:d}", sin);

                DataRow[] rows = table.Select(rowFilter);

                if (rows.GetLength(0) == 0)
                {
                    if (isEmptyValue)
                        return;

                    DataRow row = AddNewRow(table, sin, args.row);

                    if (filterSeq)
                        row[args.columnName] = this._engineMgr.GetData(args.tableName, args.columnName, args.row);
                    else
                        row[args.columnName] = this._engineMgr.GetData(args.tableName, args.columnName);

                    return;
                }

                if (filterSeq)
                {
                    foreach (DataRow row in rows)
                    {
                        if (row.IsNull("Seq") == false && (int)row["Seq"] == args.row)
                        {
                            AssignValue(row, args);

                            return;
                        }
                    }
                    if (isEmptyValue)
                        return;

                    AddNewRow(table, sin, args.row)[args.columnName] =
                        this._engineMgr.GetData(args.tableName, args.columnName, args.row);
                }
                else
                {
                    // Reached only without a row index; several rows for one SIN make it ambiguous
                    // which row to update, so it throws.
                    if (args.row == -1 && rows.GetLength(0) == 1)
                    {
                        AssignValue(rows[0], args);
                    }
                    else
                    {
                        throw new Exception("Critical error: " + args.tableName + ":" + args.columnName);
                    }
                }
            }
            catch (Exception e)
            {
                // Rethrows to the engine caller, which sees any failure from this handler.
                throw (e);
            }
        }
    }
}
