/*
 * Runs BribelixTSE end to end against a TSE drive that mDrive serves from a temporary folder.
 * xUnit builds a new class instance for every test, so the constructor starts a fresh device in
 * its own folder, and Dispose stops the device and removes the folder. Most tests first call
 * Connect, which registers Client and accepts the new device. They then drive transactions,
 * exports, API switching or login through mTse, and check both the returned results and the raw
 * answers in the communication log. The last tests check answer parsing, volume detection and the
 * storage file reader without a connection.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using BribeLix;
using BribeLix.FileInterpreter;
using BribeLix.Helper;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.LoginLogOut.Authenticate;
using CytaNex.Commands.BaseCommands.Transaction;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Helper.ByteList;
using CytaNex.Helper.TarContainer;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.OrderReceipt;
using CytaNex.TSE;
using TSEDrive;
using Xunit;

namespace BribeLix.Tests
{
    /// <summary>
    /// BribelixTSE against the stand-in TSE drive, each test on a new device in its own folder.
    /// </summary>
    public class BribelixTSETests : IDisposable
    {
        private const string Client = "KASSE1";
        /// <summary>
        /// The "N" format writes the Guid as 32 hex digits without hyphens, so each instance gets a
        /// folder name no other instance shares, and tests running side by side never work in one
        /// folder.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "tsedrive-" + Guid.NewGuid().ToString("N"));
        private readonly TSEDriveStandIn mDrive = new TSEDriveStandIn();
        private readonly BribelixTSE mTse;

        public BribelixTSETests()
        {
            mDrive.Start(mFolder);
            mTse = new BribelixTSE(mFolder + Path.DirectorySeparatorChar);
        }

        public void Dispose()
        {
            mDrive.Stop();
            Directory.Delete(mFolder, true);
        }

        private ConnectCommandResult Connect()
        {
            // AllowNewTSE lets Connect take the unknown fresh device. The PINs set here are the
            // ones asserted later: 24680 must appear among CurrentCredentials, and the
            // authentication test tries a different PIN against it.
            return mTse.Connect(new ConnectCommandParameter
            {
                ClientID = Client, AdminPin = "24680", PUK = "135791", HostTime = DateTime.Now,
                AllowNewTSE = true, AllowDeregisterClients = true
            });
        }

        [Fact]
        public void ConnectSetsUpANewTseAndInfoShowsIt()
        {
            var result = Connect();

            Assert.Null(result.Exception);
            Assert.Equal(mDrive.Device.Serial, result.SerialTSE.ToArray());
            Assert.Contains(result.CurrentCredentials, u => u.Pin == "24680");
            var info = mTse.GetBribelixInfo(true);
            Assert.True(info.CheckTSEReady());
            Assert.True(mTse.IsKnownVersion());
            Assert.Equal(new[] { Client }, mTse.ListActiveClients().ClientIDs);
            Assert.Equal(mDrive.Device.Serial, mTse.GetTSEInfo().SerialTSE.ToArray());
        }

        [Fact]
        public void TransactionsAreSignedAndExportedAsReadableTar()
        {
            Connect();
            var type = new ProcessDataDataType(AoProcessDataType.Bestellung);
            var order = new ProcessDataOrderReceipt { Positions = new PositionList { new Position { Quantity = 2, Caption = "Tea", PricePerUnit = 1.5m } } };
            var start = mTse.StartTransaction(new TransactionStartParameter { ClientID = Client, ProcessType = type });
            var update = mTse.UpdateTransaction(new UpdateTransactionParameter { ClientID = Client, ProcessType = type, TransactionID = start.TransactionNumber, ProcessData = order });
            var finish = mTse.FinishTransaction(new FinishTransactionParameter { ClientID = Client, ProcessType = type, TransactionID = start.TransactionNumber, ProcessData = order });
            // The journal entry is written after the transaction is finished, so it is the last
            // log message in both exports.
            mDrive.RecordJournal("ECR220-7", Encoding.ASCII.GetBytes("EJALL_journal"));

            Assert.Null(update.Exception);
            Assert.Null(finish.Exception);
            Assert.Equal(start.TransactionNumber, finish.TransactionNumber);
            Assert.Equal(64, finish.SignatureValue.Count);
            // A fresh device has signed nothing yet, so the three steps are expected to carry the
            // signature counters 1, 2 and 3 in call order.
            Assert.Equal(new[] { 1L, 2L, 3L }, new ATransactionResult[] { start, update, finish }.Select(r => r.SignatureCounter));
            Assert.Empty(mTse.GetOpenTransactions(new CytaNex.Commands.AdditionalCommands.GetOpenTransactions.GetOpenTransactionsParameter()).TransactionIDs);

            // Both export routes run over the same device. The file name takes the flag's text, so
            // the loop writes exportFalse.tar and then exportTrue.tar into mFolder.
            foreach (var useApi in new[] { false, true })
            {
                var tar = Path.Combine(mFolder, "export" + useApi + ".tar");
                var export = mTse.Export(new ExportParameter(tar) { UseAPI = useApi });
                var content = TarContainerInterpreter.Interpret(export.TarFile);
                var messages = content.GetLogMessages();
                var certificate = content.GetCertificates().Single();
                Assert.Equal(5, messages.Count);
                Assert.True(messages[0].Verify(certificate));
                // Last with the client filter skips the journal entry that follows and finds the
                // finish message; this only holds while that journal message carries a client ID
                // other than Client.
                var last = messages.Select(m => m.GetTransactionData()).Last(t => t.ClientID == Client);
                Assert.Equal(finish.TransactionNumber, last.TransactionID);
                // The order's single position is written as quantity, quoted caption and price: 2,
                // 'Tea', and 1.5m with two decimals as 1.50.
                Assert.Equal("2;'Tea';1.50", Encoding.UTF8.GetString(last.ProcessData.PlainContent.ToArray()));
                Assert.Equal("EJALL_journal", Encoding.ASCII.GetString(messages.Last().GetTransactionData().ProcessData.PlainContent.ToArray()));
            }
        }

        [Fact]
        public void ApiStateIsReadAfterTheCommandAndLogoutAllUserLogsOut()
        {
            Connect();
            Assert.True(mTse.GetBribelixInfo(true).TSESecurity.InterfaceActive);
            Assert.False(mTse.DisableAPI().APIActive);
            Assert.True(mTse.EnableAPI().APIActive);
            // Once every user is logged out, disabling the API is expected to fail with a
            // GeneralTSEException instead of returning a state.
            mTse.LogoutAllUser();
            Assert.IsType<GeneralTSEException>(mTse.DisableAPI().Exception);
        }

        [Fact]
        public void RefusedTransactionStartReportsItsOwnStatus()
        {
            Connect();
            var start = mTse.StartTransaction(new TransactionStartParameter { ClientID = "KASSE2", ProcessType = new ProcessDataDataType(AoProcessDataType.Bestellung) });

            Assert.Equal(StatusWordEnum.ClientNotRegistered.ToString(), start.Exception.Message);
        }

        [Fact]
        public void ConnectRefusesAnotherTseUnlessAllowed()
        {
            // Without AllowNewTSE, and with a known serial of 32 bytes of 7 that differs from the
            // device's serial, Connect must refuse the device and leave the connection not
            // connected and the TSE not ready.
            var result = mTse.Connect(new ConnectCommandParameter
            {
                ClientID = Client, AdminPin = "24680", PUK = "135791", HostTime = DateTime.Now,
                SerialOfKnownTSE = new ByteList(Enumerable.Repeat((byte)7, 32))
            });

            Assert.IsType<TSEChangedException>(result.Exception);
            Assert.Equal(ConnectionState.NotConnected, result.ConnectionState);
            Assert.False(mTse.GetBribelixInfo(true).CheckTSEReady());
        }

        [Fact]
        public void WrongPinIsRefusedWithAuthenticationFailed()
        {
            Connect();
            // "00000" differs from the admin PIN 24680 set by Connect; after this one failure, two
            // retries are expected to remain.
            var result = mTse.AuthenticateUser(new AuthenticateUserParameter { UserID = "1", Pin = "00000" });

            Assert.IsType<TSEAuthenticationException>(result.Exception);
            Assert.Equal(AuthenticationResultEnum.Failed, result.AuthResult);
            Assert.Equal(2, result.RemainingRetries);
            var answer = new SwissbitResponse(mTse.GetCommunicationFileLog().GetLast().Content);
            Assert.Equal(StatusWordEnum.AuthenticationFailed, answer.StatusWord);
        }

        [Fact]
        public void AnswerWithoutStatusWordIsNotReadAsNoError()
        {
            // These seven bytes yield a result code but carry no status word, which must read as
            // NotSet and not as a status meaning no error.
            var answer = new SwissbitResponse(new ByteList(new byte[] { 0, 0, 0, 1, 0xFF, 0, 0 }));

            Assert.Equal(ResultCodeEnum.Completed, answer.ResultCode);
            Assert.Equal(StatusWordEnum.NotSet, answer.StatusWord);
        }

        [Fact]
        public void ConfiguredVolumeFolderIsATseOnlyWithItsCommunicationFile()
        {
            var volume = Path.GetFullPath("tsedrive-volume");
            Directory.CreateDirectory(volume);
            // File.Delete does not throw when the file is absent, so the folder starts without the
            // communication file whether or not an earlier run left one there.
            File.Delete(Path.Combine(volume, "TSE_COMM.DAT"));
            Assert.False(SwissbitTSEDetector.IsSwissbitTSE(volume));
            File.WriteAllBytes(Path.Combine(volume, "TSE_COMM.DAT"), new byte[512]);
            Assert.True(SwissbitTSEDetector.IsSwissbitTSE(volume + Path.DirectorySeparatorChar));
            Assert.False(SwissbitTSEDetector.IsSwissbitTSE(mFolder));
            Directory.Delete(volume, true);
        }

        [Fact]
        public void FileListReadsEachStorageFileFromTheOffset()
        {
            var files = Directory.CreateDirectory(Path.Combine(mFolder, "files")).FullName;
            File.WriteAllBytes(Path.Combine(files, "TSE_TAR.001"), new byte[] { 1, 2, 3, 4 });
            File.WriteAllBytes(Path.Combine(files, "TSE_TAR.002"), new byte[] { 5, 6, 7, 8 });

            // Each TSEStorage file is read from offset 1 for 2 bytes and the parts are joined in
            // file order: TSE_TAR.001 gives 2, 3 and TSE_TAR.002 gives 6, 7, so the result is 2,
            // 3, 6, 7.
            var read = new BribeLix.Files.SBFileList(files + Path.DirectorySeparatorChar).ReadFileContent(BribeLix.Files.SBFileType.TSEStorage, 1, 2);

            Assert.Equal(new byte[] { 2, 3, 6, 7 }, read.ToArray());
        }
    }
}
