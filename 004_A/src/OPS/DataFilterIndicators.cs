using System.Data;
using ZenleRex.TaxEngine;

namespace OPS
{
    /// <summary>The values of a return that the line tables read, through the return's engine.</summary>
    public class DataFilterIndicators
    {
        private readonly TaxEngineManager engine;

        public DataFilterIndicators(TaxEngineManager engine)
        {
            this.engine = engine;
        }

        /// <summary>The kind of return (compared with StringTable.Get(58061)).</summary>
        public string ReturnType { get; set; } = "";

        public DataTable GetTable(string tableName) { return engine.FindTable(tableName); }
        public string GetString(string tableName, string columnName, int row) { return engine.GetString(tableName, columnName, row); }
        public double GetDouble(string tableName, string columnName, int row) { return engine.GetValue(tableName, columnName, row); }
        public int GetInt(string tableName, string columnName, int row) { return engine.GetNumber(tableName, columnName, row); }
    }
}
