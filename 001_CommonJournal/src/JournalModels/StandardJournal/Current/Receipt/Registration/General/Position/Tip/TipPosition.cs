/*
 * A taxable tip line whose ToString appends "TIP Amount: " and the amount.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip
{
    public class TipPosition : ATaxablePosition
    {
        public override string ToString()
        {
            return base.ToString() + "TIP Amount: " + Amount;
        }
    }
}
