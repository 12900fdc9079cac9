/*
 * Payment measure whose name and CashFlowType both come from the caller; the parameterless form
 * uses an empty name and CashFlowType.Unknown.
 */
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment
{
    public class GenericPaymentTypeMeasure : APaymentTypeMeasure
    {
        public GenericPaymentTypeMeasure() : this("", CashFlowType.Unknown, 0, 0) { }

        public GenericPaymentTypeMeasure(string pName, CashFlowType pType, int pCount = 0, decimal pAmount = 0) : base(pCount, pAmount, pName, pType) { }
    }
}
