/*
 * Wraps a report counter in ANumberDTO. One constructor passes the counter on to the base.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report
{
	public class ReportCounter : ANumberDTO
	{
		public ReportCounter()
		{
		}
		public ReportCounter( long pCounter )
			: base( pCounter )
		{
		}
	}
}
