/*
 * Rebuilds each PLU report from the receipts it contains and compares the result with the recorded
 * report. DoValidation walks every PluReport in the journal with progress reporting and builds the
 * expected report through ContainingReceipts.ToReport(ReportType.Plu). It hands both reports to
 * CompareReports, which checks the number of PLU entries and then, entry by entry, the amount and
 * count.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.StandardJournal.Current.Validation.AppliedTests;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class PluReportTest : AStandardJournalValidationTest
    {
        public PluReportTest(StandardJournal pStandardJournal) : base(pStandardJournal, "PluReportTest", "") { }

        public override void DoValidation()
        {
            ReceiptList finRs = Model.Receipts.GetByType(typeof(PluReport), false);

            this.InitMainProcess(finRs.Count);

            foreach (AReceipt r in finRs)
            {
                this.ReportMainProgress(1);

                var p = r as PluReport;
                if (p == null)
                {
                    continue;
                }

                DataOriginInfo nfo = new DataOriginInfo()
                                         {
                                             ReceiptReference = new ReceiptReference(r.Header.EndDateTime, r.Header.ReceiptNumber)
                                         };

                // A report without containing receipts cannot be rebuilt, so only a warning with
                // empty details is recorded and the report is skipped.
                if (p.ContainingReceipts == null)
                {
                    AddValidationWarning("There are no containing receipt defined in report", new ValidationDetails(), nfo);
                    continue;
                }

                // If ToReport does not yield a PluReport, expectedFinR is null and CompareReports
                // treats the expected side as empty.
                var expectedFinR = p.ContainingReceipts.ToReport(ReportType.Plu) as PluReport;
                this.CompareReports(expectedFinR, p);
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// A null expected report or a null PLU list counts as zero entries, so a recorded report
        /// with 3 PLUs against an empty expectation gives a count error (expected 0, current 3).
        /// </summary>
        private void CompareReports(PluReport expectedReport, PluReport pluReport)
        {
            DataOriginInfo nfo = new DataOriginInfo()
                                     {
                                         ReceiptReference = new ReceiptReference(pluReport.Header.EndDateTime, pluReport.Header.ReceiptNumber)
                                     };
            int expectedCount = 0;
            int currentCount = 0;
            if (expectedReport != null && expectedReport.SinglePlus != null)
            {
                expectedCount = expectedReport.SinglePlus.Count;
            }
            if (pluReport.SinglePlus != null)
            {
                currentCount = pluReport.SinglePlus.Count;
            }
            var valDetails = new ValidationDetails();
            valDetails.AddExpectedAndCurrentValue(expectedCount, currentCount);
            if (valDetails.HasValueMissmatch())
            {
                AddValidationError("PluCount does not match with expected count", valDetails, nfo);
            }

            // The per-entry checks need both lists. Only recorded PLUs are visited, and each is
            // looked up by PluID. One that is missing from the expected report is compared against
            // amount 0 and count 0, so a recorded amount of 5 yields an error. Expected PLUs
            // absent from the recorded report show up only in the count check.
            if (pluReport.SinglePlus != null && expectedReport != null && expectedReport.SinglePlus != null)
            {
                foreach (PluReportSinglePlu p in pluReport.SinglePlus)
                {
                    PluReportSinglePlu expPlu = expectedReport.SinglePlus.GetByPluID(p.PluID);
                    decimal expAmount = 0;
                    decimal expCount = 0;
                    if (expPlu != null)
                    {
                        expCount = expPlu.Count;
                        expAmount = expPlu.Amount;
                    }
                    decimal cAmount = p.Amount;

                    var amVd = new ValidationDetails();
                    amVd.AddExpectedAndCurrentValue(expAmount, cAmount);
                    if (amVd.HasValueMissmatch())
                    {
                        this.AddValidationError("Amount of plu does not match with expected: " + p.Name, amVd, nfo);
                    }

                    var coVd = new ValidationDetails();
                    coVd.AddExpectedAndCurrentValue(expCount, p.Count);
                    if (coVd.HasValueMissmatch())
                    {
                        this.AddValidationError("Count of plu does not match expected value: " + p.Name, coVd, nfo);
                    }
                }
            }
        }

    }
}
