/*
 * Payment element settled in a foreign currency. Besides the base amount it keeps the value in
 * that currency, the currency with its conversion factor, and the change given in that currency.
 * SetConversionFactorByValues derives the factor from the two amounts and falls back to EUR when
 * no currency is set.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    public class ForeignCurrencyPaymentElement : PaymentElement
    {
        public ForeignCurrencyPaymentElement(ForeignCurrencyPaymentElement pPaymentElement)
            : base(pPaymentElement)
        {
            if (pPaymentElement == null)
                return;

            ValueForeignCurrency = pPaymentElement.ValueForeignCurrency;
            DrawbackThisCurrency = pPaymentElement.DrawbackThisCurrency;
            Currency = new ForeignCurrency(pPaymentElement.Currency);
            PaymentTypeName = pPaymentElement.PaymentTypeName;
        }

        /// <summary>
        /// The copy constructor chains to the base copy instead, so it takes the source's name
        /// rather than this default.
        /// </summary>
        public ForeignCurrencyPaymentElement()
        {
            PaymentTypeName = "Fremdwährung";
        }

        public decimal ValueForeignCurrency { get; set; }
        public ForeignCurrency Currency { get; set; }
        public decimal DrawbackThisCurrency { get; set; }

        public void SetConversionFactorByValues()
        {
            if (Currency == null)
            {
                var eur = CurrencyRepo.GetByCode(CurrencyCode.EUR);

                Currency = new ForeignCurrency(eur);
            }

            if (ValueForeignCurrency == 0 || Amount == 0)
            {
                Currency.Factor = 0;

                return;
            }

            // Example: Amount 10.00 and ValueForeignCurrency 11.50 give 0.8695..., stored as 0.87;
            // a zero in either amount sets the factor to 0 and skips the division.
            decimal helper = Amount / ValueForeignCurrency;
            Currency.Factor = Math.Round(helper, 2);
        }
    }
}
