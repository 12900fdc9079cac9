/*
 * Converts a CashregisterSystemConfiguration into fixed-layout binary images for the register. The
 * first is a system-setting image holding passwords, the COM port and number-handling bytes. The
 * second is a parameter image holding half-pint rates, barcode types, taxes, payment media,
 * currencies, keys, print and report options, the drawer, the calendar, Z-report combinations and
 * message lines. The third is a text image filled by WriteTextConfiguration. In the first two
 * images every section moves the file's byte pointer to a fixed offset and then appends values, so
 * the order of the Add calls inside a section is the byte order the device reads. Each image is
 * written with WriteFile, and the parameter and text images are the ones returned.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.System;
using MiriRex.Helper;
using System.Collections.Generic;
using System.Threading;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using System.Net.Http;
using System.Security.Cryptography;
using DALNETEC_ECRWrapper.Driver.Abstract;

namespace DALNETEC_ECRWrapper.Driver {
    internal partial class ECR1810 : AECRWrapper {
        /// <summary>
        /// Builds and writes the three images in sequence and returns the parameter file followed
        /// by the text file. A null configuration returns an empty list before any file is fetched
        /// or written, so callers must handle a zero-length result.
        /// </summary>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterSystemConfiguration pConfig) {
            // pConfig and lConfig refer to the same object; later sections read through either
            // name interchangeably.
            CashregisterSystemConfiguration lConfig = pConfig;
            if (lConfig == null) {
                return new List<ECRBinaryConfigurationFile>();
            }
            #region SystemSetting
            ECRBinaryConfigurationFile lFile = GetBinaryFile(ECRConfigurationFileType.SystemSetting, false);

            // The two passwords are 2 bytes each in NumericCompress form, filling offsets 24 to 27
            // just before the explicit jump to 28.
            lFile.SetBytePointerPosition(24);
            lFile.Add(lConfig.SystemSecurityOptions.ProgrammModePassword, 2, DataFormat.NumericCompress);
            lFile.Add(lConfig.SystemSecurityOptions.ZModePassword, 2, DataFormat.NumericCompress);

            lFile.SetBytePointerPosition(28);
            // ComportToNumber maps the configured device to the numeric code the register stores
            // in binary at offset 28.
            lFile.Add(ComportToNumber(lConfig.ComPortSettings.ComportDevice1810), DataFormat.Binary);
            lFile.SetBytePointerPosition(32);
            // Nine number-handling values follow one another from offset 32 in this exact order,
            // each written with the single-value binary overload; reordering these calls would
            // move every later value to another byte.
            lFile.Add(lConfig.NumberHandlingSettings.DecimalPointPositionAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.DecimalPointSymbolAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.AmountDevisionSymbolAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.CurrencySymbolAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.UnitPriceSymbolAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.MultiplicationSymbolAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.FractionRoundingModeAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.EuropeanRoundingModeAsInt, DataFormat.Binary);
            lFile.Add(lConfig.NumberHandlingSettings.EuropeanRoundingEffectAsInt, DataFormat.Binary);
            // The system-setting image is written to its file here, before the parameter image is
            // started, and it is not part of the returned list.
            lFile.WriteFile();
            #endregion
            #region ParameterSetting
            // Each section of this parameter image starts with an explicit SetBytePointerPosition,
            // so a short list in one section never shifts where the next section begins.
            ECRBinaryConfigurationFile pFile = GetBinaryFile(ECRConfigurationFileType.ParameterSetting, false);
            #region HalfpintRate
            // Each half-pint entry takes 12 bytes: a 6-byte name, 1 level byte, 1 empty byte and a
            // 4-byte rate. Five entries end at offset 60, where the barcode block starts.
            pFile.SetBytePointerPosition(0);
            int lCount = 1;
            foreach (HalfPintSettingDTO lPint in lConfig.HalfPintSettings) {
                pFile.Add(lPint.Name, 6);
                pFile.Add((int)lPint.Level, 1, DataFormat.Binary);
                pFile.AddEmptyByte();
                pFile.Add(lPint.Rate, 4, DataFormat.Binary);
                lCount++;
                // lCount is incremented before this check, so the loop stops after the fifth
                // entry; for example, the sixth item never runs.
                if (lCount > 5) { break; }
            }
            #endregion
            #region BarcodeType
            // The barcode block spans 240 bytes, from offset 60 to the register number at 300,
            // which works out to 8 bytes for each of the 30 slots.
            pFile.SetBytePointerPosition(60);
            lCount = 1;
            foreach (BarcodeTypeDTO lType in lConfig.BarcodeTypes) {
                // The header text is parsed as a number and stored as a 2-byte NumericCompress
                // value. That loses any leading zeros, so the length written next is what tells a
                // header of "02" (value 2, length 2) apart from "2" (value 2, length 1).
                pFile.Add((int)ConvertHelper.StringToDecimal(lType.Header), 2, DataFormat.NumericCompress);
                pFile.Add(lType.Header.Length, DataFormat.Binary);
                // PrefixToInternalprefix and, below, BarcodeCheckDigitToInteger turn the DTO
                // values into the single-byte codes stored in the entry.
                int lPrefix = PrefixToInternalprefix(lType.Prefix);
                pFile.Add(lPrefix, 1, DataFormat.Binary);
                pFile.Add(lType.InformationTypeAsInt, 1, DataFormat.Binary);

                int lCheckDigit = BarcodeCheckDigitToInteger(lType.CheckDigit);
                pFile.Add(lCheckDigit, 1, DataFormat.Binary);
                pFile.Add(lType.MultiplicationAsInt, 1, DataFormat.Binary);
                pFile.Add(lType.ForeignCurrencyAsInt, 1, DataFormat.Binary);
                lCount++;
                // Up to 30 barcode types are written from offset 60. Each entry's width is
                // whatever these Add calls emit, so the block must stay within the space before
                // the register number at 300.
                if (lCount > 30) { break; }
            }
            #endregion
            pFile.SetBytePointerPosition(300);
            // The register number takes 2 binary bytes at 300 to 301; the calculation-mode byte is
            // then placed at 303 by its own jump.
            pFile.Add(lConfig.RegisterNumber, 2, DataFormat.Binary);
            pFile.SetBytePointerPosition(303);
            // Net calculation is stored as 1 and any other mode as 0.
            int lCalculationMode = (lConfig.TaxCalculationMode == TaxCalculationMode.Net) ? 1 : 0;
            pFile.Add(lCalculationMode, DataFormat.Binary);
            #region TaxConfiguration
            pFile.SetBytePointerPosition(304);
            lCount = 1;
            int lMaxTaxRates = 4;
            // Each tax rate takes 2 PositionalCompress bytes, so four rates fill 304 to 311,
            // ending where payment media start at 312. The break comes before the increment, so
            // with lCount equal to 4 the fourth rate is written and the loop then stops.
            foreach(MiriRex.DTO.Configuration.System.TaxConfig.TaxRate lTaxRate in lConfig.TaxConfiguration.TaxRates) {
                pFile.Add(lTaxRate.Rate, 2, DataFormat.PositionalCompress);
                if (lCount == lMaxTaxRates) { break; }
                lCount++;
            }
            #endregion
            #region Paymentmedia
            pFile.SetBytePointerPosition(312);
            lCount = 1;
            int lMaxPayMediaCount = 9;
            // Nine payment media share the 144 bytes from 312 to 456, which is 16 bytes per entry.
            // The entry starts with a 12-byte name followed by seven flags. NextByte after the
            // flags and the empty byte then place the Halo and Lalo values, so any change to the
            // flag count or to these steps must still keep each entry at 16 bytes.
            foreach (PaymentMediaKeySettingDTO lPaymedia in lConfig.PaymentMediaKeySettings) {
                pFile.Add(lPaymedia.Name, 12);
                pFile.Add(lPaymedia.Drawer == OpenNotOpen.Open);
                pFile.Add(lPaymedia.OverTender == OkNo.Ok);
                pFile.Add(lPaymedia.ShortTender == OkNo.Ok);
                pFile.Add(lPaymedia.SubtotalRequire == YesNo.Yes);
                pFile.Add(lPaymedia.AmtTendRequire == YesNo.Yes);
                pFile.Add(lPaymedia.NonAddNumberRequire == YesNo.Yes);
                pFile.Add(lPaymedia.PaymentTransfer == YesNo.Yes);
                pFile.NextByte();
                pFile.AddEmptyByte();
                pFile.Add(lPaymedia.HaloAsInt, DataFormat.Binary);
                pFile.Add(lPaymedia.LaloAsInt, DataFormat.Binary);
                if (lCount == lMaxPayMediaCount) { break; }
                lCount++;
            }
            #endregion
            #region ForeignCurrencyConfiguration
            pFile.SetBytePointerPosition(456);
            lCount = 1;
            int lMaxForCurrQuantity = 4;
            // Each currency entry is 12 name bytes, a 3-byte rate, one empty byte, two 1-byte
            // decimal-point values and two empty bytes, 20 bytes in all. Four entries therefore
            // fill 456 to 535, ending exactly where the percent keys begin.
            foreach (MiriRex.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfig lCurr in lConfig.ForeignCurrencyConfiguration.Currencies) {
                pFile.Add(lCurr.Name, 12);
                pFile.Add(lCurr.Rate, 3, DataFormat.NumericCompress);
                pFile.AddEmptyByte();
                pFile.Add(lCurr.DecimalPointCurrency, 1, DataFormat.Binary);
                pFile.Add(lCurr.DecimalPointReturn, 1, DataFormat.Binary);
                pFile.AddEmptyByte(2);
                if (lCount == lMaxForCurrQuantity) { break; }
                lCount++;
            }
            #endregion
            #region PercentKeySetting
            pFile.SetBytePointerPosition(536);
            lCount = 1;
            int lPercentKeyMax = 2;
            // Two percent keys fill the 16 bytes from 536 to 552. After the sign flag and NextByte
            // come 3 empty bytes, then the 2-byte preset rate and the 2-byte limit rate.
            foreach (PercentKeyDTO lKey in pConfig.ChargeDiscountKeySettings.PercentKeys) {
                pFile.Add(lKey.Sign == PlusMinus.Plus);
                pFile.NextByte();
                pFile.AddEmptyByte(3);
                pFile.Add(lKey.PresetRate, 2, DataFormat.NumericCompress);
                pFile.Add(lKey.LimitRate, 2, DataFormat.NumericCompress);
                if (lCount == lPercentKeyMax) { break; }
                lCount++;
            }
            #endregion
            #region PlusMinusKeySetting
            pFile.SetBytePointerPosition(552);
            lCount = 1;
            int lPlusMinusKeyMax = 2;
            // Two plus/minus keys likewise fill 552 to 567. Each holds the sign flag, NextByte, a
            // Halo value, 2 empty bytes and a 4-byte NumericCompress amount.
            foreach (PlusMinusKeySettingDTO lKey in pConfig.ChargeDiscountKeySettings.PlusMinusKeys) {
                pFile.Add(lKey.Sign == PlusMinus.Plus);
                pFile.NextByte();
                pFile.Add(lKey.HaloAsInt, DataFormat.Binary);
                pFile.AddEmptyByte(2);
                pFile.Add(lKey.Amount, 4, DataFormat.NumericCompress);
                if (lCount == lPlusMinusKeyMax) { break; }
                lCount++;
            }
            #endregion
            #region NSKeySetting
            pFile.SetBytePointerPosition(568);
            NsKeySettingDTO lNsKeySetting = lConfig.NsKeySettingDTO;
            // The five no-sale key flags are written from 568; the tare block's jump to 572 fixes
            // where the next data lies, however far these flags moved the pointer.
            pFile.Add(lNsKeySetting.NsKey == ActiveInactive.Active);
            pFile.Add(lNsKeySetting.Drawer == OpenNotOpen.Open);
            pFile.Add(lNsKeySetting.Receipt == PrintNotPrint.Print);
            pFile.Add(lNsKeySetting.EjStore == StoreNotStore.Store);
            pFile.Add(lNsKeySetting.ConsNumberUpdate == YesNo.Yes);
            #endregion
            #region TareKeySetting
            pFile.SetBytePointerPosition(572);
            lCount = 1;
            int lTareKeyMax = 9;
            foreach(TareKeySettingDTO lTare in lConfig.TareKeySettings) {
                pFile.Add(lTare.Weight, 2, DataFormat.Binary);
                lCount++;
                // The counter is incremented before a > test, so at most nine tare weights are
                // written, ending before the receipt print options at 592.
                if (lCount > lTareKeyMax) { break; }
            }
            #endregion
            #region ReceiptPrintOption

            // Twenty receipt flags are written in this order from 592. The jump to 596 for the
            // invoice options sets the next block's start, so flags added or removed here must
            // still fit before 596.
            pFile.SetBytePointerPosition(592);
            ReceiptPrintOptionsDTO lReceiptOption = lConfig.ReceiptPrintOptions;
            pFile.Add(lReceiptOption.Header == YesNo.Yes);
            pFile.Add(lReceiptOption.Footer == YesNo.Yes);
            pFile.Add(lReceiptOption.GraphicalHeader == YesNo.Yes);
            pFile.Add(lReceiptOption.GraphicalFooter == YesNo.Yes);
            pFile.Add(lReceiptOption.Date == YesNo.Yes);
            pFile.Add(lReceiptOption.Time == YesNo.Yes);
            pFile.Add(lReceiptOption.ClerkName == YesNo.Yes);
            pFile.Add(lReceiptOption.RegisterNumber == YesNo.Yes);
            pFile.Add(lReceiptOption.ReceiptNumber == YesNo.Yes);
            pFile.Add(lReceiptOption.PluNumber == YesNo.Yes);
            pFile.Add(lReceiptOption.PluPrice == YesNo.Yes);
            pFile.Add(lReceiptOption.DepartmentGroupName == YesNo.Yes);
            pFile.Add(lReceiptOption.Offert == YesNo.Yes);
            pFile.Add(lReceiptOption.ItemCount == YesNo.Yes);
            pFile.Add(lReceiptOption.TakeOutMessage == YesNo.Yes);
            pFile.Add(lReceiptOption.TaxSymbol == YesNo.Yes);
            pFile.Add(lReceiptOption.TaxPrintPosition == TaxPrintPosition.PluTaxExist);
            pFile.Add(lReceiptOption.TaxPrint == YesNo.Yes);
            pFile.Add(lReceiptOption.HeaderOnTicket == YesNo.Yes);
            pFile.Add(lReceiptOption.TableNumberOnTicket == YesNo.Yes);

            #endregion
            #region EJStore
            // The region name says EJStore, but the data written here is the invoice print
            // options, twenty flags written from 596 and bounded by the jump to 600.
            pFile.SetBytePointerPosition(596);
            InvoicePrintOptionsDTO lInvoice = lConfig.InvoicePrintOptions;
            pFile.Add(lInvoice.Header == YesNo.Yes);
            pFile.Add(lInvoice.Footer == YesNo.Yes);
            pFile.Add(lInvoice.GraphicalHeader == YesNo.Yes);
            pFile.Add(lInvoice.GraphicalFooter == YesNo.Yes);
            pFile.Add(lInvoice.Date == YesNo.Yes);
            pFile.Add(lInvoice.Time == YesNo.Yes);
            pFile.Add(lInvoice.ClerkName == YesNo.Yes);
            pFile.Add(lInvoice.RegisterNumber == YesNo.Yes);
            pFile.Add(lInvoice.ReceiptNumber == YesNo.Yes);
            pFile.Add(lInvoice.GuestNumber == YesNo.Yes);
            pFile.Add(lInvoice.PluNumber == YesNo.Yes);
            pFile.Add(lInvoice.UnitPrice == YesNo.Yes);
            pFile.Add(lInvoice.DepartmentGroupName == YesNo.Yes);
            pFile.Add(lInvoice.DepartmentGroupNameOnProforma == YesNo.Yes);
            pFile.Add(lInvoice.Offert == YesNo.Yes);
            pFile.Add(lInvoice.ItemCount == YesNo.Yes);
            pFile.Add(lInvoice.TakeOutMessage == YesNo.Yes);
            pFile.Add(lInvoice.TaxSymbol == YesNo.Yes);
            pFile.Add(lInvoice.TaxPrintPosition == TaxPrintPosition.PluTaxExist);
            pFile.Add(lInvoice.TaxPrint == YesNo.Yes);
            #endregion
            #region OrderReceiptOptions
            pFile.SetBytePointerPosition(600);
            OrderReceiptPrintOptionsDTO lOrderReceipt = lConfig.OrderReceiptPrintOptions;
            pFile.Add(lOrderReceipt.HeaderPrint == YesNo.Yes);
            pFile.Add(lOrderReceipt.ConsNumber == YesNo.Yes);
            // UnitPrice is cast to int and written through the overload that takes a width of 2
            // and a boolean, placed between the ConsNumber and PluSeperator flags.
            pFile.Add((int)lOrderReceipt.UnitPrice, 2, true);
            pFile.Add(lOrderReceipt.PluSeperator == YesNo.Yes);
            #endregion
            #region Financial report
            // The fourteen financial report flags start at 602 and are bounded by the receipt
            // style block at 604.
            pFile.SetBytePointerPosition(602);
            FinancialReportPrintOptionDTO lFinancialReport = lConfig.FinancialReportPrintOption;
            pFile.Add(lFinancialReport.Header == YesNo.Yes);
            pFile.Add(lFinancialReport.ZCount == YesNo.Yes);
            pFile.Add(lFinancialReport.GrandTotal == YesNo.Yes);
            pFile.Add(lFinancialReport.NegativeTotal == YesNo.Yes);
            pFile.Add(lFinancialReport.Return == YesNo.Yes);
            pFile.Add(lFinancialReport.VoidEC == YesNo.Yes);
            pFile.Add(lFinancialReport.NoSale == YesNo.Yes);
            pFile.Add(lFinancialReport.Ration == YesNo.Yes);
            pFile.Add(lFinancialReport.PluStockQuantity == YesNo.Yes);
            pFile.Add(lFinancialReport.PriceLevel2 == YesNo.Yes);
            pFile.Add(lFinancialReport.PriceLevel3 == YesNo.Yes);
            pFile.Add(lFinancialReport.PriceLevelSum == YesNo.Yes);
            pFile.Add(lFinancialReport.PowerCount == YesNo.Yes);
            pFile.Add(lFinancialReport.ClearCount == YesNo.Yes);
            #endregion
            #region ReceiptStyleOptions
            pFile.SetBytePointerPosition(604);
            ReceiptStyleOptionsDTO lReceiptStyle = lConfig.ReceiptStyleOptions;
            // ReceiptAsInt goes first through the same width-and-boolean overload; the sixteen
            // flags after it are true when the DTO value is Normal and false when it is
            // Compressed.
            pFile.Add(lReceiptStyle.ReceiptAsInt, 2, true);
            pFile.Add(lReceiptStyle.OrderReceipt == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.Ticket == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.SalesTotal == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.PayMedia == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.ChangeAmount == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.AllVoid == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.TableNumber == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.GuestNumber == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.OldBalance == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.NewBalance == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.Invoice == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.Proforma == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.InvoicePrint == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.TableSeperate == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.TableChange == NormalCompressed.Normal);
            pFile.Add(lReceiptStyle.TableGather == NormalCompressed.Normal);
            #endregion
            #region SystemOptions

            pFile.SetBytePointerPosition(608);
            GeneralSystemOptionsDTO lGeneralOption = lConfig.GeneralSystemOptions;
            // Each comparison picks which enum value counts as true. For example, Twice is true
            // only for SquareMeter, and both StDeco and NonAdressNumberLimit are true only for
            // Limit.
            pFile.Add(lGeneralOption.EjStore == SalesOnlyAllTransaction.AllTransaction);
            pFile.Add(lGeneralOption.EjStoreToSD == YesNo.Yes);
            pFile.Add(lGeneralOption.MultipleReceipt == ActiveInactive.Active);
            pFile.Add(lGeneralOption.ZeroPrice == OkNo.Ok);
            pFile.Add(lGeneralOption.Twice == SquareMeterSplitPrice.SquareMeter);
            pFile.Add(lGeneralOption.StDeco == NoLimitOnlyOnce.Limit);
            pFile.Add(lGeneralOption.NonAdressNumberLimit == NoLimitOnlyOnce.Limit);
            pFile.Add(lGeneralOption.PostTender == ActiveInactive.Active);
            pFile.Add(lGeneralOption.PluPrintOnOrder == EachMixed.Mixed);
            pFile.Add(lGeneralOption.OrderOut == RealTimeTransactionEnd.RealTime);
            pFile.Add(lGeneralOption.OrderRecWoTable == YesNo.Yes);
            pFile.Add(lGeneralOption.ScaleWeightType == UnitWeight.Unit);
            pFile.Add(lGeneralOption.ManualWeight == OkNo.Ok);
            pFile.Add(lGeneralOption.TaxSymbolDisplay == YesNo.Yes);

            // The system options use three fixed sub-offsets: fourteen flags from 608, four more
            // from 610 and two binary enum values at 612 and after.
            pFile.SetBytePointerPosition(610);
            pFile.Add(lGeneralOption.CheckDigit == YesNo.Yes);
            pFile.Add(lGeneralOption.KeyTone == SoundNoSound.Sound);
            pFile.Add(lGeneralOption.LcdDisplay == NormalReversed.Normal);
            pFile.Add(lGeneralOption.BottleReturn == YesNo.Yes);

            pFile.SetBytePointerPosition(612);
            pFile.Add((int)lGeneralOption.PageShift, DataFormat.Binary);
            pFile.Add((int)lGeneralOption.PriceShift, DataFormat.Binary);

            #endregion
            #region OptionTwo
            pFile.SetBytePointerPosition(614);
            TrackingOptionsDTO lOption = lConfig.TrackingOptions;
            pFile.Add(lOption.TableNumberCompulsory == YesNo.Yes);
            pFile.Add(lOption.GuestNumberCompulsory == YesNo.Yes);
            pFile.Add(lOption.SecondTableCompulsory == YesNo.Yes);
            pFile.Add(lOption.PayChange == YesNo.Yes);
            pFile.Add(lOption.TableAutoInc == YesNo.Yes);
            pFile.Add(lOption.TableNumberResetAfterZ == YesNo.Yes);
            pFile.Add(lOption.Exclusive == YesNo.Yes);
            pFile.Add(lOption.NbReceiptPrint == YesNo.Yes);
            // The last three tracking flags are true for Internal, Auto and Total respectively,
            // not for Yes.
            pFile.Add(lOption.InvoicePrint == InternalExternal.Internal);
            pFile.Add(lOption.InvoiceTiming == ManualAuto.Auto);
            pFile.Add(lOption.InvoiceFormat == DetailTotal.Total);
            #endregion
            #region OptionThree
            pFile.SetBytePointerPosition(616);
            ReportOptionsDTO lRepOptions = lConfig.ReportOptions;
            pFile.Add(lRepOptions.ClerkSelfInvoice == YesNo.Yes);
            pFile.Add(lRepOptions.FinancialReportBOnTable == YesNo.Yes);
            pFile.Add(lRepOptions.ZeroSkip == YesNo.Yes);
            pFile.Add(lRepOptions.PrintStyle == NormalCompressed.Compressed);

            pFile.SetBytePointerPosition(618);
            // Fifteen report-output enums are written in binary from 618, in the order the
            // register expects; the drawer block at 636 marks the end of this range.
            pFile.Add((int)lRepOptions.FinancialOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllClerkOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.DepartmentPluClerkOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllDepartmentOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllPluOuput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.UrgentPlu, DataFormat.Binary);
            pFile.Add((int)lRepOptions.HourlyOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.OpenTableOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.ElectronicJournalOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.FinancialGranTotalOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllClerkGranTotalOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllDepartmentGranTotalOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllPluGranTotalOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllTrainingClerkOutput, DataFormat.Binary);
            pFile.Add((int)lRepOptions.AllTrainingClerkGranTotalOutput, DataFormat.Binary);
            #endregion
            #region Drawer
            pFile.SetBytePointerPosition(636);
            pFile.Add((int)lConfig.DrawerSetting.AlarmOnOff, DataFormat.Binary);
            // The compulsory byte is 1 when Compulsory is No and 0 for any other value.
            int lDrawerCompulsory = (lConfig.DrawerSetting.Compulsory == YesNo.No) ? 1 : 0;
            pFile.Add(lDrawerCompulsory, DataFormat.Binary);
            // The drawer timer takes 2 NumericCompress bytes after the alarm and compulsory
            // values, inside the 636 to 639 range bounded by the kitchen printer at 640.
            pFile.Add(lConfig.DrawerSetting.Timer, 2, DataFormat.NumericCompress);
            #endregion
            #region KitchenPrinter
            pFile.SetBytePointerPosition(640);
            pFile.Add((int)lConfig.KitchenPrinterActivity1810, DataFormat.Binary);
            #endregion
            #region DIN
            pFile.SetBytePointerPosition(644);
            // Field1 takes 3 binary bytes at 644, and the flag code sits alone at 648.
            pFile.Add(lConfig.BottleReturnSetting.Field1, 3, DataFormat.Binary);
            pFile.SetBytePointerPosition(648);
            pFile.Add(lConfig.BottleReturnSetting.FlagCode, 1, DataFormat.Binary);
            #endregion
            #region Calendar
            pFile.SetBytePointerPosition(652);
            DateTimeFormatSettingDTO lCalendar = lConfig.DateTimeFormatSetting;
            // The three calendar values take one byte each at 652 to 654, since the general unit
            // weight begins at 655.
            pFile.Add((int)lCalendar.DateFormat, DataFormat.Binary);
            pFile.Add((int)lCalendar.MonthFormat, DataFormat.Binary);
            pFile.Add((int)lCalendar.TimeFormat, DataFormat.Binary);
            #endregion
            #region General unit weight
            pFile.SetBytePointerPosition(655);
            pFile.Add(lConfig.GeneralUnitWeight, 2, DataFormat.NumericCompress);
            #endregion
            #region ZReportCombination
            pFile.SetBytePointerPosition(1849);
            // The list is capped at 10 entries; for example, 12 entries write only the first 10.
            // Each entry takes 5 bytes, so 10 entries fill 1849 to 1898, ending where the header
            // lines begin at 1899.
            int lZReportCount = (lConfig.ZReportCombinationSetting.Count > 10) ? 10 : lConfig.ZReportCombinationSetting.Count;
            for (int i = 0; i < lZReportCount; i++) {
                // Indexed access is used here, so ZReportCombinationSetting must support Count and
                // an indexer, unlike the other lists, which are enumerated.
                ZReportCombinationSettingDTO lReprt = lConfig.ZReportCombinationSetting[i];
                pFile.Add(lReprt.Report1, 1, DataFormat.Binary);
                pFile.Add(lReprt.Report2, 1, DataFormat.Binary);
                pFile.Add(lReprt.Report3, 1, DataFormat.Binary);
                pFile.Add(lReprt.Report4, 1, DataFormat.Binary);
                pFile.Add(lReprt.Report5, 1, DataFormat.Binary);
            }
            #endregion
            #region HeaderLines
            pFile.SetBytePointerPosition(1899);
            lCount = 1;
            int lHederLineMax = 7;
            foreach (string lHeaderLine in lConfig.HeaderLines) {
                // Each header line is a fixed 24-byte field; seven lines take 168 bytes, from 1899
                // to 2066, just before the footer at 2067.
                pFile.Add(lHeaderLine, 24);
                if (lCount == lHederLineMax) { break; }
                lCount++;
            }
            #endregion
            #region FooterLines
            pFile.SetBytePointerPosition(2067);
            lCount = 1;
            int lFooterLineMax = 5;
            foreach (string lFooterLine in lConfig.FooterLines) {
                pFile.Add(lFooterLine, 24);
                // Five footer lines of 24 bytes fill 2067 to 2186; the >= test stops at the same
                // count as the == tests used elsewhere.
                if (lCount >= lFooterLineMax) { break; }
                lCount++;
            }
            #endregion
            #region EqualPaymentMessages
            pFile.SetBytePointerPosition(2187);
            lCount = 1;
            int lEqualPayMax = 4;
            foreach (string lMes in lConfig.EqualPaymentMessages) {
                // Four 24-byte messages fill 2187 to 2282, ending where the cooking messages
                // begin.
                pFile.Add(lMes, 24);
                if (lCount == lEqualPayMax) { break; }
                lCount++;
            }
            #endregion
            #region CookingMessageLine
            pFile.SetBytePointerPosition(2283);
            lCount = 1;
            int lCookingLineMax = 20;
            // Only the number of cooking messages is capped at 20; every sub-line of each message
            // is written as a 20-byte field, with no cap on the number of lines.
            foreach (CookingMessageDTO lLine in lConfig.CookingMessages) {
                foreach (string lSubLine in lLine.Lines) {
                    pFile.Add(lSubLine, 20);
                }
                if (lCount == lCookingLineMax) { break; }
                lCount++;
            }
            // With 20 messages of two lines each, the pointer reaches 2283 + 40 × 20 = 3083, and
            // these seven empty bytes bring it to 3090, the length passed to CropToLength.
            pFile.AddEmptyByte(7);
            #endregion
            pFile.CropToLength(3090);
            pFile.WriteFile();
            #endregion
            #region Text Configuration

            // The text image is fetched with the same SystemSetting file type as the first image.
            // WriteTextConfiguration receives it and returns the file object that is then cropped
            // to 8357 and written.
            ECRBinaryConfigurationFile tFile = GetBinaryFile(ECRConfigurationFileType.SystemSetting, false);
            tFile = WriteTextConfiguration(lConfig.TextConfiguration, tFile);

            tFile.CropToLength(8357);
            tFile.WriteFile();
            #endregion
            // The parameter image is written a second time here, after the text image, before both
            // are returned.
            pFile.WriteFile();
            // The returned list holds the parameter image first and the text image second.
            return new List<ECRBinaryConfigurationFile>() { pFile, tFile };
        }
    }
}
