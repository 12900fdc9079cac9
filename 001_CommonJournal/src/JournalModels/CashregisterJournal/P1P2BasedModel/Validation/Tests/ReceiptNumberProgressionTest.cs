/*
 * Checks that receipt numbers in header records increase by one, starting at 1. Headers are
 * visited in the order GetRecordsByContentType returns them. After any header with a nonzero
 * number, the expectation becomes that number plus one, so after a deviation the check resumes
 * from the actual number instead of flagging every later receipt. CreateValidationMessage
 * classifies a deviation as a wrong start, a repeat, a reset to 1 or a gap, and only a gap is an
 * error. Headers whose number is unreadable or zero are reported but leave the expectation
 * unchanged.
 */
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class ReceiptNumberProgressionTest : AP1P2BasedModelTest
    {
        /// <summary>
        /// Holds the same model as the base P1P2BasedModel; this test reads only this property.
        /// </summary>
        public P1P2BasedModel Model { get; set; }

        public ReceiptNumberProgressionTest(P1P2BasedModel pModel) : base(pModel, "Receiptnumber-progression-test", "checks if the receipt number is progressive")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            if (Model == null || Model.FileInfo == null || Model.RecordList == null) return;
            long expectedReceiptNumber = 1;
            long expectedTrainingReceiptNumber = 1;
            long lastNumber = 0;
            bool isFirstElement = true;
            // When true, training receipts are checked against their own counter,
            // expectedTrainingReceiptNumber, instead of the shared one.
            bool trainingIsSeperated = false;

            P1P2BasedRecordList headerRecords = Model.RecordList.GetRecordsByContentType(P2ContentType.Header);
            if (headerRecords == null)
            {
                return;
            }

            InitMainProcess("Receipt-nunmber-progession-test", headerRecords.Count);

            foreach (P1P2BasedRecord record in headerRecords) {
                // Skipped records still step the progress, so progress matches the header count.
                if (record == null || !record.IsHeader() || record.Content == null) {
                    ReportMainProgress(1);
                    continue;
                }

                long currentNumber = 0;
                bool isTrainingRecord = IsTrainingRecord(record);
                IncreaseValidatedElementCount(1);
                DataOriginInfo origin = GetDataOrigin(record, Model.RecordList);
                ValidationDetails details = new ValidationDetails();

                try
                {
                    // If reading fails, currentNumber stays 0, so the record also falls into the
                    // "not set" branch below.
                    currentNumber = record.GetReceiptNumber();
                }
                catch (Exception)
                {
                    AddValidationWarning("no receiptNumber found",details, origin);
                    record.AddNote(NoteSender.Validation,"no receiptNumber found");
                }

                if (currentNumber != 0)
                {
                    if (isTrainingRecord && trainingIsSeperated)
                    {
                        details.AddExpectedAndCurrentValue(expectedTrainingReceiptNumber, currentNumber);
                    }
                    else
                    {
                        details.AddExpectedAndCurrentValue(expectedReceiptNumber, currentNumber);
                    }

                    if (details.HasValueMissmatch())
                    {
                        if (isTrainingRecord)
                        {
                            // A training record is compared against the training counter only when
                            // training numbering is separate.
                            CreateValidationMessage(record, trainingIsSeperated ? expectedTrainingReceiptNumber : expectedReceiptNumber, currentNumber, lastNumber, isFirstElement, true, origin);
                        }
                        else
                        {
                            CreateValidationMessage(record, expectedReceiptNumber, currentNumber, lastNumber, isFirstElement, false, origin);
                        }
                    }
                    else
                    {
                        details.AddExpectedAndCurrentValue(expectedReceiptNumber, currentNumber);
                        AddValidationInfo("ReceiptNumber is as expected",  details, origin);
                    }

                    if (isTrainingRecord && trainingIsSeperated)
                    {
                        expectedTrainingReceiptNumber = currentNumber + 1;
                    }
                    else
                    {
                        // For example, the sequence 1, 2, 5 reports 5 as a gap (3 was expected),
                        // and the next header is then expected to be 6.
                        expectedReceiptNumber = currentNumber + 1;
                    }
                }
                else
                {
                    details.AddExpectedAndCurrentValue(expectedReceiptNumber, 0);
                    string msg = "ReceiptNumber is not set";
                    AddValidationInfo(msg, details, origin);
                    record.AddNote(NoteSender.Validation, msg);
                }

                isFirstElement = false;
                // lastNumber is updated even when the number was 0, so a repeat right after an
                // unset header is compared against 0.
                lastNumber = currentNumber;
                ReportMainProgress(1);
            }

            ReportProcessEnded();
        }

        /// <summary>
        /// The checks run in a fixed order, and the first one that applies decides the message.
        /// Trace of 4, 4: the first 4 warns about the start, and the second 4 (5 expected) equals
        /// the last number, so it is reported as not incremented rather than as a gap.
        /// </summary>
        private void CreateValidationMessage(P1P2BasedRecord pRecord, long pExpectedNumber, long pCurrentNumber, long lastNumber, bool pFirstElement, bool pIsTraining, DataOriginInfo pOrigin)
        {
            if (pRecord == null) return;
            
            ValidationDetails details = new ValidationDetails();

            DataOriginInfo origin = pOrigin;
            details.AddExpectedAndCurrentValue(pExpectedNumber, pCurrentNumber);

            if (pFirstElement)
            {
                AddValidationWarning("first receiptnumber does not start with 1",details, origin);
                pRecord.AddNote(NoteSender.Validation, "first receiptnumber does not start with 1");
                return;
            }

            if (pCurrentNumber == lastNumber)
            {
                AddValidationWarning("receipt-number was not incremented",  details, origin);
                pRecord.AddNote(NoteSender.Validation, "receipt-number was not incremented");
                return;
            }

            // A drop back to 1 is treated as a reset and only warned about, not reported as a
            // missing number.
            if (pCurrentNumber == 1)
            {
                string message = "receipt-number was resetted";
                AddValidationWarning(message,  details, origin);
                pRecord.AddNote(NoteSender.Validation, message);
            }
            else
            {
                AddValidationError("Expected receipt-number is missing", details, origin);
                pRecord.AddNote(NoteSender.Validation, "Expected receipt-number is missing");
            }

        }

        private static bool IsTrainingRecord(P1P2BasedRecord pRecord)
        {
            if (pRecord == null) return false;
            if (pRecord.Classification == null) return false;

            // A training record is recognised when the name of its RecordType enum value contains
            // "training" in any letter case, so the enum names decide this check.
            return pRecord.Classification.RecordType.ToString().ToLower().Contains("training");
        }
    }
}
