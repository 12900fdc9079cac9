/*
 * Answers searches over a loaded Sam4POS journal, with the search parameter choosing the mode.
 * Only receipt-type and receipt-number searches yield results, each carrying the entry's index in
 * the journal's Entries list and its head text. The journal comes from the inherited Model. When
 * Model is not a Sam4POSJournal, both searches return empty lists.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Entries;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using Common_Journal.JournalModels.Sam4POS.Entries;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.Sam4POS.Searcher
{
    public class Searcher : AJournalModelSearcher
    {
        public override SearchResultList StartSearch_Sync(AJournalModelSearchParameter pPara)
        {
            var res = new SearchResultList();

            // Date, classification, notes, table number, tax rate, position text and Unknown fall
            // through to an empty result list. A SearchBy value not listed here throws
            // ArgumentOutOfRangeException.
            switch (pPara.SearchBy)
            {
                case SearchBy.ByReceiptType:
                    return GetByType(pPara.ReceiptTypeParameter);
                case SearchBy.ByReceiptNumber:
                    return GetByReceiptNumber(pPara.ReceiptNumber);
                case SearchBy.ByDate:
                    break;
                case SearchBy.ByClassification:
                    break;
                case SearchBy.NotesExist:
                    break;
                case SearchBy.ByTableNumber:
                    break;
                case SearchBy.ByUsedTaxrate:
                    break;
                case SearchBy.Unknown:
                    break;
                case SearchBy.PositionText:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return res;
        }

        private SearchResultList GetByType(ReceiptTypeSearchParameter receiptTypeParameter)
        {
            var slist = new SearchResultList();
            // The requested main type is translated first, so a main type without a mapping throws
            // before any entry is examined.
            Sam4POSEntryType type =ReceiptMainType2Sam4POSType(receiptTypeParameter.ReceiptMainType);
            var journal = Model as Sam4POSJournal;
            if (journal != null)
                foreach (ASam4POSJournalEntry entry in journal.Entries)
                {
                    if (entry.Type == type)
                    {
                        // IndexOf scans the list again and returns the position of the first entry
                        // equal to this one. An entry without a head still matches and gets empty
                        // text.
                        var orInfo = new DataOriginInfo {IndexReference = journal.Entries.IndexOf(entry)};
                        var res = new SearchResult(orInfo, entry.Head != null ? entry.Head.ToString() : string.Empty);
                        slist.Add(res);
                    }
                }
            return slist;
        }

        /// <summary>
        /// Maps the generic receipt categories onto Sam4POS kinds. Service becomes Action and
        /// Registration becomes Transaction, while Unknown, Programming and Report keep their
        /// names; any other value throws.
        /// </summary>
        private Sam4POSEntryType ReceiptMainType2Sam4POSType(General.ReceiptTypeEnum.ReceiptMainType receiptMainType)
        {
            switch (receiptMainType)
            {
                case General.ReceiptTypeEnum.ReceiptMainType.Unknown:
                    return Sam4POSEntryType.Unknown;
                case General.ReceiptTypeEnum.ReceiptMainType.Programming:
                    return Sam4POSEntryType.Programming;
                case General.ReceiptTypeEnum.ReceiptMainType.Service:
                    return Sam4POSEntryType.Action;
                case General.ReceiptTypeEnum.ReceiptMainType.Registration:
                    return Sam4POSEntryType.Transaction;
                case General.ReceiptTypeEnum.ReceiptMainType.Report:
                    return Sam4POSEntryType.Report;
                default:
                    throw new ArgumentOutOfRangeException("receiptMainType");
            }
        }

        private SearchResultList GetByReceiptNumber(long receiptNumber)
        {
            var slist = new SearchResultList();
            var journal = Model as Sam4POSJournal;
            // Entries whose Head is null are skipped. For receipt numbers 5, 7, 5 at positions 0
            // to 2, a search for 5 yields results at indexes 0 and 2, provided IndexOf finds each
            // entry at its own position.
            if (journal != null)
                foreach (var entry in journal.Entries)
                    if (entry.Head != null)
                    {


                        var orInfo = new DataOriginInfo { IndexReference = journal.Entries.IndexOf(entry) };
                        if (entry.Head.ReceiptNumber == receiptNumber)
                        {
                            var res = new SearchResult(orInfo, entry.Head.ToString());
                            slist.Add(res);
                        }
                    }

            return slist;
        }
    }
}
