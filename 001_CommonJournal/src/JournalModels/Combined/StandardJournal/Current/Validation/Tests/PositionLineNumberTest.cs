/*
 * Checks, for each receipt with positions, that PositionNumber runs 1, 2, 3 and so on in list
 * order, adding an error at each break.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.General.Validation.Details;
using AStandardJournalValidationTest = Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests.AStandardJournalValidationTest;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class PositionLineNumberTest : AStandardJournalValidationTest
    {
        public PositionLineNumberTest(StandardJournal pStandardJournal) : base(pStandardJournal, "PositionLineNumberTest", "Checks, if the line numbers are all progressive") {}

        public override void DoValidation()
        {
            // A null model or receipt list means nothing is checked and no finding is added.
            if (Model != null && Model.Receipts != null)
            {
                foreach (var aReceipt in Model.Receipts)
                {
                    if (aReceipt is RegistrationReceiptWithPositions)
                    {
                        // The receipt's list index, date and number are passed in for the origin
                        // info of its findings.
                        var nfoReceipt = CreateDataOriginInfo(Model.Receipts.IndexOf(aReceipt), aReceipt.Header.DateTime, aReceipt.Header.ReceiptNumber);
                        var pr = aReceipt as RegistrationReceiptWithPositions;

                        if (pr.Positions != null)
                        {
                            // The count restarts at 1 for every receipt.
                            int expectedPositionNumber = 1;
                            foreach (var actualPosition in pr.Positions)
                            {
                                int anPositionNumber = actualPosition.PositionNumber;

                                ValidationDetails details = new ValidationDetails();
                                details.AddExpectedAndCurrentValue(expectedPositionNumber, anPositionNumber);
                                if (details.HasValueMissmatch())
                                {
                                    AddValidationError("PositionNumber is not as expected", details, nfoReceipt);
                                    // Resyncing to the actual number makes one gap give one error:
                                    // for 1, 2, 5, 6 only 5 is reported (expected 3), after which
                                    // 6 is expected and found.
                                    expectedPositionNumber = anPositionNumber;
                                }
                                expectedPositionNumber++;
                            }
                        }
                    }
                }
            }
        }
    }
}
