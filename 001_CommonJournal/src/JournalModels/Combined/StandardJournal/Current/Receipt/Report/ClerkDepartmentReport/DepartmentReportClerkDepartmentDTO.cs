/*
 * Holds one department's sales counter and gross amount and renders them as two lines.
 */
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkDepartmentReport
{
    public class DepartmentReportClerkDepartmentDTO
    {
        public long ID { get; set; }
        
        public string Name { get; set; }
        public double SalesCounter { get; set; }
        public double GrossAmount { get; set; }
        public override string ToString()
        {
            // For Name "Soup" and ID 4 the first line reads "Soup (4)", ended by \n\r.
            string returnvalue = Name + " (" + ID + ")\n\r";
            returnvalue += "       Counter: " + SalesCounter.ToString() + " Amount: " + GrossAmount.ToString();
            return returnvalue;
        }
    }
}
