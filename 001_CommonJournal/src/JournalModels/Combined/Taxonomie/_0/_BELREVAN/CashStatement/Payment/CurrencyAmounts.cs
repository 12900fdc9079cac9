/*
 * Keeps one amount per currency, built from payment types. AddOrAggregate adds each payment type's
 * amount into the entry for its currency, whatever the payment kind, and creates the entry on
 * first use.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment
{
    public class CurrencyAmount
    {
        public string currency_code => CurrencyCode.ToString();
        /// <summary>
        /// The DefaultValue attributes only describe defaults to serializers and tools; they do not
        /// set the property.
        /// </summary>
        [IgnoreDataMember]
        [DefaultValue(CurrencyCode.EUR)]
        public CurrencyCode CurrencyCode { get; set; }
        [DefaultValue(0)]
        public decimal amount { get; set; }
    }

    public class CurrencyAmounts : List<CurrencyAmount>
    {
        public void AddOrAggregate(General.PaymentType.PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                foreach (var paymentType in pPaymentTypes)
                {
                    AddOrAggregate(paymentType);
                }
            }
        }

        /// <summary>
        /// Elements must not be null. Uses amount, not foreign_amount. Example: Bar EUR 10 and
        /// ECKarte EUR 5 give one EUR entry of 15.
        /// </summary>
        private void AddOrAggregate(General.PaymentType.PaymentType pPaymentTypes)
        {
            CurrencyAmount lExisting = GetByCurrencyCode(pPaymentTypes.CurrencyCodeEnum);
            if (lExisting == null)
            {
                var lAsNew = new CurrencyAmount()
                {
                    CurrencyCode = pPaymentTypes.CurrencyCodeEnum,
                    amount = pPaymentTypes.amount
                };
                Add(lAsNew);
                return;
            }

            lExisting.amount += pPaymentTypes.amount;
        }

        /// <summary>
        /// Returns the first entry with the code; null entries are skipped.
        /// </summary>
        private CurrencyAmount GetByCurrencyCode(CurrencyCode pCurrencyCode)
        {
            foreach (var currencyAmount in this)
            {
                if (currencyAmount != null)
                {
                    if (pCurrencyCode == currencyAmount.CurrencyCode)
                    {
                        return currencyAmount;
                    }
                }
            }

            return null;
        }
    }
}
