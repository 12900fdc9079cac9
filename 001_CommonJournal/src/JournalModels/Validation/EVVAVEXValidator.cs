/*
 * Builds the list of validation tests run against an EVVAVEX journal model: InitTests fills
 * TestList with one test object per check, and each test is given the same model.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Validation.Tests;

namespace Common_Journal.JournalModels.Validation
{
  /// <summary>
  /// validates a given data-model representing an idea-file
  /// </summary>
    public class EVVAVEXValidator : AValidator
    {
        /// <summary>
        /// pModel is cast with as, so a model of any other type becomes null; IntegrityCheck, the
        /// first test constructed, then throws ArgumentNullException.
        /// </summary>
        public override void InitTests(AJournalDataModel pModel)
        {
            var model = pModel as EVVAVEXDataModel;

            // Each test captures its own references to the model's tables when it is constructed
            // here.
            TestList = new ValidationTestList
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
