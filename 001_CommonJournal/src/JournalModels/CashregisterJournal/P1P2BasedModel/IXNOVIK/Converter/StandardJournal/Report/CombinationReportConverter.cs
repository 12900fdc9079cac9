/*
 * Returns a new CombinationReport that carries only the given report mode and interval. The header
 * and records in the pair are not read, so the report gets no content from them.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.CombinationReports;

using System.Collections.Generic;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
	public static class CombinationReportConverter
	{
		public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
		{
			return new CombinationReport()
			{
				ReportInterval = pI,
				ReportMode = pReportMode
			};
		}
	}

}
