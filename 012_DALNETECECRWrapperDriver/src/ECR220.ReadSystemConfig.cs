/*
 * Reads the register's stored configuration from two binary images fetched through GetBinaryFile
 * and maps it onto one CashregisterSystemConfiguration. The SystemOptions image supplies the
 * passwords, the COM port, the number-handling symbols and, through ReadTextConfiguration, the
 * text settings. The Tax image supplies the rest: tax rates, payment and percent keys, foreign
 * currencies, receipt and invoice flags, report routing, header, footer and cooking texts. Both
 * images are walked with one cursor model. SetBytePointerPosition jumps to an absolute offset,
 * ReadBytesAsNumber and ReadByteAsCharacter consume bytes, ReadBit and ReadBitsAsNumber take bits
 * of the current byte, and NextByte skips forward. Most sections seek to their own offset first,
 * so the code does not have to follow file order.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.Enum;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using DALNETEC_ECRWrapper.Driver.Helper;

namespace DALNETEC_ECRWrapper.Driver
{
    public partial class ECR220 : AECRWrapper
    {
        /// <summary>
        /// Builds a new configuration object on every call and fills it section by section, caching
        /// nothing. The method has no exception handling, so any failure in GetBinaryFile or in a
        /// reader reaches the caller, and no partly filled object is returned. Each sub-DTO is
        /// created just before its section is read.
        /// </summary>
        public override MiriRex.DTO.Configuration.System.CashregisterSystemConfiguration ReadSystemConfig(MiriRex.DTO.Cashregister.CashRegister pRegister)
        {
            MiriRex.DTO.Configuration.System.CashregisterSystemConfiguration cashregisterSystemConfiguration = new MiriRex.DTO.Configuration.System.CashregisterSystemConfiguration() { };
            // Only the first block of settings and the text configuration come from this image.
            // From the tax section onward, every value is read from the second image fetched
            // below.
            ECRBinaryFile systemOptionsFile = GetBinaryFile(MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType.SystemOptions, true);
            cashregisterSystemConfiguration.SystemSecurityOptions = new MiriRex.DTO.Configuration.System.SystemSecurityOptionsDTO() { };
            // The two passwords start at offset 16 and take two bytes each, low byte first. For
            // example, bytes 0xD2 0x04 give 0x04D2, which is 1234.
            systemOptionsFile.SetBytePointerPosition(16);
            cashregisterSystemConfiguration.SystemSecurityOptions.ProgrammModePassword = systemOptionsFile.ReadBytesAsNumber(2, MiriRex.Helper.DataFormat.LowByteFirst, true).ToString();
            // The decimal text of the number is passed through StringToSize with target size 4 and
            // fill character "0". The DTO therefore holds the password as a string shaped by that
            // helper, not as the raw number that was read.
            cashregisterSystemConfiguration.SystemSecurityOptions.ProgrammModePassword = Common_Journal.Helper.Converter.ConvertHelper.StringToSize(cashregisterSystemConfiguration.SystemSecurityOptions.ProgrammModePassword, 4, "0", true);
            // The Z-mode password sits directly after the program-mode one, at offset 18. It goes
            // through the same two steps: read as a number, then resized as text.
            cashregisterSystemConfiguration.SystemSecurityOptions.ZModePassword = systemOptionsFile.ReadBytesAsNumber(2, MiriRex.Helper.DataFormat.LowByteFirst, true).ToString();
            cashregisterSystemConfiguration.SystemSecurityOptions.ZModePassword = Common_Journal.Helper.Converter.ConvertHelper.StringToSize(cashregisterSystemConfiguration.SystemSecurityOptions.ZModePassword, 4, "0", true);
            // This explicit seek fixes the COM port field at offset 20, whatever the password
            // reads left behind. Two two-byte reads from 16 would also end at 20, so the seek and
            // the reads agree.
            systemOptionsFile.SetBytePointerPosition(20);
            cashregisterSystemConfiguration.ComPortSettings = new MiriRex.DTO.Configuration.System.ComPortSettingsDTO() { };
            // The argument-less read returns the raw port code. NumberToComport turns that code
            // into the ComportDevice1280 value, and no other COM port field is read here.
            int comportCode = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ComPortSettings.ComportDevice1280 = NumberToComport(comportCode);
            cashregisterSystemConfiguration.NumberHandlingSettings = new MiriRex.DTO.Configuration.System.NumberHandlingSettingsDTO() { };
            // The nine number-handling values begin at offset 23 and are read back to back with
            // the default ReadBytesAsNumber form. Each field takes whatever position the previous
            // read left, so reordering these lines would shift every later field. The values are
            // stored as raw integers in the *AsInt properties, with no mapping.
            systemOptionsFile.SetBytePointerPosition(23);
            cashregisterSystemConfiguration.NumberHandlingSettings.DecimalPointPositionAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.DecimalPointSymbolAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.AmountDevisionSymbolAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.CurrencySymbolAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.UnitPriceSymbolAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.MultiplicationSymbolAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.FractionRoundingModeAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.EuropeanRoundingModeAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.NumberHandlingSettings.EuropeanRoundingEffectAsInt = (int)systemOptionsFile.ReadBytesAsNumber();
            // ReadTextConfiguration gets the same file object. Unless it seeks on its own, it
            // continues from wherever the ninth number-handling read left the pointer.
            cashregisterSystemConfiguration.TextConfiguration = ReadTextConfiguration(systemOptionsFile);
            // TAX
            ECRBinaryFile taxFile = GetBinaryFile(MiriRex.Enum.SoftwareSwitches.ECRConfigurationFileType.Tax, true);
            // The rewind to 0 matters because the rate loop below reads from the current position
            // and never seeks per rate.
            taxFile.SetBytePointerPosition(0);
            cashregisterSystemConfiguration.TaxConfiguration = new MiriRex.DTO.Configuration.System.TaxConfig.TaxConfiguration() { TaxRates = new MiriRex.DTO.Configuration.System.TaxConfig.TaxrateList() { } };
            // Tax ID 0 is not read from the file. The factory's standard rate for ID 0 is added
            // first, so the finished list holds five entries with IDs 0 to 4 in order.
            cashregisterSystemConfiguration.TaxConfiguration.TaxRates.Add(DALNETEC_ECRWrapper.Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(0));
            for (int i = 1; i <= 4; i++)
            {
                // Rates 1 to 4 fill offsets 0 to 7, two bytes each and high byte first, which is
                // the opposite byte order from the passwords. For example, bytes 0x07 0xD0 give
                // Rate 2000, and the integer is stored without scaling.
                int num = (int)taxFile.ReadBytesAsNumber(2, MiriRex.Helper.DataFormat.HighByteFirst, true);
                var taxRate = new MiriRex.DTO.Configuration.System.TaxConfig.TaxRate() { TaxID = i, Rate = num };
                // Only the classification is taken from the factory's standard rate with the same
                // ID. The rate value comes from the file, not from the factory entry.
                MiriRex.DTO.Configuration.System.TaxConfig.TaxRate standardTaxrateByID = DALNETEC_ECRWrapper.Driver.Helper.TaxrateFactory.GetStandardTaxrateByID(taxRate.TaxID);
                taxRate.TaxClassification = standardTaxrateByID.TaxClassification;
                cashregisterSystemConfiguration.TaxConfiguration.TaxRates.Add(taxRate);
            }
            // Offset 8 comes right after the four rates and holds the calculation-mode code.
            taxFile.SetBytePointerPosition(8);
            int taxCalculationModeCode = (int)taxFile.ReadBytesAsNumber();
            // Only the code 1 maps to national calculation. Every other value, including 0 or any
            // unexpected byte, falls to international.
            cashregisterSystemConfiguration.TaxCalculationMode = taxCalculationModeCode == 1 ? MiriRex.Enum.ECRConfigurationSwitches.TaxCalculationMode.NationalTaxCalculation : MiriRex.Enum.ECRConfigurationSwitches.TaxCalculationMode.InternationalTaxCalculation;
            taxFile.SetBytePointerPosition(9);
            // Three default reads from offset 9 fill the date/time DTO. C# runs object-initializer
            // assignments in the written order, so the first value becomes DateFormat, then
            // MonthFormat, then TimeFormat. The enum casts accept any integer, so an unknown code
            // becomes an unnamed enum value and raises no error.
            cashregisterSystemConfiguration.DateTimeFormatSetting = new MiriRex.DTO.Configuration.System.DateTimeFormatSettingDTO() { DateFormat = (MiriRex.Enum.ECRConfigurationSwitches.DateFormat)((int)taxFile.ReadBytesAsNumber()), MonthFormat = (MiriRex.Enum.ECRConfigurationSwitches.MonthFormat)((int)taxFile.ReadBytesAsNumber()), TimeFormat = (MiriRex.Enum.ECRConfigurationSwitches.TimeFormat)((int)taxFile.ReadBytesAsNumber()) };
            // The payment-key table starts at the offset equal to ShortCaptionSize, and each key's
            // name is also ShortCaptionSize bytes long. Changing that constant therefore moves
            // both the table start and the record layout.
            taxFile.SetBytePointerPosition(ShortCaptionSize);
            // A new list is created on every call, so the keys are appended in slot order and the
            // list index equals the slot number.
            cashregisterSystemConfiguration.PaymentMediaKeySettings = new List<MiriRex.DTO.Configuration.System.PaymentMediaKeySettingDTO>();
            // There are exactly nine payment-key records, read one after another with no seek
            // between them.
            for (int j = 0; j < 9; j++)
            {
                MiriRex.DTO.Configuration.System.PaymentMediaKeySettingDTO paymentMediaKey = new MiriRex.DTO.Configuration.System.PaymentMediaKeySettingDTO();
                ECRConfigurationSwitches.PaymentMediaKeyType type;
                // The slot alone decides the key type: 0 cash, 1 foreign, 2 credit, 3 cheque.
                // Slots 4 to 8 all become CreditVoucher, so five entries share that type and
                // differ only by position, name and the values read for them.
                switch (j)
                {
                    case 0: type = ECRConfigurationSwitches.PaymentMediaKeyType.Cash; break;
                    case 1: type = ECRConfigurationSwitches.PaymentMediaKeyType.Foreign; break;
                    case 2: type = ECRConfigurationSwitches.PaymentMediaKeyType.Credit; break;
                    case 3: type = ECRConfigurationSwitches.PaymentMediaKeyType.Cheque; break;
                    default: type = ECRConfigurationSwitches.PaymentMediaKeyType.CreditVoucher; break;
                }
                paymentMediaKey.Type = type;
                // The name is read first, ShortCaptionSize bytes with both flags true. The
                // foreign-currency names below pass false as the second flag, so the two kinds of
                // caption are not read the same way.
                paymentMediaKey.Name = taxFile.ReadByteAsCharacter(ShortCaptionSize, true, true);
                // PaymentTransfer is bit 0 of the byte that follows the name. The indexed ReadBit
                // looks inside the current byte, and the two NextByte calls then step past that
                // flag byte and one more byte that is not mapped.
                paymentMediaKey.PaymentTransfer = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
                taxFile.NextByte();
                taxFile.NextByte();
                // Halo and Lalo are two default reads that end the record. The next iteration
                // starts its name read right after them, so the record size is the name length,
                // plus two bytes, plus these two reads.
                paymentMediaKey.HaloAsInt = (int)taxFile.ReadBytesAsNumber();
                paymentMediaKey.LaloAsInt = (int)taxFile.ReadBytesAsNumber();
                cashregisterSystemConfiguration.PaymentMediaKeySettings.Add(paymentMediaKey);
            }
            // The foreign-currency block starts at offset 156 and holds four records laid out back
            // to back.
            taxFile.SetBytePointerPosition(156);
            cashregisterSystemConfiguration.ForeignCurrencyConfiguration = new MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfiguration();
            for (int k = 0; k < 4; k++)
            {
                // Initializer order matters again: the name (ShortCaptionSize bytes) is read
                // first, then the rate as three bytes low byte first. For example, 0x10 0x27 0x00
                // gives 10000.
                MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfig foreignCurrencyConfig = new MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfig() { Name = taxFile.ReadByteAsCharacter(ShortCaptionSize, false, true), Rate = (int)taxFile.ReadBytesAsNumber(3, MiriRex.Helper.DataFormat.LowByteFirst, true) };
                // One byte between the rate and the decimal-point settings is skipped. After the
                // two decimal values, NextByte(2) skips two more bytes, which sets the stride to
                // the next currency record.
                taxFile.NextByte();
                foreignCurrencyConfig.DecimalPointCurrency = (int)taxFile.ReadBytesAsNumber();
                foreignCurrencyConfig.DecimalPointReturn = (int)taxFile.ReadBytesAsNumber();
                taxFile.NextByte(2);
                // The currency IDs run from 1 to 4. They come from the loop index, not from the
                // file.
                foreignCurrencyConfig.ForeignCurrencyID = k + 1;
                if (cashregisterSystemConfiguration.ForeignCurrencyConfiguration == null)
                {
                    cashregisterSystemConfiguration.ForeignCurrencyConfiguration = new MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfiguration();
                }
                // The Currencies list is created only if the configuration object still holds
                // null. The first pass then creates the list and later passes append to it; if the
                // constructor already supplied a list, that list is used as it is.
                if (cashregisterSystemConfiguration.ForeignCurrencyConfiguration.Currencies == null)
                {
                    cashregisterSystemConfiguration.ForeignCurrencyConfiguration.Currencies = new MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyList();
                }
                cashregisterSystemConfiguration.ForeignCurrencyConfiguration.Currencies.Add(foreignCurrencyConfig);
            }
            // Charge and discount keys start at offset 236. Both lists are created up front, so
            // they exist even before any key is added.
            taxFile.SetBytePointerPosition(236);
            cashregisterSystemConfiguration.ChargeDiscountKeySettings = new MiriRex.DTO.Configuration.System.ChargeDiscountKeySettingsDTO() { PercentKeys = new List<MiriRex.DTO.Configuration.System.PercentKeyDTO>(), PlusMinusKeys = new List<MiriRex.DTO.Configuration.System.PlusMinusKeySettingDTO>() };
            for (int l = 0; l < 2; l++)
            {
                // Bit 0 of the first byte gives the sign: set means Plus, clear means Minus. The
                // four NextByte calls then skip the sign byte and three unmapped bytes before the
                // two-byte rate fields.
                MiriRex.DTO.Configuration.System.PercentKeyDTO percentKey = new MiriRex.DTO.Configuration.System.PercentKeyDTO() { Sign = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.PlusMinus.Plus : MiriRex.Enum.ECRConfigurationSwitches.PlusMinus.Minus };
                taxFile.NextByte();
                taxFile.NextByte();
                taxFile.NextByte();
                taxFile.NextByte();
                // The preset and limit rates are two bytes each, low byte first; for example, 0xF4
                // 0x01 gives 500. If NextByte advances one byte, each record is 8 bytes and the
                // two records fill offsets 236 to 251, which matches the seek to 252 that follows.
                percentKey.PresetRate = (int)taxFile.ReadBytesAsNumber(2, MiriRex.Helper.DataFormat.LowByteFirst, true);
                percentKey.LimitRate = (int)taxFile.ReadBytesAsNumber(2, MiriRex.Helper.DataFormat.LowByteFirst, true);
                cashregisterSystemConfiguration.ChargeDiscountKeySettings.PercentKeys.Add(percentKey);
            }
            // The two plus/minus key records start at offset 252. Each has a sign byte, a halo
            // value, a two-byte gap and a four-byte amount.
            taxFile.SetBytePointerPosition(252);
            for (int m = 0; m < 2; m++)
            {
                MiriRex.DTO.Configuration.System.PlusMinusKeySettingDTO plusMinusKey = new MiriRex.DTO.Configuration.System.PlusMinusKeySettingDTO();
                plusMinusKey.Sign = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.PlusMinus.Plus : MiriRex.Enum.ECRConfigurationSwitches.PlusMinus.Minus;
                taxFile.NextByte();
                // The halo value is cast straight from the default read to the Halo enum, with no
                // check that the value is defined.
                plusMinusKey.Halo = (MiriRex.Enum.ECRConfigurationSwitches.Halo)taxFile.ReadBytesAsNumber();
                taxFile.NextByte(2);
                // The amount is four bytes, low byte first; for example, 0x64 0x00 0x00 0x00 gives
                // 100. The result is narrowed to int.
                plusMinusKey.Amount = (int)taxFile.ReadBytesAsNumber(4, MiriRex.Helper.DataFormat.LowByteFirst, true);
                cashregisterSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys.Add(plusMinusKey);
            }
            // The NS key switches are bits 0 to 4 of the single byte at offset 268. Bits 5 to 7
            // are not mapped.
            taxFile.SetBytePointerPosition(268);
            cashregisterSystemConfiguration.NsKeySettingDTO = new MiriRex.DTO.Configuration.System.NsKeySettingDTO() { };
            cashregisterSystemConfiguration.NsKeySettingDTO.NsKey = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.NsKeySettingDTO.Drawer = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.OpenNotOpen.Open : MiriRex.Enum.ECRConfigurationSwitches.OpenNotOpen.NotOpen;
            cashregisterSystemConfiguration.NsKeySettingDTO.Receipt = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.PrintNotPrint.Print : MiriRex.Enum.ECRConfigurationSwitches.PrintNotPrint.NotPrint;
            cashregisterSystemConfiguration.NsKeySettingDTO.EjStore = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.StoreNotStore.Store : MiriRex.Enum.ECRConfigurationSwitches.StoreNotStore.NotStore;
            cashregisterSystemConfiguration.NsKeySettingDTO.ConsNumberUpdate = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            cashregisterSystemConfiguration.ReceiptPrintOptions = new MiriRex.DTO.Configuration.System.ReceiptPrintOptionsDTO() { };
            // The receipt print options span three bytes from offset 272. Bits are read by
            // explicit index within the current byte, and NextByte moves to the next byte between
            // groups, so each flag is fixed by its byte and bit number.
            taxFile.SetBytePointerPosition(272);
            cashregisterSystemConfiguration.ReceiptPrintOptions.Header = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.Footer = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.GraphicalHeader = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.GraphicalFooter = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.Date = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.Time = taxFile.ReadBit(5) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.ClerkName = taxFile.ReadBit(6) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.RegisterNumber = taxFile.ReadBit(7) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            cashregisterSystemConfiguration.ReceiptPrintOptions.ReceiptNumber = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.PluNumber = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.PluPrice = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.DepartmentGroupName = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.Offert = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.ItemCount = taxFile.ReadBit(5) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.TakeOutMessage = taxFile.ReadBit(6) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReceiptPrintOptions.TaxSymbol = taxFile.ReadBit(7) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            // The third receipt byte mixes receipt options with top-level switches. A set bit 0
            // means the tax is printed Left, and bits 2 to 5 set configuration-wide flags, not
            // ReceiptPrintOptions members.
            cashregisterSystemConfiguration.ReceiptPrintOptions.TaxPrintPosition = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.TaxPrintPosition.Left : MiriRex.Enum.ECRConfigurationSwitches.TaxPrintPosition.Right;
            cashregisterSystemConfiguration.ReceiptPrintOptions.TaxPrint = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ShowVerificationText = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.QRCodePrint = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.HardwareSerialPrint = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.PrintHardwareInfoAfterCashpointClosing = taxFile.ReadBit(5) ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            taxFile.SetBytePointerPosition(276);
            // The invoice print options span three bytes from offset 276 and use the same
            // indexed-bit scheme. Their bit order differs from the receipt options, for example
            // GuestNumber sits at bit 1 of the second byte, so the two blocks must not be edited
            // as copies of each other.
            cashregisterSystemConfiguration.InvoicePrintOptions = new MiriRex.DTO.Configuration.System.InvoicePrintOptionsDTO() { };
            cashregisterSystemConfiguration.InvoicePrintOptions.Header = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.Footer = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.GraphicalHeader = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.GraphicalFooter = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.Date = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.Time = taxFile.ReadBit(5) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.ClerkName = taxFile.ReadBit(6) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.RegisterNumber = taxFile.ReadBit(7) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            cashregisterSystemConfiguration.InvoicePrintOptions.ReceiptNumber = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.GuestNumber = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.PluNumber = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.UnitPrice = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.DepartmentGroupName = taxFile.ReadBit(4) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.DepartmentGroupNameOnProforma = taxFile.ReadBit(5) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.Offert = taxFile.ReadBit(6) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.ItemCount = taxFile.ReadBit(7) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            cashregisterSystemConfiguration.InvoicePrintOptions.TakeOutMessage = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.InvoicePrintOptions.TaxSymbol = taxFile.ReadBit(1) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // In the invoice block, TaxPrintPosition is bit 2 of the third byte, where the receipt
            // block uses bit 0. A set bit again means Left.
            cashregisterSystemConfiguration.InvoicePrintOptions.TaxPrintPosition = taxFile.ReadBit(2) ? MiriRex.Enum.ECRConfigurationSwitches.TaxPrintPosition.Left : MiriRex.Enum.ECRConfigurationSwitches.TaxPrintPosition.Right;
            cashregisterSystemConfiguration.InvoicePrintOptions.TaxPrint = taxFile.ReadBit(3) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // Z kombinációs riportok
            taxFile.SetBytePointerPosition(312);
            // The Z combination block starts at offset 312, after the report-routing bytes. The
            // offsets after it are read by seeking back down.
            cashregisterSystemConfiguration.ZReportCombinationSetting = new List<ZReportCombinationSettingDTO>();
            // The loop bound is inclusive, so it reads ten entries, numbered 0 to 9;
            // CombinationReportNumber is zero-based.
            for (int n = 0; n <= 9; n++)
            {
                MiriRex.DTO.Configuration.System.ZReportCombinationSettingDTO item = new MiriRex.DTO.Configuration.System.ZReportCombinationSettingDTO() { CombinationReportNumber = n };
                // Each entry takes five default reads. The switch maps the read order to Report1
                // through Report5, so the first value read always lands in Report1.
                for (int o = 0; o < 5; o++)
                {
                    switch (o)
                    {
                        case 0: item.Report1 = (int)taxFile.ReadBytesAsNumber(); break;
                        case 1: item.Report2 = (int)taxFile.ReadBytesAsNumber(); break;
                        case 2: item.Report3 = (int)taxFile.ReadBytesAsNumber(); break;
                        case 3: item.Report4 = (int)taxFile.ReadBytesAsNumber(); break;
                        case 4: item.Report5 = (int)taxFile.ReadBytesAsNumber(); break;
                    }
                }
                cashregisterSystemConfiguration.ZReportCombinationSetting.Add(item);
            }
            // This seeks back to offset 280, below the Z block. Every section that follows is
            // placed by an absolute seek, so reading it after the higher offsets does not change
            // its values.
            taxFile.SetBytePointerPosition(280);
            cashregisterSystemConfiguration.OrderReceiptPrintOptions = new MiriRex.DTO.Configuration.System.OrderReceiptPrintOptionsDTO();
            // The argument-less ReadBit takes successive bits, unlike the indexed form used above.
            cashregisterSystemConfiguration.OrderReceiptPrintOptions.HeaderPrint = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.OrderReceiptPrintOptions.ConsNumber = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // ReadBitsAsNumber(2) reads two bits as one number from 0 to 3, which is cast to
            // PricePrintType. PluSeperator then takes the next bit after those two.
            cashregisterSystemConfiguration.OrderReceiptPrintOptions.UnitPrice = (MiriRex.Enum.ECRConfigurationSwitches.PricePrintType)taxFile.ReadBitsAsNumber(2);
            cashregisterSystemConfiguration.OrderReceiptPrintOptions.PluSeperator = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.SetBytePointerPosition(282);
            cashregisterSystemConfiguration.FinancialReportPrintOption = new MiriRex.DTO.ConfigurationTypes.FinancialReportPrintOptionDTO();
            // The financial-report flags begin as seven sequential bits from offset 282, read in
            // the order of the assignments.
            cashregisterSystemConfiguration.FinancialReportPrintOption.Header = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.ZCount = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.NegativeTotal = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.Return = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.NoSale = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.PriceLevel2 = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.PriceLevelSum = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // This re-seeks to 282 and sets the bit pointer to 3, then overwrites the Return value
            // assigned above. The later assignment is the one that stays in the result.
            taxFile.SetBytePointerPosition(282);
            taxFile.SetBitPointer(3);
            cashregisterSystemConfiguration.FinancialReportPrintOption.Return = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // VoidEC is taken from bit 4 of byte 282. ClearCount on the next line uses the indexed
            // form, so it reads bit 0 of the byte the pointer is on at that moment.
            taxFile.SetBytePointerPosition(282);
            taxFile.SetBitPointer(4);
            cashregisterSystemConfiguration.FinancialReportPrintOption.VoidEC = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.FinancialReportPrintOption.ClearCount = taxFile.ReadBit(0) ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.SetBytePointerPosition(284);
            cashregisterSystemConfiguration.ReceiptStyleOptions = new MiriRex.DTO.Configuration.System.ReceiptStyleOptionsDTO();
            // The receipt style options at offset 284 begin with a two-bit field. Fifteen one-bit
            // fields follow, seventeen bits in all, read sequentially. For these fields a set bit
            // means Normal.
            cashregisterSystemConfiguration.ReceiptStyleOptions.Receipt = (MiriRex.Enum.ECRConfigurationSwitches.NormalDoubleHeightCompressed)taxFile.ReadBitsAsNumber(2);
            cashregisterSystemConfiguration.ReceiptStyleOptions.OrderReceipt = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.SalesTotal = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.PayMedia = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.ChangeAmount = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.AllVoid = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.TableNumber = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.GuestNumber = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.OldBalance = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.NewBalance = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.Invoice = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.Proforma = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.InvoicePrint = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.TableSeperate = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.TableChange = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            cashregisterSystemConfiguration.ReceiptStyleOptions.TableGather = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed;
            // The general system options start at offset 288.
            taxFile.SetBytePointerPosition(288);
            cashregisterSystemConfiguration.GeneralSystemOptions = new MiriRex.DTO.Configuration.System.GeneralSystemOptionsDTO();
            // The bit polarity differs from field to field: here a set bit means AllTransactions,
            // ZeroPrice set means Ok, and Twice set means SquareMeter. Check each ternary before
            // changing one. Twelve sequential bits are read before the NextByte call.
            cashregisterSystemConfiguration.GeneralSystemOptions.EjStore = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.SalesOnlyAllTransaction.AllTransactions : MiriRex.Enum.ECRConfigurationSwitches.SalesOnlyAllTransaction.SalesOnly;
            cashregisterSystemConfiguration.GeneralSystemOptions.EjStoreToSD = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.GeneralSystemOptions.MultipleReceipt = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.GeneralSystemOptions.ZeroPrice = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.OkNo.Ok : MiriRex.Enum.ECRConfigurationSwitches.OkNo.Deny;
            cashregisterSystemConfiguration.GeneralSystemOptions.Twice = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.SquareMeterSplitPrice.SquareMeter : MiriRex.Enum.ECRConfigurationSwitches.SquareMeterSplitPrice.SplitPrice;
            cashregisterSystemConfiguration.GeneralSystemOptions.StDeco = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NoLimitOnlyOnce.NoLimit : MiriRex.Enum.ECRConfigurationSwitches.NoLimitOnlyOnce.OnlyOnce;
            cashregisterSystemConfiguration.GeneralSystemOptions.NonAdressNumberLimit = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NoLimitOnlyOnce.NoLimit : MiriRex.Enum.ECRConfigurationSwitches.NoLimitOnlyOnce.OnlyOnce;
            cashregisterSystemConfiguration.GeneralSystemOptions.PostTender = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Active : MiriRex.Enum.ECRConfigurationSwitches.ActiveInactive.Inactive;
            cashregisterSystemConfiguration.GeneralSystemOptions.PluPrintOnOrder = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.EachMixed.Each : MiriRex.Enum.ECRConfigurationSwitches.EachMixed.Mixed;
            cashregisterSystemConfiguration.GeneralSystemOptions.OrderOut = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.RealTimeTransactionEnd.RealTime : MiriRex.Enum.ECRConfigurationSwitches.RealTimeTransactionEnd.TransactionEnd;
            cashregisterSystemConfiguration.GeneralSystemOptions.OrderRecWoTable = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.GeneralSystemOptions.TaxSymbolDisplay = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            // After NextByte, three more sequential bits give the check digit, key tone and LCD
            // settings.
            cashregisterSystemConfiguration.GeneralSystemOptions.CheckDigit = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.GeneralSystemOptions.KeyTone = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.SoundNoSound.Sound : MiriRex.Enum.ECRConfigurationSwitches.SoundNoSound.NoSound;
            cashregisterSystemConfiguration.GeneralSystemOptions.LcdDisplay = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalReversed.Normal : MiriRex.Enum.ECRConfigurationSwitches.NormalReversed.Reversed;
            // Offset 292 holds two default reads, cast directly to ShiftType for the page shift
            // and the price shift.
            taxFile.SetBytePointerPosition(292);
            cashregisterSystemConfiguration.GeneralSystemOptions.PageShift = (MiriRex.Enum.ECRConfigurationSwitches.ShiftType)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.GeneralSystemOptions.PriceShift = (MiriRex.Enum.ECRConfigurationSwitches.ShiftType)taxFile.ReadBytesAsNumber();
            taxFile.SetBytePointerPosition(294);
            // The tracking options at offset 294 are seven sequential bits, then NextByte, then
            // three more bits. In those last three, a set bit means Internal, Manual and Detail.
            cashregisterSystemConfiguration.TrackingOptions = new MiriRex.DTO.Configuration.System.TrackingOptionsDTO() { };
            cashregisterSystemConfiguration.TrackingOptions.TableNumberCompulsory = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.GuestNumberCompulsory = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.PayChange = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.TableAutoInc = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.TableNumberResetAfterZ = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.Exclusive = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.TrackingOptions.NbReceiptPrint = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            taxFile.NextByte();
            cashregisterSystemConfiguration.TrackingOptions.InvoicePrint = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.InternalExternal.Internal : MiriRex.Enum.ECRConfigurationSwitches.InternalExternal.External;
            cashregisterSystemConfiguration.TrackingOptions.InvoiceTiming = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Manual : MiriRex.Enum.ECRConfigurationSwitches.ManualAuto.Auto;
            cashregisterSystemConfiguration.TrackingOptions.InvoiceFormat = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.DetailTotal.Detail : MiriRex.Enum.ECRConfigurationSwitches.DetailTotal.Total;
            cashregisterSystemConfiguration.ReportOptions = new MiriRex.DTO.Configuration.System.ReportOptionsDTO();
            // The report options begin with four sequential bits at offset 296.
            taxFile.SetBytePointerPosition(296);
            cashregisterSystemConfiguration.ReportOptions.ClerkSelfInvoice = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReportOptions.FinancialReportBOnTable = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            cashregisterSystemConfiguration.ReportOptions.ZeroSkip = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.YesNo.Yes : MiriRex.Enum.ECRConfigurationSwitches.YesNo.No;
            // Here a set bit means Compressed, the reverse of the receipt style options, where a
            // set bit means Normal.
            cashregisterSystemConfiguration.ReportOptions.PrintStyle = taxFile.ReadBit() ? MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Compressed : MiriRex.Enum.ECRConfigurationSwitches.NormalCompressed.Normal;
            taxFile.SetBytePointerPosition(298);
            // From offset 298, fourteen default reads follow in a fixed order, each cast to
            // PrintOutputLocation. Inserting or reordering a line shifts every later output
            // setting.
            cashregisterSystemConfiguration.ReportOptions.FinancialOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllClerkOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllDepartmentOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllPluOuput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.UrgentPlu = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.HourlyOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.OpenTableOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.ElectronicJournalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.FinancialGranTotalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllClerkGranTotalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllDepartmentGranTotalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllPluGranTotalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllTrainingClerkOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            cashregisterSystemConfiguration.ReportOptions.AllTrainingClerkGranTotalOutput = (MiriRex.Enum.ECRConfigurationSwitches.PrintOutputLocation)(int)taxFile.ReadBytesAsNumber();
            // ------ fejléc és lábléc szövegek
            taxFile.SetBytePointerPosition(364);
            // There are seven header lines of LongMessageCaptionSize bytes each, with both flags
            // false. The block offsets 364, 588, 748 and 876 are 224, 160 and 128 bytes apart,
            // which is 32 bytes per line for 7, 5 and 4 lines.
            cashregisterSystemConfiguration.HeaderLines = new List<string>();
            for (int p = 0; p < 7; p++)
            {
                cashregisterSystemConfiguration.HeaderLines.Add(taxFile.ReadByteAsCharacter(LongMessageCaptionSize, false, false));
            }
            // The five footer lines start at offset 588, right after the header block.
            taxFile.SetBytePointerPosition(588);
            cashregisterSystemConfiguration.FooterLines = new List<string>();
            for (int q = 0; q < 5; q++)
            {
                cashregisterSystemConfiguration.FooterLines.Add(taxFile.ReadByteAsCharacter(LongMessageCaptionSize, false, false));
            }
            // The four equal-payment messages start at offset 748 and are read with the same
            // caption size and flags as the header lines.
            taxFile.SetBytePointerPosition(748);
            cashregisterSystemConfiguration.EqualPaymentMessages = new List<string>();
            for (int r = 0; r < 4; r++)
            {
                cashregisterSystemConfiguration.EqualPaymentMessages.Add(taxFile.ReadByteAsCharacter(LongMessageCaptionSize, false, false));
            }
            // ------ főzési szöveg
            taxFile.SetBytePointerPosition(876);
            // There are twenty cooking messages, numbered 1 to 20 from the loop index. Each has
            // two lines with a fixed width of 20, not a named constant, so the block covers 800
            // bytes from offset 876 to 1675.
            cashregisterSystemConfiguration.CookingMessages = new List<MiriRex.DTO.Configuration.System.CookingMessageDTO>();
            for (int s = 0; s < 20; s++)
            {
                MiriRex.DTO.Configuration.System.CookingMessageDTO cookingMessage = new MiriRex.DTO.Configuration.System.CookingMessageDTO() { Number = s + 1 };
                cookingMessage.Lines = new List<string>();
                for (int t = 0; t < 2; t++)
                {
                    cookingMessage.Lines.Add(taxFile.ReadByteAsCharacter(20, false, false));
                }
                cashregisterSystemConfiguration.CookingMessages.Add(cookingMessage);
            }
            // Every section has been assigned by this point, and the object is returned without
            // further validation of the values read.
            return cashregisterSystemConfiguration;
        }
    }
}
