/*
 * Groups the service-mode functions of a host for the view. It keeps the owning host and hands out
 * three child view models: a TSE utility menu, a time-reset function and a tax-ID change function.
 * Each child is created on first read. The menu and the time-reset function get the owning host,
 * while the tax-ID function gets this service view model and reaches the host through Owner.
 * Setters replace a child and raise a property change, but lazy creation in a getter raises none.
 */
using System.Windows;



using TSE_GUICommon.General;
using TSE_GUICommon.ReceiptData;

using MD_TSE_GUI.VM.Host.CRFunctions.Service.ResetTime;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.TSEUtilityMenu;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.ChangeTaxID;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Positions;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.ReceiptComponents.Taxes;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;

 
namespace MD_TSE_GUI.VM.Host.CRFunctions.Service
{
    public class ServiceModeVM : ABaseVM
    {
        #region Constructor
        public ServiceModeVM(HostVM pOwner)
        {
            Owner = pOwner;
        }

        #endregion Constructor

        #region TSE Functions
        private ResetTimeFunctionVM mResetTimeFunction;
        private ChangeTaxIDFunctionVM mChangeTaxIDFunction;
        #endregion TSE Functions

        /// <summary>
        /// A child that has already been built keeps the host it was given when it was created, so
        /// replacing Owner later does not reach it.
        /// </summary>
        public HostVM Owner { get; set; }

        private TSEUtilityMenuVM mTSEUtilityMenu;
        public TSEUtilityMenuVM TSEUtilityMenu
        {
            get
            {
                if (mTSEUtilityMenu == null)
                {
                    mTSEUtilityMenu = new TSEUtilityMenuVM(Owner);
                }
                return mTSEUtilityMenu;
            }
            set
            {
                mTSEUtilityMenu = value;
                ThrowPropertyChangedEvent("TSEUtilityMenu");
            }
        }

        public ResetTimeFunctionVM ResetTimeFunction
        {
            get
            {
                if (mResetTimeFunction == null)
                {
                    mResetTimeFunction = new ResetTimeFunctionVM(Owner);
                }
                return mResetTimeFunction;
            }
            set
            {
                mResetTimeFunction = value;
                ThrowPropertyChangedEvent("ResetTimeFunction");
            }
        }

        public ChangeTaxIDFunctionVM ChangeTaxIDFunction
        {
            get
            {
                if (mChangeTaxIDFunction == null)
                {
                    mChangeTaxIDFunction = new ChangeTaxIDFunctionVM(this);
                }
                return mChangeTaxIDFunction;
            }
            set
            {
                mChangeTaxIDFunction = value;
                ThrowPropertyChangedEvent("ChangeTaxIDFunction");
            }
        }
    }
}
