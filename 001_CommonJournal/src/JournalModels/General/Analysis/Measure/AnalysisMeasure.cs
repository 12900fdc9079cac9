/*
 * A single analysis measure, BruttoUmsatz, with the explicit value 0.
 */
namespace Common_Journal.JournalModels.General.Analysis.Measure
{
    public enum AnalysisMeasure
    {
        BruttoUmsatz = 0
    }
}
