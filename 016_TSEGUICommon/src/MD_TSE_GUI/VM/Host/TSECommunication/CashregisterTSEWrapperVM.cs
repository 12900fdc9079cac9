/*
 * Connects the host cash register view to whichever TSE is currently selected. Receipt and order
 * calls build short-running or long-running process records, stamp them with the host serial and
 * the host clock, and pass them to the CashregisterTSEWrapper model. After each such call, the GUI
 * process list is rebuilt from the model's process cache. The TSE selection comes from a lazily
 * created CommunicationConfigVM, and changes to it are passed on through TSEChanged. Connecting
 * runs the TSE's Connect, then handles authentication or changed-TSE errors from the result,
 * stores the serial of the last known TSE and writes an info receipt to the journal.
 */
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using System;
using System.Collections.Generic;
using System.Windows;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host.TSECommunication.TransactionBuffer;
using CytaNex.TSE.CashregisterTSE;
using TSE_GUICommon.ReceiptData;
using CytaNex.IF.LogMessageLink;
using TSE_GUICommon.Commands;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Result;
using TSE_GUICommon.UserAuth;
using CytaNex.IF;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using BribeLix.Helper;
using MD_TSE_GUI.VM.Host.TSECommunication.HostConfig;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Helper.ByteList;
using TSE_GUICommon.SpecificTSE;

namespace MD_TSE_GUI.VM.Host.TSECommunication
{
    /// <summary>
    /// View model around a CashregisterTSEWrapper that routes receipt, order, connection and user
    /// commands to the selected TSE and mirrors the TSE process cache for the GUI.
    /// </summary>
    public class CashregisterTSEWrapperVM : ABaseVM, IConvertableViewModel<CashregisterTSEWrapper>
    {
        /// <summary>
        /// Created on first read of CommunicationConfig, so code reading that property never sees
        /// null unless null is assigned through the setter.
        /// </summary>
        private CommunicationConfigVM mCommunicationConfig;
        /// <summary>
        /// GUI copy of the model's process cache, built lazily and rebuilt by RefreshTSEProcessList
        /// after every process call.
        /// </summary>
        private TSEProcessListVM mTSEProcessCache;

        /// <summary>
        /// Event is triggered if the TSE changes
        /// </summary>
        public event TSEChangedEvent TSEChanged;
        public delegate void TSEChangedEvent(object pSender, TSEChangedEventArgs pArgs);

        /// <summary>
        /// Trigger the TSE-Changedevent
        /// </summary>
        /// <param name="pArgs"></param>
        protected virtual void OnTSEChanged(TSEChangedEventArgs pArgs)
        {
            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            TSEChangedEvent tmp = TSEChanged;
            if (tmp != null)
            {
                tmp(this, pArgs);
            }
        }

        /// <summary>
        /// Eventargs that need to be filled if the TSE changes
        /// </summary>
        public class TSEChangedEventArgs 
        {
            public ATSEVM NewTSE { get; set; }
        }

        /// <summary>
        /// Current processnumber
        /// </summary>
        public long CurrentProcessNumber { get; set; }

