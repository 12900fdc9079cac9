/*
 * Defines a test named "Security reference integrity" whose DoValidation has an empty body, so
 * running it records no messages. StandardJournalValidator does not register it.
 */
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class ReferencesExistsTest : AStandardJournalValidationTest
    {
        #region Constructors

        public ReferencesExistsTest(StandardJournal pModel) : base(
            pModel,"Security reference integrity",
            "Tests, if all references from journal-file exists in security"
            )
        {

        }
        #endregion

        public override void DoValidation()
        {
        }

    }
}
