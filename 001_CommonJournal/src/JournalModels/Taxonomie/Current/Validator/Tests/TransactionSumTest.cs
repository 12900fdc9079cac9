/*
 * Checks each transaction of every cash point closing for consistency between three sums: its
 * lines, its amounts per VAT id and its payment types. For each transaction that has data, the
 * pairs line/tax, tax/payment and line/payment are compared. Each pair produces one result: an
 * info when it matches, otherwise an error. The two pairs involving payment drop to a warning when
 * the transaction data contains an Einzahlung or Auszahlung business case.
 */
using System;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.Taxonomie.Current.CashpointClosing;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.AmountsPerVatId;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.TransactionPayment;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    /// <summary>
    /// This tests, if all sums on a transaction match
    /// lines-sum = taxes-sum
    /// payment-sum = bc-sum
    /// </summary>
    public class TransactionSumTest : AValidationTest
    {
        /// <summary>
        /// Holds the model to validate
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// Ctor for this testas
        /// </summary>
        public TransactionSumTest(TaxonomieJournalDataModel pModel) : base("TransactionSumTest", "Checks if the transaction is consistent by sums") {
            Model = pModel;
        }

        /// <summary>
        /// Does the test
        /// </summary>
        public override void DoValidation() {

            // When the model or its closings are null, nothing is reported, not even the process
            // start.
            if(Model == null || Model.CashPointClosings == null) { return; }

            InitMainProcess(AppliedTestName, Model.CashPointClosings.Count);

            foreach(CashPointClosing cpc in Model.CashPointClosings) {
                // Closings without transactions are skipped before progress is reported, so they
                // do not advance it.
                if(cpc == null || cpc.transactions == null) { continue;  }

                ReportMainProgress(1);

                // Each transaction is checked on its own; results are not combined across a
                // closing.
                foreach(Taxonomie.Current.Transaction.Transaction transaction in cpc.transactions) {
                    // A transaction without data produces no result at all.
                    if(transaction.data != null) {
                        // A missing collection counts as 0. For example, lines summing to 50 with
                        // no payment_types give paySum 0, and both payment comparisons fail.
                        decimal lineSum = new decimal(0);
                        if(transaction.data.lines != null) {
                            lineSum = transaction.data.lines.GetTotalSum();
                        }

                        decimal taxSum = new decimal(0);
                        if(transaction.data.amounts_per_vat_id != null) {
                            taxSum = transaction.data.amounts_per_vat_id.GetFullAmount();
                        }

                        decimal paySum = new decimal(0);
                        if(transaction.data.payment_types != null) {
                            paySum = transaction.data.payment_types.GetTotalSum();
                        }


                        // Reads transaction.head only when it is present.
                        DataOriginInfo nfo = new DataOriginInfo() {
                            CashpointClosingReference = new CashpointClosingReference() {
                                CashpointClosingNumber = cpc.number
                            }
                        };
                        // Without a head, TransactionNumber stays unset and the results identify
                        // only the closing.
                        if(transaction.head != null) {
                            nfo.CashpointClosingReference.TransactionNumber = transaction.head.number;
                        }

                        // In this first comparison the lines are the expected side and the tax the
                        // current side.
                        ValidationDetails vDetails = new ValidationDetails();

                        //Linesum must equal taxsum
                        vDetails.AddExpectedAndCurrentValue(lineSum, taxSum);
                        if(vDetails.HasValueMissmatch()) {
                            AddValidationError("lineSum does not match taxSum", vDetails, nfo);
                        }
                        else {
                            AddValidationInfo("lineSum does match taxSum -> OK", vDetails, nfo);
                        }

                        vDetails = new ValidationDetails();
                        vDetails.AddExpectedAndCurrentValue(taxSum, paySum);
                        // The mismatch is decided by HasValueMissmatch on the details object, not
                        // by a direct comparison here.
                        if(vDetails.HasValueMissmatch()) {

                            ////But if we have a inandout-payment, we have to make this as a info
                            if(transaction.data.ContainsType(BCTypeEnum.Einzahlung) || transaction.data.ContainsType(BCTypeEnum.Auszahlung)) {
                                // Only the two payment comparisons are softened; a line/tax
                                // mismatch stays an error even when Einzahlung or Auszahlung is
                                // present.
                                AddValidationWarning("tax-sum does not have to match payment-sum, because there are undifferenciated payin- payout bcs on the receipt", vDetails, nfo);
                            }
                            else {
                                AddValidationError("tax-sum does not match payment-Sum", vDetails, nfo);
                            }
                        }
                        else {
                            AddValidationInfo("tax-sum does match payment-Sum -> OK", vDetails, nfo);
                        }

                        vDetails = new ValidationDetails();
                        vDetails.AddExpectedAndCurrentValue(lineSum, paySum);
                        //If theres a missmatch, we have to check, if the transaction contains a inandout-bc - then its ok
                        if(vDetails.HasValueMissmatch()) {
                            //But if we have a inandout-payment, we have to make this as a info
                            if(transaction.data.ContainsType(BCTypeEnum.Einzahlung) || transaction.data.ContainsType(BCTypeEnum.Auszahlung)) {
                                AddValidationWarning("line sum does not have to match payment-sum, because there are payin- payout bcs on the receipt", vDetails, nfo);
                            }
                            else {
                                AddValidationError("line-sum does not match paymentSum", vDetails, nfo);
                            }
                        }
                        else {
                            AddValidationInfo("line-sum does match paymentSum -> OK", vDetails, nfo);
                        }
                    }

                }
            }
            // Reached only when the method did not return early; it closes the process opened by
            // InitMainProcess.
            ReportProcessEnded();
        }

    }

}
