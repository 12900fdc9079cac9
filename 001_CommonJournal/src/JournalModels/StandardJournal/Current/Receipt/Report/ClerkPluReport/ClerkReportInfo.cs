/*
 * One clerk's PLU sales: name, ID, the sold PLUs and a total stored as a double. ToString prints
 * name and ID, then each PLU, then the total.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkPluReport
{
    public class ClerkReportInfo
    {
        public double Total { get; set; }
        public List<PluReportSinglePlu> Plus { get; set; }
        public string ClerkName { get; set; }
        public long ClerkID { get; set; }

        public override string ToString()
        {
            // There is no separator between the ID and the first PLU line. A null Plus list prints
            // just name, ID and total.
            var ret = ClerkName + "(" + ClerkID + ")";
            if (Plus != null)
            {
                foreach (var plu in Plus)
                {
                    ret += plu + "\n\r";
                }
            }

            ret += "Total: " + Total + "\n\r";
            return ret;
        }
    }
}
