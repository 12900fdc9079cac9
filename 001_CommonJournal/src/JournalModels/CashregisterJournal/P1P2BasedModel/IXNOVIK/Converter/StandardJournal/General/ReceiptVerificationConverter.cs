/*
 * Reads a record's first content field as text and hands it to VerifyableData2StringConverter,
 * returning its DirectlyVerifyableSecurityData.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using CytaNex.IF;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General
{
  public static class ReceiptVerificationConverter
  {
    public static DirectlyVerifyableSecurityData Convert(P1P2BasedRecord pContent, ReceiptHeader pHeader)
    {
      // A missing record or missing content yields null, not an empty object.
      if (pContent == null || pContent.Content == null)
      {
        return null;
      }

      string transferString = pContent.Content.GetContentAsString(0);
      return VerifyableData2StringConverter.Convert(transferString);
    }
  }
}
