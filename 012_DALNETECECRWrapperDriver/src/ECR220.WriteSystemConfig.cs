/*
 * Serializes a cash register system configuration into two fixed-layout binary files, the X file
 * and config.bin. For each field it moves the file's byte pointer to a fixed offset and appends
 * the value in the encoding that slot expects. WriteConfig fills in the X file's passwords and
 * number-handling settings and writes it. It then builds config.bin section by section, with each
 * list capped at a fixed number of entries. The X file object is next passed through
 * WriteTextConfiguration, cropped and written a second time, while config.bin is cropped to 1683
 * bytes before it is written. Both file objects are returned in a list, config first.
 */
using System;
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration.System;
using MiriRex.DTO.Configuration.System.ForeignCurrencies;
using MiriRex.DTO.Configuration.System.TaxConfig;
using TaxRate = MiriRex.DTO.Configuration.System.TaxConfig.TaxRate;
using MiriRex.Enum;
using static MiriRex.Enum.ECRConfigurationSwitches;
using MiriRex.Enum.SoftwareSwitches;
using MiriRex.Helper;
using DALNETEC_ECRWrapper.Driver.Abstract;

namespace DALNETEC_ECRWrapper.Driver
{
    public partial class ECR220 : AECRWrapper
    {
        /// <summary>
        ///   <para>
        /// schreibt eine Konfig in die ECRBinären Dateien
        /// </para>
        /// </summary>
        /// <param name="pRegister">
        /// die Kasse
        /// </param>
        /// <param name="pSystemConfiguration">
        /// die Konfiguration
        /// </param>
        public override List<ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, CashregisterSystemConfiguration pSystemConfiguration)
        {
            // Only the configuration object itself is tested for null before its nested settings
            // are read.
            if (pSystemConfiguration == null)
            {
                // With no configuration, no file is fetched or written and the caller receives an
                // empty list.
                return new List<ECRBinaryConfigurationFile>();
            }

            //X-Datei
            ECRBinaryConfigurationFile xFile = GetBinaryFile(ECRConfigurationFileType.XFile, true);

            // The X file fields written here begin at offset 16, where the two passwords go.
            xFile.SetBytePointerPosition(16);

            // Int32.Parse throws on a null, empty or non-numeric password, which ends the method
            // before either WriteFile call. Each password is stored as a 2-byte even BCD value,
            // together filling offsets 16 to 19.
            xFile.Add(Int32.Parse(pSystemConfiguration.SystemSecurityOptions.ProgrammModePassword), 2, DataFormat.EvenBCD);
            xFile.Add(Int32.Parse(pSystemConfiguration.SystemSecurityOptions.ZModePassword), 2, DataFormat.EvenBCD);


            // Explicit positions like this one anchor each field to its fixed offset, so a
            // miscount in an earlier Add does not shift the fields that follow.
            xFile.SetBytePointerPosition(20);

            xFile.Add(pSystemConfiguration.ComPortSettings.ComportDevice1280AsInt, DataFormat.HexStyle);
            // The bytes between the COM port value and offset 23 are not written by this method.
            xFile.SetBytePointerPosition(23);
            // The nine number-handling settings follow one another from 23 in exactly this order,
            // so a value's slot depends only on its place in the call sequence.
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.DecimalPointPositionAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.DecimalPointSymbolAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.AmountDevisionSymbolAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.CurrencySymbolAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.UnitPriceSymbolAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.MultiplicationSymbolAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.FractionRoundingModeAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.EuropeanRoundingModeAsInt, DataFormat.HexStyle);
            xFile.Add(pSystemConfiguration.NumberHandlingSettings.EuropeanRoundingEffectAsInt, DataFormat.HexStyle);
            // This first write stores the passwords and number settings; the same object is
            // extended by WriteTextConfiguration and written again near the end.
            xFile.WriteFile();

            //config.bin
            ECRBinaryConfigurationFile config = GetBinaryFile(ECRConfigurationFileType.Config, true);

