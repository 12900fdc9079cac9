/*
 * Receipt subclass with no members beyond a parameterless constructor that calls AReceipt's.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special
{
    public class CookingMessageReceipt : AReceipt
    {
        public CookingMessageReceipt() : base()
        {
        }
    }
}
