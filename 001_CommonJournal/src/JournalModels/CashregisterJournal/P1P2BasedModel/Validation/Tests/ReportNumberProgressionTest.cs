/*
 * Checks the numbering of financial Z1 reports. Each such report's number, read from its group of
 * records, is expected to be one more than the previous report's, starting at 1. A wrong first
 * number, a repeat and a reset to 1 are warnings, while a gap is an error. After any report with a
 * nonzero number, the check resumes from that actual number, so one deviation does not flag every
 * later report.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class ReportNumberProgressionTest : AP1P2BasedModelTest
    {
        public ReportNumberProgressionTest(P1P2BasedModel pModel) : base(pModel, "Report-Number-Progression","")
        {
            Model = pModel;
        }
        
        public P1P2BasedModel Model { get; set; }

        public override void DoValidation()
        {
            long currentReportNumber = 1;
            long lastNumber = 0;
            bool isFirstElement = true;
            if (Model == null || Model.RecordList == null) return;

            // Records are grouped by header and visited in the dictionary's enumeration order;
            // only headers that IsFinancialZ1 accepts are checked.
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> dictionary = Model.RecordList.GroupByHeader();
            if (dictionary != null)
            {
                InitMainProcess(AppliedTestName, dictionary.Count);
                foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pair in dictionary)
                {
                    P1P2BasedRecord header = pair.Key;
                    P1P2BasedRecordList list = pair.Value;

                    if (P1P2BasedModelQueryHelper.IsFinancialZ1(header))
                    {
                        DataOriginInfo origin = GetDataOrigin(header, Model.RecordList);
                        long currentNumber = 0;
                        IncreaseValidatedElementCount(1);
                        ValidationDetails details = new ValidationDetails();

                        try
                        {
                            // The report number is read from the group's records, not from the
                            // header. An exception leaves it at 0, so the "not set" branch reports
                            // it as well.
                            currentNumber = P1P2BasedModelQueryHelper.GetReportNumber(list);
                        }
                        catch (System.Exception)
                        {
                            AddValidationWarning("no reportNumber found", null, origin);
                            header.AddNote(NoteSender.Validation, "no reportNumber found");
                        }

                        if (currentNumber != 0)
                        {
                            // Trace of 1, 2, 4: the 4 is compared against the expected 3 and
                            // reported as a missing number, and 5 is then expected. With 1, 2, 2
                            // the second 2 equals the last number and is warned as not
                            // incremented.
                            if (currentNumber != currentReportNumber)
                            {
                                details.AddExpectedAndCurrentValue(currentReportNumber, currentNumber);
                                if (isFirstElement)
                                {
                                    AddValidationWarning("first reportNumber does not start with 1", details, origin);
                                    header.AddNote(NoteSender.Validation, "first reportNumber does not start with 1");
                                }
                                else if (currentNumber == lastNumber)
                                {
                                    AddValidationWarning("report-number was not incremented", details, origin);
                                    header.AddNote(NoteSender.Validation, "report-number was not incremented");
                                }
                                else if (currentNumber == 1)
                                {
                                    AddValidationWarning("report-number was resetted", details, origin);
                                    header.AddNote(NoteSender.Validation, "report-number was resetted");
                                }
                                else
                                {
                                    AddValidationError("Expected report-number is missing", details, origin);
                                    header.AddNote(NoteSender.Validation, "Expected report-number is missing");
                                }
                            }
                            else
                            {
                                details.AddExpectedAndCurrentValue(currentReportNumber, currentNumber);
                                AddValidationInfo("report-number is as expected", details, origin);
                            }

                            currentReportNumber = currentNumber + 1;
                        }
                        else
                        {
                            // A zero or missing number leaves the expected number unchanged, but
                            // lastNumber becomes 0 below.
                            details.AddExpectedAndCurrentValue(currentReportNumber, 0);
                            AddValidationInfo("report-number is not set", details, origin);
                            header.AddNote(NoteSender.Validation, "report-number is not set");
                        }

                        isFirstElement = false;
                        lastNumber = currentNumber;
                    }
                }
            }

            ReportProcessEnded();
        }
    }
}
