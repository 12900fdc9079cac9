/*
 * Wraps a table proforma invoice: the base table-invoice constructor fills the shared fields, then
 * SetValues stores the DTO, or a new empty one when null, in the hiding typed Model.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using GUI_Common_Journal.Common;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Invoice.Proforma
{
    public class ProformaInvoiceVM : TableInvoiceVM, IConvertableViewModel<ProformaInvoice>
    {
        public ProformaInvoiceVM(ProformaInvoice pModel, StandardJournalVM pBelongsToJournal) :
            base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            // Set last so it replaces the caption the base constructor assigned.
            SetReceiptCaption("Tisch Zwischenrechnung");
        }

        public new ProformaInvoice Model { get; set; }

        public void SetValues(ProformaInvoice pModel)
        {
            if (pModel == null)
            {
                pModel = new ProformaInvoice();
            }

            Model = pModel;
        }

        public new ProformaInvoice ToDataTransferObject()
        {
            return Model;
        }
    }
}
