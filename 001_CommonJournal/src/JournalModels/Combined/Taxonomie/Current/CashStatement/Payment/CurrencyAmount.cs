/*
 * Keeps one total per currency. CurrencyAmounts.AddOrAggregate walks a PaymentTypes list and, for
 * each payment, either adds a new CurrencyAmount for its currency or adds its amount to the
 * existing one. Payments of different types in the same currency thus collapse into one entry.
 * Example: Bar 10 EUR, ECKarte 5 EUR and Bar 3 USD give EUR 15 and USD 3.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment
{
    /// <summary>
    /// Betrag in einer bestimmten Wärhung
    /// </summary>
    public class CurrencyAmount
    {
        public string currency_code
        {
            get { return CurrencyCode.ToString(); }
        }

        /// <summary>
        /// DefaultValue only informs serializers; the property starts at the enum's zero value,
        /// which the attribute does not set.
        /// </summary>
        [IgnoreDataMember]
        [DefaultValue(CurrencyCode.EUR)]
        public CurrencyCode CurrencyCode { get; set; }

        [DefaultValue(0)]
        public decimal amount { get; set; }
    }

    /// <summary>
    /// Liste von Beträgen in verschiedenen Währungen
    /// </summary>
    public class CurrencyAmounts : List<CurrencyAmount>
    {
        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                foreach (var item in pPaymentTypes)
                {
                    // Each payment is merged by currency alone; its payment type plays no part
                    // here.
                    AddOrAggregate(item);
                }
            }
        }

        private void AddOrAggregate(PaymentType pPaymentTypes)
        {
            var currencyAmount = GetByCurrencyCode(pPaymentTypes.CurrencyCodeEnum);
            if (currencyAmount == null)
            {
                // First payment seen in this currency: the new entry starts at that payment's
                // amount.
                var temp = new CurrencyAmount
                {
                    CurrencyCode = pPaymentTypes.CurrencyCodeEnum,
                    amount = pPaymentTypes.amount
                };
                Add(temp);
                return;
            }

            // Existing currency entry: the amounts add up, for example 10 + 5 = 15.
            currencyAmount.amount += pPaymentTypes.amount;
        }

        private CurrencyAmount GetByCurrencyCode(CurrencyCode pCurrencyCode)
        {
            foreach (var item in this)
            {
                // Null entries are skipped, and the first match wins.
                if (item != null && pCurrencyCode == item.CurrencyCode)
                {
                    return item;
                }
            }
            return null;
        }
    }
}
