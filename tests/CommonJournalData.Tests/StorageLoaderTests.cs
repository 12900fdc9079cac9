using System.Collections.Generic;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.Storage;
using Common_Journal.Storage.General;
using Common_Journal.Storage.GenericStorages.LocalStorage;
using Xunit;

namespace CommonJournalData.Tests
{
    public class StorageLoaderTests
    {
        [Fact]
        public void LocalStorage_LoadsEveryJournalOfTheFolder_AndTheDalnetecWhitelistKeepsTheRegisterJournals()
        {
            var dir = TestData.NewFolder();
            TestData.Write(dir, "EJALL_123.dat", new byte[] { 0x01, 0x02, 0x00 });
            TestData.Write(dir, "ECR220/456/0/IXNOVIK_456.ej", new byte[] { 0x01, 0x02, 0x00 });
            TestData.WriteTar(dir, "TSE/TSE_TAR.tar", TestData.JournalTransaction(1, 1, "K1", "EJALL_", new byte[] { 1 }));

            var all = new GenericLocalStorage { Path = dir.FullName }.GetAll();
            Assert.Equal(3, all.Count);
            Assert.Single(all.OfType<BsiTar>());

            var registers = new GeneralJournalLoader().LoadFromDirectory(dir.FullName, false,
                new List<FiscalDataModel> { FiscalDataModel.EAM, FiscalDataModel.UserPasswords });
            Assert.Equal(2, registers.Count);
            Assert.Single(registers.OfType<EJAll>());
            Assert.Single(registers.OfType<IXNOVIK>());
        }

        [Fact]
        public void StorageFactory_OffersTheConfiguredFolderAsRemovableVolume()
        {
            System.IO.Directory.CreateDirectory(System.Configuration.ConfigurationManager.AppSettings[StorageFactory.RemovableVolumeFolderKey]);
            var volumes = StorageFactory.Instance.GetAll(StorageType.RemoveableVolume);
            var standIn = volumes.OfType<RemovableLocalStorage>().Single(s => s.Path.EndsWith("CJD_RemovableVolume"));
            Assert.Equal(StorageType.RemoveableVolume, standIn.StorageType);
            Assert.Empty(StorageFactory.Instance.GetAll(StorageType.Cloud));
        }
    }
}
