/*
 * Sums financial measures over a receipt list. Each receipt's measures are extracted, grouped,
 * given a receipt count, stripped of their position counter and then merged into the report's
 * MeasureList. Receipts that yield no measures are skipped, and a null list gives null instead of
 * an empty report.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Single;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter
{
  public static class ToFinancialReport
  {
    public static FinancialReport ToReport(ReceiptList pList)
    {
      if (pList != null)
      {
        var report = new FinancialReport()
        {
          Measures = new MeasureList()
        };

        foreach (AReceipt aReceipt in pList)
        {
          if (aReceipt is NoSaleReceipt)
          {
            Console.WriteLine();
          }
          MeasureList measures = ReceiptToMeasuresConverter.GetAllMeasuresFromReceipt(aReceipt);
          if (measures != null && measures.Count > 0)
          {
            // Grouping runs per receipt before the counters are touched, so the counter calls act
            // on the receipt's grouped measures rather than on each raw entry.
            measures = ReceiptToMeasuresConverter.GroupMeasureList(measures);

            ReceiptToMeasuresConverter.IncreaseReceiptCounter(measures);

            ReceiptToMeasuresConverter.RemovePositionCounter(measures);
            ReceiptToMeasuresConverter.AddOrAggregateMeasuresToList(measures, report.Measures);
          }
        }

        return report;
      }
      return null;
    }

  }
}
