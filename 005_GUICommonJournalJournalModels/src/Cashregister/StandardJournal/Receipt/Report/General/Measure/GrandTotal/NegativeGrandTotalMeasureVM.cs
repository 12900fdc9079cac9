/*
 * Wraps a NegativeGrandTotalMeasure for display. It stores the model through SetValues and labels
 * it with its own caption. ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.GrandTotal
{
   public class NegativeGrandTotalMeasureVM : AGrandTotalMeasureVM, IConvertableViewModel<NegativeGrandTotalMeasure>
   {
      public NegativeGrandTotalMeasureVM(NegativeGrandTotalMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // Base constructors run first, so this caption overwrites the "Grand-Total Kennzahl"
         // default from AGrandTotalMeasureVM.
         Caption = "Negatives Grand-Total";
      }

      public NegativeGrandTotalMeasure Model { get; set; }

      public void SetValues(NegativeGrandTotalMeasure pModel)
      {
         Model = pModel;
      }

      /// <summary>
      /// No conversion takes place: the result is the Model last assigned by SetValues or by the
      /// public setter.
      /// </summary>
      public NegativeGrandTotalMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
