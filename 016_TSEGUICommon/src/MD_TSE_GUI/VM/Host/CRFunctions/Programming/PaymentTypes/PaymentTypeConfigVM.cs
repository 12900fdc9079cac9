/*
 * Holds the configured payment types as a list of payment elements, each with an ID, a payment
 * type, a currency and a name. The constructor adds the three default entries.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Payment;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Programming.PaymentTypes
{
    public class PaymentTypeConfigVM : ABaseVM
    {
        private PaymentElementListVM mPaymentElementList;

        public PaymentTypeConfigVM()
        {
            // All three are in EUR; IDs 2 and 3 share the ECKarte type and differ only by ID and
            // name.
            PaymentTypes.Add(new PaymentElementVM(1, DSFinVKPaymentType.Bar, CurrencyCodes.EUR, "Cash"));
            PaymentTypes.Add(new PaymentElementVM(2, DSFinVKPaymentType.ECKarte, CurrencyCodes.EUR, "EC"));
            PaymentTypes.Add(new PaymentElementVM(3, DSFinVKPaymentType.ECKarte, CurrencyCodes.EUR, "Credit"));
        }

        /// <summary>
        /// The public name differs from the field behind it. The list is created on first read,
        /// which lets the constructor call Add directly.
        /// </summary>
        public PaymentElementListVM PaymentTypes
        {
            get
            {
                if (this.mPaymentElementList == null)
                {
                    this.mPaymentElementList = new PaymentElementListVM();
                }
                return this.mPaymentElementList;
            }
            set
            {
                this.mPaymentElementList = value;
                ThrowPropertyChangedEvent("PaymentTypes");
            }
        }

    }
}
