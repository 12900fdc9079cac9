/*
 * Registers the seven tests for cash statement journal models into the inherited test list, in a
 * fixed order.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator
{
    public class Validator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            // Each test gets the model cast with as, so a model of another type is passed as null,
            // and TransactionSumTest then returns without producing any results.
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
