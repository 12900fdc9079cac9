/*
 * Maps between TSE command objects and the parameter and result objects that belong to them, using
 * runtime type tests rather than any lookup table. GetAll builds a new list with one new instance
 * of every known command, and GetBaseCommands and GetAdditionalCommands filter that list by
 * abstract base class. BuildByParameter and BuildByResult choose a default-constructed command
 * from the type of a parameter or result, while CopyCommand duplicates an existing command through
 * that command's own copy constructor. No state is shared between calls, and each of the three
 * dispatchers covers its own fixed set of types and throws NotImplementedException for any other.
 */
using System;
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
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Commands.General.Result;

namespace CytaNex.Commands
{
    /// <summary>
    /// Returns the commands used for the communication with the TSE.
    /// </summary>
    public static class TSECommandFactory
    {
        /// <summary>
        /// All commands
        /// </summary>
        /// <returns></returns>
        public static CommandList GetAll()
        {
            // Every call builds new instances, so a caller can change or run the commands it gets
            // without affecting lists handed to other callers. The filtering methods below rely on
            // this, and any command added here also shows up in GetBaseCommands or
            // GetAdditionalCommands if it derives from the matching base class.
            return new CommandList()
            {
                new TransactionStartCommand(),
                new UpdateTransactionCommand(),
                new FinishTransactionCommand(),

                new UpdateTimeCommand(),
                new InitializeCommand(),
                new RestoreFromBackupCommand(),
                new ExportCertificatesCommand(),
                new ExportCommand(),
                new AuthenticateUserCommand(),
                new LogoutCommand(),
                new UnblockUserCommand(),
                new DisableSecureElementCommand(),

                new GetCurrentNumberClientsCommand(),
                new ExportSerialnumbersCommand(),
                new GetMaxNumberClientsCommand(),
                new GetCurrentNumberTransactionsCommand(),
                new GetSupportedUpdateVariantsCommand(),
                new GetMaxNumberTransactionsCommand(),
                new FactoryResetCommand(),
                new GetOpenTransactionsCommand(),

                new ChangePUKCommand(),
                new ChangePINCommand(),
                new RunSelfTestCommand(),
                new RegisterClientCommand(),
                new DeRegisterClientCommand(),
                new RegisterTaxIDCommand(),
                new EnableAPICommand(),
                new DisableAPICommand(),
                new GetTSEInfoCommand(),
                new ListRegisteredClientsCommand(),
                new FirmwareUpdateCommand(),

                new CloseOpenTransactionsCommand(),
                new ConnectCommand(),
                new PowerCycleCommand(),

                new DeregisterOtherClientsCommand(),

                new ExportIfCSPFailsCommand(),
            };
        }

