using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment
{
    /// <summary>
    /// full_amount and cash_amount are never filled in here; callers must set them.
    /// </summary>
    public class Payment
    {
        public Payment()
        {
            payment_types = new PaymentTypes();
            cash_amounts_by_currency = new CurrencyAmounts();
        }

        /// <summary>
        /// Gesamtsumme über alle Zahlungsarten und Währungen
        /// </summary>
        public decimal full_amount { get; set; }

        /// <summary>
        /// Gesamtsumme über alle Zahlungsarten die mit Kasse zusammen hängen (Cash). 
        /// </summary>
        public decimal cash_amount { get; set; }

        /// <summary>
        /// Gesamtbeträge pro Währung
        /// </summary>
        public CurrencyAmounts cash_amounts_by_currency { get; set; }

        /// <summary>
        /// Liste der verwendeten Zahlungsmittel.
        /// </summary>
        public PaymentTypes payment_types { get; set; }

        /// <summary>
        /// Liefert die gesamte Summe über alle Zahlungsarten
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal sum = 0;
            if (payment_types != null)
            {
                foreach (var item in payment_types)
                {
                    if (item != null)
                    {
                        sum += item.amount;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Fügt den übergebenen PaymentType hinzu, oder erhöht wenn es 
        /// einen PaymentType diesen Typs schon gibt.
        /// </summary>
        public void AddOrAggregate(PaymentType pPaymentType)
        {
            // Unlike PaymentTypes.AddOrAggregate, this adds the caller's object itself, so later
            // merging changes it. Throws on null.
            var temp = payment_types.GetByType(pPaymentType.TypeAsEnum);
            if (temp == null)
            {
                payment_types.Add(pPaymentType);
                return;
            }

            temp.Add(pPaymentType);
        }

        /// <summary>
        /// Updates both lists from the same input, so for one call the type totals and currency
        /// totals match.
        /// </summary>
        public void UpdateOrCreate(PaymentTypes pPaymentTypes)
        {
            payment_types.AddOrAggregate(pPaymentTypes);
            cash_amounts_by_currency.AddOrAggregate(pPaymentTypes);
        }
    }
}
