/*
 * Checks that the line numbers inside each transaction run 1, 2, 3 and onward without gaps.
 * Transactions come from Model.GetAllTransactions(). Any transaction without a head or an Owner is
 * skipped, and errors are tagged with the owning closing's number and the transaction number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Analysis.Measure;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    /// <summary>
    /// Validates, if the line-numbers progress from line to line without any gap
    /// </summary>
    public class TransactionLineNumberProgressionTest : AValidationTest
    {
        /// <summary>
        /// Ctor for this test
        /// </summary>
        public TransactionLineNumberProgressionTest(TaxonomieJournalDataModel pModel) : base("TransactionLineNumberProgressionTest", "Tests, if the line-numbers of each transaction is progressive or has any gaps") {
            Model = pModel;
        }

        /// <summary>
        /// Holds the model to test
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// Does the test
        /// </summary>
        public override void DoValidation() {
            if(Model == null) { return; }

            List<Transaction.Transaction> transactions = Model.GetAllTransactions();

            if(transactions == null) { return; }

            // Progress counts every listed transaction, including those skipped below.
            InitMainProcess(AppliedTestName, transactions.Count);

            foreach(Transaction.Transaction transaction in transactions) {
                ReportMainProgress(1);

                if(transaction == null || transaction.head == null || transaction.Owner == null) {
                    continue;
                }

                DataOriginInfo nfo = new DataOriginInfo() {
                    CashpointClosingReference = new CashpointClosingReference() {
                        CashpointClosingNumber = transaction.Owner.number,
                        TransactionNumber = transaction.head.number
                    }
                };

                ValidationDetails details = new ValidationDetails();

                if(transaction.data != null && transaction.data.lines != null) {

                    // The expectation restarts at 1 for each transaction, so the first line must
                    // be numbered 1.
                    const long lineNumberContinuation = 1;
                    long prevLinenumber = lineNumberContinuation;
                    foreach(ATransactionLine atl in transaction.data.lines) {
                        // Null lines are skipped without advancing the expected number.
                        if(atl == null) { continue;  }

                        long currLinenumber = atl.LineNumberAsLong;

                        details = new ValidationDetails();
                        // With lines numbered 1, 2, 4, the expected values are 1, 2, 3, so only
                        // the third pair differs and one error is reported.
                        details.AddExpectedAndCurrentValue(prevLinenumber, currLinenumber);
                        if(details.HasValueMissmatch()) {
                            AddValidationError("Expected line-number missing", details, nfo);
                        }

                        // The next expectation follows the actual number rather than the previous
                        // expectation, so after 1, 2, 4 the next expected number is 5. One gap
                        // therefore gives one error. A duplicate such as 1, 1 is reported because
                        // 2 was expected.
                        prevLinenumber = currLinenumber + 1;
                    }
                }
            }
            ReportProcessEnded();
        }

    }

}
