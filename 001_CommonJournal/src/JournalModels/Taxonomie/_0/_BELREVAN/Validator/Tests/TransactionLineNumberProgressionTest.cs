/*
 * Checks, per transaction, that line numbers run 1, 2, 3 and so on without gaps. Transactions come
 * from the model's GetAllTransactions; only those with a head and an Owner are checked, since the
 * origin info needs both the closing number and the transaction number. Unlike the receipt test,
 * the expectation restarts at 1 for every transaction.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionLineNumberProgressionTest : AValidationTest
    {
        public TransactionLineNumberProgressionTest(TaxonomieJournalDataModel pModel) : base("TransactionLineNumberProgressionTest", "Tests, if the line-numbers of each transaction is progressive or has any gaps", null)
        {
            Model = pModel;
        }

        public TaxonomieJournalDataModel Model { get; set; }

        public override void DoValidation()
        {
            if (Model == null)
            {
                return;
            }

            // A null list ends the test before InitMainProcess, so no progress is reported.
            List<Transaction.Transaction> lTransactionList = Model.GetAllTransactions();

            if(lTransactionList == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName,lTransactionList.Count);

            foreach(Transaction.Transaction lTransaction in lTransactionList)
            {
                ReportMainProgress(1);

                // Transactions without head or Owner are skipped entirely, their lines included.
                if(lTransaction?.head != null && lTransaction.Owner != null)
                {
                    var lNfo = new DataOriginInfo
                    {
                        CashpointClosingReference = new OriginInfo.CashpointClosingReference
                        {
                            CashpointClosingNumber = lTransaction.Owner.number,
                            TransactionNumber = lTransaction.head.number
                        }
                    };

                    var lDetails = new ValidationDetails();

                    if(lTransaction.data != null && lTransaction.data.lines != null)
                    {
                        // The first line of each transaction is expected to be number 1.
                        long lLastLineNumber = 1;

                        foreach(ATransactionLine lTransactionLine in lTransaction.data.lines)
                        {
                            if(lTransactionLine != null)
                            {
                                // The number comes from LineNumberAsLong, the same value
                                // line_number shows as text.
                                long lThisLineNumber = lTransactionLine.LineNumberAsLong;

                                // A fresh details object is used for each line, so values from
                                // earlier lines do not stay in it.
                                lDetails = new ValidationDetails();
                                lDetails.AddExpectedAndCurrentValue(lLastLineNumber, lThisLineNumber);

                                if(lDetails.HasValueMissmatch())
                                {
                                    AddValidationError("Expected line-number missing", lDetails, lNfo);
                                }

                                lLastLineNumber = lThisLineNumber + 1;
                            }
                        }
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
