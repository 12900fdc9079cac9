/*
 * Wraps a header's content records into a generic ServiceReceipt, whose Texts come from
 * GetAllAsStringList on the record list.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.ServiceReceipt
{
  public static class ServiceReceiptConverter
  {
    public static Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.ServiceReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
    {
      // Value must not be null here, since GetAllAsStringList is called on it without a check.
      return new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.ServiceReceipt
      {
        Texts = pHeaderContentPair.Value.GetAllAsStringList()
      };
    }
  }
}
