using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special
{
    /// <summary>
    /// A missing receipt contains nothing. just a number
    /// </summary>
    public class MissingReceipt : AReceipt
    {
        public MissingReceipt()
        {
        }
    }
}
