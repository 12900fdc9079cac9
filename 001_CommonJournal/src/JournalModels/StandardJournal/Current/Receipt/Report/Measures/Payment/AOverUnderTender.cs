/*
 * Abstract base for the over/under-tender measures; every subclass is created with an empty name
 * and CashFlowType.Cash.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public abstract class AOverUnderTender : APaymentTypeMeasure
    {
        protected AOverUnderTender(int pCounter, decimal pAmount) : base(pCounter, pAmount, "", CashFlowType.Cash) { }
    }
}
