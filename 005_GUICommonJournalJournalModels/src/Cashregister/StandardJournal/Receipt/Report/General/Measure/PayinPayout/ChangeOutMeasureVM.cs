/*
 * Wraps a ChangeOutMeasure for display. It stores the model through SetValues and, unless the
 * model carries an individual name, labels it as a change withdrawal. ToDataTransferObject returns
 * the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public class ChangeOutMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<ChangeOutMeasure>
   {
      public ChangeOutMeasureVM(ChangeOutMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // This is only a fallback: a non-empty IndividualName that the base constructor applied
         // stays as the caption.
         SetStandardCaptionIfNotSet("Wechselgeld-Entnahme");
      }

      public ChangeOutMeasure Model { get; set; }

      public void SetValues(ChangeOutMeasure pModel)
      {
         Model = pModel;
      }

      public ChangeOutMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