        /// <summary>
        /// Constructs the command based on the parameter.
        /// </summary>
        /// <param name="pPara">Parameter</param>
        /// <returns></returns>
        public static ACommand BuildByParameter(AParameter pPara)
        {
            // A null parameter gives a null command instead of an exception, which is unlike an
            // unknown parameter type, so callers must check for null as well as catch
            // NotImplementedException.
            if (pPara == null)
            {
                return null;
            }

            // Every branch below either assigns a new command or throws, so by the final return
            // this variable is never null.
            ACommand result = null;

            // The checks run top to bottom and the first type that matches wins; if one parameter
            // class ever derived from another listed here, the derived class would have to be
            // tested before its base or it would build the base class's command.
            if (pPara is RunSelfTestCommandParameter)
            {
                // The parameter only selects the command type; it is not passed to the new command
                // here, so the returned command carries none of the parameter's values.
                result = new RunSelfTestCommand();
            }
            else if (pPara is RegisterTaxIDParameter)
            {
                result = new RegisterTaxIDCommand();
            }
            else if (pPara is RegisterClientParameter)
            {
                result = new RegisterClientCommand();
            }
            else if (pPara is ChangePINCommandParameter)
            {
                result = new ChangePINCommand();
            }
            else if (pPara is ChangePUKCommandParameter)
            {
                result = new ChangePUKCommand();
            }
            else if (pPara is DeRegisterClientParameter)
            {
                result = new DeRegisterClientCommand();
            }
            else if (pPara is FirmwareUpdateParameter)
            {
                result = new FirmwareUpdateCommand();
            }
            else if (pPara is GetOpenTransactionsParameter)
            {
                result = new GetOpenTransactionsCommand();
            }
            else if (pPara is ExportParameter)
            {
                result = new ExportCommand();
            }
            else if (pPara is InitializeParameter)
            {
                result = new InitializeCommand();
            }
            else if (pPara is AuthenticateUserParameter)
            {
                result = new AuthenticateUserCommand();
            }
            else if (pPara is LogoutParameter)
            {
                result = new LogoutCommand();
            }
            else if (pPara is UnblockUserParameter)
            {
                result = new UnblockUserCommand();
            }
            else if (pPara is UpdateTimeParameter)
            {
                result = new UpdateTimeCommand();
            }
            else if (pPara is FinishTransactionParameter)
            {
                result = new FinishTransactionCommand();
            }
            else if (pPara is TransactionStartParameter)
            {
                result = new TransactionStartCommand();
            }
            else if (pPara is UpdateTransactionParameter)
            {
                result = new UpdateTransactionCommand();
            }
            else
            {
                // Any parameter subclass without a branch above ends here, so a command that
                // should be buildable from its parameter needs its own branch added to this chain.
                throw new NotImplementedException();
            }

            // Reached only when one of the branches above assigned a command, so the value is
            // always a new, non-null instance.
            return result;
        }

