/*
 * Stores logo image settings per register in a table with a fixed column list, which Ensure
 * creates on every call, as this class does not go through EcrTable. The selects return a
 * register's rows, or one row by ID. UpdateData writes a row by deleting any row with that ID and
 * inserting the new values in one transaction.
 */
using System.Collections.Generic;
using System.Data;
using Common;

namespace Main.Program.ImageLogo
{
    /// <summary>The logo images a register's screen keeps (TB_IMAGE_LOGO): file, and how it is converted and sent.</summary>
    public class ImageLogoM
    {
        const string tableName = "TB_IMAGE_LOGO";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        private static void Ensure()
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                // The INSERT in UpdateData lists no columns, so its VALUES must follow this column
                // order.
                using (SQLiteCommand cmd = new SQLiteCommand("CREATE TABLE IF NOT EXISTS " + tableName + " (ID INTEGER, STORE_ID INTEGER, REG_ID INTEGER, IMG_NAME TEXT, IMG_SIZE TEXT, IMG_PATH TEXT, CHK_PREAMBLE INTEGER, CHK_POSTAMBLE INTEGER, SHARPNESS TEXT, BRIGHTNESS INTEGER)", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        public static DataTable SelectTable(int _storeid, int _regid)
        {
            Ensure();
            // Rows are ordered by ID; IDs are whatever callers passed to UpdateData, so gaps are
            // possible.
            return db.GetDataTable("SELECT * FROM " + tableName + " WHERE STORE_ID = @p0 AND REG_ID = @p1 ORDER BY ID;", _storeid, _regid);
        }

        public static DataTable SelectOneItem(int _storeid, int _regid, int _id)
        {
            Ensure();
            // An ID with no stored image gives an empty table.
            return db.GetDataTable("SELECT * FROM " + tableName + " WHERE STORE_ID = @p0 AND REG_ID = @p1 AND ID = @p2;", _storeid, _regid, _id);
        }

        /// <summary>Stores the image with this ID, adding it when the register has no image with that ID yet.</summary>
        public static void UpdateData(int _storeid, int _regid, int _id, string _name, string _size, string _path, bool _pre, bool _post, string _sharpen, int _bright)
        {
            Ensure();
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    // These three key parameters are bound once and serve both the DELETE and the
                    // INSERT on the same command.
                    cmd.Parameters.AddWithValue("@id", _id);
                    cmd.Parameters.AddWithValue("@s", _storeid);
                    cmd.Parameters.AddWithValue("@r", _regid);
                    cmd.CommandText = "DELETE FROM " + tableName + " WHERE STORE_ID = @s AND REG_ID = @r AND ID = @id";
                    cmd.ExecuteNonQuery();
                    cmd.Parameters.AddWithValue("@name", _name);
                    cmd.Parameters.AddWithValue("@size", _size);
                    cmd.Parameters.AddWithValue("@path", _path);
                    // The checkbox flags are stored as 1 or 0 in INTEGER columns.
                    cmd.Parameters.AddWithValue("@pre", _pre ? 1 : 0);
                    cmd.Parameters.AddWithValue("@post", _post ? 1 : 0);
                    cmd.Parameters.AddWithValue("@sharp", _sharpen);
                    cmd.Parameters.AddWithValue("@bright", _bright);
                    cmd.CommandText = "INSERT INTO " + tableName + " VALUES (@id, @s, @r, @name, @size, @path, @pre, @post, @sharp, @bright)";
                    cmd.ExecuteNonQuery();
                    // Committing only after both statements means a failed INSERT leaves the
                    // DELETE uncommitted, so it is rolled back when the transaction is disposed
                    // and the old row remains.
                    trans.Commit();
                }
            }
        }
    }
}
