/*
 * Manages the TSE connection through the journal's CashregisterTSEWrapper. The connection
 * parameter is fetched lazily from the wrapper's standard parameter, with the PUK blanked. It is
 * dropped whenever the wrapper raises TSEChanged, so the next read fetches a fresh one for the new
 * TSE. Connecting, from the command or through a direct TryConnectToTSE call, passes that
 * parameter to the wrapper and stores the returned result in Result.
 */
using System;
using System.Windows;
using MD_TSE_GUI.VM.Host.TSECommunication;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Result;
using TSE_GUICommon.General;
using static MD_TSE_GUI.VM.Host.TSECommunication.CashregisterTSEWrapperVM;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.TSEInitialization
{
    public class TSEConnectionFunctionVM : ABaseVM
    {
        private RelayCommand mInitializeCommand;
        private ConnectCommandParameterVM mParameter;
        private ConnectCommandResultVM mResult;

        public HostVM Owner { get; set; }

        /// <summary>
        /// Owner.Journal.CashregisterTSEWrapper must already exist when this runs, because the
        /// TSEChanged handler is attached immediately.
        /// </summary>
        public TSEConnectionFunctionVM(HostVM owner)
        {
            Owner = owner;
            Owner.Journal.CashregisterTSEWrapper.TSEChanged += TSEChangedHandler;
        }

        private void TSEChangedHandler(Object sender, TSEChangedEventArgs args)
        {
            Parameter = null;
        }

        public ConnectCommandParameterVM Parameter
        {
            get
            {
                if (mParameter == null)
                {
                    // The PUK is cleared after every fetch, including the refetch that follows a
                    // TSEChanged reset.
                    mParameter = this.Owner.Journal.CashregisterTSEWrapper.GetConnectionCommandStandardParameter();
                    mParameter.PUK = "";
                }
                return mParameter;
            }
            set
            {
                mParameter = value;
                ThrowPropertyChangedEvent("Parameter");
            }
        }

        public ConnectCommandResultVM Result
        {
            get
            {
                return mResult;
            }
            set
            {
                mResult = value;
                ThrowPropertyChangedEvent("Result");
            }
        }

        public RelayCommand InitializeCommand
        {
            get
            {
                if (mInitializeCommand == null)
                {
                    mInitializeCommand = new RelayCommand(InitializeCommandExecute, InitializeCommandCanExecute);
                }

                return mInitializeCommand;
            }
        }

        private void InitializeCommandExecute(Object obj)
        {
            TryConnectToTSE();
        }

        /// <summary>
        /// Public so that initialization can connect without going through the command's
        /// can-execute check.
        /// </summary>
        public void TryConnectToTSE()
        {
            this.Result = Owner.Journal.CashregisterTSEWrapper.Connect(Parameter);
        }

        /// <summary>
        /// Whether the command can run depends entirely on the wrapper's CanBeInitialized.
        /// </summary>
        private bool InitializeCommandCanExecute(Object obj)
        {
            return Owner.Journal.CashregisterTSEWrapper.CanBeInitialized();
        }
    }
}
