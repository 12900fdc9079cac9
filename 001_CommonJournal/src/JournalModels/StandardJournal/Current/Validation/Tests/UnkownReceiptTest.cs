/*
 * Scans every receipt in the journal and records one error for each receipt that is an
 * UnknownReceipt. Each error carries the receipt's index, end time and receipt number. If the
 * model or its receipt list is null, it returns before any progress is started.
 */
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class UnkownReceiptTest : AStandardJournalValidationTest
    {
        public UnkownReceiptTest(StandardJournal pStandardJournal)
            : base(pStandardJournal, "Unknown-receipt-test", "Checks, if there are any receipts in the journal, that could not be identified") { }
        
        public override void DoValidation()
        {
            if (Model == null || Model.Receipts == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, Model.Receipts.Count);

            for (var i = 0; i < Model.Receipts.Count; i++)
            {
                // Progress advances before the type test, so every receipt counts toward the
                // total, whether it is flagged or not.
                ReportMainProgress(+1);

                var lReceiptElement = Model.Receipts[i];

                if (lReceiptElement is Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special.UnknownReceipt)
                {

                    var lDataOriginInfo = CreateDataOriginInfo(i, lReceiptElement.Header.EndDateTime, lReceiptElement.Header.ReceiptNumber);

                    var lDetails = new ValidationDetails();

                    AddValidationError("unknown receipt found", lDetails, lDataOriginInfo);

                }
            }

            ReportProcessEnded();
        }
    }
}
