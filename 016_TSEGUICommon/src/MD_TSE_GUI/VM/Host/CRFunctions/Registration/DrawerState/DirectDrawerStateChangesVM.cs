/*
 * Holds the two drawer-state functions of direct registration, drawer correction and
 * pay-in/payout, under the registration mode. Each child is created on first read with this object
 * as its owner. Through that owner the children reach the registration mode for the training check
 * and, one level further up, the journal and TSE connection parameters. Setting a child replaces
 * it and raises a change notification.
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
    public class DirectDrawerStateChangesVM : ABaseVM
    {
        /// <summary>
        /// The children navigate through this owner and its own owner; DrawerCorrectionFunctionVM
        /// does so without null checks.
        /// </summary>
        public RegistrationModeVM Owner { get; set; }

        private PayinPayoutFunctionsVM mPayinPayoutFunctions;
        private DrawerCorrectionFunctionVM mDrawerCorrection;

        public DirectDrawerStateChangesVM(RegistrationModeVM pOwner)
        {
            Owner = pOwner;
        }

        public DrawerCorrectionFunctionVM DrawerCorrection
        {
            get
            {
                if (mDrawerCorrection == null)
                {
                    mDrawerCorrection = new DrawerCorrectionFunctionVM(this);
                }
                return mDrawerCorrection;
            }
            set
            {
                mDrawerCorrection = value;
                ThrowPropertyChangedEvent("DrawerCorrection");
            }
        }
        public PayinPayoutFunctionsVM PayinPayoutFunctions
        {
            get
            {
                if (mPayinPayoutFunctions == null)
                {
                    mPayinPayoutFunctions = new PayinPayoutFunctionsVM(this);
                }
                return mPayinPayoutFunctions;
            }
            set
            {
                mPayinPayoutFunctions = value;
                ThrowPropertyChangedEvent("PayinPayoutFunctions");
            }
        }

    }

}
