using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel
{
  /// <summary>
  /// Ziwschenobject für alle Mesadaten deren Basis Storni in irgendeiner Form sind.
  /// Die Mehrfachableitung erlaubt nämlich auch Mehrfachfunktionalitäten in der Serialisiserung. Ich habe
  /// z.Bsp. man ganz klar einmal die Trennung zwischen Stornierungs-Brutto, -Netto, Tax(betrag).
  /// </summary>
  public abstract class ACancelMeasure:ANegativeTurnoverMeasure
  {
      /// <summary>
      /// Passes the count and amount straight through; it adds no fields of its own.
      /// </summary>
      public ACancelMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
        {
        }
  }
}
