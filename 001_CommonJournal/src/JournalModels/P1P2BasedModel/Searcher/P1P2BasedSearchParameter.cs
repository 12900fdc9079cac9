/*
 * Search parameter that adds a record classification to the general journal search criteria.
 */
using Common_Journal.JournalModels.General.Searcher.Para;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.Searcher
{
    public class P1P2BasedSearchParameter : AJournalModelSearchParameter
    {
        public RecordClassification Classification { get; set; }
    }
}
