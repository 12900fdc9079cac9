/*
 * Inherits everything from AReceiptVM and adds no members of its own.
 */
namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Report
{
   public class AReportVM : MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.General.AReceiptVM
   {
   }
}
