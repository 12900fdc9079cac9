/*
 * Payment measure in a foreign currency that keeps the Currency object and uses
 * CashFlowType.ForeignCurrency. At construction it copies the currency's Name into
 * IndividualPaymentTypeName.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    /// <summary>
    /// Dienst zahlung in einer Fremdwährung
    /// </summary>
    public class ForeignCurrncyPaymentMeasure : APaymentTypeMeasure
    {
        public Currency Currency { get; set; }

        public ForeignCurrncyPaymentMeasure() : this(null) { }

        /// <summary>
        /// A null currency, as passed by the parameterless constructor, gives an empty name.
        /// Setting Currency later does not update IndividualPaymentTypeName.
        /// </summary>
        public ForeignCurrncyPaymentMeasure(Currency pCurrency, int pCount = 0, decimal pAmount = 0)
            : base(pCount, pAmount, pCurrency != null ? pCurrency.Name : "", CashFlowType.ForeignCurrency)
        {
            Currency = pCurrency;
        }
    }
}
