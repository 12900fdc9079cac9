/*
 * Serializes a cash register system configuration into two binary configuration files for the
 * ECR1280 model and returns both. WriteConfig fills the settings file at fixed byte offsets with
 * passwords, the port assignment and number formatting, and writes it once. It then fills the
 * second file block by block, each block starting at a fixed offset set through
 * SetBytePointerPosition, so a short input list never shifts later blocks. The settings file is
 * then passed through WriteTextConfiguration, both files are cropped to fixed lengths and written
 * again, and the second file comes first in the returned list. Lists in the input are capped per
 * block and any surplus items are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MiriRex.DTO.Cashregister;
using DALNETEC_ECRWrapper.Driver.Abstract;
using MiriRex.Enum;
using Common = MiriRex;
using Helper = MiriRex.Helper;

namespace DALNETEC_ECRWrapper.Driver
{
    partial class ECR1280 : AECRWrapper
    {
        #region AECRWrapper overrides

        /// <summary>
        /// Only the top-level configuration is null-checked; every nested settings object and list
        /// read below is dereferenced directly, so each must be present. The pRegister parameter is
        /// not read in this method.
        /// </summary>
        public override List<MiriRex.Helper.ECRBinaryConfigurationFile> WriteConfig(CashRegister pRegister, Common.DTO.Configuration.System.CashregisterSystemConfiguration pSystemConfiguration)
        {
            // If there is no config just return empty file
            if (pSystemConfiguration == null)
            {
                // A null configuration yields an empty list: no file is fetched, filled or
                // written.
                return new List<MiriRex.Helper.ECRBinaryConfigurationFile>();
            }

            // First byte of the configuration file is a print setting, just skip this byte -> we are not using it
            MiriRex.Helper.ECRBinaryConfigurationFile systemSettingsConfigFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.ConfigurationSettingFile, false);

            // 2byte + 2byte at 16 97 Password for Program mode/Z mode
            systemSettingsConfigFile.SetBytePointerPosition(16);
            // Int32.Parse needs a numeric string, or it throws FormatException
            // (ArgumentNullException on null) before anything later is written. Two BCD bytes hold
            // four decimal digits, so a password such as "1234" fits, while five or more digits do
            // not.
            systemSettingsConfigFile.Add(Int32.Parse(pSystemConfiguration.SystemSecurityOptions.ProgrammModePassword), 2, Helper.DataFormat.BCD_AsciiOrder);
            // Written directly after the program mode password, so it lands at offsets 18 and 19,
            // just before the port byte placed at 20.
            systemSettingsConfigFile.Add(Int32.Parse(pSystemConfiguration.SystemSecurityOptions.ZModePassword), 2, Helper.DataFormat.BCD_AsciiOrder);

            // 1byte Com port assignment for Com1280 primary/secondary
            systemSettingsConfigFile.SetBytePointerPosition(20);
            // The explicit move to 20 keeps the port byte at a fixed position, whatever the
            // password writes consumed.
            systemSettingsConfigFile.Add(pSystemConfiguration.ComPortSettings.ComportDevice1280AsInt);

            // 1byte Decimal point position
            systemSettingsConfigFile.SetBytePointerPosition(23);
            // Offsets 21 and 22 are stepped over. From 23 on, the position byte, the five symbols
            // and the three rounding values follow each other with no further pointer moves, so
            // the order of these calls is their order in the file.
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.DecimalPointPositionAsInt);
            // x4 byte Symbols (00 space, 01 k=1000, 02 %=5), DecimalPoint, AmountDevision, Currency, UnitPrice, Multiplication
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.DecimalPointSymbolAsInt);
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.AmountDevisionSymbolAsInt);
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.CurrencySymbolAsInt);
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.UnitPriceSymbolAsInt);
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.MultiplicationSymbolAsInt);

            // 1byte Fraction rounding mode
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.FractionRoundingModeAsInt);

            // 1byte European rounding mode
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.EuropeanRoundingModeAsInt);

            // 1byte European rounding mode Effect
            systemSettingsConfigFile.Add(pSystemConfiguration.NumberHandlingSettings.EuropeanRoundingEffectAsInt);

            // Write out first block file immediately
            systemSettingsConfigFile.WriteFile();

            #region Configurable options

            // This configuration is stored in second file. This files belongs to a group of files that cannot be stored directly.
            // They have to be sent to the ECR over the data writer interface. Because of this limitation they are stored in memory.
            MiriRex.Helper.ECRBinaryConfigurationFile configurableConfigFile = GetBinaryFile(SoftwareSwitches.ECRConfigurationFileType.SystemConfigurationFile, false);
            // The second file is filled from offset 0, unlike the settings file, whose first
            // written value sits at 16.
            configurableConfigFile.SetBytePointerPosition(0);

            // up to 4Stk. Tax rate for VAT
            int i = 1;
            int maxItemCountToAdd = 4;
            // At most four rates are written, two BCD bytes each, filling offsets 0 to 7. The
            // counter i starts at 1 and the loop breaks right after the fourth item, so later
            // rates are ignored; an empty list writes nothing and leaves those bytes as they were.
            foreach (Common.DTO.Configuration.System.TaxConfig.TaxRate taxRate in pSystemConfiguration.TaxConfiguration.TaxRates)
            {
                // Rates use plain BCD here, while passwords, currency rates, percent rates and
                // amounts elsewhere in this method use BCD_AsciiOrder.
                configurableConfigFile.Add(taxRate.Rate, 2, Helper.DataFormat.BCD);

                if (i == maxItemCountToAdd)
                {
                    break;
                }

                i++;
            }

            // 2byte Tax handling
            configurableConfigFile.SetBytePointerPosition(8);
            int taxCalculationMode = 0;
            // Only AddOn maps to 1; every other mode is written as 0 at offset 8.
            if (pSystemConfiguration.TaxCalculationMode == ECRConfigurationSwitches.TaxCalculationMode.AddOn)
            {
                taxCalculationMode = 1;
            }
            configurableConfigFile.Add(taxCalculationMode);

            // 3byte  DateTimeFormat setting
            configurableConfigFile.SetBytePointerPosition(9);
            Common.DTO.Configuration.System.DateTimeFormatSettingDTO dateTimeFormatSetting = pSystemConfiguration.DateTimeFormatSetting;
            // The three date and time enums are written as their integer values at 9, 10 and 11,
            // ending right before the payment key block at 12.
            configurableConfigFile.Add((int)dateTimeFormatSetting.DateFormat);
            configurableConfigFile.Add((int)dateTimeFormatSetting.MonthFormat);
            configurableConfigFile.Add((int)dateTimeFormatSetting.TimeFormat);

            // up to 9stk text, halo, laio payment keys
            configurableConfigFile.SetBytePointerPosition(12);
            // i and maxItemCountToAdd are shared with the tax loop, so both are reset here before
            // the next capped loop; without the reset the cap would be wrong.
            i = 1;
            maxItemCountToAdd = 9;
            // Up to nine keys share the 144 bytes from 12 to 156, so each key record spans 16
            // bytes and starts with a 12-byte name. The break after the ninth item keeps a tenth
            // from spilling into the currency block.
            foreach (Common.DTO.Configuration.System.PaymentMediaKeySettingDTO paymentMediaKeySetting in pSystemConfiguration.PaymentMediaKeySettings)
            {
                configurableConfigFile.Add(paymentMediaKeySetting.Name, 12);
                // True only when PaymentTransfer is Yes.
                configurableConfigFile.Add(paymentMediaKeySetting.PaymentTransfer == ECRConfigurationSwitches.YesNo.Yes);
                // Moves the pointer two positions ahead before Halo and Lalo are written.
                configurableConfigFile.NextByte(2);
                configurableConfigFile.Add(paymentMediaKeySetting.HaloAsInt);
                configurableConfigFile.Add(paymentMediaKeySetting.LaloAsInt);

                if (i == maxItemCountToAdd)
                {
                    break;
                }
                i++;
            }

            // up to 4stk foreign currency details and foreign currency (currency name, rate, Max currency receipt number, Max return currency number)
            configurableConfigFile.SetBytePointerPosition(156);
            i = 1;
            maxItemCountToAdd = 4;
            // Four currencies fill the 80 bytes from 156 to 236, which is 20 bytes per record: a
            // 12-byte name, a 3-byte rate, one empty byte, the two decimal point values and two
            // trailing empty bytes.
            foreach (Common.DTO.Configuration.System.ForeignCurrencies.ForeignCurrencyConfig foreignCurrency in pSystemConfiguration.ForeignCurrencyConfiguration.Currencies)
            {
                configurableConfigFile.Add(foreignCurrency.Name, 12);
                // Three BCD bytes carry six decimal digits of the rate.
                configurableConfigFile.Add(foreignCurrency.Rate, 3, Helper.DataFormat.BCD_AsciiOrder);
                configurableConfigFile.AddEmptyByte();
                configurableConfigFile.Add(foreignCurrency.DecimalPointCurrency);
                configurableConfigFile.Add(foreignCurrency.DecimalPointReturn);
                configurableConfigFile.AddEmptyByte(2);

                if (i == maxItemCountToAdd)
                {
                    break;
                }

                i++;
            }

            // up to 2stk charge/discount percent key (sign, limit rate, preset rate)
            configurableConfigFile.SetBytePointerPosition(236);
            // The count is clamped to two and the list is then indexed directly. This has the same
            // effect as the capped foreach loops: surplus keys are dropped and an empty list
            // writes nothing.
            maxItemCountToAdd = (pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys.Count > 2) ? 2 : pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys.Count;
            for (int j = 0; j < maxItemCountToAdd; j++)
            {
                Common.DTO.Configuration.System.PercentKeyDTO percentKey = pSystemConfiguration.ChargeDiscountKeySettings.PercentKeys[j];

                // The sign byte is 0x00 for Plus and gets bit 0 set through SetBit for Minus; no
                // other bit of it is touched.
                byte sign = 0x00;
                if (percentKey.Sign == ECRConfigurationSwitches.PlusMinus.Minus)
                {
                    sign = Helper.BinaryHelper.SetBit(sign, 0);
                }
                configurableConfigFile.Add(sign);
                // Each percent key takes 8 bytes (sign, three skipped positions, 2-byte preset
                // rate, 2-byte limit rate), so two keys run from 236 to 252, where the amount keys
                // begin.
                configurableConfigFile.NextByte(3);
                // The preset rate is written before the limit rate, so swapping these two calls
                // would swap the fields in the file.
                configurableConfigFile.Add(percentKey.PresetRate, 2, Helper.DataFormat.BCD_AsciiOrder);
                configurableConfigFile.Add(percentKey.LimitRate, 2, Helper.DataFormat.BCD_AsciiOrder);
            }

            // up to 2stk charge/discount amount key (Sign, Flag{byte}, Halo, Amount (sign, limit amount))
            configurableConfigFile.SetBytePointerPosition(252);
            // Same clamp as the percent keys: at most two amount keys, and none for an empty list.
            maxItemCountToAdd = (pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys.Count > 2) ? 2 : pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys.Count;
            for (int j = 0; j < maxItemCountToAdd; j++)
            {
                // Each amount key also takes 8 bytes: sign, Halo, two skipped positions and a
                // 4-byte BCD amount of up to eight digits. Two keys therefore end at 268.
                Common.DTO.Configuration.System.PlusMinusKeySettingDTO plusMinusKey = pSystemConfiguration.ChargeDiscountKeySettings.PlusMinusKeys[j];
                // Sign
                byte sign = 0x00;
                if (plusMinusKey.Sign == ECRConfigurationSwitches.PlusMinus.Minus)
                {
                    sign = Helper.BinaryHelper.SetBit(sign, 0);
                }
                configurableConfigFile.Add(sign);
                // Halo
                configurableConfigFile.Add((int)plusMinusKey.Halo);

                configurableConfigFile.NextByte(2);
                // Amount
                configurableConfigFile.Add(plusMinusKey.Amount, 4, Helper.DataFormat.BCD_AsciiOrder);
            }

            // 1byte number input (NS) key allowed (NS-key,drawer opening,receipt,note,NS numbers allowed)
            configurableConfigFile.SetBytePointerPosition(268);
            Common.DTO.Configuration.System.NsKeySettingDTO nsKeySetting = pSystemConfiguration.NsKeySettingDTO;
            // Each flag is true only for the value on the right of its comparison, here Active,
            // Open, Print, Store and Yes; any other value writes false.
            configurableConfigFile.Add(nsKeySetting.NsKey == ECRConfigurationSwitches.ActiveInactive.Active);
            configurableConfigFile.Add(nsKeySetting.Drawer == ECRConfigurationSwitches.OpenNotOpen.Open);
            configurableConfigFile.Add(nsKeySetting.Receipt == ECRConfigurationSwitches.PrintNotPrint.Print);
            configurableConfigFile.Add(nsKeySetting.EjStore == ECRConfigurationSwitches.StoreNotStore.Store);
            configurableConfigFile.Add(nsKeySetting.NonAdressNumberAllow == ECRConfigurationSwitches.YesNo.Yes);

            // 1byte Receipt print option (header key,footer key,header print,footer print,data,time,sales person name,registration number,number issuing,PLU number,UP,DEPT Name,Forward key,complement message etc.)
            configurableConfigFile.SetBytePointerPosition(272);
            Common.DTO.Configuration.System.ReceiptPrintOptionsDTO receiptPrintOptions = pSystemConfiguration.ReceiptPrintOptions;
            // Eighteen flags are written in this fixed order from 272. The invoice block is placed
            // at 276 however far these writes advanced.
            configurableConfigFile.Add(receiptPrintOptions.Header == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.Footer == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.GraphicalHeader == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.GraphicalFooter == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.Date == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.Time == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.ClerkName == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.RegisterNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.ReceiptNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.PluNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.PluPrice == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.DepartmentGroupName == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.Offert == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.ItemCount == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.TakeOutMessage == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(receiptPrintOptions.TaxSymbol == ECRConfigurationSwitches.YesNo.Yes);
            // True means the tax prints at Total; any other position writes false.
            configurableConfigFile.Add(receiptPrintOptions.TaxPrintPosition == ECRConfigurationSwitches.TaxPrintPosition.Total);
            configurableConfigFile.Add(receiptPrintOptions.TaxPrint == ECRConfigurationSwitches.YesNo.Yes);

            // 1byte Invoice print option (header key,footer key,header print,footer print,data,time,sales person name,registration number,number issuing,PLU number,UP,DEPT Name,Forward key,complement message etc.)
            configurableConfigFile.SetBytePointerPosition(276);
            Common.DTO.Configuration.System.InvoicePrintOptionsDTO invoicePrintOptions = pSystemConfiguration.InvoicePrintOptions;
            // Twenty invoice flags from 276. Compared with the receipt block, GuestNumber and
            // DepartmentGroupNameOnProforma are added and UnitPrice takes the place of PluPrice.
            configurableConfigFile.Add(invoicePrintOptions.Header == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.Footer == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.GraphicalHeader == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.GraphicalFooter == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.Date == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.Time == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.ClerkName == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.RegisterNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.ReceiptNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.GuestNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.PluNumber == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.UnitPrice == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.DepartmentGroupName == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.DepartmentGroupNameOnProforma == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.Offert == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.ItemCount == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.TakeOutMessage == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.TaxSymbol == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(invoicePrintOptions.TaxPrintPosition == ECRConfigurationSwitches.TaxPrintPosition.Total);
            configurableConfigFile.Add(invoicePrintOptions.TaxPrint == ECRConfigurationSwitches.YesNo.Yes);

            // 1byte Order receipt print option (Header print, CONS number,  UP min print, PLU delimiter)
            configurableConfigFile.SetBytePointerPosition(280);
            Common.DTO.Configuration.System.OrderReceiptPrintOptionsDTO orderReceiptPrintOptions = pSystemConfiguration.OrderReceiptPrintOptions;
            configurableConfigFile.Add(orderReceiptPrintOptions.HeaderPrint == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(orderReceiptPrintOptions.ConsNumber == ECRConfigurationSwitches.YesNo.Yes);
            // The unit price option is written as its integer value with length 2, between the two
            // single flags and the separator flag.
            configurableConfigFile.Add((int)orderReceiptPrintOptions.UnitPrice, 2, true);
            configurableConfigFile.Add(orderReceiptPrintOptions.PluSeperator == ECRConfigurationSwitches.YesNo.Yes);

            // 1byte Financial report print option (header,ZCount,GraphTotal,NegTotal,return,void,NoSale,ration,PA level2/level sum,power/clear count)
            configurableConfigFile.SetBytePointerPosition(282);
            Common.DTO.Configuration.System.FinancialReportPrintOptionDTO financialReportPrintOption = pSystemConfiguration.FinancialReportPrintOption;
            // Twelve report flags are written in fixed order from 282, ahead of the style block at
            // 284.
            configurableConfigFile.Add(financialReportPrintOption.Header == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.ZCount == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.GrandTotal == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.NegativeTotal == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.Return == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.VoidEC == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.NoSale == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.Ration == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.PriceLevel2 == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.PriceLevelSum == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.PowerCount == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(financialReportPrintOption.ClearCount == ECRConfigurationSwitches.YesNo.Yes);

            // 2byte Receipt Style option and data journal printing style (Reciept selection,order receipt,sales total,pay media,change amount,all void,waiter/table no,guest number,
            //                                                             old/balance,new balance,invoice print count,proforma print count,intermediate invoice print,
            //                                                             table separate, table change, table gathering)
            configurableConfigFile.SetBytePointerPosition(284);
            Common.DTO.Configuration.System.ReceiptStyleOptionsDTO receiptStyleOptions = pSystemConfiguration.ReceiptStyleOptions;
            // The receipt selection is written first with length 2. Each following flag is true
            // for Normal and false for Compressed.
            configurableConfigFile.Add(receiptStyleOptions.ReceiptAsInt, 2, true);
            configurableConfigFile.Add(receiptStyleOptions.OrderReceipt == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.SalesTotal == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.PayMedia == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.ChangeAmount == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.AllVoid == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.TableNumber == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.GuestNumber == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.OldBalance == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.NewBalance == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.Invoice == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.Proforma == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.InvoicePrint == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.TableSeperate == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.TableChange == ECRConfigurationSwitches.NormalCompressed.Normal);
            configurableConfigFile.Add(receiptStyleOptions.TableGather == ECRConfigurationSwitches.NormalCompressed.Normal);


            // 4byte General system options (online EJ store,online EJ store in SD card,Multiple receipt use,Zero price registration,twice registration,
            //                              ST and decrease price registration,Non-numeral count alert,number of time by non-num key,post tender,
            //                              PLU print on order,order out,order receipt in table unit,Tax print in symbol,Price level register,Displaying 
            //                              price in 2 rows at display & LCD display,check digit,S/N input method,key tone,LCD display method,
            //                              Page shift,Price shift)
            configurableConfigFile.SetBytePointerPosition(288);
            Common.DTO.Configuration.System.GeneralSystemOptionsDTO generalSystemOptions = pSystemConfiguration.GeneralSystemOptions;
            // The polarity differs per flag. True means All here, No for ZeroPrice, SquareMeter
            // for Twice, OnlyOnce for StDeco and the non-address limit, Mixed, TransactionEnd,
            // Sound and Reversed further down.
            configurableConfigFile.Add(generalSystemOptions.EjStore == ECRConfigurationSwitches.SalesOnlyAllTransaction.All);
            configurableConfigFile.Add(generalSystemOptions.EjStoreToSD == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(generalSystemOptions.MultipleReceipt == ECRConfigurationSwitches.ActiveInactive.Active);
            configurableConfigFile.Add(generalSystemOptions.ZeroPrice == ECRConfigurationSwitches.OkNo.No);
            configurableConfigFile.Add(generalSystemOptions.Twice == ECRConfigurationSwitches.SquareMeterSplitPrice.SquareMeter);
            configurableConfigFile.Add(generalSystemOptions.StDeco == ECRConfigurationSwitches.NoLimitOnlyOnce.OnlyOnce);
            configurableConfigFile.Add(generalSystemOptions.NonAdressNumberLimit == ECRConfigurationSwitches.NoLimitOnlyOnce.OnlyOnce);
            configurableConfigFile.Add(generalSystemOptions.PostTender == ECRConfigurationSwitches.ActiveInactive.Active);
            configurableConfigFile.Add(generalSystemOptions.PluPrintOnOrder == ECRConfigurationSwitches.EachMixed.Mixed);
            configurableConfigFile.Add(generalSystemOptions.OrderOut == ECRConfigurationSwitches.RealTimeTransactionEnd.TransactionEnd);
            configurableConfigFile.Add(generalSystemOptions.OrderRecWoTable == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(generalSystemOptions.TaxSymbolDisplay == ECRConfigurationSwitches.YesNo.Yes);
            // The two false values hold the places of the unsupported options, so CheckDigit,
            // KeyTone and LcdDisplay stay in their slots.
            configurableConfigFile.Add(false); // Price level not supported for 1280
            configurableConfigFile.Add(false); // 2 line display not supported for 1280
            configurableConfigFile.Add(generalSystemOptions.CheckDigit == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(generalSystemOptions.KeyTone == ECRConfigurationSwitches.SoundNoSound.Sound);
            configurableConfigFile.Add(generalSystemOptions.LcdDisplay == ECRConfigurationSwitches.NormalReversed.Reversed);
            // The page shift and price shift values go to the fixed offset 292 onward, whatever
            // the flags before them consumed.
            configurableConfigFile.SetBytePointerPosition(292); // Byte position jumpt due to not supported options
            configurableConfigFile.Add((int)generalSystemOptions.PageShift);
            configurableConfigFile.Add((int)generalSystemOptions.PriceShift);

            // 1byte Tracking operation use (table number input,guest number input,pay/change use,Table automatic number move,table number clear at Z,exclusive tender,NB-receipt issue allowed,
            //                               itemizer print timing,itemizer print out format)
            configurableConfigFile.SetBytePointerPosition(294);
            Common.DTO.Configuration.System.TrackingOptionsDTO trackingOptions = pSystemConfiguration.TrackingOptions;
            // Ten tracking flags from 294; the last three are true for External, Auto and Total
            // respectively.
            configurableConfigFile.Add(trackingOptions.TableNumberCompulsory == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.GuestNumberCompulsory == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.PayChange == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.TableAutoInc == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.TableNumberResetAfterZ == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.Exclusive == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.NbReceiptPrint == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(trackingOptions.InvoicePrint == ECRConfigurationSwitches.InternalExternal.External);
            configurableConfigFile.Add(trackingOptions.InvoiceTiming == ECRConfigurationSwitches.ManualAuto.Auto);
            configurableConfigFile.Add(trackingOptions.InvoiceFormat == ECRConfigurationSwitches.DetailTotal.Total);

            // 1byte Report option
            configurableConfigFile.SetBytePointerPosition(296);
            Common.DTO.Configuration.System.ReportOptionsDTO reportOptions = pSystemConfiguration.ReportOptions;
            // Four report flags at 296. PrintStyle is true for Compressed, the opposite of the
            // style block above, where Normal gives true.
            configurableConfigFile.Add(reportOptions.ClerkSelfInvoice == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(reportOptions.FinancialReportBOnTable == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(reportOptions.ZeroSkip == ECRConfigurationSwitches.YesNo.Yes);
            configurableConfigFile.Add(reportOptions.PrintStyle == ECRConfigurationSwitches.NormalCompressed.Compressed);

            // 12as report print output options
            configurableConfigFile.SetBytePointerPosition(298);
            // Thirteen output settings are written as their enum integer values at consecutive
            // positions from 298.
            configurableConfigFile.Add((int)reportOptions.FinancialOutput);
            configurableConfigFile.Add((int)reportOptions.AllClerkOutput);
            configurableConfigFile.Add((int)reportOptions.AllDepartmentOutput);
            configurableConfigFile.Add((int)reportOptions.AllPluOuput);
            configurableConfigFile.Add((int)reportOptions.UrgentPlu);
            configurableConfigFile.Add((int)reportOptions.HourlyOutput);
            configurableConfigFile.Add((int)reportOptions.OpenTableOutput);
            configurableConfigFile.Add((int)reportOptions.ElectronicJournalOutput);
            configurableConfigFile.Add((int)reportOptions.FinancialGranTotalOutput);
            configurableConfigFile.Add((int)reportOptions.AllClerkGranTotalOutput);
            configurableConfigFile.Add((int)reportOptions.AllDepartmentGranTotalOutput);
            configurableConfigFile.Add((int)reportOptions.AllTrainingClerkOutput);
            configurableConfigFile.Add((int)reportOptions.AllTrainingClerkGranTotalOutput);

            // Z report structure 50byte
            configurableConfigFile.SetBytePointerPosition(312);
            // Up to ten combinations of five one-byte report values make the 50 bytes from 312 to
            // 362. The clamp stops an eleventh from running into the header block at 364.
            int maximumCategorieCountToAdd = (pSystemConfiguration.ZReportCombinationSetting.Count > 10) ? 10 : pSystemConfiguration.ZReportCombinationSetting.Count;
            for (int j = 0; j < maximumCategorieCountToAdd; j++)
            {
                Common.DTO.Configuration.System.ZReportCombinationSettingDTO zReportCombinationSetting = pSystemConfiguration.ZReportCombinationSetting[j];
                // Binary_1Byte with length 1 writes each report value as a single byte.
                configurableConfigFile.Add(zReportCombinationSetting.Report1, 1, Helper.DataFormat.Binary_1Byte);
                configurableConfigFile.Add(zReportCombinationSetting.Report2, 1, Helper.DataFormat.Binary_1Byte);
                configurableConfigFile.Add(zReportCombinationSetting.Report3, 1, Helper.DataFormat.Binary_1Byte);
                configurableConfigFile.Add(zReportCombinationSetting.Report4, 1, Helper.DataFormat.Binary_1Byte);
                configurableConfigFile.Add(zReportCombinationSetting.Report5, 1, Helper.DataFormat.Binary_1Byte);
            }

            // 7stk 32byte header lines
            configurableConfigFile.SetBytePointerPosition(364);
            i = 1;
            maxItemCountToAdd = 7;
            // Seven 32-byte header lines span 224 bytes, from 364 to 588, where the footer block
            // starts. The counter stops after the seventh line.
            foreach (string headerLine in pSystemConfiguration.HeaderLines)
            {
                configurableConfigFile.Add(headerLine, 32);

                if (i == maxItemCountToAdd)
                {
                    break;
                }
                i++;
            }

            // 5stk 32byte footer lines
            configurableConfigFile.SetBytePointerPosition(588);
            i = 1;
            maxItemCountToAdd = 5;
            // Five 32-byte footer lines take the 160 bytes from 588 to 748; extra lines are
            // ignored.
            foreach (string footerLine in pSystemConfiguration.FooterLines)
            {
                configurableConfigFile.Add(footerLine, 32);

                if (i == maxItemCountToAdd)
                {
                    break;
                }
                i++;
            }

            // 4stk 32byte equal payment messages
            configurableConfigFile.SetBytePointerPosition(748);
            i = 1;
            maxItemCountToAdd = 4;
            // Four 32-byte messages take the 128 bytes from 748 to 876; extra messages are
            // ignored.
            foreach (string equalPaymentMessageLine in pSystemConfiguration.EqualPaymentMessages)
            {
                configurableConfigFile.Add(equalPaymentMessageLine, 32);

                if (i == maxItemCountToAdd)
                {
                    break;
                }
                i++;
            }

            // 20stk 5*20byte cooking message
            configurableConfigFile.SetBytePointerPosition(876);
            i = 1;
            maxItemCountToAdd = 20;
            // Only the number of messages is capped at 20. Every line of a message is written at
            // 20 bytes, so the space one message uses grows with its line count.
            foreach (Common.DTO.Configuration.System.CookingMessageDTO cookingMessage in pSystemConfiguration.CookingMessages)
            {
                foreach (string cookingMessageLine in cookingMessage.Lines)
                {
                    configurableConfigFile.Add(cookingMessageLine, 20);
                }

                if (i == maxItemCountToAdd)
                {
                    break;
                }
                i++;
            }
            #endregion

            // Seven empty bytes are appended at the current pointer, directly after the last
            // cooking message line that was written.
            configurableConfigFile.AddEmptyByte(7); // System Alignment
            // The settings file was already written once, before the second file was built. It is
            // now handed to WriteTextConfiguration and replaced by the file that call returns, so
            // the crop and second write below act on that returned instance.
            systemSettingsConfigFile = WriteTextConfiguration(pSystemConfiguration.TextConfiguration, systemSettingsConfigFile);

            // Crop file
            systemSettingsConfigFile.CropToLength(6828); // SMALD 2H
            // The second file is cut to 1683 bytes before it is written, so anything placed beyond
            // that length is dropped.
            configurableConfigFile.CropToLength(1683); // SMALD 50H

            // The second file is written first, then the settings file; both writes come after the
            // text configuration and cropping steps above.
            configurableConfigFile.WriteFile(); // write file after text
            systemSettingsConfigFile.WriteFile(); // write file after text
            // The returned list holds the configurable file at index 0 and the settings file at
            // index 1, so any caller that indexes into it depends on this order.
            return new List<MiriRex.Helper.ECRBinaryConfigurationFile>(){ configurableConfigFile, systemSettingsConfigFile };
        }
        #endregion
    }
}