        /// <summary>
        /// Creates a copy of the result (of an executed command) as a command object. This way 
        /// the correct parameter type is known.
        /// </summary>
        /// <param name="result">Result for which the command should be built</param>
        /// <returns>Copy of the command that created the result</returns>
        public static ACommand CopyCommand(ACommand result)
        {
            // A null argument fails every type test and falls through to the
            // NotImplementedException at the end, not to a NullReferenceException. As in
            // BuildByParameter, the first matching type wins, so a command class derived from
            // another listed class must be tested before its base to be copied as its own type.
            if (result is UpdateTimeCommand)
            {
                // The cast with as cannot give null here because the preceding type test
                // succeeded; the copy constructor of the concrete class decides which fields the
                // new object takes over.
                return new UpdateTimeCommand(result as UpdateTimeCommand);
            }
            else if (result is TransactionStartCommand)
            {
                return new TransactionStartCommand(result as TransactionStartCommand);
            }
            else if (result is UpdateTransactionCommand)
            {
                return new UpdateTransactionCommand(result as UpdateTransactionCommand);
            }
            else if (result is FinishTransactionCommand)
            {
                return new FinishTransactionCommand(result as FinishTransactionCommand);
            }
            else if (result is InitializeCommand)
            {
                return new InitializeCommand(result as InitializeCommand);
            }
            else if (result is ExportCommand)
            {
                return new ExportCommand(result as ExportCommand);
            }
            else if (result is AuthenticateUserCommand)
            {
                return new AuthenticateUserCommand(result as AuthenticateUserCommand);
            }
            else if (result is LogoutCommand)
            {
                return new LogoutCommand(result as LogoutCommand);
            }
            else if (result is UnblockUserCommand)
            {
                return new UnblockUserCommand(result as UnblockUserCommand);
            }
            else if (result is DisableSecureElementCommand)
            {
                return new DisableSecureElementCommand(result as DisableSecureElementCommand);
            }
            else if (result is GetMaxNumberClientsCommand)
            {
                return new GetMaxNumberClientsCommand(result as GetMaxNumberClientsCommand);
            }
            else if (result is GetCurrentNumberClientsCommand)
            {
                return new GetCurrentNumberClientsCommand(result as GetCurrentNumberClientsCommand);
            }
            else if (result is GetCurrentNumberTransactionsCommand)
            {
                return new GetCurrentNumberTransactionsCommand(result as GetCurrentNumberTransactionsCommand);
            }
            else if (result is ExportSerialnumbersCommand)
            {
                return new ExportSerialnumbersCommand(result as ExportSerialnumbersCommand);
            }
            else if (result is GetSupportedUpdateVariantsCommand)
            {
                return new GetSupportedUpdateVariantsCommand(result as GetSupportedUpdateVariantsCommand);
            }
            else if (result is GetMaxNumberTransactionsCommand)
            {
                return new GetMaxNumberTransactionsCommand(result as GetMaxNumberTransactionsCommand);
            }
            else if (result is ExportCertificatesCommand)
            {
                return new ExportCertificatesCommand(result as ExportCertificatesCommand);
            }
            else if (result is FactoryResetCommand)
            {
                return new FactoryResetCommand(result as FactoryResetCommand);
            }
            else if (result is ChangePUKCommand)
            {
                return new ChangePUKCommand(result as ChangePUKCommand);
            }
            else if (result is ChangePINCommand)
            {
                return new ChangePINCommand(result as ChangePINCommand);
            }
            else if (result is RunSelfTestCommand)
            {
                return new RunSelfTestCommand(result as RunSelfTestCommand);
            }
            else if (result is EnableAPICommand)
            {
                return new EnableAPICommand(result as EnableAPICommand);
            }
            else if (result is RegisterClientCommand)
            {
                return new RegisterClientCommand(result as RegisterClientCommand);
            }
            else if (result is RegisterTaxIDCommand)
            {
                return new RegisterTaxIDCommand(result as RegisterTaxIDCommand);
            }
            else if (result is GetTSEInfoCommand)
            {
                return new GetTSEInfoCommand(result as GetTSEInfoCommand);
            }
            else if (result is DisableAPICommand)
            {
                return new DisableAPICommand(result as DisableAPICommand);
            }
            else if (result is DeRegisterClientCommand)
            {
                return new DeRegisterClientCommand(result as DeRegisterClientCommand);
            }
            else if (result is ListRegisteredClientsCommand)
            {
                return new ListRegisteredClientsCommand(result as ListRegisteredClientsCommand);
            }
            else if (result is FirmwareUpdateCommand)
            {
                return new FirmwareUpdateCommand(result as FirmwareUpdateCommand);
            }
            else if(result is GetOpenTransactionsCommand)
            {
                return new GetOpenTransactionsCommand(result as GetOpenTransactionsCommand);
            }
            else if (result is RestoreFromBackupCommand)
            {
                return new RestoreFromBackupCommand(result as RestoreFromBackupCommand);
            }

            // Commands that GetAll does produce but that have no branch above, such as
            // CloseOpenTransactionsCommand, ConnectCommand, PowerCycleCommand,
            // DeregisterOtherClientsCommand and ExportIfCSPFailsCommand, reach this line and throw
            // instead of being copied.
            throw new NotImplementedException();
        }

        /// <summary>
        /// returns all Commands of the type Base Command. Uses the Prototype pattern.
        /// </summary>
        /// <returns>all Base Commands</returns>
        public static CommandList GetBaseCommands()
        {
            // GetAll is called again on every call, so each call returns freshly built prototypes,
            // and changing them never alters the results of a later call.
            CommandList result = new CommandList();
            foreach (ACommand cmd in GetAll())
            {
                // The type test also accepts subclasses of ABaseCommand, so any command whose
                // hierarchy includes it is kept, in the same order as GetAll lists them.
                if (cmd is Commands.BaseCommands.ABaseCommand)
                {
                    result.Add(cmd);
                }
            }
            // The list may be empty if no command in GetAll derives from ABaseCommand; it is never
            // null.
            return result;
        }

        /// <summary>
        /// returns all Commands of the type Additional Command. Uses the Prototype pattern.
        /// </summary>
        /// <returns>all Additional Commands</returns>
        public static CommandList GetAdditionalCommands()
        {
            // Works like GetBaseCommands but keeps commands derived from AAdditionalCommand
            // instead; a command deriving from neither base class appears in neither filtered
            // list.
            CommandList result = new CommandList();
            foreach (ACommand cmd in GetAll())
            {
                // The test is made against the abstract class, so every subclass of
                // AAdditionalCommand passes, whatever namespace it sits in.
                if (cmd is Commands.AdditionalCommands.AAdditionalCommand)
                {
                    result.Add(cmd);
                }
            }
            return result;
        }

