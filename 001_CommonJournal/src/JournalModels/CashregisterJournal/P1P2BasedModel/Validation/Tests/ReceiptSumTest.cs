/*
 * Checks each registration receipt for consistent totals by grouping the record list under its
 * header records and comparing sums from the query helper. For EJALL pay-in/payout receipts, the
 * amount on the PayinPayOut record is compared with the payment total and nothing else is checked.
 * Other receipts have their tax total compared with GetTotalSumOfPositions using its default third
 * argument. Their payment total is compared with the same call passing false. Every mismatch
 * raises an error and also attaches a validation note to the header record, so the test changes
 * the model it reads.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Component.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class ReceiptSumTest : AP1P2BasedModelTest
    {
        public ReceiptSumTest(P1P2BasedModel pModel) : base(pModel, "Receipt-sum-test", "checks if the total-sums (payment and taxes) of receipt is consistent with position-values")
        {
        }

        public override void DoValidation()
        {
            var pModel = P1P2BasedModel;
            if (pModel == null || pModel.RecordList == null)
            {
                return;
            }

            // IXNOVIK models read their values differently from EJALL ones, and every sum query
            // below depends on this mode.
            var queryMode = (P1P2BasedModel is Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.IXNOVIK) ? QueryMode.IXNOVIK : QueryMode.EjAll;

            // One entry per header: Key is the header record and Value the child records under it.
            // Progress is counted per group, not per record.
            var recordsGroupedByHeader = pModel.RecordList.GroupByHeader();
            if (recordsGroupedByHeader != null)
            {
                InitMainProcess(AppliedTestName, recordsGroupedByHeader.Count);
                foreach (var item in recordsGroupedByHeader)
                {
                    ReportMainProgress();
                    var header = item.Key;

                    if (header == null || header.Classification == null)
                    {
                        continue;
                    }

                    // This is computed before the receipt-type filter, so it is also looked up for
                    // groups that are skipped right after.
                    var dataorigin = GetDataOrigin(header, pModel.RecordList);

                    if (!P1P2BasedModelQueryHelper.IsRegistrationReceipt(header.Classification.RecordType))
                    {
                        continue;
                    }

                    // Pay-in/payout handling exists only in EjAll mode; an IXNOVIK model always
                    // goes on to the position sums below.
                    if (queryMode == QueryMode.EjAll && item.Value != null && P1P2BasedModelQueryHelper.IsPayInPayout(queryMode, item))
                    {
                        var payInPayoutRecord = item.Value.GetRecordByContentType(P2ContentType.PayinPayOut);

                        if (payInPayoutRecord != null && payInPayoutRecord.Content != null)
                        {
                            // The third value of the PayinPayOut record is the expected amount.
                            // For example, 50.00 on that record against payment records totalling
                            // 50.00 gives no mismatch.
                            var expectedInValue = payInPayoutRecord.Content.GetContentAsDecimal(2);
                            var currentInValue = P1P2BasedModelQueryHelper.GetTotalSumFromReceiptPayment(item.Value, queryMode);

                            var paymentDetails = new ValidationDetails();
                            paymentDetails.AddExpectedAndCurrentValue(expectedInValue, currentInValue);

                            if (paymentDetails.HasValueMissmatch())
                            {
                                AddValidationError("PayinPayout values do not match", paymentDetails, dataorigin);
                            }
                            // The continue sits inside the null check, so a pay-in/payout receipt
                            // without a usable PayinPayOut record falls through to the normal sum
                            // checks.
                            continue;
                        }
                    }

                    if (ContainsNotImplmentedPosition(item.Value))
                    {
                        AddValidationWarning("Receipt contains not implemented position. skipping", new ValidationDetails(), dataorigin);
                    }
                    else
                    {
                        var resultValueTaxes = P1P2BasedModelQueryHelper.GetTotalSumFromReceiptTaxes(item.Value, queryMode);
                        var resultValuePayment = P1P2BasedModelQueryHelper.GetTotalSumFromReceiptPayment(item.Value, queryMode);

                        var resultValuePositionsNoReverse =
                            P1P2BasedModelQueryHelper.GetTotalSumOfPositions(item.Value, queryMode, false);
                        var resultValuePositionsWithReverse =
                            P1P2BasedModelQueryHelper.GetTotalSumOfPositions(item.Value, queryMode);

                        var valueDetailsTaxes = new ValidationDetails();
                        // Expected is the tax total and current is the position sum. For example,
                        // taxes of 19.00 against positions of 18.50 produce a mismatch, an error
                        // and a note on the header.
                        valueDetailsTaxes.AddExpectedAndCurrentValue(resultValueTaxes, resultValuePositionsWithReverse);
                        var valueDetailsPayment = new ValidationDetails();
                        // The payment check uses the position sum computed with the last argument
                        // false. The two checks can therefore disagree on receipts where that flag
                        // changes the position sum.
                        valueDetailsPayment.AddExpectedAndCurrentValue(resultValuePayment, resultValuePositionsNoReverse);

                        if (valueDetailsTaxes.HasValueMissmatch())
                        {
                            // The note stays on the header record in the model after validation,
                            // alongside the reported error.
                            header.AddNote(NoteSender.Validation, "position-sum does not match with taxes-sum of receipt");
                            AddValidationError("position-sum does not match with taxes-sum of receipt", valueDetailsTaxes, dataorigin);
                        }
                        else
                        {
                            AddValidationInfo("position-sum does match with total-tax-sum of receipt", valueDetailsTaxes, dataorigin);
                        }

                        if (valueDetailsPayment.HasValueMissmatch())
                        {
                            header.AddNote(NoteSender.Validation, "position-sum does not match with payment-sum of receipt");
                            AddValidationError("position-sum does not match with payment-sum of receipt", valueDetailsPayment, dataorigin);
                        }
                        else
                        {
                            AddValidationInfo("position-sum does match with paymentSum of receipt", valueDetailsPayment, dataorigin);
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        private static bool ContainsNotImplmentedPosition(P1P2BasedRecordList pRecords)
        {
            return false;
        }
    }
}
