/*
 * Backs the service-mode TSE utility menu. It exposes commands to sync the time, unblock a TSE
 * user and print TSE info, and each one delegates to the journal's CashregisterTSEWrapper or to
 * journal receipts. It owns a lazily created TSEConnectionFunctionVM whose parameter is reused for
 * receipts. It also runs an automatic time-sync countdown. Setting DoAutoTimeSync, LastTimeSync or
 * MaxTimeSyncDelay starts a one-second DispatcherTimer. On each tick the timer recomputes
 * SecondsUntilSync from the host clock and calls DoTimeSync once the count reaches zero with auto
 * sync on.
 */
using CytaNex.Helper.ByteList;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.CloseOpenTransactions;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.TSEInitialization;
using System;
using System.Windows.Threading;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.BaseCommands.Initialize;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.General;
using TSE_GUICommon.UserAuth;

namespace MD_TSE_GUI.VM.Host.CRFunctions.Service.TSEUtilityMenu
{
    public partial class TSEUtilityMenuVM : ABaseVM
    {
        private RelayCommand mInitTSECommand;
        private string mTimeAdminPin;
        private SetTimeParameterVM mSetTimeParameter;
        private UnblockUserParameterVM mUnblockUserParameter;
        private InitializeParameterVM mInitializeParameter;
        /// <summary>
        /// Zero means unset; the getter replaces it with 45.
        /// </summary>
        private int mMaxUpdateDelay;
        /// <summary>
        /// Zero means unset; the getter replaces it with 360. It is compared against elapsed
        /// seconds.
        /// </summary>
        private int mMaxTimeSyncDelay;
        private RelayCommand mUnblockUserCommand;
        private RelayCommand mSyncTimeCommand;
        /// <summary>
        /// Reference point for the countdown in TimerTickHandler.
        /// </summary>
        private DateTime mLastTimeSync;
        /// <summary>
        /// Created on first need and then reused; later calls to InitTimeTickerLastSync only call
        /// Start again.
        /// </summary>
        private DispatcherTimer mTickTimer;
        private int mSecondsUntilSync;
        /// <summary>
        /// Serial of the TSE most recently queried by PrintTSEInfo.
        /// </summary>
        private ByteList mSerialLastKnownTSE;
        private RelayCommand mDisableCommand;
        private RelayCommand mGetTSEInfoCommand;
        private bool mDoAutoTimeSync;
        private TSEConnectionFunctionVM mTSEConnectionFunction;
        private CloseOpenTransactionsFunctionVM mCloseOpenTransactionsFunction;
        public string AdminPin { get; set; }
        public HostVM Owner
        {
            get;
            set;
        }

        public TSEUtilityMenuVM(HostVM hostVM)
        {
            Owner = hostVM;
        }

        /// <summary>
        /// Any assignment starts the ticker, including false. With false, each tick still updates
        /// SecondsUntilSync but skips the sync.
        /// </summary>
        public bool DoAutoTimeSync
        {
            get
            {
                return mDoAutoTimeSync;
            }
            set
            {
                mDoAutoTimeSync = value;
                InitTimeTickerLastSync();
                ThrowPropertyChangedEvent("DoAutoTimeSync");
            }
        }

        public ByteList SerialLastKnownTSE
        {
            get
            {
                return mSerialLastKnownTSE;
            }
            set
            {
                mSerialLastKnownTSE = value;
                ThrowPropertyChangedEvent("SerialLastKnownTSE");
            }
        }

        /// <summary>
        /// Queries the wrapper for TSE info and the user list and records the TSE serial. It then
        /// adds a TSE-info receipt with the users and the connection parameter, always reporting
        /// the state as Connected.
        /// </summary>
        private void PrintTSEInfo(string pCaption)
        {
            TSEInfoResultVM result = Owner.Journal.CashregisterTSEWrapper.GetTSEInfo();
            TSEUserListVM userlist = Owner.Journal.CashregisterTSEWrapper.GetTSEUsers();

            SerialLastKnownTSE = result.SerialTSE.Model;

            Owner.Journal.AddTSEInfoReceipt(userlist.Model, GetConnectionParameter(), CytaNex.Commands.ComposedCommands.Connect.ConnectionState.Connected, false);
        }

        private ConnectCommandParameterVM GetConnectionParameter()
        {
            return TSEConnectFunctionVM.Parameter;
        }

        /// <summary>
        /// Created lazily with Owner, so Owner must be set before the first read.
        /// </summary>
        public TSEConnectionFunctionVM TSEConnectFunctionVM
        {
            get
            {
                if (mTSEConnectionFunction == null)
                {
                    mTSEConnectionFunction = new TSEConnectionFunctionVM(Owner);
                }
                return mTSEConnectionFunction;
            }
            set
            {
                mTSEConnectionFunction = value;
                ThrowPropertyChangedEvent("TSEInitializationFunction");
            }
        }

        public DateTime LastTimeSync
        {
            get
            {
                return mLastTimeSync;
            }
            // The ticker is started in the same call that stores the new value, so later ticks
            // count down from the new sync time.
            set
            {
                this.InitTimeTickerLastSync();
                mLastTimeSync = value;
                ThrowPropertyChangedEvent("LastTimeSync");
            }
        }

        /// <summary>
        /// The timer and its Tick handler are set up only once, so repeated calls never attach the
        /// handler twice.
        /// </summary>
        private void InitTimeTickerLastSync()
        {
            if (mTickTimer == null)
            {
                mTickTimer = new DispatcherTimer();
                mTickTimer.Tick += TimerTickHandler;
                mTickTimer.Interval = new TimeSpan(0, 0, 1);
            }
            mTickTimer.Start();
        }

