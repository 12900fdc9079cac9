namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.General
{
    /// <summary>
    /// Possible types of charges and discounts are denoted in this enumeration.
    /// </summary>
    public enum ChargeDiscountScope
    {
        /// <summary>
        /// Indicates charges/discounts for
        /// single items.
        /// </summary>
        Item,

        /// <summary>
        /// Indicates charges/discounts for
        /// complete sums.
        /// </summary>
        Sum,

        /// <summary>
        /// Default value for charges / discounts.
        /// Will be set if the other options don't perfectly suit.
        /// </summary>
        Unknown,
    }
}
