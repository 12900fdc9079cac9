/*
 * Base for payment-type measure view models. The constructor derives the caption from the model:
 * by default the CashflowType name, with a non-empty individual payment-type name taking
 * precedence, and a fixed label when there is no model at all. Subclasses may overwrite the
 * caption afterwards.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.General;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Report.General.Measure.PaymentType
{
   public abstract class APaymentTypeMeasureVM : AMeasureWithCounterVM
   {
      protected APaymentTypeMeasureVM(APaymentTypeMeasure pModel, AReportWithMeasuresVM pOwner) : base(pModel, pOwner)
      {
         if (pModel != null)
         {
            // Example: a model with IndividualPaymentTypeName "Visa" ends up captioned "Visa".
            // With an empty name, the caption stays the enum name returned by ToString.
            Caption = pModel.CashflowType.ToString();
            if (!string.IsNullOrEmpty(pModel.IndividualPaymentTypeName))
            {
               Caption = pModel.IndividualPaymentTypeName;
            }
         }
         else
         {
            // A null model leads to this fixed fallback caption instead of an exception from the
            // property reads above.
            Caption = "Unbekannte ZA";
         }
      }
   }
}
