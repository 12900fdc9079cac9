/*
 * Walks the journal's receipts in list order and checks that each non-zero receipt number is
 * exactly one more than the previous one. It records info, a warning or an error for each receipt,
 * and most findings are also written as notes into the receipt header. Each finding carries a
 * reference built from the receipt's list index, date-time and number. Two counters run side by
 * side: one for the main sequence, and one for training receipts, which may follow their own
 * range. Progress and the validated-element count go up once per list entry, including null
 * entries and entries without a header.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// validation-test that tries to check if receipt-numbers are cohesive
    /// </summary>
    public class ReceiptNumberProgressionTest:AStandardJournalValidationTest
    {
        public ReceiptNumberProgressionTest(StandardJournal pModel) : base(pModel,"Receipt-number-progression","checks if all receipt-numbers are existing and are progressive")
        {
        }

        public override void DoValidation()
        {
            if (Model != null && Model.Receipts != null)
            {
                ReceiptList receipts = Model.Receipts;
                InitMainProcess("Receipt-nunmber-progession-test", receipts.Count);
                // Starts at 1, so the first numbered receipt must be 1. After each receipt that is
                // not skipped, this becomes that receipt's number plus one (see the assignment
                // after the mismatch handling).
                long expectedReceiptNumber = 1;
                // Holds the number of the previous receipt that was not skipped, including 0. It
                // is used only for duplicate detection.
                long lastReceiptNumber = 0;
                // Cleared after the first receipt that has a header, even when that receipt's
                // number is 0. A journal whose first header carries no number therefore gets no
                // "does not start with receipt 1" warning.
                bool first = true;
                // The next number expected in the separate training range. It is set to 2 when a
                // training receipt restarts at 1, and to number + 1 after each training receipt
                // that breaks the main sequence.
                long trainingReceiptNumber = 1;
                foreach (AReceipt receipt in receipts)
                {
                    ReportMainProgress(1);
                    IncreaseValidatedElementCount(1);
                    if (receipt != null && receipt.Header != null)
                    {
                        bool training = receipt.Header.IsTrainingReceipt;
                        DataOriginInfo reference = CreateDataOriginInfo(receipts.IndexOf(receipt), receipt.Header.DateTime, receipt.Header.ReceiptNumber);
                        ValidationDetails dets = new ValidationDetails();
                        long receiptNumber = receipt.Header.ReceiptNumber;
                        // Number 0 means "not set" and goes to the error branch below. The
                        // expected number does not advance there, so for 1, 0, 2 the receipt
                        // numbered 2 still matches.
                        if (receiptNumber != 0)
                        {
                            dets.AddExpectedAndCurrentValue(expectedReceiptNumber, receiptNumber);
                            // Reached when the number differs from the main expectation, for
                            // example expected 5 but found 7.
                            if (dets.HasValueMissmatch())
                            {
                                //receipt-number doesnt match the expected

                                //file starts not with receipt 1?
                                if (first)
                                {
                                    receipt.Header.Notes.AddNote(NoteSender.Validation,"journal does not start with receipt 1");
                                    AddValidationWarning("journal does not start with receipt 1", dets, reference);
                                }
                                else
                                {
                                    // A 1 after the first receipt is read as a reset. For a
                                    // training receipt, continue skips the counter updates at the
                                    // end of the loop, so the main sequence is untouched: for 1,
                                    // 2, 3, training 1, 4, the receipt numbered 4 still matches.
                                    if (receiptNumber == 1)
                                    {
                                        //receipt-number-reset?
                                        if (training)
                                        {
                                            trainingReceiptNumber = 2;
                                            AddValidationWarning("Training-receipts maybe has own receipt-number-range", dets, reference);
                                            continue;
                                        }
                                        else
                                        {
                                            receipt.Header.Notes.AddNote(NoteSender.Validation, "receipt-number is not as expected, maybe due to a receipt-number reset");
                                            AddValidationWarning("receipt-number is not as expected, maybe due to a receipt-number reset", dets, reference);
                                        }
                                    }
                                    else if (receiptNumber == lastReceiptNumber)
                                    {
                                        //does not even increase?
                                        receipt.Header.Notes.AddNote(NoteSender.Validation,"receipt-number is not increased (dupe detected)");
                                        // A repeated number is an error. The expected number then
                                        // becomes number + 1 again, so for 4, 4, 5 only the second
                                        // 4 is reported and 5 matches.
                                        AddValidationError("receipt-number is not increased (dupe detected)", dets, reference);
                                    }
                                    else
                                    {
                                        // Any other mismatch. A training receipt is checked
                                        // against the training counter instead. Example: main
                                        // sequence at 10, then training 1 and 2. The 1 sets the
                                        // counter to 2, the 2 matches it and gets the "own range"
                                        // warning, and the counter becomes 3. Both outcomes
                                        // continue, so the main counters stay as they were.
                                        if (training)
                                        {
                                            dets.AddExpectedAndCurrentValue(trainingReceiptNumber, receiptNumber);
                                            if (dets.HasValueMissmatch())
                                            {
                                                string error = "Expected receipt-number is missing (training)";
                                                receipt.Header.Notes.AddNote(NoteSender.Validation,error);
                                                AddValidationError(error, dets, reference);
                                            }
                                            else
                                            {
                                                AddValidationWarning("Training-receipts has own receipt-number-range", dets, reference);
                                            }
                                            trainingReceiptNumber = receiptNumber + 1;
                                            continue; //receipt-number for training-receipts are in an extra range
                                        }
                                       
                                        // A gap in non-training receipts is an error. Control then
                                        // falls through to the counter update, so the sequence
                                        // resumes from the actual number: for 3, 5, 6 only the
                                        // receipt numbered 5 is reported.
                                        string error2 = "Expected receipt-number is missing";
                                        receipt.Header.Notes.AddNote(NoteSender.Validation,error2);
                                        AddValidationError(error2, dets, reference);
                                    }
                                }
                            }
                            else
                            {
                                dets.AddExpectedAndCurrentValue(expectedReceiptNumber, receiptNumber);
                                AddValidationInfo("ReceiptNumber is as expected", dets, reference);
                            }

                            expectedReceiptNumber = receiptNumber + 1;
                        }
                        else
                        {
                            string error = "ReceiptNumber is not set";
                            receipt.Header.Notes.AddNote(NoteSender.Validation,error);
                            // The missing number is recorded as current value 0 against the
                            // expected number.
                            dets.AddExpectedAndCurrentValue(expectedReceiptNumber, 0);
                            AddValidationError(error, dets, reference);
                        }
                        // Skipped by every continue above. It can become 0 here after a receipt
                        // without a number.
                        lastReceiptNumber = receiptNumber;
                        first = false;
                    }
                }
                
                ReportProcessEnded();
            }
        }
    }
}
