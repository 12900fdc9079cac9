/*
 * Compares three totals per closing: the transactions' gross sum without training transactions,
 * the cash statement's business-case sum and its payment sum. Each pair that differs adds its own
 * error with expected and current values, so a single deviating total shows up in two errors.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    /// <summary>
    /// Transaction sum matches cash statement sum test.
    /// 
    /// Validates if the total-sum of all transactions in a cashpointclosing match's the sum of the cashstatment.
    /// </summary>
    public class TransactionSumMatchesCashStatementSumTest : AValidationTest
    {
        /// <summary>
        /// Private; only CashPointClosings is read from it.
        /// </summary>
        private TaxonomieJournalDataModel Model { get; set; }

        public TransactionSumMatchesCashStatementSumTest(TaxonomieJournalDataModel pModel) : base("Head: Compare Sums test", "Matches total-transaction-sum against bc-type-sum", null)
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // Called even without a model, with count 0, so it always pairs with
            // ReportProcessEnded at the end.
            InitMainProcess(Model?.CashPointClosings?.Count ?? 0); //Total-count of all to-be-processed processes

            if(Model != null && Model.CashPointClosings != null)
            {
                foreach(CashPointClosing lClosing in Model.CashPointClosings)
                {
                    ReportMainProgress(1); //Report main-process

                    // Closings missing transactions, cash statement, business cases or payment are
                    // skipped without any message.
                    if(lClosing != null && lClosing.transactions != null && lClosing.cash_statement != null
                        && lClosing.cash_statement.business_cases != null && lClosing.cash_statement.payment != null)
                    {
                        var lNfo = new DataOriginInfo
                        {
                            CashpointClosingReference = new OriginInfo.CashpointClosingReference
                            {
                                CashpointClosingNumber = lClosing.number
                            }
                        };

                        // true filters out training transactions; cancelled ones stay in the sum.
                        decimal lTransactionSum = lClosing.transactions.GetTotalSum(true);
                        decimal lBcSum = lClosing.cash_statement.business_cases.GetTotalSum();
                        decimal lPaymentSum = lClosing.cash_statement.payment.GetTotalSum();

                        // Each error gets its own details object, so it keeps its own values.
                        ValidationDetails lDetails = new ValidationDetails();

                        // Example: transactions 100, business cases 100 and payments 90 give the
                        // payment-sum error and the bc-versus-payment error, but not this one.
                        if(lTransactionSum != lBcSum)
                        {
                            // The transaction sum is the expected value in both comparisons it
                            // takes part in, and the business-case sum is the expected value
                            // against payments.
                            lDetails.AddExpectedAndCurrentValue(lTransactionSum, lBcSum);
                            AddValidationError("Transaction-sum does not match bc-sum", lDetails, lNfo);
                        }

                        if(lTransactionSum != lPaymentSum)
                        {
                            lDetails = new ValidationDetails();
                            lDetails.AddExpectedAndCurrentValue(lTransactionSum, lPaymentSum);
                            AddValidationError("Transaction-sum does not match payment-sum", lDetails, lNfo);
                        }

                        if(lBcSum != lPaymentSum)
                        {
                            lDetails = new ValidationDetails();
                            lDetails.AddExpectedAndCurrentValue(lBcSum, lPaymentSum);
                            AddValidationError("bc-sum does not match payment-sum", lDetails, lNfo);
                        }
                    }
                }
            }
            
            ReportProcessEnded();
        }
    }
}
