/*
 * For each non-training Z financial report with ReportInterval 1, recomputes the gross amount per
 * tax rate from the receipts the report contains. These amounts are compared with the report's
 * single-tax-rate gross measures. DoValidation selects the reports and hands each one, with its
 * ContainingReceipts, to CheckTaxMeasures. CheckTaxMeasures aggregates the receipts twice with
 * different arguments to GetAggregatedTaxesByReceipts. A mismatch against the first aggregation
 * becomes a warning when the report's charge/discount measures exactly explain the difference or
 * when the second aggregation matches; otherwise it is an error on the report.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class ReportRegressionTaxValues : AStandardJournalValidationTest
    {
        public ReportRegressionTaxValues(StandardJournal pStandardJournal)
            : base(
                pStandardJournal,
                "Report-tax-measures",
                "tries to recalculate all tax-measures in the financial receipt by the receipts in the report-interval")
        {
        }

        public override void DoValidation()
        {
            // Reports come from GetFinancialReports rather than from a scan of all receipts, and
            // progress counts only the reports that pass the filter below.
            var lReports = Model.Receipts.GetFinancialReports();
            if (lReports != null)
            {
                InitMainProcess(AppliedTestName, lReports.Count);
                foreach (FinancialReport report in lReports)
                {
                    if (report != null &&
                        report.Header != null &&
                        report.ReportMode == ReportMode.Z &&
                        report.ReportInterval == 1 &&
                        !report.Header.IsTrainingReceipt)
                    {
                        var currentReport = report;
                        // Stays null when the report has no containing receipts, which makes
                        // CheckTaxMeasures return without findings.
                        ReceiptList list = null;

                        if (report.ContainingReceipts != null)
                        {
                            list = report.ContainingReceipts;
                        }

                        CheckTaxMeasures(currentReport, list);
                        ReportMainProgress(1);
                    }
                }
                ReportProcessEnded();
            }
        }

        private void CheckTaxMeasures(FinancialReport pReport, ReceiptList pReceipts)
        {
            // Reports without containing receipts, or with an empty list, produce no entries at
            // all.
            if (pReport == null || pReceipts == null || pReceipts.Count == 0)
            {
                return;
            }

            var lTaxMeasures = pReport.Measures.GetMeasuresByType(typeof(SingleTaxrateGrossAmountMeasure));
            // Both aggregations are computed once per report and reused for every tax measure;
            // they differ only in the second argument.
            var lAggregatedTaxValuesInReceiptInterval = pReceipts.GetAggregatedTaxesByReceipts(true, true);
            var lAggregatedTaxValuesInReceiptInterval2 = pReceipts.GetAggregatedTaxesByReceipts(true, false);
            
			if (lTaxMeasures != null)
            {
                foreach (AMeasure measure in lTaxMeasures)
                {
                    var lTaxMeasure = measure as SingleTaxrateGrossAmountMeasure;
                    int lID = 0;
                    decimal lValueInReport = new decimal(0);

                    if (lTaxMeasure != null)
                    {
                        lValueInReport = lTaxMeasure.Value;
                        lID = lTaxMeasure.TaxID;
                    }

                    decimal lValueInReceipts = new decimal(0);
                    // If no aggregated rate exists for the measure's TaxID, the receipts value
                    // stays 0, so a report value of 50 is compared as expected 0, current 50.
                    if (lAggregatedTaxValuesInReceiptInterval != null)
                    {
                        RegistrationReceiptTaxRate lAggregatedTaxesInReceipts =
                            lAggregatedTaxValuesInReceiptInterval.GetRateByID(lTaxMeasure.TaxID);

                        if (lAggregatedTaxesInReceipts != null)
                        {
                            lValueInReceipts = lAggregatedTaxesInReceipts.GrossAmount;
                        }
                    }

                    // Every finding for this measure carries an origin built from the report's
                    // index and header.
                    int lIndex = Model.Receipts.IndexOf(pReport);
                    var lOriginInfo = CreateDataOriginInfo(lIndex, pReport.Header.EndDateTime, pReport.Header.ReceiptNumber);
                    var lDetails = new ValidationDetails();
                    lDetails.AddExpectedAndCurrentValue(lValueInReceipts, lValueInReport);

                    if (lDetails.HasValueMissmatch())
                    {
                        var lMessage = "gross-measure of a single taxRate (taxID " + lID +
                                       ") cannot be recalculated from containing receipts: \n" + lDetails;
						

						//additional tests because of a frequent issue
						MeasureList lChargeDiscountMeasures = pReport.Measures.GetMeasuresByType(typeof(ChargeDiscountMeasure));
						// Example: receipts 100 and report 95, with charge/discount measures whose
						// sum equals the Difference recorded in the details. This gives a warning
						// instead of an error, and the second aggregation is not consulted.
						if (lChargeDiscountMeasures != null && lChargeDiscountMeasures.Count > 0)
						{
							decimal lValue = lChargeDiscountMeasures.SumUpAllMeasures();
						
							//if charge value is equal to differenz then test withou them has no value
							if (lDetails.ValueMissmatch.Difference == lValue)
							{
								lMessage += ". maybe the charge / discounts have no effect on taxes (warn)";
								AddValidationWarning(lMessage, lDetails, lOriginInfo);
								continue;
							}							
						}

						//aggregated values without added charge /discounts (DO NOT USE)
						var lDetailsWithoutChargeDiscounts = new ValidationDetails();
						// If the TaxID is missing from the second aggregation, the value from the
						// first aggregation is kept for this comparison.
						RegistrationReceiptTaxRate lAggregatedTaxesInReceipts = lAggregatedTaxValuesInReceiptInterval2.GetRateByID(lTaxMeasure.TaxID);
						if (lAggregatedTaxesInReceipts != null)
						{
						    lValueInReceipts = lAggregatedTaxesInReceipts.GrossAmount;
						}

						lDetailsWithoutChargeDiscounts.AddExpectedAndCurrentValue(lValueInReceipts, lValueInReport);
						// A match here only gives a warning, and the entry still carries the
						// details of the first comparison, not of this one.
						if (!lDetailsWithoutChargeDiscounts.HasValueMissmatch())
						{
							lMessage += ". some table-turnover of last report-intervals are not calclulated correct (warn)";
							AddValidationWarning(lMessage, lDetails, lOriginInfo);
						}
						else
						{
							AddValidationError(lMessage, lDetails, lOriginInfo, pReport);
						}						
                    }
                    else
                    {
                        var lMessage = "gross-measure of a single taxRate (taxID " + lID +
                                       ")  can be recalculated from containing receipts.";
                        AddValidationInfo(lMessage, lDetails, lOriginInfo);
                    }
                }
            }
        }
    }
}
