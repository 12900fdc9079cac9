/*
 * Models a cash-register host for the GUI: it powers up, powers down, crashes and resets through
 * bindable commands, and hands out lazily created sub-view-models for each operating mode. Each
 * property getter builds its sub-view-model on first access, and most of them receive this host so
 * they can reach it later. Power state lives in HostState. PowerUp, PowerDown and Crash change
 * that state and IsEnabled, and the commands' CanExecute checks read the same state, so the
 * enabled buttons follow the host's power state. Crash uses the journal's TSE wrapper and the
 * registration mode before it powers down.
 */
using CytaNex.Helper.ByteList;
using CytaNex.State;
using TSE_GUICommon.General;
using MD_TSE_GUI.VM.Host.CRFunctions.Programming;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration;
using MD_TSE_GUI.VM.Host.CRFunctions.Report;
using MD_TSE_GUI.VM.Host.CRFunctions.Service;
using MD_TSE_GUI.VM.Host.CRFunctions.Service.ECRInitialization;
using MD_TSE_GUI.VM.Host.HostStatus;
using MD_TSE_GUI.VM.Host.PersistentJournal;

namespace MD_TSE_GUI.VM.Host {

    /// <summary>
    /// some high-level use-cases which will be use on a cashregister
    /// e.g. RegisterNewClient, StartTransaction,...
    /// </summary>
    public class HostVM : ABaseVM {

        /// <summary>
        /// Holds the host's main status. It is created on first read of HostState and read by every
        /// power and idle check below.
        /// </summary>
        private HostStateVM mHostState;
        private RelayCommand mPowerUpCommand;
        private RelayCommand mPowerDownCommand;
        private RelayCommand mCrashCommand;
        private InitializationFunctionVM mInitializationFunction;
        private PersistentJournalVM mJournal;
        private RelayCommand mFactoryDefaultCommand;
        private RegistrationModeVM mRegistrationMode;
        private ServiceModeVM mServiceMode;
        private ReportModeVM mReportMode;
        private RelayCommand mChangeTSECommand;
        private ProgrammingModeVM mProgrammingMode;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="pOwner"></param>
        public HostVM(DemoAppVM pOwner) {
            // The host starts disabled and only becomes enabled when PowerUp runs.
            IsEnabled = false;
            Owner = pOwner;
        }
        
        /// <summary>
        /// programming mode functions
        /// </summary>
        public ProgrammingModeVM ProgrammingMode {
            get {
                // The getter creates the instance on first read without raising PropertyChanged.
                // The setter replaces it and notifies. Setting null makes the next read build a
                // fresh, empty instance.
                if (mProgrammingMode == null) {
                    mProgrammingMode = new ProgrammingModeVM();
                }
                return mProgrammingMode;
            }
            set {
                mProgrammingMode = value;
                ThrowPropertyChangedEvent("ProgrammingMode");
            }
        }


        /// <summary>
        /// the owner of this host. E.g. a collection 
        /// </summary>
        public DemoAppVM Owner { get; set; }

        /// <summary>
        /// Actual tse-journal (persistent journal)
        /// </summary>
        public PersistentJournalVM Journal {
            get {
                // Reading Journal from Crash or FactoryDefaultCommand is enough to create the
                // journal here, with this host passed as its owner.
                if (mJournal == null) {
                    mJournal = new PersistentJournalVM(this);
                }
                return mJournal;
            }
            set {
                mJournal = value;
                ThrowPropertyChangedEvent("Journal");
            }
        }

        /// <summary>
        /// functions for service-mode 
        /// </summary>
        public ServiceModeVM ServiceMode {
            get {
                // Created lazily with this host as owner. PowerUp and ChangeTSECommand reach the
                // TSE utility menu through it.
                if (mServiceMode == null) {
                    mServiceMode = new ServiceModeVM(this);
                }
                return mServiceMode;
            }
            set {
                mServiceMode = value;
                ThrowPropertyChangedEvent("ServiceMode");
            }
        }

        /// <summary>
        /// functions for registration-mode
        /// </summary>
        public RegistrationModeVM RegistrationMode {
            get {
                // Created lazily with this host as owner. Crash resets it, so reading it there
                // creates it if no view has used it yet.
                if (mRegistrationMode == null) {
                    mRegistrationMode = new RegistrationModeVM(this);
                }
                return mRegistrationMode;
            }
            set {
                mRegistrationMode = value;
                ThrowPropertyChangedEvent("RegistrationMode");
            }
        }

