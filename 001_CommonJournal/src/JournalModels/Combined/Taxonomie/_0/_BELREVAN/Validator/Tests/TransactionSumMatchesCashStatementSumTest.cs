/*
 * Checks for each closing that three totals agree: the sum of its transactions, the business-case
 * sum of its cash statement and the payment sum of its cash statement. Every differing pair gives
 * its own error. One total that differs from two equal ones therefore produces two errors.
 */
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.Mathematic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionSumMatchesCashStatementSumTest : AValidationTest
    {
        private TaxonomieJournalDataModel Model { get; set; }

        public TransactionSumMatchesCashStatementSumTest(TaxonomieJournalDataModel pModel) : base("Head: Compare Sums test", "Matches total-transaction-sum against bc-type-sum")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // Progress starts even without a model or closings, with a total of 0, and the
            // unconditional end call below closes it on every normal return.
            InitMainProcess(Model != null && Model.CashPointClosings != null ? Model.CashPointClosings.Count : 0);
            if (Model != null && Model.CashPointClosings != null)
            {
                foreach (var CPC in Model.CashPointClosings)
                {
                    // Progress advances before the checks, so skipped closings still count toward
                    // the total.
                    ReportMainProgress(1);
                    // A closing missing any of the three sources is skipped without a message.
                    if (CPC != null && CPC.transactions != null && CPC.cash_statement != null
                        && CPC.cash_statement.business_cases != null && CPC.cash_statement.payment != null)
                    {
                        DataOriginInfo DOI = new DataOriginInfo
                        {
                            CashpointClosingReference = new CashpointClosingReference
                            {
                                CashpointClosingNumber = CPC.number
                            }
                        };

                        // GetTotalSum(true) decides how the transactions are summed; the cash
                        // statement sums are taken without arguments. A closing with a null
                        // business_cases or payment inside the statement is skipped above.
                        var transactionSum = CPC.transactions.GetTotalSum(true);
                        var businessCaseSum = CPC.cash_statement.business_cases.GetTotalSum();
                        var paymentSum = CPC.cash_statement.payment.GetTotalSum();

                        // Each error gets its own details object, so it keeps its own values.
                        ValidationDetails details = new ValidationDetails();

                        // With transactions 100, business cases 100 and payments 95, the second
                        // and third checks fail and two errors are added.
                        if (transactionSum != businessCaseSum)
                        {
                            // The first operand is recorded as the expected value and the second
                            // as the current one.
                            details.AddExpectedAndCurrentValue(transactionSum, businessCaseSum);
                            AddValidationError("Transaction-sum does not match bc-sum", details, DOI);
                        }
                        if (transactionSum != paymentSum)
                        {
                            details = new ValidationDetails();
                            details.AddExpectedAndCurrentValue(transactionSum, paymentSum);
                            AddValidationError("Transaction-sum does not match payment-sum", details, DOI);
                        }
                        if (businessCaseSum != paymentSum)
                        {
                            details = new ValidationDetails();
                            details.AddExpectedAndCurrentValue(businessCaseSum, paymentSum);
                            AddValidationError("bc-sum does not match payment-sum", details, DOI);
                        }
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
