namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    /// <summary>
    /// A PLU Report combining a group or a class of PLUs
    /// </summary>
    public class ArtificialPluReport : PluReport
    {
        public string Name { get; set; }
    }
}
