/*
 * Drives a direct-registration receipt from the host screen. A start command opens a new receipt
 * in the journal and marks the host as pending. Item commands add random, charge/discount and
 * cancel positions, and the finish and cancel commands close the receipt and return the host to
 * idle. Every position goes through AddPosition, which reverses its values when the registration
 * mode is Void, so callers build positions with normal signs. While a receipt is open the mode
 * selector stays disabled, and finishing or cancelling re-enables it, so the mode is fixed for the
 * whole receipt.
 */
using System;
using CytaNex.Helper;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using MD_TSE_GUI.VM.Host.CRFunctions.Helper;
using MD_TSE_GUI.VM.Host.PersistentJournal;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host.HostStatus;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.DirectRegistration
{
    public class DirectTransactionVM : ABaseVM
    {
        /// <summary>
        /// The host supplies the state, registration mode, journal and service-mode connection
        /// parameters. Most methods check each link of this chain for null and do nothing when one
        /// is missing.
        /// </summary>
        public HostVM Owner { get; set; }

        public DirectTransactionVM(HostVM pOwner)
        {
            Owner = pOwner;
        }

        private RelayCommand mStartNewTransactionCommand;

        public RelayCommand StartNewTransactionCommand
        {
            get
            {
                if (mStartNewTransactionCommand == null)
                {
                    mStartNewTransactionCommand = new RelayCommand(StartNewTransactionCommandExecute, StartNewTransactionCommandCanExecute);
                }
                return mStartNewTransactionCommand;
            }
        }

        /// <summary>
        /// Enabled only when the host reports it is ready; a missing owner yields false rather than
        /// an exception.
        /// </summary>
        private bool StartNewTransactionCommandCanExecute(object pObj)
        {
            return Owner?.ReadyForNewTransaction() == true;
        }

        private void StartNewTransactionCommandExecute(object pObj)
        {
            StartNewTransactionInvoice();
        }


        private void StartNewTransactionInvoice()
        {
            // If any link is missing, the start stops without changing the host state or the mode
            // selector.
            if (Owner == null || Owner.RegistrationMode == null || Owner.HostState == null || Owner.RegistrationMode.RegistrationModeMode == null || Owner.Journal == null)
            {
                return;
            }
            
            // Setting the state to pending enables the position, finish and cancel commands, whose
            // CanExecute checks ask the host whether a transaction is pending. Disabling the mode
            // selector keeps void or training fixed until the receipt ends.
            Owner.HostState.AsEnum = HostMainStatus.TransactionPending;
            Owner.RegistrationMode.RegistrationModeMode.IsEnabled = false;
            // The title suffix follows the mode: "Invoice voidMode", "Invoice training", or
            // "Invoice " with a trailing space in normal mode. GetMode returns a single value, so
            // the two branches never both apply.
            string lAdditionalTitle = "";

            if (IsVoidMode())
            {
                lAdditionalTitle = "voidMode";
            }
            else if (IsTrainingMode())
            {
                lAdditionalTitle = "training";
            }
            if (Owner != null && Owner.Journal != null)
            {
                // The training flag is passed separately to the journal, and the connection
                // parameter is null when the service-mode chain is incomplete.
                Receipt = Owner.Journal.CreateNewDirectRegistrationReceipt(GetConnectionParameter(), "Invoice " + lAdditionalTitle, IsTrainingMode());
            }
        }

        /// <summary>
        /// Walks host → service mode → TSE utility menu → connect function and returns its
        /// parameter, or null if any step is missing.
        /// </summary>
        private ConnectCommandParameterVM GetConnectionParameter()
        {
            if (Owner == null || Owner.ServiceMode == null || Owner.ServiceMode.TSEUtilityMenu == null ||
                Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM == null ||
                Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter == null)
            {
                return null;
            }
            return Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
        }


        /// <summary>
        /// Backs the add-simple-position command; the content of the position comes entirely from
        /// PositionCreator.CreateRandomPosition.
        /// </summary>
        private void AddPosition()
        {
            PositionVM lPosition = PositionCreator.CreateRandomPosition();
            AddPosition(lPosition);
        }

        /// <summary>
        /// The single entry point for adding positions. In void mode every value is reversed before
        /// it is added, so a position of 2.50 is recorded as -2.50. Nothing is added when there is
        /// no receipt or the position is null.
        /// </summary>
        private void AddPosition(PositionVM pPosition)
        {
            if (Receipt != null && pPosition != null)
            {
                if (GetMode() == RegistrationModeMode.Void)
                {
                    pPosition.ReverseAllValues();
                }
                if (Receipt != null)
                {
                    Receipt.AddPosition(pPosition);
                }
            }
        }

        private RelayCommand mRelayCommand;

        /// <summary>
        /// Resolves the payment name through PaymentTypeResolver, adds one payment covering the
        /// receipt in EUR with the original name as caption, then sets the host to idle. The
        /// receipt object stays in place; only CancelReceipt calls Reset.
        /// </summary>
        private void FinishInvoiceByPayment(string pTypeAsString)
        {
            DSFinVKPaymentType lType = PaymentTypeResolver.TryResolveDSFinVKType(pTypeAsString);
            if (Receipt != null)
            {
                Receipt.AddFullPaymentByType(lType, CurrencyCodes.EUR, pTypeAsString);
            }

            if (Owner != null && Owner.HostState != null)
            {
                Owner.HostState.AsEnum = HostMainStatus.Idle;
            }

        }

        /// <summary>
        /// Replaces the current receipt with a fresh hidden one and raises the change notification,
        /// so the view stops showing the previous receipt.
        /// </summary>
        public void Reset()
        {
            this.Receipt = new DirectRegistrationReceiptVM();

            Receipt.SetInvisible();
        }

        /// <summary>
        /// Falls back to Normal when the registration-mode chain is missing, which turns off both
        /// void reversal and the training flag.
        /// </summary>
        private RegistrationModeMode GetMode()
        {
            if (Owner != null && Owner.RegistrationMode != null && Owner.RegistrationMode.RegistrationModeMode != null)
            {
                return Owner.RegistrationMode.RegistrationModeMode.GetEnum();
            }
            return RegistrationModeMode.Normal;
        }

        private bool IsVoidMode()
        {
            return GetMode() == RegistrationModeMode.Void;
        }
        private bool IsTrainingMode()
        {
            return GetMode() == RegistrationModeMode.Training;
        }

        public RelayCommand AddSimplePositionCommand
        {
            get
            {
                if (mRelayCommand == null)
                {
                    mRelayCommand = new RelayCommand(AddSimplePositionCommandExecute, AddSimplePositionCommandCanExecute);
                }
                return mRelayCommand;
            }
        }

        private RelayCommand mFinishReceipt;

        /// <summary>
        /// Cancels the last position by adding a cancel position built from it. Nothing happens
        /// when there is no last position or PositionCreator returns null.
        /// </summary>
        private void CancelPositionCommandExecute(object pObj)
        {
            PositionVM lLastPosition = GetLastPosition();
            if (lLastPosition == null)
            {
                return;
            }

            PositionVM lCancelPosition = PositionCreator.CreatePositionCancel(lLastPosition);

            if (lCancelPosition == null)
            {
                return;
            }

            // In void mode the values are reversed here and again in AddPosition, so the position
            // is added with the values PositionCreator produced.
            if (IsVoidMode())
            {
                lCancelPosition.ReverseAllValues();
            }
            AddPosition(lCancelPosition);
        }

        private bool PositionsExist()
        {
            return Receipt != null && Receipt.PositionsExists();
        }

        public RelayCommand FinishReceipt
        {
            get
            {
                if (mFinishReceipt == null)
                {
                    mFinishReceipt = new RelayCommand(FinishReceiptCommandExecute, FinishReceiptCommandCanExecute);
                }
                return mFinishReceipt;
            }
        }

        /// <summary>
        /// Finishing requires only a pending transaction, so a receipt without positions can also
        /// be finished.
        /// </summary>
        private bool FinishReceiptCommandCanExecute(object pObj)
        {
            return IsTransactionPending();
        }

        /// <summary>
        /// The command parameter names the payment type and falls back to "cash" when it is absent.
        /// After the payment, the mode selector is unlocked, undoing the lock set in
        /// StartNewTransactionInvoice.
        /// </summary>
        private void FinishReceiptCommandExecute(object pObj)
        {
            string lPaymentType = "cash";
            if (pObj != null)
            {
                lPaymentType = pObj.ToString();
            }
            FinishInvoiceByPayment(lPaymentType);

            if (Owner != null && Owner.RegistrationMode != null && Owner.RegistrationMode.RegistrationModeMode != null)
            {
                Owner.RegistrationMode.RegistrationModeMode.IsEnabled = true;
            }

        }

        private RelayCommand mAddChargeDiscountCommand;

        public RelayCommand AddChargeDiscountCommand
        {
            get
            {
                if (mAddChargeDiscountCommand == null)
                {
                    mAddChargeDiscountCommand = new RelayCommand(AddChargeDiscountCommandExecute, AddChargeDiscountCommandCanExecute);
                }
                return mAddChargeDiscountCommand;
            }
        }
        /// <summary>
        /// Requires an existing position, because the charge or discount is built from the last
        /// one.
        /// </summary>
        private bool AddChargeDiscountCommandCanExecute(object pObj)
        {
            return PositionsExist() && IsTransactionPending();
        }

        private void AddChargeDiscountCommandExecute(object pObj)
        {
            string lType = "Discount";
            if (pObj != null)
            {
                lType = pObj.ToString();
            }
            // Fixed 0.5 amount. A discount negates it, and AddPosition negates it again in void
            // mode: for example, a discount in normal mode is -0.5 and a discount in void mode is +0.5.
            decimal lAmount = 0.5M;

            // This is an exact, case-sensitive match, so any parameter other than "Charge" is
            // treated as a discount.
            if (lType == "Charge")
            {
                AddChargeDiscount(lAmount);
            }
            else
            {
                AddChargeDiscount(lAmount * -1);
            }
        }

        /// <summary>
        /// The amount is handed to PositionCreator together with the last position, and a null
        /// result is dropped.
        /// </summary>
        private void AddChargeDiscount(decimal pAmount)
        {
            PositionVM lChargeDiscount = PositionCreator.CreateChargeDiscountByPosition(GetLastPosition(), pAmount);
            if (lChargeDiscount != null)
            {
                AddPosition(lChargeDiscount);
            }
        }

        private PositionVM GetLastPosition()
        {
            if (Receipt != null)
            {
                return Receipt.GetLastPosition();
            }
            return null;
        }

        private RelayCommand mCancelPositionCommand;

        public RelayCommand CancelPositionCommand
        {
            get
            {
                if (mCancelPositionCommand == null)
                {
                    mCancelPositionCommand = new RelayCommand(CancelPositionCommandExecute, CancelPositionCommandCanExecute);
                }
                return mCancelPositionCommand;
            }
        }

        private bool CancelPositionCommandCanExecute(object pObj)
        {
            return PositionsExist() && IsTransactionPending();
        }
        private bool IsTransactionPending()
        {
            return Owner?.IsTransactionPending() == true;
        }
        private void AddSimplePositionCommandExecute(object pObj)
        {
            AddPosition();
        }

        private bool AddSimplePositionCommandCanExecute(object pObj)
        {
            return IsTransactionPending();
        }

        private RelayCommand mCancelReceiptCommand;

        public RelayCommand CancelReceiptCommand
        {
            get
            {
                if (mCancelReceiptCommand == null)
                {
                    mCancelReceiptCommand = new RelayCommand(CancelReceiptCommandExecute, CancelReceiptCommandCanExecute);
                }
                return mCancelReceiptCommand;
            }
        }

        private void CancelReceiptCommandExecute(object pObj)
        {
            CancelReceipt();
        }

        private bool CancelReceiptCommandCanExecute(object pObj)
        {
            return IsTransactionPending();
        }


        private DirectRegistrationReceiptVM mReceipt;

        /// <summary>
        /// The getter creates a hidden receipt when none exists, so bindings always get an object;
        /// the setter raises the change notification.
        /// </summary>
        public DirectRegistrationReceiptVM Receipt
        {
            get
            {
                if (mReceipt == null)
                {
                    mReceipt = new DirectRegistrationReceiptVM();

                    mReceipt.SetInvisible();
                }
                return mReceipt;
            }
            set
            {
                mReceipt = value;
                ThrowPropertyChangedEvent("Receipt");
            }
        }

        /// <summary>
        /// Cancels the whole receipt by adding one offset position built from the full position
        /// list, finalizing the receipt and then resetting it. A receipt without positions returns
        /// early, so the host stays pending and the mode selector stays locked.
        /// </summary>
        private void CancelReceipt()
        {
            if (this.Receipt == null || false == this.Receipt.PositionsExists())
            {
                return;
            }
            PositionVM lCancelPositionForEachPosition = PositionCreator.CreateCancelPosition(this.Receipt.PositionList);

            // The offset position is built from already negated values in void mode, so it is
            // negated here and again inside AddPosition, and the two negations cancel out.
            if (IsVoidMode() && lCancelPositionForEachPosition != null)
            {
                lCancelPositionForEachPosition.ReverseAllValues();
            }

            this.AddPosition(lCancelPositionForEachPosition);
            if (this.Receipt != null)
            {
                // Finalizing happens before Reset, which replaces the receipt object.
                this.Receipt.FinalizeReceipt();
            }
            // Reset clears the receipt; the host returns to idle and the mode selector is unlocked.
            Reset();
            if (Owner != null && Owner.HostState != null)
            {
                Owner.HostState.AsEnum = HostMainStatus.Idle;
            }
            if (Owner != null && Owner.RegistrationMode != null && Owner.RegistrationMode.RegistrationModeMode != null)
            {
                Owner.RegistrationMode.RegistrationModeMode.IsEnabled = true;
            }
        }

    }

}
