/*
 * Wraps a CardOverUnderTenderMeasure for display. The constructor stores the model through
 * SetValues and then sets its own caption. ToDataTransferObject returns the model that is
 * currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class CardOverUnderTenderMeasureVM : AOverUnderTenderMeasureVM, IConvertableViewModel<CardOverUnderTenderMeasure>
   {
      public CardOverUnderTenderMeasureVM(CardOverUnderTenderMeasure pDto, AReportWithMeasuresVM pOwner):base(pDto, pOwner)
      {
         SetValues(pDto);
         // This is assigned last, after APaymentTypeMeasureVM set Caption and
         // AOverUnderTenderMeasureVM called SetMeasureCaption, so it decides the final Caption
         // value.
         Caption = "Kartenüberzahlung";
      }

      public CardOverUnderTenderMeasure Model { get; set; }

      public void SetValues(CardOverUnderTenderMeasure pModel)
      {
         Model = pModel;
      }

      public CardOverUnderTenderMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
