/*
 * Exercises BsiTar, which reads a TSE export in TAR form and turns each cash register's log
 * messages into a journal file and model of its own. Exports are written from journal
 * transactions, each with a signature counter, a client ID and process data that begins with a
 * marker. SetFiles loads the export, and ExtractCashregisterJournal writes the per-register files
 * into the given folder. Further tests cover signature-counter validation, the TSE info analysis,
 * the refusal of non-TAR files and reading storage files at an offset.
 */
using System.IO;
using System.Linq;
using Common_Journal.General;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Analysis.AnalysisParameter;
using Common_Journal.JournalModels.General.Analysis.Types;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Common_Journal.JournalModels.SecurityData.BSITar.Validator.Tests;
using CytaNex.Helper.ByteList;
using Xunit;

namespace CommonJournalData.Tests
{
    public class BsiTarTests
    {
        [Fact]
        public void BsiTar_ReadsTheExport_AndExtractsEachRegistersJournal()
        {
            var dir = TestData.NewFolder();
            // Three transactions, two of them from register ECR220_7. A register's journal is
            // built from all of its transactions, so this export gives two journals, not three.
            var tar = TestData.WriteTar(dir, "TSE/TSE_TAR.tar",
                TestData.JournalTransaction(1, 1, "ECR220_7", "EXRED_", new byte[] { 0x41, 0x42 }),
                TestData.JournalTransaction(2, 2, "K1", "EJALL_", new byte[] { 0x10, 0x11 }),
                TestData.JournalTransaction(3, 3, "ECR220_7", "EXRED_", new byte[] { 0x43 }));

            var model = new BsiTar();
            model.SetFiles(new FileInfoList { tar }, true);

            // The producer serial is the TSE serial as hexadecimal text; the manufacturer and last
            // access time are read from the export too.
            Assert.Equal(new ByteList(TestData.TseSerial).ToHexadecimalString(), model.GetDataProducer().Serial);
            Assert.Equal("Swissbit", model.GetDataProducer().Manufacturer);
            Assert.Equal(3, model.GetLastAccessDate().Minute);
            Assert.Equal(2, model.GetLogMessagesByClientID("ECR220_7").Count);

            // Writes one journal file per register below the given folder and returns their
            // models, the same list that AvailableCashregisterJournals then holds.
            var journals = model.ExtractCashregisterJournal(dir.FullName);

            Assert.Equal(2, journals.Count);
            Assert.Equal(journals, model.AvailableCashregisterJournals);
            // The marker at the head of each transaction picks the model: EXRED_ gives an IXNOVIK
            // journal and EJALL_ an EJAll one. OfType with Single proves there is one of each.
            var ixnovik = journals.OfType<IXNOVIK>().Single();
            var ejall = journals.OfType<EJAll>().Single();
            var ixnovikFile = ((AJournalDataModel)ixnovik).FileInfo.Single();
            // one file per register below <model>\<register>\0, its transactions in log order, the marker taken out
            Assert.Equal("IXNOVIK_Sampos_ECR220_7.ej", ixnovikFile.Name);
            Assert.Equal("Sampos_ECR220_7", ixnovikFile.Directory.Parent.Name);
            var content = System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(ixnovikFile.FullName));
            // The bytes of the first transaction stand before those of the third, so the
            // transactions are written in log order.
            Assert.True(content.IndexOf("AB") >= 0 && content.IndexOf("AB") < content.IndexOf('C'));
            Assert.DoesNotContain("EXRED_", content);
            Assert.Equal("EJALL_Sam4s_K1.dat", ((AJournalDataModel)ejall).FileInfo.Single().Name);
        }

