/*
 * Provides the base behaviour for form components bound to a tax-engine table and column: number
 * formatting in the current form language, ordering by position on the form, saving and loading
 * the binding, and reading and writing the bound value. Data access goes through
 * TaxApplication.CurrentEngineManager, or for reads its spouse manager when the spouse flag is
 * set. The row and _rowId fields decide between single-value calls and row-indexed calls. The
 * localChange flag stops SetValue from writing while InitValue runs, and ignoreNotification stops
 * an engine change notification from being written back.
 */
namespace ZenleRex.Graphics
{
    public abstract class TaxFormWinFormComponent : TaxFormComponent, System.IComparable
    {
        public abstract object WinForm { get; }
        /// <summary>
        /// Formats with the "N" pattern at two decimals, then removes the decimal separator
        /// followed by "00", which leaves a grouped integer. In English 1234567 becomes
        /// "1,234,567.00" and then "1,234,567"; in French it becomes "1 234 567,00" and then "1 234
        /// 567". The separators and digit count are set on the shared static cultures on every
        /// call, which also changes what DblToString produces afterwards.
        /// </summary>
        protected static string IntToString(int inVal)
        {
            string strTemp = "";

            if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.French)
            {
                culture_FR.NumberFormat.NumberDecimalSeparator = ",";
                culture_FR.NumberFormat.NumberGroupSeparator = " ";
                culture_FR.NumberFormat.NumberDecimalDigits = 2;
                var separator = culture_FR.NumberFormat.NumberDecimalSeparator;

                strTemp = inVal.ToString("N", culture_FR);
                strTemp = strTemp.Replace(separator + "00", "");
            }
            else
            {
                culture_EN.NumberFormat.NumberDecimalSeparator = ".";
                culture_EN.NumberFormat.NumberGroupSeparator = ",";
                culture_EN.NumberFormat.NumberDecimalDigits = 2;
                var separator = culture_EN.NumberFormat.NumberDecimalSeparator;

                strTemp = inVal.ToString("N", culture_EN);
                strTemp = strTemp.Replace(separator + "00", "");
            }

            return strTemp;
        }

        /// <summary>
        /// Uses the shared cultures as they stand, so its separators and decimal count are those
        /// last written by IntToString, or the culture defaults before any IntToString call. For
        /// example, 1234.5 gives "1 234,50" in French once IntToString has run.
        /// </summary>
        protected static string DblToString(double dblVal)
        {
            if (ZenleRex.TaxEngine.TaxApplication.taxFormLanguage == ZenleRex.TaxEngine.TaxFormLanguage.French)
            {
                return dblVal.ToString("N",culture_FR);
            }
            return dblVal.ToString("N",culture_EN);
        }

        /// <summary>
        /// Works on a clone so the shared French culture is left untouched. It fixes the separators
        /// and two decimals, so the key for a value is the same whatever the form language or any
        /// earlier IntToString call: 1234.5 gives "1 234,50" and 1234 gives "1 234,00".
        /// </summary>
        protected static string DblToStringQCKey(double dblVal)
        {
            // special handling to ensure that the string is stored/accessed using the same approach
            System.Globalization.NumberFormatInfo nfKey = (System.Globalization.NumberFormatInfo)culture_FR.NumberFormat.Clone();
            nfKey.NumberDecimalSeparator = ",";
            nfKey.NumberGroupSeparator = " ";
            nfKey.NumberDecimalDigits = 2;
            return dblVal.ToString("N", nfKey);
        }


        /// <summary>
        /// Header int layout: bit 0 means binding fields follow, bit 1 means a row id is stored,
        /// and bit 2 means the spouse's value is read. Bits 4–11 hold the row id and bits 12–27 the
        /// help id. Read and Write must agree on this.
        /// </summary>
        private static int HAS_CALLBACK_MASK = 0x1;
        private static int HAS_ROWID_MASK = 0x2;
        private static int GET_SP_VAL_MASK = 0x4;

