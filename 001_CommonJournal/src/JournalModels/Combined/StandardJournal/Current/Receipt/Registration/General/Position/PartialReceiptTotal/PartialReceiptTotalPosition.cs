/*
 * Amount-only receipt line for a partial total. It extends ARegistrationReceiptAmountPosition
 * without adding members.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal
{
	public class PartialReceiptTotalPosition : ARegistrationReceiptAmountPosition
	{
		// nothing special
	}
}