        public int SecondsUntilSync
        {
            get
            {
                return mSecondsUntilSync;
            }
            set
            {
                mSecondsUntilSync = value;
                ThrowPropertyChangedEvent("SecondsUntilSync");
            }
        }

        /// <summary>
        /// Elapsed time is measured on the host clock, not the PC clock. Example: with
        /// MaxTimeSyncDelay 360 and the last sync 300 s ago, the count is 360 - 300 = 60. At 360 s
        /// or more the count is 0 or below, and with DoAutoTimeSync on, DoTimeSync runs on each
        /// tick while it stays there.
        /// </summary>
        private void TimerTickHandler(object sender, EventArgs e)
        {
            DateTime lastSyncTime = LastTimeSync;
            TimeSpan span = Owner.HostState.HostClock.DateTime - lastSyncTime;


            SecondsUntilSync = MaxTimeSyncDelay - (int)span.TotalSeconds;
            if (SecondsUntilSync <= 0 && DoAutoTimeSync)
            {
                DoTimeSync();
            }
        }

        /// <summary>
        /// Zero is treated as unset, so assigning 0 reads back as 45.
        /// </summary>
        public int MaxUpdateDelay
        {
            get
            {
                if (mMaxUpdateDelay == 0)
                {
                    mMaxUpdateDelay = 45;
                }
                return mMaxUpdateDelay;
            }
            set
            {
                mMaxUpdateDelay = value;
                ThrowPropertyChangedEvent("MaxUpdateDelay");
            }
        }
        /// <summary>
        /// Follows the same zero-means-default rule and gives 360. Setting it restarts the ticker,
        /// so the next tick counts against the new limit.
        /// </summary>
        public int MaxTimeSyncDelay
        {
            get
            {
                if (mMaxTimeSyncDelay == 0)
                {
                    mMaxTimeSyncDelay = 360;
                }
                return mMaxTimeSyncDelay;
            }
            set
            {
                mMaxTimeSyncDelay = value;
                ThrowPropertyChangedEvent("MaxTimeSyncDelay");
                InitTimeTickerLastSync();
            }
        }
        public string TimeAdminPin
        {
            get
            {
                return mTimeAdminPin;
            }
            set
            {
                mTimeAdminPin = value;
                ThrowPropertyChangedEvent("TimeAdminPin");
            }
        }

        /// <summary>
        /// Created lazily around a new UnblockUserParameter. The unblock command stays unavailable
        /// until ParameterComplete reports the parameter filled in.
        /// </summary>
        public UnblockUserParameterVM UnblockUserParameter
        {
            get
            {
                if (mUnblockUserParameter == null)
                {

                    mUnblockUserParameter = new UnblockUserParameterVM(new CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser.UnblockUserParameter());
                }

                return mUnblockUserParameter;
            }

            set
            {
                mUnblockUserParameter = value;
                ThrowPropertyChangedEvent("UnblockUserParameter");
            }
        }

        /// <summary>
        /// Unlike the time parameters in the other service functions, this one is not preset to the
        /// current time.
        /// </summary>
        public SetTimeParameterVM SetTimeParameter
        {
            get
            {
                if (mSetTimeParameter == null)
                {
                    mSetTimeParameter = new SetTimeParameterVM();
                }

                return mSetTimeParameter;
            }

            set
            {
                mSetTimeParameter = value;
                ThrowPropertyChangedEvent("SetTimeParameter");
            }
        }

        public RelayCommand SyncTimeCommand
        {
            get
            {
                if (mSyncTimeCommand == null)
                {
                    mSyncTimeCommand = new RelayCommand(SyncTimeCommandExecute, SyncTimeCommandCanExecute);
                }

                return mSyncTimeCommand;
            }
        }

        /// <summary>
        /// Takes the same DoTimeSync path as the automatic countdown, and can run at any time.
        /// </summary>
        private void SyncTimeCommandExecute(Object obj)
        {
            DoTimeSync();
        }

        private bool SyncTimeCommandCanExecute(Object obj)
        {
            return true;
        }

        public RelayCommand UnblockUserCommand
        {
            get
            {
                if (mUnblockUserCommand == null)
                {
                    mUnblockUserCommand = new RelayCommand(UnblockUserCommandExecute, UnblockUserCommandCanExecute);
                }

                return mUnblockUserCommand;
            }

            set
            {
                mUnblockUserCommand = value;
                ThrowPropertyChangedEvent("UnblockUserCommand");
            }
        }

        /// <summary>
        /// Sends the bound parameter as it stands; nothing from the call is stored here.
        /// </summary>
        private void UnblockUserCommandExecute(Object obj)
        {
            Owner.Journal.CashregisterTSEWrapper.UnblockUser(UnblockUserParameter);
        }

        private bool UnblockUserCommandCanExecute(Object obj)
        {
            return UnblockUserParameter.ParameterComplete();
        }

        public RelayCommand GetTSEInfoCommand
        {
            get
            {
                if (mGetTSEInfoCommand == null)
                {
                    mGetTSEInfoCommand = new RelayCommand(GetTSEInfoCommandExecute, GetTSEInfoCommandCanExecute);
                }

                return mGetTSEInfoCommand;
            }
        }

        /// <summary>
        /// Besides adding the receipt, this refreshes SerialLastKnownTSE.
        /// </summary>
        private void GetTSEInfoCommandExecute(Object obj)
        {
            PrintTSEInfo("TSE-Info");
        }

        private bool GetTSEInfoCommandCanExecute(Object obj)
        {
            return true;
        }
    }
}
