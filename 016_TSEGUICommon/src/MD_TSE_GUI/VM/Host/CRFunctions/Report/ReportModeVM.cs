/*
 * Runs the report step for the drawer: a drawer correction and a pay-in/payout model, both bound
 * to the registration mode's drawer state changes, feed one command that corrects the drawer,
 * books a transfer, writes the financial report and then books a second transfer. The sub-models
 * are built on first read from Owner, so Owner and its registration mode must be set before then.
 */
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Report
{
    public class ReportModeVM : ABaseVM
    {

        #region Members

        private Registration.DrawerState.DrawerCorrectionFunctionVM mDrawerCorrection;
        private Registration.DrawerState.PayinPayoutFunctionsVM mPayinPayoutFunctions;
        private RelayCommand mCreateReportCommand;

        #endregion


        #region Properties

        public HostVM Owner { get; set; }

        public MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState.DrawerCorrectionFunctionVM DrawerCorrection
        {
            get
            {
                if (mDrawerCorrection == null)
                {
                    // The correction's own commands are collapsed because the report command
                    // triggers the correction instead.
                    mDrawerCorrection = new Registration.DrawerState.DrawerCorrectionFunctionVM(
                        Owner.RegistrationMode.DirectDrawerStateChanges)
                    {
                        CommandVisibility = System.Windows.Visibility.Collapsed
                    };
                }
                return mDrawerCorrection;
            }
            set
            {
                mDrawerCorrection = value;
                ThrowPropertyChangedEvent("DrawerCorrection");
            }
        }

        public MD_TSE_GUI.VM.Host.CRFunctions.Registration.DrawerState.PayinPayoutFunctionsVM PayinPayoutFunctions
        {
            get
            {
                if (mPayinPayoutFunctions == null)
                {
                    mPayinPayoutFunctions = new Registration.DrawerState.PayinPayoutFunctionsVM(
                        Owner.RegistrationMode.DirectDrawerStateChanges)
                    {
                        Amount = -50
                    };
                }
                return mPayinPayoutFunctions;
            }
            set
            {
                mPayinPayoutFunctions = value;
                ThrowPropertyChangedEvent("PayinPayoutFunctions");
            }
        }

        public RelayCommand CreateReportCommand
        {
            get
            {
                if (mCreateReportCommand == null)
                {
                    mCreateReportCommand = new RelayCommand(CreateReportCommandExecute, CreateReportCommandCanExecute);
                }
                return mCreateReportCommand;
            }
        }

        private bool CreateReportCommandCanExecute(object obj)
        {
            return true;
        }

        /// <summary>
        /// Order matters: the correction and the first transfer are booked before the financial
        /// report, and the second transfer after it. The second amount is CountedAmount plus
        /// Amount, read after the earlier steps; with a counted amount of 200 and Amount still at
        /// -50 it is 200 + (-50) = 150.
        /// </summary>
        private void CreateReportCommandExecute(object obj)
        {
            var calculatedAmount = DrawerCorrection.CalculatedAmount;
            var countedAmount = DrawerCorrection.CountedAmount;
            var payIn = PayinPayoutFunctions.Amount;

            DrawerCorrection.CalculatedAmount = calculatedAmount;            
            DrawerCorrection.CountedAmount = countedAmount;
            DrawerCorrection.DoCorrection();

            PayinPayoutFunctions.DoPayInPayout("Cash", "Transfer", payIn);

            // Needs Owner and its Journal; there is no null check here.
            Owner.Journal.CreateFinancialReport();

            var rest = DrawerCorrection.CountedAmount + PayinPayoutFunctions.Amount;
            PayinPayoutFunctions.DoPayInPayout("Cash", "Transfer", rest);
        }

        #endregion

        #region Construction

        public ReportModeVM(HostVM pOwner)
        {
            Owner = pOwner;
        }

        #endregion
    }
}
