/*
 * Searches the receipts of a standard journal by one criterion at a time and returns the hits as a
 * SearchResultList. StartSearch is the only public entry point. It rejects a null parameter or a
 * journal without receipts, starts progress reporting, picks one private search by SearchBy, and
 * then ends the progress. Each private search walks the journal's receipt list and tests one
 * property of each receipt. For every hit it builds a DataOriginInfo that points back to the
 * receipt's list index, and in some searches its number and end time, together with a short
 * display text.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;

namespace Common_Journal.JournalModels.StandardJournal.Current.Searcher
{
    public class StandardJournalSearcher : AJournalModelSearcher
    {
        /// <summary>
        /// Model comes from the base class. When it is not a StandardJournal, this returns null and
        /// every search below yields an empty list.
        /// </summary>
        private StandardJournal GetModel()
        {
            return Model as StandardJournal;
        }

        /// <summary>
        /// Finds registration receipts whose position texts contain pText, ignoring case; this
        /// search does not set SearchedElements.
        /// </summary>
        private SearchResultList SearchByPostiionText(String pText)
        {
            SearchResultList ret = new SearchResultList();

            // A null or empty search text matches nothing rather than everything.
            if (String.IsNullOrEmpty(pText)) return ret;

            var model = GetModel();
            if (model == null) return ret;


            if (model.Receipts != null)
            {
                foreach (AReceipt receipt in model.Receipts)
                {
                    // Only receipts that carry positions and a header are examined, because the
                    // origin needs the header's end time and number.
                    if (receipt != null && receipt.Header != null &&
                        receipt is RegistrationReceiptWithPositions)
                    {
                        RegistrationReceiptWithPositions taxable = receipt as RegistrationReceiptWithPositions;
                        // One origin is built per receipt and shared by all its matching
                        // positions, so a receipt with two matching positions yields two results
                        // with the same origin.
                        DataOriginInfo info = new DataOriginInfo
                                                  {
                                                      ReceiptReference = new ReceiptReference
                                                                             {
                                                                                 ReceiptDate = receipt.Header.EndDateTime,
                                                                                 ReceiptNumber =
                                                                                     receipt.Header.ReceiptNumber
                                                                             },
                                                      IndexReference = model.Receipts.IndexOf(receipt)
                                                  };

                        if (taxable.Positions != null)
                        {
                            foreach (ARegistrationReceiptPosition pos in taxable.Positions)
                            {
                                
                                if (pos != null && !String.IsNullOrEmpty(pos.PositionText))
                                {
                                    // Both sides are lowercased with the current culture, which
                                    // makes this a case-insensitive substring test: "Cola" becomes
                                    // "cola", which is found in "coca-cola 0.5l".
                                    String mark = pos.PositionText.ToLower();
                                    if (mark.Contains(pText.ToLower()))
                                    {
                                        SearchResult r = new SearchResult(info,(pos.PositionText));
                                        ret.Add(r);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses exact equality on the header's receipt number. Every receipt that carries that
        /// number produces its own result.
        /// </summary>
        private SearchResultList SearchByReceiptNumber(long pNumber)
        {
            SearchResultList ret = new SearchResultList();

            StandardJournal journal = GetModel();
            if (journal == null || journal.Receipts == null) return ret;

            // The total is set up front, so the count covers the whole journal and not only the
            // hits.
            ret.SearchedElements = journal.Receipts.Count;

            foreach (AReceipt receipt in journal.Receipts)
            {
                ret.IncreaseSearchedElements(1);

                if (receipt != null && receipt.Header != null && receipt.Header.ReceiptNumber == pNumber)
                {
                    DataOriginInfo info = new DataOriginInfo
                                              {
                                                  IndexReference = journal.Receipts.IndexOf(receipt),
                                                  ReceiptReference =
                                                      new ReceiptReference(receipt.Header.EndDateTime,
                                                                               receipt.Header.ReceiptNumber)
                                              };
                    // The runtime class name goes into the display text, so the user can see which
                    // kind of receipt matched.
                    String forInfoSimple = receipt.GetType().Name;

                    // Display text looks like "receipt #42 " plus the short date of the end time,
                    // then the class name on a new line.
                    SearchResult result = new SearchResult(info, "receipt #" + receipt.Header.ReceiptNumber + 
                        " " +  
                        receipt.Header.EndDateTime.ToShortDateString() + "\n" + 
                        forInfoSimple);

                    ret.Add(result);
                }
            }
            return ret;
        }

        /// <summary>
        /// Matches receipts whose EndDateTime falls on the same calendar day as pDate; the start
        /// time of the receipt plays no part.
        /// </summary>
        private SearchResultList SearchByDate(DateTime pDate)
        {
            SearchResultList ret = new SearchResultList();
            
            StandardJournal journal = GetModel();
            if (journal == null || journal.Receipts == null) return ret;
            
            ret.SearchedElements = journal.Receipts.Count;

            
            foreach (AReceipt receipt in journal.Receipts)
            {
                ret.IncreaseSearchedElements(1);

                if (receipt != null && receipt.Header != null)
                {
                    DateTime info = receipt.Header.EndDateTime;

                    if (IsInTimeRange(info, pDate))
                    {
                        DataOriginInfo infoReceipt = new DataOriginInfo
                                                         {
                                                             IndexReference = journal.Receipts.IndexOf(receipt),
                                                             ReceiptReference =
                                                                 new ReceiptReference(receipt.Header.EndDateTime,
                                                                                          receipt.
                                                                                              Header.ReceiptNumber)
                                                         };
                        var result = new SearchResult(infoReceipt,
                                                      "receipt #" + receipt.Header.ReceiptNumber +
                                                      " " + receipt.Header.EndDateTime.ToShortDateString());
                        ret.Add(result);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Compares only year, month and day, so 00:01 and 23:59 of one day match, while 23:59 and
        /// 00:01 of the next day do not. DateTimeKind is not taken into account.
        /// </summary>
        private static bool IsInTimeRange(DateTime pDate, DateTime pDateTime)
        {
            return pDate.Year == pDateTime.Year && pDate.Month == pDateTime.Month && pDate.Day == pDateTime.Day;
        }

        /// <summary>
        /// pPara is read for every receipt that has a header, so it must not be null when such
        /// receipts exist. The origin of these hits carries only the list index, with no
        /// ReceiptReference.
        /// </summary>
        private SearchResultList SearchByReceiptType(ReceiptTypeSearchParameter pPara)
        {
            SearchResultList ret = new SearchResultList();

            var model = GetModel();
            if (model != null)
            {
                if (model.Receipts != null)
                {
                    ret.SearchedElements = model.Receipts.Count;

                    foreach (AReceipt receipt in model.Receipts)
                    {
                        if (receipt != null && receipt.Header != null && 
                            receipt.ReceiptMainType == pPara.ReceiptMainType)
                        {
                            DataOriginInfo info = new DataOriginInfo
                                                      {
                                                          IndexReference = model.Receipts.IndexOf(receipt)
                                                      };
                            string forInfoSimple = "#" + receipt.Header.ReceiptNumber + " " + 
                                receipt.Header.EndDateTime.ToShortDateString() + "\n";
                            forInfoSimple +=  receipt.GetType().Name;

                            // For reports, the mode and interval are appended to the display text
                            // so that different report runs can be told apart.
                            if (receipt is AReport)
                            {
                                AReport r = receipt as AReport;
                                forInfoSimple += r.ReportMode + " " + r.ReportInterval;
                            }
                            var result = new SearchResult(info,forInfoSimple );
                            
                            ret.Add(result);
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Dispatches to one search and brackets it with InitMainProcess and ReportProcessEnded, so
        /// progress listeners always see a start and an end once the search runs.
        /// </summary>
        public override SearchResultList StartSearch(AJournalModelSearchParameter pPara)
        {
            SearchResultList results = new SearchResultList();

            if (pPara == null) return results;

            var model = GetModel();
            // These early returns happen before InitMainProcess, so in that case no progress is
            // started and none is ended.
            if (model == null || model.Receipts == null) return results;

            InitMainProcess("Searching", model.Receipts.Count);

            results.SearchedElements = model.Receipts.Count;

            // Each branch replaces results with the list built by the chosen search.
            switch (pPara.SearchBy)
            {
                case SearchBy.ByReceiptNumber:
                    results = SearchByReceiptNumber(pPara.ReceiptNumber);
                    break;
                case SearchBy.ByDate:
                    results = SearchByDate(pPara.Date);
                    break;
                case SearchBy.ByReceiptType:
                    results = SearchByReceiptType(pPara.ReceiptTypeParameter);
                    break;
                case SearchBy.ByTableNumber:
                    results = SearchByTableNumber(pPara.TableNumber);
                    break;
                case SearchBy.NotesExist:
                    results = SearchNotesExists();
                    break;
                case SearchBy.PositionText:
                    results = SearchByPostiionText(pPara.Text);
                    break;
                // Any SearchBy value not named above falls through to the tax-rate search, which
                // uses pPara.Taxrate.
                default:
                    results = SearchByUsedTaxrate(pPara.Taxrate);
                    break;
            }

            ReportProcessEnded();

            return results;
        }

        /// <summary>
        /// Compares decimal tax rates by value, so 7 matches 7.00. Each matching tax entry gives
        /// one result, so a receipt that lists the same rate twice appears twice.
        /// </summary>
        private SearchResultList SearchByUsedTaxrate(decimal pTaxrate)
        {
            SearchResultList ret = new SearchResultList();

            var model = GetModel();
            if (model != null)
            {
                if (model.Receipts != null)
                {
                    foreach (AReceipt receipt in model.Receipts)
                    {
                        if (receipt is TaxableReceipt)
                        {
                            TaxableReceipt taxable = receipt as TaxableReceipt;
                            if (taxable.Taxes != null)
                            {
                                foreach (var tax in taxable.Taxes)
                                {
                                    if (tax.Rate == pTaxrate)
                                    {
                                        DataOriginInfo info = new DataOriginInfo
                                                                  {
                                                                      IndexReference =
                                                                          model.Receipts.IndexOf(receipt)
                                                                  };
                                        // Unlike the number and date searches, this text uses the
                                        // full EndDateTime string and appends the tax entry's own
                                        // ToString on a last line.
                                        string forInfoSimple = receipt.Header.EndDateTime + " #" +
                                                               receipt.Header.ReceiptNumber + " \n" +
                                                               receipt.GetType().Name + "\n" + tax;

                                        var result = new SearchResult(info, forInfoSimple);
                                        ret.Add(result);
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Only table receipts are considered, and a hit needs an exact table-number match.
        /// </summary>
        private SearchResultList SearchByTableNumber(long pTableNumber)
        {
            SearchResultList ret = new SearchResultList();

            var model = GetModel();
            if (model != null)
            {
                if (model.Receipts != null)
                {
                    foreach (AReceipt receipt in model.Receipts)
                    {
                        if (receipt is ATableReceipt)
                        {
                            ATableReceipt foundtable = receipt as ATableReceipt;
                            if (foundtable.TableNumber == pTableNumber)
                            {
                                DataOriginInfo info = new DataOriginInfo
                                                          {
                                                              IndexReference = model.Receipts.IndexOf(receipt)
                                                          };
                                string
                                    forInfoSimple = receipt.Header.EndDateTime + " #" + receipt.Header.ReceiptNumber +
                                                    " \n" + receipt.GetType().Name;

                                var result = new SearchResult(info, forInfoSimple);

                                ret.Add(result);
                            }
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Lists every receipt that reports notes, using the notes' string form as the display
        /// text.
        /// </summary>
        private SearchResultList SearchNotesExists()
        {
            SearchResultList ret = new SearchResultList();
            StandardJournal journal = GetModel();

            if (journal == null || journal.Receipts == null) return ret;
            
            ret.SearchedElements = journal.Receipts.Count;
            

            foreach (AReceipt receipt in journal.Receipts)
            {
                if (receipt != null)
                {
                    // Progress is advanced once for each non-null receipt. No other search here
                    // advances it per receipt.
                    ReportMainProgress(1);
                    if (receipt.NotesExists())
                    {
                        DataOriginInfo info = new DataOriginInfo
                                                  {
                                                      IndexReference = journal.Receipts.IndexOf(receipt)
                                                  };

                        var notes = receipt.GetNotes();

                        // A receipt that says notes exist but returns null notes produces no
                        // result.
                        if (notes != null)
                        {
                            var result = new SearchResult(info, notes.ToString());
                            ret.Add(result);    
                        }
                    }
                }
            }
            return ret;
        }
    }
}