        [Fact]
        public void ExtractingJournals_LeavesTheLogMessagesDataAsItIs()
        {
            // processData is the same object the message holds, so after Extract it shows whether
            // the message's own bytes were changed.
            var message = TestData.JournalTransaction(1, 1, "K1", "EJALL_", new byte[] { 0x10, 0x11 });
            var processData = ((CytaNex.LogMessages.ApplicationData.Transaction.CertifiedDataTransaction)message.ApplicationData.CertifiedData).ProcessData;

            Common_Journal.JournalModels.SecurityData.BSITar.Helper.CashregisterJournalExtractor.Extract(new CytaNex.LogMessages.LogMessages { message }, TestData.NewFolder().FullName);

            // the marker is taken out of the journal file only, not out of the log message
            Assert.StartsWith("EJALL_", System.Text.Encoding.ASCII.GetString(processData.PlainContent.ToArray()));
        }

        [Fact]
        public void Validation_FindsOneErrorPerSignatureCounterGap_AndOnlyWarnsAtARestart()
        {
            var dir = TestData.NewFolder();
            var model = new BsiTar();
            // Signature counters 1, 2, 5, 6, 1 in log order 1 to 5. The jump from 2 to 5 leaves a
            // gap and gives the one error. The fall from 6 back to 1 counts as a restart and gives
            // only the warning.
            model.SetFiles(new FileInfoList { TestData.WriteTar(dir, "TSE_TAR.tar",
                new[] { 1L, 2, 5, 6, 1 }.Select((c, i) => TestData.JournalTransaction(c, i + 1, "K1", "EJALL_", new byte[] { 1 })).ToArray()) }, true);

            var test = model.RunValidationTests().OfType<SignatureCounterProgressionTest>().Single();

            Assert.Equal(1, test.ErrorCount);
            Assert.Equal(1, test.WarningCount);
        }

        [Fact]
        public void TseInfoAnalysis_ShowsTheUsedShareOfTheSignatures()
        {
            var model = new BsiTar();
            model.SetFiles(new FileInfoList { TestData.WriteTar(TestData.NewFolder(), "TSE_TAR.tar",
                TestData.JournalTransaction(2000000, 1, "K1", "EJALL_", new byte[] { 1 })) }, true);

            // Counter 2,000,000 of 20,000,000 signatures: 2,000,000 / 20,000,000 = 0.1, reported
            // as 10 on the 'SignaturesUsed %' ordinate.
            var result = model.Analyzer.Analyze(new AnalyzeParameter { AnalysisType = AnalysisType.TSEInfo, InterpretationParameter = new InterpretationParameter() });

            // 2,000,000 of 20,000,000 signatures
            Assert.Equal(10m, Assert.Single(result.Datapoints.GetByOrdinate("SignaturesUsed %").Values).Value);
        }

        [Fact]
        public void BsiTar_OnlyTakesTarFiles_AndWithoutExportExtractsNothing()
        {
            var dir = TestData.NewFolder();
            var model = new BsiTar();
            // Only an EJALL .dat file is offered. It is not taken, so FileInfo stays empty and
            // there is no export to extract from.
            model.SetFiles(TestData.Write(dir, "EJALL_1.dat", new byte[] { 1 }), true);

            Assert.Empty(model.FileInfo);
            Assert.Empty(model.ExtractCashregisterJournal(dir.FullName));
        }

        [Fact]
        public void SwissbitFileList_ReadsEachStorageFileFromTheOffset()
        {
            var dir = TestData.NewFolder();
            TestData.Write(dir, "TSE_TAR.001", new byte[] { 1, 2, 3, 4 });
            TestData.Write(dir, "TSE_TAR.002", new byte[] { 5, 6, 7, 8 });

            // The folder path is passed with a trailing separator. Reading 2 bytes at offset 1
            // from each storage file in name order gives 2,3 from .001 and 6,7 from .002, joined
            // into one result.
            var read = new Common_Journal.JournalModels.SecurityData.SwissbitTSEData.Helper.SwissbitTSEFileList(dir.FullName + Path.DirectorySeparatorChar)
                .ReadFileContent(BribeLix.Files.SBFileType.TSEStorage, 1, 2);

            Assert.Equal(new byte[] { 2, 3, 6, 7 }, read.ToArray());
        }
    }
}
