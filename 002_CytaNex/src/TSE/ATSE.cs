/*
 * Provides the abstract base for a TSE adapter. Derived classes implement each device operation,
 * and RunCommand gives one entry point that picks the operation from the command's runtime type.
 * RunCommand first puts an UnspecificResult on the command and replaces it with the operation's
 * result on success. On an exception it stores that exception on whichever result the command
 * holds at that moment. Each non-null result RunCommand returns gets the adapter's SerialNumber
 * stamped on it. LogResult is protected, so only derived classes can call it; unless the static
 * LoggingEnabled switch is off, it writes a log line and appends a copy of a rebuilt command to
 * CommandHistory.
 */
namespace CytaNex.TSE
{
    using System;
    using System.Diagnostics;

    using log4net;

    using CytaNex.Commands;
    using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
    using CytaNex.Commands.AdditionalCommands.DisableAPI;
    using CytaNex.Commands.AdditionalCommands.EnableAPI;
    using CytaNex.Commands.AdditionalCommands.ExportCSPFails;
    using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
    using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
    using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
    using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
    using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
    using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
    using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
    using CytaNex.Commands.AdditionalCommands.RegisterClient;
    using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
    using CytaNex.Commands.AdditionalCommands.SelfTest;
    using CytaNex.Commands.BaseCommands.DisableSecureElement;
    using CytaNex.Commands.BaseCommands.Export;
    using CytaNex.Commands.BaseCommands.GetCertForLogMessage;
    using CytaNex.Commands.BaseCommands.Initiliaze;
    using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
    using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
    using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
    using CytaNex.Commands.BaseCommands.Service.ExportSerials;
    using CytaNex.Commands.BaseCommands.Service.NumberClients;
    using CytaNex.Commands.BaseCommands.Service.NumberTransactions;
    using CytaNex.Commands.BaseCommands.Service.UpdateVariants;
    using CytaNex.Commands.BaseCommands.SetTime;
    using CytaNex.Commands.BaseCommands.Transaction.Finish;
    using CytaNex.Commands.BaseCommands.Transaction.Start;
    using CytaNex.Commands.BaseCommands.Transaction.Update;
    using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
    using CytaNex.Commands.ComposedCommands.Connect;
    using CytaNex.Commands.DevCommands.FactoryReset;
    using CytaNex.Commands.General;
    using CytaNex.Commands.General.Para;
    using CytaNex.Commands.General.Result;
    using CytaNex.Helper.ByteList;
    using CytaNex.IF;
    using CytaNex.LogMessages;
    using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Helper;
    using CytaNex.State;
    using CytaNex.UserAuth;
    using CytaNex.Firmware;

    /// <summary>
    /// Basisklasse TSE
    /// </summary>
    [Serializable]
    public abstract class ATSE : ITSE, IAdditionalTSE
    {
        #region member

        /// <summary>
        /// Protected so derived classes can reach it. The constructor sets it to a
        /// ProcessProcessDataStringConverter, so it is non-null from construction on unless a
        /// derived class replaces it.
        /// </summary>
        protected ICashregisterSpecificProcessDataConverter<string> CashregisterProcessDataConverter;

        private IAdditionalTSE mAdditionalTSEImplementation;

        /// <summary>
        /// Backing field for DebugDeregisterClientsActive. It starts false, so the debug behaviour
        /// stays off until the property is set.
        /// </summary>
        private bool mDebugDeregisterClientsActive = false;

        /// <summary>
        /// Backing field for DebugDoNotFullyInitialize, also false by default.
        /// </summary>
        private bool mDebugDoNotFullyInitialize = false;

        #endregion member

        #region Abstract

        /// <summary>
        /// These abstract members fall into two groups. Most are reached through RunCommand, which
        /// maps one command type to each of them. Twelve have no RunCommand branch and are reached
        /// only by direct calls: GetCurrentState, RestoreFromBackup, ReadLastLogMessage,
        /// DeleteStoredData, GetMaxNumberOfClients, DeleteUncommonFiles, CanBeInitialized,
        /// IsKnownVersion, GetAvailableFirmwares, GetUsers, WriteDummyData and LogoutAllUser.
        /// </summary>
        public abstract State.TSEState GetCurrentState();

        public abstract ExportResult Export(ExportParameter pParameter);

        public abstract ExportCertificatesResult ExportCertificates();

        public abstract void RestoreFromBackup();

        public abstract StartTransactionResult StartTransaction(TransactionStartParameter pParameter);