        /// <summary>
        /// creates the adaquate command for the result Abstract Factory
        /// </summary>
        /// <returns>the adaquate command for the result</returns>
        public static ACommand BuildByResult(AResult pResult)
        {
            // Unlike BuildByParameter there is no null check, so a null result fails every test
            // and ends in NotImplementedException. Each branch returns a default-constructed
            // command; the result object is used only to choose the type and is not passed to the
            // command.
            if (pResult is FactoryResetResult)
            {
                return new FactoryResetCommand();
            }
            else if (pResult is GetOpenTransactionsResult)
            {
                return new GetOpenTransactionsCommand();
            }
            else if (pResult is RunSelfTestResult)
            {
                return new RunSelfTestCommand();
            }
            else if (pResult is RegisterTaxIDResult)
            {
                return new RegisterTaxIDCommand();
            }
            else if (pResult is RegisterClientResult)
            {
                return new RegisterClientCommand();
            }
            else if (pResult is DeregisterClientResult)
            {
                return new DeRegisterClientCommand();
            }
            else if (pResult is ListRegisteredClientsResult)
            {
                return new ListRegisteredClientsCommand();
            }
            else if (pResult is ChangePUKCommandResult)
            {
                return new ChangePUKCommand();
            }
            else if (pResult is ChangePINResult)
            {
                return new ChangePINCommand();
            }
            else if (pResult is EnableAPIResult)
            {
                return new EnableAPICommand();
            }
            else if (pResult is DisableAPIResult)
            {
                return new DisableAPICommand();
            }
            else if (pResult is TSEInfoResult)
            {
                return new GetTSEInfoCommand();
            }
            else if (pResult is FirmwareUpdateResult)
            {
                return new FirmwareUpdateCommand();
            }
            else if (pResult is StartTransactionResult)
            {
                // Result and command names do not always mirror each other, as in
                // StartTransactionResult leading to TransactionStartCommand, so when adding a pair
                // it is safer to search by command class than by result name.
                return new TransactionStartCommand();
            }
            else if (pResult is FinishTransactionResult)
            {
                return new FinishTransactionCommand();
            }
            else if (pResult is AuthenticateUserResult)
            {
                return new AuthenticateUserCommand();
            }
            else if (pResult is SetTimeResult)
            {
                // A SetTimeResult is answered with UpdateTimeCommand, the same command that
                // BuildByParameter builds from UpdateTimeParameter, so both lookups meet on one
                // command type.
                return new UpdateTimeCommand();
            }
            else if (pResult is InitializeResult)
            {
                return new InitializeCommand();
            }
            else if (pResult is ExportResult)
            {
                return new ExportCommand();
            }
            else if (pResult is ExportSerialnumbersResult)
            {
                return new ExportSerialnumbersCommand();
            }
            else if (pResult is LogoutResult)
            {
                return new LogoutCommand();
            }
            else if (pResult is UnblockUserResult)
            {
                return new UnblockUserCommand();
            }
            else if (pResult is DisableSecureElementResult)
            {
                return new DisableSecureElementCommand();
            }
            else if (pResult is UpdateTransactionResult)
            {
                return new UpdateTransactionCommand();
            }
            else if (pResult is MaxNumberClientsResult)
            {
                return new GetMaxNumberClientsCommand();
            }
            else if (pResult is CurrentNumberClientsResult)
            {
                return new GetCurrentNumberClientsCommand();
            }
            else if (pResult is MaxNumberTransactionResult)
            {
                return new GetMaxNumberTransactionsCommand();
            }
            else if (pResult is CurrentNumberTransactionResult)
            {
                return new GetCurrentNumberTransactionsCommand();
            }
            else if (pResult is SupportedTransactionUpdateVariantsResult)
            {
                return new GetSupportedUpdateVariantsCommand();
            }
            else
            {
                // Commands such as RestoreFromBackupCommand and ExportCertificatesCommand have no
                // branch in this chain, so no result type leads to them here, and any result type
                // not listed above throws.
                throw new NotImplementedException();
            }
        }
    }
}