        /// <summary>
        /// functions for report-mode 
        /// </summary>
        public ReportModeVM ReportMode {
            get {
                if (mReportMode == null) {
                    mReportMode = new ReportModeVM(this);
                }
                return mReportMode;
            }
            set {
                mReportMode = value;
                ThrowPropertyChangedEvent("ReportMode");
            }
        }

        /// <summary>
        /// functions for service-mode to initialize a device 
        /// </summary>
        public InitializationFunctionVM CashregisterInitFunction {

            get {
                // PowerUp asks this object whether the register is initialized, which decides
                // between Idle and FactoryDefault.
                if(mInitializationFunction == null) {
                    mInitializationFunction = new InitializationFunctionVM(this);
                }
                return mInitializationFunction; 
            }
            set {
                mInitializationFunction = value;
                ThrowPropertyChangedEvent("CashregisterInitFunction");
            }
        }

        /// <summary>
        /// Current state of host
        /// </summary>
        public HostStateVM HostState {
            get {
                // Never null after the first read, so the state checks below always have an object
                // to query.
                if (mHostState == null) {
                    mHostState = new HostStateVM();
                }
                return mHostState;
            }
            set {
                mHostState = value;
                ThrowPropertyChangedEvent("HostState");
            }
        }

        /// <summary>
        /// powerUp 
        /// </summary>
        public RelayCommand PowerUpCommand {
            get {
                if (mPowerUpCommand == null) {

                    // The can-execute callback lets the UI offer power-up only while the host is
                    // not powered up.
                    mPowerUpCommand = new RelayCommand(PowerUpCommandExecute, PowerUpCommandCanExecute);
                }
                return mPowerUpCommand;
            }
        }

        private bool PowerUpCommandCanExecute(object obj) {
            // This is the exact opposite of the check used by CrashCommand and PowerDownCommand,
            // so at any moment only one side is executable.
            return !IsPoweredUp();
        }

        private void PowerUpCommandExecute(object obj) {
            PowerUp();
        }

        /// <summary>
        /// change tse-unit
        /// </summary>
        public RelayCommand ChangeTSECommand {
            get {
                if (mChangeTSECommand == null) {

                    mChangeTSECommand = new RelayCommand(ChangeTSECommandExecute, ChangeTSECommandCanExecute);
                }
                return mChangeTSECommand;
            }
        }

        private void ChangeTSECommandExecute(object obj) {

            // A fixed three-byte serial, built fresh on each run, is stored as the last known TSE
            // serial in the service mode's utility menu.
            ByteList pSerial = new ByteList() {
                0x01,
                0x02,
                0x03
            };
            ServiceMode.TSEUtilityMenu.SerialLastKnownTSE = pSerial;
        }

        private bool ChangeTSECommandCanExecute(object obj) {
            // Always executable, independent of power state.
            return true;
        }

        /// <summary>
        /// does a hard poweroff
        /// </summary>
        public RelayCommand CrashCommand {
            get {
                if (mCrashCommand == null) {

                    mCrashCommand = new RelayCommand(CrashCommandExecute, CrashCommandCanExecute);
                }
                return mCrashCommand;
            }
        }

        private bool CrashCommandCanExecute(object obj) {
            // A crash is only offered while the host is powered up.
            return IsPoweredUp();
        }

        private void CrashCommandExecute(object obj) {
            Crash();
        }

        /// <summary>
        /// powerdown 
        /// </summary>
        public RelayCommand PowerDownCommand {
            get {
                if (mPowerDownCommand == null) {

                    mPowerDownCommand = new RelayCommand(PowerDownCommandExecute, PowerDownCommandCanExecute);
                }
                return mPowerDownCommand;
            }
        }

        private void PowerDownCommandExecute(object obj) {
            PowerDown();
        }

        private bool PowerDownCommandCanExecute(object obj) {
            // Shares its condition with CrashCommand, so both are enabled and disabled together.
            return IsPoweredUp();
        }