        public abstract UpdateTransactionResult UpdateTransaction(UpdateTransactionParameter pParameter);

        public abstract FinishTransactionResult FinishTransaction(FinishTransactionParameter pParameter);

        public abstract LogMessage ReadLastLogMessage();

        /// <summary>
        /// When RunCommand calls this, the returned InitializeResult replaces the command's
        /// UnspecificResult. An exception thrown here is instead recorded on that UnspecificResult.
        /// </summary>
        public abstract InitializeResult Initialize(InitializeParameter pDescription);

        public abstract SetTimeResult UpdateTime(UpdateTimeParameter pPara);

        public abstract void DeleteStoredData();

        public abstract ConnectCommandResult Connect(ConnectCommandParameter pConnectParameter);

        public abstract AuthenticateUserResult AuthenticateUser(AuthenticateUserParameter pPara);

        public abstract LogoutResult LogOut(LogoutParameter pParameter);

        public abstract UnblockUserResult UnblockUser(UnblockUserParameter pParameter);

        public abstract DisableSecureElementResult DisableSecureElement();

        public abstract ExportSerialnumbersResult ExportSerialNumbers();

        public abstract SupportedTransactionUpdateVariantsResult GetSupportedTransactionUpdateVariants();

        public abstract MaxNumberClientsResult GetMaxNumberClients();

        /// <summary>
        /// GetMaxNumberClientsCommand is dispatched to GetMaxNumberClients. GetMaxNumberOfClients
        /// returns the same result type but is never called from RunCommand.
        /// </summary>
        public abstract CurrentNumberClientsResult GetCurrentNumberClients();

        public abstract MaxNumberClientsResult GetMaxNumberOfClients();

        public abstract MaxNumberTransactionResult GetMaxNumberTransactions();

        public abstract CurrentNumberTransactionResult GetCurrentNumberTransactions();

        public abstract CloseOpenTransactionsResult CloseOpenTransactions(CloseOpenTransactionsParameter pPara);

        public abstract ExportAllowedWhenCSPFailsResult SetExportAllowedIfCSPFails(ExportEnabledCSPFailsParameter pPara);

        public abstract void DeleteUncommonFiles();

        public abstract bool CanBeInitialized();

        public abstract bool IsKnownVersion();

        public abstract TSEFirmwareList GetAvailableFirmwares();

        public abstract FactoryResetResult FactoryReset();

        public abstract GetOpenTransactionsResult GetOpenTransactions(GetOpenTransactionsParameter pPara);

        public abstract RunSelfTestResult RunSelfTest(RunSelfTestCommandParameter pPara);

        public abstract RegisterTaxIDResult RegisterTaxID(RegisterTaxIDParameter pPara);

        public abstract RegisterClientResult RegisterClient(RegisterClientParameter pPara);

        public abstract DeregisterClientResult DeregisterClient(DeRegisterClientParameter pPara);

        public abstract ListRegisteredClientsResult ListActiveClients();

        public abstract ChangePUKCommandResult ChangePUK(ChangePUKCommandParameter pPara);

        public abstract ChangePINResult ChangePIN(ChangePINCommandParameter pPara);

        public abstract EnableAPIResult EnableAPI();

        public abstract DisableAPIResult DisableAPI();

        public abstract TSEInfoResult GetTSEInfo();

        public abstract FirmwareUpdateResult DoFirmwareUpdate(FirmwareUpdateParameter pPara);

        public abstract TSEUserList GetUsers();

        /// <summary>
        /// Callers that pass no argument get 1L, because C# fills in optional parameter defaults at
        /// the call site.
        /// </summary>
        public abstract void WriteDummyData(long pBytesLeft = 1L);

        public abstract void LogoutAllUser();

        #endregion Abstract

        #region Properties

        /// <summary>
        /// Unit Name (COM3)
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Log aller bisherigen Aufrufe an der TSE-Infrastruktur
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Commands.CommandHistory.CommandHistory CommandHistory { get; set; }

        /// <summary>
        /// Wird für Informationen wiedergegeben, welche Art des TSEs Adapters verwendet wird
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public TSEStateEnum State { get; set; }

        /// <summary>
        /// Protected state for derived classes; nothing in this base class reads or writes it.
        /// </summary>
        protected UpdateVariantsEnum SupportedUpdateBehaviors { get; set; }

        /// <summary>
        /// RunCommand copies this into SerialTSE on every non-null result it returns. If it was
        /// never set, results carry a null serial.
        /// </summary>
        protected ByteList SerialNumber { get; set; }