            // Tax rates open config.bin at offset 0.
            config.SetBytePointerPosition(0);
            TaxConfiguration taxConfig = pSystemConfiguration.TaxConfiguration;
            // IDs 1, 2, 3 and 4 are looked up rather than the list being iterated, so list order
            // and any rate with a higher ID do not affect what is written; four 2-byte rates fill
            // offsets 0 to 7.
            for (int cindex = 0; cindex < 4; cindex++)
            {
                TaxRate tr = taxConfig.TaxRates.GetByID(cindex + 1);
                config.Add(tr.Rate, 2, DataFormat.ProgramStyle);
            }
            config.SetBytePointerPosition(8);
            // Only BeforeDiscount maps to 1; every other mode value becomes 0.
            int taxcalculationModeInt = pSystemConfiguration.TaxCalculationMode == TaxCalculationMode.BeforeDiscount ? 1 : 0;
            
            config.Add(taxcalculationModeInt, DataFormat.HexStyle);
            config.SetBytePointerPosition(9);
            var dateTimeSetting = pSystemConfiguration.DateTimeFormatSetting;
            // Enum values are cast to int and written as they are, so renumbering members of these
            // enums changes the bytes stored.
            config.Add((int)dateTimeSetting.DateFormat, DataFormat.HexStyle);
            config.Add((int)dateTimeSetting.MonthFormat, DataFormat.HexStyle);
            config.Add((int)dateTimeSetting.TimeFormat, DataFormat.HexStyle);

            config.SetBytePointerPosition(ShortCaptionSize);
            int loopcounter = 1;
            int loopmax = 9;
            // At most nine payment media are written: loopcounter reaches 9 after the ninth entry
            // and the loop breaks, so a list of 12 writes entries 1 to 9, while a list of 3 writes
            // three and leaves the remaining slots unwritten. Each entry holds the name in a
            // ShortCaptionSize field, the transfer flag, two stepped-over bytes, then Halo and
            // Lalo.
            foreach (var paymentMedium in pSystemConfiguration.PaymentMediaKeySettings)
            {
                config.Add(paymentMedium.Name, ShortCaptionSize);
                config.Add(paymentMedium.PaymentTransfer==YesNo.Yes);
                // Two bytes are stepped over here so that Halo and Lalo land at their place in the
                // record.
                config.NextByte(2);
                config.Add(paymentMedium.HaloAsInt, DataFormat.HexStyle);
                config.Add(paymentMedium.LaloAsInt, DataFormat.HexStyle);
                if (loopcounter == loopmax)
                {
                    break;
                }
                loopcounter++;
            }
            // Foreign currencies start at 156, at most four of them, using the same
            // counter-and-break pattern as the payment media.
            config.SetBytePointerPosition(156);
            loopcounter = 1;
            loopmax = 4;
            foreach (ForeignCurrencyConfig currency in pSystemConfiguration.ForeignCurrencyConfiguration.Currencies)
            {
                config.Add(currency.Name,ShortCaptionSize);
                // The exchange rate takes three BCD bytes; the empty bytes around the two decimal
                // point values pad each record to its fixed size so the next currency starts at
                // its offset.
                config.Add(currency.Rate, 3, DataFormat.EvenBCD);
                config.AddEmptyByte();
                config.Add(currency.DecimalPointCurrency, DataFormat.HexStyle);
                config.Add(currency.DecimalPointReturn, DataFormat.HexStyle);
                config.AddEmptyByte(2);
                if (loopcounter == loopmax)
                {
                    break;
                }
                loopcounter++;
            }
            
            config.SetBytePointerPosition(236);
            // The key count is capped at two with a conditional rather than a break, so indexing
            // PercentKeys never goes past its Count; an empty list writes nothing in this block.
            loopmax = pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys.Count>2?2:pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys.Count;
            for (int PercentKeyIndex = 0; PercentKeyIndex < loopmax; PercentKeyIndex++)
            {
                var key = pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys[PercentKeyIndex];
                byte signbyte = 0;
                // Bit 0 of the sign byte is set for Plus; any other sign leaves the byte at 0.
                if (key.Sign == PlusMinus.Plus)
                {
                    signbyte = BinaryHelper.SetBit(signbyte, 0);
                }
                config.Add(signbyte);
                // If the sign byte takes one byte, each percent record is 1 + 3 + 2 + 2 = 8 bytes,
                // and two records end exactly at 252, where the next block begins.
                config.NextByte(3);
                config.Add(key.PresetRate, 2, DataFormat.EvenBCD);
                config.Add(key.LimitRate, 2, DataFormat.EvenBCD);

            }
            config.SetBytePointerPosition(252);
            loopmax = pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys.Count > 2 ? 2 : pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys.Count;

