/*
 * Walks the receipt table in row order and checks that receipt numbers run 1, 2, 3, … without
 * gaps. Each row is reported as expected, missing, repeated, reset, unset or not starting at 1.
 * Three counters carry state from row to row: the next expected number, the previous row's number,
 * and a separate expected number for training receipts. Training rows that do not fit the main
 * sequence are checked against their own counter and skip the update of the main counters.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class ReceiptNumberProgressionTest : AMDIDEAValidationTest
    {
        private ReceiptTable ReceiptTable { get; set; }

        public ReceiptNumberProgressionTest(EVVAVEXDataModel pModel) : base("ReceiptID-ProgressionTest", "Checks the completeness of ReceiptIDs")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            ReceiptTable = pModel.ReceiptTable;
        }

        public override void DoValidation()
        {
            if (ReceiptTable != null && ReceiptTable.Rows != null)
            {
                InitMainProcess("Receipt-nunmber-progession-test", ReceiptTable.Rows.Count);

                // actual is the next expected number. It starts at 1 and becomes current + 1 after
                // each nonzero number; for example, after 1, 2, 4 it is 5.
                long actual = 1;

                bool first = true;
                long oldReceiptNumber = 0;
                // This is the next expected training number, and it starts at 1 like the main
                // sequence.
                long oldReceiptNumberTraining = 1;

                foreach (ReceiptRow receiptRow in ReceiptTable.Rows)
                {
                    // Progress and the element count are raised before the null check, so null
                    // rows are counted too.
                    ReportMainProgress();
                    IncreaseValidatedElementCount();

                    if (receiptRow == null)
                    {
                        continue;
                    }

                    bool isTrainingReceipt = receiptRow.IsTraining;

                    DataOriginInfo origin = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(ReceiptTable.TableMetadata.Name, receiptRow.PkID)
                        };

                    ValidationDetails details = new ValidationDetails();

                    long current = receiptRow.ReceiptNumber;

                    details.AddExpectedAndCurrentValue(actual, current);

                    if (current != 0)
                    {
                        if (current != actual)
                        {
                            // Only the first non-null row can give this warning. A zero number on
                            // that row still clears first below.
                            if (first)
                            {
                                AddValidationWarning("journal does not start with receipt-nunmber 1", details, origin);
                            }
                            else if (current == oldReceiptNumber)
                            {
                                // The number equals the one on the row before. For example, in 1,
                                // 2, 2 the second 2 was expected to be 3.
                                AddValidationWarning("receipt-number was not increases", details, origin);
                            }
                            else if (current == 1)
                            {
                                // A training receipt numbered 1 is taken as the start of its own
                                // range. The training counter moves on by one, and continue skips
                                // the updates of actual, first and oldReceiptNumber, so the main
                                // sequence keeps expecting its old value.
                                if (isTrainingReceipt)
                                {
                                    //training receipts has own receipt-number
                                    oldReceiptNumberTraining++;
                                    AddValidationWarning("Training-receipts maybe has own receipt-number-range", details, origin);
                                    continue;
                                }

                                AddValidationWarning("receipt-number was resetted", details, origin);
                            }
                            else
                            {

                                // A training receipt outside the main sequence is checked against
                                // oldReceiptNumberTraining in the same details, and the training
                                // counter then moves to current + 1. Example: main receipts 1 to
                                // 5, then training 1 moves the counter from 1 to 2, then training
                                // 2 moves it to 3, and the next main receipt is still expected to
                                // be 6.
                                if (isTrainingReceipt)
                                {
                                    details.AddExpectedAndCurrentValue(oldReceiptNumberTraining, current);

                                    if (details.HasValueMissmatch())
                                    {
                                        string errorMessage = "Expected receipt-number is missing (training)";
                                        AddValidationError(errorMessage, details, origin, receiptRow);
                                    }
                                    else
                                    {
                                        AddValidationWarning("Training-receipts has own receipt-number-range", details, origin);
                                    }

                                    oldReceiptNumberTraining = current + 1;
                                    continue;
                                }

                                AddValidationError("Expected receipt-number is missing", details, origin, receiptRow);
                            }
                        }
                        else
                        {
                            AddValidationInfo("ReceiptNumber is as expected", details, origin);
                        }

                        // This is set for every nonzero number, matching or not. After a gap the
                        // check therefore resumes from the number actually found, instead of
                        // reporting every later row.
                        actual = current + 1;
                    }
                    else
                    {
                        // A zero number leaves actual unchanged, so the next row is still compared
                        // with the number expected before it.
                        AddValidationError("ReceiptNumber is not set", details, origin);
                    }

                    first = false;
                    // oldReceiptNumber takes even a zero, so a repeated number is only detected
                    // between directly adjacent rows.
                    oldReceiptNumber = current;
                }

                ReportProcessEnded();
            }
        }
    }
}
