/*
 * Checks that daily financial Z reports number upward without gaps, starting at 1. Reports come
 * from ReportTable.GetReportsByType and are checked in the order returned. A single counter holds
 * the next expected ReportID and moves forward one step past each numbered report. This means a
 * gap or reset is reported once, and checking then continues from the actual number.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.Validation.Tests
{
    /// <summary>
    /// ReportID-ProgressionTest.
    /// </summary>
    public class ReportNumberProgressionTest : AMDIDEAValidationTest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Common_Journal.JournalModels.Validation.Tests.ReportNumberProgressionTest"/> class.
        /// 
        /// Checks the completeness of ReportIDs
        /// </summary>
        public ReportNumberProgressionTest(EVVAVEXDataModel pModel)
            : base("ReportID-ProgressionTest", "Checks the completeness of ReportIDs")
        {
            // A null model throws. Only the report table is read from the model.
            if (pModel == null)
                throw new ArgumentNullException("pModel");
            this.ReportTable = pModel.ReportTable;
        }

        public ReportTable ReportTable { get; set; }


        public override void DoValidation()
        {
            if (ReportTable != null && ReportTable.Rows != null)
            {
                // The progress total is the size of the whole report table, but progress advances
                // only for each report in the filtered Z list below.
                InitMainProcess("Receipt-nunmber-progession-test", ReportTable.Rows.Count);

                // Next expected ReportID. Numbering is expected to begin at 1.
                long lastRecordedReportID = 1;

                var zReportList = ReportTable.GetReportsByType(ReportType.Financial, ReportMode.Z, 1);
                if (zReportList != null)
                {
                    // firstLoop becomes false after the first non-null report, even one whose
                    // ReportID is 0. A later mismatch is then never treated as a bad start.
                    bool firstLoop = true;

                    foreach (var report in zReportList)
                    {
                        ReportMainProgress(1);
                        IncreaseValidatedElementCount(1);

                        if (report != null)
                        {
                            DataOriginInfo dataOrgInfo = new DataOriginInfo()
                            {
                                TableReference = new General.OriginInfo.TableOriginInfo(
                                    this.ReportTable.TableName,
                                    report.PkID, 0)
                            };

                            ValidationDetails valDetails = new ValidationDetails();

                            long currentReportID = report.ReportID;
                            if (currentReportID != 0)
                            {
                                // Example with expected number 5: a ReportID of 7 is an error
                                // (missing number), 1 is a reset warning, and on the first report
                                // any value other than 1 is a warning.
                                if (currentReportID != lastRecordedReportID)
                                {
                                    valDetails.AddExpectedAndCurrentValue(lastRecordedReportID, currentReportID);
                                    if (firstLoop == true)
                                    {
                                        AddValidationWarning("Report-number does not start with 1", valDetails, dataOrgInfo);
                                    }
                                    else
                                    {
                                        // Easy workaround: If the current id is 1 then the counter was reset
                                        if (currentReportID == 1)
                                        {
                                            AddValidationWarning("ReportID was resetted", valDetails, dataOrgInfo);
                                        }
                                            // It's an error because the counter has to increase continously
                                        else
                                        {
                                            AddValidationError("Expected report-number is missing", valDetails, dataOrgInfo);
                                        }
                                    }
                                }
                                else
                                {
                                    valDetails.AddExpectedAndCurrentValue(lastRecordedReportID, currentReportID);
                                    AddValidationInfo("report-number is as expected", valDetails, dataOrgInfo);
                                }

                                // The next expected number always follows the actual ID. So for
                                // the sequence 3, 4, 7, 8 only 7 is flagged, and 8 counts as
                                // expected.
                                lastRecordedReportID = currentReportID + 1;
                            }
                            else
                            {
                                // An ID of 0 gets a warning and leaves the expected number
                                // unchanged, so the next report is compared against the same
                                // value.
                                valDetails.AddExpectedAndCurrentValue(lastRecordedReportID, 0.0m);

                                AddValidationWarning("report-number is not set", valDetails, dataOrgInfo);
                            }

                            firstLoop = false;
                        }
                    }

                }

                ReportProcessEnded();
            }
        }
    }
}
