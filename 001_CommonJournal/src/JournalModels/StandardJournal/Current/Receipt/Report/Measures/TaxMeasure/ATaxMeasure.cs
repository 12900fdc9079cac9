namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure
{
    /// <summary>
    /// BAsis für alle Messdaten von Steuern.
    /// </summary>
    public abstract class ATaxMeasure : AMeasureWithCounter
    {
        /// <summary>
        /// Tax measures reuse the same counter and value fields.
        /// </summary>
        protected ATaxMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
    }
}
