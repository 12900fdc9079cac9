/*
 * View model for a table-merge receipt; positions and target table come from the transfer base,
 * while this class stores the model typed as TableMergeReceipt and sets the caption.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Transfer;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.Abstract;

namespace GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Merge
{
    public class TableMergeReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableMergeReceipt>
    {
        public TableMergeReceiptVM(TableMergeReceipt pModel, StandardJournalVM pBelongsToJournal):base (pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption(caption: "Tisch zusammenführung");
        }
        public TableMergeReceipt Model { get; set; }

        /// <summary>
        /// Keeps a null argument as null, unlike the base levels, which substitute an empty model.
        /// </summary>
        public void SetValues(TableMergeReceipt pModel)
        {
            Model = pModel;
        }

        public TableMergeReceipt ToDataTransferObject()
        {
            return Model;
        }
    }
}
