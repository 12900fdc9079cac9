/*
 * Builds a second StandardJournal from the receipts of the model being validated, orders its
 * receipts by date, and registers a fixed sequence of validation tests that all receive that same
 * second journal. Nothing is registered when the model is not a StandardJournal or has no receipts
 * to copy into a receipt list. The tests are only added to TestList here, not run.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation
{
    /// <summary>
    /// The validatiors for current standard-journal implementations
    /// </summary>
    public class StandardJournalValidator : AValidator
    {
        public override void InitTests(JournalModels.General.DataModel.AJournalDataModel pModelToValidate)
        {
            // The "as" cast yields null for a null model or any other model type, and c then stays
            // without receipts.
            StandardJournal journal = pModelToValidate as StandardJournal;          
            StandardJournal c = new StandardJournal();

            if(journal != null)
            {
                if(journal.Receipts != null)
                {
                    // Each receipt is added to c, so every test below works on c and on the date
                    // order applied to c, not on the journal that was passed in.
                    foreach (AReceipt r in journal.Receipts)
                    {
                        c.Add(r);
                    }
                }
            }


            // Without a receipt list on c, InitTests returns before touching TestList, so no tests
            // are registered.
            if(c.Receipts == null)
            {
                return;
            }

            c.Receipts.OrderByDate();

            // TestList is created only when missing; an existing list is kept, so a second call
            // appends a second set of the same tests.
            if(TestList == null)
            {
                TestList = new ValidationTestList();
            }
            
            // Every test is constructed with the same journal c, so they share one receipt order
            // and one set of receipt objects.
            TestList.Add(new Tests.UnknownReceiptTest(c));
            TestList.Add(new Tests.ReceiptNumberProgressionTest(c));
            TestList.Add(new Tests.ReportNumberProgressionTest(c));
            TestList.Add(new Tests.PositionValidationTest(c));
            TestList.Add(new Tests.ReceiptPaymentValidationTest(c));
            TestList.Add(new Tests.ReceiptTaxesValidationTest(c));
            TestList.Add(new Tests.FinancialReportIntegrityTest(c));
            TestList.Add(new Tests.ReportRegressionTaxValues(c));
            TestList.Add(new Tests.ReportRegressionDrawerState(c));
            TestList.Add(new Tests.FinancialReportMeasureExistsTest(c));
            TestList.Add(new Tests.DepartmentReportTest(c));
            TestList.Add(new Tests.PluReportTest(c));
            TestList.Add(new Tests.InsikaTest(c));
            TestList.Add(new Tests.PositionLineNumberTest(c));
         }
    }    
}
