/*
 * Converts between CytaNex command models and their GUI view models in both directions, using
 * chains of type tests. ToVM checks the model types in a fixed order and wraps the first match in
 * a new view model. ToModel checks the view model types and returns whatever the matched view
 * model's ToDataTransferObject gives. Both map null to null and throw NotSupportedException when
 * no test matches, so a new command type needs a branch in each method. CommandListVM uses ToVM to
 * build its items from a CommandList.
 */
using System;
using CytaNex.Commands;
using CytaNex.Commands.General;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using CytaNex.Commands.AdditionalCommands.ExportCSPFails;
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
using CytaNex.Commands.BaseCommands.RestoreFromBackup;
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
using CytaNex.Commands.DevCommands.PowerCycle;
using TSE_GUICommon.Commands.BaseCommands.RestoreFromBackup;
using TSE_GUICommon.Commands.ComposedCommands;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePIN;
using TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePUK;
using TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions;
using TSE_GUICommon.Commands.AdditionalCommands.Connect;
using TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.DisableAPI;
using TSE_GUICommon.Commands.AdditionalCommands.EnableAPI;
using TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.AdditionalCommands.ListRegisteredClients;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID;
using TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest;
using TSE_GUICommon.Commands.BaseCommands.Export;
using TSE_GUICommon.Commands.BaseCommands.ExportCertificates;
using TSE_GUICommon.Commands.BaseCommands.Initialize;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.Logout;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser;
using TSE_GUICommon.Commands.BaseCommands.Service.CurrentNumberClients;
using TSE_GUICommon.Commands.BaseCommands.Service.DisableSE;
using TSE_GUICommon.Commands.BaseCommands.Service.GetCurrentNumberTransactions;
using TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberClients;
using TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberTransactions;
using TSE_GUICommon.Commands.BaseCommands.Service.Serialnumber;
using TSE_GUICommon.Commands.BaseCommands.Service.UpdateVariants;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Finish;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Start;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Update;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime;
using TSE_GUICommon.Commands.DevCommands.FactoryReset;
using TSE_GUICommon.Commands.DevCommands.PowerCycleCommand;
using TSE_GUICommon.Commands.General;

