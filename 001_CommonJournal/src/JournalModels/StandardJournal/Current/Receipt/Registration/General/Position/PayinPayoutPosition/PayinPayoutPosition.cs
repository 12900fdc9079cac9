/*
 * A pay-in or pay-out line: a bare amount position with no members of its own.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition
{
    public class PayinPayoutPosition : ARegistrationReceiptAmountPosition
    {
    }
}
