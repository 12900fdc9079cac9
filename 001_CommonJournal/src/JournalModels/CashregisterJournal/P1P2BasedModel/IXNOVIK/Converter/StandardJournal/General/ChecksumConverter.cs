/*
 * Builds a CheckSum from one P1P2BasedRecord by taking the record's first content field as text;
 * no other field is read.
 */
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.MetadataPlan;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General
{
  public static class ChecksumConverter
  {
    public static CheckSum Convert(P1P2BasedRecord pContent)
    {
      CheckSum converted=new CheckSum();
      RecordContent content=pContent.Content;

      // Only AsString is filled, copied unchanged from the field at Index1P2.First.
      converted.AsString = content.GetContentAsString(Index1P2.First);

      return converted;
    }
  }
}
