/*
 * Translates one cash register model's configuration between fixed-layout binary files and DTOs:
 * departments, PLUs, clerks, system settings and a header logo. Each Read method fetches its file
 * through GetBinaryFile and decodes fields either with the file's own byte and bit pointer or by
 * absolute indexes into a copy of its content. Each WriteConfig overload encodes the same fields
 * at the same offsets, calls WriteFile and returns the files it changed. The system settings file
 * is shared: clerk flags, RAM allocation and general settings all live in it, and its byte 10
 * fixes how many PLU records ReadPluConfig expects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Common_Journal.General.Enumerals;
using Common_Journal.Helper.Converter;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.Clerk;
using MiriRex.DTO.Configuration.Department;
using MiriRex.DTO.Configuration.KeyboardLayout;
using MiriRex.DTO.Configuration.Logo;
using MiriRex.DTO.Configuration.Metadata;
using MiriRex.DTO.Configuration.Plu;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.ForeignCurrencies;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;
using Helper_Versioning.DataTypes;
using ConfSwitches = MiriRex.Enum.ECRConfigurationSwitches;

namespace DALNETEC_ECRWrapper.Driver
{
    /// <summary>
    /// Keeps no fields of its own; every method fetches its file again through GetBinaryFile, so
    /// what the methods share across calls is the binary file set installed in the constructor.
    /// </summary>
    internal class ECR120 : AECRWrapper
    {
        /// <summary>
        /// Registers the firmware versions and the single model this wrapper accepts, then installs
        /// the standard file definitions for the model, which every later GetBinaryFile call in
        /// this class draws on.
        /// </summary>
        public ECR120()
        {
            // WrapperInfo may already be set when this runs, so it is only created when missing;
            // the firmware list below is replaced either way.
            if (WrapperInfo == null)
            {
                WrapperInfo = new Info.WrapperInfo();
            }

            // A fresh list discards any versions already on WrapperInfo, so afterwards the list
            // holds exactly the versions added here.
            WrapperInfo.SupportedFirmwareVersions = new SoftwareVersionNumberList();

            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.16");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.18");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.19");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.20");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.21");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.22");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.23");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.24");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.25");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.26");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.27");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.32");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.37");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.38");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.43");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.45");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.47");
            WrapperInfo.SupportedFirmwareVersions.AddFirmwareVersion("02.50");

            // Only ECR120 is listed, so the wrapper claims no other model.
            WrapperInfo.SupportedModels = new List<ECRModel> { ECRModel.ECR120 };

            // The department, PLU, clerk, system settings and long text message files used by the
            // methods below are all fetched through GetBinaryFile after this set is installed.
            SetBinaryFiles(ECRBinaryFileDefinitionCreator.CreateStandardFiles(ECRModel.ECR120));
        }

        /// <summary>
        /// Decodes exactly 40 department records in file order, numbering them 1 to 40 by position.
        /// A null register throws, while a null tax list makes each department take the standard
        /// rate for its tax ID instead of a lookup in the list.
        /// </summary>
        public override CashregisterDepartmerntConfiguration ReadDepartmentConfig(CashRegister pRegister, TaxrateList pTaxes)
        {
            if (pRegister == null)
            {
                throw new ArgumentNullException("pRegister");
            }

            // A missing department file throws, so callers get an exception rather than an empty
            // department list.
            var departmentFile = GetBinaryFile(ECRConfigurationFileType.SaleDepartment, true);

            if (departmentFile == null)
            {
                throw new Exception("departmentFile could not be found");
            }

            var config = new CashregisterDepartmerntConfiguration { Departments = new DepartmentList() };

            // The record layout depends on file size: short files use the older layout, which
            // lacks the PLU type bits, the halo byte and the byte after it, so this flag is
            // checked twice per record.
            var preTseSoftware = DetectPreTSEVersionByFileSize(departmentFile);
            // The count is fixed at 40, the same value GetRamAllocationFromFile reports as
            // MaxNumberDepartments; the file pointer advances from record to record, so no
            // per-record offset is computed.
            for (var i = 0; i < 40; i++)
            {
                var dept = new Department();
                dept.DepartmentID = i + 1;
                // The name takes the first 12 bytes of the record; WriteConfig writes each name
                // into the same 12 bytes.
                dept.Name = departmentFile.ReadByteAsCharacter(12, true, true);

                // Bits of the flag byte are consumed in the order WriteConfig sets them: bit 0 for
                // Normal, bit 1 for Negative, then bits 2 and 3 for the PLU type.
                dept.NormalSingle = departmentFile.ReadBit() ? ConfSwitches.NormalSingle.Normal : ConfSwitches.NormalSingle.Single;
                dept.PositiveNegative = departmentFile.ReadBit() ? ConfSwitches.PositiveNegative.Negative : ConfSwitches.PositiveNegative.Positive;

                if (!preTseSoftware)
                {
                    // The two type bits combine: only the first gives ByNumber, only the second
                    // ByEan, both ByWeight; with neither set, DepartmentPluType keeps whatever
                    // default Department has.
                    var firstDeptType = departmentFile.ReadBit();
                    if (firstDeptType)
                    {
                        dept.DepartmentPluType = ConfSwitches.PluType.ByNumber;
                    }

                    var secondDeptType = departmentFile.ReadBit();
                    if (secondDeptType)
                    {
                        dept.DepartmentPluType = ConfSwitches.PluType.ByEan;
                    }

                    // Checked last so that ByWeight overrides the ByEan value assigned just above
                    // when both bits are on.
                    if (secondDeptType && firstDeptType)
                    {
                        dept.DepartmentPluType = ConfSwitches.PluType.ByWeight;
                    }
                }

                // Leaves the flag byte so the tax ID is read from the next byte and not from
                // leftover bits.
                departmentFile.NextByte();

                // The tax ID is resolved either against the caller's tax list or the standard
                // rates; WriteConfig writes 1 here for departments that have no rate.
                var taxId = (int)departmentFile.ReadBytesAsNumber();

                if (pTaxes == null)
                {
                    dept.Taxrate = TaxrateFactory.GetStandardTaxrateByID(taxId);
                }
                else
                {
                    // GetByID alone decides the result for IDs absent from pTaxes; no fallback to
                    // the standard rates happens in this branch.
                    dept.Taxrate = pTaxes.GetByID(taxId);
                }

                // Price is four bytes read without a DataFormat argument, paired with the four
                // hexadecimal price bytes WriteConfig writes.
                dept.Price = (int)departmentFile.ReadBytesAsNumber(4);

                if (!preTseSoftware)
                {
                    // The halo byte splits into two 4-bit values; WriteConfig packs Halo into the
                    // high nibble and Lalo into the low nibble through Int2BitArray and Bits2Byte,
                    // and here the first nibble read goes to Lalo.
                    var lowerHalo = departmentFile.ReadBitsAsNumber(4);
                    var upperHalo = departmentFile.ReadBitsAsNumber(4);

                    // Each nibble is cast straight to the enum, so values 0 to 15 map by number
                    // with no range check.
                    dept.Halo = (ConfSwitches.Halo)upperHalo;
                    dept.Lalo = (ConfSwitches.Halo)lowerHalo;

                    // Skips the byte after the halo byte, which WriteConfig always writes as 0.
                    departmentFile.NextByte();
                }

                config.Departments.Add(dept);
            }

            return config;
        }

        /// <summary>
        /// Returns false for a null file or null contents, so those count as the newer layout; only
        /// an actual file shorter than 800 bytes counts as the older layout.
        /// </summary>
        private static bool DetectPreTSEVersionByFileSize(ECRBinaryConfigurationFile pFile)
        {
            if (pFile == null || pFile.File == null)
            {
                return false;
            }

            return pFile.File.Length < 800;
        }

        /// <summary>
        /// Builds exactly MaxNumberPlu entries numbered 1 upward by position: decoded records while
        /// the file has enough bytes, placeholders after that. pRegister is not used.
        /// </summary>
        public override CashregisterPluConfiguration ReadPluConfig(CashRegister pRegister)
        {
            //FILE 4
            var config = new PluList();

            var pluFile = GetBinaryFile(ECRConfigurationFileType.PLUFile, true);
            if (pluFile == null)
            {
                // A missing PLU file throws a bare Exception with no message.
                throw new Exception();
            }

            // MaxNumberPlu comes from byte 10 of the system settings file. Any value outside 0 to
            // 3 throws an exception.
            var ram = GetRamAllocation();
            // GetRamAllocation reads the system settings file, so this method depends on that file
            // as well as on the PLU file.
            if (ram == null)
            {
                throw new Exception("could not determine ram allocation");
            }

            var max = ram.MaxNumberPlu;
            for (var i = 0; i < max; i++)
            {
                // Checks that 18 bytes remain before each record; once fewer remain, every later
                // ID gets a placeholder. With a 500 PLU allocation and the bytes running short
                // after PLU 300, IDs 301 to 500 are placeholders.
                if (pluFile.HasMoreBytes(18))
                {
                    var plu = new PluDTO();
                    plu.PluID = i + 1;
                    plu.Name = pluFile.ReadByteAsCharacter(12, true, true);
                    // Skips the byte after the name, which WriteConfig fills with 128 for every
                    // PLU.
                    pluFile.NextByte();
                    var dept = pluFile.ReadBytesAsNumber();

                    // A department number of 0 is replaced by 1, the same department
                    // CreateStandardPlu assigns.
                    plu.DepartmentID = dept == 0 ? 1 : dept;
                    plu.Price = (int)pluFile.ReadBytesAsNumber(4, DataFormat.Decimal);

                    config.Add(plu);
                }
                else
                {
                    // Each loop pass adds exactly one entry, so the list length always equals
                    // MaxNumberPlu and IDs stay contiguous.
                    config.Add(CreateStandardPlu(i + 1));
                }
            }

            return new CashregisterPluConfiguration { Plus = config };
        }

        /// <summary>
        /// Decodes the system settings file at fixed offsets: flag bits in bytes 0 to 3, one
        /// setting per byte in bytes 4 to 11, a bit run from byte 12, tax rates from 16, key
        /// settings from 32, passwords at 44 to 49, key signs at 50, header and footer text from
        /// 51, payment names from 291 and foreign currencies from 339. Byte 0 bits 6 and 7 and byte
        /// 1 bit 0 are left to ReadClerkSystemConfig.
        /// </summary>
        public override CashregisterSystemConfiguration ReadSystemConfig(CashRegister pRegister)
        {
            //FILES 3 => [x]

            ECRBinaryConfigurationFile cfg = GetBinaryFile(ECRConfigurationFileType.SYSTEM_SETTINGS, true);
            // Flag and password fields are read by absolute index from this copy, which leaves the
            // file's own pointer untouched; the pointer reads further down set their start with
            // SetBytePointerPosition. A null file fails here with an exception.
            byte[] fileAsBytes = cfg.Content.ToArray();

            CashregisterSystemConfiguration config = new CashregisterSystemConfiguration();
            config.DateTimeFormatSetting = new DateTimeFormatSettingDTO();
            // Byte 0 bits 0 to 5 hold date format, time format, journal, journal input mode and
            // the two journal warning beeps, in the order WriteConfig adds them.
            config.DateTimeFormatSetting.DateFormat = BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 0) ? ConfSwitches.DateFormat.Month_Day_Year : ConfSwitches.DateFormat.Day_Month_Year;
            config.DateTimeFormatSetting.TimeFormat = BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 1) ? ConfSwitches.TimeFormat._24H : ConfSwitches.TimeFormat._12H;
            config.JournalActivity = BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 2) ? ConfSwitches.JournalActivity.Activ : ConfSwitches.JournalActivity.Inactiv;
            config.ElectronicJournalInputMode = BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 3) ? ConfSwitches.ElectronicJournalInputMode.ActiveCheck : ConfSwitches.ElectronicJournalInputMode.Inactive;
            // The beep flags are inverted: a clear bit means Active, and WriteConfig sets the bit
            // only for Inactive.
            config.WarningBeepFullElectronicJournalAtEnd = !BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 4) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.WarningBeepFullElectronicJournalAtStart = !BinaryHelper.GetBitOfByteArray(fileAsBytes, 0, 5) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            // Byte 1 bit 0 belongs to the clerk settings, so the fields read from this byte start
            // at bit 1.
            bool ZeroPriceRegistrationBit = BinaryHelper.GetBitOfByteArray(fileAsBytes, 1, 1);
            config.ZeroPriceRegistration = ZeroPriceRegistrationBit ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;

            // The configuration is constructed just above, so this check only matters if its
            // constructor already filled the property; the currency list itself is filled further
            // down.
            if (config.ForeignCurrencyConfiguration == null)
            {
                config.ForeignCurrencyConfiguration = new ForeignCurrencyConfiguration();
            }

            bool ForeignCurrencyCalculationModeBit = BinaryHelper.GetBitOfByteArray(fileAsBytes, 1, 2);
            // A set bit selects Arithmetically; WriteConfig also writes a set bit here when it has
            // no currency configuration at all.
            config.ForeignCurrencyConfiguration.ForeignCurrencyCalculationMode = ForeignCurrencyCalculationModeBit ? ConfSwitches.CalculationMode.Arithmetically : ConfSwitches.CalculationMode.Mathematically;
            config.MultipleReceiptActivity = BinaryHelper.GetBitOfByteArray(fileAsBytes, 1, 3) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.OpenOnNoSale = BinaryHelper.GetBitOfByteArray(fileAsBytes, 1, 4) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            // Inverted like the beeps: a set bit means zero skip is Inactive. Byte 1 bit 5 is not
            // read; WriteConfig leaves it as an empty bit.
            config.ZeroSkipOnZ1Z2Report = BinaryHelper.GetBitOfByteArray(fileAsBytes, 1, 6) ? ConfSwitches.ActiveInactive.Inactive : ConfSwitches.ActiveInactive.Active;
            // Byte 2 bits 0 and 1 are not read; WriteConfig writes them as empty bits together
            // with byte 1 bit 7.
            config.PrinterFontSize = BinaryHelper.GetBitOfByteArray(fileAsBytes, 2, 2) ? ConfSwitches.FontSize.Small : ConfSwitches.FontSize.Large;
            config.ElectronicJournalPrintMode = BinaryHelper.GetBitOfByteArray(fileAsBytes, 2, 3) ? ConfSwitches.NormalCompressed.Compressed : ConfSwitches.NormalCompressed.Normal;
            // Byte 3 bits 0 to 4 are not read; a set bit 5 turns the branding check Inactive,
            // while bit 6 is a plain active flag.
            ConfSwitches.ActiveInactive tSEBrandingCheckActiveInactive = BinaryHelper.GetBitOfByteArray(fileAsBytes, 3, 5) ? ConfSwitches.ActiveInactive.Inactive : ConfSwitches.ActiveInactive.Active;
            config.TSEBrandingCheck = tSEBrandingCheckActiveInactive;
            ConfSwitches.ActiveInactive showVerificationTextActiveInactive = BinaryHelper.GetBitOfByteArray(fileAsBytes, 3, 6) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.ShowVerificationText = showVerificationTextActiveInactive;

            if (config.NumberHandlingSettings == null)
            {
                config.NumberHandlingSettings = new NumberHandlingSettingsDTO();
            }

            // Bytes 4 to 11 each hold one setting as a small number; a value outside the listed
            // cases leaves the property at its default, so a 7 in byte 4 assigns no
            // DecimalPointPosition at all.
            var decimalPointPosition = BinaryHelper.GetByteAsInteger(fileAsBytes, 4);
            if (decimalPointPosition == 0)
            {
                config.NumberHandlingSettings.DecimalPointPosition = ConfSwitches.DecimalPointPosition._0;
            }
            else if (decimalPointPosition == 1)
            {
                config.NumberHandlingSettings.DecimalPointPosition = ConfSwitches.DecimalPointPosition._1;
            }
            else if (decimalPointPosition == 2)
            {
                config.NumberHandlingSettings.DecimalPointPosition = ConfSwitches.DecimalPointPosition._2;
            }
            else if (decimalPointPosition == 3)
            {
                config.NumberHandlingSettings.DecimalPointPosition = ConfSwitches.DecimalPointPosition._3;
            }

            // Values 0 and 1 both yield Standard and 2 yields Added; WriteConfig writes the enum's
            // numeric value to this byte.
            var taxCalculationMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 5);
            if (taxCalculationMode == 0)
            {
                config.TaxCalculationMode = ConfSwitches.TaxCalculationMode.Standard;
            }
            else if (taxCalculationMode == 1)
            {
                config.TaxCalculationMode = ConfSwitches.TaxCalculationMode.Standard;
            }
            else if (taxCalculationMode == 2)
            {
                config.TaxCalculationMode = ConfSwitches.TaxCalculationMode.Added;
            }

            var fractionRoundingMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 6);
            if (fractionRoundingMode == 0)
            {
                config.FractionRoundingMode = ConfSwitches.FractionRoundingMode.RoundDown;
            }
            else if (fractionRoundingMode == 1)
            {
                config.FractionRoundingMode = ConfSwitches.FractionRoundingMode.Standard;
            }
            else if (fractionRoundingMode == 2)
            {
                config.FractionRoundingMode = ConfSwitches.FractionRoundingMode.RoundUp;
            }

            var europeanRoundingMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 7);
            if (europeanRoundingMode == 0)
            {
                config.EuropeanRoundingMode = ConfSwitches.EuropeanRoundingMode.Single;
            }
            else if (europeanRoundingMode == 1)
            {
                config.EuropeanRoundingMode = ConfSwitches.EuropeanRoundingMode.Individual;
            }
            else if (europeanRoundingMode == 2)
            {
                config.EuropeanRoundingMode = ConfSwitches.EuropeanRoundingMode.End;
            }

            // Ten values 0 to 9 map to spacings rising in quarter-millimetre steps from 1.00 mm,
            // so value 4 gives the 2.00 mm setting.
            var lineDistanceMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 8);
            if (lineDistanceMode == 0)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._01_00mm;
            }
            else if (lineDistanceMode == 1)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._01_25mm;
            }
            else if (lineDistanceMode == 2)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._01_50mm;
            }
            else if (lineDistanceMode == 3)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._01_75mm;
            }
            else if (lineDistanceMode == 4)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._02_00mm;
            }
            else if (lineDistanceMode == 5)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._02_25mm;
            }
            else if (lineDistanceMode == 6)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._02_50mm;
            }
            else if (lineDistanceMode == 7)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._02_75mm;
            }
            else if (lineDistanceMode == 8)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._03_00mm;
            }
            else if (lineDistanceMode == 9)
            {
                config.LineDistanceMode = ConfSwitches.LineDistanceMode._03_25mm;
            }

            // Only 0 and 1 are recognised; any other byte leaves Language unset.
            var language = BinaryHelper.GetByteAsInteger(fileAsBytes, 9);
            if (language == 0)
            {
                config.Language = MiriRex.Enum.SoftwareSwitches.Language.German;
            }
            else if (language == 1)
            {
                config.Language = MiriRex.Enum.SoftwareSwitches.Language.English;
            }

            // Memory sharing values 0 to 3 are mapped to the PLU_ enum here. The PLU count that
            // ReadPluConfig uses comes from MemorySharingValueToPluCount, which maps the same byte
            // to 200, 500, 800 or 1000.
            var memorySharingMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 10);
            if (memorySharingMode == 0)
            {
                config.MemorySharing = ConfSwitches.MemorySharing.PLU_200;
            }
            else if (memorySharingMode == 1)
            {
                config.MemorySharing = ConfSwitches.MemorySharing.PLU_500;
            }
            else if (memorySharingMode == 2)
            {
                config.MemorySharing = ConfSwitches.MemorySharing.PLU_800;
            }
            else if (memorySharingMode == 3)
            {
                config.MemorySharing = ConfSwitches.MemorySharing.PLU_1000;
            }

            var powerSaveMode = BinaryHelper.GetByteAsInteger(fileAsBytes, 11);
            if (powerSaveMode == 0)
            {
                config.PowerSaveMode = ConfSwitches.PowerSaveMode.Deactivated;
            }
            else if (powerSaveMode == 1)
            {
                config.PowerSaveMode = ConfSwitches.PowerSaveMode.Min15;
            }
            else if (powerSaveMode == 2)
            {
                config.PowerSaveMode = ConfSwitches.PowerSaveMode.Min30;
            }
            else if (powerSaveMode == 3)
            {
                config.PowerSaveMode = ConfSwitches.PowerSaveMode.Min60;
            }

            // From byte 12 the fields are read with the pointer, one bit at a time: 22 positions
            // in all, of which three are read and discarded, matching the AddEmptyBit calls
            // WriteConfig makes in the same run.
            cfg.SetBytePointerPosition(12);
            config.DatePrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TimePrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            // Discarded bit; it keeps the following fields aligned with WriteConfig's empty bit
            // between TimePrintActivity and SubtotalWhenSubtotalPressed.
            cfg.ReadBit();
            config.SubtotalWhenSubtotalPressed = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TaxSymbolOfRideHandSideOfAmount = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TaxDetailsPrintPosition = cfg.ReadBit() ? ConfSwitches.PrintPosition.Short : ConfSwitches.PrintPosition.Long;
            config.TaxAmountSplitPerRatePrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TotalTaxAmountPrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TaxableAmountSplitPerRatePrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TotalTaxableAmountPrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TaxableAmountOutOfTaxSplitPerRatePrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.TotalTaxableAmountOutOfTaxPrintActivity = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.NoSalePrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.XzReportHeaderPrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.ZCounterPrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.GtonZReportPrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.PaymentMediaCounterOnZReportPrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            // Second discarded bit, between the payment media counter and the void total.
            cfg.ReadBit();
            config.VoidTotalOnZReport = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.RefundTotalOnZReport = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            // Third discarded bit, just before the graphical header flag.
            cfg.ReadBit();
            // Inverted: a set bit turns the graphical header off, matching WriteConfig writing
            // true for Inactive.
            config.GraphicalHeaderPrint = cfg.ReadBit() ? ConfSwitches.ActiveInactive.Inactive : ConfSwitches.ActiveInactive.Active;

            // Jumps to byte 16 wherever the bit run ended, so any bits left after the 22 positions
            // are ignored.
            cfg.SetBytePointerPosition(16);
            config.TaxConfiguration = new TaxConfiguration { TaxRates = new TaxrateList() };
            // Tax ID 0 is not stored in the file; the standard rate 0 is put first so the list
            // holds IDs 0 to 4, and WriteConfig skips ID 0 when writing.
            config.TaxConfiguration.TaxRates.Add(TaxrateFactory.GetStandardTaxrateByID(0));
            for (var i = 1; i <= 4; i++)
            {
                // Four rates of four bytes each fill bytes 16 to 31; each rate takes its
                // classification from the standard rate with the same ID, so only the numeric rate
                // comes from the file.
                var taxresult = (int)cfg.ReadBytesAsNumber(4);
                var tax = new TaxRate() { TaxID = i, Rate = taxresult };
                var standardTax = TaxrateFactory.GetStandardTaxrateByID(tax.TaxID);
                tax.TaxClassification = standardTax.TaxClassification;
                config.TaxConfiguration.TaxRates.Add(tax);
            }

            // Bytes 32 to 39 hold the two plus/minus amounts, four bytes each, leaving the pointer
            // at 40 for the two 2-byte percent presets, which end at byte 43.
            cfg.SetBytePointerPosition(32);
            config.ChargeDiscountKeySettings = new ChargeDiscountKeySettingsDTO { PlusMinusKeys = new List<PlusMinusKeySettingDTO>() };
            for (var x = 0; x < 2; x++)
            {
                var plusMinus = new PlusMinusKeySettingDTO { Amount = (int)cfg.ReadBytesAsNumber(4, DataFormat.Decimal) };
                config.ChargeDiscountKeySettings.PlusMinusKeys.Add(plusMinus);
            }

            config.ChargeDiscountKeySettings.PercentKeys = new List<PercentKeyDTO>();
            for (var x = 0; x < 2; x++)
            {
                var percentKey = new PercentKeyDTO { PresetRate = (int)cfg.ReadBytesAsNumber(2, DataFormat.Decimal) };
                config.ChargeDiscountKeySettings.PercentKeys.Add(percentKey);
            }

            config.SystemSecurityOptions = new SystemSecurityOptionsDTO();
            // Each password is a two-byte inclusive range read as a plain number: 44 to 45, 46 to
            // 47 and 48 to 49.
            config.SystemSecurityOptions.CalculationModePassword = BinaryHelper.GetByteRangeAsNumberPlain(fileAsBytes, 44, 45);
            config.SystemSecurityOptions.ZModePassword = BinaryHelper.GetByteRangeAsNumberPlain(fileAsBytes, 46, 47);
            config.SystemSecurityOptions.TrainingModePassword = BinaryHelper.GetByteRangeAsNumberPlain(fileAsBytes, 48, 49);

            // Byte 50 bits 0 to 3 give the signs of the two plus/minus keys and the two percent
            // keys, a set bit meaning Plus; the DTOs created above are indexed directly, and
            // exactly two of each exist at this point.
            config.ChargeDiscountKeySettings.PlusMinusKeys[0].Sign = BinaryHelper.GetBitOfByteArray(fileAsBytes, 50, 0) ? ConfSwitches.PlusMinus.Plus : ConfSwitches.PlusMinus.Minus;
            config.ChargeDiscountKeySettings.PlusMinusKeys[1].Sign = BinaryHelper.GetBitOfByteArray(fileAsBytes, 50, 1) ? ConfSwitches.PlusMinus.Plus : ConfSwitches.PlusMinus.Minus;
            config.ChargeDiscountKeySettings.PercentKeys[0].Sign = BinaryHelper.GetBitOfByteArray(fileAsBytes, 50, 2) ? ConfSwitches.PlusMinus.Plus : ConfSwitches.PlusMinus.Minus;
            config.ChargeDiscountKeySettings.PercentKeys[1].Sign = BinaryHelper.GetBitOfByteArray(fileAsBytes, 50, 3) ? ConfSwitches.PlusMinus.Plus : ConfSwitches.PlusMinus.Minus;

            // Six header lines of 24 bytes cover bytes 51 to 194, and four footer lines continue
            // from 195 to 290; the text is read with both flags false, unlike the 12-byte names.
            cfg.SetBytePointerPosition(51);
            config.HeaderLines = new List<string>();
            for (var x = 0; x < 6; x++)
            {
                config.HeaderLines.Add(cfg.ReadByteAsCharacter(24, false, false));
            }

            config.FooterLines = new List<string>();
            for (var x = 0; x < 4; x++)
            {
                config.FooterLines.Add(cfg.ReadByteAsCharacter(24, false, false));
            }

            config.PaymentMediaKeySettings = new List<PaymentMediaKeySettingDTO>();
            // Four payment names of 12 bytes in the fixed order cash, credit card, coupon, check
            // occupy bytes 291 to 338; each type is assigned by position, not read from the file.
            cfg.SetBytePointerPosition(291);
            var cash = new PaymentMediaKeySettingDTO();
            cash.Name = cfg.ReadByteAsCharacter(12, true, true);
            cash.Type = ConfSwitches.PaymentMediaKeyType.CashPayment;
            config.PaymentMediaKeySettings.Add(cash);

            var creditCard = new PaymentMediaKeySettingDTO();
            creditCard.Name = cfg.ReadByteAsCharacter(12, true, true);
            creditCard.Type = ConfSwitches.PaymentMediaKeyType.CreditCardPayment;
            config.PaymentMediaKeySettings.Add(creditCard);

            var coupon = new PaymentMediaKeySettingDTO();
            coupon.Name = cfg.ReadByteAsCharacter(12, true, true);
            coupon.Type = ConfSwitches.PaymentMediaKeyType.CouponPayment;
            config.PaymentMediaKeySettings.Add(coupon);

            var check = new PaymentMediaKeySettingDTO();
            check.Name = cfg.ReadByteAsCharacter(12, true, true);
            check.Type = ConfSwitches.PaymentMediaKeyType.CheckPayment;
            config.PaymentMediaKeySettings.Add(check);

            config.ForeignCurrencyConfiguration.Currencies = new ForeignCurrencyList();
            // Four currency records of 16 bytes each (name 10, two one-byte decimal point counts,
            // rate 4) occupy bytes 339 to 402, with IDs 1 to 4 assigned by position.
            cfg.SetBytePointerPosition(339);
            for (var x = 0; x < 4; x++)
            {
                var foreignCurrencyConfig = new ForeignCurrencyConfig();
                foreignCurrencyConfig.ForeignCurrencyID = x + 1;
                foreignCurrencyConfig.Name = cfg.ReadByteAsCharacter(10, true, true);
                foreignCurrencyConfig.DecimalPointCurrency = (int)cfg.ReadBytesAsNumber(1);
                foreignCurrencyConfig.DecimalPointReturn = (int)cfg.ReadBytesAsNumber(1);
                foreignCurrencyConfig.Rate = (int)cfg.ReadBytesAsNumber(4);
                config.ForeignCurrencyConfiguration.Currencies.Add(foreignCurrencyConfig);
            }

            return config;
        }

        /// <summary>
        /// Returns an empty logo configuration; in this class the logo is only written, through the
        /// WriteConfig overload for ECRLogoConfigurationDTO.
        /// </summary>
        public override ECRLogoConfigurationDTO ReadLogoConfig(CashRegister pRegister)
        {
            return new ECRLogoConfigurationDTO();
        }

        /// <summary>
        /// Walks the clerk file byte by byte with a position counter that restarts every 16 bytes:
        /// bytes 0 to 11 are the name, byte 12 the type, byte 13 is ignored and bytes 14 and 15
        /// form the PIN. Each completed record becomes a clerk with the next ID from 1; trailing
        /// bytes short of a full record are dropped.
        /// </summary>
        public override ECRClerkConfiguration ReadClerkConfig(CashRegister pRegister)
        {
            //FILES 0 => [x]
            var clerkContent = GetBinaryFile(ECRConfigurationFileType.ClerkFile, true).Content;

            // Range(12, 12) has to contain 12 for the type ever to be read, so both bounds count
            // as inside a range.
            var nameRange = new Range(0, 11);
            var typeRange = new Range(12, 12);
            // The two PIN ranges overlap at byte 15: that byte first completes the PIN and then,
            // through the separate check below, closes the record.
            var pinrangeOne = new Range(14, 15);
            var pinrangeSecond = new Range(15, 15);

            var file = new ECRClerkConfiguration();

            file.Clerks = new List<ClerkDTO>();

            var currentClerk = new ClerkDTO();
            var currentByte = 0;
            var currentId = 1;
            if (clerkContent != null)
            {
                foreach (var by in clerkContent)
                {
                    // Each byte is taken three ways: as a character for the name, as hexadecimal
                    // text for the PIN and as a number for the clerk type.
                    var hex = ConvertHelper.ByteToAsciiChar(by);
                    var nonVisualHex = ConvertHelper.ByteToHexadecimal(by);
                    var num = ConvertHelper.HexadecimalToDecimal(nonVisualHex);

                    if (nameRange.IsInRange(currentByte))
                    {
                        currentClerk.Name += hex;
                    }
                    else if (typeRange.IsInRange(currentByte))
                    {
                        // Any non-zero type byte reads as Supervisor; WriteConfig writes a single
                        // set bit for Supervisor.
                        currentClerk.ClerkType = num == 0 ? ConfSwitches.ClerkType.Cashier : ConfSwitches.ClerkType.Supervisor;
                    }
                    else if (pinrangeOne.IsInRange(currentByte))
                    {
                        // The PIN is built from hexadecimal text with byte 15 in front: its second
                        // hex character is prefixed to byte 14's text. If the two bytes show as
                        // "34" and "12", the PIN becomes "234".
                        if (currentByte == pinrangeOne.RangeFrom)
                        {
                            currentClerk.Pin = nonVisualHex;
                        }
                        else if (currentByte == pinrangeOne.RangeTo)
                        {
                            var n = currentClerk.Pin;
                            currentClerk.Pin = nonVisualHex.Substring(1, 1) + n;
                        }
                    }

                    // Runs after the field branches rather than as another else branch, so byte 15
                    // is both stored in the PIN and used to close the record.
                    if (pinrangeSecond.IsInRange(currentByte))
                    {
                        currentClerk.ClerkID = currentId;
                        currentId++;

                        file.Clerks.Add(currentClerk);
                        currentClerk = new ClerkDTO();
                        // Resetting to 0 instead of incrementing makes the next byte the first
                        // name byte of the next record.
                        currentByte = 0;
                    }
                    else
                    {
                        currentByte++;
                    }
                }
            }

            // The clerk system flags come from the system settings file, so this reader also needs
            // that file.
            file.ClerkSystemSettings = ReadClerkSystemConfig();
            return file;
        }

        /// <summary>
        /// Reads the three clerk flags from byte 0 bits 6 and 7 and byte 1 bit 0 of the system
        /// settings file. All three are inverted, a clear bit meaning Active or Yes;
        /// WriteClerkSystemSettings writes them back the same way.
        /// </summary>
        private ClerkSystemConfiguration ReadClerkSystemConfig()
        {
            var config = new ClerkSystemConfiguration();

            //FILES 3
            var cfg = GetBinaryFile(ECRConfigurationFileType.SYSTEM_SETTINGS, true);

            if (cfg == null)
            {
                throw new Exception("File not found: " + ECRConfigurationFileType.SYSTEM_SETTINGS.ToString());
            }

            var content = cfg.Content;

            config.ClerkSystemActivity = !BinaryHelper.GetBitOfByteArray(content.ToArray(), 0, 6) ? ConfSwitches.ActiveInactive.Active : ConfSwitches.ActiveInactive.Inactive;
            config.SecurityCodeCompulsory = BinaryHelper.GetBitOfByteArray(content.ToArray(), 0, 7) ? ConfSwitches.YesNo.No : ConfSwitches.YesNo.Yes;
            config.LoginEachTransaction = BinaryHelper.GetBitOfByteArray(content.ToArray(), 1, 0) ? ConfSwitches.YesNo.No : ConfSwitches.YesNo.Yes;
            return config;
        }

        /// <summary>
        /// Builds a fixed key map, swaps each key's placeholder function for the GetFunctions entry
        /// with the same internal code, then attaches departments to department keys by coordinate.
        /// Only pDepartmentConfig is used; a missing or incomplete one leaves department keys
        /// without a department and logs warnings instead of failing.
        /// </summary>
        public override KeyboardLayoutConfiguration ReadkeyboardConfig(CashRegister pRegister, CashregisterPluConfiguration pPluConfig, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            var file = new KeyboardLayoutConfiguration();

            // Coordinates are on the 11 by 7 grid of GetKeyboardMetadata; these 47 keys and the 30
            // reserved keys there cover all 77 positions with no overlap. Codes are internal
            // codes, external plus 14: 44 is external 30, the department fixed key, and 43 is
            // external 29, the department shift.
            file.KeyMap = new KeyMap
            {
                new KeyboardKey() { CoordX = 6, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 43 } },
                new KeyboardKey() { CoordX = 10, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 35 } },
                new KeyboardKey() { CoordX = 11, CoordY = 1, Function = new FunctionDTO() { InternalFunctionCode = 36 } },

                new KeyboardKey() { CoordX = 6, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 10, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 37 } },
                new KeyboardKey() { CoordX = 11, CoordY = 2, Function = new FunctionDTO() { InternalFunctionCode = 38 } },

                new KeyboardKey() { CoordX = 3, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 17 } },
                new KeyboardKey() { CoordX = 4, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 46 } },
                new KeyboardKey() { CoordX = 5, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 15 } },
                new KeyboardKey() { CoordX = 6, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 10, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 29 } },
                new KeyboardKey() { CoordX = 11, CoordY = 3, Function = new FunctionDTO() { InternalFunctionCode = 30 } },

                new KeyboardKey() { CoordX = 1, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 47 } },
                new KeyboardKey() { CoordX = 2, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 26 } },
                new KeyboardKey() { CoordX = 6, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 10, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 18 } },
                new KeyboardKey() { CoordX = 11, CoordY = 4, Function = new FunctionDTO() { InternalFunctionCode = 21 } },

                new KeyboardKey() { CoordX = 1, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 16 } },
                new KeyboardKey() { CoordX = 2, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 42 } },
                new KeyboardKey() { CoordX = 6, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 10, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 19 } },
                new KeyboardKey() { CoordX = 11, CoordY = 5, Function = new FunctionDTO() { InternalFunctionCode = 19 } },

                new KeyboardKey() { CoordX = 1, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 40 } },
                new KeyboardKey() { CoordX = 2, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 39 } },
                new KeyboardKey() { CoordX = 6, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 6, Function = new FunctionDTO() { InternalFunctionCode = 44 } },

                new KeyboardKey() { CoordX = 6, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 7, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 8, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = 44 } },
                new KeyboardKey() { CoordX = 9, CoordY = 7, Function = new FunctionDTO() { InternalFunctionCode = 44 } }
            };

            // GetFunctions builds a new list on every call, with internal codes already derived
            // from the external ones.
            var functions = GetFunctions();
            foreach (var key in file.KeyMap)
            {
                // Replaces the placeholder with the matching entry; a code missing from the list
                // keeps the placeholder, renamed to Unknown Function.
                key.Function = GetFunctionByCode(key.Function, functions);
            }

            foreach (KeyboardKey key in file.KeyMap)
            {
                // The matched entry keeps the searched internal code, so the department keys still
                // carry 44 here and only they get a department.
                if (key.Function.InternalFunctionCode == 44)
                {
                    // Each lookup is guarded on its own, so a bad coordinate or missing department
                    // leaves only that key's Department unset and logs a warning; a null
                    // pDepartmentConfig produces one warning per department key.
                    try
                    {
                        key.Department = GetDepartmentByCoord(key.CoordX, key.CoordY, pDepartmentConfig);
                    }
                    catch (Exception exc)
                    {
                        Log.Warn(exc);
                    }
                }
            }

            return file;
        }

        public override PopUpAndMacroListConfigurationDTO ReadPopUpAndMacroConfiguration(CashRegister pRegister, CashregisterPluConfiguration pPluConfig)
        {
            return new PopUpAndMacroListConfigurationDTO();
        }

        /// <summary>
        /// Collects fixed limits for this model plus the RAM allocation from the system settings
        /// file; if that read fails, the metadata is still returned with RamAllocation left unset
        /// and a warning logged.
        /// </summary>
        public override CashregisterProgrammingMetadata GetProgrammingMetadata(CashRegister pRegister)
        {
            var meta = new CashregisterProgrammingMetadata();

            try
            {
                meta.RamAllocation = GetRamAllocation();
            }
            catch (Exception exc)
            {
                Log.Warn("Ram allocation could not be read: ", exc);
            }

            meta.FreePluNumbersAllowed = false;
            // These widths match the file layout: 24 bytes per header and footer line and 12 bytes
            // per PLU name.
            meta.MaxHeaderLineWidth = 24;
            meta.MaxFooterLineWidth = 24;
            meta.Keyboard = GetKeyboardMetadata();
            meta.AvailableFunctions = GetFunctions();
            meta.MaxPluNameWidth = 12;
            meta.TaxrateDecimalPrecision = 3;

            return meta;
        }

        /// <summary>
        /// Reads only byte 10 of the given file and turns it into a PLU count; the clerk and
        /// department limits are constants, 8 and 40. The pointer of the passed file is moved to
        /// byte 10 as a side effect.
        /// </summary>
        public override ECRRamAllocationDTO GetRamAllocationFromFile(ECRBinaryFile pECRFile)
        {
            if (pECRFile == null)
            {
                throw new ArgumentNullException();
            }

            var ret = new ECRRamAllocationDTO { MaxNumberClerks = 8, MaxNumberDepartments = 40 };
            pECRFile.SetBytePointerPosition(10);
            // A byte value of 2 here gives MaxNumberPlu 800 through MemorySharingValueToPluCount.
            var maxPluMemorySharing = (int)pECRFile.ReadBytesAsNumber();
            var max = MemorySharingValueToPluCount(maxPluMemorySharing);

            ret.MaxNumberPlu = max;

            return ret;
        }

        /// <summary>
        /// Appends each non-null department as one record in list order: 12 name bytes, a flag
        /// byte, the tax ID, four hexadecimal price bytes, the halo byte and a zero byte. This is
        /// the newer layout, the one ReadDepartmentConfig reads when the file is 800 bytes or
        /// longer; the file is written and returned alone.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterDepartmerntConfiguration pConfig)
        {
            if (pConfig == null)
            {
                throw new ArgumentNullException();
            }

            if (pConfig.Departments == null)
            {
                throw new ArgumentException();
            }

            var file = GetBinaryFile(ECRConfigurationFileType.SaleDepartment, true);

            if (file == null)
            {
                throw new Exception("Departmentfile was not found");
            }

            foreach (var department in pConfig.Departments)
            {
                // Null entries are skipped without leaving a gap, so every later department moves
                // up one slot and is read back with the ID of its new position.
                if (department != null)
                {
                    file.Add(department.Name, 12);
                    // Flags are collected in one byte: bit 0 for Normal, bit 1 for Negative, bits
                    // 2 and 3 for the PLU type.
                    byte add = 0;
                    if (department.NormalSingle == ConfSwitches.NormalSingle.Normal)
                    {
                        add = BinaryHelper.SetBit(add, 0);
                    }

                    if (department.PositiveNegative == ConfSwitches.PositiveNegative.Negative)
                    {
                        add = BinaryHelper.SetBit(add, 1);
                    }

                    if (department.DepartmentPluType == ConfSwitches.PluType.ByNumber)
                    {
                        add = BinaryHelper.SetBit(add, 2);
                    }
                    else if (department.DepartmentPluType == ConfSwitches.PluType.ByEan)
                    {
                        add = BinaryHelper.SetBit(add, 3);
                    }
                    else if (department.DepartmentPluType == ConfSwitches.PluType.ByWeight)
                    {
                        add = BinaryHelper.SetBit(add, 2);
                        add = BinaryHelper.SetBit(add, 3);
                    }

                    file.Add(add);

                    // Departments without a tax rate are written with tax ID 1.
                    var taxID = 1;
                    if (department.Taxrate != null)
                    {
                        taxID = department.Taxrate.TaxID;
                    }

                    file.Add(taxID, DataFormat.Decimal);
                    file.Add(department.Price, 4, DataFormat.Hexadecimal);

                    // Halo and Lalo become 4 bits each, Halo first; Bits2Byte shifts them in from
                    // the right, so Halo 3 and Lalo 5 give 0011 0101, the byte 0x35.
                    var halo1 = Int2BitArray(department.HaloAsInt, 4);
                    var halo2 = Int2BitArray(department.LaloAsInt, 4);

                    List<bool> lst = new List<bool>();
                    lst.AddRange(halo1);
                    lst.AddRange(halo2);

                    var halos = Bits2Byte(lst);

                    file.Add(halos);
                    // The trailing zero closes the record; ReadDepartmentConfig skips this byte
                    // after the halo byte.
                    file.Add(0, DataFormat.Decimal);
                }
            }

            file.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { file };
        }

        /// <summary>
        /// Packs bits most significant first: each bit shifts the byte left and fills bit 0, so
        /// true, false, true gives 101, which is 5. A null or empty input gives 0; with more than 8
        /// bits each shift drops the top bit, so only the last 8 remain.
        /// </summary>
        private static byte Bits2Byte(IReadOnlyCollection<bool> pBits)
        {
            byte ret = 0;

            if (pBits != null)
            {
                foreach (var b in pBits)
                {
                    ret <<= 1;
                    if (b)
                    {
                        ret |= 1;
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Turns an integer into its binary digits as booleans, most significant first, left-padded
        /// with false to pWith bits: 5 with width 4 gives false, true, false, true. Padding never
        /// truncates, so 20 yields five bits and a negative number its 32-bit two's complement
        /// form.
        /// </summary>
        private static IEnumerable<bool> Int2BitArray(int pX, int pWith)
        {
            var bits = Convert.ToString(pX, 2)
                .PadLeft(pWith, '0')
                .Select(c => int.Parse(c.ToString()))
                .ToArray();

            var retBits = new List<bool>();
            foreach (var bit in bits)
            {
                if (bit == 0)
                {
                    retBits.Add(false);
                }
                else
                {
                    retBits.Add(true);
                }
            }

            return retBits;
        }

        /// <summary>
        /// Writes every PLU as a 12-byte name, the value 128, the department ID and four
        /// hexadecimal price bytes, in ascending PluID order. Position, not ID, decides where a
        /// record lands: a list with IDs 1, 2 and 5 puts PLU 5 in the third slot, which
        /// ReadPluConfig reads back as ID 3.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterPluConfiguration pConfig)
        {
            if (pConfig == null)
            {
                throw new ArgumentNullException();
            }

            if (pConfig.Plus == null)
            {
                throw new ArgumentException();
            }

            // pRegister is checked only after the configuration, so a null configuration is
            // reported first.
            if (pRegister == null)
            {
                throw new ArgumentNullException();
            }

            var pluFile = GetBinaryFile(ECRConfigurationFileType.PLUFile, true);

            if (pluFile == null)
            {
                throw new Exception();
            }

            foreach (var plu in pConfig.Plus.OrderBy(o => o.PluID).ToList())
            {
                pluFile.Add(plu.Name, 12);
                pluFile.Add(128, DataFormat.Decimal);
                pluFile.Add(plu.DepartmentID);
                pluFile.Add(plu.Price, 4, DataFormat.Hexadecimal);
            }

            pluFile.WriteFile();

            return new List<ECRBinaryConfigurationFile> { pluFile };
        }

        /// <summary>
        /// Writes the three clerk flags at explicit bit positions, each set when the setting is
        /// Inactive or No, which is how ReadClerkSystemConfig decodes them. pConfig is dereferenced
        /// without a check, so a null clerk system configuration throws.
        /// </summary>
        private ECRBinaryConfigurationFile WriteClerkSystemSettings(ClerkSystemConfiguration pConfig)
        {
            var systemFile = GetBinaryFile(ECRConfigurationFileType.SYSTEM_SETTINGS, true);

            if (systemFile == null)
            {
                throw new Exception("File not found: " + ECRConfigurationFileType.SYSTEM_SETTINGS.ToString());
            }

            systemFile.Add(pConfig.ClerkSystemActivity == ConfSwitches.ActiveInactive.Inactive, 0, 6);
            systemFile.Add(pConfig.SecurityCodeCompulsory == ConfSwitches.YesNo.No, 0, 7);
            systemFile.Add(pConfig.LoginEachTransaction == ConfSwitches.YesNo.No, 1, 0);

            // Writes the system settings file at once; the system WriteConfig overload writes the
            // same file type, and its three false bits fall on these same three positions.
            systemFile.WriteFile();

            return systemFile;
        }

        /// <summary>
        /// Encodes the system settings in the layout ReadSystemConfig decodes, mostly by sequential
        /// Add calls whose position follows from what was written before, resyncing with
        /// SetBytePointerPosition at 3, 4, 16, 32, 40, 44, 50, 51, 291 and 339. HeaderLines,
        /// FooterLines, PaymentMediaKeySettings and NumberHandlingSettings are used without null
        /// checks and must be set.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterSystemConfiguration pConfig)
        {
            //TSE Related File
            var systemFile = GetBinaryFile(ECRConfigurationFileType.SYSTEM_SETTINGS, true);

            // The file is checked before pConfig, so a missing file throws even when the
            // configuration is null.
            if (systemFile == null)
            {
                throw new Exception("file is null");
            }

            if (pConfig == null)
            {
                throw new ArgumentNullException();
            }

            // The bits here are positional, so without DateTimeFormatSetting the two bits are not
            // added and every following sequential bit lands two positions earlier.
            if (pConfig.DateTimeFormatSetting != null)
            {
                systemFile.Add(pConfig.DateTimeFormatSetting.DateFormat == ConfSwitches.DateFormat.Month_Day_Year);
                systemFile.Add(pConfig.DateTimeFormatSetting.TimeFormat == ConfSwitches.TimeFormat._24H);
            }

            // Byte 0 bits 2 to 5 follow; the two beep flags are written true for Inactive,
            // matching the inverted read.
            systemFile.Add(pConfig.JournalActivity == ConfSwitches.JournalActivity.Activ);
            systemFile.Add(pConfig.ElectronicJournalInputMode == ConfSwitches.ElectronicJournalInputMode.ActiveCheck);
            systemFile.Add(pConfig.WarningBeepFullElectronicJournalAtEnd == ConfSwitches.ActiveInactive.Inactive);
            systemFile.Add(pConfig.WarningBeepFullElectronicJournalAtStart == ConfSwitches.ActiveInactive.Inactive);

            // Three false bits fill byte 0 bits 6 and 7 and byte 1 bit 0, the clerk flag positions
            // that WriteClerkSystemSettings sets separately.
            systemFile.Add(false);
            systemFile.Add(false);
            systemFile.Add(false);

            systemFile.Add(pConfig.ZeroPriceRegistration == ConfSwitches.ActiveInactive.Active);

            // Without a foreign currency configuration the calculation bit is written set, which
            // reads back as Arithmetically.
            if (pConfig.ForeignCurrencyConfiguration != null)
            {
                systemFile.Add(pConfig.ForeignCurrencyConfiguration.ForeignCurrencyCalculationMode == ConfSwitches.CalculationMode.Arithmetically);
            }
            else
            {
                systemFile.Add(true);
            }

            systemFile.Add(pConfig.MultipleReceiptActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.OpenOnNoSale == ConfSwitches.ActiveInactive.Active);
            // Empty bit for byte 1 bit 5, which ReadSystemConfig does not read.
            systemFile.AddEmptyBit();
            systemFile.Add(pConfig.ZeroSkipOnZ1Z2Report == ConfSwitches.ActiveInactive.Inactive);
            // Three empty bits cover byte 1 bit 7 and byte 2 bits 0 and 1, so the font size lands
            // on byte 2 bit 2.
            systemFile.AddEmptyBit(3);
            systemFile.Add(pConfig.PrinterFontSize == ConfSwitches.FontSize.Small);
            systemFile.Add(pConfig.ElectronicJournalPrintMode == ConfSwitches.NormalCompressed.Compressed);

            // Jumps to byte 3 and pads bits 0 to 4 so the branding and verification flags land on
            // bits 5 and 6.
            systemFile.SetBytePointerPosition(3);
            systemFile.AddEmptyBit(5);

            systemFile.Add(pConfig.TSEBrandingCheck == ConfSwitches.ActiveInactive.Inactive);
            systemFile.Add(pConfig.ShowVerificationText == ConfSwitches.ActiveInactive.Active);
            // The explicit move to byte 4 skips byte 3 bit 7 before the one-byte settings.
            systemFile.SetBytePointerPosition(4);

            // Bytes 4 to 11 take the numeric value of each enum, in the same order
            // ReadSystemConfig reads them; the reading side maps those byte values back through
            // explicit comparisons.
            systemFile.Add((int)pConfig.NumberHandlingSettings.DecimalPointPosition, DataFormat.Decimal);
            systemFile.Add((int)pConfig.TaxCalculationMode, DataFormat.Decimal);
            systemFile.Add((int)pConfig.FractionRoundingMode, DataFormat.Decimal);
            systemFile.Add((int)pConfig.EuropeanRoundingMode, DataFormat.Decimal);
            systemFile.Add((int)pConfig.LineDistanceMode, DataFormat.Decimal);
            systemFile.Add((int)pConfig.Language, DataFormat.Decimal);
            systemFile.Add((int)pConfig.MemorySharing, DataFormat.Decimal);
            systemFile.Add((int)pConfig.PowerSaveMode, DataFormat.Decimal);

            // The bit run from byte 12 follows in the order ReadSystemConfig reads it, with empty
            // bits at the three positions it discards.
            systemFile.Add(pConfig.DatePrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TimePrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.AddEmptyBit();
            systemFile.Add(pConfig.SubtotalWhenSubtotalPressed == ConfSwitches.ActiveInactive.Active);

            systemFile.Add(pConfig.TaxSymbolOfRideHandSideOfAmount == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TaxDetailsPrintPosition == ConfSwitches.PrintPosition.Short);
            systemFile.Add(pConfig.TaxAmountSplitPerRatePrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TotalTaxAmountPrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TaxableAmountSplitPerRatePrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TotalTaxableAmountPrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TaxableAmountOutOfTaxSplitPerRatePrintActivity == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.TotalTaxableAmountOutOfTaxPrintActivity == ConfSwitches.ActiveInactive.Active);

            systemFile.Add(pConfig.NoSalePrint == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.XzReportHeaderPrint == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.ZCounterPrint == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.GtonZReportPrint == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.PaymentMediaCounterOnZReportPrint == ConfSwitches.ActiveInactive.Active);

            systemFile.AddEmptyBit();
            systemFile.Add(pConfig.VoidTotalOnZReport == ConfSwitches.ActiveInactive.Active);
            systemFile.Add(pConfig.RefundTotalOnZReport == ConfSwitches.ActiveInactive.Active);
            systemFile.AddEmptyBit();
            systemFile.Add(pConfig.GraphicalHeaderPrint == ConfSwitches.ActiveInactive.Inactive);

            // Tax rates go to byte 16 onward, four bytes each, in list order with ID 0 skipped;
            // reading assigns IDs 1 to 4 by position, so a list ordered 0, 1, 2, 3, 4 comes back
            // unchanged, while more than four non-zero rates run past byte 31 before the jump to
            // 32.
            systemFile.SetBytePointerPosition(16);
            if (pConfig.TaxConfiguration != null && pConfig.TaxConfiguration.TaxRates != null)
            {
                foreach (var tax in pConfig.TaxConfiguration.TaxRates)
                {
                    if (tax.TaxID != 0)
                    {
                        systemFile.Add(tax.Rate, 4, DataFormat.Hexadecimal);
                    }
                }
            }

            // Plus/minus amounts start at 32, four bytes each; the explicit move to 40 keeps the
            // percent presets in their place even when the plus/minus list has fewer than two
            // entries.
            systemFile.SetBytePointerPosition(32);

            if (pConfig.ChargeDiscountKeySettings != null)
            {
                if (pConfig.ChargeDiscountKeySettings.PlusMinusKeys != null)
                {
                    foreach (PlusMinusKeySettingDTO s in pConfig.ChargeDiscountKeySettings.PlusMinusKeys)
                    {
                        systemFile.Add(s.Amount, 4, DataFormat.Hexadecimal);
                    }
                }

                systemFile.SetBytePointerPosition(40);

                if (pConfig.ChargeDiscountKeySettings.PercentKeys != null)
                {
                    foreach (var p in pConfig.ChargeDiscountKeySettings.PercentKeys)
                    {
                        systemFile.Add(p.PresetRate, 2, DataFormat.Hexadecimal);
                    }
                }
            }

            // Passwords go to bytes 44 to 49, two bytes each; without SystemSecurityOptions those
            // bytes are not written.
            if (pConfig.SystemSecurityOptions != null)
            {
                systemFile.SetBytePointerPosition(44);
                systemFile.Add(pConfig.SystemSecurityOptions.CalculationModePassword, 2, DataFormat.Hexadecimal);
                systemFile.Add(pConfig.SystemSecurityOptions.ZModePassword, 2, DataFormat.Hexadecimal);
                systemFile.Add(pConfig.SystemSecurityOptions.TrainingModePassword, 2, DataFormat.Hexadecimal);
            }

            // The signs index entries 0 and 1 of both key lists directly, so when
            // ChargeDiscountKeySettings is set, both lists must hold at least two entries,
            // PercentKeys included even though it is null-checked above.
            if (pConfig.ChargeDiscountKeySettings != null)
            {
                systemFile.SetBytePointerPosition(50);
                systemFile.Add(pConfig.ChargeDiscountKeySettings.PlusMinusKeys[0].Sign == ConfSwitches.PlusMinus.Plus);
                systemFile.Add(pConfig.ChargeDiscountKeySettings.PlusMinusKeys[1].Sign == ConfSwitches.PlusMinus.Plus);
                systemFile.Add(pConfig.ChargeDiscountKeySettings.PercentKeys[0].Sign == ConfSwitches.PlusMinus.Plus);
                systemFile.Add(pConfig.ChargeDiscountKeySettings.PercentKeys[1].Sign == ConfSwitches.PlusMinus.Plus);
            }

            // Header lines start at 51, at most six, 24 bytes each. Footers follow without a
            // position reset, so they start at 195 only when six header lines were written; with
            // four header lines they start at 147.
            systemFile.SetBytePointerPosition(51);
            var i = 0;
            foreach (var headerLine in pConfig.HeaderLines)
            {
                systemFile.Add(headerLine, 24);
                i++;

                if (i == 6)
                {
                    break;
                }
            }

            // The same counter is reused to stop after four footer lines.
            i = 0;

            foreach (var footerLine in pConfig.FooterLines)
            {
                systemFile.Add(footerLine, 24);
                i++;

                if (i == 4)
                {
                    break;
                }
            }

            // Payment names are written in the fixed order cash, credit card, coupon, check, 12
            // bytes each, whatever the order of PaymentMediaKeySettings; a type without an entry
            // gets the fallback of GetPaymentNameByType.
            systemFile.SetBytePointerPosition(291);

            systemFile.Add(GetPaymentNameByType(pConfig.PaymentMediaKeySettings, ConfSwitches.PaymentMediaKeyType.CashPayment), 12);
            systemFile.Add(GetPaymentNameByType(pConfig.PaymentMediaKeySettings, ConfSwitches.PaymentMediaKeyType.CreditCardPayment), 12);
            systemFile.Add(GetPaymentNameByType(pConfig.PaymentMediaKeySettings, ConfSwitches.PaymentMediaKeyType.CouponPayment), 12);
            systemFile.Add(GetPaymentNameByType(pConfig.PaymentMediaKeySettings, ConfSwitches.PaymentMediaKeyType.CheckPayment), 12);

            // Currency records start at 339, 16 bytes each as ReadSystemConfig expects; every
            // entry in Currencies is written, so Currencies must not be null.
            if (pConfig.ForeignCurrencyConfiguration != null)
            {
                systemFile.SetBytePointerPosition(339);
                foreach (ForeignCurrencyConfig fcc in pConfig.ForeignCurrencyConfiguration.Currencies)
                {
                    systemFile.Add(fcc.Name, 10);
                    systemFile.Add(fcc.DecimalPointCurrency, 1, DataFormat.Decimal);
                    systemFile.Add(fcc.DecimalPointReturn, 1, DataFormat.Decimal);
                    // The rate takes three hexadecimal bytes plus an empty byte, filling the four
                    // bytes ReadSystemConfig reads as the rate.
                    systemFile.Add(fcc.Rate, 3, DataFormat.Hexadecimal);
                    systemFile.AddEmptyByte();
                }
            }

            systemFile.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { systemFile };
        }

        /// <summary>
        /// Converts the header logo image file into bytes and appends them to the long text
        /// messages file. A null configuration or logo throws; a logo with an empty file name
        /// returns null instead of a list, so callers must handle a null result.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRLogoConfigurationDTO pConfig)
        {
            if (pConfig == null)
            {
                throw new ArgumentNullException();
            }

            if (pConfig.HeaderLogo == null)
            {
                throw new ArgumentException();
            }

            if (string.IsNullOrEmpty(pConfig.HeaderLogo.Filename))
            {
                return null;
            }

            var file = GetBinaryFile(ECRConfigurationFileType.TicketPrinterLongTextMessages, true);

            // The image is loaded straight from HeaderLogo.Filename and mirrored left to right
            // before it is converted to bytes.
            var toAdd = ImageHelper.ConvertBitmapToByteArray(ImageHelper.RotateBitmap(RotateFlipType.RotateNoneFlipX, new Bitmap(pConfig.HeaderLogo.Filename)));
            toAdd = BinaryHelper.InvertByteArray(toAdd); //he needs it inverted...
            file.Add(toAdd);

            file.WriteFile();

            return new List<ECRBinaryConfigurationFile>() { file };
        }

        /// <summary>
        /// Appends one record per non-null clerk (12-byte name, type bit, an empty byte, a two-byte
        /// PIN), writes the clerk file, then writes the clerk flags into the system settings file;
        /// both files are returned, clerk file first.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, ECRClerkConfiguration pConfig)
        {
            if (pConfig == null)
            {
                throw new ArgumentNullException();
            }

            var clerkFile = GetBinaryFile(ECRConfigurationFileType.ClerkFile, true);

            if (pConfig.Clerks != null)
            {
                foreach (var clerk in pConfig.Clerks)
                {
                    if (clerk != null)
                    {
                        clerkFile.Add(clerk.Name, 12);

                        // The type is one bit, set for Supervisor; NextByte then leaves that byte
                        // so the empty byte lands at 13.
                        clerkFile.Add(clerk.ClerkType == ConfSwitches.ClerkType.Supervisor);
                        clerkFile.NextByte();
                        // The PIN text must parse as an int; a non-numeric or null PIN throws and
                        // aborts the whole write before WriteFile runs. The number is stored as
                        // two plain bytes at 14 and 15.
                        var ri = int.Parse(clerk.Pin);
                        clerkFile.AddEmptyByte();
                        clerkFile.Add(ri, 2, DataFormat.Plain);
                    }
                }
            }

            clerkFile.WriteFile();

            // A null ClerkSystemSettings throws inside WriteClerkSystemSettings after the clerk
            // file has already been written.
            var systemConfigFile = WriteClerkSystemSettings(pConfig.ClerkSystemSettings);

            return new List<ECRBinaryConfigurationFile>() { clerkFile, systemConfigFile };
        }

        /// <summary>
        /// Keyboard layouts are not written; the empty list means no file is changed.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, KeyboardLayoutConfiguration pConfig)
        {
            return new List<ECRBinaryConfigurationFile>();
        }

        /// <summary>
        /// Pop-up and macro lists are not written either; nothing is fetched or changed.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, PopUpAndMacroListConfigurationDTO pConfig)
        {
            return new List<ECRBinaryConfigurationFile>();
        }

        /// <summary>
        /// Placeholder for PLU slots past the end of the PLU file: the name is "PLU " followed by
        /// the ID brought to four characters with "0" through StringToSize, the department is 1 and
        /// no price is set.
        /// </summary>
        private static PluDTO CreateStandardPlu(int pID)
        {
            var ret = new PluDTO();
            var number = pID.ToString();
            number = ConvertHelper.StringToSize(number, 4, "0", true);

            var name = "PLU " + number;
            ret.Name = name;
            ret.PluID = pID;
            ret.DepartmentID = 1;
            return ret;
        }

        /// <summary>
        /// Always reads from the system settings file; GetRamAllocationFromFile throws
        /// ArgumentNullException when that file is missing and moves the file's pointer to byte 10.
        /// </summary>
        private ECRRamAllocationDTO GetRamAllocation()
        {
            var cfgFile = GetBinaryFile(ECRConfigurationFileType.SYSTEM_SETTINGS, true);

            return GetRamAllocationFromFile(cfgFile);
        }

        /// <summary>
        /// Maps the memory sharing byte to a PLU count: 0 → 200, 1 → 500, 2 → 800, 3 → 1000. Any
        /// other value throws an exception.
        /// </summary>
        private static int MemorySharingValueToPluCount(int pMemorySharingValue)
        {
            switch (pMemorySharingValue)
            {
                case 0: return 200;
                case 1: return 500;
                case 2: return 800;
                case 3: return 1000;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Returns the name of the first entry with the given type, or an empty string when none
        /// matches; a null sequence throws when enumerated.
        /// </summary>
        private static string GetPaymentNameByType(IEnumerable<PaymentMediaKeySettingDTO> pPaymentMediaKeySettings, ConfSwitches.PaymentMediaKeyType pType)
        {
            foreach (var dto in pPaymentMediaKeySettings)
            {
                if (dto.Type == pType)
                {
                    return dto.Name;
                }
            }

            return "";
        }

        /// <summary>
        /// Maps the key's coordinate to a department ID and returns the first department with that
        /// ID. An unknown coordinate throws KeyNotFoundException from CoordToDepartmentID and a
        /// missing ID throws with the ID in the message; ReadkeyboardConfig catches both.
        /// </summary>
        private Department GetDepartmentByCoord(int pCoordX, int pCoordY, CashregisterDepartmerntConfiguration pDepartmentConfig)
        {
            var deptID = CoordToDepartmentID(pCoordX, pCoordY);

            foreach (var dept in pDepartmentConfig.Departments)
            {
                if (dept.DepartmentID == deptID)
                {
                    return dept;
                }
            }

            throw new Exception("Department with ID: " + deptID + " not found");
        }

        /// <summary>
        /// Department IDs follow the grid: columns 6 and 7 both give 8 minus the row, column 8
        /// gives 15 minus the row and column 9 gives 22 minus the row, so (8, 3) gives 12. Column 9
        /// has no row 1 entry, and the dictionary is rebuilt on every call.
        /// </summary>
        private int CoordToDepartmentID(int pCoordX, int pCoordY)
        {
            Dictionary<KeyValuePair<int, int>, int> coordMap = new Dictionary<KeyValuePair<int, int>, int>();
            coordMap.Add(new KeyValuePair<int, int>(6, 1), 7);
            coordMap.Add(new KeyValuePair<int, int>(7, 1), 7);
            coordMap.Add(new KeyValuePair<int, int>(8, 1), 14);
            coordMap.Add(new KeyValuePair<int, int>(6, 2), 6);
            coordMap.Add(new KeyValuePair<int, int>(7, 2), 6);
            coordMap.Add(new KeyValuePair<int, int>(8, 2), 13);
            coordMap.Add(new KeyValuePair<int, int>(9, 2), 20);
            coordMap.Add(new KeyValuePair<int, int>(6, 3), 5);
            coordMap.Add(new KeyValuePair<int, int>(7, 3), 5);
            coordMap.Add(new KeyValuePair<int, int>(8, 3), 12);
            coordMap.Add(new KeyValuePair<int, int>(9, 3), 19);
            coordMap.Add(new KeyValuePair<int, int>(6, 4), 4);
            coordMap.Add(new KeyValuePair<int, int>(7, 4), 4);
            coordMap.Add(new KeyValuePair<int, int>(8, 4), 11);
            coordMap.Add(new KeyValuePair<int, int>(9, 4), 18);
            coordMap.Add(new KeyValuePair<int, int>(6, 5), 3);
            coordMap.Add(new KeyValuePair<int, int>(7, 5), 3);
            coordMap.Add(new KeyValuePair<int, int>(8, 5), 10);
            coordMap.Add(new KeyValuePair<int, int>(9, 5), 17);
            coordMap.Add(new KeyValuePair<int, int>(6, 6), 2);
            coordMap.Add(new KeyValuePair<int, int>(7, 6), 2);
            coordMap.Add(new KeyValuePair<int, int>(8, 6), 9);
            coordMap.Add(new KeyValuePair<int, int>(9, 6), 16);
            coordMap.Add(new KeyValuePair<int, int>(6, 7), 1);
            coordMap.Add(new KeyValuePair<int, int>(7, 7), 1);
            coordMap.Add(new KeyValuePair<int, int>(8, 7), 8);
            coordMap.Add(new KeyValuePair<int, int>(9, 7), 15);

            var kvp = new KeyValuePair<int, int>(pCoordX, pCoordY);

            // The indexer throws KeyNotFoundException for a coordinate missing from the map.
            return coordMap[kvp];
        }

        /// <summary>
        /// Searches pFunctions for the internal code of pFunction and returns a new FunctionDTO
        /// built from the match. Without a match, or with a null list, the passed object itself is
        /// returned with its name set to Unknown Function; a null pFunction comes back as null.
        /// </summary>
        private static FunctionDTO GetFunctionByCode(FunctionDTO pFunction, IEnumerable<FunctionDTO> pFunctions)
        {
            if (pFunctions != null && pFunction != null)
            {
                foreach (FunctionDTO funcDTO in pFunctions)
                {
                    if (funcDTO != null && funcDTO.InternalFunctionCode == pFunction.InternalFunctionCode)
                    {
                        return new FunctionDTO(funcDTO);
                    }
                }
            }

            if (pFunction != null)
            {
                pFunction.FunctionName = "Unknown Function";
            }

            return pFunction;
        }

        /// <summary>
        /// Describes the 11 by 7 flat keyboard and its 30 reserved keys, the digit keys and a few
        /// fixed keys with their physical key types and the rest marked with code 255. Together
        /// with the key map of ReadkeyboardConfig they cover every grid position exactly once.
        /// </summary>
        private static KeyboardLayoutMetadata GetKeyboardMetadata()
        {
            return new KeyboardLayoutMetadata
            {
                KeyboardKeyType = Common_Journal.General.Enumerals.KeyboardKeyType.Flat,
                X = 11,
                Y = 7,
                ReservedKeys = new List<KeyboardKey>
                {
                    //Row1
                    new KeyboardKey { CoordX = 1, CoordY = 1, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 2, CoordY = 1, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 3, CoordY = 1, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 4, CoordY = 1, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 5, CoordY = 1, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },

                    //Row2
                    new KeyboardKey { CoordX = 1, CoordY = 2, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 2, CoordY = 2, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 3, CoordY = 2, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 4, CoordY = 2, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },
                    new KeyboardKey { CoordX = 5, CoordY = 2, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tiny },

                    new KeyboardKey { CoordX = 1, CoordY = 3, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Medium },

                    new KeyboardKey { CoordX = 2, CoordY = 3, Function = new FunctionDTO { InternalFunctionCode = 76 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Tall },

                    new KeyboardKey { CoordX = 3, CoordY = 4, Function = new FunctionDTO { InternalFunctionCode = 7 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number7 },
                    new KeyboardKey { CoordX = 4, CoordY = 4, Function = new FunctionDTO { InternalFunctionCode = 8 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number8 },
                    new KeyboardKey { CoordX = 5, CoordY = 4, Function = new FunctionDTO { InternalFunctionCode = 9 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number9 },

                    new KeyboardKey { CoordX = 3, CoordY = 5, Function = new FunctionDTO { InternalFunctionCode = 4 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number4 },
                    new KeyboardKey { CoordX = 4, CoordY = 5, Function = new FunctionDTO { InternalFunctionCode = 5 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number5 },
                    new KeyboardKey { CoordX = 5, CoordY = 5, Function = new FunctionDTO { InternalFunctionCode = 6 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number6 },

                    new KeyboardKey { CoordX = 3, CoordY = 6, Function = new FunctionDTO { InternalFunctionCode = 1 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number1 },
                    new KeyboardKey { CoordX = 4, CoordY = 6, Function = new FunctionDTO { InternalFunctionCode = 2 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number2 },
                    new KeyboardKey { CoordX = 5, CoordY = 6, Function = new FunctionDTO { InternalFunctionCode = 3 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number3 },
                    new KeyboardKey { CoordX = 10, CoordY = 6, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Small },
                    new KeyboardKey { CoordX = 11, CoordY = 6, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Small },

                    new KeyboardKey { CoordX = 1, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Long },
                    new KeyboardKey { CoordX = 2, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Long },
                    new KeyboardKey { CoordX = 3, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 0 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Number0 },
                    new KeyboardKey { CoordX = 4, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 10 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.DoubleZero },
                    new KeyboardKey { CoordX = 5, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 11 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Point },
                    new KeyboardKey { CoordX = 10, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Wide },
                    new KeyboardKey { CoordX = 11, CoordY = 7, Function = new FunctionDTO { InternalFunctionCode = 255 }, IsReserved = true, KeyboardKeyType = MiriRex.Enum.SoftwareSwitches.KeyboardKeyType.Wide }
                }
            };
        }

        /// <summary>
        /// Lists the functions offered for this model by external code, 1 to 86 with 36 absent,
        /// then derives each internal code. Entries 1 to 66 allow macros and 67 upward do not. A
        /// new list is built on every call, so callers can change it without affecting other calls.
        /// </summary>
        private List<FunctionDTO> GetFunctions()
        {
            List<FunctionDTO> ret = new List<FunctionDTO>();
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 1, FunctionName = "Function_ClerkNumber", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 2, FunctionName = "Function_NoSale", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 3, FunctionName = "Function_x/time", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 4, FunctionName = "Function_Check", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 5, FunctionName = "Function_Card", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 6, FunctionName = "Function_Coupon", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 7, FunctionName = "Function_Credit1", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 8, FunctionName = "Function_Credit2", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 9, FunctionName = "Function_Credit3", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 10, FunctionName = "Function_Credit4", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 11, FunctionName = "Function_Credit5", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 12, FunctionName = "Function_Currency", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 13, FunctionName = "Function_Offert", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 14, FunctionName = "Function_Tip", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 15, FunctionName = "Function_Payin", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 16, FunctionName = "Function_Payout", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 17, FunctionName = "Function_Loan", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 18, FunctionName = "Function_PickUp", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 19, FunctionName = "Function_RA_Loan", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 20, FunctionName = "Function_PO_Pickup", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 21, FunctionName = "Function_Percent1", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 22, FunctionName = "Function_Percent2", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 23, FunctionName = "Function_PlusMinus1", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 24, FunctionName = "Function_PlusMinus2", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 25, FunctionName = "Function_InstantCancel", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 26, FunctionName = "Function_Cancel", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 27, FunctionName = "Function_ReceiptCancel", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 28, FunctionName = "Function_Return", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 29, FunctionName = "Function_DepartmentShift", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 30, FunctionName = "Function_DepartmentFixedKey", Type = FunctionType.Department, MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 31, FunctionName = "Function_PluFixedKey", Type = FunctionType.Plu, MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 32, FunctionName = "Function_PluKey", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 33, FunctionName = "Function_Price", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 34, FunctionName = "Function_PluLevel1", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 35, FunctionName = "Function_PluLevel2", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 37, FunctionName = "Function_KeyLevelChange", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 38, FunctionName = "Function_Price1", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 39, FunctionName = "Function_Price2", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 40, FunctionName = "Function_EAN", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 41, FunctionName = "Function_AddPlu", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 42, FunctionName = "Function_PriceQuery", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 43, FunctionName = "Function_PartialReceipt", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 44, FunctionName = "Function_000", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 45, FunctionName = "Function_TableNumber", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 46, FunctionName = "Function_GuestNumber", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 47, FunctionName = "Function_SecondTableNumber", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 48, FunctionName = "Function_CancelAfterBalance", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 49, FunctionName = "Function_Review", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 50, FunctionName = "Function_SubTotal", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 51, FunctionName = "Function_TableSplit", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 52, FunctionName = "Function_TableGather", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 53, FunctionName = "Function_TableChange", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 54, FunctionName = "Function_TableReturn", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 55, FunctionName = "Function_ClerkTableTransfer", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 56, FunctionName = "Function_TableNumber_NewBlance", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 57, FunctionName = "Function_Pub", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 58, FunctionName = "Function_TakeOut", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 59, FunctionName = "Function_PayTransfer", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 60, FunctionName = "Function_EqualPayment", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 61, FunctionName = "Function_CookingMessage", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 62, FunctionName = "Function_ReceiptOnOff", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 63, FunctionName = "Function_Bewirtungsbeleg", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 64, FunctionName = "Function_PaymentTypeChange", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 65, FunctionName = "Function_Memo", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 66, FunctionName = "Function_EJView", MacroAllowed = true });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 67, FunctionName = "Function_Function1", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 68, FunctionName = "Function_Function2", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 69, FunctionName = "Function_Function3", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 70, FunctionName = "Function_Function4", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 71, FunctionName = "Function_Function5", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 72, FunctionName = "Function_PopUpList1", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 73, FunctionName = "Function_PopUpList2", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 74, FunctionName = "Function_PopUpList3", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 75, FunctionName = "Function_PopUpList4", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 76, FunctionName = "Function_PopUpList5", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 77, FunctionName = "Function_PopUpPlu1", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 78, FunctionName = "Function_PopUpPlu2", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 79, FunctionName = "Function_PopUpPlu3", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 80, FunctionName = "Function_PopUpPlu4", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 81, FunctionName = "Function_PopUpPlu5", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 82, FunctionName = "Function_PopUpPlu6", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 83, FunctionName = "Function_PopUpPlu7", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 84, FunctionName = "Function_PopUpPlu8", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 85, FunctionName = "Function_PopUpPlu9", MacroAllowed = false });
            ret.Add(new FunctionDTO() { ExternalFunctionCode = 86, FunctionName = "Function_PopUpPlu10", MacroAllowed = false });

            foreach (var funcDTO in ret)
            {
                // Internal code is external plus 14, so external 30 becomes 44; the key map and
                // GetFunctionByCode match on internal codes, so the offset and the codes in
                // ReadkeyboardConfig must agree.
                funcDTO.InternalFunctionCode = funcDTO.ExternalFunctionCode + 14;
            }

            return ret;
        }
    }
}
