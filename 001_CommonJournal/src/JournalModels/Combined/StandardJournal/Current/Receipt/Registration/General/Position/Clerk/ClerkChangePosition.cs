/*
 * Receipt line recording a switch of clerk by number; ToString appends that number to the base
 * text.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Clerk
{
	public class ClerkChangePosition : ARegistrationReceiptPosition
	{
		public int ClerkNumber
		{
			get; set;
		}

		public override string ToString()
		{
			return base.ToString() + " Clerknumber: " + ClerkNumber.ToString();
		}
	}
}