            for (int keyIndex = 0; keyIndex < loopmax; keyIndex++)
            {
                var key = pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys[keyIndex];
                byte signbyte = 0;
                if (key.Sign == PlusMinus.Plus)
                {
                    signbyte = BinaryHelper.SetBit(signbyte, 0);
                }
                config.Add(signbyte);
                // Halo is cast from its enum. With one byte each for the sign and Halo, a record
                // is 1 + 1 + 2 + 4 = 8 bytes, so two records starting at 252 end at 268.
                config.Add((int)key.Halo, DataFormat.HexStyle);
                config.NextByte(2);
                config.Add(key.Amount, 4, DataFormat.EvenBCD);
            }
            config.SetBytePointerPosition(268);
            var nsDTO = pSystemConfiguration.NsKeySettingDTO;
            // Flags are written in call order from 268, so moving any of these lines changes which
            // slot each setting occupies.
            config.Add(nsDTO.NsKey == ActiveInactive.Active);
            config.Add(nsDTO.Drawer == OpenNotOpen.Open);
            config.Add(nsDTO.Receipt == PrintNotPrint.Print);
            config.Add(nsDTO.EjStore == StoreNotStore.Store);
            config.Add(nsDTO.NonAdressNumberAllow == YesNo.Yes);
            // Twenty-two flags follow from 272 before the pointer is set to 276; inserting or
            // reordering a line shifts every later flag within this block.
            config.SetBytePointerPosition(272);
            var receiptPrintOption = pSystemConfiguration.ReceiptPrintOptions;
            config.Add(receiptPrintOption.Header == YesNo.Yes);
            config.Add(receiptPrintOption.Footer == YesNo.Yes);
            config.Add(receiptPrintOption.GraphicalHeader == YesNo.Yes);
            config.Add(receiptPrintOption.GraphicalFooter == YesNo.Yes);
            config.Add(receiptPrintOption.Date == YesNo.Yes);
            config.Add(receiptPrintOption.Time == YesNo.Yes);
            config.Add(receiptPrintOption.ClerkName == YesNo.Yes);
            config.Add(receiptPrintOption.RegisterNumber == YesNo.Yes);
            config.Add(receiptPrintOption.ReceiptNumber == YesNo.Yes);
            config.Add(receiptPrintOption.PluNumber == YesNo.Yes);
            config.Add(receiptPrintOption.PluPrice == YesNo.Yes);
            config.Add(receiptPrintOption.DepartmentGroupName == YesNo.Yes);
            // A constant true fills the slot between DepartmentGroupName and ItemCount, whatever
            // the configuration holds.
            config.Add(true);
            config.Add(receiptPrintOption.ItemCount==YesNo.Yes);
            config.Add(receiptPrintOption.TakeOutMessage==YesNo.Yes);
            config.Add(receiptPrintOption.TaxSymbol==YesNo.Yes);
            config.Add(receiptPrintOption.TaxPrintPosition == TaxPrintPosition.AtTopLine);
            config.Add(receiptPrintOption.TaxPrint == YesNo.Yes);
            // The last four flags of this block come from top-level configuration settings rather
            // than from the receipt options.
            config.Add(pSystemConfiguration.ShowVerificationText==ActiveInactive.Active);
            config.Add(pSystemConfiguration.QRCodePrint == ActiveInactive.Active);
            config.Add(pSystemConfiguration.HardwareSerialPrint == ActiveInactive.Active);
            config.Add(pSystemConfiguration.PrintHardwareInfoAfterCashpointClosing == ActiveInactive.Active);