        /// <summary>
        /// does DoFactoryReset
        /// </summary>
        public TSE_GUICommon.General.RelayCommand FactoryDefaultCommand {
            get {
                if (mFactoryDefaultCommand == null) {

                    // Written with the full namespace name, but built the same way as the other
                    // commands.
                    mFactoryDefaultCommand = new TSE_GUICommon.General.RelayCommand(FactoryDefaultCommandExecute, FactoryDefaultCommandCanExecute);
                }
                return mFactoryDefaultCommand;
            }
        }

        private void FactoryDefaultCommandExecute(object obj) {
            // Reading Journal creates the journal if needed, so a factory reset works even before
            // any other journal use.
            this.Journal.CashregisterTSEWrapper.DoFactoryReset();
        }

        private bool FactoryDefaultCommandCanExecute(object obj) {
            // Always executable, so a factory reset can run while the host is powered up or down.
            return true;
        }

        /// <summary>
        /// crash the host -> do an uncontrolled shutdown, so TSE is in running state
        /// </summary>
        public void Crash() {
            // The wrapper calls come first, while the journal and registration mode are still in
            // place. PowerDown runs last, which sets PoweredDown and disables the host, and that
            // flips the command states so only PowerUp is executable.
            Journal.CashregisterTSEWrapper.StartRandomTSEProcesses();
            Journal.CashregisterTSEWrapper.Reset();

            // reset the actual client of current selected caschregister
            RegistrationMode.Reset();

            // power down
            PowerDown();
        }

        /// <summary>
        /// does a clean-poweroff-command -> do an controlled poweroff
        /// </summary>
        public void PowerDown() {
              // PowerDown only changes the host state and IsEnabled. It sends no calls to the TSE
              // wrapper, unlike Crash.
              HostState.AsEnum = HostMainStatus.PoweredDown;
            IsEnabled = false;
        }

        /// <summary>
        /// returns true if host is in powerup
        /// </summary>
        /// <returns></returns>
        public bool IsPoweredUp() {
            // The rule for which states count as powered up belongs to HostStateVM. All three
            // power commands rely on it.
            return HostState.IsPoweredUp();
        }

        /// <summary>
        /// does a poweredup-command
        /// </summary>
        public void PowerUp() {
            // Example: an uninitialized register ends in FactoryDefault with no connection
            // attempt. An initialized one becomes Idle first and then tries to connect, and its
            // result is not checked here.
            if (CashregisterInitFunction.IsInitialized()) {

                HostState.AsEnum = HostMainStatus.Idle;

                // try to connect to tse
                ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.TryConnectToTSE();

            } else {
                HostState.AsEnum = HostMainStatus.FactoryDefault;
            }
            // Both branches enable the host, so the mode views become usable even in
            // FactoryDefault.
            IsEnabled = true;
        }

        /// <summary>
        /// do clerk-change
        /// </summary>
        /// <param name="pSourceClerk">the source clerk</param>
        /// <param name="pTargetClerk">the target clerk</param>
        public void DoClerkChange(int pSourceClerk, int pTargetClerk) {
        }

        #region IReadyForNewTransaction

        /// <summary>
        /// return true if host is idle
        /// </summary>
        /// <returns></returns>
        public bool IsIdle() {
            // This is an exact comparison, so every status other than Idle, including
            // FactoryDefault and TransactionPending, returns false.
            return (HostState.AsEnum == HostMainStatus.Idle);
        }

        /// <summary>
        /// returns the state
        /// </summary>
        /// <returns></returns>
        public HostMainStatus GetState() {
            return HostState.AsEnum;
        }


        /// <summary>
        /// returns true if the host-cashregister is ready for a new transaction
        /// </summary>
        /// <returns></returns>
        public bool ReadyForNewTransaction() {
            // This evaluates true only when the status is exactly Idle. Idle already excludes
            // TransactionPending, so this returns the same result as IsIdle.
            return HostState.AsEnum != HostMainStatus.TransactionPending && HostState.AsEnum == HostMainStatus.Idle;
        }

        /// <summary>
        /// returns the transaction-pending-state
        /// </summary>
        /// <returns></returns>
        public bool IsTransactionPending() {
            // True only for the TransactionPending status. HostState is created on first read, so
            // the state is always read from an existing object.
            return HostState != null && HostState.AsEnum == HostMainStatus.TransactionPending;
        }


        #endregion
    }
}
