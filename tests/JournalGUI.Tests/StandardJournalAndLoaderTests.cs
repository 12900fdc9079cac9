/*
 * Builds journals end to end from synthetic register bytes. Record and Receipts encode receipts
 * into a journal file in a new temporary folder, Ixnovik indexes and interprets that file, and
 * Journal converts the result into a standard journal wrapped in its view model. The tests then
 * change the receipt list's filters and call ApplyFilter after each change, before reading the
 * visible items. Other tests cover captions, the validator's background run, storage lists, and
 * the data loader, which reads a removable-medium folder named in the application settings.
 * NewFolder also sets the thread's culture to German, and that setting stays for anything later on
 * the same thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common_Journal.Converter.ResultParameter;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.Combined.StandardJournal.Current;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.General;
using Common_Journal.Storage;
using Common_Journal.Storage.General;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using GUI_Common_Journal.Helper.DataLoader;
using GUI_Common_Journal.Storage;
using GUI_Common_Journal.JournalModels;
using GUI_Common_Journal.Storage.LocalFileSystem.RemovableDrive;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal;
using GUI_Common_Journal.JournalModels.Cashregister.StandardJournal.Receipt.Registration.DirectAccounting;
using Xunit;

namespace JournalGUI.Tests
{
    /// <summary>
    /// The standard journal view over a journal converted from register bytes (under mono with the WPF stand-ins).
    /// </summary>
    public class StandardJournalAndLoaderTests
    {
        /// <summary>
        /// Encodes one record as its two classification bytes, then the fields joined by tabs in
        /// ASCII, then a closing zero byte. For example, (0x01, 0x06, "CASH", "4.00") becomes 01
        /// 06, then "CASH\t4.00", then 00.
        /// </summary>
        private static byte[] Record(byte pP1, byte pP2, params string[] pFields)
        {
            return new byte[] { pP1, pP2 }.Concat(Encoding.ASCII.GetBytes(string.Join("\t", pFields))).Concat(new byte[] { 0 }).ToArray();
        }

        /// <summary>IXNOVIK department sales paid cash, receipt n of (n - 41).12.2026.</summary>
        private static byte[][] Receipts(params int[] pNumbers)
        {
            // Each receipt number yields four records in a fixed order, and its day of the month
            // is n − 41: receipt 42 falls on day 01 and receipt 45 on day 04. Every receipt is
            // stamped 10:15, which the hour filter test relies on.
            return pNumbers.SelectMany(n => new[]
            {
                Record(0x01, 0x99, "3", "Anna", (n - 41).ToString("00") + ".12.2026", n.ToString(), "1", "10:15"),
                Record(0x01, 0x04, "2", "Kuchen", "1", "4.00", "4.00", "2"),
                Record(0x01, 0x07, "2", "3.74", "0.26", "7%", "4.00"),
                Record(0x01, 0x06, "CASH", "4.00")
            }).ToArray();
        }

        private static DirectoryInfo NewFolder()
        {
            // The culture is set on the current thread and never restored.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            // A new GUID-named folder per call keeps journal files from different tests apart.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "JGUI_" + Guid.NewGuid().ToString("N")));
        }

        private static IXNOVIK Ixnovik(params int[] pNumbers)
        {
            var file = new FileInfo(Path.Combine(NewFolder().FullName, "JOURNAL1.ej"));
            // All records of all receipts are concatenated into one journal file.
            File.WriteAllBytes(file.FullName, Receipts(pNumbers).SelectMany(r => r).ToArray());
            var model = new IXNOVIK();
            model.SetFiles(new List<FileInfo> { file });
            // The steps run in order: the files are set, the index is built synchronously, and the
            // records are interpreted. The returned model is then ready for conversion.
            model.CreateIndex_Sync();
            model.Interpret(new InterpretationParameter());
            return model;
        }

        private static StandardJournalVM Journal(params int[] pNumbers)
        {
            var model = Ixnovik(pNumbers);
            // Conversion targets the standard journal metadata; the cast throws if ConvertedData
            // holds any other type.
            var journal = (StandardJournal)model.Convert(new ConversionParameter
            {
                SourceModel = model,
                TargetModel = DatamodelFactory.GetMetadataByType(FiscalDataModel.StandardJournal),
                InterpretationParameter = new InterpretationParameter()
            }).ConvertedData;
            return new StandardJournalVM(journal);
        }

        private static IEnumerable<long> Visible(StandardJournalVM pJournal)
        {
            // Sorting the numbers makes the comparison independent of the order in which the list
            // shows its items.
            return pJournal.Receipts.GetVisibleItems().Select(r => r.Model.Header.ReceiptNumber).OrderBy(n => n);
        }

        [Fact]
        public void StandardJournal_ListsTheConvertedReceipts_AndTheReceiptNumberFilterNarrowsThem()
        {
            var vm = Journal(42, 43);
            // Items holds every converted receipt regardless of filters; the visible items are the
            // filtered subset.
            Assert.Equal(new long[] { 42, 43 }, vm.Receipts.Items.Select(r => r.Model.Header.ReceiptNumber).OrderBy(n => n));

            var filter = vm.Receipts.Filter.ReceiptNumberFilter;
            filter.FilterActive = true;
            // With only From set to 43, receipt 42 is hidden and 43 stays, so From acts as an
            // inclusive lower bound.
            filter.From = 43;
            vm.Receipts.Filter.ApplyFilter();
            Assert.Equal(43, Assert.Single(vm.Receipts.GetVisibleItems()).Model.Header.ReceiptNumber);
        }

        [Fact]
        public void DateFilter_HidesTheReceiptsOutsideItsDays_AndEachRunStartsFromAllReceipts()
        {
            var vm = Journal(42, 43, 44, 45);
            var filter = vm.Receipts.Filter.DateFilter;
            filter.FilterActive = true;
            // Days 2 to 3, both included, keep receipts 43 (day 2) and 44 (day 3) and hide 42 and
            // 45.
            filter.Start = new DateTime(2026, 12, 2);
            filter.End = new DateTime(2026, 12, 3);
            vm.Receipts.Filter.ApplyFilter();
            Assert.Equal(new long[] { 43, 44 }, Visible(vm));

            // Widening the range to days 1 to 4 brings 42 and 45 back. This shows that each
            // ApplyFilter run filters the full list again, not the result of the previous run.
            filter.Start = new DateTime(2026, 12, 1);
            filter.End = new DateTime(2026, 12, 4);
            vm.Receipts.Filter.ApplyFilter();
            Assert.Equal(new long[] { 42, 43, 44, 45 }, Visible(vm));
        }

        [Fact]
        public void ReceiptNumberFilter_FromBelowTheLowestNumber_KeepsAllReceipts()
        {
            var vm = Journal(42, 43);
            var filter = vm.Receipts.Filter.ReceiptNumberFilter;
            filter.FilterActive = true;
            // A lower bound of 1, below the lowest number 42, must hide nothing.
            filter.From = 1;
            vm.Receipts.Filter.ApplyFilter();
            Assert.Equal(new long[] { 42, 43 }, Visible(vm));
        }

        [Fact]
        public void ByHourFilter_ShowsOnlyTheReceiptsOfTheSelectedHours()
        {
            var vm = Journal(42, 43);
            var filter = vm.Receipts.Filter.ByHourFilter;
            filter.FilterActive = true;
            // The test expects span index 10 to match the 10:15 stamp on every receipt, and index
            // 11 to match none.
            filter.Spans[10].IsSelected = true;
            vm.Receipts.Filter.ApplyFilter();
            Assert.Equal(new long[] { 42, 43 }, Visible(vm));

            filter.Spans[10].IsSelected = false;
            filter.Spans[11].IsSelected = true;
            vm.Receipts.Filter.ApplyFilter();
            Assert.Empty(Visible(vm));
        }

        [Fact]
        public void ReceiptList_ConvertedBack_KeepsTheReceiptsOfTheOtherPages()
        {
            // 101 receipts: one more than a page holds
            var vm = Journal(Enumerable.Range(42, 101).ToArray());
            // The DTO must hold 101 receipts as well, including the one beyond the first page.
            Assert.Equal(101, vm.Receipts.Model.Count);
            Assert.Equal(101, vm.Receipts.ToDataTransferObject().Count);
        }

        [Fact]
        public void CancelledDirectAndPartialReceipts_SayCancelledInTheirCaption()
        {
            // An empty journal is enough as owner, since only the Canceled flag drives the
            // captions checked here.
            var journal = new StandardJournalVM(new StandardJournal());
            Assert.Equal("Registrierbon storniert", new DirectRegistrationReceiptVM(new DirectRegistrationReceipt { Canceled = true }, journal).ReceiptHeader.ReceiptCaption);
            Assert.Equal("Teilbon storniert", new PartialReceiptVM(new PartialReceipt { Canceled = true }, journal).ReceiptHeader.ReceiptCaption);
        }

        [Fact]
        public void Validator_RunSelectedTests_ShowsTheTestsOfTheRun()
        {
            var validator = JournalVMFactory.Build(Ixnovik(42, 43)).Validator;
            // The completion handler is attached before the command starts the worker, so a quick
            // finish is not missed. The wait gives up after 60 seconds.
            var done = new System.Threading.ManualResetEventSlim();
            validator.ValidationWorker.RunWorkerCompleted += (s, e) => done.Set();
            validator.RunSelectedTestsCommand.Execute(null);
            Assert.True(done.Wait(60000));
            // Assert.Equal on sequences also compares order, so the shown tests must list the run
            // tests in the same order.
            Assert.Equal(validator.Owner.Model.ValidationTestsRun, validator.Tests.Items.Select(t => t.Model));
        }

        [Fact]
        public void StorageList_ConvertedBack_KeepsItsLocalAndRemovableMedia()
        {
            // the WPF application registers pack: URIs (the storage icons) at start
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            // One storage of each kind goes in, and the DTO must equal the input list element by
            // element.
            var media = new StorageList { new GenericLocalStorage(), new RemovableLocalStorage() };
            Assert.Equal(media, new StorageListVM(media).ToDataTransferObject());
        }

        [Fact]
        public void DataLoader_ScansTheRemovableMedium_AndListsItsJournal()
        {
            // The folder path comes from the application settings. CreateDirectory also succeeds
            // when the folder already exists, so repeated runs reuse it and overwrite the journal
            // file.
            var medium = Directory.CreateDirectory(System.Configuration.ConfigurationManager.AppSettings[StorageFactory.RemovableVolumeFolderKey]);
            File.WriteAllBytes(Path.Combine(medium.FullName, "JOURNAL1.ej"), Receipts(42).SelectMany(r => r).ToArray());

            // the WPF application registers pack: URIs (the storage icons) at start
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            // A loader built for removable volumes must list a removable drive storage among its
            // storages.
            var loader = new DataLoaderVM(StorageType.RemoveableVolume);
            Assert.Contains(loader.StorageList.Items, s => s is RemovableDriveStorageVM);
            // ScanForData finishes in the background. The loop waits up to 300 × 100 ms, about 30
            // seconds, for the first result.
            loader.ScanForData();
            for (int i = 0; i < 300 && loader.Results.Items.Count == 0; i++)
            {
                System.Threading.Thread.Sleep(100);
            }
            // Exactly one result is expected, and its model must be of the same type that Ixnovik
            // builds above.
            Assert.IsType<IXNOVIK>(Assert.Single(loader.Results.Items).Data.Model);
        }

        [Fact]
        public void DataLoader_KeepsItsSupportedModels_WhenTheStorageListIsRefreshed()
        {
            Directory.CreateDirectory(System.Configuration.ConfigurationManager.AppSettings[StorageFactory.RemovableVolumeFolderKey]);
            if (!UriParser.IsKnownScheme("pack"))
                UriParser.Register(new GenericUriParser(GenericUriParserOptions.GenericAuthority), "pack", -1);
            // The list instance itself is kept, because the check below compares references with
            // Assert.Same.
            var models = new List<FiscalDataModel> { FiscalDataModel.StandardJournal };
            var loader = new DataLoaderVM(StorageType.RemoveableVolume, models);

            // After a refresh, every storage must carry the very list given to the constructor as
            // its filter, not a copy.
            loader.RefreshStorageListCommand.Execute(null);

            Assert.NotEmpty(loader.StorageList.Items);
            Assert.All(loader.StorageList.Items, s => Assert.Same(models, s.Filter));
        }
    }
}
