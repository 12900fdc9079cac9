/*
 * Keeps the receipt rows of the journal in one list and answers lookups by primary key, receipt
 * number, date, report membership and type. Add assigns primary keys as the row count plus one, so
 * keys run 1, 2, 3 in insertion order. Report queries join with a ReportTable through the
 * receipt's PkID. A receipt's membership in a report lives in BelongsToPkID, which
 * SetBelongsToReportByPrimaryKey writes and GetByBelongsToZ and GroupByProgressionID read. The
 * sorting methods replace the list object instead of sorting it in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using ServiceStack.Text;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt
{
    public class ReceiptTable : AMDIdeaTable
    {
        /// <summary>
        /// Registers the table under the name Data_Receipt with a German description text and its
        /// owning data model.
        /// </summary>
        public ReceiptTable(EVVAVEXDataModel pOwner) : base("Data_Receipt", "Ansicht aller Transaktionen (steuerbar und nicht steuerbar) und Berichten mit aggregierten Werten.", pOwner) { }

        /// <summary>
        /// list of table rows
        /// </summary>
        private ReceiptRowList mRows;
        /// <summary>
        /// Created lazily, so reading Rows never yields null; assigning null only leads to a fresh
        /// empty list on the next read.
        /// </summary>
        public ReceiptRowList Rows { get
            {
                if (mRows == null)
                {
                    this.mRows = new ReceiptRowList();
                }
                return this.mRows;
            }
            set
            {
                this.mRows = value;
            }
        }

        /// <summary>
        /// Earliest DateTime over all rows, or DateTime.MinValue when the table is empty.
        /// </summary>
        public override DateTime GetStartDate()
        {
            DateTime retVal = DateTime.MinValue;
            if (this.Rows == null)
            {
                return retVal;
            }
            List<ReceiptRow> ordered = this.Rows.OrderBy(x => x.DateTime).ToList();
            if (ordered.Count > 0)
            {
                retVal = ordered[0].DateTime;
            }
            return retVal;
        }

        /// <summary>
        /// Writes all rows through ServiceStack's CsvSerializer.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToCsv(this.Rows);
        }

        /// <summary>
        /// Latest DateTime over all rows; an empty table gives DateTime.MinValue, the same value
        /// GetStartDate returns.
        /// </summary>
        public override DateTime GetEndDate()
        {
            DateTime retVal = DateTime.MinValue;
            if (this.Rows == null)
            {
                return retVal;
            }
            List<ReceiptRow> ordered = this.Rows.OrderByDescending(x => x.DateTime).ToList();
            if (ordered.Count > 0)
            {
                retVal = ordered[0].DateTime;
            }
            return retVal;
        }

        /// <summary>
        /// Returns an existing row with the exact number and time (no tolerance) unchanged.
        /// Otherwise it builds a new row with that number and a PkID of count plus one. The new row
        /// is not put into Rows, and Add reassigns its PkID if it is passed there.
        /// </summary>
        public ReceiptRow CreateOrGetRegistrationReceipt(long pID, DateTime pDate, string pDataOrigin)
        {
            var found = this.GetRowByIdentifier(pID, pDate);
            if (found != null)
            {
                return found;
            }

            var result = new ReceiptRow(pDate, pDataOrigin, null)
            {
                ReceiptNumber = pID,
                PkID = this.GetNextRegistrationTableID()
            };
            return result;
        }

        /// <summary>
        /// With 5 rows in the table this gives 6, the same value GetNextRowID hands out.
        /// </summary>
        private long GetNextRegistrationTableID()
        {
            return this.Rows.Count + 1;
        }

        /// <summary>
        /// Several rows may carry the same receipt number, which is why ReceiptExists also compares
        /// the date.
        /// </summary>
        public List<ReceiptRow> GetReceiptsByReceiptNumber(long pID)
        {
            List<ReceiptRow> retVal = new List<ReceiptRow>();
            if(this.Rows == null)
            {
                return retVal;
            }
            foreach(ReceiptRow row in this.Rows)
            {
                if(row.ReceiptNumber == pID)
                {
                    retVal.Add(row);
                }
            }
            return retVal;
        }

        /// <summary>
        /// returns a receipt row via "identifier" = receiptnumber and datetime and tolerance in seconds
        /// </summary>
        /// <param name="pID"></param>
        /// <param name="pDate"></param>
        /// <param name="pToleranceInSeconds"></param>
        /// <returns></returns>
        public ReceiptRow GetRowByIdentifier(long pID, DateTime pDate, int pToleranceInSeconds = 0)
        {
            if (this.Rows != null)
            {
                foreach (var row in this.Rows)
                {
                    if (row != null && row.ReceiptNumber == pID && this.DatesAreEqual(row.DateTime, pDate, pToleranceInSeconds))
                    {
                        return row;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Checks, if there is a receipt with the same receipt id available
        /// </summary>
        /// <param name="pReceiptID"></param>
        /// <returns></returns>
        public bool ReceiptNumberExists(long pReceiptID)
        {
            return (this.GetReceiptsByReceiptNumber(pReceiptID).Count > 0);
        }

        /// <summary>
        /// checks, if there is a receipt with the same receipt id and date available
        /// </summary>
        /// <param name="pReceiptID"></param>
        /// <returns></returns>
        public bool ReceiptExists(long pReceiptID, DateTime pDate)
        {
            List<ReceiptRow> rows = this.GetReceiptsByReceiptNumber(pReceiptID); 
            if(rows != null)
            {
                foreach (var row in rows)
                {
                    if(row != null && row.DateTime == pDate)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// checks, if the receipt table has a row at the specified index
        /// </summary>
        /// <param name="pFk"></param>
        /// <returns></returns>
        public bool PrimaryKeyExists(long pFk)
        {
            return (this.GetRowByPrimaryKey(pFk) != null);
        }

        /// <summary>
        /// A start number of 0 counts every row; any other value skips receipts numbered below it,
        /// so 100 keeps receipt 100 and above. Every non-null row counts here, taxable or not,
        /// unlike in GetTotalChargeDiscountAmount.
        /// </summary>
        public decimal GetTotalCancellationAmount(long pFromReceiptNumber = 0)
        {
            decimal retVal = decimal.Zero;
            if(this.Rows != null)
            {
                foreach(var row in this.Rows)
                {
                    if(row != null)
                    {
                        if(pFromReceiptNumber != 0)
                        {
                            if(row.ReceiptNumber < pFromReceiptNumber)
                            {
                                continue;
                            }
                        }
                        retVal += row.InclCancellation;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same start-number rule as GetTotalCancellationAmount, but only taxable receipts
        /// contribute, so copies and training receipts are left out.
        /// </summary>
        public decimal GetTotalChargeDiscountAmount(long pFromReceiptNumber = 0)
        {
            decimal retVal = decimal.Zero;
            if (this.Rows != null)
            {
                foreach (var row in this.Rows)
                {
                    if(row != null)
                    {
                        if (pFromReceiptNumber != 0)
                        {
                            if(row.ReceiptNumber < pFromReceiptNumber)
                            {
                                continue;
                            }
                        }
                        if(!row.IsTaxableReceipt)
                        {
                            continue;
                        }
                        retVal += row.InclChargeDiscount;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns the AnyReport rows whose report-table entry has the requested type, mode and
        /// interval; that entry is found with the receipt's PkID as foreign key. Receipts without
        /// such an entry are dropped, and pReportTable must be non-null once a report row is
        /// reached.
        /// </summary>
        public ReceiptRowList GetReports(ReportType pFinancial, ReportMode pP1, int pInterval, ReportTable pReportTable)
        {
            ReceiptRowList retVal = new ReceiptRowList();
            if (this.Rows != null)
            {
                foreach (var rr in this.Rows)
                {
                    if (rr == null)
                    {
                        continue;
                    }
                    if(rr.ReceiptType != ReceiptType.AnyReport)
                    {
                        continue;
                    }
                    ReportRow mappedReportRow = pReportTable.GetRowByForeignKey(rr.PkID);
                    if(mappedReportRow == null)
                    {
                        continue;
                    }
                    if(mappedReportRow.ReportType != pFinancial)
                    {
                        continue;
                    }
                    if(mappedReportRow.ReportMode != pP1)
                    {
                        continue;
                    }
                    if(mappedReportRow.Interval != pInterval)
                    {
                        continue;
                    }
                    retVal.Add(rr);
                }
            }
            return retVal;
        }
        public override int GetRowCount()
        {
            int retVal = 0;
            if (this.Rows != null)
            {
                retVal = this.Rows.Count;
            }
            return retVal;
        }

        /// <summary>
        /// Distinct receipt numbers, in order of first appearance.
        /// </summary>
        public List<long> GetAllReceiptIDs()
        {
            List<long> result = new List<long>();
            if(this.Rows == null)
            {
                return result;
            }
            foreach(ReceiptRow rr in this.Rows)
            {
                if(!result.Contains(rr.ReceiptNumber))
                {
                    result.Add(rr.ReceiptNumber);
                }
            }
            return result;
        }

        /// <summary>
        /// The columns come from the ReceiptRow type, not from the stored rows, so an empty table
        /// still reports them.
        /// </summary>
        public override List<System.Reflection.PropertyInfo> GetAllExportableColumns()
        {
            return AIDEADescriptionTable.GetAllPropertiesByType(typeof(ReceiptRow), true);
        }

        /// <summary>
        /// gets the row whose primary key matches the given id
        /// </summary>
        /// <param name="pFkReceipt"></param>
        /// <returns></returns>
        public ReceiptRow GetRowByPrimaryKey(long pFkReceipt)
        {
            if (this.Rows != null)
            {
                foreach (ReceiptRow row in this.Rows)
                {
                    if (row != null)
                    {
                        if (row.PkID == pFkReceipt)
                        {
                            return row;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// gets all receipts beloning to a report by its id within the report-table
        /// </summary>
        /// <param name="pPkID"></param>
        /// <returns></returns>
        public ReceiptRowList GetByBelongsToZ(long pPkID)
        {
            ReceiptRowList zReceipts = new ReceiptRowList();
            if(this.Rows != null)
            {
                foreach(ReceiptRow receipt in this.Rows)
                {
                    if(receipt != null && receipt.BelongsToPkID == pPkID)
                    {
                        zReceipts.Add(receipt);
                    }
                }
            }
            return zReceipts;
        }

        public List<ReceiptRow> GetReceiptByType(ReceiptType pType)
        {
            List<ReceiptRow> retVal = new List<ReceiptRow>();
            if(this.Rows != null)
            {
                foreach(ReceiptRow row in Rows)
                {
                    if(row != null && row.ReceiptType == pType)
                    {
                        retVal.Add(row);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// compares the time for equality, but (is for checking equality within an error-tolerance)
        /// </summary>
        /// <param name="pDateA"></param>
        /// <param name="pDateB"></param>
        /// <param name="pTolerance"></param>
        /// <returns></returns>
        private bool DatesAreEqual(DateTime pDateA, DateTime pDateB, int pTolerance = 0)
        {
            return (pDateA - pDateB).Duration() <= TimeSpan.FromSeconds(pTolerance);
        }

        /// <summary>
        /// adds a receipt to the receipt table and calculates the taxrates in the totals
        /// </summary>
        /// <param name="pReceiptRow"></param>
        public void Add(ReceiptRow pReceiptRow)
        {
            if (pReceiptRow == null)
            {
                throw new ArgumentNullException(nameof(pReceiptRow));
            }

            pReceiptRow.PkID = this.GetNextRowID();
            IDEAValidationHelper.CalculateTaxrates(pReceiptRow.ReceiptTotalTaxes);
            this.Rows.Add(pReceiptRow);
        }
        protected long GetNextRowID()
        {
            return this.Rows.Count + 1;
        }

        /// <summary>
        /// Marks a receipt as belonging to a report; an unknown receipt key is ignored without
        /// notice.
        /// </summary>
        public void SetBelongsToReportByPrimaryKey(long pReceiptID, long pReportKey)
        {
            ReceiptRow receipt = this.GetRowByPrimaryKey(pReceiptID);
            if (receipt != null)
            {
                receipt.BelongsToPkID = pReportKey;
            }
        }

        /// <summary>
        /// Groups rows by BelongsToPkID and keeps list order within each group; receipts never
        /// assigned to a report share the group of their default BelongsToPkID value.
        /// </summary>
        public Dictionary<long, ReceiptRowList> GroupByProgressionID()
        {
            Dictionary<long, ReceiptRowList> retVal = new Dictionary<long, ReceiptRowList>();
            if(this.Rows != null)
            {
                foreach(ReceiptRow r in this.Rows)
                {
                    if(r == null)
                    {
                        continue;
                    }
                    if(retVal.ContainsKey(r.BelongsToPkID))
                    {
                        if(retVal[r.BelongsToPkID] == null)
                        {
                            retVal[r.BelongsToPkID] = new ReceiptRowList();
                        }
                        retVal[r.BelongsToPkID].Add(r);
                    }
                    else
                    {
                        retVal.Add(r.BelongsToPkID, new ReceiptRowList());
                        retVal[r.BelongsToPkID].Add(r);
                    }
                }
            }
            return retVal;
        }

        #region sorting methods

        /// <summary>
        /// Builds a new list ordered by the rows' Date and swaps it in. The sort is stable, so rows
        /// with equal dates keep their order, and code holding the old list object still sees the
        /// previous order.
        /// </summary>
        public void OrderByDate()
        {
            if(this.Rows == null)
            {
                return;
            }
            ReceiptRowList ordered = new ReceiptRowList();
            ordered.AddRange(this.Rows.OrderBy(x => x.Date));
            this.Rows = ordered;
        }

        /// <summary>
        /// Same replacement approach, ordered by receipt number.
        /// </summary>
        public void OrderByReceiptNumber()
        {
            if (this.Rows == null)
            {
                return;
            }
            ReceiptRowList ordered = new ReceiptRowList();
            ordered.AddRange(this.Rows.OrderBy(x => x.ReceiptNumber));
            this.Rows = ordered;
        }
        #endregion
    }
}
