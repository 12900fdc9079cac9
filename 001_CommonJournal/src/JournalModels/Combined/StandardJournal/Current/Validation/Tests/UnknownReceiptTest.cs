/*
 * Flags every receipt in the journal that was read as an UnknownReceipt. It adds one validation
 * error per such receipt, with the receipt's index, date and receipt number as origin.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Special;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class UnknownReceiptTest : AStandardJournalValidationTest
    {
        public UnknownReceiptTest(StandardJournal pStandardJournal)
            : base(pStandardJournal, "Unknown-receipt-test",
                "Checks, if there are any receipts in the journal, that could not be identified")
        {
        }

        public override void DoValidation()
        {
            // A missing model or receipt list returns without starting or ending progress.
            if (Model == null || Model.Receipts == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, Model.Receipts.Count);
            for (int index = 0; index < Model.Receipts.Count; index++)
            {
                // Progress advances once per receipt, before the type check, so known receipts
                // count toward it as well.
                ReportMainProgress(1);
                AReceipt receipt = Model.Receipts[index];
                if (receipt is UnknownReceipt)
                {
                    DataOriginInfo dataOriginInfo =
                        CreateDataOriginInfo(index, receipt.Header.DateTime, receipt.Header.ReceiptNumber);
                    ValidationDetails details = new ValidationDetails();
                    AddValidationError("unknown receipt found", details, dataOriginInfo);
                }
            }

            ReportProcessEnded();
        }
    }
}
