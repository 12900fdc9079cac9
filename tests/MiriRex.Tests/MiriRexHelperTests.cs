/*
 * Unit tests of the MiriRex helper and DTO classes, each feeding one small input whose expected
 * result can be worked out by hand. Most tests are pure calls. The directory tests use a uniquely
 * named temp folder that is removed in finally. The AppConfigHelper folder test sets an
 * environment variable on the whole process, and it stays set for the rest of the run.
 */
using System;
using System.IO;
using Common_Journal.General.Enumerals;
using Helper_Versioning.DataTypes;
using Helper_Versioning.DataTypes.SoftwareRelease;
using MiriRex.Enum;
using MiriRex.Helper;
using Xunit;

namespace MiriRex.Tests
{
    public class MiriRexHelperTests
    {
        [Fact]
        public void AppConfigHelperGivesTheFoldersOfTheConfig()
        {
            // Every folder checked below is derived from this root.
            Environment.SetEnvironmentVariable("MIRIREX_TEST_ROOT", "/r");
            Assert.Equal("/r/Data", AppConfigHelper.ReadDirectory(DirectoryType.AppRoot));
            Assert.Equal("/r/ECR", AppConfigHelper.ReadDirectory(DirectoryType.ECR));
            Assert.Equal("/r/Temp", AppConfigHelper.ReadDirectory(DirectoryType.TEMP));
            // CashRegisters lies under the AppRoot folder, not directly under the root, hence the
            // combine with "/r/Data".
            Assert.Equal(System.IO.Path.Combine("/r/Data", "CashRegisters"), AppConfigHelper.ReadDirectory(DirectoryType.CashRegisters));
        }

        [Fact]
        public void AppConfigHelperReadsTheSoftwareInformation()
        {
            var info = AppConfigHelper.GetSoftwareInformation();
            // The parts are joined by hand, so only Major, Minor and FixLevel are compared.
            Assert.Equal("3.12.0", info.Version.Major + "." + info.Version.Minor + "." + info.Version.FixLevel);
            Assert.Equal(ReleaseStadium.Beta, info.Stadium);
            Assert.Equal(ProductVariant.NotSet, info.ProductVariant);
        }

        [Fact]
        public void VersionComparerComparesPartByPart()
        {
            // Parts compare as numbers: 10 > 9 puts 3.10.0 above 3.9.9, whereas an ordinal string
            // comparison would rank "3.9.9" higher.
            Assert.True(VersionComparer.AtLeast("3.10.0", "3.9.9"));
            // Two-part versions compare the same way.
            Assert.True(VersionComparer.SmallerThan("3.9", "3.10"));
            // The first part decides: 2 < 3, whatever follows.
            Assert.False(VersionComparer.AtLeast("2.99.1", "3.0.0"));
            // A four-part version compared with a three-part one throws instead of giving a
            // result.
            Assert.Throws<ArgumentOutOfRangeException>(() => VersionComparer.Compare("1.2.3.4", "1.2.3"));
        }

