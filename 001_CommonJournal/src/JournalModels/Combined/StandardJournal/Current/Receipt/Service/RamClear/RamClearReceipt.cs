namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.RamClear
{
    /// <summary>
    /// Service receipt of a memory clear of the register.
    /// </summary>
    public class RamClearReceipt : ServiceReceipt
    {
    }
}
