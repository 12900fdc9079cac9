/*
 * View model for a table invoice correction. Alongside the base invoice data, it exposes the
 * correction payment as a PaymentVM built lazily from the model. The constructor sets the caption
 * before SetValues, which swaps a null receipt for a new empty one, passes it to the base, then
 * stores it in the typed Model.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.General.Payment;
using System.ComponentModel;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice.InvoiceCorrection
{
    public class CorrectionTableInvoiceVM : TableInvoiceVM, IConvertableViewModel<CorrectionTableInvoice>,INotifyPropertyChanged
    {
        private PaymentVM mCorrectionPayment;

        public CorrectionTableInvoiceVM(CorrectionTableInvoice pModel, StandardJournalVM pBelongsToJournal)
                            :base(pModel, pBelongsToJournal)
        {
            SetReceiptCaption("Rechnungs-Korrektur", false);
            SetValues(pModel);
        }
        public new CorrectionTableInvoice Model { get; set; }

        public PaymentVM CorrectionPayment
        {
            get
            {
                // Created on first read from the Model current then, passing this view model.
                // Assigning the property replaces it and raises the change notification.
                if (mCorrectionPayment == null)
                {
                    mCorrectionPayment = new PaymentVM(Model.CorrectionReceiptPayment, this);
                }
                return mCorrectionPayment;
            }
            set
            {
                mCorrectionPayment = value;
                ThrowPropertyChangedEvent(nameof(CorrectionPayment));
            }
        }
        public new void SetValues(CorrectionTableInvoice pModel)
        {
            // Replacing null first means the base SetValues and the typed Model both get the same
            // non-null receipt.
            if (pModel==null)
            {
                pModel = new CorrectionTableInvoice();
            }            
            base.SetValues(pModel);
            Model = pModel;

        }

        public new CorrectionTableInvoice ToDataTransferObject()
        {
            if (Model==null)
            {
                Model = new CorrectionTableInvoice();
            }
            return Model;
        }
    }
}
