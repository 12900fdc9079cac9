/*
 * Drives first-time cash register initialization. The constructor seeds Serial and TaxID from the
 * static standard connection parameter and hides the embedded TSE credential input;
 * ShowCredentialInput makes that input visible again. The init command can run only while the host
 * is in FactoryDefault and this instance has not already run it. Running it moves the host to
 * Idle, sets the host clock, passes the tax ID to the tax ID function, writes an initialization
 * receipt and then tries to connect to the TSE.
 */
using CytaNex.Commands.ComposedCommands.Connect;
using System;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.General;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.ECRInitialization
{
    public class InitializationFunctionVM : ABaseVM
    {
        private string mSerial;
        private RelayCommand mInitCommand;
        private SetTimeParameterVM mSetTimeParameter;
        private string mAdminPin;
        private string mTimeAdminPIN;
        private string mTaxID;

        public HostVM Owner { get; set; }

        /// <summary>
        /// Set only by InitCommandExecute and never cleared, so initialization runs at most once
        /// per instance.
        /// </summary>
        private bool Initialized
        {
            get;
            set;
        }

        public string Serial
        {
            get
            {
                return mSerial;
            }
            set
            {
                mSerial = value;
                ThrowPropertyChangedEvent("Serial");
            }
        }

        public string TaxID
        {
            get
            {
                return mTaxID;
            }
            set
            {
                mTaxID = value;
                ThrowPropertyChangedEvent("TaxID");
            }
        }

        /// <summary>
        /// Created on first read and preset to the local time at that moment, so the user edits
        /// starting from the current time.
        /// </summary>
        public SetTimeParameterVM SetTimeParameter
        {
            get
            {
                if (mSetTimeParameter == null)
                {
                    mSetTimeParameter = new SetTimeParameterVM();
                    mSetTimeParameter.SetByDate(DateTime.Now);
                }

                return mSetTimeParameter;
            }

            set
            {
                mSetTimeParameter = value;
                ThrowPropertyChangedEvent("SetTimeParameter");
            }
        }

        private TSEInitialization.TSEConnectionFunctionVM mTSEConnectionFunction;

        public TSEInitialization.TSEConnectionFunctionVM TSEConnectionFunction
        {
            get
            {
                if (mTSEConnectionFunction == null)
                {
                    mTSEConnectionFunction = new TSEInitialization.TSEConnectionFunctionVM(Owner);
                }
                return mTSEConnectionFunction;
            }
            set
            {
                mTSEConnectionFunction = value;
                ThrowPropertyChangedEvent("TSEInitializationFunction");
            }
        }

        private bool ImplicitTSESetup = true;

        public InitializationFunctionVM(HostVM pOwner)
        {
            Owner = pOwner;
            ConnectCommandParameter connectParam = CytaNex.Commands.ComposedCommands.Connect.ConnectionStandardParameter.StandardParameter;
            // Without a standard parameter the constructor stops here. Serial and TaxID stay null,
            // and the connection function is neither created nor hidden.
            if (connectParam == null)
            { 
                return;
            }
            Serial = connectParam.ClientID;
            TaxID = connectParam.TaxID;

            // Reading TSEConnectionFunction creates it with the Owner assigned above. The
            // credential panel and its time-admin PIN field start collapsed, and the PUK starts
            // blank.
            TSEConnectionFunction.VMVisibility = System.Windows.Visibility.Collapsed;
            TSEConnectionFunction.Parameter.TimeAdminPinVisibility = System.Windows.Visibility.Collapsed;
            TSEConnectionFunction.Parameter.PUK = "";
        }

        public RelayCommand InitCommand
        {
            get
            {
                if (mInitCommand == null)
                {
                    mInitCommand = new RelayCommand(InitCommandExecute, InitCommandCanExecute);
                }

                return mInitCommand;
            }
        }

        /// <summary>
        /// The order of steps matters. The host leaves FactoryDefault before the receipt is
        /// written, and the TSE connect runs last. It uses the utility menu's connection parameter,
        /// the same one that is handed to the receipt.
        /// </summary>
        private void InitCommandExecute(object pObj)
        {
            Initialized = true;
            Owner.HostState.AsEnum = HostStatus.HostMainStatus.Idle;
            IsEnabled = false;
            Owner.HostState.HostClock.Set(SetTimeParameter.GetAsDateTime());
            Owner.ServiceMode.ChangeTaxIDFunction.CurrentTaxID = TaxID;
            Owner.Journal.CreateECRInitializedReceipt(Serial, TaxID, SetTimeParameter.GetAsDateTime(), GetConnectionParameter());
            Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.TryConnectToTSE();
        }

        /// <summary>
        /// Both conditions must hold. After one execution Initialized is true, so the command stays
        /// unavailable even if the host later returns to FactoryDefault.
        /// </summary>
        private bool InitCommandCanExecute(object pObj)
        {
            return !IsInitialized() && Owner.HostState.AsEnum == HostStatus.HostMainStatus.FactoryDefault;
        }

        /// <summary>
        /// Uses the utility menu's connection function, not this class's own TSEConnectionFunction.
        /// This way the receipt records the same parameter that TryConnectToTSE uses.
        /// </summary>
        private ConnectCommandParameterVM GetConnectionParameter()
        {
            return Owner.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
        }

        public bool IsInitialized()
        {
            return Initialized;
        }

        /// <summary>
        /// Undoes the collapse applied in the constructor.
        /// </summary>
        public void ShowCredentialInput()
        {
            TSEConnectionFunction.VMVisibility = System.Windows.Visibility.Visible;
        }

    }
}
