/*
 * Records a move from one table number to another; ToString appends both numbers after the base
 * text.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Table
{
    public class TableChangePosition : ARegistrationReceiptPosition
    {
        public long FromTable { get; set; }

        public long ToTable { get; set; }

        public override string ToString()
        {
            return base.ToString() + "Table 1: " + FromTable + " Table 2: " + ToTable;
        }
    }
}
