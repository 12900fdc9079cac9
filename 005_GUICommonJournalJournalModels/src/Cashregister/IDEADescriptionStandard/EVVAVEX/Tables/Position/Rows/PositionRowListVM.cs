/*
 * Pages through the positions of a receipt position table, building view models only for the
 * current page, and lets the user jump from a selected position to its receipt. The jump goes up
 * through Owner to the table list, finds the receipt table there, and has the list select the row
 * referenced by a TableOriginInfo. That TableOriginInfo is built from the receipt table's name and
 * the position's receipt key. The second constructor passes ready view models and a page size to
 * the base and leaves Owner and Model unset.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.OriginInfo;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position.Rows
{
    public class PositionRowListVM : PagedListVM<PositionRowVM>, IConvertableViewModel<PositionRowList>
    {
        private RelayCommand mSelectInReceiptTableCommand;

        public ReceiptPositionTableVM Owner { get; set; }

        public PositionRowListVM(PositionRowList pModel, ReceiptPositionTableVM pOwner) : base()
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public PositionRowListVM(List<PositionRowVM> pModel, int pItemsPerPage) : base(pModel, pItemsPerPage)
        {
        }

        protected override int GetTotalItemCount()
        {
            if (Model != null)
            {
                return Model.Count;
            }
            return 0;
        }

        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Clearing first keeps rows of the previous page out of Items. Both bounds are
            // inclusive, so 100 to 199 builds 100 rows.
            Items.Clear();
            if (Model != null)
            {
                for (int i = pStartIndex; i <= pEndIndex; i++)
                {
                    PositionRowVM item = new PositionRowVM(Model[i]);
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Moves to the page holding the row with this key, then selects the first item on that
        /// page with the same key and stops.
        /// </summary>
        public void SelectRowByID(long pRowID)
        {
            PositionRow row = Model.GetRowByID(pRowID);
            SetPageByIndex(Model.IndexOf(row));
            if (Items != null)
            {
                foreach (PositionRowVM item in Items)
                {
                    if (item.Model.PkID == pRowID)
                    {
                        SelectItem(item, false);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Treats the ID as a one-based position: ID 1 maps to index 0 and ID 25 to index 24.
        /// </summary>
        private PositionRowVM GetRowByID(long pRowID)
        {
            return GetItemByIndex((int)(pRowID - 1));
        }

        #region VM

        public RelayCommand SelectInReceiptTableCommand
        {
            get
            {
                if (mSelectInReceiptTableCommand == null)
                {
                    mSelectInReceiptTableCommand = new RelayCommand(SelectInReceiptTableCommandExecute, SelectInReceiptTableCommandCanExecute);
                }
                return mSelectInReceiptTableCommand;
            }
        }

        private void SelectInReceiptTableCommandExecute(object pObj)
        {
            // Owner.Owner is the table list that contains this position table.
            AIDEADescriptionTableVM receiptTable = Owner.Owner.GetTableByType(typeof(ReceiptTableVM));
            if (receiptTable == null)
            {
                return;
            }
            long receiptRef = GetReceiptPKFromSelectedItem();
            // CanExecute only rules out a zero key, so a negative receipt key is stopped here as
            // well.
            if(receiptRef < 1)
            {
                return;
            }
            TableOriginInfo origin = new TableOriginInfo(receiptTable.Name, receiptRef, 0);
            Owner.Owner.SelectRowByReference(origin);
        }

        /// <summary>
        /// Returns 0 when nothing is selected or the selection has no model, and the caller treats
        /// that as no receipt.
        /// </summary>
        private long GetReceiptPKFromSelectedItem()
        {
            PositionRowVM selectedItem = this.SelectedItem;
            if (selectedItem != null && selectedItem.Model != null)
            {
                return selectedItem.Model.FkReceiptID;
            }
            return 0;
        }

        /// <summary>
        /// Enables the jump only while a position is selected and its receipt key is nonzero.
        /// </summary>
        private bool SelectInReceiptTableCommandCanExecute(object pObj)
        {
            if (SelectedItem != null)
            {
                if (SelectedItem.Model != null)
                {
                    if(SelectedItem.Model.FkReceiptID != 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion VM

        #region Model

        public PositionRowList Model { get; set; }

        public void SetValues(PositionRowList pModel)
        {
            // A null list becomes an empty one, so the paging overrides read a count of 0 instead
            // of a null model.
            if (pModel == null)
            {
                pModel = new PositionRowList();
            }
            Model = pModel;
            InitPaging(100);
        }

        public PositionRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion Model
    }
}
