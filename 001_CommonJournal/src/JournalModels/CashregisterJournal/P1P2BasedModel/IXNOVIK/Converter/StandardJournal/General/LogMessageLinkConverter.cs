/*
 * Maps a P1P2BasedRecord onto a LogMessageLink using the first three content fields: field 0
 * becomes the TSESerial bytes, field 1 the signature counter, and field 2 the error text.
 */
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General
{
  public static class LogMessageLinkConverter
  {
    public static CytaNex.IF.LogMessageLink.LogMessageLink Convert(P1P2BasedRecord pContent, ReceiptHeader pHeader)
    {
      LogMessageLink converted = new LogMessageLink();

      // A null record or null content gives an empty LogMessageLink rather than an exception.
      if (pContent == null || pContent.Content == null)
      {
        return converted;
      }

      string currentString = pContent.Content.GetContentAsString(0);
      converted.TSESerial = new ByteList(currentString);
      converted.SignatureCounter = pContent.Content.GetContentAsLong(1);
      converted.Error = pContent.Content.GetContentAsString(2);

      return converted;
    }
  }
}
