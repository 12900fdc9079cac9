/*
 * Compares three totals of each cash point closing: the transactions' sum, the cash statement's
 * business-case sum and its payment sum. Each pair is checked for exact decimal equality. Every
 * unequal pair becomes one error naming the closing's number, with the first value as expected and
 * the second as current.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.OriginInfo;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    /// <summary>
    /// Tests, if
    /// transaction-sum, bc-sum and payment-sum of a cpc is the same
    /// </summary>
    public class TransactionSumMatchesCashStatementSumTest : AValidationTest
    {
        /// <summary>
        /// Holds the model to validate
        /// </summary>
        private TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// ctor for this test
        /// </summary>
        public TransactionSumMatchesCashStatementSumTest(TaxonomieJournalDataModel pModel) : base("Head: Compare Sums test", "Matches total-transaction-sum against bc-type-sum") {
            Model = pModel;
        }

        /// <summary>
        /// Does the test
        /// </summary>
        public override void DoValidation() {

            // The count is 0 when the model or its closings are null, so the process is still
            // opened and closed even though nothing is checked.
            InitMainProcess(Model != null && Model.CashPointClosings != null ? Model.CashPointClosings.Count : 0);

            if (Model != null && Model.CashPointClosings != null) {
                foreach (CashPointClosing cashPointClosing in Model.CashPointClosings) {

                    // Progress is reported before the null checks, so skipped closings still
                    // count.
                    ReportMainProgress(1);

                    // A closing that lacks transactions, a cash statement, business cases or
                    // payment is skipped without any result.
                    if(cashPointClosing == null || cashPointClosing.transactions == null || cashPointClosing.cash_statement == null
                        || cashPointClosing.cash_statement.business_cases == null || cashPointClosing.cash_statement.payment == null) { continue; }
                    DataOriginInfo nfo = new DataOriginInfo() {
                        CashpointClosingReference = new CashpointClosingReference() {
                            CashpointClosingNumber = cashPointClosing.number
                         }
                    };

                    decimal transactionSum = cashPointClosing.transactions.GetTotalSum(true);
                    decimal bcSum = cashPointClosing.cash_statement.business_cases.GetTotalSum();
                    decimal paymentSum = cashPointClosing.cash_statement.payment.GetTotalSum();

                    ValidationDetails details = new ValidationDetails();

                    // Because all three pairs are tested, one deviating sum yields two errors.
                    // With transactions at 100, business cases at 100 and payments at 90, the
                    // transaction/payment and bc/payment pairs fail but the transaction/bc pair
                    // does not.
                    if (transactionSum != bcSum) {
                        details.AddExpectedAndCurrentValue(transactionSum, bcSum);
                        AddValidationError("Transaction-sum does not match bc-sum", details, nfo);
                    }

                    if (transactionSum != paymentSum) {
                        // Each error gets fresh details, so the expected and current values of
                        // different pairs are not mixed.
                        details = new ValidationDetails();
                        details.AddExpectedAndCurrentValue(transactionSum, paymentSum);
                        AddValidationError("Transaction-sum does not match payment-sum", details, nfo);
                    }

                    if (bcSum != paymentSum) {
                        details = new ValidationDetails();
                        details.AddExpectedAndCurrentValue(bcSum, paymentSum);
                        AddValidationError("bc-sum does not match payment-sum", details, nfo);
                    }
                }
            }
            ReportProcessEnded();
        }

    }

}
