/*
 * Concrete total tax measure for gross sales. The parameterless constructor starts counter and
 * value at zero; the other passes both to the base.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
  public class GrossSalesMeasure : ATaxMeasure
  {
    public GrossSalesMeasure():base(0,0)
    {
    }

    public GrossSalesMeasure(int pCounter, decimal pAmount):base(pCounter, pAmount)
    {
    }
  }
}
