/*
 * Round-trip tests of the register configuration driver. Each test builds a register folder on
 * disk and reads it through DriverFactory.Instance. Most then edit the returned configuration,
 * write it back, read again, and check that the edited values changed while untouched ones
 * survived. The ECR220 tests share MakeFolder, whose byte offsets and byte orders the asserts rely
 * on; the ECR120 test lays out its own three files. Every test works in a uniquely named temp
 * folder that it deletes in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common_Journal.General.Enumerals;
using DALNETEC_ECRWrapper;
using Helper_Versioning.DataTypes;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Cashregister.ECRModel;
using MiriRex.DTO.Configuration.Clerk;
using Xunit;

namespace MiriRex.Tests
{
    public class ECRWrapperTests
    {
        /// <summary>
        /// A fresh model description for each call, so a change one read or write makes to it never
        /// reaches the next call.
        /// </summary>
        private static CashRegister Ecr220()
        {
            return new CashRegister { CashregisterModel = new CashregisterModel { ModelName = ECRModel.ECR220, SoftwareVersionNumber = new SoftwareVersionNumber(30, 27, 0) } };
        }

        /// <summary>
        /// A register folder as EcrCom leaves it: the seven files of the ECR220 at their sizes, with
        /// three clerks and one department (OBST).
        /// </summary>
        private static string MakeFolder()
        {
            // The GUID suffix gives every call its own folder, so no two tests share files.
            string dir = Path.Combine(Path.GetTempPath(), "ecr220_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // All seven files are first written zero-filled at these sizes; CLERK and DEPT are
            // then overwritten below with longer contents.
            var sizes = new[] { ("CLERK.ECR", 4), ("PLU.ECR", 2), ("PRG_MODE.ECR", 1683), ("S_MODE.ECR", 6828), ("DEPT.ECR", 182), ("GRP_HEAD.ECR", 13823), ("GRP_FOOT.ECR", 6911) };
            foreach (var (name, size) in sizes) File.WriteAllBytes(Path.Combine(dir, name), new byte[size]);
            // Count byte 3 plus 75 zeros makes 76 bytes, which is the 4-byte header plus three
            // 24-byte clerk records (4 + 3 * 24 = 76), the same layout the size check after
            // writing assumes.
            File.WriteAllBytes(Path.Combine(dir, "CLERK.ECR"), new byte[] { 3 }.Concat(new byte[75]).ToArray());
            // Count byte 1, zeros up to offset 182, then one 28-byte record whose first four bytes
            // are the name: 182 + 28 = 210 bytes.
            File.WriteAllBytes(Path.Combine(dir, "DEPT.ECR"), new byte[] { 1 }.Concat(new byte[181]).Concat(Encoding.ASCII.GetBytes("OBST")).Concat(new byte[24]).ToArray());
            // S_MODE is read back and patched in place, so the rest of its 6828 zero bytes stays
            // as written.
            byte[] smode = File.ReadAllBytes(Path.Combine(dir, "S_MODE.ECR"));
            // 0x39 + 0x30 * 256 = 57 + 12288 = 12345.
            smode[16] = 0x39; smode[17] = 0x30; // programming password 12345, low byte first
            // 0xD2 + 0x04 * 256 = 210 + 1024 = 1234, also low byte first.
            smode[18] = 0xD2; smode[19] = 0x04; // Z password 1234
            File.WriteAllBytes(Path.Combine(dir, "S_MODE.ECR"), smode);
            byte[] prg = File.ReadAllBytes(Path.Combine(dir, "PRG_MODE.ECR"));
            // Unlike S_MODE, this value is big-endian: 0x4A * 256 + 0x38 = 18944 + 56 = 19000.
            prg[0] = 0x4A; prg[1] = 0x38; // first tax rate 19000, high byte first
            File.WriteAllBytes(Path.Combine(dir, "PRG_MODE.ECR"), prg);
            return dir;
        }

        [Fact]
        public void ReadsAndWritesTheConfigurationOfAnEcr220Folder()
        {
            string dir = MakeFolder();
            try
            {
                var config = DriverFactory.Instance.Read(Ecr220(), dir);
                Assert.Equal("12345", config.SystemConfiguration.SystemSecurityOptions.ProgrammModePassword);
                Assert.Equal("1234", config.SystemConfiguration.SystemSecurityOptions.ZModePassword);
                // The first two PRG_MODE bytes surface raw and unscaled at index 1 of TaxRates,
                // not at index 0.
                Assert.Equal(19000, config.SystemConfiguration.TaxConfiguration.TaxRates[1].Rate);
                Assert.Equal("OBST", config.DepartmentConfiguration.Departments.Single().Name);

                // The four edits land in four different files: S_MODE, PRG_MODE, CLERK and DEPT.
                config.SystemConfiguration.SystemSecurityOptions.ZModePassword = "4711";
                config.SystemConfiguration.TaxConfiguration.TaxRates[2].Rate = 7000;
                config.ClerkConfiguration.Clerks.Add(new ClerkDTO { Name = "ANNA", Pin = "1234" });
                config.DepartmentConfiguration.Departments[0].Name = "KUCHEN";
                // Writes into the same folder that is read again next; the size check below looks
                // for the written files in its PRGMODE subfolder.
                DriverFactory.Instance.WriteConfig(Ecr220(), config, dir);
                var again = DriverFactory.Instance.Read(Ecr220(), dir);
                Assert.Equal("4711", again.SystemConfiguration.SystemSecurityOptions.ZModePassword);
                // The programming password sits next to the Z password, so this checks that
                // writing one left the other intact.
                Assert.Equal("12345", again.SystemConfiguration.SystemSecurityOptions.ProgrammModePassword);
                Assert.Equal(7000, again.SystemConfiguration.TaxConfiguration.TaxRates[2].Rate);
                // The added clerk follows the three read from CLERK.ECR, hence index 3.
                Assert.Equal("ANNA", again.ClerkConfiguration.Clerks[3].Name);
                Assert.Equal("1234", again.ClerkConfiguration.Clerks[3].Pin);
                Assert.Equal("KUCHEN", again.DepartmentConfiguration.Departments.Single().Name);
                // CLERK grows to 4 + 4 * 24 = 100 bytes for four clerks, PLU keeps its 2 bytes,
                // and DEPT stays at 182 + 28 = 210, so renaming the one department doesn't change
                // its record length.
                Assert.Equal(new long[] { 4 + 4 * 24, 2, 182 + 28 }, new[] { "CLERK", "PLU", "DEPT" }.Select(f => new FileInfo(Path.Combine(dir, "PRGMODE", f + ".ECR")).Length));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void WritesAndReadsBackTheOrderReceiptSettingOfAnEcr220Plu()
        {
            string dir = MakeFolder();
            try
            {
                var config = DriverFactory.Instance.Read(Ecr220(), dir);
                // A rate object with only TaxID set, shared by the standard and take-out rate of
                // the new PLU.
                var tax = new MiriRex.DTO.Configuration.System.TaxConfig.TaxRate { TaxID = 1 };
                // Added to a list read from a PLU.ECR that holds only its 2 zero bytes.
                config.PLUConfiguration.Plus.Add(new MiriRex.DTO.Configuration.Plu.PluDTO { PluID = 7, Name = "KAFFEE", DepartmentID = 1, StandardTaxrate = tax, TakeOutTaxrate = tax, OrderRec = MiriRex.Enum.ECRConfigurationSwitches.OrderRec.Yes });
                DriverFactory.Instance.WriteConfig(Ecr220(), config, dir);
                var again = DriverFactory.Instance.Read(Ecr220(), dir);
                // Single with the ID predicate fails if PLU 7 is missing or appears twice after
                // the reread.
                Assert.Equal(MiriRex.Enum.ECRConfigurationSwitches.OrderRec.Yes, again.PLUConfiguration.Plus.Single(p => p.PluID == 7).OrderRec);
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void WritesAndReadsBackTheTaxRatesOfAnEcr220Department()
        {
            string dir = MakeFolder();
            try
            {
                var config = DriverFactory.Instance.Read(Ecr220(), dir);
                var department = config.DepartmentConfiguration.Departments.Single();
                // Different IDs for the standard rate (2) and the take-out rate (0), so a swap of
                // the two fields would fail the check.
                department.Taxrate = DALNETEC_ECRWrapper.Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(2);
                department.TakeOutTaxrate = DALNETEC_ECRWrapper.Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(0);
                DriverFactory.Instance.WriteConfig(Ecr220(), config, dir);
                var again = DriverFactory.Instance.Read(Ecr220(), dir).DepartmentConfiguration.Departments.Single();
                // Compares the TaxIDs of the reread rates, not the rate objects themselves.
                Assert.Equal(new[] { 2, 0 }, new[] { again.Taxrate.TaxID, again.TakeOutTaxrate.TaxID });
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void ReadsAndWritesTheConfigurationOfAnEcr120Folder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ecr120_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                // A 403-byte PRG_MODE.BIN that is zero except for the bytes set below.
                var prg = new byte[403];
                prg[10] = 0; // memory sharing: 200 PLUs
                // 0x1234 is stored low byte first and comes back as the text of its hex digits,
                // "1234", not as the decimal 4660.
                prg[44] = 0x34; prg[45] = 0x12; // calculation mode password 1234
                File.WriteAllBytes(Path.Combine(dir, "PRG_MODE.BIN"), prg);
                // One 18-byte PLU record: the name from offset 0, the department at 13 and the
                // price at 14.
                var plu = new byte[18];
                System.Text.Encoding.ASCII.GetBytes("COFFEE").CopyTo(plu, 0);
                // 0xFA = 250, read back as Price 250.
                plu[13] = 3; plu[14] = 0xFA; // department 3, price 250
                File.WriteAllBytes(Path.Combine(dir, "PRG_PLU.BIN"), plu);
                // 800 zero bytes for the departments.
                File.WriteAllBytes(Path.Combine(dir, "PRG_DEPT.BIN"), new byte[800]);
                var ecr120 = new CashRegister { CashregisterModel = new CashregisterModel { ModelName = ECRModel.ECR120, SoftwareVersionNumber = new SoftwareVersionNumber("02.16") } };
                var config = DriverFactory.Instance.Read(ecr120, dir);
                Assert.Equal("1234", config.SystemConfiguration.SystemSecurityOptions.CalculationModePassword);
                Assert.Equal(MiriRex.Enum.ECRConfigurationSwitches.MemorySharing.PLU_200, config.SystemConfiguration.MemorySharing);
                // The list has 200 entries although the file holds one record, so its length
                // follows the memory sharing value in byte 10 and not the file length.
                Assert.Equal(200, config.PLUConfiguration.Plus.Count);
                Assert.Equal("COFFEE", config.PLUConfiguration.Plus[0].Name);
                Assert.Equal(3, config.PLUConfiguration.Plus[0].DepartmentID);
                Assert.Equal(250, config.PLUConfiguration.Plus[0].Price);

                config.PLUConfiguration.Plus[0].Name = "KAKAO";
                // The clerk list is replaced outright; the reread must give exactly these two
                // PINs, in this order.
                config.ClerkConfiguration.Clerks = new List<ClerkDTO> { new ClerkDTO { Name = "ANNA", Pin = "123" }, new ClerkDTO { Name = "BEN", Pin = "456" } };
                // The two beep flags get opposite values, so a swap of the two would fail the
                // check.
                config.SystemConfiguration.WarningBeepFullElectronicJournalAtStart = MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active;
                config.SystemConfiguration.WarningBeepFullElectronicJournalAtEnd = MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
                DriverFactory.Instance.WriteConfig(ecr120, config, dir);
                var again = DriverFactory.Instance.Read(ecr120, dir);
                Assert.Equal("KAKAO", again.PLUConfiguration.Plus[0].Name);
                Assert.Equal(new[] { "123", "456" }, again.ClerkConfiguration.Clerks.Select(c => c.Pin));
                Assert.Equal(new[] { MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active, MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive },
                    new[] { again.SystemConfiguration.WarningBeepFullElectronicJournalAtStart, again.SystemConfiguration.WarningBeepFullElectronicJournalAtEnd });
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void TwoReadsOfAFolderAndACopyHaveEqualDepartmentConfigurations()
        {
            string dir = MakeFolder();
            try
            {
                var first = DriverFactory.Instance.Read(Ecr220(), dir).DepartmentConfiguration;
                var second = DriverFactory.Instance.Read(Ecr220(), dir).DepartmentConfiguration;
                // Equals compares content: two separate reads of the same files are equal.
                Assert.True(first.Equals(second));
                // A copy made with the copy constructor is equal to its source.
                Assert.True(first.Equals(new MiriRex.DTO.Configuration.Department.CashregisterDepartmerntConfiguration(first)));
                // Changing the second read leaves the first unchanged, so the two reads share no
                // department objects, and Equals takes the price into account.
                second.Departments[0].Price = 100;
                Assert.False(first.Equals(second));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void ConsistencyCheckRejectsAFileOfTheWrongSize()
        {
            string dir = MakeFolder();
            try
            {
                // 100 bytes instead of the 1683 that MakeFolder writes.
                File.WriteAllBytes(Path.Combine(dir, "PRG_MODE.ECR"), new byte[100]);
                // CheckBinaryFileConsistency is given no folder, so it depends on this metadata
                // read of the same folder, through the same DriverFactory.Instance, having run
                // first.
                DriverFactory.Instance.ReadECRMetaData(Ecr220(), dir);
                var result = DriverFactory.Instance.CheckBinaryFileConsistency(Ecr220());
                Assert.Contains(result.FilesChecked, f => f.File.Name == "PRG_MODE.ECR" && !f.Validation.AllSuccess);
                // S_MODE.ECR still passes, so the wrong-sized file fails only its own entry.
                Assert.Contains(result.FilesChecked, f => f.File.Name == "S_MODE.ECR" && f.Validation.AllSuccess);
            }
            finally { Directory.Delete(dir, true); }
        }
    }
}
