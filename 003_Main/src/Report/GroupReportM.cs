/*
 * Pulls group reports from a register and stores them in TB_REP_GROUP, and reads or deletes them
 * again. ReportUp picks the report type, fills an EcrData buffer of the matching report class
 * through CommC.pgmUp, and hands the buffer to InsertData. InsertData writes one row per unit in
 * one transaction. SelectReport and DeleteData find rows again by store, register, type and the
 * exact DATE_TIME string, so callers must pass the same timestamp string that was stored.
 */
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Common.Function;
using Common.Logger;
using Main.MainForm;
using Main.Resources.Language;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace Main.Report
{
    class GroupReportM
    {
        /// <summary>
        /// Variable
        /// </summary>
        private static string tableName = "TB_REP_GROUP";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Only the X1, X2, Z1 and Z2 types are handled; any other type does nothing and returns
        /// normally.
        /// </summary>
        public static void ReportUp(Communication.CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dt = DateTime.Now;
                string datetime = string.Empty;
                // A null DateTime is replaced by the current local time as "yyyy-MM-dd HH:mm:ss".
                // That stored value differs from the null that SelectReport would later turn into
                // an empty string, so such rows are found only by the generated timestamp.
                if (_rptInfo.DateTime == null)
                {
                    datetime = dt.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    datetime = _rptInfo.DateTime;
                }

                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        EcrData<GroupReportX1> dataX1 = new EcrData<GroupReportX1>();
                        _comm.pgmUp<GroupReportX1>(dataX1);
                        //データベースにInsert
                        InsertData<GroupReportX1>(dataX1, _storeid, _regid, ConstDefine.RptType.X1, datetime);
                        break;
                    case ConstDefine.RptType.X2:
                        EcrData<GroupReportX2> dataX2 = new EcrData<GroupReportX2>();
                        _comm.pgmUp<GroupReportX2>(dataX2);
                        //データベースにInsert
                        InsertData<GroupReportX2>(dataX2, _storeid, _regid, ConstDefine.RptType.X2, datetime);
                        break;
                    case ConstDefine.RptType.Z1:
                        EcrData<GroupReportZ1> dataZ1 = new EcrData<GroupReportZ1>();
                        _comm.pgmUp<GroupReportZ1>(dataZ1);
                        //データベースにInsert
                        InsertData<GroupReportZ1>(dataZ1, _storeid, _regid, ConstDefine.RptType.Z1, datetime);
                        break;
                    case ConstDefine.RptType.Z2:
                        EcrData<GroupReportZ2> dataZ2 = new EcrData<GroupReportZ2>();
                        _comm.pgmUp<GroupReportZ2>(dataZ2);
                        //データベースにInsert
                        InsertData<GroupReportZ2>(dataZ2, _storeid, _regid, ConstDefine.RptType.Z2, datetime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                // A timeout is turned into an exception carrying the localized TIME_OUT text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // A message of exactly "nack" is mapped to the localized NACK text. Any other
                // error is rethrown as a plain Exception with the same message, so the original
                // exception type does not reach the caller.
                if (ex.Message == "nack")
                {
                    throw new Exception(DescList.NACK);
                }
                else
                {
                    throw new Exception(ex.Message);
                }
            }
        }
        /// <summary>
        /// DBへ機器からもらったデータを登録する。
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : DescBasicReport, new()
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // ID is the unit's index, so one upload writes IDs 0 to Count-1. An
                            // empty DataUnit list commits a transaction that adds no rows.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dic = new Dictionary<string, string>();
                                dic.Add("ID", i.ToString());
                                dic.Add("STORE_ID", _storeid.ToString());
                                dic.Add("REG_ID", _regid.ToString());
                                dic.Add("DATE_TIME", _datetime);
                                // TYPE stores the enum name, for example "X1", which is the same
                                // text SelectTable and SelectReport compare against.
                                dic.Add("TYPE", _type.ToString());
                                // Single quotes are doubled so the description stays inside its
                                // SQL string literal. For example, it's becomes it''s.
                                dic.Add("DESC", _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dic.Add("COUNT", _dataBuf.DataUnit[i].Count.ToString());
                                dic.Add("TOTAL", _dataBuf.DataUnit[i].Total.ToString());
                                comm.CommandText = db.GetInsertQuery(tableName, dic);
                                comm.ExecuteNonQuery();
                            }
                            // The rows are committed together, so a failure on any unit leaves
                            // none of this upload in the table.
                            trans.Commit();
                        }
                        catch
                        {
                            // A failed insert is rolled back and the error is passed on to the
                            // caller.
                            trans.Rollback();
                            throw;
                        }
                        finally
                        {
                            conn.Close();
                        }
                    }
                }
            }
        }

        public static DataTable SelectTable(int _storeid, int _regid, ReportInfo _repInfo)
        {
            string sql = "";
            // The ids are compared as quoted strings here, while SelectReport compares them as
            // bare numbers. This query also returns rows from every DATE_TIME.
            sql = "SELECT * FROM " + tableName
                                + " WHERE STORE_ID = '" + _storeid + "'"
                                + "   AND REG_ID   = '" + _regid + "'"
                                + "   AND TYPE = '" + _repInfo.Type + "';";
            return db.GetDataTable(sql);
        }

        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _repInfo)
        {
            string sql = "";
            sql = "SELECT DESC, COUNT, TOTAL FROM " + tableName
                                + " WHERE STORE_ID = " + _storeid
                                + "   AND REG_ID   = " + _regid
                                + "   AND TYPE     = '" + _repInfo.Type + "'"
                                + "   AND DATE_TIME = '" + (_repInfo.DateTime ?? string.Empty).Replace("'", "''") + "'";
            return db.GetDataTable(sql);
        }
        /// <summary>
        /// 削除処理
        /// </summary>
        public static void DeleteData(int _storeid, int _regid, string _type, string _datetime)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand comm = new SQLiteCommand(conn))
                {
                    try
                    {
                        // Null type or datetime values become empty strings and quotes are
                        // doubled. Every row with this store, register, type and timestamp is
                        // removed, which is all units of one upload.
                        string strwhere = string.Format("STORE_ID={0} AND REG_ID={1} AND TYPE='{2}' AND DATE_TIME='{3}'",
                                                _storeid, _regid,
                                                (_type ?? string.Empty).Replace("'", "''"),
                                                (_datetime ?? string.Empty).Replace("'", "''"));
                        comm.CommandText = db.GetDeleteQuery(tableName, strwhere);
                        comm.ExecuteNonQuery();
                    }
                    catch (Exception er)
                    {
                        // Errors are shown to the user and not rethrown, so the caller continues
                        // as if the delete succeeded.
                        MainFormV.ShowErrorMsg(er.Message);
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
