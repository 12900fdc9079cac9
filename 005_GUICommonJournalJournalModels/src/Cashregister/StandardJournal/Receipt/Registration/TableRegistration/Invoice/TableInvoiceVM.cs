/*
 * Exposes a table invoice for binding: invoice and guest numbers, their display labels and, on
 * demand, a list view model of the receipts the invoice contains. The constructor stores the DTO
 * through SetValues, hides cooking messages in the inherited positions and sets a default caption,
 * which subclasses overwrite by calling SetReceiptCaption after this constructor returns. The
 * label strings are computed from Model once in SetValues, so later changes to InvoiceNumber or
 * GuestNumber do not update them.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.List;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice
{
    public class TableInvoiceVM : ATableReceiptVM, IConvertableViewModel<TableInvoice>
    {
        private long mInvoiceNumber;
        private long mGuestNumber;
        private string mGuestNumberAsString;
        private string mInvoiceNumberAsString;

        public TableInvoiceVM(TableInvoice pModel, StandardJournalVM pBelongsToJournal) : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            Positions.HideCookingMessages();
            SetReceiptCaption("Tischrechnung");
        }

        private ReceiptListVM mContainingReceipts;
        public ReceiptListVM ContainingReceipts
        {
            get
            {
                // Built only when the DTO has receipts; otherwise null is returned and the check
                // repeats on the next read.
                if (mContainingReceipts == null && Model.ContainingReceipts != null)
                {
                    mContainingReceipts = new ReceiptListVM(Model.ContainingReceipts,BelongsToJournal);
                }
                return mContainingReceipts;
            }
            set
            {
                mContainingReceipts = value;
                ThrowPropertyChangedEvent(nameof(ContainingReceipts));
            }
        }

        public long GuestNumber
        {
            get { return mGuestNumber; }
            set
            {
                mGuestNumber = value; 
                ThrowPropertyChangedEvent(nameof(GuestNumber));
            }
        }

        public string GuestNumberAsString
        {
            get { return mGuestNumberAsString; }
            set
            {
                mGuestNumberAsString = value;
                ThrowPropertyChangedEvent(nameof(GuestNumberAsString));
            }
        }

        public string InvoiceNumberAsString
        {
            get { return mInvoiceNumberAsString; }
            set
            {
                mInvoiceNumberAsString = value;
                ThrowPropertyChangedEvent(nameof(InvoiceNumberAsString));
            }
        }

        public long InvoiceNumber
        {
            get { return mInvoiceNumber; }
            set
            {
                mInvoiceNumber = value;
                ThrowPropertyChangedEvent(nameof(InvoiceNumber));
            }
        }

        public TableInvoice Model { get; set; }

        /// <summary>
        /// pModel must not be null, since the following lines read Model.
        /// </summary>
        public void SetValues(TableInvoice pModel)
        {
            Model = pModel;
            InvoiceNumber = Model.InvoiceNumber;
            GuestNumber = Model.GuestNumber;
            SetInvoiceNumberAsString();
            SetGuestNumberAsString();
        }

        public TableInvoice ToDataTransferObject()
        {
            return Model;
        }

        private void SetGuestNumberAsString()
        {
            GuestNumberAsString = "";
            // GuestNumber 12 gives the label "Gast#: 12"; zero or negative numbers leave it empty.
            if (Model.GuestNumber > 0)
            {
                GuestNumberAsString = "Gast#: " + Model.GuestNumber;
            }
        }

        private void SetInvoiceNumberAsString()
        {
            // 1045 gives "Rechnungs#:1045"; for zero or negative numbers nothing is assigned, so
            // the previous value, initially null, stays.
            if (Model.InvoiceNumber > 0)
            {
                InvoiceNumberAsString = "Rechnungs#:" + Model.InvoiceNumber;
            }
        }
    }
}
