/*
 * Books a pay-in or payout of Amount as a direct-registration receipt. The command parameter
 * selects the kind of function. DoPayInPayout asks the journal, reached through the owner chain,
 * for a new receipt, adds one position whose caption follows the sign of the amount, and settles
 * it with a full cash payment in EUR. Training mode is read from the registration mode and marks
 * both the receipt and its caption.
 */
using TSE_GUICommon.General;
using System;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using MD_TSE_GUI.VM.Host.PersistentJournal;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using MD_TSE_GUI.VM.Host.HostStatus;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState
{
    public class PayinPayoutFunctionsVM : ABaseVM
    {
        /// <summary>
        /// Preset to 10.55 by the constructor; this plain property raises no change notification.
        /// </summary>
        public decimal Amount { get; set; }

        public DirectDrawerStateChangesVM Owner { get; set; }

        public PayinPayoutFunctionsVM(DirectDrawerStateChangesVM pOwner)
        {
            Owner = pOwner;
            Amount = 10.55M;
        }

        private RelayCommand mDoPaymentCommand;
        private DirectRegistrationReceiptVM mReceipt;

        /// <summary>
        /// The getter creates a hidden receipt when none exists, so bindings see an object before
        /// the first pay-in.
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

        public RelayCommand DoPaymentCommand
        {
            get
            {
                if (mDoPaymentCommand == null)
                {
                    mDoPaymentCommand = new RelayCommand(DoPaymentCommandExecute, DoPaymentCommandCanExecute);
                }
                return mDoPaymentCommand;
            }
        }

        private void DoPaymentCommandExecute(object pObj)
        {
            // The parameter format is "function:payment"; for example, "Transfer:cash" gives the
            // function "Transfer" and the payment "cash". The parameter must contain a colon.
            string[] lParameterParts = pObj.ToString().Split(':');

            string functionType = lParameterParts[0];
            string paymentType = lParameterParts[1];

            DoPayInPayout(paymentType, functionType, Amount);
        }

        public void DoPayInPayout(string pPaymentType, string pFunctionType, decimal pAmount)
        {
            // Only "Transfer" selects the transfer captions; any other function type gives the
            // general ones. For example, Amount 10.55 with "Transfer" yields "cash-transfer in",
            // and -5 with any other function yields "general payout".
            string lGeneralType = pFunctionType == "Transfer" ? "cash-transfer in" : "general pay-in";
            string lGeneralPayOutType = pFunctionType == "Transfer" ? "cash-transfer out" : "general payout";
            PersistentJournalVM lCashregisterJournal = GetCashregisterJournal();

            // Returns before any receipt is created when the owner chain does not reach a journal.
            if (lCashregisterJournal == null)
            {
                return;
            }

            bool lIsTraining = IsTrainingActive();

            string lReceiptCaption = "PayIn / PayOut";

            if (lIsTraining)
            {
                lReceiptCaption += " (training)";
            }

            this.Receipt = lCashregisterJournal.CreateNewDirectRegistrationReceipt(GetConnectParameter(), lReceiptCaption, lIsTraining);

            if (Receipt == null)
            {
                return;
            }

            if (Receipt.Head == null)
            {
                Receipt.Head = new PersistentJournal.ReceiptTypes.ReceiptComponents.Head.ReceiptHeadVM();
            }

            // Zero counts as a payout here, though the command never runs with an Amount of 0.
            string payType = pAmount > 0 ? lGeneralType : lGeneralPayOutType;
            Receipt.AddPosition(pAmount, payType, 7, 0.0M);

            // The payment is fixed to Bar in EUR with the caption "Cash".
            Receipt.AddFullPaymentByType(DSFinVKPaymentType.Bar, CurrencyCodes.EUR, "Cash");

            if (Receipt.Foot != null)
            {
                if (Receipt.Foot.VerifyableData != null)
                {
                    Receipt.Foot.VerifyableData.SetInvisible();
                }
            }
        }

        private bool IsTrainingActive()
        {
            return GetMode() == RegistrationModeMode.Training;
        }
        private RegistrationModeMode GetMode()
        {
            // A null at any level of the owner chain falls back to Normal, so the receipt is then
            // not a training receipt.
            return Owner?.Owner?.RegistrationModeMode?.GetEnum() ?? RegistrationModeMode.Normal;
        }


        private ConnectCommandParameterVM GetConnectParameter()
        {
            // Unlike GetCashregisterJournal, this walks the owner chain without null checks.
            return Owner.Owner.Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
        }

        private bool DoPaymentCommandCanExecute(object obj)
        {
            return Amount != 0;
        }

        private PersistentJournalVM GetCashregisterJournal()
        {
            DirectDrawerStateChangesVM lOwner = Owner;
            if (lOwner == null)
            {
                return null;
            }
            if (lOwner.Owner == null)
            {
                return null;
            }
            if (lOwner.Owner.Owner == null)
            {
                return null;
            }
            return lOwner.Owner.Owner.Journal;

        }

    }



}
