/*
 * Answers classification and summing questions about cash-register journal records, where each
 * record's classification holds a P1 record type and a P2 content type. Predicates such as
 * IsTurnoverRelevantPosition, IsChargeDiscount and IsPluRecord decide which records count. The
 * summing methods use those predicates, then pick an amount column per record from QueryMode
 * (IXNOVIK or EjAll) and the record's column count, and add the parsed decimals. Many methods
 * return false, zero or an empty list for a null list, record, classification or content, but
 * IsItemPosition has no such checks and its callers guard it. The class holds no fields, so its
 * methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record.ContentTypes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper
{
    public static class P1P2BasedModelQueryHelper
    {
        #region Public methods
        /// <summary>
        /// Matches by enum name: the record type's name is lower-cased and searched for the
        /// substring "report", so FinancialZ1Report and any other member whose name contains Report
        /// counts, and renaming an enum member changes the result.
        /// </summary>
        public static bool IsReport(P1P2BasedRecord pRecord)
        {
            if(pRecord == null || pRecord.Classification == null)
            {
                return false;
            }
            if(pRecord.Classification.RecordType.ToString().ToLower().Contains("report"))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Unlike IsReport, this is an exact comparison with one record type; a null record or
        /// classification gives false.
        /// </summary>
        public static bool IsFinancialZ1(P1P2BasedRecord pRecord)
        {
            if(pRecord == null || pRecord.Classification == null)
            {
                return false;
            }
            return pRecord.Classification.RecordType == P1ContentType.FinancialZ1Report;
        }
        /// <summary>
        /// Finds the precalculated sum of all contained positions and returns it
        /// </summary>
        /// <param name="pRecords">P1P2 records to process</param>
        public static decimal GetTotalSumOfPositions(P1P2BasedRecordList pRecords, QueryMode pQueryMode, bool pFilterNonTaxableItems = false)
        {
            // A record adds nothing if it fails a null check, is not turnover relevant, is
            // filtered out, is too short for the chosen column or fails to parse, so a null or
            // empty list yields 0.
            decimal cumSum = 0;
            if (pRecords != null)
            {
                foreach (P1P2BasedRecord rec in pRecords)
                {
                    if(rec != null)
                    {
                        if(rec.Classification != null)
                        {
                            if (rec.Content != null)
                            {
                                if (IsTurnoverRelevantPosition(rec))
                                {
                                    // Column 4 is the default amount column; the branches below
                                    // move it for PLU records in IXNOVIK mode, for charge
                                    // discounts by column count, and for receipt cancels.
                                    int sumIndex = 4;

                                    // To find the actual sum of an item, we access the correct column and add it to the sum
                                    
                                    // plu records are prone to be not taxable. Filter those out.
                                    if(IsPluRecord(rec))
                                    {
                                        // The taxable flag sits in column 7 in IXNOVIK mode and
                                        // column 5 in P1P2 mode. Zero means not taxable.
                                        int contentIndex = pQueryMode == QueryMode.IXNOVIK ? 7 : 5;

                                        // In EjAll mode a PLU record keeps column 4; only IXNOVIK
                                        // moves its amount to column 6.
                                        if(pQueryMode == QueryMode.IXNOVIK)
                                        {
                                            sumIndex = 6;
                                        }

                                        // The taxable flag only matters when filtering is
                                        // requested; with pFilterNonTaxableItems false every PLU
                                        // record is summed whatever the flag says.
                                        if (rec.Content.GetContentAsInt(contentIndex) == 0 && pFilterNonTaxableItems)
                                        {
                                            continue;
                                        }
                                    }
                                    // same for charge discounts - two variants
                                    if(IsChargeDiscount(rec))
                                    {
                                        // Six-column charge discounts may carry an ADJUSTED or NOT
                                        // ADJUSTED marker in column 4, and then the amount sits
                                        // one column to the left. Example: a NOT ADJUSTED marker
                                        // gives sumIndex 3, and the record is skipped only when
                                        // filtering is on. The marker match is exact and
                                        // case-sensitive.
                                        if(rec.Content.Count == 6)
                                        {
                                            sumIndex = 4;
                                            string val = rec.Content.GetContentAsString(sumIndex);
                                            if(val == "ADJUSTED" || val == "NOT ADJUSTED")
                                            {
                                                sumIndex -= 1;
                                                if(val == "NOT ADJUSTED" && pFilterNonTaxableItems)
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Other column counts map to fixed amount columns: 5
                                            // or 4 columns use column 3, 2 columns use column 1, 7
                                            // columns use column 4, and any other count uses
                                            // column 2.
                                            if (rec.Content.Count == 5)
                                            {
                                                sumIndex = 3;
                                            }
                                            else if(rec.Content.Count == 4)
                                            {
                                                sumIndex = 3;
                                            }
                                            else if(rec.Content.Count == 2)
                                            {
                                                sumIndex = 1;
                                            }
                                            else
                                            {
                                                // Table Information Record
                                                if(rec.Content.Count == 7)
                                                {
                                                    // In the seven-column layout the marker is read from
                                                    // column 5 while the amount stays in column 4; a NOT
                                                    // ADJUSTED marker drops the record only when
                                                    // filtering is on.
                                                    sumIndex = 4;
                                                    string val = rec.Content.GetContentAsString(5);
                                                    if ((val == "ADJUSTED" || val == "NOT ADJUSTED") && 
                                                        val == "NOT ADJUSTED" && pFilterNonTaxableItems)
                                                    {
                                                        continue;
                                                    }
                                                }
                                                else
                                                {
                                                    sumIndex = 2;
                                                }
                                            }
                                        }
                                    }
                                    else if(rec.IsReceiptCancelRecord())
                                    {
                                        // Records the record itself reports as receipt cancels
                                        // take their amount from column 2; this branch is reached
                                        // only when the record is not a charge discount.
                                        sumIndex = 2;
                                    }

                                    // Records with fewer than sumIndex + 1 columns are skipped
                                    // silently, with no note; for example a two-column Department
                                    // record keeps sumIndex 4 and adds nothing.
                                    if (rec.Content.Count >= sumIndex + 1)
                                    {
                                        decimal sum = 0;
                                        try
                                        {
                                            sum = rec.Content.GetContentAsDecimal(sumIndex);
                                        }
                                        catch(Exception e)
                                        {
                                            // A parse failure does not abort the total: a note is
                                            // attached to that record and summation continues with
                                            // the next one.
                                            rec.AddNote(NoteSender.Interpreter, "Unable to determine sum of position");
                                            continue;
                                        }
                                        cumSum += sum;
                                    }
                                }                            
                            }
                        }
                    }
                }
            }
            return cumSum;
        }
        /// <summary>
        /// Adds the tax amount of every TaxRate content record and ignores all other records; a
        /// null list gives 0.
        /// </summary>
        public static decimal GetTotalSumFromReceiptTaxes(P1P2BasedRecordList pReceiptRecords, QueryMode pQueryMode)
        {
            decimal cumSum = 0;
            if (pReceiptRecords != null)
            {
                foreach (P1P2BasedRecord rec in pReceiptRecords)
                {
                    if (rec != null)
                    {
                        if (rec.Classification != null)
                        {
                            if (rec.Content != null)
                            {
                                if (rec.Classification.ContentType == P2ContentType.TaxRate)
                                {
                                    // The tax amount is in column 4 for IXNOVIK and column 3 for
                                    // P1P2. A parse failure here is not caught and reaches the
                                    // caller.
                                    int sumIndex = pQueryMode == QueryMode.IXNOVIK ? 4 : 3;

                                    decimal sum = rec.Content.GetContentAsDecimal(sumIndex);

                                    cumSum += sum;
                                }
                            }
                        }
                    }
                }
            }
            return cumSum;
        }
        /// <summary>
        /// Returns the counter from the first ReportCounter record in list order and ignores any
        /// later ones. It returns 0 when none is found, so a missing counter cannot be told apart
        /// from a counter of zero.
        /// </summary>
        public static long GetReportNumber(P1P2BasedRecordList pRecord)
        {
            if(pRecord != null)
            {
                foreach(P1P2BasedRecord rec in pRecord)
                {
                    if(rec != null)
                    {
                        if(rec.Classification != null)
                        {
                            if(rec.Content != null)
                            {
                                if(rec.Classification.ContentType == P2ContentType.ReportCounter)
                                {
                                    return ParseReportCounterFromContent(rec.Content);
                                }
                            }
                        }
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Together with ChargeDiscountTypeToScope, this splits the four charge discount content
        /// types into a value type and a scope. Any other content type throws
        /// ArgumentOutOfRangeException; IsChargeDiscount accepts exactly these four types.
        /// </summary>
        public static ChargeDiscountValueType ChargeDiscountTypeToValueType(P2ContentType pType)
        {
            if(pType == P2ContentType.AbsoluteChargeDiscountOnSum ||
                pType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                return ChargeDiscountValueType.Absolute;
            }
            else if(pType == P2ContentType.PercentualChargeDiscountOnSum ||
                pType == P2ContentType.PercentualChargeDiscountOnItem)
            {
                return ChargeDiscountValueType.Percent;
            }
            throw new ArgumentOutOfRangeException();
        }
        /// <summary>
        /// Maps OnItem types to Item and OnSum types to Sum; for example
        /// PercentualChargeDiscountOnItem gives Item here and Percent from
        /// ChargeDiscountTypeToValueType.
        /// </summary>
        public static ChargeDiscountScope ChargeDiscountTypeToScope(P2ContentType pType)
        {
            if (pType == P2ContentType.PercentualChargeDiscountOnItem ||
                pType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                return ChargeDiscountScope.Item;
            }
            else if(pType == P2ContentType.PercentualChargeDiscountOnSum || 
                pType == P2ContentType.AbsoluteChargeDiscountOnSum)
            {
                return ChargeDiscountScope.Sum;
            }
            throw new ArgumentOutOfRangeException();
        }
        /// <summary>
        /// Reads column 0 as text. If it contains a z in either case, the piece after the first
        /// colon is parsed, so "Z:42" gives 42. A z with no colon gives 0, and a non-numeric piece
        /// after the colon makes long.Parse throw. Without a z, column 0 is read directly as a
        /// long.
        /// </summary>
        public static long ParseReportCounterFromContent(RecordContent pContent)
        {
            string contentString = pContent.GetContentAsString(0);
            if (contentString.ToLower().Contains("z"))
            {
                string[] splittedString = contentString.Split(':');
                if (splittedString.Length > 1)
                {
                    return long.Parse(splittedString[1]);
                }
            }
            else
            {
                return pContent.GetContentAsLong(0);
            }
            return 0;
        }
        /// <summary>
        /// A record counts toward turnover if it is an item position, a charge discount, or one of
        /// six further content types such as CancelReference and ReceiptCancel. The null checks
        /// come first because IsItemPosition reads the classification without checking it.
        /// </summary>
        public static bool IsTurnoverRelevantPosition(P1P2BasedRecord pRecord)
        {
            if(pRecord == null)
            {
                return false;
            }
            if (pRecord.Classification == null)
            {
                return false;
            }

            return (IsItemPosition(pRecord) ||
                IsChargeDiscount(pRecord) ||
                pRecord.Classification.ContentType == P2ContentType.CancelReference ||
                pRecord.Classification.ContentType == P2ContentType.TakeOutPluNegative ||
                pRecord.Classification.ContentType == P2ContentType.PluOffert ||
                pRecord.Classification.ContentType == P2ContentType.LinkPlu ||
                pRecord.Classification.ContentType == P2ContentType.Promo ||
                pRecord.Classification.ContentType == P2ContentType.ReceiptCancel);
        }
        /// <summary>
        /// Used by GetTotalSumOfPositions, IsTurnoverRelevantPosition and IsAccountablePosition. It
        /// matches the absolute and percentual discount types on a sum or on an item, and returns
        /// false on null.
        /// </summary>
        public static bool IsChargeDiscount(P1P2BasedRecord pRecord)
        {
            if(pRecord == null)
            {
                return false;
            }
            RecordClassification basedRecord = pRecord.Classification;
            if(basedRecord == null)
            {
                return false;
            }
            return (basedRecord.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum ||
                basedRecord.ContentType == P2ContentType.PercentualChargeDiscountOnSum ||
                basedRecord.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem ||
                basedRecord.ContentType == P2ContentType.PercentualChargeDiscountOnItem);
        }
        /// <summary>
        /// Has no null checks, so a null record or classification throws NullReferenceException.
        /// Both callers in this class test for null before calling it.
        /// </summary>
        public static bool IsItemPosition(P1P2BasedRecord pRecord)
        {
            RecordClassification item = pRecord.Classification;
            return (item.ContentType == P2ContentType.Plu ||
                item.ContentType == P2ContentType.NegativeDepartment ||
                item.ContentType == P2ContentType.NegativePlu ||
                item.ContentType == P2ContentType.Department ||
                item.ContentType == P2ContentType.PluVoid ||
                item.ContentType == P2ContentType.Return);
        }
        /// <summary>
        /// Linear scan that stops at the first record of the given content type; null entries and
        /// records without a classification are passed over, and a null list gives false.
        /// </summary>
        public static bool ContainsContentType(P2ContentType pType, P1P2BasedRecordList pRecords)
        {
            if(pRecords != null)
            {
                foreach(P1P2BasedRecord rec in pRecords)
                {
                    if(rec != null)
                    {
                        if(rec.Classification != null)
                        {
                            if(rec.Classification.ContentType == pType)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Covers receipt, instant and row cancels; IsAccountablePosition uses it, so all three
        /// cancel kinds count as accountable.
        /// </summary>
        public static bool IsCancelRecord(P1P2BasedRecord pLastRecord)
        {
            if(pLastRecord == null || pLastRecord.Classification == null)
            {
                return false;
            }
            RecordClassification type = pLastRecord.Classification;
            return (type.ContentType == P2ContentType.ReceiptCancel ||
                type.ContentType == P2ContentType.InstantCancel ||
                type.ContentType == P2ContentType.RowCancel);
        }
        /// <summary>
        /// Matches any content type whose enum name contains "payment" in any case, plus
        /// ChangeMoney by name; adding or renaming enum members therefore changes which types count
        /// as payments.
        /// </summary>
        public static bool IsPaymentContentType(P2ContentType pContentType)
        {
            return pContentType.ToString().ToLower().Contains("payment") ||
                pContentType == P2ContentType.ChangeMoney || 
                pContentType == P2ContentType.ForeignCurrencyPayment;
        }
        /// <summary>
        /// True when the content type is an ECR connect or reconnect, or when the record type is a
        /// command without receipt or a communication report; either half alone is enough.
        /// </summary>
        public static bool IsRecordWithoutHeader(P1P2BasedRecord pRecord)
        {
            if(pRecord == null || pRecord.Classification == null)
            {
                return false;
            }
            return (pRecord.Classification.ContentType == P2ContentType.ECRConnect ||
                pRecord.Classification.ContentType == P2ContentType.ECRReconnect ||
                pRecord.Classification.RecordType == P1ContentType.CommandWithoutReceipt ||
                pRecord.Classification.RecordType == P1ContentType.ReportCommunicationCom);
        }
        /// <summary>
        /// CancelReceipt and TableInvoice count as registration receipts alongside
        /// RegistrationReceipt; every other record type returns false.
        /// </summary>
        public static bool IsRegistrationReceipt(P1ContentType pRecordType)
        {
            switch (pRecordType)
            {
                case P1ContentType.CancelReceipt:
                case P1ContentType.RegistrationReceipt:
                case P1ContentType.TableInvoice:
                    return true;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Only no-sale and additional-info receipts are treated as receipts without content; a
        /// null record or classification gives false.
        /// </summary>
        public static bool IsReceiptWithoutContent(P1P2BasedRecord pCurrentRecord)
        {
            if(pCurrentRecord == null || pCurrentRecord.Classification == null)
            {
                return false;
            }
            return (pCurrentRecord.Classification.RecordType == P1ContentType.NoSaleReceipt ||
                pCurrentRecord.Classification.RecordType == P1ContentType.AdditionalInfoReceipt);
        }
        /// <summary>
        /// Finds the precalculated sum of all contained payment methods
        /// </summary>
        /// <param name="pRecords">P1P2 records to process</param>
        /// <param name="pQueryMode">Flag determining the output format of the returned queried information</param>
        public static decimal GetTotalSumFromReceiptPayment(P1P2BasedRecordList pRecords, QueryMode pQueryMode)
        {
            // Unlike GetTotalSumOfPositions, this method does not catch parse failures here, so an
            // exception from GetContentAsDecimal ends the whole sum and reaches the caller.
            decimal cumSum = 0;
            if (pRecords == null) return cumSum;
            // Which records are summed is decided by the list's GetPaymentRecords; this method
            // adds no content-type check of its own beyond telling foreign currency and change
            // money apart.
            P1P2BasedRecordList payRecords = pRecords.GetPaymentRecords();
            if (payRecords != null)
            {
                // Iterate through all records inside the content of this header
                foreach (P1P2BasedRecord payRecord in payRecords)
                {
                    if (payRecord != null)
                    {
                        if (payRecord.Classification != null)
                        {
                            if (payRecord.Content != null)
                            {
                                // Foreign currency payments keep the amount at column 4 in P1P2
                                // mode and column 5 in IXNOVIK mode.
                                if (payRecord.IsForeignCurrencyPayment())
                                {
                                    int sumIndex = 4;
                                    if (pQueryMode == QueryMode.IXNOVIK)
                                    {
                                        sumIndex = 5;
                                    }
                                    cumSum += payRecord.Content.GetContentAsDecimal(sumIndex);
                                }
                                else if (payRecord.IsChangeMoney())
                                {
                                    int sumIndex = 2;
                                    // In P1P2 mode the amount is at column 2, or at column 1 when
                                    // the record has only two columns. IXNOVIK mode always uses
                                    // column 1.
                                    if (pQueryMode == QueryMode.EjAll)
                                    {
                                        if (payRecord.Content != null)
                                        {
                                            if (payRecord.Content.Count == 2)
                                            {
                                                sumIndex = 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sumIndex = 1;
                                    }
                                    cumSum += payRecord.Content.GetContentAsDecimal(sumIndex);
                                }
                                else
                                {
                                    // All other payment records follow the change-money column
                                    // rule. In EjAll mode they use column 2, or column 1 when the
                                    // record has exactly two columns; IXNOVIK mode uses column 1.
                                    // For example a two-column EjAll payment record reads column
                                    // 1.
                                    int sumIndex = 2;
                                    if (pQueryMode == QueryMode.EjAll)
                                    {
                                        if (payRecord.Content != null)
                                        {
                                            if (payRecord.Content.Count == 2)
                                            {
                                                sumIndex = 1;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        sumIndex = 1;
                                    }
                                    cumSum += payRecord.Content.GetContentAsDecimal(sumIndex);
                                }
                            }
                        }
                    }
                }
            }
            return cumSum;
        }
        public static P1P2BasedRecordList GetPluRecords(P1P2BasedModel pP1P2BasedModel, int pPLUID, string pPLUName)
        {
            // Builds a new list tied to the model. It holds every Plu content record whose column
            // 0 ID equals pPLUID and whose column 1 name equals pPLUName exactly, compared
            // case-sensitively. PluVoid and NegativePlu records are not searched.
            P1P2BasedRecordList retList = new P1P2BasedRecordList(pP1P2BasedModel);
            P1P2BasedRecordList copy = pP1P2BasedModel.GetRecordsByType(P2ContentType.Plu);
            if (copy != null)
            {
                foreach (P1P2BasedRecord entry in copy)
                {
                    // Column 0 is read as a long, and the int pPLUID is widened to long for the
                    // comparison.
                    long pluID = entry.Content.GetContentAsLong(0);
                    string pluName = entry.Content.GetContentAsString(1);
                    if (pluID == pPLUID)
                    {
                        if (pPLUName == pluName)
                        {
                            retList.Add(entry);
                        }
                    }
                }
            }
            return retList;
        }
        public static List<int> GetTaxratesFrompluRecords(P1P2BasedRecordList pOtherPluAccountingEntries)
        {
            // Looks at no more than the first ten entries (indices 0 to 9) and skips non-PLU ones,
            // taking the last column of each PLU record as its tax rate. Distinct rates are kept
            // in first-seen order, so last columns 1, 2, 1 give [1, 2].
            List<int> taxrates = new List<int>();
            if (pOtherPluAccountingEntries == null)
            {
                return taxrates;
            }
            for (int i = 0; i < pOtherPluAccountingEntries.Count; i++)
            {
                if (i >= 10)
                {
                    break;
                }
                P1P2BasedRecord pluRecord = pOtherPluAccountingEntries[i];
                if (pluRecord != null)
                {
                    if (pluRecord.Content != null)
                    {
                        if (IsPluRecord(pluRecord))
                        {
                            int taxrateIndex = pluRecord.Content.Count-1;
                            int taxrate = (int)pluRecord.Content.GetContentAsLong(taxrateIndex);
                            if (!taxrates.Contains(taxrate))
                            {
                                taxrates.Add(taxrate);
                            }
                        }
                    }
                }
            }

            return taxrates;
        }
        /// <summary>
        /// Groups the four PLU content types, including TakeOutPluNegative, which IsItemPosition
        /// does not list. It selects the PLU column rules in GetTotalSumOfPositions and filters
        /// GetTaxratesFrompluRecords.
        /// </summary>
        private static bool IsPluRecord(P1P2BasedRecord pRecord)
        {
            if(pRecord == null || pRecord.Classification == null)
            {
                return false;
            }
            P2ContentType plu = pRecord.Classification.ContentType;
            if (plu == P2ContentType.Plu ||
                plu == P2ContentType.PluVoid ||
                plu == P2ContentType.NegativePlu ||
                plu == P2ContentType.TakeOutPluNegative)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Takes the classification rather than the record; six table-related record types count,
        /// and null gives false.
        /// </summary>
        public static bool IsTableReceipt(RecordClassification pClassification)
        {
            if(pClassification == null)
            {
                return false;
            }
            return (pClassification.RecordType == P1ContentType.TableBalanceReceipt ||
                pClassification.RecordType == P1ContentType.TableInvoice ||
                pClassification.RecordType == P1ContentType.TableChangeReceipt ||
                pClassification.RecordType == P1ContentType.TableSplitAddChange ||
                pClassification.RecordType == P1ContentType.TableBalanceChangedReceipt ||
                pClassification.RecordType == P1ContentType.NewTableBalanceTraining);
        }
        /// <summary>
        /// Groups the five full, latest and oldest EJ report record types.
        /// </summary>
        public static bool IsEjDump(P1ContentType pRecordType)
        {
            return (pRecordType == P1ContentType.FullEJReportZ1 ||
                pRecordType == P1ContentType.FullEJReportX1 ||
                pRecordType == P1ContentType.LatestEJREport ||
                pRecordType == P1ContentType.LatestEJReportZ1 ||
                pRecordType == P1ContentType.OldestEJReport);
        }
        /// <summary>
        /// A null record or classification gives false; otherwise only StatusClear content matches.
        /// </summary>
        public static bool IsStatusClear(P1P2BasedRecord pRecord)
        {
            if(pRecord == null)
            {
                return false;
            }
            if(pRecord.Classification == null)
            {
                return false;
            }
            else
            {
                return pRecord.Classification.ContentType == P2ContentType.StatusClear;
            }
        }
        /// <summary>
        /// The pair holds a header record and its content list. The result is true only for a
        /// RegistrationReceipt header whose list contains a PayinPayOut record; a null header,
        /// classification or list gives false.
        /// </summary>
        public static bool IsPayInPayout(QueryMode pQueryMode, KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent)
        {
            // Only P1P2 mode is supported. IXNOVIK throws NotImplementedException.
            if(pQueryMode == QueryMode.EjAll)
            {
                P1P2BasedRecord header = pHeaderContent.Key;
                if(header == null || header.Classification == null)
                {
                    return false;
                }
                if(header.Classification.RecordType != P1ContentType.RegistrationReceipt)
                {
                    return false;
                }
                P1P2BasedRecordList types = pHeaderContent.Value;
                if(types == null)
                {
                    return false;
                }

                return types.ContainsContentType(P2ContentType.PayinPayOut);
            }
            throw new NotImplementedException();
        }
        public static bool IsAccountablePosition(P1P2BasedRecord pRec)
        {
            // IsItemPosition runs last and has no null check. A null record or classification is
            // therefore checked here before it is called;
            // IsItemPosition itself would throw on null.
            return (IsPluRecord(pRec) || IsChargeDiscount(pRec) || IsCancelRecord(pRec) ||
                (pRec != null && pRec.Classification != null && IsItemPosition(pRec)));
        }
        public static bool IsECRInfo(P1ContentType pType)
        {
            return pType == P1ContentType.CashregisterInfo;
        }
        public static bool IsTSEInfo(P1ContentType pType)
        {
            return pType == P1ContentType.TSEInfo;
        }
        /// <summary>
        /// Combines the two single-type checks above, so it is true for cash register info or TSE
        /// info record types.
        /// </summary>
        public static bool IsAnyHardwareInfo(P1ContentType pType)
        {
            return IsTSEInfo(pType) || IsECRInfo(pType);
        }
        #endregion
    }
}
