/*
 * Turns a journal record's P1 and P2 code bytes into a record type and a content type. The two
 * instance Resolve overloads are the entry points. They fill a RecordClassification from
 * ResolveP1, a single dictionary lookup, and from ResolveP2, which walks an ordered chain of byte
 * tests and then hands P2 to a helper table chosen by P1, or by P1 and the ECR model. The only
 * shared state is the P1 dictionary, filled once when the type initialises and only read
 * afterwards. ResolveP2 returns on its first match, so the order of its tests decides which helper
 * wins where P1 ranges overlap.
 */
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2Resolver;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Classification
{
    /// <summary>
    /// Classifies IXNOVIK journal records from their two code bytes. P1 picks the kind of receipt,
    /// report or setting, and P2 picks the kind of line inside it. Every lookup is static and
    /// stateless. Any code pair not listed resolves to an Unknown value rather than throwing.
    /// </summary>
    public class EXREDP1P2Resolver : AP1P2Resolver
    {
        #region Static members
        /// <summary>
        /// Maps each known P1 byte to its record type; the trailing comment on each entry is the
        /// key in decimal. Entry order does not matter for lookups. The collection initializer adds
        /// keys one at a time, so a repeated key would throw while the type initialises and make
        /// every member of the class unusable. Several keys share one value: 0x06 and 0x09 both
        /// give TableChangeReceipt, 0x14 and 0x4E both give LatestEJREport, and 0x91 to 0x94 all
        /// give ChargeDiscountSetting. Bytes with no entry, such as 0x10, 0x20, 0x5A, 0x6F, 0x88 or
        /// 0xA1, fall through to Unknown in ResolveP1.
        /// </summary>
        private static readonly Dictionary<byte, P1ContentType> EXREDP1Mapping = new Dictionary<byte, P1ContentType>()
        {
          {0x01, P1ContentType.RegistrationReceipt },                     //1
          {0x02, P1ContentType.CancelReceipt },                           //2
          {0x03, P1ContentType.TableBalanceChangedReceipt },              //3
          {0x04, P1ContentType.ProformaInvoice },                         //4
          {0x05, P1ContentType.TableInvoice },                            //5
          {0x06, P1ContentType.TableChangeReceipt },                      //6
          {0x07, P1ContentType.TableSplitReceipt },                       //7
          {0x08, P1ContentType.TableMergeReceipt },                       //8
          {0x09, P1ContentType.TableChangeReceipt },                      //9
          {0x0A, P1ContentType.TableBalanceReceipt },                     //10
          {0x11, P1ContentType.ReceiptCopy },                             //17
          {0x12, P1ContentType.EqualPayment },                            //18
          {0x13, P1ContentType.CookingMessage },                          //19
          {0x14, P1ContentType.LatestEJREport },                          //20
          {0x0B, P1ContentType.PayinPayoutReceipt },                      //11
          {0x0C, P1ContentType.PayoutReceipt },                           //12
          {0x0D, P1ContentType.LoanReceipt },                             //13
          {0x0E, P1ContentType.PickupReceipt },                           //14
          {0x0F, P1ContentType.NoSaleReceipt },                           //15
          {0x1E, P1ContentType.ClerkReportX1 },                           //30
          {0x1F, P1ContentType.ClerkSignInSignOut },                      //31
          {0x21, P1ContentType.TrainingReceipt },                         //33
          {0x22, P1ContentType.TrainingCancelReceipt },                   //34
          {0x23, P1ContentType.NewTableBalanceTraining },                 //35
          {0x24, P1ContentType.TrainingProforma },                        //36
          {0x25, P1ContentType.TrainingTableInvoice },                    //37
          {0x26, P1ContentType.TrainingTableChange },                     //38
          {0x27, P1ContentType.TrainingTableSplit },                      //39
          {0x28, P1ContentType.TrainingTableMerge },                      //40
          {0x29, P1ContentType.TrainingTableChange },                     //41
          {0x2A, P1ContentType.TrainingTableBlalance },                   //42
          {0x2B, P1ContentType.TrainingPayin },                           //43
          {0x2C, P1ContentType.TrainingPayout },                          //44
          {0x2D, P1ContentType.TrainingLoan },                            //45
          {0x2E, P1ContentType.TrainingPickup },                          //46
          {0x2F, P1ContentType.TrainingNoSale },                          //47
          {0x30, P1ContentType.TrainingBottleReturn },                    //48
          {0x31, P1ContentType.TrainingReceiptCopy },                     //49
          {0x32, P1ContentType.TrainingEqualPayment },                    //50
          {0x33, P1ContentType.TrainingCookingMessage },                  //51
          {0x42, P1ContentType.FinancialX1Report },                       //66
          {0x43, P1ContentType.AllClerkX1Report },                        //67
          {0x44, P1ContentType.SingleClerkReport },                       //68
          {0x45, P1ContentType.ClerkPluReport },                          //69
          {0x46, P1ContentType.AllDepartmentX1 },                         //70
          {0x47, P1ContentType.AllPluReportX1 },                          //71
          {0x48, P1ContentType.UrgentPluReport },                         //72
          {0x49, P1ContentType.PluMaintenance },                          //73
          {0x4A, P1ContentType.HourlyReportX1 },                          //74
          {0x4B, P1ContentType.OpenTableReportX1 },                       //75
          {0x4C, P1ContentType.OpenTableOneClerkReport },                 //76
          {0x4D, P1ContentType.FullEJReportX1 },                          //77
          {0x4E, P1ContentType.LatestEJREport },                          //78
          {0x4F, P1ContentType.OldestEJReport },                          //79
          {0x50, P1ContentType.DailyEJReport },                           //80
          {0x51, P1ContentType.FinancialX2Report },                       //81
          {0x52, P1ContentType.AllClerkX2Report },                        //82
          {0x53, P1ContentType.AllDepartmentX2 },                         //83
          {0x54, P1ContentType.AllPluReportX2 },                          //84
          {0x55, P1ContentType.AllTrainingClerkReportX1 },                //85
          {0x56, P1ContentType.AllTrainingClerkGTReport },                //86
          {0x57, P1ContentType.ZoneClerkReport },                         //87
          {0x58, P1ContentType.ZoneDepartmentReport },                    //88
          {0x59, P1ContentType.ZonePluReport },                           //89
          {0x5B, P1ContentType.ZoneClerkReport },                         //91
          {0x5C, P1ContentType.ZoneDepartmentReport },                    //92
          {0x5D, P1ContentType.ZonePluReport },                           //93
          {0x5E, P1ContentType.PluGroupGTReport },                        //94
          {0x5F, P1ContentType.MoneyDeclarationReportX1 },                //95
          {0x60, P1ContentType.MoneyDeclarationReport },                  //96
          {0x61, P1ContentType.CombinationReport },                       //97
          {0x62, P1ContentType.FinancialZ1Report },                       //98
          {0x63, P1ContentType.AllClerkZ1Report },                        //99
          {0x64, P1ContentType.SingleClerkReportZ1 },                     //100
          {0x65, P1ContentType.ClerkPluReportZ1 },                        //101
          {0x66, P1ContentType.AllDepartmentReportZ1 },                   //102
          {0x67, P1ContentType.AllPluReportZ1 },                          //103
          {0x68, P1ContentType.UrgentPluZ1Report },                       //104
          {0x69, P1ContentType.PluMaintenanceZ1 },                        //105
          {0x6A, P1ContentType.HourlyReportZ1 },                          //106
          {0x6B, P1ContentType.OpenTableReportAllClerksZ1 },              //107
          {0x6C, P1ContentType.OpenTableReportX1 },                       //108
          {0x6D, P1ContentType.FullEJReportZ1 },                          //109
          {0x6E, P1ContentType.LatestEJReportZ1 },                        //110
          {0x70, P1ContentType.DailyEJReportZ1 },                         //112
          {0x71, P1ContentType.FinancialZ2Report },                       //113
          {0x72, P1ContentType.AllClerkZ2Report },                        //114
          {0x73, P1ContentType.AllDepartmentReportZ2 },                   //115
          {0x74, P1ContentType.AllPluReportZ2 },                          //116
          {0x75, P1ContentType.AllTrainingClerkReportZ1 },                //117
          {0x76, P1ContentType.AllTrainingClerkReportZ2 },                //118
          {0x81, P1ContentType.ClerkSystemSetting },                      //129
          {0x82, P1ContentType.ClerkSetting },                            //130
          {0x83, P1ContentType.DepartmentGroupSetting },                  //131
          {0x84, P1ContentType.DepartmentSetting },                       //132
          {0x85, P1ContentType.PluGroupSetting },                         //133
          {0x86, P1ContentType.PluSetting },                              //134
          {0x87, P1ContentType.HalfPintSetting },                         //135
          {0x89, P1ContentType.LinkPluSetting },                          //137
          {0x8A, P1ContentType.PluClerkReportSetting },                   //138
          {0x8B, P1ContentType.InStoreMarketingSetting },                 //139
          {0x8C, P1ContentType.GeneralUnitWeightSetting },                //140
          {0x8D, P1ContentType.TaxrateSetting },                          //141
          {0x8E, P1ContentType.TaxSystemSetting },                        //142
          {0x8F, P1ContentType.PaymentFunctionSetting },                  //143
          {0x90, P1ContentType.ForeignCurrencySetting },                  //144
          {0x91, P1ContentType.ChargeDiscountSetting },                   //145
          {0x92, P1ContentType.ChargeDiscountSetting },                   //146
          {0x93, P1ContentType.ChargeDiscountSetting },                   //147
          {0x94, P1ContentType.ChargeDiscountSetting },                   //148
          {0x95, P1ContentType.NoSaleKeySetting },                        //149
          {0x96, P1ContentType.TareKeySetting },                          //150
          {0x97, P1ContentType.StoreMessageSetting },                     //151
          {0x98, P1ContentType.AdvertisingMessageSetting },               //152
          {0xA0, P1ContentType.ReportSetting },                           //160
          {0xA2, P1ContentType.EqualPaymentMessageSetting },              //162
          {0xA3, P1ContentType.CookingMessageSetting },                   //163
          {0xA4, P1ContentType.RegisterNumberSetting },                   //164
          {0xA5, P1ContentType.DateTimeFormatSetting },                   //165
          {0xA6, P1ContentType.DateSetting },                             //166
          {0xA7, P1ContentType.TimeSetting},                              //167
          {0xA8, P1ContentType.BottleReturnSetting },                     //168
          {0xA9, P1ContentType.CombinationReportSetting },                //169
          {0xAA, P1ContentType.DrawerSetting },                           //170
          {0xAB, P1ContentType.KitchenPrinterSetting },                   //171
          {0xAC, P1ContentType.InvoiceNumberSetting },                    //172
          {0xAF, P1ContentType.Programm2IXNOVIK },                          //175
          {0xB0, P1ContentType.ProgrammingDump },                         //176
          {0xBF, P1ContentType.SystemSetting },                           //191
          { 0x99, P1ContentType.ReceiptPrintSetting }, //153
          { 0x9A, P1ContentType.InvoicePrintSetting }, //154
          { 0x9B, P1ContentType.OrderReceiptPrintSetting }, //155
          { 0x9C, P1ContentType.FinancialReportPrintSetting }, //156
          { 0x9D, P1ContentType.ReceiptStyleSetting }, //157
          { 0x9E, P1ContentType.GeneralSystemSetting }, //158
          { 0x9F, P1ContentType.TrackingSetting }, //159
          { 0xC0, P1ContentType.PopUpMapping }, //192
          { 0xC1, P1ContentType.RAMAllocation}, //193
          { 0xC2, P1ContentType.SDMaintenance }, //194
          { 0xC3, P1ContentType.SecurityPasscodePRGModeSetting }, //195
          { 0xC4, P1ContentType.SecurityPasscodeZModeSetting }, //196
          { 0xC5, P1ContentType.NumberhandlingSetting }, //197
          { 0xC6, P1ContentType.ConditionClear }, //198
          { 0xC7, P1ContentType.SalesClear }, //199
          { 0xC8, P1ContentType.MemoryInitialize }, //200
          { 0xC9, P1ContentType.KeyboardMapping }, //201
          { 0xCA, P1ContentType.DepartmentKeyMapping }, //202
          { 0xCB, P1ContentType.PopUpPluKeyMapping }, //203
          { 0xCC, P1ContentType.KeyboardMapping }, //204
          { 0xCD, P1ContentType.PluKeyMappingLevel2 }, //205
          { 0xCE, P1ContentType.PluKeyMappingLevel3 }, //206
          { 0xCF, P1ContentType.FunctionKeyMapping }, //207
          { 0xD2, P1ContentType.ComportSetting }, //210
          { 0xD5, P1ContentType.ShortCaptionSetting }, //213
          { 0xD6, P1ContentType.LongCaptionSetting }, //214
          { 0xDC, P1ContentType.CalculationModePassCodeSetting }, //220
          { 0xDD, P1ContentType.TrainingModePassCodeSetting }, //221
          { 0xDE, P1ContentType.LanguageSelection }, //222
          { 0xDF, P1ContentType.MemoryInitializeWithoutLanguage}, //223
          { 0xF0, P1ContentType.ComportCommunication }, //240
          { 0xF1, P1ContentType.TSEInfo }, //241
          { 0xF2, P1ContentType.CashregisterInfo }, //242
          { 0xFF, P1ContentType.CheckSum }, //255
          { 0xE0, P1ContentType.Initialization }, //224
        };

        /// <summary>
        /// Declared with new, so it hides the base class's ResolveP1 rather than overriding it. A
        /// call written against AP1P2Resolver binds to the base version, and only calls made
        /// through this class, or from inside it such as Resolve below, use this table. Worked
        /// example: 0x62 returns FinancialZ1Report, while 0x10 has no entry and returns Unknown.
        /// The record type depends on P1 alone and is found independently of the P2 result.
        /// </summary>
        public static new P1ContentType ResolveP1(byte pP1)
        {
            // ContainsKey runs before the indexer so a missing key never raises
            // KeyNotFoundException; such bytes reach the Unknown return below instead.
            if (EXREDP1Mapping != null
              && EXREDP1Mapping.ContainsKey(pP1))
            {
                return EXREDP1Mapping[pP1];
            }

            // Unknown is the one fallback for any P1 outside the table, so callers test for this
            // value instead of catching an exception.
            return P1ContentType.Unknown;
        }

        /// <summary>
        /// Chooses the content type from both bytes; pModel is read only for the financial and
        /// clerk report codes. Tests run top to bottom and the first match returns, so earlier
        /// rules override later ones. The P2-only checks for 0x99 and 0xFF beat every P1 rule, and
        /// the specific report codes must stay above the broad 0x42 to 0x76 range or the generic
        /// report table would take them. This method does not consult the P1 dictionary, so a P1
        /// with an Unknown record type, such as 0x5A, can still get a report content type here.
        /// </summary>
        public static P2ContentType ResolveP2(byte pP1, byte pP2, ECRModel pModel)
        {
            // Only P1 0x14 with P2 0x01 is special-cased. P1 0x14 matches none of the later ranges
            // or switch cases, so any other P2 under it ends as Unknown, apart from 0x99 and 0xFF,
            // which the next two checks catch.
            if (pP1 == 0x14 && pP2 == 0x01)
            {
                return P2ContentType.ReportText;
            }

            // P2 0x99 marks a header under every P1, ahead of any per-P1 table. For example, P1
            // 0x86 with P2 0x99 gives Header, not a PLU setting field.
            if (pP2 == 0x99)
            {
                return P2ContentType.Header;
            }

            // The same rule applies to P2 0xFF, checked before any P1 dispatch, so no helper
            // further down ever receives 0x99 or 0xFF. For example, P1 0xB0 with P2 0xFF gives
            // Checksum rather than a dump type.
            if (pP2 == 0xFF)
            {
                return P2ContentType.Checksum;
            }

            // Receipt-like P1 codes share the registration line table: 0x01 to 0x08, the training
            // receipt and cancel codes 0x21 and 0x22, and 0x2B, 0x2C and 0x2F. Other receipt codes
            // from the P1 dictionary are not in this set and have no switch case below, so they
            // resolve to Unknown for every P2 except 0x99 and 0xFF. Examples are 0x09, 0x0A and
            // 0x23 to 0x2A.
            if ((pP1 >= 0x01 && pP1 <= 0x08) || pP1 == 0x21 || pP1 == 0x22 || pP1 == 0x2F || pP1 == 0x2B || pP1 == 0x2C)
            {
                return RegistrationReceiptP2(pP2);
            }

            // These four programming codes give GenericProgramming for every P2 that reaches this
            // point, without looking at P2 any further.
            if ((pP1 == 0xA0 || pP1 == 0x99 || pP1 == 0x9D || pP1 == 0x9E))
            {
                return P2ContentType.GenericProgramming;
            }

            // P1 0x60 lies inside the 0x42 to 0x76 report range tested further down, so this test
            // has to stay above it. Placed after it, a P2 0x66 line would come out as
            // GenericReportMeasure instead of GenericMoneyDeclarationMeassure, and a P2 0x5C line
            // as ReportCounter instead of Unknown.
            if (pP1 == 0x60)
            {
                return MoneyDeclarationP2(pP2);
            }

            // Department report codes also sit in the 0x42 to 0x76 range. They reach
            // GetDepartmentReportP2 only because this test comes first. That helper adds
            // DepartmentTotalMeasure for P2 0x02 and otherwise falls back to the generic report
            // table.
            if (pP1 == 0x66 || pP1 == 0x46 || pP1 == 0x53 || pP1 == 0x73)
            {
                return GetDepartmentReportP2(pP2);
            }

            // PLU report codes 0x47 and 0x74 use GetPluReportP2, which accepts P2 0x64 as a
            // measure and then falls back to the generic table. The other PLU report code, 0x54,
            // is routed separately below to PluReportP2, which has no fallback. The same P2 can
            // therefore classify differently across these codes.
            if (pP1 == 0x47 || pP1 == 0x74)
            {
                return GetPluReportP2(pP2);
            }

            // The hourly report 0x4A recognises only P2 0x64 and 0x5B. Unlike the generic range it
            // does not accept 0x5C as a report counter, so P1 0x4A with P2 0x5C gives Unknown.
            if (pP1 == 0x4A)
            {
                return GetHourlyReportP2(pP2);
            }

            // Financial X and Z report codes. Their P2 numbering depends on the model, so pModel
            // picks one of two tables. Any model other than ECR220 uses the default
            // GetFinancialReportP2 table.
            if (pP1 == 0x62 || pP1 == 0x42 || pP1 == 0x71 || pP1 == 0x51)
            {
                // In the ECR220 numbering the tax block starts one byte later. Worked example: P2
                // 0x05 gives NetAmountMesaureTax1 here but GrossMeasureTax1 from the default
                // table. P2 0x03 is Unknown here but TaxAmountMeasureTax1 there.
                if (pModel == ECRModel.ECR220)
                {
                    return GetFinancialReportP2_ECR220(pP2);
                }
                return GetFinancialReportP2(pP2);
            }

            // All-clerk X and Z report codes. Only ECR220 gets the detailed clerk table. For every
            // other model, the line below classes each P2 that reaches it as GenericReportMeasure,
            // including 0x5B and 0x5C, which other report codes treat as text and counter.
            if (pP1 == 0x43 || pP1 == 0x63 || pP1 == 0x52 || pP1 == 0x72)
            {
                if (pModel == ECRModel.ECR220)
                {
                    return GetClerkReportP2(pP2);
                }
                // No P2 test happens on this path, so any byte except 0x99 and 0xFF, even one no
                // table assigns, produces GenericReportMeasure rather than Unknown.
                return P2ContentType.GenericReportMeasure;
            }

            // 0x54 also lies in the generic range. Keeping this test above that check sends it to
            // PluReportP2, where P2 0x65 is the measure and every byte other than 0x65 and 0x5B,
            // including 0x5C, gives Unknown.
            if (pP1 == 0x54)
            {
                return PluReportP2(pP2);
            }

            // Catch-all for report codes not taken above, plus the clerk X1 report 0x1E. The range
            // also covers bytes with no P1 dictionary entry, such as 0x5A or 0x6F, so those still
            // receive report content types.
            if ((pP1 >= 0x42 && pP1 <= 0x76) || pP1 == 0x1E || pP1 == 0x53)
            {
                return GetGenericReportP2(pP2);
            }

            // TSE info records (0xF1) and register info records (0xF2) each have a small table of
            // their own. Both bytes sit outside every earlier range, so their position in the
            // chain does not change their result.
            if (pP1 == 0xF1)
            {
                return GetTSEInfoP2(pP2);
            }

            if (pP1 == 0xF2)
            {
                return ECRInfoP2(pP2);
            }

            // The remaining P1 codes are matched exactly. Several cases return a fixed content
            // type without reading P2: 0x11, 0x0F, 0xA6, 0xA7, 0xC6, 0xC8 and 0xDF. Some pairs
            // share a helper because their lines use the same layout. Any P1 not listed here or
            // above, including mapped codes such as 0x0D, 0x0E or 0x85, ends in the default
            // Unknown.
            switch (pP1)
            {
                // A receipt copy is classed as CopyText whatever its P2, apart from the header and
                // checksum bytes caught earlier.
                case 0x11:
                    return P2ContentType.CopyText;

                // 0x0B and 0x0C share one P2 table, so their lines classify identically: 0x01 is
                // text, 0x06 a payment element, 0xA1 a log link and 0xA2 verification text.
                case 0x0B:
                    return PayinPayoutP2(pP2);

                case 0x0C:
                    return PayinPayoutP2(pP2);

                // Clerk system settings (0x81) and single clerk settings (0x82) use different
                // field tables even though both number their fields from P2 0x01.
                case 0x81:
                    return ClerkSystemSetting(pP2);

                case 0x82:
                    return ClerkSetting(pP2);

                // 0x83 and 0x84 share the department field table, so a P2 0x02 line gives
                // DepartmentName under either code.
                case 0x83:
                    return DepartmentSettingP2(pP2);

                case 0x84:
                    return DepartmentSettingP2(pP2);

                case 0x86:
                    return PluSettingP2(pP2);

                // Half pint settings: P2 0x01 to 0x04 all give HalfPintSettingDetail.
                case 0x87:
                    return HalfPintSettingP2(pP2);

                // Tax rate settings (0x8D) and the tax system setting (0x8E) use separate tables.
                // The first maps P2 0x01 to 0x04 to one setting per rate; the second knows only P2
                // 0x01.
                case 0x8D:
                    return TaxSettingP2(pP2);

                case 0x8E:
                    return TaxSystemSetting(pP2);

                // Time setting records take a fixed type for every P2, like the date setting case
                // 0xA6 further down.
                case 0xA7:
                    return P2ContentType.TimeSetting;

                // Programming dumps decode P2 in two parallel groups, 0x50 to 0x52 and 0x81 to
                // 0x83, each naming the same three dump kinds.
                case 0xB0:
                    return ProgrammingDump(pP2);

                // Clerk sign-in and sign-out records use P2 0x80 and 0x81 rather than small field
                // numbers; any other P2 gives Unknown.
                case 0x1F:
                    return ClerkSignInOutP2(pP2);

                // Kitchen printer settings type only P2 0x01.
                case 0xAB:
                    return KitchPrinterSettingP2(pP2);

                // SystemOptionP2 ignores its argument, so system setting records (0xBF) never
                // resolve to Unknown here.
                case 0xBF:
                    return SystemOptionP2(pP2);

                // 0xC2 and 0xF0 share the SD maintenance table, so the same P2 byte names the same
                // load, save or card event under both codes.
                case 0xC2:
                    return SDMaintencanceP2(pP2);

                // 0xC9 and 0xCC share the keyboard mapping table. Its default is
                // UnknownKeyboardMapping rather than Unknown, so these records never come back as
                // plain Unknown.
                case 0xC9:
                    return KeyboardMappingP2(pP2);

                case 0xCC:
                    return KeyboardMappingP2(pP2);

                // Serial port settings: P2 0x01 to 0x04 select the port.
                case 0xD2:
                    return ComportSettingP2(pP2);

                // Inline rule with no helper: P2 0x01 gives Password and any other P2 gives
                // Unknown. The other passcode setting codes in the P1 dictionary (0xC3, 0xC4 and
                // 0xDC) have no case in this switch, so they give Unknown for every P2 except 0x99
                // and 0xFF.
                case 0xDD:
                    {
                        if (pP2 == 0x01)
                        {
                            return P2ContentType.Password;
                        }

                        return P2ContentType.Unknown;
                    }

                case 0xF0:
                    return SDMaintencanceP2(pP2);

                // Payment function programming: P2 0x01 is the payment type id and 0x02 its name;
                // nothing else is typed.
                case 0x8F:
                    return PaymentFunctionProgrammingP2(pP2);

                // Foreign currency settings: P2 0x01 to 0x04 all give ForeignCurrencyProgramming,
                // so the result does not tell the four lines apart.
                case 0x90:
                    return ForeignCurrencyP2(pP2);

                // 0x91 and 0x92 decode P2 0x01 as ChargeDiscountSign, while 0x93 and 0x94 below
                // decode the same byte as ChargeDiscountType. P2 0x02 and 0x03 mean preset rate
                // and limit in both tables.
                case 0x91:
                    return PercentualChargeDiscountProgramming(pP2);

                case 0x92:
                    return PercentualChargeDiscountProgramming(pP2);

                case 0x93:
                    return ChargeDisocunt(pP2);

                case 0x94:
                    return ChargeDisocunt(pP2);

                case 0x97:
                    return TextMessageSettingP2(pP2);

                case 0x98:
                    return TextMessageSettingP2(pP2);

                // Invoice print settings: P2 0x01 to 0x14 each select one print option. The
                // neighbouring print setting codes 0x9B and 0x9C have no case here and give
                // Unknown.
                case 0x9A:
                    return InvoicePrintSettingP2(pP2);

                case 0x9E:
                    return GeneralSystemSettingP2(pP2);

                // Sales clear records: P2 0xA1 is a log link and any other P2 is SalesClearText,
                // so this code never yields Unknown.
                case 0xC7:
                    return SalesClearP2(pP2);

                // No sale records give NoSaleText for every P2 that reaches the switch.
                case 0x0F:
                    return P2ContentType.NoSaleText;

                // Memory initialise without language (0xDF), condition clear (0xC6) and memory
                // initialise (0xC8) all give InitText without reading P2.
                case 0xDF:
                    return P2ContentType.InitText;

                // RAM allocation: P2 0x02 to 0x07 name one memory area each; 0x01 and higher bytes
                // give Unknown.
                case 0xC1:
                    return ReturnRamAllocationP2(pP2);

                case 0xC6:
                    return P2ContentType.InitText;

                case 0xC8:
                    return P2ContentType.InitText;

                // Date setting records take a fixed type, matching the time setting case above.
                case 0xA6:
                    return P2ContentType.DateSetting;

                // Initialization records: only P2 0x9A gives InitFileContent.
                case 0xE0:
                    return InitFileCreatedP2(pP2);

                // Reached by any P1 with no rule above, whether or not the P1 dictionary knows it.
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Serves only P1 0x54. It recognises P2 0x65 as a measure and 0x5B as report text and
        /// nothing else. Unlike GetPluReportP2 it has no generic fallback, so 0x5C or 0x66 give
        /// Unknown here, even though both are typed in GetGenericReportP2.
        /// </summary>
        private static P2ContentType PluReportP2(byte pP2)
        {
            if (pP2 == 0x65)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x5B)
            {
                return P2ContentType.ReportText;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Serves the hourly report 0x4A. P2 0x64 is the measure line and 0x5B the text line; every
        /// other byte gives Unknown.
        /// </summary>
        private static P2ContentType GetHourlyReportP2(byte pP2)
        {
            if (pP2 == 0x64)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x5B)
            {
                return P2ContentType.ReportText;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Serves P1 0x47 and 0x74. It adds P2 0x64 on top of the generic table and then defers to
        /// it. Worked example: 0x64 gives GenericReportMeasure here, 0x5C falls through to
        /// GetGenericReportP2 and gives ReportCounter, and 0x01 ends as Unknown there.
        /// </summary>
        private static P2ContentType GetPluReportP2(byte pP2)
        {
            if (pP2 == 0x64)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x5B)
            {
                return P2ContentType.ReportText;
            }

            // The fallback keeps counter and generic measure lines typed for these reports: 0x5C,
            // 0x2C to 0x2F, 0x66, 0x67 and 0x7D to 0x7F.
            return GetGenericReportP2(pP2);
        }

        /// <summary>
        /// Money declaration report 0x60. P2 0x66 gets its own measure type,
        /// GenericMoneyDeclarationMeassure, rather than the GenericReportMeasure the generic table
        /// would give, and 0x5B is text.
        /// </summary>
        private static P2ContentType MoneyDeclarationP2(byte pP2)
        {
            if (pP2 == 0x66)
            {
                return P2ContentType.GenericMoneyDeclarationMeassure;
            }

            if (pP2 == 0x5B)
            {
                return P2ContentType.ReportText;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Clerk report table, reached only for ECR220. Tax lines come in blocks of three per rate,
        /// in the order tax, net, gross. Rate n has its tax line at 0x04 + 3(n-1), with net one
        /// byte above and gross two above. For rate 3 that is 0x0A, 0x0B and 0x0C, with the totals
        /// at 0x10 to 0x12. There is no case for 0x5C, so a report counter line gives Unknown here.
        /// </summary>
        private static P2ContentType GetClerkReportP2(byte pP2)
        {
            switch (pP2)
            {
                // The cases are not in numeric order. A switch matches exact values, so the order
                // of the cases has no effect on the result.
                case 0x06:
                    return P2ContentType.GrossMeasureTax1;
                case 0x09:
                    return P2ContentType.GrossMeasureTax2;
                case 0x0C:
                    return P2ContentType.GrossMeasureTax3;
                case 0x0F:
                    return P2ContentType.GrossMeasureTax4;
                case 0x12:
                    return P2ContentType.TotalGrossMeasure;
                case 0x04:
                    return P2ContentType.TaxAmountMeasureTax1;
                case 0x07:
                    return P2ContentType.TaxAmountMeasureTax2;
                case 0x0A:
                    return P2ContentType.TaxAmountMeasureTax3;
                case 0x0D:
                    return P2ContentType.TaxAmountMeasureTax4;
                case 0x10:
                    return P2ContentType.TotalTaxAmount;
                case 0x05:
                    return P2ContentType.NetAmountMesaureTax1;
                case 0x08:
                    return P2ContentType.NetAmountMesaureTax2;
                case 0x0B:
                    return P2ContentType.NetAmountMesaureTax3;
                case 0x0E:
                    return P2ContentType.NetAmountMesaureTax4;
                case 0x11:
                    return P2ContentType.TotalNetAmountMeasure;
                case 0x13:
                    return P2ContentType.TaxFreeMeasure;
                // Charge and discount lines run from 0x19 to 0x20, alternating item and sum.
                // Absolute on item is 0x19 and 0x1B, absolute on sum 0x1A and 0x1C, percentage on
                // item 0x1D and 0x1F, and percentage on sum 0x1E and 0x20.
                case 0x1A:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 0x1C:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 0x1E:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 0x20:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 0x14:
                    return P2ContentType.OpenTableMeasure;
                case 0x15:
                    return P2ContentType.NegativeTurnoverMeasure;
                case 0x16:
                    return P2ContentType.GenericReportMeasure;
                case 0x17:
                    return P2ContentType.GenericReportMeasure;
                case 0x18:
                    return P2ContentType.GenericReportMeasure;
                case 0x19:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 0x1B:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 0x1D:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                case 0x1F:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                // The three codes 0x22 to 0x24 all collapse to RowCancelMeasure, whereas the
                // ECR220 financial table splits them into instant, row and receipt cancel.
                case 0x22:
                    return P2ContentType.RowCancelMeasure;
                case 0x23:
                    return P2ContentType.RowCancelMeasure;
                case 0x24:
                    return P2ContentType.RowCancelMeasure;
                case 0x21:
                    return P2ContentType.ReturnAmountMeasure;
                case 0x32:
                    return P2ContentType.NoSalesMeasure;
                case 0x30:
                    return P2ContentType.PayInMeasure;
                case 0x31:
                    return P2ContentType.PayoutMeasure;
                case 0x33:
                    return P2ContentType.LoanMeasure;
                case 0x34:
                    return P2ContentType.PickUpMeasure;
                case 0x35:
                    return P2ContentType.TipMeasure;
                case 0x25:
                    return P2ContentType.RoundingDifferenceMeasure;
                case 0x26:
                    return P2ContentType.CashSalesMeasure;
                case 0x27:
                    return P2ContentType.ChecksPaidMeasure;
                case 0x28:
                    return P2ContentType.CardSalesMeasure;
                case 0x29:
                    return P2ContentType.CouponSalesMeasure;
                // The five codes 0x2A to 0x2E all map to CreditSalesMeasure, and the in-drawer
                // codes 0x3A to 0x3E to CreditInDrawerMeasure, so these lines lose their
                // individual numbers in the result.
                case 0x2A:
                    return P2ContentType.CreditSalesMeasure;
                case 0x2B:
                    return P2ContentType.CreditSalesMeasure;
                case 0x2C:
                    return P2ContentType.CreditSalesMeasure;
                case 0x2D:
                    return P2ContentType.CreditSalesMeasure;
                case 0x2E:
                    return P2ContentType.CreditSalesMeasure;
                case 0x2F:
                    return P2ContentType.TotalTurnoverMeasure;
                case 0x36:
                    return P2ContentType.CashInDrawerMeasure;
                case 0x37:
                    return P2ContentType.CheckInDrawerMeasure;
                case 0x38:
                    return P2ContentType.CardInDrawerMeasure;
                case 0x39:
                    return P2ContentType.CouponInDrawerMeasure;
                case 0x3A:
                    return P2ContentType.CreditInDrawerMeasure;
                case 0x3B:
                    return P2ContentType.CreditInDrawerMeasure;
                case 0x3C:
                    return P2ContentType.CreditInDrawerMeasure;
                case 0x3D:
                    return P2ContentType.CreditInDrawerMeasure;
                case 0x3E:
                    return P2ContentType.CreditInDrawerMeasure;
                case 0x3F:
                    return P2ContentType.ForeignCurrencyInDrawerMeasure;
                case 0x40:
                    return P2ContentType.ForeignCurrencyInDrawerMeasure;
                case 0x41:
                    return P2ContentType.ForeignCurrencyInDrawerMeasure;
                case 0x42:
                    return P2ContentType.ForeignCurrencyInDrawerMeasure;
                case 0x43:
                    return P2ContentType.GuestMeasure;
                case 0x44:
                    return P2ContentType.DeleteCountMeasure;
                case 0x45:
                    return P2ContentType.PowerCountMeasure;
                case 0x46:
                    return P2ContentType.TakeOutMeasure;
                // 0x5B is report text, and 0x64 to 0x67 all give ClerkInfo.
                case 0x5B:
                    return P2ContentType.ReportText;
                case 0x66:
                    return P2ContentType.ClerkInfo;
                case 0x64:
                    return P2ContentType.ClerkInfo;
                case 0x65:
                    return P2ContentType.ClerkInfo;
                case 0x67:
                    return P2ContentType.ClerkInfo;
                // Any other byte, including the 0x5C counter byte, gives Unknown.
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Two payment function fields; everything else gives Unknown.
        /// </summary>
        private static P2ContentType PaymentFunctionProgrammingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.PaymentTypeID;

                case 0x02:
                    return P2ContentType.PaymentFunctionName;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Department report table. P2 0x02 is the department total and 0x64 to 0x67 are generic
        /// measures. Any other byte goes to the generic table, so 0x5C still becomes ReportCounter
        /// and 0x01 becomes Unknown.
        /// </summary>
        private static P2ContentType GetDepartmentReportP2(byte pP2)
        {
            if (pP2 == 0x02)
            {
                return P2ContentType.DepartmentTotalMeasure;
            }

            if (pP2 == 0x66)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x64)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x65)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x67)
            {
                return P2ContentType.GenericReportMeasure;
            }

            return GetGenericReportP2(pP2);
        }

        /// <summary>
        /// Only P2 0xA1 is singled out, as a log link; every other byte counts as sales clear text,
        /// so this helper never returns Unknown.
        /// </summary>
        private static P2ContentType SalesClearP2(byte pP2)
        {
            if (pP2 == 0xA1)
            {
                return P2ContentType.LogMessageLink;
            }

            return P2ContentType.SalesClearText;
        }

        /// <summary>
        /// Financial report table for ECR220. 0x01 is text, 0x02 a counter, 0x03 Unknown. Tax, net
        /// and gross per rate start at 0x04, with rate n's tax line at 0x04 + 3(n-1) and totals at
        /// 0x10 to 0x12. Payments are numbered directly: Payment n sits at 0x25 + n for n from 1 to
        /// 9, so 0x29 is Payment4Measure, and the payment total is at 0x2F. Drawer amounts follow
        /// the same pattern from 0x35 + n.
        /// </summary>
        private static P2ContentType GetFinancialReportP2_ECR220(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.ReceiptText;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.ReportCounter;
            }

            // 0x03 is listed explicitly as Unknown, so in this numbering the tax block starts at
            // 0x04.
            if (pP2 == 0x03)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.TaxAmountMeasureTax1;
            }

            if (pP2 == 0x05)
            {
                return P2ContentType.NetAmountMesaureTax1;
            }

            if (pP2 == 0x06)
            {
                return P2ContentType.GrossMeasureTax1;
            }

            if (pP2 == 0x07)
            {
                return P2ContentType.TaxAmountMeasureTax2;
            }

            if (pP2 == 0x08)
            {
                return P2ContentType.NetAmountMesaureTax2;
            }

            if (pP2 == 0x09)
            {
                return P2ContentType.GrossMeasureTax2;
            }

            if (pP2 == 0x0A)
            {
                return P2ContentType.TaxAmountMeasureTax3;
            }

            if (pP2 == 0x0B)
            {
                return P2ContentType.NetAmountMesaureTax3;
            }

            if (pP2 == 0x0C)
            {
                return P2ContentType.GrossMeasureTax3;
            }

            if (pP2 == 0x0D)
            {
                return P2ContentType.TaxAmountMeasureTax4;
            }

            if (pP2 == 0x0E)
            {
                return P2ContentType.NetAmountMesaureTax4;
            }

            if (pP2 == 0x0F)
            {
                return P2ContentType.GrossMeasureTax4;
            }

            if (pP2 == 0x10)
            {
                return P2ContentType.TotalTaxAmount;
            }

            if (pP2 == 0x11)
            {
                return P2ContentType.TotalNetAmountMeasure;
            }

            if (pP2 == 0x12)
            {
                return P2ContentType.TotalGrossMeasure;
            }

            if (pP2 == 0x13)
            {
                return P2ContentType.TaxFreeMeasure;
            }

            if (pP2 == 0x14)
            {
                return P2ContentType.OpenTableMeasure;
            }

            if (pP2 == 0x15)
            {
                return P2ContentType.NegativeTurnoverMeasure;
            }

            // 0x16 is the department total, and 0x17 and 0x18 both give NegativeDepartment.
            if (pP2 == 0x16)
            {
                return P2ContentType.DepartmentTotalMeasure;
            }

            if (pP2 == 0x17)
            {
                return P2ContentType.NegativeDepartment;
            }

            if (pP2 == 0x18)
            {
                return P2ContentType.NegativeDepartment;
            }

            // Charge and discount lines alternate item and sum from 0x19 to 0x20, in the same
            // layout as the ECR220 clerk table.
            if (pP2 == 0x19)
            {
                return P2ContentType.AbsoluteChargeDiscountOnItem;
            }

            if (pP2 == 0x1A)
            {
                return P2ContentType.AbsoluteChargeDiscountOnSum;
            }

            if (pP2 == 0x1B)
            {
                return P2ContentType.AbsoluteChargeDiscountOnItem;
            }

            if (pP2 == 0x1C)
            {
                return P2ContentType.AbsoluteChargeDiscountOnSum;
            }

            if (pP2 == 0x1D)
            {
                return P2ContentType.PercentualChargeDiscountOnItem;
            }

            if (pP2 == 0x1E)
            {
                return P2ContentType.PercentualChargeDiscountOnSum;
            }

            if (pP2 == 0x1F)
            {
                return P2ContentType.PercentualChargeDiscountOnItem;
            }

            if (pP2 == 0x20)
            {
                return P2ContentType.PercentualChargeDiscountOnSum;
            }

            if (pP2 == 0x21)
            {
                return P2ContentType.ReturnAmountMeasure;
            }

            // The cancel codes are split here: 0x22 is instant cancel, 0x23 row cancel and 0x24
            // receipt cancel.
            if (pP2 == 0x22)
            {
                return P2ContentType.InstantCancelMeasure;
            }

            if (pP2 == 0x23)
            {
                return P2ContentType.RowCancelMeasure;
            }

            if (pP2 == 0x24)
            {
                return P2ContentType.ReceiptCancelMeasure;
            }

            if (pP2 == 0x25)
            {
                return P2ContentType.RoundingDifferenceMeasure;
            }

            // Nine payment measures, Payment n at 0x25 + n; for example, 0x2E gives
            // Payment9Measure.
            if (pP2 == 0x26)
            {
                return P2ContentType.Payment1Measure;
            }

            if (pP2 == 0x27)
            {
                return P2ContentType.Payment2Measure;
            }

            if (pP2 == 0x28)
            {
                return P2ContentType.Payment3Measure;
            }

            if (pP2 == 0x29)
            {
                return P2ContentType.Payment4Measure;
            }

            if (pP2 == 0x2A)
            {
                return P2ContentType.Payment5Measure;
            }

            if (pP2 == 0x2B)
            {
                return P2ContentType.Payment6Measure;
            }

            if (pP2 == 0x2C)
            {
                return P2ContentType.Payment7Measure;
            }

            if (pP2 == 0x2D)
            {
                return P2ContentType.Payment8Measure;
            }

            if (pP2 == 0x2E)
            {
                return P2ContentType.Payment9Measure;
            }

            if (pP2 == 0x2F)
            {
                return P2ContentType.PaymentTotalMeasure;
            }

            if (pP2 == 0x30)
            {
                return P2ContentType.PayInMeasure;
            }

            if (pP2 == 0x31)
            {
                return P2ContentType.PayoutMeasure;
            }

            if (pP2 == 0x32)
            {
                return P2ContentType.NoSalesMeasure;
            }

            if (pP2 == 0x33)
            {
                return P2ContentType.LoanMeasure;
            }

            if (pP2 == 0x34)
            {
                return P2ContentType.PickUpMeasure;
            }

            if (pP2 == 0x35)
            {
                return P2ContentType.TipMeasure;
            }

            // In-drawer amounts mirror the payment numbering 16 bytes higher: Payment n in drawer
            // at 0x35 + n, so 0x3E is Payment9InDrawerMeasure.
            if (pP2 == 0x36)
            {
                return P2ContentType.Payment1InDrawerMeasure;
            }

            if (pP2 == 0x37)
            {
                return P2ContentType.Payment2InDrawerMeasure;
            }

            if (pP2 == 0x38)
            {
                return P2ContentType.Payment3InDrawerMeasure;
            }

            if (pP2 == 0x39)
            {
                return P2ContentType.Payment4InDrawerMeasure;
            }

            if (pP2 == 0x3A)
            {
                return P2ContentType.Payment5InDrawerMeasure;
            }

            if (pP2 == 0x3B)
            {
                return P2ContentType.Payment6InDrawerMeasure;
            }

            if (pP2 == 0x3C)
            {
                return P2ContentType.Payment7InDrawerMeasure;
            }

            if (pP2 == 0x3D)
            {
                return P2ContentType.Payment8InDrawerMeasure;
            }

            if (pP2 == 0x3E)
            {
                return P2ContentType.Payment9InDrawerMeasure;
            }

            // The four foreign currency drawer codes 0x3F to 0x42 share one type.
            if (pP2 == 0x3F)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x40)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x41)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x42)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x43)
            {
                return P2ContentType.GuestMeasure;
            }

            if (pP2 == 0x44)
            {
                return P2ContentType.DeleteCountMeasure;
            }

            if (pP2 == 0x45)
            {
                return P2ContentType.PowerCountMeasure;
            }

            if (pP2 == 0x46)
            {
                return P2ContentType.TakeOutMeasure;
            }

            // 0x5C is the report counter, the same byte the generic report table uses; 0x02 also
            // gives ReportCounter.
            if (pP2 == 0x5C)
            {
                return P2ContentType.ReportCounter;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Default financial report table for every model other than ECR220. The tax block sits one
        /// byte lower than in the ECR220 table. Rate n's tax line is at 0x03 + 3(n-1), with net and
        /// gross one and two above, and the totals are at 0x0F to 0x11. So P2 0x0A is
        /// NetAmountMesaureTax3 here but TaxAmountMeasureTax3 for ECR220. Some bytes are listed and
        /// still return Unknown, which gives the same result as an unlisted byte: 0x15 to 0x17,
        /// 0x22, 0x23, 0x35, 0x43 and 0x44.
        /// </summary>
        private static P2ContentType GetFinancialReportP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.ReceiptText;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.ReportCounter;
            }

            // The tax block starts here. For example, 0x06 is TaxAmountMeasureTax2 and 0x08
            // GrossMeasureTax2.
            if (pP2 == 0x03)
            {
                return P2ContentType.TaxAmountMeasureTax1;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.NetAmountMesaureTax1;
            }

            if (pP2 == 0x05)
            {
                return P2ContentType.GrossMeasureTax1;
            }

            if (pP2 == 0x06)
            {
                return P2ContentType.TaxAmountMeasureTax2;
            }

            if (pP2 == 0x07)
            {
                return P2ContentType.NetAmountMesaureTax2;
            }

            if (pP2 == 0x08)
            {
                return P2ContentType.GrossMeasureTax2;
            }

            if (pP2 == 0x09)
            {
                return P2ContentType.TaxAmountMeasureTax3;
            }

            if (pP2 == 0x0A)
            {
                return P2ContentType.NetAmountMesaureTax3;
            }

            if (pP2 == 0x0B)
            {
                return P2ContentType.GrossMeasureTax3;
            }

            if (pP2 == 0x0C)
            {
                return P2ContentType.TaxAmountMeasureTax4;
            }

            if (pP2 == 0x0D)
            {
                return P2ContentType.NetAmountMesaureTax4;
            }

            if (pP2 == 0x0E)
            {
                return P2ContentType.GrossMeasureTax4;
            }

            if (pP2 == 0x0F)
            {
                return P2ContentType.TotalTaxAmount;
            }

            if (pP2 == 0x10)
            {
                return P2ContentType.TotalNetAmountMeasure;
            }

            if (pP2 == 0x11)
            {
                return P2ContentType.TotalGrossMeasure;
            }

            if (pP2 == 0x12)
            {
                return P2ContentType.TaxFreeMeasure;
            }

            if (pP2 == 0x13)
            {
                return P2ContentType.OpenTableMeasure;
            }

            if (pP2 == 0x14)
            {
                return P2ContentType.NegativeTurnoverMeasure;
            }

            if (pP2 == 0x15)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x16)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x17)
            {
                return P2ContentType.Unknown;
            }

            // Charge and discount lines run 0x18 to 0x1F, alternating item and sum: absolute types
            // at 0x18 to 0x1B, percentage types at 0x1C to 0x1F.
            if (pP2 == 0x18)
            {
                return P2ContentType.AbsoluteChargeDiscountOnItem;
            }

            if (pP2 == 0x19)
            {
                return P2ContentType.AbsoluteChargeDiscountOnSum;
            }

            if (pP2 == 0x1A)
            {
                return P2ContentType.AbsoluteChargeDiscountOnItem;
            }

            if (pP2 == 0x1B)
            {
                return P2ContentType.AbsoluteChargeDiscountOnSum;
            }

            if (pP2 == 0x1C)
            {
                return P2ContentType.PercentualChargeDiscountOnItem;
            }

            if (pP2 == 0x1D)
            {
                return P2ContentType.PercentualChargeDiscountOnSum;
            }

            if (pP2 == 0x1E)
            {
                return P2ContentType.PercentualChargeDiscountOnItem;
            }

            if (pP2 == 0x1F)
            {
                return P2ContentType.PercentualChargeDiscountOnSum;
            }

            // Return is at 0x20 and receipt cancel at 0x21. This table has no instant or row
            // cancel types.
            if (pP2 == 0x20)
            {
                return P2ContentType.ReturnAmountMeasure;
            }

            if (pP2 == 0x21)
            {
                return P2ContentType.ReceiptCancelMeasure;
            }

            if (pP2 == 0x22)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x23)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x24)
            {
                return P2ContentType.RoundingDifferenceMeasure;
            }

            // 0x25 gives TotalCashMeasure, a type the ECR220 table never returns. There 0x25 is
            // the rounding difference; here rounding sits one byte lower, at 0x24.
            if (pP2 == 0x25)
            {
                return P2ContentType.TotalCashMeasure;
            }

            // Only eight payment measures here, Payment n at 0x25 + n for n from 1 to 8; 0x2E is a
            // GenericReportMeasure instead of a ninth payment.
            if (pP2 == 0x26)
            {
                return P2ContentType.Payment1Measure;
            }

            if (pP2 == 0x27)
            {
                return P2ContentType.Payment2Measure;
            }

            if (pP2 == 0x28)
            {
                return P2ContentType.Payment3Measure;
            }

            if (pP2 == 0x29)
            {
                return P2ContentType.Payment4Measure;
            }

            if (pP2 == 0x2A)
            {
                return P2ContentType.Payment5Measure;
            }

            if (pP2 == 0x2B)
            {
                return P2ContentType.Payment6Measure;
            }

            if (pP2 == 0x2C)
            {
                return P2ContentType.Payment7Measure;
            }

            if (pP2 == 0x2D)
            {
                return P2ContentType.Payment8Measure;
            }

            if (pP2 == 0x2E)
            {
                return P2ContentType.GenericReportMeasure;
            }

            if (pP2 == 0x2F)
            {
                return P2ContentType.PaymentTotalMeasure;
            }

            if (pP2 == 0x30)
            {
                return P2ContentType.PayInMeasure;
            }

            if (pP2 == 0x31)
            {
                return P2ContentType.PayoutMeasure;
            }

            if (pP2 == 0x32)
            {
                return P2ContentType.NoSalesMeasure;
            }

            if (pP2 == 0x33)
            {
                return P2ContentType.LoanMeasure;
            }

            if (pP2 == 0x34)
            {
                return P2ContentType.PickUpMeasure;
            }

            if (pP2 == 0x35)
            {
                return P2ContentType.Unknown;
            }

            // Drawer amounts likewise stop at Payment8InDrawerMeasure (0x3D). The five codes 0x3E
            // to 0x42 all give ForeignCurrencyInDrawerMeasure, against four such codes in the
            // ECR220 table.
            if (pP2 == 0x36)
            {
                return P2ContentType.Payment1InDrawerMeasure;
            }

            if (pP2 == 0x37)
            {
                return P2ContentType.Payment2InDrawerMeasure;
            }

            if (pP2 == 0x38)
            {
                return P2ContentType.Payment3InDrawerMeasure;
            }

            if (pP2 == 0x39)
            {
                return P2ContentType.Payment4InDrawerMeasure;
            }

            if (pP2 == 0x3A)
            {
                return P2ContentType.Payment5InDrawerMeasure;
            }

            if (pP2 == 0x3B)
            {
                return P2ContentType.Payment6InDrawerMeasure;
            }

            if (pP2 == 0x3C)
            {
                return P2ContentType.Payment7InDrawerMeasure;
            }

            if (pP2 == 0x3D)
            {
                return P2ContentType.Payment8InDrawerMeasure;
            }

            if (pP2 == 0x3E)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x3F)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x40)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x41)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x42)
            {
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            }

            if (pP2 == 0x43)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x44)
            {
                return P2ContentType.Unknown;
            }

            if (pP2 == 0x5C)
            {
                return P2ContentType.ReportCounter;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Four programming lines, 0x01 to 0x04, share one content type; any other byte gives
        /// Unknown.
        /// </summary>
        private static P2ContentType ForeignCurrencyP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.ForeignCurrencyProgramming;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.ForeignCurrencyProgramming;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.ForeignCurrencyProgramming;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.ForeignCurrencyProgramming;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Register info records (0xF2): serial, model, firmware, keyboard key type and TSE working
        /// mode at P2 0x01 to 0x05.
        /// </summary>
        private static P2ContentType ECRInfoP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.ECRSerial;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.ECRModel;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.ECRFirmware;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.KeyboardKeyType;
            }

            if (pP2 == 0x05)
            {
                return P2ContentType.TSEWorkingMode;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// TSE info records (0xF1): the first line is receipt text, and 0x02 to 0x09 carry TSE
        /// status values such as open transactions, signature counter and certificate expiry date.
        /// </summary>
        private static P2ContentType GetTSEInfoP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.ReceiptText;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.OpenTransactions;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.SignatureCounter;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.RegisteredClients;
            }

            if (pP2 == 0x05)
            {
                return P2ContentType.FreeDiscSpace;
            }

            if (pP2 == 0x06)
            {
                return P2ContentType.CertificateExpirationDate;
            }

            if (pP2 == 0x07)
            {
                return P2ContentType.TSESerial;
            }

            if (pP2 == 0x08)
            {
                return P2ContentType.TSEVersion;
            }

            if (pP2 == 0x09)
            {
                return P2ContentType.CustomInfo;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only P2 0x01 is typed, as TaxSystem; anything else gives Unknown.
        /// </summary>
        private static P2ContentType TaxSystemSetting(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.TaxSystem;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only P2 0x13 maps to DisplaySetting; every other byte gives Unknown.
        /// </summary>
        private static P2ContentType GeneralSystemSettingP2(byte pP2)
        {
            if (pP2 == 0x13)
            {
                return P2ContentType.DisplaySetting;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only P2 0x01, the printer status setting, is typed.
        /// </summary>
        private static P2ContentType KitchPrinterSettingP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.PrinterStatusSetting;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// All four P2 values from 0x01 to 0x04 collapse to HalfPintSettingDetail.
        /// </summary>
        private static P2ContentType HalfPintSettingP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.HalfPintSettingDetail;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.HalfPintSettingDetail;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.HalfPintSettingDetail;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.HalfPintSettingDetail;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// RAM allocation areas start at P2 0x02. Department, PLU, clerk, table, PLU-per-table and
        /// journal follow in order, and 0x01 or anything above 0x07 gives Unknown.
        /// </summary>
        private static P2ContentType ReturnRamAllocationP2(byte pP2)
        {
            if (pP2 == 0x02)
            {
                return P2ContentType.DepartmentRAMAllocation;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.PluRAMAllocation;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.ClerkRAMAllocation;
            }

            if (pP2 == 0x05)
            {
                return P2ContentType.TableRAMAllocation;
            }

            if (pP2 == 0x06)
            {
                return P2ContentType.PluPerTableRAMAllocation;
            }

            if (pP2 == 0x07)
            {
                return P2ContentType.JournalRAMAllocation;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// ResolveP2 passes the P2 byte here despite the parameter name; only 0x9A gives
        /// InitFileContent.
        /// </summary>
        private static P2ContentType InitFileCreatedP2(byte pP1)
        {
            if (pP1 == 0x9A)
            {
                return P2ContentType.InitFileContent;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Serves 0x91 and 0x92. It has three fields and differs from ChargeDisocunt only at P2
        /// 0x01, which here is the sign rather than the type.
        /// </summary>
        private static P2ContentType PercentualChargeDiscountProgramming(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ChargeDiscountSign;

                case 0x02:
                    return P2ContentType.ChargeDiscountPresetRate;

                case 0x03:
                    return P2ContentType.ChargeDiscountLimit;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Ignores the byte, so every P2 that reaches it gives MiscSystemOptionSetting.
        /// </summary>
        private static P2ContentType SystemOptionP2(byte pP2)
        {
            return P2ContentType.MiscSystemOptionSetting;
        }

        /// <summary>
        /// Twenty print options, one per P2 from 0x01 to 0x14; anything past 0x14 gives Unknown.
        /// </summary>
        private static P2ContentType InvoicePrintSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.HeaderMessagePrint;

                case 0x02:
                    return P2ContentType.FooterMessagePrint;

                case 0x03:
                    return P2ContentType.GrapphicalHeaderPrint;

                case 0x04:
                    return P2ContentType.GraphicalFooterPrint;

                case 0x05:
                    return P2ContentType.DatePrint;

                case 0x06:
                    return P2ContentType.TimePrint;

                case 0x07:
                    return P2ContentType.ClerkNamePrint;

                case 0x08:
                    return P2ContentType.RegisterNumberPrint;
                case 0x09:
                    return P2ContentType.ConsequtiveNumberPrint;
                case 0x0A:
                    return P2ContentType.GuestNumberPrint;
                case 0x0B:
                    return P2ContentType.PluNumberPrint;
                case 0x0C:
                    return P2ContentType.PluUnitPricePrint;
                case 0x0D:
                    return P2ContentType.DepartmentGroupNamePrint;
                case 0x0E:
                    return P2ContentType.DepartmentGroupNamePrintOnProforma;
                case 0x0F:
                    return P2ContentType.OffertItemPrint;
                case 0x10:
                    return P2ContentType.ItemCountPrint;
                case 0x11:
                    return P2ContentType.TakeoutPrint;
                case 0x12:
                    return P2ContentType.TaxSymbolPrint;
                case 0x13:
                    return P2ContentType.PositionPrint;
                case 0x14:
                    return P2ContentType.DetailPrint;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// PLU setting fields 0x01 to 0x1C in record order. 0x0D and 0x18 both give TicketCount,
        /// and Halo and Lalo are the same values the clerk and department tables return.
        /// </summary>
        private static P2ContentType PluSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.PluNumber;

                case 0x02:
                    return P2ContentType.PluName;

                case 0x03:
                    return P2ContentType.DepartmentLink;

                case 0x04:
                    return P2ContentType.PluPositiveNegatgive;

                case 0x05:
                    return P2ContentType.PluOpenPreset;

                case 0x06:
                    return P2ContentType.PriceLevel1;

                case 0x07:
                    return P2ContentType.PriceLevel2;

                case 0x08:
                    return P2ContentType.PriceLevel3;

                case 0x09:
                    return P2ContentType.PluStandardTax;

                case 0x0A:
                    return P2ContentType.PluAlternativeTax;

                case 0x0B:
                    return P2ContentType.PluGroupLink;

                case 0x0C:
                    return P2ContentType.OrderReceiptType;

                case 0x0D:
                    return P2ContentType.TicketCount;

                case 0x0E:
                    return P2ContentType.OutputPrinter;

                case 0x0F:
                    return P2ContentType.Halo;

                case 0x10:
                    return P2ContentType.Lalo;

                case 0x11:
                    return P2ContentType.ScaleItem;

                case 0x12:
                    return P2ContentType.TareCompulsory;

                case 0x13:
                    return P2ContentType.TareTableNumber;

                case 0x14:
                    return P2ContentType.UnitWeight;

                case 0x15:
                    return P2ContentType.LinkPlu1;

                case 0x16:
                    return P2ContentType.LinkPlu2;

                case 0x17:
                    return P2ContentType.LinkPlu3;

                case 0x18:
                    return P2ContentType.TicketCount;

                case 0x19:
                    return P2ContentType.PluType;

                case 0x1A:
                    return P2ContentType.PreparationPlu1;

                case 0x1B:
                    return P2ContentType.PreparationPlu2;

                case 0x1C:
                    return P2ContentType.CondimentGroup;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Two parallel groups: 0x50 to 0x52 and 0x81 to 0x83 map department, PLU and misc system
        /// dumps in the same order, so 0x51 and 0x82 both give PluSettingDump.
        /// </summary>
        private static P2ContentType ProgrammingDump(byte pP2)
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
        /// Six text lines numbered 0x01 to 0x06; a seventh or higher line gives Unknown.
        /// </summary>
        private static P2ContentType TextMessageSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.Line1;
                case 0x02:
                    return P2ContentType.Line2;
                case 0x03:
                    return P2ContentType.Line3;
                case 0x04:
                    return P2ContentType.Line4;
                case 0x05:
                    return P2ContentType.Line5;
                case 0x06:
                    return P2ContentType.Line6;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Serves 0x93 and 0x94. It matches the percentage table except that P2 0x01 means
        /// ChargeDiscountType.
        /// </summary>
        private static P2ContentType ChargeDisocunt(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ChargeDiscountType;
                case 0x02:
                    return P2ContentType.ChargeDiscountPresetRate;
                case 0x03:
                    return P2ContentType.ChargeDiscountLimit;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Clerk setting fields 0x01 to 0x12. The pairs 0x09/0x0A and 0x0B/0x0C collapse to
        /// absolute and percentage charge or discount permission.
        /// </summary>
        private static P2ContentType ClerkSetting(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ClerkNumber;

                case 0x02:
                    return P2ContentType.ClerkName;

                case 0x03:
                    return P2ContentType.ClerkType;

                case 0x04:
                    return P2ContentType.ClerkPasscode;

                case 0x05:
                    return P2ContentType.Halo;

                case 0x06:
                    return P2ContentType.Lalo;

                case 0x07:
                    return P2ContentType.CommisionRate;

                case 0x08:
                    return P2ContentType.ConditionClearPermission;

                case 0x09:
                    return P2ContentType.AbsoluteChargeDiscountPermission;

                case 0x0A:
                    return P2ContentType.AbsoluteChargeDiscountPermission;

                case 0x0B:
                    return P2ContentType.PercentualChargeDiscountPermission;

                case 0x0C:
                    return P2ContentType.PercentualChargeDiscountPermission;

                case 0x0D:
                    return P2ContentType.ReturnPermission;

                case 0x0E:
                    return P2ContentType.VoidPermission;

                case 0x0F:
                    return P2ContentType.ReceiptCancelPermission;

                case 0x10:
                    return P2ContentType.NegativeEntryPermission;

                case 0x11:
                    return P2ContentType.NegativeTotalPermission;

                case 0x12:
                    return P2ContentType.PayOutPermission;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Five clerk system options at P2 0x01 to 0x05; others give Unknown.
        /// </summary>
        private static P2ContentType ClerkSystemSetting(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ClerkSystemActive;

                case 0x02:
                    return P2ContentType.ClerkEntryType;

                case 0x03:
                    return P2ContentType.ClerkChangeSetting;

                case 0x04:
                    return P2ContentType.SignInEachTransaction;

                case 0x05:
                    return P2ContentType.AutoSignOff;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// PLU keys are at 0x04 and 0x2D and function keys at 0x1D. 0x13 and every other byte give
        /// UnknownKeyboardMapping, never Unknown.
        /// </summary>
        private static P2ContentType KeyboardMappingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x04:
                    return P2ContentType.PluMappedToKeyboard;

                case 0x2D:
                    return P2ContentType.PluMappedToKeyboard;

                case 0x1D:
                    return P2ContentType.FunctionMappedToKeyboard;

                case 0x13:
                    return P2ContentType.UnknownKeyboardMapping;

                default:
                    return P2ContentType.UnknownKeyboardMapping;
            }
        }

        /// <summary>
        /// P2 n selects serial port n for n from 1 to 4.
        /// </summary>
        private static P2ContentType ComportSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ComportSettingPort1;

                case 0x02:
                    return P2ContentType.ComportSettingPort2;

                case 0x03:
                    return P2ContentType.ComportSettingPort3;

                case 0x04:
                    return P2ContentType.ComportSettingPort4;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Pay-in and pay-out lines. The 0xA1 and 0xA2 meanings match those in the receipt line
        /// table.
        /// </summary>
        private static P2ContentType PayinPayoutP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.PayinPayOutText;

                case 0x06:
                    return P2ContentType.PaymentElement;

                case 0xA1:
                    return P2ContentType.LogMessageLink;

                case 0xA2:
                    return P2ContentType.ReceiptVerificationText;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Shared generic report table, used directly for the broad report range and as the
        /// fallback for department and PLU reports. 0x5C is the counter and 0x5B the text, with
        /// measures at 0x2C to 0x2F, 0x66, 0x67 and 0x7D to 0x7F. Every other byte gives Unknown.
        /// </summary>
        private static P2ContentType GetGenericReportP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x5C:
                    return P2ContentType.ReportCounter;

                case 0x5B:
                    return P2ContentType.ReportText;

                case 0x2C:
                    return P2ContentType.GenericReportMeasure;

                case 0x2D:
                    return P2ContentType.GenericReportMeasure;

                case 0x2E:
                    return P2ContentType.GenericReportMeasure;

                case 0x2F:
                    return P2ContentType.GenericReportMeasure;

                case 0x7D:
                    return P2ContentType.GenericReportMeasure;

                case 0x7E:
                    return P2ContentType.GenericReportMeasure;

                case 0x7F:
                    return P2ContentType.GenericReportMeasure;

                case 0x66:
                    return P2ContentType.GenericReportMeasure;

                case 0x67:
                    return P2ContentType.GenericReportMeasure;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// SD maintenance events. Loads are at 0x01 to 0x07, and the matching saves sit 7 higher at
        /// 0x08 to 0x0E; for example, PluDataLoad is 0x05 and PluDataSave 0x0C. Format is 0x0F,
        /// card errors 0x10 to 0x14, and illegal data 0x15.
        /// </summary>
        private static P2ContentType SDMaintencanceP2(byte pP2)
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

                case 0x0A:
                    return P2ContentType.ClerkDatasave;

                case 0x0B:
                    return P2ContentType.DepartmentDataSave;

                case 0x0C:
                    return P2ContentType.PluDataSave;

                case 0x0D:
                    return P2ContentType.GraphicalHeaderSave;

                case 0x0E:
                    return P2ContentType.GraphicalFooterSave;

                case 0x0F:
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
        /// Department fields 0x01 to 0x0B, shared by P1 0x83 and 0x84.
        /// </summary>
        private static P2ContentType DepartmentSettingP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.DepartmentID;

                case 0x02:
                    return P2ContentType.DepartmentName;

                case 0x03:
                    return P2ContentType.DepartmentPrice;
                case 0x04:
                    return P2ContentType.DepartmentNormalSingle;
                case 0x05:
                    return P2ContentType.DepartmentPositiveNegatgive;
                case 0x06:
                    return P2ContentType.DepartmentIsSalesNeutral;
                case 0x07:
                    return P2ContentType.DepartmentGroupLink;
                case 0x08:
                    return P2ContentType.DepartmentStandardTax;
                case 0x09:
                    return P2ContentType.DepartmentAlternativeTax;
                case 0x0A:
                    return P2ContentType.Halo;

                case 0x0B:
                    return P2ContentType.Lalo;

                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// One setting per tax rate: P2 n gives the Tax n setting for n from 1 to 4.
        /// </summary>
        private static P2ContentType TaxSettingP2(byte pP2)
        {
            if (pP2 == 0x01)
            {
                return P2ContentType.Tax1Setting;
            }

            if (pP2 == 0x02)
            {
                return P2ContentType.Tax2Setting;
            }

            if (pP2 == 0x03)
            {
                return P2ContentType.Tax3Setting;
            }

            if (pP2 == 0x04)
            {
                return P2ContentType.Tax4Setting;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// 0x80 is sign-in and 0x81 sign-out.
        /// </summary>
        private static P2ContentType ClerkSignInOutP2(byte pP2)
        {
            if (pP2 == 0x80)
            {
                return P2ContentType.ClerkSignIn;
            }

            if (pP2 == 0x81)
            {
                return P2ContentType.ClerkSignOut;
            }

            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Receipt line table for registration, cancel, table and training receipt codes. Charges
        /// and discounts come in pairs: 0x08/0x09 percentage on item, 0x0A/0x0B absolute on item,
        /// 0x0C/0x0D percentage on sum, and 0x0E/0x0F absolute on sum. Unlisted bytes such as 0x24,
        /// 0x2B, 0x2D to 0x2F, 0x33 and 0x35 give Unknown.
        /// </summary>
        private static P2ContentType RegistrationReceiptP2(byte pP2)
        {
            switch (pP2)
            {
                case 0x01:
                    return P2ContentType.ReceiptText;

                case 0x02:
                    return P2ContentType.Plu;

                case 0x03:
                    return P2ContentType.NegativePlu;

                case 0x04:
                    return P2ContentType.Department;

                case 0x05:
                    return P2ContentType.NegativeDepartment;

                case 0x06:
                    return P2ContentType.PaymentElement;

                case 0x07:
                    return P2ContentType.TaxRate;
                case 0x08:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                case 0x09:
                    return P2ContentType.PercentualChargeDiscountOnItem;
                case 0x0A:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 0x0B:
                    return P2ContentType.AbsoluteChargeDiscountOnItem;
                case 0x0C:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 0x0D:
                    return P2ContentType.PercentualChargeDiscountOnSum;
                case 0x0E:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 0x0F:
                    return P2ContentType.AbsoluteChargeDiscountOnSum;
                case 0x10:
                    return P2ContentType.HalfPint;
                case 0x11:
                    return P2ContentType.PreparationPlu;
                case 0x12:
                    return P2ContentType.CondimentPlu;
                case 0x13:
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

                case 0x1A:
                    return P2ContentType.PartialReceipt;

                case 0x1B:
                    return P2ContentType.Tip;

                case 0x1C:
                    return P2ContentType.ForeignCurrencyPayment;

                case 0x1D:
                    return P2ContentType.CurrencyTotal;

                case 0x1E:
                    return P2ContentType.ChangeMoney;

                case 0x1F:
                    return P2ContentType.PaymentTransfer;

                // Table and balance lines follow from 0x20: table number, guest number, second
                // table, invoice number, then old and new balance at 0x25 and 0x26.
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
                case 0x2A:
                    return P2ContentType.ClerkChange;

                case 0x2C:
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
                // 0x90 is a subtotal. 0xA0 and 0xA1 both give LogMessageLink, and 0xA2
                // verification text, as in the pay-in and pay-out table.
                case 0x90:
                    return P2ContentType.SubSum;
                case 0xA0:
                    return P2ContentType.LogMessageLink;
                case 0xA1:
                    return P2ContentType.LogMessageLink;
                case 0xA2:
                    return P2ContentType.ReceiptVerificationText;
                default:
                    if (pP2 == 0x2A)
                    {
                        return P2ContentType.TableNumberAndOldBalance;
                    }

                    return P2ContentType.Unknown;
            }
        }
        #endregion

        /// <summary>
        /// Fills in the given instance and returns the same reference, so the caller's object
        /// changes; a null input returns null without any lookup. RecordType comes from P1 alone,
        /// while ContentType uses P1, P2 and the model. Worked example: P1 0x62 with P2 0x05 gives
        /// FinancialZ1Report together with NetAmountMesaureTax1 for ECR220, or GrossMeasureTax1 for
        /// any other model.
        /// </summary>
        public override RecordClassification Resolve(RecordClassification pCode, ECRModel pModel)
        {
            if (pCode == null)
                return null;

            // The two assignments read from pCode but do not depend on each other's result, so
            // their order does not affect the outcome.
            pCode.RecordType = ResolveP1(pCode.P1);
            pCode.ContentType = ResolveP2(pCode.P1, pCode.P2, pModel);

            return pCode;
        }

        /// <summary>
        /// Overload for raw bytes. It wraps them in a new RecordClassification and runs the
        /// instance overload on it, so both overloads share one classification path and the null
        /// guard there is never hit from here.
        /// </summary>
        public override RecordClassification Resolve(byte pP1, byte pP2, ECRModel pModel)
        {
            RecordClassification anEXREDRC = new RecordClassification(pP1, pP2);
            anEXREDRC = Resolve(anEXREDRC, pModel);

            return anEXREDRC;
        }
    }
}
