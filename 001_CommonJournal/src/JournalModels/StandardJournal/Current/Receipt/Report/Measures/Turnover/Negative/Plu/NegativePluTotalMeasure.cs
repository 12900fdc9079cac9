/*
 * Concrete negative turnover measure for PLU totals. The parameterless constructor starts at zero
 * counter and value; the other forwards both unchanged.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Plu
{
  public class NegativePluTotalMeasure:ANegativeTurnoverMeasure
  {
    public NegativePluTotalMeasure():base(0,0)
    {
    }

    public NegativePluTotalMeasure(int pCounter, decimal pAmount):base(pCounter, pAmount)
    {
    }
  }
}
