/*
 * Static data access for the TB_STOCK table, whose rows are keyed by store id and register id and
 * hold a product code and a stock total. Reads fill an EcrData<Stock>, either from TB_STOCK alone
 * or from the inventory items of TB_PLU left-joined with their stock, where a missing stock row
 * counts as 0. A stored set is replaced as a whole: DeleteData removes every row of the register,
 * then InsertData writes the buffer in one transaction with ids 0 to n-1. PgmUpDown moves stock
 * between the register and these tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO.Ports;
using System.Data.Common;

using Common;
using Common.EcrData;
using Common.Define;
using Common.EcrData.Program;

using Main.AppLibrary;
using Main.Resources.Language;

namespace Main.Program
{
    public class StockM
    {
        #region Constructor
        static string tableName = "TB_STOCK";
        
        static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Column positions in TB_STOCK; GetAllData, GetOneData and AddData read column names by
        /// these positions, so the table's column order must match.
        /// </summary>
        public enum StockColumns
        {
            ID= 0,
            STORE_ID,
            REG_ID,
            CODE,
            TOTAL,
        }
        #endregion

        #region GetData
        public static DataTable SelectTable( int _storeid, int _regid )
        {
            string select_query = "SELECT * FROM " + tableName +
                                    " WHERE STORE_ID = '" + _storeid + "'" +
                                    "   AND REG_ID   = '" + _regid + "';";
            return db.GetDataTable( select_query );
        }

        public static DataTable SelectList(int _storeid, int _regid)
        {
            // The left join keeps every PLU marked INVENTORY_ITEM = 1 and coalesce gives TOTAL 0
            // when no stock row exists.
            string select_query = "SELECT PLU.CODE, PLU.DESC, coalesce(STOCK.TOTAL, 0) TOTAL FROM TB_PLU AS PLU "
                                + "LEFT JOIN TB_STOCK AS STOCK ON PLU.CODE = STOCK.CODE AND PLU.STORE_ID = STOCK.STORE_ID AND PLU.REG_ID = STOCK.REG_ID "
                                + "WHERE PLU.STORE_ID = " + _storeid + "  AND PLU.REG_ID = " + _regid + "  AND PLU.INVENTORY_ITEM = 1;";
            return db.GetDataTable(select_query);
        }

        public static EcrData<Stock> GetAllData( int _storeid, int _regid )
        {
            DataTable dataTable = SelectTable( _storeid, _regid );

            EcrData<Stock> dataBuf = new EcrData<Stock>();

            Stock unit;
            int index;

            foreach (DataRow row in dataTable.Rows)
            {
                // Starts at the CODE position (3) and reads CODE and then TOTAL by the names of
                // those columns.
                index = Convert.ToInt16(StockColumns.CODE);
                unit = new Stock();

                unit.Code = Convert.ToUInt64(row[dataTable.Columns[index++].ColumnName]);
                unit.Total = Convert.ToInt32(row[dataTable.Columns[index++].ColumnName]);

                dataBuf.AddUnit( unit );
            }

            return dataBuf;
        }

        public static EcrData<Stock> GetAllDataFromPluTable(int _storeid, int _regid)
        {
            DataTable dataTable = SelectList(_storeid, _regid);

            EcrData<Stock> dataBuf = new EcrData<Stock>();

            Stock unit;

            foreach (DataRow row in dataTable.Rows)
            {
                unit = new Stock();

                // Positions 0 and 2 of the SelectList result are CODE and TOTAL; position 1, DESC,
                // is skipped.
                unit.Code = Convert.ToUInt64(row[0].ToString());
                unit.Total = Convert.ToInt32(row[2].ToString());

                dataBuf.AddUnit(unit);
            }

            return dataBuf;
        }

        public static Stock GetOneData( int _storeid, int _regid, int _id )
        { 
            DataTable dataTable;

            // With no matching row a new Stock with its default values is returned.
            Stock unit = new Stock();

            string select_query = "SELECT * FROM " + tableName +
                                    " WHERE STORE_ID = '" + _storeid + "'" +
                                    "   AND REG_ID   = '" + _regid + "'" +
                                    "   AND ID       = '" + _id + "';";
            dataTable = db.GetDataTable( select_query );

            int index = Convert.ToInt16(StockColumns.CODE);
            foreach (DataRow row in dataTable.Rows)
            {
                unit.Code = Convert.ToUInt64(row[dataTable.Columns[index++].ColumnName].ToString());
                unit.Total = Convert.ToInt32(row[dataTable.Columns[index++].ColumnName].ToString());
            }

            return unit;
        }
        public static string GetPluDesc(int _storeid, int _regid, ulong _code)
        {
            DataTable dataTable;

            string buf = string.Empty;
            string select_query = "SELECT DESC FROM TB_PLU " +
                                    " WHERE STORE_ID = '" + _storeid + "'" +
                                    "   AND REG_ID   = '" + _regid + "'" +
                                    "   AND CODE     = '" + _code + "';";
            dataTable = db.GetDataTable(select_query);

            // Empty string when no PLU matches; with several matches the last row wins.
            foreach (DataRow row in dataTable.Rows)
            {
                buf = row["DESC"].ToString();
            }

            return buf;
        }
        #endregion

        #region InsertData
        /// <summary>
        /// Builds a column name to value map from the column schema of SelectTable, which exists
        /// even when no rows match. For CreateSqliteTable it also fills ID, STORE_ID and REG_ID;
        /// otherwise only CODE and TOTAL, since an update filter supplies the keys.
        /// </summary>
        static Dictionary<string, string> AddData(SQLiteDatabase.AddType _addType, Stock _unit, int _storeid, int _regid, int _id)
        {
            Dictionary<string, string> addData = new Dictionary<string, string>();

            DataTable dataTable = SelectTable( _storeid, _regid );

            int index = (_addType == SQLiteDatabase.AddType.CreateSqliteTable) ? Convert.ToInt16(StockColumns.ID) : Convert.ToInt16(StockColumns.CODE);
            if (_addType == SQLiteDatabase.AddType.CreateSqliteTable)
            {
                addData.Add(dataTable.Columns[index++].ColumnName, _id.ToString());
                addData.Add(dataTable.Columns[index++].ColumnName, _storeid.ToString());
                addData.Add(dataTable.Columns[index++].ColumnName, _regid.ToString());
            }

            addData.Add(dataTable.Columns[index++].ColumnName, _unit.Code.ToString());
            addData.Add(dataTable.Columns[index++].ColumnName, _unit.Total.ToString());

            return addData;
        }

        public static void InsertData(EcrData<Stock> _dataBuf, int _storeid, int _regid)
        {
            using (var cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (var cmd = new SQLiteCommand(cnn))
                {
                    using (var transaction = cnn.BeginTransaction())
                    {
                        try
                        {
                            // Each unit's position in the buffer becomes its ID, so ids run from 0
                            // to Count - 1.
                            for (int j = 0; j < _dataBuf.DataUnit.Count; j++)
                            {
                                Dictionary<string, string> addData = AddData(SQLiteDatabase.AddType.CreateSqliteTable, _dataBuf.DataUnit[j], _storeid, _regid, j);
                                cmd.CommandText = db.GetInsertQuery(tableName, addData);

                                cmd.ExecuteNonQuery();
                            }

                            transaction.Commit();
                        }
                        catch
                        {
                            // Any failing row rolls back the whole batch, and the error is
                            // passed on to the caller.
                            transaction.Rollback();
                            throw;
                        }
                        finally
                        {
                            cnn.Close();
                        }
                    }
                }
            }
        }
        #endregion

        #region UpdateData
        public static void UpdateData(Stock _unit, int _storeid, int _regid, int _id)
        {
            using (var cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (var cmd = new SQLiteCommand(cnn))
                {
                    try
                    {
                        Dictionary<string, string> upItems = AddData(SQLiteDatabase.AddType.NeedUpdate, _unit, _storeid, _regid, _id);

                        // Targets one row by store, register and id; errors are shown to the user
                        // rather than thrown, unlike InsertData.
                        string filter = String.Format("STORE_ID={0} AND REG_ID={1} AND ID={2}", _storeid, _regid, _id);
                        cmd.CommandText = db.GetUpdateQuery(tableName, upItems, filter);

                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }
            }
        }
        #endregion

        #region DeleteData
        /// <summary>
        /// Removes every stock row of the register; errors are shown rather than thrown, so a
        /// following InsertData still runs.
        /// </summary>
        public static void DeleteData(int _storeid, int _regid)
        {
            using (var cnn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                cnn.Open();

                using (var cmd = new SQLiteCommand(cnn))
                {
                    try
                    {
                        string filter = String.Format("STORE_ID={0} AND REG_ID={1}", _storeid, _regid);
                        cmd.CommandText = db.GetDeleteQuery(tableName, filter);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainForm.MainFormV.ShowErrorMsg(ex.Message);
                    }
                    finally
                    {
                        cnn.Close();
                    }
                }
            }
        }
        #endregion

        #region Up/Down
        public static void PgmUpDown(Main.Communication.CommC comm, int _storeid, int _regid, ConstDefine.CommDirection _direct)
        {
            try
            {
                #region Upload
                // Upload fills an empty buffer from the register, then replaces the stored rows
                // with it; download sends the stored rows as they are.
                if (_direct == ConstDefine.CommDirection.UpLoad)
                {
                    EcrData<Stock> updata = new EcrData<Stock>();
                    comm.pgmUp<Stock>(updata);

                    DeleteData( _storeid, _regid );
                    InsertData( updata, _storeid, _regid );
                }
                #endregion
                #region Download
                else
                {
                    EcrData<Stock> dataBuf = GetAllData(_storeid, _regid);
                    comm.pgmDown<Stock>(dataBuf);
                }
                #endregion
            }
            #region Exception
            catch (System.TimeoutException)
            {
                // Timeouts and "nack" replies become exceptions with the localized TIME_OUT or
                // NACK text; any other error is thrown again as a plain Exception carrying only
                // its message.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception e)
            {
                if (e.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(e.Message);
                }
            }
            #endregion
        }
        #endregion
    }
}
