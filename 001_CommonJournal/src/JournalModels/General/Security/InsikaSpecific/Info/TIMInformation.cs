/*
 * Holds the state reported by a TIM: version, report and transaction sequence counters,
 * certificate, life cycle, currency, validity period, serial and taxpayer identity.
 * TIMVersionSupported and Expired are plain stored flags. Nothing here derives them from
 * TIMVersionNumber or ExpireDate.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Certificate;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Hash;
using Common_Journal.JournalModels.General.Security.InsikaSpecific.Info.Taxpayer;
using Helper_Versioning.DataTypes;

namespace Common_Journal.JournalModels.General.Security.InsikaSpecific.Info
{
    public class TIMInformation
    {
        public bool VatAddon { get; set; }
        public long CurrentReportNumberSequence { get; set; }
        public long CurrentTransactionNumberSequenze { get; set; }
        public TIMCertificate Certificate { get; set; }
        public string LifeCycleAsString { get; set; }
        public int LifeCycleAsInt { get; set; }
        public Currency Currency { get; set; }
        public DateTime ExpireDate { get; set; }
        public SoftwareVersionNumber TIMVersionNumber { get; set; }
        public TimTaxpayerInformation TaxpayerInformation { get; set; }
        public DateTime FirstMonth { get; set; }
        public DateTime LastMonth { get; set; }
        public string Serial { get; set; }
        public bool TIMVersionSupported { get; set; }
        public bool Expired { get; set; }
        public override string ToString()
        {
            // A null version or null taxpayer data contributes empty text through the
            // null-conditional calls.
            string str = "TIMV " + TIMVersionNumber?.ToString();
            str += " RSeq: " + CurrentReportNumberSequence;
            str += " TSeq: " + CurrentTransactionNumberSequenze;
            str += " Cert: ";
            // The certificate marker is y only when Base64 text exists, so a certificate holding
            // only PlainBytes shows n.
            if (Certificate != null && string.IsNullOrEmpty(Certificate.AsBase64String) == false)
                str += " y ";
            else
                str += " n ";
            // VATADDON and the id text after it are appended with no space between them.
            if (VatAddon)
                str += " VATADDON";
            str += "id: " + TaxpayerInformation?.ToString();
            return str;
        }
    }
}
