/*
 * Turns a report receipt (AReport) into a ReportRow for the journal's report table. Convert stamps
 * a fresh row with the header's date/time and clerk, copies the report ID, interval and mode, then
 * checks the concrete report type and hands off to a helper that sets ReportType and, for some
 * types, turnover. Financial reports get the most detail: cashflow rows built from drawer-state
 * measures, tax rows built from single-taxrate measures, charge/discount, cancellation and
 * grand-total values, and a closing flag. A Z report with interval 1 gives its tax and cashflow
 * rows dedicated "expected" origin types, and all other reports use OtherReport.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.CombinationReports;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DayReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.EJReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluStockReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.UrgentPlu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.ClerkReportDTO;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.ReportConverter
{
    /// <summary>
    /// Fills the ARowConverter contract for report receipts: CreateNewRow seeds each row and
    /// Convert is the public entry point.
    /// </summary>
    public class Report2ReceiptRowConverter : ARowConverter<ReportRow, AReport>
    {
        /// <summary>
        /// Builds a row carrying only the receipt header's date/time and clerk info. A null header
        /// raises ArgumentNullException here rather than failing later on a null dereference.
        /// </summary>
        protected override ReportRow CreateNewRow(ReceiptHeader pHeader)
        {
            if (pHeader == null)
                throw new ArgumentNullException("pHeader");

            return new ReportRow(pHeader.DateTime, "", pHeader.ClerkInfo);
        }

        /// <summary>
        /// pReport must not be null, because its Header is read before any type check. Each helper
        /// changes and returns the same row instance it was given.
        /// </summary>
        public override ReportRow Convert(AReport pReport)
        {
            ReportRow result = CreateNewRow(pReport.Header);
            result.ReportID = pReport.ReportID;
            result.Interval = pReport.ReportInterval;
			result.ReportMode = pReport.ReportMode;

			// The checks run top to bottom and the first matching type wins, so if one report
			// class derives from another, the more specific check has to stay above it. OpenTable,
			// ClerkSelfInvoice and Combination reports only get their ReportType set inline.
			if (pReport as FinancialReport != null)
			    result = ReceiptToFinancialReportRow(pReport as FinancialReport, result);
            else if (pReport as DepartmentReport != null)
                result = ReceiptToDepartmentReportRow(pReport as DepartmentReport, result);
            else if (pReport as PluReport != null)
                result = ReceiptToPluReport(pReport as PluReport, result);
            else if (pReport as AllClerkReport != null)
                result = ReceiptToClerkReport(pReport as AllClerkReport, result);
            else if (pReport as AElectronicJournalReport != null)
                result = ReceiptToEJReport(pReport as AElectronicJournalReport, result);
            else if (pReport as PluStockReport != null)
                result = ReceiptToStockReportRow(pReport as PluStockReport, result);
            else if (pReport as ActualDrawerStateReport != null)
                result = ReceiptToDrawerReport(pReport as ActualDrawerStateReport, result);
            else if (pReport as HourlyReport != null)
                result = ReceiptToHourlyReport(pReport as HourlyReport, result);
            else if (pReport as UrgentPluReport != null)
                result = ReceiptToUrgentPluReport(pReport as UrgentPluReport, result);
            else if (pReport as PluMaintananceReport != null)
                result = ReceiptToPluMaintenanceReport(pReport as PluMaintananceReport, result);
            else if (pReport as DayReport != null)
                result = ReceiptToDayReport(pReport as DayReport, result);
            else if (pReport as OpenTableReport != null)
                result.ReportType = ReportType.OpenTable;
            else if (pReport as ClerkSelfInvoice != null)
                result.ReportType = ReportType.ClerkSelfInvoice;
            else if (pReport as CombinationReport != null)
                result.ReportType = ReportType.Custom;
            else
            {
                // Any report type not matched above ends in NotImplementedException, so no row is
                // returned for it. A new report type needs its own branch above this else.
                result = ReportToGenericReceiptRow(pReport, result);
                throw new NotImplementedException();
            }
            return result;
        }

        /// <summary>
        /// This helper and the next few only tag the row's ReportType. Turnover, taxes and cashflow
        /// are left as the constructor set them.
        /// </summary>
        private ReportRow ReceiptToDayReport(DayReport pDayReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.DayReport;
            return pRow;
        }

        private ReportRow ReceiptToPluMaintenanceReport(PluMaintananceReport pPluMaintananceReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.PluMaintanance;
            return pRow;
        }

        private ReportRow ReceiptToUrgentPluReport(UrgentPluReport pUrgentPluReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.UrgentPlu;
            return pRow;
        }

        private ReportRow ReceiptToHourlyReport(HourlyReport pHourlyReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Time;
            return pRow;
        }

        private static ReportRow ReceiptToDrawerReport(ActualDrawerStateReport pDrawerReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Drawer;
            return pRow;
        }

        private static ReportRow ReceiptToStockReportRow(PluStockReport pPluStockReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.StockReport;
            return pRow;
        }

        /// <summary>
        /// Turnover comes from the report's own GetTotalTurnover, unlike the PLU and department
        /// helpers, which copy SumAmount directly.
        /// </summary>
        private static ReportRow ReceiptToClerkReport(AllClerkReport pAllClerkReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.AllClerk;
            pRow.Turnover = pAllClerkReport.GetTotalTurnover();
            return pRow;
        }

        /// <summary>
        /// Turnover is taken straight from the PLU report's SumAmount.
        /// </summary>
        private static ReportRow ReceiptToPluReport(PluReport pPluReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Plu;
            pRow.Turnover = pPluReport.SumAmount;
            return pRow;
        }

        /// <summary>
        /// Convert only calls this with a non-null cast result, so the null check matters only for
        /// other callers.
        /// </summary>
        private static ReportRow ReceiptToEJReport(AElectronicJournalReport pReport, ReportRow pRow)
        {
            if (pReport == null)
                throw new ArgumentNullException("pReport");

            pRow.ReportType = ReportType.ElectronicJournal;
            return pRow;
        }

        /// <summary>
        /// Builds the tax list for a report, and in this file it is called only for financial
        /// reports. A report whose Measures is null yields an empty list, not null.
        /// </summary>
        private static TaxRowList ReportTaxesConverter(AReportWithMeasures pReportWithMeasures)
        {
            if (pReportWithMeasures == null)
                throw new ArgumentNullException("pReportWithMeasures");

            TaxRowList resultTaxes = new TaxRowList();
            if (pReportWithMeasures.Measures == null)
                return resultTaxes;
            ReceiptHeader header = pReportWithMeasures.Header;
            MeasureList taxMeasures = pReportWithMeasures.Measures.GetSingleTaxrateMeasures();
            // The origin defaults to OtherReport and is upgraded only for a financial Z report
            // with interval 1. For example, a Z report with interval 2, or an X report with
            // interval 1, keeps OtherReport.
            TaxRowOriginType type = TaxRowOriginType.OtherReport;

            if (pReportWithMeasures as FinancialReport != null)
            {
                FinancialReport pReportFinancialReport = pReportWithMeasures as FinancialReport;
                if (pReportFinancialReport.ReportInterval == 1 && pReportFinancialReport.ReportMode == ReportMode.Z)
                    type = TaxRowOriginType.ExpectedTaxesFinancialReportZ1;
            }

            // Measures that TaxMeasureToTaxRow cannot map come back as null and are dropped. The
            // rest are passed to AggregateToExistingOrAdd, which decides whether each one joins an
            // existing row or is appended.
            if (taxMeasures != null)
            {
                foreach (AMeasure taxMeasure in taxMeasures)
                {
                    TaxRow taxRow = TaxMeasureToTaxRow(taxMeasure, header, type);
                    if (taxRow != null)
                    {
                        resultTaxes.AggregateToExistingOrAdd(taxRow);
                    }
                }
            }
            return resultTaxes;
        }

        /// <summary>
        /// Each measure fills only one of GrossAmount, NetAmount or TaxAmount, together with Rate
        /// and TaxID. A gross measure with Value 119 gives a row whose GrossAmount is 119 and whose
        /// net and tax amounts stay unset. The row is created before the type test, so for an
        /// unmatched measure it is discarded by returning null.
        /// </summary>
        private static TaxRow TaxMeasureToTaxRow(AMeasure pTaxMeasure, ReceiptHeader pHeader, TaxRowOriginType pType)
        {
            TaxRow taxRow = CreateTaxRowFromHeader(pHeader);
            taxRow.Type = pType;
            if (pTaxMeasure as SingleTaxrateGrossAmountMeasure != null)
            {
                SingleTaxrateGrossAmountMeasure taxMeasure = pTaxMeasure as SingleTaxrateGrossAmountMeasure;
                taxRow.GrossAmount = taxMeasure.Value;
                taxRow.Rate = taxMeasure.Rate;
                taxRow.TaxID = taxMeasure.TaxID;
                return taxRow;
            }
            else if (pTaxMeasure as SingleTaxrateNetAmountMeasure != null)
            {
                SingleTaxrateNetAmountMeasure taxMeasure = pTaxMeasure as SingleTaxrateNetAmountMeasure;
                taxRow.NetAmount = taxMeasure.Value;
                taxRow.Rate = taxMeasure.Rate;
                taxRow.TaxID = taxMeasure.TaxID;
                return taxRow;
            }
            else if (pTaxMeasure as SingleTaxrateTaxAmountMeasure != null)
            {
                SingleTaxrateTaxAmountMeasure taxMeasure = pTaxMeasure as SingleTaxrateTaxAmountMeasure;
                taxRow.TaxAmount = taxMeasure.Value;
                taxRow.Rate = taxMeasure.Rate;
                taxRow.TaxID = taxMeasure.TaxID;
                return taxRow;
            }
            return null;
        }

        /// <summary>
        /// Tax rows share the report header's timestamp and clerk, matching the report row built in
        /// CreateNewRow. The header is not null-checked here, so a null header fails with a
        /// NullReferenceException as soon as the first tax measure is processed.
        /// </summary>
        private static TaxRow CreateTaxRowFromHeader(ReceiptHeader pHeader)
        {
            return new TaxRow(pHeader.DateTime, "", pHeader.ClerkInfo);
        }

        /// <summary>
        /// Tags the row as ReportType.Unknown without reading the report itself.
        /// </summary>
        private static ReportRow ReportToGenericReceiptRow(AReport pReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Unknown;
            return pRow;
        }
        
        /// <summary>
        /// Turnover is the department report's SumAmount.
        /// </summary>
        private static ReportRow ReceiptToDepartmentReportRow(DepartmentReport pDepartmentReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Department;
            pRow.Turnover = pDepartmentReport.SumAmount;
            return pRow;
        }

        /// <summary>
        /// Builds the richest row: cashflow and taxes come from the converters below, and the
        /// remaining amounts come from the report's measure lookups.
        /// </summary>
        private static ReportRow ReceiptToFinancialReportRow(FinancialReport pFinancialReport,  ReportRow pRow)
        {
            if (pFinancialReport == null)
                throw new ArgumentNullException("pFinancialReport");

            if (pRow == null)
                throw new ArgumentNullException("pRow");

            pRow.Cashflow = GetCashflowFromFinancialReport(pFinancialReport);
            pRow.Turnover = pFinancialReport.GetTotalTurnover();
            pRow.ReportType = ReportType.Financial;
            pRow.Taxes = ReportTaxesConverter(pFinancialReport);
            // ChargeDiscountAmount is summed by abstract type with GetValueSumByAbstractType.
            // Cancellation and grand total are each looked up with GetMeasureValueByType.
            pRow.ChargeDiscountAmount = pFinancialReport.GetValueSumByAbstractType(typeof (ChargeDiscountMeasure));
            pRow.CancellationAmount = pFinancialReport.GetMeasureValueByType(typeof (AllCancelMeasure));
            pRow.GrandTotal = pFinancialReport.GetMeasureValueByType(typeof (GrandTotalMeasure));
            // The report exposes the negated flag, so it is inverted here to store
            // IsClosingReport.
            pRow.IsClosingReport = !pFinancialReport.IsNotClosingReport;
            

            return pRow;
        }

        /// <summary>
        /// Builds cashflow rows from the drawer-state measures. Unlike the tax converter, it also
        /// requires a header and throws ArgumentException when it is missing. A null Measures still
        /// gives an empty list.
        /// </summary>
        private static CashflowRowList GetCashflowFromFinancialReport(FinancialReport pFinancialReport)
        {
            if (pFinancialReport == null)
                throw new ArgumentNullException("pFinancialReport");
            if (pFinancialReport.Header == null)
                throw new ArgumentException("Header of financial report is not set");

            var resultCashflows = new CashflowRowList();
            if (pFinancialReport.Measures == null) //return empty list
                return resultCashflows;

            MeasureList measures = pFinancialReport.Measures.GetMeasuresByType(typeof(ADrawerStateMeasure));
            // Copies the lookup result into a fresh list, so a null result simply means the loop
            // below runs no iterations.
            MeasureList addMeasures = new MeasureList();
            if (measures != null)
                addMeasures.AddRange(measures);

            CashflowEntryType type = CashflowEntryType.OtherReport;
            
            // Same rule as for taxes: only Z mode with interval 1 gets
            // ExpectedDrawerStateFinancialZ1, and every other report uses OtherReport.
            if (pFinancialReport.ReportMode == ReportMode.Z && pFinancialReport.ReportInterval == 1)
                type = CashflowEntryType.ExpectedDrawerStateFinancialZ1;

            // Null measures, zero values and TotalDrawerValueMeasure are skipped. For example,
            // measures worth 0 and 50 plus a total measure produce one row, with Amount 50.
            foreach (AMeasure drawerMeasure in addMeasures)
            {
                if (drawerMeasure == null)
                    continue;
                if (drawerMeasure.Value == 0)
                    continue;

                if (drawerMeasure as TotalDrawerValueMeasure != null)
                    continue;

                // Every row starts as CashFlowType.Unknown, with the measure's value as its
                // Amount. The type is refined in the branches below.
                CashflowRow cashflowRow = new CashflowRow(pFinancialReport.Header.DateTime, "",
                                                          pFinancialReport.Header.ClerkInfo)
                                              {CashflowEntryType = type, Type = CashFlowType.Unknown, Amount = drawerMeasure.Value};

                // Drawer-state measures carry their own CashFlowType, and pay-in and pay-out count
                // as cash. Any other measure keeps Unknown, is reported on the console, and is
                // still added to the list.
                if (drawerMeasure as ADrawerStateMeasure != null)
                {
                    ADrawerStateMeasure drawerMeasureMeasure = drawerMeasure as ADrawerStateMeasure;
                    cashflowRow.Type = drawerMeasureMeasure.CashFlowType;
                }
                else if (drawerMeasure as PayinMeasure != null || drawerMeasure as PayoutMeasure != null)
                {
                    cashflowRow.Type = CashFlowType.Cash;
                }
                else
                {
                    Console.WriteLine("Unknown paymentType");
                }

                // AddOrAggregate decides whether the row joins an existing entry or is appended,
                // so the returned list may hold fewer rows than the measures processed.
                resultCashflows.AddOrAggregate(cashflowRow);
            }
            return resultCashflows;
        }
    }
}
