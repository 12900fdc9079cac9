/*
 * Builds a TSE status receipt from the records under its header. It switches on each record's
 * content type and takes the value from field 1. Counters for open transactions, signatures,
 * clients and free space arrive as "current/max" text and are split into Capacity values, and the
 * serial is wrapped in a ByteList. State, certificate expiry, PINs and PUK are added as labelled
 * custom info lines, and any other record type, including receipt text, is ignored.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.TSE
{
    public static class TSEInfoReceiptConverter
    {
        public static TSEInfoReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            TSEInfoReceipt tResult = new TSEInfoReceipt();
            // With no record list the receipt is returned as constructed, so NoTSEConnected is set
            // to false only once records exist.
            if (pHeaderContent.Value == null)
            {
                return tResult;
            }
            tResult.NoTSEConnected = false;
            foreach (P1P2BasedRecord tRecord in pHeaderContent.Value)
            {
                // Records without a classification or content are skipped. A later record of the
                // same counter or serial type overwrites the earlier value, while each info record
                // calls AddCustomInfo again.
                if (tRecord != null && tRecord.Classification != null && tRecord.Content != null)
                {
                    P2ContentType tContentType = tRecord.Classification.ContentType;
                    RecordContent tRecordContent = tRecord.Content;

                    switch (tContentType)
                    {
                        case P2ContentType.TSESerial:
                            string tTSESerial = tRecordContent.GetContentAsString(1);
                            tResult.Serial = new ByteList(tTSESerial);
                            break;

                        case P2ContentType.OpenTransactions:
                            tResult.OpenTransactions = ParseCapacity(tRecordContent.GetContentAsString(1));
                            break;

                        case P2ContentType.SignatureCounter:
                            tResult.Signatures = ParseCapacity(tRecordContent.GetContentAsString(1));
                            break;

                        case P2ContentType.RegisteredClients:
                            tResult.Clients = ParseCapacity(tRecordContent.GetContentAsString(1));
                            break;

                        case P2ContentType.FreeDiscSpace:
                            tResult.FreeSpaceFileSystem = ParseCapacity(tRecordContent.GetContentAsString(1));
                            break;

                        case P2ContentType.CertificateExpirationDate:
                            string tCertificateExpirationDate = tRecordContent.GetContentAsString(1);
                            tCertificateExpirationDate = "Certificate expires: " + tCertificateExpirationDate;
                            tResult.AddCustomInfo(tCertificateExpirationDate);
                            break;

                        case P2ContentType.TSEState:
                            string tState = tRecordContent.GetContentAsString(1);
                            tState = "TSE-State: " + tState;
                            tResult.AddCustomInfo(tState);
                            break;

                        case P2ContentType.AdminPin:
                            string tAdminPin = tRecordContent.GetContentAsString(1);
                            tResult.AddCustomInfo("AdminPin: " + tAdminPin);
                            break;

                        case P2ContentType.TimeAdminPin:
                            string tTimeAdminPin = tRecordContent.GetContentAsString(1);
                            tResult.AddCustomInfo("TimePin: " + tTimeAdminPin);
                            break;

                        case P2ContentType.PUK:
                            string tPUK = tRecordContent.GetContentAsString(1);
                            tResult.AddCustomInfo("PUK: " + tPUK);
                            break;

                        case P2ContentType.ReceiptText:
                        default:
                            break;
                    }
                }
            }
            return tResult;
        }

        private static Capacity ParseCapacity(string pCapacityAsString)
        {
            Capacity tResult = new Capacity();
            if (string.IsNullOrEmpty(pCapacityAsString))
            {
                return tResult;
            }
            try
            {
                // Expects "current/max", so "12/500" gives Current 12 and Max 500. Anything after
                // a second slash is ignored.
                string[] tSplit = pCapacityAsString.Split('/');
                long tCurrent = long.Parse(tSplit[0]);
                long tMax = long.Parse(tSplit[1]);
                // Both values are assigned only after both parse. A missing slash or a non-numeric
                // part therefore returns a Capacity with neither field set, just as for empty
                // input.
                tResult.Current = tCurrent;
                tResult.Max = tMax;
            }
            catch (Exception)
            {
                return tResult;
            }
            return tResult;
        }
    }
}
