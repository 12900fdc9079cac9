/*
 * Validator for Sam4POS journals whose test list is set to an empty collection, so validation runs
 * no tests.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Sam4POS.Validator
{
    public class Sam4POSValidator : AValidator
    {
    

        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            TestList = new ValidationTestList
                {
                  
                };
        }
    }
}
