/*
 * Amount line with no members beyond ARegistrationReceiptAmountPosition.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PayinPayoutPosition
{
	public class PayinPayoutPosition : ARegistrationReceiptAmountPosition
	{
	}
}
