/*
 * Exercises the data-access layer directly through DaoFactory's singletons, with every folder
 * resolved under the shared test root. The tests cover registers saved as ECR.xml and read back by
 * serial, numbered integration points and raw-journal copies, configurations per register, and TSE
 * exports integrated under the TSE serial. Each test uses its own register serial so the shared
 * folders do not mix, and the journal tests delete their register folders afterwards. The TSE test
 * starts a TSEDriveStandIn drive, loads its export, integrates the tar, and checks that a second
 * load reports the data as already managed.
 */
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.General.Interpreter.JournalMetadata.Producer;
using Common_Journal.Storage.General;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using DALNETEC_Core.Service;
using DALNETEC_DataAccessLayer;
using DALNETEC_DataAccessLayer.Helper;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Dataloader.Integration;
using MiriRex.DTO.Dataloader.SecurityData.Para;
using TSEDrive;
using Xunit;

namespace DALNETEC.Tests
{
    public class DataAccessTests
    {
        [Fact]
        public void Register_IsStoredAsEcrXml_AndReadBackBySerial()
        {
            // Reading Root creates the test folder and makes it the current folder before
            // DaoFactory is used, so the relative folders resolve there.
            string root = TestEnvironment.Root;
            DaoFactory.Instance.CashRegisterDao.CreateUpdate(Registers.Ecr220("ECR220100"));

            // The register is stored as ECR.xml in a folder found from its manufacturer and
            // serial.
            Assert.True(File.Exists(Path.Combine(DaoDirectoryHelper.GetCashregisterRootPath(Manufacturer.Sampos, "ECR220100"), "ECR.xml")));
            var back = DaoFactory.Instance.CashRegisterDao.GetBySerial(Manufacturer.Sampos, "ECR220100");
            Assert.Equal(ECRModel.ECR220, back.CashregisterModel.ModelName);
            Assert.Equal("30.27.0", back.CashregisterModel.SoftwareVersionNumber.ToString());
            Assert.Contains(DaoFactory.Instance.CashRegisterDao.GetAll(), r => r.CashregisterModel.Serial == "ECR220100");
            // An unknown serial gives null, not an exception.
            Assert.Null(DaoFactory.Instance.CashRegisterDao.GetBySerial(Manufacturer.Sampos, "ECR220999"));
        }

        [Fact]
        public void IntegrationPoints_AreNumberedOnePerRead_AndTheRawJournalTakesTheFile()
        {
            string dir = Registers.NewFolder("journal");
            File.WriteAllBytes(Path.Combine(dir, "IXNOVIK_7.ej"), new byte[] { 1, 2, 0 });
            var files = new JournalFiles { new FileInfo(Path.Combine(dir, "IXNOVIK_7.ej")) };
            var info = new RegisterInfo("Sampos", "30.27") { Serial = "ECR220200" };

            // The same files for the same register twice: each call adds a new point, numbered 1
            // and then 2.
            var first = DaoFactory.Instance.RawCashregisterJournalDao.CreateIntegrationPoint(files, info);
            var second = DaoFactory.Instance.RawCashregisterJournalDao.CreateIntegrationPoint(files, info);
            // Returns the touched files grouped by update action; the first copy of the file
            // counts as Created.
            var touched = DaoFactory.Instance.RawCashregisterJournalDao.CreateRawJournalDirectory(files, info);

            Assert.Equal(new[] { 1, 2 }, new[] { first.Number, second.Number });
            Assert.Single(Directory.GetFiles(second.RootDir, "IXNOVIK_7.ej", SearchOption.AllDirectories));
            Assert.Single(touched[JournalFileUpdateAction.Created]);
            Assert.True(DaoFactory.Instance.RawCashregisterJournalDao.AnyDataExists(Manufacturer.Sampos, "ECR220200"));
            // A manufacturer name the layer does not know is rejected with ArgumentException.
            Assert.Throws<System.ArgumentException>(() => DaoFactory.Instance.RawCashregisterJournalDao.CreateRawJournalDirectory(files, new RegisterInfo("Unknown", "1") { Serial = "1" }));
            // a register folder without ECR.xml and a readable journal is not kept for the other tests
            Directory.Delete(DaoDirectoryHelper.GetCashregisterRootPath(Manufacturer.Sampos, "ECR220200"), true);
        }

