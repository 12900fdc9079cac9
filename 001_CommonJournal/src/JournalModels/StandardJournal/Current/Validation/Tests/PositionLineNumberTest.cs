/*
 * Checks that position numbers in every receipt with positions run 1, 2, 3 and so on, and records
 * an error for each position that breaks the sequence.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.AppliedTests;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class PositionLineNumberTest : AStandardJournalValidationTest
    {
        public PositionLineNumberTest(StandardJournal pStandardJournal) : base(pStandardJournal, "PositionLineNumberTest", "Checks, if the line numbers are all progressive") { }

        public override void DoValidation()
        {
            if (Model != null && Model.Receipts != null)
            {
                // Receipts that are not RegistrationReceiptWithPositions, or whose position list
                // is null, produce no entry.
                foreach (var receipt in Model.Receipts)
                {
                    if (receipt is RegistrationReceiptWithPositions)
                    {
                        DataOriginInfo nfo = CreateDataOriginInfo(Model.Receipts.IndexOf(receipt), receipt.Header.EndDateTime, receipt.Header.ReceiptNumber);

                        var positionReceipt = receipt as RegistrationReceiptWithPositions;
                        if (positionReceipt.Positions != null)
                        {
                            // Numbering starts again at 1 for each receipt.
                            int currentLineNumber = 1;
                            foreach (var position in positionReceipt.Positions) 
                            {
                                int receiptedPositionNumber = position.PositionNumber;

                                var valDetails = new ValidationDetails();
                                valDetails.AddExpectedAndCurrentValue(currentLineNumber, receiptedPositionNumber);

                                // After a mismatch the expected number resynchronises to the
                                // recorded one, so a single gap produces one error rather than one
                                // per following position. For 1, 2, 4, 5, only position 4
                                // (expected 3) is reported, and 5 then matches.
                                if (valDetails.HasValueMissmatch())
                                {
                                    AddValidationError("PositionNumber is not as expected", valDetails, nfo);
                                    currentLineNumber = receiptedPositionNumber;
                                }

                                currentLineNumber++;
                            }
                        }
                    }
                }
            }
        }
    }
}
