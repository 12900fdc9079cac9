/*
 * Concrete total tax measure for net sales. The parameterless constructor starts counter and value
 * at zero; the other forwards both to the base.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total
{
  public class NetSalesTotalMeasure:ATaxMeasure
  {
    public NetSalesTotalMeasure(int pCounter, decimal pAmount) : base(pCounter, pAmount)
    {
    }

    public NetSalesTotalMeasure():base(0,0)
    {
    }
  }
}
