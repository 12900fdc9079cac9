/*
 * Checks that the copy constructors of TSE command results, parameters and commands, and
 * TSECommandFactory.CopyCommand, carry over the values of their source. Assert.Same shows that
 * reference-typed members such as the public key, serial, exception and version are shared with
 * the source rather than duplicated. Changing such an object through a copy therefore also changes
 * it for the original.
 */
using System;
using System.Collections.Generic;
using CytaNex.Commands;
using CytaNex.Commands.AdditionalCommands.DisableAPI;
using CytaNex.Commands.AdditionalCommands.GetTSEInfo;
using CytaNex.Commands.BaseCommands.Initiliaze;
using CytaNex.Commands.BaseCommands.RestoreFromBackup;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.ComposedCommands.DeRegisterOtherClients;
using CytaNex.Helper.ByteList;
using CytaNex.State;
using Helper_Versioning.DataTypes;
using SignatureAlgorithm = CytaNex.LogMessages.Meta.SignatureAlgorithm;
using Xunit;

namespace CytaNex.Tests
{
    public class CommandCopyTests
    {
        [Fact]
        public void CopiedResults_KeepTheirDataAndException()
        {
            var error = new InvalidOperationException();
            var serial = new ByteList(new byte[] { 1, 2 });
            // PublicKey and SerialTSE point at the same ByteList, so both can be checked against
            // it with Assert.Same.
            var info = new TSEInfoResult { TSEState = new TSEState(), CustomInfos = new Dictionary<string, string> { { "a", "b" } }, PublicKey = serial, SignatureAlgorithm = SignatureAlgorithm.ecdsa_plain_SHA384, Exception = error, SerialTSE = serial };

            var copy = new TSEInfoResult(info);

            Assert.Equal("b", copy.CustomInfos["a"]);
            Assert.Same(serial, copy.PublicKey);
            Assert.Equal(SignatureAlgorithm.ecdsa_plain_SHA384, copy.SignatureAlgorithm);
            Assert.Same(error, copy.Exception);
            Assert.Same(serial, copy.SerialTSE);
            // FinishTransactionResult is copied the same way and keeps the very same exception
            // object.
            Assert.Same(error, new FinishTransactionResult(new FinishTransactionResult { Exception = error }).Exception);
        }

        [Fact]
        public void CopiedInitializeParameter_KeepsDescriptionManufacturerAndVersion()
        {
            var version = new SoftwareVersionNumber(1, 2, 3);

            // AsString is set but not asserted; only description, manufacturer and the version
            // instance are checked.
            var copy = new InitializeParameter(new InitializeParameter { AsString = "s", Description = "d", Manufacturer = "m", Version = version });

            Assert.Equal("d", copy.Description);
            Assert.Equal("m", copy.Manufacturer);
            Assert.Same(version, copy.Version);
        }

        [Fact]
        public void CopiedComposedCommands_KeepTheirParameter()
        {
            // The source commands hold only a parameter, which the copies must expose through
            // Parameter, cast back to its concrete type.
            var deregister = new DeregisterOtherClientsCommand(new DeregisterOtherClientsCommand { Parameter = new DeregisterOtherClientsParameter { ClientID = "K1" } });
            var close = new CloseOpenTransactionsCommand(new CloseOpenTransactionsCommand { Parameter = new CloseOpenTransactionsParameter { ClientID = "K2" } });

            Assert.Equal("K1", ((DeregisterOtherClientsParameter)deregister.Parameter).ClientID);
            Assert.Equal("K2", ((CloseOpenTransactionsParameter)close.Parameter).ClientID);
        }

        [Fact]
        public void CopiedCommands_KeepTheirResult()
        {
            var connect = new ConnectCommand(new ConnectCommand { Result = new ConnectCommandResult { ConnectionState = ConnectionState.Connected } });
            var deregister = new DeregisterOtherClientsCommand(new DeregisterOtherClientsCommand { Result = new DeRegisterOtherClientsResult { ClientsDeregistered = new List<string> { "K3" } } });
            var close = new CloseOpenTransactionsCommand(new CloseOpenTransactionsCommand { Result = new CloseOpenTransactionsResult { ClosedTransactionIDs = new List<long> { 7 } } });
            // CopyCommand returns the copy as a general command, so its Result is cast back to
            // DisableAPIResult before checking.
            var disable = TSECommandFactory.CopyCommand(new DisableAPICommand { Result = new DisableAPIResult { APIActive = true } });

            Assert.Equal(ConnectionState.Connected, ((ConnectCommandResult)connect.Result).ConnectionState);
            Assert.Equal(new List<string> { "K3" }, ((DeRegisterOtherClientsResult)deregister.Result).ClientsDeregistered);
            Assert.Equal(new List<long> { 7 }, ((CloseOpenTransactionsResult)close.Result).ClosedTransactionIDs);
            Assert.True(((DisableAPIResult)disable.Result).APIActive);
        }

        [Fact]
        public void CopyCommand_CopiesARestoreFromBackupCommand()
        {
            // IsType checks the exact type, so CopyCommand must return a RestoreFromBackupCommand
            // and not some other command type.
            Assert.IsType<RestoreFromBackupCommand>(TSECommandFactory.CopyCommand(new RestoreFromBackupCommand()));
        }
    }
}
