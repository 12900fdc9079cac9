using  Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
    /// <summary>
    /// Stellt die Anzahl der Posten dar die storniert wurden.
    /// </summary>
    public class InstantCancelMeasure : ACancelMeasure
    {
        /// <summary>
        /// Zero-initialised constructor for serializers.
        /// </summary>
        public InstantCancelMeasure()
            : base(0, 0)
        {
        }

        /// <summary>
        /// Takes a count of cancelled items and their amount.
        /// </summary>
        public InstantCancelMeasure(int pCounter, decimal pAmount)
            : base(pCounter, pAmount)
        {
        }
    }
}
