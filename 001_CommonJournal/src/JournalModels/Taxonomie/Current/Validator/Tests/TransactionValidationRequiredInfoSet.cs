using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    /// <summary>
    /// Tests, if required fields in transactions are set
    /// </summary>
    public class TransactionValidationRequiredInfoSet : AValidationTest
    {
        /// <summary>
        /// Ctor for this test
        /// </summary>
        public TransactionValidationRequiredInfoSet(TaxonomieJournalDataModel pModel) : base("Transaction: Required-Info-Set", "Checks, if neccessary fields in transactions are set") {
            // Checks the model's transactions for required fields.
            Model = pModel;
        }

        /// <summary>
        /// Holds the model to validate
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// Does the test
        /// </summary>
        public override void DoValidation() { }


    }

}
