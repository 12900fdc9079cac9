using System;
using System.IO;
using System.Diagnostics;
using DALNETEC_Core.Service;
using Helper_Versioning.DataTypes;
using Xunit;

namespace DALNETEC.Tests
{
    public class SoftwareUpdateTests
    {
        /// <summary>
        /// The stand-in update server serves Stable/Standard/ (UpdateServerUrl of App.config; this program is 3.0.0
        /// Standard, Stable) over HTTP on 8571 and HTTPS on 8572, where the download links lead.
        /// </summary>
        private static string Offer(string pVersion)
        {
            string dir = Path.Combine(TestEnvironment.Root, "updates" + pVersion, "Stable", "Standard");
            Directory.CreateDirectory(dir);
            new BuildServerVersionMetadata { SoftwareVersionNumber = new SoftwareVersionNumber(pVersion), RootPath = "http://127.0.0.1:8572/Stable/Standard" }
                .SaveMetadata(new FileInfo(Path.Combine(dir, "versionMD.xml")));
            File.WriteAllText(Path.Combine(dir, "setup.exe"), "setup " + pVersion);
            File.WriteAllText(Path.Combine(dir, "ChangeLog.txt"), "changes of " + pVersion);
            return Path.GetDirectoryName(Path.GetDirectoryName(dir));
        }

        /// <summary>
        /// The stand-in's self-signed certificate is made trusted for this user, as on a test machine
        /// (mono: cert-sync into its trust store; the real server has a CA-signed one).
        /// </summary>
        private static void TrustStandIn(int pPort)
        {
            string cer = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ".mono", "httplistener", pPort + ".cer");
            if (Type.GetType("Mono.Runtime") == null || !File.Exists(cer)) return;
            string pem = Path.Combine(TestEnvironment.Root, "standin.pem");
            File.WriteAllText(pem, "-----BEGIN CERTIFICATE-----\n" + Convert.ToBase64String(File.ReadAllBytes(cer), Base64FormattingOptions.InsertLineBreaks) + "\n-----END CERTIFICATE-----\n");
            using (var sync = Process.Start(new ProcessStartInfo("cert-sync", "--quiet --user \"" + pem + "\"") { UseShellExecute = false }))
            {
                sync.WaitForExit();
            }
        }

        [Fact]
        public void Check_FindsTheNewerVersion_AndDownloadsItsSetup_ButNotAnEqualOne()
        {
            var service = ServiceFactory.Instance.SoftwareUpdateService;
            var server = UpdateServer.Program.Start(Offer("3.1.0"), 8571);
            TrustStandIn(8572);
            try
            {
                var result = service.Check(true);
                Assert.True(result.UpdateAvailable);
                Assert.Equal("3.1.0", result.Latest.ToString());
                FileInfo setup = service.DownloadLatestSetupRoutine();
                Assert.Equal("setup 3.1.0", File.ReadAllText(setup.FullName));
            }
            finally { server.Stop(); }

            server = UpdateServer.Program.Start(Offer("3.0.0"), 8571);
            try
            {
                Assert.False(service.Check(true).UpdateAvailable);
            }
            finally { server.Stop(); }
        }
    }
}
