/*
 * Gives the EJALL journal format its own searcher type; it declares no members, so every search
 * operation comes unchanged from P1P2BasedSearcher.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.CashregisterJournal.DailyCashValueJournal.Normal;
using Common_Journal.JournalModels.CashregisterJournal.DailyCashValueJournal.Normal.Record;
using Common_Journal.JournalModels.CashregisterJournal.DailyCashValueJournal.Normal.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Interpreter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.DailyCashValues;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Searcher;
using Common_Journal.JournalModels.CashregisterJournal.UniqueRecordTypes;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.ModelDescription.EJOURNAL;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Searcher
{
    /// <summary>
    /// Because nothing is overridden, changing P1P2BasedSearcher changes EJALL searching too, and
    /// an EjAllSearcher can be used wherever a P1P2BasedSearcher is expected.
    /// </summary>
    public class EjAllSearcher : P1P2BasedSearcher
    {
    }
}
