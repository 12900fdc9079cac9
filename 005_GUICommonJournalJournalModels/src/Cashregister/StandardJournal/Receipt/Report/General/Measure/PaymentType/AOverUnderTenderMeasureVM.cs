/*
 * Base for the over/under tender measure view models; it passes the model on to
 * APaymentTypeMeasureVM and then calls SetMeasureCaption with a generic label.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public abstract class AOverUnderTenderMeasureVM : APaymentTypeMeasureVM
   {
      protected AOverUnderTenderMeasureVM(AOverUnderTender pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
          // This runs after APaymentTypeMeasureVM has already set Caption from the cashflow type
          // or the individual name.
          SetMeasureCaption("Über oder Unterzahlung");
      }
   }
}
