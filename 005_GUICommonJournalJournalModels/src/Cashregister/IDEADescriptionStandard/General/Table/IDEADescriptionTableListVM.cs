/*
 * Holds the table view models of one description model, builds the right view model for each table
 * type and routes row selection in both directions. SetValues rebuilds the list from an
 * AIDEADescriptionTableList, passing every table through AddTable. AddTable also subscribes to the
 * table's AnyRowSelected event, so row clicks inside any table resurface as this list's
 * AnyRowSelected. In the other direction, SelectRowByReference picks a table by name and then a
 * row number within it. AddRow lets rows arrive one at a time, finding or creating their table by
 * name and updating its count and control sum.
 */
using System;
using GUI_Common_Journal.Common;
using GUI_Common_Journal.Common.ListViewModel;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.Audicon;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table.Rows;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table.TableClass;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Cashflow;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Position;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Receipt;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Report;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.EVVAVEX.Tables.Taxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using System.Windows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;

namespace GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.General.Table
{
    public class IDEADescriptionTableListVM : ListVM <AIDEADescriptionTableVM>, IConvertableViewModel<AIDEADescriptionTableList>
    {
        #region Properties
        /// <summary>
        /// Owning description view model; AddRow passes its Model to the table factory and does
        /// nothing while Owner is null.
        /// </summary>
        public AIDEADescriptionModelVM Owner { get; set; }
        #endregion
        #region private variables
        
        private bool mShowAllColumns;
        private Visibility mDetailColumnsVisibility;
        private TableClassDefinitionsVM mTableClassDefinitions;
        #endregion
        public delegate void AnyRowSelectedEvent(object pSender, AnyRowSelectedEventArgs pArgs);
        public event AnyRowSelectedEvent AnyRowSelected;
        public IDEADescriptionTableListVM(AIDEADescriptionTableList pModel, AIDEADescriptionModelVM pOwner)
        {
            Owner = pOwner;
            // Goes through the setter so DetailColumnsVisibility becomes Collapsed; left alone,
            // the field would keep the enum default, Visible.
            ShowAllColumns = false;
            this.SetValues(pModel);
        }
        public AIDEADescriptionTableList Model { get; set; }

        public void SetValues(AIDEADescriptionTableList pModel)
        {
            // A null model becomes an empty list, so the view model ends up with no tables instead
            // of failing.
            if (pModel == null)
            {
                pModel = new AIDEADescriptionTableList();
            }
            this.Model = pModel;
            // Existing table view models are removed first, so calling SetValues again replaces
            // rather than appends.
            if (Items != null)
            {
                Items.Clear();
            }
            foreach (AIDEADescriptionTable table in Model)
            {
                AddTable(table);
            }
        }

        public AIDEADescriptionTableList ToDataTransferObject()
        {
            return Model;
        }
        #region properties
        public TableClassDefinitionsVM TableClassDefinitions
        {
            get
            {
                if (mTableClassDefinitions == null)
                {
                    mTableClassDefinitions = new TableClassDefinitionsVM();
                }
                return mTableClassDefinitions;    
            }
            set
            {
                mTableClassDefinitions = value;
                this.ThrowPropertyChangedEvent("TableClassDefinitions");
            }
        }

        public bool ShowAllColumns
        {
            get { return mShowAllColumns; }
            set
            {
                // True shows the detail columns, and false collapses them instead of hiding them,
                // so they take no layout space.
                if (value == true)
                {
                    DetailColumnsVisibility = Visibility.Visible;
                }
                else
                {
                    DetailColumnsVisibility = Visibility.Collapsed;
                }
                mShowAllColumns = value;
                this.ThrowPropertyChangedEvent("ShowAllColumns");
            }
        }

        public Visibility DetailColumnsVisibility
        {
            get { return mDetailColumnsVisibility;}
            set
            {
                mDetailColumnsVisibility = value;
                this.ThrowPropertyChangedEvent("DetailColumnsVisibility");
            }
        }
        #endregion

        public void ThrowPropertyChanged()
        {
            // A null property name, which WPF bindings read as every property changed, refreshes
            // this list; the loop then passes the refresh on to each table.
            this.ThrowPropertyChangedEvent(null);
            foreach (AIDEADescriptionTableVM table in Items)
            {
                table.ThrowPropertyChanged();
            }
        }
        #region private methods

