using System;
using System.Data;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Program;
using Main.Communication;

namespace Main.Program
{
    /// <summary>The function keys (TB_FUNCTION_KEY) of a register: row ID n is key code 313 + n.</summary>
    public class FunctionKeyM
    {
        const string tableName = "TB_FUNCTION_KEY";
        public const int FIRST_CODE = 313;
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        public static DataTable SelectTable(int _storeid, int _regid) { return EcrTable.SelectTable<FunctionKey>(tableName, _storeid, _regid); }

        /// <summary>Code and name of every key, by code.</summary>
        public static DataTable SelectList(int _storeid, int _regid)
        {
            SelectTable(_storeid, _regid);
            return db.GetDataTable("SELECT ID + " + FIRST_CODE + " AS CODE, DESC FROM " + tableName + " WHERE STORE_ID = @p0 AND REG_ID = @p1 ORDER BY ID;", _storeid, _regid);
        }

        /// <summary>The name of the key with this code, or "" for a code the table has not.</summary>
        public static string GetFunctionKeyDesc(int _storeid, int _regid, int _code)
        {
            foreach (DataRow row in SelectTable(_storeid, _regid).Rows)
                if (Convert.ToInt32(row["ID"]) + FIRST_CODE == _code) return row["DESC"].ToString();
            return "";
        }

        public static EcrData<FunctionKey> GetAllData(int _storeid, int _regid) { return EcrTable.GetAllData<FunctionKey>(tableName, _storeid, _regid); }
        public static void InsertData(EcrData<FunctionKey> _data, int _storeid, int _regid) { EcrTable.InsertData(tableName, _data, _storeid, _regid); }
        public static void DeleteData(int _storeid, int _regid) { EcrTable.DeleteData<FunctionKey>(tableName, _storeid, _regid); }
        public static void PgmUpDown(CommC _comm, int _storeid, int _regid, ConstDefine.CommDirection _direct) { EcrTable.PgmUpDown<FunctionKey>(tableName, _comm, _storeid, _regid, _direct); }
    }
}
