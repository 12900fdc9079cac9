/*
 * Static checks and calculations over the journal tables (reports, receipts, tax rows, positions
 * and cashflow rows) used when validating a journal. All methods are stateless; they read the rows
 * and tables passed in, and only a few change their input: GetLowestNumber and GetHeighestNumber
 * sort the caller's list in place, and the TaxRow overload of CalculateTaxrate overwrites that
 * row's amounts. Number-progression checking runs AggregateNumbers, then
 * FillGapsOfAggregatedNumbers, then a descending scan. The report checks walk the receipt table
 * backwards from a report's own receipt, and every tax formula uses the factor rate/100 + 1 with
 * two-decimal rounding where amounts are stored.
 */
namespace Common_Journal.JournalModels.Validation.Helper {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Common_Journal.JournalModels.General;
    using Common_Journal.JournalModels.Tables.Cashflow;
    using Common_Journal.JournalModels.Tables.Position;
    using Common_Journal.JournalModels.Tables.Receipt;
    using Common_Journal.JournalModels.Tables.ReceiptTaxes;
    using Common_Journal.JournalModels.Tables.Report;
    using Common_Journal.JournalModels.Tables.Report.General;
    using Helper;

    public static class IDEAValidationHelper {
        #region ReportIsTemporaryTest

        /// <summary>
        /// Returns true when a row after pReportRow in the same table has the same interval, mode,
        /// type and ReportID. For rows [A(id 5), B, C(id 5, same kind)], A is temporary and C is
        /// not, because only later rows are examined.
        /// </summary>
        public static bool IsTemporaryReport(ReportRow pReportRow, ReportTable pReportTable) {
            if (pReportRow == null) {
                throw new ArgumentNullException("pReportRow");
            }
            // IndexOf searches the table's own row list, so a row that is equal but held in
            // another table yields -1 and throws.
            int reportRowIndex = pReportTable.Rows.IndexOf(pReportRow);
            if (reportRowIndex == -1) {
                throw new Exception("the reportRow does not belong the this reportTable");
            }
            if (pReportTable.Rows != null) {
                // The scan starts one past the row's own index, so the row never matches itself
                // and earlier rows are ignored.
                for (int i = reportRowIndex + 1;
                i < pReportTable.Rows.Count;
                i++) {
                    var reportRow = pReportTable.GetRowByIndex(i);
                    if ((reportRow != null) && (IsSameReportType(reportRow, pReportRow))
                        && (reportRow.ReportID == pReportRow.ReportID)) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Compares only Interval, ReportMode and ReportType; ReportID is left to the caller so
        /// that reports of one kind but different IDs still count as the same type.
        /// </summary>
        private static bool IsSameReportType(ReportRow pReportRowA, ReportRow pReportRowB) {
            if (pReportRowA == null) {
                throw new ArgumentNullException("pReportRowA");
            }
            if (pReportRowB == null) {
                throw new ArgumentNullException("pReportRowB");
            }
            return ((pReportRowA.Interval == pReportRowB.Interval) && (pReportRowA.ReportMode == pReportRowB.ReportMode)
                && (pReportRowA.ReportType == pReportRowB.ReportType));
        }

        #endregion

        #region DoNumberProgressionTest

        /// <summary>
        /// Returns each number whose occurrence count is lower than the largest count seen among
        /// higher numbers, mapped to that larger count. For [3,3,2,1,1,1] the counts are {3:2, 2:1,
        /// 1:3}; scanning down, 3 sets the counter to 2, 2 has only 1 and is reported as 2 → 2, and
        /// 1 raises the counter to 3. An empty list returns an empty result.
        /// </summary>
        public static Dictionary<long, int> DoNumberProgressionTest(List<long> pNumbers) {
            if (pNumbers == null) {
                throw new ArgumentNullException("pNumbers");
            }
            var invalid = new Dictionary<long, int>();
            if (pNumbers.Count <= 0) {
                return invalid;
            }
            var numbers = AggregateNumbers(pNumbers);
            // Filling gaps with a count of 0 makes a missing number between present ones fail the
            // check: [5,3] becomes {3:1, 4:0, 5:1} and yields 4 → 1.
            numbers = FillGapsOfAggregatedNumbers(numbers);
            // Ordering from the highest number down means the counter is the running maximum of
            // counts above the current number.
            var orderd = numbers.OrderByDescending(pair => pair.Key);

            int counter = 0;
            foreach (KeyValuePair<long, int> pair in orderd) {
                // Equal counts pass; only a strictly lower count is reported, and a reported entry
                // does not lower the counter.
                if (pair.Value < counter) {
                    invalid.Add(pair.Key, counter);
                } else {
                    counter = pair.Value;
                }
            }
            return invalid;
        }

        /// <summary>
        /// Returns one entry for every number from the lowest to the highest key inclusive, so its
        /// size is highest - lowest + 1 regardless of how many keys were given. For an empty
        /// dictionary both bounds are 0, which gives the single entry 0 → 0.
        /// </summary>
        private static Dictionary<long, int> FillGapsOfAggregatedNumbers(Dictionary<long, int> pAggregatedNumbers) {
            var dictionary = new Dictionary<long, int>();
            if (pAggregatedNumbers == null) {
                return dictionary;
            }
            // Keys.ToList builds new lists, so the in-place sort inside these helpers does not
            // touch the dictionary.
            var lowest = GetLowestNumber(pAggregatedNumbers.Keys.ToList());
            var heighest = GetHeighestNumber(pAggregatedNumbers.Keys.ToList());
            for (long idx = lowest;
            idx <= heighest;
            idx++) {
                if (pAggregatedNumbers.ContainsKey(idx)) {
                    dictionary.Add(idx, pAggregatedNumbers[idx]);
                } else {
                    // fill missing numbers
                    dictionary.Add(idx, 0);
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Counts how many times each value occurs; a null list gives an empty dictionary, and
        /// duplicates only increase the count.
        /// </summary>
        public static Dictionary<long, int> AggregateNumbers(List<long> pNumbers) {
            Dictionary<long, int> result = new Dictionary<long, int>();

            if (pNumbers != null) {
                foreach (long pNumber in pNumbers) {
                    if (result.ContainsKey(pNumber)) {
                        result[pNumber] = result[pNumber] + 1;
                    } else {
                        result.Add(pNumber, 1);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Sorts the caller's list in place and returns its first element. Null or empty input
        /// returns 0, which cannot be told apart from a real lowest value of 0.
        /// </summary>
        public static long GetLowestNumber(List<long> pNumbers) {
            long pValidID = 0;
            if (pNumbers != null && pNumbers.Any())   {
                pNumbers.Sort();
                pValidID = pNumbers[0];
            }
            return pValidID;
        }

        /// <summary>
        /// Sorts the caller's list in place and returns its last element, or 0 when the list is
        /// empty. A null list is not checked and throws a NullReferenceException at Sort.
        /// </summary>
        public static long GetHeighestNumber(List<long> pAllIDs) {
            long pValidID = 0;
            pAllIDs.Sort();
            if (pAllIDs.Any()) {
                pValidID = pAllIDs[pAllIDs.Count - 1];
            }
            return pValidID;
        }

        #endregion

        #region test turnover against receipts

        /// <summary>
        /// Adds TotalTurnover of every non-null receipt; a null list yields 0.
        /// </summary>
        public static decimal BuildTurnOverSumOverReceipts(List<ReceiptRow> pReceipts) {
            decimal wTurnOverSum = new decimal(0.0);

            if (pReceipts != null) {
                foreach (ReceiptRow wReceipt in pReceipts) {
                    if (wReceipt != null) {
                        wTurnOverSum += wReceipt.TotalTurnover;
                    }
                }
            }
            return wTurnOverSum;
        }

        #endregion

        /// <summary>
        /// True only when the tax row's receipt is found by FkReceiptID and that receipt is not
        /// taxable. A missing row, model, receipt table or receipt all give false.
        /// </summary>
        public static bool TaxRowIsTurnoverRelevant(TaxRow pTaxRowTable, EVVAVEXDataModel pModel) {
            if (pTaxRowTable != null && pModel != null && pModel.ReceiptTable != null) {
                ReceiptRow wReceiptRow = pModel.ReceiptTable.GetRowByPrimaryKey(pTaxRowTable.FkReceiptID);
                if (wReceiptRow != null) {
                    return !wReceiptRow.IsTaxableReceipt;
                }
            }
            return false;
        }

        #region TaxRow-comparison

        /// <summary>
        /// Both null counts as not equal. Only gross, net and tax amounts are compared, so rows
        /// with different rates but equal amounts are equal here.
        /// </summary>
        public static bool TaxRowsAreEqual(TaxRow pB, TaxRow pA) {
            if (pA == null && pB != null) {
                return false;
            }
            if (pA != null && pB == null) {
                return false;
            }
            if (pA == null && pB == null) {
                return false;
            }
            return (pB.GrossAmount == pA.GrossAmount) && (pB.NetAmount == pA.NetAmount)
                   && (pB.TaxAmount == pA.TaxAmount);
        }


        /// <summary>
        /// Looks up the report whose foreign key matches pForeignKey; only the model is checked for
        /// null, and a missing match is returned as is.
        /// </summary>
        public static ReportRow GetReportByReceiptIdentifier(long pForeignKey, EVVAVEXDataModel pModel) {
            if (pModel == null) {
                throw new ArgumentNullException("pModel");
            }
            var retval = pModel.ReportTable.GetRowByForeignKey(pForeignKey);
            return retval;
        }

        /// <summary>
        /// A receipt id of 0 is treated as "no receipt" and gives false. Otherwise the receipt is
        /// looked up by id and date, and the result is true only when it exists and is a report
        /// receipt.
        /// </summary>
        public static bool ReceiptIDBelongsToReport(long pBelongsToReceiptID, DateTime pDate,
                                                    ReceiptTable pModelReceipt) {
            if (pModelReceipt != null && pBelongsToReceiptID != 0) {
                ReceiptRow wReceiptRow = pModelReceipt.GetRowByIdentifier(pBelongsToReceiptID, pDate, 0);
                return IsReport(wReceiptRow);
            }
            return false;
        }

        /// <summary>
        /// Keeps receipts of type AnyReport in table order, skipping nulls; a null table or row
        /// list gives an empty list.
        /// </summary>
        public static List<ReceiptRow> FilterReports(ReceiptTable pModelReceiptReceiptTable) {
            var wReceiptReports = new List<ReceiptRow>();
            if (pModelReceiptReceiptTable != null && pModelReceiptReceiptTable.Rows != null) {
                foreach (ReceiptRow wReceiptRow in pModelReceiptReceiptTable.Rows) {
                    if (wReceiptRow != null && wReceiptRow.ReceiptType == ReceiptType.AnyReport) {
                        wReceiptReports.Add(wReceiptRow);
                    }
                }
            }
            return wReceiptReports;
        }

        /// <summary>
        /// A null receipt is never a report.
        /// </summary>
        public static bool IsReport(ReceiptRow pCurrent) {
            return pCurrent != null && (pCurrent.ReceiptType == ReceiptType.AnyReport);
        }

        /// <summary>
        /// Collects the receipts that belong to a report by walking the receipt table backwards
        /// from the receipt just before the report's own receipt. The walk stops at the first
        /// earlier Z report of the same type with a different ReportID whose interval differs from
        /// this report's by anything but 1. The result is ordered newest first.
        /// </summary>
        public static List<ReceiptRow> GetReportRelevantReceipts(
            ReportRow pReportRow,
            ReceiptTable pReceiptTable, ReportTable pReportTable) {
            if (pReportRow == null) {
                throw new ArgumentNullException("pReportRow");
            }
            if (pReceiptTable == null) {
                throw new ArgumentNullException("pReceiptTable");
            }
            var wRetval = new List<ReceiptRow>();
            var wReportType = pReportRow.ReportType;
            int wInterval = pReportRow.Interval;
            var wReportMode = pReportRow.ReportMode;
            // A report with unknown mode, zero interval or unknown type yields an empty list
            // before the receipt table is looked at, so an empty table does not throw in that
            // case.
            if (wReportMode == ReportMode.Unknown) {
                return wRetval;
            }
            if (wInterval == 0) {
                return wRetval;
            }
            if (wReportType == ReportType.Unknown) {
                return wRetval;
            }
            if (pReceiptTable.Rows == null || (pReceiptTable.Rows.Count < 1)) {
                throw new ArgumentException("ReceiptTable is empty");
            }
            ReceiptRowList wReceiptRows = pReceiptTable.Rows;
            ReceiptRow wCurrentReceipt = pReceiptTable.GetRowByPrimaryKey(pReportRow.FkReceipt);
            if (wCurrentReceipt == null) {
                return wRetval;
            }
            // If the report's receipt is not in the row list, IndexOf gives -1, startIndex becomes
            // -2 and the loop does not run.
            int wIndex = wReceiptRows.IndexOf(wCurrentReceipt);
            int startIndex = wIndex - 1;
            long lastReportID = pReportRow.ReportID;
            for (int i = startIndex; i >= 0; i--) {
                var pCurrent = wReceiptRows[i];
                if (IsReport(pCurrent)) {
                    // Report receipts are matched to their report row through the receipt's PkID;
                    // a receipt without a report row, or with a non-Z report, is skipped.
                    var pNextLowerReport = pReportTable.GetRowByForeignKey(pCurrent.PkID);
                    if (pNextLowerReport == null || (pNextLowerReport.ReportMode != ReportMode.Z)) {
                        // only Z-mode reports are relevant
                        continue;
                    }
                    long currentReportID = pNextLowerReport.ReportID;

                    // A difference of 1 marks a report one interval lower, which is collected
                    // instead of ending the walk. For a report of interval 2, earlier Z reports of
                    // interval 1 are added, while an earlier interval-2 Z report of the same type
                    // and another ID (difference 0) stops it.
                    int wIntervalTester = pReportRow.Interval - pNextLowerReport.Interval;
                    if (currentReportID != lastReportID && wIntervalTester != 1
                        && pNextLowerReport.ReportMode == ReportMode.Z
                        && (pNextLowerReport.ReportType == wReportType)) {
                        break;
                    }
                    // A report that passes is both remembered as the last ID and added below, so a
                    // later report with the same ID is included rather than treated as the
                    // boundary.
                    lastReportID = currentReportID;
                } else if (pCurrent == null || pReportRow.Interval > 1) {
                    continue;
                } else if (pCurrent.IsTaxableReceipt && pCurrent.TotalCashflow == 0) {
                    continue;
                }
                wRetval.Add(pCurrent);
            }
            return wRetval;
        }

        /// <summary>
        /// Same three-field comparison as IsSameReportType, but without null checks, so a null
        /// argument throws a NullReferenceException.
        /// </summary>
        public static bool ReportIsSameType(
            ReportRow pCurrentInReportRowTable,
            ReportRow pReportRow) {
            return (pCurrentInReportRowTable.Interval == pReportRow.Interval)
                   && (pCurrentInReportRowTable.ReportMode == pReportRow.ReportMode)
                   && (pCurrentInReportRowTable.ReportType == pReportRow.ReportType);
        }

        /// <summary>
        /// Groups non-null cashflow rows by FkReceiptID, keeping input order inside each group; a
        /// null list gives an empty dictionary.
        /// </summary>
        public static Dictionary<long, List<CashflowRow>> GroupPaymentRowsByReceipt(
            List<CashflowRow> pRows) {
            var dictionary = new Dictionary<long, List<CashflowRow>>();

            if (pRows == null) {
                return dictionary;
            }
            foreach (CashflowRow row in pRows) {
                if (row != null) {
                    if (dictionary.ContainsKey(row.FkReceiptID)) {
                        dictionary[row.FkReceiptID].Add(row);
                    } else {
                        dictionary.Add(row.FkReceiptID, new List<CashflowRow>() {row});
                    }
                }
            }
            return dictionary;
        }

        /// <summary>
        /// Adds every Amount; unlike the other sum helpers it does not skip null rows, so a null
        /// entry throws.
        /// </summary>
        public static decimal SumUpPaymentRows(List<CashflowRow> pRows) {
            var sum = new decimal(0.0);
            if (pRows != null) {
                foreach (CashflowRow row in pRows) {
                    sum += row.Amount;
                }
            }
            return sum;
        }

        #endregion

        #region draw tax-rows by positions

        /// <summary>
        /// Merges rows of one rate into a new TaxRow dated and sourced from the first row, with no
        /// clerk. The first element is dereferenced, so it must not be null; later null rows are
        /// skipped. Two rows 11.90/10.00/1.90 and 23.80/20.00/3.80 at 19 add 35.70 gross, 30.00 net
        /// and 5.70 tax onto the new row's starting amounts.
        /// </summary>
        public static TaxRow AggregateTaxRows(List<TaxRow> pBelongingRows) {
            if (pBelongingRows == null || (pBelongingRows.Count < 1)) {
                return null;
            }
            var wRetval = new TaxRow(pBelongingRows[0].DateTime, pBelongingRows[0].DataOrigin, null);
            bool wRateSet = false;
            foreach (TaxRow wRow in pBelongingRows) {
                if (wRow != null) {
                    // The first non-null row sets the rate; any later row with another rate
                    // throws, so one result never mixes rates.
                    if (wRateSet && (wRetval.Rate != wRow.Rate)) {
                        throw new ArgumentException(
                            "rows that has to be aggregated into one row containing multiple tax-rates.");
                    }
                    wRetval.GrossAmount += wRow.GrossAmount;
                    wRetval.NetAmount += wRow.NetAmount;
                    wRetval.TaxAmount += wRow.TaxAmount;
                    wRetval.Rate = wRow.Rate;
                    wRateSet = true;
                }
            }
            return wRetval;
        }

        #endregion

        /// <summary>
        /// Returns the difference of the first field that differs, checked in the order gross, net,
        /// tax, or 0 when all match. With equal gross, net 8.40 against 8.41 gives -0.01. Both rows
        /// must be non-null.
        /// </summary>
        public static decimal CompareTaxRows(TaxRow pA, TaxRow pB) {
            if (pA.GrossAmount != pB.GrossAmount) {
                return (pA.GrossAmount - pB.GrossAmount);
            }
            if (pA.NetAmount != pB.NetAmount) {
                return (pA.NetAmount - pB.NetAmount);
            }
            return (pA.TaxAmount != pB.TaxAmount) ? (pA.TaxAmount - pB.TaxAmount) : 0;
        }

        /// <summary>
        /// Compares only gross amounts; 0 means equal, and the sign tells which row is larger.
        /// </summary>
        public static decimal CompareTaxRows_GrossOnly(TaxRow pA, TaxRow pB) {
            return (pA.GrossAmount != pB.GrossAmount) ? (pA.GrossAmount - pB.GrossAmount) : 0;
        }

        /// <summary>
        /// Adds TaxAmount of all non-null rows; a null list gives 0.
        /// </summary>
        public static decimal SumupTaxAmounts(List<TaxRow> pReceiptTaxes) {
            var sum = new decimal(0.0);
            if (pReceiptTaxes != null) {
                foreach (TaxRow row in pReceiptTaxes) {
                    if (row != null) {
                        sum += row.TaxAmount;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Adds GrossAmount of all non-null rows; a null list gives 0.
        /// </summary>
        public static decimal SumUpGrossAmounts(List<TaxRow> pReceiptTaxes) {
            var wSumGrossAmounts = new decimal(0.0);
            if (pReceiptTaxes != null) {
                foreach (TaxRow row in pReceiptTaxes) {
                    if (row != null) {
                        wSumGrossAmounts += row.GrossAmount;
                    }
                }
            }
            return wSumGrossAmounts;
        }

        /// <summary>
        /// Builds a new TaxRow from the given amounts and derives the missing side from the rate.
        /// Gross takes priority: if it is non-zero, net is gross/factor rounded to two places,
        /// otherwise a non-zero net gives gross = net*factor rounded. Tax is then gross minus net,
        /// so at rate 19 a gross of 11.90 gives net 10.00 and tax 1.90.
        /// </summary>
        public static TaxRow CalculateTaxrate(decimal pGrossAmount, decimal pNetAmount,
                                              decimal pTaxAmount,
                                              decimal pRate, DateTime pDate,
                                              string pDataOrigin, Clerk pClerk) {
            var retval = new TaxRow(pDate, pDataOrigin, pClerk) {NetAmount = pNetAmount, GrossAmount = pGrossAmount, Rate = pRate};
            decimal factor = GetFactorFromTaxRate(retval.Rate);

            // if there is no rate, we don't need to calculate
            if (pRate != 0) {
                if (retval.GrossAmount != 0) {
                    // Math.Round on a decimal uses banker's rounding by default, so a midpoint
                    // such as 0.125 becomes 0.12.
                    retval.NetAmount = Math.Round(retval.GrossAmount / factor, 2);
                } else if (retval.NetAmount != 0) {
                    retval.GrossAmount = Math.Round(retval.NetAmount * factor, 2);
                }
                // With a zero rate this step is skipped, so gross and net stay as given and
                // TaxAmount is not set here.
                retval.TaxAmount = retval.GrossAmount - retval.NetAmount;
            }
            return retval;
        }

        /// <summary>
        /// Checks amounts against the same derivation as CalculateTaxrate using exact equality, so
        /// a row it produced passes. At rate 7, gross 10.70 is valid only with net 10.00 and tax
        /// 0.70. When gross and net are both 0, only a tax of 0 passes.
        /// </summary>
        public static bool DoTaxValidation(decimal pGrossAmount, decimal pNetAmount, decimal pTaxAmount,
                                           decimal pRate) {
            // if there is no rate, no calculation is needed
            if (pRate == 0) {
                // Without a rate, gross and net must be identical and no tax may be recorded.
                if (pGrossAmount == pNetAmount && pTaxAmount == 0) {
                    return true;
                }
                return false;
            } else {
                decimal factor = GetFactorFromTaxRate(pRate);
                if (pGrossAmount != 0) {
                    decimal wFriendlyNetAmount = Math.Round(pGrossAmount / factor, 2);
                    var wFriendlyTaxAmount = pGrossAmount - wFriendlyNetAmount;
                    return pNetAmount == wFriendlyNetAmount && pTaxAmount == wFriendlyTaxAmount;
                } else if (pNetAmount != 0) {
                    decimal wFriendlyGrossAmount = Math.Round(pNetAmount*factor, 2);
                    var wFriendlyTaxAmount = wFriendlyGrossAmount - pNetAmount;
                    return pGrossAmount == wFriendlyGrossAmount && pTaxAmount == wFriendlyTaxAmount;
                }
                return pTaxAmount == 0;
            }
        }

        /// <summary>
        /// Turns a percent rate into a gross/net multiplier: 19 gives 1.19 and 0 gives 1.
        /// </summary>
        private static decimal GetFactorFromTaxRate(decimal pRate) {
            return ((pRate/100) + 1);
        }

        /// <summary>
        /// Returns the first row in list order with exactly the given rate, or null. A null list
        /// throws, and a null entry throws when its rate is read.
        /// </summary>
        public static TaxRow GetTaxRowByRate(List<TaxRow> pRows, decimal pRate) {
            if (pRows == null) {
                throw new ArgumentNullException();
            }
            foreach (TaxRow taxRow in pRows) {
                if (taxRow.Rate == pRate) {
                    return taxRow;
                }
            }
            return null;
        }

        #region Positions by TaxRate-Worker functions
        // Provides functions concerning money collected by TaxRates

        public static decimal GetTotalTurnoverByPositions(List<PositionRow> pRows) {
            // Adds Value of every non-null position; cancelled, offer and tip positions are not
            // filtered out here.
            var wTotalTurnover = new decimal(0.0);
            if (pRows != null) {
                foreach (PositionRow wPositionRow in pRows) {
                    if (wPositionRow != null) {
                        wTotalTurnover += wPositionRow.Value;
                    }
                }
            }
            return wTotalTurnover;
        }

        /// <summary>
        /// Sums position values per tax rate. Positions without a TaxRow are counted under rate 0,
        /// so they share a bucket with positions that really have a rate of 0.
        /// </summary>
        public static Dictionary<decimal,decimal> GetTurnoverPerTaxrateByPositions(List<PositionRow> pPositions) {
            var wPay = new Dictionary<decimal, decimal>();
            if (pPositions != null) {
                foreach (PositionRow wPositionRow in pPositions) {
                    if (wPositionRow != null) {
                        var wTaxRate = new decimal(0.0);
                        if (wPositionRow.TaxRow != null) {
                        wTaxRate = wPositionRow.TaxRow.Rate;
                        } 
                        AddToTurnoverByTaxrate(wPay, wPositionRow.Value, wTaxRate);
                    }
                }
            }
            return wPay;
        }

        private static void AddToTurnoverByTaxrate(IDictionary<decimal, decimal> pTurnoverByTaxrate, decimal pValueToAdd,
                                                   decimal pRateToAdd) {
            if (pTurnoverByTaxrate == null) {
                pTurnoverByTaxrate = new Dictionary<decimal, decimal>();
            }
            // Adds to an existing rate's total or starts a new one, so each rate appears once.
            if (pTurnoverByTaxrate.ContainsKey(pRateToAdd)) {
                pTurnoverByTaxrate[pRateToAdd] = pTurnoverByTaxrate[pRateToAdd] + pValueToAdd;
            } else {
                pTurnoverByTaxrate.Add(pRateToAdd, pValueToAdd);
            }
        }
        #endregion

        #region calculate tax per tax-rate on bunch or single rows

        /// <summary>
        /// Adds all per-rate turnovers into one total without looking at the rates.
        /// </summary>
        public static decimal GetTotalTurnoverByTaxesByRates(Dictionary<decimal, decimal> pRates) {
            var retval = new decimal(0.0);
            if (pRates != null) {
                foreach (var pKvp in pRates) {
                    retval += pKvp.Value;
                }
            }
            return retval;
        }

        /// <summary>
        /// Treats each value as a gross turnover and adds the tax contained in it: 119 at rate 19
        /// gives 119 - 100 = 19. The result is not rounded, unlike CalculateTaxrate, and rate 0
        /// adds nothing.
        /// </summary>
        public static decimal GetTotalTaxAmountByTaxesPerRate(Dictionary<decimal, decimal> pRates) {
            var retval = new decimal(0.0);
            if (pRates != null) {
                foreach (var kvp in pRates) {
                    decimal taxRate = kvp.Key;
                    decimal turnOverUnderGivenTaxRate = kvp.Value;
                    decimal factor = ((taxRate/100) + 1);
                    decimal netAmount = turnOverUnderGivenTaxRate/factor;
                    decimal taxAmount = turnOverUnderGivenTaxRate - netAmount;
                    retval += taxAmount;
                }
            }
            return retval;
        }

        /// <summary>
        /// Recalculates each row in place; null entries are passed on and ignored by the overload.
        /// </summary>
        public static void CalculateTaxrates(List<TaxRow> pRows) {
            if (pRows != null) {
                foreach (TaxRow wTaxRow in pRows) {
                    CalculateTaxrate(wTaxRow);
                }
            }
        }

        /// <summary>
        /// Runs the amount calculation on the row's own values and copies gross, net and tax back
        /// onto the same row; rate, date, origin and clerk are left unchanged.
        /// </summary>
        public static void CalculateTaxrate(TaxRow pRow) {
            if (pRow == null) {
                return;
            }
            TaxRow wRetval = CalculateTaxrate(pRow.GrossAmount, pRow.NetAmount, pRow.TaxAmount,
                                              pRow.Rate, pRow.DateTime, pRow.DataOrigin,
                                              pRow.Clerk);
            if (wRetval == null) {
                return;
            }
            pRow.GrossAmount = wRetval.GrossAmount;
            pRow.NetAmount = wRetval.NetAmount;
            pRow.TaxAmount = wRetval.TaxAmount;
        }
        #endregion

        /// <summary>
        /// Only Invoice, SalesClear and PartialReceipt count as taxable; every other type,
        /// including Unknown, returns false.
        /// </summary>
        public static bool IsTaxableReceiptByReceiptType(ReceiptType pReceiptType) {
            switch (pReceiptType) {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.SalesClear:
                    return true;
                case ReceiptType.PartialReceipt:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Collects each position's TaxRow as is, so positions without a tax row add null entries
        /// to the list.
        /// </summary>
        public static List<TaxRow> GetAllTaxRowsFromPositions(List<PositionRow> pPositions) {
            var list = new List<TaxRow>();
            if (pPositions != null) {
                foreach (PositionRow position in pPositions) {
                    if (position != null) {
                        list.Add(position.TaxRow);
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Merges the positions' tax rows through TaxRowList.AggregateToExistingOrAdd, one row at a
        /// time in position order.
        /// </summary>
        public static TaxRowList GetAllTaxRowsFromPositions_Aggregated(List<PositionRow> pPositions) {
            List<TaxRow> getAllTaxRowsFromPositions = GetAllTaxRowsFromPositions(pPositions);
            var output = new TaxRowList();
            if (getAllTaxRowsFromPositions == null) {
                return output;
            }
            foreach (TaxRow getAllTaxRowsFromPosition in getAllTaxRowsFromPositions) {
                output.AggregateToExistingOrAdd(getAllTaxRowsFromPosition);
            }
            return output;
        }

        /// <summary>
        /// A null model counts as valid. Null rows are skipped, and the first row with a null or
        /// empty DataOrigin makes the result false.
        /// </summary>
        public static bool AllDataOriginSet(EVVAVEXDataModel pModel) {
            if (pModel == null) {
                return true;
            }
            List<AMDIdeaBaseRow> wRows = pModel.GetAllRows();
            if (wRows != null) {
                foreach (AMDIdeaBaseRow wRow in wRows) {
                    if (wRow != null) {
                        if (String.IsNullOrEmpty(wRow.DataOrigin)) {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Cash and ForeignCurrency count as cash. Any value not listed in the switch throws
        /// ArgumentOutOfRangeException instead of defaulting to false.
        /// </summary>
        public static bool IsCashPayment(CashFlowType pType) {
            switch (pType) {
                case CashFlowType.Cash:
                    return true;
                case CashFlowType.ElectronicCash:
                    return false;
                case (CashFlowType.Credit):
                    return false;
                case CashFlowType.Unknown:
                    return false;
                case CashFlowType.Check:
                    return false;
                case CashFlowType.ForeignCurrency:
                    return true;
                case CashFlowType.Other:
                    return false;
                default:
                    throw new ArgumentOutOfRangeException("pType", pType, null);
            }
        }

        /// <summary>
        /// A receipt counts as a table receipt when it is a table balance query or carries any
        /// non-zero table number.
        /// </summary>
        public static bool IsTableReceipt(ReceiptRow pRow) {
            if (pRow == null) {
                return false;
            }
            return (pRow.ReceiptType == ReceiptType.TableBalanceQuery) || (pRow.TableNumber != 0);
        }

        /// <summary>
        /// Invoice, VoidReceipt and SalesClear must be fully paid; every other type, and null,
        /// return false.
        /// </summary>
        public static bool ReceiptMustbeFullyPayed(ReceiptRow pRegistrationReceipt) {
            if (pRegistrationReceipt == null) {
                return false;
            }
            switch (pRegistrationReceipt.ReceiptType) {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.VoidReceipt:
                    return true;
                case ReceiptType.SalesClear:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Only Invoice and VoidReceipt need a cashflow entry; DirectDrawerAccess is listed but
        /// returns the same false as the default.
        /// </summary>
        public static bool ReceiptMustHaveCashflowEntry(ReceiptRow pRegistrationReceipt) {
            if (pRegistrationReceipt == null) {
                return false;
            }
            switch (pRegistrationReceipt.ReceiptType) {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.DirectDrawerAccess:
                    return false;
                case ReceiptType.VoidReceipt:
                    return true;
                default:
                    return false;
            }
        }

        #region TurnoverTaxRelevantRow-Handling

        /// <summary>
        /// A position counts toward tax only when it is not cancelled, not IsOffert, not
        /// sales-neutral and not a tip; null counts as not taxable.
        /// </summary>
        public static bool PositionRowIsTaxable(PositionRow pPositionRow) {
            if (pPositionRow == null) {
                return false;
            }
            return !pPositionRow.IsCanceled && !pPositionRow.IsOffert && !pPositionRow.IsSalesNeutral
                   && pPositionRow.PositionType != PositionType.Tip;
        }

        #endregion

        /// <summary>
        /// Maps each receipt type to readable text; a value not listed falls back to "No
        /// description".
        /// </summary>
        public static string ReceiptTypeToTypeDescription(ReceiptType pReceiptType) {
            switch (pReceiptType) {
                case ReceiptType.Invoice:
                    return "standard-invoice";
                case ReceiptType.TableBalanceQuery:
                    return "a table has been balanced, without payment";
                case ReceiptType.TableBalanceChanged:
                    return "a balance of a table has been changed";
                case ReceiptType.AnyReport:
                    return "any kind of report has been done. Details can be found in the report-table";
                case ReceiptType.VoidReceipt:
                    return "a receipt in void mode has been made";
                case ReceiptType.Unknown:
                    return "the type of the receipt could not be determined";
                case ReceiptType.DirectDrawerAccess:
                    return "The drawer of the cashregister was accessed directly, without any other transaction as reason";
                case ReceiptType.Service:
                    return
                        "A Receipt that has been produced in Service-Mode. This can be e. g. base-system-programming of the register.";
                case ReceiptType.SalesClear:
                    return "A Sales-Clear was made";
                case ReceiptType.ClerkChange:
                    return "A clerk-change has been made";
                case ReceiptType.Programming:
                    return "the cashregister was programmed directly";
                case ReceiptType.FinancialZ1:
                    return "A Financial Z1-Report was done. ";
                case ReceiptType.WasteReceipt:
                    return
                        "Contains positions that has be declared as waste. This receipt is not taxable and does not contain any payment.";
                case ReceiptType.PartialReceipt:
                    return
                        "This receipt is a part of a total-receipt. positions, taxes and payment can be seperated. in an aggregated view, this should look like a normal receipt";
                case ReceiptType.TableSplit:
                    return "Some or all positions of one table was transfered to another table";
                case ReceiptType.ProformaInvoice:
                    return "Information-Invoice for the clerk or customer.";
                default:
                    return "No description";
            }
        }

        public static bool ReceiptMustHavePositions(ReceiptRow pReceiptRow) {
            if (pReceiptRow == null) {
                return false;
            }
            // Copies never need positions, and this check runs before the type, so even a copied
            // invoice returns false.
            if (pReceiptRow.IsCopy) {
                return false;
            }
            switch (pReceiptRow.ReceiptType) {
                case ReceiptType.Invoice:
                    return true;
                case ReceiptType.VoidReceipt:
                    return true;
                default:


                    return false;
            }
        }


        /// <summary>
        /// Only FinancialZ1 receipts are looked up in the report table by their PkID; the result is
        /// that report's IsClosingReport flag, and false when no report row is found. The report
        /// table is used only for FinancialZ1 receipts.
        /// </summary>
        public static bool ReceiptRowIsClosingZ1FinancialReport(ReceiptRow pReceiptRow, ReportTable pReportTable) {
            if (pReceiptRow != null && pReceiptRow.ReceiptType == ReceiptType.FinancialZ1) {
                ReportRow wReportRow = pReportTable.GetRowByForeignKey(pReceiptRow.PkID);
                if (wReportRow != null) {
                    return wReportRow.IsClosingReport;
                }
            }
            return false;
        }
    }
}
