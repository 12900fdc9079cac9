/*
 * For every department report in the journal, rebuilds a department report from the receipts that
 * the stored report lists as its contents. It then compares the two: first the number of
 * department entries, then the amount and count of each stored department. Progress is reported
 * once per department report. A report without a list of contained receipts yields only an info
 * message.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Validation.Tests
{
    public class DepartmentReportTest : AStandardJournalValidationTest
    {
        #region Constructors
        public DepartmentReportTest(StandardJournal pStandardJournal) : base(pStandardJournal,
            "DepartmentReportTest",
            "Tries to recalculate any informations in the departmentReport"
            )
        {

        }
        #endregion

        #region Public Methods
        public override void DoValidation()
        {
            // The resulting list's Count sizes the progress range set up below.
            ReceiptList departmentReports = Model.Receipts.GetByType(typeof(DepartmentReport), false);

            // Paired with ReportMainProgress(1) for each report and ReportProcessEnded after the
            // loop.
            InitMainProcess(departmentReports.Count);

            foreach (AReceipt r in departmentReports)
            {
                ReportMainProgress(1);

                // These details and this origin serve only the info message about missing
                // contained receipts; this origin carries no index or sender.
                ValidationDetails details = new ValidationDetails();

                DataOriginInfo origin = new DataOriginInfo()
                {
                    ReceiptReference = new ReceiptReference()
                    {
                        ReceiptNumber = r.Header.ReceiptNumber,
                        ReceiptDate= r.Header.DateTime,
                    }
                };

                // Entries that are not DepartmentReport are skipped without a message but still
                // advance progress.
                DepartmentReport currentReport = r as DepartmentReport;
                if(currentReport != null)
                {
                    ReceiptList allContainingReceipts = currentReport.ContainingReceipts;

                    if(allContainingReceipts != null)
                    {
                        // The recalculated report comes from ToReport with ReportType.Department.
                        // If the result is not a DepartmentReport, the cast yields null. The
                        // comparison then expects 0 departments and skips the per-department
                        // checks.
                        DepartmentReport recalculatedReport =
                            allContainingReceipts.ToReport(ReportType.Department) as DepartmentReport;

                        CompareSingleDepartemntReport(currentReport, recalculatedReport);
                    }
                    else
                    {
                        // Reported as info rather than error, so a report with nothing to
                        // recalculate does not count as a failure here.
                        AddValidationInfo("There are no containing receipts defined for departmentReport",
                            details,
                         origin);
                    }
                }
            }



            ReportProcessEnded();
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// pSuspect is the stored report and pExpected the recalculated one. The department count
        /// is compared first. Then each stored department is looked up in pExpected by department
        /// ID and its amount and count are compared. Example: stored departments A and B,
        /// recalculated only A: the count check reports expected 1 against current 2, and B is
        /// compared against 0 amount and 0 count.
        /// </summary>
        private void CompareSingleDepartemntReport(DepartmentReport pSuspect, DepartmentReport pExpected)
        {
            ReceiptReference reference = null;

            if (pSuspect != null && pSuspect.Header != null)
            {
                reference = new ReceiptReference(pSuspect.Header.DateTime, pSuspect.Header.ReceiptNumber);
            }

            DataOriginInfo origin = new DataOriginInfo()
            {
                ReceiptReference = reference
            };

            // A missing report counts as zero departments, so a null recalculation against a
            // stored report with items still produces a count mismatch.
            int expectedItemCount = 0;
            if(pExpected != null)
            {
                expectedItemCount = pExpected.Items.Count;
            }

            int suspectItemCount = 0;
            if (pSuspect != null)
            {
                suspectItemCount = pSuspect.Items.Count;
            }

            ValidationDetails departmentCountDetails = new ValidationDetails();

            departmentCountDetails.AddExpectedAndCurrentValue(expectedItemCount, suspectItemCount);

            if (departmentCountDetails.HasValueMissmatch())
            {
                AddValidationError("Expected departmentCount does not match with found departmentCount",
                    departmentCountDetails,
                     origin);
            }

            // Per-department checks need both reports. Departments that appear only in the
            // recalculated report show up only through the count mismatch.
            if (pExpected != null && pSuspect != null && pSuspect.Items != null)
            {
                foreach (SingleDepartmentReport item in pSuspect.Items)
                {
                    if (item != null && item.Department != null)
                    {
                        SingleDepartmentReport expectedItem = pExpected.Items.GetByDepoartmentID(item.Department.ID);

                        ValidationDetails currentValueDetail = new ValidationDetails();

                        // Defaults of 0 mean a stored department with no recalculated counterpart
                        // is flagged whenever its own amount or count is non-zero.
                        decimal expectedAmount = 0;
                        decimal expectedCount = 0;

                        if (expectedItem != null)
                        {
                            expectedAmount = expectedItem.Amount;
                            expectedCount = expectedItem.Count;
                        }

                        currentValueDetail.AddExpectedAndCurrentValue(expectedAmount, item.Amount);

                        if (currentValueDetail.HasValueMissmatch())
                        {
                            AddValidationError("Expected value (amount) of department does not match: " + item.Name,
                                currentValueDetail,
                                 origin);
                        }

                        ValidationDetails currentCountDetail = new ValidationDetails();
                        currentCountDetail.AddExpectedAndCurrentValue(expectedCount, item.Count);

                        if (currentCountDetail.HasValueMissmatch())
                        {
                            AddValidationError("Expected value (count) of department does not match: " + item.Department.Name,
                                currentCountDetail,
                                 origin);
                        }

                    }
                }
            }
        }
        #endregion
    }
}
