/*
 * Runs the TSE repair chain in check mode (Fix false) and fix mode against a temporary folder that
 * TSEDriveStandIn serves as the TSE drive. It reads back the stage results and log messages the
 * chain reports. Each test gets a fresh instance: the constructor starts the drive on a new
 * folder, Dispose stops it, and Run collects progress reports into mLog and mStages. Within a
 * test, later assertions depend on the earlier runs, such as a fix run initialising the TSE before
 * a check run that then passes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Common_Journal.Helper.TSERepair;
using Common_Journal.Helper.TSERepair.Helper;
using Common_Journal.Helper.TSERepair.Log;
using Common_Journal.Helper.TSERepair.RepairChain.Filesystem;
using Common_Journal.Helper.TSERepair.RepairChain.General;
using TSEDrive;
using Xunit;

namespace CommonJournalData.Tests
{
    /// <summary>
    /// The repair chain on a folder standing for the TSE card: the stand-in TSE drive, journal
    /// files and the licence file; chkdsk is the stand-in of stubs/ChkDsk.
    /// </summary>
    public class RepairChainTests : IDisposable
    {
        /// <summary>
        /// Started in the constructor and stopped in Dispose, which xUnit calls after each test.
        /// </summary>
        private readonly TSEDriveStandIn mDrive = new TSEDriveStandIn();
        private readonly string mDriveLetter;
        private readonly List<LogEntry> mLog = new List<LogEntry>();
        /// <summary>
        /// Holds the last RepairChainResultList a run reported. Each report replaces the one before
        /// it, so after Run it shows that run's latest stage list.
        /// </summary>
        private RepairChainResultList mStages;

        public RepairChainTests()
        {
            // Setting the working directory and putting the test output folder first on PATH makes
            // a process started by name, such as chkdsk, resolve to the copy there first. The
            // Contains check keeps each new test instance from adding it again.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            var path = Environment.GetEnvironmentVariable("PATH");
            if (!path.Contains(AppDomain.CurrentDomain.BaseDirectory))
            {
                Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + path);
            }
            var dir = TestData.NewFolder();
            mDrive.Start(dir.FullName);
            // The drive root is the folder path with a trailing separator, so files on it are
            // addressed by concatenation such as mDriveLetter + name.
            mDriveLetter = dir.FullName + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            mDrive.Stop();
        }

        /// <summary>
        /// The first 14 characters of the TSE serial read from the drive, plus .enc. Substring
        /// throws if the serial is shorter.
        /// </summary>
        private string LicenceName => TSEHelper.GetSerialTSE(mDriveLetter).Substring(0, 14) + ".enc";

        private RepairParameter Parameter(bool pFix)
        {
            return new RepairParameter { DriveLetter = mDriveLetter, Fix = pFix, IgnoreTSEType = true, AccessTSE = true, JournalMode = JournalMode.EJALL };
        }

        private void Run(RepairParameter pPara)
        {
            var tool = new RepairTool { WriteLogFile = false };
            tool.Thread.ProgressChanged += (s, e) =>
            {
                // A progress report carries either a log entry or the stage list as UserState. Log
                // entries are collected; a stage list overwrites mStages.
                if (e.UserState is LogEntry) mLog.Add((LogEntry)e.UserState);
                if (e.UserState is RepairChainResultList) mStages = (RepairChainResultList)e.UserState;
            };
            tool.Run(pPara);
        }

        /// <summary>
        /// Matches by name prefix. Single throws if no stage, or more than one, has a name starting
        /// with it.
        /// </summary>
        private StageResult Stage(string pName) => mStages.Single(s => s.SenderAsElement.Name.StartsWith(pName));

        [Fact]
        public void CheckMode_StopsAtTheNewTse_FixModeInitialisesIt_ThenTheCheckPasses()
        {
            // A 106-byte licence under the expected name and a two-record journal on the drive
            // give the filesystem and journal stages something to pass.
            File.WriteAllBytes(mDriveLetter + LicenceName, new byte[106]);
            File.WriteAllBytes(mDriveLetter + "EJALL_123.dat", new byte[] { 0x01, 0x02, 0x41, 0x00, 0x01, 0x02, 0x42, 0x00 });

            Run(Parameter(false));
            Assert.Equal(Status.Success, Stage("Filesystem").Status);
            Assert.Equal(Status.Success, Stage("Journal").Status);
            Assert.Equal(Status.Success, Stage("TSE_SelfTest").Status);
            // The new TSE is not initialised, so check mode stops at the init-state stage. The
            // account stage after it stays Idle and never runs.
            Assert.Equal(Status.Error, Stage("TSE-Init-State").Status);
            Assert.Equal(Status.Idle, Stage("TSE account").Status);
            Assert.Contains(mLog, l => l.Message == "Es scheint Probleme mit der TSE zu geben");

            // The fix run starts from the same drive and initialises the TSE, so the init and
            // account stages now succeed.
            Run(Parameter(true));
            Assert.Equal(Status.Success, Stage("TSE-Init-State").Status);
            Assert.Equal(Status.Success, Stage("TSE account").Status);
            Assert.Contains(mLog, l => l.Message == "Prüfung beendet");

            // Clearing the log ensures the 'Prüfung beendet' found next comes from this last check
            // run alone.
            mLog.Clear();
            Run(Parameter(false));
            Assert.Contains(mLog, l => l.Message == "Prüfung beendet");
        }

        [Fact]
        public void LicenceExpectedButMissing_StopsTheChainAtTheLicence_InCheckAndInFixMode()
        {
            // The licence lies only in the network licence directory named in the app settings,
            // not on the drive. The chain therefore expects a licence and finds none.
            var share = Directory.CreateDirectory(ConfigurationManager.AppSettings["NetworkLicenseDirectory"]);
            File.WriteAllBytes(Path.Combine(share.FullName, LicenceName), new byte[106]);

            Run(Parameter(false));
            Assert.Equal(Status.Error, Stage("Licence").Status);
            Assert.Equal("License is expected but no license found", Stage("Licence").Message);
            Assert.Contains(mLog, l => l.Message == "Es scheint Probleme mit der TSE zu geben");

            // fix mode: the licence element is experimental and fixes only in experimental mode
            mLog.Clear();
            Run(Parameter(true));
            Assert.Contains(mLog, l => l.Message == "This element needs experimental fix-mode active");
            // Without ExperimentalMode_Fix the licence element only logs, and nothing is copied to
            // the drive.
            Assert.False(File.Exists(mDriveLetter + LicenceName));

            var para = Parameter(true);
            para.ExperimentalMode_Fix = true;
            // With the experimental flag, the same fix run copies the licence onto the drive.
            Run(para);
            Assert.True(File.Exists(mDriveLetter + LicenceName));
        }

        [Fact]
        public void RestoringTheLatestBackup_LeavesTheCleanJournalOnTheTse()
        {
            // the backup holds the journal as it was, the clean journal the same file without its bad sectors
            var backup = TestData.NewFolder();
            var clean = TestData.NewFolder();
            TestData.Write(backup, "EJALL_123.dat", new byte[] { 0xFF, 0xFF });
            TestData.Write(clean, "EJALL_123.dat", new byte[] { 0x01, 0x02 });
            var element = new FileSystemTools(new RepairTool { WriteLogFile = false });
            var copy = typeof(ARepairChainElement).GetMethod("CopyDirectoryToTSE", BindingFlags.NonPublic | BindingFlags.Instance);

            // in the order of ApplyLatestBackupToTSE: the latest backup, then the clean journal
            copy.Invoke(element, new object[] { mDriveLetter, backup.FullName });
            copy.Invoke(element, new object[] { mDriveLetter, clean.FullName });

            Assert.Equal(new byte[] { 0x01, 0x02 }, File.ReadAllBytes(mDriveLetter + "EJALL_123.dat"));
        }

        [Fact]
        public void FixMode_DeletesOnlyEmptyJournals_TheTseIsRecognised_AndTheMaintenanceToolReports()
        {
            // the maintenance tool finds the drive by the setting RemovableVolumeFolder
            var drive = new TSEDriveStandIn();
            // A second drive is served from the configured folder, apart from mDrive.
            var folder = Path.GetFullPath(ConfigurationManager.AppSettings["RemovableVolumeFolder"]);
            drive.Start(folder);
            try
            {
                var para = Parameter(true);
                para.DriveLetter = folder + Path.DirectorySeparatorChar;
                para.ExperimentalMode_Fix = true;
                // An empty journal file, which the experimental fix run deletes; the run also
                // leaves TSE_TAR.007 on the drive.
                File.WriteAllBytes(para.DriveLetter + "EJALL_123.dat", new byte[0]);
                Run(para);
                Assert.False(File.Exists(para.DriveLetter + "EJALL_123.dat"));
                Assert.True(File.Exists(para.DriveLetter + "TSE_TAR.007"));

                // the drive's files are named in upper case (the stand-in's branding is not the expected one)
                para.IgnoreTSEType = false;
                // With the type check on again, the drive is recognised and the recognition is
                // logged.
                Run(para);
                Assert.Contains(mLog, l => l.Message == "Swissbit TSE recognized");

                // Both flags are set at once: the type check is skipped again and the external
                // maintenance tool runs, its stage message telling of a passed report.
                para.IgnoreTSEType = para.UseExternalSwissbitTool = true;
                Run(para);
                Assert.Equal("SwissbitTool generated a passed report for TSE", Stage("Swissbit maintenance tool").Message);
            }
            finally
            {
                // Runs even when an assertion fails, so the drive is stopped and a later run does
                // not find this test's files in the configured folder.
                drive.Stop();
                Directory.Delete(folder, true);
            }
        }
    }
}
