/*
 * Wraps the tool's SQLite file. The single instance from getObject creates the data folder,
 * creates any missing tables and, when TB_FORMLIST is empty, fills it from the FormList enum, so
 * getObject should run before the tables are used. GetDataTable and Execute open a fresh
 * connection for each call and bind arguments as @p0, @p1 and so on. The static Insert instead
 * reuses the caller's command, so it joins the caller's connection and transaction. The Get*Query
 * methods only build SQL text, with the values inline, for the caller to run.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;

namespace Common
{
    /// <summary>
    /// The tool's SQLite database: one file in the tool's folder, created with its tables when absent.
    /// </summary>
    public class SQLiteDatabase
    {
        public enum AddType { CreateSqliteTable, NeedUpdate }

        /// <summary>Folder of the database and the settings file (Documents\eSpresso).</summary>
        public static string DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "eSpresso");
        /// <summary>
        /// Rebuilt from DataFolder on each read. Version=3 selects the SQLite 3 format.
        /// </summary>
        public static string DbConnection { get { return "Data Source=" + Path.Combine(DataFolder, "eSpresso.db") + ";Version=3;"; } }

        private static SQLiteDatabase instance;

        public static SQLiteDatabase getObject()
        {
            if (instance == null)
            {
                instance = new SQLiteDatabase();
            }
            return instance;
        }

        /// <summary>
        /// IF NOT EXISTS makes these harmless on every start, but an existing table is never
        /// altered to match them.
        /// </summary>
        private static readonly string[] Schema =
        {
            "CREATE TABLE IF NOT EXISTS TB_FAVORITE (ID INTEGER PRIMARY KEY, DESC TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_FORMLIST (ID INTEGER PRIMARY KEY, DESC TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_STORE (ID INTEGER PRIMARY KEY, DESC TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_ECR (ID INTEGER PRIMARY KEY AUTOINCREMENT, STORE_ID INTEGER, DESC TEXT, MODEL TEXT, KEYBOARD TEXT, PRINTER TEXT, VERSION TEXT, CHECKSUM TEXT, COMM_TYPE TEXT, COMM_PORT TEXT, BAUDRATE TEXT, MACADDR TEXT, PROTOCOL_VER TEXT, SERIAL_PORT_COUNT TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_STOCK (ID INTEGER, STORE_ID INTEGER, REG_ID INTEGER, CODE TEXT, TOTAL TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_REP_GROUP (ID INTEGER, STORE_ID INTEGER, REG_ID INTEGER, DATE_TIME TEXT, TYPE TEXT, DESC TEXT, COUNT TEXT, TOTAL TEXT)",
            "CREATE TABLE IF NOT EXISTS TB_REP_OPEN_TABLE (ID INTEGER, STORE_ID INTEGER, REG_ID INTEGER, DATE_TIME TEXT, TYPE TEXT, DESC TEXT, CHECK_NO TEXT, CLERK_NO TEXT, AMOUNT TEXT)",
        };

        private SQLiteDatabase()
        {
            // Does nothing if the folder already exists. SQLite creates the database file but not
            // the folders above it.
            Directory.CreateDirectory(DataFolder);
            using (SQLiteConnection conn = new SQLiteConnection(DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    foreach (string sql in Schema)
                    {
                        cmd.CommandText = sql;
                        cmd.ExecuteNonQuery();
                    }
                    cmd.CommandText = "SELECT COUNT(*) FROM TB_FORMLIST";
                    // The table is seeded only when empty, so FormList members added after the
                    // first run never reach an existing table.
                    if (Convert.ToInt32(cmd.ExecuteScalar()) == 0)
                    {
                        cmd.CommandText = "INSERT INTO TB_FORMLIST (ID, DESC) VALUES (@id, @desc)";
                        foreach (int id in Enum.GetValues(typeof(Main.MainForm.MainFormV.FormList)))
                        {
                            // The same command is reused for each row, so the previous row's
                            // parameters are dropped first.
                            cmd.Parameters.Clear();
                            cmd.Parameters.AddWithValue("@id", id);
                            // ID holds the member's numeric value and DESC its name.
                            cmd.Parameters.AddWithValue("@desc", ((Main.MainForm.MainFormV.FormList)id).ToString());
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
            }
        }

        /// <summary>Runs a query and returns its rows; args are bound to @p0, @p1, ... in the SQL.</summary>
        public DataTable GetDataTable(string sql, params object[] args)
        {
            DataTable dt = new DataTable();
            using (SQLiteConnection conn = new SQLiteConnection(DbConnection))
            {
                conn.Open();
                // Example: GetDataTable("SELECT * FROM TB_ECR WHERE STORE_ID = @p0", 3) binds 3 to
                // @p0.
                using (SQLiteCommand cmd = Bind(new SQLiteCommand(sql, conn), args))
                using (IDataReader reader = cmd.ExecuteReader())
                {
                    // All rows are loaded before the connection closes, so the returned table
                    // stands on its own.
                    dt.Load(reader);
                }
            }
            return dt;
        }

        /// <summary>Runs a statement; args are bound to @p0, @p1, ... in the SQL.</summary>
        public void Execute(string sql, params object[] args)
        {
            using (SQLiteConnection conn = new SQLiteConnection(DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = Bind(new SQLiteCommand(sql, conn), args)) cmd.ExecuteNonQuery();
            }
        }

        /// <summary>Inserts the row through the command (its connection and transaction), the values as parameters.</summary>
        public static void Insert(SQLiteCommand cmd, string tableName, Dictionary<string, string> data)
        {
            // Example: {CODE: "12", TOTAL: "5"} into TB_STOCK gives INSERT INTO TB_STOCK ("CODE",
            // "TOTAL") VALUES (@p0, @p1). A Dictionary lists Keys and Values in matching order, so
            // each column gets its own value.
            cmd.CommandText = string.Format("INSERT INTO {0} (\"{1}\") VALUES (@p{2});", tableName, string.Join("\", \"", data.Keys), string.Join(", @p", Enumerable.Range(0, data.Count)));
            Bind(cmd, data.Values.ToArray()).ExecuteNonQuery();
        }

        private static SQLiteCommand Bind(SQLiteCommand cmd, object[] args)
        {
            // Clearing first lets one command be bound again for each row.
            cmd.Parameters.Clear();
            for (int i = 0; i < args.Length; i++) cmd.Parameters.AddWithValue("@p" + i, args[i]);
            return cmd;
        }

        private static string Quote(string value)
        {
            // A null value becomes SQL NULL. Any other value is wrapped in single quotes as it
            // stands, e.g. 5 becomes '5'.
            return value == null ? "NULL" : "'" + value + "'";
        }

        /// <summary>
        /// Example: {DESC: "A", MODEL: null} for TB_ECR gives INSERT INTO TB_ECR ("DESC", "MODEL")
        /// VALUES ('A', NULL);
        /// </summary>
        public string GetInsertQuery(string tableName, Dictionary<string, string> data)
        {
            List<string> columns = new List<string>();
            List<string> values = new List<string>();
            foreach (KeyValuePair<string, string> val in data)
            {
                columns.Add("\"" + val.Key + "\"");
                values.Add(Quote(val.Value));
            }
            return string.Format("INSERT INTO {0} ({1}) VALUES ({2});", tableName, string.Join(", ", columns), string.Join(", ", values));
        }

        /// <summary>
        /// The where text goes in as given, e.g. "ID = 2" yields UPDATE TB_ECR SET ... WHERE ID =
        /// 2;
        /// </summary>
        public string GetUpdateQuery(string tableName, Dictionary<string, string> data, string where)
        {
            List<string> sets = new List<string>();
            foreach (KeyValuePair<string, string> val in data)
            {
                sets.Add("\"" + val.Key + "\" = " + Quote(val.Value));
            }
            return string.Format("UPDATE {0} SET {1} WHERE {2};", tableName, string.Join(", ", sets), where);
        }

        /// <summary>
        /// As in GetUpdateQuery, the where text is copied in as given.
        /// </summary>
        public string GetDeleteQuery(string tableName, string where)
        {
            return string.Format("DELETE FROM {0} WHERE {1};", tableName, where);
        }
    }
}
