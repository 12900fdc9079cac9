/*
 * Wraps a TableMergeReceipt for the journal view. The base class is built from the receipt and the
 * owning journal, then the receipt is kept in Model and the merge caption is set.
 * ToDataTransferObject returns the instance held in Model, not a copy.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Documents;
using GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.SpecialReceipts.EntryReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Merge
{
    /// <summary>
    /// GUI model for TableMergeReceiptVM
    /// </summary>
    public class TableMergeReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableMergeReceipt>
    {
        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public TableMergeReceiptVM(TableMergeReceipt pModel, StandardJournalVM pBelongsToJournal)
            : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Tisch zusammenführung");

        }

        #endregion

        #region properties

        public TableMergeReceipt Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(TableMergeReceipt pModel)
        {
            // No default is substituted here, so passing null leaves Model null and
            // ToDataTransferObject returns null.
            Model = pModel;
         
        }

        /// <summary>
        /// Returns whatever Model currently holds, including any object assigned through the public
        /// setter after construction.
        /// </summary>
        public TableMergeReceipt ToDataTransferObject()
        {
            return Model;
        }

        #endregion



    }
}
