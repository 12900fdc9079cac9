/*
 * Keeps cash amounts per currency and per Z_NR, and folds repeated additions for the same pair
 * into one row. Callers use the public Add, which asks GetByCurrencyCOde for a row with that
 * currency code and Z_NR. It then either adds the amount to that row or appends a new one through
 * the private Add. Rows is created on first read, so every member works on an empty table without
 * setup, and GetRowCount, the CSV text and the exported columns all read that same list.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using ServiceStack.Text;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency
{
    public class CashPerCurrency : AAudiconAKOTable
    {
        public CashPerCurrency(AIDEADescriptionModel pOwner) :
            base(AudiconTableNames.cash_per_currency, "Enthält die Zahlarten, qualifiziert nach Währungen", pOwner)
        { }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        #region Rows
        /// <summary>
        /// Backing list. It is null until Rows is first read, or after Rows is set to null; in
        /// either case the next read creates a new empty list.
        /// </summary>
        private CashPerCurrencyRows mRows;
        public CashPerCurrencyRows Rows
        {
            get
            {
                if (mRows == null)
                    mRows = new CashPerCurrencyRows();
                return mRows;
            }
            set { mRows = value; }
        }
        #endregion

        public override List<PropertyInfo> GetAllExportableColumns()
        {
            return GetAllPropertiesByType(typeof(CashPerCurrencyRow), true);
        }

        public override DateTime GetEndDate()
        {
            // The rows carry no date, so the range is default(DateTime), which equals
            // DateTime.MinValue.
            return default(DateTime);
        }

        public override DateTime GetStartDate()
        {
            return default(DateTime);
        }

        protected override string SerializeToCSVString()
        {
            // ServiceStack.Text writes the public properties of the rows as CSV text.
            return CsvSerializer.SerializeToString(Rows);
        }

        public override void AddCSVLine(string pCSVLine)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Accumulates rather than inserts. Adding 10.00 and then 2.50 for the same currency and
        /// pZID leaves one row holding 12.50. A new pair gets its own row with Z_KASSE_ID set to
        /// "1".
        /// </summary>
        public void Add(CurrencyCode zahlwaehCode, decimal zahlsaehBetrag, long pZID)
        {
            CashPerCurrencyRow vCurrent = GetByCurrencyCOde(zahlwaehCode, pZID);
            if (vCurrent == null)
            {
                CashPerCurrencyRow vNewRow = new CashPerCurrencyRow(this)
                {
                    ZAHLART_BETRAG_WAEH = zahlsaehBetrag,
                    ZAHLART_WAEH = zahlwaehCode,
                    Z_KASSE_ID = "1",
                    Z_NR = pZID
                };
                Add(vNewRow);
            }
            else
                vCurrent.ZAHLART_BETRAG_WAEH += zahlsaehBetrag;
        }

        /// <summary>
        /// Linear search that returns the first row matching both currency and Z_NR, or null. Add
        /// only appends when this returns null, so at most one row exists per pair.
        /// </summary>
        private CashPerCurrencyRow GetByCurrencyCOde(CurrencyCode zahlwaehCode, long pZid)
        {
            foreach (CashPerCurrencyRow tmpRow in Rows)
            {
                if (tmpRow.ZAHLART_WAEH == zahlwaehCode && tmpRow.Z_NR == pZid)
                    return tmpRow;
            }
            return null;
        }

        private void Add(CashPerCurrencyRow zahlwaehCode)
        {
            Rows.Add(zahlwaehCode);
        }
    }
}
