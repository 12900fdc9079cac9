namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes
{
    /// <summary>
    /// Possible values for available tax classes.
    /// </summary>
    public enum TaxrateType
    {
        /// <summary>
        /// Unknown is first, so it is the default (0) for an unset tax class. Member order fixes
        /// the numeric values.
        /// </summary>
        Unknown,
        Standard,
        Lowered1,
        Special1,
        Taxfree,
        Lowered2,
        Special2,
        Unused
    }
}
