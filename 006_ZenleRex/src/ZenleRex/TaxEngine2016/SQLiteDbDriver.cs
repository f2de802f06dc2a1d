/*
 * Stores tax returns in a password-protected SQLite file, keyed per person by an integer SIN
 * column. Open or CreateNewDb goes through LocalOpen, which opens the connection, caches the
 * existing table names in _tableNames and, for an existing file, reads the single SCHEMAINFO row.
 * Every other method uses _dbConnection and expects that open to have happened. Two table layouts
 * are served: wide tables where each DataTable column is a database column
 * (CreateTable(DataTable), InsertRow(DataRow), UpdateRow(DataRow), DeleteRow(DataRow), ListUsers),
 * and name/value tables holding one row per non-empty DataRow column (CreateTable(String) and the
 * overloads taking a table name). SQLite errors are mostly rethrown as plain Exception with
 * "SQLite error" replaced by "Database Error".
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;

namespace ZenleRex.TaxEngine
{
   /// <summary>
   /// One instance wraps one database file and at most one live connection; the connection is only
   /// created by LocalOpen and is released by Close.
   /// </summary>
   public class SQLiteDbDriver : DbDriverInterface
   {
      /// <summary>
      /// Nothing is opened here; the built-in password from m is used and the table-name cache
      /// stays empty until LocalOpen runs.
      /// </summary>
      public SQLiteDbDriver(String filename)
      {
         _fileName = filename;
         _password = m;
         _tableNames = new StringCollection();
         _IsOpen = false;
      } // constructor
      /// <summary>
      /// A null or empty password falls back to the built-in one from m, so passing "" behaves
      /// exactly like the one-argument constructor.
      /// </summary>
      public SQLiteDbDriver(String filename, String password)
      {
         _fileName = filename;
         if (string.IsNullOrEmpty(password)) {
            _password = m;
         } else {
            _password = password;
         }
         _tableNames = new StringCollection();
         _IsOpen = false;
      } // constructor

      /// <summary>
      /// Null before the first successful open and again after Close.
      /// </summary>
      public SQLiteConnection Connection {
         get { return _dbConnection; }
      }

      // don't change this
      string m { get { return "<DB_PASSWORD>"; } }

      /// <summary>
      /// _Id is 0 until an open succeeds, so a driver that was never opened reports "ZenleRex:0";
      /// the first driver opened in the process gets "ZenleRex:1", and reopening after Close takes
      /// a new number.
      /// </summary>
      public string ConnectionName { get { return "ZenleRex:" + _Id; } }
      public string ConnectionDescription { get { return _fileName; } }

      /// <summary>
      /// The CreateNewDb overloads default backup to false and the product type to
      /// TaxApplication.ProductType.
      /// </summary>
      public void CreateNewDb()
      {
         CreateNewDb(false, TaxApplication.ProductType);
      }

      public void CreateNewDb(bool backup)
      {
         CreateNewDb(backup, TaxApplication.ProductType);
      }
      public void CreateNewDb(ProductVersionType productType)
      {
         CreateNewDb(false, productType);
      }
      /// <summary>
      /// Creates the file and writes its SCHEMAINFO row. The table names were cached by LocalOpen
      /// before SCHEMAINFO existed, so _tableNames does not list it until the file is opened again.
      /// </summary>
      public void CreateNewDb(bool backup, ProductVersionType productType)
      {
         // Refuses to touch an existing file; Open is the path for those.
         if (File.Exists(_fileName))
         {
            throw new IOException("File already exist");
         }

         // Passing true makes LocalOpen skip reading SCHEMAINFO, which does not exist yet; opening
         // a missing file makes SQLite create it.
         LocalOpen(true);

         String createSchemaCmd = "CREATE TABLE SCHEMAINFO ( " +
                                  "CreationDate VARCHAR(64), ZenleRexVersion VARCHAR(10), MajorVersion integer, MinorVersion integer, Description VARCHAR(128)" +
                                  ")";
         try
         {
            using (DbCommand cmd = _dbConnection.CreateCommand())
            {

               cmd.CommandText = createSchemaCmd;
               cmd.ExecuteNonQuery();


               // add details row
               String prod = TaxFormProcessor.CurrentVersion + "(P=)" + Convert.ToString((int)productType);
               if (backup)
               {
                  prod = TaxFormProcessor.CurrentVersion + "(P=)" + Convert.ToString((int)ProductVersionType.BackupBew);
               }
   
               // The current machine's hardware id is stored after the colon in Description;
               // LocalOpen splits on ':' to read it back, and ListUsers copies it onto each
               // UserId.
               _HardwareID = ApplicationStorage.GetCurrentHardwareId();
               String descrip = "ST " + TaxEngineManager.TAX_YEARST + ":" + _HardwareID;

               String insertDetailsCmd = 
                  "insert into SCHEMAINFO ( CreationDate, ZenleRexVersion ,MajorVersion ,MinorVersion ,Description ) VALUES( ?, ?, ?, ?, ? )";

               // The same command object is reused; the '?' placeholders are bound by position, so
               // the five Add calls must stay in the column-list order.
               cmd.CommandText = insertDetailsCmd;
               // ToShortDateString follows the current culture, so the stored creation date's
               // format depends on the machine that created the file.
               cmd.Parameters.Add(new SQLiteParameter() { Value = DateTime.Now.ToShortDateString() });
               cmd.Parameters.Add(new SQLiteParameter() { Value = prod });
               cmd.Parameters.Add(new SQLiteParameter() { Value = SchemaVersion.MajorVersion });
               cmd.Parameters.Add(new SQLiteParameter() { Value = SchemaVersion.MinorVersion });
               cmd.Parameters.Add(new SQLiteParameter() { Value = descrip });
               cmd.ExecuteNonQuery();
            }
         }
         catch (SQLiteException ex)
         {
            // Only SQLite errors are rewrapped; the original exception type and stack are not
            // kept.
            throw new Exception(ex.Message.Replace("SQLite error", "Database Error"));
         }
      } // CreateNewDb

      /// <summary>
      /// The existence check matters because LocalOpen would otherwise silently create an empty
      /// database.
      /// </summary>
      public void Open()
      {
         if (!File.Exists(_fileName))
         {
            throw new IOException("Database file " + _fileName + " does not exist");
         }

         LocalOpen(false);
      } // Open

      /// <summary>
      /// Opens the connection once per instance and loads cached metadata. A second call while open
      /// returns immediately, keeping the same connection and _Id.
      /// </summary>
      void LocalOpen(Boolean newDb)
      {
         if (_IsOpen)
         {
            return;
         }

         try
         {
            _dbConnection = new SQLiteConnection();
            // Pooling is off, so closing the connection really releases the file. The password
            // goes into the connection string, and System.Data.SQLite uses it to decrypt the file.
            _dbConnection.ConnectionString = "Data Source=" + _fileName + ";Pooling=False;Password=" + _password;
            _dbConnection.Open();
            // Set before the metadata reads, so a failure below still leaves the instance marked
            // open with a live connection.
            _IsOpen = true;


            // get list of tables
            DataTable tables = _dbConnection.GetSchema("Tables");
            if (tables != null)
            {
               foreach (DataRow row in tables.Rows)
               {
                  String tableName = (String)row["TABLE_NAME"];
                  _tableNames.Add(tableName);
               }
            }
            if (!newDb)
            {
               // get schema information
               SQLiteCommand command = new SQLiteCommand("SELECT * FROM SCHEMAINFO", _dbConnection);
               SQLiteDataReader reader = command.ExecuteReader();

               // An empty SCHEMAINFO table leaves the metadata fields at "" and -1 and returns
               // before _Id is assigned.
               if (reader == null || !reader.HasRows)
               {
                  return;
               }
               if (reader.Read())
               {
                  _CreationDate = reader.GetString(0);
                  _ProductType = reader.GetString(1);
                  _MajorVersion = reader.GetInt32(2);
                  _MinorVersion = reader.GetInt32(3);
                  String details = reader.GetString(4);
                  // Only the text between the first and second colon is kept, for example "ST
                  // <year>:AB12" gives "AB12" and "ST <year>:AB:12" gives "AB".
                  if (details.Contains(":"))
                  {
                     _HardwareID = details.Split(new Char[] { ':' })[1];
                  }
                  else
                  {
                     _HardwareID = "";
                  }
               }
            }
            else {
               // A new file has no stored date yet, so today's date is used, in the same
               // culture-dependent format CreateNewDb writes.
               _CreationDate = DateTime.Now.ToShortDateString();
            }

            // Post-increment on the shared static counter: this instance takes the current value
            // and the next open anywhere takes one more.
            _Id = _connectionId++;
         }
         catch (SQLiteException sqleex)
         {
            // NotADb is what a wrong password or a non-SQLite file produces; it is turned into the
            // exact message "PASSWORD" so callers can tell it apart from other failures by text.
            if (sqleex.ResultCode == SQLiteErrorCode.NotADb)
            {
               throw new Exception("PASSWORD");
            }
            throw new Exception(sqleex.Message.Replace("SQLite error", "Database Error"));
         }
         catch (Exception ex)
         {
            // Any other failure, for example a missing SCHEMAINFO table, is also rewrapped as a
            // plain Exception.
            throw new Exception(ex.Message.Replace("SQLite error", "Database Error"));
         }
      } // LocalOpen

      /// <summary>
      /// Does nothing when the instance was never opened or has been closed, since _dbConnection is
      /// null then. _password is not updated, so a later LocalOpen on this instance still uses the
      /// constructor's password.
      /// </summary>
      public void ChangePassword(String newPassword)
      {
         if (_dbConnection != null)
         {

            Boolean mustClose = false;
            if (!_IsOpen)
            {
               _dbConnection.Open();
               mustClose = true;
            }
            _dbConnection.ChangePassword(newPassword);
            if (mustClose)
            {
               _dbConnection.Close();
            }
         }
      } // ChangePassword

      /// <summary>
      /// After this, Open can be called again; LocalOpen builds a fresh connection and assigns a
      /// new _Id.
      /// </summary>
      public void Close()
      {
         if (_dbConnection != null && _IsOpen)
         {
            _dbConnection.Close();
            _dbConnection.Dispose();
            _dbConnection = null;
            _IsOpen = false;
            System.GC.Collect();
         }
      } // Close

      public List<UserId> ListUsers()
      {
         return ListUsers(null);
      }

      /// <summary>
      /// Builds one UserId per UserInfo row, then attaches e-file data from EfileInfo by SIN. Every
      /// exception is swallowed and whatever was collected so far is returned. After Close,
      /// _dbConnection is null, so the state check throws and the result is an empty list.
      /// </summary>
      public List<UserId> ListUsers(String filter)
      {
         List<UserId> idList = new List<UserId>();

         // An empty cache means a fresh or empty file, so no query is attempted.
         if (_tableNames.Count == 0)
         {
            return idList;
         }

         try
         {
            if (_dbConnection.State == ConnectionState.Closed)
            {
               _dbConnection.Open();
            }

            string sql = "SELECT FirstName, LastName, SIN, ResDec31, PhoneHome,";
            sql += "AptNumb,";
            sql += "StreetNumb,";
            sql += "StreetName,";
            sql += "PoBox,";
            sql += "CareOf,";
            sql += "RR,";
            sql += "City,";
            sql += "ProvTerr,";
            sql += "PostalCode,";
            sql += "PhoneWork,";
            sql += "PhExt,";
            sql += "Email ";
            sql += " FROM UserInfo";

            // The filter is appended verbatim as SQL, for example "SIN = 123" gives "... FROM
            // UserInfo WHERE SIN = 123".
            if (filter != null && filter.Length > 0)
            {
               sql = sql + " WHERE " + filter;
            }

            SQLiteCommand command = new SQLiteCommand(sql, _dbConnection);
            SQLiteDataReader reader = command.ExecuteReader();

            if (reader == null)
            {
               return idList;
            }

            while (reader.Read())
            {
               String firstName = "unknown";
               if (!reader.IsDBNull(0)){
                  firstName = reader.GetString(0);
               }
               String lastName = "unknown";
               if (!reader.IsDBNull(1)) { 
                  lastName = reader.GetString(1);
               }
               int sin = 0;
               if (!reader.IsDBNull(2)) {
                  sin = reader.GetInt32(2);
               }
               String resDate = "Not set";
               if (!reader.IsDBNull(3)){
                  resDate = reader.GetString(3);
               }
               String homePhone = "";
               if (!reader.IsDBNull(4)){
                  homePhone = reader.GetString(4);
               }
               // The UserId is given this driver, and the hardware id comes from SCHEMAINFO rather
               // than from the row.
               UserId id = new UserId(firstName, lastName, sin, resDate, this);
               id.PhoneNumber = homePhone;
               id.HrwrID = _HardwareID;
               if (!reader.IsDBNull(5)){
                  id.Ad_AptNumb = reader.GetString(5);
               }
               if (!reader.IsDBNull(6)){
                  id.Ad_StreetNumb = reader.GetString(6);
               }
               if (!reader.IsDBNull(7)){
                  id.Ad_StreetName = reader.GetString(7);
               }
               if (!reader.IsDBNull(8)){
                  id.Ad_PoBox = reader.GetString(8);
               }
               if (!reader.IsDBNull(9)){
                  id.Ad_CareOf = reader.GetString(9);
               }
               if (!reader.IsDBNull(10)){
                  id.Ad_RR = reader.GetString(10);
               }
               if (!reader.IsDBNull(11)){
                  id.Ad_City = reader.GetString(11);
               }
               if (!reader.IsDBNull(12)){
                  id.Ad_ProvTerr = reader.GetString(12);
               }
               if (!reader.IsDBNull(13)){
                  id.Ad_PostalCode = reader.GetString(13);
               }
               if (!reader.IsDBNull(14)){
                  id.W_PhoneNumber = reader.GetString(14);
               }
               if (!reader.IsDBNull(15)){
                  id.W_PhoneExt = reader.GetString(15);
               }
               if (!reader.IsDBNull(16)){
                  id.Email = reader.GetString(16);
               }

               idList.Add(id);
            }
            reader.Close();
            reader.Dispose();
            command.Dispose();

            // EfileInfo is optional; its presence is judged from the cache taken at open time.
            if (_tableNames.Contains("EfileInfo"))
            {
               command = new SQLiteCommand("SELECT SIN, Confirmation, FileTime, Desc, ConfirmQC, FileTimeQC FROM EfileInfo", _dbConnection);
               reader = command.ExecuteReader();

               if (reader == null)
               {
                  return idList;
               }
               // Each EfileInfo row is copied onto every listed user with the same SIN; rows whose
               // SIN matches no user are ignored, and with several rows for one SIN the last one
               // read wins. SIN is read without a NULL check, so a NULL there ends the loop
               // through the outer catch.
               while (reader.Read())
               {
                  int sin = reader.GetInt32(0);
                  String conf = "";
                  String ft = "";
                  String desc = "";
                  String confQC = "";
                  String ftQC = "";
                  if (!reader.IsDBNull(1))
                  {
                     conf = reader.GetString(1);
                  }
                  if (!reader.IsDBNull(2))
                  {
                     ft = reader.GetString(2);
                  }
                  if (!reader.IsDBNull(3))
                  {
                     desc = reader.GetString(3);
                  }
                  if (!reader.IsDBNull(4))
                  {
                     confQC = reader.GetString(4);
                  }
                  if (!reader.IsDBNull(5))
                  {
                     ftQC = reader.GetString(5);
                  }
                  foreach (UserId id in idList)
                  {
                     if (id.SIN == sin)
                     {
                        id.EFILEConfirmation = conf;
                        id.FileTime = ft;
                        id.Desc = desc;
                        id.EFILEConfirmationQC = confQC;
                        id.FileTimeQC = ftQC;
                     }
                  }
               }
               reader.Dispose();
               command.Dispose();
            }
         }
         catch (Exception) { /* Ignore errors */   }

         return idList;
      } // ListUsers

      public int NewUniqueNumber(String sequenceName)
      {
         return 1;
      } // NewUniqueNumber

      /// <summary>
      /// create table if it does not exist
      /// </summary>
      public void CreateTable(DataTable table)
      {
         // The check is against the cache only: a table is skipped if it was seen at open time or
         // created earlier through this instance.
         if (_tableNames.Contains(table.TableName))
         {
            return;
         }

         // Int32 maps to integer, Double to double and String to VARCHAR(128); any other type gets
         // no type name, which SQLite accepts. For example a table "T" with SIN (Int32) and Amt
         // (Double) gives "CREATE TABLE T ( SIN integer, Amt double, primary key (SIN) )".
         String sql = "CREATE TABLE " + table.TableName + " ( ";

         // create columns
         foreach (DataColumn col in table.Columns)
         {
            sql += col.ColumnName + " ";
            switch (col.DataType.Name)
            {
               case "Int32":
                  sql += "integer, ";
                  break;
               case "Double":
                  sql += "double, ";
                  break;
               case "String":
                  sql += "VARCHAR(128), ";
                  break;
               default:
                  sql += ", ";
                  break;
            }
         }

         // create primary key
         if (table.Columns.Contains("Seq"))
         {
            sql += "primary key(SIN, Seq) )";
         }
         else
         {
            sql += "primary key (SIN) )";
         }

         try
         {
            using (DbCommand cmd = _dbConnection.CreateCommand())
            {

               cmd.CommandText = sql;
               cmd.ExecuteNonQuery();
               // The name is cached only after the CREATE succeeds, so a failed create is retried
               // on the next call.
               _tableNames.Add(table.TableName);
               cmd.Dispose();
            }
         }
         catch (SQLiteException ex)
         {
            throw new Exception(ex.Message.Replace("SQLite error", "Database Error"));
         }
      } // CreateTable

      /// <summary>
      /// create table if it does not exist
      /// </summary>
      public void CreateTable(String tableName)
      {
         // Name/value layout: each stored value is one row keyed by (SIN, Seq, Name), with Type
         // telling which of IntVal, DblVal or StrVal holds it.
         if (_tableNames.Contains(tableName))
         {
            return;
         }
         String sql = "CREATE TABLE " + tableName + " ( SIN integer, Name VARCHAR(32), Seq integer, Type integer, IntVal integer, DblVal double, StrVal VARCHAR(128), primary key(SIN, Seq, Name) )";
         try
         {
            using (DbCommand cmd = _dbConnection.CreateCommand())
            {

               cmd.CommandText = sql;
               cmd.ExecuteNonQuery();
               _tableNames.Add(tableName);
               cmd.Dispose();
            }
         }
         catch (SQLiteException ex)
         {
            throw new Exception(ex.Message.Replace("SQLite error", "Database Error"));
         }
      }// CreateTable

      /// <summary>
      /// Tolerance is 0.00001 on each side, exclusive, for example 0.000005 counts as equal to 0.0
      /// while 0.00001 does not.
      /// </summary>
      private Boolean DblEql(double val1, double val2)
      {
         return val1 > (val2 - 0.00001) &&
                val1 < (val2 + 0.00001);
      }
      /// <summary>
      /// insert row
      /// </summary>
      public void InsertRow(String tableName, DataRow row, out Boolean tryUpdate)
      {
         // Writes each non-key column of row as its own name/value row. NULL, zero (doubles within
         // DblEql tolerance) and empty-string values are not stored at all. If a key already
         // exists, tryUpdate is set and the caller is expected to fall back to
         // UpdateRow(tableName, row).
         try
         {
            tryUpdate = false;
            DataTable table = row.Table;

            // check there is a SIN column
            if (!table.Columns.Contains("SIN"))
            {
               // A table without SIN writes nothing and leaves tryUpdate false.
               return;
            }

            String sql = "insert into " + tableName + " (SIN, Name, Seq, Type, IntVal, DblVal, StrVal)  VALUES( ?, ?, ?, ?, ?, ?, ? )";

            SQLiteCommand cmd = _dbConnection.CreateCommand();
            cmd.CommandText = sql;

            // set up command
            SQLiteParameter param = new SQLiteParameter(DbType.Int32, 0, "SIN");
            // SIN must be a non-null Int32; anything else throws InvalidCastException, which the
            // SQLiteException handler below does not catch.
            param.Value = (int)row["SIN"];
            cmd.Parameters.Add(param);

            // Name, Type and the value parameters are filled per column inside the loop and the
            // one command is executed repeatedly.
            SQLiteParameter paramName = new SQLiteParameter(DbType.String, 0, "Name");

            cmd.Parameters.Add(paramName);

            SQLiteParameter paramSeq = new SQLiteParameter(DbType.Int32, 0, "Seq");
            // A missing or NULL Seq is stored as 0, the same rule UpdateRow(String, DataRow) and
            // DeleteRow(String, DataRow) use, so all three address the same keys.
            if (table.Columns.Contains("Seq"))
            {
               if (row.IsNull("Seq"))
               {
                  paramSeq.Value = 0;
               }
               else
               {
                  paramSeq.Value = (int)row["Seq"];
               }

            }
            else {
               paramSeq.Value = 0;
            }

            cmd.Parameters.Add(paramSeq);

            SQLiteParameter paramType = new SQLiteParameter(DbType.Int32, 0, "Type");
            cmd.Parameters.Add(paramType);

            SQLiteParameter paramIntVal = new SQLiteParameter(DbType.Int32, 0, "IntVal");
            cmd.Parameters.Add(paramIntVal);

            SQLiteParameter paramDblVal = new SQLiteParameter(DbType.Double, 0, "DblVal");
            cmd.Parameters.Add(paramDblVal);

            SQLiteParameter paramStrVal = new SQLiteParameter(DbType.String, 0, "StrVal");
            cmd.Parameters.Add(paramStrVal);

            // process all the columns in the table. 
            foreach (DataColumn column in table.Columns)
            {
               if (!row.IsNull(column.Ordinal) && !column.ColumnName.Equals("SIN") && !column.ColumnName.Equals("Seq"))
               {
                  paramName.Value = column.ColumnName;
                  // Int16 and Int64 are stored as INTEGER alongside Int32; every other type, such
                  // as decimal or DateTime, goes to the string branch and is judged empty by its
                  // ToString text.
                  if (column.DataType.ToString().Equals("System.Double"))
                  {
                     paramType.Value = DataRowType.DOUBLE;
                     if (DblEql((double)row[column.Ordinal], 0.0))
                     {
                        continue;
                     }
                     paramDblVal.Value = row[column.Ordinal];
                     paramIntVal.Value = DBNull.Value;
                     paramStrVal.Value = DBNull.Value;
                  }
                  else if (column.DataType.ToString().Equals("System.Int32") ||
                           column.DataType.ToString().Equals("System.Int16") ||
                           column.DataType.ToString().Equals("System.Int64"))
                  {
                     paramType.Value = DataRowType.INTEGER;
                     if (Convert.ToInt64(row[column.Ordinal]) == 0)
                     {
                        continue;
                     }
                     paramIntVal.Value = row[column.Ordinal];
                     paramDblVal.Value = DBNull.Value;
                     paramStrVal.Value = DBNull.Value;
                  }
                  else
                  {
                     paramType.Value = DataRowType.STRING;
                     if(row[column.Ordinal].ToString().Length==0)
                     {
                        continue;
                     }
                     paramStrVal.Value = row[column.Ordinal];
                     paramIntVal.Value = DBNull.Value;
                     paramDblVal.Value = DBNull.Value;
                  }
                  // Each value insert must affect exactly one row; otherwise a plain Exception is
                  // thrown, which is not caught below.
                  int recordsAffected = cmd.ExecuteNonQuery();
                  if (recordsAffected != 1)
                  {
                     throw new Exception("Data save failed(" + table.TableName + ")");
                  }
               }
            }
            cmd.Dispose();

         }
         catch (System.Data.SQLite.SQLiteException se2)
         {
            String msg2 = se2.Message;
            // A Constraint error means a (SIN, Seq, Name) key already exists. Values inserted for
            // earlier columns in this call remain in the table.
            if (se2.ResultCode == SQLiteErrorCode.Constraint) {
              tryUpdate = true;              
              return;
            }
            msg2 = msg2.Replace("SQLite error", "Database Error");
            throw new Exception(msg2);
         }
      } // InsertRow

      /// <summary>
      /// CreationDate, ProductType and the version numbers come from SCHEMAINFO at open time and
      /// stay "" or -1 when that row is missing. ProductType holds the stored version text, not an
      /// enum.
      /// </summary>
      public string CreationDate {
         get { return _CreationDate; }
      } // CreationDate

       public string ProductType {
         get { return _ProductType; }
      } // ProductType

       public int MajorVersion {
         get { return _MajorVersion; }
      } // MajorVersion

       public int MinorVersion
       {
           get { return _MinorVersion; }
       } // MinorVersion


       /// <summary>
       /// Uses the DataTable's own name as the database table name.
       /// </summary>
       public void Load(System.Data.DataTable table, int sin)
       {
          Load(table.TableName, sin, table);
       }

      /// <summary>
      /// load a named table with records where the SIN matches the specified sin
      /// </summary>
      public void Load(String tableName, int sin, DataTable table)
      {
         // load from database
         SQLiteCommand command = new SQLiteCommand("SELECT * FROM " + tableName + " WHERE SIN = " + sin, _dbConnection);
         // Appends rows for one SIN to table and keeps any rows already there. The SIN is inlined
         // as text, for example 123 gives "WHERE SIN = 123".
         SQLiteDataReader reader = command.ExecuteReader();
         // No matching rows leaves table unchanged.
         if (reader == null || !reader.HasRows)
         {
            return;
         }
         while (reader.Read())
         {
            DataRow row = table.NewRow();
            // there are as many columns as in the row 
            for (int i = 0; i < reader.FieldCount; i++)
            {
               String columnName = reader.GetName(i);

               // Only reader columns whose names match a DataTable column are copied; NULLs leave
               // the new row's column at its default value.
               if (table.Columns.Contains(columnName))
               {
                  if (!reader.IsDBNull(i))
                  {
                     row[columnName] = reader.GetValue(i);
                  }
               }
            }
            table.Rows.Add(row);
         }
         reader.Close();
         reader.Dispose();
         command.Dispose();
      } // Load

      /// <summary>
      /// insert row into a specified table
      /// </summary>
      public void InsertRow(DataRow row)
      {
         // Inserts a wide row with one '?' per DataTable column. For example columns SIN and Amt
         // in table T give "insert into T (SIN, Amt) VALUES(?, ?)". The TrimEnd calls strip the
         // trailing ", " left by the loops.
         try
         {
            DataTable table = row.Table;

            // add columns
            String sql = "insert into " + table.TableName + " (";
            String values = ") VALUES(";
            foreach (DataColumn column in table.Columns)
            {
               sql = sql + column.ColumnName + ", ";
               values += "?, ";
            }
            values = values.TrimEnd(new char[] { ',', ' ' });
            sql = sql.TrimEnd(new char[] { ',', ' ' });
            sql += values;   // add the values part
            sql += ")";
            SQLiteCommand cmd = _dbConnection.CreateCommand();
            cmd.CommandText = sql;

            // add parameters
            foreach (DataColumn column in table.Columns)
            {
               // Only Int32 and Double get their own DbType; every other type, including Int64, is
               // declared as String. Null fields are added with no value assigned.
               DbType type = DbType.String;
               if (column.DataType.ToString().Equals("System.Int32"))
               {
                  type = DbType.Int32;
               }
               else if (column.DataType.ToString().Equals("System.Double"))
               {
                  type = DbType.Double;
               }
               SQLiteParameter param = new SQLiteParameter(type, 0, column.ColumnName);
               if (!row.IsNull(column.Ordinal))
               {
                  param.Value = row[column.Ordinal];
               }
               cmd.Parameters.Add(param);

            }
            int recordsAffected = cmd.ExecuteNonQuery();
            cmd.Dispose();
            // Thrown outside the SQLite handler, so it always reaches the caller.
            if (recordsAffected != 1)
            {
               throw new Exception("Data save failed(" + table.TableName + ")");
            }
         }
         catch (System.Data.SQLite.SQLiteException se)
         {
            String msg = se.Message;
            // ignore duplicate errors
            if (!msg.Contains("StreetNumb"))
            {
               msg = msg.Replace("SQLite error", "Database Error");
               throw new Exception(msg);
            }
         }
      } // InsertRow

      /// <summary>
      /// update row
      /// </summary>
      public void UpdateRow(DataRow row)
      {
         // Updates every non-key column of a wide row matched by SIN, and Seq when present, and
         // inserts the row when no matching row exists. For example columns SIN, Seq and Amt give
         // "UPDATE T SET Amt = ? WHERE SIN = ? AND Seq = ?".
         try
         {
            DataTable table = row.Table;

            Boolean hasSeq = table.Columns.Contains("Seq");

            // add columns
            String sql = "UPDATE " + table.TableName + " SET ";

            foreach (DataColumn column in table.Columns)
            {
               if (!column.ColumnName.Equals("SIN") && !column.ColumnName.Equals("Seq"))
               {
                  sql = sql + column.ColumnName + " = ?, ";
               }
            }
            sql = sql.TrimEnd(new char[] { ',', ' ' });
            sql += " WHERE SIN = ?";
            if (hasSeq)
            {
               sql += " AND Seq = ?";
            }

            SQLiteCommand cmd = _dbConnection.CreateCommand();
            cmd.CommandText = sql;

            // Parameters are added in the SET order first, then SIN, then Seq, matching the '?'
            // order of the built text.
            foreach (DataColumn column in table.Columns)
            {
               if (!column.ColumnName.Equals("SIN") && !column.ColumnName.Equals("Seq"))
               {
                  DbType type = DbType.String;
                  if (column.DataType.ToString().Equals("System.Int32"))
                  {
                     type = DbType.Int32;
                  }
                  else if (column.DataType.ToString().Equals("System.Double"))
                  {
                     type = DbType.Double;
                  }
                  SQLiteParameter param = new SQLiteParameter(type, 0, column.ColumnName);
                  if (!row.IsNull(column.Ordinal))
                  {
                     param.Value = row[column.Ordinal];
                  }
                  else
                  {
                     param.Value = DBNull.Value;
                  }
                  cmd.Parameters.Add(param);
               }
            }
            SQLiteParameter param1 = new SQLiteParameter(DbType.Int32, 0, "SIN");
            param1.Value = row["SIN"];
            cmd.Parameters.Add(param1);
            if (hasSeq)
            {
               SQLiteParameter param2 = new SQLiteParameter(DbType.Int32, 0, "Seq");
               // A NULL Seq is matched as 0, both here and in the existence query below.
               if (row.IsNull("Seq"))
               {
                  param2.Value = 0;
               }
               else
               {
                  param2.Value = (int)row["Seq"];
               }
               cmd.Parameters.Add(param2);
            }
            int recordsAffected = cmd.ExecuteNonQuery();
            cmd.Dispose();
            // no rows affected then it must be a new one
            if (recordsAffected != 1)
            {
               // The row is inserted only when the table holds no row for this SIN (and Seq, when
               // the table has that column). Otherwise the update is reported as failed.
               SQLiteDataReader reader = new SQLiteCommand("SELECT SIN FROM " + table.TableName + " WHERE SIN = " + row["SIN"] + (hasSeq ? " AND Seq = " + (row.IsNull("Seq") ? 0 : (int)row["Seq"]) : ""), _dbConnection).ExecuteReader();
               // A count of 0 with no stored row leads to an insert. A count other than 1 with
               // rows present, for example 2 rows for one key, throws "Data update failed". The
               // reader is closed on both branches before InsertRow or the throw.
               if (reader == null || !reader.HasRows)
               {
                  // it does not exist - make it
                  if (reader != null)
                  {
                     reader.Close();
                  }
                  // InsertRow is a separate statement, so its own StreetNumb filtering and count
                  // check apply to this insert.
                  InsertRow(row);
               }
               else
               {
                  if (reader != null)
                  {
                     reader.Close();
                  }
                  throw new Exception("Data update failed(" + table.TableName + ")");
               }
            }
         }
         catch (System.Data.SQLite.SQLiteException se)
         {
            String msg = se.Message;
            msg = msg.Replace("SQLite error", "Database Error");
            // This message means the DataTable has a column the file's table lacks, so a hint is
            // appended for the user.
            if (msg.Contains("no such column")) {
               msg += "\r\nThe tax file may have been created by a slightly older version or the existing file on disk is corrupt.";
               msg += "\r\nTry use Save As to save to a new file and then delete the old file.";
            }
            throw new Exception(msg);
         }

      } // UpdateRow


      /// <summary>
      /// update row in a named table
      /// </summary>
      public void UpdateRow(String tableName, DataRow row)
      {
         // Synchronises one row's values in a name/value table. For each non-key column, a NULL,
         // zero or empty value deletes the stored entry; any other value is UPDATEd by (SIN, Name,
         // Seq), falling back to INSERT when no row was updated. A table without SIN is skipped.
         try
         {
            DataTable table = row.Table;


            if (!table.Columns.Contains("SIN"))
            {
               return;
            }

            String sqlUpdate = "UPDATE " + tableName + " set Type = ?, IntVal = ?, DblVal = ?, StrVal = ?  WHERE SIN = ? AND Name = ? AND Seq = ?";

            SQLiteCommand updateCmd = _dbConnection.CreateCommand();
            // define parameters
            SQLiteParameter paramSIN = new SQLiteParameter(DbType.Int32, 0, "SIN");
            paramSIN.Value = (int)row["SIN"];

            SQLiteParameter paramName = new SQLiteParameter(DbType.String, 0, "Name");


            SQLiteParameter paramSeq = new SQLiteParameter(DbType.Int32, 0, "Seq");
            if (table.Columns.Contains("Seq"))
            {
               if (row.IsNull("Seq"))
               {
                  paramSeq.Value = 0;
               }
               else
               {
                  paramSeq.Value = (int)row["Seq"];
               }
            }
            else {
               paramSeq.Value = 0;
            }

            SQLiteParameter paramType = new SQLiteParameter(DbType.Int32, 0, "Type");

            SQLiteParameter paramIntVal = new SQLiteParameter(DbType.Int32, 0, "IntVal");
            SQLiteParameter paramDblVal = new SQLiteParameter(DbType.Double, 0, "DblVal");
            SQLiteParameter paramStrVal = new SQLiteParameter(DbType.String, 0, "StrVal");

            SQLiteCommand deleteCmd = _dbConnection.CreateCommand();
            deleteCmd.CommandText = "DELETE FROM " + tableName + " WHERE SIN = ? AND Name = ? AND Seq = ?";
            deleteCmd.Parameters.Clear();

            deleteCmd.Parameters.Add(paramSIN);
            deleteCmd.Parameters.Add(paramName);
            deleteCmd.Parameters.Add(paramSeq);

            // process all the columns in the table. 
            foreach (DataColumn column in table.Columns)
            {
               // SIN and Seq form the key, so they are never stored as named entries.
               if (!column.ColumnName.Equals("SIN") && !column.ColumnName.Equals("Seq"))
               {
                  paramName.Value = column.ColumnName;
                  // Clearing a field deletes its stored entry, which keeps the table holding only
                  // non-empty values, in line with InsertRow(String, DataRow, out Boolean).
                  if (row.IsNull(column.Ordinal))
                  {
                     deleteCmd.ExecuteNonQuery();
                     continue;     // skip empty things
                  }
                  else if (column.DataType.ToString().Equals("System.Double"))
                  {
                     paramType.Value = DataRowType.DOUBLE;
                     if (DblEql((double)row[column.Ordinal], 0.0))
                     {
                        deleteCmd.ExecuteNonQuery();
                        continue;
                     }
                     paramDblVal.Value = row[column.Ordinal];
                     paramIntVal.Value = DBNull.Value;
                     paramStrVal.Value = DBNull.Value;
                  }
                  else if (column.DataType.ToString().Equals("System.Int32") ||
                            column.DataType.ToString().Equals("System.Int16") ||
                            column.DataType.ToString().Equals("System.Int64"))
                  {
                     paramType.Value = DataRowType.INTEGER;
                     if (Convert.ToInt64(row[column.Ordinal]) == 0)
                     {
                        deleteCmd.ExecuteNonQuery();
                        continue;
                     }
                     paramIntVal.Value = row[column.Ordinal];
                     paramDblVal.Value = DBNull.Value;
                     paramStrVal.Value = DBNull.Value;
                  }
                  else
                  {
                     paramType.Value = DataRowType.STRING;
                     if (row[column.Ordinal].ToString().Length == 0)
                     {
                        deleteCmd.ExecuteNonQuery();
                        continue;
                     }
                     paramStrVal.Value = row[column.Ordinal];
                     paramIntVal.Value = DBNull.Value;
                     paramDblVal.Value = DBNull.Value;
                  }

              
                   // Text and parameters are reset on every column because a previous column may
                   // have switched updateCmd to the INSERT text.
                   updateCmd.CommandText = sqlUpdate;
                  // Positional binding: the Adds must follow the statement's '?' order of Type,
                  // IntVal, DblVal, StrVal, SIN, Name, Seq.
                  updateCmd.Parameters.Clear();

                  updateCmd.Parameters.Add(paramType);
                  updateCmd.Parameters.Add(paramIntVal);
                  updateCmd.Parameters.Add(paramDblVal);
                  updateCmd.Parameters.Add(paramStrVal);
                  updateCmd.Parameters.Add(paramSIN);
                  updateCmd.Parameters.Add(paramName);
                  updateCmd.Parameters.Add(paramSeq);

                  int recordsAffected = updateCmd.ExecuteNonQuery();
                  // A count other than 1 is treated as a missing entry, and the parameters are
                  // re-added in the INSERT column order of SIN, Name, Seq, Type, IntVal, DblVal,
                  // StrVal.
                  if (recordsAffected != 1)
                  {
                     updateCmd.CommandText = "insert into " + tableName + " (SIN, Name, Seq, Type, IntVal, DblVal, StrVal)  VALUES( ?, ?, ?, ?, ?, ?, ? )";
                     updateCmd.Parameters.Clear();

                     updateCmd.Parameters.Add(paramSIN);
                     updateCmd.Parameters.Add(paramName);
                     updateCmd.Parameters.Add(paramSeq);
                     updateCmd.Parameters.Add(paramType);
                     updateCmd.Parameters.Add(paramIntVal);
                     updateCmd.Parameters.Add(paramDblVal);
                     updateCmd.Parameters.Add(paramStrVal);
                     recordsAffected = updateCmd.ExecuteNonQuery();
                     if (recordsAffected != 1)
                     {
                        throw new Exception("Data save failed(" + table.TableName + ")");
                     }

                  }
               }
            }
            if (updateCmd != null)
            {
               updateCmd.Dispose();
            }
            if (deleteCmd != null)
            {
               deleteCmd.Dispose();
            }
         }
         catch (System.Data.SQLite.SQLiteException se)
         {
            throw new Exception(se.Message.Replace("SQLite error", "Database Error"));
         }
      }// UpdateRow

      /// <summary>
      /// delete a row in a named table
      /// </summary>
      public void DeleteRow(String tableName, DataRow row)
      {
         // Deletes the entries named by the row's non-key columns for its SIN and Seq; the row's
         // values are ignored, and stored names that are not columns of this DataTable stay in
         // place.
         DataTable table = row.Table;
         SQLiteCommand deleteCmd = _dbConnection.CreateCommand();
         deleteCmd.CommandText = "DELETE FROM " + tableName + " WHERE SIN = ? AND Name = ? AND Seq = ?";

         // define parameters
         SQLiteParameter paramSIN = new SQLiteParameter(DbType.Int32, 0, "SIN");
         // SIN must be a non-null Int32, as in the other name/value methods.
         paramSIN.Value = (int)row["SIN"];

         SQLiteParameter paramName = new SQLiteParameter(DbType.String, 0, "Name");

         SQLiteParameter paramSeq = new SQLiteParameter(DbType.Int32, 0, "Seq");
         if (table.Columns.Contains("Seq"))
         {
            if (row.IsNull("Seq"))
            {
               paramSeq.Value = 0;
            }
            else
            {
               paramSeq.Value = (int)row["Seq"];
            }
         }
         else {
            paramSeq.Value = 0;
         }

         deleteCmd.Parameters.Add(paramSIN);
         deleteCmd.Parameters.Add(paramName);
         deleteCmd.Parameters.Add(paramSeq);

         // process all the columns in the table. 
         foreach (DataColumn column in table.Columns)
         {
            if (!column.ColumnName.Equals("SIN") && !column.ColumnName.Equals("Seq"))
            {
               paramName.Value = column.ColumnName;
               // One DELETE runs per column, with only the Name parameter changing between runs.
               deleteCmd.ExecuteNonQuery();
            }
         }
         if (deleteCmd != null)
         {
            deleteCmd.Dispose();
         }
      } // DeleteRow

      /// <summary>
      /// delete a row from its own table
      /// </summary>
      public void DeleteRow(DataRow row)
      {
         // Without a Seq column, every row with the row's SIN is deleted; with one, only the row
         // with matching SIN and Seq is deleted, a NULL Seq counting as 0.
         DataTable table = row.Table;
         SQLiteCommand deleteCmd = _dbConnection.CreateCommand();

         deleteCmd.CommandText = "DELETE FROM " + table.TableName + " WHERE SIN = ?";
         Boolean hasSeq = table.Columns.Contains("Seq");
         if (hasSeq)
         {
            deleteCmd.CommandText += " AND Seq = ?";
         }

         // define parameters
         SQLiteParameter paramSIN = new SQLiteParameter(DbType.Int32, 0, "SIN");
         paramSIN.Value = (int)row["SIN"];

         deleteCmd.Parameters.Add(paramSIN);
         if (hasSeq)
         {
            SQLiteParameter paramSeq = new SQLiteParameter(DbType.Int32, 0, "Seq");
            if (table.Columns.Contains("Seq"))
            {
               if (row.IsNull("Seq"))
               {
                  paramSeq.Value = 0;
               }
               else
               {
                  paramSeq.Value = (int)row["Seq"];
               }
            }
            else {
               paramSeq.Value = 0;
            }

            deleteCmd.Parameters.Add(paramSeq);
         }

         deleteCmd.ExecuteNonQuery();
         deleteCmd.Dispose();
      }


      /// <summary>
      /// clear pretty much everything
      /// </summary>
      public void DeleteReturn(int sin)
      {
         // Removes every row with this SIN from each cached table except SCHEMAINFO. Tables
         // missing from the cache are not touched. If a DELETE fails, for example on a table
         // without a SIN column, the exception stops the loop and later tables keep their rows.
         SQLiteCommand deleteCmd = _dbConnection.CreateCommand();

         // define parameters
         SQLiteParameter paramSIN = new SQLiteParameter(DbType.Int32, 0, "SIN");
         // One parameter is bound once and reused while only CommandText changes per table.
         paramSIN.Value = (int)sin;

         deleteCmd.Parameters.Add(paramSIN);

         // iterate through all the tables
         foreach (String tableName in _tableNames)
         {
            // this one is keeping backup- delete everything else
            if (!tableName.Equals("SCHEMAINFO"))
            {
               deleteCmd.CommandText = "DELETE FROM " + tableName + " WHERE SIN = ?";
               deleteCmd.ExecuteNonQuery();
            }
         }
         deleteCmd.Dispose();
      } // DeleteReturn

      /// <summary>
      /// These metadata fields are filled by LocalOpen from SCHEMAINFO and keep these defaults when
      /// that table has no row.
      /// </summary>
      private String _CreationDate = "";
      private String _ProductType = "";
      /// <summary>
      /// Set by CreateNewDb from the current machine or parsed from Description on open; ListUsers
      /// copies it onto every UserId.
      /// </summary>
      private String _HardwareID = "";
      private int _MajorVersion = -1;
      private int _MinorVersion = -1;

      /// <summary>
      /// Null before the first open and after Close; most methods dereference it without a check.
      /// </summary>
      private SQLiteConnection _dbConnection;
      private String _fileName;
      private String _password;
      /// <summary>
      /// Table-name cache, filled by LocalOpen and CreateTable. Close does not clear it, so
      /// reopening the same instance appends the names again; Contains is unaffected, but
      /// DeleteReturn then runs once per copy.
      /// </summary>
      private StringCollection _tableNames;
      /// <summary>
      /// Shared by every instance, so successive opens in the process get successive ids starting
      /// at 1.
      /// </summary>
      private static int _connectionId = 1;
      private int _Id;
      /// <summary>
      /// Guards LocalOpen against opening twice; only Close resets it.
      /// </summary>
      private Boolean _IsOpen;
   }
}
