/*
 * Chooses the electronic journal report class from the P1 record type. The X1 and Z1 forms of the
 * full report share FullElectronicJournalReport, the daily forms share
 * DailyElectronicJournalReport, and the latest forms share LatestElectronicJournalReport. Any
 * other record type throws ArgumentOutOfRangeException. Only the report mode and interval are set
 * on the result, and the records in the pair are not read.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using System;

using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
	public static class EjReportConverter
	{
		public static AElectronicJournalReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI, P1ContentType pRecordType)
		{
			AElectronicJournalReport result;

			switch (pRecordType) {
				case P1ContentType.FullEJReportX1:
					result = new FullElectronicJournalReport();
					break;
				case P1ContentType.FullEJReportZ1:
					result = new FullElectronicJournalReport();
					break;
				case P1ContentType.DailyEJReport:
					result = new DailyElectronicJournalReport();
					break;
				case P1ContentType.DailyEJReportZ1:
					result = new DailyElectronicJournalReport();
					break;
				case P1ContentType.LatestEJREport:
					result = new LatestElectronicJournalReport();
					break;
				case P1ContentType.OldestEJReport:
					result = new OldestElektronicJournal();
					break;
				case P1ContentType.LatestEJReportZ1:
					result = new LatestElectronicJournalReport();
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}

			result.ReportMode = pReportMode;
			result.ReportInterval = pI;
			return result;
		}
	}
}
