using System;
using System.Collections.Generic;
using CytaNex.Helper.ByteList;
using CytaNex.State;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE
{
    /// <summary>
    /// Service receipt in which the register prints the state of its TSE: serial, capacities,
    /// certificate expiry, versions and further lines of text.
    /// </summary>
    public class TSEInfoReceipt : ServiceReceipt
    {
        public bool NoTSEConnected { get; set; }
        public ByteList Serial { get; set; }
        public ByteList PublicKey { get; set; }
        public Capacity OpenTransactions { get; set; }
        public Capacity Signatures { get; set; }
        public Capacity Clients { get; set; }
        public Capacity FreeSpaceFileSystem { get; set; }
        public DateTime CertificateExpirationDate { get; set; }
        public string VersionInfo { get; set; }
        public List<string> CustomInfo { get; set; }

        public void AddCustomInfo(string pInfo)
        {
            if (CustomInfo == null)
                CustomInfo = new List<string>();
            CustomInfo.Add(pInfo);
        }
    }
}