        [Fact]
        public void RawJournal_KeepsEveryConflictingVersionOfAFile()
        {
            string dir = Registers.NewFolder("journalConflicts");
            string journal = Path.Combine(dir, "IXNOVIK_8.ej");
            var files = new JournalFiles { new FileInfo(journal) };
            var info = new RegisterInfo("Sampos", "30.27") { Serial = "ECR220210" };
            // The same file name is written three times with different first bytes, and each
            // version is copied into the raw journal.
            foreach (var content in new[] { new byte[] { 1, 2, 0 }, new byte[] { 3, 4, 0 }, new byte[] { 5, 6, 0 } })
            {
                File.WriteAllBytes(journal, content);
                DaoFactory.Instance.RawCashregisterJournalDao.CreateRawJournalDirectory(files, info);
            }

            string raw = DaoDirectoryHelper.GetRawJournalDir(Manufacturer.Sampos, "ECR220210");
            // All three versions are kept as separate files with first bytes 1, 3 and 5, sorted
            // because the file listing has no set order.
            Assert.Equal(new[] { 1, 3, 5 }, Directory.GetFiles(raw).Select(f => (int)File.ReadAllBytes(f)[0]).OrderBy(b => b).ToArray());
            Directory.Delete(DaoDirectoryHelper.GetCashregisterRootPath(Manufacturer.Sampos, "ECR220210"), true);
        }

        [Fact]
        public void Configuration_IsStoredPerRegister_AndReadBackNewestFirst()
        {
            var register = DaoFactory.Instance.CashRegisterDao.CreateUpdate(Registers.Ecr220("ECR220300"));
            DaoFactory.Instance.ConfigurationDao.Create(new CashregisterConfiguration { BelongsToCashregister = register, ConfigurationName = "first" });
            // The pause makes the second configuration newer, so the newest-first order can be
            // checked.
            System.Threading.Thread.Sleep(20);
            DaoFactory.Instance.ConfigurationDao.Create(new CashregisterConfiguration { BelongsToCashregister = register, ConfigurationName = "second" });

            var configs = DaoFactory.Instance.ConfigurationDao.GetConfigurationByCashregister(register, 10);
            Assert.Equal(new[] { "second", "first" }, configs.Select(c => c.ConfigurationName).ToArray());
        }

        [Fact]
        public void TseExport_IsIntegratedUnderItsSerial()
        {
            var standIn = new TSEDriveStandIn();
            string drive = Path.Combine(TestEnvironment.Root, "TSEDrive");
            standIn.Start(drive);
            try
            {
                string work = Registers.NewFolder("work");
                // The first load from the drive finds the export new, so it is not yet managed,
                // and it leaves the tar in work/TSE.
                Assert.False(ServiceFactory.Instance.SecurityDataLoaderService.LoadSecurityData(new SecurityDataLoaderParameter
                {
                    StoragesToLoadFrom = new StorageList { new RemovableLocalStorage(drive + Path.DirectorySeparatorChar) },
                    WorkingDirectory = new DirectoryInfo(work)
                }).Single().DataAlreadyManaged);
                // Two upper-case hex digits per byte of the device serial, the same name the
                // security-data folder uses.
                string serial = string.Concat(standIn.Device.Serial.Select(b => b.ToString("X2")));
                var tar = new FileInfo(Path.Combine(work, "TSE", "TSE_TAR.tar"));

                // Integrates the loaded tar as a TSE export under that serial.
                var result = DaoFactory.Instance.SecurityDataDao.Integrate(new FileInfoList { tar }, new TSEInfo("Swissbit", "1.0.2") { Serial = serial });

                Assert.True(File.Exists(Path.Combine(DaoDirectoryHelper.GetSecurityDataDir(serial), "TSE_TAR.tar")));
                // The tar arrives as exactly one new file.
                Assert.Single(result.TouchedFileList[JournalFileUpdateAction.NewFile]);
                Assert.NotNull(DaoFactory.Instance.SecurityDataDao.GetBySerial(serial));
                // Loading again into a fresh working folder now reports the data as already
                // managed, because it was integrated above.
                Assert.True(ServiceFactory.Instance.SecurityDataLoaderService.LoadSecurityData(new SecurityDataLoaderParameter
                {
                    StoragesToLoadFrom = new StorageList { new RemovableLocalStorage(drive + Path.DirectorySeparatorChar) },
                    WorkingDirectory = new DirectoryInfo(Registers.NewFolder("work"))
                }).Single().DataAlreadyManaged);
            }
            finally
            {
                // Stopped even when an assertion fails, so the drive is free for the other tests.
                standIn.Stop();
            }
        }
    }
}
