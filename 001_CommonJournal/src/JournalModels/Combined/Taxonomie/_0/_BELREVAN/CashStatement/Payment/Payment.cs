/*
 * Payment part of a cash statement: the payment types, plus the same amounts grouped by currency.
 * UpdateOrCreate feeds one list into both so they stay in step. full_amount and cash_amount are
 * only stored here, never computed.
 */
namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment
{
    public class Payment
    {
        public decimal full_amount { get; set; }
        public decimal cash_amount { get; set; }
        public CurrencyAmounts cash_amounts_by_currency {get; set; }
        public General.PaymentType.PaymentTypes payment_types { get; set; }

        public Payment()
        {
            payment_types = new General.PaymentType.PaymentTypes();
            cash_amounts_by_currency = new CurrencyAmounts();
        }

        public decimal GetTotalSum()
        {
            decimal lTotalSum = 0.0M;

            if (payment_types != null)
            {
                foreach (var type in payment_types)
                {
                    if (type != null)
                    {
                        lTotalSum += type.amount;
                    }
                }
            }

            return lTotalSum;
        }

        /// <summary>
        /// Matches on TypeAsEnum alone and, when no entry matches, stores the argument itself, so
        /// later merges change the caller's object. EUR Bar 10 followed by USD Bar 5 gives one Bar
        /// entry of 15, whereas UpdateOrCreate keeps two entries.
        /// </summary>
        public void AddOrAggregate(General.PaymentType.PaymentType pPaymentType)
        {
            General.PaymentType.PaymentType lExisting = payment_types.GetByType(pPaymentType.TypeAsEnum);
            if (lExisting == null)
            {
                payment_types.Add(pPaymentType);
                return;
            }

            lExisting.Add(pPaymentType);
        }

        public void UpdateOrCreate(General.PaymentType.PaymentTypes pPaymentTypes)
        {
            payment_types.AddOrAggregate(pPaymentTypes);
            cash_amounts_by_currency.AddOrAggregate(pPaymentTypes);
        }
    }
}
