/*
 * Deleted-PLU entry of a maintenance report; ToString joins number and name with a space, for
 * example "7 Soup".
 */
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport
{
    public class MaintenanceDeletedPlu
    {
        public long PluNumber { get; set; }

        public string PluName { get; set; }
        public override string ToString()
        {
            return PluNumber + " " + PluName;
        }
    }
}
