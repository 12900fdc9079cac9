/*
 * Sums payment amounts per currency code and closing number Z_NR, keeping one row per pair. Add
 * finds an existing row through GetByCurrencyCOde and increases its ZAHLART_BETRAG_WAEH. If there
 * is none, it builds a new row and appends it with the private Add overload. Rows is created
 * lazily on first read and hides the base Rows property. Column lookup, dates and CSV
 * serialisation throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.IDEADesctiptionStandard.General;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency
{
    public class CashPerCurrency : AAudiconAKOTable
    {
        public CashPerCurrency(AIDEADescriptionModel pOwner) : 
            base(AudiconTableNames.cash_per_currency, "Enthä#lt die Zahlartzen, qualifiziert nach Währungen", pOwner)
        {
        }

        public override int GetRowCount()
        {
            return Rows.Count;
        }

        private CashPerCurrencyRows mRows;

        public new CashPerCurrencyRows Rows
        {
            get
            {
                if (mRows == null) mRows = new CashPerCurrencyRows();
                return mRows;
            }
            set { mRows = value; }
        }


        public override List<PropertyInfo> GetAllVisibleColumns()
        {
            throw new NotSupportedException();
        }

        public override bool ColumnExists(string pName)
        {
            throw new NotSupportedException();
        }

        public override DateTime GetEndDate()
        {
            throw new NotSupportedException();
        }

        public override DateTime GetStartDate()
        {
            throw new NotSupportedException();
        }

        protected override string SerializeToCSVString()
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Example: Add(c, 10.00m, 3) then Add(c, 2.50m, 3) gives one row holding 12.50 for c, and
        /// Add(c, 1m, 4) starts a new row because Z_NR differs. New rows always get Z_KASSE_ID "1",
        /// never a value from the caller.
        /// </summary>
        public void Add(CurrencyCode zahlwaehCode, decimal zahlsaehBetrag, long pZID)
        {
            var row = GetByCurrencyCOde(zahlwaehCode, pZID);
            if (row == null)
            {
                var newRow = new CashPerCurrencyRow()
                    {
                        ZAHLART_BETRAG_WAEH = zahlsaehBetrag,
                        ZAHLART_WAEH = zahlwaehCode,
                        Z_KASSE_ID = "1",
                        Z_NR = pZID

                    };
                Add(newRow);
            }
            else
            {
                row.ZAHLART_BETRAG_WAEH += zahlsaehBetrag;
            }
        }

        /// <summary>
        /// Linear scan that returns the first row with equal currency code and Z_NR, or null on no
        /// match or an empty list.
        /// </summary>
        private CashPerCurrencyRow GetByCurrencyCOde(CurrencyCode zahlwaehCode, long pZid)
        {
            foreach (var row in Rows)
            {
                if (row.ZAHLART_WAEH == zahlwaehCode && row.Z_NR == pZid)
                {
                    return row;
                }
            }
            return null;
        }

        private void Add(CashPerCurrencyRow zahlwaehCode)
        {
            Rows.Add(zahlwaehCode);
        }
    }
}
