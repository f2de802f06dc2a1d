/*
 * Holds one tax return in memory as federal and optional provincial DataTable sets inside a
 * DataBaseInterface, and ties it to a DataBaseAccess that persists it through a DbDriverInterface.
 * Callers read and write cells through the GetData and SetData overloads. These address a row by
 * its Seq value, fall back to typed zeros, and convert written strings to the column type. Tables
 * passed through Initialize, InitLoadedTables or SetProvincialDb get ColumnChanged handlers, which
 * turn edits into ProcessMemDbColumnChanged and ProcessColumnChanged events and set NeedsSave
 * unless the disableNotification, loadings and keepInMemDbNotification flags hold them back.
 * Spouse returns, the recent-files list and error reporting are reached through the static
 * TaxApplication by SIN or return id. Form processors are built lazily into one Hashtable keyed by
 * table name, with "_" and a row id for per-row instances.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Data;
using System.IO;
using System.Management;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// Manages the data of a tax return.
    /// </summary>
    public partial class TaxEngineManager
    {
        #region Properties
        public static bool DesignMode = false;
        /// <summary>
        /// TAX_YEAR and TAX_YEARST must name the same year. The string is compared with the first
        /// four characters of yyyymmdd date strings in IsDeceased, IsDead and IsSpouceDeceased. The
        /// number feeds UserAge, IsDead's following-year check and the DateTime built by
        /// PreBankruptDate.
        /// </summary>
        public static int TAX_YEAR = 2016;
        public static string TAX_YEARST = "2016";
        /// <summary>
        /// Each row is one (table, column) pair, table at [i,0] and column at [i,1], that
        /// CanBeNegative accepts. Matching uses string.Equals, so it is exact and case-sensitive,
        /// and a pair added here takes effect with no other change.
        /// </summary>
        private static string[,] NegativeFields = { { "NETFILE", "L5230_2" }
                                                    ,{ "NETFILE", "L5230_3" }
                                                    ,{ "UserSchedule4", "Line122_2" }
                                                    ,{ "UserT778", "LineB6_3" }
                                                    ,{ "FS10", "L12" }
                                                    ,{ "FS13", "Line1_2" }
                                                    ,{ "TP_L", "Line29_2" }
                                                    ,{ "TP_L", "Line22_2" }
                                                    ,{ "TP_L", "Line25_2" }
                                                    ,{ "TP_L", "Line28" }
                                                    ,{ "RL16", "LineA" }
                                                    ,{ "UserCapitalGain", "AC_1" }
                                                    ,{ "UserCapitalGain", "AC_2" }
                                                    ,{ "UserCapitalGain", "AC_3" }
                                                    ,{ "UserCapitalGain", "AC_4" }
                                                    ,{ "UserCapitalGain", "AC_5" }
                                                    ,{ "UserCapitalGain", "AC_6" }
                                                    ,{ "UserCapitalGain", "AC_7" }
                                                    ,{ "UserSchedule3", "Line107AC_1" }
                                                    ,{ "UserSchedule3", "Line107AC_2" }
                                                    ,{ "UserSchedule3", "Line110AC_1" }
                                                    ,{ "UserSchedule3", "Line110AC_2" }
                                                    ,{ "UserSchedule3", "Line124AC_1" }
                                                    ,{ "UserSchedule3", "Line124AC_2" }
                                                    ,{ "UserSchedule3", "Line138AC_1" }
                                                    ,{ "UserSchedule3", "Line138AC_2" }
                                                    ,{ "UserSchedule3", "Line138AC_3" }
                                                    ,{ "UserSchedule3", "Line138AC_4" }
                                                    ,{ "UserSchedule3", "Line151AC_1" }
                                                    ,{ "UserSchedule3", "Line151AC_2" }
                                                    ,{ "UserSchedule3", "Line155AC_1" }
                                                    ,{ "UserSchedule3", "Line155AC_2" }
                                                    ,{ "T2124P4", "LineA" }
                                                    ,{ "T2124P4", "LineB" }
                                                    ,{ "T1ADJ_C", "OldAmt" } };

        #region Event handler

        /// <summary>
        /// Raised by TableLoaded, once per table, after InitLoadedTables or the XML branch of
        /// SetProvincialDb has given the table its rows and zeroed its numeric nulls.
        /// </summary>
        public delegate void ProcessTableLoadedEventHandler(object sender, string tableName);
        public event ProcessTableLoadedEventHandler ProcessTableLoaded;

        #endregion Event handler

        /// <summary>
        /// Describes one cell change. Column_Changed passes row -1 because single-row tables have
        /// no Seq. Column_row_Changed and the four-argument RefreshTable pass the row's Seq.
        /// newValue is read back from the row after the change.
        /// </summary>
        public class ProcessColumnChangedEventArgs : EventArgs
        {
            public readonly string tableName;
            public readonly string columnName;
            public readonly int row;
            public readonly object newValue;

            public ProcessColumnChangedEventArgs(string tableName, string columnName, int row, object newValue)
            {
                this.tableName = tableName;
                this.columnName = columnName;
                this.row = row;
                this.newValue = newValue;
            }
        }

        /// <summary>
        /// While true, the change handlers raise at most ProcessMemDbColumnChanged and never set
        /// NeedsSave, the same as disableNotification. It is set only through the Loading property.
        /// </summary>
        private bool loadings;
        /// <summary>
        /// Null in a manager made by NewDisconnectedManager and after Close. IsOpen, DataSaved,
        /// FindTable and IsLinkedReturns check for that, but most other members dereference it
        /// directly.
        /// </summary>
        private DataBaseInterface currentDataCache;
        /// <summary>
        /// Every constructor sets this to 0. It is the row index used for single-row reads, the
        /// else branch of SetData and the SIN lookups in UserInfo.
        /// </summary>
        private int activeReturn;
        /// <summary>
        /// -1 means no SIN has been taken from UserInfo yet. The SIN property setter also stamps
        /// the value into every row.
        /// </summary>
        public int _SIN;
        /// <summary>
        /// -1 until a constructor or TaxApplication assigns the return's registry id through the
        /// internal ID setter.
        /// </summary>
        public int _ID;
        /// <summary>
        /// GetProperty and SetProperty use these values as row ids into the Properties table's
        /// Pvalue column. The two alias names share the values 0 and 1 with the theme names, so
        /// both spellings reach the same rows.
        /// </summary>
        public enum PROPERTIES { CL_THEME_1, CL_THEME_2, TAXENGINE_COLOR_SYSTEM1 = CL_THEME_1, TAXENGINE_COLOR_SYSTEM2 = CL_THEME_2 };

        #endregion Properties

        /// <summary>
        /// really cheesy class to save us the hassle of lotsa code.
        /// </summary>
        private class DataBaseInterface
        {
            /// <summary>
            /// MemDatabase owns the in-memory tables. RDBMSDataBase is the persistence side: it
            /// stays null until a constructor, the SIN setter, Activated or SaveToDb builds one,
            /// and CloseDb and SaveAsToDb set it back to null.
            /// </summary>
            public TaxDatabase MemDatabase;
            public DataBaseAccess RDBMSDataBase;
            /// <summary>
            /// One-entry lookup cache used by FindTable, so repeated access to the same table skips
            /// the TaxDatabase search.
            /// </summary>
            private DataTable _lastTable;
            private string _lastTabName = "";

            public DataBaseInterface()
            {
                MemDatabase = new TaxDatabase();
                RDBMSDataBase = null;
            }

            /// <summary>
            /// This is the in-memory flag. DataSaved reads the DataBaseAccess flag instead.
            /// </summary>
            public bool NeedsSave
            {
                get { return MemDatabase.NeedsSave; }
            }

            public DataTable FindTable(string tabName)
            {
                // A miss stores null in _lastTable but keeps the previous name, so the null test
                // forces a fresh search on the next call and a missing table is never answered
                // from the cache. The cache holds whatever table object was found, so the table
                // set must not be swapped under it.
                if (! _lastTabName.Equals(tabName) || _lastTable == null)
                {
                    _lastTable = MemDatabase.FindTable(tabName);
                    if (_lastTable != null) _lastTabName = tabName;
                }
                return _lastTable;
            }
        }

        /// <summary>
        /// Leaves currentDataCache null, so the result of NewDisconnectedManager reports IsOpen
        /// false and DataSaved true, and FindTable returns null.
        /// </summary>
        private TaxEngineManager()
        {
            activeReturn = 0;
            // disableNotification and keepInMemDbNotification are declared further down. Starting
            // all three flags false lets the change handlers raise events at once.
            loadings = disableNotification = keepInMemDbNotification = false;
            _SIN = -1;
            _ID = -1;
        }

        // a return which is not part of the application yet
        static public TaxEngineManager NewDisconnectedManager()
        {
            return new TaxEngineManager();
        }

        /// <summary>
        /// Builds an empty return: Initialize adds one zeroed row to each federal table and hooks
        /// the handlers, and a DataBaseAccess with no driver is attached. _SIN stays -1 until the
        /// SIN property is set.
        /// </summary>
        public TaxEngineManager(bool linked)
        {
            activeReturn = 0;
            loadings = disableNotification = keepInMemDbNotification = false;

            // The cache must exist before Initialize, because Initialize reaches the tables
            // through FedTables and so through currentDataCache.
            currentDataCache = new DataBaseInterface();
            Initialize();
            currentDataCache.MemDatabase.IsLinkedReturn = linked;
            _SIN = -1;

            currentDataCache.RDBMSDataBase = new DataBaseAccess(this);
        }

        /// <summary>
        /// Loads the return of user from dbDriver. A Quebec resident first gets a new provincial
        /// dataset with one zeroed row stamped with the user's SIN. Any other province only records
        /// its symbol, and no provincial dataset is set here.
        /// </summary>
        public TaxEngineManager(DbDriverInterface dbDriver, UserId user)
        {
            activeReturn = 0;
            loadings = disableNotification = keepInMemDbNotification = false;

            currentDataCache = new DataBaseInterface();
            char[] digit = user.Province.ToCharArray();

            // The prefix and suffix test accepts the province name with or without an accent on
            // the e. Any other text goes through ProvicialSymbol.
            if (user.Province.StartsWith("Qu") && user.Province.EndsWith("bec"))
            {
                SetProvincialDb(new TaxQCDataRep(), user.SIN, true);
                _provSymb = "QC";
            }
            else
            {
                _provSymb = ProvicialSymbol(user.Province);
            }

            // Initialize runs after the provincial setup and only adds rows to the federal tables.
            // The provincial rows were created by SetProvincialDb above.
            Initialize();
            if (dbDriver != null)
            {
                // The driver is opened before DataBaseAccess is built on it. When dbDriver is
                // null, the manager keeps the initialised empty tables and has no DataBaseAccess.
                dbDriver.Open();
                currentDataCache.RDBMSDataBase = new DataBaseAccess(this, dbDriver, user.SIN);
                // The SIN is read from the loaded UserInfo table after the database access object
                // is created, written into every row (rows added while loading may hold 0), and
                // then pushed back into it.
                _SIN = Convert.ToInt32(FindTable("UserInfo").Rows[activeReturn]["SIN"]);
                ResetSin(_SIN);
                // Fills tables that came back empty with one zeroed row and zeroes numeric nulls,
                // raises ProcessTableLoaded per table, and hooks the change handlers again.
                // GetProvTables may return null, and InitLoadedTables then does nothing.
                InitLoadedTables(currentDataCache.MemDatabase.GetFedTables());
                InitLoadedTables(currentDataCache.MemDatabase.GetProvTables());
                currentDataCache.RDBMSDataBase.SIN = _SIN;
            }
        }

        /// <summary>
        /// Adopts an already filled cache, registers with TaxApplication to get _ID, and builds a
        /// driverless DataBaseAccess from the in-memory tables. UserInfo must have a row at index
        /// 0, or the SIN read throws.
        /// </summary>
        private TaxEngineManager(DataBaseInterface dbInt, bool linked)
        {
            activeReturn = 0;
            loadings = disableNotification = keepInMemDbNotification = false;

            currentDataCache = dbInt;
            currentDataCache.MemDatabase.IsLinkedReturn = linked;
            _SIN = Convert.ToInt32(FindTable("UserInfo").Rows[activeReturn]["SIN"]);
            _ID = TaxApplication.AddNewReturn(this);

            DataTable user = FindTable("UserFedForms");
            foreach (DataRow row in user.Rows)
            {
                // Form rows without a Seq receive their index, so the third row of a table gets
                // Seq 2. Later lookups by Seq can then find them, and AddForm can compute the next
                // Seq.
                if (row.IsNull("Seq"))
                    row["Seq"] = user.Rows.IndexOf(row);
            }

            user = FindTable("UserProvForms");
            foreach (DataRow row in user.Rows)
            {
                if (row.IsNull("Seq"))
                    row["Seq"] = user.Rows.IndexOf(row);
            }

            // Runs after the Seq repair, so the handlers hooked here do not see the Seq writes
            // above.
            InitLoadedTables(currentDataCache.MemDatabase.GetFedTables());
            InitLoadedTables(currentDataCache.MemDatabase.GetProvTables());

            // The DataBaseAccess is created last so that InitFromMemory copies the repaired and
            // zero-filled tables.
            currentDataCache.RDBMSDataBase = new DataBaseAccess(this);
            currentDataCache.RDBMSDataBase.SIN = _SIN;
            currentDataCache.RDBMSDataBase.InitFromMemory(this);
        }

        public int SIN
        {
            get
            {
                return _SIN;
            }

            set
            {
                _SIN = value;
                // The cell is unboxed with (int), so a non-Int32 value such as DBNull throws
                // InvalidCastException. ResetSin is skipped when UserInfo already holds the new
                // SIN.
                if ((int)FindTable("UserInfo").Rows[activeReturn]["SIN"] != _SIN)
                    ResetSin(_SIN);
                // A missing DataBaseAccess is created on the spot, so setting SIN also attaches a
                // driverless persistence layer.
                if (currentDataCache.RDBMSDataBase != null)
                    currentDataCache.RDBMSDataBase.SIN = _SIN;
                else
                {
                    currentDataCache.RDBMSDataBase = new DataBaseAccess(this);
                    currentDataCache.RDBMSDataBase.SIN = _SIN;
                    currentDataCache.RDBMSDataBase.InitFromMemory(this);
                }
            }
        }

        public int ID
        {
            get
            {
                return _ID;
            }

            internal set
            {
                _ID = value;
            }
        }

        public DbDriverInterface DBDriver
        {
            get
            {
                // With no DataBaseAccess the getter returns null, and the setter drops the value
                // without storing it anywhere.
                if (currentDataCache.RDBMSDataBase != null)
                    return currentDataCache.RDBMSDataBase.DbDriver;

                return null;
            }

            set
            {
                if (currentDataCache.RDBMSDataBase != null)
                {
                    currentDataCache.RDBMSDataBase.DbDriver = value;
                }
            }
        }

        public NetfileEfileHandlerInterface NetfileEfileHandler
        {
            get { return _NetfileEfileHandler; }
            set { _NetfileEfileHandler = value; }
        }

        // true if nothing changed since last save
        public bool DataSaved
        {
            get
            {
                // A closed or disconnected manager counts as saved. Otherwise the answer is the
                // DataBaseAccess flag, not MemDatabase.NeedsSave.
                if (currentDataCache == null)
                    return true;
                return ! currentDataCache.RDBMSDataBase.NeedsSave;
            }
        }

        public bool ReturnSaved(int sin)
        {
            // Looks the other return up by SIN in TaxApplication and asks it.
            return TaxApplication.Engine(sin).DataSaved;
        }

        /// <summary>
        /// Add the file to the top of the MRU list, replacing the old entry of this return
        /// </summary>
        /// <param name="fileName">The file name we want to add</param>
        public void AddFileToHistory(string fileName)
        {
            // Each history entry is "name|path". The name part is ReturnName, so a linked return
            // uses the combined spouse key. Substring with IndexOf("|") throws on an entry without
            // the separator.
            StringCollection history = TaxApplication.RecentReturns;
            string n = ReturnName;
            // remove old return name
            foreach (string t in history)
            {
                string oldName = t.Substring(0, t.IndexOf("|"));
                if (oldName.Equals(n))
                {
                    // Only the first match is removed. The break after Remove is needed because
                    // changing a StringCollection invalidates the running foreach.
                    history.Remove(t);
                    break;
                }
            }
            // insert new entry
            history.Insert(0, n + "|" + fileName);
            // History ["A B|x", "C D|y"] with ReturnName "C D" and file z becomes ["C D|z", "A
            // B|x"], and the settings are saved at once.
            TaxApplication.SaveReturnSettings();
        }

        /// <summary>
        /// Remove the entry of this return from the MRU list
        /// </summary>
        public void RemoveFileFromHistory()
        {
            // Same matching as AddFileToHistory: only the first entry whose name part equals
            // ReturnName is dropped, and the settings are saved even when nothing matched.
            StringCollection history = TaxApplication.RecentReturns;
            string n = ReturnName;
            // remove oldreturn name
            foreach (string t in history)
            {
                string oldName = t.Substring(0, t.IndexOf("|"));
                if (oldName.Equals(n))
                {
                    history.Remove(t);
                    break;
                }
            }
            // save settings
            TaxApplication.SaveReturnSettings();
        }

        public string ReturnName
        {
            get
            {
                DataTable UserInfoTab = FindTable("UserInfo");
                string firstName = UserInfoTab.Rows[activeReturn]["FirstName"].ToString();
                string lastName = UserInfoTab.Rows[activeReturn]["LastName"].ToString();

                // Outside linked returns, the key is "first last" from the UserInfo row.
                string disKey = firstName + " " + lastName;
                if (IsLinkedReturns)
                {
                    // lastName is reused to hold the spouse's first name. Ordering the two names
                    // with CompareTo makes both spouses' returns give the same key: first "B" with
                    // spouse "A" gives "A&B" from either side. Last names are left out of the
                    // linked key.
                    lastName = UserInfoTab.Rows[activeReturn]["SpouseFirstName"].ToString();
                    if (lastName.CompareTo(firstName) < 0)
                        disKey = lastName + "&" + firstName;
                    else
                        disKey = firstName + "&" + lastName;
                }

                return disKey;
            }
        }

        private string DumpFileName
        {
            get
            {
                // Names go through GetData, so a missing cell gives "0" and not an empty part.
                string fname = GetData("UserInfo", "FirstName").ToString();
                string lname = GetData("UserInfo", "LastName").ToString();
                string fullname = fname + lname + ".STDMP";
                string toReplace = " ";
                // Spaces and hyphens become underscores: first name "A-B" and last name "C D" give
                // "A_BC_D.STDMP".
                fullname = fullname.Replace(toReplace, "_");
                toReplace = "-";
                fullname = fullname.Replace(toReplace, "_");
                // let's check if we have taxfile directory !
                string savePath = ApplicationStorage.TaxFileSaveDir;
                string fileName = fullname;
                // The directory is used only when it exists. It is joined by plain concatenation,
                // so it must already end with a separator.
                if (savePath != null && Directory.Exists(savePath))
                    fileName = savePath + fullname;
                return fileName;
            }
        }

        public void DumpMemory()
        {
            // don't save to backup at the moment
        }

        public void LoadFromMemory(string filename)
        {
        }

        public string FileName(string retName)
        {
            StringCollection history = TaxApplication.RecentReturns;
            // Returns the path after the first "|" of the first entry whose name part equals
            // retName, or "" when no entry matches. An entry without "|" throws.
            foreach (string t in history)
            {
                string oldName = t.Substring(0, t.IndexOf("|"));
                if (oldName.Equals(retName))
                    return t.Substring(t.IndexOf("|") + 1);
            }

            return "";
        }

        /// <summary>
        /// Provincial data cache accessor
        /// </summary>
        internal DataSet ProvincialDb
        {
            get { return currentDataCache.MemDatabase.ProvincialDataDb; }
        }

        /// <summary>
        /// Set the Quebec data cache in the provincial db; this should be the last call, after all other db added
        /// </summary>
        public void AddQuebecDB()
        {
            // Adds the Quebec dataset only when no provincial dataset exists yet. This keeps a
            // loaded one intact, and the new one is stamped with the current SIN.
            if (ProvincialDb == null)
                SetProvincialDb(new TaxQCDataRep(), SIN, true);
        }

        /// <summary>
        /// Add a new db to the provincial db
        /// </summary>
        /// <param name="db">The new db we want to add</param>
        /// <param name="sin">The user id (sin)</param>
        /// <param name="newDb">true if we want to create a new db</param>
        /// <exception cref="ApplicationException">if the provincial data stream is missing</exception>
        internal void SetProvincialDb(DataSet db, int sin, bool newDb)
        {
            // New-dataset path. Each table gets one fresh row with Double columns 0.0, Int32
            // columns 0, other types left null, and SIN set. The rows are not accepted, so they
            // stay in the Added state.
            if (newDb)
            {
                // go through the dataset
                foreach (DataTable t in db.Tables)
                {
                    // populate one row
                    DataRow dr = t.NewRow();
                    foreach (DataColumn dc in t.Columns)
                    {
                        if (dc.DataType.ToString().Equals("System.Double"))
                            dr[dc.ColumnName] = 0.0;
                        else if (dc.DataType.ToString().Equals("System.Int32"))
                            dr[dc.ColumnName] = 0;
                    }
                    dr["SIN"] = sin;
                    t.Rows.Add(dr);
                    // A table counts as multi-row when it has a Seq column. Such tables get the
                    // Seq-aware handler and a RowDeleted hook, and the others get the single-row
                    // handler.
                    if (IsMultiColumnTable(t))
                    {
                        DataColumnChangeEventHandler dh = Column_row_Changed;
                        try
                        {
                            // Removing the handler before adding it keeps one subscription when
                            // the same table is set up again. Removing a delegate that was never
                            // added is a no-op for events.
                            t.ColumnChanged -= dh;
                        }
                        catch (Exception) { }
                        t.ColumnChanged += dh;

                        DataRowChangeEventHandler dh2 = dt_RowDeleted;
                        try
                        {
                            t.RowDeleted -= dh2;
                        }
                        catch (Exception) { }
                        t.RowDeleted += dh2;
                    }
                    else
                    {
                        DataColumnChangeEventHandler dh = Column_Changed;
                        try
                        {
                            t.ColumnChanged -= dh;
                        }
                        catch (Exception) { }
                        t.ColumnChanged += dh;
                    }
                }
                currentDataCache.MemDatabase.ProvincialDataDb = db;
            }
            else
            {
                // parse from XML stream if we have one
                if (currentDataCache.MemDatabase.ProvincialXmlStream == null || currentDataCache.MemDatabase.ProvincialXmlStream.Length == 0)
                {
                    throw new ApplicationException("Provicial data is missing");
                }

                // IgnoreSchema reads only data matching tables and columns already defined in db.
                // The stream is then cleared, so it cannot be read a second time.
                db.ReadXml(currentDataCache.MemDatabase.ProvincialXmlStream, XmlReadMode.IgnoreSchema);
                currentDataCache.MemDatabase.ProvincialXmlStream = null;

                foreach (DataTable t in db.Tables)
                {
                    // A table that got no rows from the XML gets one zeroed row for the given SIN.
                    // AcceptChanges marks it Unchanged.
                    if (t.Rows.Count == 0)
                    {
                        // populate one row
                        DataRow dr = t.NewRow();
                        foreach (DataColumn dc in t.Columns)
                        {
                            if (dc.DataType.ToString().Equals("System.Double"))
                                dr[dc.ColumnName] = 0.0;
                            if (dc.DataType.ToString().Equals("System.Int32"))
                                dr[dc.ColumnName] = 0;
                        }
                        dr["SIN"] = sin;

                        t.Rows.Add(dr);

                        t.AcceptChanges();  // so that IsChanged if false
                    }
                    else
                    {
                        // fix nulls
                        foreach (DataRow dr in t.Rows)
                        {
                            foreach (DataColumn dc in t.Columns)
                            {
                                if (dc.DataType.ToString().Equals("System.Double"))
                                {
                                    try
                                    {
                                        // Null numeric cells become 0. The catch writes the same
                                        // zero when reading the cell raises InvalidCastException.
                                        if (dr.IsNull(dc.ColumnName))
                                            dr[dc.ColumnName] = 0.0;
                                    }
                                    catch (InvalidCastException)
                                    {
                                        dr[dc.ColumnName] = 0.0;
                                    }

                                }
                                else if (dc.DataType.ToString().Equals("System.Int32"))
                                {
                                    try
                                    {
                                        if (dr.IsNull(dc.ColumnName))
                                            dr[dc.ColumnName] = 0;
                                    }
                                    catch (InvalidCastException)
                                    {
                                        dr[dc.ColumnName] = 0;
                                    }
                                }
                            }
                        }

                    }
                    // Raised while the change handlers may not yet be attached to a freshly
                    // created dataset, so the zero-filling above does not reach NeedsSave or the
                    // Process events through them.
                    TableLoaded(t.TableName);
                }
                // add dchange handler
                foreach (DataTable t in db.Tables)
                {
                    // Handlers are attached in a second pass, after every table is filled. Unlike
                    // the new-dataset path, no RowDeleted hook is added here.
                    if (IsMultiColumnTable(t))
                    {
                        DataColumnChangeEventHandler dh = Column_row_Changed;
                        try
                        {
                            t.ColumnChanged -= dh;
                        }
                        catch (Exception) { }
                        t.ColumnChanged += dh;
                    }
                    else
                    {
                        DataColumnChangeEventHandler dh = Column_Changed;
                        try
                        {
                            t.ColumnChanged -= dh;
                        }
                        catch (Exception) { }
                        t.ColumnChanged += dh;
                    }
                }

                // remember the provincial dataset
                currentDataCache.MemDatabase.ProvincialDataDb = db;
            }
        }

        private bool IsMultiColumnTable(DataTable dt)
        {
            // Presence of a Seq column is the only test. IsMultiRowTable asks TaxDatabase by name
            // instead.
            return dt.Columns.Contains("Seq");
        }

        private void Initialize()
        {
            // Adds one row to every federal table each time it runs, even to tables that already
            // have rows. SIN is not set here; the constructors stamp it later through ResetSin or
            // the SIN setter.
            foreach (DataTable t in FedTables)
            {
                // populate one row
                DataRow dr = t.NewRow();
                foreach (DataColumn dc in t.Columns)
                {
                    if (dc.DataType.ToString().Equals("System.Double"))
                        dr[dc.ColumnName] = 0.0;
                    else if (dc.DataType.ToString().Equals("System.Int32"))
                        dr[dc.ColumnName] = 0;
                }
                t.Rows.Add(dr);
                if (IsMultiColumnTable(t))
                {
                    DataColumnChangeEventHandler dh = Column_row_Changed;
                    try
                    {
                        t.ColumnChanged -= dh;
                    }
                    catch (Exception) { }
                    t.ColumnChanged += dh;
                }
                else
                {
                    DataColumnChangeEventHandler dh = Column_Changed;
                    try
                    {
                        t.ColumnChanged -= dh;
                    }
                    catch (Exception) { }
                    t.ColumnChanged += dh;
                }
            }
        }

        public int NewSpouseReturn()
        {
            // The current return is marked linked before the spouse return exists. The new return
            // starts with _SIN -1 and gets its ID when TaxApplication registers it.
            currentDataCache.MemDatabase.IsLinkedReturn = true;
            TaxEngineManager newtec = new TaxEngineManager(true); // linked
            TaxApplication.AddNewReturn(newtec);

            return newtec.ID;
        }

        public bool IsMultiRowTable(string tableName)
        {
            // Asks TaxDatabase by table name, unlike the private IsMultiColumnTable, which checks
            // for a Seq column.
            return currentDataCache.MemDatabase.isMultiColumnTable(tableName);
        }

        public bool IsMaried
        {
            get
            {
                // A "Yes" in the Netfile field decides first, whatever MaritalStatus holds.
                if (GetString("Netfile", "L5522_1").Equals("Yes"))
                    return true;

                string st = GetString("UserInfo", "MaritalStatus");
                return (st.Equals("1") || st.Equals("2")); // married or living together
            }
        }

        public bool IsDeceased
        {
            get
            {
                string s = GetData("UserInfo", "DateOfDeath").ToString();
                // DateOfDeath is read as an 8-character yyyymmdd string. Only a year part equal to
                // TAX_YEARST counts. An empty cell, or "0" from a missing one, fails the length
                // test and gives false.
                return (s.Length == 8 && s.Substring(0, 4).Equals(TAX_YEARST));
            }
        }

        // return true if taxpayer is dead for tax year or the year after
        public bool IsDead
        {
            get
            {
                string s = GetData("UserInfo", "DateOfDeath").ToString();
                // Same string rule as IsDeceased, but a year part of TAX_YEAR + 1 also counts.
                return (s.Length == 8 && (s.Substring(0, 4).Equals(TAX_YEARST) || s.Substring(0, 4).Equals(Convert.ToString(TAX_YEAR + 1))));
            }
        }

        public bool IsSpouceDeceased
        {
            get
            {
                // Reads the spouse's own UserInfo through SpouseReturnId and TaxApplication, not
                // the spouse columns of this return.
                string s = GetData(SpouseReturnId, "UserInfo", "DateOfDeath").ToString();
                return (s.Length == 8 && s.Substring(0, 4).Equals(TAX_YEARST));
            }
        }

        public bool IsBankrupt
        {
            get
            {
                string s = GetData("UserInfo", "DateOfBankrupt").ToString();
                // Any 8-character DateOfBankrupt counts, whatever its year.
                return (s.Length == 8);
            }
        }

        public DateTime PreBankruptDate
        {
            get
            {
                string bankrupt = GetData("UserInfo", "DateOfBankrupt").ToString();
                // Only the month and day are used; the year is always TAX_YEAR. The value must be
                // at least 8 characters long, as IsBankrupt checks, or Substring throws.
                int endmonth = Convert.ToInt32(bankrupt.Substring(4, 2));
                int endday = Convert.ToInt32(bankrupt.Substring(6, 2));

                // Steps back one day. Day 15 becomes 14, and month 3 day 1 becomes month 2 with
                // day DaysInMonth(TAX_YEAR, 2), which is 29 when TAX_YEAR is a leap year.
                if (endday > 1)
                    endday--;
                else
                    if (endmonth > 1)
                {
                    endmonth--;
                    endday = DateTime.DaysInMonth(TAX_YEAR, endmonth);
                }
                else
                {
                    // Month 1 day 1 cannot step into the previous year, so it stays the first day
                    // of January.
                    endmonth = 1;
                    endday = 1;
                }

                DateTime bankruptDate = new DateTime(TAX_YEAR, endmonth, endday);
                return bankruptDate;
            }
        }

        public bool IsSpouceBankrupt
        {
            get
            {
                string s = GetData(SpouseReturnId, "UserInfo", "DateOfBankrupt").ToString();
                return (s.Length == 8);
            }
        }

        public int FindT778Index(string fname, string lname)
        {
            // Positions are 1-based and count only Dependant rows with both names set. With rows
            // [A B, unnamed, C D], searching C D returns 2. A result of 0 means no match.
            int pos = 1;
            foreach (DataRow r in DataCache.Dependant.Rows)
            {
                TaxDataRep.DependantRow dr = r as TaxDataRep.DependantRow;
                if (r != null)
                {
                    if (dr.IslnameNull() == false && dr.IsfnameNull() == false)
                    {
                        if (fname.Equals(dr.fname) && lname.Equals(dr.lname))
                            return pos;
                        pos++;
                    }
                }
            }
            return 0;
        }

        public bool IsChecked(string table, string col)
        {
            try
            {
                // A field counts as checked when it holds "Y", "Yes", or its own column name. Any
                // exception while reading gives false.
                string val = GetString(table, col);
                if (val.Equals("Y"))
                    return true;
                if (val.Equals("Yes"))
                    return true;
                if (val.Equals(col))
                    return true;
            }
            catch (Exception) { }

            return false;
        }


        public bool IsLinkedReturns
        {
            get
            {
                // A closed manager reports not linked, and setting the flag on it does nothing.
                if (currentDataCache == null)
                    return false;
                return currentDataCache.MemDatabase.IsLinkedReturn;
            }
            set
            {
                if (currentDataCache != null)
                    currentDataCache.MemDatabase.IsLinkedReturn = value;
            }
        }

        public int SpouseReturnId
        {
            get
            {
                if (!IsLinkedReturns)
                    return -1;
                else
                {
                    // The spouse id is looked up through UserInfo.SpouseSIN and cached in _spid. A
                    // failed lookup is not cached, so later calls try again. ClearLinks resets the
                    // cache to -1.
                    if (_spid == -1)
                    {
                        TaxEngineManager sptec = TaxApplication.Engine(GetNumber("UserInfo", "SpouseSIN"));
                        if (sptec != null)
                        {
                            _spid = sptec.ID;
                            return _spid;
                        }
                        return -1;
                    }
                    else
                        return _spid;
                }
            }
        }

        public TaxEngineManager SpouseEngineMgr
        {
            get
            {
                if (!IsLinkedReturns)
                    return null;

                // The cache is filled only while it is null, so a null lookup is retried on the
                // next call. ClearLinks empties it.
                if (_spEngineMgr == null)
                {
                    int sinSpo = GetNumber("UserInfo", "SpouseSIN");
                    _spEngineMgr = TaxApplication.Engine(sinSpo);
                }
                return _spEngineMgr;
            }
        }

        /// <summary>
        /// This will mark the current return as linked to its spouse return
        /// </summary>
        /// <param name="spSIN">Spouse SIN</param>
        public void LinkReturns(int spSIN)
        {
            // ProcessLinkChanged is raised before LinkedReturn and IsLinkedReturns change, so
            // handlers still see the unlinked state. ClearLinks raises it after its changes.
            if (ProcessLinkChanged != null)
                ProcessLinkChanged();

            SetData("UserInfo", "LinkedReturn", "Yes");
            IsLinkedReturns = true;
        }

        /// <summary>
        /// This will unlink the current return from its spouse, by erasing the content
        /// of both the spouse tables and this return spouse tables
        /// </summary>
        public void UnlinkReturns()
        {
            // remove the return name
            StringCollection history = TaxApplication.RecentReturns;
            // ReturnName is taken while the return is still linked, so the combined "A&B" entry is
            // the one removed. SaveReturnSettings is not called here.
            string n = ReturnName;
            // remove oldreturn name
            foreach (string t in history)
            {
                string oldName = t.Substring(0, t.IndexOf("|"));
                if (oldName.Equals(n))
                {
                    history.Remove(t);
                    break;
                }
            }


            // The spouse is unlinked first, then this return. Each side clears its own flag,
            // caches and LinkedReturn cell.
            TaxEngineManager sptec = TaxApplication.Engine(GetNumber("UserInfo", "SpouseSIN"));
            if (sptec != null)
                sptec.ClearLinks();
            ClearLinks();
        }

        private void ClearLinks()
        {
            // Writing through SetData also sets NeedsSave. The explicit NeedsSave line also covers
            // the case where LinkedReturn already held "No" and SetData returned early.
            SetData("UserInfo", "LinkedReturn", "No");
            currentDataCache.MemDatabase.IsLinkedReturn = false;
            currentDataCache.MemDatabase.NeedsSave = true;
            _spEngineMgr = null;
            _spid = -1;
            if (ProcessLinkChanged != null)
                ProcessLinkChanged();
        }


        /// <summary>
        /// Add a new row to a table
        /// </summary>
        /// <param name="tableName">The table name</param>
        /// <returns>The new row id</returns>
        public int NewRow(string tableName)
        {
            // Appends a row whose Seq is the current row count, so a table with 3 rows returns 3.
            // Numeric columns start at 0, and SIN comes from UserInfo. The table must have SIN and
            // Seq columns.
            DataTable dt = FindTable(tableName);
            bool olddis = disableNotification;
            // Notification is off while the row is filled and added, so creating it neither sets
            // NeedsSave nor raises ProcessColumnChanged. The previous flag value is restored
            // afterwards.
            disableNotification = true;
            DataRow dr = dt.NewRow();
            int newpos = dt.Rows.Count;
            int curren = Convert.ToInt32(FindTable("UserInfo").Rows[activeReturn]["SIN"]);
            // initialize it to 0 for the double and int
            foreach (DataColumn dc in dt.Columns)
            {
                if (dc.DataType.ToString().Equals("System.Double"))
                    dr[dc.ColumnName] = 0.0;
                if (dc.DataType.ToString().Equals("System.Int32"))
                    dr[dc.ColumnName] = 0;
            }
            dr["SIN"] = curren;
            dr["Seq"] = newpos;
            dt.Rows.Add(dr);
            disableNotification = olddis;
            return newpos;
        }

        public string ProvSymbol
        {
            get
            {
                // The residence in UserInfo.ResDec31 wins whenever it is non-empty. The stored
                // _provSymb, which the setter changes, is only the fallback.
                string prov = GetString("UserInfo", "ResDec31");
                if (prov.Length == 0)
                    return _provSymb;

                return ProvicialSymbol(prov);
            }
            set { _provSymb = value; }
        }

        public int UserAge()
        {
            try
            {
                string dobs = GetString("UserInfo", "DateOfBirth");
                // Age is TAX_YEAR minus the first four characters of DateOfBirth: a birth year ten
                // years before TAX_YEAR gives 10. A later year gives 0, and a short or non-numeric
                // value throws inside the try and also gives 0.
                int age = TAX_YEAR - Convert.ToInt32(dobs.Substring(0, 4));
                if (age < 0)
                    return 0;
                else return age;
            }
            catch (Exception) { }
            return 0;
        }

        public string ProvicialSymbol(string prov)
        {
            // Exact two-letter codes are checked first, then English name prefixes, then French
            // ones, in that order. "Nova Scotia" becomes NS, "Terre-Neuve" NL, and a French Prince
            // Edward Island name NS? No: it matches the PRINC substring and becomes PE. Input that
            // matches nothing returns two spaces, not an empty string.
            string[] provs = { "AB", "BC", "MB", "NB", "NL", "NS", "NT", "NU", "ON", "PE", "QC", "SK", "YT", "ZZ" };
            string buf = prov.ToUpper();
            for (int i = 0; i < 14; i++)
            {
                if (buf.Equals(provs[i]))
                    return buf;
            }

            if (buf.StartsWith("ON"))
                return "ON";
            if (buf.StartsWith("ALBE"))
                return "AB";
            if (buf.StartsWith("BRITI"))
                return "BC";
            if (buf.StartsWith("MANIT"))
                return "MB";
            if (buf.StartsWith("NEWB") || buf.StartsWith("NEW B"))
                return "NB";
            if (buf.StartsWith("NEWF") || buf.StartsWith("NEW F"))
                return "NL";
            if (buf.StartsWith("NOVA"))
                return "NS";
            if (buf.StartsWith("NORTH"))
                return "NT";
            if (buf.StartsWith("NUNA"))
                return "NU";
            if (buf.StartsWith("PRINC"))
                return "PE";
            if (buf.StartsWith("QU"))
                return "QC";
            if (buf.StartsWith("SAS"))
                return "SK";
            if (buf.StartsWith("YUK"))
                return "YT";
            // TERRE is checked before the French TERRI rule, so "TERRITOIRES..." skips the TERRE
            // test, whose fifth letter differs, and becomes NT.
            if (buf.StartsWith("TERRE"))
                return "NL";

            // French
            if (buf.IndexOf("PRINC") != -1)
                return "PE";
            if (buf.StartsWith("NOUVELLE"))
                return "NS";
            if (buf.StartsWith("NOUVEAU"))
                return "NB";
            if (buf.StartsWith("COLOM"))
                return "BC";
            if (buf.StartsWith("TERRI"))
                return "NT";

            return "  ";
        }

        // password is 8 char long. trim or update accordingly
        private string FixPassword(string val)
        {
            // Pads with '0' or truncates to exactly 8 characters: "abc" becomes "abc00000" and
            // "abcdefghij" becomes "abcdefgh".
            string res = val;
            while (res.Length < 8)
                res += "0";

            if (res.Length > 8)
                res = res.Substring(0, 8);

            return res;
        }

        public string Password
        {
            get
            {
                // The password lives in MemDatabase.ExtendedProperties under "Password" and is
                // stored as given. A missing entry reads as "".
                if (currentDataCache.MemDatabase.ExtendedProperties.ContainsKey("Password"))
                    return (string)currentDataCache.MemDatabase.ExtendedProperties["Password"];

                return "";
            }
            set
            {
                if (currentDataCache.MemDatabase.ExtendedProperties.ContainsKey("Password"))
                    currentDataCache.MemDatabase.ExtendedProperties["Password"] = value;
                else
                    currentDataCache.MemDatabase.ExtendedProperties.Add("Password", value);
            }
        }

        /// <summary>
        /// Columns ImportFromLastYear copies from last year's UserInfo and Dependant tables. A name
        /// absent from this year's table is skipped by SetData. A name absent from last year's
        /// table is read as "0" and written as such.
        /// </summary>
        private static readonly string[] LastYearUserInfo = { "Title", "FirstName", "Initial", "LastName", "DateOfBirth",
            "Language", "Citizen", "AptNumb", "StreetNumb", "StreetName", "PoBox", "CareOf", "RR", "City", "ProvTerr",
            "PostalCode", "PhoneHome", "PhoneWork", "PhExt", "Email", "ResDec31", "ResCur", "MaritalStatus",
            "SpouseFirstName", "SpouseLastName", "SpouseSIN", "SpouseDOB" };
        private static readonly string[] LastYearDependant = { "child", "fname", "lname", "dob", "sin_d", "relat", "infirm", "infdesc", "addr" };

        /// <summary>
        /// Starts this return from the first (primary) return of last year's file: the taxpayer's
        /// identity, address and spouse, the dependants, and the amounts carried forward (unused
        /// tuition of federal and provincial schedule 11, unused RRSP contributions of schedule
        /// 7). A wrong password throws "PASSWORD".
        /// </summary>
        public void ImportFromLastYear(string filename, string password)
        {
            SQLiteDbDriver driver = new SQLiteDbDriver(filename, password);
            driver.Open();
            try
            {
                // The first user listed in the file is loaded into its own manager through the
                // driver-based constructor.
                TaxEngineManager last = new TaxEngineManager(driver, driver.ListUsers()[0]);
                // SIN is set before any data is copied, so the setter stamps it into every row and
                // creates a DataBaseAccess if needed.
                SIN = last.SIN;
                foreach (string col in LastYearUserInfo)
                    SetData("UserInfo", col, last.GetData("UserInfo", col));
                // Dependant rows are written by last year's Seq. SetData appends missing rows up
                // to that Seq, and Seq 0 lands in the first row.
                foreach (DataRow dep in last.FindTable("Dependant").Rows)
                    foreach (string col in LastYearDependant)
                        SetData("Dependant", col, Convert.ToInt32(dep["Seq"]), dep[col]);
                // Each carried amount moves from a closing line of last year's form to Line1 of
                // this year's form.
                SetData("UserSchedule11", "Line1", last.GetValue("UserSchedule11", "Line25"));
                SetData("PS11", "Line1", last.GetValue("PS11", "Line21"));
                SetData("UserSchedule7", "Line1", last.GetValue("UserSchedule7", "Line14"));
            }
            finally
            {
                // The driver is closed even when copying throws. A wrong password fails before the
                // try, inside the driver.
                driver.Close();
            }
        }

        internal void Activated()
        {
            // Lazily builds a driverless DataBaseAccess from memory, the same way the SIN setter
            // does, so a later SaveToDb has something to attach a driver to.
            if (currentDataCache.RDBMSDataBase == null)
            {
                currentDataCache.RDBMSDataBase = new DataBaseAccess(this);
                currentDataCache.RDBMSDataBase.SIN = _SIN;
                currentDataCache.RDBMSDataBase.InitFromMemory(this);
            }
        }

        /// <summary>
        /// Will delete all the tables in IO and recreate them with the updated
        /// data from memory. Should be called when we increase the fields in the 
        /// myriads classes to reread all the structure
        /// </summary>
        public void ReInitIODbFromMemory()
        {
            // The stored return for _SIN is deleted before the mapping is rebuilt. The new
            // DataBaseAccess keeps the old driver, and it is saved only when a driver exists.
            // Without a driver, only the in-memory mapping is replaced.
            if (currentDataCache.RDBMSDataBase != null)
            {
                if (currentDataCache.RDBMSDataBase.DbDriver != null)
                {
                    currentDataCache.RDBMSDataBase.DbDriver.Open();
                    currentDataCache.RDBMSDataBase.DbDriver.DeleteReturn(_SIN);
                }
                DataBaseAccess newdb = new DataBaseAccess(this);
                newdb.SIN = _SIN;
                newdb.InitFromMemory(this);
                newdb.DbDriver = currentDataCache.RDBMSDataBase.DbDriver;
                currentDataCache.RDBMSDataBase = newdb; // garbage collect the other
                if (currentDataCache.RDBMSDataBase.DbDriver != null)
                    currentDataCache.RDBMSDataBase.Save();
            }
        }

        public void SaveToDb(DbDriverInterface dbDriver)
        {
            // A DataBaseAccess is created from memory if none exists, so the first save of a new
            // return works.
            if (currentDataCache.RDBMSDataBase == null)
            {
                currentDataCache.RDBMSDataBase = new DataBaseAccess(this);
                currentDataCache.RDBMSDataBase.SIN = _SIN;
                currentDataCache.RDBMSDataBase.InitFromMemory(this);
            }

            // The driver is replaced only when a different non-null one is passed, and the old one
            // is closed first. A null argument keeps the current driver.
            if (currentDataCache.RDBMSDataBase.DbDriver == null)
            {
                currentDataCache.RDBMSDataBase.DbDriver = dbDriver;
            }
            else
                if (dbDriver != null && currentDataCache.RDBMSDataBase.DbDriver != dbDriver)
            {
                currentDataCache.RDBMSDataBase.DbDriver.Close();
                currentDataCache.RDBMSDataBase.DbDriver = dbDriver;
            }

            // With no driver at all, nothing is written and no error is raised. A false result
            // from Save turns into an exception.
            if (currentDataCache.RDBMSDataBase.DbDriver != null)
            {
                currentDataCache.RDBMSDataBase.DbDriver.Open();
                if (!currentDataCache.RDBMSDataBase.Save()) throw new Exception("Save failed");
            }
        }

        public void SaveCopy(DbDriverInterface dbDriver)
        {
            try
            {
                // The copy uses its own DataBaseAccess, so the return's current DataBaseAccess and
                // driver stay attached to the previous file.
                DataBaseAccess savecopy = new DataBaseAccess(this);
                savecopy.SIN = _SIN;
                savecopy.InitFromMemory(this);
                savecopy.DbDriver = dbDriver;
                if (!savecopy.Save()) throw new Exception("Save failed");
            }
            catch (Exception)
            {
                throw;
            }
        }

        public void CloseDb()
        {
            // Closes the driver and drops the DataBaseAccess. A later Activated, SIN set or
            // SaveToDb rebuilds it from memory.
            if (currentDataCache != null && currentDataCache.RDBMSDataBase != null)
            {
                if (currentDataCache.RDBMSDataBase.DbDriver != null)
                    currentDataCache.RDBMSDataBase.DbDriver.Close();
                currentDataCache.RDBMSDataBase = null;
            }
        }

        public void CloseDriverDb()
        {
            // Only closes the driver and keeps both objects. Save calls Open again before writing.
            if (currentDataCache != null && currentDataCache.RDBMSDataBase != null && currentDataCache.RDBMSDataBase.DbDriver != null)
            {
                currentDataCache.RDBMSDataBase.DbDriver.Close();
            }
        }

        public void SaveAsToDb(DbDriverInterface dbDriver)
        {
            DumpMemory();
            // Dropping the current DataBaseAccess makes SaveToDb build a fresh one from memory and
            // bind it to the new driver.
            if (currentDataCache.RDBMSDataBase != null)
            {
                if (currentDataCache.RDBMSDataBase.DbDriver != null)
                    currentDataCache.RDBMSDataBase.DbDriver.Close();
                currentDataCache.RDBMSDataBase = null;
            }
            SaveToDb(dbDriver);
        }

        public void Save()
        {
            DumpMemory();
            // Requires a DataBaseAccess with a driver. The driver is reopened each time because
            // CloseDriverDb may have closed it.
            if (currentDataCache.RDBMSDataBase == null || currentDataCache.RDBMSDataBase.DbDriver == null)
                throw new Exception("Tax DB not set. Try use File->Save As menu instead.");
            currentDataCache.RDBMSDataBase.DbDriver.Open();
            if (!currentDataCache.RDBMSDataBase.Save()) throw new Exception("Save failed");
        }

        private void InitLoadedTables(DataTableCollection tables)
        {
            // A null collection, such as missing provincial tables, is ignored.
            if (tables == null)
                return;
            foreach (DataTable t in tables)
            {
                if (t.Rows.Count == 0)
                {
                    // populate one row
                    DataRow dr = t.NewRow();
                    // The SIN is read from UserInfo for each empty table, so UserInfo must already
                    // hold a row at activeReturn. UserInfo itself is never empty at that point,
                    // since loading or Initialize gave it a row.
                    int curren = Convert.ToInt32(FindTable("UserInfo").Rows[activeReturn]["SIN"]);
                    foreach (DataColumn dc in t.Columns)
                    {
                        if (dc.DataType.ToString().Equals("System.Double"))
                            dr[dc.ColumnName] = 0.0;
                        if (dc.DataType.ToString().Equals("System.Int32"))
                            dr[dc.ColumnName] = 0;
                    }
                    dr["SIN"] = curren;
                    t.Rows.Add(dr);
                    t.AcceptChanges();  // so that IsChanged if false
                }
                else
                {
                    // fix nulls
                    foreach (DataRow dr in t.Rows)
                    {
                        foreach (DataColumn dc in t.Columns)
                        {
                            // Only null cells are touched, and only Double and Int32 columns. Null
                            // strings and other types stay null.
                            if (dr.IsNull(dc.Ordinal))
                            {
                                if (dc.DataType.ToString().Equals("System.Double"))
                                    dr[dc.ColumnName] = 0.0;
                                else if (dc.DataType.ToString().Equals("System.Int32"))
                                    dr[dc.ColumnName] = 0;
                            }
                        }
                    }

                }
                // Raised after each table is normalised and before the handlers are rehooked in
                // the second loop.
                TableLoaded(t.TableName);
            }
            // add dchange handler
            foreach (DataTable t in tables)
            {
                if (IsMultiColumnTable(t))
                {
                    DataColumnChangeEventHandler dh = Column_row_Changed;
                    try
                    {
                        t.ColumnChanged -= dh;
                    }
                    catch (Exception) { }
                    t.ColumnChanged += dh;
                }
                else
                {
                    DataColumnChangeEventHandler dh = Column_Changed;
                    try
                    {
                        t.ColumnChanged -= dh;
                    }
                    catch (Exception) { }
                    t.ColumnChanged += dh;
                }
            }
        }

        private void ResetSin(int sin)
        {
            bool olddis = disableNotification;
            // Notification is off while every federal and provincial row is stamped. With
            // keepInMemDbNotification set, the handlers still raise ProcessMemDbColumnChanged but
            // neither set NeedsSave nor raise ProcessColumnChanged.
            disableNotification = true;
            // fed
            foreach (DataTable dt in FedTables)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    dr["SIN"] = sin;
                }
            }
            // prov
            if (ProvTables != null)
            {
                foreach (DataTable dt in ProvTables)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        dr["SIN"] = sin;
                    }
                }
            }
            disableNotification = olddis;
        }

        public void Close()
        {
            if (taxProcessors != null)
            {
                taxProcessors.Clear();
                taxProcessors = null;
            }
            if (currentDataCache != null)
            {
                // A linked return also removes its spouse's return from TaxApplication, using
                // SpouseSIN read before the tables are disposed.
                if (currentDataCache.MemDatabase.IsLinkedReturn)
                {
                    TaxApplication.RemoveReturn(GetNumber("UserInfo", "SpouseSIN"));
                }
                TaxApplication.RemoveReturn(_SIN);
                _SIN = -1;
                _ID = -1;
                // After this, IsOpen is false and FindTable returns null. Members that use
                // currentDataCache directly must not be called.
                currentDataCache.MemDatabase.ProvincialDataDb = null;
                currentDataCache.MemDatabase.Dispose();
                currentDataCache.MemDatabase = null;
                currentDataCache = null;
            }
            // Forces a collection so the dropped processors and tables are released at once.
            GC.Collect();  // we are sure to release the processors..
        }

        public bool IsOpen
        {
            get
            {
                return currentDataCache != null;
            }
        }

        public int NumberOfReturns()
        {
            return TaxApplication.NumberOfReturns();
        }

        public int Activate(int sin)
        {
            return TaxApplication.Activate(sin);
        }

        public void ActivateSpouseReturn()
        {
            // Does nothing for an unlinked return. Otherwise the spouse is activated by SpouseSIN.
            if (!currentDataCache.MemDatabase.IsLinkedReturn)
                return;
            TaxApplication.Activate(GetNumber("UserInfo", "SpouseSIN"));
        }

        public bool SinExists(int sin)
        {
            return TaxApplication.SinExists(sin);
        }

        public bool Loading { get { return loadings; } set { loadings = value; } }
        public TaxDataRep DataCache { get { return currentDataCache.MemDatabase; } }

        public DataTableCollection FedTables
        {
            get { return currentDataCache.MemDatabase.GetFedTables(); }
        }

        public DataTableCollection ProvTables
        {
            get { return currentDataCache.MemDatabase.GetProvTables(); }
        }

        public DataTable FindTable(string tabName)
        {
            if (currentDataCache == null)
                return null;
            return currentDataCache.FindTable(tabName);
        }

        #region entry name-value holder
        /// <summary>
        /// _spid and _spEngineMgr cache the spouse lookups and are reset by ClearLinks. _provSymb
        /// is the ProvSymbol fallback. The three entry fields are plain storage with no side
        /// effects.
        /// </summary>
        private int _spid = -1;
        private TaxEngineManager _spEngineMgr;
        private string _provSymb = "";
        private string _entryColName = "";
        private string _entryTabName = "";
        private int _entryColIndex = -1;

        public string EntryColumnName
        {
            get { return _entryColName; }
            set { _entryColName = value; }
        }
        public string EntryTableName
        {
            get { return _entryTabName; }
            set { _entryTabName = value; }
        }
        public int EntryColIndex
        {
            get { return _entryColIndex; }
            set { _entryColIndex = value; }
        }
        #endregion entry name-value holder


        #region DataCache handler
        // interface to database element events
        private void Column_Changed(object sender, DataColumnChangeEventArgs e)
        {
            // see if we accept notification
            if (disableNotification || loadings)
            {
                // While suspended or loading, and with in-memory notification off, the only work
                // done is to note a change to the table watched by SuspendProcessing(string), and
                // only while disableNotification is set. With in-memory notification on, the code
                // falls through and raises ProcessMemDbColumnChanged only.
                if (!keepInMemDbNotification)
                {
                    if (disableNotification && !string.IsNullOrEmpty(_watchTableName) && _watchTableName.Equals(e.Row.Table.TableName))
                        _isTableModified = true;
                    return;
                }
            }

            ProcessColumnChangedEventArgs args = new ProcessColumnChangedEventArgs(e.Row.Table.TableName,
                e.Column.ColumnName, -1, e.Row[e.Column.ColumnName]);
            OnProcessMemDbColumnChanged(args);
            // see if we accept
            if (disableNotification || loadings)
                return;

            // NeedsSave is set only for live edits. Changes made while loading or suspended leave
            // it untouched.
            currentDataCache.MemDatabase.NeedsSave = true;
            // and fire column change
            OnProcessColumnChanged(args);
        }

        private void Column_row_Changed(object sender, DataColumnChangeEventArgs e)
        {
            // see if we accept notification
            if (disableNotification || loadings)
            {
                // Same gating as Column_Changed, except that no table-watch flag is recorded here.
                if (!keepInMemDbNotification)
                    return;
            }

            // Rows still being filled, with SIN or Seq not yet set, raise nothing. AddForm's SIN
            // assignment before its Seq assignment is an example.
            if (e.Row.IsNull("Seq") || e.Row.IsNull("SIN"))
                return;

            // Seq is passed as the row id, so listeners address the row the same way GetData and
            // SetData do.
            ProcessColumnChangedEventArgs args = new ProcessColumnChangedEventArgs(e.Row.Table.TableName,
                e.Column.ColumnName, Convert.ToInt32(e.Row["Seq"]), e.Row[e.Column.ColumnName]);
            OnProcessMemDbColumnChanged(args);
            // see if we accept
            if (disableNotification || loadings)
                return;

            currentDataCache.MemDatabase.NeedsSave = true;
            // and fire column change
            OnProcessColumnChanged(args);
        }

        private void dt_RowDeleted(object sender, DataRowChangeEventArgs e)
        {
        }

        /// <summary>
        /// While true, edits neither set NeedsSave nor raise ProcessColumnChanged.
        /// keepInMemDbNotification decides whether ProcessMemDbColumnChanged still fires meanwhile.
        /// </summary>
        private bool disableNotification;
        private bool keepInMemDbNotification;
        protected virtual void OnProcessColumnChanged(ProcessColumnChangedEventArgs e)
        {
            if (ProcessColumnChanged != null)
                ProcessColumnChanged(this, e);
        }

        protected virtual void OnProcessMemDbColumnChanged(ProcessColumnChangedEventArgs e)
        {
            if (ProcessMemDbColumnChanged != null)
                ProcessMemDbColumnChanged(this, e);
        }

        public bool DisableNotification
        {
            get { return disableNotification; }
            set
            {
                // Clearing the flag always calls FireProcessEndProcessing, even if it was already
                // false.
                disableNotification = value;
                if (!disableNotification)
                    TaxApplication.FireProcessEndProcessing(this);
            }
        }

        public void SuspendProcessing()
        {
            SuspendProcessing(false);
        }

        public void SuspendProcessing(bool keepInMemNotification)
        {
            // Without the flag, the default overload silences even ProcessMemDbColumnChanged for
            // the duration.
            keepInMemDbNotification = keepInMemNotification;
            DisableNotification = true;
        }

        public void ResumeProcessing()
        {
            // keepInMemDbNotification stays true after resuming. It has no effect while both flags
            // are clear, but it lets ProcessMemDbColumnChanged through if Loading is set later.
            keepInMemDbNotification = true;
            DisableNotification = false;
        }

        public void SuspendProcessing(string tableName)
        {
            // No nesting: when already suspended, the call is ignored and the outer suspension
            // keeps its own watch.
            if (DisableNotification)
                return;

            keepInMemDbNotification = true;
            DisableNotification = true;
            _isTableModified = false;
            _watchTableName = tableName;
        }

        /// <summary>
        /// Resume and process a table refresh only if the monitored table was modifiy in the mean time
        /// </summary>
        /// <param name="tableName">The table that will be monitored</param>
        public void ResumeProcessing(string tableName)
        {
            // Without a prior SuspendProcessing(string), nothing happens. The refresh is raised
            // only when the same table name is passed and _isTableModified was set. Column_Changed
            // sets it only while in-memory notification is off. The watch is cleared either way.
            if (string.IsNullOrEmpty(_watchTableName))
                return;

            keepInMemDbNotification = true;
            DisableNotification = false;
            if (_isTableModified && tableName.Equals(_watchTableName))
                RefreshTable(tableName);
            _isTableModified = false;
            _watchTableName = "";
        }

        public bool EnableInMemDbNotification
        {
            get { return keepInMemDbNotification; }
            set { keepInMemDbNotification = value; }
        }

        public void StartTransaction()
        {
            // Returns when already suspended. The flag is set before the spouse call, so when the
            // spouse calls back into this return, the guard stops the recursion.
            if (disableNotification)
                return;

            keepInMemDbNotification = true;
            disableNotification = true;
            if (IsLinkedReturns && SpouseReturnId != -1)
                TaxApplication.EngineForId(SpouseReturnId).StartTransaction();
        }

        public void CommitTransaction()
        {
            if (!disableNotification)
                return;

            // FireEndLoading runs while the flags are still set. They are cleared before the
            // spouse is told, so the spouse's call back returns at the guard.
            TaxApplication.FireEndLoading(this);
            keepInMemDbNotification = false;
            disableNotification = false;
            if (IsLinkedReturns && SpouseReturnId != -1)
                TaxApplication.EngineForId(SpouseReturnId).CommitTransaction();
        }

        /// <summary>
        /// Refreshes the Interface for specific table
        /// </summary>
        /// <param name="tableName"></param>
        public void RefreshTable(string tableName)
        {
            // Only raises ProcessTableRefresh; no data is read or changed.
            if (ProcessTableRefresh != null)
                ProcessTableRefresh(this, tableName);
        }

        /// <summary>
        /// Refreshes the Interface for a specific column in a table row object
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colName"></param>
        /// <param name="rowid"></param>
        /// <param name="val"></param>
        public void RefreshTable(string tableName, string colName, int rowid, string val)
        {
            // Raises ProcessColumnChanged directly, even while notification is disabled, without
            // touching the data or NeedsSave.
            ProcessColumnChangedEventArgs eo = new ProcessColumnChangedEventArgs(tableName,
                colName, rowid, val);
            OnProcessColumnChanged(eo);
        }

        private bool _isTableModified;
        private string _watchTableName = "";

        public delegate void ProcessTableRefreshEventHandler(object sender, string tableName);
        public event ProcessTableRefreshEventHandler ProcessTableRefresh;

        public delegate void ProcessColumnChangedEventHandler(object sender, ProcessColumnChangedEventArgs args);
        public event ProcessColumnChangedEventHandler ProcessColumnChanged;
        // for tablerow linking at memdb level
        public event ProcessColumnChangedEventHandler ProcessMemDbColumnChanged;

        public delegate void StartRefreshReturnEventHandler(object sender);
        public event StartRefreshReturnEventHandler StartRefreshReturn;

        public delegate void EndRefreshReturnEventHandler(object sender);
        public event EndRefreshReturnEventHandler EndRefreshReturn;

        // set when we update a linked return
        private bool _refreshingLinkedReturns;

        /// <summary>
        /// Refreshes the Interface for every table in return
        /// </summary>
        public void RefreshReturn()
        {
            // Does nothing without a DataBaseAccess. Every table it reports as loaded is
            // refreshed, then each queued processor runs with notification off. The table names
            // they return are refreshed only after all have run, so listeners see the final
            // values. Notification ends enabled regardless of its state before.
            if (currentDataCache.RDBMSDataBase != null)
            {
                if (StartRefreshReturn != null)
                    StartRefreshReturn(this);
                foreach (string tableName in currentDataCache.RDBMSDataBase.LoadedTables)
                {
                    RefreshTable(tableName);
                }
                // update all processors
                if (currentDataCache.RDBMSDataBase.ProcessorToRefresh != null)
                {
                    StringCollection stc = new StringCollection();
                    bool acceptRefresh = !disableNotification;
                    disableNotification = true;
                    foreach (TaxFormProcessor tfp in currentDataCache.RDBMSDataBase.ProcessorToRefresh)
                    {
                        stc.Add(tfp.ProcessForm());
                    }
                    foreach (string s in stc)
                    {
                        RefreshTable(s);
                    }
                    disableNotification = false;
                }
                if (EndRefreshReturn != null)
                    EndRefreshReturn(this);
            }
        }
        #endregion DataCache handler

        #region race properties

        public bool IsNumeric(string tableName, string columnName)
        {
            // Classifies by the type name text. Int16, Int32, Double and Decimal count as numeric.
            // An unknown table or column gives false.
            DataTable dt = FindTable(tableName);
            if (dt != null && dt.Columns[columnName] != null)
            {
                string colType = dt.Columns[columnName].DataType.ToString();
                if (colType.Contains("Double") || colType.Contains("Int") || colType.Contains("Decimal") || colType.Contains("Float"))
                    return true;
            }
            return false;
        }


        #endregion


        #region special fields

        public bool CanBeNegative(string tableName, string colName)
        {
            // The fixed pairs are checked first, then T1135 column prefixes. ("T1135", "L2_6_3")
            // is allowed through the L2_6 prefix, while ("T1135", "L4_5") is not.
            for (int i = 0; i < NegativeFields.GetLength(0); i++)
            {
                if (NegativeFields[i, 0].Equals(tableName) && NegativeFields[i, 1].Equals(colName))
                    return true;
            }
            // post 2012 new fields
            if (tableName.Equals("T1135"))
            {
                if (colName.Equals("GorP")
                || colName.StartsWith("L1_5")
                || colName.StartsWith("L2_5")
                || colName.StartsWith("L2_6")
                || colName.StartsWith("L3_5")
                || colName.StartsWith("L3_6")
                || colName.StartsWith("L4_7")
                || colName.StartsWith("L5_5")
                || colName.StartsWith("L5_6")
                || colName.StartsWith("L6_5")
                || colName.StartsWith("L6_6")
                || colName.StartsWith("L7_5")
                || colName.StartsWith("L7_6"))
                    return true;
            }
            return false;
        }

        #endregion special fields

        #region set methods

        public void SetData(string tableName, string colName, object inVal)
        {
            // Writes go to row 0, which SetData resolves to the activeReturn row.
            SetData(currentDataCache, tableName, colName, 0, inVal);
        }

        public void SetData(string tableName, string colName, int row, object inVal)
        {
            SetData(currentDataCache, tableName, colName, row, inVal);
        }

        public void SetData(DataTable dt, string colName, int row, object inVal)
        {
            SetData(currentDataCache, dt, colName, row, inVal);
        }

        public void SetData(DataTable dt, string colName, object inVal)
        {
            SetData(currentDataCache, dt, colName, 0, inVal);
        }

        public void SetData(int retId, string tableName, string colName, int row, object inVal)
        {
            TaxApplication.EngineForId(retId).SetData(tableName, colName, row, inVal);
        }

        /// <summary>
        /// A negative id is ignored here, but the five-argument overload above passes any id
        /// straight to TaxApplication.
        /// </summary>
        public void SetData(int retId, string tableName, string colName, object inVal)
        {
            if (retId < 0)
                return;
            TaxApplication.EngineForId(retId).SetData(tableName, colName, 0, inVal);
        }

        private void SetData(DataBaseInterface dataCache, string tableName, string colName, int row, object inVal)
        {
            try
            {
                // sanity
                if (dataCache == null)
                    return;
                DataTable tmptab = dataCache.FindTable(tableName);
                SetData(dataCache, tmptab, colName, row, inVal);
            }
            catch (Exception) { }
        }

        private void SetData(DataBaseInterface dataCache, DataTable dt, string colName, int row, object inVal)
        {
            // see if it s null
            object val = inVal;
            // Null values and missing tables are ignored, so no cell can be set to null through
            // SetData. An unknown column makes the type lookup throw, and the catch returns.
            if (dataCache == null || inVal == null)
                return;

            if (dt == null) return; // && row == -1
            string tableName = dt.TableName;

            string colType = "";
            try
            {
                colType = dt.Columns[colName].DataType.ToString();
                // see if it s number but empty
                if (val.ToString().Length == 0)
                {
                    if (colType.Equals("System.Double"))
                        val = 0.0;
                    else if (colType.Equals("System.Int32"))
                        val = 0;
                    else if (colType.Equals("System.Int16"))
                        val = (Int16)0;
                }
            }
            catch (Exception) { return; }


            // String columns get the trimmed text. Strings bound for numeric columns lose their
            // commas and are parsed with the current culture: "1,234.50" becomes 1234.5, and "abc"
            // becomes 0.0. Non-string values pass through unconverted.
            if (colType.Equals("System.String"))
                val = val.ToString().Trim();
            else if (val.GetType().ToString().Equals("System.String"))
            {
                string newval = val.ToString().Replace(",", "");
                if (colType.Equals("System.Double"))
                {
                    double nb = 0.0;
                    if (double.TryParse(newval, out nb) == false)
                        val = 0.0;
                    else
                        val = nb;
                }
                else if (colType.Equals("System.Int32"))
                {
                    int nb = 0;
                    if (int.TryParse(newval, out nb) == false)
                        val = 0;
                    else
                        val = nb;
                }
                else if (colType.Equals("System.Int16"))
                {
                    Int16 nb = 0;
                    if (Int16.TryParse(newval, out nb) == false)
                        val = (Int16)0;
                    else
                        val = nb;
                }
            }

            // see if it s different !
            if (GetData(dataCache, dt, colName, row).Equals(val))
                return;

            currentDataCache.MemDatabase.NeedsSave = true;

            if (dt != null && dt.Columns[colName] != null)
            {
                // see if it is a sin set
                if (colName.Equals("SIN") && tableName.Equals("UserInfo"))
                {
                    DataTableCollection tabCost;
                    bool acceptRefresh = disableNotification;
                    disableNotification = true;
                    tabCost = dataCache.MemDatabase.GetFedTables();
                    foreach (DataTable tmpdt in tabCost)
                    {
                        foreach (DataRow tmprw in tmpdt.Rows)
                            tmprw["SIN"] = val;
                    }
                    tabCost = dataCache.MemDatabase.GetProvTables();
                    if (tabCost != null)
                    {
                        foreach (DataTable tmpdt in tabCost)
                        {
                            foreach (DataRow tmprw in tmpdt.Rows)
                                tmprw["SIN"] = val;
                        }
                    }
                    disableNotification = acceptRefresh;
                }
                else if (row > 0)
                {
                    bool found = false;
                    // Fast path when the row at index row has Seq equal to row. Otherwise every
                    // row with a matching Seq is written, so duplicate Seqs all receive the value.
                    // Seq is unboxed as int.
                    if (row < dt.Rows.Count && row == (int)dt.Rows[row]["Seq"])
                    {
                        found = true;
                        dt.Rows[row][colName] = val;
                    }
                    else
                        foreach (DataRow r in dt.Rows)
                        {
                            if (row == (int)r["Seq"])
                            {
                                found = true;
                                r[colName] = val;
                            }
                        }
                    // A missing Seq extends the table: with 2 rows and row 5, rows with Seq 2, 3,
                    // 4 and 5 are appended, with zeroed numerics and the first row's SIN, and only
                    // Seq 5 gets the value. An empty table makes Rows[0] throw, and the write is
                    // dropped.
                    if (!found)
                    {
                        try
                        {
                            bool olddis = disableNotification;
                            disableNotification = true;
                            DataRow last = null;
                            for (int r = dt.Rows.Count; r <= row; r++)
                            {
                                // adding complete rows, other fiels are null and will return 0
                                last = dt.NewRow();
                                foreach (DataColumn dc in dt.Columns)
                                {
                                    if (dc.DataType.ToString().Equals("System.Double"))
                                        last[dc.ColumnName] = 0.0;
                                    if (dc.DataType.ToString().Equals("System.Int32"))
                                        last[dc.ColumnName] = 0;
                                }
                                last["SIN"] = dt.Rows[0]["SIN"];
                                last["Seq"] = r;
                                dt.Rows.Add(last);
                            }
                            disableNotification = olddis;
                            if (last != null)
                                last[colName] = val;
                        }
                        catch (Exception)
                        { return; }
                    }
                }
                else
                {
                    // Row 0 and negative rows write the activeReturn row.
                    dt.Rows[activeReturn][colName] = val;
                }
                // Accepting the whole table after each write keeps every row Unchanged. Change
                // tracking therefore goes through NeedsSave and the events, not RowState.
                dt.AcceptChanges(); // so that CurrentCost !== HistoryCost
            }
        }

        public void RefreshIfLinkedReturn(string tableName)
        {
            // The flag stops a refresh started here from starting another one. Only linked returns
            // react, and only for T1032. An exception during the refresh is swallowed after the
            // flag is cleared.
            if (_refreshingLinkedReturns)
                return;

            if (!IsLinkedReturns)
                return;
            // we only take into account the T1032 table
            if (! tableName.Equals("T1032"))
                return;
            try
            {
                _refreshingLinkedReturns = true;
                TaxApplication.FireRefreshLinkedReturnsToStart(this);
                TaxApplication.RefreshIfLinkedReturn(tableName);
                TaxApplication.FireRefreshLinkedReturnsEnd(this);
            }
            catch (Exception)
            {
                _refreshingLinkedReturns = false;
            }

            _refreshingLinkedReturns = false;
        }

        #endregion set methods

        #region get methods
        public int RowCount(string tableName)
        {
            int foundrows = 0;
            DataTable dt = FindTable(tableName);
            if (dt == null)
                return foundrows;

            // Counts only rows whose SIN matches UserInfo's, so rows not yet stamped with the
            // current SIN are left out. A missing table gives 0, and SIN cells are unboxed as int.
            int sin = (int)currentDataCache.MemDatabase.UserInfo.Rows[activeReturn]["SIN"];
            foreach (DataRow tmprw in dt.Rows)
            {
                // we always have one at least
                if (sin == (int)tmprw["SIN"])
                    foundrows++;
            }
            return foundrows;
        }
        public int RowCount(DataTable dt)
        {
            int foundrows = 0;
            if (dt == null)
                return foundrows;

            int sin = (int)currentDataCache.MemDatabase.UserInfo.Rows[activeReturn]["SIN"];
            foreach (DataRow tmprw in dt.Rows)
            {
                // we always have one at least
                if (sin == (int)tmprw["SIN"])
                    foundrows++;
            }
            return foundrows;
        }

        private void AddForm(string frm, string tableName)
        {
            // A form already listed is left alone. Otherwise it is appended with Seq one above the
            // largest Seq seen, so Seqs 0, 2 and 1 give 3, and an empty table gives 1.
            bool found = false;
            DataTable sui = FindTable(tableName);
            int pos = 0;
            foreach (DataRow dr in sui.Rows)
            {
                if (dr["Name"].ToString().Equals(frm))
                {
                    found = true;
                    break;
                }
                else
                {
                    int poss = Convert.ToInt32(dr["Seq"]);
                    if (poss > pos)
                        pos = poss;
                }
            }
            if (!found)
            {
                DataRow fed = sui.NewRow();
                // The row is added before its fields are set, so each assignment raises the
                // multi-row handler. The SIN write is ignored there because Seq is still null.
                // Numeric columns other than these stay null.
                sui.Rows.Add(fed);
                fed["SIN"] = _SIN;
                fed["Seq"] = pos + 1;
                fed["Name"] = frm;
                sui.AcceptChanges();
            }
        }

        public void AddFedForm(string frm)
        {
            AddForm(frm, "UserFedForms");
        }

        public void AddProvForm(string frm)
        {
            AddForm(frm, "UserProvForms");
        }

        public void AddTSlipForm(string frm)
        {
            AddForm(frm, "UserTSlipForms");
        }


        private void RemoveForm(string frm, string tableName)
        {
            DataTable sui = FindTable(tableName);
            foreach (DataRow dr in sui.Rows)
            {
                if (dr["Name"].ToString().Equals(frm))
                {
                    // Clearing Name raises a change for the row before it goes. Returning right
                    // after Remove avoids continuing a foreach over the modified row collection.
                    // Only the first match is removed.
                    dr["Name"] = "";
                    sui.Rows.Remove(dr);
                    sui.AcceptChanges();
                    return;
                }
            }
        }

        public void RemoveFedForm(string frm)
        {
            RemoveForm(frm, "UserFedForms");
        }

        public void RemoveProvForm(string frm)
        {
            RemoveForm(frm, "UserProvForms");
        }

        public void RemoveTSlipForm(string frm)
        {
            RemoveForm(frm, "UserTSlipForms");
        }

        public StringCollection GetForms(string tableName)
        {
            StringCollection sc = new StringCollection();
            DataTable sui = FindTable(tableName);
            // Names come in row order, not Seq order, and empty names are included.
            foreach (DataRow dr in sui.Rows)
            {
                sc.Add(dr["Name"].ToString());
            }
            return sc;
        }

        public StringCollection GetFedForms() { return GetForms("UserFedForms"); }
        public StringCollection GetProvForms() { return GetForms("UserProvForms"); }
        public StringCollection GetTSlipForms() { return GetForms("UserTSlipForms"); }

        // int
        public int GetInt(string tableName, string columnName)
        {
            // The cell is unboxed as int. A non-Int32 value falls back to GetValue cast to int,
            // which truncates: 12.9 becomes 12.
            try
            {
                return (int)GetData(tableName, columnName);
            }
            catch (Exception)
            {
                return (int)GetValue(tableName, columnName);
            }
        }

        public int GetInt(DataTable dt, string columnName)
        {
            try
            {
                return (int)GetData(dt, columnName);
            }
            catch (Exception)
            {
                return (int)GetValue(dt, columnName);
            }
        }

        public int GetInt(string tableName, string columnName, int rowid)
        {
            try
            {
                return (int)GetData(tableName, columnName, rowid);
            }
            catch (Exception)
            {
                return (int)GetValue(tableName, columnName, rowid);
            }
        }

        // double
        public double GetValue(string tableName, string columnName)
        {
            // Excluded tables read as 0.0. A non-Double cell is parsed from its text: an Int32 7
            // becomes 7.0, and the "0" returned for a missing column becomes 0.0.
            try
            {
                // for faster loading excluded tables...
                if (TableExcluded(tableName))
                    return 0.0;
                return (double)GetData(tableName, columnName);
            }
            catch (Exception)
            {
                double val = 0.0;
                double.TryParse(GetData(tableName, columnName).ToString(), out val);
                return val;
            }
        }
        public double GetValue(DataTable dt, string columnName)
        {
            try
            {
                // This overload has no parse fallback, so any non-Double cell gives 0.0.
                return (double)GetData(dt, columnName);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        public double GetValue(int retId, string tableName, string columnName)
        {
            try
            {
                return (double)GetData(retId, tableName, columnName);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        public double GetDetailedAmount(string tableName)
        {
            double amount = 0.0;
            // Row ids 0 to RowCount-1 are resolved by Seq. With 3 matching rows, Seqs 0, 1 and 2
            // are summed. RowCount is evaluated again on each pass.
            for (int cpt = 0; cpt < RowCount(tableName); cpt++)
                amount += GetValue(tableName, "Amount", cpt);
            return amount;
        }

        public double GetDetailedAmount(DataTable dt)
        {
            double amount = 0.0;
            for (int cpt = 0; cpt < RowCount(dt); cpt++)
                amount += GetValue(dt, "Amount", cpt);
            return amount;
        }

        public string GetProperty(PROPERTIES prop)
        {
            // The enum value is the row id, so CL_THEME_1 (0) reads the first row of Properties.
            return GetString(DataCache.Properties, "Pvalue", (int)prop);
        }

        public void SetProperty(PROPERTIES prop, string val)
        {
            SetData(DataCache.Properties, "Pvalue", (int)prop, val);
        }

        //string
        public string GetString(int retId, string tableName, string columnName)
        {
            try
            {
                return GetData(retId, tableName, columnName).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public double GetValue(string tableName, string columnName, int row)
        {
            try
            {
                if (TableExcluded(tableName))
                    return 0.0;
                // Any failure, including a non-Double cell, gives 0.0.
                return (double)GetData(currentDataCache, tableName, columnName, row);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        public double GetValue(DataTable dt, string columnName, int row)
        {
            try
            {
                return (double)GetData(currentDataCache, dt, columnName, row);
            }
            catch (Exception)
            {
                return 0.0;
            }
        }

        /// <summary>
        /// Return the int value of the cell
        /// </summary>
        /// <param name="tableName">table name</param>
        /// <param name="columnName">column name</param>
        /// <param name="row">row id</param>
        /// <returns>the int value at (table, column, row)</returns>
        public int GetNumber(string tableName, string columnName, int row)
        {
            try
            {
                if (TableExcluded(tableName))
                    return 0;
                // Convert.ToInt32 accepts doubles and numeric strings. A double is rounded to
                // even, so 3.5 gives 4 and 2.5 gives 2. Text such as "" throws and returns 0.
                return Convert.ToInt32(GetData(currentDataCache, tableName, columnName, row));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int GetNumber(string tableName, string columnName)
        {
            try
            {
                if (TableExcluded(tableName))
                    return 0;
                // Single-row read with the same conversion as the row overload. A missing table's
                // "0" gives 0.
                return Convert.ToInt32(GetData(currentDataCache, tableName, columnName));
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public int GetNumber(int retId, string tableName, string columnName)
        {
            // No guard on retId, unlike SetData(int, string, string, object).
            return TaxApplication.EngineForId(retId).GetNumber(tableName, columnName);
        }

        public string GetString(string tableName, string columnName, int row)
        {
            try
            {
                if (TableExcluded(tableName))
                    return "";
                return GetData(currentDataCache, tableName, columnName, row).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string GetString(DataTable dt, string columnName, int row)
        {
            try
            {
                if (TableExcluded(dt))
                    return "";
                return GetData(currentDataCache, dt, columnName, row).ToString();
            }
            catch (Exception)
            {
                return "";
            }
        }

        public string GetString(string tableName, string columnName)
        {
            // Not wrapped in try. It relies on the private GetData, which catches its own failures
            // and returns "", "0" or the cell.
            if (TableExcluded(tableName))
                return "";
            return GetData(currentDataCache, tableName, columnName).ToString();
        }

        public string GetString(DataTable dt, string columnName)
        {
            if (TableExcluded(dt))
                return "";
            return GetData(dt, columnName).ToString();
        }

        /// <summary>
        /// data getters
        /// </summary>
        public object GetData(int retId, string tableName, string columnName, int row)
        {
            return TaxApplication.EngineForId(retId).GetData(tableName, columnName, row);
        }

        public object GetData(int retId, string tableName, string columnName)
        {
            return TaxApplication.EngineForId(retId).GetData(tableName, columnName);
        }

        /// <summary>
        /// An unknown table name ends in the catch and reads as "".
        /// </summary>
        private object GetData(DataBaseInterface dataCache, string tableName, string columnName, int row)
        {
            try
            {
                return GetData(dataCache, dataCache.FindTable(tableName), columnName, row);
            }
            catch (Exception)
            {
                return "";
            }
        }

        private object GetData(DataBaseInterface dataCache, DataTable dt, string columnName, int row)
        {
            try
            {
                if (dt == null)
                    return "";

                // Row ids -1 and 0 read index 0 directly and ignore Seq. Other ids first try
                // Rows[row] when its Seq equals row, then scan. Seqs 0, 2 and 5 with row 5 fail
                // the index test and find the third row by scanning.
                if (row == -1 || row == 0)
                    return dt.Rows[0][columnName];
                if (row < dt.Rows.Count && row == (int)dt.Rows[row]["Seq"])
                    return dt.Rows[row][columnName];

                // search for the right row
                foreach (DataRow r in dt.Rows)
                {
                    if (row == (int)r["Seq"])
                        return r[columnName];
                }
                // didnt find anything, return null
                if (dt.Columns[columnName].DataType == typeof(System.Double))
                    return 0.0;
                if (dt.Columns[columnName].DataType == typeof(System.Int32))
                    return 0;
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Rows map a print field name (Field) to a Table and Col pair read through single-row
        /// GetData. It can only be set from outside.
        /// </summary>
        DataTable printMappingTable;

        public DataTable PrintMappingTable
        {
            set { printMappingTable = value; }
        }

        // retrieve data from print mapping
        public object GetPrintData(string tableName, string columnName)
        {
            // The lookup goes by columnName alone. No mapping table or no matching field gives
            // 0.0.
            if (printMappingTable == null) return 0.0;
            foreach (DataRow r in printMappingTable.Rows)
            {
                if (r["Field"].Equals(columnName))
                    return GetData(r["Table"].ToString(), r["Col"].ToString());
            }
            return 0.0;
        }

        private StringCollection _excludeList;
        /// <summary>
        /// Excluded tables read as typed zeros or "" through GetData, GetValue, GetNumber and
        /// GetString. Names are added at most once, and ClearExcludeList drops them all.
        /// </summary>
        public void ExcludeTable(string tabName)
        {
            // will add table to the exclude list : very usefull for loading faster
            if (_excludeList == null)
                _excludeList = new StringCollection();
            if (!_excludeList.Contains(tabName))
                _excludeList.Add(tabName);
        }

        public void ClearExcludeList()
        {
            _excludeList = null;
        }

        private bool TableExcluded(string tableName)
        {
            if (_excludeList != null && _excludeList.Contains(tableName))
                return true;
            return false;
        }

        private bool TableExcluded(DataTable dt)
        {
            if (_excludeList != null && _excludeList.Contains(dt.TableName))
                return true;
            return false;
        }

        public object GetData(string tableName, string columnName, int row)
        {
            // An excluded table still has its column looked up, so a Double column reads 0.0, an
            // Int32 column 0, and anything else "".
            if (_excludeList != null && _excludeList.Contains(tableName))
            {
                DataTable dt = currentDataCache.FindTable(tableName);
                if (dt.Columns.Contains(columnName))
                {
                    DataColumn dc = dt.Columns[columnName];
                    if (dc.DataType == typeof(System.Double))
                        return 0.0;
                    if (dc.DataType == typeof(System.Int32))
                        return 0;
                    return "";
                }
                return "";
            }
            else
                return GetData(currentDataCache, tableName, columnName, row);
        }

        public object GetData(DataTable dt, string columnName, int row)
        {
            if (_excludeList != null && _excludeList.Contains(dt.TableName))
            {
                if (dt.Columns.Contains(columnName))
                {
                    DataColumn dc = dt.Columns[columnName];
                    if (dc.DataType == typeof(System.Double))
                        return 0.0;
                    if (dc.DataType == typeof(System.Int32))
                        return 0;
                    return "";
                }
                return "";
            }
            else
                return GetData(currentDataCache, dt, columnName, row);
        }

        public object GetData(DataTable dt, string columnName)
        {
            return GetData(currentDataCache, dt, columnName);
        }

        public object GetData(string tableName, string columnName)
        {
            if (_excludeList != null && _excludeList.Contains(tableName))
            {
                DataTable dt = currentDataCache.FindTable(tableName);
                if (dt.Columns.Contains(columnName))
                {
                    DataColumn dc = dt.Columns[columnName];
                    if (dc.DataType == typeof(System.Double))
                        return 0.0;
                    if (dc.DataType == typeof(System.Int32))
                        return 0;
                    return "";
                }
                return "";
            }
            else
                return GetData(currentDataCache, tableName, columnName);
        }

        private object GetData(DataBaseInterface dataCache, DataTable dt, string columnName)
        {
            try
            {
                // Reads the activeReturn row. Any failure, such as an unknown column, gives the
                // string "0", not a typed zero.
                return dt.Rows[activeReturn][columnName];
            }
            catch (Exception)
            {
                return "0";
            }
        }

        private object GetData(DataBaseInterface dataCache, string tableName, string columnName)
        {
            try
            {
                // A closed cache gives "", and a missing table gives "0".
                if (dataCache == null)
                    return "";

                DataTable dt = dataCache.FindTable(tableName);
                if (dt == null)
                    return "0";
                return GetData(dataCache, dt, columnName);
            }
            catch (Exception)
            { }

            return "0";
        }

        public double GetMultiValue(DataTable dt, string columnName)
        {
            double amount = 0.0;
            // Sums every row, whatever its SIN or Seq, and silently skips nulls and non-Double
            // cells. Values 10.0, null and 2.5 give 12.5, and an unknown column gives 0.0.
            for (int j = 0; j < dt.Rows.Count; j++)
            {
                try
                {
                    if (!dt.Rows[j].IsNull(dt.Columns[columnName]))
                        amount += (double)dt.Rows[j][columnName];
                }
                catch (Exception)
                {
                }
            }
            return amount;
        }

        public double GetMultiValue(string tableName, string columnName)
        {
            if (TableExcluded(tableName))
                return 0.0;
            DataTable dt = FindTable(tableName);
            if (dt == null)
                return 0.0;
            return GetMultiValue(dt, columnName);
        }


        // math real function

        protected bool DblEqual(double val1, double val2)
        {
            // Both bounds are exclusive: 1.0 and 1.0005 are equal, while 1.0 and 1.002 are not.
            // DblPerEqual does the same with a tolerance of 0.00001.
            return ((val1 > val2 - 0.001 && val1 < val2 + 0.001) ? true : false);
        }

        protected bool DblPerEqual(double val1, double val2)
        {
            return ((val1 > val2 - 0.00001 && val1 < val2 + 0.00001) ? true : false);
        }

        /// <summary>
        /// Compute a T5 data amount based on the T5 table and the group's participation
        /// </summary>
        /// <param name="colName"></param>
        /// <returns></returns>
        public double GetT5Value(string colName)
        {
            double amount = 0.0;
            double perc = 1.0;

            DataTable t5 = DataCache.T5;

            if (t5 == null) return 0.0;
            // go through T5 row
            foreach (DataRow dr in t5.Rows)
            {
                try
                {
                    // Perc is a percentage. Negative values count as 0, while zero or over 100
                    // count as the full amount. An amount of 200 at Perc 50 adds 100, and 80 with
                    // Perc null or 0 adds 80.
                    perc = 1.0;
                    if (!dr.IsNull("Perc"))
                        perc = (double)dr["Perc"] / 100.0;
                    if (perc < 0.0) perc = 0.0;
                    else
                    if (DblPerEqual(perc, 0.0) || perc > 1.0) perc = 1.0;

                    // A cell that is not Double throws inside the try, and that row adds nothing.
                    if (!dr.IsNull(colName))
                        amount += (double)dr[colName] * perc;
                }
                catch (Exception)
                {
                }
            }

            return amount;
        }

        /// <summary>
        /// Go to a specific form
        /// </summary>
        /// <param name="sender">The form requesting the switch</param>
        /// <param name="toForm">The target form</param>
        public void GotoForm(object sender, string toForm)
        {
            TaxApplication.GotoForm(sender, toForm);
        }


        #endregion get methods

        #region tax form processor

        /// <summary>
        /// Since there are several forms processed at the same time, we must clear all when needed
        /// This happens when we load a return. 
        /// </summary>
        public void ClearProcessors()
        {
            // The next GetProcessor rebuilds every processor and rewrites the Seq rows, checking
            // ProvSymbol again for the Quebec variants.
            if (taxProcessors != null)
            {
                taxProcessors.Clear();
                taxProcessors = null;
            }
        }

        private static bool stopReport = false;

        /// <summary>
        /// Maps table names, optionally suffixed with "_" and a row id, to processor instances. One
        /// instance serves several names. It is null until the first GetProcessor.
        /// </summary>
        private Hashtable taxProcessors;
        private NetfileEfileHandlerInterface _NetfileEfileHandler;

        /// <summary>
        /// get a processor for this table, and a special row (for complex tables)
        /// </summary>
        /// <param name="tableName">the table name of the specific form</param>
        /// <param name="row">0 if this is a main form, otherwise the row id</param>
        /// <returns>the corresponding processor</returns>
        public TaxFormProcessor GetProcessor(string tableName, int row)
        {
            // Built once, with notification off, so the Seq rows created below raise no
            // ProcessColumnChanged and do not set NeedsSave. Hashtable.Add throws on a duplicate
            // key, so each name and suffix may appear once.
            if (taxProcessors == null)
            {
                taxProcessors = new Hashtable();
                bool acceptRefresh = disableNotification;
                disableNotification = true;
                TaxFormProcessor newProcessor;
                // the S3 form mapping all together
                newProcessor = new TaxFormS3Processor(this);
                // One schedule 3 processor serves all three table names.
                taxProcessors.Add("UserSchedule3", newProcessor);
                taxProcessors.Add("UserCapitalGain", newProcessor);
                taxProcessors.Add("AttachS3", newProcessor);

                // T2042
                // need at least main form
                TaxFormT2042Processor newT2042Processor;
                newT2042Processor = new TaxFormT2042Processor(this, 0);
                taxProcessors.Add("T2042P1", newT2042Processor);
                taxProcessors.Add("T2042P2", newT2042Processor);
                taxProcessors.Add("T2042P3", newT2042Processor);
                taxProcessors.Add("T2042P4", newT2042Processor);
                taxProcessors.Add("T2042P5", newT2042Processor);
                for (int i = 1; i < 6; i++)
                {
                    // SetData with a missing Seq appends rows up to it. After this loop, each
                    // T2042 page holds rows with Seq 1 to 5, one for each per-row processor.
                    SetData("T2042P1", "Seq", i, i);
                    SetData("T2042P2", "Seq", i, i);
                    SetData("T2042P3", "Seq", i, i);
                    SetData("T2042P4", "Seq", i, i);
                    SetData("T2042P5", "Seq", i, i);

                    newT2042Processor = new TaxFormT2042Processor(this, i);
                    taxProcessors.Add("T2042P1_" + i, newT2042Processor);
                    taxProcessors.Add("T2042P2_" + i, newT2042Processor);
                    taxProcessors.Add("T2042P3_" + i, newT2042Processor);
                    taxProcessors.Add("T2042P4_" + i, newT2042Processor);
                    taxProcessors.Add("T2042P5_" + i, newT2042Processor);
                }

                // T2124
                TaxFormT2124Processor newT2124Processor;
                // For Quebec, the row-0 processor is a TP80Processor, also registered under the
                // T2124 names, so federal and Quebec pages share one instance.
                bool isQuebec = ProvSymbol.Equals("QC");
                if (isQuebec)
                {
                    newT2124Processor = new TP80Processor(this, 0);
                    taxProcessors.Add("TP80P1", newT2124Processor);
                    taxProcessors.Add("TP80P2", newT2124Processor);
                    taxProcessors.Add("TP80P3", newT2124Processor);
                    taxProcessors.Add("TP80P4", newT2124Processor);
                    taxProcessors.Add("TP1086_23_12_p", newT2124Processor);
                }
                else
                    newT2124Processor = new TaxFormT2124Processor(this, 0);
                taxProcessors.Add("T2124P1", newT2124Processor);
                taxProcessors.Add("T2124P2", newT2124Processor);
                taxProcessors.Add("T2124P3", newT2124Processor);
                taxProcessors.Add("T2124P4", newT2124Processor);

                // no seq for main form (alias to the form itself)
                for (int i = 1; i < 24; i++)
                {
                    SetData("T2124P1", "Seq", i, i);
                    SetData("T2124P2", "Seq", i, i);
                    SetData("T2124P3", "Seq", i, i);
                    SetData("T2124P4", "Seq", i, i);
                    if (i>=18)
                        SetData("FCCA1972", "Seq", i, i);

                    // Rows 1 to 23 get per-row processors. For Quebec, rows 1 to 17 use
                    // TP80Processor, also registered under the TP80 names. Rows 18 to 23 always
                    // use TaxFormT2124Processor and are the only rows registered for FCCA1972.
                    if (!isQuebec || i >= 18)
                        newT2124Processor = new TaxFormT2124Processor(this, i);
                    else
                    {
                        // alias
                        SetData("TP80P1", "Seq", i, i);
                        SetData("TP80P2", "Seq", i, i);
                        SetData("TP80P3", "Seq", i, i);
                        SetData("TP80P4", "Seq", i, i);
                        SetData("TP80_1", "Seq", i, i);
                        SetData("TP1086_23_12_p", "Seq", i, i);

                        newT2124Processor = new TP80Processor(this, i);
                        taxProcessors.Add("TP80P1_" + i, newT2124Processor);
                        taxProcessors.Add("TP80P2_" + i, newT2124Processor);
                        taxProcessors.Add("TP80P3_" + i, newT2124Processor);
                        taxProcessors.Add("TP80P4_" + i, newT2124Processor);
                        taxProcessors.Add("TP80_1_" + i, newT2124Processor);
                        taxProcessors.Add("TP1086_23_12_p_" + i, newT2124Processor);
                    }

                    taxProcessors.Add("T2124P1_" + i, newT2124Processor);
                    taxProcessors.Add("T2124P2_" + i, newT2124Processor);
                    taxProcessors.Add("T2124P3_" + i, newT2124Processor);
                    taxProcessors.Add("T2124P4_" + i, newT2124Processor);
                    if (i>=18)
                        taxProcessors.Add("FCCA1972_" + i, newT2124Processor);
                }

                // T1163
                TaxFormT1163Processor newT1163Processor;
                newT1163Processor = new TaxFormT1163Processor(this);
                taxProcessors.Add("T1163P1", newT1163Processor);
                taxProcessors.Add("T1163P2", newT1163Processor);
                taxProcessors.Add("T1163P3", newT1163Processor);
                // T1175P1 and T1175P2 share the T1163 processor.
                taxProcessors.Add("T1175P1", newT1163Processor);

                // fed/quebec alias
                taxProcessors.Add("T1175P2", newT1163Processor);

                // T776
                TaxFormT776Processor newT776;
                // Same Quebec scheme for T776 over rows 1 to 11: TP128Processor instances also
                // answer to the TP128 and TP1086 names.
                if (isQuebec)
                {
                    newT776 = new TP128Processor(this, 0);
                    taxProcessors.Add("TP128", newT776);
                    taxProcessors.Add("TP1086_23_12", newT776);
                    taxProcessors.Add("TP1086_23_12A", newT776);
                }
                else
                    newT776 = new TaxFormT776Processor(this, 0);

                taxProcessors.Add("T776P1", newT776);
                taxProcessors.Add("T776P2", newT776);

                // no seq for main form (alias to the form itself)
                for (int i = 1; i < 12; i++)
                {
                    SetData("T776P1", "Seq", i, i);
                    SetData("T776P2", "Seq", i, i);
                    if (isQuebec)
                    {
                        // aliases
                        SetData("TP128", "Seq", i, i);
                        SetData("TP1086_23_12", "Seq", i, i);
                        SetData("TP1086_23_12A", "Seq", i, i);

                        newT776 = new TP128Processor(this, i);
                        taxProcessors.Add("TP128_" + i, newT776);
                        taxProcessors.Add("TP1086_23_12_" + i, newT776);
                        taxProcessors.Add("TP1086_23_12A_" + i, newT776);
                    }
                    else
                        newT776 = new TaxFormT776Processor(this, i);

                    taxProcessors.Add("T776P1_" + i, newT776);
                    taxProcessors.Add("T776P2_" + i, newT776);
                }

                // T777
                // need main form
                TaxFormT777Processor newT777Processor;
                newT777Processor = new TaxFormT777Processor(this, 0);
                taxProcessors.Add("T777", newT777Processor);

                // T777 has a main processor plus rows 1 and 2.
                for (int i = 1; i < 3; i++)
                {
                    SetData("T777", "Seq", i, i);

                    newT777Processor = new TaxFormT777Processor(this, i);
                    taxProcessors.Add("T777_" + i, newT777Processor);
                }

                // T657
                TaxFormT657Processor newT657Processor;
                newT657Processor = new TaxFormT657Processor(this);
                taxProcessors.Add("T657P1", newT657Processor);
                taxProcessors.Add("T657P2", newT657Processor);
                taxProcessors.Add("T657P3", newT657Processor);

                // UserOtherGST370
                TaxFormGST370Processor newGSTProcessor;
                newGSTProcessor = new TaxFormGST370Processor(this);
                taxProcessors.Add("GST370", newGSTProcessor);
                taxProcessors.Add("HST370_12", newGSTProcessor);
                taxProcessors.Add("HST370_13", newGSTProcessor);
                taxProcessors.Add("HST370_14", newGSTProcessor);

                // UserAMT
                TaxFormT691Processor newT691Processor;
                newT691Processor = new TaxFormT691Processor(this);
                taxProcessors.Add("T691", newT691Processor);

                // T2222
                TaxFormT2222Processor newT2222Processor;
                newT2222Processor = new TaxFormT2222Processor(this);
                taxProcessors.Add("T2222", newT2222Processor);
                taxProcessors.Add("T2222Att", newT2222Processor);

                // UserT1229
                TaxFormT1229Processor newT1229Processor;
                newT1229Processor = new TaxFormT1229Processor(this);
                taxProcessors.Add("T1229", newT1229Processor);

                // UserT1
                TaxFormT1AProcessor newT1AProcessor;
                newT1AProcessor = new TaxFormT1AProcessor(this);
                taxProcessors.Add("T1A", newT1AProcessor);

                // Restores the flag as it was before the build.
                disableNotification = acceptRefresh;
            }

            TaxFormProcessor result = null;
            // Row 0 reads the plain name. Other rows try the suffixed key and fall back to the
            // main processor: T777 row 5 finds no "T777_5" and gets "T777". A table without a
            // processor gives null.
            if (row != 0)
                result = taxProcessors[tableName + "_" + row] as TaxFormProcessor;

            if (result == null)
                result = taxProcessors[tableName] as TaxFormProcessor;

            return result;
        }
        #endregion

        #region public propagating static methods

        private void TableLoaded(string tableName)
        {
            // Raised for each table from InitLoadedTables and the load path of SetProvincialDb.
            if (ProcessTableLoaded != null)
                ProcessTableLoaded(this, tableName);
        }

        #region error reporting
        /// <summary>
        /// Error reporter
        /// </summary>
        /// <param name="sev">Error severity</param>
        /// <param name="msgId">Error type</param>
        public void ReportError(TaxEngineSeverity sev, MSGID msgId)
        {
            TaxApplication.ReportError(sev, msgId);
        }

        /// <summary>
        /// Error reporter
        /// </summary>
        /// <param name="sev">Error severity</param>
        /// <param name="msgId">Error type</param>
        /// <param name="val">The format string for the parameter</param>
        public void ReportError1(TaxEngineSeverity sev, MSGID msgId, string val)
        {
            // TaxEngineNLS builds the message text from msgId and val before it reaches
            // TaxApplication. ReportError2 does the same with two values.
            TaxApplication.ReportError(TaxEngineNLS.ErrorMessage1(msgId, val), sev);
        }

        /// <summary>
        /// Error reporter
        /// </summary>
        /// <param name="sev">Error severity</param>
        /// <param name="msgId">Error type</param>
        /// <param name="val1">The format string for the parameter</param>
        /// <param name="val2">The second format string for the parameter</param>
        public void ReportError2(TaxEngineSeverity sev, MSGID msgId, string val1, string val2)
        {
            TaxApplication.ReportError(TaxEngineNLS.ErrorMessage2(msgId, val1, val2), sev);
        }

        #endregion error reporting

        /// <summary>
        /// Raised by LinkReturns before the link is recorded and by ClearLinks after it is removed.
        /// </summary>
        public delegate void ProcessLinkChangedHandler();
        public event ProcessLinkChangedHandler ProcessLinkChanged;

        #endregion
    }
}
