/*
 * Checks every PLU report by rebuilding a PLU report from the receipts it contains through
 * ToReport and comparing the two. DoValidation picks the reports and builds the control report.
 * CompareReports checks the number of PLU entries and then, for each entry of the stored report,
 * its amount and count against the entry with the same PluID in the rebuilt one.
 */
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.PluReport;
using Common_Journal.JournalModels.Exceptions.Cache;
using Common_Journal.JournalModels.General.Validation.Details;
using AStandardJournalValidationTest = Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests.AStandardJournalValidationTest;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class PluReportTest : AStandardJournalValidationTest
    {

        public PluReportTest(StandardJournal pStandardJournal) : base(pStandardJournal, "PluReportTest", "") { }

        public override void DoValidation()
        {
            var receiptsOfType = Model.Receipts.GetByType(typeof(PluReport), false);

            InitMainProcess(receiptsOfType.Count);

            foreach (var receiptAbstract in receiptsOfType)
            {
                ReportMainProgress(1);
                PluReport plu = receiptAbstract as PluReport;
                // An entry that is not a PluReport is skipped, but it has already advanced
                // progress.
                if (plu != null)
                {
                    DataOriginInfo nfo = new DataOriginInfo { ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference(receiptAbstract.Header.DateTime,receiptAbstract.Header.ReceiptNumber)};
                    // Without containing receipts no control report can be built, so only a
                    // warning is added.
                    if (plu.ContainingReceipts == null)
                    {
                        AddValidationWarning("There are no containing receipt defined in report", new ValidationDetails(), nfo);
                    }
                    else
                    {
                        // If ToReport does not return a PluReport, the as cast yields null, which
                        // CompareReports treats as an empty expected report.
                        var controlReport = plu.ContainingReceipts.ToReport(ReportType.Plu) as PluReport;
                        CompareReports(controlReport, plu);
                    }
                }
            }

            ReportProcessEnded();
        }

        private void CompareReports(PluReport expectedReport, PluReport pluReport)
        {
            DataOriginInfo nfo = new DataOriginInfo { ReceiptReference = new Common_Journal.JournalModels.General.OriginInfo.ReceiptReference(pluReport.Header.DateTime,pluReport.Header.ReceiptNumber)};

            // A null report or null SinglePlus counts as 0 entries; for example, a stored report
            // with 3 PLUs against a null control report gives an error with expected 0 and current
            // 3.
            int expectedCount = 0;
            int actualCount = 0;
            if ((expectedReport != null) && (expectedReport.SinglePlus != null))
                expectedCount = expectedReport.SinglePlus.Count;
            if (pluReport.SinglePlus != null)
                actualCount = pluReport.SinglePlus.Count;

            ValidationDetails countDetails = new ValidationDetails();
            countDetails.AddExpectedAndCurrentValue(expectedCount, actualCount);
            if (countDetails.HasValueMissmatch())
            {
                AddValidationError("PluCount does not match with expected count", countDetails, nfo);
            }

            if ((pluReport.SinglePlus != null) &&
                (expectedReport != null) &&
                (expectedReport.SinglePlus != null))
            {
                // Only the stored report's entries are walked; an entry found only in the rebuilt
                // report shows up just through the count check above.
                foreach (var pluFromActualReport in pluReport.SinglePlus)
                {
                    var pluFromExpectedReport = expectedReport.SinglePlus.GetByPluID(pluFromActualReport.PluID);

                    decimal expectedAmount = 0;
                    decimal expectedCount2 = 0;
                    // A PluID absent from the rebuilt report is compared against an amount and
                    // count of 0, so a stored entry with nonzero values yields errors.
                    if (pluFromExpectedReport != null)
                    {
                        expectedCount2 = pluFromExpectedReport.Count;
                        expectedAmount = pluFromExpectedReport.Amount;
                    }
                    decimal actualAmount = pluFromActualReport.Amount;


                    ValidationDetails amountDetails = new ValidationDetails();
                    amountDetails.AddExpectedAndCurrentValue(expectedAmount, actualAmount);
                    if (amountDetails.HasValueMissmatch())
                    {
                        AddValidationError("Amount of plu does not match with expected: " + pluFromActualReport.Name, amountDetails, nfo);
                    }

                    ValidationDetails countDetails2 = new ValidationDetails();
                    countDetails2.AddExpectedAndCurrentValue(expectedCount2, pluFromActualReport.Count);
                    if (countDetails2.HasValueMissmatch())
                    {
                        AddValidationError("Count of plu does not match expected value: " + pluFromActualReport.Name, countDetails2, nfo);
                    }
                }
            }
        }
    }
}
