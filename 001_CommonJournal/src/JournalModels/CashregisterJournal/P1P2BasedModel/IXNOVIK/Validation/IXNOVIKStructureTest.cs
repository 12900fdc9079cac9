/*
 * Checks the order of records in an IXNOVIK journal: record types may change only at a header, and
 * a checksum record must be followed by a header. DoValidation compares each record with the one
 * before it, starting at the second record. It carries checkSumEndMark from one pair to the next
 * to remember that the previous record was a checksum. Findings go to the validation results and,
 * as notes, onto the records. Changes next to clerk sign-in/sign-out or initialization records are
 * reported as warnings rather than errors, as decided by IsNoCriticalRecordTypeChange.
 */
using System;
using Common_Journal.General.Logging;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Enumerals;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation
{
    /// <summary>
    ///  this test checks if the IXNOVIK structure is valid
    /// </summary>
    public class IXNOVIKStructureTest : AP1P2BasedModelTest
    {
        private IXNOVIK Model { get; set; }

        public IXNOVIKStructureTest(IXNOVIK pIxnovik) : base(pIxnovik, "IXNOVIK-structure-test",
            "test if the strucure of the data is valid")
        {
            Model = pIxnovik;
        }

        public override void DoValidation()
        {
            if (Model != null && Model.FileInfo != null)
            {

                var recordList = Model.RecordList;
                // The process is sized to the full count, but pairs start at index 1. So the first
                // record is never checked as the current one, and a list of zero or one record
                // reports nothing.
                InitMainProcess(AppliedTestName, recordList.Count);

                // One shared, empty details object is attached to every message of this test.
                var validationPerformedDetails = new ValidationDetails();
                var checkSumEndMark = false;



                // Example with non-header records A: for A, A, CheckSum, Header, the second A
                // matches the first and gets only an info. The checksum sets the mark. The header
                // is then logged as an expected change and clears the mark.
                for (var i = 1; i < recordList.Count; i++)
                {
                    IncreaseValidatedElementCount();

                    var record = recordList[i];
                    var lastRecord = recordList[i - 1];

                    if (record != null && record.Classification != null &&
                        lastRecord != null && lastRecord.Classification != null)
                    {

                        DataOriginInfo origin = GetDataOrigin(record, recordList);

                        var curRecordType = record.Classification.RecordType;
                        // A pair where either record or its Classification is missing is skipped
                        // above, as there is nothing to compare.
                        var lastRecordType = lastRecord.Classification.RecordType;

                        
                        var curContentType = record.Classification.ContentType;


                        // Message suffix naming the previous and the current record type, used by
                        // every type-change message.
                        string stringPart = ". changed from " + lastRecordType.ToString() + " to " + curRecordType.ToString();


                        // A non-header after a checksum is flagged here, and the current record
                        // decides between warning and error. Processing then goes on below, where
                        // the mark is still set and prevents a second type-change error for the
                        // same record.
                        if (lastRecordType == P1ContentType.CheckSum && curContentType != P2ContentType.Header)
                        {
                            record.AddNote(NoteSender.Interpreter, "header expected after checksum");

                            if (IsNoCriticalRecordTypeChange(record))
                            {
                                AddValidationWarning("header expected after checksum", validationPerformedDetails, origin);
                            }
                            else
                            {
                                AddValidationError("header expected after checksum", validationPerformedDetails, origin);
                            }
                        }

                        if (curRecordType == P1ContentType.CheckSum)
                        {
                            // The mark stays set until the following header, so a header right
                            // after a checksum counts as an expected change.
                            checkSumEndMark = true;
                        }
                        else
                        {
                            // A header is where a type change is allowed. After a checksum it is
                            // expected and logged as info. Otherwise it is flagged, and the
                            // previous record decides between warning and error. In both cases the
                            // mark is cleared.
                            if (curContentType == P2ContentType.Header)
                            {

                                if (!checkSumEndMark)
                                {
                                    if (IsNoCriticalRecordTypeChange(lastRecord))
                                    {
                                        AddValidationWarning("unexpected record-type-change" + stringPart, validationPerformedDetails, origin);
                                    }
                                    else
                                    {
                                        AddValidationError("unexpected record-type-change" + stringPart, validationPerformedDetails, origin);
                                    }

                                    record.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stringPart);
                                }
                                else
                                {
                                    AddValidationInfo("expected record-type-change" + stringPart, validationPerformedDetails, origin);
                                }

                                checkSumEndMark = false;
                            }
                            else
                            {
                                // Inside a block, a type change not preceded by a checksum is
                                // always an error, with no warning case.
                                if (lastRecordType != curRecordType)
                                {
                                    if (!checkSumEndMark)
                                    {
                                        record.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stringPart);
                                        AddValidationError("unexpected record-type-change" + stringPart, validationPerformedDetails, origin);
                                    }
                                }
                                else if (lastRecordType == curRecordType)
                                {
                                    if (checkSumEndMark)
                                    {
                                        record.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stringPart);
                                        AddValidationError("expected record-type-change" + stringPart, validationPerformedDetails, origin);
                                    }
                                }
                                // This info is added for every non-header, non-checksum record,
                                // even after an error above.
                                AddValidationInfo("record checked. Nothing unusual found", validationPerformedDetails, origin);

                                checkSumEndMark = false;
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Returns true for the clerk sign-in/sign-out and initialization types. Callers pass only
        /// records whose Classification has already been checked for null.
        /// </summary>
        private bool IsNoCriticalRecordTypeChange(P1P2BasedRecord pLastRecord)
        {
            return pLastRecord.Classification.RecordType == P1ContentType.ClerkSignInSignOut ||
                pLastRecord.Classification.RecordType == P1ContentType.Initialization;
        }
    }
}
