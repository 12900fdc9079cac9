/*
 * Turns one header and its record list into an AllClerkReport that holds one SingleClerkReport per
 * clerk. NewMethod walks the records in order. Each ClerkInfo record opens a new clerk report, and
 * the measure records after it are added to that report until the next ClerkInfo record or the end
 * of the list. CreateMeasureFromRecord builds each measure from the record's first three content
 * fields through IXNOVIKMeasureFactory. ReadClerk supplies the clerk's ID and name.
 * GenericReportMeasure and ReportText records never change the result.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;

using System.Collections.Generic;

using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;

using Common_Journal.JournalModels.Combined.StandardJournal.Info;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;

using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
	public static class AllClerkReportConverter
	{
		/// <summary>
		/// Clerks starts as an empty list because NewMethod adds the last open clerk report to it
		/// without a null check. The header key of the pair is never read; only its record list is
		/// used.
		/// </summary>
		public static AReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pReportMode, int pI)
		{
			AllClerkReport result = new AllClerkReport()
			{
				ReportMode = pReportMode,
				ReportInterval = pI,
				Clerks = new List<SingleClerkReport>()
			};

			return NewMethod(pHeaderContentPair, result);
		}

		private static AReceipt NewMethod(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, AllClerkReport pResult)
		{
			// Holds the clerk report that is still collecting measures. It goes into Clerks only
			// when the next ClerkInfo record arrives or after the loop ends, so a clerk report is
			// added only once it is complete.
			SingleClerkReport actualClerkReport = null;

			foreach (P1P2BasedRecord record in pHeaderContentPair.Value) {
				if (record != null && record.Classification != null && record.Content != null) {

					var classification = record.Classification;

					if (classification.ContentType != Enum.P2ContentType.GenericReportMeasure) {
						switch (classification.ContentType) {
							case Enum.P2ContentType.ClerkInfo:

								// Example: the records ClerkInfo A, measure, measure, ClerkInfo B,
								// measure give A's report with two measures, added when B is read,
								// and B's report with one measure, added after the loop.
								if (actualClerkReport != null) {
									if (pResult.Clerks == null) {
										pResult.Clerks = new List<SingleClerkReport>();
									}

									pResult.Clerks.Add(actualClerkReport);
								}

								// ReadClerk can return null, for example for a zero ID or an empty
								// name. The report is still opened, and the measures that follow
								// are gathered into it.
								actualClerkReport = new SingleClerkReport() {
									Clerk = ReadClerk(record),
									Measures = new MeasureList()
								};
								break;
							// A ReportText record leaves the current clerk report open, so
							// measures after it still go to the same clerk.
							case Enum.P2ContentType.ReportText:
								break;
							default:
								// Measure records that come before the first ClerkInfo record are
								// dropped, because no clerk report is open yet.
								if (actualClerkReport != null) {

									if (actualClerkReport.Measures == null) {
										actualClerkReport.Measures = new MeasureList();
									}

									var measure = CreateMeasureFromRecord(record);

									if (measure != null)
										actualClerkReport.Measures.Add(measure);
								}
								break;
						}
					}
				}
			}

			if (actualClerkReport != null) {
				pResult.Clerks.Add(actualClerkReport);
			}

			// The finished list passes through RemoveEmptyClerkReports before the report is
			// returned.
			pResult.RemoveEmptyClerkReports();
			return pResult;
		}

		/// <summary>
		/// Reads content field 0 as text and fields 1 and 2 as decimals. It returns null when the
		/// record has no content or classification, and when both decimals are zero. Example:
		/// values 0 and 0 give null, so the clerk gets no measure; values 0 and 5 give a measure.
		/// </summary>
		private static AMeasure CreateMeasureFromRecord(P1P2BasedRecord pRecord)
		{
			if (pRecord == null)
				return null;

			if (pRecord.Content == null)
				return null;

			if (pRecord.Classification == null)
				return null;

			var classification = pRecord.Classification.ContentType;

			var content1Str = pRecord.Content.GetContentAsString(0);
			var content2Dec = pRecord.Content.GetContentAsDecimal(1);

			decimal content3Dec;

			try {
				content3Dec = pRecord.Content.GetContentAsDecimal(2);
			}
			catch (Exception) {

				throw;
			}

			if (content2Dec == decimal.Zero && content3Dec == decimal.Zero)
				return null;

			switch (classification) {
				// For cash sales and total turnover, field 2 is passed before field 1. The default
				// branch passes them the other way round, so moving a content type between these
				// cases swaps the two values in the measure.
				case Enum.P2ContentType.CashSalesMeasure:
				case Enum.P2ContentType.TotalTurnoverMeasure:
					return IXNOVIKMeasureFactory.CreateMeasureByType(classification, content3Dec, content2Dec, content1Str);
				// An Unknown record is matched by its text in field 0. It gets field 1 as its
				// value and 0 for the second value, so field 2 is ignored.
				case Enum.P2ContentType.Unknown:
					return IXNOVIKMeasureFactory.CreateMeasureByString(content1Str, content2Dec, 0);
				default:
					return IXNOVIKMeasureFactory.CreateMeasureByType(classification, content2Dec, content3Dec, content1Str);
			}
		}

	    private static AllClerkReport OldMethod(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, AllClerkReport pAllClerkReport)
		{
			if (pHeaderContentPair.Value != null) {
				SingleClerkReport actualClerkReport = null;

				foreach (P1P2BasedRecord record in pHeaderContentPair.Value) {
					if (record != null && record.Classification != null && record.Content != null) {
						if (record.Classification.ContentType == Enum.P2ContentType.GenericReportMeasure) {
							Clerk clerk = ReadClerk(record);
							TotalTurnoverMeasure turnover = ReadTurnOver(record);

							if (clerk != null) {
								if (actualClerkReport != null) {
									pAllClerkReport.Clerks.Add(actualClerkReport);
								}

								actualClerkReport = new SingleClerkReport() {
									Measures = new MeasureList(),
									Clerk = clerk
								};

								actualClerkReport.Measures.Add(turnover);
								pAllClerkReport.Clerks.Add(actualClerkReport);
							}
						}
					}
				}
			}

			return pAllClerkReport;
		}

		private static TotalTurnoverMeasure ReadTurnOver(P1P2BasedRecord pRecord)
		{
			if (pRecord == null)
				throw new ArgumentNullException("pRecord");

			if (pRecord.Content == null)
				throw new ArgumentException();

			TotalTurnoverMeasure result = new TotalTurnoverMeasure () {
				Value = pRecord.Content.GetContentAsDecimal(3),
				CounterReceiptLevel = pRecord.Content.GetContentAsDecimal(2)
			};

			return result;
		}

		private static bool RecordContainsAnyValues(P1P2BasedRecord pRecord)
		{
			if (pRecord != null && pRecord.Content != null) {
				foreach (string content in pRecord.Content) {
					if (!string.IsNullOrEmpty(content)) {
						try {
							long val = long.Parse(content);
							if (val != 0)
								return true;
						}
						catch (Exception) {
						}
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Accepts only records with exactly 2 or 4 content fields, taking the name from field 1
		/// and the ID from field 0. It returns null for any other field count, an empty name or an
		/// ID of 0.
		/// </summary>
		private static Clerk ReadClerk(P1P2BasedRecord pRecord)
		{
			Clerk clerk = null;

			if (pRecord != null && pRecord.Content != null) {
				if (pRecord.Content.Count == 2 || pRecord.Content.Count == 4) {
					string clerkName = pRecord.Content.GetContentAsString(1);

					if (string.IsNullOrEmpty(clerkName))
						return null;

					long clerkId = pRecord.Content.GetContentAsLong(0);

					if(clerkId != 0) {
						clerk = new Clerk() {
							ClerkName = clerkName,
							ClerkID = clerkId
						};	
					}
				}
			}
			return clerk;
		}
	}
}
