/*
 * Wraps a RoundingDifferenceMeasure for display. The constructor passes the model and owner to
 * ASpecialMeasureVM, then stores the model through SetValues and sets a fixed caption.
 * ToDataTransferObject returns that same stored model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   public class RoundingDifferenceMeasureVM : ASpecialMeasureVM, IConvertableViewModel<RoundingDifferenceMeasure>
   {
      public RoundingDifferenceMeasureVM(RoundingDifferenceMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         Caption = "Rundungsdifferenz";
      }

      public RoundingDifferenceMeasure Model { get; set; }

      public void SetValues(RoundingDifferenceMeasure pModel)
      {
         Model = pModel;
      }

      public RoundingDifferenceMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
