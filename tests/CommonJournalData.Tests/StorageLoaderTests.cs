/*
 * Checks how a journal folder becomes journal models. A local storage over a folder finds every
 * journal in it, and the register loader, given its list of fiscal models, keeps only the register
 * journals. A folder written by the drive object loads as TSE data, from which the recorded
 * register journal can be extracted again.
 */
using System.Collections.Generic;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.JournalLoader;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.SwissbitTSEData;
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
            // Three models result: the EJ-ALL file, the IXNOVIK file and the TAR.
            Assert.Equal(3, all.Count);
            Assert.Single(all.OfType<BsiTar>());

            var registers = new GeneralJournalLoader().LoadFromDirectory(dir.FullName, false,
                new List<FiscalDataModel> { FiscalDataModel.EAM, FiscalDataModel.UserPasswords });
            // With EAM and UserPasswords passed, the TAR is not returned, and only the two
            // register journals remain.
            Assert.Equal(2, registers.Count);
            Assert.Single(registers.OfType<EJAll>());
            Assert.Single(registers.OfType<IXNOVIK>());
        }

        [Fact]
        public void TseDriveFolder_LoadsAsTseData_WhichGivesTheTseAndTheRecordedJournal()
        {
            var dir = TestData.NewFolder();
            var drive = new TSEDrive.TSEDriveStandIn();
            drive.Start(dir.FullName);
            drive.RecordJournal("ECR220_5", System.Text.Encoding.ASCII.GetBytes("EXRED_journal"));
            drive.Stop();

            var tse = new GenericLocalStorage { Path = dir.FullName }.GetAll().OfType<SwissbitTSEData>().Single();

            // BitConverter.ToString gives hex pairs joined by dashes, such as 0A-1B; dropping the
            // dashes gives the serial in the form the producer reports.
            Assert.Equal(System.BitConverter.ToString(drive.Device.Serial).Replace("-", ""), tse.GetDataProducer().Serial);
            var journal = tse.ExtractCashregisterJournal(TestData.NewFolder().FullName).OfType<IXNOVIK>().Single();
            // The extracted journal lands two levels below a folder named after the client ID with
            // a Sampos_ prefix.
            Assert.Equal("Sampos_ECR220_5", ((AJournalDataModel)journal).FileInfo.Single().Directory.Parent.Name);
        }
    }
}
