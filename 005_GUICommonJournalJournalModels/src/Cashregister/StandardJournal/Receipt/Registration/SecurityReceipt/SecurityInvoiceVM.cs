/*
 * Defines view models for two security receipts: an invoice built on a direct registration receipt
 * and an order built on a table-balance-changed receipt. Each keeps the DTO in a typed Model that
 * hides the inherited one and returns it from a hiding ToDataTransferObject. Which Model and which
 * ToDataTransferObject run therefore depends on the static type of the reference used, base type
 * or derived type.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.SecurityReceipt;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Balance.Changed;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.SecurityReceipt
{

    public class SecurityInvoiceVM : DirectRegistrationReceiptVM, IConvertableViewModel<SecurityInvoice>
    {
        /// <summary>
        /// The constructor fills the base model through base.SetValues and the hiding Model of
        /// type SecurityInvoice through SetValues(SecurityInvoice).
        /// </summary>
        public SecurityInvoiceVM(DirectRegistrationReceipt pModel,StandardJournalVM pOwner) :base(pModel,pOwner: pOwner)
        {
            SetReceiptCaption("Absicherung Rechnung");
            base.SetValues(pModel);
            // The as cast yields null when pModel is not a SecurityInvoice, leaving this Model
            // null while the base model is still filled.
            SetValues(pModel as SecurityInvoice);
        }

        public new SecurityInvoice Model { get; set; }

        public void SetValues(SecurityInvoice pModel)
        {
            Model = pModel;
        }

        public new SecurityInvoice ToDataTransferObject()
        {
            return Model;
        }
    }

    public class SecurityOrderVM : TablebalanceChangedReceiptVM, IConvertableViewModel<SecurityOrder>
    {
        public SecurityOrderVM(SecurityOrder pModel ,StandardJournalVM pBelongsToJournal) : base(pModel,pBelongsToJournal)
        {
            // Assigned directly to Caption, unlike the invoice, which goes through
            // SetReceiptCaption.
            Caption = "Absicherung Bestellung";
            SetValues(pModel);
        }

        public new SecurityOrder Model { get; set; }

        public void SetValues(SecurityOrder pModel)
        {
            Model = pModel;
        }

        public new SecurityOrder ToDataTransferObject()
        {
            return Model;
        }
    }
}
