using System.Data;
using System.IO;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// The in-memory return: the federal tables of TaxDataRep plus, for Quebec, the provincial DataSet.
    /// </summary>
    public class TaxDatabase : TaxDataRep
    {
        private bool _needsSave;
        private bool _isLinkedReturn;
        private DataSet _provincialDataDb;
        private Stream _provincialXmlStream;

        public bool NeedsSave
        {
            get { return _needsSave; }
            set { _needsSave = value; }
        }

        public bool IsLinkedReturn
        {
            get { return _isLinkedReturn; }
            set { _isLinkedReturn = value; }
        }

        /// <summary>
        /// The provincial dataset (TaxQCDataRep for Quebec); null when the province keeps its tables in TaxDataRep.
        /// </summary>
        public DataSet ProvincialDataDb
        {
            get { return _provincialDataDb; }
            set { _provincialDataDb = value; }
        }

        /// <summary>
        /// Saved provincial data, read into the provincial dataset when it is set again.
        /// </summary>
        public Stream ProvincialXmlStream
        {
            get { return _provincialXmlStream; }
            set { _provincialXmlStream = value; }
        }

        public DataTableCollection GetFedTables()
        {
            return Tables;
        }

        public DataTableCollection GetProvTables()
        {
            if (_provincialDataDb == null)
                return null;
            return _provincialDataDb.Tables;
        }

        /// <summary>
        /// Federal tables are searched first, then the provincial ones; null when neither has the table.
        /// </summary>
        public DataTable FindTable(string tabName)
        {
            DataTable dt = Tables[tabName];
            if (dt == null && _provincialDataDb != null)
                dt = _provincialDataDb.Tables[tabName];
            return dt;
        }

        public bool isMultiColumnTable(string tableName)
        {
            DataTable dt = FindTable(tableName);
            return dt != null && dt.Columns.Contains("Seq");
        }
    }
}
