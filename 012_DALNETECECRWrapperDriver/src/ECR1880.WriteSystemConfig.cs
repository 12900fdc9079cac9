/*
 * Serializes a cash register system configuration into the register's binary configuration images
 * by writing each setting at a fixed byte offset. Three images are filled in turn: a Config image
 * with passwords, COM port devices and number-handling values; the Infotable image with most of
 * the settings; and a second Config image filled by WriteTextConfiguration. Each image follows the
 * same pattern. It is fetched with GetBinaryFile, SetBytePointerPosition jumps to the start of a
 * section, and each Add call then advances the pointer, so the order of the Add calls inside a
 * section sets the byte layout. List sections are capped at a fixed entry count so they stay
 * inside the gap before the next fixed offset. The info table and the text image are returned; the
 * first Config image is only written to file.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.System;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;
using System.Collections.Generic;

namespace DALNETEC_ECRWrapper.Driver
{
    internal partial class ECR1880 : AECRWrapper
    {
        /// <summary>
        /// Returns the info table image followed by the text image, after writing each image to
        /// file.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterSystemConfiguration pConfig)
        {
            CashregisterSystemConfiguration config = pConfig;
            if (config is null)
            {
                // A null configuration returns an empty list before any image is fetched, so no
                // WriteFile call is reached.
                return new List<ECRBinaryConfigurationFile>();
            }

            #region  configfile.bin

            ECRBinaryConfigurationFile configfileBinary = GetBinaryFile(ECRConfigurationFileType.Config, false);

            // Each password is packed into 2 BCD bytes, so the two passwords fill offsets 24-27
            // and the COM port section can start at 28.
            configfileBinary.SetBytePointerPosition(24);
            configfileBinary.Add(config.SystemSecurityOptions.ProgrammModePassword, 2, DataFormat.AsciiToBcd);
            configfileBinary.Add(config.SystemSecurityOptions.ZModePassword, 2, DataFormat.AsciiToBcd);

            configfileBinary.SetBytePointerPosition(28);
            // ComportDevicetoInteger maps each COM port device setting to an integer code before
            // it is stored.
            configfileBinary.Add(ComportDevicetoInteger(config.ComPortSettings.Com1), DataFormat.AsciiToHex);
            configfileBinary.Add(ComportDevicetoInteger(config.ComPortSettings.Com2), DataFormat.AsciiToHex);

            configfileBinary.SetBytePointerPosition(32);
            // Nine number-handling values follow one another from offset 32 in a fixed order;
            // reordering these Add calls would shift every later value in this image.
            configfileBinary.Add(config.NumberHandlingSettings.DecimalPointPositionAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.DecimalPointSymbolAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.AmountDevisionSymbolAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.CurrencySymbolAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.UnitPriceSymbolAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.MultiplicationSymbolAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.FractionRoundingModeAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.EuropeanRoundingModeAsInt, DataFormat.AsciiToHex);
            configfileBinary.Add(config.NumberHandlingSettings.EuropeanRoundingEffectAsInt, DataFormat.AsciiToHex);

            // This Config image is written here and is not included in the returned list.
            configfileBinary.WriteFile();

            #endregion

            #region configs.inf

            ECRBinaryConfigurationFile configsInformation = GetBinaryFile(ECRConfigurationFileType.Infotable, false);
            // Half-pint entries start at the very beginning of the info table.
            configsInformation.SetBytePointerPosition(0);


            // count starts at 1 and is checked after increment, so at most five half-pint entries
            // are written.
            int count = 1;
            foreach (var halfpintSetting in config.HalfPintSettings)
            {
                // Each entry is 6 name bytes, 1 level, 1 empty, 4 rate = 12 bytes; five entries
                // fill offsets 0-59.
                configsInformation.Add(halfpintSetting.Name, 6);
                configsInformation.Add((int)halfpintSetting.Level, 1, DataFormat.AsciiToHex);
                configsInformation.AddEmptyByte();
                configsInformation.Add(halfpintSetting.Rate, 4, DataFormat.AsciiToHex);

                count++;
                // Offset 60 is set next anyway, so entries past the limit would be overwritten
                // rather than stop the pointer.
                if (count > 5)
                    break;
            }

            // The pointer is set to 60 no matter how many half-pint entries were written, so with
            // fewer than five entries the unused slots are not touched by the loop.
            configsInformation.SetBytePointerPosition(60);
            count = 1;
            foreach (var barcodeType in config.BarcodeTypes)
            {
                // The barcode header is a numeric string: it is parsed as a decimal, truncated to
                // int and packed into 2 BCD bytes, and then its character count is stored. For
                // header "21", the value 21 and the length 2 are written.
                configsInformation.Add((int)ConvertHelper.StringToDecimal(barcodeType.Header), 2, DataFormat.AsciiToBcd);
                configsInformation.Add(barcodeType.Header.Length, DataFormat.AsciiToHex);

                // Prefix and check-digit settings are mapped to internal integer codes before each
                // is stored as a single byte.
                int prefix = PrefixToInternalprefix(barcodeType.Prefix);
                configsInformation.Add(prefix, 1, DataFormat.AsciiToHex);

                configsInformation.Add(barcodeType.InformationTypeAsInt, 1, DataFormat.AsciiToHex);

                int checkDigit = BarcodeCheckDigitToInteger(barcodeType.CheckDigit);
                configsInformation.Add(checkDigit, 1, DataFormat.AsciiToHex);

                configsInformation.Add(barcodeType.MultiplicationAsInt, 1, DataFormat.AsciiToHex);
                configsInformation.Add(barcodeType.ForeignCurrencyAsInt, 1, DataFormat.AsciiToHex);

                count++;
                // At most 30 barcode types are written; 30 entries share the 240 bytes from offset
                // 60 up to the register number at 300, which matches 8 bytes per entry.
                if (count > 30)
                    break;
            }

            configsInformation.SetBytePointerPosition(300);
            // The register number takes 2 bytes at 300-301, and offset 302 is skipped.
            configsInformation.Add(config.RegisterNumber, 2, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(303);
            // Only LineUnitSumPrdLineUnit is stored as 1; every other tax calculation mode is
            // stored as 0.
            int taxCalculationMode = config.TaxCalculationMode == TaxCalculationMode.LineUnitSumPrdLineUnit ? 1 : 0;
            configsInformation.Add(taxCalculationMode, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(304);
            count = 1;
            int max = 4;
            // Up to four tax rates of 2 bytes each fill offsets 304-311. The count == max check
            // runs before the increment, so the fourth rate is written and then the loop stops.
            foreach (var taxRate in config.TaxConfiguration.TaxRates)
            {
                configsInformation.Add(taxRate.Rate, 2, DataFormat.BinaryToAscii);
                if (count == max)
                    break;
                count++;
            }

            configsInformation.SetBytePointerPosition(312);
            count = 1;
            max = 9;
            // Nine payment media entries of 16 bytes each fill the 144 bytes from 312 to 456,
            // where the currency section begins.
            foreach (var media in config.PaymentMediaKeySettings)
            {
                configsInformation.Add(media.Name, 12);
                configsInformation.Add(media.Drawer == OpenNotOpen.Open);
                configsInformation.Add(media.OverTender == OkNo.Active);
                configsInformation.Add(media.ShortTender == OkNo.Active);
                configsInformation.Add(media.SubtotalRequire == YesNo.Yes);
                configsInformation.Add(media.AmtTendRequire == YesNo.Yes);
                configsInformation.Add(media.NonAddNumberRequire == YesNo.Yes);
                configsInformation.Add(media.PaymentTransfer == YesNo.Yes);
                // NextByte moves past the byte shared by the seven flags above, so the empty byte
                // and the HaloAsInt and LaloAsInt values start on a byte boundary. Each entry is
                // then 12 name bytes, 1 flag byte, 1 empty byte and 2 value bytes, 16 in all.
                configsInformation.NextByte();
                configsInformation.AddEmptyByte();
                configsInformation.Add(media.HaloAsInt, DataFormat.AsciiToHex);
                configsInformation.Add(media.LaloAsInt, DataFormat.AsciiToHex);


                if (count == max)
                    break;
                count++;
            }

            configsInformation.SetBytePointerPosition(456);
            count = 1;
            max = 4;
            // Each currency takes 12 name bytes, a 3-byte BCD rate, 1 empty byte, 2 decimal-point
            // bytes and 2 empty bytes, 20 in all, so four currencies fill 456-535.
            foreach (var currency in config.ForeignCurrencyConfiguration.Currencies)
            {
                configsInformation.Add(currency.Name, 12);
                configsInformation.Add(currency.Rate, 3, DataFormat.AsciiToBcd);
                configsInformation.AddEmptyByte();
                configsInformation.Add(currency.DecimalPointCurrency, 1, DataFormat.AsciiToHex);
                configsInformation.Add(currency.DecimalPointReturn, 1, DataFormat.AsciiToHex);
                configsInformation.AddEmptyByte(2);

                if (count == max)
                    break;
                count++;
            }

            configsInformation.SetBytePointerPosition(536);
            count = 1;
            max = 2;
            // pConfig is the same object as config here, because of the assignment at the top of
            // the method.
            foreach (var percentage in pConfig.ChargeDiscountKeySettings.PercentKeys)
            {
                configsInformation.Add(percentage.Sign == PlusMinus.Plus);
                // The sign flag occupies the first byte. After it come 3 empty bytes and two
                // 2-byte BCD rates, 8 bytes per key, so two percent keys fill 536-551.
                configsInformation.NextByte();
                configsInformation.AddEmptyByte(3);
                configsInformation.Add(percentage.PresetRate, 2, DataFormat.AsciiToBcd);
                configsInformation.Add(percentage.LimitRate, 2, DataFormat.AsciiToBcd);

                if (count == max)
                    break;
                count++;
            }

            configsInformation.SetBytePointerPosition(552);
            count = 1;
            max = 2;
            // Each plus/minus key takes a flag byte, the HaloAsInt value, 2 empty bytes and a
            // 4-byte BCD amount, 8 bytes, so two keys fill 552-567.
            foreach (var plusminus in pConfig.ChargeDiscountKeySettings.PlusMinusKeys)
            {
                configsInformation.Add(plusminus.Sign == PlusMinus.Plus);
                configsInformation.NextByte();
                configsInformation.Add(plusminus.HaloAsInt, DataFormat.AsciiToHex);
                configsInformation.AddEmptyByte(2);
                configsInformation.Add(plusminus.Amount, 4, DataFormat.AsciiToBcd);

                if (count == max)
                    break;
                count++;
            }

            configsInformation.SetBytePointerPosition(568);
            var nsKeyOptions = config.NsKeySettingDTO;
            // The five NS-key flags begin at 568, and the tare section follows at 572.
            configsInformation.Add(nsKeyOptions.NsKey == ActiveInactive.Active);
            configsInformation.Add(nsKeyOptions.Drawer == OpenNotOpen.Open);
            configsInformation.Add(nsKeyOptions.Receipt == PrintNotPrint.Print);
            configsInformation.Add(nsKeyOptions.EjStore == StoreNotStore.Store);
            configsInformation.Add(nsKeyOptions.ConsNumberUpdate == YesNo.Yes);

            configsInformation.SetBytePointerPosition(572);
            count = 1;
            max = 9;
            // count is incremented before the > check, so at most nine tare weights are written,
            // offsets 572-589.
            foreach (var tare in config.TareKeySettings)
            {
                // Each tare weight is stored in 2 bytes, so nine weights end before the receipt
                // flags at 592.
                configsInformation.Add(tare.Weight, 2, DataFormat.AsciiToHex);

                count++;
                if (count > max)
                    break;
            }

            // Twenty receipt flags fit in the four bytes before offset 596 only if each Add(bool)
            // takes a single bit, which is why the flag sections advance by so few bytes.
            configsInformation.SetBytePointerPosition(592);
            var receiptPrint = config.ReceiptPrintOptions;
            configsInformation.Add(receiptPrint.Header == YesNo.Yes);
            configsInformation.Add(receiptPrint.Footer == YesNo.Yes);
            configsInformation.Add(receiptPrint.GraphicalHeader == YesNo.Yes);
            configsInformation.Add(receiptPrint.GraphicalFooter == YesNo.Yes);
            configsInformation.Add(receiptPrint.Date == YesNo.Yes);
            configsInformation.Add(receiptPrint.Time == YesNo.Yes);
            configsInformation.Add(receiptPrint.ClerkName == YesNo.Yes);
            configsInformation.Add(receiptPrint.RegisterNumber == YesNo.Yes);
            configsInformation.Add(receiptPrint.ReceiptNumber == YesNo.Yes);
            configsInformation.Add(receiptPrint.PluNumber == YesNo.Yes);
            configsInformation.Add(receiptPrint.PluPrice == YesNo.Yes);
            configsInformation.Add(receiptPrint.DepartmentGroupName == YesNo.Yes);
            configsInformation.Add(receiptPrint.Offert == YesNo.Yes);
            configsInformation.Add(receiptPrint.ItemCount == YesNo.Yes);
            configsInformation.Add(receiptPrint.TakeOutMessage == YesNo.Yes);
            configsInformation.Add(receiptPrint.TaxSymbol == YesNo.Yes);
            // The tax position flag is set only for BelowProduct and is clear for any other
            // position.
            configsInformation.Add(receiptPrint.TaxPrintPosition == TaxPrintPosition.BelowProduct);
            configsInformation.Add(receiptPrint.TaxPrint == YesNo.Yes);
            configsInformation.Add(receiptPrint.HeaderOnTicket == YesNo.Yes);
            configsInformation.Add(receiptPrint.TableNumberOnTicket == YesNo.Yes);

            configsInformation.SetBytePointerPosition(596);
            var invoicePrint = config.InvoicePrintOptions;
            // The twenty invoice flags fill the four bytes from 596 up to the order-receipt
            // section at 600.
            configsInformation.Add(invoicePrint.Header == YesNo.Yes);
            configsInformation.Add(invoicePrint.Footer == YesNo.Yes);
            configsInformation.Add(invoicePrint.GraphicalHeader == YesNo.Yes);
            configsInformation.Add(invoicePrint.GraphicalFooter == YesNo.Yes);
            configsInformation.Add(invoicePrint.Date == YesNo.Yes);
            configsInformation.Add(invoicePrint.Time == YesNo.Yes);
            configsInformation.Add(invoicePrint.ClerkName == YesNo.Yes);
            configsInformation.Add(invoicePrint.RegisterNumber == YesNo.Yes);
            configsInformation.Add(invoicePrint.ReceiptNumber == YesNo.Yes);
            configsInformation.Add(invoicePrint.GuestNumber == YesNo.Yes);
            configsInformation.Add(invoicePrint.PluNumber == YesNo.Yes);
            configsInformation.Add(invoicePrint.UnitPrice == YesNo.Yes);
            configsInformation.Add(invoicePrint.DepartmentGroupName == YesNo.Yes);
            configsInformation.Add(invoicePrint.DepartmentGroupNameOnProforma == YesNo.Yes);
            configsInformation.Add(invoicePrint.Offert == YesNo.Yes);
            configsInformation.Add(invoicePrint.ItemCount == YesNo.Yes);
            configsInformation.Add(invoicePrint.TakeOutMessage == YesNo.Yes);
            configsInformation.Add(invoicePrint.TaxSymbol == YesNo.Yes);
            configsInformation.Add(invoicePrint.TaxPrintPosition == TaxPrintPosition.BelowProduct);
            configsInformation.Add(invoicePrint.TaxPrint == YesNo.Yes);

            var orderReceiptPrint = config.OrderReceiptPrintOptions;
            configsInformation.SetBytePointerPosition(600);
            // The order-receipt flags and the UnitPrice value must all fit in the two bytes before
            // the financial report section at 602.
            configsInformation.Add(orderReceiptPrint.HeaderPrint == YesNo.Yes);
            configsInformation.Add(orderReceiptPrint.ConsNumber == YesNo.Yes);
            configsInformation.Add((int)orderReceiptPrint.UnitPrice, 2, true);
            configsInformation.Add(orderReceiptPrint.PluSeperator == YesNo.Yes);

            configsInformation.SetBytePointerPosition(602);
            var financialReportPrint = config.FinancialReportPrintOption;
            // The fourteen financial report flags use the two bytes 602-603.
            configsInformation.Add(financialReportPrint.Header == YesNo.Yes);
            configsInformation.Add(financialReportPrint.ZCount == YesNo.Yes);
            configsInformation.Add(financialReportPrint.GrandTotal == YesNo.Yes);
            configsInformation.Add(financialReportPrint.NegativeTotal == YesNo.Yes);
            configsInformation.Add(financialReportPrint.Return == YesNo.Yes);
            configsInformation.Add(financialReportPrint.VoidEC == YesNo.Yes);
            configsInformation.Add(financialReportPrint.NoSale == YesNo.Yes);
            configsInformation.Add(financialReportPrint.Ration == YesNo.Yes);
            configsInformation.Add(financialReportPrint.PluStockQuantity == YesNo.Yes);
            configsInformation.Add(financialReportPrint.PriceLevel2 == YesNo.Yes);
            configsInformation.Add(financialReportPrint.PriceLevel3 == YesNo.Yes);
            configsInformation.Add(financialReportPrint.PriceLevelSum == YesNo.Yes);
            configsInformation.Add(financialReportPrint.PowerCount == YesNo.Yes);
            configsInformation.Add(financialReportPrint.ClearCount == YesNo.Yes);

            configsInformation.SetBytePointerPosition(604);
            var printStyle = config.ReceiptStyleOptions;
            // ReceiptAsInt uses the same width-and-flag Add overload as UnitPrice. It and the
            // sixteen style flags after it must fit before 608. Each style flag is set only for
            // Normal.
            configsInformation.Add(printStyle.ReceiptAsInt, 2, true);
            configsInformation.Add(printStyle.OrderReceipt == NormalCompressed.Normal);
            configsInformation.Add(printStyle.Ticket == NormalCompressed.Normal);
            configsInformation.Add(printStyle.SalesTotal == NormalCompressed.Normal);
            configsInformation.Add(printStyle.PayMedia == NormalCompressed.Normal);
            configsInformation.Add(printStyle.ChangeAmount == NormalCompressed.Normal);
            configsInformation.Add(printStyle.AllVoid == NormalCompressed.Normal);
            configsInformation.Add(printStyle.TableNumber == NormalCompressed.Normal);
            configsInformation.Add(printStyle.GuestNumber == NormalCompressed.Normal);
            configsInformation.Add(printStyle.OldBalance == NormalCompressed.Normal);
            configsInformation.Add(printStyle.NewBalance == NormalCompressed.Normal);
            configsInformation.Add(printStyle.Invoice == NormalCompressed.Normal);
            configsInformation.Add(printStyle.Proforma == NormalCompressed.Normal);
            configsInformation.Add(printStyle.InvoicePrint == NormalCompressed.Normal);
            configsInformation.Add(printStyle.TableSeperate == NormalCompressed.Normal);
            configsInformation.Add(printStyle.TableChange == NormalCompressed.Normal);
            configsInformation.Add(printStyle.TableGather == NormalCompressed.Normal);

            configsInformation.SetBytePointerPosition(608);
            var options = config.GeneralSystemOptions;
            // Each general option flag is set only when the setting equals the one value it is
            // compared with; for example, EjStore is set for AllTransactions and clear for any
            // other value.
            configsInformation.Add(options.EjStore == SalesOnlyAllTransaction.AllTransactions);
            configsInformation.Add(options.EjStoreToSD == YesNo.Yes);
            configsInformation.Add(options.MultipleReceipt == ActiveInactive.Active);
            configsInformation.Add(options.ZeroPrice == OkNo.Active);
            configsInformation.Add(options.Twice == SquareMeterSplitPrice.Twice);
            configsInformation.Add(options.StDeco == NoLimitOnlyOnce.NoLimit);
            configsInformation.Add(options.NonAdressNumberLimit == NoLimitOnlyOnce.NoLimit);
            configsInformation.Add(options.PostTender == ActiveInactive.Active);
            configsInformation.Add(options.PluPrintOnOrder == EachMixed.Mixed);
            configsInformation.Add(options.OrderOut == RealTimeTransactionEnd.RealTime);
            configsInformation.Add(options.OrderRecWoTable == YesNo.Yes);
            configsInformation.Add(options.ScaleWeightType == UnitWeight.Unit);
            configsInformation.Add(options.ManualWeight == OkNo.Active);
            configsInformation.Add(options.TaxSymbolDisplay == YesNo.Yes);

            configsInformation.SetBytePointerPosition(610);
            // Four more option flags start at 610, after the two bytes used by the fourteen flags
            // above.
            configsInformation.Add(options.CheckDigit == YesNo.Yes);
            configsInformation.Add(options.KeyTone == SoundNoSound.Sound);
            configsInformation.Add(options.LcdDisplay == NormalReversed.Reversed);
            configsInformation.Add(options.BottleReturn == YesNo.Yes);

            configsInformation.SetBytePointerPosition(612);
            // PageShift and PriceShift are stored as their enum integer values, one after another
            // from 612.
            configsInformation.Add((int)options.PageShift, DataFormat.AsciiToHex);
            configsInformation.Add((int)options.PriceShift, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(614);
            var tracking = config.TrackingOptions;
            configsInformation.Add(tracking.TableNumberCompulsory == YesNo.Yes);
            configsInformation.Add(tracking.GuestNumberCompulsory == YesNo.Yes);
            configsInformation.Add(tracking.SecondTableCompulsory == YesNo.Yes);
            configsInformation.Add(tracking.PayChange == YesNo.Yes);
            configsInformation.Add(tracking.TableAutoInc == YesNo.Yes);
            configsInformation.Add(tracking.TableNumberResetAfterZ == YesNo.Yes);
            configsInformation.Add(tracking.Exclusive == YesNo.Yes);
            configsInformation.Add(tracking.NbReceiptPrint == YesNo.Yes);
            // These three flags mark External printing, Manual timing and the Total format; any
            // other choice leaves the flag clear.
            configsInformation.Add(tracking.InvoicePrint == InternalExternal.External);
            configsInformation.Add(tracking.InvoiceTiming == ManualAuto.Manual);
            configsInformation.Add(tracking.InvoiceFormat == DetailTotal.Total);

            var report = config.ReportOptions;
            configsInformation.SetBytePointerPosition(616);
            configsInformation.Add(report.ClerkSelfInvoice == YesNo.Yes);
            configsInformation.Add(report.FinancialReportBOnTable == YesNo.Yes);
            configsInformation.Add(report.ZeroSkip == YesNo.Yes);
            // Here the print style flag is set for Compressed, the opposite sense of the receipt
            // style flags, where Normal sets the flag.
            configsInformation.Add(report.PrintStyle == NormalCompressed.Compressed);

            #region ReportOutput

            configsInformation.SetBytePointerPosition(618);
            // Fifteen report output destinations are stored as enum integers from 618, inside the
            // 18 bytes before the drawer settings at 636.
            configsInformation.Add((int)report.FinancialOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllClerkOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.DepartmentPluClerkOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllDepartmentOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllPluOuput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.UrgentPlu, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.HourlyOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.OpenTableOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.ElectronicJournalOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.FinancialGranTotalOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllClerkGranTotalOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllDepartmentGranTotalOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllPluGranTotalOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllTrainingClerkOutput, DataFormat.AsciiToHex);
            configsInformation.Add((int)report.AllTrainingClerkGranTotalOutput, DataFormat.AsciiToHex);
            #endregion


            configsInformation.SetBytePointerPosition(636);
            configsInformation.Add((int)config.DrawerSetting.AlarmOnOff, DataFormat.AsciiToHex);

            // The compulsory setting is stored inverted: No is written as 1 and Yes as 0.
            int complusionInt = config.DrawerSetting.Compulsory == YesNo.No ? 1 : 0;
            configsInformation.Add(complusionInt, DataFormat.AsciiToHex);
            // The drawer timer is packed into 2 BCD bytes after the alarm and compulsory bytes.
            configsInformation.Add(config.DrawerSetting.Timer, 2, DataFormat.AsciiToBcd);

            configsInformation.SetBytePointerPosition(640);
            // The kitchen printer activity is stored as its enum integer value at 640.
            configsInformation.Add((int)config.KitchenPrinterActivity, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(644);
            // The bottle return values sit at fixed offsets: Field1 in 3 bytes at 644 and FlagCode
            // in 1 byte at 648.
            configsInformation.Add(config.BottleReturnSetting.Field1, 3, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(648);
            configsInformation.Add(config.BottleReturnSetting.FlagCode, 1, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(652);
            var date = config.DateTimeFormatSetting;
            // The date, month and time formats take 652-654, which leaves 655 free for the general
            // unit weight.
            configsInformation.Add((int)date.DateFormat, DataFormat.AsciiToHex);
            configsInformation.Add((int)date.MonthFormat, DataFormat.AsciiToHex);
            configsInformation.Add((int)date.TimeFormat, DataFormat.AsciiToHex);

            configsInformation.SetBytePointerPosition(655);
            configsInformation.Add(config.GeneralUnitWeight, 2, DataFormat.AsciiToBcd);

            configsInformation.SetBytePointerPosition(1849);
            // At most ten Z-report combinations are written, and any beyond ten are ignored. Ten
            // entries of 5 bytes fill 1849-1898, ending right where the header lines start.
            int amount = config.ZReportCombinationSetting.Count > 10 ? 10 : config.ZReportCombinationSetting.Count;
            for (int i = 0; i < amount; i++)
            {
                ZReportCombinationSettingDTO setting = config.ZReportCombinationSetting[i];
                configsInformation.Add(setting.Report1, 1, DataFormat.AsciiToHex);
                configsInformation.Add(setting.Report2, 1, DataFormat.AsciiToHex);
                configsInformation.Add(setting.Report3, 1, DataFormat.AsciiToHex);
                configsInformation.Add(setting.Report4, 1, DataFormat.AsciiToHex);
                configsInformation.Add(setting.Report5, 1, DataFormat.AsciiToHex);
            }

            #region Header/footer etc

            configsInformation.SetBytePointerPosition(1899);
            count = 1;
            max = 7;
            // Each header line is padded or cut to 42 bytes, so seven lines take 294 bytes, from
            // 1899 up to the footer at 2193.
            foreach (string line in config.HeaderLines)
            {
                configsInformation.Add(line, 42);

                if (count == max)
                    break;

                count++;
            }

            configsInformation.SetBytePointerPosition(2193);
            count = 1;
            max = 5;
            // Five 42-byte footer lines take 210 bytes, from 2193 up to the payment messages at
            // 2403.
            foreach (string line in config.FooterLines)
            {
                configsInformation.Add(line, 42);
                count++;
                if (count > max)
                    break;
            }

            configsInformation.SetBytePointerPosition(2403);
            count = 1;
            max = 4;
            // Four 42-byte payment messages take 168 bytes, from 2403 up to the cooking messages
            // at 2571.
            foreach (string line in config.EqualPaymentMessages)
            {
                configsInformation.Add(line, 42);

                if (count == max)
                    break;
                count++;
            }

            #endregion

            #region Cookingmessages


            configsInformation.SetBytePointerPosition(2571);
            count = 1;
            max = 20;

            foreach (var cooking in config.CookingMessages)
            {
                // Every line of a cooking message takes 20 bytes, and this inner loop has no count
                // limit. If each of 20 messages has two lines, they take 800 bytes and end at
                // 3371.
                foreach (var line in cooking.Lines)
                {
                    configsInformation.Add(line, 20);
                }

                if (count == max)
                    break;

                count++;
            }
            #endregion

            // Seven empty bytes follow the cooking messages; in the two-lines-per-message case
            // they reach exactly 3378, the length the image is then cropped to.
            configsInformation.AddEmptyByte(7);
            // Cropping to 3378 bytes fixes the info table size no matter how far the cooking lines
            // advanced the pointer.
            configsInformation.CropToLength(3378);
            configsInformation.WriteFile();
            #endregion

            #region textconfiguration
            ECRBinaryConfigurationFile textfile = GetBinaryFile(ECRConfigurationFileType.Config, false);
            // WriteTextConfiguration fills the image and returns it, and its return value replaces
            // textfile.
            textfile = WriteTextConfiguration(config.TextConfiguration, textfile);

            // The text image is cropped to 15129 bytes before it is written.
            textfile.CropToLength(15129);
            textfile.WriteFile();
            #endregion


            configsInformation.WriteFile();

            // Callers receive the info table first and the text image second.
            return new List<ECRBinaryConfigurationFile> { configsInformation, textfile };
        }
    }
}
