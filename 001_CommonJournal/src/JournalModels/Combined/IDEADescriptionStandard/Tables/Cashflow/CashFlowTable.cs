/*
 * Holds the payment rows of receipts as one export table. Add stamps each row with a running
 * primary key, and the list overload also stamps the receipt key. Lookups then filter the shared
 * Rows list by primary key, receipt key, BelongsToPkID or payment type. The table reports its date
 * range from the earliest and latest row DateTime. Its CSV form comes from ServiceStack's
 * CsvSerializer over the same Rows list.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow
{
    public class CashFlowTable : AMDIdeaTable
    {
        private CashflowRowList mRows;

        /// <summary>
        /// Created on first read, so the getter never returns null. The setter may replace the
        /// whole list, after which new keys continue from that list's count.
        /// </summary>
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
        /// Keys are derived from the current count, not from the keys already present: with 4 rows
        /// the next key is 5.
        /// </summary>
        protected long GetNextRowID()
        {
            return Rows.Count + 1;
        }

        public CashFlowTable(EVVAVEXDataModel pEVVAVEXDataModel)
            : base("Data_Receipt_Cashflow", "Detail-Tabelle über die Zahlungswege einer Transaktion. Auch werden hier erwartete Werte der Berichte dargestellt", pEVVAVEXDataModel)
        {
        }

        /// <summary>
        /// Sorts a copy by DateTime and takes the first row. An empty table yields
        /// DateTime.MinValue, which GetEndDate also returns when empty.
        /// </summary>
        public override DateTime GetStartDate()
        {
            DateTime result = DateTime.MinValue;
            List<CashflowRow> lst = Rows.OrderBy(x => x.DateTime).ToList();
            if (lst.Count > 0)
                result = lst[0].DateTime;
            return result;
        }

        protected override string SerializeToCSVString()
        {
            return CsvSerializer.SerializeToCsv<CashflowRow>(Rows);
        }

        public override DateTime GetEndDate()
        {
            DateTime result = DateTime.MinValue;
            List<CashflowRow> lst = Rows.OrderByDescending(x => x.DateTime).ToList();
            if (lst.Count > 0)
                result = lst[0].DateTime;
            return result;
        }

        /// <summary>
        /// Collects every non-null row whose BelongsToPkID equals the argument. No match gives an
        /// empty list, never null.
        /// </summary>
        public List<CashflowRow> GetByBelongsTo(long pPkID)
        {
            List<CashflowRow> result = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (var item in Rows)
                {
                    if (item != null && item.BelongsToPkID == pPkID)
                        result.Add(item);
                }
            }
            return result;
        }

        public bool PrimaryKeyExists(long pPK)
        {
            return GetRowByPrimaryKey(pPK) != null;
        }

        /// <summary>
        /// Linear scan that returns the first row with that PkID, or null. PrimaryKeyExists relies
        /// on that null.
        /// </summary>
        public CashflowRow GetRowByPrimaryKey(long pPK)
        {
            CashflowRow result = null;
            if (Rows != null)
            {
                foreach (var item in Rows)
                {
                    if (item != null && item.PkID == pPK)
                    {
                        result = item;
                        break;
                    }
                }
            }
            return result;
        }

        public List<CashflowRow> GetByFKReceipt(long pPkID)
        {
            List<CashflowRow> result = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (var item in Rows)
                {
                    if (item != null && item.FkReceiptID == pPkID)
                        result.Add(item);
                }
            }
            return result;
        }

        public List<CashflowRow> GetRowsByType(CashFlowType pType)
        {
            List<CashflowRow> result = new List<CashflowRow>();
            if (Rows != null)
            {
                foreach (var item in Rows)
                {
                    if (item != null && item.Type == pType)
                        result.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// Adds the Amount of each row stamped with this receipt key, signs included: rows of 50.00
        /// and -5.00 give 45.00, and no rows give 0.
        /// </summary>
        public decimal GetTotalPaymentSumByReceiptFK(long pPkID)
        {
            decimal result = decimal.Zero;
            List<CashflowRow> lst = GetByFKReceipt(pPkID);
            if (lst != null)
            {
                foreach (CashflowRow item in lst)
                {
                    result += item.Amount;
                }
            }
            return result;
        }

        public bool EntriesByFkReceiptExists(long pFKReceiptID)
        {
            List<CashflowRow> lst = GetByFKReceipt(pFKReceiptID);
            return lst != null && lst.Count > 0;
        }

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(CashflowRow), true);
        }

        public override int GetRowCount()
        {
            int result = 0;
            if (Rows != null)
                result = Rows.Count;
            return result;
        }

        /// <summary>
        /// Overwrites each non-null item's FkReceiptID before adding it, so the caller's row
        /// objects change. Null items are skipped. Each added item also gets a new PkID: with 2
        /// rows already present, a list of 3 receives keys 3, 4 and 5.
        /// </summary>
        public void Add(CashflowRowList pCashflow, long pReceiptID)
        {
            if (pCashflow == null)
                throw new ArgumentNullException(nameof(pCashflow));

            foreach (var item in pCashflow)
            {
                if (item != null)
                {
                    item.FkReceiptID = pReceiptID;
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Any PkID already on the row is replaced. The row object itself, not a copy, goes into
        /// Rows.
        /// </summary>
        public void Add(CashflowRow pRow)
        {
            if (pRow == null)
                throw new ArgumentNullException(nameof(pRow));

            pRow.PkID = GetNextRowID();
            this.Rows.Add(pRow);
        }
    }
}
