using System;
using System.Collections.Generic;

using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service;

namespace Common_Journal.Converter.IXNOVIK.ServiceReceipt
{
    /// <summary>
    /// Konverterklasse für ServiceBons die im IXNOVIK vorliegen.
    /// </summary>
    public static class ServiceReceiptConverter
    {
        /// <summary>
        /// Gibt ein ServieBon zurück.
        /// </summary>
        /// <param name="pHeaderContentPair">KeyValuePair; KEY(Header), VALUE(Romveable); Dieses KeyValuePair repräsentiert ein Kassenbon, mit Header und Content (Positionen im Bon).</param>
        public static Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.ServiceReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
        {
            // Keeps every content record as text, so nothing in a service receipt is lost. A null
            // content list is not guarded here.
            Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.ServiceReceipt retVal = new Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.ServiceReceipt
            {
                Texts = pHeaderContentPair.Value.GetAllAsStringList()
            };


            return retVal;
        }
    }
}
