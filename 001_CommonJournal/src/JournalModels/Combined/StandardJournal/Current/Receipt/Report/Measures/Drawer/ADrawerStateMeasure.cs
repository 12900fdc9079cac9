/*
 * Abstract base for drawer measures that adds a payment-type name and a cash-flow type to a
 * counted measure. Both are set at construction but remain publicly settable.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    public abstract class ADrawerStateMeasure : AMeasureWithCounter
    {
        public string IndividualPaymentTypeName { get; set; }
        public CashFlowType CashFlowType { get; set; }

        protected ADrawerStateMeasure(int pCounter, decimal pAmount, string pIndividualName, CashFlowType pType)
            : base(pCounter, pAmount)
        {
            IndividualPaymentTypeName = pIndividualName;
            CashFlowType = pType;
        }

        public override string ToString()
        {
            // Joins the type, the name and the inherited Value with spaces; for example, Cash,
            // Coins and 5 give "Cash Coins 5".
            string result = "";

            result += CashFlowType.ToString() + " " + IndividualPaymentTypeName + " " + Value.ToString();

            return result;
        }
    }
}
