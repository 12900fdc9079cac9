/*
 * Reads and writes the TB_FAVORITE table and reads form descriptions from TB_FORMLIST, through the
 * shared SQLiteDatabase helper. Favorites are keyed by the numeric value of a MainFormV.FormList
 * member, with its name or a user-supplied name stored in DESC. Renames and deletes first resolve
 * a name to an ID with SearchFavorite(string) and then act on that ID. Write failures are shown in
 * an error box rather than thrown, so callers cannot tell whether a write succeeded.
 */
using Common;
using Common.Define;
using Common.Function;
using Common.Logger;
using Main.Resources.Language;
using Main.Setting.LayoutTemplate;
using Main.Setting.Others;
using Main.Setting.Program;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;

namespace Main.MainForm
{
    public class MainFormM
    {
        /// <summary>
        /// One shared helper instance serves all the static queries; the write methods open their
        /// own connections.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        /// <summary>
        /// TB_FAVORITEからTreeを作成するためにデータテーブルを取得する。
        /// </summary>
        public static DataTable SelectFavorTree()
        {
            string sql = "SELECT * FROM TB_FAVORITE";
            return db.GetDataTable(sql);
        }
        /// <summary>
        /// Favorite内にあるか確認する。
        /// </summary>
        /// <param name="_desc">検索する項目</param>
        /// <returns>0 = 該当なし, 0 > = 検索結果のID</returns>
        public static int SearchFavorite(string _desc)
        {
            DataTable dt;
            int ret = 0;
            string sql = "SELECT * FROM TB_FAVORITE";
            dt = db.GetDataTable(sql);
            // Every row is scanned with no break, so if several rows share a DESC, the ID of the
            // last one wins.
            foreach (DataRow dr in dt.Rows)
            {
                if (_desc == dr["DESC"].ToString())
                {
                    // Convert.ToInt16 throws an OverflowException for an ID outside -32768 to
                    // 32767, and a null ID is converted to 0.
                    ret = Convert.ToInt16(dr["ID"]);
                }
            }
            // Returns 0 when no DESC matches, and UpdateFavorite and DeleteFavorite then use that
            // 0 in their WHERE clause.
            return ret;
        }
        /// <summary>
        /// Favorite内にあるか確認する。
        /// </summary>
        /// <param name="_item">検索する項目</param>
        /// <returns>true = あり, false = なし</returns>
        public static bool SearchFavorite(MainFormV.FormList _item)
        {
            DataTable dt;
            // The enum's underlying number is the key, so it must match the ID that InsertFavorite
            // wrote for the same member.
            Int16 id = Convert.ToInt16(_item);
            string sql = "SELECT * FROM TB_FAVORITE";
            dt = db.GetDataTable(sql);
            foreach (DataRow dr in dt.Rows)
            {
                if (id == Convert.ToInt16(dr["ID"]))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Favorite登録を行う
        /// </summary>
        /// <param name="_item">登録する項目</param>
        public static void InsertFavorite(MainFormV.FormList _item)
        {
            string tableName = "TB_FAVORITE";
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        // ID is the enum's number and DESC is its name, so for FormList.ProgramUp
                        // the DESC is "ProgramUp".
                        dic.Add("ID", Convert.ToInt16(_item).ToString());
                        dic.Add("DESC", _item.ToString());
                        comm.CommandText = db.GetInsertQuery(tableName, dic);
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception er)
                    {
                        MainFormV.ShowErrorMsg(er.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// Favoriteをセーブする
        /// </summary>
        /// <param name="_before">変更前の名前</param>
        /// <param name="_after">変更後の名前</param>
        public static void UpdateFavorite(string _before, string _after)
        {
            string tableName = "TB_FAVORITE";
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("DESC", _after);
                        // If _before is not found, id is 0, and the update targets only a row
                        // whose ID is 0.
                        int id = SearchFavorite(_before);
                        string strwhere = string.Format("ID={0}", id);
                        comm.CommandText = db.GetUpdateQuery(tableName, dic, strwhere);
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception er)
                    {
                        MainFormV.ShowErrorMsg(er.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// 指定された登録を削除する。
        /// </summary>
        /// <param name="_str">削除する登録名（登録時）</param>
        public static void DeleteFavorite(string _str)
        {
            string tableName = "TB_FAVORITE";
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        // As with the update, a name that is not found resolves to ID 0, so only a
                        // row with ID 0 can be removed.
                        int id = SearchFavorite(_str);
                        string strwhere = string.Format("ID={0}", id);
                        comm.CommandText = db.GetDeleteQuery(tableName, strwhere);
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception er)
                    {
                        MainFormV.ShowErrorMsg(er.Message);
                    }
                    finally
                    {
                        conn.Close();
                    }
                }
            }
        }
        /// <summary>
        /// TB_FORMLISTから指定したIDFormのDescを取り出す。
        /// </summary>
        public static string GetFormDesc(MainFormV.FormList _form)
        {
            DataTable dt;
            Int16 id = Convert.ToInt16(_form);
            string ret = "";
            string sql = "SELECT * FROM TB_FORMLIST";
            dt = db.GetDataTable(sql);
            foreach (DataRow dr in dt.Rows)
            {
                // The ID is converted from its string form here, so a non-numeric ID throws a
                // FormatException. If no row matches, the method returns an empty string.
                if (id == Convert.ToInt16(dr["ID"].ToString()))
                {
                    ret = dr["DESC"].ToString();
                }
            }
            return ret;
        }
    }
}
