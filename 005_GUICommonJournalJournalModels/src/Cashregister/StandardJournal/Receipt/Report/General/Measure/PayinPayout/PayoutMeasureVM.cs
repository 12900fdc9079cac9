/*
 * Wraps a PayoutMeasure for display. It stores the model through SetValues and, unless the model
 * has an individual name, labels it "Auszahlung". ToDataTransferObject returns the model that is
 * currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PayinPayout
{
   public class PayoutMeasureVM : APayinPayoutMeasureVM, IConvertableViewModel<PayoutMeasure>
   {
      public PayoutMeasureVM(PayoutMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
         // Replaces the generic "Ein- / Auszahlung" caption from the base only when no individual
         // name was applied.
         SetStandardCaptionIfNotSet("Auszahlung");
      }

      public PayoutMeasure Model { get; set; }

      public void SetValues(PayoutMeasure pModel)
      {
         Model = pModel;
      }

      public PayoutMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
