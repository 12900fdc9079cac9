/*
 * Searcher type for this model; it adds nothing to AJournalModelSearcher.
 */
using Common_Journal.JournalModels.General.Searcher;

namespace Common_Journal.JournalModels.IDEADesctiptionStandard.Audicon.CurrentVersion.Searcher
{
    public class AudiconAKODKSearcher : AJournalModelSearcher
    {
    }
}
