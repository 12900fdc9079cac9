/*
 * Checks closing financial Z reports of interval 1 against the receipts assigned to them. The
 * expected turnover is the summed turnover of the taxable receipts whose BelongsToPkID equals the
 * report row's FkReceipt. A match is logged as info, a mismatch as error and a corrupt report row
 * as warning. Report receipts come from the receipt table through
 * IDEAValidationHelper.FilterReports, and each is joined to its report-table row by its own PkID.
 * Both tables are read from the model once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Helper;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class ReportTableRegressionTest : AMDIDEAValidationTest
    {
        /// <summary>
        /// A null model throws here; the two tables are copied from it once and kept.
        /// </summary>
        public ReportTableRegressionTest(EVVAVEXDataModel pModel) : base("Report-regression-test", "checks if the containing receipts leading to the report")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException(nameof(pModel));
            }
            this.ReceiptTable = pModel.ReceiptTable;
            this.ReportTable = pModel.ReportTable;
        }

        private ReceiptTable ReceiptTable { get; set; }
        private ReportTable ReportTable { get; set; }

        public override void DoValidation()
        {
            List<ReceiptRow> reports = IDEAValidationHelper.FilterReports(ReceiptTable);
            // Without reports the progress process is never started, so only this info entry is
            // written.
            if(reports == null || reports.Count < 1)
            {
                this.AddValidationInfo("No validation done, because no reports exists", new ValidationDetails(), new DataOriginInfo(), null);
                return;
            }

            base.InitMainProcess("Report-regression-test", reports.Count);
            
            
            foreach (ReceiptRow receiptRow in reports)
            {   
                // Progress advances for every entry, including nulls and reports that the filters
                // below skip, so it reaches the count given to InitMainProcess.
                this.ReportMainProgress(1);
                if(receiptRow == null)
                {
                    continue;
                }

                // Counted before the report-type filters, so non-Z and non-closing reports also
                // raise the validated count.
                IncreaseValidatedElementCount();

                ReportRow reportRowOfReportRowTable = this.ReportTable.GetRowByForeignKey(receiptRow.PkID);
                if(reportRowOfReportRowTable == null)
                {
                    continue;
                }


                //check only z - reports


                if(reportRowOfReportRowTable.ReportType != ReportType.Financial)
                {
                    continue;
                }

                if(reportRowOfReportRowTable.ReportMode != ReportMode.Z)
                {
                    continue;
                }

                if(reportRowOfReportRowTable.Interval != 1)
                {
                    continue;
                }

                if(!reportRowOfReportRowTable.IsClosingReport)
                {
                    continue;
                }

                // GetTurnover already leaves out non-taxable, copy and training receipts, so they
                // never count toward the expected value.
                decimal expectedTurnover = this.ReceiptTable.GetByBelongsToZ(reportRowOfReportRowTable.FkReceipt).GetTurnover();
                DataOriginInfo dataOriginInfo = new DataOriginInfo()
                {
                    TableReference = new TableOriginInfo(this.ReceiptTable.TableMetadata.Name, receiptRow.PkID )
                };
                ValidationDetails validationDetails = new ValidationDetails();


                // In this branch the computed turnover is recorded as the expected value and the
                // report's turnover as the current one; the two branches below record them the
                // other way round.
                if (reportRowOfReportRowTable.IsCorrupt)
                {
                    validationDetails.AddExpectedAndCurrentValue(expectedTurnover, reportRowOfReportRowTable.Turnover);
                    this.AddValidationWarning("the values of the report could not be read. Please check the expected values manually",
                        validationDetails,
                        dataOriginInfo,
                        receiptRow
                        );
                }
                else
                {

                    if (expectedTurnover != reportRowOfReportRowTable.Turnover)
                    {
                        string identifierOfInterval = CreateIntervalIdentifierFromReport(reportRowOfReportRowTable);
                        string message = $"Calculated turnover from receipts in the report-intervall does not match expected value. Interval: {identifierOfInterval}";
                        validationDetails.AddExpectedAndCurrentValue(reportRowOfReportRowTable.Turnover, expectedTurnover);
                        this.AddValidationError(message, validationDetails, dataOriginInfo, receiptRow);
                    }
                    else
                    {
                        validationDetails.AddExpectedAndCurrentValue(reportRowOfReportRowTable.Turnover, expectedTurnover);
                        this.AddValidationInfo("Calculated turnover matches with turnover in the report. Everything ok.",
                            validationDetails,
                            dataOriginInfo,
                            receiptRow);
                    }
                }
            }

            this.ReportProcessEnded();
        }

        /// <summary>
        /// Builds a label such as "Z 1 (#42, &lt;report date&gt;, Financial)"; the date is
        /// formatted by the current culture.
        /// </summary>
        private static string CreateIntervalIdentifierFromReport(ReportRow pReportRowOfReportRowTable)
        {
            int interval = pReportRowOfReportRowTable.Interval;
            ReportMode reportMode = pReportRowOfReportRowTable.ReportMode;
            long reportId = pReportRowOfReportRowTable.ReportID;
            DateTime reportDate = pReportRowOfReportRowTable.DateTime;
            ReportType reportType = pReportRowOfReportRowTable.ReportType;
            return $"{reportMode} {interval} (#{reportId}, {reportDate}, {reportType})";
        }
    }
}
