/*
 * Pages through the receipts of a receipt table and offers a command that jumps from the selected
 * receipt to its positions. The command climbs through Owner to the table list and makes the
 * position table the selected table there. It then asks that table to select its positions for the
 * receipt. Each row view model gets this list as its owner, and selecting by ID moves to the row's
 * page before marking the row.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using System;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt.Rows
{
    public class ReceiptRowListVM : PagedListVM<ReceiptRowVM>, IConvertableViewModel<ReceiptRowList>
    {
        private RelayCommand mSelectInPositionTableCommand;

        public ReceiptRowListVM(ReceiptRowList pModel, ReceiptTableVM pOwner) : base()
        {
            Owner = pOwner;
            SetValues(pModel);
        }

        public ReceiptTableVM Owner { get; set; }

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
            // Both bounds are inclusive, so 0 to 99 fills a page of 100 receipts. Items are added
            // to Items directly rather than through Add.
            Items.Clear();
            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                ReceiptRowVM item = new ReceiptRowVM(Model[i], this);
                Items.Add(item);
            }
        }

        /// <summary>
        /// Returns early without a model. Otherwise it switches to the page containing the row with
        /// this key and selects the first item there whose key matches.
        /// </summary>
        public void SelectRowByID(long pRowID)
        {
            if (Model == null)
            {
                return;
            }
            ReceiptRow row = Model.GetRowByID(pRowID);
            SetPageByIndex(Model.IndexOf(row));
            if (Items != null)
            {
                foreach (ReceiptRowVM item in Items)
                {
                    if (item != null && item.Model != null && item.Model.PkID == pRowID)
                    {
                        SelectItem(item, false);
                        return;
                    }
                }
            }
        }

        #region TransportObject

        public ReceiptRowList Model { get; set; }

        public void SetValues(ReceiptRowList pModel)
        {
            // A null model is kept as it is here, and GetTotalItemCount then reports 0.
            Model = pModel;
            InitPaging(100);
        }

        public ReceiptRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion TransportObject

        #region VM

        public RelayCommand SelectInPositionTableCommand
        {
            get
            {
                if (mSelectInPositionTableCommand == null )
                {
                    mSelectInPositionTableCommand = new RelayCommand(SelectInPositionTableCommandExecute, SelectInPositionTableCommandCanExecute);
                }
                return mSelectInPositionTableCommand;
            }
        }

        private void SelectInPositionTableCommandExecute(object pObj)
        {
            // The position table is made the selected table first, and only then are its positions
            // picked. The value handed over is the receipt's ReceiptNumber, which the position
            // table compares with each position's FkReceiptID.
            ReceiptPositionTableVM positionTable = GetPositionTable();
            Owner.Owner.SelectItem(positionTable, false);

            ReceiptRowVM selectedItem = this.SelectedItem;
            if (selectedItem != null && selectedItem.Model != null)
            {
                positionTable.SelectRowByReceiptID(selectedItem.Model.ReceiptNumber);
            }
        }

        private ReceiptPositionTableVM GetPositionTable()
        {
            return (ReceiptPositionTableVM)Owner.Owner.GetTableByType(typeof(ReceiptPositionTableVM));
        }

        /// <summary>
        /// Enables the jump only for a selected receipt whose model has at least one entry in
        /// Positions.
        /// </summary>
        private bool SelectInPositionTableCommandCanExecute(object pObj)
        {
            if(SelectedItem != null)
            {
                if(SelectedItem.Model != null)
                {
                    if(SelectedItem.Model.Positions != null)
                    {
                        if (SelectedItem.Model.Positions.Count > 0)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        #endregion VM
    }
}
