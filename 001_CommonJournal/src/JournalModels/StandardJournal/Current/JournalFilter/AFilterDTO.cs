namespace Common_Journal.JournalModels.StandardJournal.Current.JournalFilter
{
    /// <summary>
    ///     Does this filter has to be taken into account?
    /// </summary>
    public abstract class AFilterDTO
    {
        /// <summary>
        /// Whether the filter has to be taken into account.
        /// </summary>
        public bool IsActive { get; set; }
    }
}
