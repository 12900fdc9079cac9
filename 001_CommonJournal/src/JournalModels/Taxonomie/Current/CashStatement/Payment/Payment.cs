/*
 * Collects the payment lines of a cash statement. UpdateOrCreate sends one PaymentTypes list to
 * two places: payment_types, where lines merge by type and currency, and cash_amounts_by_currency,
 * where they merge by currency only. The constructor creates both collections so that these calls
 * need no null checks, but the public setters can still put null back. full_amount and cash_amount
 * are plain stored values that no method here reads or updates.
 */
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment
{
    public class Payment
    {

        public Payment()
        {
            payment_types = new PaymentTypes ();
            cash_amounts_by_currency = new CurrencyAmounts();
        }
        public decimal full_amount { get; set; }
        public decimal cash_amount { get; set; }

        public CurrencyAmounts cash_amounts_by_currency { get; set; }

        public PaymentTypes payment_types { get; set; }


        /// <summary>
        /// Sums amount over payment_types and skips null entries. The result does not depend on
        /// full_amount or cash_amount.
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal returnVal = 0;
            if (payment_types != null)
            {
                foreach (var paymentType in payment_types)
                {
                    if (paymentType != null)
                    {
                        returnVal += paymentType.amount;
                    }
                }
            }
            return returnVal;
        }

        /// <summary>
        /// Matches by type alone through GetByType, unlike UpdateOrCreate, which matches by type
        /// and currency. On a miss it stores the caller's own object rather than a copy, so later
        /// merges change that object too.
        /// </summary>
        public void AddOrAggregate(PaymentType pPaymentType)
        {
            var type = this.payment_types.GetByType(pPaymentType.TypeAsEnum);
            if (type == null)
            {
                this.payment_types.Add(pPaymentType);
            }
            else
            {
                type.Add(pPaymentType);
            }
        }

        public void UpdateOrCreate(PaymentTypes pPaymentTypes)
        {
            payment_types.AddOrAggregate(pPaymentTypes);
            cash_amounts_by_currency.AddOrAggregate(pPaymentTypes);
        }
    }
}
