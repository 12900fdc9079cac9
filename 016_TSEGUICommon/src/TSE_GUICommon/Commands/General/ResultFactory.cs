/*
 * Turns a CytaNex command result model into the GUI result view model that matches its runtime
 * type, in one direction only, since nothing here converts a view model back into a result.
 * ACommandVM's Result getter calls BuildFromModel once the command model holds a non-null result
 * and caches the returned view model in mResult, so later reads reuse it. Results are grouped by
 * command area, and a result type with no branch makes the call throw NotSupportedException.
 */
using System;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.EnableAPI;
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.AdditionalCommands.ListRegisteredClients;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.GetCertForLogMessage;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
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
using CytaNex.Commands.General.Result;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePIN;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePUK;
using TSE_GUICommon.Commands.AdditionalCommands.DisableAPI;
using TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.EnableAPI;
using TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.AdditionalCommands.ListRegisteredClients;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID;
using TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest;
using TSE_GUICommon.Commands.BaseCommands.Export;
using TSE_GUICommon.Commands.BaseCommands.Initialize;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser;
using TSE_GUICommon.Commands.BaseCommands.ExportCertificates;
using TSE_GUICommon.Commands.BaseCommands.Service.GetCurrentNumberTransactions;
using TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberTransactions;
using TSE_GUICommon.Commands.BaseCommands.Service.GetMaxNumberClients;
using TSE_GUICommon.Commands.BaseCommands.Service.CurrentNumberClients;
using TSE_GUICommon.Commands.BaseCommands.Service.UpdateVariants;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Resp;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Finish;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Start;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Update;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Result;
using TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions.Result;
using TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails.Res;
using TSE_GUICommon.Commands.BaseCommands.Service.Serialnumber;
using TSE_GUICommon.Commands.DevCommands.FactoryReset;
using TSE_GUICommon.Commands.General.Response;

namespace TSE_GUICommon.Commands.General
{
    /// <summary>
    /// Stateless dispatcher. BuildFromModel tests the argument with is in the listed order and
    /// returns on the first match, so a listed result type that derives from another must appear
    /// above its base. UnspecificResult is tested last among the known types, so every more
    /// specific listed type is tried before it. Three result types are written with their full
    /// namespace in both the test and the cast, because their namespaces are not among the using
    /// directives.
    /// </summary>
    public static class ResultFactory
    {
       /// <summary>
       /// Builds a view model results out of the model result
       /// </summary>
       /// <param name="pModel">The result model</param>
       /// <returns>The result vm</returns>
        public static AResultVM BuildFromModel(AResult pModel)
        {
            // A null result yields null, but ACommandVM's Result getter never passes one: when
            // Model or Model.Result is null, it assigns an invisible InitializationResultVM built
            // from null instead. For example, a command whose Model.Result is a RunSelfTestResult
            // matches in the Administration group and gets a RunSelfTestResultVM built from that
            // result. If the type is not listed, the exception leaves mResult null in ACommandVM,
            // so every later read of Result calls BuildFromModel again and throws again.
            if (pModel == null) { return null; }

            //General
            else if (pModel is InitializeResult) { return new InitializationResultVM(pModel as InitializeResult); }

            //SetTime
            else if (pModel is SetTimeResult) { return new SetTimeResultVM(pModel as SetTimeResult); }

            //StartUpdateFinish
            else if (pModel is StartTransactionResult) { return new StartTransactionResultVM(pModel as StartTransactionResult); }
            else if (pModel is UpdateTransactionResult) { return new UpdateTransactionResultVM(pModel as UpdateTransactionResult); }
            else if (pModel is FinishTransactionResult) { return new FinishTransactionResultVM(pModel as FinishTransactionResult); }

            //LoginLogout
            else if (pModel is AuthenticateUserResult) { return new AuthenticateUserResultVM(pModel as AuthenticateUserResult); }
            else if (pModel is UnblockUserResult) { return new UnblockUserResultVM(pModel as UnblockUserResult); }


            //Service 
            else if (pModel is MaxNumberClientsResult) { return new MaxNumberClientsResultVM(pModel as MaxNumberClientsResult); }
            else if (pModel is CurrentNumberClientsResult) { return new GetCurrentNumberClientsResultVM(pModel as CurrentNumberClientsResult); }
            else if (pModel is CurrentNumberTransactionResult) { return new GetCurrentNumberTransactionsResultVM(pModel as CurrentNumberTransactionResult); }
            else if (pModel is ExportSerialnumbersResult) { return new ExportSerialNumbersResultVM(pModel as ExportSerialnumbersResult);}
            else if (pModel is SupportedTransactionUpdateVariantsResult) { return new GetSupportedUpdateVariantsResultVM(pModel as SupportedTransactionUpdateVariantsResult); }
            else if (pModel is MaxNumberTransactionResult) { return new GetMaxNumberTransactionsResultVM(pModel as MaxNumberTransactionResult); }
            else if (pModel is ExportCertificatesResult) { return new ExportCertificatesCommandResultVM(pModel as ExportCertificatesResult); }


            //Administration 
            else if (pModel is FactoryResetResult) { return new FactoryResetResultVM(pModel as FactoryResetResult);}
            else if (pModel is RunSelfTestResult) {return new RunSelfTestResultVM(pModel as RunSelfTestResult);}
            else if (pModel is ChangePUKCommandResult) {return new ChangePUKResultVM(pModel as ChangePUKCommandResult);}
            else if (pModel is EnableAPIResult) {return new EnableAPIResultVM(pModel as EnableAPIResult);}
            else if (pModel is RegisterClientResult) {return new RegisterClientCommandResultVM(pModel as RegisterClientResult);}
            else if (pModel is CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN.ChangePINResult) {return new ChangePinResultVM(pModel as CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN.ChangePINResult);}
            else if (pModel is RegisterTaxIDResult) {return new RegisterTaxIDResultVM(pModel as RegisterTaxIDResult);}
            else if (pModel is CytaNex.Commands.AdditionalCommands.GetTSEInfo.TSEInfoResult) { return new TSEInfoResultVM(pModel as CytaNex.Commands.AdditionalCommands.GetTSEInfo.TSEInfoResult); }
            else if (pModel is CytaNex.Commands.AdditionalCommands.DisableAPI.DisableAPIResult) { return new DisableAPIResultVM(pModel as CytaNex.Commands.AdditionalCommands.DisableAPI.DisableAPIResult); }
            else if (pModel is DeregisterClientResult) { return new DeRegisterClientResultVM(pModel as DeregisterClientResult); }
            else if (pModel is ListRegisteredClientsResult) { return new ListRegisteredClientsResultVM(pModel as ListRegisteredClientsResult);}

            //Recovery
            else if (pModel is GetOpenTransactionsResult) { return new GetOpenTransactionsResultVM(pModel as GetOpenTransactionsResult); }

            //Information
            else if (pModel is ExportResult) { return new ExportResultVM(pModel as ExportResult); }
            else if (pModel is CloseOpenTransactionsResult) { return new CloseOpenTransactionsResultVM(pModel as CloseOpenTransactionsResult); }
            else if (pModel is ConnectCommandResult) { return new ConnectCommandResultVM(pModel as ConnectCommandResult); }
            else if (pModel is ExportAllowedWhenCSPFailsResult) { return new AllowExportIfCSPFailsResultVM(pModel as ExportAllowedWhenCSPFailsResult); }

            else if (pModel is UnspecificResult) { return new UnspecificResultVM(pModel as UnspecificResult); }
            else { throw new NotSupportedException(); }
        }
    }

}
