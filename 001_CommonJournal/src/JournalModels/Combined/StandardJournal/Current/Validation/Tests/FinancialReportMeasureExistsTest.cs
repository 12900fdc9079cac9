/*
 * Walks all financial reports in the journal and warns about each one whose measure list is
 * missing or empty. The warning text depends on IsNotClosingReport; a report with measures gets an
 * info message. Origins carry only the report's index in the receipt list. Progress advances once
 * per report.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class FinancialReportMeasureExistsTest : AStandardJournalValidationTest
    {

        #region Constructors
        public FinancialReportMeasureExistsTest(StandardJournal pStandardJournal) : base(pStandardJournal,"Financial-Report-MeasureExists-Test","Checks if all financial reports containins any Measures")
        {
            Model = pStandardJournal;
        }

        #endregion

        #region Public Methods

        public override void DoValidation()
        {
            List<FinancialReport> allFinancialReports = Model.Receipts.GetFinancialReports();

            if(allFinancialReports != null)
            {
                InitMainProcess(AppliedTestName,allFinancialReports.Count);
                foreach(FinancialReport r in allFinancialReports)
                {
                    ReportMainProgress(1);

                    // Null entries advance progress but produce no message.
                    if (r != null)
                    {
                        ValidationDetails details = new ValidationDetails();
                        DataOriginInfo origin = new DataOriginInfo()
                        {
                            IndexReference = Model.Receipts.IndexOf(r),
                        };

                        // A null measure list and an empty one are treated alike as "no measures".
                        if (r.Measures == null || r.Measures.Count < 1)
                        {
                            // Both branches raise a warning; IsNotClosingReport only changes the
                            // message text.
                            if (r.IsNotClosingReport)
                            {
                                AddValidationWarning(
                                    "financial report does not contain any measures but it is marked as unclosed",
                                    details,
                                    origin);
                            }
                            else
                            {
                                AddValidationWarning(
                                    "financial report does not contain any measures",
                                    details,
                                    origin);
                            }
                        }
                        else
                        {
                            AddValidationInfo("Measures exists in financial report", details, origin);
                        }
                    }
                }
            }

            // Runs even when the report list is null, which the integrity test does not do.
            ReportProcessEnded();
        }
        #endregion
    }
}
