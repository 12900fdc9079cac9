/*
 * Checks that the lines of each transaction are numbered 1, 2, 3 and so on without gaps, using the
 * flat list from the model's GetAllTransactions. The expected number starts at 1 for every
 * transaction and, after each line, continues from that line's actual number. One gap therefore
 * yields one error, carrying the expected and current values.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionLineNumberProgressionTest : AValidationTest
    {
        public TransactionLineNumberProgressionTest(TaxonomieJournalDataModel pModel) : base("TransactionLineNumberProgressionTest", "Tests, if the line-numbers of each transaction is progressive or has any gaps")
        {
            Model = pModel;
        }

        public TaxonomieJournalDataModel Model { get; set; }

        public override void DoValidation()
        {
            if (Model == null)
                return;

            List<Transaction.Transaction> transactions = Model.GetAllTransactions();
            if (transactions == null)
                return;

            // Progress advances per transaction, not per closing.
            InitMainProcess(AppliedTestName, transactions.Count);
            foreach (var transaction in transactions)
            {
                ReportMainProgress(1);

                // The Owner closing supplies the closing number for the origin info, so
                // transactions without a head or an Owner are skipped silently.
                if (transaction != null && transaction.head != null && transaction.Owner != null)
                {
                    DataOriginInfo DOI = new DataOriginInfo
                    {
                        CashpointClosingReference = new CashpointClosingReference
                        {
                            CashpointClosingNumber = transaction.Owner.number,
                            TransactionNumber = transaction.head.number
                        }
                    };
                    ValidationDetails details = new ValidationDetails();
                    if (transaction.data != null && transaction.data.lines != null)
                    {
                        long expectedLineNumber = 1;

                        foreach (var line in transaction.data.lines)
                        {
                            if (line != null)
                            {
                                long actualLineNumber = line.LineNumberAsLong;
                                // A fresh details object per line keeps each error's values apart.
                                details = new ValidationDetails();
                                details.AddExpectedAndCurrentValue(expectedLineNumber, actualLineNumber);
                                if (details.HasValueMissmatch() == true)
                                {
                                    AddValidationError("Expected line-number missing", details, DOI);
                                }
                                expectedLineNumber = actualLineNumber + 1;
                            }
                        }
                    }

                }
            }

            ReportProcessEnded();
        }
    }
}
