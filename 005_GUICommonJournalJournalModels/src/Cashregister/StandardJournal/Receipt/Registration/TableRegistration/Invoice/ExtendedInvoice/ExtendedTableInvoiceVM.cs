/*
 * Adds a typed Model for an extended table invoice on top of TableInvoiceVM, whose constructor has
 * already filled the base fields from the same DTO.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice.ExtendedInvoice
{
    public class ExtendedTableInvoiceVM : TableInvoiceVM, IConvertableViewModel<ExtendedTableInvoice>
    {
        public ExtendedTableInvoiceVM(ExtendedTableInvoice pModel, StandardJournalVM pBelongsToJournal) :
            base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            // Runs after the base constructor's caption call, so this caption replaces the
            // table-invoice one.
            SetReceiptCaption("Bewirtungsbeleg");
        }

        public new ExtendedTableInvoice Model { get; set; }

        public void SetValues(ExtendedTableInvoice pModel)
        {
            if (pModel == null)
            {
                pModel = new ExtendedTableInvoice();
            }

            Model = pModel;
        }

        public new ExtendedTableInvoice ToDataTransferObject()
        {
            // Lazily supplies an empty invoice so callers never receive null.
            if (Model == null)
            {
                Model = new ExtendedTableInvoice();
            }
            return Model;
        }
    }
}
