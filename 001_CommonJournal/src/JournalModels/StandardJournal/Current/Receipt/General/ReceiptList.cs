/*
 * A receipt journal held as an ordered list that answers queries over its receipts: number and
 * date ranges, filters by receipt or position type, tax totals per year and month, and aggregated
 * taxes, payments, PLU positions and cancellations. It also groups receipts by closing Z report or
 * by table number. ReferenceTableReceipts changes the receipts themselves: it attaches receipts to
 * table invoices and numbers table receipt parts. Several results depend on list order, including
 * the unclosed turnover, Z-report grouping, table referencing and the last-receipt check.
 * OrderByDate and OrderByDateDesc reorder the list in place to set that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.Converter.EjAll;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.JournalMetadata;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Service.SalesClear;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Report.General;

#pragma warning disable 1591
namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.General {
    /// <summary>
    /// Any receipt type can be stored here. Each query walks the whole list and returns a new list
    /// or dictionary. Only ReferenceTableReceipts, the two sort methods and the usual List
    /// operations change the list or the receipts in it.
    /// </summary>
    [Serializable]
    public class ReceiptList : List<AReceipt> {
        /// <summary>
        /// This and the next three properties are recomputed on every read by scanning all
        /// receipts, so each access costs a full pass over the list. Receipts without a header are
        /// ignored.
        /// </summary>
        public long ReceiptNumberUntil {
            get { return GetHeighestReceiptNumber(); }
        }

        public long ReceiptNumberFrom {
            get { return GetLowestReceiptNumber(); }
        }

        public DateTime DateUntil {
            get { return GetHeighestDate(); }
        }

        public DateTime DateFrom {
            get { return GetLowestDate(); }
        }

        public ReceiptList() { }

        /// <summary>
        /// Holds the same receipt objects as the source list, not clones, so a change to a receipt
        /// is seen through both lists. A null source gives an empty list.
        /// </summary>
        public ReceiptList(ReceiptList pOther) {
            if (pOther != null) {
                foreach (var item in pOther) {
                    Add(item);
                }
            }
        }

        /// <summary>
        /// Only Financial, Plu and Department reports can be built, each by the matching converter.
        /// The other named report types throw NotImplementedException. Any enum value not named in
        /// the switch reaches the default branch and throws ArgumentOutOfRangeException.
        /// </summary>
        public AReport ToReport(ReportType pType) {
            switch (pType) {
            case ReportType.Financial:
                return ReceiptList2ReportConverter.ToFinancialReport.ToReport(this as ReceiptList);
            case ReportType.Plu:
                return ReceiptList2ReportConverter.ToPLUReport.ToPReport(this as ReceiptList);
            case ReportType.Department:
                return ReceiptList2ReportConverter.ToDepartmentReport.ToReport(this as ReceiptList);
            default:
                throw new ArgumentOutOfRangeException("pType");
            case ReportType.Unknown:
            case ReportType.Time:
            case ReportType.OpenTable:
            case ReportType.Custom:
            case ReportType.DepartmentGroups:
            case ReportType.GroupsPerClerk:
            case ReportType.ElectronicJournal:
            case ReportType.Drawer:
            case ReportType.AllClerk:
            case ReportType.SingleClerk:
            case ReportType.ClerkSelfInvoice:
            case ReportType.StockReport:
            case ReportType.UrgentPlu:
            case ReportType.PluMaintanance:
            case ReportType.DayReport:
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Keeps every receipt that is an AReport, in list order, and returns it as a plain
        /// ReceiptList. GetFinancialReports builds on this.
        /// </summary>
        public ReceiptList GetAllReports() {
            ReceiptList results = new ReceiptList();
            foreach (AReceipt receipt in this) {
                if (receipt is AReport) {
                    results.Add(receipt);
                }
            }
            return results;
        }

        /// <summary>
        /// Same filter as GetAllReports, but it collects ATableReceipt instances into a
        /// TableReceiptList.
        /// </summary>
        public TableReceiptList GetAllTableReceipts() {
            TableReceiptList results = new TableReceiptList();
            foreach (AReceipt receipt in this) {
                if (receipt is ATableReceipt) {
                    results.Add(receipt as ATableReceipt);
                }
            }
            return results;
        }

        /// <summary>
        /// Links table receipts to their invoices and sets their Part and TotalParts values. The
        /// list is not reordered, but the receipts in it are modified. Because
        /// GetAllTableRelevantReceipts never returns null, the private pass always runs.
        /// </summary>
        public void ReferenceTableReceipts() {
            ReceiptList allTableRelevantReceipts = GetAllTableRelevantReceipts();
            if (allTableRelevantReceipts != null) {
                ReferenceTableReceipts(allTableRelevantReceipts);
            }
        }

        /// <summary>
        /// Collects table receipts and open table reports, the two kinds that
        /// GetGroupedByTableNumber places into table groups.
        /// </summary>
        private ReceiptList GetAllTableRelevantReceipts() {
            ReceiptList results = new ReceiptList();
            foreach (AReceipt receipt in this) {
                if (receipt is ATableReceipt) {
                    results.Add(receipt);
                }
                else if (receipt is OpenTableReport) {
                    OpenTableReport openTableReport = receipt as OpenTableReport;
                    results.Add(openTableReport);
                }
            }
            return results;
        }

        /// <summary>
        /// Reverses a copy, so the order of this list is left unchanged. ReferenceTableReceipts
        /// uses it to walk groups from the end backwards.
        /// </summary>
        private ReceiptList GetReversedCopy() {
            ReceiptList results = new ReceiptList(this);
            results.Reverse();
            return results;
        }

        /// <summary>
        /// Dispatches to one of four tax aggregations. Each result is a YearTaxesList tagged with
        /// the chosen mode.
        /// </summary>
        public YearTaxesList GetTaxesByYear(YearTaxesCalculationMode pMode) {
            switch (pMode) {
            case YearTaxesCalculationMode.ByReports:
                return GetTaxesByYearByFinancialReports();
            case YearTaxesCalculationMode.ByReceipts:
                return GetTaxesByYearByReceipts();
            case YearTaxesCalculationMode.ByPositions:
                return GetTaxesByYearByPositions();
            // Unclosed totals use the receipt-based calculation, but only over the receipts after
            // the last daily Z report.
            case YearTaxesCalculationMode.Unclosed:
                return GetUnclosedTurnover();
            default:
                throw new ArgumentOutOfRangeException("pMode", pMode, null);
            }
        }

        /// <summary>
        /// CalculateTaxesByYearByReceiptList always tags its result ByReceipts, so the mode is set
        /// again afterwards. Without that, callers could not tell unclosed totals from full ones.
        /// </summary>
        private YearTaxesList GetUnclosedTurnover() {
            ReceiptList unclosedReceipts = GetUnclosedReceipts();
            YearTaxesList result = CalculateTaxesByYearByReceiptList(unclosedReceipts);
            if (result != null) {
                result.CalculationMode = YearTaxesCalculationMode.Unclosed;
            }
            return result;
        }

        /// <summary>
        /// Walks a reversed copy from the end of the list back to the most recent Z report with
        /// interval 1, which is excluded. For example, [R1, Z1, R2, R3] reverses to [R3, R2, Z1,
        /// R1] and yields [R3, R2]. The result is therefore newest-first in list terms. If no such
        /// report exists, every receipt is returned in reverse order. An empty list gives an empty
        /// result.
        /// </summary>
        private ReceiptList GetUnclosedReceipts() {
            ReceiptList results = new ReceiptList();
            ReceiptList reversedCopy = new ReceiptList(this);
            reversedCopy.Reverse();
            foreach (AReceipt nextReceipt in reversedCopy) {
                if (nextReceipt is FinancialReport) {
                    FinancialReport report = nextReceipt as FinancialReport;
                    // Only a Z report with interval 1 ends the scan. X reports and Z reports of
                    // other intervals are added to the unclosed receipts like any other receipt.
                    if (report.ReportMode == ReportMode.Z && report.ReportInterval == 1) {
                        break;
                    }
                }
                results.Add(nextReceipt);
            }
            return results;
        }

        /// <summary>
        /// Adds per-position tax sums, not receipt totals, under the year and month of each
        /// receipt's end time.
        /// </summary>
        private YearTaxesList GetTaxesByYearByPositions() {
            YearTaxesList results = new YearTaxesList(YearTaxesCalculationMode.ByPositions);
            Dictionary<YearMonth, ReceiptList> grouped = GroupReceiptsByYearMonth();
            if (grouped != null) {
                foreach (AReceipt receipt in this) {
                    // The proforma check runs before the type tests, so proforma invoices are
                    // dropped whatever other types they match.
                    if (receipt is ProformaInvoice) continue;
                    if (receipt is TaxableReceipt) {
                        TaxableReceipt taxableReceipt = receipt as TaxableReceipt;
                        // Training receipts, copies, headerless receipts and receipts without a
                        // position list are left out of the totals.
                        if (taxableReceipt.Header == null || taxableReceipt.Header.IsTrainingReceipt || taxableReceipt.Header.IsCopy || taxableReceipt.Positions == null) continue;
                        DateTime time = taxableReceipt.Header.EndDateTime;
                        TaxrateList taxes = taxableReceipt.Positions.GetTaxesByRateCopy();
                        // ElementCount grows by the number of positions, not by one per receipt. A
                        // receipt with 3 positions adds 3.
                        results.ElementCount += taxableReceipt.Positions.Count;
                        results.Add(time.Year, time.Month, taxes);
                    }
                    else if (receipt is SalesClearReceipt) {
                        SalesClearReceipt invoiceReceipt = receipt as SalesClearReceipt;
                        if (invoiceReceipt.Header == null) continue;
                        DateTime tableInvoiceTime = invoiceReceipt.Header.EndDateTime;
                        results.ElementCount += 1;
                        results.Add(tableInvoiceTime.Year, tableInvoiceTime.Month, invoiceReceipt.GetClearedTaxes());
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the maximum header receipt number, or 0 when no receipt has a header. For
        /// example, headers numbered 5, 9 and 7 give 9. Unlike ReceiptNumberUntil, this does not
        /// depend on list order.
        /// </summary>
        public long GetHeighestReceiptNumber() {
            List<long> receiptNumbers = GetAllReceiptNumbers();
            if (receiptNumbers != null && receiptNumbers.Count > 0) {
                return receiptNumbers.Max();
            }
            return 0;
        }

        /// <summary>
        /// Skips null receipts and headerless receipts, so the result can be shorter than the list.
        /// </summary>
        private List<long> GetAllReceiptNumbers() {
            List<long> results = new List<long>();
            foreach (AReceipt receipt in this) {
                if (receipt != null && receipt.Header != null) {
                    results.Add(receipt.Header.ReceiptNumber);
                }
            }
            return results;
        }

        /// <summary>
        /// Mirror of GetHeighestReceiptNumber using Min. An empty or headerless list also gives 0,
        /// so 0 does not tell "no receipts" apart from a real number 0.
        /// </summary>
        public long GetLowestReceiptNumber() {
            List<long> receiptNumbers = GetAllReceiptNumbers();
            if (receiptNumbers != null && receiptNumbers.Count > 0) {
                return receiptNumbers.Min();
            }
            return 0;
        }

        /// <summary>
        /// Takes one end date per receipt with a header, in list order. Duplicate dates are kept.
        /// </summary>
        public List<DateTime> GetAllDates() {
            List<DateTime> results = new List<DateTime>();
            foreach (AReceipt receipt in this) {
                if (receipt != null && receipt.Header != null) {
                    results.Add(receipt.Header.EndDateTime);
                }
            }
            return results;
        }

        /// <summary>
        /// Returns the earliest end date, or DateTime.MinValue (the value of new DateTime()) when
        /// no receipt has a header.
        /// </summary>
        public DateTime GetLowestDate() {
            List<DateTime> dates = GetAllDates();
            if (dates != null && dates.Count > 0) {
                return dates.Min();
            }
            // DateTime.MinValue marks "no dates"; callers of DateFrom and DateUntil receive it for
            // an empty list.
            return new DateTime();
        }

        public DateTime GetHeighestDate() {
            List<DateTime> dates = GetAllDates();
            if (dates != null && dates.Count > 0) {
                return dates.Max();
            }
            return new DateTime();
        }

        /// <summary>
        /// Exact comparison on the receipt's main type enum. Null receipts are skipped.
        /// </summary>
        public ReceiptList GetReceiptsByMainTypeEnum(ReceiptMainType pType) {
            ReceiptList results = new ReceiptList();
            foreach (AReceipt receipt in this) {
                if (receipt != null && receipt.ReceiptMainType == pType) {
                    results.Add(receipt);
                }
            }
            return results;
        }

        /// <summary>
        /// Tax totals taken from daily Z financial reports (Z mode, interval 1) that have a header.
        /// Each report counts as one element, filed under the year and month of its end time.
        /// </summary>
        public YearTaxesList GetTaxesByYearByFinancialReports() {
            YearTaxesList results = new YearTaxesList(YearTaxesCalculationMode.ByReports);
            List<FinancialReport> financialReport = GetFinancialReports();
            if (financialReport != null) {
                foreach (FinancialReport nextReport in financialReport) {
                    // X reports and Z reports of other intervals would count the same turnover
                    // again, so they are left out.
                    if (nextReport != null && nextReport.ReportMode == ReportMode.Z && nextReport.ReportInterval == 1 &&
                        nextReport.Header != null) {
                        DateTime time = nextReport.Header.EndDateTime;
                        TaxrateList taxesByRate = nextReport.GetTaxesByRate();
                        results.ElementCount += 1;
                        results.Add(time.Year, time.Month, taxesByRate);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Uses the whole list. GetUnclosedTurnover passes a subset to the same static calculation.
        /// </summary>
        public YearTaxesList GetTaxesByYearByReceipts() {
            return CalculateTaxesByYearByReceiptList(this);
        }

        /// <summary>
        /// As in the position-based mode, proforma invoices are skipped here. A
        /// SalesClearReceipt without a header throws.
        /// </summary>
        private static YearTaxesList CalculateTaxesByYearByReceiptList(ReceiptList pList) {
            // Each included receipt adds exactly one element to ElementCount, whatever its number
            // of positions.
            YearTaxesList results = new YearTaxesList(YearTaxesCalculationMode.ByReceipts);
            if (pList != null) {
                foreach (AReceipt receipt in pList) {
                    // A null entry is skipped before the type tests.
                    if (receipt == null) continue;
                    // Training receipts and copies are excluded only in the TaxableReceipt branch.
                    // Sales clear receipts are not filtered by those flags.
                    if (receipt is ProformaInvoice) continue;
                    if (receipt is TaxableReceipt) {
                        TaxableReceipt taxableReceipt = receipt as TaxableReceipt;
                        if (taxableReceipt.Header == null || taxableReceipt.Header.IsTrainingReceipt ||
                            taxableReceipt.Header.IsCopy) {
                            continue;
                        }
                        DateTime endDateTime = taxableReceipt.Header.EndDateTime;
                        results.ElementCount += 1;
                        results.Add(endDateTime.Year, endDateTime.Month, taxableReceipt.Taxes);
                        continue;
                    }
                    if (receipt is SalesClearReceipt) {
                        SalesClearReceipt salesClearReceipt = receipt as SalesClearReceipt;
                        results.ElementCount += 1;
                        DateTime time = salesClearReceipt.Header.EndDateTime;
                        TaxrateList clearedTaxes = salesClearReceipt.GetClearedTaxes();
                        results.Add(time.Year, time.Month, clearedTaxes);
                    }
                    else {
                        // Receipts that are neither taxable nor sales clear are reported to the
                        // console and contribute nothing.
                        Console.WriteLine("receipt is not tax-relevant: " + receipt.GetType().Name);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Groups financial reports by the year and month of their header end time. A report
        /// without a header goes under a YearMonth whose fields were never set.
        /// </summary>
        private Dictionary<YearMonth, List<FinancialReport>> GetFinancialReportsByYear() {
            Dictionary<YearMonth, List<FinancialReport>> results = new Dictionary<YearMonth, List<FinancialReport>>();
            List<FinancialReport> financialReport = GetFinancialReports();
            if (financialReport != null) {
                foreach (FinancialReport nextReport in financialReport) {
                    if (nextReport == null) continue;
                    YearMonth yearMonth = new YearMonth();
                    if (nextReport.Header != null) {
                        yearMonth.Year = nextReport.Header.EndDateTime.Year;
                        yearMonth.Month = nextReport.Header.EndDateTime.Month;
                    }
                    AddToResult(results, yearMonth, nextReport);
                }
            }
            return results;
        }

        /// <summary>
        /// Finds an existing bucket by YearMonth.Equals and creates one only when none matches,
        /// then appends the report. Two separately built YearMonth objects with equal values
        /// therefore share one bucket. A null key throws ArgumentNullException before the
        /// dictionary is touched.
        /// </summary>
        private static void AddToResult(Dictionary<YearMonth, List<FinancialReport>> pResult, YearMonth pTimePoint,
            FinancialReport pFinancialReport) {
            if (pTimePoint == null) {
                throw new ArgumentNullException("pTimePoint");
            }
            // The lookup is a linear scan that uses YearMonth.Equals rather than the dictionary's
            // own key lookup.
            List<FinancialReport> financialReports = GetByYearMonth(pResult, pTimePoint);
            if (financialReports == null) {
                financialReports = new List<FinancialReport>();
                pResult.Add(pTimePoint, financialReports);
            }
            financialReports.Add(pFinancialReport);
        }

        /// <summary>
        /// Receipt counterpart of the static AddToResult: it appends to the bucket found by Equals
        /// or starts a new one. It does not reject a null key.
        /// </summary>
        private void AddToResult(Dictionary<YearMonth, ReceiptList> pResult, YearMonth pYearMonth,
            AReceipt pFinancialReport) {
            ReceiptList receipts = GetByYearMonth(pResult, pYearMonth);
            if (receipts == null) {
                receipts = new ReceiptList();
                pResult.Add(pYearMonth, receipts);
            }
            receipts.Add(pFinancialReport);
        }

        /// <summary>
        /// Linear scan comparing keys with Equals. It returns null when nothing matches, which
        /// tells the caller to create a bucket.
        /// </summary>
        private static ReceiptList GetByYearMonth(Dictionary<YearMonth, ReceiptList> pResult, YearMonth pYearMonth) {
            foreach (KeyValuePair<YearMonth, ReceiptList> keyValuePair in pResult) {
                if (keyValuePair.Key != null && keyValuePair.Key.Equals(pYearMonth)) {
                    return keyValuePair.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan for financial report buckets. A null dictionary also returns null.
        /// </summary>
        private static List<FinancialReport> GetByYearMonth(Dictionary<YearMonth, List<FinancialReport>> pResult, YearMonth pTimePoint) {
            if (pResult != null) {
                foreach (KeyValuePair<YearMonth, List<FinancialReport>> keyValuePair in pResult) {
                    if (keyValuePair.Key != null && keyValuePair.Key.Equals(pTimePoint)) {
                        return keyValuePair.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Buckets every non-null receipt by the year and month of its end time. Headerless
        /// receipts share a YearMonth whose fields were never set.
        /// </summary>
        private Dictionary<YearMonth, ReceiptList> GroupReceiptsByYearMonth() {
            Dictionary<YearMonth, ReceiptList> results = new Dictionary<YearMonth, ReceiptList>();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt == null) continue;
                // A new YearMonth is built for each receipt. Matching buckets are found through
                // AddToResult's Equals scan, so equal values merge.
                YearMonth yearMonth = new YearMonth();
                if (nextReceipt.Header != null) {
                    yearMonth.Year = nextReceipt.Header.EndDateTime.Year;
                    yearMonth.Month = nextReceipt.Header.EndDateTime.Month;
                }
                AddToResult(results, yearMonth, nextReceipt);
            }
            return results;
        }


        /// <summary>
        /// Sums taxes across taxable and sales clear receipts. Copies and proforma invoices are
        /// always skipped; training receipts are skipped only when pFilterTraining is set. The
        /// second flag offsets a table invoice against balance receipts whose taxes are already
        /// closed.
        /// </summary>
        public TaxrateList GetAggregatedTaxesByReceipts(bool pFilterTraining = false,
            bool pDifferenceAlreadyClosedBalanceReceipts = false) {
            TaxrateList results = new TaxrateList();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt is TaxableReceipt) {
                    if (nextReceipt is ProformaInvoice) continue;
                    // Headerless taxable receipts are skipped whatever the flags say.
                    if (nextReceipt.Header == null || nextReceipt.Header.IsCopy || (pFilterTraining && nextReceipt.Header.IsTrainingReceipt)) {
                        continue;
                    }
                    TaxableReceipt taxableReceipt = nextReceipt as TaxableReceipt;
                    if (taxableReceipt.Taxes != null) {
                        // With the flag set, a table invoice's taxed tabled balances are
                        // aggregated first (training filtered, no nested offsetting). Their values
                        // are reversed on copies and merged by tax ID before the invoice's own
                        // taxes are added, so the balance amounts are offset against the invoice
                        // in the result.
                        if (pDifferenceAlreadyClosedBalanceReceipts && taxableReceipt is TableInvoice) {
                            TableInvoice tableInvoice = taxableReceipt as TableInvoice;
                            ReceiptList closedBalances = tableInvoice.GetTaxedTabledBalances();
                            // The recursive call passes false for offsetting, so it does not
                            // repeat this adjustment for the balances.
                            TaxrateList aggregatedTaxesByReceiptsTaxable = closedBalances.GetAggregatedTaxesByReceipts(true, false);
                            if (aggregatedTaxesByReceiptsTaxable != null) {
                                TaxrateList clone = new TaxrateList(aggregatedTaxesByReceiptsTaxable);
                                foreach (RegistrationReceiptTaxRate receiptTaxrate in clone) {
                                    if (receiptTaxrate != null) {
                                        RegistrationReceiptTaxRate clonedReceiptTaxRate =
                                            new RegistrationReceiptTaxRate(receiptTaxrate);
                                        clonedReceiptTaxRate.ReverseValues();
                                        results.AddOrAggregateByTaxID(clonedReceiptTaxRate);
                                    }
                                }
                            }
                        }
                        // Each rate is copied before it is merged, so the aggregation works on new
                        // objects rather than the receipt's own tax entries.
                        foreach (RegistrationReceiptTaxRate taxrate in taxableReceipt.Taxes) {
                            RegistrationReceiptTaxRate copy = new RegistrationReceiptTaxRate(taxrate);
                            results.AddOrAggregateByTaxID(copy);
                        }
                    }
                } else if (nextReceipt is SalesClearReceipt) {
                    SalesClearReceipt clearReceipt = nextReceipt as SalesClearReceipt;
                    TaxrateList clearedTaxes = clearReceipt.GetClearedTaxes();
                    if (clearedTaxes != null) {
                        foreach (RegistrationReceiptTaxRate receiptTaxRate in clearedTaxes) {
                            results.AddOrAggregateByTaxrate(receiptTaxRate);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Sums tax totals from daily Z reports only. A headerless report is skipped even when
        /// training is not filtered.
        /// </summary>
        public TaxrateList GetAggregatedTaxesByFinancialReports(bool pFilterTraining = false) {
            TaxrateList results = new TaxrateList();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt != null && nextReceipt.Header != null && nextReceipt is FinancialReport) {
                    if (pFilterTraining && nextReceipt.Header.IsTrainingReceipt) {
                        continue;
                    }
                    FinancialReport report = nextReceipt as FinancialReport;
                    // X reports and reports of other intervals would count turnover twice, so only
                    // Z mode with interval 1 is summed.
                    if (report.ReportMode == ReportMode.Z && report.ReportInterval == 1) {
                        TaxrateList taxesByRate = report.GetTaxesByRate();
                        results.AddOrAggregateByTaxrate(taxesByRate);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Merges every PLU position of every receipt that has positions into one list. Training
        /// receipts and copies are not filtered. Other position types are ignored.
        /// </summary>
        public RegistrationReceiptPositionList GetAggregatedPluListByReceipts() {
            RegistrationReceiptPositionList results = new RegistrationReceiptPositionList();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt is RegistrationReceiptWithPositions) {
                    RegistrationReceiptWithPositions registrationReceipt = nextReceipt as RegistrationReceiptWithPositions;
                    if (registrationReceipt.Positions != null) {
                        foreach (ARegistrationReceiptPosition position in registrationReceipt.Positions) {
                            if (position is PluPosition) {
                                results.AddOrAggregate(position as PluPosition);
                            }
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Builds one payment from all payable receipts. Headerless receipts are skipped, and
        /// training receipts are skipped only when pIgnoreTraining is set. Each payment element is
        /// copied before merging, and a non-zero drawback becomes an extra cash element.
        /// </summary>
        public ReceiptPayment GetAggregatedPaymentByReceipts(bool pIgnoreTraining = false) {
            ReceiptPayment result = new ReceiptPayment {Elements = new PaymentElementList()};
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt == null || nextReceipt.Header == null) continue;
                if (nextReceipt.Header.IsTrainingReceipt && pIgnoreTraining) {
                    continue;
                }
                if (nextReceipt is PayableReceipt) {
                    PayableReceipt payableReceipt = nextReceipt as PayableReceipt;
                    if (payableReceipt.ReceiptPayment == null || payableReceipt.ReceiptPayment.Elements == null) {
                        continue;
                    }
                    foreach (PaymentElement otherElement in payableReceipt.ReceiptPayment.Elements) {
                        PaymentElement aggregable;
                        // Copying through the foreign currency constructor keeps the subtype and
                        // its currency data in the aggregate.
                        if (otherElement is ForeignCurrencyPaymentElement) {
                            aggregable = new ForeignCurrencyPaymentElement(otherElement as ForeignCurrencyPaymentElement);
                        }
                        else {
                            aggregable = new PaymentElement(otherElement);
                        }
                        // Payment elements are merged with the flag true, while the drawback
                        // element below uses false.
                        result.Elements.AddOrAggregate(aggregable, true);
                    }
                    // A drawback of zero adds nothing. Any other value, positive or negative, is
                    // merged as a cash amount.
                    decimal drawback = payableReceipt.ReceiptPayment.Drawback;
                    if (drawback != 0) {
                        PaymentElement element = new PaymentElement();
                        element.Amount = drawback;
                        element.CashflowType = CashFlowType.Cash;
                        result.Elements.AddOrAggregate(element, false);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds Amount for every cancel position across all receipts with positions, with no
        /// training or copy filter. For example, cancels of 2.50 and 1.00 give 3.50. An empty list
        /// gives 0.
        /// </summary>
        public decimal GetTotalCancellationSum() {
            decimal value = 0;
            foreach (AReceipt pReceipt in this) {
                var receipt = pReceipt as RegistrationReceiptWithPositions;
                if (receipt == null || receipt.Positions == null)
                    continue;
                foreach (ARegistrationReceiptPosition position in receipt.Positions) {
                    var cancel = position as ACancelPosition;
                    if (cancel != null) {
                        value += cancel.Amount;
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Filters GetAllReports down to FinancialReport instances. The list order is kept, which
        /// GroupByFinancialReport-style walks need.
        /// </summary>
        public List<FinancialReport> GetFinancialReports() {
            List<FinancialReport> results = new List<FinancialReport>();
            ReceiptList allReports = GetAllReports();
            if (allReports != null) {
                foreach (AReceipt receipt in allReports) {
                    if (receipt is FinancialReport) {
                        results.Add(receipt as FinancialReport);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Walks the list in order and gives each qualifying Z report the receipts gathered since
        /// the previous one. Receipts after the last qualifying Z report appear in no group. For
        /// example, with defaults [R1, R2, Z1a, R3, X, Z1b, R4] gives {Z1a: [R1, R2], Z1b: [R3]}. X
        /// is dropped as a non-Z report, and R4 is left out. Only interval 1 is supported.
        /// </summary>
        public Dictionary<FinancialReport, ReceiptList> GroupByFinancialReport(int pReportInterval = 1, bool pIgnoreUnclosed = true, bool pAssignOtherReports = false) {
            if (pReportInterval != 1) {
                throw new NotImplementedException();
            }
            Dictionary<FinancialReport, ReceiptList> results = new Dictionary<FinancialReport, ReceiptList>();
            ReceiptList nextSet = new ReceiptList();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt is FinancialReport) {
                    FinancialReport report = nextReceipt as FinancialReport;
                    if (report.ReportInterval == pReportInterval && report.ReportMode == ReportMode.Z) {
                        // A Z report that is flagged as not closing, while unclosed reports are
                        // ignored and other reports are not assigned, does not start a new set.
                        // Its preceding receipts then roll into the next qualifying Z report. The
                        // same report instance appearing twice would make Dictionary.Add throw.
                        if (!report.IsNotClosingReport || !pIgnoreUnclosed || pAssignOtherReports) {
                            results.Add(report, nextSet);
                            nextSet = new ReceiptList();
                        }
                    }
                    else if (pAssignOtherReports) {
                        nextSet.Add(nextReceipt);
                    }
                }
                else if (pAssignOtherReports || !(nextReceipt is AReport)) {
                    nextSet.Add(nextReceipt);
                }
            }
            return results;
        }

        /// <summary>
        /// Makes each table receipt that has taxes a group root. Each later untaxed table receipt
        /// in the given order is attached to the most recent root. Untaxed receipts that come
        /// before any root are dropped. ReferenceTableReceipts passes a newest-first list, so a
        /// root collects the untaxed receipts that come before it in the original order.
        /// </summary>
        private Dictionary<ATableReceipt, TableReceiptList> GroupTableReceiptByTaxClosing(ReceiptList pNotClosedByInvoice) {
            Dictionary<ATableReceipt, TableReceiptList> results = new Dictionary<ATableReceipt, TableReceiptList>();
            ATableReceipt lastOfTaxableType = null;
            foreach (AReceipt nextReceipt in pNotClosedByInvoice) {
                if (nextReceipt is ATableReceipt) {
                    ATableReceipt tableReceipt = nextReceipt as ATableReceipt;
                    // Switching lastOfTaxableType here closes the previous group. The ContainsKey
                    // check keeps a root that appears twice from resetting its group.
                    if (tableReceipt.HasTaxes()) {
                        lastOfTaxableType = tableReceipt;
                        if (!results.ContainsKey(tableReceipt)) {
                            results.Add(tableReceipt, new TableReceiptList());
                        }
                    }
                    else if (lastOfTaxableType != null && results.ContainsKey(lastOfTaxableType)) {
                        results[lastOfTaxableType].Add(tableReceipt);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Maps each table number to the table receipts and open table reports that concern it, in
        /// list order. A position transfer receipt is placed under both its source table and its
        /// target table. For example, a transfer from table 5 to table 8 appears in both lists.
        /// </summary>
        public Dictionary<long, ReceiptList> GetGroupedByTableNumber() {
            Dictionary<long, ReceiptList> result = new Dictionary<long, ReceiptList>();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt == null) continue;
                if (nextReceipt is ATableReceipt) {
                    ATableReceipt tableReceipt = nextReceipt as ATableReceipt;
                    long targetTableNumber = 0;
                    // A transfer receipt creates its target key even when TargetTable is 0. Only
                    // the second Add below is skipped for 0.
                    if (tableReceipt is ATablePositionTransferReceipt) {
                        ATablePositionTransferReceipt rereferenced = tableReceipt as ATablePositionTransferReceipt;
                        targetTableNumber = rereferenced.TargetTable;
                        if (!result.ContainsKey(targetTableNumber)) {
                            result.Add(targetTableNumber, new ReceiptList());
                        }
                    }
                    if (!result.ContainsKey(tableReceipt.TableNumber)) {
                        result.Add(tableReceipt.TableNumber, new ReceiptList());
                    }
                    result[tableReceipt.TableNumber].Add(nextReceipt);
                    // A target of 0 means no second table, so the receipt is added only once.
                    if (targetTableNumber != 0) {
                        result[targetTableNumber].Add(nextReceipt);
                    }
                }
                else if (nextReceipt is OpenTableReport) {
                    OpenTableReport report = nextReceipt as OpenTableReport;
                    if (result != null) {
                        foreach (KeyValuePair<long, ReceiptList> keyValuePair in result) {
                            if (report.ContainingTableID(keyValuePair.Key)) {
                                result[keyValuePair.Key].Add(report);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Exact runtime type match, so subclasses of pType are not included.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByType(Type pType) {
            RegistrationReceiptPositionList results = new RegistrationReceiptPositionList();
            foreach (AReceipt pReceipt in this) {
                var receipt = pReceipt as RegistrationReceiptWithPositions;
                if (receipt == null || receipt.Positions == null)
                    continue;
                foreach (ARegistrationReceiptPosition position in receipt.Positions) {
                    // A null position would throw here, because GetType is called on every entry
                    // of a positions list.
                    if (position.GetType() == pType) {
                        results.Add(position, false);
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Returns one clerk entry per receipt with clerk info, in list order. Duplicates are kept,
        /// so the count equals the number of such receipts, not distinct clerks.
        /// </summary>
        public List<Clerk> GetAllClerks() {
            List<Clerk> results = new List<Clerk>();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt == null) continue;
                ReceiptHeader header = nextReceipt.Header;
                if (header != null && header.ClerkInfo != null) {
                    results.Add(header.ClerkInfo);
                }
            }
            return results;
        }

        /// <summary>
        /// Sums payment amounts by cash flow type over payable receipts, leaving out training
        /// receipts. A sales clear receipt subtracts the payments of the non-training payable
        /// receipts it cleared. Headerless receipts are still counted.
        /// </summary>
        public Dictionary<CashFlowType, decimal> GetPaymentTypeValues() {
            Dictionary<CashFlowType, decimal> results = new Dictionary<CashFlowType, decimal>();
            foreach (AReceipt nextReceipt in this) {
                if (nextReceipt == null) continue;
                // Headerless receipts pass this check, because only a header with the training
                // flag excludes a receipt.
                if (nextReceipt.Header != null && nextReceipt.Header.IsTrainingReceipt) {
                    continue;
                }
                if (nextReceipt is PayableReceipt) {
                    AddPayableReceiptToResult(results, nextReceipt as PayableReceipt);
                    continue;
                }
                if (nextReceipt is SalesClearReceipt) {
                    SalesClearReceipt clearReceipt = nextReceipt as SalesClearReceipt;
                    // The sign is flipped for element amounts and for the drawback of a cleared
                    // receipt.
                    foreach (AReceipt clearedReceipt in clearReceipt.ClearedReceipts) {
                        if (clearedReceipt is PayableReceipt && (clearedReceipt.Header == null || !clearedReceipt.Header.IsTrainingReceipt)) {
                            AddPayableReceiptToResult(results, clearedReceipt as PayableReceipt, true);
                        }
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Adds each payment element's amount under its cash flow type. Foreign currency elements
        /// use ValueForeignCurrency instead of Amount. A non-zero drawback is added under Cash.
        /// With pAsNegative every value is negated, so a cleared receipt paid with 20 cash and
        /// drawback 5 contributes -20 and -5 to Cash.
        /// </summary>
        private static void AddPayableReceiptToResult(Dictionary<CashFlowType, decimal> pResult, PayableReceipt pPayableReceipt,
            bool pAsNegative = false) {
            if (pPayableReceipt != null && pPayableReceipt.ReceiptPayment != null &&
                pPayableReceipt.ReceiptPayment.Elements != null) {
                foreach (PaymentElement nextPayment in pPayableReceipt.ReceiptPayment.Elements) {
                    if (nextPayment != null) {
                        decimal paymentElementValue = nextPayment.Amount;
                        // The foreign currency value replaces Amount, so these entries are summed
                        // in the currency of the element rather than the base amount.
                        if (nextPayment is ForeignCurrencyPaymentElement) {
                            ForeignCurrencyPaymentElement element = nextPayment as ForeignCurrencyPaymentElement;
                            paymentElementValue = element.ValueForeignCurrency;
                        }
                        if (pAsNegative) {
                            paymentElementValue *= -1;
                        }
                        AggregateToPaymentTypeDictionary(nextPayment.CashflowType, paymentElementValue, pResult);
                    }
                }
                // The drawback is always booked as cash, whatever cash flow types the elements
                // used.
                if (pPayableReceipt.ReceiptPayment.Drawback != 0) {
                    AggregateToPaymentTypeDictionary(CashFlowType.Cash, pAsNegative ? -pPayableReceipt.ReceiptPayment.Drawback : pPayableReceipt.ReceiptPayment.Drawback, pResult);
                }
            }
        }

        /// <summary>
        /// Creates the entry on first use and adds to it afterwards. For example, Cash 30 followed
        /// by Cash 2 gives Cash 32.
        /// </summary>
        private static void AggregateToPaymentTypeDictionary(CashFlowType pCashflowType, decimal pAmount,
            Dictionary<CashFlowType, decimal> pResult) {
            if (pResult.ContainsKey(pCashflowType)) {
                pResult[pCashflowType] += pAmount;
            }
            else {
                pResult.Add(pCashflowType, pAmount);
            }
        }

        /// <summary>
        /// For each table group, walks receipts from the end backwards. A TableInvoice becomes the
        /// current invoice. A Z open table report clears it. Other receipts are attached to the
        /// current invoice, or are collected as not closed when there is none. The uncollected
        /// receipts are then grouped by tax closing and numbered. The groups are rebuilt from the
        /// whole list.
        /// </summary>
        private void ReferenceTableReceipts(ReceiptList pList) {
            if (pList == null) {
                return;
            }
            // A transfer receipt sits in two table groups, so it is processed twice and can be
            // attached to two invoices. The Part values of the later group win.
            Dictionary<long, ReceiptList> tableGroupedMap = GetGroupedByTableNumber();
            if (tableGroupedMap != null) {
                foreach (KeyValuePair<long, ReceiptList> keyValuePair in tableGroupedMap) {
                    ReceiptList subReceipts = keyValuePair.Value;
                    if (subReceipts == null) continue;
                    TableInvoice invoice = null;
                    ReceiptList notClosedByInvoice = new ReceiptList();
                    // Walking backwards means each receipt meets the nearest invoice that comes
                    // after it in the list.
                    ReceiptList reversedSubReceipts = subReceipts.GetReversedCopy();
                    if (reversedSubReceipts != null) {
                        foreach (AReceipt nextSubReceipt in reversedSubReceipts) {
                            if (nextSubReceipt == null) continue;
                            // A later-encountered invoice replaces the current one. Invoices
                            // themselves are never added to the not-closed set.
                            if (nextSubReceipt is TableInvoice) {
                                invoice = nextSubReceipt as TableInvoice;
                            }
                            else if (nextSubReceipt is OpenTableReport) {
                                OpenTableReport nextOpenTableReport = nextSubReceipt as OpenTableReport;
                                // A Z open table report closes the table, so the receipts before
                                // it in list order are not attached to any later invoice.
                                if (nextOpenTableReport.ReportMode == ReportMode.Z) {
                                    invoice = null;
                                }
                            } else if (invoice == null) {
                                notClosedByInvoice.Add(nextSubReceipt);
                            }
                            else {
                                invoice.AddContainingReceipt(nextSubReceipt);
                            }
                        }
                    }
                    // Tables whose receipts were all attached to invoices need no part numbering.
                    if (notClosedByInvoice.Count <= 0) continue;
                    // notClosedByInvoice is newest-first, which is the order
                    // GroupTableReceiptByTaxClosing expects for attaching untaxed receipts to the
                    // following taxed root.
                    Dictionary<ATableReceipt, TableReceiptList> taxGrouped = GroupTableReceiptByTaxClosing(notClosedByInvoice);
                    if (taxGrouped == null) continue;
                    foreach (KeyValuePair<ATableReceipt, TableReceiptList> resultPair in taxGrouped) {
                        ATableReceipt rootReceipt = resultPair.Key;
                        if (rootReceipt == null) continue;
                        TableReceiptList tableReceiptList = resultPair.Value;
                        // The root is numbered last: with 2 attached receipts it gets Part 3 of 3.
                        rootReceipt.Part = tableReceiptList.Count + 1;
                        rootReceipt.TotalParts = rootReceipt.Part;
                        // The group list is newest-first, so reversing it numbers the oldest
                        // member 1. For members [A newer, B older], B becomes Part 1 of 3 and A
                        // becomes Part 2 of 3.
                        ReceiptList reversedResultList = tableReceiptList.GetReversedCopy();
                        for (int i = 0; i < reversedResultList.Count; i++) {
                            AReceipt iterReceipt = reversedResultList[i];
                            ATableReceipt iterTableReceipt = iterReceipt as ATableReceipt;
                            if (iterTableReceipt == null) continue;
                            iterTableReceipt.Part = i + 1;
                            iterTableReceipt.TotalParts = rootReceipt.TotalParts;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts newest first by full end date and time, then by descending receipt number. The
        /// list is then refilled in place, so existing references to this list see the new order.
        /// Every receipt must be non-null and have a header, because the key selectors read Header
        /// directly.
        /// </summary>
        public void OrderByDateDesc() {
            List<AReceipt> sortedList = this.OrderByDescending(pReceipt => pReceipt.Header.EndDateTime).ThenByDescending(p => (long)p.Header.ReceiptNumber).ToList();
            Clear();
            foreach (AReceipt iterNewSorted in sortedList) {
                Add(iterNewSorted);
            }
        }

        /// <summary>
        /// Sorts ascending by calendar day only, with time of day ignored, then by receipt number.
        /// Within one day, receipt numbers decide the order. An empty list returns early. Every
        /// receipt must have a header.
        /// </summary>
        public void OrderByDate() {
            if (Count < 1) {
                return;
            }
            List<AReceipt> sortedList = this.OrderBy(a => a.Header.EndDateTime.Date).ThenBy(p => (long)p.Header.ReceiptNumber).ToList();
            Clear();
            foreach (AReceipt iterNewSorted in sortedList) {
                Add(iterNewSorted);
            }
        }

        public void SetMetdata() { }

        /// <summary>
        /// Returns null for an empty list. Otherwise it returns the element at the end of the
        /// current list order, which need not be the newest receipt unless the list was sorted.
        /// </summary>
        public AReceipt GetLastReceipt() {
            AReceipt result = null;
            if (Count > 0) {
                result = base[Count - 1];
            }
            return result;
        }

        /// <summary>
        /// Returns null for an empty list. Otherwise it returns the element at index 0.
        /// </summary>
        public AReceipt GetFirst() {
            AReceipt result = null;
            if (Count != 0) {
                result = base[0];
            }
            return result;
        }

        /// <summary>
        /// True only when the final list element is a financial report whose IsZ1Report returns
        /// true. Empty lists and lists ending in any other receipt give false.
        /// </summary>
        public bool LastReceiptIsCashpointClosing() {
            AReceipt lastReceipt = GetLastReceipt();
            if (lastReceipt is FinancialReport) {
                FinancialReport pFinancialReport = lastReceipt as FinancialReport;
                return pFinancialReport.IsZ1Report();
            }
            return false;
        }

        /// <summary>
        /// Exact runtime type comparison, in list order. A null entry would throw.
        /// </summary>
        public ReceiptList GetByConcreteType(Type pType) {
            ReceiptList results = new ReceiptList();
            foreach (AReceipt receipt in this) {
                if (receipt.GetType() == pType) {
                    results.Add(receipt);
                }
            }
            return results;
        }

        /// <summary>
        /// With pWithDerivedTypes the result is gathered type by type, in the order types are
        /// discovered in loaded assemblies, not in list order. Without it, only the exact type is
        /// matched.
        /// </summary>
        public ReceiptList GetByType(Type pType, bool pWithDerivedTypes = false) {
            ReceiptList results = new ReceiptList();
            if (pWithDerivedTypes) {
                // The discovered types include pType itself, because IsAssignableFrom is true for
                // the same type. Exact matches are therefore part of the result too.
                List<Type> derivedTypes = GetDerivedTypesOf(pType);
                foreach (Type nextType in derivedTypes) {
                    results.AddRange(GetByConcreteType(nextType));
                }
            }
            else {
                results = GetByConcreteType(pType);
            }
            return results;
        }

        /// <summary>
        /// Scans every type of every assembly loaded in the current AppDomain, so the result
        /// depends on which assemblies are loaded at call time. Assembly.GetTypes throws
        /// ReflectionTypeLoadException when an assembly's types cannot all be loaded, and that
        /// exception propagates to the caller.
        /// </summary>
        private static List<Type> GetDerivedTypesOf(Type pType) {
            List<Type> results = (from domainAssembly in AppDomain.CurrentDomain.GetAssemblies()
                from assemblyType in domainAssembly.GetTypes()
                where pType.IsAssignableFrom(assemblyType)
                select assemblyType).ToList();
            return results;
        }
    }
}
