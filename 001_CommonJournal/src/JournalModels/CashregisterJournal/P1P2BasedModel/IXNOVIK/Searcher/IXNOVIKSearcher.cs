using Common_Journal.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Version;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Searcher
{
    /// <summary>
    /// Searcher for IXNOVIK journals. It adds nothing of its own, so all search behaviour comes from
    /// P1P2BasedSearcher.
    /// </summary>
    public class IXNOVIKSearcher : P1P2BasedSearcher
    {
        public IXNOVIKSearcher() : base()
        {

        }
    }
}