        private static int ROWID_MASK = 0xFF0;
        private static int HELPID_MASK = 0xFFFF000;

        public static System.Collections.Hashtable InputFields = new System.Collections.Hashtable();
        public static System.Collections.Hashtable OutputFields = new System.Collections.Hashtable();
        public static System.Collections.Hashtable OtherFields = new System.Collections.Hashtable();
        
        private string tableName;
        private string columnName;
        private string functionName;
        private ZenleRex.Graphics.FieldType fieldType;
        private string linkedForm;
        private bool ignoreNotification;
        /// <summary>
        /// row is an offset added to _rowId when both are set, with -1 meaning unset; _rowId is the
        /// base row, and -1 marks the component as not multi-row.
        /// </summary>
        private int row;
        private int _rowId;
        private int _helpId;
        private bool localChange;
        private object parentColor;
        /// <summary>
        /// Set by Read when the stored table name is "Print"; GetValue then fetches print data
        /// keyed by the component name.
        /// </summary>
        private bool forPrintOnly;
        private bool _getSpouceValue;
        protected string componentName;

        private static System.Globalization.CultureInfo culture_FR = System.Globalization.CultureInfo.CreateSpecificCulture("fr-CA");
        private static System.Globalization.CultureInfo culture_EN = System.Globalization.CultureInfo.CreateSpecificCulture("en-CA");
        
        /// <summary>
        /// The defaults describe an unbound component: empty names, the DontCare field type, no row
        /// or row id, and help id 0. Write stores such a component as a header-only record.
        /// </summary>
        public TaxFormWinFormComponent()
        {
            componentName = "";
            this.tableName = "";
            this.columnName = "";
            this.functionName = "";
            this.linkedForm = "";
            this.fieldType = ZenleRex.Graphics.FieldType.DontCare;
            this.ignoreNotification = false;
            this.localChange = false;
            this.row = -1;
            this._rowId = -1;
            this._helpId = 0;
            this.forPrintOnly = false;
        }

        public virtual void Dispose()
        {
        }

        protected virtual STPoint StartPoint { 
            get {
                return new STPoint(0, 0);
            }
        }

        /// <summary>
        /// Orders components top to bottom, then left to right, by StartPoint. If this starts at
        /// (10, 20) and cmp at (5, 30), cmp's Y is larger, so the result is -1 and this sorts
        /// first. Any object that is not a TaxFormWinFormComponent, including null, also gives -1,
        /// and components that keep the base StartPoint of (0, 0) compare equal.
        /// </summary>
        public virtual int CompareTo(object cmp)
        {
            TaxFormWinFormComponent comp = cmp as TaxFormWinFormComponent;
            if (comp == null)
                return -1;

            STPoint sp = comp.StartPoint;
            STPoint tp = StartPoint;

            if (sp.Y > tp.Y)
                return -1;
            if (sp.Y < tp.Y)
                return 1;
            if (sp.X > tp.X)
                return -1;
            if (sp.X < tp.X)
                return 1;
            return 0;
        }

        public virtual string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        /// <summary>
        /// Returns true if the component has recieved focus
        /// </summary>
        public virtual bool GotFocus
        {
            get { return false; }
        }

        /// <summary>
        /// Returns true if the components wants to recieve tab focus
        /// </summary>
        public virtual bool SupportsTab
        {
            get { return false; }
        }

        /// <summary>
        /// Raised when the mouse is down on the form and  component can change the field for focus
        /// </summary>
        public virtual void MouseDown() { }

        /// <summary>
        /// Depends only on _rowId, so a component with a row offset but no row id is not counted as
        /// multi-row.
        /// </summary>
        public bool IsMultiRow
        {
            get { return _rowId != -1; }
        }

        public object ParentColor
        {
            get { return parentColor; }
            set { parentColor = value; }
        }

        public ZenleRex.Graphics.FieldType ComponentFieldType
        {
            get { return fieldType; }
            set { fieldType = value; }
        }

