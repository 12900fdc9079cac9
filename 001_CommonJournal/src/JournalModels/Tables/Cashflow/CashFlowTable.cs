/*
 * Holds the payment rows of receipts as one table of the data model, named "Data_Receipt_Cashflow"
 * for the base table class, and answers lookups and sums over them. Rows are created lazily on
 * first access, and each row appended through Add gets the next sequential primary key, so the key
 * lookups, receipt filters and per-receipt sums below all read that one list. A receipt's payments
 * are attached with Add(CashflowRowList, long), which stamps the receipt key on every row before
 * numbering it. Date range, column and row-count overrides serve the base table, and the CSV text
 * comes from ServiceStack's CsvSerializer.
 */
using Common_Journal.JournalModels.IDEADesctiptionStandard.MD_IDEA.General;
using Common_Journal.JournalModels.Validation.Helper;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.JournalModels.Tables.Cashflow
{
    /// <summary>
    /// <see cref="CashflowRow"/>
    /// </summary>
    public class CashFlowTable : AMDIdeaTable
    {

        /// <summary>
        /// Backing list, null until Rows is first read; assigning null through Rows only makes the
        /// next read create a new empty list.
        /// </summary>
        private CashflowRowList mRows;


        public CashflowRowList Rows
        {
            get
            {
                if (mRows == null)
                {
                    mRows = new CashflowRowList();
                }
                return mRows;
            }
            set
            {
                mRows = value;
            }
        }


        /// <summary>
        /// Keys are 1-based and follow the row count, so with three rows the next key is 4. They
        /// stay distinct only while rows enter through Add and none are removed.
        /// </summary>
        protected long GetNextRowID()
        {
            return this.Rows.Count + 1;
        }

        /// <param name="pEVVAVEXDataModel">evvavex datenmodell</param>
        public CashFlowTable(EVVAVEXDataModel pEVVAVEXDataModel)
            :base("Data_Receipt_Cashflow", "Detail-Tabelle über die Zahlungswege einer Transaktion. Auch werden hier erwartete Werte der Berichte dargestellt", pEVVAVEXDataModel)
        {
        }

        /// <summary>
        /// Earliest row timestamp, found by sorting a copy of the rows by DateTime; an empty table
        /// yields DateTime.MinValue.
        /// </summary>
        public override DateTime GetStartDate()
        {
            DateTime dateTime = DateTime.MinValue;
            List<CashflowRow> rows = this.Rows.OrderBy(x => x.DateTime).ToList();

            if (rows.Count > 0)
            {
                dateTime = rows[0].DateTime;
            }

            return dateTime;
        }

        /// <summary>
        /// Serializes the live row list with ServiceStack's CsvSerializer, one CSV record per
        /// CashflowRow.
        /// </summary>
        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToCsv<CashflowRow>(this.Rows);
        }

        /// <summary>
        /// Latest row timestamp, found by sorting descending; an empty table yields
        /// DateTime.MinValue, as in GetStartDate.
        /// </summary>
        public override DateTime GetEndDate()
        {
            DateTime dateTime = DateTime.MinValue;
            List<CashflowRow> rows = this.Rows.OrderByDescending(x => x.DateTime).ToList();

            if (rows.Count > 0)
            {
                dateTime = rows[0].DateTime;
            }

            return dateTime;
        }

        /// <summary>
        /// Sucht im Datensatz nach einem überliegendem Value anhand der Belongs to
        /// </summary>
        /// <param name="pPkID"></param>
        /// <returns></returns>
        public List<CashflowRow> GetByBelongsTo(long pPkID)
        {
            // Collects every non-null row whose BelongsToPkID equals the key, in list order; no
            // match gives an empty list, never null.
            List<CashflowRow> RowsReturn = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (CashflowRow row in Rows)
                {
                    if (row != null)
                    {
                        if (row.BelongsToPkID == pPkID)
                        {
                            RowsReturn.Add(row);
                        }
                    }
                }
            }
            return RowsReturn;
        }


        public bool PrimaryKeyExists(long pPK)
        {
            return this.GetRowByPrimaryKey(pPK) != null;
        }

        public CashflowRow GetRowByPrimaryKey(long pPK)
        {
            // Linear scan that stops at the first non-null row with the given PkID and returns
            // null when none matches; PrimaryKeyExists relies on that null.
            CashflowRow returnValue = null;

            if (Rows != null)
            {
                foreach (CashflowRow row in Rows)
                {
                    if (row != null)
                    {
                        if (row.PkID == pPK)
                        {
                            returnValue = row;
                            break;
                        }
                    }
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Sucht nach allen Rows überliegenden einer PKI in der FK Spalte
        /// </summary>
        /// <param name="pPkID"></param>
        /// <returns></returns>
        public List<CashflowRow> GetByFKReceipt(long pPkID)
        {
            // Filters on FkReceiptID, the receipt key stamped by Add(CashflowRowList, long). The
            // list is new, but it holds the table's own row objects, so changing a returned row
            // changes the table.
            List<CashflowRow> RowsReturn = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (CashflowRow row in Rows)
                {

                    if (row != null)
                    {
                        if (row.FkReceiptID == pPkID)
                        {
                            RowsReturn.Add(row);
                        }
                    }

                }
            }
            return RowsReturn;
        }

        /// <summary>
        /// Gibt eine neue List mit CashflowRow des Types zurück.
        /// </summary>
        /// <param name="pType"></param>
        /// <returns></returns>
        public List<CashflowRow> GetRowsByType(CashFlowType pType)
        {
            // Exact match on the payment type; as with the other filters the returned list is new
            // while its rows are shared with the table.
            List<CashflowRow> RowsReturn = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (CashflowRow row in Rows)
                {

                    if (row != null)
                    {
                        if (row.Type == pType)
                        {
                            RowsReturn.Add(row);
                        }
                    }
                }
            }
            return RowsReturn;
        }

        /// <summary>
        /// Gibt die Summe der überliegenden Zahlungsbeträge zurück
        /// </summary>
        /// <returns></returns>
        public decimal GetTotalPaymentSumByReceiptFK(long pPkID)
        {
            // Sums Amount over the receipt's rows: amounts 20.00 and -3.50 give 16.50, and a
            // receipt with no rows gives 0.
            decimal result = 0.0M;

            // This local list shadows the Rows property for the rest of the method.
            List<CashflowRow> Rows = GetByFKReceipt(pPkID);

            if (Rows != null)
            {
                foreach (CashflowRow row in Rows)
                {
                    result = result + row.Amount;
                }
            }

            return result;
        }

        /// <summary>
        /// Gibt true zurück, wenn es überliegende <see cref="CashflowRow"/> zu oben genannter PK gibt.
        /// </summary>
        /// <param name="pFKReceiptID"></param>
        /// <returns></returns>
        public bool EntriesByFkReceiptExists(long pFKReceiptID)
        {
            // True when at least one row carries this receipt key; the full filtered list is built
            // to decide.
            List<CashflowRow> rows = GetByFKReceipt(pFKReceiptID);
            return rows != null && rows.Count > 0;
        }

        public override List<System.Reflection.PropertyInfo> GetAllVisibleColumns()
        {
            // Columns are taken from the first row alone, so an empty table or a null first row
            // yields null rather than an empty list.
            if (Rows == null || Rows.Count < 1)
            {
                return null;
            }

            CashflowRow receiptTaxRow = Rows[0];

            if (receiptTaxRow == null)
            {
                return null;
            }

            return receiptTaxRow.GetAllVisiblyColumns();
        }

        public override bool ColumnExists(string pName)
        {
            // A null column list from an empty table makes every name count as missing.
            List<System.Reflection.PropertyInfo> rows = GetAllVisibleColumns();
            if (rows != null)
            {
                foreach (var row in rows)
                {
                    if (row != null && row.Name == pName)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public override int GetRowCount()
        {
            int count = 0;
            if (Rows != null)
            {
                count = Rows.Count;
            }
            return count;
        }

        /// <param name="pCashflow"></param>
        /// <param name="pReceiptID"></param>
        public void Add(CashflowRowList pCashflow, long pReceiptID)
        {
            if (pCashflow == null)
            {
                throw new ArgumentNullException("pCashflow");
            }

            // Rows are not copied: each non-null row of pCashflow gets its FkReceiptID overwritten
            // and is then appended itself, so the caller's list and the table share these objects.
            // Null entries are skipped and take no key.
            foreach (CashflowRow row in pCashflow)
            {
                if (row != null)
                {
                    row.FkReceiptID = pReceiptID;
                    this.Add(row);
                }
            }

        }


        /// <param name="pRow"></param>
        public void Add(CashflowRow pRow)
        {
            if (pRow == null)
            {
                throw new ArgumentNullException("pRow");
            }
            // Any PkID already on pRow is replaced; a table holding 2 rows gives the new row PkID
            // 3.
            pRow.PkID = this.GetNextRowID();
            this.Rows.Add(pRow);
        }
    }
}
