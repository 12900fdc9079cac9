/*
 * Checks that the IDs of financial Z reports run 1, 2, 3, … in the order the report table returns
 * them. Each report is reported as expected, missing, reset, unset or not starting at 1. One
 * counter holds the next expected ID and moves to the found ID plus one after each nonzero ID, so
 * a gap is reported once and the check then resumes from the ID found.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class ReportNumberProgressionTest : AMDIDEAValidationTest
    {
        public ReportNumberProgressionTest(EVVAVEXDataModel pModel) : base("ReportID-ProgressionTest", "Checks the completeness of ReportIDs")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            ReportTable = pModel.ReportTable;
        }

        public ReportTable ReportTable { get; set; }

        public override void DoValidation()
        {
            if (ReportTable != null && ReportTable.Rows != null)
            {                
                InitMainProcess("Receipt-nunmber-progession-test", ReportTable.Rows.Count);

                long actual = 1;
                // Only reports of type Financial in mode Z are checked; other report rows take no
                // part in the sequence.
                var financialZReports = ReportTable.GetReportsByType(ReportType.Financial, ReportMode.Z, 1);

                if (financialZReports != null)
                {
                    bool first = true;

                    foreach (var report in financialZReports)
                    {
                        ReportMainProgress();
                        IncreaseValidatedElementCount();

                        if (report == null) continue;

                        var origin = new DataOriginInfo() { TableReference = new TableOriginInfo(ReportTable.TableMetadata.Name, report.PkID) };
                        var details = new ValidationDetails();

                        long receiptNumber = report.ReportID;

                        if (receiptNumber != 0)
                        {
                            // Repeated IDs are not treated separately here. In 1, 2, 2 the second
                            // 2 falls into the missing-number error below, expecting 3.
                            if (receiptNumber != actual)
                            {
                                details.AddExpectedAndCurrentValue(actual, receiptNumber);

                                if (first == true)
                                {
                                    AddValidationWarning("Report-number does not start with 1", details, origin);
                                }
                                else if (receiptNumber == 1)
                                {
                                    // Example: in 1, 2, 1 the second 1 gives this warning, and the
                                    // next ID expected is 2.
                                    AddValidationWarning("ReportID was resetted", details, origin);
                                }
                                else
                                {
                                    // Example: in 1, 2, 5 the 5 gives this error with 3 expected,
                                    // and the next ID expected is 6.
                                    AddValidationError("Expected report-number is missing", details, origin);
                                }
                            }
                            else
                            {
                                details.AddExpectedAndCurrentValue(actual, receiptNumber);
                                AddValidationInfo("report-number is as expected", details, origin);
                            }

                            actual = receiptNumber + 1;
                        }
                        else
                        {
                            // An unset ID is only a warning here, whereas the receipt check treats
                            // it as an error. It leaves the expected ID unchanged, and first is
                            // still cleared below.
                            details.AddExpectedAndCurrentValue(actual, 0);
                            AddValidationWarning("report-number is not set", details, origin);
                        }

                        first = false;
                    }
                }

                ReportProcessEnded();
            }
        }
    }
}
