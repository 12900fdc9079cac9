/*
 * Report counter number built on ANumberDTO; both constructors only forward to the matching base
 * constructor.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report
{
    public class ReportCounter : ANumberDTO
    {
        public ReportCounter() : base()
        {
        }
        public ReportCounter(long pCounter) : base(pCounter) { }
    }
}
