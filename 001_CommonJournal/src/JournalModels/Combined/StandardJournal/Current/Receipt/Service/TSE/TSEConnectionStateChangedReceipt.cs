namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.TSE
{
    /// <summary>
    /// Service receipt written when the register loses or regains its TSE.
    /// </summary>
    public class TSEConnectionStateChangedReceipt : ServiceReceipt
    {
        public bool Connected { get; set; }
        public TSEInfoReceipt ConnectedTSEInfo { get; set; }
    }
}
