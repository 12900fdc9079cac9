namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative
{
    /// <summary>
    /// Basisklasse für alle Messdaten, die mit den Stornis in Zusammenhang stehen
    /// </summary>
    public abstract class ANegativeTurnoverMeasure : AMeasureWithCounter
    {
        /// <summary>
        /// Common base for cancellations, waste and negative PLU totals.
        /// </summary>
        protected ANegativeTurnoverMeasure(int pCounter, decimal pAmount)
            : base(pCounter, pAmount)
        {
        }
    }
}
