/*
 * Checks that header, tax-rate and PLU records hold the number of content fields their type
 * requires. DoValidation walks every record of the IXNOVIK model and counts it. It picks the
 * expected field count from the content type and the TSE flag. CheckContentLength then puts the
 * expected and actual counts into the details, whose mismatch flag decides between error and info.
 * Other content types get an info that no check exists, unclassified records get a warning, and
 * null records get nothing. The end of the process is reported even when the model or its record
 * list is null.
 */
using System;
using Common_Journal.General.Logging;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation
{
    public class ContentLengthTest : AP1P2BasedModelTest
    {
        #region properties and constructor
        public IXNOVIK IXNOVIKModel { get; set; }
        public ContentLengthTest(IXNOVIK pIXNOVIK) : base(pIXNOVIK, "Content-Length-Test", "Test if the content length of each record is as expected") { IXNOVIKModel = pIXNOVIK; }
        #endregion

        #region validation

        public override void DoValidation()
        {

            if (IXNOVIKModel != null)
            {
                var recordList = IXNOVIKModel.RecordList;

                if (recordList != null)
                {
                    // The TSE flag is read once for the whole list, because it changes the
                    // expected counts of tax-rate and PLU records.
                    var tse = IsTSEVersion();

                    InitMainProcess(AppliedTestName, recordList.Count);



                    foreach (var record in recordList)
                    {
                        // The origin is taken and the element counted before the null check, so
                        // null records still count as validated.
                        DataOriginInfo origin = GetDataOrigin(record, recordList);

                        IncreaseValidatedElementCount();

                        if (record != null)
                        {
                            if (record.Classification != null)
                            {
                                var details = new ValidationDetails();
                                int expectedLength;

                                // Expected counts: header 6; tax rate 5, or 6 under TSE; PLU 6, or
                                // 9 under TSE. For example, a TSE PLU record with 6 fields gives
                                // expected 9 against current 6 and becomes an error.
                                if (record.Classification.ContentType == P2ContentType.Header)
                                {
                                    expectedLength = 6;
                                }
                                else if (record.Classification.ContentType == P2ContentType.TaxRate)
                                {
                                    expectedLength = 5;

                                    if (tse)
                                    {
                                        expectedLength = 6;
                                    }
                                }
                                else if (record.Classification.ContentType == P2ContentType.Plu)
                                {
                                    expectedLength = 6;

                                    if (tse)
                                    {
                                        expectedLength = 9;
                                    }
                                }
                                else
                                {
                                    // The details passed here are still empty, because only the
                                    // three handled types reach CheckContentLength.
                                    AddValidationInfo("Content-length-check on content-type " + record.Classification.ContentType.ToString() + " not implemted", details, origin);
                                    continue;
                                }


                                details = CheckContentLength(expectedLength, record);

                                if (details != null && details.HasValueMissmatch())
                                {
                                    AddValidationError("content is not as expected for record type: " + record.Classification.ContentType.ToString(), details, origin);
                                }
                                else
                                {
                                    AddValidationInfo("content is as expected for record type: " + record.Classification.ContentType.ToString(), details, origin);
                                }

                            }
                            else
                            {
                                var details = new ValidationDetails();
                                AddValidationWarning("could not check contentlenght, because the data is not classified", details, origin);
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }
        #endregion

        #region methods
        /// <summary>
        /// A null record or null content counts as 0 fields, which never matches the expected
        /// counts above, since all of them are positive. Both counts are stored as decimals.
        /// </summary>
        private static ValidationDetails CheckContentLength(int pExpectedLength,
           P1P2BasedRecord pRecord)
        {
            var returnValue = new ValidationDetails();

            var expectedCount = pExpectedLength;
            var currentCount = 0;

            if (pRecord != null && pRecord.Content != null)
            {
                currentCount = pRecord.Content.Count;
            }

            returnValue.AddExpectedAndCurrentValue((decimal)expectedCount, (decimal)currentCount);

            return returnValue;
        }
        #endregion
    }
}
