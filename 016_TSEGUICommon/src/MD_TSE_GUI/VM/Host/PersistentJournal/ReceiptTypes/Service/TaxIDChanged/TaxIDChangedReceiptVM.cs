/*
 * Service receipt holding the old and new value of a tax ID change as strings. Each setter stores
 * its value and calls ThrowPropertyChangedEvent with the property's name, and neither value is
 * checked or compared.
 */
namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.TaxIDChanged
{
   public class TaxIDChangedReceiptVM : AServiceReceiptVM
   {
      private string mNewValue;
      private string mOldValue;

      public string NewValue
      {
         get
         {
            return this.mNewValue;
         }
         set
         {
            this.mNewValue = value;
            this.ThrowPropertyChangedEvent("NewValue");
         }
      }
      public string OldValue
      {
         get
         {
            return this.mOldValue;
         }
         set
         {
            this.mOldValue = value;
            this.ThrowPropertyChangedEvent("OldValue");
         }
      }
   }
}
