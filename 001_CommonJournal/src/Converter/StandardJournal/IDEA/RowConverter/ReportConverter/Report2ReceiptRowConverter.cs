/*
 * Turns a parsed report into a single ReportRow table row. Convert builds the row from the report
 * header and copies the report ID, interval and mode. It then tests the report's runtime type in a
 * fixed order and passes the row to one per-type helper, which sets ReportType and, for some
 * types, Turnover. Financial reports get the most detail: cashflow rows built from drawer-state
 * measures, tax rows built from single-rate tax measures, and charge/discount, cancellation and
 * grand-total amounts. A Z report with interval 1 is tagged as a Z1 origin in both its tax rows
 * and its cashflow rows, and unmatched types end as Unknown.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.CombinationReports;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.EJReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.OpenTableReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluStockReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.UrgentPlu;
using Common_Journal.JournalModels.Tables.Cashflow;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using Common_Journal.JournalModels.Tables.ReceiptTaxes;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ClerkReportDTO;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DayReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluMaintananceReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.HourlyReport;
using Common_Journal.JournalModels.Tables.Report.Special;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.ActualDrawerStateReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.ReportConverter
{
    /// <summary>
    /// Fills the ARowConverter contract for the ReportRow/AReport pair by overriding CreateNewRow
    /// and Convert.
    /// </summary>
    public class Report2ReceiptRowConverter : ARowConverter<ReportRow, AReport>
    {

        #region public methods

        /// <summary>
        /// Stamps the new row with the header's end time and clerk info and passes an empty string
        /// as the second constructor argument. A null header throws ArgumentNullException before
        /// any row exists.
        /// </summary>
        protected override ReportRow CreateNewRow(JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            if (pHeader == null) throw new ArgumentNullException("pHeader");

            ReportRow resultRow = new ReportRow(pHeader.EndDateTime, "", pHeader.ClerkInfo);
            return resultRow;
        }

        /// <summary>
        /// pReport must be non-null because its Header is read before any check. CreateNewRow then
        /// rejects a null header with ArgumentNullException.
        /// </summary>
        public override ReportRow Convert(AReport pReport)
        {
            ReportRow result = CreateNewRow(pReport.Header);

            #region set general properties

            // These three values are copied before the type dispatch, so every result keeps them,
            // the Unknown fallback included.
            result.ReportID = pReport.ReportID;
            result.Interval = pReport.ReportInterval;
            result.ReportMode = pReport.ReportMode;
            #endregion

            #region financial report
            // Only the first matching is-test in this else-if chain applies. CombinationReport is
            // tested after all the specific types, so it becomes Custom only when no earlier test
            // matched. The #region lines sit between the branches and do not break the chain.
            if (pReport is FinancialReport)
                result = ReceiptToFinancialReportRow(pReport as FinancialReport, result);
            #endregion

            #region department report
            else if (pReport is DepartmentReport)
                result = ReceiptToDepartmentReportRow(pReport as DepartmentReport, result);
            #endregion

            #region plu report
            else if (pReport is PluReport)
                result = ReceiptToPluReport(pReport as PluReport, result);
            #endregion

            #region all clerk report
            else if (pReport is AllClerkReport)
                result = ReceiptToClerkReport(pReport as AllClerkReport, result);
            #endregion

            #region electronic journal report
            else if (pReport is AElectronicJournalReport)
                result = ReceiptToEJReport(pReport as AElectronicJournalReport, result);
            #endregion

            #region plu stock report
            else if (pReport is PluStockReport)
                result = ReceiptToStockReportRow(pReport as PluStockReport, result);
            #endregion

            #region drawer report
            else if (pReport is ActualDrawerStateReport)
                result = ReceiptToDrawerReport(pReport as ActualDrawerStateReport, result);
            #endregion

            #region hourly report
            else if (pReport is HourlyReport)
                result = ReceiptToHourlyReport(pReport as HourlyReport, result);
            #endregion

            #region urgent plu report
            else if (pReport is UrgentPluReport)
                result = ReceiptToUrgentPluReport(pReport as UrgentPluReport, result);
            #endregion

            #region plu maintenance report
            else if (pReport is PluMaintananceReport)
                result = ReceiptToPluMaintenanceReport(pReport as PluMaintananceReport, result);
            #endregion

            #region day report
            else if (pReport is DayReport)
                result = ReceiptToDayReport(pReport as DayReport, result);
            #endregion

            #region undefined
            // open table
            else if (pReport is OpenTableReport)
                result.ReportType = ReportType.OpenTable;

            // money declaration
            else if (pReport is JournalModels.StandardJournal.Current.Receipt.Report.MoneyDeclarationReport.ClerkSelfInvoice)
                result.ReportType = ReportType.ClerkSelfInvoice;

            // if CombinaionReport was not detected before
            else if (pReport is CombinationReport)
               result.ReportType= ReportType.Custom;
            #endregion
            else
            {
                // Any AReport subtype not tested above reaches this branch and is marked Unknown.
                result = ReportToGenericReceiptRow(pReport, result);
            }

            // The helpers change and return the same instance created at the top, so result is
            // always that one row.
            return result;
        }

        #endregion

        #region private methods
        // internal conversion methods


        #region report type ReportConverter
        private ReportRow ReceiptToDayReport(DayReport pDayReport, ReportRow pRow)
        {
            // Day reports only set the type and add no amounts.
            pRow.ReportType = ReportType.DayReport;
            return pRow;
        }

        private ReportRow ReceiptToPluMaintenanceReport(PluMaintananceReport pPluMaintananceReport, ReportRow pRow)
        {
            // Sets only the type, spelled PluMaintanance as the enum defines it.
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
            // Hourly reports are stored under ReportType.Time.
            pRow.ReportType = ReportType.Time;
            return pRow;
        }
        private static ReportRow ReceiptToDrawerReport(ActualDrawerStateReport pDrawerReport, ReportRow pRow)
        {
            // Drawer-state reports only set the type. No cashflow rows are built here, unlike
            // financial reports.
            pRow.ReportType = ReportType.Drawer;
            return pRow;
        }

        private static ReportRow ReceiptToStockReportRow(PluStockReport pPluStockReport, ReportRow pRow)
        {
            // Stock reports set only the type and leave Turnover unset.
            pRow.ReportType = ReportType.StockReport;
            return pRow;
        }

        private static ReportRow ReceiptToClerkReport(AllClerkReport pAllClerkReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.AllClerk;
            // Clerk report turnover comes from the report's GetTotalTurnover rather than from a
            // single SumAmount property.
            pRow.Turnover = pAllClerkReport.GetTotalTurnover();
            return pRow;
        }

        private static ReportRow ReceiptToPluReport(PluReport pPluReport, ReportRow pRow)
        {
            pRow.ReportType = ReportType.Plu;
            // PLU report turnover is the report's SumAmount, the same source the department helper
            // uses.
            pRow.Turnover = pPluReport.SumAmount;
            return pRow;
        }

        private static ReportRow ReceiptToEJReport(AElectronicJournalReport pReport, ReportRow pRow)
        {
            if (pReport == null)
                throw new ArgumentNullException("pReport");

            // Electronic journal reports carry only the type.
            pRow.ReportType = ReportType.ElectronicJournal;

            return pRow;
        }

        /// <summary>
        /// converts all taxes of a report into tax rows
        /// </summary>
        /// <param name="pReportWithMeasures"></param>
        /// <returns></returns>
        private static TaxRowList ReportTaxesConverter(AReportWithMeasures pReportWithMeasures)
        {
            // Called only from the financial path, but it accepts any AReportWithMeasures.
            if (pReportWithMeasures == null)
                throw new ArgumentNullException("pReportWithMeasures");

            var resultList = new TaxRowList();

            // A report without a Measures collection produces an empty list, not null, so callers
            // can assign it directly.
            if (pReportWithMeasures.Measures == null) return resultList;



            var receiptHeader = pReportWithMeasures.Header;
            // Can return null, which is why the loop below is guarded.
            var taxMeasures = pReportWithMeasures.Measures.GetSingleTaxrateMeasures();


            // decide origin type. At the moment, only z1 financial reports are handled a bischeni special

            TaxRowOriginType originType = TaxRowOriginType.OtherReport;
            // The origin stays OtherReport unless the report is a FinancialReport with interval 1
            // and mode Z. For example, a Z report with interval 1 gives
            // ExpectedTaxesFinancialReportZ1, while an X report with interval 1, or a Z report
            // with interval 2, stays OtherReport.
            if (pReportWithMeasures is FinancialReport)
            {
                FinancialReport financialReport = pReportWithMeasures as FinancialReport;
                if (financialReport.ReportInterval == 1 && financialReport.ReportMode == ReportMode.Z)
                {
                    originType = TaxRowOriginType.ExpectedTaxesFinancialReportZ1;
                }
            }


            if (taxMeasures != null)
            {

                // convert all measures to the based row
                foreach (var measure in taxMeasures)
                {
                    // Each row holds only one kind of amount (gross, net or tax), chosen by the
                    // measure's type.
                    TaxRow row = TaxMeasureToTaxRow(measure, receiptHeader, originType);

                    // Measures of any other type come back as null and are skipped. Valid rows go
                    // through AggregateToExistingOrAdd instead of a plain Add.
                    if (row != null)
                        resultList.AggregateToExistingOrAdd(row);
                }
            }

            return resultList;
        }

        private static TaxRow TaxMeasureToTaxRow(JournalModels.StandardJournal.Current.Receipt.Report.Measures.AMeasure pTaxMeasure,
            JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader,
            TaxRowOriginType pType)
        {
            // The row is created before the measure's type is known, so a measure of an
            // unsupported type still creates a row that is then discarded.
            var resultRow = CreateTaxRowFromHeader(pHeader);

            resultRow.Type = pType;

            // The casts are tried in a fixed order: gross, then net, then tax. The first match
            // fills its own amount field plus Rate and TaxID, then returns. The other two amount
            // fields keep the defaults the constructor gave them.
            var gross = pTaxMeasure as JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate.SingleTaxrateGrossAmountMeasure;
            
            if (gross != null)
            {
                resultRow.GrossAmount = gross.Value;
                resultRow.Rate = gross.Rate;
                resultRow.TaxID = gross.TaxID;
                return resultRow;
            }
            var net = pTaxMeasure as JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate.SingleTaxrateNetAmountMeasure;
            if (net != null)
            {
                resultRow.NetAmount = net.Value;
                resultRow.Rate = net.Rate;
                resultRow.TaxID = net.TaxID;
                return resultRow;
            }
            var tax = pTaxMeasure as JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate.SingleTaxrateTaxAmountMeasure;
            if (tax != null)
            {
                resultRow.TaxAmount = tax.Value;
                resultRow.Rate = tax.Rate;
                resultRow.TaxID = tax.TaxID;
                return resultRow;
            }
            // Signals an unsupported measure type. ReportTaxesConverter drops these.
            return null;
        }

        private static TaxRow CreateTaxRowFromHeader(JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header.ReceiptHeader pHeader)
        {
            // pHeader is dereferenced without a check, so the caller must pass a non-null header.
            var resultRow = new TaxRow(
                pHeader.EndDateTime,
                "",
                pHeader.ClerkInfo);
            return resultRow;
        }

        private static ReportRow ReportToGenericReceiptRow(AReport pReport,
            ReportRow pRow)
        {
            // Only the type is set. ID, interval and mode come from Convert, and no turnover is
            // filled.
            pRow.ReportType = ReportType.Unknown;
            return pRow;
        }

        private static ReportRow ReceiptToDepartmentReportRow(DepartmentReport pDepartmentReport,
            ReportRow pRow)
        {
            pRow.ReportType = ReportType.Department;
            // Department turnover is the report's SumAmount.
            pRow.Turnover = pDepartmentReport.SumAmount;
            return pRow;
        }

        private static ReportRow ReceiptToFinancialReportRow(FinancialReport pFinancialReport,
            ReportRow pRow)
        {
            if (pFinancialReport == null)
                throw new ArgumentNullException("pFinancialReport");
            if (pRow == null)
                throw new ArgumentNullException("pRow");

            // set the non default (default-constructor) properties of a financial report
            pRow.Cashflow = GetCashflowFromFinancialReport(pFinancialReport);
            // Financial turnover uses GetTotalTurnover, like the clerk report.
            pRow.Turnover = pFinancialReport.GetTotalTurnover();
            pRow.ReportType = ReportType.Financial;
            pRow.Taxes = ReportTaxesConverter(pFinancialReport);
            // Charge/discount is a sum over measures found through the ChargeDiscountMeasure base
            // type. Cancellation and grand total below are each read for one concrete measure type
            // through GetMeasureValueByType.
            pRow.ChargeDiscountAmount = pFinancialReport.GetValueSumByAbstractType(
                            typeof(JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount.ChargeDiscountMeasure));
            pRow.CancellationAmount = pFinancialReport.GetMeasureValueByType(typeof(JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel.AllCancelMeasure));
            pRow.GrandTotal = pFinancialReport.GetMeasureValueByType(typeof(JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal.GrandTotalMeasure));
            // The model stores the negated flag, so it is inverted to give IsClosingReport.
            pRow.IsClosingReport = !pFinancialReport.IsNotClosingReport;
            return pRow;
        }

        private static CashflowRowList GetCashflowFromFinancialReport(FinancialReport pFinancialReport)
        {
            if (pFinancialReport == null)
                throw new ArgumentNullException("pFinancialReport");
            // Every cashflow row is stamped with the header's end time and clerk info, so a
            // missing header is rejected before any row is built.
            if (pFinancialReport.Header == null)
                throw new ArgumentException("Header of financial report is not set");


            var resultList = new CashflowRowList();

            // With no measures the result is an empty list, not null.
            if (pFinancialReport.Measures == null) return resultList;

            // get all drawer state info and money in / money out info
            var drawerStatesList = pFinancialReport.Measures.GetMeasuresByType(typeof(JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer.ADrawerStateMeasure));
            var filteredList = new JournalModels.StandardJournal.Current.Receipt.Report.Measures.List.MeasureList();

            // A null lookup result leaves the filtered list empty, so the method returns an empty
            // CashflowRowList.
            if (drawerStatesList != null)
            {
                filteredList.AddRange(drawerStatesList);
            }


            CashflowEntryType entryType = CashflowEntryType.OtherReport;
            // Uses the same Z-with-interval-1 rule as the tax origin in ReportTaxesConverter, but
            // tags the rows ExpectedDrawerStateFinancialZ1.
            if (pFinancialReport.ReportMode == JournalModels.Tables.Report.General.ReportMode.Z && pFinancialReport.ReportInterval == 1)
            {
                entryType = CashflowEntryType.ExpectedDrawerStateFinancialZ1;
            }


            foreach (var measure in filteredList)
            {
                // Skips null measures, measures whose value is zero (0.00M compares equal to 0),
                // and TotalDrawerValueMeasure entries. Only nonzero individual drawer values
                // become rows.
                if (measure != null
                    && measure.Value != 0.00M
                    && !(measure is JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer.TotalDrawerValueMeasure)
                    )
                {                    
                    // Each row starts as CashFlowType.Unknown with the measure's value as Amount.
                    // The branches below can then replace the type.
                    var resultRow = new CashflowRow(
                        pFinancialReport.Header.EndDateTime,
                        "",
                        pFinancialReport.Header.ClerkInfo)
                        {
                            CashflowEntryType = entryType,
                            Type = CashFlowType.Unknown,
                            Amount = measure.Value
                        };


                    if (measure is JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer.ADrawerStateMeasure)
                    {
                        var drawerMeasure = measure as JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer.ADrawerStateMeasure;
                        // A drawer-state measure supplies its own CashFlowType.
                        resultRow.Type = drawerMeasure.CashFlowType;
                    }
                    #region convert payin and payout measure into cashflow
                    else if (measure is JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure.PayinMeasure
                            || measure is JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure.PayoutMeasure)
                    {
                        // case money in (payin)
                        // case money out (payout)
                        // mapping of payin/payout on appropiriate cashflow row type
                        resultRow.Type = CashFlowType.Cash;
                    }
                    #endregion
                    else
                    {
                        // An unrecognised measure is only logged to the console. Its row keeps
                        // CashFlowType.Unknown and is still added below.
                        System.Console.WriteLine("Unknown paymentType");
                    }

                    // Goes through AddOrAggregate rather than a plain Add.
                    resultList.AddOrAggregate(resultRow);

                }
            }
            return resultList;
        }

        #endregion

        #endregion
    }
}
