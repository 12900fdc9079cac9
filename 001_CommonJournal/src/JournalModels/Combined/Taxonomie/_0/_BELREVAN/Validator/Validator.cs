/*
 * Fills the test list for a taxonomy model in the order shown here. Every test gets the model
 * through an `as` cast, so a model of any other type arrives in each test as null instead of
 * raising an exception.
 */
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Test;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests;
using Common_Journal.JournalModels.General.DataModel;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator
{
    public class Validator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            // Required-data checks come before the progression, schema and sum checks in the list.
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