            // The invoice block mirrors the receipt block but adds GuestNumber, the proforma group
            // name and Offert, giving twenty flags.
            config.SetBytePointerPosition(276);
            var invoicePrintOption = pSystemConfiguration.InvoicePrintOptions;
            config.Add(invoicePrintOption.Header == YesNo.Yes);
            config.Add(invoicePrintOption.Footer == YesNo.Yes);
            config.Add(invoicePrintOption.GraphicalHeader == YesNo.Yes);
            config.Add(invoicePrintOption.GraphicalFooter == YesNo.Yes);
            config.Add(invoicePrintOption.Date == YesNo.Yes);
            config.Add(invoicePrintOption.Time == YesNo.Yes);
            config.Add(invoicePrintOption.ClerkName == YesNo.Yes);
            config.Add(invoicePrintOption.RegisterNumber == YesNo.Yes);
            config.Add(invoicePrintOption.ReceiptNumber == YesNo.Yes);
            config.Add(invoicePrintOption.GuestNumber == YesNo.Yes);
            config.Add(invoicePrintOption.PluNumber == YesNo.Yes);
            config.Add(invoicePrintOption.UnitPrice == YesNo.Yes);
            config.Add(invoicePrintOption.DepartmentGroupName == YesNo.Yes);
            config.Add(invoicePrintOption.DepartmentGroupNameOnProforma == YesNo.Yes);
            config.Add(invoicePrintOption.Offert == YesNo.Yes);
            config.Add(invoicePrintOption.ItemCount == YesNo.Yes);
            config.Add(invoicePrintOption.TakeOutMessage == YesNo.Yes);
            config.Add(invoicePrintOption.TaxSymbol == YesNo.Yes);
            config.Add(invoicePrintOption.TaxPrintPosition == TaxPrintPosition.AtTopLine);
            config.Add(invoicePrintOption.TaxPrint == YesNo.Yes);

