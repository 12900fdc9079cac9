/*
 * Converts command parameters between the CytaNex data transfer objects and their GUI view models,
 * in both directions. ToVM wraps an AParameter in the view model class that matches its runtime
 * type, and ToModel turns a view model back into an AParameter through that view model's
 * ToDataTransferObject. ACommandVM drives both: its Parameter getter calls ToVM on the first read
 * of Model.Parameter, and its ToDataTransferObject calls ToModel and writes the result back into
 * Model.Parameter before returning the command. The two methods accept the same twenty parameter
 * kinds, so any view model ToVM produces can be converted back by ToModel, and a new parameter
 * kind needs a branch in both.
 */
using System;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.LoginLogOut.Logout;
using CytaNex.Commands.BaseCommands.LoginLogOut.UnblockUser;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.AdditionalCommands.SelfTest;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePUK;
using CytaNex.Commands.AdditionalCommands.PinPUKChange.ChangePIN;
using CytaNex.Commands.AdditionalCommands.RegisterClient;
using CytaNex.Commands.AdditionalCommands.RegisterTaxID;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.AdditionalCommands.ExportCSPFails.Res;
using CytaNex.Commands.General.Para;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePIN;
using TSE_GUICommon.Commands.AdditionalCommands.ChangePUK;
using TSE_GUICommon.Commands.AdditionalCommands.CloseOpenTransactions.Para;
using TSE_GUICommon.Commands.AdditionalCommands.DeRegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.ExportIfCSPFails.Para;
using TSE_GUICommon.Commands.AdditionalCommands.FirmwareUpdate;
using TSE_GUICommon.Commands.AdditionalCommands.GetOpenTransactions;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterClient;
using TSE_GUICommon.Commands.AdditionalCommands.RegisterTaxID;
using TSE_GUICommon.Commands.AdditionalCommands.RunSelfTest;
using TSE_GUICommon.Commands.BaseCommands.Export;
using TSE_GUICommon.Commands.BaseCommands.Initialize;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.Authenticate;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.Logout;
using TSE_GUICommon.Commands.BaseCommands.LoginLogout.UnblockUser;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Finish;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Start;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Update;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.Commands.General.Request;

namespace TSE_GUICommon.Commands.General
{
    /// <summary>
    /// Stateless dispatcher. Both methods choose a branch by testing the argument's runtime type
    /// with is in a fixed order and return on the first match. Because the first match wins, a type
    /// that derives from another listed type must be tested before its base, or the base's branch
    /// would take it. Neither method keeps anything between calls, so each ToVM call builds a fresh
    /// view model. Any type with no branch makes either method throw NotSupportedException, which
    /// reaches callers such as ACommandVM's Parameter getter and ToDataTransferObject.
    /// </summary>
    public static class ParameterFactory
    {
       /// <summary>
       /// Creates a parameter view model out of a parameter model.
       /// </summary>
       /// <param name="pModel">the command parameter</param>
       /// <returns>the command parameter view model</returns>
        public static ACommandParameterVM ToVM(AParameter pModel)
        {
            // A null parameter maps to a null view model rather than throwing. In ACommandVM this
            // leaves mParameter null, so the Parameter getter calls ToVM again on every read until
            // a value is assigned, and ToModel later maps the null back, so a command without a
            // parameter keeps it null on the round trip. Otherwise, for example, a LogoutParameter
            // fails the AuthenticateUserParameter test, matches the second test, and comes back as
            // a LogoutParameterVM built from that same object. A type that matches no test falls
            // through to NotSupportedException.
            if (pModel == null){ return null; }


            //LoginLogout
            else if (pModel is AuthenticateUserParameter) { return new AuthenticateUserParameterVM(pModel as AuthenticateUserParameter); }
            else if (pModel is LogoutParameter) { return new LogoutParameterVM(pModel as LogoutParameter); }
            else if (pModel is UnblockUserParameter) { return new UnblockUserParameterVM(pModel as UnblockUserParameter); }

            //StartUpdateFinish
            else if (pModel is TransactionStartParameter) { return new StartTransactionCommandParameterVM(pModel as TransactionStartParameter); }
            else if (pModel is FinishTransactionParameter) { return new FinishParameterVM(pModel as FinishTransactionParameter); }
            else if (pModel is UpdateTransactionParameter) { return new UpdateTransactionParameterVM(pModel as UpdateTransactionParameter);}

            //SetTime
            else if (pModel is UpdateTimeParameter) { return new SetTimeParameterVM(pModel as UpdateTimeParameter); }

            //Information
            else if (pModel is ExportParameter) { return new ExportParameterVM(pModel as ExportParameter); }
            else if (pModel is ExportEnabledCSPFailsParameter) { return new ExportEnabledCSPFailsParameterVM(pModel as ExportEnabledCSPFailsParameter);}

            //General
            else if (pModel is InitializeParameter) { return new InitializeParameterVM(pModel as InitializeParameter); }

            //Administration
            else if (pModel is ChangePUKCommandParameter) {return new ChangePUKParameterVM(pModel as ChangePUKCommandParameter);}
            else if (pModel is ChangePINCommandParameter) {return new ChangePINCommandParameterVM(pModel as ChangePINCommandParameter);}
            else if (pModel is RunSelfTestCommandParameter) {return new RunSelfTestCommandParameterVM(pModel as RunSelfTestCommandParameter);}
            else if (pModel is RegisterClientParameter) { return new RegisterClientCommandParameterVM(pModel as RegisterClientParameter);}
            else if (pModel is RegisterTaxIDParameter) {return new RegisterTaxIDParameterVM(pModel as RegisterTaxIDParameter);}
            else if (pModel is DeRegisterClientParameter) { return new DeregisterClientParameterVM(pModel as DeRegisterClientParameter); }
            else if (pModel is FirmwareUpdateParameter) { return new FirmwareUpdateParameterVM(pModel as FirmwareUpdateParameter); }

            //Recovery
            else if (pModel is GetOpenTransactionsParameter) { return new GetOpenTransactionParameterVM(pModel as GetOpenTransactionsParameter); }
            else if (pModel is ConnectCommandParameter) { return new ConnectCommandParameterVM(pModel as ConnectCommandParameter); }
            else if (pModel is CloseOpenTransactionsParameter) { return new CloseOpenTransactionParameterVM(pModel as CloseOpenTransactionsParameter); }

            else { throw new NotSupportedException(); }
        }

