/*
 * Presents the rows of a taxes table as a paged list of row view models and lets the user jump
 * from a selected tax row to its receipt row. SetValues stores the model and calls
 * InitPaging(100), after which the paging base uses GetTotalItemCount and InitViewModel to build
 * TaxRowVMs for the current page only. Selecting by ID first moves to the page holding the row,
 * then selects the matching view model there. The receipt jump climbs through Owner (the taxes
 * table) and its Owner (the table list), so both must be set for navigation to happen.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Holidays;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.PaymentItems.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.General.OriginInfo;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt;
using System;
using System.Collections.Generic;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes.Rows
{
    public class TaxRowListVM : PagedListVM<TaxRowVM>, IConvertableViewModel<TaxRowList>
    {
        #region Owner

        /// <summary>
        /// The taxes table holding this list; its Owner is the table list used to find the receipt
        /// table and to select rows across tables.
        /// </summary>
        public TaxesTableVM Owner { get; set; }

        #endregion

        #region Constructor

        public TaxRowListVM(TaxRowList pModel, TaxesTableVM pOwner)
        {
            Owner = pOwner;

            SetValues(pModel);
        }


        public TaxRowListVM(List<TaxRowVM> pModel, int pItemsPerPage) : base(pModel, pItemsPerPage)
        {
        }

        #endregion

        #region PagedListVM

        protected override int GetTotalItemCount()
        {
            // Before SetValues has run, Model is null, and the list reports zero items instead of
            // failing.
            if (Model == null) return 0;
            return Model.Count;
        }
        /// <summary>
        /// Rebuilds Items for one page; pEndIndex is inclusive, so start 0 and end 99 produce 100
        /// row view models.
        /// </summary>
        protected override void InitViewModel(int pStartIndex, int pEndIndex)
        {
            // Cleared first so rows from the previously shown page do not remain alongside the new
            // page.
            Items.Clear();

            for (int i = pStartIndex; i <= pEndIndex; i++)
            {
                var item = new TaxRowVM(Model[i]);

                this.Add(item);
            }
        }

        #endregion
        #region Row Selection

        /// <summary>
        /// Looks the row up by primary key in the full model rather than in Items, because Items
        /// only holds the current page.
        /// </summary>
        public void SelectRowByID(long pRowID)
        {
            var subModel = Model.GetRowByID(pRowID);

            var index = Model.IndexOf(subModel);

            // The page must change first, otherwise the search below would miss a row that sits on
            // another page.
            SetPageByIndex(index);

            if(Items != null)
            {
                foreach(var subVM in Items)
                {
                    // Matches on PkID; the first matching row is selected and the loop stops.
                    if(subVM.Model.PkID == pRowID)
                    {
                        this.SelectItem(subVM, false);

                        break;
                    }
                }
            }
        }

        #endregion
        #region SelectReceiptCommand

        private RelayCommand mSelectReceiptCommand;
        public RelayCommand SelectReceiptCommand
        {
            get
            {
                // Created on first access and reused afterwards; it can run only while a row is
                // selected.
                if (mSelectReceiptCommand == null) mSelectReceiptCommand = new RelayCommand(SelectReceiptCommandExecute, SelectReceiptCommandCanExecute);

                return mSelectReceiptCommand;
            }
        }

        private void SelectReceiptCommandExecute(object pObj)
        {
            var reference = CreateReceiptTableReferenceFromSelectedItem();

            this.SelectRowByReference(reference);
        }

        /// <summary>
        /// Builds a reference to the receipt row this tax row points to through FkReceiptID, naming
        /// the receipt table found among the table list's tables; returns null when no
        /// ReceiptTableVM table exists.
        /// </summary>
        private TableOriginInfo CreateReceiptTableReferenceFromSelectedItem()
        {
            long receiptID = SelectedItem.Model.FkReceiptID;

            var receiptTable = Owner.Owner.GetTableByType(typeof(ReceiptTableVM));

            if(receiptTable == null)
            {
                return null;
            }

            return new TableOriginInfo(receiptTable.Name, receiptID, 0);
        }

        private bool SelectReceiptCommandCanExecute(object pObj)
        {
            return AnyItemSelected;
        }

        #endregion

        /// <summary>
        /// Hands the reference to the table list, which performs the cross-table selection; nothing
        /// happens when either owner is missing.
        /// </summary>
        private void SelectRowByReference(TableOriginInfo pReference)
        {   
            if(Owner !=null && Owner.Owner != null)
            {
                Owner.Owner.SelectRowByReference(pReference);
            }
        }

        #region IConvertableViewModel

        public TaxRowList Model { get; set; }

        public void SetValues(TaxRowList pModel)
        {
            // A null model is replaced by an empty list, so paging and GetRowByID always have a
            // list to work on.
            if (pModel == null) pModel = new TaxRowList();

            Model = pModel;

            InitPaging(100);
        }

        public TaxRowList ToDataTransferObject()
        {
            return Model;
        }

        #endregion
    }
}
