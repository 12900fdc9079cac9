/*
 * Extends the table invoice view model for a correction invoice, adding a payment view model for
 * the correction payment. SetValues replaces a null DTO with an empty one, refreshes the inherited
 * table-invoice fields from it and then stores it in the hiding typed Model, which
 * CorrectionPayment reads.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.General.Payment;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice.InvoiceCorrection
{
    public class CorrectionTableInvoiceVM : TableInvoiceVM, IConvertableViewModel<CorrectionTableInvoice>
    {
        private PaymentVM mCorrectionPayment;

        public CorrectionTableInvoiceVM(CorrectionTableInvoice pModel, StandardJournalVM pBelongsToJournal) :
            base(pModel, pBelongsToJournal)
        {
            SetReceiptCaption("Rechnungs-Korrektur");
            SetValues(pModel);
        }

        public PaymentVM CorrectionPayment
        {
            get
            {
                // Created on first read from Model.CorrectionReceiptPayment with this receipt as
                // owner; no change notification is raised for this lazy creation.
                if (mCorrectionPayment == null)
                {
                    mCorrectionPayment = new PaymentVM(Model.CorrectionReceiptPayment,this);
                }
                return mCorrectionPayment;
            }
            set
            {
                mCorrectionPayment = value;
                ThrowPropertyChangedEvent(nameof(CorrectionPayment));
            }
        }

        public new CorrectionTableInvoice Model { get; set; }

        public void SetValues(CorrectionTableInvoice pModel)
        {
            if (pModel == null)
            {
                pModel = new CorrectionTableInvoice();
            }

            // Calls TableInvoiceVM.SetValues again with the non-null model, updating the numbers
            // and label strings the base constructor set.
            base.SetValues(pModel);

            Model = pModel;
        }

        public new CorrectionTableInvoice ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new CorrectionTableInvoice();
            }
            return Model;
        }
    }
}
