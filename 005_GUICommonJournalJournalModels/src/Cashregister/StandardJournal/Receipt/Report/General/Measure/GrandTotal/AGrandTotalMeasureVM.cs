/*
 * Shared base for the grand-total measure view models: it hands the model and its owning report on
 * to AMeasureWithCounterVM, then sets a generic caption that each subclass constructor can
 * overwrite afterwards.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.GrandTotal
{
   public abstract class AGrandTotalMeasureVM : AMeasureWithCounterVM
   {
      protected AGrandTotalMeasureVM(AMeasureWithCounter pModel, AReportWithMeasuresVM pOwner) : base(pModel,pOwner)
      {
         Caption = "Grand-Total Kennzahl";
      }
   }
}
