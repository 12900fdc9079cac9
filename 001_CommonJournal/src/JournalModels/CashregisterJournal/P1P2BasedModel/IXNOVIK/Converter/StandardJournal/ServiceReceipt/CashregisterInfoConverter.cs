/*
 * Builds a CashregisterInfoReceipt from the content records under one receipt header; the header
 * record itself is never read. The receipt starts with fixed SoftwareName and Brand values. Each
 * record is then checked by ContentType, and for five recognized types its second field fills the
 * matching property. Records without classification or content, receipt text, RFU and other types
 * are skipped. If a type appears more than once, the last record's value is kept.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.ServiceReceipt
{
  public static class CashregisterInfoConverter
  {
    public static CashregisterInfoReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
    {
      CashregisterInfoReceipt  cashregisterInfoReceipt = new CashregisterInfoReceipt {SoftwareName = "Firmware", Brand = "Sampos"};
      // A null record list returns the receipt with only the two fixed values set.
      if (pHeaderContentPair.Value != null)
      {
        foreach (P1P2BasedRecord currentContent in pHeaderContentPair.Value)
        {
          RecordClassification currentClassification = currentContent.Classification;
          if (currentClassification != null && currentContent.Content != null)
          {
            if (currentClassification.ContentType != P2ContentType.ReceiptText &&
                currentClassification.ContentType != P2ContentType.RFU)
            {
              // Every recognized type reads Index1P2.Second; the first field is never used here.
              // For example, an ECRModel record fills CashregisterModel from its second field.
              if (currentClassification.ContentType == P2ContentType.ECRSerial)
              {
                cashregisterInfoReceipt.ECRSerial = currentContent.Content.GetContentAsString(Index1P2.Second);
              }
              else if (currentClassification.ContentType == P2ContentType.ECRModel)
              {
                cashregisterInfoReceipt.CashregisterModel = currentContent.Content.GetContentAsString(Index1P2.Second);
              }
              else if (currentClassification.ContentType == P2ContentType.ECRFirmware)
              {
                cashregisterInfoReceipt.SoftwareVersion = currentContent.Content.GetContentAsString(Index1P2.Second);
              }
              else if (currentClassification.ContentType == P2ContentType.KeyboardKeyType)
              {
                cashregisterInfoReceipt.KeyboardKeyType = currentContent.Content.GetContentAsString(Index1P2.Second);
              }
              else if (currentClassification.ContentType == P2ContentType.TSEWorkingMode)
              {
                cashregisterInfoReceipt.ActiveFiscalRecordingMode = currentContent.Content.GetContentAsString(Index1P2.Second);
              }
            }
          }
        }
      }
      return cashregisterInfoReceipt;
    }
  }
}
