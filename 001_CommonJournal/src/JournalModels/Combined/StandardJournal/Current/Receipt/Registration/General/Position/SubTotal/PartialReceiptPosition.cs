/*
 * A SubTotalPosition subtype that adds nothing, so only exact-type lookups tell the two apart.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal
{
    public class PartialReceiptPosition : SubTotalPosition
    {
    }
}