        /// <summary>
        /// Reference to the overall VM
        /// </summary>
        public HostVM Owner { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pOwner"></param>
        public CashregisterTSEWrapperVM(HostVM pOwner)
        {
            Owner = pOwner;
           
            // The CommunicationConfig getter creates the config when it is missing, so this check
            // passes unless a subclass or setter changes that. Reading TSESelection below triggers
            // the TSE scan, which selects the first TSE found.
            if (CommunicationConfig != null)
            {
                if (CommunicationConfig.TSESelection != null)
                {
                    CommunicationConfig.TSESelection.SelectedItemChanged += SelectedTSEChangedHandler;
                }
                // The model is bound to the TSE selected at construction; the selection handler
                // below only raises TSEChanged and does not rebuild Model.
                Model = new CashregisterTSEWrapper(CommunicationConfig.GetSelectedTSE());
            }
        }

        /// <summary>
        /// Handel the TSE selection change -> Throw the global change event
        /// </summary>
        /// <param name="pSender"></param>
        /// <param name="pArgs"></param>
        private void SelectedTSEChangedHandler(object pSender, TSE_GUICommon.General.List.ListVM<ATSEVM>.SelectedItemChangedEventArgs pArgs)
        {
            OnTSEChanged(new TSEChangedEventArgs() { NewTSE = GetSelectedTSE() });
        }

        public TSEProcessListVM TSEProcessCache
        {
            get
            {
                // Stays null while Model is null, so callers must handle a null list;
                // RefreshTSEProcessList replaces it with an empty list in that case.
                if (mTSEProcessCache == null)
                {
                    if (Model!= null)
                    {
                        mTSEProcessCache = new TSEProcessListVM(this.Model.TSEProcessCache);
                    }
                }
                return mTSEProcessCache;
            }
            set
            {
                mTSEProcessCache = value;
                ThrowPropertyChangedEvent("TSEProcessCache");
            }
        }

        public CommunicationConfigVM CommunicationConfig
        {
            get
            {
                if (mCommunicationConfig == null)
                {
                    mCommunicationConfig = new CommunicationConfigVM();
                }
                return mCommunicationConfig;
            }
            set
            {
                mCommunicationConfig = value;
                ThrowPropertyChangedEvent("CommunicationConfig");
            }
        }

        private CommandListVM GetCommandsOfTSE()
        {
            ATSEVM selectedTSE = GetSelectedTSE();
            if (selectedTSE == null)
            {
                return null;
            }
            return selectedTSE.GetAllCommands();
        }

        private TSE_GUICommon.Commands.General.ACommandVM RunCommand(TSE_GUICommon.Commands.General.ACommandVM pCommand)
        {
            ATSEVM selectedTSE = GetSelectedTSE();
            if (selectedTSE == null)
            {
                return null;
            }
            return selectedTSE.RunCommand(pCommand);
        }

        /// <summary>
        /// Access the current selected TSE
        /// </summary>
        /// <returns></returns>
        public ATSEVM GetSelectedTSE()
        {
            // Returns null when there is no config, no selection list, or nothing selected, which
            // every caller treats as "no TSE set up".
            if (this.CommunicationConfig == null || this.CommunicationConfig.TSESelection == null)
            {
                return null;
            }
            return this.CommunicationConfig.TSESelection.SelectedItem;
        }

        private string GetHostSerial()
        {
            // Falls back to an empty serial when there is no owner or host state, so process
            // records still get a ClientID.
            string serial = "";
            if (Owner != null && Owner.HostState != null)
            {
                serial = Owner.CashregisterInitFunction.Serial;
            }
            return serial;
        }

        /// <summary>
        /// Do a taxable receipt on the TSE
        /// </summary>
        /// <param name="pProcessID"></param>
        /// <param name="pTaxes"></param>
        /// <param name="pPaymentAmounts"></param>
        /// <returns>Resultdata of the TSE</returns>
        public DirectlyVerifyableSecurityDataVM FinishTaxableReceipt(long pProcessID, TaxesList pTaxes, PaymentAmounts pPaymentAmounts)
        {
            // The receipt record uses the host serial as ClientID and the host clock time, as all
            // process records built here do.
            string serial = this.GetHostSerial();
            DateTime dateTime = this.GetHostTime();

            ShortRunningProcess process = new ShortRunningProcess()
            {
                ShortProcessID = pProcessID,
                ClientID = serial,
                TaxesList = pTaxes,
                Payments = pPaymentAmounts,
                DateTime = dateTime
            };

            // Unlike StartOrder, a missing model here throws instead of returning null.
            if (Model == null)
            {
                throw new Exception();
            }

            DirectlyVerifyableSecurityData res = Model.FinishShortRunningProcess(process);
            
            // The GUI list is rebuilt from the model cache so that the finished process shows up
            // in the history.
            RefreshTSEProcessList();

            return new DirectlyVerifyableSecurityDataVM(res);
        }

        /// <summary>
        /// Update the TSE Process history on the GUI
        /// </summary>
        private void RefreshTSEProcessList()
        {
            // When the getter returned null because Model is null, an empty list is assigned so
            // the Clear and Add calls below have a target.
            if (this.TSEProcessCache == null)
            {
                this.TSEProcessCache = new TSEProcessListVM(null);
            }
            // The list is emptied and refilled in full, not updated item by item, so it always
            // matches the model cache at this point.
            this.TSEProcessCache.Clear();

            if (this.Model == null)
            {
                return;
            }
            TSEProcessList tmp = Model.TSEProcessCache;
            if (tmp != null)
            {
                foreach (AProcess process in tmp)
                {
                    this.TSEProcessCache.Add(process);
                }
            }
            ThrowPropertyChangedEvent("");
        }

        private bool TSEIsSetup()
        {
            return (this.GetSelectedTSE() != null);
        }

        private DateTime GetHostTime()
        {
            if (Owner != null && Owner.HostState != null && Owner.HostState.HostClock != null)
            {
                return Owner.HostState.HostClock.DateTime;
            }
            // Without a host clock the local system time is used as the process timestamp.
            return DateTime.Now;
        }

        public TSE_GUICommon.ReceiptData.LogMessageLinkVM StartOrder(long pShortRunningID, long pLongRunningID, bool pIsTraining = false)
        {
            // Training orders never reach the TSE; the caller gets null, the same as when no TSE
            // is selected.
            if (pIsTraining)
            {
                return null;
            }

            if (!TSEIsSetup())
            {
                return null;
            }

            string serial = GetHostSerial();
            DateTime dateTime = GetHostTime();
            // The process type starts as AVBestellung and is switched to AVTraining only for
            // training calls.
            CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType type = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType.AVBestellung;
            if (pIsTraining)
            {
                type = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType.AVTraining;
            }

            LongRunningProcess lrp = new LongRunningProcess()
            {
                ShortProcessID = pShortRunningID,
                LongProcessID = pLongRunningID,
                ClientID = serial,
                DateTime = dateTime,
                ProcessType = type
            };

            // Unlike the receipt methods, a missing model here returns null instead of throwing.
            if (this.Model == null)
            {
                return null;
            }

            LogMessageLink res = this.Model.StartLongRunningProcess(lrp);
            this.RefreshTSEProcessList();
            return new LogMessageLinkVM(res);
        }

        public LogMessageLinkVM FinishOrder(long pInternalID, long pLongRunningID, PositionList pPositions, bool pIsTraining = false)
        {
            if (pIsTraining)
            {
                return null;
            }
            
            // The finishing record reuses the long-running ID from the start call together with
            // the order positions, timestamped at finish time.
            string currentProcessClient = GetHostSerial();
            DateTime currentProcessStartTime = GetHostTime();

            LongRunningProcess finishLongRunningProcess = new LongRunningProcess()
            {
                LongProcessID = pLongRunningID,
                ShortProcessID = pInternalID,
                DateTime = currentProcessStartTime,
                ClientID = currentProcessClient,
                Positions = pPositions
            };

            // Calls Model directly without a null check or TSE-selection check.
            LogMessageLink res = this.Model.FinishLongRunningProcess(finishLongRunningProcess);
            this.RefreshTSEProcessList();
            return new LogMessageLinkVM(res);
        }

        /// <summary>
        /// Do a start receipt operation on the TSE
        /// </summary>
        /// <param name="pProcessID"></param>
        /// <returns></returns>
        public TSE_GUICommon.ReceiptData.LogMessageLinkVM StartTaxableReceipt(long pProcessID, bool pIsTraining = false)
        {
            // Unlike orders, training receipts do go to the device, marked with the AVTraining
            // process type instead of Beleg.
            if (!TSEIsSetup())
            {
                return null;
            }

            // Builds a short-running process of type Beleg, or AVTraining for training, with the
            // host serial and host time.
            string serial = GetHostSerial();
            DateTime dateTime = GetHostTime();
            CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType type = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType.Beleg;
            if (pIsTraining)
            {
                type = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType.AVTraining;
            }

            ShortRunningProcess process = new ShortRunningProcess()
            {
                ShortProcessID = pProcessID,
                ProcessType = type,
                ClientID = serial,
                DateTime = dateTime
            };

            if (Model == null)
            {
                throw new Exception();
            }

            // The returned log link is wrapped for the GUI after the process list has been
            // rebuilt.
            var res = Model.StartShortRunningProcess(process);
            
            RefreshTSEProcessList();

            return new LogMessageLinkVM(res);
        }
        
        public DateTime GetProcessStartDateByProcessID(long pProcessID)
        {
            if (this.Model == null || this.Model.TSEProcessCache == null)
            {
                throw new Exception();
            }
            // Finds the process by its short process ID in the model cache. For example, a receipt
            // started with ID 7 can be looked up with 7 as long as it is still cached; Reset
            // clears the cache, after which lookups throw.
            AProcess selection = this.Model.TSEProcessCache.GetByShortProcessID(pProcessID);
            if (selection == null)
            {
                throw new ArgumentException("Process no found: " + pProcessID.ToString());
            }
            return selection.DateTime;
        }

        /// <summary>
        /// Handle a TSE info request
        /// </summary>
        public TSEInfoResultVM GetTSEInfo()
        {
            // Returns null when no TSE is selected or the selected view model has no model.
            var selectedTSEVM = GetSelectedTSE();
            if (selectedTSEVM == null || selectedTSEVM.Model == null)
            {
                return null;
            }
            return new TSEInfoResultVM(selectedTSEVM.Model.GetTSEInfo());
        }

        /// <summary>
        /// Get the commandobject of the TSE by the command name
        /// </summary>
        /// <param name="pCommandName"></param>
        /// <returns></returns>
        private TSE_GUICommon.Commands.General.ACommandVM GetCommandByName(CytaNex.Commands.General.CommandNames pCommandName)
        {
            var cmdlist = GetCommandsOfTSE();
            if (cmdlist != null)
            {
                return cmdlist.GetByName(pCommandName);
            }
            return null;
        }

        /// <summary>
        /// Check if the TSE can be initialized
        /// </summary>
        /// <returns></returns>
        public bool CanBeInitialized()
        {
            // Initialization is refused without an owner, and while the host is factory default,
            // uninitialized or has a transaction pending. Only after those checks does the TSE's
            // own CanBeInitialized decide.
            if (this.Owner == null)
            {
                return false;
            }

            var state = Owner.GetState();
            if (state == HostStatus.HostMainStatus.FactoryDefault || state == HostStatus.HostMainStatus.Uninitialized || state == HostStatus.HostMainStatus.TransactionPending)
            {
                return false;
            }

            ATSEVM tsevm = GetSelectedTSE();
            CytaNex.TSE.ATSE tse = null;
            if (tsevm != null)
            {
                tse = tsevm.Model;
            }
            return tse != null && tse.CanBeInitialized();
        }

        public ConnectCommandParameterVM GetConnectionCommandStandardParameter()
        {
            // Each call wraps ConnectionStandardParameter.StandardParameter in a new parameter
            // view model for the caller to edit.
            return new ConnectCommandParameterVM(ConnectionStandardParameter.StandardParameter);
        }

        public ConnectCommandResultVM Connect(ConnectCommandParameterVM pParameter)
        {
            if (pParameter == null)
            {
                throw new ArgumentNullException();
            }

            var tse = GetSelectedTSE();
            if (tse == null || tse.Model == null)
            {
                return null;
            }

            ConnectCommandResult res = null;

            try
            {
                // If Owner, ServiceMode or TSEUtilityMenu is null, the exception is caught below,
                // shown in a message box, and a result wrapping null is returned.
                ByteList serialOfLastKnownTSE = Owner.ServiceMode.TSEUtilityMenu.SerialLastKnownTSE;
                
                var para = pParameter.ToDataTransferObject();

                if (para == null)
                {
                    throw new Exception("internal error");
                }
                // The serial sent to the TSE always comes from the utility menu, overwriting
                // whatever the converted parameter held, and ForceValidTime is always set.
                para.SerialOfKnownTSE = serialOfLastKnownTSE;
                para.ForceValidTime = true;

                res = tse.Model.Connect(para);
                // HandleConnectionResult throws on a null result; that exception is also caught
                // below and shown to the user.
                HandleConnectionResult(res, pParameter);
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            // Exceptions are not passed on, so callers must inspect the wrapped result, which is
            // null after any failure.
            return new ConnectCommandResultVM(res);
        }

        private void HandleConnectionResult(ConnectCommandResult pRes, ConnectCommandParameterVM pPara)
        {
            if (pRes == null)
            {
                throw new ArgumentNullException();
            }

            if (pPara == null)
            {
                throw new ArgumentNullException();
            }

            // An authentication error locks the window and asks for credentials, then returns
            // early, so no serial is stored and no journal entry is made.
            if (pRes.Exception != null)
            {
                if (pRes.Exception is TSEAuthenticationException)
                {
                    HandleTSEAuthException();
                    return;
                } 
                else if (pRes.Exception is TSEChangedException)
                {   
                    // A changed TSE may start a second Connect. When it returns, this method goes
                    // on to the serial and journal block below with the original result.
                    HandleNewTSEException(pRes.Exception as TSEChangedException, pPara);

                }
            }

            if (Owner != null)
            {
                // The last known serial is replaced only when the result has a serial and a
                // positive connection state, so a failed connect keeps the earlier serial.
                if (Owner.ServiceMode != null && Owner.ServiceMode.TSEUtilityMenu != null
                    && pRes.SerialTSE != null && pRes.HasPositiveConnectionState())
                {
                    Owner.ServiceMode.TSEUtilityMenu.SerialLastKnownTSE = pRes.SerialTSE;
                }

                if (Owner.Journal != null)
                {
                    // A TSE info receipt is written for each handled result that is not an
                    // authentication error, successful or not.
                    Owner.Journal.CreateTSEInfoReceipt(pRes);
                }
            }
        }

        private void HandleNewTSEException(TSEChangedException pEx, ConnectCommandParameterVM pPara)
        {
            if (pEx == null)
            {
                throw new ArgumentNullException();
            }

            // Answering No returns without reconnecting, leaving the parameter view model
            // unchanged.
            if (MessageBox.Show("Expected: " + pEx.ExpectedSerial?.ToString() + "\n" +
              " Actual: " + pEx.ExpectedSerial?.ToString() + "\n" + "Connect to new TSE?", "connected TSE has changed", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.No)
            {
                return;
            }

            // The retry marks the parameters to accept a new TSE and re-enters Connect, which
            // handles the new result again, so another TSEChangedException would prompt once more.
            pPara.SerialLastKnownTSE = new TSE_GUICommon.General.ByteList.ByteListVM(pEx.ExpectedSerial);
            pPara.AllowNewTSE = true;
            this.Connect(pPara);
        }

        /// <summary>
        /// Disable the admin interface and show the input for user/pin
        /// </summary>
        private void HandleTSEAuthException()
        {
            if (this.Owner != null)
            {
                if (Owner.Owner != null)
                {
                    // Owner.Owner is disabled so that nothing else can be used while the
                    // credential input is shown.
                    this.Owner.Owner.IsEnabled = false;
                }

                if (Owner.CashregisterInitFunction != null)
                {
                    Owner.CashregisterInitFunction.ShowCredentialInput();
                }
            }
        }

        private CytaNex.Helper.ByteList.ByteList GetLastKnownSerial()
        {
            try
            {
                // Any exception along the owner chain, including a null link, gives null instead
                // of propagating.
                return Owner.ServiceMode.TSEUtilityMenu.SerialLastKnownTSE;
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void UnblockUser(UnblockUserParameterVM pUnblockUserParameter)
        {
            var cmdList = GetCommandsOfTSE();
            if (cmdList == null)
            {
                return;
            }
            
            // Returns silently when no TSE is selected or it has no UnblockUser command.
            var cmd = cmdList.GetByName(CytaNex.Commands.General.CommandNames.UnblockUser);
            if (cmd == null)
            {
                return;
            }

            // The command takes the caller's parameter object and runs on the TSE selected at this
            // moment.
            cmd.Parameter = pUnblockUserParameter;
            RunCommand(cmd);
        }

        public void DoFactoryReset()
        {
            // The looked-up command may be null; it is passed to RunCommand without a check, and
            // RunCommand itself only checks that a TSE is selected.
            var cmd = GetCommandByName(CytaNex.Commands.General.CommandNames.FactoryReset);
            this.RunCommand(cmd);
        }

        /// <summary>
        /// Get all users available in the TSEs
        /// </summary>
        /// <returns></returns>
        public TSEUserListVM GetTSEUsers()
        {
            // Returns null without a selected TSE model; otherwise wraps the users reported by the
            // TSE.
            var tse = GetSelectedTSE();
            if (tse == null || tse.Model == null)
            {
                return null;
            }

            var users = tse.Model.GetUsers();
            return new TSEUserListVM(users);
        }

        /// <summary>
        /// Model
        /// </summary>
        public CashregisterTSEWrapper Model { get; set; }

        /// <summary>
        /// Set values
        /// </summary>
        /// <param name="pModel"></param>
        public void SetValues(CashregisterTSEWrapper pModel)
        {
            // Replacing the model does not rebuild TSEProcessCache; the cached GUI list keeps its
            // old items until the next refresh.
            this.Model = pModel;
        }

        /// <summary>
        /// Conver to model
        /// </summary>
        /// <returns></returns>
        public CashregisterTSEWrapper ToDataTransferObject()
        {
            // Returns the same model instance the view model works on, not a copy.
            return this.Model;
        }

        /// <summary>
        /// Only for demo/development - Create some processes
        /// </summary>
        public void StartRandomTSEProcesses()
        {
            if (Model == null)
            {
                return;
            }

            // Starts three Beleg processes with short IDs 1, 2 and 3 on the model. The GUI list is
            // not refreshed here.
            ShortRunningProcess dummyProc = CreateRandomProcess(1);
            Model.StartShortRunningProcess(dummyProc);

            dummyProc = CreateRandomProcess(2);
            Model.StartShortRunningProcess(dummyProc);

            dummyProc = CreateRandomProcess(3);

            Model.StartShortRunningProcess(dummyProc);
        }

        /// <summary>
        /// Create a simple process to start
        /// </summary>
        /// <param name="pShortID"></param>
        /// <returns></returns>
        private ShortRunningProcess CreateRandomProcess(long pShortID)
        {
            return new ShortRunningProcess()
            {
                ClientID = this.GetHostSerial(),
                ProcessType = CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General.DSFinVKProcessType.Beleg,
                DateTime = this.GetHostTime(),
                ShortProcessID = pShortID
            };
        }

        /// <summary>
        /// Reset the object
        /// </summary>
        public void Reset()
        {
            // Dropping the model's process cache and refreshing leaves the GUI list empty, because
            // RefreshTSEProcessList adds nothing when the cache is null.
            if (Model != null)
            {
                this.Model.TSEProcessCache = null;
            }
            RefreshTSEProcessList();
        }
    }
}
