/*
 * Checks the amounts on each record. For PLU, department and their negative forms, the full value
 * must equal item price times multiplier, rounded to two decimals. Line-cancel-reference records
 * must have all six fields filled. DoValidation runs both checks on every record in list order and
 * reports progress for each record. Under TSE versions the field positions move for PLU and
 * negative PLU records, while department records keep theirs. Records whose fields cannot be read
 * get an info and a note rather than an error.
 */
using System;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Validation
{
    public class PositionValueTest : AP1P2BasedModelTest
    {
        public PositionValueTest(P1P2BasedModel pModel)
            : base(pModel, "Position-value-test", "checks if the position-value is consistent with singleItem-Price and multiplier")
        {
        }


        public override void DoValidation()
        {
            if (P1P2BasedModel == null) return;

            var recordList = P1P2BasedModel.RecordList;

            if (recordList == null) return;

            // The validated count reported at the end comes from GetTotalRecordCount, not from the
            // number of records walked.
            var count = P1P2BasedModel.GetTotalRecordCount();

            InitMainProcess(AppliedTestName, recordList.Count);

            foreach (var record in recordList)
            {

                ReportMainProgress();

                DataOriginInfo origin = GetDataOrigin(record, recordList);

                DoPositionValueTestOnRecord(record, origin);

                TestLineCancelReferences(record, origin);
            }

            ValidatedElementCount = count;
            ReportProcessEnded();


        }

        /// <summary>
        /// Only cancel-reference records with content are checked. Fields 0 to 5 are item ID,
        /// caption, multiplier, item price, full value and tax ID.
        /// </summary>
        private void TestLineCancelReferences(P1P2BasedRecord pRecord, DataOriginInfo pOrigin)
        {
            if (pRecord == null || pRecord.Classification == null) return;

            if (pRecord.Classification.ContentType == P2ContentType.CancelReference)
            {
               
                var errr = "";
                var content = pRecord.Content;

                // Cancel-reference records without Content are skipped.
                if (content == null) return;
                var itemID = content.GetContentAsLong(0);
                var description = content.GetContentAsString(1);
                var multiplier = ConvertHelper.MultiplierCaptionToDecimal(content.GetContentAsString(2));
                var itemPrice = content.GetContentAsDecimal(3);
                var fullValue = content.GetContentAsDecimal(4);
                var taxID = content.GetContentAsLong(5);

                // A zero counts as not set, so a reference with a real price of 0 is also
                // reported. Each missing field adds one line, and all the lines go into a single
                // error.
                if (itemID == 0) errr += "ItemID not set\n";
                if (string.IsNullOrEmpty(description)) errr += "caption not set\n";
                if (multiplier == decimal.Zero) errr += "multiplier not set\n";
                if (itemPrice == decimal.Zero) errr += "itemprice not set\n";
                if (fullValue == decimal.Zero) errr += "fullValue not set\n";
                if (taxID == 0) errr += "taxID not set\n";


                if (!string.IsNullOrEmpty(errr))
                {
                    AddValidationError("line-cancel-reference has missing informations. " + errr, pOrigin, pRecord);
                }
            }
        }

        private void DoPositionValueTestOnRecord(P1P2BasedRecord pRecord, DataOriginInfo pOrigin)
        {
            var tse = IsTSEVersion();

            var curRecord = pRecord;
            var origin = pOrigin;


            if (curRecord == null ||
                            curRecord.Classification == null ||
                                curRecord.Content == null) return;

            if (
                                curRecord.Classification.ContentType == P2ContentType.Plu ||
                                    curRecord.Classification.ContentType == P2ContentType.NegativePlu ||
                                        curRecord.Classification.ContentType == P2ContentType.Department ||
                                            curRecord.Classification.ContentType == P2ContentType.NegativeDepartment)
            {
                var details = new ValidationDetails();

                decimal multiplier;
                decimal itemPrice;
                decimal fullValue;

                try
                {
                    // Default positions are multiplier 2, price 3 and full value 4. TSE PLU and
                    // negative PLU records use 4, 5 and 6, while department records keep the
                    // defaults even under TSE.
                    int multiplierPosition = 2;
                    int itemPricePosition = 3;
                    int fullValuePosition = 4;

                    if (tse && curRecord.Classification.ContentType == P2ContentType.Plu)
                    {
                        multiplierPosition = 4;
                        itemPricePosition = 5;
                        fullValuePosition = 6;
                    }
                    else if (tse && curRecord.Classification.ContentType == P2ContentType.NegativePlu)
                    {
                        multiplierPosition = 4;
                        itemPricePosition = 5;
                        fullValuePosition = 6;
                    }


                    multiplier = ConvertHelper.MultiplierCaptionToDecimal(curRecord.Content.GetContentAsString(multiplierPosition));
                    itemPrice = curRecord.Content.GetContentAsDecimal(itemPricePosition);
                    fullValue = curRecord.Content.GetContentAsDecimal(fullValuePosition);
                }
                catch (Exception)
                {

                    // Any exception while reading the three fields leads to an info and a record
                    // note, so unreadable content is not reported as a mismatch.
                    AddValidationInfo("could not validate position-value", details, origin);
                    curRecord.AddNote(NoteSender.Validation, "could not validate position-value");
                    return;
                }
                

                // Math.Round without a mode rounds halves to even. Price 0.25 times multiplier 0.5
                // gives 0.125, which rounds to 0.12, so a stored 0.13 would mismatch. Price 1.25
                // times 2 gives 2.50, which matches a stored 2.50.
                var expectedCalculatedFullValue = Math.Round((itemPrice * multiplier), 2);

                // The rounded product is the expected value and the stored full value is the
                // current value. The details' mismatch flag then chooses between error and info.
                details.AddExpectedAndCurrentValue(expectedCalculatedFullValue, fullValue);

                if (details.HasValueMissmatch())
                {
                    string txt = "full position-value does not match with item-value and multiplier. Classification: " + curRecord.Classification.ContentType.ToString();
                    AddValidationError(txt, details, origin);
                }
                else
                {

                    AddValidationInfo("full position-value matched with item-value and multiplier", details, origin);

                }



            }
        }
    }
}
