/*
 * Walks the receipt table in row order and checks that receipt numbers form an unbroken sequence
 * starting at 1. The loop tracks the next expected number, the previous row's number, a first-row
 * flag, and a separate expected number for training receipts. Each deviation is classed as a start
 * offset, a repeat, a reset or a gap, and training receipts may have their own range.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Validation.Helper;

namespace Common_Journal.JournalModels.Validation.Tests
{
    /// <summary>
    /// test if receipt-numbers are valid
    /// the receipt-number of a received report has to be a continuation of the last receipt-nubmer
    /// </summary>
    public class ReceiptNumberProgressionTest : AMDIDEAValidationTest
    {
        private ReceiptTable ReceiptTable { get; set; }

        public ReceiptNumberProgressionTest(EVVAVEXDataModel pModel) : base("ReceiptID-ProgressionTest",
                                                                                                                              "Checks the completeness of ReceiptIDs")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }

            ReceiptTable = pModel.ReceiptTable;
        }

        public override void DoValidation()
        {
            if (ReceiptTable != null&& ReceiptTable.Rows != null)
            {
                // Each row gives one progress step and one validated element, null rows included,
                // because both are reported before the null check.
                InitMainProcess("Receipt-nunmber-progession-test", ReceiptTable.Rows.Count);

                // lastNumber is the next expected number, lastReceiptNumber is the previous row's
                // number, and trainingCounter is the next expected training number.
                var lastNumber        = 1L;
                var first             = true;
                var lastReceiptNumber = 0L;
                var trainingCounter   = 1L;

                foreach (var row in ReceiptTable.Rows)
                {
                    ReportMainProgress(1);
                    IncreaseValidatedElementCount(1);
                        
                    if (row != null)
                    {
                        var isTraining = row.IsTraining;
                        var origin = new DataOriginInfo
                        {
                            TableReference = new OriginInfo.TableOriginInfo(ReceiptTable.TableName, row.PkID)
                        };
                        var details = new ValidationDetails();
                        var currentNumber = row.ReceiptNumber;

                        details.AddExpectedAndCurrentValue(lastNumber, currentNumber);
                            
                        // Example: for numbers 1, 2, 4, rows 1 and 2 give infos. Then 4 differs
                        // from the expected 3 and is neither a repeat of 2 nor a 1, so it is a
                        // missing-number error, and 5 becomes the next expected number. The
                        // sequence 1, 2, 2 instead warns that the number was not increased.
                        if (currentNumber != 0)
                        {
                            if (currentNumber != lastNumber)
                            {
                                if (first)
                                {
                                    AddValidationWarning("journal does not start with receipt-nunmber 1", details, origin);
                                }
                                else if (currentNumber == lastReceiptNumber)
                                {
                                    AddValidationWarning("receipt-number was not increases", details, origin);
                                }
                                else if (currentNumber == 1)
                                {
                                    // A training receipt numbered 1 raises trainingCounter and
                                    // continues, which skips the updates of lastNumber, first and
                                    // lastReceiptNumber at the bottom, so the regular sequence
                                    // resumes unaffected.
                                    if (isTraining)
                                    {
                                        trainingCounter++;
                                        AddValidationWarning("Training-receipts maybe has own receipt-number-range", details, origin);
                                        continue;
                                    }

                                    AddValidationWarning("receipt-number was resetted", details, origin);  
                                }
                                else
                                {
                                    if (isTraining)
                                    {
                                        // details now also carries trainingCounter as the expected
                                        // value; a mismatch is an error, otherwise a warning.
                                        // Example: counter 2 and number 5 give an error, and 6
                                        // becomes the next expected training number.
                                        details.AddExpectedAndCurrentValue(trainingCounter, currentNumber);
                                        if (details.HasValueMissmatch())
                                        {
                                            var msg = "Expected receipt-number is missing (training)";
                                            AddValidationError(msg, details, origin, row);
                                        }
                                        else
                                        {
                                            AddValidationWarning("Training-receipts has own receipt-number-range", details, origin);
                                        }

                                        trainingCounter = currentNumber + 1;
                                        continue;
                                    }

                                    AddValidationError("Expected receipt-number is missing", details, origin, row);
                                }
                            }
                            else
                            {
                                AddValidationInfo("ReceiptNumber is as expected", details, origin);
                            }
                                
                            // Set after every nonzero number, matching or not, so one gap produces
                            // a single error rather than an error on every later row.
                            lastNumber = currentNumber+1;
                        }
                        else
                        {
                            // A zero number leaves lastNumber unchanged, but still clears first
                            // and sets lastReceiptNumber to 0.
                            AddValidationError("ReceiptNumber is not set", details, origin);
                        }

                        first = false;
                        lastReceiptNumber = currentNumber;
                    }                    
                }

                ReportProcessEnded();
            }
        }
    }
}
