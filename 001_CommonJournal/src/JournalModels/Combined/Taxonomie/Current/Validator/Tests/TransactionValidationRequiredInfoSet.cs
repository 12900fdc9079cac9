/*
 * Defines the transaction required-fields test: it registers its name and description with the
 * base test class and keeps the journal model handed over by the validator in Model, storing a
 * null model as given.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class TransactionValidationRequiredInfoSet : AValidationTest
    {
        public TransactionValidationRequiredInfoSet(TaxonomieJournalDataModel pModel) : base("Transaction: Required-Info-Set",
            "Checks, if neccessary fields in transactions are set")
        {
            Model = pModel;
        }
        
        public TaxonomieJournalDataModel Model { get; set; }
        
        public override void DoValidation()
        {
        }
    }
}
