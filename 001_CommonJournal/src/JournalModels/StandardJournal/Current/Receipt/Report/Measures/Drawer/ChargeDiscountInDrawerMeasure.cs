using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer
{
    /// <summary>
    /// Unnötige Klasse, lediglich später mal zu sehen was da an Arten von Klassen auftauchen.
    /// </summary>
    public class ChargeDiscountInDrawerMeasure : ADrawerStateMeasure
    {
        /// <summary>
        /// Always uses an empty name and CashFlowType.Unknown.
        /// </summary>
        public ChargeDiscountInDrawerMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount, "", CashFlowType.Unknown)
        {
            
        }
    }
}
