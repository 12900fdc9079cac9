/*
 * Amount-carrying position type with no members beyond its base.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal
{
    public class PartialReceiptTotalPosition: ARegistrationReceiptAmountPosition
    {
    }
}
