/*
 * Checks that the Z reports with interval 1 are numbered 1, 2, 3 and so on in list order. Every
 * other receipt is ignored except for progress. A gap is an error; a restart at 1, or a first
 * report not numbered 1, is a warning; a matching or unset number is info. No validated elements
 * are counted.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// validation-test for checking report-number progression
    /// </summary>
    public class ReportNumberProgressionTest:AStandardJournalValidationTest
    {
        public ReportNumberProgressionTest(StandardJournal pStandardJournal):base(pStandardJournal, "Report-number-progression-test","Tests if all report-numbers are existing and are progressive")
        {
            
        }

        public override void DoValidation()
        {
            if (Model != null && Model.Receipts != null)
            {
                ReceiptList receipts = Model.Receipts;
                InitMainProcess("Report-nunmber-progession-test", receipts.Count);
                // Advances only after reports with a non-zero number, becoming that number plus
                // one.
                long expectedReportNumber = 1;
                // Cleared after the first qualifying report, even when its number is 0.
                bool first = true;
                foreach (AReceipt receipt in receipts)
                {
                    ReportMainProgress(1);

                    if (receipt != null && receipt.Header != null && receipt is FinancialReport)
                    {
                        FinancialReport report = receipt as FinancialReport;

                        if (report.ReportMode == ReportMode.Z && report.ReportInterval == 1)
                        {
                            DataOriginInfo reference = CreateDataOriginInfo(receipt);
                            ValidationDetails dets = new ValidationDetails();
                            long reportNumber = report.ReportID;

                            if (reportNumber != 0)
                            {
                                if (reportNumber != expectedReportNumber)
                                {
                                    dets.AddExpectedAndCurrentValue(expectedReportNumber, reportNumber);

                                    if (first)
                                    {
                                        AddValidationWarning("Report does not start with report number 1", dets, reference);
                                    }
                                    else
                                    {
                                        // Example: 5, 6, 1 gives a reset warning on the 1, and the
                                        // expected number becomes 2.
                                        if (reportNumber == 1)
                                        {
                                            AddValidationWarning("Report-ID was resetted", dets, reference);
                                        }
                                        else
                                        {
                                            // Example: 3, 5 gives an error on the 5. The next
                                            // expected number is 6, so one gap produces one error.
                                            AddValidationError("Expected report-number is missing", dets, reference, receipt);
                                        }
                                    }
                                }
                                else
                                {
                                    dets.AddExpectedAndCurrentValue(expectedReportNumber, reportNumber);
                                    AddValidationInfo("report-number is as expected", dets, reference);
                                }

                                 expectedReportNumber = reportNumber + 1;
                            }
                            else
                            { 
                                // An unset number is only info and leaves the expected number
                                // unchanged: for 1, 0, 2 the report numbered 2 matches.
                                dets.AddExpectedAndCurrentValue(expectedReportNumber, 0);
                                AddValidationInfo("report-number is not set", dets, reference);
                            }

                            first = false;
                        }
                    }
                }
                
                ReportProcessEnded();
            }
        }
    }
}
