/*
 * Measure covering all payment types together, with an empty name and CashFlowType.Unknown; every
 * constructor sets ImportantMeasure to true.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class AllPaymentTypesMeasure : APaymentTypeMeasure
    {
        public AllPaymentTypesMeasure() : this(0, 0m) {}

        public AllPaymentTypesMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount, "", CashFlowType.Unknown)
        {
            ImportantMeasure = true;
        }
    }
}
