/*
 * Report holding per-clerk PLU sales, printed as the base text followed by each clerk.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General.Countable;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkPluReport
{
    public class ClerkPluReport : AReport
    {
        public List<ClerkReportInfo> Clerks { get; set; }
        public override string ToString()
        {
            var ret = base.ToString() + "\n\r";
            // Clerks is iterated without a null check. Each clerk's text ends with LF CR.
            foreach (var clerk in Clerks)
            {
                ret += clerk + "\n\r";
            }
            return ret;
        }
    }
}
