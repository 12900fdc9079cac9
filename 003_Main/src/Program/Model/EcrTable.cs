/*
 * Maps a unit class to a SQLite table by reflection. Columns derives column names and types from
 * the public instance fields, and FromRow and ToRow convert between a row and a unit through Value
 * and Text. Each public call first creates the table through Ensure if needed. Every query is
 * limited by STORE_ID and REG_ID, so each call touches one register's rows only. InsertData
 * numbers rows 0..n-1 as ID and SelectTable returns them in that order, so GetAllData gives units
 * back in the order they were inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Common;
using Common.Define;
using Common.EcrData;
using Main.Communication;
using Main.Resources.Language;

namespace Main.Program
{
    /// <summary>Names the column of a field, or the columns of an array field's elements.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class ColumnAttribute : Attribute
    {
        /// <summary>
        /// Holds one entry for a plain field, or one per element of an array field in element
        /// order; for an array it must hold at least as many names as the array has elements.
        /// </summary>
        public string[] Names;
        public ColumnAttribute(params string[] _names) { Names = _names; }
    }

    /// <summary>
    /// What the M classes share: a register table TB_xxx (ID, STORE_ID, REG_ID, then one column per
    /// field of the unit class, an array giving NAME1..NAMEn) kept per store and register, and its
    /// transfer to and from the register (UP replaces the local rows, DOWN sends them).
    /// </summary>
    public static class EcrTable
    {
        /// <summary>
        /// Shared handle for the parameterized selects, updates and deletes; inserts and table
        /// creation open their own connections.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        /// <summary>
        /// Table names whose CREATE TABLE has already run in this process; Ensure guards it with a
        /// lock so concurrent first calls create a table once.
        /// </summary>
        private static readonly HashSet<string> created = new HashSet<string>();

        /// <summary>
        /// Lists (column name, field type) pairs in field order, expanding an array field into one
        /// column per element. A fresh instance is built so array lengths come from the unit's
        /// initializers: an unattributed field Code holding a three-element array gives CODE1,
        /// CODE2 and CODE3.
        /// </summary>
        public static List<KeyValuePair<string, Type>> Columns(Type _unit)
        {
            List<KeyValuePair<string, Type>> cols = new List<KeyValuePair<string, Type>>();
            object sample = Activator.CreateInstance(_unit);
            foreach (FieldInfo f in _unit.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                ColumnAttribute attr = (ColumnAttribute)Attribute.GetCustomAttribute(f, typeof(ColumnAttribute));
                if (f.FieldType.IsArray)
                {
                    Array a = (Array)f.GetValue(sample);
                    for (int i = 0; i < a.Length; i++)
                        cols.Add(new KeyValuePair<string, Type>(attr != null ? attr.Names[i] : f.Name.ToUpper() + (i + 1), f.FieldType.GetElementType()));
                }
                else
                    cols.Add(new KeyValuePair<string, Type>(attr != null ? attr.Names[0] : f.Name.ToUpper(), f.FieldType));
            }
            return cols;
        }

        private static void Ensure(string _table, Type _unit)
        {
            lock (created)
            {
                // Creation is cached per table name; CREATE TABLE IF NOT EXISTS leaves an existing
                // table and its columns as they are.
                if (created.Contains(_table)) return;
                List<string> defs = new List<string> { "ID INTEGER", "STORE_ID INTEGER", "REG_ID INTEGER" };
                foreach (KeyValuePair<string, Type> c in Columns(_unit))
                    defs.Add("\"" + c.Key + "\" " + (c.Value == typeof(string) ? "TEXT" : "INTEGER"));
                using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
                {
                    conn.Open();
                    using (SQLiteCommand cmd = new SQLiteCommand("CREATE TABLE IF NOT EXISTS " + _table + " (" + string.Join(", ", defs) + ")", conn))
                        cmd.ExecuteNonQuery();
                }
                created.Add(_table);
            }
        }

        public static DataTable SelectTable<T>(string _table, int _storeid, int _regid) where T : new()
        {
            Ensure(_table, typeof(T));
            // Rows come back ordered by ID, which InsertData sets to each unit's position, so row
            // order is unit order.
            return db.GetDataTable("SELECT * FROM " + _table + " WHERE STORE_ID = @p0 AND REG_ID = @p1 ORDER BY ID;", _storeid, _regid);
        }

        /// <summary>
        /// Fills a new T field by field from the same column names Columns produces, converting
        /// each cell with Value; a row lacking one of those columns makes the DataRow indexer
        /// throw.
        /// </summary>
        public static T FromRow<T>(DataRow _row) where T : new()
        {
            T unit = new T();
            foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                ColumnAttribute attr = (ColumnAttribute)Attribute.GetCustomAttribute(f, typeof(ColumnAttribute));
                if (f.FieldType.IsArray)
                {
                    Array a = (Array)f.GetValue(unit);
                    for (int i = 0; i < a.Length; i++)
                        a.SetValue(Value(_row[attr != null ? attr.Names[i] : f.Name.ToUpper() + (i + 1)], f.FieldType.GetElementType()), i);
                }
                else
                    f.SetValue(unit, Value(_row[attr != null ? attr.Names[0] : f.Name.ToUpper()], f.FieldType));
            }
            return unit;
        }

        private static object Value(object _cell, Type _type)
        {
            // NULL becomes "" for strings; for other types, NULL or empty text becomes the type's
            // default value, such as 0 or false.
            if (_type == typeof(string)) return _cell == DBNull.Value ? "" : _cell.ToString();
            if (_cell == DBNull.Value || _cell.ToString() == "") return Activator.CreateInstance(_type);
            // Bools are stored as 0 or 1 (see Text), so any nonzero number reads as true.
            if (_type == typeof(bool)) return Convert.ToInt64(_cell) != 0;
            // SQLite integers arrive as Int64 and are narrowed here, so 5 becomes ushort 5; a
            // value outside the target type's range throws.
            return Convert.ChangeType(_cell, _type);
        }

        public static Dictionary<string, string> ToRow(object _unit)
        {
            Dictionary<string, string> row = new Dictionary<string, string>();
            List<KeyValuePair<string, Type>> cols = Columns(_unit.GetType());
            // k walks Columns' list in step with the fields, which relies on GetFields returning
            // the fields in the same order in both enumerations.
            int k = 0;
            foreach (FieldInfo f in _unit.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                object v = f.GetValue(_unit);
                if (f.FieldType.IsArray)
                    foreach (object e in (Array)v) row.Add(cols[k++].Key, Text(e));
                else
                    row.Add(cols[k++].Key, Text(v));
            }
            return row;
        }

        private static string Text(object _v)
        {
            // Mirrors Value: true is written as "1", false as "0" and null as "".
            if (_v is bool) return (bool)_v ? "1" : "0";
            return _v == null ? "" : _v.ToString();
        }

        public static EcrData<T> GetAllData<T>(string _table, int _storeid, int _regid) where T : new()
        {
            EcrData<T> data = new EcrData<T>();
            foreach (DataRow row in SelectTable<T>(_table, _storeid, _regid).Rows)
                data.AddUnit(FromRow<T>(row));
            return data;
        }

        /// <summary>Adds the units as rows 0..n-1 in one transaction; a failure leaves nothing added.</summary>
        public static void InsertData<T>(string _table, EcrData<T> _data, int _storeid, int _regid) where T : new()
        {
            Ensure(_table, typeof(T));
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // IDs restart at 0 on every call and existing rows are not removed, so callers
                    // replacing a register's rows delete them first.
                    for (int i = 0; i < _data.UnitCount; i++)
                    {
                        Dictionary<string, string> row = new Dictionary<string, string> { { "ID", i.ToString() }, { "STORE_ID", _storeid.ToString() }, { "REG_ID", _regid.ToString() } };
                        foreach (KeyValuePair<string, string> kv in ToRow(_data.DataUnit[i])) row.Add(kv.Key, kv.Value);
                        SQLiteDatabase.Insert(cmd, _table, row);
                    }
                    trans.Commit();
                }
            }
        }

        public static void UpdateData<T>(string _table, T _unit, int _storeid, int _regid, int _id) where T : new()
        {
            Ensure(_table, typeof(T));
            Dictionary<string, string> row = ToRow(_unit);
            // The field values take @p0..@p(n-1) in the dictionary's key order, then store,
            // register and ID follow. For MacroRow's single DESC column this gives "DESC" = @p0
            // WHERE STORE_ID = @p1 AND REG_ID = @p2 AND ID = @p3. If no row has that ID, nothing
            // changes.
            List<object> args = new List<object>(row.Values) { _storeid, _regid, _id };
            db.Execute("UPDATE " + _table + " SET " + string.Join(", ", row.Keys.Select((k, i) => "\"" + k + "\" = @p" + i))
                + " WHERE STORE_ID = @p" + row.Count + " AND REG_ID = @p" + (row.Count + 1) + " AND ID = @p" + (row.Count + 2), args.ToArray());
        }

        public static void DeleteData<T>(string _table, int _storeid, int _regid) where T : new()
        {
            Ensure(_table, typeof(T));
            // Removes every row of this store and register, whatever its ID.
            db.Execute("DELETE FROM " + _table + " WHERE STORE_ID = @p0 AND REG_ID = @p1", _storeid, _regid);
        }

        /// <summary>
        /// UP reads the table from the register (or .pgm file) and replaces the local rows; DOWN sends
        /// the local rows. A time out and a "nack" are reported with their texts.
        /// </summary>
        public static void PgmUpDown<T>(string _table, CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) where T : new()
        {
            try
            {
                if (_direct == ConstDefine.CommDirection.UP)
                {
                    EcrData<T> data = new EcrData<T>();
                    // The register is read before any local change, so a failed read leaves the
                    // stored rows untouched.
                    _comm.pgmUp<T>(data);
                    DeleteData<T>(_table, _storeid, _regid);
                    InsertData<T>(_table, data, _storeid, _regid);
                }
                else
                {
                    _comm.pgmDown<T>(GetAllData<T>(_table, _storeid, _regid));
                }
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                // Every failure, database errors included, leaves as a plain Exception carrying
                // only a message, so callers can only show its text.
                throw new Exception(e.Message == "nack" ? DescList.NACK : e.Message);
            }
        }
    }
}
