/*
 * Stock entry of a maintenance report; ToString gives "42 Water Stock: 3.5" for number 42, name
 * Water and stock 3.5.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport
{
    public class MaintananceStockPluDTO
    {
        public long PluNumber { get; set; }

        public double Stock { get; set; }

        public string PluName { get; set; }
        public override string ToString()
        {
            return PluNumber + " " + PluName + " Stock: " + Stock;
        }
    }
}
