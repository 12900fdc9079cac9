/*
 * Defines a test named TSE-Payload-Test whose DoValidation has an empty body, so running it
 * records no messages. StandardJournalValidator does not add this test to its list.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// Checks, if the content given to the TSE complies to standard
    /// </summary>
    public class ContentTest : AStandardJournalValidationTest
    {
        public ContentTest(StandardJournal pJournal)
            :base(pJournal,"TSE-Payload-Test",
                 "Checks, of the correct content was giving to the TSE"
                )
        {

        }

        public override void DoValidation()
        {
        }
    }
}
