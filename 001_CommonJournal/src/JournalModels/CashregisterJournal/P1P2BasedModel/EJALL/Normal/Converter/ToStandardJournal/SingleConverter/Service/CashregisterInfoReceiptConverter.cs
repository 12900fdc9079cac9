/*
 * Builds the cash-register information receipt from one header record and the child records
 * grouped under it. The brand comes from the header's data origin through
 * TryGetBrandByOriginalFile. Serial, tax ID, model, firmware and fiscal recording mode come from
 * the first content value of matching child records. Fields with no matching child keep their
 * preset placeholder values.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Service
{
    public static class CashregisterInfoReceiptConverter
    {
        public static CashregisterInfoReceipt Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pKeyValuePair)
        {
            var resultCashregisterInfoReceipt = new CashregisterInfoReceipt();

            if (pKeyValuePair.Key == null) // no creation if no value is given. It is possible since often the first statement is a ServiceCashClear
            {
                // The receipt returned here has none of the placeholder values that are set
                // further down.
                return resultCashregisterInfoReceipt;
            }

            // This value is kept only when DataOrigin is null; otherwise the helper's result,
            // including its own fallback string, replaces it.
            var brandName = "Unbekannt";
            if (pKeyValuePair.Key.DataOrigin != null) {
                brandName = TryGetBrandByOriginalFile(pKeyValuePair.Key.DataOrigin);
            }
            
            resultCashregisterInfoReceipt.Brand = brandName;
            resultCashregisterInfoReceipt.SoftwareName = "Manufacturer firmware";
            resultCashregisterInfoReceipt.CashregisterModel = "Unbekannt";
            resultCashregisterInfoReceipt.SoftwareVersion = "0.0.0";

            if (pKeyValuePair.Value != null) // received key may contains a list of sub-keys/sub-elements to that key
            {
                // Children are applied in list order, so when a content type appears twice the
                // later record's value wins. Content types not handled by the switch are ignored.
                foreach (var item in pKeyValuePair.Value)
                {
                    if (item != null && item.Classification != null && item.Content != null)
                    {
                        var contentType = item.Classification.ContentType;

                        switch (contentType)
                        {
                            case P2ContentType.ECRSerial:
                                resultCashregisterInfoReceipt.ECRSerial = item.Content.GetContentAsString(0);
                                break;
                            case P2ContentType.TaxID:
                                resultCashregisterInfoReceipt.TaxID = item.Content.GetContentAsString(0);
                                break;
                            case P2ContentType.ECRModel:
                                resultCashregisterInfoReceipt.CashregisterModel = item.Content.GetContentAsString(0);
                                break;
                            case P2ContentType.ECRFirmware:
                                // A firmware record replaces the preset software name as well as
                                // setting the version.
                                resultCashregisterInfoReceipt.SoftwareName = "Firmware";
                                resultCashregisterInfoReceipt.SoftwareVersion = item.Content.GetContentAsString(0);
                                break;
                            case P2ContentType.TSEWorkingMode:
                                resultCashregisterInfoReceipt.ActiveFiscalRecordingMode = item.Content.GetContentAsString(0);
                                break;
                        }
                    }
                }
            }

            return resultCashregisterInfoReceipt;
        }

        private static string TryGetBrandByOriginalFile(DataOriginInfo pKeyDataOrigin)
        {
            if (pKeyDataOrigin != null && pKeyDataOrigin.OriginalFile != null && !string.IsNullOrEmpty(pKeyDataOrigin.OriginalFile.Name))
            {
                // The name is lower-cased before matching, and the "ejall" check runs first: a
                // file named "day1.ejall" also contains ".ej" but yields the brand of this first
                // branch.
                if (pKeyDataOrigin.OriginalFile.Name.ToLower().Contains("ejall"))
                {
                    return "Sam4s";
                }
                if (pKeyDataOrigin.OriginalFile.Name.ToLower().Contains(".ej")) // no named file, but Clover .ej file, we have to assume its CLOVER
                {
                    return "Clover";
                }
            }
            // Reached for a null origin, a missing or empty file name, or a name that matches
            // neither pattern.
            return "unbekannt";
        }
    }
}