        /// <summary>
        /// Protected state for derived classes. GetCurrentState is the abstract accessor that
        /// derived classes expose for this kind of state.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        protected State.TSEState TSEState { get; set; }



        /// <summary>
        /// Konformer Flag, ob gelöschte Clients (ohne Vergessen der Clientliste!!!) weiter codierbar sind
        /// True, dann ist ein Failback in der Software von Nöten (nur Debugzweck)
        /// </summary>
        public bool DebugDeregisterClientsActive
        {
            get { return mDebugDeregisterClientsActive; }
            set { mDebugDeregisterClientsActive = value; }
        }

        /// <summary>
        /// Konformer Flag, ob die TSE beim Initialisieren voll initialisiert werden soll
        /// True, das FULL-Flag nicht gesetzt wird ist ein Failback in der Software von Nöten (nur Debugzweck)
        /// </summary>
        public bool DebugDoNotFullyInitialize
        {
            get { return mDebugDoNotFullyInitialize; }
            set { mDebugDoNotFullyInitialize = value; }
        }


        #endregion Properties

        /// <summary>
        /// Protected because the class is abstract; only derived constructors run it.
        /// </summary>
        protected ATSE()
        {
            // Setting the converter here means every derived instance starts with the string
            // process-data converter before its own constructor body runs.
            CashregisterProcessDataConverter = new ProcessProcessDataStringConverter();
        }

