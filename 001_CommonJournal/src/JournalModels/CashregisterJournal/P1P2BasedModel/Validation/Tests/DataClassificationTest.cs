/*
 * Checks every record that has a data origin for a classification whose P1 and P2 codes are both
 * known. It reports one error or info per record and writes the same result as a note on the
 * record itself.
 */
using System;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests
{
    public class DataClassificationTest : AP1P2BasedModelTest
    {

        public DataClassificationTest(P1P2BasedModel pEJALL) : base (pEJALL,"DataClassificationTest","Checks, if all data is known and can be interepreted")
        {

        }

        public override void DoValidation()
        {
            // Unlike the other tests, a missing model throws here instead of returning quietly.
            if (P1P2BasedModel == null) throw new Exception("P1P2BasedModel is null");
            P1P2BasedRecordList records = P1P2BasedModel.RecordList;
            if (records != null)
            {
                InitMainProcess("Data-Classification-test",records.Count);
                foreach (P1P2BasedRecord record in records)
                {
                    // Records without a DataOrigin are skipped entirely, so they produce no result
                    // and no progress step.
                    if (record != null && record.DataOrigin != null)
                    {
                        DataOriginInfo origin = GetDataOrigin(record, records);

                        ValidateRecord(record,origin);
                        ReportMainProgress(1);
                    }
                }
            }

            ReportProcessEnded();
        }


        private void ValidateRecord(P1P2BasedRecord pRecord,DataOriginInfo pNfo)
        {
            if (pRecord == null) return;

            if (pRecord.Classification == null)
            {
                pRecord.AddNote(NoteSender.Validation,"Classification is not set"  );
                AddValidationError("Classification is not set", pNfo, pRecord);
                // The early return keeps the code below from reading P1 and P2 of a missing
                // classification.
                return;
            }

            if (pRecord.Classification.AnythingUnknown())
            {
                // Both codes are formatted as two-digit uppercase hex; for example, P1 10 and P2
                // 255 give "Unknown classification: 0A / FF".
                string message = "Unknown classification: " + pRecord.Classification.P1.ToString("X2") + " / " + pRecord.Classification.P2.ToString("X2");
                pRecord.AddNote(NoteSender.Validation,message);
                AddValidationError(message, pNfo,pRecord);
            }
            else
            {
                pRecord.AddNote(NoteSender.Validation, "No classification errors found");
                AddValidationInfo("No classification errors found", pNfo);
            }
        }
    }
}
