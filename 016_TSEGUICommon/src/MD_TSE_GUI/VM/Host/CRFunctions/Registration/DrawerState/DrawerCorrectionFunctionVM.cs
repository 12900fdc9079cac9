/*
 * Builds a drawer-correction receipt that records the difference between a calculated and a
 * counted cash amount, separately for EUR and USD. The constructor presets sample amounts
 * (calculated 100, counted 90 in both currencies) and shows the command. DoCorrection asks the
 * journal, reached through the owner chain, for a new receipt. It then writes a negative
 * calculated position and a positive counted position per currency, each pair followed by a cash
 * payment of their sum. It also hides the verifiable-data block in the receipt foot.
 */
using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using System.Windows;
using MD_TSE_GUI.VM.Host.PersistentJournal;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using MD_TSE_GUI.VM.Host.HostStatus;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState
{
    public class DrawerCorrectionFunctionVM : ABaseVM
    {
        /// <summary>
        /// Null until DoCorrection runs; unlike in the pay-in/payout function, no placeholder
        /// receipt is created.
        /// </summary>
        private DirectRegistrationReceiptVM mReceipt;

        public DirectRegistrationReceiptVM Receipt
        {
            get
            {
                return mReceipt;
            }
            set
            {
                mReceipt = value;
                ThrowPropertyChangedEvent("Receipt");
            }
        }

        public DirectDrawerStateChangesVM Owner { get; set; }

        private decimal mCountedAmount;

        private RelayCommand mDoCorrectionCommand;

        private decimal mCalculatedAmount;
        private Visibility mCommandVisibility;
        private decimal mCalculatedAmountFc;
        private decimal mCountedAmountFc;

        public DrawerCorrectionFunctionVM(DirectDrawerStateChangesVM pOwner)
        {
            Owner = pOwner;

            CountedAmount = 90;
            CalculatedAmount = 100;

            CalculatedAmount_FC = 100;
            CountedAmount_FC = 90;

            CommandVisibility = Visibility.Visible;
        }

        public Visibility CommandVisibility
        {
            get
            {
                return mCommandVisibility;
            }
            set
            {
                mCommandVisibility = value;
                ThrowPropertyChangedEvent("CommandVisibility");
            }
        }

        public RelayCommand DoCorrectionCommand
        {
            get
            {
                if (mDoCorrectionCommand == null)
                {
                    mDoCorrectionCommand = new RelayCommand(DoCorrectionCommandExecute, DoCorrectionCommandCanExecute);
                }
                return mDoCorrectionCommand;
            }
        }

        private void DoCorrectionCommandExecute(object obj)
        {
            DoCorrection();
        }

        /// <summary>
        /// There are no null checks here, so the owner chain and the journal must exist and the
        /// journal must return a receipt. Otherwise a NullReferenceException is thrown.
        /// </summary>
        public void DoCorrection()
        {
            PersistentJournalVM lCashregisterJournal = GetCashregisterJournal();

            // The receipt type is "Invoice"; it is a training receipt when the registration mode
            // is Training, as for a pay-in or payout.
            this.Receipt = lCashregisterJournal.CreateNewDirectRegistrationReceipt(GetTSEConnectParameter(), "Invoice", Owner?.Owner?.RegistrationModeMode?.GetEnum() == RegistrationModeMode.Training);
            Receipt.Head.TypeCaption = "Drawer-Correction";
            // With the presets, this writes positions of -100 and +90, then a cash payment of -100
            // + 90 = -10 EUR, which is the shortfall. A counted surplus gives a positive payment.
            Receipt.AddPosition(CalculatedAmount * -1, "Calculated cash-value EUR", 7, 0.0M);
            Receipt.AddPosition(CountedAmount, "Counted cash-value EUR", 7, 0.0M);
            Receipt.AddPayment(DSFinVKPaymentType.Bar, CurrencyCodes.EUR, "Cash", CalculatedAmount * -1 + CountedAmount, false);
            // The USD block repeats the same pattern with the _FC amounts. The presets give -100
            // and +90, and a payment of -10 USD under the caption "Cash Dollar".
            Receipt.AddPosition(CalculatedAmount_FC * -1, "Calculated cash-value USD", 7, 0.0M);
            Receipt.AddPosition(CountedAmount_FC, "Counted cash-value USD", 7, 0.0M);
            Receipt.AddPayment(DSFinVKPaymentType.Bar, CurrencyCodes.USD, "Cash Dollar", CalculatedAmount_FC * -1 + CountedAmount_FC, false);

            if (Receipt.Foot.VerifyableData != null)
            {
                Receipt.Foot.VerifyableData.SetInvisible();
            }

        }

        private ConnectCommandParameterVM GetTSEConnectParameter()
        {
            // Goes from the drawer-state holder to the registration mode to its owner without null
            // checks.
            return Owner.Owner.Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
        }

        private bool DoCorrectionCommandCanExecute(object obj)
        {
            // Enabled only for a positive counted EUR amount; the calculated amounts and the USD
            // amounts are not checked.
            return CountedAmount != 0 && CountedAmount > 0;
        }

        /// <summary>
        /// Each amount property raises a change notification under its own name, so both edits in
        /// the view and the constructor presets reach the bindings.
        /// </summary>
        public decimal CalculatedAmount
        {
            get
            {
                return mCalculatedAmount;
            }
            set
            {
                mCalculatedAmount = value;
                ThrowPropertyChangedEvent("CalculatedAmount");
            }
        }

        public decimal CountedAmount
        {
            get
            {
                return mCountedAmount;
            }
            set
            {
                mCountedAmount = value;
                ThrowPropertyChangedEvent("CountedAmount");
            }
        }

        public decimal CalculatedAmount_FC
        {
            get
            {
                return mCalculatedAmountFc;
            }
            set
            {
                mCalculatedAmountFc = value;
                ThrowPropertyChangedEvent("CalculatedAmount_FC");
            }
        }

        public decimal CountedAmount_FC
        {
            get
            {
                return mCountedAmountFc;
            }
            set
            {
                mCountedAmountFc = value;
                ThrowPropertyChangedEvent("CountedAmount_FC");
            }
        }

        private PersistentJournalVM GetCashregisterJournal()
        {
            return Owner.Owner.Owner.Journal;
        }

    }

}
