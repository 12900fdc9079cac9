/*
 * Wraps a ForeignCurrncyPaymentMeasure for display. It sets no caption of its own, so the caption
 * comes from APaymentTypeMeasureVM: the individual payment-type name if there is one, otherwise
 * the CashflowType name. ToDataTransferObject returns the model that is currently stored.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public class ForeignCurrencyPaymentMeasureVM : APaymentTypeMeasureVM, IConvertableViewModel<ForeignCurrncyPaymentMeasure>
   {
      public ForeignCurrencyPaymentMeasureVM(ForeignCurrncyPaymentMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         SetValues(pModel);
      }

      public ForeignCurrncyPaymentMeasure Model { get; set; }

      public void SetValues(ForeignCurrncyPaymentMeasure pModel)
      {
         Model = pModel;
      }

      public ForeignCurrncyPaymentMeasure ToDataTransferObject()
      {
          return Model;
      }
   }
}
