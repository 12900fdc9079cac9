/*
 * Carries a table number and its previous balance, stored as a double rather than a decimal;
 * ToString appends both to the base text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Table
{
    public class TableOldBalance : ARegistrationReceiptPosition
    {
        public int TableNumber { get; set; }
        public double OldBalance { get; set; }

        public override string ToString()
        {
            string message = base.ToString();
            message += "Table#: " + TableNumber;
            message += " Old Balance: " + OldBalance;

            return message;
        }
    }
}
