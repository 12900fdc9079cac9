/*
 * Runs the configuration services of ServiceFactory end to end. Register files are written byte by
 * byte into folders that act as an SD card or as the register behind a COM port, and are then read
 * into configurations, changed, sent, exported, stored as templates and validated. The services
 * rely on the working folder that MakeRoot sets and on the devices that UseDevices stores. Update
 * checks go to a local server that each test starts and stops, and each register gets its own
 * serial, 220-1 to 220-6.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using Common_Journal.General.Enumerals;
using DALNETEC_Core.Service;
using DALNETEC_Core.Service.Configuration;
using DALNETEC_Core.Service.Transfer;
using DALNETEC_DataAccessLayer.Helper;
using DALNETEC_ECRWrapper;
using DALNETEC_ECRWrapper.Driver.Helper;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.BaseData;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Export;
using MiriRex.DTO.SoftwareConfiguration;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using OfficeOpenXml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DALNETECConfig.Tests
{
    /// <summary>
    /// The configuration services, run through ServiceFactory in one working folder per test run
    /// (the relative folders of App.config, Executeables/1880/EcrCom.exe and the export templates are found
    /// from it, as from the program's start folder).
    /// </summary>
    public class ConfigurationServiceTests
    {
        /// <summary>
        /// Initialized once per test run; from then on every test shares this folder as the working
        /// directory.
        /// </summary>
        private static readonly string Root = MakeRoot();

        /// <summary>
        /// Copies EcrCom.exe with its ini and the export templates from the build output into a
        /// fresh temp folder, then makes that folder the working directory, so the relative paths
        /// the services use resolve inside it.
        /// </summary>
        private static string MakeRoot()
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string root = Path.Combine(Path.GetTempPath(), "DALNETECConfig.Tests." + Guid.NewGuid().ToString("N").Substring(0, 8));
            string tool = Directory.CreateDirectory(Path.Combine(root, "Executeables", "1880")).FullName;
            foreach (string name in new[] { "EcrCom.exe", "EcrCom.ini" })
                File.Copy(Path.Combine(bin, name), Path.Combine(tool, name));
            string templates = Directory.CreateDirectory(Path.Combine(root, "Service", "Configuration", "Export", "ExportTemplates")).FullName;
            foreach (string file in Directory.GetFiles(Path.Combine(bin, "Service", "Configuration", "Export", "ExportTemplates")))
                File.Copy(file, Path.Combine(templates, Path.GetFileName(file)));
            Environment.CurrentDirectory = root;
            Environment.SetEnvironmentVariable("DALNETEC_CONFIG_TEST_ROOT", root);
            return root;
        }

        /// <summary>
        /// The model is built here instead of fetched from the catalogue, so firmware is given as
        /// text such as 30.27.0 or 02.16.
        /// </summary>
        private static CashRegister Register(ECRModel pModel, string pFirmware, string pSerial)
        {
            // As the model catalogue (ManufacturerDao) describes a Sampos register.
            var model = new CashregisterModel { ModelName = pModel, SoftwareVersionNumber = new SoftwareVersionNumber(pFirmware), Serial = pSerial,
                Metadata = new CashregisterModelMetadata { AsEnum = pModel, Manufacturer = Manufacturer.Sampos, IsProgrammableViaInteralGUI = true } };
            return new CashRegister { CashregisterModel = model, CashregisterBaseInformation = new CashregisterBaseInformation { Name = "Bar" } };
        }

        /// <summary>The seven files of an ECR220 at their sizes, with the passwords, the first tax rate and one department (OBST) set.</summary>
        private static string Ecr220Folder(string pDir, byte pZPasswordHigh = 0x04)
        {
            Directory.CreateDirectory(pDir);
            var sizes = new[] { ("CLERK.ECR", 4), ("PLU.ECR", 2), ("PRG_MODE.ECR", 1683), ("S_MODE.ECR", 6828), ("DEPT.ECR", 182), ("GRP_HEAD.ECR", 13823), ("GRP_FOOT.ECR", 6911) };
            // Every file starts as zeros of its listed size; the next lines overwrite DEPT.ECR,
            // S_MODE.ECR and PRG_MODE.ECR.
            foreach (var (name, size) in sizes) File.WriteAllBytes(Path.Combine(pDir, name), new byte[size]);
            // DEPT.ECR is rewritten as 1 + 181 + 4 + 24 = 210 bytes, with the text OBST starting
            // at offset 182.
            File.WriteAllBytes(Path.Combine(pDir, "DEPT.ECR"), new byte[] { 1 }.Concat(new byte[181]).Concat(System.Text.Encoding.ASCII.GetBytes("OBST")).Concat(new byte[24]).ToArray());
            byte[] smode = File.ReadAllBytes(Path.Combine(pDir, "S_MODE.ECR"));
            // The password is stored low byte first: 0x30 * 256 + 0x39 = 12345.
            smode[16] = 0x39; smode[17] = 0x30; // programming password 12345
            smode[18] = 0xD2; smode[19] = pZPasswordHigh; // Z password 1234 (0x04D2)
            File.WriteAllBytes(Path.Combine(pDir, "S_MODE.ECR"), smode);
            byte[] prg = File.ReadAllBytes(Path.Combine(pDir, "PRG_MODE.ECR"));
            // Unlike the passwords, this value is high byte first: 0x4A * 256 + 0x38 = 19000.
            prg[0] = 0x4A; prg[1] = 0x38; // first tax rate 19000
            File.WriteAllBytes(Path.Combine(pDir, "PRG_MODE.ECR"), prg);
            return pDir;
        }

        /// <summary>
        /// Stores a software configuration with a manually chosen SD card folder and serial port,
        /// which the transfer services then use. Tests that only use COM pass an empty SD card
        /// path.
        /// </summary>
        private static void UseDevices(string pSdCard, int pComPort)
        {
            ServiceFactory.Instance.SoftwareConfigurationService.Store(new SoftwareConfigurationDTO
            {
                DeviceConfiguration = new DeviceConfigurationDTO
                {
                    SDDeviceDetection = ManualAuto.Manual, SDDevice = pSdCard,
                    SerialPortDetection = ManualAuto.Manual, SerialPort = pComPort
                }
            });
        }

        [Fact]
        public void ReadFromSdCard_ThenSendOverCom_WritesTheRegisterAndKeepsTheConfiguration()
        {
            var ecr220 = Register(ECRModel.ECR220, "30.27.0", "220-1");
            string sdCard = Ecr220Folder(Path.Combine(Root, "sd"));
            string register = Ecr220Folder(Path.Combine(Root, "Executeables", "1880", "Register", "COM7"));
            UseDevices(sdCard, 7);

            // Reads from the external medium, which is the sd folder. The COM7 folder prepared
            // above is the target of the send below.
            var config = ServiceFactory.Instance.ConfigurationTransferService.ReadConfigurationFromMedium(
                new ReadConfigurationParameter { Cashregister = ecr220, Medium = ECRCommunicationMedium.ExternalMedium });
            Assert.Equal("1234", config.SystemConfiguration.SystemSecurityOptions.ZModePassword);
            Assert.Equal(FileTransferDirection.Incoming, config.IncomingOutgoing);

            // Changing the Z password and adding PLU 202 gives the send something that shows up in
            // the register's files.
            config.SystemConfiguration.SystemSecurityOptions.ZModePassword = "4711";
            config.PLUConfiguration.Plus.Add(new PluDTO { PluID = 202, Name = "KRAEUTERTEE", DepartmentID = 1, Price = 260,
                StandardTaxrate = TaxrateFactory.GetStandardTaxrateByID(1), TakeOutTaxrate = TaxrateFactory.GetStandardTaxrateByID(1) });
            ServiceFactory.Instance.ConfigurationTransferService.SendConfiguration(
                new SendConfigurationParameter { CashRegister = ecr220, Configuration = config, Medium = ECRCommunicationMedium.Com });

            // Reading the COM7 folder directly with the driver shows what the send wrote there.
            var sent = DriverFactory.Instance.Read(ecr220, register);
            Assert.Equal("4711", sent.SystemConfiguration.SystemSecurityOptions.ZModePassword);
            // Trim drops any padding on the read-back name, so only the ID, name and price are
            // compared.
            Assert.Equal("202 KRAEUTERTEE 260", sent.PLUConfiguration.Plus.Select(p => $"{p.PluID} {p.Name.Trim()} {p.Price}").Single());
            // After the send, the local store holds exactly one configuration for this serial,
            // marked Outgoing. Its department OBST comes from the files read from the SD card.
            var stored = ServiceFactory.Instance.LocalConfigurationService.Load(
                new LoadConfigurationParameter { CashRegister = ecr220, ConfigurationSource = ConfigurationSource.DALNETEC3, MaxResults = 5 });
            Assert.Equal(FileTransferDirection.Outgoing, stored.Single().IncomingOutgoing);
            Assert.Equal("4711", stored.Single().SystemConfiguration.SystemSecurityOptions.ZModePassword);
            Assert.Equal("OBST", stored.Single().DepartmentConfiguration.Departments.Single().Name);
        }

        [Fact]
        public void ReadOverCom_TwoRegistersOneAfterTheOther_GivesEachItsOwnConfiguration()
        {
            var ecr220 = Register(ECRModel.ECR220, "30.27.0", "220-6");
            Ecr220Folder(Path.Combine(Root, "Executeables", "1880", "Register", "COM5"));
            // COM6 differs only in the high byte of the Z password: 0x05 * 256 + 0xD2 = 1490.
            Ecr220Folder(Path.Combine(Root, "Executeables", "1880", "Register", "COM6"), 0x05); // Z password 1490 (0x05D2)
            foreach (var (port, zPassword) in new[] { (5, "1234"), (6, "1490") })
            {
                // The stored port changes before each read, so each read must use the port that is
                // current at that moment.
                UseDevices("", port);
                var config = ServiceFactory.Instance.ConfigurationTransferService.ReadConfigurationFromMedium(
                    new ReadConfigurationParameter { Cashregister = ecr220, Medium = ECRCommunicationMedium.Com });
                Assert.Equal(zPassword, config.SystemConfiguration.SystemSecurityOptions.ZModePassword);
            }
        }

        [Fact]
        public void SendOverCom_WithNoRegisterOnThePort_FailsAndKeepsNothing()
        {
            var ecr220 = Register(ECRModel.ECR220, "30.27.0", "220-2");
            var config = DriverFactory.Instance.Read(ecr220, Ecr220Folder(Path.Combine(Root, "unsent")));
            // No register folder is made for COM9.
            UseDevices("", 9); // nothing answers on COM9

            // The failed send raises the COM wrapper's exception, and nothing is stored for this
            // register.
            Assert.Throws<DALNETEC_ComWrapper.Exception.ComException>(() => ServiceFactory.Instance.ConfigurationTransferService.SendConfiguration(
                new SendConfigurationParameter { CashRegister = ecr220, Configuration = config, Medium = ECRCommunicationMedium.Com }));
            Assert.Empty(ServiceFactory.Instance.LocalConfigurationService.Load(
                new LoadConfigurationParameter { CashRegister = ecr220, ConfigurationSource = ConfigurationSource.DALNETEC3, MaxResults = 5 }));
        }

        [Fact]
        public void SendOverCom_ToARegisterWithFewerClerksThanTheConfiguration_IsRefused()
        {
            var ecr220 = Register(ECRModel.ECR220, "30.27.0", "220-4");
            var config = DriverFactory.Instance.Read(ecr220, Ecr220Folder(Path.Combine(Root, "big")));
            // The finally block deletes the whole DALNETEC3/Transfer folder, so no later test
            // finds these files.
            string transfer = Ecr220Folder(Path.Combine(Root, "DALNETEC3", "Transfer", "PRGMODE")); // the configuration's files wait here
            string register = Ecr220Folder(Path.Combine(Root, "Executeables", "1880", "Register", "COM8"));
            byte[] smode = File.ReadAllBytes(Path.Combine(transfer, "S_MODE.ECR"));
            // The same array is written twice: with 20 into the transfer folder, then with 10 into
            // the register on COM8.
            smode[2] = 20; // the configuration needs 20 clerks, the register holds 10
            File.WriteAllBytes(Path.Combine(transfer, "S_MODE.ECR"), smode);
            smode[2] = 10;
            File.WriteAllBytes(Path.Combine(register, "S_MODE.ECR"), smode);
            UseDevices("", 8);
            try
            {
                // Sending a configuration that needs more clerks than the register holds is
                // refused as a MemoryAllocationException.
                Assert.Throws<DALNETEC_Core.Exceptions.MemoryAllocationException>(() => ServiceFactory.Instance.ConfigurationTransferService.SendConfiguration(
                    new SendConfigurationParameter { CashRegister = ecr220, Configuration = config, Medium = ECRCommunicationMedium.Com }));
            }
            finally { Directory.Delete(Path.GetDirectoryName(transfer), true); }
        }

        [Fact]
        public void ExportToExcel_WritesThePlusIntoTheirSheet()
        {
            var ecr120 = Register(ECRModel.ECR120, "02.16", "120-1");
            string dir = Directory.CreateDirectory(Path.Combine(Root, "ecr120")).FullName;
            // PRG_MODE.BIN is 403 bytes, all zero except byte 10.
            var prg = new byte[403];
            prg[10] = 1; // memory sharing: 200 PLUs
            File.WriteAllBytes(Path.Combine(dir, "PRG_MODE.BIN"), prg);
            // One 18-byte PLU record holds the name from offset 0, the department in byte 13 and
            // the price in byte 14 (0xFA = 250).
            var plu = new byte[18];
            System.Text.Encoding.ASCII.GetBytes("COFFEE").CopyTo(plu, 0);
            plu[13] = 3; plu[14] = 0xFA; // department 3, price 250
            File.WriteAllBytes(Path.Combine(dir, "PRG_PLU.BIN"), plu);
            // An all-zero 800-byte department file completes the three files read for an ECR120.
            File.WriteAllBytes(Path.Combine(dir, "PRG_DEPT.BIN"), new byte[800]);
            var config = DriverFactory.Instance.Read(ecr120, dir);

            var result = ServiceFactory.Instance.ECRConfigurationExportService.Export(new ConfigurationExportParameter
                { ConfigurationToExport = config, Register = ecr120, Format = ConfigurationExportFormat.Excel });

            using (var package = new ExcelPackage(result.OutputFile))
            {
                // Row 1 holds the headers and row 2 the first PLU; column 3 holds the name and
                // column 2 the department.
                var plus = package.Workbook.Worksheets[4];
                Assert.Equal("Name", plus.Cells[1, 3].Text);
                Assert.Equal("COFFEE", plus.Cells[2, 3].Text);
                Assert.Equal("3", plus.Cells[2, 2].Text);
            }
        }

        [Fact]
        public void CustomTemplate_IsStoredAndLoadedAgain()
        {
            var config = DriverFactory.Instance.Read(Register(ECRModel.ECR220, "30.27.0", "220-3"), Ecr220Folder(Path.Combine(Root, "tpl")));
            config.ConfigurationName = "Sommer";
            // The configuration is stored as a custom template, and GetAll finds it again by its
            // ConfigurationName.
            ServiceFactory.Instance.TemplateService.StoreAsCustomTemplate(config);

            var loaded = ServiceFactory.Instance.TemplateService.GetAll().Single(t => t.ConfigurationName == "Sommer");
            // The template keeps the values read from the files: programming password 12345 from
            // S_MODE.ECR and OBST from DEPT.ECR.
            Assert.Equal("12345", loaded.SystemConfiguration.SystemSecurityOptions.ProgrammModePassword);
            Assert.Equal("OBST", loaded.DepartmentConfiguration.Departments.Single().Name);
        }

        [Fact]
        public void GetECRFunctionByName_GivesTheRegistersFunctionWithItsMetadata_OrRefusesAnUnknownName()
        {
            var ecr220 = Register(ECRModel.ECR220, "30.27.0", "220-5");
            // The files are written to the folder DaoDirectoryHelper gives for this register, so
            // its configuration is there when the service is asked.
            Ecr220Folder(DaoDirectoryHelper.GetCashregisterConfigurationPath(ecr220));
            var service = ServiceFactory.Instance.LocalCashRegisterService;

            // Function_Card resolves to external code 5 and is classified as a payment; an unknown
            // name throws ArgumentException.
            var card = service.GetECRFunctionByName(ecr220, "Function_Card");
            Assert.Equal(5, card.ExternalFunctionCode);
            Assert.Equal(FunctionClassificationType.FunctionClassificationTypes_Payment, card.FunctionMetadata.FunctionClassificationType);
            Assert.Throws<ArgumentException>(() => service.GetECRFunctionByName(ecr220, "Function_Teleport"));
        }

        [Fact]
        public void ValidateLogo_ChecksSizeAndColourDepthPerModel()
        {
            var hermes = new CashRegister { CashregisterModel = new CashregisterModel { ModelName = ECRModel.HERMES100 } };
            string good = Path.Combine(Root, "good.bmp"), wrong = Path.Combine(Root, "wrong.bmp");
            // The good image is 384 x 288 at 1 bit per pixel. The wrong one differs in height and
            // colour depth and gets two messages.
            using (var b = new Bitmap(384, 288, PixelFormat.Format1bppIndexed)) b.Save(good, ImageFormat.Bmp);
            using (var b = new Bitmap(384, 100, PixelFormat.Format24bppRgb)) b.Save(wrong, ImageFormat.Bmp);
            var service = ServiceFactory.Instance.ValidationService;

            Assert.Empty(service.ValidateLogo(new ECRLogoDTO { Filename = good }, hermes, true));
            Assert.Equal(2, service.ValidateLogo(new ECRLogoDTO { Filename = wrong }, hermes, true).Count);
            // With false, the same good image is checked against a 144 pixel high footer and fails
            // on height alone.
            Assert.Single(service.ValidateLogo(new ECRLogoDTO { Filename = good }, hermes, false)); // the footer is 144 high
            hermes.CashregisterModel.ModelName = ECRModel.ECR120;
            // A model without rules gives a single message, not an empty list.
            Assert.Equal("no validationRules for model", service.ValidateLogo(new ECRLogoDTO { Filename = good }, hermes, true).Single());
        }
        [Fact]
        public void UpdateCheck_FindsANewerVersionOnTheServerAndDownloadsItsSetup_AndNoneWithTheServerGone()
        {
            // The stand-in server on the loopback address of App.config's UpdateServerUrl (https on the port after it).
            string served = Directory.CreateDirectory(Path.Combine(Root, "server", "Stable", "Standard")).FullName;
            // The server serves the server folder and is started with port 8581, while the
            // metadata's RootPath points at 8582.
            var listener = UpdateServer.Program.Start(Path.Combine(Root, "server"), 8581);
            var service = ServiceFactory.Instance.SoftwareUpdateService;
            // Accepts any certificate for the whole process, so the self-signed one passes; the
            // setting stays in force after this test.
            ServicePointManager.ServerCertificateValidationCallback = (pSender, pCert, pChain, pErrors) => true; // its self-signed certificate
            try
            {
                var offered = new BuildServerVersionMetadata { SoftwareVersionNumber = new SoftwareVersionNumber(3, 0, 0), RootPath = "http://127.0.0.1:8582/Stable/Standard" };
                offered.SaveMetadata(new FileInfo(Path.Combine(served, "versionMD.xml")));
                // Check(true) reads versionMD.xml from the served folder and compares the offered
                // version with the running one.
                Assert.False(service.Check(true).UpdateAvailable); // the running version 3.0.0 is the latest

                offered.SoftwareVersionNumber = new SoftwareVersionNumber(3, 1, 0);
                offered.SaveMetadata(new FileInfo(Path.Combine(served, "versionMD.xml")));
                File.WriteAllBytes(Path.Combine(served, "setup.exe"), new byte[] { 77, 90, 1 });
                var result = service.Check(true);
                Assert.True(result.UpdateAvailable);
                Assert.Equal("3.1.0", result.Latest.ToString());

                // The downloaded file is compared byte for byte with the served setup.exe.
                Assert.Equal(new byte[] { 77, 90, 1 }, File.ReadAllBytes(service.DownloadLatestSetupRoutine().FullName));
            }
            finally
            {
                // Stopping the server in finally frees the port for the next test even when an
                // assertion fails.
                listener.Stop();
            }
            // With the server stopped, the check gives no Latest and the download returns null
            // instead of throwing.
            Assert.Null(service.Check(true).Latest); // the server is gone
            Assert.Null(service.DownloadLatestSetupRoutine());
        }

        [Fact]
        public void UpdateCheck_DownloadsTheSetupFromAnHttpsRoot()
        {
            string served = Directory.CreateDirectory(Path.Combine(Root, "serverHttps", "Stable", "Standard")).FullName;
            var listener = UpdateServer.Program.Start(Path.Combine(Root, "serverHttps"), 8581);
            var service = ServiceFactory.Instance.SoftwareUpdateService;
            ServicePointManager.ServerCertificateValidationCallback = (pSender, pCert, pChain, pErrors) => true;
            try
            {
                var offered = new BuildServerVersionMetadata { SoftwareVersionNumber = new SoftwareVersionNumber(3, 1, 0), RootPath = "https://127.0.0.1:8582/Stable/Standard" };
                offered.SaveMetadata(new FileInfo(Path.Combine(served, "versionMD.xml")));
                File.WriteAllBytes(Path.Combine(served, "setup.exe"), new byte[] { 77, 90, 2 });
                Assert.True(service.Check(true).UpdateAvailable);
                Assert.Equal(new byte[] { 77, 90, 2 }, File.ReadAllBytes(service.DownloadLatestSetupRoutine().FullName));
            }
            finally
            {
                listener.Stop();
            }
        }
    }
}
