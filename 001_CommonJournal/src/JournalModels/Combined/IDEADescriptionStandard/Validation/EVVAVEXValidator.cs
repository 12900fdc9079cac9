/*
 * Builds the validation tests for an EVVAVEX journal model: InitTests casts the given model and
 * creates twelve tests, each built with that same model, then stores them in TestList. Any earlier
 * list is replaced.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Validation;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation
{
    public  class EVVAVEXValidator : AValidator
    {
        public override void InitTests(AJournalDataModel pModel)
        {
            // "as" yields null when pModel is not an EVVAVEXDataModel, and every test below is then
            // built with that null.
            var model = pModel as EVVAVEXDataModel;
            // Each call creates new test instances, so no state carries over from an earlier
            // InitTests call. The tests are listed in the order written here.
            TestList = new ValidationTestList()
            {
                new IntegrityCheck(model),
                new ReceiptNumberProgressionTest(model),
                new ReceiptRegressionTest(model),
                new ReportTableRegressionTest(model),
                new ReportNumberProgressionTest(model),
                new TaxTableValidationTest(model),
                new CashflowTableValidation(model),
                new ReceiptPositionValidation(model),
                new ReceiptProgressionTest(model),
                new ReportTableValidation(model),
                new IDEAMetadataTest(model),
                new UnknownReceiptTest(model)
            };
        }
    }
}
