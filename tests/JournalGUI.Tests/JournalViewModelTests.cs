using System;
using System.IO;
using System.Linq;
using System.Threading;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.DSFinVK.CurrentVersion;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.Storage;
using GUI_Common_Journal.Helper.DataLoader;
using GUI_Common_Journal.JournalModels;
using GUI_Common_Journal.JournalModels.Cashregister.IDEADescriptionStandard.DSFinVK;
using GUI_Common_Journal.JournalModels.Cashregister.P1P2Based.EJAll;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Special;
using GUI_Common_Journal.JournalModels.General.Model;
using Xunit;

namespace JournalGUI.Tests
{
    public class JournalViewModelTests
    {
        private static void WaitFor(Func<bool> pDone)
        {
            for (int i = 0; i < 300 && !pDone(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(pDone());
        }

        [Fact]
        public void StandardJournal_IsShownThroughItsReceipts_AReceiptOfNoKnownTypeAsUnknown()
        {
            var journal = new StandardJournal();
            journal.Add(new AReceipt { Header = new ReceiptHeader { ReceiptNumber = 7, DateTime = new DateTime(2024, 1, 2) } });
            journal.Add(new AReceipt { Header = new ReceiptHeader { ReceiptNumber = 8, DateTime = new DateTime(2024, 1, 3) } });

            var vm = Assert.IsType<StandardJournalVM>(JournalVMFactory.Build(journal));

            Assert.Equal(2, vm.Receipts.Items.Count);
            Assert.All(vm.Receipts.Items, r => Assert.IsType<UnknownReceiptVM>(r));
            Assert.Same(vm.Receipts.Items[0], vm.Receipts.SelectedItem);
        }

        [Fact]
        public void DSFinVK_ShowsItsTables_AndTheValidatorRunsItsTestsAndExportsTheMessages()
        {
            var model = new DSFinVK();
            var vm = Assert.IsType<DSFinVKVM>(JournalVMFactory.Build(model));
            Assert.Equal(model.Tables.Count, vm.Tables.Items.Count);

            var validator = vm.Validator;
            Assert.NotEmpty(validator.Tests.Items);
            var test = validator.Tests.Items.First();
            test.Run();
            WaitFor(() => !test.IsRunning());

            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "JGUI_" + Guid.NewGuid().ToString("N")));
            validator.Exporter.Export(dir);
            Assert.Equal(test.Model.Messages.Values.Count(l => l.Count > 0), dir.GetFiles("*.csv").Length);
        }

        [Fact]
        public void DataLoader_ScansTheStorages_AndListsTheJournalsOfTheFolder()
        {
            var folder = Directory.CreateDirectory(System.Configuration.ConfigurationManager.AppSettings[StorageFactory.RemovableVolumeFolderKey]);
            File.WriteAllBytes(Path.Combine(folder.FullName, "EJALL_123.dat"), new byte[] { 0x01, 0x02, 0x00 });

            var loader = new DataLoaderVM(Common_Journal.Storage.General.StorageType.RemoveableVolume);
            loader.ScanForData();
            WaitFor(() => loader.Results.Items.Any(r => r.Data is EJAllVM));
        }
    }
}
