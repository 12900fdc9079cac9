/*
 * Checks closing financial Z reports by recomputing their turnover from the receipts assigned to
 * each one. Report receipts selected by IDEAValidationHelper.FilterReports are matched to report
 * rows through the receipt's PkID. For qualifying closing reports, the turnover of the receipts
 * belonging to that Z is compared exactly with the report's turnover. Corrupt reports only get a
 * warning asking for a manual check, and report rows that do not qualify produce no message.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    public class ReportTableRegressionTest : AMDIDEAValidationTest
    {
        public ReportTableRegressionTest(EVVAVEXDataModel pModel) : base("Report-regression-test", "checks if the containing receipts leading to the report")
        {
            if (pModel == null)
                throw new ArgumentNullException("pModel");

            // A null model was rejected above. Both tables are read from the model here.
            ReceiptTable = pModel.ReceiptTable;
            ReportTable = pModel.ReportTable;
        }

        ReceiptTable ReceiptTable { get; set; }
        ReportTable ReportTable { get; set; }

        public override void DoValidation()
        {
            // When no report receipts are found, a single info message is written and the method
            // returns before the progress process is initialised.
            List<ReceiptRow> relevantReports = IDEAValidationHelper.FilterReports(ReceiptTable);

            if (relevantReports == null || relevantReports.Count < 1)
            {
                AddValidationInfo("No validation done, because no reports exists", new ValidationDetails(), new DataOriginInfo(), null);
                return;
            }

            InitMainProcess("Report-regression-test", relevantReports.Count);

            foreach (ReceiptRow allReportsRow in relevantReports)
            {

                // Progress advances for every list entry, null or not, but only non-null entries
                // are counted as validated.
                ReportMainProgress(1);

                if (allReportsRow != null)
                {
                    IncreaseValidatedElementCount(1);
                    // The report row is looked up by the receipt's PkID. A receipt with no
                    // matching report row produces no message.
                    ReportRow reportRowOfReportRowTable = ReportTable.GetRowByForeignKey(allReportsRow.PkID);
                    if (reportRowOfReportRowTable != null)
                    {
                        // Only closing financial Z reports with interval 1 are checked. Other
                        // matched report rows are counted as validated but produce no message.
                        if (reportRowOfReportRowTable.ReportType == Common_Journal.JournalModels.Tables.Report.General.ReportType.Financial && reportRowOfReportRowTable.ReportMode == ReportMode.Z && reportRowOfReportRowTable.Interval == 1 && reportRowOfReportRowTable.IsClosingReport == true)
                        {
                            // The receipts in the interval are those assigned to the Z identified
                            // by the report row's FkReceipt. Their turnover sum is the calculated
                            // value.
                            JournalModels.Tables.Receipt.ReceiptRowList receiptsInInterval = ReceiptTable.GetByBelongsToZ(reportRowOfReportRowTable.FkReceipt);

                            decimal intervalTotalByReceipts = receiptsInInterval.GetTurnover();

                            DataOriginInfo orginInfo = new DataOriginInfo()
                            {
                                TableReference = new General.OriginInfo.TableOriginInfo(this.ReceiptTable.TableName, allReportsRow.PkID, 0)
                            };

                            ValidationDetails valDetails = new ValidationDetails();
                            if (reportRowOfReportRowTable.IsCorrupt == true)
                            {
                                // For corrupt reports the calculated total is passed as the
                                // expected value. In the branches below, the report's turnover is
                                // passed as expected instead.
                                valDetails.AddExpectedAndCurrentValue(intervalTotalByReceipts, reportRowOfReportRowTable.Turnover);
                                AddValidationWarning("the values of the report could not be read. Please check the expected values manually", valDetails, orginInfo, allReportsRow);
                            }
                            else
                            {
                                // Exact decimal comparison. Example: receipts of 100.00 and 50.50
                                // give 150.50, and a report turnover of 150.50 yields the info
                                // message, while 150.49 yields the error.
                                if (intervalTotalByReceipts != reportRowOfReportRowTable.Turnover)
                                {
                                    string interavlUnqiueIdentifier = CreateIntervalIdentifierFromReport(reportRowOfReportRowTable);
                                    string errorMessage = "Calculated turnover from receipts in the report-intervall does not match expected value. Interval: " + interavlUnqiueIdentifier;

                                    valDetails.AddExpectedAndCurrentValue(reportRowOfReportRowTable.Turnover, intervalTotalByReceipts);

                                    AddValidationError(errorMessage, valDetails, orginInfo, allReportsRow);
                                }
                                else
                                {
                                    valDetails.AddExpectedAndCurrentValue(reportRowOfReportRowTable.Turnover, intervalTotalByReceipts);
                                    AddValidationInfo("Calculated turnover matches with turnover in the report. Everything ok.", valDetails, orginInfo, allReportsRow);
                                }
                            }
                        }
                    }
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// Builds the text used in the mismatch message, such as "Z 1 (#42, &lt;date&gt;,
        /// Financial)". The enums print by name, and the date uses the DateTime default string
        /// conversion.
        /// </summary>
        private static string CreateIntervalIdentifierFromReport(ReportRow pReportRowOfReportRowTable)
        {
            int interval = pReportRowOfReportRowTable.Interval;
            ReportMode reportMod = pReportRowOfReportRowTable.ReportMode;
            long reportId = pReportRowOfReportRowTable.ReportID;
            DateTime dateTime = pReportRowOfReportRowTable.DateTime;
            ReportType reportType = pReportRowOfReportRowTable.ReportType;

            return reportMod + " " + interval + " (#" + reportId + ", " + dateTime + ", " + reportType + ")";
        }
    }
}
