/*
 * Audicon AKO searcher that adds nothing to the AJournalModelSearcher base.
 */
using Common_Journal.JournalModels.General.Searcher;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Audicon.CurrentVersion.Searcher
{
    public class AudiconAKODKSearcher : AJournalModelSearcher
    {
    }
}
