/*
 * View model for a table-change receipt: the transfer base does all formatting, while this class
 * stores the model typed as TableChangeReceipt and sets the caption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Change
{
    public class TableChangeReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableChangeReceipt>
    {
        public TableChangeReceiptVM(TableChangeReceipt pModel,StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption: "Tischwechsel");
        }

        public TableChangeReceipt Model { get; set; }

        /// <summary>
        /// Stores the argument as given, null included. The transfer base has already put an empty
        /// model in its own copy, so ToDataTransferObject here can still return null.
        /// </summary>
        public void SetValues(TableChangeReceipt pModel)
        {
            Model = pModel;
        }

        public TableChangeReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
