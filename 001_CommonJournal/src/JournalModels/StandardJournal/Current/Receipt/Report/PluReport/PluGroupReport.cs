namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport
{
    /// <summary>
    /// Plu Report containing all Plus of a group including the plu count and the plu amount sum of all plus.
    /// </summary>
    public class PluGroupReport : PluReport
    {
    }
}
