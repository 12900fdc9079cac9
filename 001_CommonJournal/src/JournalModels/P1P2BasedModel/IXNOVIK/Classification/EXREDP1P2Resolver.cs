/*
 * Classifies journal records by their two leading bytes, P1 and P2, into P1ContentType and
 * P2ContentType values. The record type comes from P1 alone, looked up in a static read-only
 * table. The content type is chosen by ResolveP2. It first checks a few P2 values that apply to
 * every record, then dispatches on P1 to one of many small private helpers, each translating P2
 * within one family of records. The two Resolve overrides are the entry points: they write both
 * results onto a RecordClassification and return it. No instance state is kept and the only shared
 * data is the read-only table, so calls need no setup or order.
 */
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Record.P1P2Resolver;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Classification
{
    /// <summary>
    /// Resolver for the P1/P2 byte pair behind AP1P2Resolver. Unrecognised bytes are not rejected;
    /// ResolveP1 and ResolveP2 turn them into the Unknown member of their enum.
    /// </summary>
    public class EXREDP1P2Resolver : AP1P2Resolver
    {
        /// <summary>
        /// Maps each known P1 byte to its record type. Several bytes share a value, so the map
        /// cannot be inverted: 0x06 and 0x09 both give TableChangeReceipt, and 0x91 to 0x94 all
        /// give ChargeDiscountSetting. Entry order does not affect lookup, but each key may appear
        /// only once. The collection initializer calls Add, which throws on a duplicate key, and
        /// that would fail static initialization and make every use of the class throw. Bytes not
        /// listed, such as 0x10, 0x5A or 0x6F, resolve to Unknown.
        /// </summary>
        private static readonly Dictionary<byte, P1ContentType> EXREDP1Mapping = new Dictionary<byte, P1ContentType>()
        {
            {0x01, P1ContentType.RegistrationReceipt},
            {0x02, P1ContentType.CancelReceipt},
            {0x03, P1ContentType.TableBalanceChangedReceipt},
            {0x04, P1ContentType.ProformaInvoice},
            {0x05, P1ContentType.TableInvoice},
            {0x06, P1ContentType.TableChangeReceipt},
            {0x07, P1ContentType.TableSplitReceipt},
            {0x08, P1ContentType.TableMergeReceipt},
            {0x09, P1ContentType.TableChangeReceipt},
            {0x0A, P1ContentType.TableBalanceReceipt},
            {0x11, P1ContentType.ReceiptCopy},
            {0x12, P1ContentType.EqualPayment},   
            {0x13, P1ContentType.CookingMessage},
            {0x0b, P1ContentType.PayinPayoutReceipt},
            {0x0C, P1ContentType.PayoutReceipt},
            {0x0D, P1ContentType.LoanReceipt},
            {0x0E, P1ContentType.PickupReceipt},
            {0x0F, P1ContentType.NoSaleReceipt},
            {0x1e, P1ContentType.ClerkReportX1},
            {0x1F, P1ContentType.ClerkSignInSignOut},
            {0x21, P1ContentType.TrainingReceipt},
            {0x22, P1ContentType.TrainingCancelReceipt},
            {0x23, P1ContentType.NewTableBalanceTraining},
            {0x24, P1ContentType.TrainingProforma},
            {0x25, P1ContentType.TrainingTableInvoice},
            {0x26, P1ContentType.TrainingTableChange},
            {0x27, P1ContentType.TrainingTableSplit},
            {0x28, P1ContentType.TrainingTableMerge},
            {0x29, P1ContentType.TrainingTableChange},
            {0x2A, P1ContentType.TrainingTableBlalance},
            {0x2B, P1ContentType.TrainingPayin},
            {0x2C, P1ContentType.TrainingPayout},
            {0x2D, P1ContentType.TrainingLoan},
            {0x2E, P1ContentType.TrainingPickup},
            {0x2F, P1ContentType.TrainingNoSale},
            {0x30, P1ContentType.TrainingBottleReturn},
            {0x31, P1ContentType.TrainingReceiptCopy},
            {0x32, P1ContentType.TrainingEqualPayment},   
            {0x33, P1ContentType.TrainingCookingMessage},
            {0x42, P1ContentType.FinancialX1Report},
            {0x43, P1ContentType.AllClerkReport},
            {0x44, P1ContentType.SingleClerkReport},
            {0x45, P1ContentType.ClerkPluReport},
            {0x46, P1ContentType.AllDepartmentX1},            
            {0x47, P1ContentType.AllPluReportX1},
            {0x48, P1ContentType.UrgentPluReport},
            {0x49, P1ContentType.PluMaintenance},
            {0x4A, P1ContentType.HourlyReportX1},
            {0x4B, P1ContentType.OpenTableReportX1},
            {0x4C, P1ContentType.OpenTableOneClerkReport},
            {0x4D, P1ContentType.FullEJReportX1},
            {0x4E, P1ContentType.LatestEJREport},
            {0x4F, P1ContentType.OldestEJReport},
            {0x50, P1ContentType.DailyEJReport},
            {0x51, P1ContentType.FinancialZ2Report},
            {0x52, P1ContentType.AllClerkGTReport},
            {0x53, P1ContentType.AllDepartmentGTReport},
            {0x54, P1ContentType.AllPluGTReport},
            {0x55, P1ContentType.AllTrainingClerkReportX1},
            {0x56, P1ContentType.AllTrainingClerkGTReport},
            {0x57, P1ContentType.ZoneClerkReport},
            {0x58, P1ContentType.ZoneDepartmentReport},
            {0x59, P1ContentType.ZonePluReport},
            {0x5B, P1ContentType.ZoneClerkReport},
            {0x5C, P1ContentType.ZoneDepartmentReport},
            {0x5D, P1ContentType.ZonePluReport},
            {0x5E, P1ContentType.PluGroupGTReport},
            {0x5F, P1ContentType.MoneyDeclarationReportX1},
            {0x60, P1ContentType.MoneyDeclarationReport},
            {0x61, P1ContentType.CombinationReport},
            {0x62, P1ContentType.FinancialZ1Report},
            {0x63, P1ContentType.AllClerkZ1Report},
            {0x64, P1ContentType.SingleClerkReportZ1},
            {0x65, P1ContentType.ClerkPluReportZ1},
            {0x66, P1ContentType.AllDepartmentReportZ1},            
            {0x67, P1ContentType.AllPluReportZ1},
            {0x68, P1ContentType.UrgentPluZ1Report},
            {0x69, P1ContentType.PluMaintenanceZ1},
            {0x6A, P1ContentType.HourlyReportZ1},
            {0x6B, P1ContentType.OpenTableReportAllClerksZ1},
            {0x6C, P1ContentType.OpenTableReportX1},
            {0x6D, P1ContentType.FullEJReportZ1},
            {0x6E, P1ContentType.LatestEJReportZ1},
            {0x70, P1ContentType.DailyEJReportZ1},
            {0x71, P1ContentType.FinancialZ2Report},
            {0x72, P1ContentType.AllClerkZ2Report},
            {0x73, P1ContentType.AllDepartmentZ1},
            {0x74, P1ContentType.AllPluReportZ2},
            {0x75, P1ContentType.AllTrainingClerkReportZ1},
            {0x76, P1ContentType.AllTrainingClerkReportZ2},      
            {0x81, P1ContentType.ClerkSystemSetting},
            {0x82, P1ContentType.ClerkSetting},
            {0x83, P1ContentType.DepartmentGroupSetting},
            {0x84, P1ContentType.DepartmentSetting},
            {0x85, P1ContentType.PluGroupSetting},
            {0x86, P1ContentType.PluSetting},
            {0x87, P1ContentType.HalfPintSetting},
            {0x89, P1ContentType.LinkPluSetting},
            {0x8A, P1ContentType.PluClerkReportSetting},
            {0x8B, P1ContentType.InStoreMarketingSetting},
            {0x8C, P1ContentType.GeneralUnitWeightSetting},
            {0x8D, P1ContentType.TaxrateSetting},
            {0x8E, P1ContentType.TaxSystemSetting},
            {0x8F, P1ContentType.PaymentFunctionSetting},
            {0x90, P1ContentType.ForeignCurrencySetting},
            {0x91, P1ContentType.ChargeDiscountSetting},
            {0x92, P1ContentType.ChargeDiscountSetting},
            {0x93, P1ContentType.ChargeDiscountSetting},
            {0x94, P1ContentType.ChargeDiscountSetting},
            {0x95, P1ContentType.NoSaleKeySetting},
            {0x96, P1ContentType.TareKeySetting},
            {0x97, P1ContentType.StoreMessageSetting},
            {0x98, P1ContentType.AdvertisingMessageSetting},
            {0xa0, P1ContentType.ReportSetting},
            {0xa2, P1ContentType.EqualPaymentMessageSetting},  
            {0xa3, P1ContentType.CookingMessageSetting},
            {0xa4, P1ContentType.RegisterNumberSetting},
            {0xa5, P1ContentType.DateTimeFormatSetting},
            {0xa6, P1ContentType.DateSetting},
            {0xa7, P1ContentType.TimeSetting},
            {0xa8, P1ContentType.BottleReturnSetting},
            {0xa9, P1ContentType.CombinationReportSetting},
            {0xaa, P1ContentType.DrawerSetting},
            {0xab, P1ContentType.KitchenPrinterSetting},
            {0xac, P1ContentType.InvoiceNumberSetting},
            {0xaf, P1ContentType.Programm2IXNOVIK},
            {0xB0, P1ContentType.ProgrammingDump},
            {0xbf, P1ContentType.SystemSetting},
            {0x99, P1ContentType.ReceiptPrintSetting},
            {0x9a, P1ContentType.InvoicePrintSetting},
            {0x9B, P1ContentType.OrderReceiptPrintSetting},
            {0x9c, P1ContentType.FinancialReportPrintSetting},
            {0x9d, P1ContentType.ReceiptStyleSetting},
            {0x9e, P1ContentType.GeneralSystemSetting},
            {0x9f, P1ContentType.TrackingSetting},
            {0xc0, P1ContentType.PopUpMapping},
            {0xc1, P1ContentType.RAMAllocation},
            {0xc2, P1ContentType.SDMaintenance},
            {0xc3, P1ContentType.SecurityPasscodePRGModeSetting},
            {0xc4, P1ContentType.SecurityPasscodeZModeSetting},
            {0xc5, P1ContentType.NumberhandlingSetting},
            {0xc6, P1ContentType.ConditionClear},
            {0xc7, P1ContentType.SalesClear},
            {0xc8, P1ContentType.MemoryInitialize},
            {0xc9, P1ContentType.KeyboardMapping},
            {0xca, P1ContentType.DepartmentKeyMapping},
            {0xcb, P1ContentType.PopUpPluKeyMapping},
            {0xcc, P1ContentType.KeyboardMapping},
            {0xcd, P1ContentType.PluKeyMappingLevel2},
            {0xce, P1ContentType.PluKeyMappingLevel3},
            {0xcf, P1ContentType.FunctionKeyMapping},
            {0xd2, P1ContentType.ComportSetting},
            {0xd5, P1ContentType.ShortCaptionSetting},
            {0xd6, P1ContentType.LongCaptionSetting},
            {0xdc, P1ContentType.CalculationModePassCodeSetting},
            {0xdd, P1ContentType.TrainingModePassCodeSetting},
            {0xde, P1ContentType.LanguageSelection},
            {0xdf, P1ContentType.MemoryInitializeWithoutLanguage},
            {0xf0, P1ContentType.ComportCommunication},
            {0xff, P1ContentType.CheckSum},
            {0xe0, P1ContentType.Initialization},
        };

        /// <summary>
        /// Record type from P1 only. For example, 0x0C gives PayoutReceipt, while an unlisted byte
        /// such as 0x10 gives Unknown.
        /// </summary>
        public static P1ContentType ResolveP1(byte pP1)
        {
            // Testing the key first keeps the indexer below from throwing KeyNotFoundException for
            // an unlisted byte.
            if (EXREDP1Mapping.ContainsKey(pP1))
            { 
                return EXREDP1Mapping [pP1];
            }
            return P1ContentType.Unknown;
        }

        /// <summary>
        /// Picks the content type in three stages whose order matters. The P2 values 0x99 and 0xFF
        /// are tested before P1 is looked at. Then two P1 groups that share a helper are tested,
        /// and only after that do the remaining P1 values go through the switch. P1 is compared as
        /// a raw byte, not through ResolveP1, so two P1 bytes with the same record type can get
        /// different P2 handling. For example, 0x06 uses the registration table while 0x09 falls to
        /// the switch default.
        /// </summary>
        public static P2ContentType ResolveP2 (byte pP1, byte pP2)
        {
            // P2 0x99 means Header whatever P1 is. For example, P1 0x86 with P2 0x99 gives Header
            // and never reaches PluSettingP2.
            if (0x99 == pP2)
            {
                return P2ContentType.Header;
            }
            else if (0xFF == pP2)
            {
                // P2 0xFF gives Checksum for every P1, including P1 0xFF itself.
                return P2ContentType.Checksum;
            }
            else if ((pP1 >= 0x01 && pP1 <= 0x08) ||
                0x21 == pP1 ||
                0x22 == pP1 ||
                0x2F == pP1 ||
                0x2b == pP1 ||
                0x2c == pP1
                )
            {
                // Receipts 0x01 to 0x08 and the training bytes 0x21, 0x22, 0x2B, 0x2C and 0x2F
                // share the registration table. The pay-in and payout bytes 0x0B and 0x0C do not;
                // they go to PayinPayoutP2 in the switch below. So P1 0x2B with P2 0x02 gives Plu,
                // while P1 0x0B with P2 0x02 gives Unknown.
                return  RegistrationReceiptP2(pP2);
            }
            else if ((pP1 >= 0x42 && pP1 <= 0x76) ||
                0x1e == pP1 ||
                0x53 == pP1
                ) {
                // Every P1 from 0x42 to 0x76, plus 0x1E, is treated as a report and shares
                // GetReportP2. This range does not overlap the registration test above. Bytes
                // missing from the P1 table still land here: P1 0x5A gets a report content type
                // even though ResolveP1 returns Unknown for it.
                return GetReportP2(pP2);
            }
            // The remaining P1 bytes are matched one by one, and the case labels mix hex and
            // decimal. Any P1 not listed yields Unknown, including table entries such as 0x09,
            // 0x0A, 0x12 and 0x13.
            switch (pP1)
            {
                // Pay-in/pay-out 0x0B and payout 0x0C share one P2 table.
                case 0x0B:
                case 0x0C:
                    return PayinPayoutP2 (pP2);
                // Receipt copy 0x11 and no-sale 0x0F get a fixed content type. P2 is not
                // consulted, apart from the 0x99 and 0xFF cases handled above.
                case 0x11:
                    return P2ContentType.CopyText;
                case 0x0f:
                    return P2ContentType.NoSaleText;
                // Clerk sign-in/sign-out 0x1F is handled here, apart from the 0x1E clerk report,
                // which is routed to the report table above.
                case 0x1f:
                    return ClerkSignInOutP2(pP2);
                case 0x81: 
                    return ClerkSystemSetting (pP2);
                case 0x82:
                    return ClerkSetting (pP2);
                // Department group setting 0x83 and department setting 0x84 share the department
                // P2 table.
                case 0x83:
                case 0x84:
                    return DepartmentSettingP2(pP2);
                case 0x86:
                    return PluSettingP2(pP2);
                case 0x87:
                   return HalfPintSettingP2(pP2); 
                case 0x8D:
                    return TaxSettingP2(pP2); 
                case 0x8E:
                    return TaxSystemSetting(pP2); 
                // 0x91 and 0x92 use the percentage table, while 0x93 and 0x94 use the table that
                // recognises only the type. All four have the same record type,
                // ChargeDiscountSetting.
                case 0x91:
                case 0x92:
                    return PercentualChargeDiscount(pP2);
                case 0x93:
                case 0x94:
                    return ChargeDisocunt(pP2);
                case 0x9a:
                   return InvoicePrintSettingP2(pP2); 
                // Date setting 0xA6 and time setting 0xA7 get a fixed content type regardless of
                // P2.
                case 0xa6:
                    return P2ContentType.DateSetting;
                case 0xa7:
                    return P2ContentType.TimeSetting;
                // Store message 0x97 and advertising message 0x98 share the six-line table.
                case 0x97:
                case 0x98:
                    return TextMessageSettingP2(pP2);
                case 0x9e:
                    return GeneralSystemSettingP2(pP2);
                case 0xab:
                    return KitchPrinterSettingP2(pP2);
                case 0xB0:
                    return ProgrammingDump(pP2);
                // 0xBF accepts any P2; see SystemOptionP2.
                case 0xbf:
                    return SystemOptionP2(pP2);
                // 200 is 0xC8, MemoryInitialize in the P1 table. Like 198 (0xC6) and 223 (0xDF)
                // below, it always yields InitText.
                case 200:
                    return P2ContentType.InitText;
                // 201 (0xC9) and 204 (0xCC) both map to KeyboardMapping in the P1 table and share
                // KeyboardMappingP2.
                case 201:
                    return KeyboardMappingP2(pP2);
                // Training mode passcode setting: only P2 0x01 is a Password, resolved inline
                // rather than in a helper; any other P2 gives Unknown.
                case 0xdd:
                    if (0x01 == pP2)
                    {
                        return P2ContentType.Password;
                    }
                    return P2ContentType.Unknown;
                // 193 is 0xC1, RAMAllocation in the P1 table.
                case 193:
                    return ReturnRamAllocationP2(pP2); 
                // 194 is 0xC2, SDMaintenance in the P1 table.
                case 194:
                    return SDMaintencanceP2(pP2);
                case 198:
                    return P2ContentType.InitText;
                // 199 is 0xC7, SalesClear in the P1 table.
                case 199:
                    return P2ContentType.SalesClearText;
                case 204:
                    return KeyboardMappingP2(pP2);
                // 210 is 0xD2, ComportSetting in the P1 table.
                case 210:
                    return ComportSettingP2(pP2);
                case 223:
                    return P2ContentType.InitText;
                // 224 is 0xE0, Initialization in the P1 table.
                case 224:
                    return InitFileCreatedP2(pP2);
                // 240 is 0xF0, ComportCommunication in the P1 table, yet it shares the SD
                // maintenance codes with 194.
                case 240:
                    return  SDMaintencanceP2(pP2);
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Tax system setting (P1 0x8E): only P2 0x01 is recognised.
        /// </summary>
        private static P2ContentType TaxSystemSetting (byte pP2)
        {
            if (0x01 == pP2)
            {
                return P2ContentType.TaxSystem;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// General system setting (P1 0x9E): only P2 0x13 is recognised, as DisplaySetting.
        /// </summary>
        private static P2ContentType GeneralSystemSettingP2 (byte pP2)
        {
            if (0x13 == pP2)
            {
                return P2ContentType.DisplaySetting;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Kitchen printer setting (P1 0xAB): only P2 0x01 is recognised.
        /// </summary>
        private static P2ContentType KitchPrinterSettingP2 (byte pP2) {
            if (0x01 == pP2)
            {
                return P2ContentType.PrinterStatusSetting;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Half pint setting (P1 0x87): P2 values 1 to 4 all give the same HalfPintSettingDetail,
        /// so the content type alone cannot tell them apart. Anything else is Unknown.
        /// </summary>
        private static P2ContentType HalfPintSettingP2 (byte pP2)
        {
            if (0x01 == pP2)
            {
                return P2ContentType.HalfPintSettingDetail;
            } else if (0x02 == pP2)
            {
                return P2ContentType.HalfPintSettingDetail;
            } else if (0x03 == pP2)
            {
                return P2ContentType.HalfPintSettingDetail;
            } else if (0x04 == pP2)
            {
                return P2ContentType.HalfPintSettingDetail;
            }
            return P2ContentType.Unknown;
        }
        /// <summary>
        /// RAM allocation (P1 193, 0xC1): P2 2 to 7 each name one memory area. P2 1 and anything
        /// above 7 give Unknown.
        /// </summary>
        private static P2ContentType ReturnRamAllocationP2 (byte pP2)
        {
            if (0x02 == pP2)
            {
                return P2ContentType.DepartmentRAMAllocation;
            } else if (0x03 == pP2)
            {
                return P2ContentType.PluRAMAllocation;
            } else if (0x04 == pP2)
            {
                return P2ContentType.ClerkRAMAllocation;
            } else if (0x05 == pP2)
            {
                return P2ContentType.TableRAMAllocation;
            } else if (0x06 == pP2)
            {
                return P2ContentType.PluPerTableRAMAllocation;
            } else if (0x07 == pP2)
            {
                return P2ContentType.JournalRAMAllocation;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Initialization record (P1 224): the parameter pP1 receives the P2 byte from ResolveP2.
        /// Only 0x9A gives InitFileContent.
        /// </summary>
        private static P2ContentType InitFileCreatedP2 (byte pP1)
        {
            if (0x9a == pP1)
            {
                return P2ContentType.InitFileContent;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Percentage charge/discount setting (P1 0x91 and 0x92): P2 1 to 3 select sign, preset
        /// rate and limit.
        /// </summary>
        private static P2ContentType PercentualChargeDiscount (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.ChargeDiscountSign;
                case 2:
                    return P2ContentType.ChargeDiscountPresetRate;
                case 3:
                    return P2ContentType.ChargeDiscountLimit;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// System option setting (P1 0xBF): P2 is never inspected. Every P2 other than 0x99 and
        /// 0xFF, which ResolveP2 intercepts first, becomes MiscSystemOptionSetting. It is the only
        /// helper that never returns Unknown.
        /// </summary>
        private static P2ContentType SystemOptionP2(byte pP2)
        {
            return P2ContentType.MiscSystemOptionSetting;
        }

        /// <summary>
        /// Invoice print setting (P1 0x9A): P2 1 to 20 each select one printed element, one to one.
        /// 0 and values above 20 give Unknown.
        /// </summary>
        private static P2ContentType InvoicePrintSettingP2 (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.HeaderMessagePrint;
                case 2:
                    return P2ContentType.FooterMessagePrint;
                case 3:
                    return P2ContentType.GrapphicalHeaderPrint;
                case 4:
                    return P2ContentType.GraphicalFooterPrint;
                case 5:
                    return P2ContentType.DatePrint;
                case 6:
                    return P2ContentType.TimePrint;
                case 7:
                    return P2ContentType.ClerkNamePrint;
                case 8:
                    return P2ContentType.RegisterNumberPrint;
                case 9:
                    return P2ContentType.ConsequtiveNumberPrint;
                case 10:
                    return P2ContentType.GuestNumberPrint;
                case 11:
                    return P2ContentType.PluNumberPrint;
                case 12:
                    return P2ContentType.PluUnitPricePrint;
                case 13:
                    return P2ContentType.DepartmentGroupNamePrint;
                case 14:
                    return P2ContentType.DepartmentGroupNamePrintOnProforma;
                case 15:
                    return P2ContentType.OffertItemPrint;
                case 16:
                    return P2ContentType.ItemCountPrint;
                case 17:
                    return P2ContentType.TakeoutPrint;
                case 18:
                    return P2ContentType.TaxSymbolPrint;
                case 19:
                    return P2ContentType.PositionPrint;
                case 20:
                    return P2ContentType.DetailPrint;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// PLU setting (P1 0x86): P2 1 to 28, one field each, except that 13 and 24 both give
        /// TicketCount, so those two fields share a content type. P2 15 and 16 return the same Halo
        /// and Lalo values that ClerkSetting returns for 5 and 6.
        /// </summary>
        private static P2ContentType PluSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.PluNumber;
                case 2:
                    return P2ContentType.PluName;
                case 3:
                    return P2ContentType.DepartmentLink;
                case 4:
                    return P2ContentType.PluPositiveNegatgive;
                case 5:
                    return P2ContentType.PluOpenPreset;
                case 6:
                    return P2ContentType.PriceLevel1;
                case 7:
                    return P2ContentType.PriceLevel2;
                case 8:
                    return P2ContentType.PriceLevel3;
                case 9:
                    return P2ContentType.PluStandardTax;
                case 10:
                    return P2ContentType.PluAlternativeTax;
                case 11:
                    return P2ContentType.PluGroupLink;
                case 12:
                    return P2ContentType.OrderReceiptType;
                case 13:
                    return P2ContentType.TicketCount;
                case 14:
                    return P2ContentType.OutputPrinter;
                case 15:
                    return P2ContentType.Halo;
                case 16:
                    return P2ContentType.Lalo;
                case 17:
                    return P2ContentType.ScaleItem;
                case 18:
                    return P2ContentType.TareCompulsory;
                case 19:
                    return P2ContentType.TareTableNumber;
                case 20:
                    return P2ContentType.UnitWeight;
                case 21:
                    return P2ContentType.LinkPlu1;
                case 22:
                    return P2ContentType.LinkPlu2;
                case 23:
                    return P2ContentType.LinkPlu3;
                case 24:
                    return P2ContentType.TicketCount;
                case 25:
                    return P2ContentType.PluType;
                case 26:
                    return P2ContentType.PreparationPlu1;
                case 27:
                    return P2ContentType.PreparationPlu2;
                case 28:
                    return P2ContentType.CondimentGroup;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Programming dump (P1 0xB0): two P2 ranges, 0x50 to 0x52 and 0x81 to 0x83, map in
        /// parallel onto the same three dump types. For example, both 0x51 and 0x82 give
        /// PluSettingDump.
        /// </summary>
        private static P2ContentType ProgrammingDump (byte pP2)
        {
            switch (pP2)
            {
                case 0x50:
                    return P2ContentType.DepartmentProgrammingDump;
                case 0x51:
                    return P2ContentType.PluSettingDump;
                case 0x52:
                    return P2ContentType.MiscSystemSettingDump;
                case 0x81:
                    return P2ContentType.DepartmentProgrammingDump;
                case 0x82:
                    return P2ContentType.PluSettingDump;
                case 0x83:
                    return P2ContentType.MiscSystemSettingDump;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Store and advertising message settings (P1 0x97 and 0x98): P2 1 to 6 is the line number,
        /// giving Line1 to Line6.
        /// </summary>
        private static P2ContentType TextMessageSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.Line1;
                case 2:
                    return P2ContentType.Line2;
                case 3:
                    return P2ContentType.Line3;
                case 4:
                    return P2ContentType.Line4;
                case 5:
                    return P2ContentType.Line5;
                case 6:
                    return P2ContentType.Line6;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Charge/discount setting for P1 0x93 and 0x94: only P2 0x01 is recognised, as
        /// ChargeDiscountType.
        /// </summary>
        private static P2ContentType ChargeDisocunt (byte pP2)
        {
            if (0x01 == pP2)
            {
                return P2ContentType.ChargeDiscountType;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Clerk setting (P1 0x82): P2 1 to 18. The pairs 9/10 and 11/12 each collapse to one
        /// permission type, so the caller sees a single value for both members of a pair.
        /// </summary>
        private static P2ContentType ClerkSetting (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.ClerkNumber;
                case 2:
                    return P2ContentType.ClerkName;
                case 3:
                    return P2ContentType.ClerkType;
                case 4:
                    return P2ContentType.ClerkPasscode;
                case 5:
                    return P2ContentType.Halo;
                case 6:
                    return P2ContentType.Lalo;
                case 7:
                    return P2ContentType.CommisionRate;
                case 8:
                    return P2ContentType.ConditionClearPermission;
                case 9:
                    return P2ContentType.AbsoluteChargeDiscountPermission;
                case 10:
                    return P2ContentType.AbsoluteChargeDiscountPermission;
                case 11:
                    return P2ContentType.PercentualChargeDiscountPermission;
                case 12:
                    return P2ContentType.PercentualChargeDiscountPermission;           
                case 13:
                    return P2ContentType.ReturnPermission;
                case 14:
                    return P2ContentType.VoidPermission;
                case 15:
                    return P2ContentType.ReceiptCancelPermission;
                case 16:
                    return P2ContentType.NegativeEntryPermission;
                case 17:
                    return P2ContentType.NegativeTotalPermission;
                case 18:
                    return P2ContentType.PayOutPermission;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Clerk system setting (P1 0x81): P2 1 to 5, one setting each.
        /// </summary>
        private static P2ContentType ClerkSystemSetting (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.ClerkSystemActive;
                case 2:
                    return P2ContentType.ClerkEntryType;
                case 3:
                    return P2ContentType.ClerkChangeSetting;
                case 4:
                    return P2ContentType.SignInEachTransaction;
                case 5:
                    return P2ContentType.AutoSignOff;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Keyboard mapping (P1 201 and 204): P2 4 and 45 both give PluMappedToKeyboard, and 19
        /// gives UnknownKeyboardMapping. That value is distinct from the plain Unknown returned for
        /// every other P2.
        /// </summary>
        private static P2ContentType KeyboardMappingP2 (byte pP2)
        {
            switch (pP2)
            {
                case 4 :
                    return P2ContentType.PluMappedToKeyboard;
                case 45:
                    return P2ContentType.PluMappedToKeyboard;
                case 19:
                    return P2ContentType.UnknownKeyboardMapping;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Comport setting (P1 210): P2 1 to 4 select the port.
        /// </summary>
        private static P2ContentType ComportSettingP2 (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.ComportSettingPort1;
                case 2:
                    return P2ContentType.ComportSettingPort2;
                case 3:
                    return P2ContentType.ComportSettingPort3;
                case 4:
                    return P2ContentType.ComportSettingPort4;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Pay-in and payout (P1 0x0B, 0x0C): P2 1 is the text and 6 the payment element. That is
        /// the same PaymentElement that RegistrationReceiptP2 gives for P2 6. Other values,
        /// including 2 to 5, are Unknown.
        /// </summary>
        private static P2ContentType PayinPayoutP2 (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.PayinPayOutText;
                case 6:
                    return P2ContentType.PaymentElement;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Report P2 table shared by P1 0x1E and 0x42 to 0x76. 0x5C (92) is the report counter. 91,
        /// 44 to 47 and 125 to 127 all give GenericReportMeasure, so the content type does not
        /// distinguish among them.
        /// </summary>
        private static P2ContentType GetReportP2(byte pP2)
        {

            switch (pP2)
            {
                case 0x5c:
                    return P2ContentType.ReportCounter;
                // 91 is 0x5B, one below the 0x5C counter code, yet it is a measure, not a counter.
                case 91:
                {
                     return P2ContentType.GenericReportMeasure;
                }
                case 44:
                case 45:
                case 46:
                case 47:
                case 125:
                case 126:
                case 127:
                    return P2ContentType.GenericReportMeasure;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// SD maintenance codes shared by P1 194 and 240. 0x01 to 0x07 are loads and 0x08 to 0x0E
        /// are saves, in the same order of data kinds; for example, 0x03 ClerkDataLoad pairs with
        /// 0x0A ClerkDatasave, seven apart. 0x0F is format, and 0x10 to 0x15 are error conditions.
        /// </summary>
        private static P2ContentType SDMaintencanceP2 (byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ServiceDataLoad;
                case 0x02:
                    return P2ContentType.ProgramDataLoad;
                case 0x03:
                    return P2ContentType.ClerkDataLoad;
                case 0x04:
                    return P2ContentType.DepartmentDataLoad;
                case 0x05:
                    return P2ContentType.PluDataLoad;
                case 0x06:
                    return P2ContentType.GraphicalHeaderLoad;
                case 0x07:
                    return P2ContentType.GraphicalFooterLoad;
                case 0x08:
                    return P2ContentType.ServiceDataSave;
                case 0x09:
                    return P2ContentType.ProgramDataSave;
                case 0x0a:
                    return P2ContentType.ClerkDatasave;
                case 0x0b:
                    return P2ContentType.DepartmentDataSave;
                case 0x0c:
                    return P2ContentType.PluDataSave;
                case 0x0d:
                    return P2ContentType.GraphicalHeaderSave;
                case 0x0e:
                    return P2ContentType.GraphicalFooterSave;
                case 0x0f:
                    return P2ContentType.SDFormat;
                case 0x10:
                    return P2ContentType.SDCardNotFound;
                case 0x11:
                    return P2ContentType.SDCardFatalError;
                case 0x12:
                    return P2ContentType.SDCardWriteProtection;
                case 0x13:
                    return P2ContentType.SDCardFull;
                case 0x14:
                    return P2ContentType.SDCardFileNotFound;
                case 0x15:
                    return P2ContentType.IllegalData;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Department setting (P1 0x83 and 0x84): P2 1 to 9, one field each.
        /// </summary>
        private static P2ContentType DepartmentSettingP2 (byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.DepartmentID;
                case 2:
                    return P2ContentType.DepartmentName;
                case 3:
                    return P2ContentType.DepartmentPrice;
                case 4:
                    return P2ContentType.DepartmentNormalSingle;
                case 5:
                    return P2ContentType.DepartmentPositiveNegatgive;
                case 6:
                    return P2ContentType.DepartmentIsSalesNeutral;
                case 7:
                    return P2ContentType.DepartmentGroupLink;
                case 8:
                    return P2ContentType.DepartmentStandardTax;
                case 9:
                    return P2ContentType.DepartmentAlternativeTax;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Tax rate setting (P1 0x8D): P2 1 to 4 select Tax1Setting to Tax4Setting.
        /// </summary>
        private static P2ContentType TaxSettingP2(byte pP2) {
            if (0x01 == pP2)
            {
                return P2ContentType.Tax1Setting;
            } else if (0x02 == pP2)
            {
                return P2ContentType.Tax2Setting;
            } else if (0x03 == pP2)
            {
                return P2ContentType.Tax3Setting;
            } else if (0x04 == pP2)
            {
                return P2ContentType.Tax4Setting;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Clerk sign-in/out (P1 0x1F): only 0x80 (sign in) and 0x81 (sign out) are recognised.
        /// </summary>
        private static P2ContentType ClerkSignInOutP2(byte pP2)
        {
            if (0x80 == pP2)
            {
                return P2ContentType.ClerkSignIn;
            } else if (0x81 == pP2)
            {
                return P2ContentType.ClerkSignOut;
            }
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Registration P2 table, used for P1 0x01 to 0x08 and the training bytes routed above. The
        /// labels switch from decimal 1 to 19 to hex from 0x14 (20), so the codes run without a gap
        /// up to 0x23. Codes 0x24, 0x2B, 0x2D to 0x2F, 0x33, 0x35 and 0x36 are not listed and give
        /// Unknown. The pairs 8/9, 10/11, 12/13 and 14/15 each collapse to one charge/discount
        /// type.
        /// </summary>
        private static P2ContentType RegistrationReceiptP2(byte pP2)
        {
            switch (pP2)
            {
                case 1:
                    return P2ContentType.ReceiptText;
                case 2:
                    return P2ContentType.Plu;
                case 3:
                    return P2ContentType.NegativePlu;
                case 4:
                    return P2ContentType.Department;
                case 5:
                    return P2ContentType.NegativeDepartment;
                case 6:
                    return P2ContentType.PaymentElement;
                case 7:
                    return P2ContentType.TaxRate;
                case 8:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                case 9:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                case 10:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 11:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 12:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 13:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 14:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 15:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 16:
                    return P2ContentType.HalfPint;
                case 17:
                    return P2ContentType.PreparationPlu;
                case 18:
                    return P2ContentType.CondimentPlu;
                case 19:
                    return P2ContentType.LinkPlu;
                case 0x14:
                    return P2ContentType.InstantCancel;
                case 0x15:
                    return P2ContentType.LineCancel;
                case 0x16:
                    return P2ContentType.ReceiptCancel;
                case 0x17:
                    return P2ContentType.Return;
                case 0x18:
                    return P2ContentType.FreeNumber;
                case 0x19:
                    return P2ContentType.FreeText;
                case 0x1a:
                    return P2ContentType.PartialReceipt;
                case 0x1b:
                    return P2ContentType.Tip;
                case 0x1c:
                    return P2ContentType.Currency;
                case 0x1d:
                    return P2ContentType.CurrencyTotal;
                case 0x1e:
                    return P2ContentType.Drawback;
                case 0x1f:
                    return P2ContentType.PaymentTransfer;
                case 0x20:
                    return P2ContentType.TableNumber;
                case 0x21:
                    return P2ContentType.GuestNumber;
                case 0x22:
                    return P2ContentType.SecondTableNumber;
                case 0x23:
                    return P2ContentType.InvoiceNumber;
                case 0x25:
                    return P2ContentType.OldBalance;
                case 0x26:
                    return P2ContentType.NewBalance;
                case 0x27:
                    return P2ContentType.VoidAfterBalance;
                case 0x28:
                    return P2ContentType.PaymentChange;
                case 0x29:
                    return P2ContentType.FromTableToTable;
                case 0x2a:
                    return P2ContentType.ClerkChange;
                case 0x2c:
                    return P2ContentType.TakeOutPluNegative;
                case 0x30:
                    return P2ContentType.TakeOut;
                case 0x31:
                    return P2ContentType.ItemCount;
                case 0x32:
                    return P2ContentType.ExtendedInvoice;
                case 0x34:
                    return P2ContentType.PluOffert;
                case 0x37:
                    return P2ContentType.CancelReference;
                // 0x90 is the only code far above the rest. P2 0x99 never reaches this method,
                // because ResolveP2 turns it into Header first.
                case 0x90:
                    return P2ContentType.SubSum;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Fills in both classifications on the given object and returns that same instance, so the
        /// caller's object is changed in place. A null argument returns null without throwing.
        /// </summary>
        public override RecordClassification Resolve(RecordClassification pCode)
        {
            if (null == pCode)
            {
                return null;
            }
            // The order of these two assignments does not matter, because ResolveP2 reads the raw
            // P1 byte, not RecordType.
            pCode.RecordType = ResolveP1(pCode.P1);
            pCode.ContentType = ResolveP2(pCode.P1, pCode.P2);
            return pCode;
        }

        /// <summary>
        /// Wraps the two bytes in a new RecordClassification and classifies it through the other
        /// overload. A new instance is never null, so the null branch there is not taken.
        /// </summary>
        public override RecordClassification Resolve(byte pP1, byte pP2)
        {
            RecordClassification rClass = new RecordClassification (pP1, pP2);
            rClass = Resolve(rClass);
            return rClass;
        }
    }
}
