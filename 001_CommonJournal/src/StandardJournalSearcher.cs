/*
 * Searches the receipts of a StandardJournal. StartSearch_Sync checks the parameter and model,
 * then hands off by SearchBy to one private search; each takes the model from the inherited Model
 * through GetModel, walks the Receipts list in order, and adds a SearchResult per hit. Each hit
 * pairs display text with a DataOriginInfo locating the receipt by list index and, for number,
 * date and position-text searches, also by its date and number. Each search returns a fresh list,
 * and an empty list means no hits or no usable model.
 */
using Common_Journal.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Searcher;
using Common_Journal.JournalModels.General.Searcher.Para;
using System;
using System.Linq;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Counting.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . Searcher
{
    public class StandardJournalSearcher : AJournalModelSearcher
    {
        /// <summary>
        /// Returns null when Model is unset or is not a StandardJournal, which every search treats
        /// as an empty result.
        /// </summary>
        private StandardJournal GetModel( )
        {
            return Model as StandardJournal;
        }
        /// <summary>
        /// Returns one result per matching position, not per receipt, so a receipt with two
        /// matching lines appears twice. Only RegistrationReceiptWithPositions receipts are
        /// searched, and SearchedElements is not set here.
        /// </summary>
        private SearchResultList SearchByPostiionText ( string pText )
        {
            SearchResultList returnList = new SearchResultList();
            // Null or empty text returns an empty list; without this check the empty string would
            // match every non-empty position.
            if( string . IsNullOrEmpty ( pText ) )
            {
                return returnList;
            }

            StandardJournal model = GetModel( );
            if( model == null )
            {
                return returnList;
            }

            if( model . Receipts != null )
            {
                foreach( AReceipt receipt in model . Receipts )
                {
                    if( receipt != null && receipt . Header != null )
                    {
                        if( receipt is RegistrationReceiptWithPositions )
                        {
                            RegistrationReceiptWithPositions currentReceipt = receipt as RegistrationReceiptWithPositions;
                            // Built once per receipt before its positions are scanned and shared
                            // by all results from that receipt. IndexOf searches the list again,
                            // so its cost grows with the list, and it gives the first position
                            // holding a receipt equal to this one.
                            DataOriginInfo info = new DataOriginInfo ( )
                            {
                                ReceiptReference = new ReceiptReference ( )
                                {
                                    ReceiptDate = receipt . Header . DateTime,
                                    ReceiptNumber = receipt . Header . ReceiptNumber
                                },
                                IndexReference = model . Receipts . IndexOf ( receipt )
                            };

                            if( currentReceipt . Positions != null )
                            {
                                foreach( ARegistrationReceiptPosition abstractPosition in currentReceipt . Positions )
                                {
                                    if( abstractPosition != null )
                                    {
                                        if( ! string . IsNullOrEmpty ( abstractPosition . PositionText ) )
                                        {
                                            // Case-insensitive substring match: both sides go
                                            // through ToLower with the current culture, so "Water"
                                            // finds "SPARKLING WATER".
                                            if( abstractPosition . PositionText . ToLower ( ) . Contains ( pText . ToLower ( ) ) )
                                            {
                                                SearchResult result = new SearchResult ( info , abstractPosition . PositionText );
                                                returnList . Add ( result );
                                            }
                                        }                                  
                                    }
                                }
                            }
                        }                    
                    }
                }
            }
            return returnList;
        }
        /// <summary>
        /// Exact match on Header.ReceiptNumber. Every receipt with that number is listed, so
        /// several receipts sharing a number give several results; receipts without a header are
        /// skipped.
        /// </summary>
        private SearchResultList SearchByReceiptNumber ( long pNumber )
        {
            SearchResultList returnList = new SearchResultList ( );
            StandardJournal model = GetModel( );
            if( model == null || model . Receipts == null )
            {
                return returnList;
            }

            // Counts every receipt in the list, including null ones and those without a header.
            returnList . SearchedElements = model . Receipts . Count;

            foreach( AReceipt receipt in model . Receipts )
            {
                if( receipt != null )
                {
                    if( receipt . Header != null )
                    {
                        if( receipt . Header . ReceiptNumber == pNumber )
                        {
                            DataOriginInfo info = new DataOriginInfo ( );
                            info . IndexReference = model . Receipts . IndexOf ( receipt );
                            info . ReceiptReference = new ReceiptReference ( receipt . Header . DateTime , receipt . Header . ReceiptNumber );
                            string textToAdd = receipt . GetType ( ) . Name;
                            // Text such as "receipt #42 " plus the short date in the current
                            // culture, a line break and the receipt's runtime type name.
                            SearchResult result = new SearchResult ( info , "receipt #" + receipt . Header . ReceiptNumber . ToString ( ) + " " + receipt . Header . DateTime . ToShortDateString ( ) + "\n" + textToAdd );
                           
                            returnList . Add ( result );

                        }

                    }
                }
            }

            return returnList;
        }
        /// <summary>
        /// Matches the calendar day only, so any receipt from that day matches whatever the time of
        /// pDate.
        /// </summary>
        private SearchResultList SearchByDate ( DateTime pDate )
        {
            SearchResultList returnList = new SearchResultList ( );
            StandardJournal model = GetModel( );
            if( model == null || model . Receipts == null )
            {
                return returnList;
            }

            returnList . SearchedElements = model . Receipts . Count;

            foreach( AReceipt receipt in model . Receipts )
            {
                if( receipt != null)
                {
                    if(receipt.Header != null)
                    {
                        if(IsInTimeRange(receipt.Header.DateTime , pDate))
                        {
                            SearchResult result = new SearchResult ( new DataOriginInfo ( ) { IndexReference = model . Receipts . IndexOf ( receipt ) , ReceiptReference = new ReceiptReference ( receipt . Header . DateTime , receipt . Header . ReceiptNumber ) } , "receipt #" + receipt . Header . ReceiptNumber . ToString ( ) + " " + receipt . Header . DateTime . ToShortDateString ( ) );
                            returnList . Add ( result );
                        }
                    }
                }
            }

            return returnList;
        }

        /// <summary>
        /// Compares year, month and day and ignores time and DateTimeKind: a receipt at 23:30
        /// matches a search date at 00:00 on the same day.
        /// </summary>
        private static bool IsInTimeRange ( DateTime pDate , DateTime pDateTime )
        {
            return pDate . Year == pDateTime . Year && pDate . Month == pDateTime . Month && pDate . Day == pDateTime . Day;
        }

        /// <summary>
        /// Matches on ReceiptMainType; pPara must be non-null once a receipt with a header is
        /// reached. The DataOriginInfo carries only the index, no receipt reference.
        /// </summary>
        private SearchResultList SearchByReceiptType ( ReceiptTypeSearchParameter pPara )
        {
            SearchResultList returnList = new SearchResultList ( );
            StandardJournal model = GetModel( );
            if(model != null )
            {
                if( model . Receipts != null )
                {
                    returnList . SearchedElements = model . Receipts . Count;
                    foreach( AReceipt receipt in model . Receipts )
                    {
                        if(receipt != null )
                        {
                            if(receipt . Header != null )
                            {
                                if( receipt . ReceiptMainType == pPara . ReceiptMainType )
                                {
                                    DataOriginInfo info = new DataOriginInfo ( ) { IndexReference = model . Receipts . IndexOf ( receipt ) };

                                    string text = "#" + receipt . Header . ReceiptNumber . ToString ( ) + " " + receipt . Header . DateTime . ToShortDateString ( ) + "\n";
                                    text += receipt . GetType ( ) . Name;

                                    // Reports also get their mode and interval, appended right
                                    // after the type name with no space before the mode.
                                    if( receipt is AReport )
                                    {
                                        AReport report = receipt as AReport;
                                        text += report . ReportMode.ToString ( ) + " " + report . ReportInterval.ToString ( );
                                    }

                                    SearchResult result = new SearchResult ( info , text );
                                    returnList . Add ( result );
                                }
                            }
                        }
                    }
                }
            }
            return returnList;
        }


        /// <summary>
        /// Entry point: a null parameter, a missing journal or a missing receipts list returns an
        /// empty result.
        /// </summary>
        public override SearchResultList StartSearch_Sync ( AJournalModelSearchParameter pPara )
        {
            SearchResultList results = new SearchResultList ( );
            if( pPara == null )
            {
                return results;
            }
            StandardJournal model = GetModel( );
            if( model == null || model . Receipts == null )
            {
                return results;
            }
            // Only the early returns above hand back this list; each branch below replaces it, so
            // the caller's SearchedElements comes from the chosen search, and the tax-rate,
            // table-number and position-text searches do not set it.
            results . SearchedElements = model . Receipts . Count;
            switch( pPara . SearchBy )
            {
                case SearchBy . ByReceiptNumber:
                    results = SearchByReceiptNumber ( pPara . ReceiptNumber );
                    break;
                case SearchBy . ByDate:
                    results = SearchByDate ( pPara . Date );
                    break;
                case SearchBy . ByReceiptType:
                    results = SearchByReceiptType ( pPara . ReceiptTypeParameter );
                    break;
                case SearchBy . ByTableNumber:
                    results = SearchByTableNumber ( pPara . TableNumber );
                    break;
                case SearchBy . NotesExist:
                    results = SearchNotesExists ( );
                    break;
                case SearchBy . PositionText:
                    results = SearchByPostiionText ( pPara . Text );
                    break;
                // Any SearchBy value not listed above runs the tax-rate search.
                default:
                    //by taxrate
                    results = SearchByUsedTaxrate ( pPara . Taxrate );
                    break;
            }
            return results;
        }

        /// <summary>
        /// Only TaxableReceipt receipts are checked, and null entries fail the is test. Rates match
        /// by decimal value, so 19 and 19.00 are equal; a receipt listing the rate in two tax
        /// entries yields two results.
        /// </summary>
        private SearchResultList SearchByUsedTaxrate ( decimal pTaxrate )
        {
            SearchResultList returnList = new SearchResultList ( );
            StandardJournal model = GetModel( );
            if( model != null )
            {
                if( model . Receipts != null )
                {
                    foreach( AReceipt receipt in model . Receipts )
                    {
                        if(receipt is TaxableReceipt)
                        {
                            TaxableReceipt currentReceipt = receipt as TaxableReceipt;

                            if( currentReceipt . Taxes != null )
                            {
                                foreach( RegistrationReceiptTaxRate tax in currentReceipt . Taxes )
                                {
                                    if( tax . Rate == pTaxrate )
                                    {
                                        DataOriginInfo info = new DataOriginInfo ( ) { IndexReference = model . Receipts . IndexOf ( receipt ) };
                                        // Reads Header without a null check, so a matching receipt
                                        // must have one. The text ends with the tax entry's own
                                        // ToString.
                                        string textToAdd = receipt . Header . DateTime . ToString ( ) + " #" + receipt . Header . ReceiptNumber . ToString ( ) + " \n" + receipt . GetType ( ) . Name + "\n" + tax;
                                        SearchResult result = new SearchResult ( info , textToAdd );
                                        returnList . Add ( result );
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Only ATableReceipt receipts with exactly that table number match, one result per
        /// receipt. Header is read without a null check.
        /// </summary>
        private SearchResultList SearchByTableNumber ( long pTableNumber )
        {
            SearchResultList returnList = new SearchResultList ( );

            StandardJournal model = GetModel( );
            if(model != null )
            {
                if( model . Receipts != null)
                {
                    foreach(AReceipt receipt in model . Receipts )
                    {
                        // The is test guards the cast, so null entries and other receipt types are
                        // passed over.
                        if(receipt is ATableReceipt && (receipt as ATableReceipt).TableNumber == pTableNumber )
                        {
                            DataOriginInfo info = new DataOriginInfo ( ) { IndexReference = model . Receipts . IndexOf ( receipt ) };
                            string textToAdd = receipt . Header . DateTime . ToString ( ) + " #" + receipt . Header . ReceiptNumber . ToString ( ) + " \n" + receipt . GetType ( ) . Name;
                            SearchResult result = new SearchResult ( info, textToAdd );
                            returnList . Add ( result );
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Receipts are listed only when NotesExists is true and GetNotes returns non-null; the
        /// result text is the notes' ToString.
        /// </summary>
        private SearchResultList SearchNotesExists ( )
        {
            SearchResultList returnList = new SearchResultList ( );
            StandardJournal model = GetModel( );
            if( model == null || model . Receipts == null )
            {
                return returnList;
            }
            returnList . SearchedElements = model . Receipts . Count;

            foreach( AReceipt receipt in model . Receipts )
            {
                if(receipt != null )
                {
                    if(receipt.NotesExists())
                    {
                        DataOriginInfo info = new DataOriginInfo ( ) { IndexReference = model . Receipts . IndexOf ( receipt ) };
                        object notes = receipt.GetNotes();
                        if(notes != null)
                        {
                            SearchResult result = new SearchResult ( info , notes.ToString() );
                            returnList . Add ( result );
                        }
                    }
                }
            }
            return returnList;
        }
    }
}