        /// <summary>
        /// Entry Point zur TSE
        /// </summary>
        /// <param name="pCommand"></param>
        /// <returns></returns>
        public AResult RunCommand(ACommand pCommand)
        {
            // A null command is rejected before anything is touched. It throws a bare
            // ArgumentException and never returns a result.
            if (pCommand == null)
            {
                throw new ArgumentException(); //No Function no Message
            }

            // INIT
            pCommand.Result = new UnspecificResult();

            // NORMAL
            if (pCommand is InitializeCommand)
            {
                try
                {
                    // If Initialize throws, the assignment never happens, so the exception lands
                    // on the UnspecificResult set above. A parameter of another type reaches
                    // Initialize as null because of the as cast. The same pattern holds for every
                    // branch below.
                    pCommand.Result = this.Initialize(pCommand.Parameter as InitializeParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is AuthenticateUserCommand)
            {
                try
                {
                    // Authentication failures that come back as a result replace the
                    // UnspecificResult. Failures that throw leave the UnspecificResult in place
                    // with the exception on it.
                    pCommand.Result = this.AuthenticateUser(pCommand.Parameter as AuthenticateUserParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is LogoutCommand)
            {
                try
                {
                    // The logout result replaces the UnspecificResult created at the start.
                    pCommand.Result = this.LogOut(pCommand.Parameter as LogoutParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is UnblockUserCommand)
            {
                try
                {
                    pCommand.Result = this.UnblockUser(pCommand.Parameter as UnblockUserParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is UpdateTimeCommand)
            {
                try
                {
                    // UpdateTime receives the parameter cast to UpdateTimeParameter and returns a
                    // SetTimeResult, which becomes the command's result.
                    pCommand.Result = this.UpdateTime(pCommand.Parameter as UpdateTimeParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is TransactionStartCommand)
            {
                try
                {
                    pCommand.Result = this.StartTransaction(pCommand.Parameter as TransactionStartParameter);
                }
                catch (Exception ex)
                {
                    // Unlike most branches, the start and finish branches put a typed result in
                    // place when Result is null before recording the exception. If Result is not
                    // null, the exception is stored on the UnspecificResult set at the top.
                    if (pCommand.Result == null) { pCommand.Result = new StartTransactionResult(); }
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is UpdateTransactionCommand)
            {
                try
                {
                    // Update failures are recorded on the UnspecificResult, not on an
                    // UpdateTransactionResult.
                    pCommand.Result = this.UpdateTransaction(pCommand.Parameter as UpdateTransactionParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is FinishTransactionCommand)
            {
                try
                {
                    pCommand.Result = this.FinishTransaction(pCommand.Parameter as FinishTransactionParameter);
                }
                catch (Exception ex)
                {
                    // If FinishTransaction throws, the command's result is still the
                    // UnspecificResult at this point, so the null check does not apply and the
                    // exception goes there.
                    if (pCommand.Result == null) { pCommand.Result = new FinishTransactionResult(); }
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ExportCommand)
            {
                try
                {
                    var tRes = this.Export(pCommand.Parameter as ExportParameter);
                    // Opens the folder that holds the exported tar file through the operating
                    // system shell. This runs only when the result, its TarFile and that file's
                    // Directory are all non-null.
                    if (tRes != null && tRes.TarFile != null && tRes.TarFile.Directory != null)
                    {
                        // If Process.Start throws, tRes is never assigned to the command. The
                        // export result is then lost, and the exception ends up on the
                        // UnspecificResult.
                        Process.Start(tRes.TarFile.Directory.FullName);
                    }

                    // A null export result is assigned as is, and the serial stamping at the end
                    // then skips it.
                    pCommand.Result = tRes;

                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetMaxNumberClientsCommand)
            {
                try
                {
                    // The result comes from GetMaxNumberClients, not from GetMaxNumberOfClients.
                    var tRes = this.GetMaxNumberClients();

                    pCommand.Result = tRes;

                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetCurrentNumberClientsCommand)
            {
                try
                {
                    var tRes = this.GetCurrentNumberClients();

                    pCommand.Result = tRes;

                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetCurrentNumberTransactionsCommand)
            {
                try
                {
                    var tRes = this.GetCurrentNumberTransactions();

                    pCommand.Result = tRes;

                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ExportSerialnumbersCommand)
            {
                try
                {
                    // On success the serial-number export becomes the command's result. Like every
                    // other result, it also gets SerialTSE set after dispatch.
                    var tRes = this.ExportSerialNumbers();
                    pCommand.Result = tRes;
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetSupportedUpdateVariantsCommand)
            {
                try
                {
                    // The update-variants result replaces the UnspecificResult. This base class
                    // never uses its own SupportedUpdateBehaviors property here.
                    var tRes = this.GetSupportedTransactionUpdateVariants();

                    pCommand.Result = tRes;
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetMaxNumberTransactionsCommand)
            {
                try
                {
                    var tRes = this.GetMaxNumberTransactions();
                    pCommand.Result = tRes;
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is DisableSecureElementCommand)
            {
                try
                {
                    // Like logout, the returned DisableSecureElementResult is handed to the
                    // caller.
                    pCommand.Result = this.DisableSecureElement();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }

            else if (pCommand is ExportCertificatesCommand)
            {
                try
                {
                    pCommand.Result = this.ExportCertificates();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            // Additional
            else if (pCommand is FactoryResetCommand)
            {
                try
                {
                    // The factory-reset branch is an additional command. It follows the same
                    // replace-or-record-exception pattern as the base commands above.
                    pCommand.Result = this.FactoryReset();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is RunSelfTestCommand)
            {
                try
                {
                    // RunSelfTest receives the parameter cast to RunSelfTestCommandParameter, or
                    // null if the command carries another parameter type.
                    pCommand.Result = this.RunSelfTest(pCommand.Parameter as RunSelfTestCommandParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ChangePUKCommand)
            {
                try
                {
                    // On an exception, the PUK change is reported only through the
                    // UnspecificResult's Exception property.
                    pCommand.Result = this.ChangePUK(pCommand.Parameter as ChangePUKCommandParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is EnableAPICommand)
            {
                try
                {
                    pCommand.Result = this.EnableAPI();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is RegisterClientCommand)
            {
                try
                {
                    // RegisterClient receives a RegisterClientParameter, and its
                    // RegisterClientResult replaces the command's result.
                    pCommand.Result = this.RegisterClient(pCommand.Parameter as RegisterClientParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ChangePINCommand)
            {
                try
                {
                    pCommand.Result = this.ChangePIN(pCommand.Parameter as ChangePINCommandParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is RegisterTaxIDCommand)
            {
                try
                {
                    pCommand.Result = this.RegisterTaxID(pCommand.Parameter as RegisterTaxIDParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is GetTSEInfoCommand)
            {
                try
                {
                    pCommand.Result = this.GetTSEInfo();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is DisableAPICommand)
            {
                try
                {
                    pCommand.Result = this.DisableAPI();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is DeRegisterClientCommand)
            {
                try
                {
                    // DeRegisterClientCommand maps to DeregisterClient. Note the different
                    // capitalisation between the command and the method names.
                    pCommand.Result = this.DeregisterClient(pCommand.Parameter as DeRegisterClientParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ListRegisteredClientsCommand)
            {
                try
                {
                    // ListRegisteredClientsCommand is served by ListActiveClients.
                    pCommand.Result = this.ListActiveClients();
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is FirmwareUpdateCommand)
            {
                try
                {
                    // The firmware update result replaces the UnspecificResult. Any exception is
                    // stored on it rather than thrown to the caller.
                    pCommand.Result = this.DoFirmwareUpdate(pCommand.Parameter as FirmwareUpdateParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }

            else if (pCommand is GetOpenTransactionsCommand)
            {
                try
                {
                    pCommand.Result = this.GetOpenTransactions(pCommand.Parameter as GetOpenTransactionsParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is CloseOpenTransactionsCommand)
            {
                try
                {
                    // CloseOpenTransactions is dispatched here like the base commands, with its
                    // parameter cast by as.
                    pCommand.Result = this.CloseOpenTransactions(pCommand.Parameter as CloseOpenTransactionsParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }

            else if (pCommand is ConnectCommand)
            {
                try
                {
                    // Connect is dispatched like every other command and gets no special ordering
                    // or state handling in this method.
                    pCommand.Result = this.Connect(pCommand.Parameter as ConnectCommandParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }
            else if (pCommand is ExportIfCSPFailsCommand)
            {
                try
                {
                    // ExportIfCSPFailsCommand maps to SetExportAllowedIfCSPFails with an
                    // ExportEnabledCSPFailsParameter.
                    pCommand.Result = this.SetExportAllowedIfCSPFails(pCommand.Parameter as ExportEnabledCSPFailsParameter);
                }
                catch (Exception ex)
                {
                    pCommand.Result.Exception = ex;
                }
            }

            else
            {
                // An unmatched command type ends here. The NotImplementedException is thrown
                // outside any try, so it reaches the caller, and no serial stamping happens.
                // Because matching uses is, a subclass of a listed command type runs that
                // command's branch.
                throw new NotImplementedException();//Command to make => Contact Developer
            }

            // Runs after every matched branch, including those whose result carries an exception,
            // so each returned result names the TSE serial that handled it. A null Result is
            // returned unchanged and unstamped.
            if (pCommand.Result != null) { pCommand.Result.SerialTSE = SerialNumber; }
            return pCommand.Result;
        }




        /// <summary>
        /// Logs the result.
        /// </summary>
        /// <param name="pResult">The result.</param>
        /// <param name="pParameter">The parameter.</param>
        /// <exception cref="ArgumentException"></exception>
        protected void LogResult(AResult pResult, AParameter pParameter = null)
        {
            // LoggingEnabled is static, so turning it off stops both the log line and the history
            // entry for every instance at once.
            if (!ATSE.LoggingEnabled) { return; }
            // A null result throws here only while logging is on. With logging off, the check
            // above returns first and null passes silently.
            if (pResult == null) { throw new ArgumentException(); } //No Message no chance to find out Function
            // CommandHistory is created lazily on the first logged result, because the constructor
            // never sets it and the property may still be null.
            if (this.CommandHistory == null) { this.CommandHistory = new Commands.CommandHistory.CommandHistory(); }
            // The factory maps a result back to its command. A null from the factory leaves the
            // name as "Unknown", and the result is kept out of the history.
            var tCommand = TSECommandFactory.BuildByResult(pResult);
            string tComName = "Unknown";
            if (tCommand != null)
            {
                tComName = tCommand.CommandName.ToString();
            }

            // String concatenation uses the parameter's and result's ToString. A null parameter
            // adds nothing after "Para->".
            Log.Info("TSECommand: " + tComName + " Para->" + pParameter + " Result->" + pResult);
            // Unknown result types are logged twice, once by the Info line above under the name
            // "Unknown" and once by this warning. They are never added to the history.
            if (tCommand == null) 
            {
                Log.Warn("Command not found for result " + pResult.GetType());
                return;
            }

            // The parameter and result are attached to the rebuilt command before copying, so the
            // stored entry carries both.
            tCommand.Parameter = pParameter;
            tCommand.Result = pResult;

            // The history stores the object returned by CopyCommand, not tCommand itself.
            var tNewCommand = TSECommandFactory.CopyCommand(tCommand);
            this.CommandHistory.Add(tNewCommand);
        }



        /// <summary>
        /// The log
        /// </summary>
        protected static readonly ILog Log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// A public static mutable field shared by all ATSE instances. LogResult checks it on each
        /// call, so changing it takes effect for the next logged result.
        /// </summary>
        public static bool LoggingEnabled = true;
    }
}
