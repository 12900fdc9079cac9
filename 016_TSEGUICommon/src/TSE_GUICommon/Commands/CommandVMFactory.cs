using System;
using CytaNex.Commands;
using CytaNex.Commands.General;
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
    /// Maps command view models back to their model commands.
    /// </summary>
    public static class CommandVMFactory
    {
        /// <summary>
        /// Null gives null. A view model type that is not listed here throws NotSupportedException,
        /// so every new command view model needs its own branch.
        /// </summary>
        public static ACommand ToModel(ACommandVM pViewModel)
        {
            if (pViewModel == null)
                return null;
            
            #region BaseCommands

            // The checks run in order and the first match wins. If one view model type derives
            // from another, the derived type has to be checked before its base.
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
            
            if (pViewModel is FactoryResetCommandVM)
                return (pViewModel as FactoryResetCommandVM).ToDataTransferObject();

            #endregion // DevCommands

            #region AdditionalCommands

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
            if (pViewModel is AllowExportIfCSPFailsCommandVM)
                return (pViewModel as AllowExportIfCSPFailsCommandVM).ToDataTransferObject();

            #endregion // AdditionalCommands

            throw new NotSupportedException();
        }
    }
}
