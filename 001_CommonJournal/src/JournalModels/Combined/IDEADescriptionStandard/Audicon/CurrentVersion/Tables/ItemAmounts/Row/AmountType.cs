namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Tables.ItemAmounts.Row
{
    /// <summary>
    /// Types of item amounts
    /// </summary>
    public enum AmountType
    {
        /// <summary>
        /// The lower-case names are what ToString yields, so renaming a member changes that text.
        /// </summary>
        base_amount,

        extra_amount,

        discount
   
    }
}
