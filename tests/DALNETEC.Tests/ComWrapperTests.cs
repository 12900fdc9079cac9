/*
 * Drives the EcrCom tool through the COM wrapper against register folders prepared per port. The
 * tests download all configuration files, upload one back, and turn a failed transfer into a
 * ComException that carries the tool's code and message.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DALNETEC_ComWrapper;
using DALNETEC_ComWrapper.Exception;
using MiriRex.Enum.SoftwareSwitches;
using Xunit;

namespace DALNETEC.Tests
{
    public class ComWrapperTests
    {
        [Fact]
        public void DownloadAllAndUpload_MoveTheEcrFilesThroughEcrCom()
        {
            string register = TestEnvironment.Register(3);
            // Each file's third byte is the length of its name, so CLERK.ECR holds 1, 2, 5 and the
            // files can be told apart after download.
            foreach (string name in new[] { "S_MODE", "GRP_HEAD", "GRP_FOOT", "PRG_MODE", "DEPT", "PLU", "CLERK" })
                File.WriteAllBytes(Path.Combine(register, name + ".ECR"), new byte[] { 1, 2, (byte)name.Length });
            // The factory singleton keeps this port for the download and upload that follow.
            ComDriverFactory.Instance.SetComport(3);

            List<FileInfo> files = ComDriverFactory.Instance.DownloadAllFiles();
            Assert.Equal(7, files.Count);
            Assert.Equal(new byte[] { 1, 2, 5 }, File.ReadAllBytes(files.Single(f => f.Name == "CLERK.ECR").FullName));

            // Upload copies PLU.ECR from this PC folder into the port 3 register folder and
            // overwrites the PLU.ECR written above.
            string pc = Directory.CreateDirectory(Path.Combine(TestEnvironment.Root, "upload")).FullName;
            File.WriteAllBytes(Path.Combine(pc, "PLU.ECR"), new byte[] { 9, 8 });
            ComDriverFactory.Instance.Upload(new List<FileInfo> { new FileInfo(Path.Combine(pc, "PLU.ECR")) });
            Assert.Equal(new byte[] { 9, 8 }, File.ReadAllBytes(Path.Combine(register, "PLU.ECR")));
        }

        [Fact]
        public void FailingTransfer_ComesBackAsTheToolsMessage()
        {
            // Port 5 has a register without a DEPT.ECR: the tool ends with 0x801 ("cannot be opened");
            // on Linux only the low byte of an exit code reaches the caller (0x01).
            TestEnvironment.Register(5);
            var wrapper = new EcrComWrapper(Path.Combine("Executeables", "1880", "EcrCom.exe"),
                Directory.CreateDirectory(Path.Combine(TestEnvironment.Root, "fail")).FullName + Path.DirectorySeparatorChar);
            var e = Assert.Throws<ComException>(() => wrapper.Download(ECRConfigurationFileType.Department, 5, 19200));
            // The expected code and text differ by platform because of the exit code truncation
            // described above.
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            Assert.Equal(windows ? "801" : "1", e.ErrorCode);
            Assert.Contains(windows ? "The specified file cannot be opened." : "It was discontinued while processing it.", e.Message);
        }
    }
}
