/*
 * Declares IXNOVIKSearcher, which adds nothing to P1P2BasedSearcher.
 */
using Common_Journal.JournalModels.P1P2BasedModel.Searcher;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Searcher
{
    public class IXNOVIKSearcher : P1P2BasedSearcher{}
}
