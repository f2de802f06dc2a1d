using System.Data;

namespace ZenleRex.TaxEngine
{
    public partial class TaxEngineManager
    {
        /// <summary>
        /// The number of returns the Mac program may create before its allowance is used up.
        /// </summary>
        public const int MAX_RETURN_COUNT = 20;

        /// <summary>
        /// Refreshes one column in every row of a table.
        /// </summary>
        public void RefreshTable(string tableName, string colName)
        {
            DataTable dt = FindTable(tableName);
            for (int row = 0; dt != null && row < dt.Rows.Count; row++)
                RefreshTable(tableName, colName, row, GetString(tableName, colName, row));
        }
    }
}
