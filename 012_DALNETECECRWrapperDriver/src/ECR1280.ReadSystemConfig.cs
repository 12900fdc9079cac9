/*
 * Decodes a cash register's stored system settings from two binary images, a res file and a ram
 * file, into one CashregisterSystemConfiguration. ReadSystemConfig fetches each image through
 * GetBinaryFile and walks it with that file's own read pointer. Each block starts with an absolute
 * SetBytePointerPosition and then reads multi-byte little-endian numbers, single bytes,
 * fixed-width text fields or flag bits. Because every block seeks first, no block depends on where
 * the previous one stopped, and the blocks are read out of offset order. The res file supplies
 * passwords, COM port, number handling and text settings; the ram file supplies the rest, from tax
 * rates at offset 0 to cooking messages ending at offset 1676.
 */
using MiriRex.DTO.Cashregister;
using System.Collections.Generic;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using MiriRex.DTO.Configuration.System.TaxConfig;
using MiriRex.DTO.Configuration.System.ForeignCurrencies;
using MiriRex.DTO.Configuration.System;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using System;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1280 : AECRWrapper
    {
        #region ECP_System Env

        /// <summary>
        /// Builds and returns a fresh configuration on every call and changes only the read
        /// pointers of the two binary files. The offsets below are a fixed layout: moving a field
        /// means changing its seek offset and its byte count together, or every later read in that
        /// block shifts.
        /// </summary>
        public override CashregisterSystemConfiguration ReadSystemConfig(CashRegister pRegister)
        {
            CashregisterSystemConfiguration lReturn = new CashregisterSystemConfiguration();
            // The res file holds only the security, COM port, number-format and text blocks. All
            // later sections read from the ram file.
            ECRBinaryFile lResFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ResFile, false);
            lReturn.SystemSecurityOptions = new SystemSecurityOptionsDTO();
            // Offset 16 starts two 2-byte passwords, which end at 20, exactly where the COM port
            // seek lands.
            lResFile.SetBytePointerPosition(16);
            lReturn.SystemSecurityOptions.ProgrammModePassword = Convert.ToString(lResFile.ReadBytesAsNumber((int)ByteConstants.size2byte));
            // The stored number loses its digit count, so it is turned back into a four-character
            // string with '0' as the fill character. Leading zeros typed on the device cannot be
            // recovered from the number alone.
            lReturn.SystemSecurityOptions.ProgrammModePassword = ConvertHelper.StringToSize(lReturn.SystemSecurityOptions.ProgrammModePassword, 4, "0", true);
            lReturn.SystemSecurityOptions.ZModePassword = Convert.ToString(lResFile.ReadBytesAsNumber((int)ByteConstants.size2byte));
            lReturn.SystemSecurityOptions.ZModePassword = ConvertHelper.StringToSize(lReturn.SystemSecurityOptions.ZModePassword, 4, "0", true);

            // Only one byte is read at 20, and the next seek jumps to 23, so bytes 21 and 22 are
            // not read here.
            lResFile.SetBytePointerPosition(20);
            lReturn.ComPortSettings = new ComPortSettingsDTO();
            // A single raw byte. NumberToComport turns it into the device's port setting.
            int lComPort = (int)lResFile.ReadBytesAsNumber((int)ByteConstants.size1byte);
            lReturn.ComPortSettings.ComportDevice1280 = NumberToComport(lComPort);

            lReturn.NumberHandlingSettings = new NumberHandlingSettingsDTO();
            lResFile.SetBytePointerPosition(23);
            // Nine consecutive one-byte reads cover offsets 23 to 31, one per number-format
            // setting. The order of these lines is the on-disk order.
            lReturn.NumberHandlingSettings.DecimalPointPositionAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.DecimalPointSymbolAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.AmountDevisionSymbolAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.CurrencySymbolAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.UnitPriceSymbolAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.MultiplicationSymbolAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.FractionRoundingModeAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.EuropeanRoundingModeAsInt = (int)lResFile.ReadBytesAsNumber();
            lReturn.NumberHandlingSettings.EuropeanRoundingEffectAsInt = (int)lResFile.ReadBytesAsNumber();

            // Hands over the same res file reader, whose pointer stands at 32 after the nine reads
            // unless ReadTextConfiguration seeks on its own.
            lReturn.TextConfiguration = ReadTextConfiguration(lResFile);

            //Steuersätze
            ECRBinaryFile lRamFile = this.GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.RamFile, false);
            // Tax rates start at the very first byte of the ram file.
            lRamFile.SetBytePointerPosition(0);

            // A TaxConfiguration is created only when none exists. If the object already carries
            // one, the rates below are appended to its list.
            if (lReturn.TaxConfiguration == null)
            {
                lReturn.TaxConfiguration = new TaxConfiguration() { TaxRates = new TaxrateList() };
            }

            // Four rates with TaxID 1 to 4, each taking two bytes, fill offsets 0 to 7, which is
            // why the tax-mode byte is sought at 8.
            for (int i = 1; i <= 4; i++)
            {
                TaxRate lCurrentRate = new TaxRate();
                lCurrentRate.TaxID = i;
                // Little-endian means the low byte comes first. For example, bytes 0x10 0x27 give
                // 0x2710, which is 10000.
                lCurrentRate.Rate = (int)lRamFile.ReadBytesAsNumber(2, DataFormat.LittleEndian, true);
                lReturn.TaxConfiguration.TaxRates.Add(lCurrentRate);
            }

            lRamFile.SetBytePointerPosition(8);
            int lTaxMode = (int)lRamFile.ReadBytesAsNumber();
            // Only the value 1 selects net. Zero and every other byte value, including unexpected
            // ones, fall back to gross.
            lReturn.TaxCalculationMode = lTaxMode == 1 ? TaxCalculationMode.net : TaxCalculationMode.gross;

            // After the one-byte tax-mode read the pointer is already at 9. The explicit seek
            // anchors the date block at 9 independently of that read.
            lRamFile.SetBytePointerPosition(9);

            //Datum Format
            lReturn.DateTimeFormatSetting = new DateTimeFormatSettingDTO();
            // Offsets 9, 10 and 11 are cast straight to the enums, so the enum values must match
            // the raw byte codes.
            lReturn.DateTimeFormatSetting.DateFormat = (DateFormat)lRamFile.ReadBytesAsNumber();
            lReturn.DateTimeFormatSetting.MonthFormat = (MonthFormat)lRamFile.ReadBytesAsNumber();
            lReturn.DateTimeFormatSetting.TimeFormat = (TimeFormat)lRamFile.ReadBytesAsNumber();

            //PaymentMedia
            lRamFile.SetBytePointerPosition(12);
            // Nine payment keys of 16 bytes each run from 12 to 156, where the foreign currency
            // seek lands. Each key has a 12-byte name, one flag byte, one further byte that is
            // skipped, and two one-byte values.
            lReturn.PaymentMediaKeySettings = new List<PaymentMediaKeySettingDTO>();
            for (int j = 0; j < 9; j++)
            {
                PaymentMediaKeySettingDTO lPaymedia = new PaymentMediaKeySettingDTO();
                // Indexes 0 to 3 map to Cash, EC, MC and CheckIn. Every index from 4 to 8 maps to
                // CheckOut, so five of the nine entries share that type and are told apart only by
                // list position.
                lPaymedia.Type = j == 0 ? PaymentMediaKeyType.Cash : (j == 1 ? PaymentMediaKeyType.EC : (j == 2 ? PaymentMediaKeyType.MC : (j == 3 ? PaymentMediaKeyType.CheckIn : PaymentMediaKeyType.CheckOut)));
                lPaymedia.Name = lRamFile.ReadByteAsCharacter(12, true, true);
                // ReadBit(0) looks at bit 0 of the byte under the pointer without moving it. The
                // two NextByte calls then step past that flag byte and the byte after it, which
                // the offset totals confirm.
                lPaymedia.PaymentTransfer = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
                lRamFile.NextByte();
                lRamFile.NextByte();
                lPaymedia.HaloAsInt = (int)lRamFile.ReadBytesAsNumber();
                lPaymedia.LaloAsInt = (int)lRamFile.ReadBytesAsNumber();
                lReturn.PaymentMediaKeySettings.Add(lPaymedia);
            }

            //FC
            lRamFile.SetBytePointerPosition(156);
            lReturn.ForeignCurrencyConfiguration = new ForeignCurrencyConfiguration();

            // Four currencies of 20 bytes each run from 156 to 236. Each has a 12-byte name, a
            // 3-byte rate, 1 skipped byte, two one-byte decimal settings and 2 skipped bytes.
            for (int k = 0; k < 4; k++)
            {
                ForeignCurrencyConfig lCurrencyRate = new ForeignCurrencyConfig();
                lCurrencyRate.Name = lRamFile.ReadByteAsCharacter(12, false, true);
                // A 3-byte little-endian value. For example, bytes 0x40 0x42 0x0F give 0x0F4240,
                // which is 1000000, so it fits easily in an int.
                lCurrencyRate.Rate = (int)lRamFile.ReadBytesAsNumber(3, DataFormat.LittleEndian, true);
                lRamFile.NextByte();
                lCurrencyRate.DecimalPointCurrency = (int)lRamFile.ReadBytesAsNumber();
                lCurrencyRate.DecimalPointReturn = (int)lRamFile.ReadBytesAsNumber();
                lRamFile.NextByte(2);
                // Currency IDs are 1-based, like the tax IDs, even though the loop counter starts
                // at 0.
                lCurrencyRate.ForeignCurrencyID = k + 1;
                lReturn.ForeignCurrencyConfiguration.Currencies.Add(lCurrencyRate);
            }

            //Charge und Discountkeys
            lRamFile.SetBytePointerPosition(236);
            lReturn.ChargeDiscountKeySettings = new ChargeDiscountKeySettingsDTO();
            lReturn.ChargeDiscountKeySettings.PercentKeys = new List<PercentKeyDTO>();
            lReturn.ChargeDiscountKeySettings.PlusMinusKeys = new List<PlusMinusKeySettingDTO>();
            // Two percent keys of 8 bytes each run from 236 to 252. Each has a flag byte with the
            // sign in bit 0, three skipped bytes, then a 2-byte preset rate and a 2-byte limit
            // rate.
            for (int a = 0; a < 2; a++)
            {
                PercentKeyDTO lPercentKeys = new PercentKeyDTO();
                // A set bit 0 means Plus and a clear one means Minus. The four NextByte calls then
                // move past the flag byte and the three bytes after it.
                lPercentKeys.Sign = lRamFile.ReadBit(0) ? PlusMinus.Plus : PlusMinus.Minus;
                lRamFile.NextByte();
                lRamFile.NextByte();
                lRamFile.NextByte();
                lRamFile.NextByte();
                lPercentKeys.PresetRate = (int)lRamFile.ReadBytesAsNumber(2, DataFormat.LittleEndian, true);
                lPercentKeys.LimitRate = (int)lRamFile.ReadBytesAsNumber(2, DataFormat.LittleEndian, true);
                lReturn.ChargeDiscountKeySettings.PercentKeys.Add(lPercentKeys);
            }
            lRamFile.SetBytePointerPosition(252);
            // Two plus/minus keys of 8 bytes each run from 252 to 268. Each has a sign flag byte,
            // a one-byte Halo code, two skipped bytes and a 4-byte amount.
            for (int a = 0; a < 2; a++)
            {
                PlusMinusKeySettingDTO lPlusMinusKeys = new PlusMinusKeySettingDTO();
                lPlusMinusKeys.Sign = lRamFile.ReadBit(0) ? PlusMinus.Plus : PlusMinus.Minus;
                lRamFile.NextByte();
                lPlusMinusKeys.Halo = (Halo)lRamFile.ReadBytesAsNumber();
                lRamFile.NextByte(2);
                // Four little-endian bytes read into an int. A stored value above int range, if
                // the file held one, would not survive the cast unchanged.
                lPlusMinusKeys.Amount = (int)lRamFile.ReadBytesAsNumber(4, DataFormat.LittleEndian, true);
                lReturn.ChargeDiscountKeySettings.PlusMinusKeys.Add(lPlusMinusKeys);
            }

            //NS Key Settings
            lRamFile.SetBytePointerPosition(268);
            lReturn.NsKeySettingDTO = new NsKeySettingDTO();
            // Bits 0 to 4 of the single byte at 268 each control one no-sale key behaviour. Bits 5
            // to 7 are not read.
            lReturn.NsKeySettingDTO.NsKey = lRamFile.ReadBit(0) ? ActiveInactive.Active : ActiveInactive.Inactive;
            lReturn.NsKeySettingDTO.Drawer = lRamFile.ReadBit(1) ? OpenNotOpen.Open : OpenNotOpen.NotOpen;
            lReturn.NsKeySettingDTO.Receipt = lRamFile.ReadBit(2) ? PrintNotPrint.Print : PrintNotPrint.NoPrint;
            lReturn.NsKeySettingDTO.EjStore = lRamFile.ReadBit(3) ? StoreNotStore.Store : StoreNotStore.NoStore;
            lReturn.NsKeySettingDTO.ConsNumberUpdate = lRamFile.ReadBit(4) ? YesNo.Yes : YesNo.No;

            //Recipt Print Options
            lRamFile.NextByte();
            lReturn.ReceiptPrintOptions = new ReceiptPrintOptionsDTO();
            // Receipt flags take bits 0 to 7 of byte 272, bits 0 to 7 of 273, and bits 0 and 1 of
            // 274. Each NextByte moves to the following byte so that ReadBit indexes restart at 0.
            lRamFile.SetBytePointerPosition(272);
            lReturn.ReceiptPrintOptions.Header = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.Footer = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.GraphicalHeader = lRamFile.ReadBit(2) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.GraphicalFooter = lRamFile.ReadBit(3) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.Date = lRamFile.ReadBit(4) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.Time = lRamFile.ReadBit(5) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.ClerkName = lRamFile.ReadBit(6) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.RegisterNumber = lRamFile.ReadBit(7) ? YesNo.Yes : YesNo.No;
            lRamFile.NextByte();
            lReturn.ReceiptPrintOptions.ReceiptNumber = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.PluNumber = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.PluPrice = lRamFile.ReadBit(2) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.DepartmentGroupName = lRamFile.ReadBit(3) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.Offert = lRamFile.ReadBit(4) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.ItemCount = lRamFile.ReadBit(5) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.TakeOutMessage = lRamFile.ReadBit(6) ? YesNo.Yes : YesNo.No;
            lReturn.ReceiptPrintOptions.TaxSymbol = lRamFile.ReadBit(7) ? YesNo.Yes : YesNo.No;
            lRamFile.NextByte();
            // A set bit prints the tax on the asterisk line. A clear bit prints it before the
            // payment media.
            lReturn.ReceiptPrintOptions.TaxPrintPosition = lRamFile.ReadBit(0) ? TaxPrintPosition.AsterixLine : TaxPrintPosition.BeforePaymedia;
            lReturn.ReceiptPrintOptions.TaxPrint = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;

            //Invoice Print Options
            lRamFile.SetBytePointerPosition(276);
            // Invoice flags use bytes 276 to 278 with a different bit map from the receipt flags.
            // GuestNumber and UnitPrice are inserted in byte 277, which pushes TakeOutMessage,
            // TaxSymbol, TaxPrintPosition and TaxPrint to bits 0 to 3 of byte 278. Copying bit
            // numbers between the two blocks would therefore misread them.
            lReturn.InvoicePrintOptions = new InvoicePrintOptionsDTO();
            lReturn.InvoicePrintOptions.Header = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.Footer = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.GraphicalHeader = lRamFile.ReadBit(2) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.GraphicalFooter = lRamFile.ReadBit(3) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.Date = lRamFile.ReadBit(4) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.Time = lRamFile.ReadBit(5) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.ClerkName = lRamFile.ReadBit(6) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.RegisterNumber = lRamFile.ReadBit(7) ? YesNo.Yes : YesNo.No;
            lRamFile.NextByte();
            lReturn.InvoicePrintOptions.ReceiptNumber = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.GuestNumber = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.PluNumber = lRamFile.ReadBit(2) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.UnitPrice = lRamFile.ReadBit(3) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.DepartmentGroupName = lRamFile.ReadBit(4) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.DepartmentGroupNameOnProforma = lRamFile.ReadBit(5) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.Offert = lRamFile.ReadBit(6) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.ItemCount = lRamFile.ReadBit(7) ? YesNo.Yes : YesNo.No;
            lRamFile.NextByte();
            lReturn.InvoicePrintOptions.TakeOutMessage = lRamFile.ReadBit(0) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.TaxSymbol = lRamFile.ReadBit(1) ? YesNo.Yes : YesNo.No;
            lReturn.InvoicePrintOptions.TaxPrintPosition = lRamFile.ReadBit(2) ? TaxPrintPosition.AsterixLine : TaxPrintPosition.BeforePaymedia;
            lReturn.InvoicePrintOptions.TaxPrint = lRamFile.ReadBit(3) ? YesNo.Yes : YesNo.No;

            //Z-Report Combination Settings
            lRamFile.SetBytePointerPosition(312);
            // Ten combinations of five one-byte report numbers occupy offsets 312 to 361.
            // CombinationReportNumber is 0-based, unlike the 1-based tax and currency IDs.
            lReturn.ZReportCombinationSetting = new List<ZReportCombinationSettingDTO>();
            for (int b = 0; b < 10; b++)
            {
                ZReportCombinationSettingDTO lCurrentReport = new ZReportCombinationSettingDTO();
                lCurrentReport.CombinationReportNumber = b;
                // The five passes read five consecutive bytes into Report1 to Report5 in order;
                // only the target property differs per pass. For example, combination b = 3 reads
                // bytes 327 to 331.
                for (int z = 0; z < 5; z++)
                {
                    if (z == 0)
                    {
                        lCurrentReport.Report1 = (int)lRamFile.ReadBytesAsNumber();
                        continue;
                    }
                    if (z == 1)
                    {
                        lCurrentReport.Report2 = (int)lRamFile.ReadBytesAsNumber();
                        continue;
                    }
                    if (z == 2)
                    {
                        lCurrentReport.Report3 = (int)lRamFile.ReadBytesAsNumber();
                        continue;
                    }
                    if (z == 3)
                    {
                        lCurrentReport.Report4 = (int)lRamFile.ReadBytesAsNumber();
                        continue;
                    }
                    lCurrentReport.Report5 = (int)lRamFile.ReadBytesAsNumber();
                }
                lReturn.ZReportCombinationSetting.Add(lCurrentReport);
            }

            //Receipt Print Options 2
            lRamFile.SetBytePointerPosition(280);
            // This block lies at 280, before the Z-report data just read at 312. The absolute seek
            // makes the source order irrelevant to the file layout.
            lReturn.OrderReceiptPrintOptions = new OrderReceiptPrintOptionsDTO();
            // The ReadBit calls here take no bit index and are read in sequence from byte 280.
            // ReadBitsAsNumber(2) takes a two-bit field, so PricePrintType receives a value from 0
            // to 3.
            lReturn.OrderReceiptPrintOptions.HeaderPrint = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.OrderReceiptPrintOptions.ConsNumber = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.OrderReceiptPrintOptions.UnitPrice = (PricePrintType)lRamFile.ReadBitsAsNumber(2);
            lReturn.OrderReceiptPrintOptions.PluSeperator = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;

            //financial report print options
            lRamFile.SetBytePointerPosition(282);
            lReturn.FinancialReportPrintOption = new FinancialReportPrintOptionDTO();
            // Thirteen sequential flags starting at 282 need 13 bits, which fit in bytes 282 and
            // 283 before the next block's seek to 284.
            lReturn.FinancialReportPrintOption.Header = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.ZCount = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.GrandTotal = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.NegativeTotal = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.Return = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.VoidEC = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.NoSale = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.Ration = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.PluStockQuantity = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.PriceLevel2 = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.PriceLevelSum = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.PowerCount = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.FinancialReportPrintOption.ClearCount = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;

            //Receipt Style options
            lRamFile.SetBytePointerPosition(284);
            lReturn.ReceiptStyleOptions = new ReceiptStyleOptionsDTO();
            // A two-bit style code comes first (values 0 to 3), followed by fifteen one-bit flags,
            // 17 bits in all. A set bit means Normal and a clear bit means Compressed.
            lReturn.ReceiptStyleOptions.Receipt = (NormalDoubleHeightCompressed)lRamFile.ReadBitsAsNumber(2);
            lReturn.ReceiptStyleOptions.OrderReceipt = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.SalesTotal = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.PayMedia = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.ChangeAmount = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.AllVoid = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.TableNumber = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.GuestNumber = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.OldBalance = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.NewBalance = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.Invoice = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.Proforma = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.InvoicePrint = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.TableSeperate = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.TableChange = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            lReturn.ReceiptStyleOptions.TableGather = lRamFile.ReadBit() ? NormalCompressed.Normal : NormalCompressed.Compressed;
            
            //system options
            lRamFile.SetBytePointerPosition(288);
            lReturn.GeneralSystemOptions = new GeneralSystemOptionsDTO();
            // The polarity differs per field, so check each one. For example, a set bit means
            // AllTransaction for EjStore, SplitPrice for Twice and OnlyOnce for StDeco.
            lReturn.GeneralSystemOptions.EjStore = lRamFile.ReadBit() ? SalesOnlyAllTransaction.AllTransaction : SalesOnlyAllTransaction.SalesOnly;
            lReturn.GeneralSystemOptions.EjStoreToSD = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.GeneralSystemOptions.MultipleReceipt = lRamFile.ReadBit() ? ActiveInactive.Active : ActiveInactive.Inactive;
            lReturn.GeneralSystemOptions.ZeroPrice = lRamFile.ReadBit() ? OkNo.Ok : OkNo.No;
            lReturn.GeneralSystemOptions.Twice = lRamFile.ReadBit() ? SquareMeterSplitPrice.SplitPrice : SquareMeterSplitPrice.SquareMeter;
            lReturn.GeneralSystemOptions.StDeco = lRamFile.ReadBit() ? NoLimitOnlyOnce.OnlyOnce : NoLimitOnlyOnce.NoLimit;
            lReturn.GeneralSystemOptions.NonAdressNumberLimit = lRamFile.ReadBit() ? NoLimitOnlyOnce.OnlyOnce : NoLimitOnlyOnce.NoLimit;
            lReturn.GeneralSystemOptions.PostTender = lRamFile.ReadBit() ? ActiveInactive.Active : ActiveInactive.Inactive;
            lReturn.GeneralSystemOptions.PluPrintOnOrder = lRamFile.ReadBit() ? EachMixed.Mixed : EachMixed.Each;
            lReturn.GeneralSystemOptions.OrderOut = lRamFile.ReadBit() ? RealTimeTransactionEnd.RealTime : RealTimeTransactionEnd.TransactionEnd;
            lReturn.GeneralSystemOptions.OrderRecWoTable = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            
            lReturn.GeneralSystemOptions.TaxSymbolDisplay = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;

            // After the twelve sequential flags the reader steps on with NextByte and reads three
            // more flags.
            lRamFile.NextByte();
            lReturn.GeneralSystemOptions.CheckDigit = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.GeneralSystemOptions.KeyTone = lRamFile.ReadBit() ? SoundNoSound.Sound : SoundNoSound.NoSound;
            // A set bit means Reversed here, the opposite sense from the Normal-on-set mapping
            // used for receipt styles.
            lReturn.GeneralSystemOptions.LcdDisplay = lRamFile.ReadBit() ? NormalReversed.Reversed : NormalReversed.Normal;

            // The seek re-anchors at 292 however many bits the flag block above consumed. The two
            // one-byte shift settings then sit at 292 and 293.
            lRamFile.SetBytePointerPosition(292);
            lReturn.GeneralSystemOptions.PageShift = (ShiftType)lRamFile.ReadBytesAsNumber();
            lReturn.GeneralSystemOptions.PriceShift = (ShiftType)lRamFile.ReadBytesAsNumber();

            lRamFile.SetBytePointerPosition(294);
            // Tracking flags start at 294: seven flags, then a NextByte, then three invoice flags
            // that map set bits to External, Auto and Total.
            lReturn.TrackingOptions = new TrackingOptionsDTO();
            lReturn.TrackingOptions.TableNumberCompulsory = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.GuestNumberCompulsory = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.PayChange = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.TableAutoInc = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.TableNumberResetAfterZ = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.Exclusive = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.TrackingOptions.NbReceiptPrint = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lRamFile.NextByte();
            lReturn.TrackingOptions.InvoicePrint = lRamFile.ReadBit() ? InternalExternal.External : InternalExternal.Internal;
            lReturn.TrackingOptions.InvoiceTiming = lRamFile.ReadBit() ? ManualAuto.Auto : ManualAuto.Manual;
            lReturn.TrackingOptions.InvoiceFormat = lRamFile.ReadBit() ? DetailTotal.Total : DetailTotal.Detail;

            lReturn.ReportOptions = new ReportOptionsDTO();
            lRamFile.SetBytePointerPosition(296);
            lReturn.ReportOptions.ClerkSelfInvoice = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.ReportOptions.FinancialReportBOnTable = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            lReturn.ReportOptions.ZeroSkip = lRamFile.ReadBit() ? YesNo.Yes : YesNo.No;
            // Here a set bit means Compressed, the reverse of the receipt style block, where a set
            // bit means Normal.
            lReturn.ReportOptions.PrintStyle = lRamFile.ReadBit() ? NormalCompressed.Compressed : NormalCompressed.Normal;
            lRamFile.SetBytePointerPosition(298);
            // Fourteen one-byte output locations fill offsets 298 to 311. They end exactly where
            // the Z-report block begins at 312, so adding an entry here would overlap that block.
            lReturn.ReportOptions.FinancialOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllClerkOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllDepartmentOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllPluOuput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.UrgentPlu = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.HourlyOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.OpenTableOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.ElectronicJournalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.FinancialGranTotalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllClerkGranTotalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllDepartmentGranTotalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllPluGranTotalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllTrainingClerkOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();
            lReturn.ReportOptions.AllTrainingClerkGranTotalOutput = (PrintOutputLocation)lRamFile.ReadBytesAsNumber();

            //Header und Footer
            lRamFile.SetBytePointerPosition(364);
            // Seven header lines of 32 bytes each take 224 bytes and end at 588, where the footer
            // seek lands.
            lReturn.HeaderLines = new List<string>();
            for (int j = 0; j < 7; j++)
            {
                lReturn.HeaderLines.Add(lRamFile.ReadByteAsCharacter(32, false, false));
            }

            lRamFile.SetBytePointerPosition(588);
            // Five 32-byte footer lines take 160 bytes and end at 748, where the equal-payment
            // messages begin.
            lReturn.FooterLines = new List<string>();
            for (int j = 0; j < 5; j++)
            {
                lReturn.FooterLines.Add(lRamFile.ReadByteAsCharacter(32, false, false));
            }

            lRamFile.SetBytePointerPosition(748);
            // Four 32-byte messages take 128 bytes and end at 876, where the cooking messages
            // begin.
            lReturn.EqualPaymentMessages = new List<string>();
            for (int j = 0; j < 4; j++)
            {
                lReturn.EqualPaymentMessages.Add(lRamFile.ReadByteAsCharacter(32, false, false));
            }

            lRamFile.SetBytePointerPosition(876);
            // Twenty cooking messages, numbered from 1, each hold two 20-byte lines. That is 800
            // bytes, so this block ends at offset 1676.
            lReturn.CookingMessages = new List<CookingMessageDTO>();
            for (int j = 0; j < 20; j++)
            {
                CookingMessageDTO lCurrentMessage = new CookingMessageDTO();
                lCurrentMessage.Number = j + 1;
                lCurrentMessage.Lines = new List<string>();
                for (int a = 0; a < 2; a++)
                {
                    lCurrentMessage.Lines.Add(lRamFile.ReadByteAsCharacter(20, false, false));
                }
                lReturn.CookingMessages.Add(lCurrentMessage);
            }

            // Every section is freshly allocated above apart from the tax list, so the caller
            // receives a complete object and the binary files keep only their moved pointers.
            return lReturn;
        }
        #endregion
    }
}
