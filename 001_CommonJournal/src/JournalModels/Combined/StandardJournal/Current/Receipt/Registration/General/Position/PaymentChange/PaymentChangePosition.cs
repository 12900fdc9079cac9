/*
 * Receipt line marking a payment change. It carries no data of its own and only tags the base
 * ToString text.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PaymentChange
{
	public class PaymentChangePosition : ARegistrationReceiptPosition
	{
		public override string ToString()
		{
			return base.ToString() + " PaymentChange";
		}
	}
}
