/*
 * Extends a payment element with an amount in a foreign currency and the currency itself. It
 * derives the currency's conversion factor as the element's Amount per foreign unit.
 * ReceiptPayment calls SetConversionFactorByValues after filling a missing Amount, and
 * PaymentElementList adds up ValueForeignCurrency when it merges two such elements.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    public class ForeignCurrencyPaymentElement : PaymentElement
    {
        /// <summary>
        /// Base fields come through the base constructor. Currency is rebuilt through the
        /// ForeignCurrency copy constructor, so the copy does not share it with the source.
        /// </summary>
        public ForeignCurrencyPaymentElement(ForeignCurrencyPaymentElement pPaymentElement) : base(pPaymentElement)
        {
            if (pPaymentElement == null)
            {
                return;
            }

            this.ValueForeignCurrency = pPaymentElement.ValueForeignCurrency;
            this.DrawbackThisCurrency = pPaymentElement.DrawbackThisCurrency;
            this.Currency = new ForeignCurrency(pPaymentElement.Currency);
            this.PaymentTypeName = pPaymentElement.PaymentTypeName;
        }

        public ForeignCurrencyPaymentElement()
        {
            this.PaymentTypeName = "Fremdwährung";
        }

        public decimal ValueForeignCurrency { get; set; }

        public ForeignCurrency Currency { get; set; }

        public decimal DrawbackThisCurrency { get; set; }

        public void SetConversionFactorByValues()
        {
            // Without a currency, one is built from the EUR entry of CurrencyRepo, so Factor has a
            // target below.
            if (Currency == null)
            {
                Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency baseCurrency =
                    CurrencyRepo.GetByCode(CurrencyCode.EUR); //das entspricht VarEuro in CR
                Currency = new ForeignCurrency(baseCurrency);
            }

            // A zero on either side gives Factor 0 instead of a division by zero.
            if (this.ValueForeignCurrency == 0.0M || Amount == 0.0M)
            {
                Currency.Factor = 0.0m;
                return;
            }

            // Rounded to two places with decimal's default to-even midpoint rule: Amount 30 over
            // ValueForeignCurrency 40 gives 0.75.
            decimal value = this.Amount / this.ValueForeignCurrency;
            Currency.Factor = System.Math.Round(value, 2);
        }
    }
}
