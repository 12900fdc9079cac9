/*
 * Wraps a NoSaleMeasure for display. After the ASpecialMeasureVM constructor, it stores the model
 * through SetValues and sets a fixed caption. ToDataTransferObject returns the stored model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.Special
{
   public class NoSaleMeasureVM : ASpecialMeasureVM, IConvertableViewModel<NoSaleMeasure>
   {
      public NoSaleMeasureVM(NoSaleMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner) 
      {
         SetValues(pModel);
         Caption = "Kein Verkauf";
      }

      public NoSaleMeasure Model { get; set; }

      public void SetValues(NoSaleMeasure pModel)
      {
         Model = pModel;
      }

      public NoSaleMeasure ToDataTransferObject()
      {
         return Model;
      }
   }
}