        public int Row
        {
            get 
            {
                // With a row id of 4 and an offset of 2 the result is 6; with only the row id it
                // is 4; with neither set it is row's value, -1.
                if (_rowId >= 0 && row >= 0)
                {
                    return _rowId + row;       // multi components return their specific row - row 0 - multi component of 2 rows return their RowId to access current column
                }
                else if (_rowId != -1)
                {
                    return _rowId;
                }
                else
                {
                    return row;
                }
            }

            set
            {
                // Keeps the offset only when the table name is set and the engine reports a
                // multi-row table; otherwise it stores -1. TableName therefore has to be assigned
                // before Row, and a current engine manager is needed whenever the table name is
                // non-empty.
                if (!string.IsNullOrEmpty(tableName) && ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.IsMultiRowTable(tableName))
                {
                    row = value;
                }
                else
                {
                    row = -1;
                }
            }
        }

        public int RowId
        {
            get { return _rowId; }
            set { _rowId = value; }
        }

        public int HelpId
        {
            get { return _helpId; }
            set { _helpId = value; }
        }

        public string LinkedForm
        {
            get { return linkedForm; }
            set { linkedForm = value; }
        }

        protected bool IsInput
        {
            get
            {
                // InputOnly fields always count as input. InputSptLinked and LinkedOnly count only
                // while a current engine manager exists and reports linked returns, and no other
                // field type does.
                if ((ComponentFieldType == FieldType.InputOnly) ||
                    ((ComponentFieldType == FieldType.InputSptLinked) && (CurrentTaxEngineMgr != null) && (CurrentTaxEngineMgr.IsLinkedReturns)) ||
                    ((ComponentFieldType == FieldType.LinkedOnly) && (CurrentTaxEngineMgr != null) && (CurrentTaxEngineMgr.IsLinkedReturns)))
                {
                    return true;
                }
                return false;
            }
        }

        public ZenleRex.TaxEngine.TaxEngineManager CurrentTaxEngineMgr
        {
            // Reads the application-wide manager on every access, so a component follows whichever
            // manager is current at the time.
            get { return ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager; }
            set {}
        }

        private void ValueChangedCallBack(object sender, ZenleRex.TaxEngine.TaxEngineManager.ProcessColumnChangedEventArgs args)
        {
            // Set while SetValue writes the incoming value back, so any notification that this
            // write raises for the same component is ignored instead of recursing.
            if (ignoreNotification)
                return;

            // Matches on the raw row field, not the combined Row, so a component with a row id but
            // no offset (row -1) reacts only to events whose row is -1.
            if ((args.columnName.Equals(this.ColumnName)) && (args.tableName.Equals(this.TableName)) && (row == args.row))
            {
                ignoreNotification = true;
                SetValue(args.newValue);
                ignoreNotification = false;
            }
        }

        public virtual void InitValue()
        {
            // localChange is set before the call, so the base SetValue returns at once and writes
            // nothing to the engine; only an override of SetValue does anything with the value
            // read here. The flag also turns a nested InitValue call into a no-op.
            if (!localChange)
            {
                localChange = true;

                this.SetValue(GetValue());

                localChange = false;
            }
        }

