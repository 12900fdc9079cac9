/*
 * Receipt subclass with no members beyond a parameterless constructor calling AReceipt's.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special
{
    public class MissingReceipt : AReceipt
    {
        public MissingReceipt() : base()
        {
        }
    }
}
