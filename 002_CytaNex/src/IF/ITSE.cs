/*
 * Declares the contract for a secure element that callers drive through commands. A transaction is
 * started, updated and finished, and its log data is exported together with certificates and
 * serial numbers. Users are authenticated, logged out and unblocked, and the device is connected,
 * initialized and time-set. The service calls read the limits and current counts for clients and
 * transactions. Each operation pairs a command namespace's parameter type with its result type,
 * and Connect draws on a composed command instead of a base one.
 */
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
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.LogMessages;

namespace CytaNex.IF
{
    /// <summary>
    /// Apart from the void, bool and LogMessage members, each member returns a result object from
    /// its command's namespace, so callers read success or data from that object.
    /// </summary>
    public interface ITSE
    {
        ExportResult Export(ExportParameter pParameter);

        StartTransactionResult StartTransaction(TransactionStartParameter pParameter);

        UpdateTransactionResult UpdateTransaction(UpdateTransactionParameter pParameter);

        FinishTransactionResult FinishTransaction(FinishTransactionParameter pParameter);

        LogMessage ReadLastLogMessage();

        ExportCertificatesResult ExportCertificates();

        void RestoreFromBackup();

        InitializeResult Initialize(InitializeParameter pDescription);

        SetTimeResult UpdateTime(UpdateTimeParameter pPara);

        DisableSecureElementResult DisableSecureElement();

        ExportSerialnumbersResult ExportSerialNumbers();

        MaxNumberClientsResult GetMaxNumberClients();

        CurrentNumberClientsResult GetCurrentNumberClients();

        MaxNumberClientsResult GetMaxNumberOfClients();

        MaxNumberTransactionResult GetMaxNumberTransactions();

        CurrentNumberTransactionResult GetCurrentNumberTransactions();

        SupportedTransactionUpdateVariantsResult GetSupportedTransactionUpdateVariants();

        void DeleteStoredData();

        /// <summary>
        /// Lets a caller test first, with a plain bool, whether Initialize may be called.
        /// </summary>
        bool CanBeInitialized();

        /// <summary>
        /// Connect is the only member typed from the composed-command namespace; every other
        /// command type here is a base command.
        /// </summary>
        ConnectCommandResult Connect(ConnectCommandParameter pPara);

        AuthenticateUserResult AuthenticateUser(AuthenticateUserParameter pPara);

        LogoutResult LogOut(LogoutParameter pParameter);

        UnblockUserResult UnblockUser(UnblockUserParameter pParameter);
    }
}
