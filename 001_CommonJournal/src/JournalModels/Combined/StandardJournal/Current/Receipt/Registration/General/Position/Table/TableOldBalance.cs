/*
 * Notes a table's earlier balance as a double. Because it is not an amount position,
 * GetTotalAmount leaves it out.
 */
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Table
{
    public class TableOldBalance : ARegistrationReceiptPosition
    {
        public int TableNumber { get; set; }

        public double OldBalance { get; set; }

        public override string ToString()
        {
            return base.ToString() + "Table#: " + TableNumber + " Old Balance: " + OldBalance;
        }
    }
}
