using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SalesClear;
using System;
using System.Collections.Generic;

namespace Common_Journal.Converter.IXNOVIK.ServiceReceipt
{
    /// <summary>
    /// Gives an empty sales-clear receipt; the header and content pair is not read.
    /// </summary>
    public static class SalesClearReceiptConverter
    {
         /// <summary>
         /// Gibt ein Verkaufsfreigabebon zurück.
         /// </summary>
         /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        public static SalesClearReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            SalesClearReceipt retVal = new SalesClearReceipt();

            return retVal;
        }
    }
}
