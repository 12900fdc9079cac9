using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Special;
using System;
using System.Collections.Generic;

namespace Common_Journal.Converter.IXNOVIK.Unknown
{
    /// <summary>
    /// Gives an empty placeholder receipt; the header and content pair is not read.
    /// </summary>
    public static class UnknownReceiptConverter
    {
        /// <summary>
        /// Gibt ein unbekanntes Bon zurück. 
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        public static UnknownReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            UnknownReceipt retVal = new UnknownReceipt();
            return retVal;
        }
    }
}
