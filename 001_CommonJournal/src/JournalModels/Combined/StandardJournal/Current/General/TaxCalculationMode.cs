namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General
{
    /// <summary>
    /// Contains possible values to indicate vat inclusiveness.
    /// </summary>
    public enum TaxCalculationMode
    {
        /// <summary>
        /// Denotes absolutes in the regular way: Additional VAT.
        /// </summary>
        ExclusiveTax,

        /// <summary>
        /// Denotes absolutes inclusive of VAT.
        /// </summary>
        InclusiveTax
    }
}
