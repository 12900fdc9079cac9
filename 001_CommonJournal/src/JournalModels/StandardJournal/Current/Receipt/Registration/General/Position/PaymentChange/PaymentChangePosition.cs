/*
 * A payment change position that only adds " PaymentChange" to the end of the base ToString text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PaymentChange
{
    public class PaymentChangePosition : ARegistrationReceiptPosition
    {
        public override string ToString()
        {
            return base.ToString() + " PaymentChange";
        }
    }
}