        private AIDEADescriptionTableVM AddTable(AIDEADescriptionTable pTable)
        {
            AIDEADescriptionTableVM result;
            // Checks run in order and the first matching model type wins; any table type not
            // listed here gets the generic view model.
            if (pTable is ReceiptTable)
            {
                result = new ReceiptTableVM(pTable as ReceiptTable, this);
            }
            else if (pTable is TaxesTable)
            {
                result = new TaxesTableVM(pTable as TaxesTable, this);
            }
            else if (pTable is ReceiptPositionTable)
            {
                result = new ReceiptPositionTableVM(pTable as ReceiptPositionTable, this);
            }else if (pTable is ReportTable)
            {
                result = new ReportTableVM(pTable as ReportTable, this);
            }else if (pTable is CashFlowTable)
            {
                result = new CashflowTableVM(pTable as CashFlowTable, this);
            }else
            {
                result = new GenericIDEADescriptionTableVM(pTable, this);
            }
            // Without this subscription, row selections inside the table would never reach
            // listeners of the list's AnyRowSelected.
            result.AnyRowSelected += this.AnyRowSelectedHandler;
            this.Add(result);
            return result;
        }

        private AIDEADescriptionTableVM AddOrGetTable(AIDEADescriptionTable pTable)
        {
            // Tables without metadata cannot be matched by name, so they are neither looked up nor
            // added.
            if (pTable == null || pTable.TableMetadata == null)
            {
                return null;
            }
            // Matching is by name only: a second table model with an existing name returns the
            // first view model and is itself dropped.
            AIDEADescriptionTableVM existingTable = GetTableByName(pTable.TableMetadata.Name);
            if (existingTable != null)
            {
                return existingTable;
            }
            return AddTable(pTable);
        }

        public void SelectRowByReference(TableOriginInfo pTableReference)
        {
            if (pTableReference == null)
            {
                throw new ArgumentNullException("pTableReference");
            }
            // If no table has that name, SelectedItem stays as it was and the row number goes to
            // whichever table was already selected; an empty name throws from GetTableByName.
            SelectTableByName(pTableReference.Name);
            SelectRowByRowNumber(pTableReference.Row);
        }

        private void SelectRowByRowNumber(long pRow)
        {
            if (SelectedItem != null)
            {
                this.SelectedItem.SelectRowByRowNumber(pRow);
            }
        }

        #endregion
        private void SelectTableByName(string pName)
        {
            AIDEADescriptionTableVM table = GetTableByName(pName);
            if (table != null)
            {
                this.SelectedItem = table;
            }
        }

        public void AddRow(ADSFinVKRow pRow)
        {
            if (pRow == null || Owner == null)
            {
                return;
            }
            // The factory builds a table model that fits the row's type; it serves only to find or
            // create the table view model and is discarded when a table with its name already
            // exists.
            var model= Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion.Tables.TableFactory.CreateTableByRowType(pRow, Owner.Model);
            var table = AddOrGetTable(model);
            if (table != null && table.Model != null)
            {
                // The row goes into the model of the table view model that was found, and the
                // count and sum are then recomputed from that model; for example, three rows give
                // the text "3 referenced rows".
                table.Model.AddRow(pRow);
                table.NumberRowsAsString = table.Model.GetRowCount().ToString() + " referenced rows";
                table.ControlSum = table.Model.GetControlSum();
            }
        }
   
        private bool TableExists(string pTableName)
        {
            return GetTableByName(pTableName) != null;
        }
        private AIDEADescriptionTableVM GetTableByName(string pName)
        {
            // Null or empty names throw, which also applies to AddOrGetTable when a table's
            // metadata has no name.
            if (string.IsNullOrEmpty(pName))
            {
                throw new ArgumentNullException("pName");
            }
            AIDEADescriptionTableVM result = null;
            if (Items != null)
            {
                foreach (AIDEADescriptionTableVM table in Items)
                {
                    if (table != null && table.Name == pName)
                    {
                        result = table;
                        break;
                    }
                }
            }
            return result;
        }

        public AIDEADescriptionTableVM GetTableByType(Type pType)
        {
            if (Items != null)
            {
                foreach (AIDEADescriptionTableVM table in Items)
                {
                    // Compares exact runtime types, so a subclass of pType is not returned.
                    if (table.GetType() == pType)
                    {
                        return table;
                    }
                }
            } 
            return null;
        }

        private void AnyRowSelectedHandler(object pSender, AIDEADescriptionTableVM.AnyRowSelectedEventArgs pArgs)
        {
            if (pArgs == null || pArgs.SelectedRow == null)
            {
                return;
            }
            // Re-raised with this list as sender, so subscribers learn which table the row came
            // from only through the row itself.
            OnAnyRowSelected(pArgs.SelectedRow);
        }
        public class AnyRowSelectedEventArgs
        {
            public AIDEADescriptionRow SelectedRow { get; set; }
        }

        protected virtual void OnAnyRowSelected(AIDEADescriptionRow pRow)
        {
            // Copying the delegate first stops a handler that is removed on another thread between
            // the check and the call from causing a null invocation.
            AnyRowSelectedEvent handler = AnyRowSelected;
            if (handler != null) handler(this, new AnyRowSelectedEventArgs { SelectedRow = pRow });
        }
    }
}