            config.SetBytePointerPosition(280);
            var orderReceiptprintOptions = pSystemConfiguration.OrderReceiptPrintOptions;
            config.Add(orderReceiptprintOptions.HeaderPrint == YesNo.Yes);
            config.Add(orderReceiptprintOptions.ConsNumber == YesNo.Yes);
            // UnitPrice is cast to int and written in the two-argument form with width 2 and true,
            // unlike the single HexStyle values; it sits between the ConsNumber and PluSeperator
            // flags.
            config.Add((int)orderReceiptprintOptions.UnitPrice, 2, true);
            config.Add(orderReceiptprintOptions.PluSeperator == YesNo.Yes);
            config.SetBytePointerPosition(282);
            var finanicalReportPrintOption = pSystemConfiguration.FinancialReportPrintOption;
            config.Add(finanicalReportPrintOption.Header == YesNo.Yes);
            config.Add(finanicalReportPrintOption.ZCount == YesNo.Yes);
            config.Add(finanicalReportPrintOption.NegativeTotal == YesNo.Yes);
            config.Add(finanicalReportPrintOption.Return == YesNo.Yes);
            config.Add(finanicalReportPrintOption.VoidEC == YesNo.Yes);
            config.Add(finanicalReportPrintOption.NoSale == YesNo.Yes);
            // Another fixed true holds the slot between NoSale and PriceLevel2.
            config.Add(true);
            config.Add(finanicalReportPrintOption.PriceLevel2 == YesNo.Yes);
            config.Add(finanicalReportPrintOption.PriceLevelSum == YesNo.Yes);
            config.Add(finanicalReportPrintOption.ClearCount == YesNo.Yes);
            config.SetBytePointerPosition(284);
            var receiptStyleOptions = pSystemConfiguration.ReceiptStyleOptions;
            // ReceiptAsInt uses the same width-2 form as the order receipt unit price, ahead of
            // fifteen style flags where true means Normal.
            config.Add(receiptStyleOptions.ReceiptAsInt, 2, true);
            config.Add(receiptStyleOptions.OrderReceipt == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.SalesTotal == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.PayMedia == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.ChangeAmount == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.AllVoid == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.TableNumber == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.GuestNumber == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.OldBalance == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.NewBalance == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.Invoice == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.Proforma == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.InvoicePrint == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.TableSeperate == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.TableChange == NormalCompressed.Normal);
            config.Add(receiptStyleOptions.TableGather == NormalCompressed.Normal);
            config.SetBytePointerPosition(288);
            var generalSystemOptions = pSystemConfiguration.GeneralSystemOptions;
            // Each flag is true only for the one named value of its enum, for example EjStore for
            // AllTransaction, and false for any other value.
            config.Add(generalSystemOptions.EjStore == SalesOnlyAllTransaction.AllTransaction);
            config.Add(generalSystemOptions.EjStoreToSD == YesNo.Yes);
            config.Add(generalSystemOptions.MultipleReceipt == ActiveInactive.Active);
            config.Add(generalSystemOptions.ZeroPrice == OkNo.Yes);
            config.Add(generalSystemOptions.Twice == SquareMeterSplitPrice.CheckSquareMeter);
            config.Add(generalSystemOptions.StDeco == NoLimitOnlyOnce.NoLimit);
            config.Add(generalSystemOptions.NonAdressNumberLimit == NoLimitOnlyOnce.NoLimit);
            config.Add(generalSystemOptions.PostTender == ActiveInactive.Active);
            config.Add(generalSystemOptions.PluPrintOnOrder == EachMixed.Mixed);
            config.Add(generalSystemOptions.OrderOut == RealTimeTransactionEnd.RealTime);
            config.Add(generalSystemOptions.OrderRecWoTable ==YesNo.Yes);
            config.Add(generalSystemOptions.TaxSymbolDisplay == YesNo.Yes);
            // Two constant false values fill the slots between TaxSymbolDisplay and CheckDigit.
            config.Add(false);
            config.Add(false);
            config.Add(generalSystemOptions.CheckDigit == YesNo.Yes);
            config.Add(generalSystemOptions.KeyTone == SoundNoSound.Sound);
            config.Add(generalSystemOptions.LcdDisplay == NormalReversed.Reversed);
            config.SetBytePointerPosition(292);
            // PageShift and PriceShift are stored as their enum numbers in HexStyle.
            config.Add((int)generalSystemOptions.PageShift, DataFormat.HexStyle);
            config.Add((int)generalSystemOptions.PriceShift, DataFormat.HexStyle);
            config.SetBytePointerPosition(294);
            var trackingOptions = pSystemConfiguration.TrackingOptions;
            config.Add(trackingOptions.TableNumberCompulsory == YesNo.Yes);
            config.Add(trackingOptions.GuestNumberCompulsory == YesNo.Yes);
            config.Add(trackingOptions.PayChange == YesNo.Yes);
            config.Add(trackingOptions.TableAutoInc == YesNo.Yes);
            config.Add(trackingOptions.TableNumberResetAfterZ == YesNo.Yes);
            config.Add(trackingOptions.Exclusive == YesNo.Yes);
            config.Add(trackingOptions.NbReceiptPrint == YesNo.Yes);
            config.Add(trackingOptions.InvoicePrint == InternalExternal.External);
            config.Add(trackingOptions.InvoiceTiming == ManualAuto.Manual);
            config.Add(trackingOptions.InvoiceFormat == DetailTotal.Total);
            config.SetBytePointerPosition(296);
            var reportOptions = pSystemConfiguration.ReportOptions;
            config.Add(reportOptions.ClerkSelfInvoice == YesNo.Yes);
            config.Add(reportOptions.FinancialReportBOnTable == YesNo.Yes);
            config.Add(reportOptions.ZeroSkip == YesNo.Yes);
            config.Add(reportOptions.PrintStyle == NormalCompressed.Compressed);
            // Thirteen report output settings follow from 298 as enum numbers in fixed order.
            config.SetBytePointerPosition(298);
            config.Add((int)reportOptions.FinancialOutput, DataFormat.HexStyle);
            config.Add((int)reportOptions.AllClerkOutput, DataFormat.HexStyle);
            config.Add((int)reportOptions.AllDepartmentOutput, DataFormat.HexStyle);
            config.Add((int)reportOptions.AllPluOuput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.UrgentPlu,  DataFormat.HexStyle);
            config.Add((int)reportOptions.HourlyOutput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.OpenTableOutput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.ElectronicJournalOutput, DataFormat.HexStyle);
            config.Add((int)reportOptions.FinancialGranTotalOutput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.AllClerkGranTotalOutput, DataFormat.HexStyle);
            config.Add((int)reportOptions.AllDepartmentGranTotalOutput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.AllTrainingClerkOutput,  DataFormat.HexStyle);
            config.Add((int)reportOptions.AllTrainingClerkGranTotalOutput,  DataFormat.HexStyle);

