/*
 * Prepares the fixed set of checks for a standard journal. The receipts are first put into a new
 * journal ordered by date, and that journal is then handed to every test.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation
{
    /// <summary>
    /// simple journal validator
    /// </summary>
    public class StandardJournalValidator : AValidator
    {
        /// <summary>
        /// A null model, or a model that is not a StandardJournal, still produces the full test
        /// list, but every test then works on an empty journal.
        /// </summary>
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            StandardJournal model = pModelToValidate as StandardJournal;

            StandardJournal sorted = new StandardJournal();
            if (model != null && model.Receipts != null)
            {
                // Receipts are gathered into a separate journal, so the date ordering below does
                // not reorder the list of the journal being validated.
                foreach (AReceipt r in model.Receipts) sorted.Add(r);
            }
            // Sorting happens before any test is built, so all progression and regression tests
            // walk the receipts in date order.
            sorted.Receipts.OrderByDate();

            // Tests are added in this sequence, which is the order in which TestList holds them.
            TestList.Add(new UnkownReceiptTest(sorted));
            TestList.Add(new ReceiptNumberProgressionTest(sorted));
            TestList.Add(new ReportNumberProgressionTest(sorted));
            TestList.Add(new PositionValidationTest(sorted));
            TestList.Add(new ReceiptPaymentValidationTest(sorted));
            TestList.Add(new ReceiptTaxesValidationTest(sorted));
            
            TestList.Add(new FinancialReportIntegrityTest(sorted));
            TestList.Add(new ReportRegressionTaxValues(sorted));
            TestList.Add(new ReportRegressionDrawerState(sorted));
            TestList.Add(new FinancialReportMeasureExistsTest(sorted));
            TestList.Add(new DepartmentReportTest(sorted));
            TestList.Add(new PluReportTest(sorted));
            TestList.Add(new InsikaTest(sorted));
            TestList.Add(new PositionLineNumberTest(sorted));
        }
    }
}
