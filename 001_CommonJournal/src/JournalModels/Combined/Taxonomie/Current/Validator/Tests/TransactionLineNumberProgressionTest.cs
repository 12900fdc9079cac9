/*
 * Validation test that walks every transaction of the model and checks that its line numbers run
 * 1, 2, 3 and so on without gaps. Each line's number is compared with the one expected from the
 * line before it, and each mismatch adds an error naming the cash point closing and the
 * transaction. Progress is reported once per transaction, between InitMainProcess and
 * ReportProcessEnded.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class TransactionLineNumberProgressionTest : AValidationTest
    {
        public TaxonomieJournalDataModel Model { get; set; }

        public TransactionLineNumberProgressionTest(TaxonomieJournalDataModel pModel) : base(pName: "TransactionLineNumberProgressionTest", pDescription: "Tests, if the line-numbers of each transaction is progressive or has any gaps")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // A null model or transaction list returns before InitMainProcess, so no progress is
            // started or ended in that case.
            if (Model == null)
            {
                return;
            }

            var transactions = Model.GetAllTransactions();
            if (transactions == null)
            {
                return;
            }
            InitMainProcess(AppliedTestName, transactions.Count);

            foreach (var tA in transactions)
            {
                ReportMainProgress(1);

                // ReportMainProgress runs before this check, so skipped transactions still count;
                // Owner and head are needed to build the origin info.
                if (tA == null || tA.head == null || tA.Owner == null)
                {
                    continue;
                }

                DataOriginInfo dataOriginInfo = new DataOriginInfo()
                {
                    CashpointClosingReference = new Common_Journal.JournalModels.General.OriginInfo.CashpointClosingReference()
                    {
                        CashpointClosingNumber = tA.Owner.number,
                        TransactionNumber = tA.head.number
                    }
                };

                ValidationDetails lValidationDetails = new ValidationDetails();
                if (tA.data != null && tA.data.lines != null)
                {
                    // The expected number restarts at 1 for every transaction.
                    Int64 lNumberOnListStartingFrom1 = 1;
                    foreach (ATransactionLine atl in tA.data.lines)
                    {
                        // Null lines are skipped without moving the expectation on.
                        if (atl == null)
                        {
                            continue;
                        }

                        Int64 lCurrentTANumber = atl.LineNumberAsLong;

                        lValidationDetails = new ValidationDetails();
                        lValidationDetails.AddExpectedAndCurrentValue(lNumberOnListStartingFrom1, lCurrentTANumber);
                        if (lValidationDetails.HasValueMissmatch())
                        {
                            AddValidationError("Expected line-number missing", lValidationDetails, dataOriginInfo);
                        }

                        lNumberOnListStartingFrom1 = lCurrentTANumber + 1;
                    }
                }

            }
            ReportProcessEnded();
        }
    }
}
