/*
 * Its single member, PLU, is 0 and therefore also the default.
 */
namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items
{
    public enum ItemType
    {
        PLU
    }
}
