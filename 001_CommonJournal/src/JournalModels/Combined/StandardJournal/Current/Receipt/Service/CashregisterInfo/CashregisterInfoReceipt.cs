namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.CashregisterInfo
{
    /// <summary>
    /// Service receipt in which the register reports its own data: maker, model, serial,
    /// firmware, keyboard type, tax number and the active fiscal recording mode.
    /// </summary>
    public class CashregisterInfoReceipt : ServiceReceipt
    {
        public string Brand { get; set; }
        public string CashregisterModel { get; set; }
        public string ECRSerial { get; set; }
        public string SoftwareName { get; set; }
        public string SoftwareVersion { get; set; }
        public string KeyboardKeyType { get; set; }
        public string TaxID { get; set; }
        public string ActiveFiscalRecordingMode { get; set; }
    }
}
