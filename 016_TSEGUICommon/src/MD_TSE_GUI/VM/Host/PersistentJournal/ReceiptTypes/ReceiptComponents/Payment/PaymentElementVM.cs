/*
 * Holds one payment line of a journal receipt: an ID, a payment type, a currency, an optional
 * caption and an amount. Each setter stores its value and calls ThrowPropertyChangedEvent with the
 * property's name. Setting the caption also reassigns the payment type from PaymentTypeResolver,
 * so these two properties are coupled.
 */
using CytaNex.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Payment
{
   public class PaymentElementVM : ABaseVM
   {
      private string mIndividualCaption;
      private decimal mValue;
      private DSFinVKPaymentType mDsFinVkPaymentType;
      private int mID;
      private CurrencyCodes mCurrencyCode;

      /// <summary>
      /// The caption is assigned before the type because the caption setter overwrites the type
      /// with the resolver's result, so in this order pType is what remains. Value is not set here
      /// and starts at 0.
      /// </summary>
      public PaymentElementVM(int pID, DSFinVKPaymentType pType, 
         CurrencyCodes pCurrencyCode = CurrencyCodes.EUR, string pIndividualCaption = "")
      {
         IndividualCaption = pIndividualCaption;
         DSFinVKPaymentType = pType;
         CurrencyCode = pCurrencyCode;
         ID = pID;
      }

      public CurrencyCodes CurrencyCode
      {
         get
         {
            return this.mCurrencyCode;
         }
         set
         {
            this.mCurrencyCode = value;
            this.ThrowPropertyChangedEvent("CurrencyCode");
         }
      }

      public int ID
      {
         get
         {
            return this.mID;
         }
         set
         {
            this.mID = value;
            this.ThrowPropertyChangedEvent("ID");
         }
      }
      public string IndividualCaption
      {
         get
         {
            return this.mIndividualCaption;
         }
         set
         {
            this.mIndividualCaption = value;
            // Any later caption change replaces the type chosen earlier, including one passed to
            // the constructor, with what TryResolveDSFinVKType returns for the new caption. It
            // also calls ThrowPropertyChangedEvent for the type before the caption.
            DSFinVKPaymentType = PaymentTypeResolver.TryResolveDSFinVKType(value);
            this.ThrowPropertyChangedEvent("IndividualCaption");
         }
      }

      public DSFinVKPaymentType DSFinVKPaymentType
      {
         get
         {
            return this.mDsFinVkPaymentType;
         }
         set
         {
            this.mDsFinVkPaymentType = value;
            this.ThrowPropertyChangedEvent("DSFinVKPaymentType");
         }
      }
      public decimal Value
      {
         get
         {
            return this.mValue;
         }
         set
         {
            this.mValue = value;
            this.ThrowPropertyChangedEvent("Value");
         }
      }
   }
}
