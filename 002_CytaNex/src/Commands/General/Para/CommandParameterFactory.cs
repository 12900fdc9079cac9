/*
 * Copies a command parameter by its runtime type, for ACommand's copy constructor. Copy tests the
 * parameter against each known parameter class in turn and calls the copy constructor of the first
 * match, so the copy has the same concrete type as the source. Each copy constructor decides how
 * deep the copy goes. The ones shown copy field by field, and ConnectCommandParameter shares its
 * SerialOfKnownTSE object. Null gives null.
 */
using System;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.ComposedCommands.DeRegisterOtherClients;

namespace CytaNex.Commands.General.Para {
    public static class CommandParameterFactory {
        /// <summary>
        /// Order matters for types related by inheritance. A subclass tested after one of its base
        /// classes would match the base branch, and its copy would lose the subclass fields. A new
        /// parameter type therefore needs its own branch placed before any base it derives from.
        /// </summary>
        public static AParameter Copy(AParameter pPara) {
            // A null parameter, such as on a command built without one, copies to null rather than
            // throwing.
            if (pPara == null) {
                return null;
            }
            else if (pPara is RunSelfTestCommandParameter) {
                return new RunSelfTestCommandParameter(pPara as RunSelfTestCommandParameter);
            }
            else if (pPara is RegisterTaxIDParameter) {
                return new RegisterTaxIDParameter(pPara as RegisterTaxIDParameter);
            }
            else if (pPara is RegisterClientParameter) {
                return new RegisterClientParameter(pPara as RegisterClientParameter);
            }
            else if (pPara is ChangePINCommandParameter) {
                return new ChangePINCommandParameter(pPara as ChangePINCommandParameter);
            }
            else if (pPara is ChangePUKCommandParameter) {
                return new ChangePUKCommandParameter(pPara as ChangePUKCommandParameter);
            }
            else if (pPara is DeRegisterClientParameter) {
                return new DeRegisterClientParameter(pPara as DeRegisterClientParameter);
            }
            else if (pPara is FirmwareUpdateParameter) {
                return new FirmwareUpdateParameter(pPara as FirmwareUpdateParameter);
            }
            else if (pPara is GetOpenTransactionsParameter) {
                return new GetOpenTransactionsParameter(pPara as GetOpenTransactionsParameter);
            }
            else if (pPara is ExportParameter) {
                return new ExportParameter(pPara as ExportParameter);
            }
            else if (pPara is InitializeParameter) {
                return new InitializeParameter(pPara as InitializeParameter);
            }
            else if (pPara is AuthenticateUserParameter) {
                return new AuthenticateUserParameter(pPara as AuthenticateUserParameter);
            }
            else if (pPara is LogoutParameter) {
                return new LogoutParameter(pPara as LogoutParameter);
            }
            else if (pPara is UnblockUserParameter) {
                return new UnblockUserParameter(pPara as UnblockUserParameter);
            }
            else if (pPara is UpdateTimeParameter) {
                return new UpdateTimeParameter(pPara as UpdateTimeParameter);
            }
            else if (pPara is FinishTransactionParameter) {
                return new FinishTransactionParameter(pPara as FinishTransactionParameter);
            }
            else if (pPara is TransactionStartParameter) {
                return new TransactionStartParameter(pPara as TransactionStartParameter);
            }
            else if (pPara is UpdateTransactionParameter) {
                return new UpdateTransactionParameter(pPara as UpdateTransactionParameter);
            }
            else if (pPara is ConnectCommandParameter) {
                return new ConnectCommandParameter(pPara as ConnectCommandParameter);
            }
            else if (pPara is CloseOpenTransactionsParameter) {
                return new CloseOpenTransactionsParameter(pPara as CloseOpenTransactionsParameter);
            }
            else if (pPara is DeregisterOtherClientsParameter) {
                return new DeregisterOtherClientsParameter(pPara as DeregisterOtherClientsParameter);
            }
            // Reached for parameter types without a branch, so copying a command holding one of
            // them throws.
            throw new NotImplementedException();
        }
    }
}
