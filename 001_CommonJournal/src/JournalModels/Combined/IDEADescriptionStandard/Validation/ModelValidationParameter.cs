/*
 * Pairs a journal data model with the validation tests to run against it; both properties can be
 * set and start as null.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation
{
    public class ModelValidationParameter
    {
        public AJournalDataModel ModelToValidate { get; set; }
        public ValidationTestList TestsToRun { get; set; }
    }
}
