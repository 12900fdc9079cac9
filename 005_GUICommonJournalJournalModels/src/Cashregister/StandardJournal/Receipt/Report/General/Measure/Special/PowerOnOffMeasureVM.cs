/*
 * Wraps a PowerOnOffCounterMeasure for display. The constructor passes the model and owner to
 * ASpecialMeasureVM, stores the model through SetValues, and sets a fixed caption.
 * ToDataTransferObject returns that same stored model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   public class PowerOnOffMeasureVM : ASpecialMeasureVM, IConvertableViewModel<PowerOnOffCounterMeasure>
   {
      public PowerOnOffMeasureVM(PowerOnOffCounterMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         Caption = "Strom an / aus";
      }

      public PowerOnOffCounterMeasure Model { get; set; }

      public void SetValues(PowerOnOffCounterMeasure pModel)
      {
         Model = pModel;
      }

      public PowerOnOffCounterMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
