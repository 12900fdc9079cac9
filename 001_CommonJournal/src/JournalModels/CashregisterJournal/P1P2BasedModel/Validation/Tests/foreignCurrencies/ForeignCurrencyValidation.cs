/*
 * Checks every foreign currency payment record in the model. The currency code must parse as a
 * CurrencyCode. The foreign amount must equal the factor multiplied by the main amount, or, as a
 * second try, the main amount divided by the factor. Each outcome is reported as validation info
 * or error, tagged with the record's origin, and progress is reported once per record between
 * InitMainProcess and ReportProcessEnded.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.foreignCurrencies
{
    public class ForeignCurrencyValidation : AP1P2BasedModelTest
    {
        //========================================================================================
        //==CONSTRUCTORS
        //========================================================================================
        public ForeignCurrencyValidation(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, "ForeignCurrencies", "Tests, if foreignCurrencies are fully declared")
        {
        }

        //========================================================================================
        //==METHODS
        //========================================================================================
        #region ---Publics---
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        public override void DoValidation()
        {
            // The model comes from the base test class. Without it or its record list, the method
            // returns before any progress is started.
            P1P2BasedModel lModel = P1P2BasedModel;

            if (lModel == null || lModel.RecordList == null)
            {
                return;
            }

            // Only records with content type ForeignCurrencyPayment are checked; their count sets
            // the total for the progress bar.
            P1P2BasedRecordList lRecords = lModel.RecordList.GetRecordsByContentType(P2ContentType.ForeignCurrencyPayment);

            if (lRecords == null)
            {
                return;
            }

            InitMainProcess(AppliedTestName, lRecords.Count);
            foreach (P1P2BasedRecord lRecord in lRecords)
            {
                // Progress is counted before the null check, so skipped records still advance the
                // bar to the full count.
                ReportMainProgress(1);
                if (lRecord == null || lRecord.Content == null)
                {
                    continue;
                }

                // The origin is looked up against the full record list, not the filtered one, so
                // its index refers to the record's place in the whole journal.
                DataOriginInfo lDataOrigin = GetDataOrigin(lRecord, lModel.RecordList);

                QueryMode lMode = GetQueryMode();

                int lForeignCurrencyMappingId = 0;
                // The content fields used are the currency code at 0, the factor at 3, the foreign
                // amount at 4 and the main amount at 5.
                string lForeignCurrencyCode = lRecord.Content.GetContentAsString(lForeignCurrencyMappingId);

                decimal lForeignCurrencyFactor = lRecord.Content.GetContentAsDecimal(3);
                decimal lForeignCurrencyAmount = lRecord.Content.GetContentAsDecimal(4);
                decimal lMainCurrencyAmount = lRecord.Content.GetContentAsDecimal(5);

                ValidationDetails lForeignCurrencyCodeMissmatch = new ValidationDetails();
                bool lCurrencyCodeMissmatch = false;

                try
                {
                    string lPossibleValuesAsString = EnumHelper.GetPossibleValues(typeof(CurrencyCode));
                    // The mismatch detail is set before parsing, so the catch block can report the
                    // expected names next to the actual code.
                    lForeignCurrencyCodeMissmatch.Missmatch = new StringMissmatch("one of possible values: " + lPossibleValuesAsString, lForeignCurrencyCode);

                    // Enum.Parse throws for null or unknown names and matches case-sensitively.
                    // The code is then reported as an error, provided the details register a
                    // mismatch.
                    CurrencyCode lCurrencyCode = (CurrencyCode)System.Enum.Parse(typeof(CurrencyCode), lForeignCurrencyCode);
                    AddValidationInfo("ForeignCurrencyCode matching with ISO-Code " + lCurrencyCode.ToString(), null, lDataOrigin);
                }
                catch (Exception)
                {
                    if (lForeignCurrencyCodeMissmatch.HasValueMissmatch())
                    {
                        AddValidationError("CurrencyCode does not match with one of possible factors", lForeignCurrencyCodeMissmatch, lDataOrigin);
                        lCurrencyCodeMissmatch = true;
                    }
                }

                ValidationDetails lForeignCurrencyFactorMissmatch = new ValidationDetails();
                decimal lExpectedFactorValue = lForeignCurrencyAmount;
                // First try: factor times main amount must equal the foreign amount. For example,
                // factor 1.10 and main 100.00 give 110.00, which matches a foreign amount of
                // 110.00.
                decimal lActualFactorValue = lForeignCurrencyFactor * lMainCurrencyAmount;
                lForeignCurrencyFactorMissmatch.Missmatch = new ValueMissmatch(lActualFactorValue, lExpectedFactorValue);

                if (lForeignCurrencyFactorMissmatch.HasValueMissmatch())
                {
                    // Fresh details are created so the second comparison is reported without the
                    // failed first one.
                    lForeignCurrencyFactorMissmatch = new ValidationDetails();
                    // Second try: main amount divided by factor, rounded to cents. Example: main
                    // 100.00 and factor 0.90 give 111.11. A zero factor keeps the product from
                    // the first try, which already failed, so the record is reported as an error.
                    lActualFactorValue = lForeignCurrencyFactor == 0 ? lActualFactorValue : Math.Round(lMainCurrencyAmount / lForeignCurrencyFactor, 2, MidpointRounding.AwayFromZero);

                    lForeignCurrencyFactorMissmatch.Missmatch = new ValueMissmatch(lActualFactorValue, lExpectedFactorValue);
                    if (lForeignCurrencyFactorMissmatch.HasValueMissmatch())
                    {
                        AddValidationError("Factor does not match with HC and FC value", lForeignCurrencyFactorMissmatch, lDataOrigin);
                    }
                    else
                    {
                        // The division result matched, so this is reported only as info, not as an
                        // error.
                        AddValidationInfo("Factor was missmatched, when multiplieing. Devided factor matches", lForeignCurrencyFactorMissmatch, lDataOrigin);
                    }
                }

                // "ok" depends only on the currency code. A record whose factor check failed still
                // gets this info alongside the error.
                if (!lCurrencyCodeMissmatch)
                {
                    AddValidationInfo("ForeignCurrencyPayment ok", null, lDataOrigin);
                }
            }
            // Ends the progress bar only after the loop; the early returns above never started
            // one.
            ReportProcessEnded();
        }
        //+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++
        #endregion ---Publics---
    }
}
