/*
 * Checks each financial report's drawer-state measures against the payments of the receipts
 * grouped under that report. Receipts are grouped by report, and each report gets two independent
 * checks. One compares drawer measures per cashflow type with the report's aggregated payments.
 * The other compares foreign-currency measures with the foreign-currency payment elements of the
 * grouped receipts. Progress runs from InitMainProcess through one ReportMainProgress per report
 * to ReportProcessEnded. Results are recorded as errors, warnings or infos, each tagged with the
 * report's position, end time and receipt number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class ReportRegressionDrawerState : AStandardJournalValidationTest
    {
        public ReportRegressionDrawerState(StandardJournal pStandardJournal)
            : base(pStandardJournal, "Report-DrawerState-measures", "tries to recalculate the drawer-state measures of financial reports") { }

        /// <summary>
        /// Does nothing at all, not even starting progress, when grouping returns null.
        /// </summary>
        public override void DoValidation()
        {
            // Each key is a financial report and each value is the list of receipts grouped under
            // it.
            var lGrouped = Model.Receipts.GroupByFinancialReport(1, true, false);

            if (lGrouped != null)
            {
                // The progress total is the number of report groups, matching the single +1
                // reported per report below.
                InitMainProcess(AppliedTestName, lGrouped.Count);

                FinancialReport lReport;
                ReceiptList lReceipts;
                foreach (var lKeyValuePair in lGrouped)
                {
                    lReport = lKeyValuePair.Key;
                    lReceipts = lKeyValuePair.Value;


                    // The two checks share no state, so their order only decides the order of the
                    // recorded results.
                    CheckDrawerStateMeasure(lReport, lReceipts);
                    CheckForeignCurrencies(lReport, lReceipts);

                    ReportMainProgress(+1);
                }

                ReportProcessEnded();
            }
        }

        /// <summary>
        /// Builds two per-currency totals keyed by currency name, one from the report's measures
        /// and one from the receipts' payments. Then, for each currency on the report, it records
        /// an error on mismatch or an info on match. A currency that appears only in receipt
        /// payments produces no result, because the comparison walks the report side alone.
        /// </summary>
        private void CheckForeignCurrencies(FinancialReport pReport, ReceiptList pReceipts)
        {
            var lMeasureList = pReport.Measures.GetMeasuresByType(typeof(ForeignCurrencyInDrawerMeasure));

            var lExpectedCurrencies = new Dictionary<string, decimal>();


            // The origin index is the report's own position in Model.Receipts, so every result
            // points at the report rather than at a single receipt.
            var lDataOriginInfo = CreateDataOriginInfo(Model.Receipts.IndexOf(pReport), pReport.Header.EndDateTime, pReport.Header.ReceiptNumber);
            
            if (lMeasureList != null && lMeasureList.Count > 0)
            {
                foreach (var lMeasure in lMeasureList)
                {
                    var lCurrency = lMeasure as ForeignCurrencyInDrawerMeasure;

                    if (lCurrency != null)
                    {
                        // A missing name is reported, but the measure is still summed, keyed by
                        // its ForeignCurrency name.
                        if (string.IsNullOrEmpty(lCurrency.IndividualPaymentTypeName))
                        {
                            AddValidationError("Foreign Currency has no name", new ValidationDetails(), lDataOriginInfo);
                        }

                        // Measures sharing a currency name on one report are summed under that name.
                        decimal lExisting;
                        lExpectedCurrencies.TryGetValue(lCurrency.ForeignCurrency.Name, out lExisting);
                        lExpectedCurrencies[lCurrency.ForeignCurrency.Name] = lExisting + lCurrency.AmountInForeignCurrency;
                    }
                }
            }

            {
                // The receipt-side total counts only payable receipts that have a payment, and
                // only payment elements that are ForeignCurrencyPaymentElement instances. Amounts
                // are in the foreign currency, so they compare directly with
                // AmountInForeignCurrency.
                var lExcpectedCurrenciesFromReceipts = new Dictionary<string, decimal>();

                if (pReceipts != null && pReceipts.Count > 0)
                {
                    foreach (var lAristReceipt in pReceipts)
                    {
                        if (lAristReceipt is PayableReceipt)
                        {
                            var lPayableReceipt = lAristReceipt as PayableReceipt;

                            if (lPayableReceipt.ReceiptPayment != null)
                            {
                                var lForeignPayments = lPayableReceipt.ReceiptPayment.GetForeignCurrencyPayments();
                                // For example, two receipts paying 20 and 25 in a currency named
                                // USD give a USD total of 45.
                                foreach (var lPaymentElement in lForeignPayments)
                                {
                                    var lForeign = lPaymentElement as ForeignCurrencyPaymentElement;

                                    if (lForeign != null)
                                    {
                                        var lCurrency = lForeign.Currency.Name;
                                        var lAmount = lForeign.ValueForeignCurrency;

                                        if (lExcpectedCurrenciesFromReceipts.ContainsKey(lCurrency))
                                        {
                                            lExcpectedCurrenciesFromReceipts[lCurrency] += lAmount;
                                        }
                                        else
                                        {
                                            lExcpectedCurrenciesFromReceipts.Add(lCurrency, lAmount);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (var lReportCurrencyKeyValuePair in lExpectedCurrencies)
                {
                    var lValidationDetails = new ValidationDetails();

                    // Example: report measures of 20 and 30 USD sum to 50, and receipts total 45,
                    // so the pair (50, 45) mismatches and an error naming USD is recorded.
                    if (lExcpectedCurrenciesFromReceipts.ContainsKey(lReportCurrencyKeyValuePair.Key))
                    {
                        var lTotalValue = lExcpectedCurrenciesFromReceipts[lReportCurrencyKeyValuePair.Key];

                        // Adds the real receipt total as the expected/current pair.
                        lValidationDetails.AddExpectedAndCurrentValue(lReportCurrencyKeyValuePair.Value, lTotalValue);
                    }
                    else
                    {
                        // Uses the receipts' value as 0, so a currency absent from the receipts
                        // shows up as a mismatch unless the report amount is also 0.
                        lValidationDetails.AddExpectedAndCurrentValue(lReportCurrencyKeyValuePair.Value, 0);
                    }


                    if (lValidationDetails.HasValueMissmatch())
                    {
                        AddValidationError("foreign currency missmatch from reportDefinition and single transactions: " + lReportCurrencyKeyValuePair.Key, lValidationDetails, lDataOriginInfo);
                    }
                    else
                    {
                        AddValidationInfo("foreigncurrency amount matched: " + lReportCurrencyKeyValuePair.Key, lValidationDetails, lDataOriginInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Compares each element of the aggregated payment from the report's ContainingReceipts
        /// with the drawer measure for that element's cashflow type. The report measure is the
        /// expected value and the receipt amount is the current value. A null report or receipt
        /// list skips the check.
        /// </summary>
        private void CheckDrawerStateMeasure(FinancialReport pReport, ReceiptList pReceipts)
        {
            if (pReport != null && pReceipts != null)
            {
                var lPayment = pReport.ContainingReceipts.GetAggregatedPaymentByReceipts(true);

                var lFullReceipt = pReport;
                var lDataOriginInfo = CreateDataOriginInfo(Model.Receipts.IndexOf(lFullReceipt), lFullReceipt.Header.EndDateTime, lFullReceipt.Header.ReceiptNumber);

                if (lPayment != null && lPayment.Elements != null)
                {
                    foreach (var lPaymentElement in lPayment.Elements)
                    {
                        if (lPaymentElement != null)
                        {
                            var lCashflowType = lPaymentElement.CashflowType;
                            var lAmountFromReceipt = lPaymentElement.Amount;

                            var lAmountFromReport = 0.0m;

                            AMeasure lAMeasure = null;
                            // Each cashflow type uses its own lookup: Cash and Credit look up a
                            // fixed measure type, and Check, Coupon and ElectronicCash look up by
                            // cashflow type. Any other type leaves the measure null and ends in
                            // the not-found warning.
                            switch (lCashflowType)
                            {
                                case CashFlowType.Cash:
                                    lAMeasure = lFullReceipt.Measures.GetMeasureByType(typeof(CashInDrawerMeasure));

                                    if (lAMeasure != null)
                                    {
                                        lAmountFromReport = lAMeasure.Value;
                                    }

                                    break;

                                case CashFlowType.Credit:
                                    // Credit amounts are compared with GenericDrawerStateMeasure,
                                    // not with a lookup by cashflow type.
                                    lAMeasure = lFullReceipt.Measures.GetMeasureByType(typeof(GenericDrawerStateMeasure));

                                    if (lAMeasure != null)
                                    {
                                        lAmountFromReport = lAMeasure.Value;
                                    }


                                    break;

                                case CashFlowType.Check:
                                    lAMeasure = lFullReceipt.Measures.GetInDrawerMeasureByCashflowType(lCashflowType);

                                    if (lAMeasure != null)
                                    {
                                        lAmountFromReport = lAMeasure.Value;
                                    }

                                    break;

                                case CashFlowType.Coupon:
                                    lAMeasure = lFullReceipt.Measures.GetInDrawerMeasureByCashflowType(lCashflowType);

                                    if (lAMeasure != null)
                                    {
                                        lAmountFromReport = lAMeasure.Value;
                                    }

                                    break;

                                case CashFlowType.ElectronicCash:
                                    lAMeasure = lFullReceipt.Measures.GetInDrawerMeasureByCashflowType(lCashflowType);

                                    if (lAMeasure != null)
                                    {
                                        lAmountFromReport = lAMeasure.Value;
                                    }

                                    break;

                                case CashFlowType.ForeignCurrency:
                                    // Foreign-currency elements are skipped here, because
                                    // CheckForeignCurrencies handles them per currency.
                                    continue;
                            }

                            var lDetails = new ValidationDetails();

                            // A missing measure yields only a warning with empty details, so
                            // lAmountFromReport's default of 0 is never compared.
                            if (lAMeasure == null && lCashflowType != CashFlowType.ForeignCurrency)
                            {
                                AddValidationWarning("drawer-state-measure not found: " + lCashflowType, lDetails, lDataOriginInfo);
                            }
                            else
                            {
                                // Example: a Cash element of 150.00 against a CashInDrawerMeasure
                                // of 140.00 gives the pair (140.00, 150.00), which mismatches.
                                lDetails.AddExpectedAndCurrentValue(lAmountFromReport, lAmountFromReceipt);

                                if (lDetails.HasValueMissmatch())
                                {
                                    // Unlike the other results, a mismatch error also passes the
                                    // report itself along.
                                    AddValidationError("missmatch drawer-state-measure: " + lCashflowType, lDetails, lDataOriginInfo, pReport);
                                }
                                else
                                {
                                    AddValidationInfo("drawer-state matched: " + lCashflowType, lDetails, lDataOriginInfo);
                                }

                            }
                        }
                    }
                }
            }
        }
    }
}
