/*
 * Sorts cash register journal records into a record type and a content type using their two code
 * bytes, P1 and P2. Resolve sets RecordType from P1 alone through P1ToRecordType, and ContentType
 * from both bytes through P2ToContentType. P2ToContentType first checks a few P2 values that apply
 * under any P1. It then groups P1 into ranges: registration 80–127 plus 69, programming 1–51,
 * command and communication 240–255 plus 52, and reports 128–207. Each range is passed to a small
 * static helper that reads only P2. The byte overload of Resolve wraps the two bytes and calls the
 * object overload, and neither overload reads the ECRModel argument. No state is kept between
 * calls, and any combination not matched ends as Unknown.
 */
using System;
using Common_Journal.General.Enumerals;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.P1P2Resolver;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Classification
{
    /// <summary>
    /// Resolver for EJALL records that overrides both Resolve methods of AP1P2Resolver. It has no
    /// fields and every helper is static, so one instance can serve any number of records. Each
    /// helper is a chain of checks where the first match wins, so reordering checks can change
    /// results wherever a single value and a range overlap.
    /// </summary>
    public class EjAllP1P2Resolver : AP1P2Resolver
    {
        /// <summary>
        /// Changes the passed instance in place and returns that same object, not a copy. The two
        /// assignments do not depend on each other because both helpers are pure functions of the
        /// bytes.
        /// </summary>
        public override RecordClassification Resolve(RecordClassification pCode, ECRModel pModel)
        {
            // A null classification cannot be filled, so it fails here with ArgumentNullException
            // and is never passed to the helpers.
            if (pCode == null)
                throw new ArgumentNullException(nameof(pCode));

            // The record type comes from P1 alone. Records that share P1 but differ in P2 always
            // get the same RecordType.
            pCode.RecordType = P1ToRecordType(pCode.P1);
            // P1 must be passed as well because the same P2 means different things under different
            // P1. For example, P2 = 1 gives TableNumber under P1 = 0x50 but SimpleValueInput under
            // P1 = 0xCF.
            pCode.ContentType = P2ToContentType(pCode.P1, pCode.P2);
            return pCode;
        }

        /// <summary>
        /// Convenience overload for raw bytes. It builds a new RecordClassification from the pair
        /// and runs it through the object overload, so both entry points apply the same rules.
        /// </summary>
        public override RecordClassification Resolve(byte pP1, byte pP2, ECRModel pModel)
        {
            var rc = new RecordClassification(pP1, pP2);
            rc = Resolve(rc, pModel);
            return rc;
        }

        /// <summary>
        /// Picks the content type from P1 and P2. Checks run from top to bottom and the first match
        /// returns. For example, P1 = 0x50 and P2 = 2 falls into the registration block, and
        /// RegistrationP2 gives Plu. A P1 whose block has no case for the given P2 falls through to
        /// the final Unknown.
        /// </summary>
        private static P2ContentType P2ToContentType(byte pP1, byte pP2)
        {
            // P2 = 0xFF marks a header line under every P1. For example, P1 = 207 with P2 = 0xFF
            // gives Header and is never passed to DrawerReportP2.
            if (pP2 == 0xFF)
                return P2ContentType.Header;
            // P2 = 0xC0 is a log message link under every P1, so it is checked before any P1
            // range.
            if (pP2 == (byte)0xC0)
                return P2ContentType.LogMessageLink;
            // Registration receipts: P1 0x50–0x7F plus 0x45. These are the same values
            // P1ToRecordType treats as the registration group.
            if ((pP1 >= (byte) 80 && pP1 <= (byte) 127) || pP1 == (byte) 69)
            {
                // 112 and 113 are clerk sign-in and sign-out records, where only P2 = 1 (Time)
                // carries meaning.
                if ((pP1 == (byte)112) || (pP1 == (byte)113))
                    return ClerkSignInSignOutP2(pP2);
                // 114 is a payment type transfer record, and only P2 = 1 is recognised.
                if ((pP1 == (byte)114))
                    return PaymentTypeTransferP2(pP2);
                // Every other registration P1, including 69, shares one P2 table of receipt line
                // kinds.
                return RegistrationP2(pP2);
            }
            // P1 161 lies inside the report range below, but that block has no case for 161 and
            // would give Unknown. The reset-total text line is therefore matched here first.
            if (pP1 == 161 && pP2 == 17)
                return P2ContentType.ResetTotalText;
            // P1 209 maps only P2 = 1 here. Any other P2 passes the remaining checks without a
            // match and ends as Unknown.
            if ((pP1 == 209))
            {
                if ((pP2 == (byte)1))
                    return P2ContentType.ECRSerial;
                if (pP2 == (byte)192)
                    return P2ContentType.LogMessageLink;
            }
            // Programming records use P1 1–51. P1 52 is handled by the command block further down
            // instead, even though P1ToRecordType counts it in its own 1–52 range.
            if ((pP1 >= (byte) 1 && pP1 <= (byte) 51))
            {
                // P1 1 has its own PLU programming table, which is finer than the generic
                // ProgrammingP2 table.
                if (pP1 == (byte)1)
                    return PluProgrammingP2(pP2);
                // For P1 17, only P2 = 21 maps directly. Any other P2 leaves the if/else chain and
                // reaches ProgrammingP2. For example, 17 with P2 = 21 gives MacroProgramming,
                // while 17 with P2 = 1 gives Description.
                if (pP1 == (byte)17)
                {
                    if (pP2 == (byte)21)
                        return P2ContentType.MacroProgramming;
                }
                else if (pP1 == (byte)6)
                    return KeyMappingP2(pP2);
                else if (pP1 == (byte)20)
                    return MemoryAllocationP2(pP2);
                // This is the generic programming table for every other P1 in 1–51, and for P1 17
                // when P2 is not 21.
                return ProgrammingP2(pP2);
            }
            // P1 175 (0xAF) recognises only P2 1 and 2. Other P2 values go on through the later
            // checks and end as Unknown.
            if ((pP1 == 175))
            {
                if (pP2 == (byte)1)
                    return P2ContentType.TaxID;
                if (pP2 == (byte)2)
                    return P2ContentType.TaxIDSet;
            }
            // P1 254 is checked before the 240–255 block because that block has no case for it.
            // Every P2 except 0xFF and 0xC0 therefore gives UnknownAdditionalInfoContent.
            if (pP1 == 254)
                return P2ContentType.UnknownAdditionalInfoContent;
            // P1 208 (0xD0) carries register information lines with P2 1–6. Any other P2 ends as
            // Unknown.
            if ((pP1 == 208))
            {
                if (pP2 == (byte)1)
                    return P2ContentType.ECRSerial;
                if (pP2 == (byte)2)
                    return P2ContentType.TaxID;
                if (pP2 == (byte)3)
                    return P2ContentType.TSEWorkingMode;
                if (pP2 == (byte)4)
                    return P2ContentType.ECRModel;
                if (pP2 == (byte)5)
                    return P2ContentType.ECRFirmware;
                if (pP2 == (byte)6)
                    return P2ContentType.KeyboardKeyType;
            }
            // Command and communication block: P1 240–255 plus 52. A P1 in this range without a
            // matching case, such as 249, leaves the block and returns Unknown at the end, because
            // the report range below does not include it.
            if ((pP1 >= (byte) 240 && pP1 <= (byte) 255) || pP1 == (byte) 52)
            {
                // 240, 241 and 242 share CommunicationP2, which also folds P2 values above 0x50
                // onto 0x01–0x10.
                if ((pP1 == (byte)240) || pP1 == (byte)241 || pP1 == (byte)242)
                    return CommunicationP2(pP2);
                // P1 255 marks commands that produce no receipt, and their P2 is a command code.
                if ((pP1 == (byte)255))
                    return GetCommandP2(pP2);
                // P1 243 holds individual TSE status values, one P2 code per value. A P2 not
                // listed, such as 8 or 9, ends as Unknown.
                if ((pP1 == (byte)243))
                {
                    if (pP2 == 0xFE)
                        return P2ContentType.ReceiptText;
                    if (pP2 == 1)
                        return P2ContentType.OpenTransactions;
                    if (pP2 == 2)
                        return P2ContentType.SignatureCounter;
                    if (pP2 == 3)
                        return P2ContentType.RegisteredClients;
                    if (pP2 == 4)
                        return P2ContentType.FreeDiscSpace;
                    if (pP2 == 5)
                        return P2ContentType.CertificateExpirationDate;
                    if (pP2 == 6)
                        return P2ContentType.TSEState;
                    if (pP2 == 7)
                        return P2ContentType.TSESerial;
                    if (pP2 == 10)
                        return P2ContentType.AdminPin;
                    if (pP2 == 11)
                        return P2ContentType.TimeAdminPin;
                    if (pP2 == 12)
                        return P2ContentType.PUK;
                }
                // P1 244 holds additional information lines, and several of its P2 values share a
                // content type.
                if ((pP1 == (byte)244))
                {
                    // Both 0xF1 and 1 give ConnectedWithPlusBox. They are tested before the
                    // broader checks further down in this block.
                    if (pP2 == (byte) 0xF1 || pP2 == (byte) 1)
                        return P2ContentType.ConnectedWithPlusBox;
                    if (pP2 == (byte) 0x60)
                        return P2ContentType.StatusClear;
                    if (pP2 == (byte) 0xFE)
                        return P2ContentType.InitializationEnd;

                    if (pP2 == (byte) 0xFF)
                        return P2ContentType.RamClear;                   

                    if (pP2 == 0x02)
                        return P2ContentType.MaybeNotImportantInformation;

                    if (pP2 <= (byte) 0x20 || pP2 <= (byte) 0x30)
                        return P2ContentType.MaybeNotImportantInformation;

                    if (pP2 == 0x05)
                        return P2ContentType.ProgrammingOptionValue;

                    if (pP2 == (byte) 0x4F)
                        return P2ContentType.MaybeNotImportantInformation;
                }
                // P1 245 always gives AnyProgrammingData, whatever its P2, except 0xFF and 0xC0,
                // which were handled at the top.
                if (pP1 == (byte) 245)
                    return P2ContentType.AnyProgrammingData;
                // P1 246 records a written report. P2 2–6 name the report, and any other P2 gives
                // UnknownReportWritten, so this P1 never reaches the final Unknown.
                if (pP1 == (byte) 246)
                {
                    if (pP2 == 0x02)
                        return P2ContentType.HourlyReportWritten;
                    if (pP2 == 0x03)
                        return P2ContentType.AllPluReportWritten;
                    if (pP2 == 0x04)
                        return P2ContentType.AllClerkReportWritten;
                    if (pP2 == 0x05)
                        return P2ContentType.AllDepartmentReportWritten;
                    if (pP2 == 0x06)
                        return P2ContentType.DayReportWritten;
                    return P2ContentType.UnknownReportWritten;
                }
                // P1 247 recognises only the storage ID (0x01) and the SD card sign-off and
                // sign-on codes (0x32, 0x33).
                if (pP1 == (byte) 247)
                {
                    if (pP2 == 0x01)
                        return P2ContentType.ExternalStorageID;
                    if (pP2 == 0x32)
                        return P2ContentType.SDCardSignOff;
                    if (pP2 == 0x33)
                        return P2ContentType.SDCardSignOn;
                }
                // P1 248 behaves like 245 and gives AnyProgrammingData for any P2.
                if (pP1 == (byte)248)
                    return P2ContentType.AnyProgrammingData;
                // P1 52 only makes sense with P2 = 1, which gives ECRSerialSet. Any other P2 with
                // 52 ends as Unknown.
                if ((pP1 == (byte)52) && (pP2 == 1))
                    return P2ContentType.ECRSerialSet;
            }
            // Reports: P1 128–207, the same range P1ToRecordType uses for its report group.
            if ((pP1 >= (byte) 128 && pP1 <= (byte) 207))
            {
                // The drawer report is tested before the generic 254 check, so P1 207 with P2 254
                // gives CountedPaymentType, not ReportCounter.
                if (pP1 == 207)
                    return DrawerReportP2(pP2);
                // For every other report P1, P2 254 is the report counter line, whatever the
                // report kind. For example, P1 130 with P2 254 gives ReportCounter before
                // FinancialReportP2 is consulted.
                if (pP2 == 254)
                    return P2ContentType.ReportCounter;
                // Financial reports: X and Z variants 130/131 and 146/147, plus 167 and 168.
                // P1ToRecordType has no case for 167, so those records get RecordType Unknown but
                // still a financial content type.
                if ((pP1 == 146 || pP1 == 147 || pP1 == 130 || pP1 == 131)
                    || (pP1 == 167 || pP1 == 168))
                    return FinancialReportP2(pP2);
                // Department reports: 138/139 and 154/155.
                if ((pP1 == 138 || pP1 == 139 || pP1 == 154 || pP1 == 155))
                    return GetDepartmentReport(pP2);
                // PLU reports: 134/135 and 150/151.
                if ((pP1 == 150 || pP1 == 151 || pP1 == 134 || pP1 == 135))
                    return PluReportP2(pP2);
                // Hourly reports: 132/133 and 148/149.
                if ((pP1 == 149 || pP1 == 148 || pP1 == 133 || pP1 == 132))
                    return HourlyReportP2(pP2);
                // P1 140 uses DayReportP2, which returns the same content type for every P2.
                if ((pP1 == 140))
                    return DayReportP2(pP2);
                // Stock PLU reports: 141 and 157.
                if ((pP1 == 141 || pP1 == 157))
                    return StockPluReportP2(pP2);
                // Clerk reports: 136/137 and 152/153.
                if ((pP1 == 136 || pP1 == 137 || pP1 == 152 || pP1 == 153))
                    return ClerkReportP2(pP2);
                // Open table reports: 143 and 159.
                if ((pP1 == 143 || pP1 == 159))
                    return OpenTableReportP2(pP2);
                // P1 145 takes one fixed content type for every P2 not already caught above: 0xFF,
                // 0xC0 and 254.
                if ((pP1 == 145))
                    return P2ContentType.CalculatedDrawerValueSpecificPaymentType;
            }

            // This is reached by any P1 outside every block, and by any P1 whose block had no case
            // for this P2.
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only P2 = 1 marks a transfer line. Any other P2 gives Unknown.
        /// </summary>
        private static P2ContentType PaymentTypeTransferP2(byte pP2)
        {
            if (pP2 == (byte)1)
                return P2ContentType.PaymentTransfer;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Ignores P2 entirely, so every P1 20 record has the same content type.
        /// </summary>
        private static P2ContentType MemoryAllocationP2(byte pP2)
        {
            return P2ContentType.GeneralMemmoryAllocation;
        }

        /// <summary>
        /// Ignores P2, so every P2 under P1 140 is a day turnover measure.
        /// </summary>
        private static P2ContentType DayReportP2(byte pP2)
        {
            return P2ContentType.TurnoverDayMeasure;
        }

        /// <summary>
        /// Only P2 = 1, the table information line, is recognised.
        /// </summary>
        private static P2ContentType OpenTableReportP2(byte pP2)
        {
            if (pP2 == (byte)1)
                return P2ContentType.TableInformation;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only P2 = 1, the time line, is recognised for sign-in and sign-out records.
        /// </summary>
        private static P2ContentType ClerkSignInSignOutP2(byte pP2)
        {
            if (pP2 == (byte)1)
                return P2ContentType.Time;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Key mapping table for P1 6: P2 1 is text, 5–9 are status and 14 is price. Values such as
        /// 2–4, which ProgrammingP2 would treat as group programming, give Unknown here.
        /// </summary>
        private static P2ContentType KeyMappingP2(byte pP2)
        {
            switch (pP2)
            {
                case (byte) 1:
                    return P2ContentType.FunctionTextProgramming;
                case (byte)5:
                case (byte)6:
                case (byte)7:
                case (byte)8:
                case (byte)9:
                    return P2ContentType.FunctionStatusProgramming;
                case (byte)14:
                    return P2ContentType.FunctionPricePropgramming;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// PLU programming table for P1 1. Neighbouring codes are grouped: 2–4 are department
        /// links, 5–11 are status, 12–13 are chaining and 14–18 are price. For example, P2 = 16
        /// gives PluPriceProgramming, while P2 = 19 has no case and gives Unknown.
        /// </summary>
        private static P2ContentType PluProgrammingP2(byte pP2)
        {
            switch (pP2)
            {
                case (byte)1:
                    return P2ContentType.PluTextProgramming;
                case (byte)2:
                case (byte)3:
                case (byte)4:
                    return P2ContentType.DepartmentLink;
                case (byte)5:
                case (byte)6:
                case (byte)7:
                case (byte)8:
                case (byte)9:
                case (byte)10:
                case (byte)11:
                    return P2ContentType.StatusProgramming;
                case (byte)13:
                case (byte)12:
                    return P2ContentType.ChainingPluProgramming;
                case (byte)14:
                case (byte)15:
                case (byte)16:
                case (byte)17:
                case (byte)18:
                    return P2ContentType.PluPriceProgramming;
                case (byte)20:
                    return P2ContentType.StockPlu;
                case (byte)22:
                    return P2ContentType.MinimumStockprogramming;
                case (byte)25:
                    return P2ContentType.MixAndMatchProgramming;
                case (byte)208:
                    return P2ContentType.PluRange;
                default:
                    return P2ContentType.Unknown;
            }
        }

        /// <summary>
        /// Has no Unknown result. P2 253 is the department total, and every other P2 is read as a
        /// gross department measure.
        /// </summary>
        private static P2ContentType GetDepartmentReport(byte pP2)
        {
            if (pP2 == (byte)253)
                return P2ContentType.DepartmentTotalMeasure;
            return P2ContentType.DepartmentGrossMeasure;
        }

        /// <summary>
        /// Drawer report lines for P1 207. P2 254 reaches this method because P2ToContentType tests
        /// P1 207 before its generic 254 check.
        /// </summary>
        private static P2ContentType DrawerReportP2(byte pP2)
        {
            if (pP2 == (byte)0x01)
                return P2ContentType.SimpleValueInput;
            if (pP2 == (byte)0x02)
                return P2ContentType.CalculatedDrawerValue;
            if (pP2 == (byte)0x03)
                return P2ContentType.DrawerDifferrence;
            if (pP2 == (byte)254)
                return P2ContentType.CountedPaymentType;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Only the stock PLU line (1) and code 49 are recognised.
        /// </summary>
        private static P2ContentType StockPluReportP2(byte pP2)
        {
            if (pP2 == (byte)1)
                return P2ContentType.StockPlu;
            if (pP2 == 49)
                return P2ContentType.UnkownStockPluReportInfo;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Registration line kinds by P2. Each check tests a different value, so their order does
        /// not affect the result even where codes are not in numeric order. Some codes share a
        /// kind: 18 and 19 give PayinPayOut, and 21, 22 and 28 give SubSum.
        /// </summary>
        private static P2ContentType RegistrationP2(byte pP2)
        {
            if (pP2 == (byte)1)
                return P2ContentType.TableNumber;
            if (pP2 == (byte)2)
                return P2ContentType.Plu;
            if (pP2 == (byte)3)
                return P2ContentType.Return;
            if (pP2 == (byte)4)
                return P2ContentType.PluVoid;
            if (pP2 == (byte)5)
                return P2ContentType.PercentualChargeDiscountOnItem;
            if (pP2 == (byte)6)
                return P2ContentType.AbsoluteChargeDiscountOnItem;
            if (pP2 == (byte)7)
                return P2ContentType.TaxRate;
            if (pP2 == (byte)12)
                return P2ContentType.ReceiptCancel;
            if (pP2 == (byte)13)
                return P2ContentType.PercentualChargeDiscountOnSum;
            if (pP2 == (byte)14)
                return P2ContentType.AbsoluteChargeDiscountOnSum;
            if (pP2 == (byte)15)
                return P2ContentType.CashPayment;
            if (pP2 == (byte)16)
                return P2ContentType.CreditPayment;
            if (pP2 == (byte)17)
                return P2ContentType.CheckPayment;
            if (pP2 == (byte)18)
                return P2ContentType.PayinPayOut;
            if (pP2 == (byte)19)
                return P2ContentType.PayinPayOut;
            if (pP2 == (byte)20)
                return P2ContentType.ChangeMoney;
            if (pP2 == (byte)21)
                return P2ContentType.SubSum;
            if (pP2 == (byte)22)
                return P2ContentType.SubSum;
            if (pP2 == (byte)23)
                return P2ContentType.AddCheck;
            if (pP2 == (byte)24)
                return P2ContentType.Promo;
            if (pP2 == (byte)25)
                return P2ContentType.Tip;
            if (pP2 == (byte)26)
                return P2ContentType.MarkerVoidMode;
            if (pP2 == (byte)28)
                return P2ContentType.SubSum;
            if (pP2 == (byte) 30)
                return P2ContentType.PartialReceiptsTotal;
            if (pP2 == (byte)35)
                return P2ContentType.OldBalance;
            if (pP2 == (byte)38)
                return P2ContentType.TableInformation;
            if (pP2 == (byte)41)
                return P2ContentType.NewBalance;
            if (pP2 == (byte)42)
                return P2ContentType.BalanceChanged;
            if (pP2 == (byte)32)
                return P2ContentType.GuestCheck;
            if (pP2 == (byte)46)
                return P2ContentType.ExtendedInvoice;
            if (pP2 == (byte)192)
                return P2ContentType.LogMessageLink;
            if (pP2 == (byte)193)
                return P2ContentType.ReceiptVerificationText;
            if (pP2 == (byte)241)
                return P2ContentType.MaybeNotImportantInformation;
            if (pP2 == (byte)243)
                return P2ContentType.ForeignCurrencyPayment;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Clerk report measures by P2. Single values and ranges are mixed, and the first match
        /// wins. Where a single value sits inside a later range, the single value takes precedence.
        /// Codes with no case, such as 0x0B, 0x0C or 0x0E, give Unknown.
        /// </summary>
        private static P2ContentType ClerkReportP2(byte pP2)
        {
            if (pP2 == (byte) 0x01)
                return P2ContentType.TotalTurnoverMeasure;
            if (pP2 == (byte) 0x02)
                return P2ContentType.TaxFreeMeasure;
            if (pP2 == (byte) 0x03)
                return P2ContentType.GrossMeasureTax1;
            if (pP2 == (byte) 0x04)
                return P2ContentType.GrossMeasureTax2;
            if (pP2 == (byte) 0x05)
                return P2ContentType.GrossMeasureTax3;
            if (pP2 == (byte) 0x06)
                return P2ContentType.GrossMeasureTax4;

            if (pP2 == (byte) 0x07)
                return P2ContentType.NetAmountMesaureTax1;
            if (pP2 == (byte) 0x08)
                return P2ContentType.NetAmountMesaureTax2;
            if (pP2 == (byte) 0x09)
                return P2ContentType.NetAmountMesaureTax3;
            if (pP2 == (byte) 0x0A)
                return P2ContentType.NetAmountMesaureTax4;

            if (pP2 == (byte) 0x0D)
                return P2ContentType.TotalDrawerValueMeasure;

            // Nine codes, 0x0F to 0x17, all count as charge or discount measures.
            if (pP2 >= (byte) 0x0F && pP2 <= (byte) 0x17)
                return P2ContentType.ChargeDiscountMeasure;

            if (pP2 == (byte) 0x18)
                return P2ContentType.ReturnAmountMeasure;
            if (pP2 == (byte) 0x19)
                return P2ContentType.InstantCancelMeasure;
            if (pP2 == (byte) 0x1A)
                return P2ContentType.RowCancelMeasure;
            if (pP2 == (byte) 0x1B)
                return P2ContentType.VoidModeCancelMeasure;
            if (pP2 == (byte) 0x1C)
                return P2ContentType.ReceiptCancelMeasure;

            if (pP2 == (byte) 0x1D)
                return P2ContentType.TotalGrossMeasure;
            if (pP2 == (byte) 0x1E)
                return P2ContentType.TotalCashMeasure;
            if (pP2 == (byte) 0x1F)
                return P2ContentType.TotalCheckMeasure;

            // 0x20–0x22 are pay-in measures and 0x23–0x25 are payout measures, three codes each.
            if (pP2 >= (byte)0x20 && pP2 <= (byte)0x22)
                return P2ContentType.PayInMeasure;
            if (pP2 >= (byte)0x23 && pP2 <= (byte)0x25)
                return P2ContentType.PayoutMeasure;

            if (pP2 == (byte)0x26)
                return P2ContentType.SalesNeutralMeasure;

            if (pP2 == (byte)0x27)
                return P2ContentType.CashInDrawerMeasure;
            if (pP2 == (byte)0x28)
                return P2ContentType.CheckInDrawerMeasure;
            // Tested before the 0x29–0x30 range, so 0x2B gives CashInDrawerMeasure. Neighbours
            // such as 0x2A or 0x2C give CreditInDrawerMeasure.
            if (pP2 == (byte)0x2B)
                return P2ContentType.CashInDrawerMeasure;
            if (pP2 >= (byte)0x29 && pP2 <= (byte)0x30)
                return P2ContentType.CreditInDrawerMeasure;
            // Tested before the 0x31–0x38 range, so 0x37 gives TotalDrawerValueMeasure. 0x36 and
            // 0x38 give ForeignCurrencyPaymentMeasure.
            if (pP2 == (byte)0x37)
                return P2ContentType.TotalDrawerValueMeasure;
            if (pP2 >= (byte)0x31 && pP2 <= (byte)0x38)
                return P2ContentType.ForeignCurrencyPaymentMeasure;

            if (pP2 == (byte)0x39)
                return P2ContentType.TotalDrawerValueMeasure;
            if (pP2 == (byte)0x3A)
                return P2ContentType.PromoMeasure;
            if (pP2 == (byte)0x3B)
                return P2ContentType.WasteMeasure;
            if (pP2 == (byte)0x3C)
                return P2ContentType.TrainingTotalMeasure;
            if (pP2 == (byte)0x3D)
                return P2ContentType.NoSalesMeasure;
            if (pP2 == (byte)0x3E)
                return P2ContentType.PBalMeasure;
            if (pP2 == (byte)0x3F)
                return P2ContentType.BalanceForwardMeasure;
            if (pP2 == (byte)0x40)
                return P2ContentType.GuestMeasure;
            if (pP2 == (byte)0x41)
                return P2ContentType.ChecksPaidMeasure;
            if (pP2 == (byte)0x42)
                return P2ContentType.ServiceAmount;
            if (pP2 == (byte)0x43)
                return P2ContentType.MixAndMatchMeasure;
            if (pP2 == (byte) 0x44)
                return P2ContentType.NoSalesMeasure;

            if (pP2 == (byte) 0x98)
                return P2ContentType.ClerkPluMeasure;
            if (pP2 == (byte) 0x99)
                return P2ContentType.ClerkEntryType;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Generic programming table used for P1 2–51 other than 6 and 20, and for P1 17 without P2
        /// 21. The price range 0x0E–0x12 is tested last, so 0x11, matched earlier, gives
        /// MacroProgramming, while 0x10 gives PriceProgramming.
        /// </summary>
        private static P2ContentType ProgrammingP2(byte pP2)
        {
            if (pP2 == 0x01)
                return P2ContentType.Description;
            if (pP2 >= 0x02 && pP2 <= 0x04)
                return P2ContentType.PluGroupProgramming;
            if (pP2 >= 0x05 && pP2 <= 0x0B)
                return P2ContentType.StatusProgramming;
            if (pP2 == 0x0D || pP2 == 0x0C)
                return P2ContentType.LinkPlu;
            if (pP2 == 0x13)
                return P2ContentType.Code;
            if (pP2 == 0x14)
                return P2ContentType.AmountQuantity;
            if (pP2 == 0x15)
                return P2ContentType.MacroProgramming;
            if (pP2 == 0x16)
                return P2ContentType.MinimumStockprogramming;
            if (pP2 == 0x17)
                return P2ContentType.TaxRate;
            if (pP2 == 0x05)
                return P2ContentType.ProgrammingOptionValue;
            if (pP2 == 0x11)
                return P2ContentType.MacroProgramming;
            if (pP2 == 0x40)
                return P2ContentType.DateSetting;
            if (pP2 == 0x41)
                return P2ContentType.TimeSetting;
            if (pP2 >= 0x0E && pP2 <= 0x12)
                return P2ContentType.PriceProgramming;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Communication lines for P1 240–242. Both end markers are tested first, before any
        /// shifting of the value.
        /// </summary>
        private static P2ContentType CommunicationP2(byte pP2)
        {
            if (pP2 == (byte)0xfe)
                return P2ContentType.CommunicationEnd;
            if (pP2 == (byte)0x4f)
                return P2ContentType.CommunicationEnd;

            // Values above 0x50 are shifted down by 0x50, so 0x51–0x60 map to the same kinds as
            // 0x01–0x10. For example, 0x53 becomes 0x03, which gives TaxProgrammingTransferedUp.
            // Values 0x11–0x50 stay unshifted and, apart from 0x4F, give Unknown. The earlier 0xFE
            // check keeps that code from becoming 0xAE.
            var value = pP2;
            if (value > (byte)0x10 && value > (byte)0x50)
                value -= (byte)0x50;

            if (value == 0x01)
                return P2ContentType.PluProgrammingTransferedUp;
            if (value == 0x02)
                return P2ContentType.PluGroupProgrammingTransferedUp;
            if (value == 0x03)
                return P2ContentType.TaxProgrammingTransferedUp;
            if (value == 0x04)
                return P2ContentType.SystemProgrammingTransderedUp;
            if (value == 0x05)
                return P2ContentType.PrinterProgrammingTransferedUp;
            if (value == 0x06)
                return P2ContentType.FunctionProgrammingTransferedUp;
            if (value == 0x07)
                return P2ContentType.ClerkProgrammingTransferedUp;
            if (value == 0x08 || value == 0x09 || value == 0x0A)
                return P2ContentType.LogoTransferedUp;
            if (value == 0x0B)
                return P2ContentType.StockValuesTransferedUp;
            if (value == 0x0C)
                return P2ContentType.MacroProgrammingTransferedUp;
            if (value== 0x0D)
                return P2ContentType.MiscProgrammingTransferedUp;
            if (value == 0x0E)
                return P2ContentType.ProgrammingMnMTRansferedUp;
            if (value == 0x0F)
                return P2ContentType.MemoryProgrammingTransferedUp;
            if (value==0x10)
                return P2ContentType.ModelProgrammingTransferedUp;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Hourly report lines. The 24 codes 0x01–0x18 are each time-span measures, 0xFD is the
        /// total, and 49 is a separate info line.
        /// </summary>
        private static P2ContentType HourlyReportP2(byte pP2)
        {
            if (pP2 >= 0x01 && pP2<=0x18)
                return P2ContentType.HourlyReportTimeSpanMeasure;
            if (pP2 == (byte)0xFD)
                return P2ContentType.HourlyReportTotalMeasure;
            if (pP2 == 49)
                return P2ContentType.UnknownHourlyReportInfo;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// PLU report lines: 1 is a PLU entry, 0xFD is the report total and 49 is an info line.
        /// Anything else gives Unknown.
        /// </summary>
        private static P2ContentType PluReportP2(byte pP2)
        {
            if (pP2 == 0x01)
                return P2ContentType.ReportPlu;
            if (pP2 == 0xFD)
                return P2ContentType.PluReportTotal;

            if (pP2 == 49)
                return P2ContentType.UnknownPluReportInfo;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Financial report measures by P2 for P1 130, 131, 146, 147, 167 and 168. The first match
        /// wins. Single values placed before an overlapping range take precedence over that range.
        /// </summary>
        private static P2ContentType FinancialReportP2(byte pP2)
        {
            if (pP2 == 0x01)
                return P2ContentType.PositivePluTotal;
            if (pP2 == 0x02)
                return P2ContentType.NegativePluTotal;
            if (pP2 == 0x03)
                return P2ContentType.AdjustedTotal;
            if (pP2 == 0x04)
                return P2ContentType.TaxFreeMeasure;
            if (pP2 == 0x05)
                return P2ContentType.Tax1Sales;
            if (pP2 == 0x06)
                return P2ContentType.Tax2Sales;
            if (pP2 == 0x07)
                return P2ContentType.Tax3Sales;
            if (pP2 == 0x08)
                return P2ContentType.Tax4Sales;
            if (pP2 == 0x09)
                return P2ContentType.TaxAmountMeasureTax1;
            if (pP2 == 0x0A)
                return P2ContentType.TaxAmountMeasureTax2;
            if (pP2 == 0x0B)
                return P2ContentType.TaxAmountMeasureTax3;
            if (pP2 == 0x0C)
                return P2ContentType.TaxAmountMeasureTax4;
            if (pP2 == 0x0D)
                return P2ContentType.NetAmountMesaureTax1;
            if (pP2 == 0x0E)
                return P2ContentType.NetAmountMesaureTax2;
            if (pP2 == 0x0F)
                return P2ContentType.NetAmountMesaureTax3;
            if (pP2 == 0x10)
                return P2ContentType.NetAmountMesaureTax4;
            // 0x11–0x15, and 0x16–0x1A further down apart from 0x19, count as charge or discount
            // measures. For example, 0x1A gives ChargeDiscountMeasure.
            if (pP2 >= 0x11 && pP2 <= 0x15)
                return P2ContentType.ChargeDiscountMeasure;
            // Tested before the 0x16–0x1A range, so 0x19 gives NetSalesTotal, not a charge or
            // discount measure.
            if (pP2 == 0x19)
                return P2ContentType.NetSalesTotal;
            if (pP2 >= 0x16 && pP2 <= 0x1A)
                return P2ContentType.ChargeDiscountMeasure;
            if (pP2 == 0x1B)
                return P2ContentType.ReturnAmountMeasure;
            if (pP2 == 0x1C)
                return P2ContentType.InstantCancelMeasure;
            if (pP2 == 0x1D)
                return P2ContentType.InstantCancelMeasure;
            if (pP2 == 0x1E)
                return P2ContentType.VoidModeCancelMeasure;
            if (pP2 == 0x1F)
                return P2ContentType.ReturnAmountMeasure;
            if (pP2 == 0x19)
                return P2ContentType.TotalNetAmountMeasure;
            if (pP2 == 0x20)
                return P2ContentType.GrossSalesMeasure;
            if (pP2 == 0x21)
                return P2ContentType.CashSalesMeasure;
            if (pP2 == 0x22)
                return P2ContentType.VoidModeCancelMeasure;
            if (pP2 == 0x23)
                return P2ContentType.ReceiptCancelMeasure;
            if (pP2 == 0x24)
                return P2ContentType.GrossSalesMeasure;
            if (pP2 == 0x25)
                return P2ContentType.CashPayment;
            if (pP2 == 0x26)
                return P2ContentType.CheckPayment;
            if (pP2 == 0x27)
                return P2ContentType.PayInMeasure;
            if (pP2 >= 0x23 && pP2 <= 0x25)
                return P2ContentType.PayInMeasure;
            if (pP2 >= 0x26 && pP2 <= 0x28)
                return P2ContentType.PayoutMeasure;
            if (pP2 == 0x29)
                return P2ContentType.SalesNeutralMeasure;
            if (pP2 == 0x2A)
                return P2ContentType.PayoutMeasure;
            if (pP2 == 0x2B)
                return P2ContentType.PayoutMeasure;
            if (pP2 == 0x2C)
                return P2ContentType.NoSalesMeasure;
            // 0x2E and 0x31 are tested before the 0x2E–0x35 range and give CheckInDrawerMeasure.
            // 0x2D is matched just below as cash. The other codes in 0x2F–0x35 give
            // CreditInDrawerMeasure.
            if (pP2 == 0x2E)
                return P2ContentType.CheckInDrawerMeasure;
            if (pP2 == 0x31)
                return P2ContentType.CheckInDrawerMeasure;
            if (pP2 == 0x2D)
                return P2ContentType.CashInDrawerMeasure;
            if (pP2 >= 0x2E && pP2 <= 0x35)
                return P2ContentType.CreditInDrawerMeasure;
            // 0x3B–0x3D give CreditSalesMeasure because they are tested before the 0x36–0x3D
            // range. Only 0x36–0x3A reach ChargeDiscountGrossAmountMeasure.
            if (pP2 == 0x3B)
                return P2ContentType.CreditSalesMeasure;
            if (pP2 == 0x3C)
                return P2ContentType.CreditSalesMeasure;
            if (pP2 == 0x3D)
                return P2ContentType.CreditSalesMeasure;
            if (pP2 >= 0x36 && pP2 <= 0x3D)
                return P2ContentType.ChargeDiscountGrossAmountMeasure;
            // Tested before the 0x3E–0x45 range, so 0x44 gives TotalDrawerValueMeasure. For
            // example, 0x40 gives ForeignCurrencyInDrawerMeasure.
            if (pP2 == 0x44)
                return P2ContentType.TotalDrawerValueMeasure;
            if (pP2 >= 0x3E && pP2 <= 0x45)
                return P2ContentType.ForeignCurrencyInDrawerMeasure;
            if (pP2 == 0x46)
                return P2ContentType.TotalDrawerValueMeasure;
            if (pP2 == 0x47)
                return P2ContentType.TotalDrawerValueMeasure;
            if (pP2 == 0x48)
                return P2ContentType.WasteMeasure;
            if (pP2 == 0x49)
                return P2ContentType.WasteMeasure;
            if (pP2 == 0x4A)
                return P2ContentType.MixAndMatchMeasure;
            if (pP2 == 0x4B)
                return P2ContentType.NegativeGTMeasure;
            if (pP2 == 0x4C)
                return P2ContentType.PBalMeasure;
            if (pP2 == 0x4D)
                return P2ContentType.BalanceForwardMeasure;
            if (pP2 == 0x4E)
                return P2ContentType.GuestMeasure;
            if (pP2 == 0x4F)
                return P2ContentType.ChecksPaidMeasure;
            if (pP2 == 0x50)
                return P2ContentType.ServiceAmount;
            if (pP2 == 0x51)
                return P2ContentType.GrandTotalMeasure;
            if (pP2 == 0x52)
                return P2ContentType.ChecksPaidMeasure;
            if (pP2 == 0x53)
                return P2ContentType.GrandTotalMeasure;
            if (pP2 == 0x54)
                return P2ContentType.GrandTotalMeasure;
            if (pP2 == 0x55)
                return P2ContentType.BalanceForwardMeasure;
            if (pP2 == 0x57)
                return P2ContentType.PBalMeasure;
            if (pP2 == 0x58)
                return P2ContentType.ChecksPaidMeasure;
            if (pP2 == 0x59)
                return P2ContentType.NewBalance;
            if (pP2 == 0x5D)
                return P2ContentType.GrandTotalMeasure;

            // Counted cash (0xC1) and the cash difference (0xD1) lie far above the main table.
            // Gaps such as 0x56 or 0x5A–0x5C give Unknown.
            if (pP2 == 0xC1)
                return P2ContentType.CountedCashInDrawerMeasure;
            if (pP2 == 0xD1)
                return P2ContentType.CashInDrawerDifferenceMeasure;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Command codes for P1 255 records, which produce no receipt. Codes without a case, such
        /// as 0x06, give Unknown.
        /// </summary>
        private static P2ContentType GetCommandP2(byte pP2)
        {
            if (pP2 == 0x01)
                return P2ContentType.ECRPowerOn;
            if (pP2 == 0x02)
                return P2ContentType.ECRSerialSet;
            if (pP2 == 0x03)
                return P2ContentType.TaxIDSet;
            if (pP2 == 0x04)
                return P2ContentType.TSEWorkingMode;
            if (pP2 == 0x05)
                return P2ContentType.CopyFiscalJournalToExternalMedium;
            if (pP2 == 0xF1)
                return P2ContentType.ECRConnect;
            if (pP2 == 0xF2)
                return P2ContentType.ECRDisconnect;
            if (pP2 == 0xF3)
                return P2ContentType.ECRReconnect;
            if (pP2 == 0xF5)
                return P2ContentType.EJAllDeleted;
            if (pP2 == 0x07)
                return P2ContentType.DisconnectionMark;
            return P2ContentType.Unknown;
        }

        /// <summary>
        /// Maps P1 alone to a record type. 0xAF and 0xD1 are tested on their own because they fall
        /// outside every range block below. Values outside all blocks, such as 0x00, 0x35–0x44 or
        /// 0xD2–0xEF, give Unknown.
        /// </summary>
        private static P1ContentType P1ToRecordType(byte pP1)
        {
            if (pP1 == (byte)0xAF)
                return P1ContentType.TaxIDChangedReceipt;
            if (pP1 == (byte) 0xD1)
                return P1ContentType.RamClear;
            // Programming range 1–52. Unlike the other blocks, every unlisted P1 here ends as
            // Programming rather than Unknown.
            if ((pP1 >= (byte) 1 && pP1 <= (byte) 52))
            {
                if ((pP1 == (byte) 1))
                    return P1ContentType.PluSetting;
                if ((pP1 == (byte) 2))
                    return P1ContentType.PluGroupSetting;
                if ((pP1 == (byte) 3))
                    return P1ContentType.TaxrateSetting;

                if ((pP1 == (byte) 6))
                    return P1ContentType.FunctionKeyMapping;
                if ((pP1 == (byte) 7))
                    return P1ContentType.ClerkSetting;
                if ((pP1 == (byte) 8))
                    return P1ContentType.HeaderLineSetting;
                if ((pP1 == (byte) 9))
                    return P1ContentType.FinancialReportHeaderLineSetting;
                if ((pP1 == (byte) 10))
                    return P1ContentType.ClerkReportHeaderLineSetting;
                if ((pP1 == (byte) 11))
                    return P1ContentType.PluStockSetting;
                if ((pP1 == (byte) 12))
                    return P1ContentType.KeyboardMapping;
                if ((pP1 == (byte)13))
                    return P1ContentType.ComportSettingCom1;
                if ((pP1 == (byte)14))
                    return P1ContentType.ComportSettingCom2;
                if ((pP1 == (byte)15))
                    return P1ContentType.ComportSettingCom3;
                if ((pP1 == (byte)16))
                    return P1ContentType.ComportSettingCom4;
                if ((pP1 == (byte) 17))
                    return P1ContentType.MacroProgrammingReceipt;
                if ((pP1 == (byte) 18))
                    return P1ContentType.MiscProgramming;
                if ((pP1 == (byte) 20))
                    return P1ContentType.MemoryAllocation;
                if ((pP1 == (byte) 21))
                    return P1ContentType.MixAndMatchProgramming;
                if ((pP1 == (byte) 22))
                    return P1ContentType.NluProgramming;
                if ((pP1 == (byte) 0x1A))
                    return P1ContentType.DeletePlu;
                if ((pP1 == (byte) 0x1F))
                    return P1ContentType.MemoryAllocationFailed;
                if ((pP1 == (byte) 0x21))
                    return P1ContentType.SystemProgramming;
                if ((pP1 == (byte) 0x22))
                    return P1ContentType.ReceiptPrintSetting;
                if ((pP1 == (byte) 0x23))
                    return P1ContentType.ReportSetting;
                if ((pP1 == (byte) 0x24))
                    return P1ContentType.TaxSystemSetting;
                if ((pP1 == (byte) 0x25))
                    return P1ContentType.ForeignCurrencySetting;
                if ((pP1 == (byte) 0x26))
                    return P1ContentType.NumberhandlingSetting_Rounding;
                if ((pP1 == (byte) 0x27))
                    return P1ContentType.GraphicalHeaderSetting;
                if ((pP1 == (byte) 0x28))
                    return P1ContentType.KitchenPrinterSetting;
                if ((pP1 == (byte) 0x29))
                    return P1ContentType.BarcodeProgramming;
                if ((pP1 == (byte) 0x2A))
                    return P1ContentType.ElectronicJournalProgrammingOption;
                if ((pP1 == (byte) 0x2F))
                    return P1ContentType.ComportScan;
                if ((pP1 == (byte) 0x30))
                    return P1ContentType.PrinterTest;
                if ((pP1 == (byte) 0x31))
                    return P1ContentType.PluScanned;
                if ((pP1 == (byte) 0x32))
                    return P1ContentType.DallasReaderTest;
                if ((pP1 == (byte) 0x33))
                    return P1ContentType.HardwareTest;
                // P1 52 gives AdditionalInfoReceipt, the same record type as 0xF4 further down.
                if ((pP1 == (byte) 0x34))
                    return P1ContentType.AdditionalInfoReceipt;
                // This is the fallback for unlisted codes in 1–52, such as 4, 5 or 19.
                return P1ContentType.Programming;
            }
            // Registration range. An unlisted code here, such as 0x60, leaves the block and ends
            // as Unknown.
            if ((pP1 >= (byte) 0x50 && pP1 <= (byte) 0x7F)
                || pP1== (byte)0x45)
            {
                if (pP1 == (byte) 0x45)
                    return P1ContentType.ManagerModeTableBalanceReceipt;
                if (pP1 == (byte) 0x50)
                    return P1ContentType.RegistrationReceipt;
                if (pP1 == (byte) 0x51)
                    return P1ContentType.RegistrationReceipt;
                if (pP1 == (byte) 0x52)
                    return P1ContentType.TrainingReceipt;
                if (pP1 == (byte) 0x53)
                    return P1ContentType.TicketReceipt;
                if (pP1 == (byte) 0x54)
                    return P1ContentType.WasteReceipt;
                if (pP1 == (byte) 0x55)
                    return P1ContentType.CancelReceipt;
                if (pP1 == (byte) 0x5A)
                    return P1ContentType.TableBalanceChangedReceipt;
                if (pP1 == (byte) 0x5B)
                    return P1ContentType.TableBalanceReceipt;
                if (pP1 == (byte) 0x5C)
                    return P1ContentType.TableInvoice;
                if (pP1 == (byte) 0x5D)
                    return P1ContentType.TableSplitAddChange;
                if (pP1 == (byte) 0x5E)
                    return P1ContentType.OrderReceipt;
                if (pP1 == (byte) 0x70)
                    return P1ContentType.ClerkSignIn;
                if (pP1 == (byte) 0x71)
                    return P1ContentType.ClerkSignOut;
                if (pP1 == (byte) 0x72)
                    return P1ContentType.PaymentTypeTransfer;
                if (pP1 == (byte) 0x73)
                    return P1ContentType.NoSaleReceipt;
            }
            // Report range 0x80–0xCF. Mostly the X variants sit at 0x80–0x8F and the matching Z
            // variants 0x10 higher, for example 0x82 and 0x92 for financial X1 and Z1.
            if ((pP1 >= (byte) 0x80 && pP1 <= (byte) 0xCf))
            {
                if ((pP1 == (byte) 0x80))
                    return P1ContentType.FullEJReportX1;
                if ((pP1 == (byte) 0x81))
                    return P1ContentType.FullEJReportZ1;
                if ((pP1 == (byte) 0x82))
                    return P1ContentType.FinancialX1Report;
                if ((pP1 == (byte) 0x83))
                    return P1ContentType.FinancialX2Report;
                if ((pP1 == (byte) 0x84))
                    return P1ContentType.HourlyReportX1;
                if ((pP1 == (byte) 0x85))
                    return P1ContentType.HourlyReportX2;
                if ((pP1 == (byte) 0x86))
                    return P1ContentType.AllPluReportX1;
                if ((pP1 == (byte) 0x87))
                    return P1ContentType.AllPluReportX2;
                if ((pP1 == (byte) 0x88))
                    return P1ContentType.ClerkReportX1;
                if ((pP1 == (byte) 0x89))
                    return P1ContentType.ClerkReportX2;
                if ((pP1 == (byte) 0x8A))
                    return P1ContentType.AllDepartmentX1;
                if ((pP1 == (byte) 0x8B))
                    return P1ContentType.AllDepartmentX2;
                if ((pP1 == (byte) 0x8C))
                    return P1ContentType.DayX2Report;
                if ((pP1 == (byte) 0x8D))
                    return P1ContentType.StockX1Report;
                if ((pP1 == (byte) 0x8E))
                    return P1ContentType.MinimumStockReport;
                if ((pP1 == (byte) 0x8F))
                    return P1ContentType.OpenTableReportX1;
                if ((pP1 == (byte) 0x90))
                    return P1ContentType.XNotFoundPluReport;
                if ((pP1 == (byte) 0x91))
                    return P1ContentType.MoneyDeclarationReportX1;
                if ((pP1 == (byte) 0x92))
                    return P1ContentType.FinancialZ1Report;
                if ((pP1 == (byte) 0x93))
                    return P1ContentType.FinancialZ2Report;
                if ((pP1 == (byte) 0x94))
                    return P1ContentType.HourlyReportZ1;
                if ((pP1 == (byte) 0x95))
                    return P1ContentType.HourlyReportZ2;
                if ((pP1 == (byte) 0x96))
                    return P1ContentType.AllPluReportZ1;
                if ((pP1 == (byte) 0x97))
                    return P1ContentType.AllPluReportZ2;
                if ((pP1 == (byte) 0x98))
                    return P1ContentType.ClerkReportZ1;
                if ((pP1 == (byte) 0x99))
                    return P1ContentType.ClerkReportZ2;
                if ((pP1 == (byte) 0x9A))
                    return P1ContentType.AllDepartmentReportZ1;
                if ((pP1 == (byte) 0x9B))
                    return P1ContentType.AllDepartmentReportZ2;
                if ((pP1 == (byte) 0x9C))
                    return P1ContentType.DayZ2Report;
                if ((pP1 == (byte) 0x9D))
                    return P1ContentType.StockZ1Report;
                // 0x9F gives the same record type as 0x8F, OpenTableReportX1.
                if ((pP1 == (byte) 0x9F))
                    return P1ContentType.OpenTableReportX1;
                if ((pP1 == (byte) 0xA1))
                    return P1ContentType.ResetTotal;
                if ((pP1 == (byte) 0xA2))
                    return P1ContentType.ResetGrand;
                if ((pP1 == (byte) 0xA3))
                    return P1ContentType.ResetPlu;
                if ((pP1 == (byte) 0xCF))
                    return P1ContentType.DrawerReport;
                // 0xA8 is a training financial report. P2ToContentType sends it to the financial
                // table along with the other financial report codes.
                if ((pP1 == (byte) 0xA8))
                    return P1ContentType.FinancialZ1ReportTraining;
            }
            // 0xD0 is register information, matching the P1 208 P2 table in P2ToContentType.
            if (pP1 == (byte) 0xD0)
                return P1ContentType.CashregisterInfo;
            // Communication and command range. 0xFA–0xFD have no case and end as Unknown.
            if (pP1 >= (byte)0xf0 && pP1 <= (byte)0xff)
            {
                if (pP1 == (byte) 0xF0)
                    return P1ContentType.ProgrammingCommunicationCom;
                if (pP1 == (byte)0xF1)
                    return P1ContentType.ReportCommunicationCom;
                if (pP1 == (byte)0xF2)
                    return P1ContentType.ReportCommunicationComEnd;
                if (pP1 == (byte)0xF3)
                    return P1ContentType.TSEInfo;
                if (pP1 == (byte)0xF4)
                    return P1ContentType.AdditionalInfoReceipt;
                if (pP1 == (byte)0xF5)
                    return P1ContentType.ProgrammingCommunicationSDCard;
                if (pP1 == (byte)0xF6)
                    return P1ContentType.ReportCommunicationSDCard;
                if (pP1 == (byte)0xF7)
                    return P1ContentType.EJALL;
                if (pP1 == (byte) 0xF8)
                    return P1ContentType.ProgrammingDataLoadFromSDCard;
                if (pP1 == (byte)0xF9)
                    return P1ContentType.ReportDumpedToSDCard;
                if (pP1 == (byte) 0xFE)
                    return P1ContentType.UnknownAdditionalInfo;
                if (pP1 == (byte)0xFF)
                    return P1ContentType.CommandWithoutReceipt;
            }
            // This is returned for any P1 not matched by a single check or range block, and for
            // unlisted codes in the registration, report and command blocks.
            return P1ContentType.Unknown;
        }
    }
}
