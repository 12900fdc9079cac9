/*
 * Builds a department report by walking each taxable receipt in a list, taking its positions'
 * department entries and merging them into one list with AddOrAggregate; receipts of any other
 * type are skipped.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter
{
  public static class ToDepartmentReport
  {
    public static DepartmentReport ToReport(ReceiptList pList)
    {
      DepartmentReport zReport = new DepartmentReport()
      {
        Items = new SingleDepartmentReportList()
      };
      // A null list still yields a report with an empty Items list, unlike the financial
      // converter, which returns null.
      if (pList != null)
        foreach (AReceipt aReceipt in pList)
          if (aReceipt is TaxableReceipt)
          {
            var taxableReceipt = aReceipt as TaxableReceipt;
            if (taxableReceipt.Positions != null)
            {
              var departmentList = taxableReceipt.Positions.GetDepartments();
              zReport.Items.AddOrAggregate(departmentList);
            }
          }
      return zReport;
    }
  }
}
