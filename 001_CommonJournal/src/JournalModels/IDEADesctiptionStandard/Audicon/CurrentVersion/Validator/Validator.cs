/*
 * Validator subclass for this table set; it is built without arguments, and InitTests receives the
 * data model to validate.
 */
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Validator
{
    public class Validator : AValidator
    {
        public Validator()
        {

        }

        public override void InitTests(AJournalDataModel pModelToValidate)
        {
        }
    }
}
