/*
 * Builds a TSEInfoReceipt from the content records under one header by dispatching on each
 * record's ContentType. Serial and capacity values come from the second field. The expiration date
 * and the version combine the second and third fields, while custom lines and PIN/PUK options are
 * collected as text. A receipt-text line containing "no tse" ends the scan at once and returns a
 * receipt flagged NoTSEConnected. That receipt keeps only the values read before that line.
 * Records lacking classification or content, RFU and unlisted types are skipped.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.ServiceReceipt
{
  public static class TSEInfoReceiptConverter
  {
    public static TSEInfoReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair)
    {
      TSEInfoReceipt tseInfoReceipt = new TSEInfoReceipt();
      if (pHeaderContentPair.Value != null)
      {
        foreach (P1P2BasedRecord currentContent in pHeaderContentPair.Value)
        {
          RecordClassification currentClassification = currentContent.Classification;
          if (currentClassification != null && currentContent.Content != null)
          {
            if (currentClassification.ContentType != P2ContentType.RFU)
            {
              if (currentClassification.ContentType == P2ContentType.ReceiptText)
              {
                string currentString = currentContent.Content.GetContentAsString(Index1P2.First);
                // The check ignores case, so "NO TSE connected" matches; any other receipt text is
                // skipped.
                if (!string.IsNullOrEmpty(currentString) && currentString.ToLower().Contains("no tse"))
                {
                  tseInfoReceipt.NoTSEConnected = true;
                  return tseInfoReceipt;
                }
              }
              else if (currentClassification.ContentType == P2ContentType.TSESerial)
              {
                // The serial is kept as a ByteList built from the second field's string.
                tseInfoReceipt.Serial = new ByteList(currentContent.Content.GetContentAsString(Index1P2.Second));
              }
              else if (currentClassification.ContentType == P2ContentType.OpenTransactions)
              {
                string currentTSEValue = currentContent.Content.GetContentAsString(Index1P2.Second);
                // Each capacity-type record passes its raw second-field string to Capacity: open
                // transactions, signatures, clients and free space. A repeated type replaces the
                // earlier value.
                tseInfoReceipt.OpenTransactions = new Capacity(currentTSEValue);
              }
              else if (currentClassification.ContentType == P2ContentType.SignatureCounter)
              {
                string currentTSEValue = currentContent.Content.GetContentAsString(Index1P2.Second);
                tseInfoReceipt.Signatures = new Capacity(currentTSEValue);
              }
              else if (currentClassification.ContentType == P2ContentType.RegisteredClients)
              {
                string currentTSEValue = currentContent.Content.GetContentAsString(Index1P2.Second);
                tseInfoReceipt.Clients = new Capacity(currentTSEValue);
              }
              else if (currentClassification.ContentType == P2ContentType.FreeDiscSpace)
              {
                string currentTSEValue = currentContent.Content.GetContentAsString(Index1P2.Second);
                tseInfoReceipt.FreeSpaceFileSystem = new Capacity(currentTSEValue);
              }
              else if (currentClassification.ContentType == P2ContentType.CertificateExpirationDate)
              {
                string value = currentContent.Content.GetContentAsString(Index1P2.Second);
                string time = currentContent.Content.GetContentAsString(Index1P2.Third);
                try
                {
                  // The date and time fields are joined with a space and parsed with the current
                  // culture. If parsing fails, CertificateExpirationDate keeps its earlier value.
                  tseInfoReceipt.CertificateExpirationDate = DateTime.Parse(value + " " + time);
                }
                catch (Exception) { }
              }
              else if (currentClassification.ContentType == P2ContentType.TSEVersion)
              {
                string firmwareVersion = currentContent.Content.GetContentAsString(Index1P2.Second);
                string hardwareVersion = currentContent.Content.GetContentAsString(Index1P2.Third);
                SoftwareVersionNumber firmware = ParseVersionString(firmwareVersion);
                SoftwareVersionNumber hardware = ParseVersionString(hardwareVersion);
                // Firmware comes from the second field and hardware from the third, and both are
                // joined into one "FW: ... HW: ..." text. Each version uses the string form of its
                // SoftwareVersionNumber.
                tseInfoReceipt.VersionInfo = "FW: " + firmware + " HW: " + hardware;
              }
              else if (currentClassification.ContentType == P2ContentType.CustomInfo)
              {
                // All fields of the record are joined into one value, which gets the prefix
                // "Custom: ". The list is created on first use, and empty values add nothing.
                string currentValue = currentContent.Content.GetAllContentAsString();
                if (!string.IsNullOrEmpty(currentValue))
                {
                  if (tseInfoReceipt.CustomInfo == null)
                  {
                    tseInfoReceipt.CustomInfo = new List<string>();
                  }
                  tseInfoReceipt.CustomInfo.Add("Custom: " + currentValue);
                }
              }
              else if (currentClassification.ContentType == P2ContentType.AdminPin || currentClassification.ContentType == P2ContentType.TimeAdminPin || currentClassification.ContentType==P2ContentType.PUK)
              {
                // The option name comes from the first field and its value from the second, so "A"
                // and "B" give "A -> B" through AddCustomInfo.
                string currentOptionString = currentContent.Content.GetContentAsString(Index1P2.First);
                string currentValue = currentContent.Content.GetContentAsString(Index1P2.Second);
                tseInfoReceipt.AddCustomInfo(currentOptionString + " -> " + currentValue);
              }
            }
          }
        }
      }

      return tseInfoReceipt;
    }

    /// <summary>
    /// Only strings of exactly 8 characters are split, as 4+2+2 characters; for example, "00010203"
    /// gives "0001", "02" and "03". Null, empty or other-length input gives a default
    /// SoftwareVersionNumber.
    /// </summary>
    private static SoftwareVersionNumber ParseVersionString(string pSoftwareVersionString)
    {
      if (string.IsNullOrEmpty(pSoftwareVersionString))
      {
        return new SoftwareVersionNumber();
      }
      else if (pSoftwareVersionString.Length != 8)
      {
        return new SoftwareVersionNumber();
      }
      string first = pSoftwareVersionString.Substring(0, 4);
      string second = pSoftwareVersionString.Substring(4, 2);
      string third = pSoftwareVersionString.Substring(6, 2);
      return new SoftwareVersionNumber(first, second, third);
    }
  }
}
