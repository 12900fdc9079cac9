namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    /// <summary>
    /// Basisklasse für alle Messdaten die die Gesamtmesdaten darstellen.
    /// </summary>
    public abstract class APositiveTurnoverMeasure : AMeasureWithCounter
    {
        #region constructors

        /// <summary>
        /// Passes the count and amount straight through to the counter base.
        /// </summary>
        protected APositiveTurnoverMeasure(int pCounter, decimal pAmount)
            : base(pCounter, pAmount)
        {
        }

        /// <summary>
        /// Parameterless form, with counters and value at 0, for serializers.
        /// </summary>
        protected APositiveTurnoverMeasure()
        {
        }

        #endregion
    }
}
