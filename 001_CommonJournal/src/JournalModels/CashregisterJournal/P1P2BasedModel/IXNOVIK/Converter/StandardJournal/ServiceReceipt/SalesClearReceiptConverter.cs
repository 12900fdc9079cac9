/*
 * Returns a new SalesClearReceipt with no properties set; neither the header nor the record list
 * passed in is read.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.ServiceReceipt
{
  public static class SalesClearReceiptConverter
  {
    public static SalesClearReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
    {
      // The result is a fresh object even when the pair's list is null.
      SalesClearReceipt salesClearReceipt = new SalesClearReceipt
      {

      };
      return salesClearReceipt;
    }
  }
}
