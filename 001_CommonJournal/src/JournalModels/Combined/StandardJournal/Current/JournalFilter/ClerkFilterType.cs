namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.JournalFilter
{
    /// <summary>
    /// This enumeration denotes possible filter criteria for clerk filtering.
    /// </summary>
    public enum ClerkFilterType
    {
        /// <summary>
        /// Denotes clerk name.
        /// </summary>
        ByName,

        /// <summary>
        /// Denotes clerk number.
        /// </summary>
        ByClerkNumber,
    }
}
