namespace Common_Journal.JournalModels.General.Analysis.Types
{
    /// <summary>
    /// Enumerates analysis interval types.
    /// </summary>
    public enum AnalysisInterval
    {
        /// <summary>
        /// Year is the default (0) interval.
        /// </summary>
        Year,
        Month,
        Day,
    }
}
