/*
 * Shows the tax rows of a receipt taxes table 30 at a time, wrapping each model row of the current
 * page in a TaxRowVM. SelectRowByID moves to the page holding a row and selects its view model.
 * The select-receipt command follows the selected tax row's receipt key. It finds the receipt
 * table through the owning table's owner and asks that same owner to select the referenced row,
 * which ties this list to the surrounding table collection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GUI_Common_Journal.Common.ListViewModel;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using System.Windows;
using GUI_Common_Journal.Common;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.General.Table;
using GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Receipt;

namespace GUI_Common_Journal.JournalModels.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows
{
    public class TaxRowListVM : PagedListVM<TaxRowVM>, IConvertableViewModel<Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRowList>
    {
        #region Implementation of IConvertableViewModel<TaxRowList>

        public TaxRowList Model { get; set; }

        public void SetValues(TaxRowList pModel)
        {
            // A null model is replaced by an empty list, so Model is never null after SetValues.
            if (pModel == null)
            {
                pModel = new TaxRowList();
            }

            Model = pModel;
        }
        public TaxRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion

        #region Properties

        public TaxesTableVM Owner { get; set; }

        #endregion 

        /// <summary>
        /// pModel must not be null here, because its Count is read in the base call before
        /// SetValues can apply its null guard.
        /// </summary>
        public TaxRowListVM(Common_Journal.JournalModels.Tables.ReceiptTaxes.TaxRowList pModel, TaxesTableVM pOwner)
            : base(30, pModel.Count)
        {
            Owner = pOwner;
            SetValues(pModel);
            CurrentPage = 1;
        }

        /// <summary>
        /// Forwards ready-made row view models and a page size to the base; this constructor
        /// assigns neither Owner nor Model.
        /// </summary>
        public TaxRowListVM(List<TaxRowVM> pModel, int pItemsPerPage)
            : base(pModel, pItemsPerPage) { }

        /// <summary>
        /// Indexes are inclusive at both ends, so a start of 30 and an end of 59 load the second
        /// page of 30 rows.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            Items.Clear();


            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                TaxRow taxRow = Model[i];

                TaxRowVM taxRowVM = new TaxRowVM(taxRow);

                Add(taxRowVM);
            }
        }


        /// <summary>
        /// Finds the model row by ID, moves to the page holding its position, and then searches
        /// only the freshly loaded page items for the matching PkID. A page change must come first
        /// because Items holds just one page.
        /// </summary>
        public void SelectRowByID(long pRowID)
        {
            TaxRow dtoRow = Model.GetRowByID(pRowID);
            int index = Model.IndexOf(dtoRow);
            SetPageByIndex(index);

            if (Items != null)
            {
                foreach (TaxRowVM taxRowVM in Items)
                {
                    if (taxRowVM.Model.PkID == pRowID)
                    {
                        SelectItem(taxRowVM, false);
                        break;
                    }
                }
            }
        }


        #region SelectedReceiptCommand
        /// <summary>
        /// Created on first access and reused afterwards, so bindings always see the same command
        /// instance.
        /// </summary>
        private RelayCommand mSelectReceiptCommand;

        public RelayCommand SelectReceiptCommand
        {
            get
            {
                if (mSelectReceiptCommand == null)
                {
                    mSelectReceiptCommand = new RelayCommand(SelectReceiptCommandExecute, SelectReceiptCommandCanExecute);
                }
                return mSelectReceiptCommand;
            }
        }

        /// <summary>
        /// Builds a reference to the receipt behind the selected tax row and hands it to the owning
        /// table's owner for selection.
        /// </summary>
        private void SelectReceiptCommandExecute(object pObj)
        {
            TableOriginInfo fkReceiptReference = CreateReceiptTableReferenceFromSelectedItem();
            SelectRowByReference(fkReceiptReference);
        }

        /// <summary>
        /// Reads the receipt foreign key from the selected tax row and looks up the receipt table
        /// among the owner's owner's tables. It returns null when no such table exists; otherwise
        /// the reference carries the table name, the receipt ID and 0.
        /// </summary>
        private TableOriginInfo CreateReceiptTableReferenceFromSelectedItem()
        {
            TaxRowVM selectedItem = this.SelectedItem;
            long fkReceiptId = selectedItem.Model.FkReceiptID;

            AIDEADescriptionTableVM valueTable = Owner.Owner.GetTableByType(typeof(ReceiptTableVM));

            if (valueTable == null)
            {
                return null;
            }

            TableOriginInfo fkReceiptReference = new TableOriginInfo(valueTable.Name, fkReceiptId, 0);

            return fkReceiptReference;
        }

        /// <summary>
        /// The command is enabled only while some item is selected, so execution normally finds a
        /// SelectedItem to read.
        /// </summary>
        private bool SelectReceiptCommandCanExecute(object pObj)
        {
            return AnyItemSelected();
        }

        private void SelectRowByReference(TableOriginInfo pReference)
        {
            Owner.Owner.SelectRowByReference(pReference);
        }

        #endregion
    }
}
