/*
 * Checks that every financial report in the journal holds at least one measure. A report with no
 * measures gets a warning, which notes when the report is marked as not closing. A report that has
 * measures gets an info entry. This test never records an error.
 */
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{

    public class FinancialReportMeasureExistsTest : AStandardJournalValidationTest
    {
        public FinancialReportMeasureExistsTest(StandardJournal pStandardJournal) : base(pStandardJournal, "Financial-Report-MeasureExists-Test", "Checks if all financial reports containins any Measures")
        {
            Model = pStandardJournal;
        }

        public override void DoValidation()
        {
            // A null list skips the loop and the progress start, but ReportProcessEnded below
            // still runs.
            List<FinancialReport> financials = Model.Receipts.GetFinancialReports();
        
            if (financials != null)
            {
                // Each financial report counts as one progress step, including null entries, which
                // are otherwise skipped.
                InitMainProcess(AppliedTestName, financials.Count);
                foreach (FinancialReport financialReport in financials)
                {
                    ReportMainProgress(1);
                    if (financialReport != null)
                    {
                        ValidationDetails details = new ValidationDetails();
                        // The origin holds only the report's index in the sorted journal, not its
                        // number or date.
                        DataOriginInfo origin = new DataOriginInfo
                        {
                            IndexReference = Model.Receipts.IndexOf(financialReport)
                        };
                        // A null measure list and an empty one are treated the same.
                        if (financialReport.Measures == null || 
                            financialReport.Measures.Count < 1)
                        {

                            // The warning text differs only for reports flagged as not closing, so
                            // both kinds of empty report stay visible in the results.
                            if (financialReport.IsNotClosingReport)
                            {
                                AddValidationWarning("financial report does not contain any measures but it is marked as unclosed", details, origin);
                            }
                            else
                            {
                                AddValidationWarning("financial report does not contain any measures", details, origin);    
                            }
                        
                        }
                        else
                        {
                            AddValidationInfo("Measures exists in financial report",details,origin);
                        }
                    }
                }
            }
            
            ReportProcessEnded();
        }


    }
}