        [Fact]
        public void ECRBinaryFileWritesAnOddCountOfHexDigitsInWholeBytes()
        {
            var file = new ECRBinaryFile { Content = new System.Collections.Generic.List<byte>() };
            // 0x10000 has five hex digits; padded to six, they fill three bytes, written low byte
            // first: 00 00 01.
            file.Add(0x10000, DataFormat.HexNumber);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x01 }, file.Content);
        }

        [Fact]
        public void ECRBinaryFileWritesANumberAsBitsInItsWidth()
        {
            // 2 in two bits (0, 1), then a set flag in bit 2.
            var file = new ECRBinaryFile { Content = new System.Collections.Generic.List<byte>() };
            // The value 2 is binary 10, so the two-bit field sets bit 1.
            file.Add(2, 2, true);
            // The flag takes the next free bit, bit 2, in the same byte: 0b010 | 0b100 = 0x06, and
            // Content stays one byte long.
            file.Add(true);
            Assert.Equal(new byte[] { 0x06 }, file.Content);
        }

        [Fact]
        public void CopyDirectoryRecursiveKeepsNestedFoldersInPlace()
        {
            string root = Path.Combine(Path.GetTempPath(), "dircopy_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(root, "src", "a", "b"));
            try
            {
                // The source folder itself is copied under the target, so the copy appears as
                // out/src.
                DirectoryHelper.CopyDirectoryRecursive(Path.Combine(root, "src"), Path.Combine(root, "out"));
                Assert.True(Directory.Exists(Path.Combine(root, "out", "src", "a", "b")));
                // A copy that flattened the tree would put b directly under src; the a/b nesting
                // has to be kept.
                Assert.False(Directory.Exists(Path.Combine(root, "out", "src", "b")));
            }
            finally { Directory.Delete(root, true); }
        }

        [Fact]
        public void CreateUniqueNameGivesAFreeNameInTheFilesFolder()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "unique_" + Guid.NewGuid().ToString("N"))).FullName;
            try
            {
                // Two existing files that the returned name must avoid.
                File.WriteAllText(Path.Combine(dir, "j.ej"), "1");
                File.WriteAllText(Path.Combine(dir, "j_1.ej"), "2");
                var free = FileHelper.CreateUniqueNameInCurrentDirectory(new FileInfo(Path.Combine(dir, "j.ej")));
                Assert.Equal(dir, free.DirectoryName);
                Assert.False(free.Exists);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void ConfigurationsCompareByValue()
        {
            // Differs from a default instance only in its decimal point symbol.
            var comma = new DTO.ConfigurationTypes.NumberHandlingSettingsDTO { DecimalPointSymbol = ECRConfigurationSwitches.DecimalPointSymbol.Comma };
            // The cast selects the typed IEquatable Equals rather than object.Equals.
            Assert.False(((IEquatable<DTO.ConfigurationTypes.NumberHandlingSettingsDTO>)new DTO.ConfigurationTypes.NumberHandlingSettingsDTO()).Equals(comma));
            // Configurations made with the default constructor (no logo, no department list) and null.
            Assert.True(new DTO.Configuration.Logo.ECRLogoConfigurationDTO().Equals(new DTO.Configuration.Logo.ECRLogoConfigurationDTO()));
            // Comparing with null gives false instead of throwing.
            Assert.False(new DTO.Configuration.Logo.ECRLogoConfigurationDTO().Equals((object)null));
            Assert.False(new DTO.Configuration.Logo.ECRLogoDTO().Equals((object)null));
            // Two DTO namespaces each hold a logo configuration type, and the default instances of
            // each compare equal.
            Assert.True(new DTO.ConfigurationTypes.ECRLogoConfigurationDTO().Equals(new DTO.ConfigurationTypes.ECRLogoConfigurationDTO()));
            Assert.True(new DTO.ConfigurationTypes.ECRDepartmentConfigurationDTO().Equals(new DTO.ConfigurationTypes.ECRDepartmentConfigurationDTO()));
        }

        [Fact]
        public void CustomerDataWithALocationBinarySerializes()
        {
            var customer = new DTO.Cashregister.Customer.CustomerData { Name = "Shop", Location = new DTO.Cashregister.Customer.LocationDTO { Street = "Main St", StreetNumber = 5 } };
            // BinaryFormatter needs both CustomerData and its nested LocationDTO to be
            // serializable; the check reads the street from the nested object after the round
            // trip.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            using (var stream = new MemoryStream())
            {
                formatter.Serialize(stream, customer);
                // Rewinds so that Deserialize starts at the beginning of what was just written.
                stream.Position = 0;
                Assert.Equal("Main St", ((DTO.Cashregister.Customer.CustomerData)formatter.Deserialize(stream)).Location.Street);
            }
        }

        [Fact]
        public void ValueConverterScalesTaxRatesByModel()
        {
            // ECR120 rates are in thousandths of a percent: 19000 / 1000 = 19.
            Assert.Equal(19.0, ValueConverter.ECRIntegerPercentToPercent(19000, ECRModel.ECR120));
            // Without a model the scale is hundredths: 1900 / 100 = 19.
            Assert.Equal(19.0, ValueConverter.ECRIntegerPercentToPercent(1900));
            // The reverse conversions: 7 * 1000 for ECR120, and 7 * 100 without a model.
            Assert.Equal(7000, ValueConverter.PercentToECRInteger(7, ECRModel.ECR120));
            Assert.Equal(700, ValueConverter.PercentToECRInteger(7));
        }
    }
}
