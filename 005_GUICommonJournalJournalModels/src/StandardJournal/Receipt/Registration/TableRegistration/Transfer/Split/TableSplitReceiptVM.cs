/*
 * Wraps a TableSplitReceipt for the journal view, keeping it in Model and setting the split
 * caption after the base class has been built. A null receipt is replaced with an empty one both
 * when values are set and when exporting. So ToDataTransferObject never returns null.
 */
using System.Linq;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.Documents;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;

namespace GUI_Common_Journal.JournalModels.StandardJournal.Receipt.Registration.TableRegistration.Transfer.Split
{
    /// <summary>
    /// GUI model for TableSplitReceiptVM
    /// </summary>
    public class TableSplitReceiptVM : ATablePositionTransferReceiptVM, IConvertableViewModel<TableSplitReceipt>
    {
        #region constructor

        /// <summary>
        /// constructor with needed pamameter
        /// </summary>
        /// <param name="pOwner"></param>
        public TableSplitReceiptVM(TableSplitReceipt pModel, StandardJournalVM pBelongsToJournal)
            : base(pModel, pBelongsToJournal)
        {
            SetValues(pModel);
            SetReceiptCaption("Tischsplit");

        }

        #endregion

        #region properties

        public TableSplitReceipt Model
        {
            get;
            set;
        }
       
        /// <summary>
        /// fill values from model
        /// </summary>
        /// <param name="Model"></param>
        public void SetValues(TableSplitReceipt pModel)
        {
            // Substituting an empty receipt keeps Model non-null for anything that reads it after
            // construction.
            if (pModel == null)
            {
                pModel = new TableSplitReceipt();
            }
            Model = pModel;
         
        }

        public TableSplitReceipt ToDataTransferObject()
        {
            // Covers Model having been set to null through its public setter. The created receipt
            // is stored, so repeated calls return the same object.
            if (Model == null)
            {
                Model = new TableSplitReceipt();
            }
            return Model;
        }

        #endregion



    }
}
