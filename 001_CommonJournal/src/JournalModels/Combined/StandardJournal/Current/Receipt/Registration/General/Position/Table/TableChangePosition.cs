/*
 * Records a move from one table to another. ToString places both numbers after the base text, e.g.
 * "#2 x\nTable 1: 5 Table 2: 7".
 */
using System.Xml.Serialization;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Table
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