        public override void Write(ZenleRex.Graphics.TaxFormWriterReader outFile)
        {
            // columnNameMask is 1 when tableName is non-empty. When both tableName and
            // functionName are empty, only the header int is written. Otherwise the callback bit
            // is set and the binding strings and the field type code follow.
            int columnNameMask = (tableName.Length == 0) ? 0 : 1;
            int functionNameMask = (functionName.Length == 0) ? 0 : 1;
            bool hasCallBack = (functionNameMask != 0);
            int firstInt = 0;

            // Row ids are kept in 8 bits and help ids in 16, so larger values lose their high
            // bits: a row id of 256 is stored as 0. For example, row id 3 and help id 5 give 0x2 |
            // 0x30 | 0x5000 = 0x5032 before the callback bit is added.
            if (_rowId != -1)
            {
                firstInt |= HAS_ROWID_MASK;
                firstInt |= ((_rowId << 4) & ROWID_MASK);
            }

            firstInt |= ((_helpId << 12) & HELPID_MASK);

            if (!hasCallBack && (columnNameMask == 0))
            {
                outFile.Write("Header", firstInt);
                base.Write(outFile);
                return;
            }

            // The spouse flag is stored only in this longer form, and Read looks for it only when
            // the callback bit is set. It therefore does not survive for a component whose table
            // and function names are both empty.
            firstInt |= HAS_CALLBACK_MASK;
            if (_getSpouceValue)
            {
                firstInt |= GET_SP_VAL_MASK;
            }

            outFile.Write("Header", firstInt);

            outFile.Write("TableName", tableName);
            outFile.Write("ColumnName", columnName);
            outFile.Write("FunctionName", functionName);
            outFile.Write("Link", linkedForm);

            // The field types map to the codes 1 to 8. Any other value is written as 0, which Read
            // matches to no case, so the field type keeps its value from before reading.
            int ft = 0;
            switch (fieldType)
            {
                case FieldType.InputOnly:
                    ft = 1;
                    break;

                case FieldType.OutputOnly:
                    ft = 2;
                    break;

                case FieldType.NotSupported:
                    ft = 3;
                    break;

                case FieldType.DontCare:
                    ft = 4;
                    break;

                case FieldType.Computed:
                    ft = 5;
                    break;

                case FieldType.Linked:
                    ft = 6;
                    break;

                case FieldType.InputSptLinked:
                    ft = 7;
                    break;

                case FieldType.LinkedOnly:
                    ft = 8;
                    break;
            }

            outFile.Write("FieldType", ft);

            // The base class data comes after this class's fields in both the header-only and the
            // full form, and Read consumes it last as well.
            base.Write(outFile);

        }

        public override void Read(ZenleRex.Graphics.TaxFormWriterReader inFile)
        {
            // Must consume values in the order Write produced them: the header; then, only when
            // the callback bit is set, TableName, ColumnName, FunctionName, Link and FieldType;
            // then the base class data.
            int value = inFile.ReadInt("Header");

            if ((value & HAS_ROWID_MASK) == HAS_ROWID_MASK)
            {
                // When the row id bit is clear, _rowId keeps its current value, which is -1 from
                // the constructor. The help id is always taken from the header and is 0 when none
                // was stored.
                _rowId = (value & ROWID_MASK) >> 4;
            }

            _helpId = (value & HELPID_MASK) >> 12;

            if ((value & HAS_CALLBACK_MASK) != HAS_CALLBACK_MASK)
            {
                base.Read(inFile);
                return;
            }

            _getSpouceValue = ((value & GET_SP_VAL_MASK) == GET_SP_VAL_MASK);

            tableName = inFile.ReadString("TableName");

            // The table name "Print" is kept as it is and also marks the component as print-only
            // for GetValue.
            if (tableName.Equals("Print"))
            {
                forPrintOnly = true;
            }

            columnName = inFile.ReadString("ColumnName");
            functionName = inFile.ReadString("FunctionName");
            linkedForm = inFile.ReadString("Link");

            value = inFile.ReadInt("FieldType");
            switch (value)
            {
                case 1:
                    fieldType = FieldType.InputOnly;
                    break;

                case 2:
                    fieldType = FieldType.OutputOnly;
                    break;

                case 3:
                    fieldType = FieldType.NotSupported;
                    break;

                case 4:
                    fieldType = FieldType.DontCare;
                    break;

                case 5:
                    fieldType = FieldType.Computed;
                    break;

                case 6:
                    fieldType = FieldType.Linked;
                    break;

                case 7:
                    fieldType = FieldType.InputSptLinked;
                    break;

                case 8:
                    fieldType = FieldType.LinkedOnly;
                    break;
            }

            base.Read(inFile);
        }

