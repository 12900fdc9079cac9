/*
 * Wraps a DeleteCounterMeasure for display. The constructor passes the model and owner to
 * ASpecialMeasureVM, then stores the model through SetValues and sets a fixed caption.
 * ToDataTransferObject returns that same stored model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   public class DeleteCounterMeasureVM : ASpecialMeasureVM, IConvertableViewModel<DeleteCounterMeasure>
   {
      public DeleteCounterMeasureVM(DeleteCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         Caption = "Löschenzähler";
      }

      public DeleteCounterMeasure Model { get; set; }

      public void SetValues(DeleteCounterMeasure pModel)
      {
         Model = pModel;
      }

      public DeleteCounterMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
