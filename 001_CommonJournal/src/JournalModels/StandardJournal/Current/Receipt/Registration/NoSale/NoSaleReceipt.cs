/*
 * Marks a no-sale registration receipt and adds nothing to its base.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale
{
    public class NoSaleReceipt : Abstract.ARegistrationReceipt
    {
    }
}
