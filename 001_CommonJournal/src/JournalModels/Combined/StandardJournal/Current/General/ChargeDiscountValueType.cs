namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General
{
    /// <summary>
    /// Denotes possible charge/discount value types.
    /// </summary>
    public enum ChargeDiscountValueType
    {
        /// <summary>
        /// Percental discount value.
        /// </summary>
        Percent,

        /// <summary>
        /// Absolute discount value.
        /// </summary>
        Absolute,
    }
}
