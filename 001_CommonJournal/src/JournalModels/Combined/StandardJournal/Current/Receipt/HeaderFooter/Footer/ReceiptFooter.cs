/*
 * Footer type with no members, so it carries no data.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Footer
{
    public class ReceiptFooter
    {
    }
}
