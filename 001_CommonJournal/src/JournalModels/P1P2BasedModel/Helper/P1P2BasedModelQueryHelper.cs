/*
 * Static classification and summing helpers over P1/P2 journal records. Most predicates look at a
 * record's Classification (its P1 RecordType and P2 ContentType) and return false for a null
 * record or classification. The summing methods walk a record list, select records by content type
 * and read a decimal at a fixed or field-count-dependent position in the record's Content.
 * GetTotalSumOfPositions uses IsTurnoverRelevantPosition and IsChargeDiscount to choose records
 * and columns. The report-counter and charge/discount mapping methods turn single field values or
 * content types into numbers and enums.
 */
using Common_Journal.JournalModels.General.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Helper
{
    public static class P1P2BasedModelQueryHelper
    {
        /// <summary>
        /// Matches by the enum member's name: any RecordType whose name contains "report" in any
        /// letter case counts. Renaming enum members therefore changes the result.
        /// </summary>
        public static bool IsReport(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Classification == null)
            {
                return false;
            }

            RecordClassification recordclass = pRecord.Classification;
            if (recordclass.RecordType.ToString().ToLower().Contains("report"))
            {
                return true;
            }

            return false;
        }

        public static bool IsFinancialZ1(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Classification == null)
            {
                return false;
            }

            return pRecord.Classification.RecordType == P1ContentType.FinancialZ1Report;
        }

        /// <summary>
        /// Adds up the amount column of every turnover-relevant record. Records without
        /// classification or content are skipped. The amount is at index 4 by default, but
        /// charge/discount records place it according to how many fields they have.
        /// pFilterNonTaxableDiscounts drops charge/discount rows marked "NOT ADJUSTED".
        /// </summary>
        public static decimal GetTotalSumOfPositions(P1P2BasedRecordList pRecords, QueryMode pQueryMode, bool pFilterNonTaxableDiscounts = false)
        {
            decimal _ResultingSum = 0;

            if (pRecords != null)
            {
                foreach (P1P2BasedRecord record in pRecords)
                {
                    if (record == null || record.Classification == null || record.Content == null)
                    {
                        continue;
                    }

                    if (IsTurnoverRelevantPosition(record))
                    {
                        // Default amount position for item-type positions. A non-discount record
                        // with fewer than five fields fails the length check below and is left out
                        // silently.
                        int _SumIndex = 4;

                        if (IsChargeDiscount(record))
                        {
                            // Six fields: the amount is at index 4, unless field 4 holds the
                            // adjustment marker. In that case the amount is one step earlier.
                            // Example: fields [a,b,c,"12.50","ADJUSTED",f] sum 12.50 from index 3.
                            // With "NOT ADJUSTED" and the filter on, the row is skipped entirely.
                            if (record.Content.Count == 6)
                            {
                                _SumIndex = 4;
                                string _ContentText = record.Content.GetContentAsString(_SumIndex);
                                if (_ContentText == "ADJUSTED" || _ContentText == "NOT ADJUSTED")
                                {
                                    _SumIndex--;
                                    if (_ContentText == "NOT ADJUSTED" && pFilterNonTaxableDiscounts)
                                    {
                                        continue;
                                    }
                                }
                            }
                            else if (record.Content.Count == 5)
                            {
                                _SumIndex = 3;
                            }
                            else if (record.Content.Count == 4)
                            {
                                _SumIndex = 3;
                            }
                            else if (record.Content.Count == 2)
                            {
                                _SumIndex = 1;
                            }
                            else if (record.Content.Count == 7)
                            {
                                // Seven fields: the marker sits at index 5 and the amount stays at
                                // index 4.
                                _SumIndex = 4;
                                string _ContentText2 = record.Content.GetContentAsString(5);
                                if (_ContentText2 == "NOT ADJUSTED" && pFilterNonTaxableDiscounts)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                // Any other field count, such as 1, 3 or 8+, reads index 2. For
                                // one field the length check below excludes the record.
                                _SumIndex = 2;
                            }
                        }

                        // Guards against reading past the last field. Example: with _SumIndex 4,
                        // at least five fields are needed.
                        if (record.Content.Count >= _SumIndex + 1)
                        {
                            decimal sum;
                            // A value that cannot be read as a decimal does not abort the sum. The
                            // record gets an interpreter note and contributes nothing.
                            try
                            {
                                sum = record.Content.GetContentAsDecimal(_SumIndex);
                            }
                            catch (Exception e1)
                            {
                                record.AddNote(NoteSender.Interpreter, "Unable to determine sum of position");
                                continue;
                            }

                            _ResultingSum += sum;
                        }
                    }
                }
            }
            return _ResultingSum;
        }

        /// <summary>
        /// Returns the counter from the first ReportCounter record in list order, or 0 when the
        /// list is null or has no such record.
        /// </summary>
        public static long GetReportNumber(P1P2BasedRecordList pRecord)
        {
            long _Value = 0;

            if (pRecord != null)
            {
                foreach (P1P2BasedRecord record in pRecord)
                {
                    if (record == null || record.Classification == null || record.Content == null)
                    {
                        continue;
                    }

                    if (record.Classification.ContentType == P2ContentType.ReportCounter)
                    {
                        _Value = ParseReportCounterFromContent(record.Content);
                        break;
                    }
                }
            }


            return _Value;
        }

        /// <summary>
        /// Maps the four charge/discount content types to absolute or percent. Any other type
        /// throws ArgumentOutOfRangeException, so call it only when IsChargeDiscount holds.
        /// </summary>
        public static ChargeDiscountValueType ChargeDiscountTypeToValueType(P2ContentType pType)
        {
            if (pType == P2ContentType.AbsoluteChargeDiscountOnSum || pType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                return ChargeDiscountValueType.Absolute;
            }
            if (pType == P2ContentType.PercentualChargeDiscountOnSum || pType == P2ContentType.PercentualChargeDiscountOnItem)
            {
                return ChargeDiscountValueType.Percent;
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Maps the same four types to item or sum scope and throws ArgumentOutOfRangeException for
        /// anything else.
        /// </summary>
        public static ChargeDiscountScope ChargeDiscountTypeToScope(P2ContentType pType)
        {
            if (pType == P2ContentType.PercentualChargeDiscountOnItem || pType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                return ChargeDiscountScope.Item;
            }

            if (pType == P2ContentType.PercentualChargeDiscountOnSum || pType == P2ContentType.AbsoluteChargeDiscountOnSum)
            {
                return ChargeDiscountScope.Sum;
            }

            throw new ArgumentOutOfRangeException();
        }

        /// <summary>
        /// Reads the counter from field 0. A value of exactly four characters is read as a whole
        /// number. Otherwise the text after the first ':' is parsed, e.g. "Z:0012" gives 12. A
        /// value with no ':' gives 0. A non-numeric second piece makes Int64.Parse throw. pContent
        /// must not be null.
        /// </summary>
        public static long ParseReportCounterFromContent(RecordContent pContent)
        {
            string _CounterAsString = pContent.GetContentAsString(0);

            if (_CounterAsString.Length == 4)
            {
                return pContent.GetContentAsLong(0);
            }
            else if (!String.IsNullOrEmpty(_CounterAsString))
            {
                string[] _CounterSPLIT = _CounterAsString.Split(':');
                if (_CounterSPLIT.Length > 1)
                {
                    return Int64.Parse(_CounterSPLIT[1]);
                }
            }

            return 0;
        }

        /// <summary>
        /// A record counts toward turnover if it is an item position, a charge/discount, or one of
        /// the listed cancel-reference, take-out, offer, link and promo types. The null checks here
        /// also satisfy IsItemPosition's precondition.
        /// </summary>
        public static bool IsTurnoverRelevantPosition(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                return false;
            }

            RecordClassification rClassification = pRecord.Classification;
            if (rClassification == null)
            {
                return false;
            }

            return
                IsItemPosition(pRecord) ||
                IsChargeDiscount(pRecord) ||
                pRecord.Classification.ContentType == P2ContentType.CancelReference ||
                pRecord.Classification.ContentType == P2ContentType.TakeOutPluNegative ||
                pRecord.Classification.ContentType == P2ContentType.PluOffert ||
                pRecord.Classification.ContentType == P2ContentType.LinkPlu ||
                pRecord.Classification.ContentType == P2ContentType.Promo;
        }

        public static bool IsChargeDiscount(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                return false;
            }

            RecordClassification rClassification = pRecord.Classification;
            if (rClassification == null)
            {
                return false;
            }

            return
                   rClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum ||
                   rClassification.ContentType == P2ContentType.PercentualChargeDiscountOnSum ||
                   rClassification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem ||
                   rClassification.ContentType == P2ContentType.PercentualChargeDiscountOnItem;
        }

        /// <summary>
        /// Performs no null checks: both the record and its Classification must be non-null.
        /// IsTurnoverRelevantPosition ensures this before calling.
        /// </summary>
        public static bool IsItemPosition(P1P2BasedRecord pRecord)
        {
            RecordClassification rClassification = pRecord.Classification;
            return
                   rClassification.ContentType == P2ContentType.Plu ||
                   rClassification.ContentType == P2ContentType.NegativeDepartment ||
                   rClassification.ContentType == P2ContentType.NegativePlu ||
                   rClassification.ContentType == P2ContentType.Department ||
                   rClassification.ContentType == P2ContentType.PluVoid ||
                   rClassification.ContentType == P2ContentType.Return;
        }


        public static bool ContainsContentType(P2ContentType pType, P1P2BasedRecordList pRecords)
        {
            if (pRecords != null)
            {
                foreach (P1P2BasedRecord record in pRecords)
                {
                    if (record == null || record.Classification == null)
                    {
                        continue;
                    }

                    if (record.Classification.ContentType == pType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static bool IsCancelRecord(P1P2BasedRecord pLastRecord)
        {
            if (pLastRecord != null && pLastRecord.Classification != null)
            {
                RecordClassification rClassification = pLastRecord.Classification;
                return rClassification.ContentType == P2ContentType.AnyCancelation ||
                   rClassification.ContentType == P2ContentType.InstantCancel ||
                   rClassification.ContentType == P2ContentType.RowCancel;
            }
            return false;
        }

        /// <summary>
        /// Decides by the enum name, so any content type whose name contains "payment" in any
        /// letter case is a payment.
        /// </summary>
        public static bool IsPaymentContentType(P2ContentType pContentType)
        {
            if (pContentType.ToString().ToLower().Contains("payment"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only the record itself is checked for null; its Classification is expected to be set.
        /// </summary>
        public static bool IsRecordWithoutHeader(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                return false;
            }
            return pRecord.Classification.ContentType == P2ContentType.ECRConnect ||
                pRecord.Classification.ContentType == P2ContentType.ECRReconnect ||
                pRecord.Classification.RecordType == P1ContentType.CommandWithoutReceipt ||
                pRecord.Classification.RecordType == P1ContentType.ReportCommunicationCom;
        }

        /// <summary>
        /// Receipt types that carry registrations. Every other P1 type, including the other table
        /// receipts, returns false.
        /// </summary>
        public static bool IsRegistrationReceipt(P1ContentType pRecordType)
        {
            switch (pRecordType)
            {
                case P1ContentType.RegistrationReceipt:
                case P1ContentType.CancelReceipt:
                case P1ContentType.TableInvoice:
                    return true;
                default:
                    return false;
            }
        }

        public static bool IsReceiptWithoutContent(P1P2BasedRecord pCurrentRecord)
        {
            if (pCurrentRecord == null || pCurrentRecord.Classification == null)
            {
                return false;
            }

            return pCurrentRecord.Classification.RecordType == P1ContentType.NoSaleReceipt ||
                pCurrentRecord.Classification.RecordType == P1ContentType.AdditionalInfoReceipt;
        }

        /// <summary>
        /// Sums the amount column of every TaxRate record. Unlike GetTotalSumOfPositions, a field
        /// that cannot be read as a decimal is not caught here and propagates to the caller.
        /// </summary>
        public static decimal GetTotalSumFromReceiptTaxes(P1P2BasedRecordList pReceiptRecords, QueryMode pQueryMode)
        {
            decimal _Result = 0;

            if (pReceiptRecords != null)
            {
                foreach (P1P2BasedRecord record in pReceiptRecords)
                {
                    if (record == null || record.Classification == null || record.Content == null)
                    {
                        continue;
                    }

                    if (record.Classification.ContentType == P2ContentType.TaxRate)
                    {
                        // IXNOVIK-mode records carry the amount one position later, at index 4;
                        // every other mode reads index 3.
                        int _Index = pQueryMode == QueryMode.IXNOVIK ? 4 : 3;
                        decimal _PaymentSum = record.Content.GetContentAsDecimal(_Index);
                        _Result += _PaymentSum;
                    }
                }
            }
            return _Result;
        }

        /// <summary>
        /// Sums every record whose content type is a payment by name. The amount is at index 2, or
        /// at index 1 when the record has exactly two fields.
        /// </summary>
        public static decimal GetTotalSumFromReceiptPayment(P1P2BasedRecordList pRecords, QueryMode pQueryMode)
        {
            decimal _Result = 0;

            if (pRecords != null)
            {
                foreach (P1P2BasedRecord record in pRecords)
                {
                    if (record == null || record.Classification == null || record.Content == null)
                    {
                        continue;
                    }

                    if (IsPaymentContentType(record.Classification.ContentType))
                    {
                        int _Index = 2;
                        if (record.Content.Count == 2)
                        {
                            _Index = 1;
                        }
                        _Result += record.Content.GetContentAsDecimal(_Index);
                    }
                }
            }
            return _Result;
        }

        /// <summary>
        /// pP1P2BasedModel must be non-null. A PLU record matches only when field 0 as a number
        /// equals pPLUID and field 1 equals pPLUName exactly, case-sensitive.
        /// </summary>
        public static P1P2BasedRecordList GetPluRecords(P1P2BasedModel pP1P2BasedModel, int pPLUID, string pPLUName)
        {
            P1P2BasedRecordList _Result = new P1P2BasedRecordList();
            P1P2BasedRecordList pluRecords = pP1P2BasedModel.GetRecordsByType(P2ContentType.Plu);

            if (pluRecords != null)
            {
                foreach (P1P2BasedRecord record in pluRecords)
                {
                    long _Id = record.Content.GetContentAsLong(0);
                    string _Name = record.Content.GetContentAsString(1);

                    if (_Id == pPLUID && pPLUName == _Name)
                    {
                        _Result.Add(record);
                    }
                }
            }

            return _Result;
        }

        /// <summary>
        /// Collects the distinct tax ids found in the last field of PLU records, in first-seen
        /// order. Only the first ten list entries are examined. Example: entries with last fields
        /// 1,2,1 yield [1,2].
        /// </summary>
        public static List<int> GetTaxratesFrompluRecords(P1P2BasedRecordList pOtherPluAccountingEntries)
        {
            List<int> listWhichTaxIdsAreContained = new List<int>();
            if (pOtherPluAccountingEntries == null)
            {
                return listWhichTaxIdsAreContained;
            }

            for(int i =0; i< pOtherPluAccountingEntries.Count; i++)
            {
                if(i>=10)
                {
                    break;
                }

                P1P2BasedRecord entry = pOtherPluAccountingEntries[i];
                if (entry == null || entry.Content == null)
                {
                    continue;
                }

                if (IsPluRecord(entry))
                {
                    // The tax id is taken from the final field, whatever the record's field count.
                    int index = entry.Content.Count - 1;
                    int taxId = (int)entry.Content.GetContentAsLong(index);
                    if (!listWhichTaxIdsAreContained.Contains(taxId))
                    {
                        listWhichTaxIdsAreContained.Add(taxId);
                    }
                }
            }

            return listWhichTaxIdsAreContained;
        }

        private static bool IsPluRecord(P1P2BasedRecord pOtherPluAccountingEntry)
        {
            if(pOtherPluAccountingEntry == null || pOtherPluAccountingEntry.Classification == null)
            {
                return false;
            }

            return pOtherPluAccountingEntry.Classification.ContentType == P2ContentType.Plu;
        }

        /// <summary>
        /// True for the six table-related receipt types, including the training table-balance type.
        /// </summary>
        public static bool IsTableReceipt(RecordClassification pClassification)
        {
            if (pClassification == null)
            {
                return false;
            }

            return pClassification.RecordType == P1ContentType.TableBalanceReceipt ||
                pClassification.RecordType == P1ContentType.TableInvoice ||
                pClassification.RecordType == P1ContentType.TableChangeReceipt ||
                pClassification.RecordType == P1ContentType.TableSplitAddChange ||
                pClassification.RecordType == P1ContentType.TableBalanceChangedReceipt||
                pClassification.RecordType == P1ContentType.NewTableBalanceTraining;
        }

        /// <summary>
        /// True for the five full, latest and oldest EJ report types.
        /// </summary>
        public static bool IsEjDump(P1ContentType pRecordType)
        {
            return pRecordType == P1ContentType.FullEJReportZ1
                || pRecordType == P1ContentType.FullEJReportX1
                || pRecordType == P1ContentType.LatestEJREport
                || pRecordType == P1ContentType.LatestEJReportZ1
                || pRecordType == P1ContentType.OldestEJReport;
        }

        public static bool IsStatusClear(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                return false;
            }

            RecordClassification rClassification = pRecord.Classification;
            if (rClassification == null)
            {
                return false;
            }

            return pRecord.Classification.ContentType == P2ContentType.StatusClear;
        }

    }
}
