/*
 * Copies a command result by its runtime type, for ACommand's copy constructor. Copy checks the
 * result against each known result class in turn and calls the copy constructor of the first
 * match. The copy therefore keeps the source's concrete type and every field that constructor
 * copies. Each of those constructors passes the source to AResult's, which carries over SerialTSE
 * and Exception, so the copy's ReturnValue matches the source's. Null gives null.
 */
using System;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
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
using CytaNex.Commands.ComposedCommands.DeRegisterOtherClients;
using CytaNex.Commands.DevCommands.FactoryReset;

namespace CytaNex.Commands.General.Result {
    public static class CommandResultFactory {
        /// <summary>
        /// ACommand's copy constructor calls this on every command copy, so a command carrying a
        /// result type missing here cannot be copied at all, even when its parameter copies fine.
        /// The checks run in order and the first match wins. Where two result classes are related
        /// by inheritance, the derived one must come first, or its copy comes out as the base type
        /// without the derived fields.
        /// </summary>
        public static AResult Copy(AResult pResult) {
            // A null result, such as on a command whose Result was never set, copies to null.
            if (pResult == null) {
                return null;
            }
            else if (pResult is FactoryResetResult) {
                return new FactoryResetResult(pResult as FactoryResetResult);
            }
            else if (pResult is AuthenticateUserResult) {
                return new AuthenticateUserResult(pResult as AuthenticateUserResult);
            }
            else if (pResult is ChangePINResult) {
                return new ChangePINResult(pResult as ChangePINResult);
            }
            else if (pResult is CurrentNumberTransactionResult) {
                return new CurrentNumberTransactionResult(pResult as CurrentNumberTransactionResult);
            }
            else if (pResult is CurrentNumberClientsResult) {
                return new CurrentNumberClientsResult(pResult as CurrentNumberClientsResult);
            }
            else if (pResult is DeregisterClientResult) {
                return new DeregisterClientResult(pResult as DeregisterClientResult);
            }
            else if (pResult is RunSelfTestResult) {
                return new RunSelfTestResult(pResult as RunSelfTestResult);
            }
            else if (pResult is ChangePUKCommandResult) {
                return new ChangePUKCommandResult(pResult as ChangePUKCommandResult);
            }
            else if (pResult is RegisterTaxIDResult) {
                return new RegisterTaxIDResult(pResult as RegisterTaxIDResult);
            }
            else if (pResult is RegisterClientResult) {
                return new RegisterClientResult(pResult as RegisterClientResult);
            }
            else if (pResult is EnableAPIResult) {
                return new EnableAPIResult(pResult as EnableAPIResult);
            }
            else if (pResult is InitializeResult) {
                return new InitializeResult(pResult as InitializeResult);
            }
            else if (pResult is SetTimeResult) {
                return new SetTimeResult(pResult as SetTimeResult);
            }
            else if (pResult is FinishTransactionResult) {
                return new FinishTransactionResult(pResult as FinishTransactionResult);
            }
            else if (pResult is StartTransactionResult) {
                return new StartTransactionResult(pResult as StartTransactionResult);
            }
            else if (pResult is UpdateTransactionResult) {
                return new UpdateTransactionResult(pResult as UpdateTransactionResult);
            }
            else if (pResult is TSEInfoResult) {
                return new TSEInfoResult(pResult as TSEInfoResult);
            }
            else if (pResult is UnspecificResult) {
                return new UnspecificResult(pResult as UnspecificResult);
            }
            else if (pResult is ExportCertificatesResult) {
                return new ExportCertificatesResult(pResult as ExportCertificatesResult);
            }
            else if (pResult is ExportResult) {
                return new ExportResult(pResult as ExportResult);
            }
            else if (pResult is ExportSerialnumbersResult) {
                return new ExportSerialnumbersResult(pResult as ExportSerialnumbersResult);
            }
            else if (pResult is GetOpenTransactionsResult) {
                return new GetOpenTransactionsResult(pResult as GetOpenTransactionsResult);
            }
            else if (pResult is ListRegisteredClientsResult) {
                return new ListRegisteredClientsResult(pResult as ListRegisteredClientsResult);
            }
            else if (pResult is LogoutResult) {
                return new LogoutResult(pResult as LogoutResult);
            }
            else if (pResult is UnblockUserResult) {
                return new UnblockUserResult(pResult as UnblockUserResult);
            }

            else if (pResult is DisableSecureElementResult) {
                return new DisableSecureElementResult(pResult as DisableSecureElementResult);
            }
            else if (pResult is ConnectCommandResult) {
                return new ConnectCommandResult(pResult as ConnectCommandResult);
            }
            else if (pResult is DeRegisterOtherClientsResult) {
                return new DeRegisterOtherClientsResult(pResult as DeRegisterOtherClientsResult);
            }
            else if (pResult is CloseOpenTransactionsResult) {
                return new CloseOpenTransactionsResult(pResult as CloseOpenTransactionsResult);
            }
            else if (pResult is MaxNumberClientsResult) {
                return new MaxNumberClientsResult(pResult as MaxNumberClientsResult);
            }
            else if (pResult is MaxNumberTransactionResult) {
                return new MaxNumberTransactionResult(pResult as MaxNumberTransactionResult);
            }
            else if (pResult is SupportedTransactionUpdateVariantsResult) {
                return new SupportedTransactionUpdateVariantsResult(pResult as SupportedTransactionUpdateVariantsResult);
            }
            else if (pResult is DisableAPIResult) {
                return new DisableAPIResult(pResult as DisableAPIResult);
            }
            else if (pResult is FirmwareUpdateResult) {
                return new FirmwareUpdateResult(pResult as FirmwareUpdateResult);
            }
            // Reached for any result type without a branch here; adding a result type means
            // adding a branch.
            throw new NotImplementedException();
        }
    }
}
