/*
 * Adds no members to AJournalModelSearcher, so all behavior is inherited.
 */
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;

namespace Common_Journal.JournalModels.Taxonomie.Current.Searcher
{
    public class Searcher: AJournalModelSearcher
    {
    }
}
