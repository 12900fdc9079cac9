/*
 * Sums payment amounts per currency. Entries from a PaymentTypes list are matched only by currency
 * code, so payments of different types in one currency collapse into one CurrencyAmount. Only
 * amount is carried over and foreign_amount is dropped. For example, Bar EUR 10 plus ECKarte EUR 5
 * gives a single EUR entry of 15.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment
{
    public class CurrencyAmounts : List<CurrencyAmount>
    {
        /// <summary>
        /// A null list is ignored. A null entry inside a non-null list is not skipped, so reading
        /// its currency throws.
        /// </summary>
        public void AddOrAggregate(PaymentTypes pPaymentTypes)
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
        /// Creates a new CurrencyAmount on the first sight of a currency. Later entries in that
        /// currency only add to its amount.
        /// </summary>
        private void AddOrAggregate(PaymentType pPaymentTypes)
        {
            var cammountItem = GetByCurrencyCode(pPaymentTypes.CurrencyCodeEnum);

            if (cammountItem == null)
            {
                var newElement = new CurrencyAmount ()
                {
                    CurrencyCode = pPaymentTypes.CurrencyCodeEnum,
                    amount = pPaymentTypes.amount
                };

                this.Add(newElement);
            }
            else
            {
                cammountItem.amount += pPaymentTypes.amount;
            }
        }

        /// <summary>
        /// Returns the first non-null entry with this currency, or null when none matches.
        /// </summary>
        private CurrencyAmount GetByCurrencyCode(Common_Journal.General.ISO.CurrencyCode pCurrencyCode)
        {
            foreach (var currencyAmount in this)
            {
                if (currencyAmount != null && pCurrencyCode == currencyAmount.CurrencyCode)
                {
                    return currencyAmount;
                }
            }
            return null;

        }
    }
}
