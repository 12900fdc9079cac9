/*
 * Stores the model's report rows in one list, each tied to a receipt through FkReceipt and given a
 * primary key on insert. Add checks the row and the receipt key, then writes the next key and the
 * receipt link into the row before appending it. The other members answer queries over the list:
 * date range, row count, reports by type, mode and interval, report IDs, and lookups by receipt
 * key or index. They also supply CSV text and exportable columns for the base table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Exceptions;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using ServiceStack.Text;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report
{
    /// <summary>
    /// Stores all report operations
    /// </summary>
    public class ReportTable : AMDIdeaTable
    {
        #region properties
        private ReportRowList mRows;

        /// <summary>
        /// Created on first read, so the getter never returns null.
        /// </summary>
        public ReportRowList Rows
        {
            get
            {
                if (mRows == null)
                {
                    mRows = new ReportRowList();
                }
                return mRows;
            }
            set
            {
                mRows = value;
            }
        }
        #endregion properties

        /// <summary>
        /// Initializes a new instance of the <see cref="ReportTable"/> class.
        /// </summary>
        /// <param name="pEVVAVEXDataModel"></param>
        public ReportTable(EVVAVEXDataModel pEVVAVEXDataModel) : base("Data_Receipt_Report", "Tabelle für alle Berichte", pEVVAVEXDataModel)
        { }

        /// <summary>
        /// Gibt das Anfangsdatum der Daten dieses Reports zurück. Falls noch keine Daten vorhanden sind wird DateTime.minValue zurückgegeben.
        /// </summary>
        /// <returns>Das Anfangsdatum der Daten</returns>
        public override DateTime GetStartDate()
        {
            // Earliest row time, or DateTime.MinValue when there are no rows; the sort works on a
            // copy and leaves Rows in insertion order.
            DateTime tReturn = DateTime.MinValue;
            if (Rows != null)
            {
                var tSortedRows = Rows.OrderBy(x => x.DateTime).ToList();
                if (tSortedRows.Count > 0)
                {
                    tReturn = tSortedRows[0].DateTime;
                }
            }
            return tReturn;
        }

        
        protected override string SerializeToCSVString() {
            return CsvSerializer.SerializeToCsv<ReportRow>(Rows);
        }

        /// <summary>
        /// Gibt das Enddatum der Daten dieser Datasetup zurück. Falls noch keine Daten vorhanden sind wird DateTime.minValue zurückgegeben.
        /// </summary>
        /// <returns>Das Enddatum der Daten</returns>
        public override DateTime GetEndDate()
        {
            DateTime tReturn = DateTime.MinValue;
            if (Rows != null)
            {
                // Descending sort, so the latest row time is taken; with no rows the result stays
                // DateTime.MinValue.
                var tSortedRows = Rows.OrderByDescending(x => x.DateTime).ToList();
                if (tSortedRows.Count > 0)
                {
                    tReturn = tSortedRows[0].DateTime;
                }
            }
            return tReturn;
        }

        /// <summary>
        /// True when some report row's FkReceipt equals the receipt's PkID; a null receipt gives
        /// false.
        /// </summary>
        public bool ForeignKKeyReceiptIDExists(ReceiptRow pReceiptRow)
        {
            bool tReturn = false;
            if (pReceiptRow == null)
            {
                return tReturn;
            }
            if (GetRowByForeignKey(pReceiptRow.PkID) != null)
            {
                tReturn = true;
            }
            return tReturn;
        }

        /// <summary>
        /// Returns a list containing all Z-Report IDs
        /// </summary>
        /// <returns></returns>
        public List<long> GetAllZReportIDs()
        {
            // Collects the ReportID of every Z-mode row in table order; duplicate IDs are kept.
            var tReturn = new List<long>();
            if (Rows != null)
            {
                foreach (var tRow in Rows)
                {
                    if (tRow != null)
                    {
                        if (tRow.ReportMode == ReportMode.Z)
                        {
                            tReturn.Add(tRow.ReportID);
                        }
                    }
                }
            }
            return tReturn;
        }

        /// <summary>
        /// All three must match; pP2 is compared with Interval, for which ReportRow lists 0 never,
        /// 1 daily, 2 weekly, 3 monthly and 4 annually.
        /// </summary>
        public List<ReportRow> GetReportsByType(ReportType pFinancial, ReportMode pP1, int pP2)
        {
            var tReturn = new List<ReportRow>();
            if (Rows != null)
            {
                foreach (var tRow in Rows)
                {
                    if (tRow.ReportType == pFinancial && tRow.ReportMode == pP1 && tRow.Interval == pP2)
                    {
                        tReturn.Add(tRow);
                    }
                }
            }
            return tReturn;
        }

        public override List<PropertyInfo> GetAllExportableColumns() {
            return GetAllPropertiesByType(typeof(ReportRow), true);
        }

        private long GetNextID()
        {
            // Keys follow the row count: with 2 rows stored, the next key is 3.
            return Rows.Count + 1;
        }

        public ReportRow GetRowByIndex(int pI)
        {
            if (Rows != null)
            {
                // An index outside 0 to Count-1 makes the list indexer throw
                // ArgumentOutOfRangeException.
                return Rows[pI];
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Every non-null row's ReportID in table order, Z reports and others alike.
        /// </summary>
        public List<long> GetAllReportIDs()
        {
            List<long> tReturn = new List<long>();
            if (Rows != null)
            {
                foreach (var tRow in Rows)
                {
                    if (tRow != null)
                    {
                        tReturn.Add(tRow.ReportID);
                    }
                }
            }
            return tReturn;
        }
        public ReportRow GetRowByIdentifier(long pReceiptID, DateTime pDateTime)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Returns the first row whose FkReceipt equals pPkID, or null; ForeignKKeyReceiptIDExists
        /// relies on this.
        /// </summary>
        public ReportRow GetRowByForeignKey(long pPkID)
        {
            if (Rows != null)
            {
                foreach (var tRow in Rows)
                {
                    if (tRow.FkReceipt == pPkID)
                    {
                        return tRow;
                    }
                }
            }
            return null;
        }

        public override int GetRowCount()
        {
            int Returns = 0;
            if (Rows != null)
            {
                Returns = Rows.Count;
            }
            return Returns;
        }

        /// <summary>
        /// adds a row and rebuilds the total reports per cashflow
        /// </summary>
        /// <param name="pRow"></param>
        /// <param name="pReceiptID"></param>
        public void Add(ReportRow pRow, long pReceiptID)
        {
            // A null row throws ArgumentNullException and a receipt key of 0 throws
            // DataModellException with NoReceiptRelation, both before the row is changed.
            if (pRow == null)
            {
                throw new ArgumentNullException("pRow");
            }
            if (pReceiptID == 0)
            {
                throw new DataModellException(pRow, DataModelExceptionTypes.NoReceiptRelation);
            }
            // The key and the receipt link are written into the caller's own row object before it
            // is stored.
            pRow.PkID = GetNextID();
            pRow.FkReceipt = pReceiptID;

            // for Z-Report set closing flag
            if (pRow.IsClosingReport && pRow.ReportMode == ReportMode.Z)
            {
                pRow.IsClosingReport = true;
            }

            Rows.Add(pRow);
        }
    }
}
