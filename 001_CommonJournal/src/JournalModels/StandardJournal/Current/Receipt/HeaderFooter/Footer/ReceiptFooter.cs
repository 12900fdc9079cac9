/*
 * Class for a receipt footer that declares no members.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Footer
{
    public class ReceiptFooter
    {
    }
}
