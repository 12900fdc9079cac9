/*
 * Adds up Value over every payment element in the list, giving 0 for an empty list; values are
 * added as they stand, whatever their currency code.
 */
using TSE_GUICommon.General.List;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Payment
{
   public class PaymentElementListVM : ListVM<PaymentElementVM>
   {
      public decimal GetTotalPaymentAmount()
      {
         decimal lAmount = 0;
         foreach (PaymentElementVM lPayment in Items)
         {
            lAmount += lPayment.Value;
         }

         return lAmount;
      }
   }
}
