using System;
using System.Collections.Generic;
using System.Data;

namespace ZenleRex.TaxEngine
{
    /// <summary>
    /// A tax file that returns are read from and written to (SQLiteDbDriver is the one kind).
    /// </summary>
    public interface DbDriverInterface
    {
        string ConnectionName { get; }
        string ConnectionDescription { get; }
        string CreationDate { get; }
        string ProductType { get; }
        int MajorVersion { get; }
        int MinorVersion { get; }

        void CreateNewDb();
        void CreateNewDb(bool backup);
        void CreateNewDb(ProductVersionType productType);
        void CreateNewDb(bool backup, ProductVersionType productType);
        void Open();
        void Close();
        void ChangePassword(String newPassword);
        List<UserId> ListUsers(String filter);
        int NewUniqueNumber(String sequenceName);

        void CreateTable(DataTable table);
        void CreateTable(String tableName);
        void Load(DataTable table, int sin);
        void Load(String tableName, int sin, DataTable table);
        void InsertRow(DataRow row);
        void InsertRow(String tableName, DataRow row, out Boolean tryUpdate);
        void UpdateRow(DataRow row);
        void UpdateRow(String tableName, DataRow row);
        void DeleteRow(DataRow row);
        void DeleteRow(String tableName, DataRow row);
        void DeleteReturn(int sin);
    }
}
