/*
 * Checks that each record knows where it came from: a data origin, an original file and a byte
 * range. Within one file, each record's range must follow directly on from the previous record's.
 * Records are visited in RecordList order and each is compared only with its immediate
 * predecessor. Missing origin parts and gaps or overlaps are reported as errors, and complete or
 * seamless origins as info.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class DataOriginTest : AP1P2BasedModelValidation
    {
        public DataOriginTest(P1P2BasedModel pEJALL) : base(pEJALL, "DataOrigin-test", "Checks if its defined, where the data is coming from")
        {
        }

        public override void DoValidation()
        {
            // Returns without starting or ending a progress report when there is no model or
            // record list.
            if (P1P2BasedModel == null)
            {
                return;
            }

            var records = P1P2BasedModel.RecordList;

            if (records == null)
            {
                return;
            }

            InitMainProcess("Checking if all dataOrigins are known", records.Count);

            var recordsAsArray = P1P2BasedModel.RecordList;
            for (int i = 0; i < P1P2BasedModel.RecordList.Count; i++)
            {


                var record = recordsAsArray[i];

               
                // The first record has no predecessor, so only its own origin is checked.
                P1P2BasedRecord previousRecord = null;
                if (i > 0)
                {
                    previousRecord = recordsAsArray[i-1];
                }

                IncreaseValidatedElementCount(1);

                // Null records are still counted as validated but produce no report.
                if (record != null)
                {
                    var file = record.DataOrigin != null ? record.DataOrigin.OriginalFile : null;
                    var str = new DataOriginInfo()
                    {
                        OriginalFile = file,
                        TableReference = new TableOriginInfo(file != null ? file.Name : "", record.RecordNumber, 0)
                    };


                    // Only the first missing part is reported: a record without DataOrigin is not
                    // also flagged for the file or the range.
                    if (record.DataOrigin == null)
                    {
                        AddValidationError("DataOrigin not known", str, record);
                    }
                    else if (record.DataOrigin.OriginalFile == null)
                    {
                        AddValidationError("OriginalFile is not defined", str, record);
                    }
                    else if (record.DataOrigin.ByteRange == null)
                    {
                        AddValidationError("Byterange of file is not defined", str, record);
                    }
                    else
                    {
                        AddValidationInfo("DataOrigin is known", str);

                        // The predecessor only needs a byte range to be compared, even if it
                        // failed other checks.
                        if (previousRecord != null && previousRecord.DataOrigin != null && previousRecord.DataOrigin.ByteRange != null)
                        {
                            // Records from different files are not compared, so the continuity
                            // check starts again at each file boundary.
                            if (previousRecord.DataOrigin.OriginalFileAsString == record.DataOrigin.OriginalFileAsString)
                            {

                                var details = new ValidationDetails();

                                // The expected start is the previous End + 1, so End is inclusive:
                                // after End 99 the next record must start at 100.
                                details.AddExpectedAndCurrentValue(previousRecord.DataOrigin.ByteRange.End + 1, record.DataOrigin.ByteRange.Start);

                                if (details.HasValueMissmatch())
                                {
                                    // A positive difference is reported as a gap, and any other
                                    // mismatch as an overlap.
                                    if (details.ValueMissmatch.Difference > 0)
                                    {
                                        AddValidationError("byte-range-gap found", details, str);
                                        record.AddNote(NoteSender.Validation,"byte-range-gap found");
                                    }
                                    else
                                    {
                                        record.AddNote(NoteSender.Validation, "byte-range is overlapping");
                                        AddValidationError("byte-range is overlapping", details, str);
                                    }
                                }
                                else
                                {
                                    AddValidationInfo("byte range is seamless", details, str);
                                }
                            }
                        }
                    }


                  
                }
            }
            ReportProcessEnded();

        }
    }
}
