/*
 * Adds IXNOVIK-specific tests to the common P1P2 validator and implements two of them. The
 * validator's InitTests queues a checksum test, the content-length test, the structure test and
 * the position-value test after the base tests, each built around the same cast model.
 * ContentLengthTest compares the number of content fields of header, tax-rate and PLU records with
 * a fixed expected count. IXNOVIKStructureTest walks the records pairwise, using a flag carried
 * between iterations, to check that a checksum is followed by a header and to report record-type
 * changes that do not come right after a checksum.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.DataModel;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Validation
{
    /// <summary>
    /// Model-Validation-Extension for IXNOVIK elements
    /// </summary>
    public class IXNOVIKValidator : P1P2BasedModelValidator
    {
        /// <summary>
        /// Registers the base tests first, then the IXNOVIK-specific ones; the model is cast once and
        /// the same instance is handed to every test.
        /// </summary>
        public override void InitTests(AJournalDataModel pModelToValidate)
        {
            // Yields null when the model is not an IXNOVIK; the tests below then hold a null model.
            var ixnovikModel = pModelToValidate as IXNOVIK;

            base.InitTests(pModelToValidate);
            TestList.Add(new CheckSumTest(ixnovikModel));
            TestList.Add(new ContentLengthTest(ixnovikModel));
            TestList.Add(new IXNOVIKStructureTest(ixnovikModel));
            TestList.Add(new PostiionValueTest(ixnovikModel));
        }
    }

    /// <summary>
    /// Checks that selected record types carry a fixed number of content fields; records of other
    /// types are reported as not covered instead of failing.
    /// </summary>
    public class ContentLengthTest : AP1P2BasedModelValidation
    {
        public IXNOVIK IXNOVIKModel { get; set; }

        public ContentLengthTest(IXNOVIK pIXNOVIK)
            : base(pIXNOVIK, "Content-Length-Test", "Test if the content length of each record is as expected")
        {
            IXNOVIKModel = pIXNOVIK;
        }

        public override void DoValidation()
        {
            InitMainProcess(AppliedTestName, IXNOVIKModel.Files.Count);

            var records = IXNOVIKModel.GetAllRecords();
            foreach (var record in records)
            {
                var origin = CreateDataOriginFromRecord(record, records);
                // Counted before the null checks, so null and unclassified records also add to the
                // validated-element count.
                IncreaseValidatedElementCount(1);
                if (record != null && record.Classification != null)
                {
                    var details = new ValidationDetails();
                    int expLength;
                    // Expected field counts: Header 6, TaxRate 5, Plu 6. Any other content type
                    // gets an info entry, and the loop moves on without a length check.
                    if (record.Classification.ContentType == P2ContentType.Header) expLength = 6;
                    else if (record.Classification.ContentType == P2ContentType.TaxRate) expLength = 5;
                    else if (record.Classification.ContentType == P2ContentType.Plu) expLength = 6;
                    else
                    {
                        AddValidationInfo("Content-length-check on content-type " + record.Classification.ContentType + " not implemted", details, origin);
                        continue;
                    }

                    // The empty details created above are replaced by the expected/current pair.
                    // For example, a Plu record with 5 fields yields expected 6 and current 5,
                    // which becomes an error when the details report a mismatch.
                    details = CheckContentLength(expLength, record);

                    if (details != null && details.HasValueMissmatch())
                    {
                        AddValidationError("content is not as expected", details, origin);
                    }
                    else
                    {
                        AddValidationInfo("Content-length is as expected", details, origin);
                    }
                }
                else if (record != null && record.Classification == null)
                {
                    // A record without classification cannot be given an expected length, so it
                    // gets a warning rather than an error; a null record matches neither branch
                    // and produces no entry.
                    var details = new ValidationDetails();
                    AddValidationWarning("could not check contentlenght, because the data is not classified", details, origin);
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Builds details holding the expected count against the actual number of content fields; a
        /// null record or null content counts as 0 fields, so it mismatches any positive expected
        /// count.
        /// </summary>
        private static ValidationDetails CheckContentLength(int pExpectedLength, P1P2BasedRecord pRecord)
        {
            var result = new ValidationDetails();
            decimal expLength = pExpectedLength;
            int contentLength = 0;
            if (pRecord != null && pRecord.Content != null)
            {
                contentLength = pRecord.Content.Count;
            }
            result.AddExpectedAndCurrentValue(expLength, contentLength);
            return result;
        }
    }

    /// <summary>
    /// Validates record ordering: after a checksum record the next classified record must be a
    /// header, and a change of record type between neighbours is expected only right after a
    /// checksum.
    /// </summary>
    public class IXNOVIKStructureTest : AP1P2BasedModelValidation
    {
        private IXNOVIK Model { get; set; }

        public IXNOVIKStructureTest(IXNOVIK pIxnovik)
            : base(pIxnovik, "IXNOVIK-structure-test", "test if the strucure of the data is valid")
        {
            Model = pIxnovik;
        }

        public override void DoValidation()
        {
            if (Model != null && Model.Files != null)
            {
                var allRecords = Model.GetAllRecords();
                InitMainProcess(AppliedTestName, allRecords.Count);

                // One details instance is shared by every entry this test adds; it carries no
                // values of its own.
                var defconValidationResult = new ValidationDetails();
                // True while the record just processed was a checksum; it survives skipped null or
                // unclassified records, so the next classified record is still judged as following
                // the checksum.
                bool checkPriceOccurred = false;

                // Starts at 1 because each record is compared with its predecessor; the first
                // record is only used as a predecessor and is never validated itself.
                for (int i = 1; i < allRecords.Count; i++)
                {
                    IncreaseValidatedElementCount(1);
                    var actRecord = allRecords[i];
                    var prevRecord = allRecords[i - 1];

                    if (actRecord != null && actRecord.Classification != null &&
                        prevRecord != null && prevRecord.Classification != null)
                    {
                        var origin = CreateDataOriginFromRecord(actRecord, allRecords);
                        var actualP1Ct = actRecord.Classification.RecordType;
                        // The previous record and its classification are checked above and
                        // dereferenced here.
                        var previousP1Ct = prevRecord.Classification.RecordType;
                        var actualP2Ct = actRecord.Classification.ContentType;

                        var stateAppendix = ". changed from " + previousP1Ct + " to " + actualP1Ct;

                        // A non-header right after a checksum is downgraded to a warning when the
                        // current record is a sign-in/sign-out or initialization record.
                        if (previousP1Ct == P1ContentType.CheckSum &&
                            actualP2Ct != P2ContentType.Header)
                        {
                            string error = "header expected after checksum";
                            actRecord.AddNote(NoteSender.Interpreter, error);
                            if (IsNoCriticalRecordTypeChange(actRecord))
                            {
                                AddValidationWarning(error, defconValidationResult, origin);
                            }
                            else
                            {
                                AddValidationError(error, defconValidationResult, origin);
                            }
                        }

                        // A checksum sets the flag and skips the other checks; every other
                        // classified record clears it at the end of this branch.
                        if (actualP1Ct == P1ContentType.CheckSum)
                        {
                            checkPriceOccurred = true;
                        }
                        else
                        {
                            // Example: records A, CheckSum, Header give an info entry for the
                            // header. Records A, Header with no checksum between give a warning if
                            // A is sign-in/sign-out or initialization, and an error otherwise.
                            if (actualP2Ct == P2ContentType.Header)
                            {
                                if (!checkPriceOccurred)
                                {
                                    if (IsNoCriticalRecordTypeChange(prevRecord))
                                    {
                                        AddValidationWarning("unexpected record-type-change" + stateAppendix, defconValidationResult, origin);
                                    }
                                    else
                                    {
                                        AddValidationError("unexpected record-type-change" + stateAppendix, defconValidationResult, origin);
                                    }
                                    actRecord.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stateAppendix);
                                }
                                else
                                {
                                    AddValidationInfo("expcted record-type-change" + stateAppendix, defconValidationResult, origin);
                                }
                            }
                            else if (previousP1Ct != actualP1Ct)
                            {
                                if (!checkPriceOccurred)
                                {
                                    actRecord.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stateAppendix);
                                    AddValidationError("unexpected record-type-change" + stateAppendix, defconValidationResult, origin);
                                }
                            }
                            else if (previousP1Ct == actualP1Ct)
                            {
                                // The same record type continuing right after a checksum is an
                                // error, because the header that should follow the checksum did
                                // not come.
                                if (checkPriceOccurred)
                                {
                                    actRecord.AddNote(NoteSender.Interpreter, "unexpected record-type-change" + stateAppendix);
                                    AddValidationError("expcted record-type-change" + stateAppendix, defconValidationResult, origin);
                                }
                            }

                            checkPriceOccurred = false;
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

        /// <summary>
        /// Callers pass a record whose classification has already been checked for null;
        /// sign-in/sign-out and initialization are the record types whose ordering problems are
        /// only warned about.
        /// </summary>
        private bool IsNoCriticalRecordTypeChange(P1P2BasedRecord pLastRecord)
        {
            return pLastRecord.Classification.RecordType == P1ContentType.ClerkSignInSignOut ||
                   pLastRecord.Classification.RecordType == P1ContentType.Initialization;
        }
    }
}
