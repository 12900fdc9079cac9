/*
 * Searcher for this model; all its behaviour comes from AJournalModelSearcher.
 */
using Common_Journal.JournalModels.General.Searcher;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Searcher
{
    public class Searcher : AJournalModelSearcher
    {
    }
}
