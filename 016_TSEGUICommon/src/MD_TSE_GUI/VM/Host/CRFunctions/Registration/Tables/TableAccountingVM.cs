/*
 * Drives table-based ordering: a table is opened, positions are added or cancelled, and the table
 * is then closed or invoiced. Opening a table creates an order receipt in the host journal and
 * keeps it in CurrentOrderReceipt, which every later add, cancel, close or invoice step writes to;
 * without an open order most of these steps do nothing. Invoicing finishes the order, creates a
 * direct registration receipt carrying the table's positions with a full cash payment in EUR, and
 * then resets the table. The host journal, connection parameter, mode and host state are all
 * reached through Owner.Owner, and each lookup returns early or falls back to a default when a
 * link in that chain is null.
 */
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Table;
using MD_TSE_GUI.VM.Host.CRFunctions.Helper;
using MD_TSE_GUI.VM.Host.HostStatus;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.General;
using TSE_GUICommon.General.List;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables
{
    public partial class TableAccountingVM : ABaseVM
    {

        #region Members

        /// <summary>
        /// Main table list; invoicing, cancelling, closing and opening all act on its selected
        /// item.
        /// </summary>
        private TableListVM mTableList;
        private RelayCommand mAddPositionToTableCommand;
        private RelayCommand mInvoiceTableCommand;
        private RelayCommand mCloseTableCommand;
        private RelayCommand mOpenTableCommand;
        /// <summary>
        /// Source and target lists are separate from the main list; each builds its own two tables,
        /// so their table objects are not the ones in TableSelection.
        /// </summary>
        private TableListVM mSourceTableSelection;
        private TableListVM mTargetTableSelection;
        private RelayCommand mMergeTablesCommand;
        private RelayCommand mSendAPositionToOtherTableCommand;
        private RelayCommand mCancelSinglePositionCommand;
        private RelayCommand mCancelAllCommand;
        private RelayCommand mInvoiceTableTaxSwitchedCommand;
        
        #endregion

        #region Properties

        public RegistrationModeVM Owner { get; set; }

        /// <summary>
        /// Order receipt of the most recently opened table; it is replaced on each open and is not
        /// cleared by Reset.
        /// </summary>
        public OrderReceiptVM CurrentOrderReceipt { get; set; }

        public TableAccountingVM(RegistrationModeVM pOwner)
        {
            Owner = pOwner;
        }

        public TableListVM TableSelection
        {
            get
            {
                if (mTableList == null)
                {
                    // Passes this object as owner so the list knows its accounting context.
                    mTableList = new TableListVM(this);
                }
                return mTableList;
            }
            set
            {
                mTableList = value;
                ThrowPropertyChangedEvent("TableSelection");
            }
        }

        public TableListVM SourceTableSelection
        {
            get { if (mSourceTableSelection == null) { mSourceTableSelection = new TableListVM(); } return mSourceTableSelection; }
            set { mSourceTableSelection = value; ThrowPropertyChangedEvent("SourceTableSelection"); }
        }

        public TableListVM TargetTableSelection
        {
            get { if (mTargetTableSelection == null) { mTargetTableSelection = new TableListVM(); } return mTargetTableSelection; }
            set { mTargetTableSelection = value; ThrowPropertyChangedEvent("TargetTableSelection"); }
        }

        public RelayCommand InvoiceTableCommand
        {
            get
            {
                if (mInvoiceTableCommand == null)
                {
                    mInvoiceTableCommand = new RelayCommand(InvoiceTableCommandExecute, InvoiceTableCommandCanExecute);
                }
                return mInvoiceTableCommand;
            }
        }

        /// <summary>
        /// Can execute only while the selected table is open.
        /// </summary>
        private void InvoiceTableCommandExecute(object pObj)
        {
            DoInvoice();
        }

        /// <summary>
        /// Finishes the current order before any null checks, so the order is finished even when
        /// the journal is missing and no invoice is created. The comment becomes "TableInvoice
        /// (training)" in Training mode and "TableInvoice" otherwise. When the journal returns an
        /// invoice and a table is selected, the invoice gets the table's position list, a full cash
        /// payment in EUR, and the table is reset; TableVM.Reset drops the table's reference to
        /// that list instead of clearing it.
        /// </summary>
        private void DoInvoice()
        {
            var table = GetSelectedTable();
            if (CurrentOrderReceipt != null)
            {
                CurrentOrderReceipt.FinishOrder();
            }
            var isTraining = IsTraining();
            var comment = "TableInvoice";
            if (isTraining)
            {
                comment += " (training)";
            }
            if (Owner == null)
            {
                return;
            }
            if (Owner.Owner == null)
            {
                return;
            }
            if (Owner.Owner.Journal == null)
            {
                return;
            }
            var invoice =
                Owner.Owner.Journal.CreateNewDirectRegistrationReceipt(GetConnectionParameter(), comment, isTraining);

            if (invoice != null && table != null)
            {
                invoice.PositionList = table.Positions;
                invoice.AddFullPaymentByType(DSFinVKPaymentType.Bar, CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment.CurrencyCodes.EUR, "Cash");
                table.Reset();
            }
        }

        private bool IsTraining()
        {
            // Training is detected only through the mode selection; a missing owner or selection
            // counts as Normal.
            return GetMode() == RegistrationModeMode.Training;
        }

        private RegistrationModeMode GetMode()
        {
            if (Owner != null)
            {
                if (Owner.RegistrationModeMode != null)
                {
                    return Owner.RegistrationModeMode.GetEnum();
                }
            }
            return RegistrationModeMode.Normal;
        }

        /// <summary>
        /// Walks host, service mode, utility menu and connect function; a null anywhere yields
        /// null, and that null is passed on to the journal calls.
        /// </summary>
        private ConnectCommandParameterVM GetConnectionParameter()
        {
            if (Owner == null)
            {
                return null;
            }
            if (Owner.Owner == null)
            {
                return null;
            }
            if (Owner.Owner.ServiceMode == null)
            {
                return null;
            }
            if (Owner.Owner.ServiceMode.TSEUtilityMenu == null)
            {
                return null;
            }
            if (Owner.Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM == null)
            {
                return null;
            }
            return Owner.Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
        }

        private bool InvoiceTableCommandCanExecute(object pObj)
        {
            return SelectedTableIsOpen();
        }

        public RelayCommand CancelAllCommand
        {
            get
            {
                if (mCancelAllCommand == null)
                {
                    mCancelAllCommand = new RelayCommand(CancelAllCommandExecute, CancelAllCommandCanExecute);
                }
                return mCancelAllCommand;
            }
        }

        private bool CancelAllCommandCanExecute(object pObj)
        {
            return SelectedTableIsOpen();
        }

        /// <summary>
        /// Builds one cancel position from the table's positions and adds it to the table first. If
        /// no order receipt exists, it stays on the table only and no invoice is created; otherwise
        /// it is added to the order, the order is finished and DoInvoice invoices and resets the
        /// table.
        /// </summary>
        private void CancelAllCommandExecute(object pObj)
        {
            var table = GetSelectedTable();
            if (table == null)
            {
                return;
            }
            var cancelPosition = PositionCreator.CreateCancelPosition(table.Positions);
            if (cancelPosition == null)
            {
                return;
            }
            cancelPosition.PositionText = "TableCancel";
            table.AddPosition(cancelPosition);

            if (CurrentOrderReceipt == null)
            {
                return;
            }
            CurrentOrderReceipt.AddPosition(cancelPosition);
            CurrentOrderReceipt.FinishOrder();
            DoInvoice();
        }

        public RelayCommand InvoiceTableTaxSwitchedCommand
        {
            get
            {
                if(mInvoiceTableTaxSwitchedCommand == null)
                {
                    mInvoiceTableTaxSwitchedCommand = new RelayCommand(
                        InvoiceTableTaxSwitchedCommandExecute, InvoiceTableTaxSwitchedCommandCanExecute);
                }
                return mInvoiceTableTaxSwitchedCommand;
            }
        }

        private bool InvoiceTableTaxSwitchedCommandCanExecute(object pObj)
        {
            return SelectedTableIsOpen();
        }

        /// <summary>
        /// Overwrites every tax entry of every position on the selected table with tax ID 2 and
        /// rate 7, then invoices as usual; the rewritten positions are the ones the invoice
        /// receives.
        /// </summary>
        private void InvoiceTableTaxSwitchedCommandExecute(object pObj)
        {
            var table = GetSelectedTable();
            if(table == null)
            {
                return;
            }

            table.SetTaxIDAllPositions(2, 7);

            DoInvoice();
        }

        public RelayCommand CloseTableCommand
        {
            get
            {
                if (mCloseTableCommand == null)
                {
                    mCloseTableCommand = new RelayCommand(CloseTableCommandExecute, CloseTableCommandCanExecute);
                }
                return mCloseTableCommand;
            }
        }

        /// <summary>
        /// Nothing happens without an order receipt, and then the table also stays open. Otherwise
        /// the order is finished before the table is marked closed; the table keeps its positions
        /// and InternalID.
        /// </summary>
        private void CloseTableCommandExecute(object pObj)
        {
            if (CurrentOrderReceipt == null)
            {
                return;
            }
            CurrentOrderReceipt.FinishOrder();
            var table = GetSelectedTable();
            if (table == null)
            {
                return;
            }
            table.TableIsOpen = false;
        }

        private bool CloseTableCommandCanExecute(object pObj)
        {
            var table = GetSelectedTable();
            if (table == null)
            {
                return false;
            }
            return table.TableIsOpen;
        }

        private bool SelectedTableIsOpen()
        {

            var result = GetSelectedTable();
            if (result == null)
            {
                return false;
            }
            return result.TableIsOpen;
        }

        /// <summary>
        /// Returns the selected item of the main list, or null when there is no list or no
        /// selection.
        /// </summary>
        private TableVM GetSelectedTable()
        {
            if (TableSelection != null)
            {
                return TableSelection.SelectedItem;
            }
            return null;
        }

        public RelayCommand OpenTableCommand
        {
            get
            {
                if (mOpenTableCommand == null)
                {
                    mOpenTableCommand = new RelayCommand(OpenTableCommandExecute, OpenTableCommandCanExecute);
                }
                return mOpenTableCommand;
            }
        }

        /// <summary>
        /// Opening requires the host to be idle and the selected table not to be open; a missing
        /// host state counts as idle.
        /// </summary>
        private bool OpenTableCommandCanExecute(object pObj)
        {
            var returnResult = true;

            returnResult = returnResult && HostInIdleMode();
            returnResult = returnResult && !SelectedTableIsOpen();

            return returnResult;
        }

        private bool HostInIdleMode()
        {
            return GetHostState() == HostMainStatus.Idle;
        }

        /// <summary>
        /// Falls back to Idle whenever the owner, host or host state is missing, which leaves
        /// OpenTable enabled in that case.
        /// </summary>
        private HostMainStatus GetHostState()
        {
            if (Owner == null)
            {
                return HostMainStatus.Idle;
            }
            if (Owner.Owner == null)
            {
                return HostMainStatus.Idle;
            }
            if (Owner.Owner.HostState == null)
            {
                return HostMainStatus.Idle;
            }
            return Owner.Owner.HostState.AsEnum;
        }

        #region OpenTableCommand

        /// <summary>
        /// The table is marked open only after the journal returns an order receipt with a head;
        /// the head's receipt ID is stored as InternalID, which makes TableVM.IsInUse true, and its
        /// start time as ProcessStartDate.
        /// </summary>
        private void OpenTableCommandExecute(object pObj)
        {
            var selectedTable = GetSelectedTable();
            if (selectedTable == null)
            {
                return;
            }
            if (Owner == null)
            {
                return;
            }
            if (Owner.Owner == null)
            {
                return;
            }
            if (Owner.Owner.Journal == null)
            {
                return;
            }
            CurrentOrderReceipt = Owner.Owner.Journal.CreateOrderReceipt(selectedTable.TableNumber, GetConnectionParameter(), IsTraining());
            if (CurrentOrderReceipt == null)
            {
                return;
            }
            if (CurrentOrderReceipt.Head == null)
            {
                return;
            }
            selectedTable.TableIsOpen = true;
            selectedTable.ProcessStartDate = CurrentOrderReceipt.Head.StartTime;
            selectedTable.InternalID = CurrentOrderReceipt.Head.ReceiptID;
        }

        #endregion

        #region MergeTablesCommand

        public RelayCommand MergeTablesCommand
        {
            get
            {
                if (mMergeTablesCommand == null)
                {
                    mMergeTablesCommand = new RelayCommand(MergeTablesCommandExecute, MergeTablesCommandCanExecute);
                }
                return mMergeTablesCommand;
            }
        }

        /// <summary>
        /// Requires the source table to be in use (nonzero InternalID) plus a selection in the
        /// target list and in the main list.
        /// </summary>
        private bool MergeTablesCommandCanExecute(object pObj)
        {
            var source = GetSourceTable();
            if (source == null)
            {
                return false;
            }
            return TargetTableSelected() && SourceTableSelected() && source.IsInUse();
        }

        private bool SourceTableSelected()
        {
            return GetSelectedTable() != null;
        }

        /// <summary>
        /// Only checks that a selection exists.
        /// </summary>
        private bool TargetTableSelected()
        {
            return GetTargetTable() != null;
        }

        #endregion

        private TableVM GetSourceTable()
        {
            if (SourceTableSelection != null)
            {
                return SourceTableSelection.SelectedItem;
            }
            return null;
        }

        private TableVM GetTargetTable()
        {
            if (TargetTableSelection != null)
            {
                return TargetTableSelection.SelectedItem;
            }
            return null;
        }

        public RelayCommand SendAPositionToOtherTableCommand
        {
            get
            {
                if (mSendAPositionToOtherTableCommand == null)
                {
                    mSendAPositionToOtherTableCommand = new RelayCommand(SendAPositionToOtherTableCommandExecute, SendAPositionToOtherTableCommandCanExecute);
                }
                return mSendAPositionToOtherTableCommand;
            }
        }

        /// <summary>
        /// Enabled when the selected source table holds at least one position, counting cancelled
        /// and reversal entries.
        /// </summary>
        private bool SendAPositionToOtherTableCommandCanExecute(object pObj)
        {
            var selectedTable = GetSourceTable();
            if (selectedTable == null)
            {
                return false;
            }
            return selectedTable.HasPositions();
        }

        public RelayCommand AddPositionToTableCommand
        {
            get
            {
                if (mAddPositionToTableCommand == null)
                {
                    mAddPositionToTableCommand = new RelayCommand(AddPositionToTableCommandExecute, AddPositionToTableCommandCanExecute);
                }
                return mAddPositionToTableCommand;
            }
        }

        private bool AddPositionToTableCommandCanExecute(object pObj)
        {
            return SelectedTableIsOpen();
        }

        /// <summary>
        /// The random position is added to the order receipt first and then to the table, so both
        /// show the same entry; without an order receipt nothing is added to either.
        /// </summary>
        private void AddPositionToTableCommandExecute(object pObj)
        {
            if (TableSelection == null)
            {
                return;
            }
            if (TableSelection.SelectedItem == null)
            {
                return;
            }
            var table = TableSelection.SelectedItem;
            var pos = PositionCreator.CreateRandomPosition();
            if (CurrentOrderReceipt == null)
            {
                return;
            }
            CurrentOrderReceipt.AddPosition(pos);
            table.AddPosition(pos);
        }

        public RelayCommand CancelSinglePositionCommand
        {
            get
            {
                if (mCancelSinglePositionCommand == null)
                {
                    mCancelSinglePositionCommand = new RelayCommand(CancelSinglePositionCommandExecute, CancelSinglePositionCommandCanExecute);
                }
                return mCancelSinglePositionCommand;
            }
        }

        /// <summary>
        /// Copies the last uncancelled position, reverses its values and adds the copy to both
        /// order and table; only then is the original marked cancelled so a later call does not
        /// pick it again. Without an order receipt the copy is discarded and nothing is marked.
        /// </summary>
        private void CancelSinglePositionCommandExecute(object pObj)
        {
            var selected = GetSelectedTable();
            if (selected == null)
            {
                return;
            }
            var lastPosition = selected.GetLastUncanceledPosition();
            if (lastPosition == null)
            {
                return;
            }
            var cancelledPosition = new PositionVM(lastPosition);
            cancelledPosition.ReverseAllValues();
            if (CurrentOrderReceipt == null)
            {
                return;
            }
            CurrentOrderReceipt.AddPosition(cancelledPosition);
            selected.AddPosition(cancelledPosition);
            lastPosition.Canceled = true;
        }

        /// <summary>
        /// Needs an order receipt that already has positions and an open selected table.
        /// </summary>
        private bool CancelSinglePositionCommandCanExecute(object pObj)
        {
            if (CurrentOrderReceipt == null)
            {
                return false;
            }
            return CurrentOrderReceipt.ContainsAnyPositions() && SelectedTableIsOpen();
        }

        #endregion

        /// <summary>
        /// Setting the list to null makes the next read of TableSelection build a new list with
        /// tables 1 and 2, the first one selected.
        /// </summary>
        public void Reset()
        {
            TableSelection = null;
        }
    }
}
