/*
 * Checks that factor times item price equals the line value for PLU, PLU void and return records
 * of a P1/P2 journal. DoValidation collects the three filtered lists, sums their counts for one
 * progress process, and runs CheckPositionValues on each list in turn. Each record advances
 * progress by one. A match gives an info entry and a mismatch gives an error, both with expected
 * and current values attached.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Validation.Tests
{
    public class PositionValueTest : AP1P2BasedModelTest
    {
        public PositionValueTest(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, @"Position-Value-Test", @"Tests, if factor*ItemPrice equals lineValue") { }

        public override void DoValidation()
        {
            if (this.P1P2BasedModel == null || this.P1P2BasedModel.RecordList == null)
            {
                return;
            }

            P1P2BasedRecordList lPLUs = this.P1P2BasedModel.RecordList.GetRecordsByContentType(P2ContentType.Plu);
            P1P2BasedRecordList lPLUVoids = this.P1P2BasedModel.RecordList.GetRecordsByContentType(P2ContentType.PluVoid);
            P1P2BasedRecordList lReturns = this.P1P2BasedModel.RecordList.GetRecordsByContentType(P2ContentType.Return);

            // A null list adds nothing, so the total equals the number of records
            // CheckPositionValues will step through.
            Int32 lAmountOfRecordsToProcess = 0;

            if (lPLUs != null)
            {
                lAmountOfRecordsToProcess = lPLUs.Count;
            }
            if (lPLUVoids != null)
            {
                lAmountOfRecordsToProcess = lAmountOfRecordsToProcess + lPLUVoids.Count;
            }
            if (lReturns != null)
            {
                lAmountOfRecordsToProcess = lAmountOfRecordsToProcess + lReturns.Count;
            }

            /* Report Main-Progress-Start */
            InitMainProcess(this.AppliedTestName, lAmountOfRecordsToProcess);
            
            // The lists are checked in this fixed order, so all PLU results come before void
            // results and return results.
            CheckPositionValues(lPLUs);
            CheckPositionValues(lPLUVoids);
            CheckPositionValues(lReturns);
            
            /* Report Main-Progress-End */
            ReportProcessEnded();
        }

        private void CheckPositionValues(P1P2BasedRecordList pPositions)
        {
            if (pPositions != null)
            {
                foreach (P1P2BasedRecord lRecord in pPositions)
                {
                    ReportMainProgress(1);

                    // The origin stays null when the model or its record list is missing, and the
                    // entry is then added without one.
                    Combined.IDEADescriptionStandard.General.DataOriginInfo lDataOrigin = null;
                    if (this.P1P2BasedModel != null && this.P1P2BasedModel.RecordList != null)
                    {
                        lDataOrigin = GetDataOrigin(lRecord, this.P1P2BasedModel.RecordList);
                    }

                    if (lRecord != null && lRecord.Content != null)
                    {
                        // Example: factor 2 and item price 1.50 give 3.00, so a line value of 3.00
                        // is a match and 2.99 is an error.
                        decimal lFactor = lRecord.Content.GetContentAsDecimal(2);
                        decimal lItemPrice = lRecord.Content.GetContentAsDecimal(3);
                        decimal lLineValue = lRecord.Content.GetContentAsDecimal(4);
                        
                        // The content type names the record kind in the message, such as Plu,
                        // PluVoid or Return, with "Unknown" when there is no classification.
                        string lType = @"Unknown";
                        if (lRecord.Classification != null)
                        {
                            lType = lRecord.Classification.ContentType.ToString();
                        }

                        ValidationDetails lValueMissmatch = new ValidationDetails();
                        // The product is the expected value and the line value is the current one.
                        // HasValueMissmatch decides equality, and the same details go with the
                        // info entry too.
                        lValueMissmatch.AddExpectedAndCurrentValue(lFactor * lItemPrice, lLineValue);

                        if (lValueMissmatch.HasValueMissmatch())
                        {
                            AddValidationError("Factor*ItemPrice do not equal with lineValue (" + lType + @")", lValueMissmatch, lDataOrigin);
                        }
                        else
                        {
                            AddValidationInfo("Factor*ItemPrice equals with lineValue (" + lType + @")", lValueMissmatch, lDataOrigin);
                        }
                    }
                }
            }
        }
    }
}