        public virtual string TableName
        {
            get { return tableName; }
            set { tableName = value; }
        }

        public virtual string ColumnName
        {
            get { return columnName; }
            set { columnName = value; }
        }

        public virtual bool IsGetSpouceValue
        {
            get { return _getSpouceValue; }
            set { _getSpouceValue = value; }
        }

        /// <summary>
        /// 'callback' invoked when the data of the component changes - a function name the tax engine will call back
        /// </summary>
        public virtual string FunctionName
        {
            get { return functionName; }
            set { functionName = value; }
        }

        public virtual void SetValue(object val)
        {

            // Returns without writing while InitValue runs, or while this method's own SetData
            // call is in progress, which blocks re-entry through change notifications.
            if (localChange)
            {
                return;
            }

            // For input-only fields the engine is told which table and column are being entered
            // before the write; these entry fields are cleared again at the end.
            if (ComponentFieldType == ZenleRex.Graphics.FieldType.InputOnly)
            {
                ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColumnName = columnName;
                ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryTableName = tableName;
            }

            localChange = true;

            if (ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager != null)
            {
                // The write target follows the same cases as Row. With neither index set, the
                // single value is written and input-only fields trigger RefreshIfLinkedReturn for
                // the table. With only a row id, that row is written; with both, the row id plus
                // the offset (4 + 2 writes row 6); with only an offset, that row. EntryColIndex is
                // set to the same index, or -1, before each write.
                if (row == -1)
                {
                    if (_rowId == -1)
                    {
                        // single row
                        ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColIndex = -1;
                        ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(tableName, columnName, val);

                        if (ComponentFieldType == ZenleRex.Graphics.FieldType.InputOnly)
                        {
                            ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.RefreshIfLinkedReturn(tableName);
                        }
                    }
                    else
                    {
                        // don't do a refresh
                        ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColIndex = _rowId;
                        ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(tableName, columnName, _rowId, val);
                    }
                }
                else if ((row != -1) && (_rowId != -1))
                {
                    // don't do a refresh
                    ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColIndex = Row;
                    ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(tableName, columnName, Row, val);
                }
                else
                {
                    ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColIndex = row;
                    ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.SetData(tableName, columnName, row, val);
                }
            }
            localChange = false;

            if (ComponentFieldType == ZenleRex.Graphics.FieldType.InputOnly)
            {
                ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColIndex = -1;
                ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryColumnName = "";
                ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager.EntryTableName = "";
            }
        }

        public virtual object GetValue()
        {

            ZenleRex.TaxEngine.TaxEngineManager engMgr = ZenleRex.TaxEngine.TaxApplication.CurrentEngineManager;

            // Returns an empty string rather than null when there is no engine manager, no spouse
            // manager for a spouse-bound component, or no table or column name.
            if (engMgr == null)
                return "";

            // Spouse-bound components read from the spouse's manager, while SetValue still writes
            // to the current manager.
            if (_getSpouceValue)
            {
                engMgr = engMgr.SpouseEngineMgr;
            }

            if (engMgr != null && !string.IsNullOrEmpty(tableName) && !string.IsNullOrEmpty(columnName))
            {
                if (forPrintOnly)
                {
                    // Overwrites the stored column name with the component name before fetching
                    // print data, so the column name read from the form no longer applies after
                    // the first call.
                    columnName = componentName;
                    return engMgr.GetPrintData(this.tableName, this.columnName);
                }

                // Uses the single-value call only when neither row nor row id is set; otherwise it
                // reads at the combined Row index.
                if (this.row == -1 && this._rowId == -1)
                {
                    return engMgr.GetData(this.tableName, this.columnName);
                }
                else
                {
                    return engMgr.GetData(this.tableName, this.columnName, Row);
                }
            }
            else
            {
                return "";
            }

        }

        /// <summary>
        /// Draws nothing at this level.
        /// </summary>
        public override void Draw(ZenleRex.Graphics.TaxFormDrawContext ctx) { }
    }
}
