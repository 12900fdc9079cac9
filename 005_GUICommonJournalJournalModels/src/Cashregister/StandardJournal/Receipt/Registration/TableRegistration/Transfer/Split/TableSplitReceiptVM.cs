/*
 * View model for a table-split receipt; the transfer base handles positions and target table,
 * while this class keeps the model typed as TableSplitReceipt and sets the caption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Split
{
    public class TableSplitReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableSplitReceipt>
    {
        public TableSplitReceiptVM(TableSplitReceipt pModel, StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption:"Tischsplit");
        }

        public TableSplitReceipt Model { get; set; }

        /// <summary>
        /// Replaces a null argument with an empty TableSplitReceipt, so this level holds a model
        /// once construction is done.
        /// </summary>
        public void SetValues(TableSplitReceipt pModel)
        {
            if (pModel == null)
            {
                pModel = new TableSplitReceipt();
            }
            Model = pModel;
        }

        /// <summary>
        /// Recreates an empty model if Model was cleared, so the result is never null.
        /// </summary>
        public TableSplitReceipt ToDataTransferObject()
        {
            if (Model == null)
            {
                Model = new TableSplitReceipt();
            }
            return Model;
        }
    }
}
