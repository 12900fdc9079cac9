/*
 * Cross-checks the measures inside each financial report of the journal against one another.
 * DoValidation walks every report from Model.Receipts.GetFinancialReports, advances the shared
 * progress counter by one per report, and runs three independent checks in turn. The adjusted
 * total is checked against the summed positive turnover, gross sales against the adjusted total
 * plus the negated negative turnover, and the total drawer value against the individual
 * drawer-state measures. Each check records an info entry on a match, or a warning or error on a
 * mismatch, tagged with the report's journal index, end time and receipt number. A mismatch also
 * attaches a validation note to the report.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.AppliedTests;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class FinancialReportIntegrityTest : AStandardJournalValidationTest
    {
        public FinancialReportIntegrityTest(StandardJournal pStandardJournal) : base(pStandardJournal, "Financial-report-integrity", "checks integrity of a financial report within itself") { }

        /// <summary>
        /// Without a model nothing is validated and no progress process is started, and the same
        /// holds when the report list is null. Otherwise InitMainProcess must come first with the
        /// report count, so that the per-report ReportMainProgress(1) calls and the closing
        /// ReportProcessEnded add up.
        /// </summary>
        public override void DoValidation()
        {
            if (Model == null)
            {
                return;
            }

            List<FinancialReport> finRs = Model.Receipts.GetFinancialReports();
            if (finRs != null)
            {
                this.InitMainProcess(AppliedTestName, finRs.Count);

                foreach (FinancialReport finR in finRs)
                {
                    this.ReportMainProgress(1);

                    this.CheckAdjustedTotalMeasure(finR);
                    this.CheckSalesMeasures(finR);
                    this.CheckDrawerState(finR);
                }

                this.ReportProcessEnded();
            }
        }

        /// <summary>
        /// Compares the AdjustedTotalMeasure value with the sum of the positive turnover measures,
        /// and skips a report without an adjusted total without recording anything. For example,
        /// turnover measures of 40 and 60 with an adjusted total of 100 give an info entry, while
        /// an adjusted total of 95 gives a warning.
        /// </summary>
        private void CheckAdjustedTotalMeasure(FinancialReport pReport)
        {
            AMeasure adjTotalM = pReport.Measures.GetMeasureByType(typeof(AdjustedTotalMeasure));
            if (adjTotalM == null)
            {
                return;
            }

            decimal adjTotal = adjTotalM.Value;

            MeasureList turnOverMl = pReport.Measures.GetMeasuresByType(typeof(APositiveTurnoverMeasure));
            decimal sumTurnoverMl = 0;
            foreach (AMeasure m in turnOverMl)
            {
                // The adjusted total is excluded in case the type query returns it among the
                // positive turnover measures, so it is not summed against itself; null entries are
                // skipped as well.
                if (m == null || m is AdjustedTotalMeasure)
                {
                    continue;
                }
                sumTurnoverMl += m.Value;
            }

            ValidationDetails valDetails = new ValidationDetails();
            // The index from IndexOf places the report within the journal in the validation
            // output.
            DataOriginInfo nfo = this.CreateDataOriginInfo(this.Model.Receipts.IndexOf(pReport), pReport.Header.EndDateTime, pReport.Header.ReceiptNumber);

            valDetails.AddExpectedAndCurrentValue(adjTotal, sumTurnoverMl);
            // A mismatch here is only a warning, whereas the gross-sales and drawer checks record
            // errors.
            if (valDetails.HasValueMissmatch())
            {
                pReport.Header.AddNote(NoteSender.Validation, "Adjusted total cannot be recalculated");
                this.AddValidationWarning("Adjusted total cannot be recalculated", valDetails, nfo);
            }
            else
            {
                this.AddValidationInfo("adjusted total matched", valDetails, nfo);
            }
        }

        /// <summary>
        /// Checks that gross sales equal the adjusted total plus the negative turnover with its
        /// sign flipped. A null report throws. A missing measure list, gross sales, adjusted total
        /// or negative turnover list ends the check without any entry.
        /// </summary>
        private void CheckSalesMeasures(FinancialReport pReport)
        {
            if (pReport == null)
            {
                throw new ArgumentNullException("pReport");
            }

            if (pReport.Measures == null)
            {
                return;
            }

            AMeasure grossSales = pReport.Measures.GetMeasureByType(typeof(GrossSalesMeasure));
            if(grossSales == null)
            {
                return;
            }

            AMeasure adjustedTotal = pReport.Measures.GetMeasureByType(typeof(AdjustedTotalMeasure));
            if (adjustedTotal == null)
            {
                return;
            }

            MeasureList negativeTurnover = pReport.Measures.GetMeasuresByType(typeof(ANegativeTurnoverMeasure));
            if (negativeTurnover == null)
            {
                return;
            }

            decimal grossSalesValue = grossSales.Value;
            decimal adjTotalValue = adjustedTotal.Value;
            // Negating the summed negative turnover lets it be added to the adjusted total. With
            // negative measures summing to -10, an adjusted total of 90 and gross sales of 100,
            // the current value is 10 + 90 = 100, which matches.
            decimal negativeTurnoverValue = GetSumOfMeasures(negativeTurnover)*-1;

            DataOriginInfo nfo = this.CreateDataOriginInfo(this.Model.Receipts.IndexOf(pReport), pReport.Header.EndDateTime, pReport.Header.ReceiptNumber);

            ValidationDetails valDetails = new ValidationDetails();

            valDetails.AddExpectedAndCurrentValue(grossSalesValue, negativeTurnoverValue + adjTotalValue);

            if (valDetails.HasValueMissmatch())
            {
                pReport.Header.AddNote(NoteSender.Validation, "Gross-sales cant be recalculated");
                this.AddValidationError("Gross-sales cant be recalculated", valDetails, nfo);
            }
            else
            {
                this.AddValidationInfo("Gross-sales matched", valDetails, nfo);
            }


        }

        /// <summary>
        /// Adds up the Value of every non-null measure; a null or empty list yields 0.
        /// </summary>
        private static decimal GetSumOfMeasures(List<AMeasure> pMeasureList)
        {
            decimal sum = 0;
            if (pMeasureList != null)
            {
                foreach (AMeasure measure in pMeasureList)
                {
                    if (measure != null)
                    {
                        sum += measure.Value;
                    }
                }
            }
            return sum;
        }

        /// <summary>
        /// Checks that the TotalDrawerValueMeasure equals the sum of the other drawer-state
        /// measures. Without a total drawer measure the method returns before recording any entry.
        /// </summary>
        private void CheckDrawerState(FinancialReport pReport)
        {
            ValidationDetails vd = new ValidationDetails();
            DataOriginInfo nfo = this.CreateDataOriginInfo(this.Model.Receipts.IndexOf(pReport), pReport.Header.EndDateTime, pReport.Header.ReceiptNumber);

            AMeasure totalDrawerMeasure = pReport.Measures.GetMeasureByType(typeof(TotalDrawerValueMeasure));
            decimal totalDrawerVal = 0;

            if (totalDrawerMeasure != null)
            {
                totalDrawerVal = totalDrawerMeasure.Value;
            }
            else
            {
                return;
            }

            MeasureList drawerMeasures = pReport.Measures.GetMeasuresByType(typeof (ADrawerStateMeasure));
            decimal drawerStateSum = 0;

            if (drawerMeasures != null)
            {
                foreach (AMeasure drawerMeasure in drawerMeasures)
                {
                    if (drawerMeasure != null)
                    {
                        // The total itself may appear among the drawer-state measures, so it is
                        // left out of the sum; drawer values of 50 and 30 must then give a total
                        // of 80.
                        if (!(drawerMeasure is TotalDrawerValueMeasure))
                        {
                            drawerStateSum += drawerMeasure.Value;
                        }
                    }
                }
            }

            vd.AddExpectedAndCurrentValue(totalDrawerVal, drawerStateSum);

            if (vd.HasValueMissmatch())
            {
                pReport.AddNote(NoteSender.Validation, "drawer-state of report has no integrity");
                this.AddValidationError("drawer-state of report has no integrity", vd, nfo);
            }
            else
            {
                this.AddValidationInfo("drawer-state of report has integrity", vd, nfo);
            }
        }

        /// <summary>
        /// Sums the values of all non-null pay-in/pay-out measures in the given list; a null result
        /// from the type query yields 0.
        /// </summary>
        private static decimal GetPayinPayoutSum(MeasureList pMeasures)
        {
            decimal totalAmount = 0;
            MeasureList payinPayoutMeasures = pMeasures.GetMeasuresByType(typeof(Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure.APayinPayoutMeasure));

            if (payinPayoutMeasures != null)
            {
                foreach (AMeasure ppMeasure in payinPayoutMeasures)
                {
                    if (ppMeasure != null)
                    {
                        totalAmount += ppMeasure.Value;
                    }
                }
            }

            return totalAmount;
        }

        /// <summary>
        /// Sums the values of all non-null payment-type measures; a null input list or a null query
        /// result yields 0.
        /// </summary>
        private static decimal GetPaymentMediaSum(MeasureList pMeasures)
        {
            decimal totalAmount = 0;
            if (pMeasures == null)
            {
                return totalAmount;
            }

            MeasureList paymentMeasuresMl = pMeasures.GetMeasuresByType(typeof(Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment.APaymentTypeMeasure));

            if (paymentMeasuresMl != null)
            {
                foreach (AMeasure m in paymentMeasuresMl)
                {
                    if (m != null)
                    {
                        totalAmount += m.Value;
                    }
                }
            }

            return totalAmount;
        }
    }
}
