/*
 * Adds nothing of its own; all behavior comes from AJournalModelSearcher.
 */
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using Common_Journal.SimpleSerializer;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Searcher
{
    public class Searcher : AJournalModelSearcher
    {
    }
}
