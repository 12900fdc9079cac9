/*
 * Wraps a PayinMeasure for display. It stores the model through SetValues and, unless the model
 * has an individual name, labels it "Einzahlung". ToDataTransferObject returns the model that is
 * currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public class PayinMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<PayinMeasure>
   {
      public PayinMeasureVM(PayinMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // Replaces the generic "Ein- / Auszahlung" caption from the base only when no individual
         // name was applied.
         SetStandardCaptionIfNotSet("Einzahlung");
      }

      public PayinMeasure Model { get; set; }

      public void SetValues(PayinMeasure pModel)
      {
         Model = pModel;
      }

      public PayinMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
