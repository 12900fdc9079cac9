/*
 * Checks PLU and department positions of an IXNOVIK model for a consistent line value, and checks
 * line-cancel references for complete fields. DoValidation visits every record once, runs both
 * checks on it and then sets the validated-element count to the model's total record count. The
 * position check recomputes unit price times multiplier and compares it, rounded to the stored
 * value's decimals, with the stored line value. The cancel-reference check reports every field
 * that reads as zero or empty.
 */
using System;
using Common_Journal.Helper;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Validation
{
    public class PostiionValueTest : AP1P2BasedModelValidation
    {

        #region Properties

        public IXNOVIK Model { get; set; }

        #endregion

        #region Constructor

        public PostiionValueTest(IXNOVIK pModel)
            : base(pModel, "Position-value-test", "checks if the position-value is consistent with singleItem-Price and multiplier")
        {
            Model = pModel;
        }

        #endregion

        #region Methods

        public override void DoValidation()
        {
            // A null record list ends the test without starting or ending a progress report.
            P1P2BasedRecordList records = Model.GetAllRecords();
            if (records == null)
            {
                return;
            }

            int totalCount = Model.GetTotalRecordCount();
            
            InitMainProcess(AppliedTestName, records.Count);

            foreach (var record in records)
            {
                ReportMainProgress(1);
                DataOriginInfo origin = CreateDataOriginFromRecord(record, records);
                DoPositionValueTestOnRecord(record, origin);
                TestLineCancelReferences(record, origin);
            }
            // The count comes from the model's total record count rather than from the number of
            // records visited in the loop.
            ValidatedElementCount = totalCount;
            ReportProcessEnded();
        }

        private void TestLineCancelReferences(P1P2BasedRecord pRecord, DataOriginInfo pOrigin)
        {
            if (pRecord == null || pRecord.Classification == null)
            {
                return;
            }

            // The fields listed in the table below are read from content positions 0 to 5 in the
            // same order.
            if (pRecord.Classification.ContentType == P2ContentType.CancelReference)
            {
                //LC		6		Line-Cancel-Reference	WordID	UInt64	8		Wird für die Angabe des Artikelnrn bei der Belegstorno benutzt.
                //LC		7		Line-Cancel-Reference	CAPTION	String			Wird für die Angabe des Artikelnrn bei der Belegstorno benutzt.
                //LC		8		Line-Cancel-Reference	MULTIPLIER	String			Wird für die Angabe des Artikelnrn bei der Belegstorno benutzt.
                //LC		9		Line-Cancel-Reference	ITEMSALESPRICE	Decimal	9	4	Wird für die Angabe des Artikelnrn bei der Belegstorno benutzt.
                //LC		10		Line-Cancel-Reference	FULLVALUE	Decimal	9	4	Wird für die Angabe des Artikelnrn bei der Belegstorno benutzt.
                //LC		11		Line-Cancel-Reference	TaxID	UInt64	8		Steuercode
                string message = "";
                RecordContent content = pRecord.Content;
                long itemID = content.GetContentAsLong(0);
                string caption = content.GetContentAsString(1);
                string multiplierRaw = content.GetContentAsString(2);
                decimal multiplier = ConvertHelper.MultiplierCaptionToDecimal(multiplierRaw);
                decimal itemPrice = content.GetContentAsDecimal(3);
                decimal fullPriceOfPosition = content.GetContentAsDecimal(4);
                long taxID = content.GetContentAsLong(5);

                // A zero or empty value counts as missing, and all missing fields are collected
                // into one message; for example, itemID 0 and taxID 0 give one error ending in
                // "ItemID not set\ntaxID not set\n".
                if (itemID == 0)
                {
                    message += "ItemID not set\n";
                }
                if (string.IsNullOrEmpty(caption))
                {
                    message += "caption not set\n";
                }
                if (multiplier == 0)
                {
                    message += "multiplier not set\n";
                }
                if (itemPrice == 0)
                {
                    message += "itemprice not set\n";
                }
                if (fullPriceOfPosition == 0)
                {
                    message += "fullValue not set\n";
                }
                if (taxID == 0)
                {
                    message += "taxID not set\n";
                }
                // At most one error is added per record, and complete references add no entry.
                if (!string.IsNullOrEmpty(message))
                {
                    AddValidationError("line-cancel-reference has missing informations. " + message, pOrigin, pRecord);
                }
            }
        }

        /// <summary>
        /// The position types covered are Plu, NegativePlu, Department and NegativeDepartment; all
        /// other records are left alone.
        /// </summary>
        private void DoPositionValueTestOnRecord(P1P2BasedRecord pRecord, DataOriginInfo pOrigin)
        {
            P1P2BasedRecord record = pRecord;
            DataOriginInfo origin = pOrigin;
            if (record == null || record.Classification == null)
            {
                return;
            }

            if (record.Classification.ContentType == P2ContentType.Plu ||
                record.Classification.ContentType == P2ContentType.NegativePlu ||
                record.Classification.ContentType == P2ContentType.Department ||
                record.Classification.ContentType == P2ContentType.NegativeDepartment)
            {
                var vDetails = new ValidationDetails();
                decimal multiplier;
                decimal singlePricePerUnit;
                decimal fullPricePrice;
                // Any exception while reading the multiplier, unit price or line value becomes an
                // info entry plus a note on the record, not an error.
                try
                {
                    string multiplierRaw = record.Content.GetContentAsString(2);
                    multiplier = ConvertHelper.MultiplierCaptionToDecimal(multiplierRaw);
                    singlePricePerUnit = record.Content.GetContentAsDecimal(3);
                    fullPricePrice = record.Content.GetContentAsDecimal(4);


                }
                catch (Exception)
                {
                    AddValidationInfo("could not validate position-value", vDetails, origin);
                    record.AddNote(NoteSender.Validation, "could not validate position-value");
                    return;
                }

                // The product is rounded to the decimals of the stored value. Example: 3 × 1.33 = 3.99; a stored
                // value of 4.00 would be an error. Negative variants are expected to carry the
                // sign in the stored values themselves.
                int scale = (decimal.GetBits(fullPricePrice)[3] >> 16) & 0xFF;
                // The scale used above comes from bits 16 to 23 of the decimal's flags word, which
                // hold its number of decimal places; for 4.00 it is 2.
                decimal product = singlePricePerUnit * multiplier;
                // Both rounding modes are accepted, so a midpoint passes either way: a product of
                // 0.125 at scale 2 passes with a stored 0.13 or 0.12.
                if (fullPricePrice != Math.Round(product, scale, MidpointRounding.AwayFromZero) &&
                    fullPricePrice != Math.Round(product, scale, MidpointRounding.ToEven))
                {
                    string message =
                        "full position-value does not match with item-value and multiplier. Classification: " +
                        record.Classification.ContentType;
                    AddValidationError(message, vDetails, origin);
                }
                else
                {
                    AddValidationInfo("full position-value matched with item-value and multiplier", vDetails, origin);
                }
            }
        }

        #endregion
    }
}
