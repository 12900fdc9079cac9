/*
 * For each cash point closing, compares three totals: the transaction sum without training
 * transactions, the cash statement's business-case sum and its payment sum. Each unequal pair adds
 * its own error, so one closing can report up to three errors, all pointing at the closing number.
 * Progress is reported once per closing.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class TransactionSumMatchesCashStatementSumTest : AValidationTest
    {

        /// <summary>
        /// Private and set only by the constructor.
        /// </summary>
        TaxonomieJournalDataModel Model { get; set; }
        public TransactionSumMatchesCashStatementSumTest(TaxonomieJournalDataModel pModel) : base("Head: Compare Sums test", "Matches total-transaction-sum against bc-type-sum")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // A null model or closing list counts as zero closings, so InitMainProcess and
            // ReportProcessEnded still run once with nothing in between.
            InitMainProcess(Model?.CashPointClosings?.Count ?? 0);

            if (Model != null && Model.CashPointClosings != null)
            {
                foreach (var cpc in Model.CashPointClosings)
                {
                    ReportMainProgress(1);

                    // A closing missing any of these parts is skipped after its progress step,
                    // without an error.
                    if (cpc == null || cpc.transactions == null || cpc.cash_statement == null
                        || cpc.cash_statement.business_cases == null || cpc.cash_statement.payment == null)
                    {
                        continue;
                    }

                    DataOriginInfo dataOriginInfo = new DataOriginInfo()
                    {
                        CashpointClosingReference = new CashpointClosingReference()
                        {
                            CashpointClosingNumber = cpc.number
                        }
                    };

                    // Passing true drops transactions whose head is marked training, while storno
                    // transactions stay in; null transactions and those without data add nothing.
                    decimal lInTransactionsSum = cpc.transactions.GetTotalSum(true);
                    decimal lInCashStatementBcsSum = cpc.cash_statement.business_cases.GetTotalSum();
                    decimal lInCashStatementPaymentSum = cpc.cash_statement.payment.GetTotalSum();

                    // Each error gets its own details object, so it keeps its own values.
                    ValidationDetails validationDetails = new ValidationDetails();
                    // Example: transactions 100, business cases 100 and payments 90 give two
                    // errors, transaction against payment and business cases against payment.
                    if (lInTransactionsSum != lInCashStatementBcsSum)
                    {
                        validationDetails.AddExpectedAndCurrentValue(lInTransactionsSum, lInCashStatementBcsSum);
                        AddValidationError("Transaction-sum does not match bc-sum", validationDetails, dataOriginInfo);
                    }

                    if (lInTransactionsSum != lInCashStatementPaymentSum)
                    {
                        validationDetails = new ValidationDetails();
                        validationDetails.AddExpectedAndCurrentValue(lInTransactionsSum, lInCashStatementPaymentSum);
                        AddValidationError("Transaction-sum does not match payment-sum", validationDetails, dataOriginInfo);
                    }

                    // Here the business-case sum is the expected value and the payment sum the
                    // current one.
                    if (lInCashStatementBcsSum != lInCashStatementPaymentSum)
                    {
                        validationDetails = new ValidationDetails();
                        validationDetails.AddExpectedAndCurrentValue(lInCashStatementBcsSum, lInCashStatementPaymentSum);
                        AddValidationError("bc-sum does not match payment-sum", validationDetails, dataOriginInfo);
                    }
                }

            }
            ReportProcessEnded();
        }
    }
}