            config.SetBytePointerPosition(312);

            // At most ten Z report combinations of five one-byte values each are written, so ten
            // entries span 312 to 361 before the jump to 364.
            var count = pSystemConfiguration.ZReportCombinationSetting.Count > 10 ? 10 : pSystemConfiguration.ZReportCombinationSetting.Count;
            for (var ZReportCombinationIndex = 0; ZReportCombinationIndex < count; ZReportCombinationIndex++)
            {
                var zr = pSystemConfiguration.ZReportCombinationSetting[ZReportCombinationIndex];
                config.Add(zr.Report1, 1, DataFormat.HexStyle);
                config.Add(zr.Report2, 1, DataFormat.HexStyle);
                config.Add(zr.Report3, 1, DataFormat.HexStyle);
                config.Add(zr.Report4, 1, DataFormat.HexStyle);
                config.Add(zr.Report5, 1, DataFormat.HexStyle);
            }

            // Header, footer and payment message lines each take LongMessageCaptionSize bytes,
            // limited to 7, 5 and 4 lines, starting at the fixed offsets 364, 588 and 748.
            config.SetBytePointerPosition(364);
            loopcounter = 1;
            loopmax = 7;
            foreach (string headerline in pSystemConfiguration.HeaderLines)
            {
                config.Add(headerline, LongMessageCaptionSize);
                if (loopcounter == loopmax)
                {
                    break;
                }
                loopcounter++;
            }
            config.SetBytePointerPosition(588);
            loopcounter = 1;
            loopmax = 5;
            foreach (var footerLines in pSystemConfiguration.FooterLines)
            {
                config.Add(footerLines, LongMessageCaptionSize);
                // Using >= here ends the loop at the same point as == in the other loops, after
                // the fifth line.
                if (loopcounter >= loopmax)
                {
                    break;
                }
                loopcounter++;
            }

            config.SetBytePointerPosition(748);
            loopcounter = 1;
            loopmax = 4;
            foreach (var paymentMessages in pSystemConfiguration.EqualPaymentMessages)
            {
                config.Add(paymentMessages, LongMessageCaptionSize);
                if (loopcounter == loopmax)
                {
                    break;
                }
                loopcounter++;
            }

            // Up to twenty cooking messages are written, each at 20 bytes per line.
            config.SetBytePointerPosition(876);
            loopcounter = 1;
            loopmax = 20;

            foreach (var cookingMessage in pSystemConfiguration.CookingMessages)
            {
                // Every line of a message is added with no per-message limit. With two lines per
                // message, twenty messages end at 876 + 20 × 2 × 20 = 1676, and the seven empty
                // bytes that follow reach 1683, the length config.bin is cropped to.
                foreach (var cookingMessageLine in cookingMessage.Lines)
                {
                    config.Add(cookingMessageLine, 20);
                }
                if (loopcounter == loopmax)
                {
                    break;
                }
                loopcounter ++;
            }
            config.AddEmptyByte(7);
            // The X file object is passed through WriteTextConfiguration and replaced by its
            // return value.
            xFile = WriteTextConfiguration(pSystemConfiguration.TextConfiguration, xFile);
            // A null result skips the crop and the second write, but that null is still placed in
            // the returned list.
            if (xFile != null)
            {
                // Cropping fixes the X file at 7356 bytes before it is written a second time.
                xFile.CropToLength(7356);
                xFile.WriteFile();
            }
            
            // Cropping to 1683 drops anything the cooking messages or the padding wrote past that
            // length.
            config.CropToLength(1683);

            config.WriteFile();

            // config comes first and xFile second; xFile may be null, as described above.
            return new List<ECRBinaryConfigurationFile>
            {
                config,
                xFile
            };

        }

    }
}
