/*
 * Drives the demo cash register host end to end on a TSEDriveStandIn started in a fresh temp
 * folder; xUnit builds a new instance for each test and calls Dispose after it, so every test gets
 * its own folder and drive. A host is wired to a BribelixTSE over that folder, powered up, and
 * initialized through its init command with a PUK and permission to set up a new TSE.
 * Registrations, voids, drawer corrections and service functions then run through the host's
 * commands and are checked on the receipts and the journal. Tests that start background work
 * install a DispatcherContext, pump the dispatcher with PumpUntil from TSEViewModelTests, and
 * restore the previous context afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using BribeLix;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.TSE;
using CytaNex.TSE.CashregisterTSE;
using MD_TSE_GUI.VM;
using MD_TSE_GUI.VM.Host;
using MD_TSE_GUI.VM.Host.Clock;
using MD_TSE_GUI.VM.Host.CRFunctions.Helper;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration;
using MD_TSE_GUI.VM.Host.CRFunctions.Registration.Tables;
using MD_TSE_GUI.VM.Host.HostStatus;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Normal;
using MD_TSE_GUI.VM.Host.PersistentJournal.ReceiptTypes.Service.OpenTransactions;
using MD_TSE_GUI.VM.Host.TSECommunication;
using MD_TSE_GUI.VM.TSE.TestHelper;
using TSE_GUICommon.SpecificTSE;
using TSEDrive;
using Xunit;

namespace TSEGUI.Tests
{
    /// <summary>
    /// The demo cash register host (DemoAppVM) on the stand-in TSE drive.
    /// </summary>
    public class DemoHostTests : IDisposable
    {
        /// <summary>
        /// One folder per test instance; the drive runs in it and Dispose deletes it.
        /// </summary>
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "tsehost-" + Guid.NewGuid().ToString("N"));
        private readonly TSEDriveStandIn mDrive = new TSEDriveStandIn();

        public DemoHostTests()
        {
            // Started before any host or TSE object points at the folder.
            mDrive.Start(mFolder);
        }

        public void Dispose()
        {
            // The drive is stopped before its folder is deleted.
            mDrive.Stop();
            Directory.Delete(mFolder, true);
        }

        /// <summary>
        /// A host whose TSE selection holds the stand-in drive: this machine reports no drive
        /// labelled SWISSBIT, so the drive is handed in as the scan would.
        /// </summary>
        private HostVM CreateHost()
        {
            HostVM host = new DemoAppVM().Host;
            // The folder is passed with a trailing separator, as every BribelixTSE in these tests
            // is built.
            BribelixTSE tse = new BribelixTSE(mFolder + Path.DirectorySeparatorChar);
            CashregisterTSEWrapperVM wrapper = host.Journal.CashregisterTSEWrapper;
            wrapper.CommunicationConfig.TSESelection = new TSEListVM(new TSEList { tse });
            // The list holds only this TSE, so SelectFirstItem picks it.
            wrapper.CommunicationConfig.TSESelection.SelectFirstItem();
            // The wrapper gets a CashregisterTSEWrapper over the same tse object that the
            // selection holds.
            wrapper.SetValues(new CashregisterTSEWrapper(tse));
            return host;
        }

        /// <summary>
        /// A host powered up and initialized with a new TSE.
        /// </summary>
        private HostVM CreateInitializedHost()
        {
            HostVM host = CreateHost();
            // Powered up before the init command; the full test below checks for the factory
            // default state at this point.
            host.PowerUp();
            // Fills the connect parameter that the init command uses, with a PUK and AllowNewTSE,
            // so that the fresh device in the folder can be set up.
            host.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter.PUK = "123456";
            host.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter.AllowNewTSE = true;
            host.CashregisterInitFunction.InitCommand.Execute(null);
            return host;
        }

        [Fact]
        public void PowerUpInitializeAndARegistrationSignedByTheTse()
        {
            HostVM host = CreateHost();
            host.PowerUp();
            // After power-up but before init, the host reports the factory default state.
            Assert.Equal(HostMainStatus.FactoryDefault, host.GetState());

            var connection = host.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Parameter;
            connection.PUK = "123456";
            connection.AllowNewTSE = true;
            host.CashregisterInitFunction.InitCommand.Execute(null);
            Assert.True(host.IsIdle());
            // The init connected the TSE successfully.
            Assert.True(host.ServiceMode.TSEUtilityMenu.TSEConnectFunctionVM.Result.Model.HasPositiveConnectionState());

            var registration = host.RegistrationMode.DirectTransaction;
            // Starts a transaction, adds one position and finishes with the payment "Bar"; the
            // finished receipt must carry a TSE signature and be in the journal.
            registration.StartNewTransactionCommand.Execute(null);
            registration.AddSimplePositionCommand.Execute(null);
            registration.FinishReceipt.Execute("Bar");

            DirectRegistrationReceiptVM receipt = registration.Receipt;
            Assert.True(host.IsIdle());
            Assert.NotEmpty(receipt.Foot.VerifyableData.Model.Signature);
            Assert.Contains(receipt, host.Journal.ReceiptList.Items);

            // A crash leaves transactions open on the device; the service function closes them.
            host.Crash();
            // The host has to be powered up again before the service function can run.
            host.PowerUp();
            host.ServiceMode.TSEUtilityMenu.CloseOpenTransactionsFunction.CloseOpenTransactionsCommand.Execute(null);
            var closed = Assert.IsType<OpenTransactionsClosedReceiptVM>(host.Journal.ReceiptList.Items.Last());
            // The service receipt is the journal's last entry and lists three closed transactions.
            Assert.Equal(3, closed.TransactionsClosed.Count);

            // Time sync takes the host clock's time, which LastTimeSync then holds.
            host.ServiceMode.TSEUtilityMenu.SyncTimeCommand.Execute(null);
            Assert.Equal(host.HostState.HostClock.DateTime, host.ServiceMode.TSEUtilityMenu.LastTimeSync);
        }

        [Fact]
        public void TheClockTellsItsViewOnEachTick()
        {
            ClockVM clock = new ClockVM();
            int changes = 0;
            // Counts only changes of DateTime, ignoring any other property the clock reports.
            clock.PropertyChanged += (s, e) => changes += e.PropertyName == nameof(ClockVM.DateTime) ? 1 : 0;
            clock.Set(new DateTime(2026, 12, 1, 10, 0, 0));
            // The ticks arrive only while the dispatcher runs; more than two DateTime changes
            // means the clock advanced on its own after Set.
            TSEViewModelTests.PumpUntil(() => changes > 2);
            Assert.True(changes > 2);
        }

        [Fact]
        public void PositionsMoveBetweenTables()
        {
            // Built with null; the source table comes preselected, and the target is set to the
            // second table.
            TableAccountingVM tables = new TableAccountingVM(null);
            TableVM source = tables.SourceTableSelection.SelectedItem;
            tables.TargetTableSelection.SelectItemByIndex(1);
            TableVM target = tables.TargetTableSelection.SelectedItem;
            source.AddPosition(PositionCreator.CreateRandomPosition());
            source.AddPosition(PositionCreator.CreateRandomPosition());

            // With two positions on the source and a target chosen, the send command is enabled.
            Assert.True(tables.SendAPositionToOtherTableCommand.CanExecute(null));
            tables.SendAPositionToOtherTableCommand.Execute(null);
            Assert.Single(target.Positions.Items);
            // The second position is the one sent; it stays on the source, marked canceled.
            Assert.Equal(new[] { false, true }, source.Positions.Items.Take(2).Select(p => p.Canceled));
            // The move keeps the value: what the source still counts plus the target's total
            // equals the tax totals of the two positions as added.
            Assert.Equal(source.Positions.GetTotalSum() + target.Positions.GetTotalSum(),
                source.Positions.Items.Take(2).Sum(p => p.Taxes.GetTotalSum()));

            // Merging moves everything to the target and empties the source.
            tables.MergeTablesCommand.Execute(null);
            Assert.Empty(source.Positions.Items);
            Assert.Equal(4, target.Positions.Items.Count);
        }

        [Fact]
        public void AVoidReceiptTakesItsDiscountReversedAndItsCancelBringsItToZeroAndTheHostToIdle()
        {
            HostVM host = CreateInitializedHost();
            // Void mode is chosen before the transaction starts.
            host.RegistrationMode.RegistrationModeMode.SelectedItem = RegistrationModeMode.Void;

            var registration = host.RegistrationMode.DirectTransaction;
            registration.StartNewTransactionCommand.Execute(null);
            registration.AddSimplePositionCommand.Execute(null);
            registration.AddChargeDiscountCommand.Execute("Discount");
            DirectRegistrationReceiptVM receipt = registration.Receipt;
            // In void mode the plain position goes in negative, while the discount comes in
            // reversed, as +0.5.
            Assert.True(receipt.PositionList.Items[0].Taxes.GetTotalSum() < 0);
            Assert.Equal(0.5m, receipt.GetLastPosition().Taxes.GetTotalSum());

            // Cancelling must bring the receipt total to 0, return the host to idle and enable the
            // mode selector again.
            registration.CancelReceiptCommand.Execute(null);
            Assert.Equal(0m, receipt.PositionList.GetTotalSum());
            Assert.True(host.IsIdle());
            Assert.True(host.RegistrationMode.RegistrationModeMode.IsEnabled);
        }

        /// <summary>
        /// A device whose connect fails, as when the drive is pulled during the connect.
        /// </summary>
        private sealed class FailingConnectTSE : BribelixTSE
        {
            public FailingConnectTSE(string pFolder) : base(pFolder) { }

            /// <summary>
            /// Every connect throws an IOException, which the test connect must absorb.
            /// </summary>
            public override ConnectCommandResult Connect(ConnectCommandParameter pPara) => throw new IOException("drive removed");
        }

        [Fact]
        public void ADrawerCorrectionInTrainingModeIsATrainingReceipt()
        {
            HostVM host = CreateInitializedHost();
            // Training mode is set before the correction, so its receipt is marked as training.
            host.RegistrationMode.RegistrationModeMode.SelectedItem = RegistrationModeMode.Training;

            var correction = host.RegistrationMode.DirectDrawerStateChanges.DrawerCorrection;
            correction.CountedAmount = 90m;
            correction.DoCorrection();
            Assert.True(correction.Receipt.Head.IsTraining);
        }

        [Fact]
        public void AFailedTestConnectEndsQuietlyAndFreesTheView()
        {
            // The helper wraps a FailingConnectTSE on the same folder, so every connect it makes
            // throws.
            TestHelperVM helper = new TestHelperVM(TSEVMFactory.ToVM(new FailingConnectTSE(mFolder + Path.DirectorySeparatorChar)));
            SynchronizationContext previous = SynchronizationContext.Current;
            // Installed before Execute, so the work the command starts posts its completion to
            // this thread's dispatcher, which PumpUntil runs; the previous context is restored in
            // finally.
            SynchronizationContext.SetSynchronizationContext(new TSEViewModelTests.DispatcherContext());
            try
            {
                helper.TestConnection.ConnectCommand.Execute("standard");
                // Waits until the worker is no longer busy, or at most 60 seconds.
                TSEViewModelTests.PumpUntil(() => !helper.TestConnection.ConnectionWorker.IsBusy);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            // After the failure, the helper is enabled again and holds no result.
            Assert.True(helper.IsEnabled);
            Assert.Null(helper.TestConnection.ConnectionResult);
        }
    }
}
