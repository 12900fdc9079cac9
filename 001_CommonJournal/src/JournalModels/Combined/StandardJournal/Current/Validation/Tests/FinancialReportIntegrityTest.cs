/*
 * For every financial report, checks that three stored totals agree with the sums of their
 * component measures. The adjusted total is checked against the positive turnover measures. Gross
 * sales are checked against the adjusted total plus the negated negative turnover. The total
 * drawer value is checked against the other drawer-state measures. Each check quietly skips a
 * report that lacks the reference measure it needs. A mismatch adds a validation note to the
 * report or its header and a warning or error; a match adds an info message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    /// <summary>
    /// Checks that a financial report's measures agree with each other: adjusted total, gross
    /// sales and drawer state are checked from DoValidation.
    /// </summary>
    public class FinancialReportIntegrityTest : AStandardJournalValidationTest
    {
        #region Constructors
        public FinancialReportIntegrityTest(StandardJournal pStandardJournal)
            : base(pStandardJournal, "Financial-report-integrity", "checks integrity of a financial report within itself")
        {

        }
        #endregion

        #region Public Methods

        public override void DoValidation()
        {
            // Returns before any progress is initialised when there is no model.
            if (Model == null)
            {
                return;
            }

            // With a null result, neither InitMainProcess nor ReportProcessEnded is called.
            List<FinancialReport> allFinancialReports = Model.Receipts.GetFinancialReports();

            if (allFinancialReports != null)
            {
                InitMainProcess( AppliedTestName,allFinancialReports.Count);

                foreach (FinancialReport r in allFinancialReports)
                {
                    ReportMainProgress(1);
                    // The three checks are independent; each builds its own details and origin, so
                    // their order does not change the results.
                    CheckAdjustedTotalMeasure(r);
                    CheckSalesMeasures(r);
                    CheckDrawerState(r);
                }

                ReportProcessEnded();
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Expected is the AdjustedTotalMeasure value; current is the sum of the
        /// APositiveTurnoverMeasure measures other than the adjusted total. Example: adjusted total
        /// 100 with turnovers 60 and 40 matches. A mismatch is only a warning, unlike the other two
        /// checks.
        /// </summary>
        private void CheckAdjustedTotalMeasure(FinancialReport pReport)
        {
            AMeasure s1 = pReport.Measures.GetMeasureByType(typeof(AdjustedTotalMeasure));
            if (s1 == null)
            {
                return;
            }

            decimal expectedAdjustedTotalValue = s1.Value;

            MeasureList c = pReport.Measures.GetMeasuresByType(typeof(APositiveTurnoverMeasure));

            decimal currentValueSum = 0;

            foreach (AMeasure m in c)
            {
                if (m != null)
                {
                    // Skipping the adjusted total keeps it from being added to its own expected
                    // value. Otherwise, in the example, the sum would be 200 against 100.
                    if (!(m is AdjustedTotalMeasure))
                    {
                        currentValueSum += m.Value;
                    }
                }
            }

            ValidationDetails details = new ValidationDetails();

            var origin = CreateDataOriginInfo(Model.Receipts.IndexOf(pReport), pReport.Header.DateTime, pReport.Header.ReceiptNumber);

            details.AddExpectedAndCurrentValue(expectedAdjustedTotalValue,currentValueSum);

            if (details.HasValueMissmatch())
            {
                // This check notes on the header, while the drawer check notes on the report
                // itself.
                pReport.Header.AddNote(NoteSender.Validation, "Adjusted total cannot be recalculated");
                AddValidationWarning("Adjusted total cannot be recalculated", details,origin);
            }
            else
            {
                AddValidationInfo("adjusted total matched", details, origin);
            }
        }

        /// <summary>
        /// Expected gross sales equal the adjusted total plus the negative turnover sum multiplied
        /// by -1. Example: gross 100, adjusted total 80, negative turnovers -15 and -5 gives 80 +
        /// 20 = 100, which matches.
        /// </summary>
        private void CheckSalesMeasures(FinancialReport pReport)
        {
            if (pReport == null)
            {
                // This check alone throws on a null report; the others would fail on it with a
                // NullReferenceException instead.
                throw new ArgumentNullException("pReport");
            }

            if (pReport.Measures == null)
            {
                return;
            }

            AMeasure s1 = pReport.Measures.GetMeasureByType(typeof(GrossSalesMeasure));

            if (s1 == null)
            {
                return;
            }

            AMeasure s2 = pReport.Measures.GetMeasureByType(typeof(AdjustedTotalMeasure));


            if (s2 == null)
            {
                return;
            }

            MeasureList l3 = pReport.Measures.GetMeasuresByType(typeof(ANegativeTurnoverMeasure));

            // A null list skips the check; an empty list sums to 0, so gross sales must then equal
            // the adjusted total.
            if (l3 == null)
            {
                return;
            }

            decimal expectedGrossValue = s1.Value;
            decimal adjustedTotalValue = s2.Value;
            decimal negativeTurnOverValues = GetSumOfMeasures(l3) * -1;

            DataOriginInfo origin = CreateDataOriginInfo(Model.Receipts.IndexOf(pReport), pReport.Header.DateTime, pReport.Header.ReceiptNumber);

            ValidationDetails details = new ValidationDetails();

            details.AddExpectedAndCurrentValue(expectedGrossValue, negativeTurnOverValues + adjustedTotalValue);

            if (details.HasValueMissmatch())
            {
                pReport.Header.AddNote(NoteSender.Validation,"Gross-sales cant be recalculated");
                AddValidationError("Gross-sales cant be recalculated",
                    details,
                    origin
                    );
            }
            else
            {
                AddValidationInfo("Gross-sales matched",
                    details,
                    origin);
            }

        }

        /// <summary>
        /// Null lists and null entries contribute 0, so the result is 0 for empty input.
        /// </summary>
        private static decimal GetSumOfMeasures(List<AMeasure> pMeasureList)
        {
            decimal re = 0;

            if (pMeasureList != null)
            {
                foreach (AMeasure m in pMeasureList)
                {
                    if (m != null)
                    {
                        re += m.Value;
                    }
                }
            }

            return re;
        }

        /// <summary>
        /// Expected is the TotalDrawerValueMeasure value; current is the sum of the other
        /// ADrawerStateMeasure measures. Example: total 500 with drawer states 450 and 50 matches.
        /// The origin is built before the early return, so it is computed even when the check is
        /// skipped.
        /// </summary>
        private void CheckDrawerState(FinancialReport pReport)
        {
            ValidationDetails details = new ValidationDetails();
            var origin = CreateDataOriginInfo(Model.Receipts.IndexOf(pReport), pReport.Header.DateTime, pReport.Header.ReceiptNumber);

            AMeasure s1 = pReport.Measures.GetMeasureByType(typeof(TotalDrawerValueMeasure));

            decimal expectedTotal = 0;

            if (s1 != null)
            {
                expectedTotal = s1.Value;
            }
            else
            {
                return;
            }


            MeasureList l2 = pReport.Measures.GetMeasuresByType(typeof(ADrawerStateMeasure));
            decimal currentDrawerValue = 0;

            if (l2 != null)
            {
                foreach (AMeasure d in l2)
                {
                    if (d != null)
                    {

                        // The total measure is skipped so that it is not counted into the sum it
                        // is compared with.
                        if (d is TotalDrawerValueMeasure) continue;

                            currentDrawerValue += d.Value;

                    }
                }
            }

            details.AddExpectedAndCurrentValue(expectedTotal, currentDrawerValue);

            if (details.HasValueMissmatch())
            {
                pReport.AddNote(NoteSender.Validation, "drawer-state of report has no integrity");
                AddValidationError("drawer-state of report has no integrity", details,origin);
            }
            else
            {
                AddValidationInfo("drawer-state of report has integrity", details, origin);
            }
        }

        /// <summary>
        /// Sums the APayinPayoutMeasure measures in the list, skipping null entries. Unlike
        /// GetPaymentMediaSum, it has no guard for a null list.
        /// </summary>
        private static decimal GetPayinPayoutSum(MeasureList pMeasures)
        {
            decimal re = 0;

            MeasureList sList = pMeasures.GetMeasuresByType(typeof(APayinPayoutMeasure));

            if (sList != null)
            {
                foreach (AMeasure measure in sList)
                {
                    if (measure != null)
                    {
                        re += measure.Value;
                    }
                }
            }

            return re;
        }

        /// <summary>
        /// Sums the APaymentTypeMeasure measures, returning 0 for a null list and skipping null
        /// entries.
        /// </summary>
        private static decimal GetPaymentMediaSum(MeasureList pMeasures)
        {
           decimal reValue = 0;

            if (pMeasures == null) return reValue;

            MeasureList sList = pMeasures.GetMeasuresByType(typeof(APaymentTypeMeasure));

            if (sList != null)
            {
                foreach (AMeasure measure in sList)
                {
                    if (measure != null)
                    {
                        reValue += measure.Value;
                    }
                }
            }

            return reValue;
        }
        #endregion
    }
}
