/*
 * Percent is 0 and the default; Absolute is 1.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General
{
    public enum ChargeDiscountValueType
    {
        Percent, Absolute
    }
}
