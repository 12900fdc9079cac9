/*
 * View model for a clerk table-handover receipt: it derives directly from the table base, keeps
 * the model typed as ClerkTableTransferReceipt and sets the caption, adding no display fields of
 * its own.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.ClerkTransfer
{
    public class ClerkTableTransferReceiptVM: ATableReceiptVM, IConvertableViewModel<ClerkTableTransferReceipt>
    {
        public ClerkTableTransferReceiptVM(ClerkTableTransferReceipt pModel,StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption: "Bediener-Tischübergabe");
        }

        public ClerkTableTransferReceipt Model { get; set; }

        /// <summary>
        /// Null becomes an empty ClerkTableTransferReceipt, so this level holds a model once the
        /// constructor has run.
        /// </summary>
        public void SetValues(ClerkTableTransferReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new ClerkTableTransferReceipt();
            }
            Model = pModel;
        }

        /// <summary>
        /// Falls back to a new empty model if Model was set to null after construction, so callers
        /// never get null.
        /// </summary>
        public ClerkTableTransferReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new ClerkTableTransferReceipt();
            }
            return Model;
        }
    }
}
