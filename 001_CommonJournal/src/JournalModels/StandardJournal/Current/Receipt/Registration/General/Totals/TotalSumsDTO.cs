/*
 * Carries one receipt total and prints it after a fixed TOTAL label.
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Totals
{
    public class TotalSumsDTO
    {
        public decimal Total { get; set; }

        public override string ToString()
        {
            return "TOTAL      " + Total;
        }
    }
}
