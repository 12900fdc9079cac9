/*
 * Checks each financial report's drawer-state measures against the payments in its receipts.
 * DoValidation groups the model's receipts by report, runs CheckDrawerStateMeasure and
 * CheckForeignCurrencies on each report, and advances progress by one per report. The drawer check
 * aggregates the report's containing receipts by cashflow type and compares each total with the
 * matching in-drawer measure. The currency check sums foreign-currency measures and receipt
 * payments per currency name and compares the two sums. Mismatches become errors, matches become
 * info entries, and a cashflow type without a measure becomes a warning.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class ReportRegressionDrawerState : AStandardJournalValidationTest
    {
        public ReportRegressionDrawerState(StandardJournal pStandardJournal) : base(pStandardJournal, "Report-DrawerState-measures", "tries to recalculate the drawer-state measures of financial reports")
        {

        }

        public override void DoValidation()
        {
            // A null grouping returns before InitMainProcess, so no progress is started or ended.
            Dictionary<FinancialReport, ReceiptList> reportSortedIntoList = Model.Receipts.GroupByFinancialReport(1, true, false);
            if (reportSortedIntoList == null)
            {
                return;
            }
            InitMainProcess(AppliedTestName, reportSortedIntoList.Count);
            foreach (KeyValuePair<FinancialReport, ReceiptList> pair in reportSortedIntoList)
            {
                FinancialReport report = pair.Key;
                ReceiptList receiptList = pair.Value;
                CheckDrawerStateMeasure(report, receiptList);
                CheckForeignCurrencies(report, receiptList);
                ReportMainProgress(1);
            }
            ReportProcessEnded();
        }

        private void CheckForeignCurrencies(FinancialReport report, ReceiptList receipts)
        {
            // Collects the report's ForeignCurrencyInDrawerMeasure entries; the typed pattern
            // match below skips anything else the list may hold.
            MeasureList foreignCurrencyMeasures =
                report.Measures.GetMeasuresByType(typeof(ForeignCurrencyInDrawerMeasure));
            
            Dictionary<string,decimal> amountsForeignCurrencyByName = new Dictionary<string, decimal>();
            // This origin info is attached to every entry this method adds. It points at the
            // report's index in the full receipt list, with the report's date and receipt number.
            DataOriginInfo dataOriginInfo = CreateDataOriginInfo(Model.Receipts.IndexOf(report), report.Header.DateTime, report.Header.ReceiptNumber);
            
            if (foreignCurrencyMeasures != null && foreignCurrencyMeasures.Count > 0)
            {
                foreach (AMeasure measure in foreignCurrencyMeasures)
                {
                    if (measure is ForeignCurrencyInDrawerMeasure foreigncurrencyMeasureTyped)
                    {
                        // The payment-type name and the currency name are checked separately, so a
                        // measure missing both gets two errors with the same message.
                        if (string.IsNullOrEmpty(foreigncurrencyMeasureTyped.IndividualPaymentTypeName))
                        {
                            AddValidationError("Foreign Currency has no name", new ValidationDetails(), dataOriginInfo);
                        }

                        if (!string.IsNullOrEmpty(foreigncurrencyMeasureTyped.ForeignCurrency.Name))
                        {

                            // Measures sharing a currency name on one report are summed under
                            // that name.
                            if (!amountsForeignCurrencyByName.ContainsKey(foreigncurrencyMeasureTyped.ForeignCurrency.Name))
                            {
                                amountsForeignCurrencyByName.Add(foreigncurrencyMeasureTyped.ForeignCurrency.Name, foreigncurrencyMeasureTyped.AmountInForeignCurrency);
                            }
                            else
                            {
                                // For example, two USD measures of 20 and 30 on one report sum to
                                // 50 here.
                                amountsForeignCurrencyByName[foreigncurrencyMeasureTyped.ForeignCurrency.Name] += foreigncurrencyMeasureTyped.AmountInForeignCurrency;
                            }
                        }
                        else
                        {
                            AddValidationError("Foreign Currency has no name", new ValidationDetails(), dataOriginInfo);
                        }
                    }
                }


            }
            // Payments are summed per currency name across all receipts of the report.
            Dictionary<string, decimal> receiptsForeigncurrencies = new Dictionary<string, decimal>();

            if (receipts != null && receipts.Count > 0)
            {
                foreach (AReceipt receipt in receipts)
                {
                    // Only PayableReceipts with a ReceiptPayment contribute. Each
                    // ForeignCurrencyPaymentElement adds its foreign-currency value under its
                    // currency name: USD payments of 15 and 35 give 50, which matches the 50 from
                    // the measures.
                    if (receipt is PayableReceipt payableReceipt)
                    {
                        if (payableReceipt.ReceiptPayment != null)
                        {
                            foreach (PaymentElement paymentElement in payableReceipt.ReceiptPayment.GetForeignCurrencyPayments())
                            {
                                if (paymentElement is ForeignCurrencyPaymentElement foreignCurrencyPayment)
                                {
                                    string foreignCurrencyName = foreignCurrencyPayment.Currency.Name;
                                    decimal value = foreignCurrencyPayment.ValueForeignCurrency;
                                    if (!receiptsForeigncurrencies.ContainsKey(foreignCurrencyName))
                                    {
                                        receiptsForeigncurrencies.Add(foreignCurrencyName, value);
                                    }
                                    else
                                    {
                                        receiptsForeigncurrencies[foreignCurrencyName] += value;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            // A currency absent from the receipts compares the report amount against zero as
            // actual.
            foreach (KeyValuePair<string, decimal> keyValuePair in amountsForeignCurrencyByName)
            {
                // Only names taken from the measures are compared, so a currency paid on receipts
                // but absent from the measures produces no entry.
                ValidationDetails validationDetails = new ValidationDetails();
                if (receiptsForeigncurrencies.ContainsKey(keyValuePair.Key))
                {
                    decimal receiptvalues = receiptsForeigncurrencies[keyValuePair.Key];
                    // When the currency is found, the receipts' amount is the actual value.
                    validationDetails.AddExpectedAndCurrentValue(keyValuePair.Value, receiptvalues);

                }
                else
                {
                    validationDetails.AddExpectedAndCurrentValue(keyValuePair.Value, 0);
                }
                if (validationDetails.HasValueMissmatch())
                {
                    AddValidationError("foreign currency missmatch from reportDefinition and single transactions: " + keyValuePair.Key, validationDetails, dataOriginInfo);
                }
                else
                {
                    AddValidationInfo("foreigncurrency amount matched: " + keyValuePair.Key, validationDetails, dataOriginInfo);
                }
            }
        }

        /// <summary>
        /// Totals come from the report's own ContainingReceipts, aggregated by cashflow type;
        /// pReceipts takes part only in the null guard.
        /// </summary>
        private void CheckDrawerStateMeasure(FinancialReport pReport, ReceiptList pReceipts)
        {
            if (pReport == null || pReceipts == null)
            {
                return;
            }
            Receipt.Registration.General.Payment.ReceiptPayment aggregatedPayment = pReport.ContainingReceipts.GetAggregatedPaymentByCashflowType(true);
            FinancialReport report = pReport;
            DataOriginInfo dataOriginInfo = CreateDataOriginInfo(Model.Receipts.IndexOf(report), report.Header.DateTime, report.Header.ReceiptNumber);
            // With no aggregated payment elements there is nothing to compare, and no entry is
            // added.
            if (aggregatedPayment?.Elements == null)
                return;
            
            foreach (PaymentElement paymentElement in aggregatedPayment.Elements)
            {
                if (paymentElement == null)
                {
                    continue;
                }

                CashFlowType cashflowType = paymentElement.CashflowType;
                decimal valueFromPaymentElement = paymentElement.Amount;


                decimal measureValue = 0;
                AMeasure measure = null;
                // Cash and credit use dedicated measure types; check, coupon and electronic cash
                // are looked up by cashflow type; foreign currency is left to
                // CheckForeignCurrencies.
                if (cashflowType == CashFlowType.Cash)
                {
                    measure = report.Measures.GetMeasureByType(typeof(CashInDrawerMeasure));
                    if (measure != null)
                    {
                        measureValue = measure.Value;
                    }
                }
                else if (cashflowType == CashFlowType.Credit)
                {
                    measure = report.Measures.GetMeasureByType(typeof(GenericDrawerStateMeasure));
                    if (measure != null)
                    {
                        measureValue = measure.Value;
                    }

                }
                else if (cashflowType == CashFlowType.Check)
                {
                    //check in drawer measure

                    measure = report.Measures.GetInDrawerMeasureByCashflowType(cashflowType);
                    if (measure != null)
                    {
                        measureValue = measure.Value;
                    }
                }
                else if (cashflowType == CashFlowType.Coupon)
                {
                    measure = report.Measures.GetInDrawerMeasureByCashflowType(cashflowType);

                    if (measure != null)
                    {
                        measureValue = measure.Value;
                    }

                }
                else if (cashflowType == CashFlowType.ElectronicCash)
                {
                    measure = report.Measures.GetInDrawerMeasureByCashflowType(cashflowType);
                    if (measure != null)
                    {
                        measureValue = measure.Value;
                    }
                }
                else if (cashflowType == CashFlowType.ForeignCurrency)
                {
                    continue;
                }

                ValidationDetails valdet = new ValidationDetails();

                // Any cashflow type not handled above also arrives here with a null measure and is
                // reported as a warning, not an error.
                if (measure == null && cashflowType != CashFlowType.ForeignCurrency)
                {
                    AddValidationWarning("drawer-state-measure not found: " + cashflowType, valdet, dataOriginInfo);

                }
                else
                {
                    // The measure is the expected value and the payment total the current one. A
                    // cash measure of 250.00 against cash payments of 245.50 is a mismatch, and
                    // that error also carries the report.
                    valdet.AddExpectedAndCurrentValue(measureValue, valueFromPaymentElement);
                    if (valdet.HasValueMissmatch())
                    {
                        AddValidationError("missmatch drawer-state-measure: " + cashflowType, valdet, dataOriginInfo, pReport);
                    }
                    else
                    {
                        AddValidationInfo("drawer-state matched: " + cashflowType, valdet, dataOriginInfo);
                    }
                }
            }
        }
    }
}
