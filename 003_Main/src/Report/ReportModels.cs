using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Common;
using Common.Define;
using Common.EcrData;
using Common.EcrData.Report;
using Main.Communication;
using Main.Resources.Language;

namespace Main.Report
{
    /// <summary>
    /// What the description/count/total reports share: each has its table TB_REP_xxx (as TB_REP_GROUP)
    /// and reads X1, X2, Z1 or Z2 from the register as GroupReportM does.
    /// </summary>
    static class DescReport
    {
        private static SQLiteDatabase db = SQLiteDatabase.getObject();

        /// <summary>The columns of a line: a line of an item report (PLU, stock, best/worst) also carries the item code.</summary>
        private static string Columns(string _table) { return Coded(_table) ? "DESC, CODE, COUNT, TOTAL" : "DESC, COUNT, TOTAL"; }
        private static bool Coded(string _table) { return _table == "TB_REP_PLU" || _table == "TB_REP_CLERK" || _table.Contains("STOCK") || _table.StartsWith("TB_REP_BEST_WORST"); }

        private static void Ensure(string _table)
        {
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteCommand cmd = new SQLiteCommand("CREATE TABLE IF NOT EXISTS " + _table + " (ID INTEGER, STORE_ID INTEGER, REG_ID INTEGER, DATE_TIME TEXT, TYPE TEXT, " + Columns(_table).Replace(",", " TEXT,") + " TEXT)", conn))
                    cmd.ExecuteNonQuery();
            }
        }

        public static void ReportUp<TX1, TX2, TZ1, TZ2>(string _table, CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo)
            where TX1 : new() where TX2 : new() where TZ1 : new() where TZ2 : new()
        {
            try
            {
                string datetime = _rptInfo.DateTime ?? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                switch (_rptInfo.Type)
                {
                    case ConstDefine.RptType.X1: Up<TX1>(_table, _comm, _storeid, _regid, _rptInfo.Type, datetime); break;
                    case ConstDefine.RptType.X2: Up<TX2>(_table, _comm, _storeid, _regid, _rptInfo.Type, datetime); break;
                    case ConstDefine.RptType.Z1: Up<TZ1>(_table, _comm, _storeid, _regid, _rptInfo.Type, datetime); break;
                    case ConstDefine.RptType.Z2: Up<TZ2>(_table, _comm, _storeid, _regid, _rptInfo.Type, datetime); break;
                }
            }
            catch (TimeoutException)
            {
                throw new Exception(DescList.TIME_OUT);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message == "nack" ? DescList.NACK : ex.Message);
            }
        }

        public static void Up<T>(string _table, CommC _comm, int _storeid, int _regid, ConstDefine.RptType _type, string _datetime) where T : new()
        {
            EcrData<T> data = new EcrData<T>();
            _comm.pgmUp<T>(data);
            Ensure(_table);
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            {
                conn.Open();
                using (SQLiteTransaction trans = conn.BeginTransaction())
                using (SQLiteCommand cmd = new SQLiteCommand(conn))
                {
                    for (int i = 0; i < data.UnitCount; i++)
                    {
                        Dictionary<string, string> row = new Dictionary<string, string> {
                            { "ID", i.ToString() }, { "STORE_ID", _storeid.ToString() }, { "REG_ID", _regid.ToString() },
                            { "DATE_TIME", _datetime }, { "TYPE", _type.ToString() } };
                        DescBasicReport line = data.DataUnit[i] as DescBasicReport;
                        PluBasicReport plu = data.DataUnit[i] as PluBasicReport;
                        if (line != null) { row["DESC"] = line.Description; row["COUNT"] = line.Count.ToString(); row["TOTAL"] = line.Total.ToString(); }
                        else { row["DESC"] = plu.Description; row["CODE"] = plu.Code; row["COUNT"] = plu.Count.ToString(); row["TOTAL"] = plu.Total.ToString(); }
                        SQLiteDatabase.Insert(cmd, _table, row);
                    }
                    trans.Commit();
                }
            }
        }

        public static DataTable SelectReport(string _table, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            Ensure(_table);
            using (SQLiteConnection conn = new SQLiteConnection(SQLiteDatabase.DbConnection))
            using (SQLiteCommand cmd = new SQLiteCommand("SELECT " + (_table.Contains("STOCK") ? "DESC, CODE, COUNT" : Columns(_table)) + " FROM " + _table + " WHERE STORE_ID = @s AND REG_ID = @r AND TYPE = @t AND DATE_TIME = @d ORDER BY ID", conn))
            {
                cmd.Parameters.AddWithValue("@s", _storeid);
                cmd.Parameters.AddWithValue("@r", _regid);
                cmd.Parameters.AddWithValue("@t", _rptInfo.Type.ToString());
                cmd.Parameters.AddWithValue("@d", _rptInfo.DateTime ?? "");
                DataTable dt = new DataTable();
                using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd)) adapter.Fill(dt);
                if (_table == "TB_REP_TIME" || _table == "TB_REP_DAY")
                {
                    // The last line is the report's total; each line's rate is its share of it, in hundredths of a percent.
                    dt.Columns.Add("RATE");
                    long sum = dt.Rows.Count > 0 ? Convert.ToInt64(dt.Rows[dt.Rows.Count - 1]["TOTAL"]) : 0;
                    foreach (DataRow row in dt.Rows) row["RATE"] = sum == 0 ? 0 : Convert.ToInt64(row["TOTAL"]) * 10000 / sum;
                }
                return dt;
            }
        }
        /// <summary>
        /// A financial report in the register's layout: every line of its financial descriptions
        /// (TB_LOGO_DESC_FINANCIAL) in order, with the count and total of the report line of that name.
        /// </summary>
        public static DataTable SelectLayout(string _table, int _storeid, int _regid, ReportInfo _rptInfo)
        {
            Ensure(_table);
            return db.GetDataTable("SELECT L.DESC, IFNULL(R.COUNT, '0') AS COUNT, IFNULL(R.TOTAL, '0') AS TOTAL FROM TB_LOGO_DESC_FINANCIAL L LEFT JOIN " + _table +
                " R ON R.DESC = L.DESC AND R.STORE_ID = L.STORE_ID AND R.REG_ID = L.REG_ID AND R.TYPE = @p2 AND R.DATE_TIME = @p3 WHERE L.STORE_ID = @p0 AND L.REG_ID = @p1 ORDER BY L.ID;",
                _storeid, _regid, _rptInfo.Type.ToString(), _rptInfo.DateTime ?? "");
        }
    }

    /// <summary>The financial report as the register sends it: description, count and total per line.</summary>
    class FinancialReportM
    {
        const string tableName = "TB_REP_FINANCIAL";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<FinancialReportX1, FinancialReportX2, FinancialReportZ1, FinancialReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectLayout(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The time report as the register sends it: description, count and total per line.</summary>
    class TimeReportM
    {
        const string tableName = "TB_REP_TIME";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<TimeReportX1, TimeReportX2, TimeReportZ1, TimeReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The plu report as the register sends it: description, code, count and total per line.</summary>
    class PluReportM
    {
        const string tableName = "TB_REP_PLU";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<PluReportX1, PluReportX2, PluReportZ1, PluReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>
    /// The clerk report as the register sends it: a line per clerk (no code), each followed by the items
    /// that clerk sold (with their code).
    /// </summary>
    class ClerkReportM
    {
        const string tableName = "TB_REP_CLERK";
        private static SQLiteDatabase db = SQLiteDatabase.getObject();
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<ClerkReportX1, ClerkReportX2, ClerkReportZ1, ClerkReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }

        /// <summary>
        /// The lines of the clerk at _index (-1: every clerk) with description, count and total: the
        /// clerk's own line, or the items it sold, named as in the register's item table (TB_PLU) where
        /// their code is there.
        /// </summary>
        private static DataTable Select(int _storeid, int _regid, int _index, ReportInfo _rptInfo, bool _items)
        {
            DataTable all = SelectReport(_storeid, _regid, _rptInfo);
            DataTable dt = all.Clone();
            dt.Columns.Remove("CODE");
            int clerk = -1;
            foreach (DataRow row in all.Rows)
            {
                string code = row["CODE"].ToString();
                if (code == "") clerk++;
                if ((code != "") != _items || (_index >= 0 && clerk != _index)) continue;
                object desc = _items ? db.GetDataTable("SELECT DESC FROM TB_PLU WHERE STORE_ID = @p0 AND REG_ID = @p1 AND CODE = @p2;", _storeid, _regid, code).Rows.Cast<DataRow>().Select(r => r[0]).FirstOrDefault() : null;
                dt.Rows.Add(desc ?? row["DESC"], row["COUNT"], row["TOTAL"]);
            }
            return dt;
        }

        /// <summary>The clerks of the report: one line per clerk.</summary>
        public static DataTable SelectClkDescTable(int _storeid, int _regid, ReportInfo _rptInfo) { return Select(_storeid, _regid, -1, _rptInfo, false); }

        /// <summary>The line of the clerk at _index in SelectClkDescTable.</summary>
        public static DataTable SelectReport(int _storeid, int _regid, int _index, ReportInfo _rptInfo) { return Select(_storeid, _regid, _index, _rptInfo, false); }

        /// <summary>The items sold by the clerk at _index.</summary>
        public static DataTable SelectClkRepPluCode(int _storeid, int _regid, int _index, ReportInfo _rptInfo) { return Select(_storeid, _regid, _index, _rptInfo, true); }
    }

    /// <summary>The stock report as the register sends it: description, code and count per line.</summary>
    class StockReportM
    {
        const string tableName = "TB_REP_STOCK";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<StockReportX1, StockReportX2, StockReportZ1, StockReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The trainfinancial report as the register sends it: description, count and total per line.</summary>
    class TrainFinancialReportM
    {
        const string tableName = "TB_REP_TRAIN_FINANCIAL";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<TrainFinancialReportX1, TrainFinancialReportX2, TrainFinancialReportZ1, TrainFinancialReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectLayout(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The minimumstock report as the register sends it: description, code and count per line.</summary>
    class MinimumStockReportM
    {
        const string tableName = "TB_REP_MINIMUM_STOCK";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<MinimumStockReportX1, MinimumStockReportX2, MinimumStockReportZ1, MinimumStockReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The ej report as the register sends it: description, count and total per line.</summary>
    class EjReportM
    {
        const string tableName = "TB_REP_EJ";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<EjReportX1, EjReportX2, EjReportZ1, EjReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The void report as the register sends it: description, count and total per line.</summary>
    class VoidReportM
    {
        const string tableName = "TB_REP_VOID";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<VoidReportX1, VoidReportX2, VoidReportZ1, VoidReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The day report as the register sends it: description, count and total per line.</summary>
    class DayReportM
    {
        const string tableName = "TB_REP_DAY";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<DayReportX1, DayReportX2, DayReportZ1, DayReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The mixmatch report as the register sends it: description, count and total per line.</summary>
    class MixMatchReportM
    {
        const string tableName = "TB_REP_MIX_MATCH";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ReportInfo _rptInfo) { DescReport.ReportUp<MixMatchReportX1, MixMatchReportX2, MixMatchReportZ1, MixMatchReportZ2>(tableName, _comm, _storeid, _regid, _rptInfo); }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName, _storeid, _regid, _rptInfo); }
    }

    /// <summary>The best and worst selling items, by amount or quantity (X and TOT only).</summary>
    class BestWorstReportM
    {
        const string tableName = "TB_REP_BEST_WORST";
        public static void ReportUp(CommC _comm, int _storeid, int _regid, ConstDefine.RptCmdList _kind, ReportInfo _rptInfo)
        {
            switch (_kind)
            {
                case ConstDefine.RptCmdList.BEST_PLU_SALE: DescReport.ReportUp<BestPluSaleReportX1, BestPluSaleReportX2, BestPluSaleReportX1, BestPluSaleReportX2>(tableName + "_" + (int)_kind, _comm, _storeid, _regid, _rptInfo); break;
                case ConstDefine.RptCmdList.BEST_PLU_QTY: DescReport.ReportUp<BestPluQtyReportX1, BestPluQtyReportX2, BestPluQtyReportX1, BestPluQtyReportX2>(tableName + "_" + (int)_kind, _comm, _storeid, _regid, _rptInfo); break;
                case ConstDefine.RptCmdList.WORST_PLU_SALE: DescReport.ReportUp<WorstPluSaleReportX1, WorstPluSaleReportX2, WorstPluSaleReportX1, WorstPluSaleReportX2>(tableName + "_" + (int)_kind, _comm, _storeid, _regid, _rptInfo); break;
                default: DescReport.ReportUp<WorstPluQtyReportX1, WorstPluQtyReportX2, WorstPluQtyReportX1, WorstPluQtyReportX2>(tableName + "_" + (int)_kind, _comm, _storeid, _regid, _rptInfo); break;
            }
        }
        public static DataTable SelectReport(int _storeid, int _regid, ReportInfo _rptInfo) { return DescReport.SelectReport(tableName + "_" + (int)_rptInfo.Report, _storeid, _regid, _rptInfo); }
    }
}