namespace TSE_GUICommon.Commands
{
    /// <summary>
    /// Holds no state. Every ToVM call constructs a fresh view model, even for a model that is
    /// already wrapped somewhere else.
    /// </summary>
    public static class CommandVMFactory
    {
        /// <summary>
        /// Builds the view model of a model command; the inverse of ToModel. Null gives null, an
        /// unlisted command type throws NotSupportedException.
        /// </summary>
        public static ACommandVM ToVM(ACommand pModel)
        {
            // The first test that passes returns, so the order decides the result whenever one
            // model type derives from another: a derived type must be tested before its base, or
            // it gets the base type's view model. For example, a LogoutCommand fails the nine type
            // tests above its own and matches the tenth, producing a LogoutCommandVM. After a
            // passed is-test, the as-cast cannot yield null. ExportCertificatesCommand is tested
            // before ExportCommand. Only the runtime type is inspected here, never the model's
            // values.
            if (pModel == null) { return null; }
            else if (pModel is TransactionStartCommand) { return new StartTransactionCommandVM(pModel as TransactionStartCommand); }
            else if (pModel is UpdateTransactionCommand) { return new UpdateTransactionCommandVM(pModel as UpdateTransactionCommand); }
            else if (pModel is FinishTransactionCommand) { return new FinishTransactionCommandVM(pModel as FinishTransactionCommand); }
            else if (pModel is UpdateTimeCommand) { return new UpdateTimeCommandVM(pModel as UpdateTimeCommand); }
            else if (pModel is InitializeCommand) { return new InitiliazeCommandVM(pModel as InitializeCommand); }
            else if (pModel is RestoreFromBackupCommand) { return new RestoreFromBackupCommandVM(pModel as RestoreFromBackupCommand); }
            else if (pModel is ExportCertificatesCommand) { return new ExportCertificatesCommandVM(pModel as ExportCertificatesCommand); }
            else if (pModel is ExportCommand) { return new ExportCommandVM(pModel as ExportCommand); }
            else if (pModel is AuthenticateUserCommand) { return new AuthenticateUserCommandVM(pModel as AuthenticateUserCommand); }
            else if (pModel is LogoutCommand) { return new LogoutCommandVM(pModel as LogoutCommand); }
            else if (pModel is UnblockUserCommand) { return new UnblockUserCommandVM(pModel as UnblockUserCommand); }
            else if (pModel is DisableSecureElementCommand) { return new DisableSecureElementCommandVM(pModel as DisableSecureElementCommand); }
            else if (pModel is GetCurrentNumberClientsCommand) { return new GetCurrentNumberClientsCommandVM(pModel as GetCurrentNumberClientsCommand); }
            else if (pModel is ExportSerialnumbersCommand) { return new ExportSerialnumbersCommandVM(pModel as ExportSerialnumbersCommand); }
            else if (pModel is GetMaxNumberClientsCommand) { return new GetMaxNumberClientsCommandVM(pModel as GetMaxNumberClientsCommand); }
            else if (pModel is GetCurrentNumberTransactionsCommand) { return new GetCurrentNumberTransactionsCommandVM(pModel as GetCurrentNumberTransactionsCommand); }
            else if (pModel is GetSupportedUpdateVariantsCommand) { return new GetSupportedUpdateVariantsCommandVM(pModel as GetSupportedUpdateVariantsCommand); }
            else if (pModel is GetMaxNumberTransactionsCommand) { return new GetMaxNumberTransactionsCommandVM(pModel as GetMaxNumberTransactionsCommand); }
            else if (pModel is FactoryResetCommand) { return new FactoryResetCommandVM(pModel as FactoryResetCommand); }
            else if (pModel is PowerCycleCommand) { return new PowerCycleCommandVM(pModel as PowerCycleCommand); }
            else if (pModel is RunSelfTestCommand) { return new RunSelfTestCommandVM(pModel as RunSelfTestCommand); }
            else if (pModel is ChangePUKCommand) { return new ChangePUKCommandVM(pModel as ChangePUKCommand); }
            else if (pModel is EnableAPICommand) { return new EnableAPICommandVM(pModel as EnableAPICommand); }
            else if (pModel is RegisterClientCommand) { return new RegisterClientCommandVM(pModel as RegisterClientCommand); }
            else if (pModel is ChangePINCommand) { return new ChangePINCommandVM(pModel as ChangePINCommand); }
            else if (pModel is RegisterTaxIDCommand) { return new RegisterTaxIDCommandVM(pModel as RegisterTaxIDCommand); }
            else if (pModel is GetTSEInfoCommand) { return new GetTSEInfoCommandVM(pModel as GetTSEInfoCommand); }
            else if (pModel is DisableAPICommand) { return new DisableAPICommandVM(pModel as DisableAPICommand); }
            else if (pModel is DeRegisterClientCommand) { return new DeRegisterClientCommandVM(pModel as DeRegisterClientCommand); }
            else if (pModel is ListRegisteredClientsCommand) { return new ListRegisteredClientsCommandVM(pModel as ListRegisteredClientsCommand); }
            else if (pModel is FirmwareUpdateCommand) { return new FirmwareUpdateCommandVM(pModel as FirmwareUpdateCommand); }
            else if (pModel is GetOpenTransactionsCommand) { return new GetOpenTransactionsCommandVM(pModel as GetOpenTransactionsCommand); }
            else if (pModel is CloseOpenTransactionsCommand) { return new CloseOpenTransactionsCommandVM(pModel as CloseOpenTransactionsCommand); }
            else if (pModel is ConnectCommand) { return new ConnectCommandVM(pModel as ConnectCommand); }
            else if (pModel is DeregisterOtherClientsCommand) { return new DeregisterOtherClientsCommandVM(pModel as DeregisterOtherClientsCommand); }
            else if (pModel is ExportIfCSPFailsCommand) { return new AllowExportIfCSPFailsCommandVM(pModel as ExportIfCSPFailsCommand); }
            else { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Builds nothing itself. Each branch delegates to the matched view model's
        /// ToDataTransferObject, so what comes back depends on that view model class. For example,
        /// a LogoutCommandVM fails the seven tests above its own and returns its
        /// ToDataTransferObject result. The region grouping has no effect on the result; only the
        /// order of the tests matters, because the first match returns.
        /// </summary>
        public static ACommand ToModel(ACommandVM pViewModel)
        {
            // Null maps to null as in ToVM, so it never reaches the NotSupportedException at the
            // end.
            if (pViewModel == null)
                return null;
            
            #region BaseCommands

            // These tests run in a different order from ToVM's. The order only matters if one view
            // model type derives from another, because the first passing test returns.
            if (pViewModel is InitiliazeCommandVM)
                return (pViewModel as InitiliazeCommandVM).ToDataTransferObject();
            if (pViewModel is UpdateTimeCommandVM)
                return (pViewModel as UpdateTimeCommandVM).ToDataTransferObject();
            if (pViewModel is StartTransactionCommandVM)
                return (pViewModel as StartTransactionCommandVM).ToDataTransferObject();
            if (pViewModel is UpdateTransactionCommandVM)
                return (pViewModel as UpdateTransactionCommandVM).ToDataTransferObject();
            if (pViewModel is FinishTransactionCommandVM)
                return (pViewModel as FinishTransactionCommandVM).ToDataTransferObject();
            // ExportCommandVM is tested before ExportCertificatesCommandVM here, the reverse of
            // ToVM's order for the model types. Any object that passes both tests takes this
            // branch.
            if (pViewModel is ExportCommandVM)
                return (pViewModel as ExportCommandVM).ToDataTransferObject();
            if (pViewModel is AuthenticateUserCommandVM)
                return (pViewModel as AuthenticateUserCommandVM).ToDataTransferObject();
            if (pViewModel is LogoutCommandVM)
                return (pViewModel as LogoutCommandVM).ToDataTransferObject();
            if (pViewModel is UnblockUserCommandVM)
                return (pViewModel as UnblockUserCommandVM).ToDataTransferObject();
            if (pViewModel is GetMaxNumberClientsCommandVM)
                return (pViewModel as GetMaxNumberClientsCommandVM).ToDataTransferObject();
            if (pViewModel is GetCurrentNumberClientsCommandVM)
                return (pViewModel as GetCurrentNumberClientsCommandVM).ToDataTransferObject();
            if (pViewModel is GetCurrentNumberTransactionsCommandVM)
                return (pViewModel as GetCurrentNumberTransactionsCommandVM).ToDataTransferObject();
            if (pViewModel is ExportSerialnumbersCommandVM)
                return (pViewModel as ExportSerialnumbersCommandVM).ToDataTransferObject();
            if (pViewModel is GetSupportedUpdateVariantsCommandVM)
                return (pViewModel as GetSupportedUpdateVariantsCommandVM).ToDataTransferObject();
            if (pViewModel is GetMaxNumberTransactionsCommandVM)
                return (pViewModel as GetMaxNumberTransactionsCommandVM).ToDataTransferObject();
            if (pViewModel is DisableSecureElementCommandVM)
                return (pViewModel as DisableSecureElementCommandVM).ToDataTransferObject();
            if (pViewModel is ExportCertificatesCommandVM)
                return (pViewModel as ExportCertificatesCommandVM).ToDataTransferObject();

            #endregion // BaseCommands

            #region DevCommands
            
            // FactoryResetCommandVM is the only view model tested in this group.
            if (pViewModel is FactoryResetCommandVM)
                return (pViewModel as FactoryResetCommandVM).ToDataTransferObject();

            #endregion // DevCommands

            #region AdditionalCommands

            // Every branch in this group follows the same steps as above: a type test, a cast, and
            // then ToDataTransferObject on the cast value.
            if (pViewModel is RunSelfTestCommandVM)
                return (pViewModel as RunSelfTestCommandVM).ToDataTransferObject();
            if (pViewModel is ChangePUKCommandVM)
                return (pViewModel as ChangePUKCommandVM).ToDataTransferObject();
            if (pViewModel is EnableAPICommandVM)
                return (pViewModel as EnableAPICommandVM).ToDataTransferObject();
            if (pViewModel is RegisterClientCommandVM)
                return (pViewModel as RegisterClientCommandVM).ToDataTransferObject();
            if (pViewModel is ChangePINCommandVM)
                return (pViewModel as ChangePINCommandVM).ToDataTransferObject();
            if (pViewModel is RegisterTaxIDCommandVM)
                return (pViewModel as RegisterTaxIDCommandVM).ToDataTransferObject();
            if (pViewModel is GetTSEInfoCommandVM)
                return (pViewModel as GetTSEInfoCommandVM).ToDataTransferObject();
            if (pViewModel is DisableAPICommandVM)
                return (pViewModel as DisableAPICommandVM).ToDataTransferObject();
            if (pViewModel is DeRegisterClientCommandVM)
                return (pViewModel as DeRegisterClientCommandVM).ToDataTransferObject();
            if (pViewModel is ListRegisteredClientsCommandVM)
                return (pViewModel as ListRegisteredClientsCommandVM).ToDataTransferObject();
            if (pViewModel is FirmwareUpdateCommandVM)
                return (pViewModel as FirmwareUpdateCommandVM).ToDataTransferObject();
            if (pViewModel is GetOpenTransactionsCommandVM)
                return (pViewModel as GetOpenTransactionsCommandVM).ToDataTransferObject();
            if (pViewModel is CloseOpenTransactionsCommandVM)
                return (pViewModel as CloseOpenTransactionsCommandVM).ToDataTransferObject();
            if (pViewModel is ConnectCommandVM)
                return (pViewModel as ConnectCommandVM).ToDataTransferObject();
            if (pViewModel is PowerCycleCommandVM)
                return (pViewModel as PowerCycleCommandVM).ToDataTransferObject();
            // ToVM creates AllowExportIfCSPFailsCommandVM for an ExportIfCSPFailsCommand, so this
            // branch is the reverse of that mapping.
            if (pViewModel is AllowExportIfCSPFailsCommandVM)
                return (pViewModel as AllowExportIfCSPFailsCommandVM).ToDataTransferObject();

            #endregion // AdditionalCommands

            // Reached by any non-null view model whose type matched none of the tests above. The
            // exception carries no message, so the caller sees only the exception type.
            throw new NotSupportedException();
        }
    }
}
