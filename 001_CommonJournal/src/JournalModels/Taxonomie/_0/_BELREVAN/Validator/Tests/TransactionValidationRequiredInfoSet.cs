/*
 * Registers a transaction-level required-fields test with AValidationTest, passing its name and
 * description to the base, and keeps the given model in Model.
 */
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionValidationRequiredInfoSet : AValidationTest
    {
        public TransactionValidationRequiredInfoSet(TaxonomieJournalDataModel pModel) : base("Transaction: Required-Info-Set", "Checks, if neccessary fields in transactions are set", null)
        {
            Model = pModel;
        }

        /// <summary>
        /// Public, so the model can be replaced after construction.
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        public override void DoValidation()
        {

        }
    }
}
