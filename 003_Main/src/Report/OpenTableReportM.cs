/*
 * Pulls open-table report data from the register over a CommC link and stores it in the SQLite
 * table TB_REP_OPEN_TABLE, then reads or deletes those rows by store, register, report type and
 * date-time. ReportUp picks the X1 or Z1 record type, fills an EcrData buffer through pgmUp and
 * passes it to InsertData with one timestamp, so every row of an upload carries the same
 * DATE_TIME. SelectReport and DeleteData match that exact DATE_TIME string, which makes it the key
 * for reading back or removing one report. Each method opens its own connection from
 * SQLiteDatabase.DbConnection, and the shared db object builds the query text.
 */
using System;
using System.Collections.Generic;

using System.Data;
using System.Data.SQLite;

using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;

using Main.Communication;
using Main.MainForm;
using Main.Resources.Language;

namespace Main.Report
{
    class OpenTableReportM
    {
        /// <summary>
        /// Concatenated directly into the text of every query in this class.
        /// </summary>
        private static string tableName = "TB_REP_OPEN_TABLE";

        /// <summary>
        /// Used for GetInsertQuery, GetDeleteQuery and the GetDataTable call in SelectTable; the
        /// other methods do their own connection handling.
        /// </summary>
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>
        /// Uploads one X1 or Z1 open-table report and stores it. Every failure reaches the caller
        /// as a plain Exception that carries only a message.
        /// </summary>
        public static void ReportUp(CommC _comm, Int32 _storeid, Int32 _regid, ReportInfo _rptInfo)
        {
            try
            {
                DateTime dateTime = DateTime.Now;

                string pDateTime = string.Empty;
                // With no supplied value, the current local time is used in yyyy-MM-dd HH:mm:ss
                // form. A supplied string is kept as it is. Whichever value is chosen must later
                // be passed exactly for SelectReport or DeleteData to find these rows.
                if (_rptInfo.DateTime == null)
                {
                    pDateTime = dateTime.ToString("yyyy-MM-dd HH:mm:ss");
                }
                else
                {
                    pDateTime = _rptInfo.DateTime;
                }

                // Any type other than X1 and Z1 falls through the switch, so nothing is uploaded
                // or stored and no error is raised.
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1:
                        EcrData<OpenTableReportX1> dataBufX1 = new EcrData<OpenTableReportX1>();
                        // InsertData runs only if pgmUp returns without throwing, so a failed
                        // transfer stores no rows.
                        _comm.pgmUp<OpenTableReportX1>(dataBufX1);

                        InsertData<OpenTableReportX1>(dataBufX1, _storeid, _regid, _rptInfo.Type, pDateTime);
                        break;

                    case ConstDefine.RptType.Z1:
                        EcrData<OpenTableReportZ1> dataBufZ1 = new EcrData<OpenTableReportZ1>();
                        _comm.pgmUp<OpenTableReportZ1>(dataBufZ1);

                        InsertData<OpenTableReportZ1>(dataBufZ1, _storeid, _regid, _rptInfo.Type, pDateTime);
                        break;
                }
            }
            catch (TimeoutException)
            {
                // A communication timeout is replaced by an exception whose message is the
                // localized DescList.TIME_OUT text.
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                // A "nack" message is mapped to the localized NACK text. Every other exception is
                // rewrapped with only its message.
                if (ex.Message == "nack")
                    throw new Exception(DescList.NACK);
                else
                    throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Inserts all rows of one report in a single transaction, so a report is stored whole or
        /// not at all. On failure the rollback happens and the exception is rethrown to the caller.
        /// </summary>
        public static void InsertData<T>(EcrData<T> _dataBuf, Int32 _storeid, Int32 _regid, ConstDefine.RptType _type, string _datetime) where T : OpenTableReport, new()
        {

            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    using (SQLiteTransaction trans = conn.BeginTransaction())
                    {
                        try
                        {
                            // ID is the row's index within this buffer and starts at 0 for every
                            // report, so rows from different reports share ID values. An empty
                            // DataUnit list commits an empty transaction.
                            for (int i = 0; i < _dataBuf.DataUnit.Count; i++)
                            {
                                Dictionary<string, string> dics = new Dictionary<string, string>();

                                dics.Add("ID"           , i.ToString());
                                dics.Add("STORE_ID"     , _storeid.ToString());
                                dics.Add("REG_ID"       , _regid.ToString());
                                dics.Add("DATE_TIME"    , _datetime);
                                dics.Add("TYPE"         , _type.ToString());
                                // The values go straight into the command text, not into
                                // parameters. For that reason, single quotes in the description
                                // are doubled, which is the SQL escape for a quote inside a string
                                // literal.
                                dics.Add("DESC"         , _dataBuf.DataUnit[i].Description.Replace("'", "''"));
                                dics.Add("CHECK_NO"     , _dataBuf.DataUnit[i].CheckNo.ToString());
                                dics.Add("CLERK_NO"     , _dataBuf.DataUnit[i].ClerkNum.ToString());
                                dics.Add("AMOUNT"       , _dataBuf.DataUnit[i].Amount.ToString());

                                // One command object is reused for each row, and only its text
                                // changes.
                                cmd.CommandText = db.GetInsertQuery(tableName, dics);
                                cmd.ExecuteNonQuery();
                            }
                            // The commit is reached only after every row has been inserted without
                            // error.
                            trans.Commit();
                        }
                        catch
                        {
                            // Rolls back any rows already inserted for this report, then rethrows
                            // the original exception unchanged.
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

        /// <summary>
        /// Returns every column of all stored rows for the store, register and report type, across
        /// all date-times. The values are quoted directly into the query text.
        /// </summary>
        public static DataTable SelectTable(Int32 _storeid, Int32 _regid, ReportInfo _repInfo)
        {
            string query = "SELECT * "
                     + "FROM " + tableName + " "
                     + "WHERE STORE_ID = '" + _storeid + "'"
                     + "   AND REG_ID   = '" + _regid + "'"
                     + "   AND TYPE = '" + _repInfo.Type.ToString() + "';";

            return db.GetDataTable(query);
        }

        /// <summary>
        /// Returns clerk number, description, check number and amount for one stored report. The
        /// report is identified by its exact DATE_TIME. A null DateTime matches only rows stored
        /// with an empty string.
        /// </summary>
        public static DataTable SelectReport(Int32 _storeid, Int32 _regid, ReportInfo _repInfo)
        {
            DataTable dt = new DataTable();

            string query = "SELECT CLERK_NO, DESC, CHECK_NO, AMOUNT "
                     + "FROM " + tableName + " "
                     + "WHERE STORE_ID = " + _storeid + ""
                     + "   AND REG_ID   = " + _regid + ""
                     + "   AND TYPE     = '" + _repInfo.Type.ToString() + "'"
                     + "   AND DATE_TIME = @dateTime";

            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            using (SQLiteCommand cmd = new SQLiteCommand(query, conn))
            {
                cmd.Parameters.AddWithValue("@dateTime", _repInfo.DateTime ?? string.Empty);
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                {
                    // The connection is never opened explicitly. Fill opens the closed connection
                    // itself and closes it again afterwards.
                    adapter.Fill(dt);
                }
            }
            return dt;
        }

        /// <summary>
        /// Deletes the rows of one stored report. The type here is a string, so it must equal the
        /// enum name that InsertData wrote, for example "X1". Errors are shown in a message box and
        /// not thrown, so the caller cannot tell whether the delete succeeded.
        /// </summary>
        public static void DeleteData(Int32 _storeid, Int32 _regid, string _type, string _datetime)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    try
                    {
                        string where = "STORE_ID=@storeId AND REG_ID=@regId AND TYPE=@type AND DATE_TIME=@dateTime";
                        cmd.CommandText = db.GetDeleteQuery(tableName, where);
                        cmd.Parameters.AddWithValue("@storeId", _storeid);
                        cmd.Parameters.AddWithValue("@regId", _regid);
                        cmd.Parameters.AddWithValue("@type", _type ?? string.Empty);
                        cmd.Parameters.AddWithValue("@dateTime", _datetime ?? string.Empty);
                        cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        MainFormV.ShowErrorMsg(ex.Message);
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
