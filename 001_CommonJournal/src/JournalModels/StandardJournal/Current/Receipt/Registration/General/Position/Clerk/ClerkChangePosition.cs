/*
 * Registration position that records a clerk number, which ToString appends to the inherited text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Clerk
{
    public class ClerkChangePosition : ARegistrationReceiptPosition
    {
        public int ClerkNumber { get; set; }

        public override string ToString()
        {
            return base.ToString() + " Clerknumber: " + ClerkNumber;
        }
    }
}
