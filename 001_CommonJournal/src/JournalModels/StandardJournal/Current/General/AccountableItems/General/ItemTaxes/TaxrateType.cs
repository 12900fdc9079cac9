/*
 * Tax rate kinds run from Unknown at 0, the default, to Unused at 7.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes
{
    public enum TaxrateType
    {
        Unknown, Standard, Lowered1, Special1, Taxfree, Lowered2, Special2, Unused
    }
}