       /// <summary>
       /// Creates a parameter model out of a parameter view model.
       /// </summary>
       /// <param name="pViewModel">The parameter view model</param>
       /// <returns>the parameter model</returns>
        public static AParameter ToModel(ACommandParameterVM pViewModel)
        {
            // A null view model yields a null model, mirroring ToVM. Each branch casts to the
            // concrete view model type before calling ToDataTransferObject. The base
            // ACommandParameterVM version just returns the stored Model, and if a subclass
            // declares its own method of that name, the cast makes that version run instead. The
            // branch order differs from ToVM but covers the same types. For example, a
            // FinishParameterVM fails the StartTransaction and UpdateTransaction tests and returns
            // the result of its own ToDataTransferObject. Any other type throws
            // NotSupportedException, which leaves ACommandVM.ToDataTransferObject before
            // Model.Parameter is overwritten.
            if (pViewModel == null){ return null; }

            //General
            else if (pViewModel is InitializeParameterVM) { return (pViewModel as InitializeParameterVM).ToDataTransferObject(); }

            //LoginLogout
            else if (pViewModel is AuthenticateUserParameterVM) { return (pViewModel as AuthenticateUserParameterVM).ToDataTransferObject(); }
            else if (pViewModel is LogoutParameterVM) { return (pViewModel as LogoutParameterVM).ToDataTransferObject(); }
            else if (pViewModel is UnblockUserParameterVM) { return (pViewModel as UnblockUserParameterVM).ToDataTransferObject(); }

            //StartUpdateFinish
            else if (pViewModel is StartTransactionCommandParameterVM) { return (pViewModel as StartTransactionCommandParameterVM).ToDataTransferObject(); }
            else if (pViewModel is UpdateTransactionParameterVM) { return (pViewModel as UpdateTransactionParameterVM).ToDataTransferObject(); }
            else if (pViewModel is FinishParameterVM) { return (pViewModel as FinishParameterVM).ToDataTransferObject(); }

            //SetTime
            else if (pViewModel is SetTimeParameterVM) { return (pViewModel as SetTimeParameterVM).ToDataTransferObject(); }

            //Administration
            else if (pViewModel is RunSelfTestCommandParameterVM) { return (pViewModel as RunSelfTestCommandParameterVM).ToDataTransferObject(); }
            else if (pViewModel is ChangePUKParameterVM) { return (pViewModel as ChangePUKParameterVM).ToDataTransferObject(); }
            else if (pViewModel is RegisterClientCommandParameterVM) { return (pViewModel as RegisterClientCommandParameterVM).ToDataTransferObject(); }
            else if (pViewModel is ChangePINCommandParameterVM) { return (pViewModel as ChangePINCommandParameterVM).ToDataTransferObject(); }
            else if (pViewModel is RegisterTaxIDParameterVM) { return (pViewModel as RegisterTaxIDParameterVM).ToDataTransferObject(); }
            else if (pViewModel is DeregisterClientParameterVM) { return (pViewModel as DeregisterClientParameterVM).ToDataTransferObject(); }
            else if (pViewModel is FirmwareUpdateParameterVM) { return (pViewModel as FirmwareUpdateParameterVM).ToDataTransferObject(); }

            //Complex
            else if (pViewModel is GetOpenTransactionParameterVM) { return (pViewModel as GetOpenTransactionParameterVM).ToDataTransferObject(); }
            else if (pViewModel is ConnectCommandParameterVM) { return (pViewModel as ConnectCommandParameterVM).ToDataTransferObject(); }
            else if (pViewModel is CloseOpenTransactionParameterVM) { return (pViewModel as CloseOpenTransactionParameterVM).ToDataTransferObject(); }

            //Information
            else if (pViewModel is ExportParameterVM) { return (pViewModel as ExportParameterVM).ToDataTransferObject(); }
            else if (pViewModel is ExportEnabledCSPFailsParameterVM) { return (pViewModel as ExportEnabledCSPFailsParameterVM).ToDataTransferObject();}

            else { throw new NotSupportedException(); }
        }

    }
}
