/*
 * Wraps a DrawbackMeasure for display. It stores the model through SetValues and falls back to a
 * standard caption when the model has no individual name. ToDataTransferObject returns the model
 * that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public class DrawbackMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<DrawbackMeasure>
   {
      public DrawbackMeasureVM(DrawbackMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This label applies only when the base constructor found no IndividualName.
         SetStandardCaptionIfNotSet("Rückgeld");
      }

      public DrawbackMeasure Model { get; set; }

      public void SetValues(DrawbackMeasure pModel)
      {
         // A null argument is replaced by a new empty DrawbackMeasure, so SetValues never leaves
         // Model null.
         if (pModel == null)
            pModel = new DrawbackMeasure();
         Model = pModel;
      }

      public DrawbackMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
