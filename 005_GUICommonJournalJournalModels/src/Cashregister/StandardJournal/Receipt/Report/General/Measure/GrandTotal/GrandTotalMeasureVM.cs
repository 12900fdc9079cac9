/*
 * Wraps a GrandTotalMeasure for display. The constructor stores the model through SetValues and
 * then sets its own caption, and ToDataTransferObject gives back whatever Model holds at that
 * moment.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.GrandTotal
{
   public class GrandTotalMeasureVM : AGrandTotalMeasureVM, IConvertableViewModel<GrandTotalMeasure>
   {
      public GrandTotalMeasureVM(GrandTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This runs after the AGrandTotalMeasureVM constructor, so it replaces the "Grand-Total
         // Kennzahl" default set there.
         Caption = "Grand-Total";
      }

      public GrandTotalMeasure Model { get; set; }

      public void SetValues(GrandTotalMeasure pModel)
      {
         Model = pModel;
      }

      /// <summary>
      /// Returns the stored Model as it is, so a later SetValues call changes what gets exported.
      /// </summary>
      public GrandTotalMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
