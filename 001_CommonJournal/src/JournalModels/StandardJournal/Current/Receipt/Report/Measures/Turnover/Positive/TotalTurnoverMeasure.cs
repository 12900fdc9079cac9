namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    /// <summary>
    /// Stellt die gesamten Umsatzmessdaten dar. Quasi die eigentlichen Gesamteinnahmen
    /// </summary>
    public class TotalTurnoverMeasure : APositiveTurnoverMeasure
    {
        public TotalTurnoverMeasure()
        {
        }

        /// <summary>
        /// Every parameter has a default, but a call with no arguments binds to the parameterless
        /// constructor instead.
        /// </summary>
        public TotalTurnoverMeasure(int pCounter = 0, decimal pAmount = 0) : base(pCounter, pAmount)
        {
            
        }
    }
}
