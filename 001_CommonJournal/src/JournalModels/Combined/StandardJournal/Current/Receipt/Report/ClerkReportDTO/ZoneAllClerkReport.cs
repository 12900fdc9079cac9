using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.ReportPreparationHelpers;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PresetReport.Settings;


namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO
{
	//a clerk report, that was delivered with a z report in a zone cash register
	public class ZoneAllClerkReport : AllClerkReport
	{
	}
}
