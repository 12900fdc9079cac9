/*
 * Writes a TSE TAR export with two signed cash receipts, one in October and one in November, and
 * loads it as a BsiTar model. It then exports the model through the general exporter to the
 * security standard journal as JSON, one file per month, with the base data copied along. The
 * checks show that each month's file holds only its own receipt's amount and that the source TAR
 * reappears under Basedata.
 */
using System;
using System.IO;
using System.Linq;
using Common_Journal.Exporter;
using Common_Journal.General;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Export;
using Common_Journal.JournalModels.SecurityData.BSITar;
using Xunit;

namespace CommonJournalData.Tests
{
    public class ExporterTests
    {
        [Fact]
        public void Exporter_ConvertsTheLoadedJournalPerMonth_AndCopiesItsBaseData()
        {
            var dir = TestData.NewFolder();
            var tar = TestData.WriteTar(dir, "TSE/TSE_TAR.tar",
                TestData.Invoice(1, new DateTime(2026, 10, 30, 9, 0, 0), 12.50m),
                TestData.Invoice(2, new DateTime(2026, 11, 2, 9, 0, 0), 3.20m));
            var model = new BsiTar();
            model.SetFiles(new FileInfoList { tar }, true);

            // The date filter spans both receipts, so both October and November get a file.
            var result = new GeneralJournalExporter().Export(new JournalExportParameter
            {
                JournalModel = model,
                TargetModel = DatamodelFactory.GetMetadataByType(FiscalDataModel.SecurityStandardJournal),
                Directory = new DirectoryInfo(Path.Combine(dir.FullName, "Export")),
                ExportDataFormat = ExportDataFormat.Json,
                ExportInterval = ExportInterval.Monthly,
                ExportBaseData = true,
                InterpretationParameter = new InterpretationParameter { DateFilter = new TimeRange { Start = new DateTime(2026, 10, 1), End = new DateTime(2026, 11, 30) } }
            });

            Assert.EndsWith("_SecurityStandardJournal", result.Directory.Name);
            // Month folders are named year_month; Single fails unless October has exactly one
            // file.
            var october = result.Files.Single(f => f.Directory.Name == "2026_10");
            Assert.Contains("12.5", File.ReadAllText(october.FullName));
            Assert.DoesNotContain("3.2", File.ReadAllText(october.FullName));
            Assert.Contains("3.2", File.ReadAllText(result.Files.Single(f => f.Directory.Name == "2026_11").FullName));
            // The base data keeps its path relative to the loaded folder, so TSE/TSE_TAR.tar ends
            // up below Basedata.
            Assert.True(File.Exists(Path.Combine(result.Directory.FullName, "Basedata", "TSE", "TSE_TAR.tar")));
        }
    }
}
