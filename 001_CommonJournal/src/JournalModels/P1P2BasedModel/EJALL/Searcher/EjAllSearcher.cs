/*
 * Gives EJALL its own searcher type, which adds nothing and inherits all behaviour from
 * P1P2BasedSearcher.
 */
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Searcher;

namespace Common_Journal.JournalModels.P1P2BasedModel.EJALL.Searcher
{
	public class EjAllSearcher : P1P2BasedSearcher
	{
	}
}
