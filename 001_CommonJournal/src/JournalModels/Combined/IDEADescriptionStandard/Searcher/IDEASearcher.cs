/*
 * Searches the receipt table of the loaded data model and turns each matching receipt row into a
 * search result that points back to that row by table name and primary key. StartSearch_Sync picks
 * one of three private scans by the requested search kind. Each scan reads the model through
 * GetModel and walks ReceiptTable.Rows in order. Every result carries a two-line text: the receipt
 * date and number, then either the receipt type or the joined notes. After the scan, the total
 * number of receipt rows is stored on the list as the count of searched elements.
 */
using System;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Searcher
{
    public class IDEASearcher : AJournalModelSearcher
    {
        #region Overrides of AJournalModelSearcher

        public override SearchResultList StartSearch_Sync(AJournalModelSearchParameter pPara)
        {
            var tList = new SearchResultList();
            // ByDate and ByReceiptType run no scan, so they return an empty list that still gets
            // the row count below; any other value throws ArgumentOutOfRangeException.
            switch (pPara.SearchBy)
            {
                case SearchBy.ByReceiptNumber:
                    tList = SearchByReceiptNumber(pPara.ReceiptNumber);
                    break;
                case SearchBy.ByTableNumber:
                    tList = SearchByTableNumber(pPara.TableNumber);
                    break;
                case SearchBy.NotesExist:
                    tList = SearchByNotes();
                    break;
                case SearchBy.ByDate:
                case SearchBy.ByReceiptType:
                    break;
                default: throw new ArgumentOutOfRangeException();
            }
            var tDataModel = GetModel();

            if (tList != null && tDataModel != null && tDataModel.ReceiptTable != null && tDataModel.ReceiptTable.Rows != null) // can be null for invalid searches.
            {
                // Counts the searched rows only when the model and its ReceiptTable are present,
                // using the same null checks as the search methods.
                tList.SearchedElements = tDataModel.ReceiptTable.Rows.Count;
            }

            return tList;
        }

        /// <summary>
        /// Collects receipts that have at least one note; null rows and rows whose Notes is null or
        /// empty are skipped, and the text ends with NotesAsSingleString instead of the receipt
        /// type.
        /// </summary>
        private SearchResultList SearchByNotes()
        {
            var tList = new SearchResultList();
            var tDataModel = GetModel();
            if (tDataModel != null && tDataModel.ReceiptTable != null && tDataModel.ReceiptTable.Rows != null)
            {
                foreach (var tRow in tDataModel.ReceiptTable.Rows)
                {
                    if (tRow != null && tRow.Notes != null && tRow.Notes.Count > 0)
                    {
                        DataOriginInfo Origin = new DataOriginInfo();
                        Origin.TableReference = new TableOriginInfo(tDataModel.ReceiptTable.TableMetadata.Name, tRow.PkID);
                        // For receipt number 42 the text is the date, a space, "#42", a line
                        // break, then the notes joined into one string.
                        var tInfo = tRow.Date + " " + "#" + tRow.ReceiptNumber + "\n" + tRow.NotesAsSingleString;
                        var tResult = new SearchResult(Origin, tInfo);
                        tList.Add(tResult);
                    }
                }
            }
            return tList;
        }

        /// <summary>
        /// Exact match on ReceiptNumber, so several rows with the same number each give their own
        /// result, in table order; a missing model or table gives an empty list.
        /// </summary>
        private SearchResultList SearchByReceiptNumber(long pReceiptNumber)
        {
            var tList = new SearchResultList();
            var tDataModel = GetModel();
            if (tDataModel != null && tDataModel.ReceiptTable != null && tDataModel.ReceiptTable.Rows != null)
            {
                foreach (var tRow in tDataModel.ReceiptTable.Rows)
                {
                    if (tRow.ReceiptNumber == pReceiptNumber)
                    {
                        DataOriginInfo Origin = new DataOriginInfo();
                        Origin.TableReference = new TableOriginInfo(tDataModel.ReceiptTable.TableMetadata.Name, tRow.PkID);
                        var tInfo = tRow.Date + " " + "#" + tRow.ReceiptNumber + "\n" + tRow.ReceiptType;
                        var tResult = new SearchResult(Origin, tInfo);
                        tList.Add(tResult);
                    }
                }
            }
            return tList;
        }

        /// <summary>
        /// Same scan and result text as SearchByReceiptNumber, but it matches on TableNumber.
        /// </summary>
        private SearchResultList SearchByTableNumber(long pTableNumber)
        {
            var tList = new SearchResultList();
            EVVAVEXDataModel tDataModel = GetModel();
            if (tDataModel != null && tDataModel.ReceiptTable != null && tDataModel.ReceiptTable.Rows != null)
            {
                foreach (ReceiptRow tRow in tDataModel.ReceiptTable.Rows)
                {
                    if (tRow.TableNumber == pTableNumber)
                    {
                        DataOriginInfo Origin = new DataOriginInfo();
                        Origin.TableReference = new TableOriginInfo(tDataModel.ReceiptTable.TableMetadata.Name, tRow.PkID);
                        var tInfo = tRow.Date + " " + "#" + tRow.ReceiptNumber + "\n" + tRow.ReceiptType;
                        var tResult = new SearchResult(Origin, tInfo);
                        tList.Add(tResult);
                    }
                }
            }
            return tList;
        }

        private EVVAVEXDataModel GetModel()
        {
            // Returns null when Model is not an EVVAVEXDataModel, so the search methods return an
            // empty list.
            return Model as EVVAVEXDataModel;
        }

        #endregion Overrides of AJournalModelSearcher
    }
}
