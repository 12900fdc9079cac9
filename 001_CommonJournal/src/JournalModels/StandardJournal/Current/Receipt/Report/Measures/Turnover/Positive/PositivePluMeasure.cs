namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
    /// <summary>
    /// hier ist im BON-Inhalt der Pluwert als Text gegeben, deshalb muss die PLU-Nr. für alle Messdaten noch
    /// aus einer anderen Tabelle gematch werden.
    /// </summary>
    public  class PositivePluMeasure : APositiveTurnoverMeasure
    {
    }
}
