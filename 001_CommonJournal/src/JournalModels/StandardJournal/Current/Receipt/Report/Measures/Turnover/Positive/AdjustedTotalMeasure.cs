namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive
{
  /// <summary>
  /// Probleme clsss hier: der Summenreport 6b) ist ein immer vorhandener Report 6b
  /// der aber in der Erkenntnis als Wichtig markiert wird.
  /// </summary>
  public class AdjustedTotalMeasure : APositiveTurnoverMeasure
  {

    /// <summary>
    /// There is no parameterless constructor.
    /// </summary>
    public AdjustedTotalMeasure(int pCount, decimal pAmount) : base(pCount, pAmount)
    {
    }
  }
}
