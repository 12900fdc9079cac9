/*
 * Holds one currency code with its running amount, plus the Z_KASSE_ID and Z_NR.
 * CashPerCurrency.Add uses Z_NR and the code together to find the row to add to.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.Cash_per_currency.Rows
{
    public class CashPerCurrencyRow : AIDEADescriptionRow
    {
        public CurrencyCode ZAHLART_WAEH { get; set; }
        /// <summary>
        /// Grows in place each time CashPerCurrency.Add meets the same currency and Z_NR again.
        /// </summary>
        public decimal ZAHLART_BETRAG_WAEH { get; set; }

        public string Z_KASSE_ID { get; set; }
        public long Z_NR { get; set; }

        public CashPerCurrencyRow(AIDEADescriptionTable pOwner) : base(pOwner)
        { }

        public CashPerCurrencyRow() : base(null)
        {
            throw new NotImplementedException();
        }

        public override void AddCSVLine(string pCSVAsString)
        {
            throw new NotImplementedException();
        }

        public override string GetKeyAttributesValuesAsString()
        {
            throw new NotImplementedException();
        }
    }
}
