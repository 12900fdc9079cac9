/*
 * Builds the test list for validating a Taxonomie journal model: InitTests appends seven tests,
 * each constructed with the same model cast to TaxonomieJournalDataModel.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator
{
    /// <summary>
    /// Validator that validated a taxonomie-model
    /// </summary>
    public class Validator : AValidator
    {
        /// <summary>
        /// Inits the applied list of tests
        /// </summary>
        public override void InitTests(AJournalDataModel pModelToValidate) {
            // The as cast gives null for any other AJournalDataModel subtype, so every test then
            // receives a null Model instead of this line throwing.
            TestList.Add(new RequiredInfoSetTest(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new TransactionValidationRequiredInfoSet(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new ReceiptNumberProgressionTest(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new SchemeValidationTest(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new TransactionSumMatchesCashStatementSumTest(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new TransactionSumTest(pModelToValidate as TaxonomieJournalDataModel));
            TestList.Add(new TransactionLineNumberProgressionTest(pModelToValidate as TaxonomieJournalDataModel));
        }
    }

}
