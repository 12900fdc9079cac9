/*
 * Abstract AReport base shared by the electronic journal report types.
 */
namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport
{
	public abstract class AElectronicJournalReport : AReport
	{
	}
}
