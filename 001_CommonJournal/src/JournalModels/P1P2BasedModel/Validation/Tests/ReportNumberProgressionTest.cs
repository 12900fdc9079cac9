/*
 * Checks that the report numbers of financial Z1 reports rise by one from 1. The test walks the
 * header groups and keeps the expected next number, the previous number and whether a Z1 header
 * has been seen yet. Each mismatch is classified with a warning or error and a note on the header.
 * Matches and unset numbers are logged as info.
 */
using System;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class ReportNumberProgressionTest : AP1P2BasedModelValidation
    {
        public P1P2BasedModel Model { get; set; }

        public ReportNumberProgressionTest(P1P2BasedModel pEJALL) : base(pEJALL, "Report-Number-Progression", "")
        {
            Model = pEJALL;
        }

        public override void DoValidation()
        {
            P1P2BasedRecordList list = Model.GetAllRecords();
            // The progress total is the whole record list. Each Z1 header counts as one validated
            // element.
            InitMainProcess(AppliedTestName, list.Count);

            /*
             * With the first financial-z this will be 1 so its equals the first increments of the reportNumber = 1
             */
            var currentExpectedReportNumber = (long) 1;
            var oldreportNumber = (long) 0;
            var firstTime = true;

            var pluTable = Model.RecordList.GroupByHeader();
            if (pluTable != null)
            {
                foreach (var keyValuePair in pluTable)
                {
                    P1P2BasedRecord header = keyValuePair.Key;
                    P1P2BasedRecordList records = keyValuePair.Value;
                    // Only groups whose header is a financial Z1 report take part. All other
                    // groups leave the counters untouched.
                    if (P1P2BasedModelQueryHelper.IsFinancialZ1(header))
                    {
                        var info = CreateDataOriginFromRecord(header, list);
                        long currentReportNumber = 0;
                        IncreaseValidatedElementCount(1);

                        //get the reportnumber
                        var validationDetails = new ValidationDetails();
                        // If the number cannot be read, a warning and a note are added and the
                        // number stays 0, which the branch below treats as unset.
                        try
                        { currentReportNumber = P1P2BasedModelQueryHelper.GetReportNumber(records); }
                        catch (System.Exception)
                        {
                            AddValidationWarning("no reportNumber found", null, info);
                            header.AddNote(NoteSender.Validation, "no reportNumber found");
                        }

                        if (currentReportNumber != 0)
                        {
                            if (currentReportNumber != currentExpectedReportNumber)
                            {
                                //specials cases-=========================
                                validationDetails.AddExpectedAndCurrentValue(currentExpectedReportNumber, currentReportNumber);
                                // The cases are tested in order: first report, repeated number,
                                // reset to 1, and then a gap. For example, with 1, 2, 4, the value
                                // 4 is not the expected 3, not the previous 2 and not 1, so it is
                                // logged as an error.
                                if (firstTime)
                                {
                                    //This is not allowed if it is a so called Zahlenjournal---------------------------
                                    const string message = "first reportNumber does not start with 1";
                                    //--------------------------------------------------------------------------------
                                    AddValidationWarning(message, validationDetails, info);
                                    header.AddNote(NoteSender.Validation, message);
                                }
                                else if (currentReportNumber == oldreportNumber)
                                {
                                    AddValidationWarning("report-number was not incremented", validationDetails, info);
                                    header.AddNote(NoteSender.Validation, "report-number was not incremented");
                                }
                                else if (currentReportNumber == 1)
                                {
                                    const string message = "report-number was resetted";
                                    AddValidationWarning(message, validationDetails, info);
                                    header.AddNote(NoteSender.Validation, message);
                                }
                                else
                                {
                                    const string message = "Expected report-number is missing";
                                    AddValidationError(message, validationDetails, info);
                                    header.AddNote(NoteSender.Validation, message);
                                }
                            }
                            else
                            {
                                validationDetails.AddExpectedAndCurrentValue(currentExpectedReportNumber, currentReportNumber);
                                AddValidationInfo("report-number is as expected", validationDetails, info);
                            }
                            // The expectation restarts from whatever was read, so after the error
                            // for 4 the next expected value is 5.
                            currentExpectedReportNumber = currentReportNumber + 1;
                        }
                        else
                        {
                            // An unset number leaves the expected value unchanged but sets the
                            // previous number to 0.
                            validationDetails.AddExpectedAndCurrentValue(currentExpectedReportNumber, 0);
                            AddValidationInfo("report-number is not set", validationDetails, info);
                            header.AddNote(NoteSender.Validation, "report-number is not set");
                        }

                        // Cleared after the first Z1 header even when its number is unset, so only
                        // that header can raise the "does not start with 1" warning.
                        firstTime = false;
                        oldreportNumber = currentReportNumber;
                    }

                }
            }
            ReportProcessEnded();
        }
    }
}
