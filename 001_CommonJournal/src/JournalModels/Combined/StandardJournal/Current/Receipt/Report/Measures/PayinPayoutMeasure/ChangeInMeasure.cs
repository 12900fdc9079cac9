/*
 * Pay-in/pay-out measure with no extra state. The parameterless constructor gives a zero entry
 * with an empty name and a null currency, while the other takes the currency and name first.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure
{
    public class ChangeInMeasure : APayinPayoutMeasure
    {
        public ChangeInMeasure() : base(0, 0, "",null)
        {
        }
        public ChangeInMeasure(Currency pCurrency, string pIndividualName, int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, pIndividualName,pCurrency)
        {
        }
    }
}
