/*
 * Item is 0 and the default, Sum is 1 and Unknown is 2.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.General
{
    public enum ChargeDiscountScope
    {
        Item, Sum, Unknown
    }
}
