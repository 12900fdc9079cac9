/*
 * Checks that the report IDs of Z financial reports with ReportInterval 1 run 1, 2, 3 in journal
 * order, ignoring all other receipts and reports. ExpectedReportCount and isFirstReport carry the
 * state from one such report to the next.
 */
#region

using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Validation;
using Common_Journal.JournalModels.Tables.Report.General;

#endregion

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
	#region

	#endregion

	public class ReportNumberProgressionTest : AStandardJournalValidationTest
	{
		public ReportNumberProgressionTest(StandardJournal pStandardJournal)
			: base(
		pStandardJournal,
		"Report-number-progression-test",
		"Tests if all report-numbers are existing and are progressive") {}


		public override void DoValidation()
		{
			if (Model != null && Model.Receipts != null)
			{
				ReceiptList receipts = Model.Receipts;
				InitMainProcess("Receipt-nunmber-progession-test", receipts.Count);

				long ExpectedReportCount = 1;

				bool isFirstReport = true;

				//records an information about the origin (receiptFrom) of details (like validationError)
				FinancialReport financialReport;
				DataOriginInfo originInfo;
				ValidationDetails details;

				long reportID;

				foreach (var currentReceipt in receipts)
				{
					// Progress and the validated count only advance for matching reports. So
					// progress stays below the receipt count given to InitMainProcess whenever
					// other receipts are present.
					if (currentReceipt is FinancialReport)
					{
						financialReport = currentReceipt as FinancialReport;

						if (financialReport.ReportMode == ReportMode.Z && financialReport.ReportInterval == 1 && currentReceipt.Header != null)
						{
							this.ReportMainProgress(1);
							this.IncreaseValidatedElementCount(1);

							originInfo = new DataOriginInfo
								             {
									             ReceiptReference =
										             new ReceiptReference(currentReceipt.Header.EndDateTime, currentReceipt.Header.ReceiptNumber),
									             IndexReference = receipts.IndexOf(currentReceipt)
								             };

							details = new ValidationDetails();

							reportID = financialReport.ReportID;
							if (reportID != 0)
							{
								if (reportID != ExpectedReportCount)
								{
									// Example: a first report with ID 4 only warns, and a later ID
									// of 1 is taken as a reset and also warns. IDs 2 and 3
									// followed by 5 give an error.
									details.AddExpectedAndCurrentValue(ExpectedReportCount, reportID);
									//fehlermeldungen 
									if (isFirstReport)
									{
										this.AddValidationWarning("Report does not start with report number 1", details, originInfo);
									}
									else if (reportID == 1)
									{
										//Sonderfall: ReportID wird alle 1000000 genullt
										//vorallem bei jährlichen summierten Monatsreports
										this.AddValidationWarning("Report-ID was resetted", details, originInfo);
									}
									else
									{
										this.AddValidationError("Expected report-number is missing", details, originInfo, currentReceipt);
									}
								}
								else
								{
									//testmeldung
									details.AddExpectedAndCurrentValue(ExpectedReportCount, reportID);
									this.AddValidationInfo("report-number is as expected", details, originInfo);
								}

								// The expectation follows the actual ID, so after 5 the next
								// report is expected to be 6 and a gap is reported only once. A
								// repeated ID, such as 3 after 3, lands in the missing-number
								// error, since it is neither the first report nor 1.
								ExpectedReportCount = reportID+1;
							}
							else
							{
								// ID 0 is only reported as info and leaves the expectation
								// unchanged, but it still ends the first-report state.
								details.AddExpectedAndCurrentValue(ExpectedReportCount, 0);
								this.AddValidationInfo("report-number is not set", details, originInfo);
							}

							isFirstReport = false;
						}
					}
				}

				this.ReportProcessEnded();
			}
		}
	}
}
