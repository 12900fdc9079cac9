/*
 * Wraps a GuestCounterMeasure for display. The constructor passes the model and owner to
 * ASpecialMeasureVM, stores the model through SetValues, and sets a fixed caption.
 * ToDataTransferObject returns the stored model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   public class GuestCounterMeasureVM : ASpecialMeasureVM, IConvertableViewModel<GuestCounterMeasure>
   {
      public GuestCounterMeasureVM(GuestCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         Caption = "Gastzähler";
      }

      public GuestCounterMeasure Model { get; set; }

      public void SetValues(GuestCounterMeasure pModel)
      {
         Model = pModel;
      }

      public GuestCounterMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
