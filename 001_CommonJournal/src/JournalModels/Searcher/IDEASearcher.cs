/*
 * Searches the receipt table of an EVVAVEX data model and returns the hits as SearchResult
 * entries. StartSearch picks one helper according to SearchBy. Each helper fetches the model
 * through GetModel and scans every receipt row. For each match it builds a DataOriginInfo that
 * points at the table name and the row's PkID, plus a two-line display text: date and receipt
 * number, then either the notes or the receipt type. Searches by date or receipt type return an
 * empty list, and any other SearchBy value throws.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using Common_Journal.JournalModels.Tables.Receipt;

namespace Common_Journal.JournalModels.Searcher
{
    /// <summary>
    /// [IDEASearcher .CS]
    /// Special-searcher for the IDEA-data-model
    /// Date of creation: 27-Feb-2023
    /// </summary>
    public class IDEASearcher : AJournalModelSearcher
    {
        /// <summary>
        /// The parameter object carries every criterion, but only the one matching SearchBy is
        /// read, for example ReceiptNumber for ByReceiptNumber.
        /// </summary>
        public override SearchResultList StartSearch(AJournalModelSearchParameter pPara)
        {
            SearchResultList searchResultList = new SearchResultList();

            switch (pPara.SearchBy)
            {
                case SearchBy.ByReceiptNumber:
                    searchResultList = SearchByReceiptNumber(pPara.ReceiptNumber);
                    break;
                case SearchBy.NotesExist:
                    searchResultList = SearchByNotes();
                    break;
                case SearchBy.ByTableNumber:
                    searchResultList = SearchByTableNumber(pPara.TableNumber);
                    break;
                // ByDate and ByReceiptType are accepted but run no search, which leaves the empty
                // list created above.
                case SearchBy.ByDate:
                case SearchBy.ByReceiptType:
                    break;
                default:
                    // Raised for any SearchBy value not listed above.
                    throw new ArgumentOutOfRangeException();
            }

            var model = GetModel();

            if (searchResultList != null && model != null && model.ReceiptTable != null && model.ReceiptTable.Rows != null)
            {
                // SearchedElements is the full receipt-row count, not the number of hits. It is
                // set only when the model and its receipt table are present, as in the helpers.
                searchResultList.SearchedElements = model.ReceiptTable.Rows.Count;
            }

            return searchResultList;
        }

        private SearchResultList SearchByNotes()
        {
            SearchResultList results = new SearchResultList();

            var model = GetModel();
            if (model != null && model.ReceiptTable != null && model.ReceiptTable.Rows != null)
            {
                foreach (var row in model.ReceiptTable.Rows)
                {
                    // A row qualifies when it has at least one note; NotesAsSingleString puts all
                    // of its notes under the date line of the display.
                    if (row != null && row.Notes != null && row.Notes.Count > 0)
                    {
                        // The origin uses the row's PkID, not its position in the list, so the hit
                        // can be located by primary key.
                        DataOriginInfo dataReference = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(model.ReceiptTable.TableName, row.PkID)
                        };

                        string display = row.Date + " #" + row.ReceiptNumber + "\n" + row.NotesAsSingleString;

                        SearchResult searchResult = new SearchResult(dataReference, display);

                        results.Add(searchResult);
                    }
                }
            }

            return results;
        }


        /// <summary>
        /// Searches the receipt-table for receipts with the given receipt-number
        /// </summary>
        /// <param name="pReceiptNumber"></param>
        private SearchResultList SearchByReceiptNumber(long pReceiptNumber)
        {
            SearchResultList results = new SearchResultList();

            var model = GetModel();
            if (model != null && model.ReceiptTable != null && model.ReceiptTable.Rows != null)
            {
                foreach (ReceiptRow row in model.ReceiptTable.Rows)
                {
                    // Exact equality on ReceiptNumber, so every row carrying that number becomes a
                    // separate hit.
                    if (row.ReceiptNumber == pReceiptNumber)
                    {
                        DataOriginInfo dataReference = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(model.ReceiptTable.TableName, row.PkID)
                        };

                        string display = row.Date + " #" + row.ReceiptNumber + "\n" + row.ReceiptType;

                        SearchResult searchResult = new SearchResult(dataReference, display);

                        results.Add(searchResult);
                    }
                }
            }

            return results;
        }
        /// <summary>
        /// Searches the receipt-table for receipts with the given table-number
        /// </summary>
        /// <param name="pTableNumber"></param>
        private SearchResultList SearchByTableNumber(long pTableNumber)
        {

            SearchResultList results = new SearchResultList();
            var model = GetModel();
            if (model != null && model.ReceiptTable != null && model.ReceiptTable.Rows != null)
            {
                foreach (ReceiptRow row in model.ReceiptTable.Rows)
                {
                    // Exact match on TableNumber; the display text has the same form as in the
                    // receipt-number search.
                    if (row.TableNumber == pTableNumber)
                    {
                        DataOriginInfo dataReference = new DataOriginInfo()
                        {
                            TableReference = new TableOriginInfo(model.ReceiptTable.TableName, row.PkID)
                        };

                        string display = row.Date + " #" + row.ReceiptNumber + "\n" + row.ReceiptType;

                        SearchResult searchResult = new SearchResult(dataReference, display);

                        results.Add(searchResult);
                    }
                }
            }

            return results;
        }

        /// <summary>
        /// Returns null when the base model is not an EVVAVEXDataModel, and the helpers then return
        /// an empty list.
        /// </summary>
        private EVVAVEXDataModel GetModel()
        {
            return Model as EVVAVEXDataModel;
        }

    }
}
