/*
 * Runs the command-line program end to end against a TSEDriveStandIn drive started under the
 * shared test folder. A journal recorded on that drive is loaded, integrated into the register's
 * folder and, when asked, exported as DSFinV-K. Record and Journal build the journal bytes and
 * Parameter builds the run settings, while the drive tests switch to the de-DE culture and restore
 * it and stop the drive in finally blocks. The tests check the files written, that a grown journal
 * becomes a second integration point while an unchanged one yields nothing to integrate, and that
 * a folder without a medium stops the run.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DALNETEC_CommandLine;
using DALNETEC_CommandLine.Para;
using DALNETEC_CommandLine.Para.LoadParameter;
using TSEDrive;
using Xunit;

namespace DALNETEC.Tests
{
    public class CommandLineTests
    {
        /// <summary>
        /// Encodes one journal record as the two given prefix bytes, then the fields joined by tabs
        /// in ASCII, then a closing zero byte; e.g. Record(0x01, 0x06, "CASH", "4.00") gives 2 + 9
        /// + 1 = 12 bytes.
        /// </summary>
        private static byte[] Record(byte pP1, byte pP2, params string[] pFields)
        {
            var bytes = new List<byte> { pP1, pP2 };
            bytes.AddRange(Encoding.ASCII.GetBytes(string.Join("\t", pFields)));
            bytes.Add(0);
            return bytes.ToArray();
        }

        /// <summary>
        /// One receipt and the day's Z report of an IXNOVIK register (model ECR220, firmware 30.27) as
        /// it travels through the TSE: behind the maker's marker "EXRED_".
        /// </summary>
        private static byte[] Journal(string pSerial)
        {
            // The serial passed in becomes the end of the register's folder name after the model
            // name, e.g. "4711" gives a folder ending in 4711, so each test can keep its own
            // register in the shared root.
            return Encoding.ASCII.GetBytes("EXRED_").Concat(new[]
            {
                Record(0x01, 0x99, "3", "Anna", "01.12.2026", "42", "1", "10:15"),
                Record(0xF2, 0x02, "", "ECR220"),
                Record(0xF2, 0x01, "", pSerial),
                Record(0xF2, 0x03, "", "30.27"),
                Record(0x01, 0x04, "2", "Kuchen", "1", "4.00", "4.00", "2"),
                Record(0x01, 0x07, "2", "3.74", "0.26", "7%", "4.00"),
                Record(0x01, 0x06, "CASH", "4.00"),
                Record(0x62, 0x99, "3", "Anna", "01.12.2026", "43", "1", "22:00"),
            }.SelectMany(r => r)).ToArray();
        }

        /// <summary>
        /// Builds run settings with default load, integration and post-processing parameters in the
        /// given working folder; the caller sets only the DSFinV-K export flag.
        /// </summary>
        private static ProgrammParameter Parameter(string pDirectory, bool pDsfinvk)
        {
            var para = new ProgrammParameter
            {
                WorkingDirectory = new DirectoryInfo(pDirectory),
                LoadParameter = new LoadParameter(),
                IntegrationParameter = new DALNETEC_CommandLine.Para.IntegrationParameter.IntegrationParameter(),
                PostprocessingParameter = new DALNETEC_CommandLine.Para.PostprocessingParameter.PostprocessingParameter()
            };
            para.PostprocessingParameter.Export_DSFinVK = pDsfinvk;
            return para;
        }

        [Fact]
        public void RunByParameter_LoadsTheTseDrive_IntegratesTheRegister_AndExportsDsfinvk()
        {
            var standIn = new TSEDriveStandIn();
            // Reading TestEnvironment.Root also makes it the current folder, from which the
            // program resolves its relative paths.
            standIn.Start(Path.Combine(TestEnvironment.Root, "TSEDrive"));
            // The program runs on German machines: the journal's dates and the export's amounts are read and written that way.
            var culture = CultureInfo.CurrentCulture;
            // The previous culture is saved so the finally block can restore it for the other
            // tests in the process.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                standIn.RecordJournal("ECR220_7", Journal("4711"));
                var para = Parameter(Path.Combine(TestEnvironment.Root, "runs"), true);
                // The run reports failure in its result instead of throwing, so the exception text
                // serves as the assertion message.
                var result = new DALNETECCmd().RunByParameter(para);

                Assert.True(result.Success, result.Exception?.ToString());
                Assert.True(File.Exists(Path.Combine(para.WorkingDirectory.FullName, "TSE", "TSE_TAR.tar")));
                string register = Path.Combine(TestEnvironment.Root, "DALNETEC3", "CashRegisters", "Sampos", "ECR2204711");
                Assert.True(File.Exists(Path.Combine(register, "ECR.xml")));
                Assert.True(File.Exists(Path.Combine(register, "RawJournal", "IXNOVIK_Sampos_ECR220_7.ej")));
                Assert.True(Directory.Exists(Path.Combine(register, "Integrations", "1")));
                // The TSE folder is named by the device serial, two upper-case hex digits per
                // byte, e.g. bytes 0x0A and 0xFF give 0AFF.
                string tse = string.Concat(standIn.Device.Serial.Select(b => b.ToString("X2")));
                Assert.True(File.Exists(Path.Combine(TestEnvironment.Root, "DALNETEC3", "TSE", tse, "TSE_TAR.tar")));
                // the DSFinV-K export holds the receipt of the closed day
                string lines = Assert.Single(Directory.GetFiles(para.WorkingDirectory.FullName, "lines.csv", SearchOption.AllDirectories));
                Assert.Contains("2026-12-01T22:00:00;0;1;1;;Kuchen;", File.ReadAllText(lines));
                // Under de-DE the amount in the second line is written with a decimal comma, 4,00.
                Assert.EndsWith(";4,00", File.ReadAllLines(lines)[1]);
            }
            finally
            {
                // Restored even when an assertion fails, so later tests neither see the German
                // culture nor find the drive still running.
                CultureInfo.CurrentCulture = culture;
                standIn.Stop();
            }
        }

        [Fact]
        public void RunByParameter_IntegratesAJournalThatHasGrown_AndNotTheSameJournalAgain()
        {
            var standIn = new TSEDriveStandIn();
            standIn.Start(Path.Combine(TestEnvironment.Root, "TSEDrive"));
            var culture = CultureInfo.CurrentCulture;
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                // A serial different from the other test's, so the two registers get separate
                // folders in the shared root.
                standIn.RecordJournal("ECR220_7", Journal("4712"));
                // The first run, without DSFinV-K export, creates integration point 1.
                Assert.True(new DALNETECCmd().RunByParameter(Parameter(Path.Combine(TestEnvironment.Root, "grown1"), false)).Success);
                // the next day's receipt, written to the TSE as the register goes on: the journal's file keeps its name
                standIn.RecordJournal("ECR220_7", Encoding.ASCII.GetBytes("EXRED_").Concat(new[] {
                    Record(0x01, 0x99, "3", "Anna", "02.12.2026", "44", "1", "09:00"),
                    Record(0x01, 0x06, "CASH", "5.00") }.SelectMany(r => r)).ToArray());
                // The second run picks up the records added to the journal under its unchanged
                // name.
                var grown = new DALNETECCmd().RunByParameter(Parameter(Path.Combine(TestEnvironment.Root, "grown2"), false));

                Assert.True(grown.Success, grown.Exception?.ToString());
                string register = Path.Combine(TestEnvironment.Root, "DALNETEC3", "CashRegisters", "Sampos", "ECR2204712");
                Assert.Contains("02.12.2026", File.ReadAllText(Path.Combine(register, "RawJournal", "IXNOVIK_Sampos_ECR220_7.ej")));
                // Integration point 2 shows that the grown journal was taken in as a new read.
                Assert.True(Directory.Exists(Path.Combine(register, "Integrations", "2")));
                // A third run with nothing new does not throw; its result carries an exception
                // with this message.
                var same = new DALNETECCmd().RunByParameter(Parameter(Path.Combine(TestEnvironment.Root, "grown3"), false));
                Assert.Equal("No files to integrate", same.Exception?.Message);
                // the program's exit code tells a calling script that this run failed
                Assert.Equal(1, typeof(DALNETECCmd).Assembly.EntryPoint.Invoke(null, new object[] { new[] { "directory", Path.Combine(TestEnvironment.Root, "grown4") } }));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
                standIn.Stop();
            }
        }

        [Fact]
        public void RunByParameter_WithoutAnyMedium_StopsWithNoMediumFound()
        {
            // Another test may hold the stand-in drive: this one runs where RemovableVolumeFolder names nothing.
            string old = TestEnvironment.Root;
            // Root is read before the change, so the test folder exists; the run then happens in
            // an empty subfolder.
            Environment.CurrentDirectory = Directory.CreateDirectory(Path.Combine(old, "nodrive")).FullName;
            try
            {
                // Unlike the nothing-to-integrate case, a missing medium is thrown as
                // ParameterException instead of being returned in the result.
                var e = Assert.Throws<ParameterException>(() => new DALNETECCmd().RunByParameter(Parameter(Environment.CurrentDirectory, false)));
                Assert.Equal("No medium found", e.Message);
            }
            finally
            {
                // Restores the test root as the current folder for the tests that follow.
                Environment.CurrentDirectory = old;
            }
        }
    }
}
