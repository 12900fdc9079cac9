/*
 * Adds nothing to AReportVM; it only gives financial reports a type of their own.
 */
namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Report
{
   public class FinancialReportVM : MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Report.AReportVM
   {
   }
}
