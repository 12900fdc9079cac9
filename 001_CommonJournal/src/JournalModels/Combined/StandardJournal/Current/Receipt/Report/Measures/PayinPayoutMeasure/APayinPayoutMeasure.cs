/*
 * Abstract base that adds a currency and an individual name to the counter and amount of
 * AMeasureWithCounter. It has no parameterless constructor, so each subclass passes explicit
 * defaults.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure
{
    public abstract class APayinPayoutMeasure :AMeasureWithCounter
    {
        public Currency Currency { get; set; }

        public string IndividualName { get; set; }

        protected APayinPayoutMeasure(int pCounter, decimal pAmount, string pIndividualName, Currency pCurrency) : base(pCounter, pAmount)
        {
            Currency = pCurrency;
            IndividualName = pIndividualName;
        }
    }
}
