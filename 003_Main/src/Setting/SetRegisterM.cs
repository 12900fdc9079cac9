/*
 * Reads and writes rows of the TB_ECR register table in SQLite, where each row is identified by
 * STORE_ID and ID. The select methods go through the shared database helper and return DataTables.
 * Insert, update and rename each open their own connection and build parameterized statements
 * through BuildInsert or BuildUpdate. They show any exception in a message box instead of throwing
 * it. The delete methods look up the id behind a list position through EcrInfo, run inside a
 * transaction, and roll back silently on any error.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using Common;
using Common.ConvertUtility;
using Main.MainForm;

namespace Main.Setting
{
    class SetRegisterM
    {
        /// <summary>
        /// Shared helper, obtained once when the class is first used; the select methods and both
        /// delete queries rely on it.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        const string tableName = "TB_ECR";

        /// <summary>
        /// Returns the rows whose STORE_ID and ID both match; the two integers are written into the
        /// SQL text as quoted literals.
        /// </summary>
        public static DataTable SelectTable(int _storeid, int _regid)
        {
            string sql = "SELECT * FROM " +
                tableName + " WHERE STORE_ID = '" + _storeid + "'" +
                "   AND ID       = '" + _regid + "';";
            return db.GetDataTable(sql);
        }
        /// <summary>
        /// Returns every register row of one store.
        /// </summary>
        public static DataTable SelectTable(int _storeid)
        {
            string sql = "SELECT * FROM " + tableName + " WHERE STORE_ID = '" + _storeid + "';";
            return db.GetDataTable(sql);
        }
        public static DataTable SelectTable()
        {
            // Returns every row of the table, across all stores.
            string sql = "SELECT * FROM " + tableName + ";";
            return db.GetDataTable(sql);
        }
        /// <summary>
        /// Adds one row built from the register's fields; ID is not among the inserted columns. On
        /// failure the caller gets no exception, only the on-screen message.
        /// </summary>
        public static void InsertData(EcrInfo _ecr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> insDictVal= 
                                        new Dictionary<string,string>();
                        insDictVal.Add("STORE_ID", _ecr.StoreId.ToString());
                        insDictVal.Add("DESC", _ecr.RegDesc);
                        insDictVal.Add("MODEL", _ecr.Model);
                        insDictVal.Add("KEYBOARD", _ecr.Keyboard);
                        insDictVal.Add("PRINTER", _ecr.Printer);
                        insDictVal.Add("VERSION", _ecr.Version);
                        insDictVal.Add("CHECKSUM", _ecr.CheckSum);
                        insDictVal.Add("COMM_TYPE", _ecr.CommType);
                        insDictVal.Add("COMM_PORT", _ecr.CommPort);
                        insDictVal.Add("BAUDRATE", _ecr.BaudRate);
                        insDictVal.Add("MACADDR", _ecr.MacAddr);
                        insDictVal.Add("PROTOCOL_VER", _ecr.ProtoVer);
                        insDictVal.Add("SERIAL_PORT_COUNT", _ecr.SerialPortCount);
                        // BuildInsert also adds the parameters to this same command, so it must
                        // run on it before ExecuteNonQuery.
                        command.CommandText = BuildInsert(command, insDictVal);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception exp)
                    {
                        MainFormV.ShowErrorMsg(exp.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Overwrites the descriptive and communication columns of the row that matches the
        /// register's StoreId and RegId; those two values only select the row and are never
        /// changed.
        /// </summary>
        public static void UpdateData(EcrInfo _ecr)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> insDictVal =
                                        new Dictionary<string, string>();
                        insDictVal.Add("DESC", _ecr.RegDesc);
                        insDictVal.Add("MODEL", _ecr.Model);
                        insDictVal.Add("KEYBOARD", _ecr.Keyboard);
                        insDictVal.Add("PRINTER", _ecr.Printer);
                        // Version, CheckSum and ProtoVer are converted with ToString when present;
                        // a null value is replaced by the string form of DBNull.Value instead.
                        insDictVal.Add("VERSION", (_ecr.Version == null) ? System.DBNull.Value.ToString() : _ecr.Version.ToString());
                        insDictVal.Add("CHECKSUM", (_ecr.CheckSum == null) ? System.DBNull.Value.ToString() : _ecr.CheckSum.ToString());
                        insDictVal.Add("COMM_TYPE", _ecr.CommType);
                        insDictVal.Add("COMM_PORT", _ecr.CommPort);
                        insDictVal.Add("BAUDRATE", _ecr.BaudRate);
                        insDictVal.Add("MACADDR", _ecr.MacAddr);
                        insDictVal.Add("PROTOCOL_VER", (_ecr.ProtoVer == null) ? System.DBNull.Value.ToString() : _ecr.ProtoVer.ToString());
                        insDictVal.Add("SERIAL_PORT_COUNT", _ecr.SerialPortCount);
                        
                        command.CommandText = BuildUpdate(command, insDictVal, _ecr.StoreId, _ecr.RegId);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception exp)
                    {
                        MainFormV.ShowErrorMsg(exp.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Changes only the DESC column of one register; if no row matches the store and register
        /// id, nothing is updated and no error is shown.
        /// </summary>
        public static void RenameReg(int _storeid, int _regid, string _desc)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> insDictVal =
                                        new Dictionary<string, string>();
                        insDictVal.Add("DESC", _desc);

                        command.CommandText = BuildUpdate(command, insDictVal, _storeid, _regid);
                        command.ExecuteNonQuery();
                    }
                    catch (Exception exp)
                    {
                        MainFormV.ShowErrorMsg(exp.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }

        private static string BuildInsert(SQLiteCommand command, Dictionary<string, string> values)
        {
            List<string> columns = new List<string>();
            List<string> names = new List<string>();
            foreach (KeyValuePair<string, string> val in values)
            {
                string name = "@p" + names.Count;
                // Column names are double-quoted because DESC is an SQL keyword and would not
                // parse bare.
                columns.Add("\"" + val.Key + "\"");
                names.Add(name);
                command.Parameters.AddWithValue(name, val.Value);
            }
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2});", tableName,
                string.Join(", ", columns.ToArray()), string.Join(", ", names.ToArray()));
        }

        private static string BuildUpdate(SQLiteCommand command, Dictionary<string, string> values, object storeId, object regId)
        {
            List<string> sets = new List<string>();
            foreach (KeyValuePair<string, string> val in values)
            {
                string name = "@p" + sets.Count;
                sets.Add("\"" + val.Key + "\" = " + name);
                command.Parameters.AddWithValue(name, val.Value);
            }
            command.Parameters.AddWithValue("@storeId", storeId);
            command.Parameters.AddWithValue("@regId", regId);
            return string.Format("UPDATE {0} SET {1} WHERE STORE_ID = @storeId AND ID = @regId;", tableName,
                string.Join(", ", sets.ToArray()));
        }

        /// <summary>
        /// _selectedIndex is a position in the array returned by EcrInfo.GetAllRegId for this
        /// store, not a register id.
        /// </summary>
        public static void DeleteOneData(int _storeid, int _selectedIndex)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            // If GetAllRegId returns {4, 9}, an index of 1 deletes the row with ID
                            // 9.
                            int[] allEcrId = EcrInfo.GetAllRegId(_storeid);
                            // An index outside the list throws here and is rolled back silently.
                            // The condition filters on both STORE_ID and ID.
                            string condition = "STORE_ID = @storeId AND ID = @regId";
                            command.Parameters.AddWithValue("@storeId", _storeid);
                            command.Parameters.AddWithValue("@regId", allEcrId[_selectedIndex]);
                            command.CommandText = db.GetDeleteQuery(tableName, condition);
                            command.ExecuteNonQuery();
                            // The delete takes effect only here; any earlier exception reaches the
                            // catch and is rolled back without a message.
                            transaction.Commit();
                        }
                        catch 
                        {
                            transaction.Rollback();
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Deletes every register row of one store, where _selectedIndex is a position in
        /// EcrInfo.GetAllStoreId.
        /// </summary>
        public static void DeleteAllData(int _selectedIndex)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand command = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction transaction = conn.BeginTransaction())
                    {
                        try
                        {
                            int[] allStoreId = EcrInfo.GetAllStoreId();
                            // The store id is written into the condition text; with store ids {2,
                            // 5} and index 0 the condition is STORE_ID=2.
                            string condition = "STORE_ID=" + allStoreId[_selectedIndex];
                            command.CommandText = db.GetDeleteQuery(tableName, condition);
                            command.ExecuteNonQuery();
                            transaction.Commit();
                        }
                        catch 
                        {
                            // Unlike insert and update, a failure here shows no message and leaves
                            // the table unchanged.
                            transaction.Rollback();
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }
        }
    }
}
