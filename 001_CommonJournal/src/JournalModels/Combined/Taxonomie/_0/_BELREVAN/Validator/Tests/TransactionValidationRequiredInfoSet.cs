/*
 * Carries the model for a required-fields check at transaction level. DoValidation has an empty
 * body, so running this test adds no results and reports no progress.
 */
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using System;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class TransactionValidationRequiredInfoSet : AValidationTest
    {
        public TransactionValidationRequiredInfoSet(TaxonomieJournalDataModel pModel) : base("Transaction: Required-Info-Set", "Checks, if neccessary fields in transactions are set")
        {
            Model = pModel;
        }
        /// <summary>
        /// Null when the validator passed a model of another type.
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        public override void DoValidation()
        {
        }
    }
}
