/*
 * Supplies the taxonomy journal's validation tests: InitTests adds seven test instances to the
 * base TestList in a fixed order, each built on the model being validated. The model is cast with
 * as, so a model of any other type reaches every test as null.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator
{
    public class Validator : AValidator
    {
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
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
