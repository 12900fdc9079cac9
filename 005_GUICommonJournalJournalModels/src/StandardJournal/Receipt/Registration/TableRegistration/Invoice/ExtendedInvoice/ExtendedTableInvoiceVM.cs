/*
 * View model for an extended table invoice. SetValues keeps the receipt in a typed Model, putting
 * a new empty invoice in place of null, and the constructor then sets its caption over the ones
 * left by the base constructors. ToDataTransferObject returns that same object, creating an empty
 * one first if Model is null.
 */
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Invoice.ExtendedInvoice
{
    public class ExtendedTableInvoiceVM : TableInvoiceVM, IConvertableViewModel<ExtendedTableInvoice>
    {
        public ExtendedTableInvoiceVM(ExtendedTableInvoice pModel, StandardJournalVM pBelongsToJournal)
                        :base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Bewirtungsbeleg", false);
        }

        public new ExtendedTableInvoice Model { get; set; }
        public new void SetValues(ExtendedTableInvoice pModel)
        {
            if (pModel == null)
            {
                pModel = new ExtendedTableInvoice();
            }
            Model = pModel;
        }

        public new ExtendedTableInvoice ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ExtendedTableInvoice();
            }
            return Model;
        }
    }
}
