using System;
using System.Collections.Generic;
using System.IO;
using DALNETEC_ComWrapper;
using DALNETEC_ComWrapper.Exception;
using MiriRex.Enum.SoftwareSwitches;
using Xunit;

namespace DALNETEC.Tests
{
    public class ComWrapperTests
    {
        [Fact]
        public void DownloadAndUpload_MoveTheEcrFilesThroughEcrCom()
        {
            string register = TestEnvironment.Register(3);
            File.WriteAllBytes(Path.Combine(register, "CLERK.ECR"), new byte[] { 1, 2, 3 });
            ComDriverFactory.Instance.SetComport(3, 19200);

            FileInfo clerk = ComDriverFactory.Instance.Download(ECRConfigurationFileType.Clerk);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(clerk.FullName));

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
            bool windows = Environment.OSVersion.Platform == PlatformID.Win32NT;
            Assert.Equal(windows ? "801" : "1", e.ErrorCode);
            Assert.Contains(windows ? "The specified file cannot be opened." : "It was discontinued while processing it.", e.Message);
        }
    }
}
