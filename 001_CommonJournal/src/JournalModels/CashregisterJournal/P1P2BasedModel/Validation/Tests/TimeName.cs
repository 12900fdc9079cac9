namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    /// <summary>
    /// Containes flag for sutable time (summer, winter -zeit)
    /// </summary>
    public enum TimeName
    {
        /// <summary>
        /// Unknown is 0 and the default, so a value that was never assigned reads as neither winter
        /// nor summer time.
        /// </summary>
        Unknown,
        
        WinterTime,

        SummerTime
    }
}
