/*
 * Flags every record whose P1/P2 classification is missing or contains an unknown part, as an
 * error with a note on the record. Each non-null record is counted, and its origin is given as its
 * file plus its position in the full record list. Records with a known classification produce no
 * report at all.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class DataClassificationTest : AP1P2BasedModelValidation
    {


        public DataClassificationTest(P1P2BasedModel pEJALL) : base(pEJALL, "DataClassificationTest", "Checks, if all data is known and can be interepreted")
        {
        }

        public override void DoValidation()
        {
            // Unlike DataOriginTest, a missing model throws here instead of returning quietly.
            if (P1P2BasedModel == null)
            {
                throw new Exception("P1P2BasedModel is null");
            }
            var allRecords = P1P2BasedModel.GetAllRecords();


            InitMainProcess("Data-Classification-test", P1P2BasedModel.Files.Count);

          
            if (allRecords != null)
            {
                foreach (var record in allRecords)
                {
                   
                    if (record != null)
                    {
                        IncreaseValidatedElementCount(1);

                        var metaData = new DataOriginInfo();

                        // DataOrigin may be unset; OriginalFile is only copied when present.
                        if (record.DataOrigin != null)
                            metaData.OriginalFile = record.DataOrigin.OriginalFile;
                        // IndexOf searches from the start for each record. The reported index is
                        // the first position holding an equal record, and the cost grows with the
                        // square of the record count.
                        metaData.IndexReference = allRecords.IndexOf(record);

                        if (record.Classification == null)
                        {
                            var message = "Classification is not set";
                            record.AddNote(NoteSender.Validation, message);
                            AddValidationError(message, metaData, record);
                        }
                        else if (record.Classification.AnythingUnknown())
                        {
                            // Codes are shown as two-digit uppercase hex, so P1 = 10 and P2 = 255
                            // appear as "0A / FF".
                            var message = "Unknown classification: " + record.Classification.P1.ToString("X2") + " / " +
                                          record.Classification.P2.ToString("X2");
                            record.AddNote(NoteSender.Validation, message);
                            AddValidationError(message, metaData, record);
                        }
                    }
                }
            }
            ReportProcessEnded();
        }
    }
}
