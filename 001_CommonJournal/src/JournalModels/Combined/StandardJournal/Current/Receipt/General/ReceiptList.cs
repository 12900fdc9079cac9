/*
 * Holds journal receipts as an ordered list and answers queries over them: receipt number and date
 * bounds, filtering by report, table, main or concrete type, and totals of taxes, payments, PLU
 * positions and cancellations. Most queries walk the list in its stored order and return a new
 * list or dictionary, so grouping results depend on that order. GroupByFinancialReport splits
 * receipts into the periods closed by Z reports with interval 1. ReferenceTableReceipts groups
 * table receipts by table number, walks each table's receipts newest first to attach them to the
 * table invoice that follows them, and numbers the remaining receipts as parts. OrderByDate and
 * OrderByDateDesc reorder the list in place and can be called before order-sensitive queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaNex.IF.LogMessageLink;
using CytaNex.LogMessages;
using CytaNex.LogMessages.ApplicationData.Transaction;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.General;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Element;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter;
using Common_Journal.JournalModels.General.ReceiptTypeEnum;
using Common_Journal.JournalModels.General.Analysis.AnalysisResult;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Service.SalesClear;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General
{
    /// <summary>
    /// Of the methods declared here, only OrderByDate and OrderByDateDesc change this list, by
    /// reordering it, and only ReferenceTableReceipts changes the receipts themselves, by attaching
    /// them to invoices and setting part numbers; every other query builds a new result.
    /// </summary>
    [Serializable]
    public class ReceiptList : List<AReceipt>
    {
        /// <summary>
        /// Highest header receipt number, or 0 when no receipt has a header.
        /// </summary>
        public Int64 ReceiptNumberUntil => GetHighestReceiptNumber();

        /// <summary>
        /// Passes pZeroSkip as true, so receipts numbered 0 do not pull the lower bound down; for
        /// numbers 0, 7 and 4 this yields 4.
        /// </summary>
        public Int64 ReceiptNumberFrom => GetLowestReceiptNumber(true);

        /// <summary>
        /// Latest header date, or default(DateTime) when no receipt has a header.
        /// </summary>
        public DateTime DateUntil => GetHighestDate();

        /// <summary>
        /// Earliest header date, or default(DateTime) when no receipt has a header.
        /// </summary>
        public DateTime DateFrom => GetLowestDate();

        public ReceiptList()
        {
        }

        /// <summary>
        /// Copy constructor that adds the same receipt objects in the same order, so the receipts
        /// are shared and not cloned; a null source gives an empty list.
        /// </summary>
        public ReceiptList(ReceiptList pOther)
        {
            if (pOther != null)
            {
                foreach (AReceipt receipt in pOther)
                {
                    Add(receipt);
                }
            }
        }

        public Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.AReport ToReport(ReportType pType)
        {
            // Builds the matching report from all receipts in this list; any ReportType other than
            // Financial, Plu and Department throws ArgumentOutOfRangeException.
            switch (pType)
            {
                case ReportType.Financial:
                    return ToFinancialReport.ToReport(this);

                case ReportType.Plu:
                    return ToPLUReport.ToPReport(this);

                case ReportType.Department:
                    return ToDepartmentReport.ToReport(this);

                default:
                    throw new ArgumentOutOfRangeException("pType");
            }
        }

        /// <summary>
        /// Collects every receipt whose type derives from the Report AReport class, keeping list
        /// order; nulls are skipped because the type test fails on them.
        /// </summary>
        public ReceiptList GetAllReports()
        {
            var result = new ReceiptList();
            foreach (var receipt in this)
            {
                if (receipt is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.AReport)
                {
                    result.Add(receipt);
                }
            }
            return result;
        }

        /// <summary>
        /// Same filter as GetAllReports but for ATableReceipt, returned as a TableReceiptList.
        /// </summary>
        public TableReceiptList GetAllTableReceipts()
        {
            var result = new TableReceiptList();
            foreach (var receipt in this)
            {
                if (receipt is ATableReceipt)
                {
                    result.Add(receipt as ATableReceipt);
                }
            }
            return result;
        }

        /// <summary>
        /// Runs the table linking over the whole list. The result of GetAllTableRelevantReceipts is
        /// only checked for null by the private overload, which regroups the full list itself
        /// through GetGroupedByTableNumber.
        /// </summary>
        public void ReferenceTableReceipts()
        {
            var tableRelevantReceipts = GetAllTableRelevantReceipts();
            if (tableRelevantReceipts != null)
            {
                ReferenceTableReceipts(tableRelevantReceipts);
            }
        }

        /// <summary>
        /// Keeps table receipts and open table reports, the two kinds GetGroupedByTableNumber
        /// places into table groups; always returns a list, never null.
        /// </summary>
        private ReceiptList GetAllTableRelevantReceipts()
        {
            var result = new ReceiptList();
            foreach (var receipt in this)
            {
                if (receipt is ATableReceipt)
                {
                    result.Add(receipt);
                }
                else if (receipt is OpenTableReport)
                {
                    var oReport = receipt as OpenTableReport;
                    result.Add(oReport);
                }
            }
            return result;
        }

        /// <summary>
        /// Reversing a copy leaves this list's order untouched, which matters because callers
        /// iterate the original afterwards.
        /// </summary>
        private ReceiptList GetReversedCopy()
        {
            var result = new ReceiptList(this);
            result.Reverse();
            return result;
        }

        /// <summary>
        /// Walks from the last receipt back towards the first and collects receipts until it meets
        /// a Z report with interval 1, which is not included. The result is newest first; with no
        /// such report it holds every receipt.
        /// </summary>
        private ReceiptList GetUnclosedReceipts()
        {
            var openedReceipts = new ReceiptList();
            var reversed = new ReceiptList(this);
            reversed.Reverse();

            foreach (var receipt in reversed)
            {
                if (receipt is FinancialReport)
                {
                    FinancialReport report = receipt as FinancialReport;
                    if (report.ReportMode == ReportMode.Z
                        && report.ReportInterval == 1)
                    {
                        break;
                    }
                }
                openedReceipts.Add(receipt);
            }
            return openedReceipts;
        }

        /// <summary>
        /// Ignores null receipts and receipts without a header; returns 0 rather than throwing on
        /// an empty list.
        /// </summary>
        public Int64 GetHighestReceiptNumber()
        {
            var receiptNumbers = GetAllReceiptNumbers();
            if (receiptNumbers != null
                && receiptNumbers.Count > 0)
            {
                return receiptNumbers.Max();
            }
            return 0;
        }

        /// <summary>
        /// One entry per receipt with a header, so duplicates are kept; the list is never null.
        /// </summary>
        private List<Int64> GetAllReceiptNumbers()
        {
            var receiptNumbers = new List<Int64>();
            foreach (var receipt in this)
            {
                if (receipt != null
                    && receipt.Header != null)
                {
                    receiptNumbers.Add(receipt.Header.ReceiptNumber);
                }
            }
            return receiptNumbers;
        }

        /// <summary>
        /// Uses 0 as the marker for no value yet, so any number replaces a stored 0. With pZeroSkip
        /// true, zero numbers are skipped outright; for 5, 0, 3 and 8 the result is 3. Returns 0
        /// when no receipt has a header.
        /// </summary>
        public Int64 GetLowestReceiptNumber(Boolean pZeroSkip = false)
        {
            Int64 result = 0;
            var receiptNumbers = GetAllReceiptNumbers();
            if (receiptNumbers != null
                && receiptNumbers.Count > 0)
            {
                foreach (var receiptNumber in receiptNumbers)
                {
                    if (pZeroSkip == false || receiptNumber != 0)
                    {
                        if (receiptNumber < result || result == 0)
                        {
                            result = receiptNumber;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// One date per receipt with a header, duplicates included, in list order.
        /// </summary>
        public DateList GetAllDates()
        {
            var result = new DateList();
            foreach (var receipt in this)
            {
                if (receipt != null
                    && receipt.Header != null)
                {
                    result.Add(receipt.Header.DateTime);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns default(DateTime), the minimum date, when there are no dated receipts;
        /// ContainsTimeRange relies on that value.
        /// </summary>
        public DateTime GetLowestDate()
        {
            var allDates = GetAllDates();
            if (allDates != null
                && allDates.Count > 0)
            {
                return allDates.Min();
            }
            return default(DateTime);
        }

        /// <summary>
        /// Returns default(DateTime) when there are no dated receipts, so an empty list yields the
        /// same value for highest and lowest date.
        /// </summary>
        public DateTime GetHighestDate()
        {
            var allDates = GetAllDates();
            if (allDates != null
                && allDates.Count > 0)
            {
                return allDates.Max();
            }
            return default(DateTime);
        }

        /// <summary>
        /// Compares each non-null receipt's ReceiptMainType with the requested value and keeps
        /// matches in list order.
        /// </summary>
        public ReceiptList GetReceiptsByMainTypeEnum(ReceiptMainType pType)
        {
            var resultList = new ReceiptList();
            foreach (var receipt in this)
            {
                if (receipt != null)
                {
                    if (receipt.ReceiptMainType == pType)
                    {
                        resultList.Add(receipt);
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Groups the financial reports by the year and month of their header date. A report
        /// without a header is filed under a fresh YearMonth with neither field set.
        /// </summary>
        private Dictionary<YearMonth, List<FinancialReport>> GetFinancialReportsByYear()
        {
            var result = new Dictionary<YearMonth, List<FinancialReport>>();
            var financialReports = GetFinancialReports();
            if (financialReports != null)
            {
                foreach (var financialReport in financialReports)
                {
                    if (financialReport != null)
                    {
                        // A new key object per report; AddToResult finds an existing bucket
                        // through Equals, not through reference identity.
                        var yearMonth = new YearMonth();
                        if (financialReport.Header != null)
                        {
                            yearMonth.Year = financialReport.Header.DateTime.Year;
                            yearMonth.Month = financialReport.Header.DateTime.Month;
                        }
                        AddToResult(result, yearMonth, financialReport);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Appends a report to the bucket for pTimePoint and creates the bucket on first use. The
        /// lookup goes through GetByYearMonth, so keys are matched by Equals over every entry
        /// instead of by dictionary hashing.
        /// </summary>
        private static void AddToResult(Dictionary<YearMonth, List<FinancialReport>> pResult, YearMonth pTimePoint, FinancialReport pFinancialReport)
        {
            if (pTimePoint == null) { throw new ArgumentNullException("pTimePoint"); }
            var financialReports = GetByYearMonth(pResult, pTimePoint);
            if (financialReports == null)
            {
                financialReports = new List<FinancialReport>();
                pResult.Add(pTimePoint, financialReports);
            }
            financialReports.Add(pFinancialReport);
        }

        /// <summary>
        /// ReceiptList counterpart of the overload above, used by GroupReceiptsByYearMonth; it
        /// creates the bucket on first use and then appends.
        /// </summary>
        private void AddToResult(Dictionary<YearMonth, ReceiptList> pResult, YearMonth pYearMonth, AReceipt pFinancialReport)
        {
            var receipts = GetByYearMonth(pResult, pYearMonth);
            if (receipts == null)
            {
                receipts = new ReceiptList();
                pResult.Add(pYearMonth, receipts);
            }
            receipts.Add(pFinancialReport);
        }

        /// <summary>
        /// Linear scan over all keys with Equals; returns null when none match, which the caller
        /// treats as the sign to create a bucket.
        /// </summary>
        private static ReceiptList GetByYearMonth(Dictionary<YearMonth, ReceiptList> pResult, YearMonth pYearMonth)
        {
            foreach (var kvP in pResult)
            {
                if (kvP.Key != null
                    && kvP.Key.Equals(pYearMonth))
                {
                    return kvP.Value;
                }
            }
            return null;
        }

        /// <summary>
        /// Same scan for financial report buckets, also tolerating a null dictionary by returning
        /// null.
        /// </summary>
        private static List<FinancialReport> GetByYearMonth(Dictionary<YearMonth, List<FinancialReport>> pResult, YearMonth pTimePoint)
        {
            if (pResult != null)
            {
                foreach (var kvP in pResult)
                {
                    if (kvP.Key != null
                        && kvP.Key.Equals(pTimePoint))
                    {
                        return kvP.Value;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Buckets every non-null receipt by header year and month in list order; receipts without
        /// a header share the bucket of an unset YearMonth.
        /// </summary>
        private Dictionary<YearMonth, ReceiptList> GroupReceiptsByYearMonth()
        {
            var result = new Dictionary<YearMonth, ReceiptList>();
            foreach (var item in this)
            {
                if (item != null)
                {
                    var yearMonth = new YearMonth();
                    if (item.Header != null)
                    {
                        yearMonth.Year = item.Header.DateTime.Year;
                        yearMonth.Month = item.Header.DateTime.Month;
                    }
                    AddToResult(result, yearMonth, item);
                }
            }
            return result;
        }

        /// <summary>
        /// Sums taxes per tax ID over taxable receipts, skipping proforma invoices, copies,
        /// receipts without a header and, when asked, training receipts. Taxes from sales clear
        /// receipts are merged by tax rate instead of by ID.
        /// </summary>
        public TaxrateList GetAggregatedTaxesByReceipts(Boolean pFilterTraining = false, Boolean pDifferenceAlreadyClosedBalanceReceipts = false)
        {
            var resultTaxes = new TaxrateList();
            foreach (var item in this)
            {
                if (item is TaxableReceipt)
                {
                    if (!(item is ProformaInvoice) // Never tax relevant
                        && item.Header != null
                        && item.Header.IsCopy == false
                        && (pFilterTraining == false || item.Header.IsTrainingReceipt == false))
                    {
                        TaxableReceipt registration = item as TaxableReceipt;
                        if (registration.Taxes != null)
                        {
                            // For a table invoice, the taxes of the balances already taxed before
                            // it are aggregated, with training excluded, and added in reversed
                            // form, so they offset the invoice's own taxes. For example, an
                            // invoice carrying tax 10 with balances already taxed at 4 for the
                            // same ID is meant to leave 6.
                            if (pDifferenceAlreadyClosedBalanceReceipts && registration is TableInvoice)
                            {
                                var unClosedBalanceTaxes = (registration as TableInvoice).GetTaxedTabledBalances().GetAggregatedTaxesByReceipts(true);
                                if (unClosedBalanceTaxes != null)
                                {
                                    // Iterates over a new TaxrateList built from the aggregated
                                    // balances, so the entries are reversed through separately
                                    // built RegistrationReceiptTaxRate objects.
                                    foreach (var tax in new TaxrateList(unClosedBalanceTaxes))
                                    {
                                        if (tax != null)
                                        {
                                            var reversedTax = new RegistrationReceiptTaxRate(tax);
                                            reversedTax.ReverseValues();
                                            resultTaxes.AddOrAggregateByTaxID(reversedTax);
                                        }
                                    }
                                }
                            }

                            // Each receipt tax is wrapped in a new RegistrationReceiptTaxRate
                            // before aggregation instead of passing the receipt's own entry.
                            foreach (var registrationTax in registration.Taxes)
                            {
                                var registrationTaxTr = new RegistrationReceiptTaxRate(registrationTax);
                                resultTaxes.AddOrAggregateByTaxID(registrationTaxTr);
                            }
                        }
                    }
                }
                else if (item is SalesClearReceipt)
                {
                    var clearedReceipt = item as SalesClearReceipt;
                    TaxrateList fromCleared = clearedReceipt.GetClearedTaxes();
                    if (fromCleared != null)
                    {
                        foreach (var tax in fromCleared)
                        {
                            resultTaxes.AddOrAggregateByTaxrate(tax);
                        }
                    }
                }
            }
            return resultTaxes;
        }

        /// <summary>
        /// Takes taxes only from Z reports with interval 1 that have a header, merging them by tax
        /// rate, so X reports and reports with other intervals do not count twice against the Z1
        /// totals.
        /// </summary>
        public TaxrateList GetAggregatedTaxesByFinancialReports(Boolean pFilterTraining = false)
        {
            var resultTaxes = new TaxrateList();
            foreach (var item in this)
            {
                if (item != null
                    && item.Header != null
                    && item is FinancialReport)
                {
                    if (pFilterTraining == false
                        || item.Header.IsTrainingReceipt == false)
                    {
                        FinancialReport financialReport = item as FinancialReport;
                        if (financialReport.ReportMode == ReportMode.Z)
                        {
                            if (financialReport.ReportInterval == 1)
                            {
                                TaxrateList nowTaxes = financialReport.GetTaxesByRate();
                                resultTaxes.AddOrAggregateByTaxrate(nowTaxes);
                            }
                        }
                    }
                }
            }
            return resultTaxes;
        }

        /// <summary>
        /// Merges every PluPosition of all receipts with positions into one list through
        /// AddOrAggregate; other position kinds are ignored.
        /// </summary>
        public RegistrationReceiptPositionList GetAggregatedPluListByReceipts()
        {
            var resultList = new RegistrationReceiptPositionList();
            foreach (var receipt in this)
            {
                if (receipt is RegistrationReceiptWithPositions)
                {
                    var registrationReceipt = receipt as RegistrationReceiptWithPositions;
                    if (registrationReceipt.Positions != null)
                    {
                        foreach (var item in registrationReceipt.Positions)
                        {
                            if (item is PluPosition)
                            {
                                resultList.AddOrAggregate(item as PluPosition);
                            }
                        }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// Builds one payment whose elements are totals per cashflow type. Training receipts are
        /// dropped only when pIgnoreTraining is set; receipts without a header are always skipped.
        /// </summary>
        public ReceiptPayment GetAggregatedPaymentByCashflowType(Boolean pIgnoreTraining = false)
        {
            var resultPayment = new ReceiptPayment() { Elements = new PaymentElementList() };
            foreach (var receipt in this)
            {
                if (receipt != null
                    && receipt.Header != null
                    && (receipt.Header.IsTrainingReceipt && pIgnoreTraining) == false)
                {
                    // A sales clear receipt subtracts what it cleared: the cleared receipts'
                    // payments are aggregated recursively, excluding training, copied, reversed
                    // and then merged. This is a separate if rather than an else, so a receipt
                    // that is also payable still adds its own payment below.
                    if (receipt is SalesClearReceipt)
                    {
                        var clearedReceipt = receipt as SalesClearReceipt;
                        ReceiptPayment payment =
                            clearedReceipt.ClearedReceipts.GetAggregatedPaymentByCashflowType(true);
                        payment = new ReceiptPayment(payment);
                        payment.ReverseValues();
                        resultPayment.Elements.AddOrAggregate(payment.Elements, true);
                    }
                    if (receipt is PayableReceipt)
                    {
                        var payableReceipt = receipt as PayableReceipt;
                        if (payableReceipt.ReceiptPayment != null
                            && payableReceipt.ReceiptPayment.Elements != null)
                        {
                            foreach (var item in payableReceipt.ReceiptPayment.Elements)
                            {
                                PaymentElement newElement;
                                // Foreign currency elements are copied with CurrencyCode set to
                                // Unknown; ordinary elements are copied as plain PaymentElement.
                                // In both cases the receipt's own element is left unchanged.
                                if (item is ForeignCurrencyPaymentElement)
                                {
                                    newElement = new ForeignCurrencyPaymentElement(
                                        item as ForeignCurrencyPaymentElement)
                                    { CurrencyCode = CurrencyCode.Unknown };
                                }
                                else
                                {
                                    newElement = new PaymentElement(item);
                                }
                                resultPayment.Elements.AddOrAggregate(newElement, true);
                            }
                            // A non-zero drawback is merged as a cash element, with false passed
                            // to AddOrAggregate where the payment elements pass true.
                            var drawback = payableReceipt.ReceiptPayment.Drawback;
                            if (drawback != 0)
                            {
                                var drawbackElement = new PaymentElement();
                                drawbackElement.Amount = drawback;
                                drawbackElement.CashflowType = CashFlowType.Cash;
                                resultPayment.Elements.AddOrAggregate(drawbackElement, false);
                            }
                        }
                    }
                }
            }
            return resultPayment;
        }

        /// <summary>
        /// Adds up the Amount of every ACancelPosition across receipts with positions, in whatever
        /// sign those positions carry; 0 when there are none.
        /// </summary>
        public Decimal GetTotalCancellationSum()
        {
            Decimal result = 0;
            foreach (var registrationReceipt in this)
            {
                if (registrationReceipt is RegistrationReceiptWithPositions)
                {
                    var withPositions = registrationReceipt as RegistrationReceiptWithPositions;
                    if (withPositions.Positions != null)
                    {
                        foreach (var position in withPositions.Positions)
                        {
                            if (position is ACancelPosition)
                            {
                                ACancelPosition cancel = position as ACancelPosition;
                                result += cancel.Amount;
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Narrows GetAllReports to FinancialReport, keeping list order.
        /// </summary>
        public List<FinancialReport> GetFinancialReports()
        {
            var result = new List<FinancialReport>();
            var reports = GetAllReports();
            if (reports != null)
            {
                foreach (var report in reports)
                {
                    if (report is FinancialReport)
                    {
                        result.Add(report as FinancialReport);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Splits the list into periods, each keyed by the Z report with interval 1 that ends it.
        /// Only interval 1 is supported; any other value throws NotSupportedException.
        /// </summary>
        public Dictionary<FinancialReport, ReceiptList> GroupByFinancialReport(
            Int32 pReportInterval = 1, Boolean pIgnoreUnclosed = true, Boolean pAssignOtherReports = false)
        {
            if (pReportInterval != 1)
            {
                throw new NotSupportedException();
            }

            var result = new Dictionary<FinancialReport, ReceiptList>();
            // Bucket for receipts seen since the last key; it is handed to the dictionary as a
            // value and then replaced, so buckets are never shared. Receipts after the last key
            // are dropped from the result.
            var unclosedReceipts = new ReceiptList();

            foreach (var item in this)
            {
                if (item is FinancialReport)
                {
                    var financialReport = item as FinancialReport;
                    if (financialReport.ReportInterval == pReportInterval
                        && financialReport.ReportMode == ReportMode.Z)
                    {
                        // A Z1 report becomes a key if it closes the period or either flag widens
                        // the rule. With default flags, for R1, R2, Z1a, R3, Z1b, R4 the result is
                        // Z1a with R1 and R2, and Z1b with R3; R4 is lost. A duplicate key makes
                        // Dictionary.Add throw.
                        if (financialReport.IsNotClosingReport == false || pIgnoreUnclosed == false
                            || pAssignOtherReports == true)
                        {
                            result.Add(financialReport, unclosedReceipts);
                            unclosedReceipts = new ReceiptList();
                        }
                    }
                    else
                    {
                        // Financial reports that are not Z1 only enter a period when
                        // pAssignOtherReports is set; a non-closing Z1 under default flags is
                        // neither a key nor a member.
                        if (pAssignOtherReports == true)
                        {
                            unclosedReceipts.Add(item);
                        }
                    }
                }
                else if (pAssignOtherReports || !(item is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.AReport))
                {
                    unclosedReceipts.Add(item);
                }
            }
            return result;
        }

        /// <summary>
        /// In the given order, each table receipt with taxes opens a group and every later table
        /// receipt without taxes joins the most recent taxed one. Untaxed receipts seen before any
        /// taxed receipt are dropped. The caller passes a newest-first list, so a taxed receipt
        /// gathers the untaxed receipts that came before it in time.
        /// </summary>
        private Dictionary<ATableReceipt, TableReceiptList> GroupTableReceiptByTaxClosing(ReceiptList pNotClosedByInvoice)
        {
            var result = new Dictionary<ATableReceipt, TableReceiptList>();
            ATableReceipt preInvoice = null;
            foreach (var item in pNotClosedByInvoice)
            {
                if (item is ATableReceipt)
                {
                    var tableReceipt = item as ATableReceipt;
                    if (tableReceipt.HasTaxes())
                    {
                        preInvoice = tableReceipt;
                        if (result.ContainsKey(tableReceipt) == false)
                        {
                            result.Add(tableReceipt, new TableReceiptList());
                        }
                    }
                    else
                    {
                        if (preInvoice != null
                            && result.ContainsKey(preInvoice))
                        {
                            result[preInvoice].Add(tableReceipt);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Groups table receipts by table number; a position transfer receipt goes into both its
        /// source and its target table group. An open table report is added to each group already
        /// created whose table it contains, so only tables seen earlier in the list receive it.
        /// </summary>
        public Dictionary<Int64, ReceiptList> GetGroupedByTableNumber()
        {
            var result = new Dictionary<Int64, ReceiptList>();
            foreach (var item in this)
            {
                if (item != null)
                {
                    if (item is ATableReceipt)
                    {
                        ATableReceipt tableReceipt = item as ATableReceipt;

                        // 0 means no transfer target; the target bucket is filled only when the
                        // number is non-zero.
                        Int64 targetTableNo = 0;
                        if (tableReceipt is ATablePositionTransferReceipt)
                        {
                            targetTableNo = (tableReceipt as ATablePositionTransferReceipt).TargetTable;
                            if (result.ContainsKey(targetTableNo) == false)
                            {
                                result.Add(targetTableNo, new ReceiptList());
                            }
                        }
                        if (result.ContainsKey(tableReceipt.TableNumber) == false)
                        {
                            result.Add(tableReceipt.TableNumber, new ReceiptList());
                        }
                        result[tableReceipt.TableNumber].Add(item);
                        if (targetTableNo != 0)
                        {
                            result[targetTableNo].Add(item);
                        }
                    }
                    else if (item is OpenTableReport)
                    {
                        OpenTableReport openTableReceipt = item as OpenTableReport;
                        // Enumerating the dictionary while adding to its value lists does not
                        // change the dictionary itself, so the loop can continue.
                        foreach (var openList in result)
                        {
                            if (openTableReceipt.ContainingTableID(openList.Key))
                            {
                                result[openList.Key].Add(openTableReceipt);
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Uses an exact runtime type comparison, so positions of derived types are not returned;
        /// each match is added with false as the second argument.
        /// </summary>
        public RegistrationReceiptPositionList GetPositionsByType(Type pType)
        {
            RegistrationReceiptPositionList resultList = new RegistrationReceiptPositionList();
            foreach (var receipt in this)
            {
                if (receipt is RegistrationReceiptWithPositions)
                {
                    RegistrationReceiptWithPositions regReceipt = receipt as RegistrationReceiptWithPositions;
                    var positions = regReceipt.Positions;
                    if (positions != null)
                    {
                        foreach (var pos in positions)
                        {
                            if (pos.GetType() == pType)
                            {
                                resultList.Add(pos, false);
                            }
                        }
                    }
                }
            }
            return resultList;
        }

        /// <summary>
        /// One entry per receipt that has clerk info, so the same clerk can appear many times.
        /// </summary>
        public List<Clerk> GetAllClerks()
        {
            var result = new List<Clerk>();
            foreach (var receipt in this)
            {
                if (receipt != null)
                {
                    ReceiptHeader header = receipt.Header;
                    if (header != null)
                    {
                        if (header.ClerkInfo != null)
                        {
                            result.Add(header.ClerkInfo);
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Totals amounts per cashflow type. Training receipts are always excluded, while receipts
        /// without a header are included. For a sales clear receipt, each non-training cleared
        /// payable receipt is subtracted; if the cleared sale, paid 20 in cash, is also in this
        /// list, cash nets to 0.
        /// </summary>
        public Dictionary<CashFlowType, Decimal> GetPaymentTypeValues()
        {
            var result = new Dictionary<CashFlowType, Decimal>();
            foreach (var item in this)
            {
                if (item != null)
                {
                    if (item.Header == null 
                        || item.Header.IsTrainingReceipt == false)
                    {
                        if (item is PayableReceipt)
                        {
                            AddPayableReceiptToResult(result, item as PayableReceipt);
                        }
                        else if (item is SalesClearReceipt)
                        {
                            SalesClearReceipt salesClearReceipt = item as SalesClearReceipt;
                            foreach (AReceipt clearedReceipt in salesClearReceipt.ClearedReceipts)
                            {
                                if (clearedReceipt is PayableReceipt
                                    && (clearedReceipt.Header == null
                                        || clearedReceipt.Header.IsTrainingReceipt == false))
                                {
                                    AddPayableReceiptToResult(result, clearedReceipt as PayableReceipt, true);
                                }
                            }
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Adds each non-null payment element's amount under its cashflow type, negated when
        /// pAsNegative is set. Nothing is added when the receipt, its payment or its elements are
        /// null.
        /// </summary>
        private static void AddPayableReceiptToResult(Dictionary<CashFlowType, Decimal> pResult, PayableReceipt pPayableReceipt, Boolean pAsNegative = false)
        {
            if (pPayableReceipt != null
                && pPayableReceipt.ReceiptPayment != null
                && pPayableReceipt.ReceiptPayment.Elements != null)
            {
                foreach (var element in pPayableReceipt.ReceiptPayment.Elements)
                {
                    if (element != null)
                    {
                        Decimal concreteAmount = element.Amount;
                        if (pAsNegative)
                        {
                            concreteAmount *= Decimal.MinusOne;
                        }
                        AggregateToPaymentTypeDictionary(element.CashflowType, concreteAmount, pResult);
                    }
                }
                // The drawback is added to cash, with its sign reversed when pAsNegative is set.
                if (pPayableReceipt.ReceiptPayment.Drawback != Decimal.Zero)
                {
                    Decimal drawbackAmount = pPayableReceipt.ReceiptPayment.Drawback;
                    if (pAsNegative)
                    {
                        drawbackAmount *= Decimal.MinusOne;
                    }
                    AggregateToPaymentTypeDictionary(
                        CashFlowType.Cash, drawbackAmount, pResult);
                }
            }
        }

        /// <summary>
        /// The first amount for a type creates the entry and later amounts add to it: cash 20 and
        /// then cash -5 gives 15.
        /// </summary>
        private static void AggregateToPaymentTypeDictionary(CashFlowType pCashflowType, Decimal pAmount, Dictionary<CashFlowType, decimal> pResult)
        {
            if (pResult.ContainsKey(pCashflowType))
            {
                pResult[pCashflowType] += pAmount;
            }
            else
            {
                pResult.Add(pCashflowType, pAmount);
            }
        }

        /// <summary>
        /// For each table group, walks the receipts newest first. A table invoice becomes the
        /// current one and a Z-mode open table report clears it; any other table receipt is
        /// attached to the current invoice, or kept as not closed when there is none.
        /// </summary>
        private void ReferenceTableReceipts(ReceiptList pList)
        {
            if (pList == null)
            {
                return;
            }
            Dictionary<Int64, ReceiptList> groupedByTable = GetGroupedByTableNumber();
            if (groupedByTable != null)
            {
                foreach (var tableReceiptKvP in groupedByTable)
                {
                    var receipts = tableReceiptKvP.Value;
                    if (receipts != null)
                    {
                        TableInvoice lastInvoice = null;

                        ReceiptList notClosedByInvoice = new ReceiptList();

                        // Walking backwards means every receipt met after an invoice occurred
                        // before it, which is how AddContainingReceipt gathers the receipts that
                        // the invoice closes.
                        ReceiptList reversed = receipts.GetReversedCopy();

                        if (reversed != null)
                        {
                            foreach (var item in reversed)
                            {
                                if (item != null)
                                {
                                    if (item is TableInvoice)
                                    {
                                        lastInvoice = item as TableInvoice;
                                    }
                                    else if (item is OpenTableReport)
                                    {
                                        // Open table reports that are not Z reports are passed
                                        // over without touching the current invoice and without
                                        // being attached.
                                        if ((item as OpenTableReport).ReportMode == ReportMode.Z)
                                        {
                                            lastInvoice = null;
                                        }
                                    }
                                    else
                                    {
                                        if (lastInvoice == null)
                                        {
                                            notClosedByInvoice.Add(item);
                                        }
                                        else
                                        {
                                            lastInvoice.AddContainingReceipt(item);
                                        }
                                    }
                                }
                            }
                        }

                        // Receipts after the latest invoice of a table are numbered as parts of
                        // the taxed receipt that follows them.
                        if (notClosedByInvoice.Count > 0)
                        {
                            Dictionary<ATableReceipt, TableReceiptList> byTaxClosingEntries =
                                GroupTableReceiptByTaxClosing(notClosedByInvoice);

                            if (byTaxClosingEntries != null)
                            {
                                // Set indices
                                foreach (var kvP in byTaxClosingEntries)
                                {
                                    var invoice = kvP.Key;
                                    if (invoice != null)
                                    {
                                        var children = kvP.Value;
                                        // A taxed receipt with n untaxed children becomes part n+1
                                        // of n+1; the children, restored to oldest first, get
                                        // parts 1 to n with the same total. With two children:
                                        // parts 1 and 2, then the taxed receipt as part 3, all of
                                        // 3.
                                        invoice.Part = children.Count + 1;
                                        invoice.TotalParts = invoice.Part;

                                        ReceiptList revert = children.GetReversedCopy();
                                        for (Int32 i = 0; i < revert.Count; i++)
                                        {
                                            ATableReceipt receipt = revert[i] as ATableReceipt;
                                            if (receipt != null)
                                            {
                                                receipt.Part = i + 1;
                                                receipt.TotalParts = invoice.TotalParts;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sorts by header date and time descending, then by receipt number descending for equal
        /// times. Every receipt needs a header. ToList is required before Clear, because the lazy
        /// query reads from this list and would otherwise see it empty.
        /// </summary>
        public void OrderByDateDesc()
        {
            var newOrder = (from r in this
                            orderby r.Header.DateTime descending, r.Header.ReceiptNumber descending
                            select r).ToList();
            Clear();
            foreach (var item in newOrder)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Sorts by calendar day only; LINQ ordering is stable, so receipts from the same day keep
        /// their current relative order. The early return skips work on an empty list, and ToList
        /// must run before Clear for the same reason as in OrderByDateDesc.
        /// </summary>
        public void OrderByDate()
        {
            if (this.Count < 1)
            {
                return;
            }
            var newOrder = (from a in this
                            orderby a.Header.DateTime.Date ascending
                            select a).ToList();
            Clear();
            foreach (var item in newOrder)
            {
                Add(item);
            }
        }

        public void SetMetdata()
        {
        }

        /// <summary>
        /// Returns the last receipt of the list
        /// </summary>
        public AReceipt GetLastReceipt()
        {
            AReceipt result = null;
            if (this.Count > 0)
            {
                result = this[this.Count - 1];
            }
            return result;
        }

        /// <summary>
        /// Returns null on an empty list instead of throwing as First() would.
        /// </summary>
        public AReceipt GetFirst()
        {
            AReceipt result = null;
            if (this.Count != 0)
            {
                result = this[0];
            }
            return result;
        }

        /// <summary>
        /// Returns if last element, has Z1
        /// </summary>
        public Boolean LastReceiptIsCashpointClosing()
        {
            AReceipt lastReceipt = GetLastReceipt();
            return lastReceipt is FinancialReport
                   && (lastReceipt as FinancialReport).IsZ1Report();
        }

        /// <summary>
        /// Exact runtime type match, so subclasses of pType are not returned; list order is kept.
        /// </summary>
        public ReceiptList GetByConcreteType(Type pType)
        {
            ReceiptList result = new ReceiptList();
            foreach (AReceipt receipt in this)
            {
                if (receipt.GetType() == pType)
                {
                    result.Add(receipt);
                }
            }
            return result;
        }

        /// <summary>
        /// With derived types, every type in the assemblies loaded in the current AppDomain that is
        /// assignable to pType, pType included, is matched exactly. The result is grouped by type
        /// in assembly order rather than in list order.
        /// </summary>
        public ReceiptList GetByType(Type pType, Boolean pWithDerivedTypes = false)
        {
            var result = new ReceiptList();
            if (pWithDerivedTypes)
            {
                List<Type> derivedTypes = GetDerivedTypesOf(pType);
                foreach (var dType in derivedTypes)
                {
                    result.AddRange(GetByConcreteType(dType));
                }
            }
            else
            {
                result = GetByConcreteType(pType);
            }
            return result;
        }

        /// <summary>
        /// Searches only assemblies already loaded in the current AppDomain; interfaces and
        /// abstract types are also returned but cannot match a receipt's runtime type.
        /// </summary>
        private static List<Type> GetDerivedTypesOf(Type pType)
        {
            return
                (from domainAssembly in AppDomain.CurrentDomain.GetAssemblies()
                 from assemblyType in domainAssembly.GetTypes()
                 where pType.IsAssignableFrom(assemblyType)
                 select assemblyType).ToList();
        }

        /// <summary>
        /// Adds, per payable receipt, the sum that its elements report for the given individual
        /// payment name; receipts without a payment add 0.
        /// </summary>
        public Decimal GetPaymentSumByIndividualPaymentName(String pName)
        {
            Decimal result = 0;
            foreach (AReceipt receipt in this)
            {
                if(receipt is PayableReceipt)
                {
                    var payable = receipt as PayableReceipt;
                    Decimal total = 0;
                    if (payable.ReceiptPayment != null
                        && payable.ReceiptPayment.Elements != null)
                    {
                        total = payable.ReceiptPayment.Elements.GetPaymentSumByIndividualName(pName);
                    }
                    result += total;
                }
            }
            return result;
        }

        /// <summary>
        /// Joins each receipt's text with a separator line after every receipt, the last one
        /// included; an empty list gives an empty string.
        /// </summary>
        public override String ToString()
        {
            String result = "";
            foreach (AReceipt receipt in this)
            {
                result += receipt.ToString();
                result += "\n=====================\n";
            }
            return result;
        }

        /// <summary>
        /// True when every dated receipt falls inside the range, bounds included; a null range
        /// gives false. An empty list reports the minimum date for both ends, so it passes only
        /// when the range starts at the minimum date.
        /// </summary>
        public Boolean ContainsTimeRange(TimeRange pTimeRange)
        {
            if(pTimeRange == null)
            {
                return false;
            }
            var analysisStart = GetLowestDate();
            var analysisEnd = GetHighestDate();
            var rangeStart = pTimeRange.Start;
            var rangeEnd = pTimeRange.End;
            Boolean startOk = analysisStart >= rangeStart;
            Boolean endOk = analysisEnd <= rangeEnd;
            return startOk && endOk;
        }

        /// <summary>
        /// Collects log message links only from receipts whose security data is a BsiLog, in list
        /// order.
        /// </summary>
        public LogMessageLinkList GetLogMessageLinks()
        {
            var result = new LogMessageLinkList();

            foreach (AReceipt receipt in this)
            {
                if (receipt.Security != null)
                {
                    var bsi = receipt.Security as BsiLog;
                    if (bsi != null)
                    {
                        result.AddRange(bsi.LogMessageLinkList);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For each receipt with a BsiLog verification, adds the finish message, preceded by its
        /// start message when requested, so each receipt's start and finish stay next to each
        /// other.
        /// </summary>
        public LogMessages AllValidationTextToLogMessages(Boolean pCreateStartTransaction = false)
        {
            var all = new LogMessages();
            foreach (AReceipt receipt in this)
            {
                var bsiLog = receipt.Security as BsiLog;
                if (bsiLog != null
                    && bsiLog.ReceiptVerification != null)
                {
                    if (pCreateStartTransaction)
                    {
                        all.Add(bsiLog.ReceiptVerification.ToStartLogMessage());
                    }
                    all.Add(bsiLog.ReceiptVerification.ToFinishLogMessage());
                }
            }
            return all;
        }
    }
}
