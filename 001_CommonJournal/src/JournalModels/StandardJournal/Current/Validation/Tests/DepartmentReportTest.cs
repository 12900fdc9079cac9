/*
 * Checks each department report by rebuilding it from the receipts it covers and comparing the
 * result with the stored figures. DoValidation takes every department report, turns its
 * ContainingReceipts into a fresh department report and passes both to
 * CompareSingleDepartemntReport. The comparison first checks the number of departments and then
 * the amount and count of each stored department. Mismatches are recorded as errors, and a report
 * without containing receipts is only recorded as info.
 */
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.DepartmentReport;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
    public class DepartmentReportTest : AStandardJournalValidationTest
    {
        public DepartmentReportTest(StandardJournal pStandardJournal) : base(pStandardJournal, "DepartmentReportTest","Tries to recalculate any informations in the departmentReport")
        {

        }

        /// <summary>
        /// Each department report counts as one progress step. Receipt headers are read without a
        /// null check, so every listed report must have a header.
        /// </summary>
        public override void DoValidation()
        {
            ReceiptList list = Model.Receipts.GetByType(typeof (DepartmentReport), false);

            InitMainProcess(list.Count);

            foreach (AReceipt receipt in list)
            {
                ReportMainProgress(1);

                ValidationDetails details = new ValidationDetails();

                // This origin carries only the receipt number and end time, not the list index. It
                // is used only for the info about missing containing receipts.
                DataOriginInfo origin = new DataOriginInfo
                {
                    ReceiptReference = new ReceiptReference()
                    {
                        ReceiptNumber = receipt.Header.ReceiptNumber,
                        ReceiptDate = receipt.Header.EndDateTime
                    }
                };

                DepartmentReport report = receipt as DepartmentReport;
                if (report != null)
                {
                    ReceiptList orig = report.ContainingReceipts;
                    if (orig != null)
                    {
                        // The expected report is recomputed with ToReport for the department type.
                        // If that result is not a DepartmentReport, the cast gives null and the
                        // comparison treats the expected side as empty.
                        DepartmentReport comparableReport = orig.ToReport(ReportType.Department) as DepartmentReport;

                        CompareSingleDepartemntReport(report, comparableReport);    
                    }
                    else
                    {
                        AddValidationInfo("There are no containing receipts defined for departmentReport",
                                          details,
                                          origin);
                    }
                }
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// pSuspect is the stored report and pExpected is the one rebuilt from its receipts.
        /// </summary>
        private void CompareSingleDepartemntReport(DepartmentReport pSuspect,DepartmentReport pExpected)
        {

            ReceiptReference reference = null;
            if (pSuspect != null && pSuspect.Header != null)
            {
                reference = new ReceiptReference(pSuspect.Header.EndDateTime, pSuspect.Header.ReceiptNumber);
            }
            DataOriginInfo origin = new DataOriginInfo()
                                        {
                                            ReceiptReference = reference
                                        };

            int exCount = 0;
            // A missing report on either side counts as zero departments, so a null expected
            // report against a stored report with three departments reports 0 expected against 3
            // found.
            if (pExpected != null) exCount = pExpected.Items.Count;

            int currCount = 0;
            if (pSuspect != null) currCount = pSuspect.Items.Count;


            ValidationDetails details = new ValidationDetails();
            details.AddExpectedAndCurrentValue(exCount, currCount);

            if (details.HasValueMissmatch())
            {
                AddValidationError("Expected departmentCount does not match with found departmentCount",
                                   details,
                                   origin);    
            }

                

            
            //validate amounts of each department
            if (pExpected != null && pSuspect != null && pSuspect.Items != null)
            {
                // Only departments present in the stored report are checked one by one. A
                // department that appears only in the rebuilt report is noticed only through the
                // department count check above.
                foreach (SingleDepartmentReport singleReport in pSuspect.Items)
                {
                    if (singleReport != null && singleReport.Department != null)
                    {
                        // The rebuilt report is searched by department ID, not by name, so renamed
                        // departments still pair up.
                        SingleDepartmentReport expected = pExpected.Items.GetByDepoartmentID(singleReport.Department.ID);
                        ValidationDetails amountDetails = new ValidationDetails();

                        decimal expectedAmount = 0;
                        decimal expectedCount = 0;

                        // When the rebuilt report lacks this department, amount and count are
                        // expected to be 0. For example, a stored amount of 12.50 is then reported
                        // as 0 expected against 12.50 found.
                        if (expected != null)
                        {
                            expectedAmount = expected.Amount;
                            expectedCount = expected.Count;
                        }
                            
                        amountDetails.AddExpectedAndCurrentValue(expectedAmount, singleReport.Amount);
                        if (amountDetails.HasValueMissmatch())
                        {
                            AddValidationError("Expected value (amount) of department does not match: " + singleReport.Name,
                                               amountDetails,
                                               origin);        
                        }

                        ValidationDetails countDetails = new ValidationDetails();
                        // Count is compared separately from amount, so one department can produce
                        // two errors.
                        countDetails.AddExpectedAndCurrentValue(expectedCount, singleReport.Count);

                        if (countDetails.HasValueMissmatch())
                        {
                            AddValidationError("Expected value (count) of department does not match: " + singleReport.Department.Name,
                                               countDetails,
                                               origin);  
                        }
                            

                    }
                }
            }
        }
    }
}
