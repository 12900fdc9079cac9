/*
 * For each non-training Z report with interval 1, recalculates the per-tax-rate gross amounts from
 * the receipts the report contains. These are compared with the report's single-taxrate gross
 * measures. A mismatch becomes a warning if it equals the sum of the report's charge/discount
 * measures, or if a second aggregation matches the measure; otherwise it is an error. A measure
 * that matches is recorded as info.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// validation-test for tax-measures (recalculates tax-measures in the financial reports within the last report-interval (reset tax measure))
    /// </summary>
    public class ReportRegressionTaxValues: AStandardJournalValidationTest
    {
        public ReportRegressionTaxValues(StandardJournal pStandardJournal):base(pStandardJournal,"Report-tax-measures", "tries to recalculate all tax-measures in the financial receipt by the receipts in the report-interval")
        {
           
        }

        public override void DoValidation()
        {
            // The step count covers all financial reports, but progress is reported only for the
            // qualifying ones.
            List<FinancialReport> reports = Model.Receipts.GetFinancialReports();

            if (reports != null)
            {
                InitMainProcess(AppliedTestName, reports.Count);
                
                foreach (FinancialReport report in reports)
                    {
                        if (report != null && report.Header != null && report.ReportMode == ReportMode.Z && report.ReportInterval == 1 && !report.Header.IsTrainingReceipt)
                        {
                            FinancialReport current = report;
                            ReceiptList containingReceipts = null;

                            // Left null when the report lists no containing receipts.
                            // CheckTaxMeasures then returns without any finding.
                            if (report.ContainingReceipts != null)
                            {
                                containingReceipts = report.ContainingReceipts;
                            }

                            CheckTaxMeasures(current, containingReceipts);
                            
                            ReportMainProgress(1);
                        }    
                    }

                ReportProcessEnded();
            }
        }

        private void CheckTaxMeasures(FinancialReport pReport, ReceiptList pReceipts)
        {
            // Nothing is recorded for a report without containing receipts or with an empty list.
            if (pReport == null || pReceipts == null || pReceipts.Count == 0)
            {
                return;
            }

            MeasureList grossMeasures = pReport.Measures.GetMeasuresByType(typeof(SingleTaxrateGrossAmountMeasure));
            // The two aggregations differ only in their second argument. The first one drives the
            // main comparison, and the second is the fallback tried on a mismatch.
            TaxrateList aggregatedTaxes = pReceipts.GetAggregatedTaxesByReceipts(true, true);
            TaxrateList aggregatedTaxesReduced = pReceipts.GetAggregatedTaxesByReceipts(true, false);

            if (grossMeasures != null)
            {
                foreach (AMeasure measure in grossMeasures)
                {
                    SingleTaxrateGrossAmountMeasure grossMeasure = measure as SingleTaxrateGrossAmountMeasure;
                    int taxID = 0;
                    // Both stay 0 when the measure is not a SingleTaxrateGrossAmountMeasure.
                    decimal measureValue = 0;

                    if (grossMeasure != null)
                    {
                        measureValue = grossMeasure.Value;
                        taxID = grossMeasure.TaxID;
                    }

                    // Stays 0 when no aggregated rate has the measure's tax id, so any non-zero
                    // measure then mismatches.
                    decimal calcValue = 0;

                    if (aggregatedTaxes != null)
                    {
                        RegistrationReceiptTaxRate rate = aggregatedTaxes.GetRateByID(grossMeasure.TaxID);

                        if (rate != null)
                        {
                            calcValue = rate.GrossAmount;
                        }
                    }

                    // The reference points to the report's position in the whole receipt list, not
                    // in the list of financial reports.
                    int reportIndex = Model.Receipts.IndexOf(pReport);
                    DataOriginInfo reference = CreateDataOriginInfo(reportIndex, pReport.Header.DateTime, pReport.Header.ReceiptNumber);
                    ValidationDetails details = new ValidationDetails();
                    // Expected is the recalculated gross and current is the value stored in the
                    // report.
                    details.AddExpectedAndCurrentValue(calcValue, measureValue);

                    if (details.HasValueMissmatch())
                    {
                        // The details are appended to the message in their string form.
                        string error = "gross-measure of a single taxRate (taxID " + taxID + ") cannot be recalculated from containing receipts: \n" + details;

                        MeasureList chargeDiscountMeasures = pReport.Measures.GetMeasuresByType(typeof(ChargeDiscountMeasure));

                        if (chargeDiscountMeasures != null && chargeDiscountMeasures.Count > 0)
                        {
                            decimal chargeDiscountSum = chargeDiscountMeasures.SumUpAllMeasures();
                            ValueMissmatch missmatch = details.Missmatch as ValueMissmatch;

                            // When the difference exactly equals the summed charge/discount
                            // measures, the finding is downgraded to a warning. continue then
                            // skips the second aggregation for this measure.
                            if (missmatch != null && missmatch.Difference == chargeDiscountSum)
                            {
                                error += ". maybe the charge / discounts have no effect on taxes (warn)";
                                AddValidationWarning(error, details, reference);
                                continue;
                            }
                        }

                        ValidationDetails detailsReduced = new ValidationDetails();
                        // If the second aggregation has no rate for this id, calcValue keeps the
                        // value from the first aggregation. The same mismatch then repeats and
                        // leads to the error.
                        RegistrationReceiptTaxRate reducedRate = aggregatedTaxesReduced.GetRateByID(grossMeasure.TaxID);

                        if (reducedRate != null)
                        {
                            calcValue = reducedRate.GrossAmount;
                        }

                        detailsReduced.AddExpectedAndCurrentValue(calcValue, measureValue);

                        if (!detailsReduced.HasValueMissmatch())
                        {
                            error += ". some table-turnover of last report-intervals are not calclulated correct (warn)";
                            // Both the warning and the error attach the first comparison's
                            // details, not detailsReduced.
                            AddValidationWarning(error, details, reference);
                        }
                        else
                        {
                            AddValidationError(error, details, reference, pReport);
                        }
                    }
                    else
                    {
                        // Info is given when the recalculated gross equals the measure exactly, as
                        // judged by HasValueMissmatch.
                        string info = "gross-measure of a single taxRate (taxID " + taxID + ")  can be recalculated from containing receipts.";
                        AddValidationInfo(info, details, reference);
                    }
                }
            }
        }
    }
}
