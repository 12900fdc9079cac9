/*
 * Taxonomy searcher that adds no members and inherits all behaviour from AJournalModelSearcher.
 */
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Searcher
{
    public class Searcher : AJournalModelSearcher
    {
    }
}
