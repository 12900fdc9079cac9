/*
 * Tests the TSE view models over a BribelixTSE on a TSEDriveStandIn that each test instance starts
 * in its own temp folder; Dispose stops the drive and deletes the folder. Most tests first connect
 * through the Connect helper, then run commands through the view models and compare the results
 * with the device or the model. Background work is made testable by DispatcherContext, which sends
 * posted callbacks to the test thread's dispatcher, and by PumpUntil, which runs that dispatcher
 * until a condition holds. Tests install the context around the call that starts the work and
 * restore the previous one in finally. The remaining tests convert parameter, payment and process
 * data view models to their models and back.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Threading;
using BribeLix;
using CytaNex.Commands.AdditionalCommands.DeRegisterClient;
using CytaNex.Commands.AdditionalCommands.FirmwareUpdate;
using CytaNex.Commands.AdditionalCommands.GetOpenTransactions;
using CytaNex.Commands.BaseCommands.Export;
using CytaNex.Commands.BaseCommands.Export.Filter;
using CytaNex.Commands.BaseCommands.Export.Filter.Client;
using CytaNex.Commands.BaseCommands.SetTime;
using CytaNex.Commands.BaseCommands.Transaction.Finish;
using CytaNex.Commands.BaseCommands.Transaction.Start;
using CytaNex.LogMessages.Meta;
using CytaNex.Commands.BaseCommands.Transaction.Update;
using CytaNex.Commands.ComposedCommands.CloseOpenTransactions;
using CytaNex.Commands.ComposedCommands.Connect;
using CytaNex.Commands.General;
using CytaNex.Commands.General.Para;
using CytaNex.Helper.ByteList;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.General;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;
using CytaNex.UserAuth;
using TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.Payment;
using TSE_GUICommon.Commands;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.Para;
using TSE_GUICommon.Commands.AdditionalCommands.Connect.QuickConnect;
using TSE_GUICommon.Commands.AdditionalCommands.GetTSEInfo;
using TSE_GUICommon.Commands.BaseCommands.Export.Filter.DateFilter;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Finish;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.General;
using TSE_GUICommon.Commands.BaseCommands.StartUpdateFinish.Update;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime;
using TSE_GUICommon.Commands.BaseCommands.UpdateTime.Req;
using TSE_GUICommon.Commands.General;
using TSE_GUICommon.Commands.General.Request;
using TSE_GUICommon.Export;
using TSE_GUICommon.General.ByteList;
using TSE_GUICommon.IF.LogMessageLink;
using TSE_GUICommon.SpecificTSE;
using TSE_GUICommon.SpecificTSE.Swissbit;
using TSEDrive;
using Xunit;

namespace TSEGUI.Tests
{
    /// <summary>
    /// The TSE view models over BribelixTSE on the stand-in TSE drive, a new device per test.
    /// </summary>
    public class TSEViewModelTests : IDisposable
    {
        private readonly string mFolder = Path.Combine(Path.GetTempPath(), "tsegui-" + Guid.NewGuid().ToString("N"));
        private readonly TSEDriveStandIn mDrive = new TSEDriveStandIn();
        /// <summary>
        /// The view model over the device in the folder; each test works through this one instance.
        /// </summary>
        private readonly ATSEVM mTse;

        public TSEViewModelTests()
        {
            mDrive.Start(mFolder);
            // Built only after the drive has started.
            mTse = TSEVMFactory.ToVM(new BribelixTSE(mFolder + Path.DirectorySeparatorChar));
        }

        public void Dispose()
        {
            mDrive.Stop();
            Directory.Delete(mFolder, true);
            File.Delete(mFolder + @"\TSE_TAR.tar");
        }

        /// <summary>
        /// Connects the device through the list's Connect command, as a user fills it in.
        /// </summary>
        private ACommandVM Connect()
        {
            // Taken from the command list by name, so it is the same Connect command that the list
            // shows.
            ACommandVM connect = mTse.GetAllCommands().GetByName(CommandNames.Connect);
            ConnectCommandParameterVM para = (ConnectCommandParameterVM)connect.Parameter;
            para.ClientID = "KASSE1";
            para.AdminPIN = "24680";
            para.PUK = "135791";
            // Lets the first connect set up the fresh device.
            para.AllowNewTSE = true;
            // Returns the command view model, whose ErrorExists the caller can check.
            return mTse.RunCommand(connect);
        }

        /// <summary>
        /// Posts to this thread's dispatcher, as WPF's context does (mono's WindowsBase lacks it).
        /// </summary>
        internal sealed class DispatcherContext : SynchronizationContext
        {
            /// <summary>
            /// Captured at construction, so a context made on the test thread posts to that
            /// thread's dispatcher.
            /// </summary>
            private readonly Dispatcher mDispatcher = Dispatcher.CurrentDispatcher;

            /// <summary>
            /// Only Post is overridden; Send keeps the base behaviour of running the callback at
            /// once on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback pCallback, object pState)
            {
                // Queued at Normal priority; it runs only while the dispatcher is pumped, as
                // PumpUntil does.
                mDispatcher.BeginInvoke(DispatcherPriority.Normal, (Action)(() => pCallback(pState)));
            }
        }

        /// <summary>
        /// Runs the dispatcher, as the GUI thread does, until pDone returns true (at most 60 s).
        /// </summary>
        internal static void PumpUntil(Func<bool> pDone)
        {
            // A nested dispatcher loop that ends once Continue is set to false.
            DispatcherFrame frame = new DispatcherFrame();
            DateTime end = DateTime.Now.AddSeconds(60);
            // Checks every 20 ms between dispatcher work; at 60 s it gives up without throwing, so
            // callers assert the condition afterwards.
            DispatcherTimer timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(20) };
            timer.Tick += (s, e) => { if (pDone() || DateTime.Now > end) { timer.Stop(); frame.Continue = false; } };
            timer.Start();
            // Blocks here, running queued callbacks and timer ticks, until the timer ends the
            // frame.
            Dispatcher.PushFrame(frame);
        }

        [Fact]
        public void ExportConnectsExportsAndListsTheTarEntries()
        {
            ExportVM export = mTse.Export;
            // Output goes into the drive folder, which Dispose deletes.
            export.Parameter.OutputDirectory = mFolder;
            bool loaded = false;
            export.DataLoaded += (s, e) => loaded = true;
            // A journal entry for client KASSE1, so the export has data to pick up.
            mDrive.RecordJournal("KASSE1", Encoding.ASCII.GetBytes("journal"));

            SynchronizationContext previous = SynchronizationContext.Current;
            // Installed before LoadAsSync, so the loader's callbacks reach this thread's
            // dispatcher.
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            try
            {
                // No Connect() call comes first, so the export has to connect on its own.
                export.LoadAsSync();
                PumpUntil(() => loaded);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.True(loaded);
            // The tar container read after the export holds at least one log message.
            Assert.NotEmpty(export.TarContainerFiles.Model.GetLogMessages());
        }

        [Fact]
        public void CommandListHoldsEveryCommandAndRunsThemOnTheDevice()
        {
            CommandListVM all = mTse.GetAllCommands();
            // There is one view model for each command in TSECommandFactory.GetAll.
            Assert.Equal(CytaNex.Commands.TSECommandFactory.GetAll().Count, all.Items.Count);

            Assert.False(Connect().ErrorExists);
            // Runs on the connected device; the result must be a TSEInfoResultVM.
            ACommandVM result = mTse.RunCommand(all.GetByName(CommandNames.GetTSEInfo));

            TSEInfoResultVM info = Assert.IsType<TSEInfoResultVM>(result.Result);
            // The serial read through the view model equals the drive's device serial, byte for
            // byte.
            Assert.Equal(mDrive.Device.Serial, info.SerialTSE.Model.ToArray());
        }

        [Fact]
        public void TransactionUpdateRunsFromTheCommandList()
        {
            Connect();
            // The transaction is started through the model, not through the command list.
            var start = mTse.Model.StartTransaction(new TransactionStartParameter
            {
                ClientID = "KASSE1", ProcessType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg)
            });
            CommandListVM all = mTse.GetAllCommands();
            all.SelectedItem = all.GetByName(CommandNames.TransactionUpdate);
            // The selected command's parameter view model is filled in place before firing.
            var para = (UpdateTransactionParameterVM)all.SelectedItem.Parameter;
            para.ClientID = "KASSE1";
            // The update targets the transaction just started.
            para.TransactionID = start.TransactionNumber;

            // FireSelectedCommand runs whichever command SelectedItem holds.
            all.FireSelectedCommand.Execute(null);
            Assert.False(all.SelectedItem.ErrorExists);
            Assert.IsType<UpdateTransactionResultVM>(all.SelectedItem.Result);
        }

        [Fact]
        public void OpenTransactionsAndUsersAreReadFromTheDevice()
        {
            Connect();
            var start = mTse.Model.StartTransaction(new TransactionStartParameter
            {
                ClientID = "KASSE1", ProcessType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg)
            });

            // Both lists are filled by their refresh commands.
            mTse.OpenTransactions.RefreshCommand.Execute(null);
            mTse.TSEUserList.RefreshCommand.Execute(null);

            // Exactly one open transaction, the one started above.
            Assert.Equal(new[] { start.TransactionNumber }, mTse.OpenTransactions.Items);
            Assert.Equal(mTse.Model.GetUsers().Select(u => u.UserID), mTse.TSEUserList.Items.Select(u => u.UserID));
            // The list must include an admin user.
            Assert.Contains(mTse.TSEUserList.Items, u => u.TSEUserType == TSEUserType.Admin);
        }

        [Fact]
        public void ParameterViewModelsSendTheValuesTheyWereBuiltFromOrGiven()
        {
            // ToVM followed by ToModel; each check below compares a field of the model that comes
            // back.
            Func<AParameter, AParameter> roundTrip = p => ParameterFactory.ToModel(ParameterFactory.ToVM(p));
            Assert.Equal("KASSE1", ((GetOpenTransactionsParameter)roundTrip(new GetOpenTransactionsParameter { ClientID = "KASSE1" })).ClientID);
            Assert.Equal("KASSE1", ((DeRegisterClientParameter)roundTrip(new DeRegisterClientParameter { ClientID = "KASSE1" })).ClientID);
            Assert.Equal("KASSE1", ((CloseOpenTransactionsParameter)roundTrip(new CloseOpenTransactionsParameter { ClientID = "KASSE1" })).ClientID);
            // A saved export filter must keep both its client ID and its enabled flag through the
            // view model.
            var saved = new ExportParameter { Filter = new ExportFilterList { new ClientIDFilter { ClientID = "KASSE1", IsEnabled = true } } };
            var clientFilter = (ClientIDFilter)((ExportParameter)roundTrip(saved)).Filter.GetFilterByType(typeof(ClientIDFilter));
            Assert.Equal("KASSE1", clientFilter.ClientID);
            Assert.True(clientFilter.IsEnabled);
            var typeSaved = new ExportParameter { Filter = new ExportFilterList { new CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter { CertifiedDataType = CertifiedDataType.LogTra, IsEnabled = true } } };
            Assert.Equal(CertifiedDataType.LogTra, ((CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter)((ExportParameter)roundTrip(typeSaved)).Filter.GetFilterByType(typeof(CytaNex.Commands.BaseCommands.Export.Filter.LogMessageType.TypeFilter))).CertifiedDataType);

            ACommandParameterVM firmware = ParameterFactory.ToVM(new FirmwareUpdateParameter());
            // Set by reflection because SelectedFile is not a member of ACommandParameterVM; the
            // folder path comes back as the FileInfo's full name.
            firmware.GetType().GetProperty("SelectedFile").SetValue(firmware, mFolder);
            Assert.Equal(mFolder, ((FirmwareUpdateParameter)ParameterFactory.ToModel(firmware)).FileInfo.FullName);
        }

        [Fact]
        public void PaymentListMergesEditedAmountsAndConvertsThemOnce()
        {
            // Built from a model that holds 10 for Bar, then edited to 12 in the view model.
            var list = new PaymentListVM(new PaymentAmounts { new PaymentAmount { Amount = 10m, PaymentType = DSFinVKPaymentType.Bar } });
            list.Items[0].Amount = 12m;
            var total = new PaymentListVM();
            // Aggregating into an empty total must take the edited 12, not the model's 10.
            total.AddOrAggregate(list);
            Assert.Equal(12m, total.GetByPaymentType(DSFinVKPaymentType.Bar).Amount);

            // The first conversion's result is dropped; a second conversion must still sum to 12,
            // so converting twice doesn't apply the edit twice.
            list.ToDataTransferObject();
            Assert.Equal(12m, list.ToDataTransferObject().Sum(p => p.Amount));
        }

        [Fact]
        public void PlainProcessDataConvertsBackToItsModel()
        {
            var plain = new PlainProcessData { PlainContent = new ByteList(new byte[] { 1, 2, 3 }) };

            var model = TSE_GUICommon.CertifiedData.Transaction.ProcessData.ProcessDataVMFactory.ToModel(
                TSE_GUICommon.CertifiedData.Transaction.ProcessData.ProcessDataVMFactory.BuildVM(plain));

            // The same instance: for plain process data, the view model hands back the model it
            // was built from.
            Assert.Same(plain, model);
        }

        [Fact]
        public void CancelAllOfAnInvoiceLeavesItsAmountsAsTheyWere()
        {
            var invoice = new TSE_GUICommon.CertifiedData.Transaction.ProcessData.AEAO146a.Invoice.InvoiceProcessDataVM(
                new CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.InvoiceProcessData());
            // One Bar payment and one tax entry, each with Amount 10.
            invoice.PaymentList.Add(10m, DSFinVKPaymentType.Bar);
            invoice.TaxAmounts.Add(19m, 10m);
            // CancelAll returns a separate invoice with every amount negated, while the invoice
            // itself keeps its amounts of 10.
            var cancel = invoice.CancelAll();
            Assert.Equal(new[] { 10m, 10m }, new[] { invoice.PaymentList.Items.Single().Amount, invoice.TaxAmounts.Items.Single().Amount });
            Assert.Equal(new[] { -10m, -10m }, new[] { cancel.PaymentList.Items.Single().Amount, cancel.TaxAmounts.Items.Single().Amount });
        }

        [Fact]
        public void QuickConnectShowsAChangedTSEAsAProblem()
        {
            // Quick connect is given a known serial of 1, 2, 3, which the device's serial doesn't
            // match.
            var quick = new QuickConnectTSEVM(mTse.Model, new ConnectCommandParameter
            {
                ClientID = "KASSE1", AdminPin = "24680", SerialOfKnownTSE = new ByteList(new byte[] { 1, 2, 3 })
            });
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            try
            {
                quick.Connect();
                // Waits until the worker is no longer busy, or at most 60 seconds.
                PumpUntil(() => !quick.ConnectionWorker.IsBusy);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            // The mismatch is reported in Message rather than thrown.
            Assert.Contains("the TSE has changed", quick.Message);
        }

        [Fact]
        public void ExportWhoseWorkerFailsCompletesWithoutThrowing()
        {
            ExportVM export = mTse.Export;
            // A null output directory makes the export worker fail.
            export.Parameter.OutputDirectory = null;
            bool completed = false;
            // Completion is watched on the worker itself, because a failed load may never raise
            // DataLoaded.
            export.DataLoaderWorker.RunWorkerCompleted += (s, e) => completed = true;

            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new DispatcherContext());
            try
            {
                export.LoadAsSync();
                PumpUntil(() => completed);
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }

            Assert.True(completed);
            // After the failure, the view is enabled again.
            Assert.True(export.IsEnabled);
        }

        [Fact]
        public void CommandViewModelsBuiltFromACommandExportItsParameter()
        {
            // Built from a command that carries its parameter.
            var update = new UpdateTransactionCommandVM(new UpdateTransactionCommand { Parameter = new UpdateTransactionParameter
                { TransactionID = 7, ProcessType = new ProcessDataDataType(AoProcessDataType.Kassenbeleg) } });
            var updatePara = (UpdateTransactionParameter)update.ToDataTransferObject().Parameter;
            Assert.Equal(7, updatePara.TransactionID);
            Assert.Equal(AoProcessDataType.Kassenbeleg, updatePara.ProcessType.AsEnum);
            // The parameter view model converted on its own gives the same process type.
            Assert.Equal(AoProcessDataType.Kassenbeleg, ((ATransactionCommandParameterVM)update.Parameter).ToDataTransferObject().ProcessType.AsEnum);

            // The model has UseTimeSync true; the view model's change to false must win in the
            // exported parameter, while the time stays as given.
            var time = new UpdateTimeCommandVM(new UpdateTimeCommand { Parameter = new UpdateTimeParameter(new DateTime(2024, 5, 6, 7, 8, 0)) { UseTimeSync = true } });
            ((SetTimeParameterVM)time.Parameter).UseTimeSync = false;
            var timePara = (UpdateTimeParameter)time.ToDataTransferObject().Parameter;
            Assert.Equal(new DateTime(2024, 5, 6, 7, 8, 0), timePara.NewTime);
            Assert.False(timePara.UseTimeSync);
        }

        [Fact]
        public void ClearedTransactionParametersKeepTheirType()
        {
            var update = new UpdateTransactionParameterVM(new UpdateTransactionParameter { TransactionID = 7 });
            // Clear leaves the transaction ID, 7, in place.
            update.Clear();
            Assert.Equal(7, ((UpdateTransactionParameter)ParameterFactory.ToModel(update)).TransactionID);

            // Declared as the base type, so the conversion goes through
            // ATransactionCommandParameterVM and must still yield a FinishTransactionParameter.
            ATransactionCommandParameterVM finish = new FinishParameterVM(new FinishTransactionParameter());
            finish.Clear();
            Assert.IsType<FinishTransactionParameter>(finish.ToDataTransferObject());
        }

        [Fact]
        public void DateFilterAcceptsTodayAsRange()
        {
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            // Runs under the de-DE culture; the previous culture is restored in finally.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var filter = new DateFilterVM(null);
                filter.SetTimeRangeCommand.Execute("today");
                // An empty Message means the range was accepted.
                Assert.Equal("", filter.Message);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }

        [Fact]
        public void ScanOfAnInvalidDriveNameOnlyShowsAMessage()
        {
            // "1:" is not a valid drive name; the scan must end with an empty list rather than an
            // exception.
            TSEListVM list = new TSEListVM { DriveLetterToScan = "1:" };
            list.ScanDefinedDriveLetterCommand.Execute(null);
            Assert.Empty(list.Items);
        }

        [Fact]
        public void LogMessageLinkKeepsItsSerialAndCopiesItAsUTF8()
        {
            // "Kassé" is 6 bytes in UTF-8 because é takes two, so the serial view has 6 items.
            LogMessageLinkVM link = new LogMessageLinkVM(new LogMessageLink(new ByteList(Encoding.UTF8.GetBytes("Kassé")), 7));
            Assert.Equal(6, link.TSESerial.Items.Count);

            ByteListVM serial = link.TSESerial;
            Assert.Equal(6, serial.Items.Count);
            // With the UTF8 view style, copying decodes the bytes back to the original text.
            serial.ViewStyle.SelectedItem = ByteListViewStyle.UTF8;
            serial.CopyCommand.Execute(null);
            Assert.Equal("Kassé", System.Windows.Clipboard.GetText());
        }
    }
}
