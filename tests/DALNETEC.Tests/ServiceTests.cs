using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using Common_Journal.General.Enumerals;
using DALNETEC_Core.Service;
using DALNETEC_Core.Service.Configuration;
using DALNETEC_Core.Service.Transfer;
using DALNETEC_DataAccessLayer;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Export;
using MiriRex.DTO.SoftwareConfiguration;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using OfficeOpenXml;
using Xunit;

namespace DALNETEC.Tests
{
    public class ServiceTests
    {
        /// <summary>The register's folder (SD card) is named in the software configuration, as the user sets it.</summary>
        private static CashregisterConfiguration ReadFromFolder(CashRegister pRegister, string pFolder)
        {
            ServiceFactory.Instance.SoftwareConfigurationService.Store(new SoftwareConfigurationDTO
            {
                DeviceConfiguration = new DeviceConfigurationDTO { SDDeviceDetection = ManualAuto.Manual, SDDevice = pFolder, SerialPortDetection = ManualAuto.Manual, SerialPort = 4 }
            });
            return ServiceFactory.Instance.ConfigurationTransferService.ReadConfigurationFromMedium(new ReadConfigurationParameter { Cashregister = pRegister, Medium = ECRCommunicationMedium.ExternalMedium });
        }

        [Fact]
        public void Configuration_IsReadFromTheRegistersFolder_AndSentBackThroughEcrCom()
        {
            var register = DaoFactory.Instance.CashRegisterDao.CreateUpdate(Registers.Ecr220("ECR220400"));
            var config = ReadFromFolder(register, Registers.Ecr220Folder(Registers.NewFolder("sd")));
            Assert.Equal("12345", config.SystemConfiguration.SystemSecurityOptions.ProgrammModePassword);
            Assert.Equal(FileTransferDirection.Incoming, config.IncomingOutgoing);

            // The register on COM4 holds the same files; the changed Z password goes out to it.
            string com4 = Registers.Ecr220Folder(TestEnvironment.Register(4));
            config.SystemConfiguration.SystemSecurityOptions.ZModePassword = "4711";
            ServiceFactory.Instance.ConfigurationTransferService.SendConfiguration(new SendConfigurationParameter { CashRegister = register, Configuration = config, Medium = ECRCommunicationMedium.Com });

            var sent = ReadFromFolder(register, com4);
            Assert.Equal("4711", sent.SystemConfiguration.SystemSecurityOptions.ZModePassword);
            Assert.Contains(ServiceFactory.Instance.LocalConfigurationService.Load(new LoadConfigurationParameter { CashRegister = register, ConfigurationSource = ConfigurationSource.DALNETEC3, MaxResults = 5 }),
                c => c.IncomingOutgoing == FileTransferDirection.Outgoing);
        }

        [Fact]
        public void Configuration_IsExportedToExcel()
        {
            string root = TestEnvironment.Root;
            string template = Path.Combine("Service", "Configuration", "Export", "ExportTemplates", "Config_ECR-120.xlsx");
            Directory.CreateDirectory(Path.GetDirectoryName(template));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, template), template, true);
            string folder = Registers.NewFolder("ecr120");
            var prg = new byte[403];
            prg[10] = 1; // memory sharing: 200 PLUs
            File.WriteAllBytes(Path.Combine(folder, "PRG_MODE.BIN"), prg);
            var plu = new byte[18];
            System.Text.Encoding.ASCII.GetBytes("COFFEE").CopyTo(plu, 0);
            plu[13] = 3; plu[14] = 0xFA;
            File.WriteAllBytes(Path.Combine(folder, "PRG_PLU.BIN"), plu);
            File.WriteAllBytes(Path.Combine(folder, "PRG_DEPT.BIN"), new byte[800]);
            var model = DaoFactory.Instance.ManufacturerDao.GetModel(ECRModel.ECR120, new SoftwareVersionNumber(2, 16, 0));
            model.Serial = "ECR120500";
            var register = DaoFactory.Instance.CashRegisterDao.CreateUpdate(new CashRegister { CashregisterModel = model });

            var result = ServiceFactory.Instance.ECRConfigurationExportService.Export(new ConfigurationExportParameter
            {
                Register = register, Format = ConfigurationExportFormat.Excel, ConfigurationToExport = ReadFromFolder(register, folder)
            });

            using (var package = new ExcelPackage(result.OutputFile))
            {
                var sheet = package.Workbook.Worksheets[4];
                Assert.Equal("Name", sheet.Cells[1, 3].Text);
                Assert.Equal("COFFEE", sheet.Cells[2, 3].Text);
            }
        }

        [Fact]
        public void CustomTemplate_IsStoredAndLoaded()
        {
            string root = TestEnvironment.Root;
            ServiceFactory.Instance.TemplateService.StoreAsCustomTemplate(new CashregisterConfiguration { ConfigurationName = "Bistro" });
            Assert.Contains(ServiceFactory.Instance.TemplateService.GetAll(), c => c.ConfigurationName == "Bistro");
        }

        [Fact]
        public void Logo_IsCheckedForTheModelsSizeAndDepth()
        {
            string root = TestEnvironment.Root;
            var register = new CashRegister { CashregisterModel = new MiriRex.DTO.Cashregister.ECRModel.CashregisterModel { ModelName = ECRModel.HERMES100 } };
            string good = Path.Combine(root, "good.bmp"), bad = Path.Combine(root, "bad.bmp");
            using (var b = new Bitmap(384, 288, PixelFormat.Format1bppIndexed)) b.Save(good, ImageFormat.Bmp);
            using (var b = new Bitmap(100, 100, PixelFormat.Format24bppRgb)) b.Save(bad, ImageFormat.Bmp);

            Assert.Empty(ServiceFactory.Instance.ValidationService.ValidateLogo(new ECRLogoDTO { Filename = good }, register, true));
            Assert.Equal(2, ServiceFactory.Instance.ValidationService.ValidateLogo(new ECRLogoDTO { Filename = bad }, register, true).Count);
            Assert.Single(ServiceFactory.Instance.ValidationService.ValidateLogo(new ECRLogoDTO { Filename = good }, register, false));
        }
    }
}
