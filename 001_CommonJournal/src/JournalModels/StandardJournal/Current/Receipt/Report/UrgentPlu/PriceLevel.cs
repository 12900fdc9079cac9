namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu
{
    /// <summary>
    /// Sales of a PLU in one price level.
    /// </summary>
    public class PriceLevel
    {
        /// <summary>
        /// The LeveL this PLU was sold in
        /// </summary>
        public int Level { get; set; }
        /// <summary>
        /// The ratio of sum of all sold plus in all price levels in this specific level
        /// </summary>
        public decimal RatioPerPriceLevel { get; set; }
        /// <summary>
        /// The ratio compared to all price levels.
        /// </summary>
        public double RatioAll { get; set; }

        public decimal Count { get; set; }
        public decimal Amount { get; set; }
    }
}
