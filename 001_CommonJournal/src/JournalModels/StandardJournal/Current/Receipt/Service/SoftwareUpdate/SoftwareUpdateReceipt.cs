/*
 * A service receipt that records the previous and the new software version, each as a plain
 * string.
 */
using System;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SoftwareUpdate
{
    public class SoftwareUpdateReceipt : ServiceReceipt
    {
        public String OldVersionAsString { get; set; }
        public String NewVersionAsString { get; set; }
    }
}
