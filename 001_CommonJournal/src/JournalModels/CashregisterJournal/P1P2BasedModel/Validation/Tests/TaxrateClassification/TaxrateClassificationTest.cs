/*
 * Checks each tax-rate record against the rate its tax class stands for. For every TaxRate record
 * that is not a setting, the rate is read from a field whose index and format depend on the query
 * mode. The class name in field 5 is parsed case-insensitively into TaxClassification, and
 * GetExpectedRateByClass supplies the expected rate. A difference gives a warning and a match
 * gives an info. A class that cannot be mapped gives an error, or a warning when it reads "zero
 * tax". Progress is counted per tax-rate record.
 */
using System;
using System.Globalization;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.General.Validation.Details;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;


namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Validation.Tests.TaxrateClassification
{
    /// <summary>
    /// Checks if the tax classifications (eg, standard rate) match the expected tax rates
    /// </summary>
    public class TaxrateClassificationTest : AP1P2BasedModelTest
    {
        public TaxrateClassificationTest(P1P2BasedModel pP1P2BasedModel) : base(pP1P2BasedModel, "TaxrateClassification", "checks, if the used taxRate is classified as one of the official ones")
        {
        }

        public override void DoValidation()
        {
            P1P2BasedModel model = P1P2BasedModel;
            if (model == null) return;
            if (model.RecordList == null) return;

            P1P2BasedRecordList taxRateRecords = model.RecordList.GetRecordsByContentType(P2ContentType.TaxRate);
            if (taxRateRecords == null) return;


            InitMainProcess(AppliedTestName, taxRateRecords.Count);


            foreach (P1P2BasedRecord taxRateRecord in taxRateRecords)
            {
                ReportMainProgress();

                if (taxRateRecord == null || taxRateRecord.Content == null) continue;
                //skip settings
                if (taxRateRecord.Classification.RecordType == P1ContentType.TaxrateSetting) continue;

                // The query mode decides field position and format. IXNOVIK stores the rate at index
                // 4 as text such as "19%"; other modes store a decimal at index 3.
                QueryMode usedQueryMode = GetQueryMode();
                // The rate stays 0 when the IXNOVIK text is empty or cannot be parsed, so such a
                // record is compared as a rate of 0.
                decimal taxRate = 0;

                //if its P1, it is saved in index 3, is its IxnoVik/ P4 it is at index 4
                int valueIndex = usedQueryMode == QueryMode.IXNOVIK ? 4 : 3;

                switch (usedQueryMode)
                {
                    case QueryMode.IXNOVIK:
                        string taxrateContent = taxRateRecord.Content.GetContentAsString(valueIndex);
                        if (!string.IsNullOrEmpty(taxrateContent))
                        {
                            // Only the percent sign is removed before parsing. For example, "7.5%"
                            // becomes "7.5" and parses to 7.5 under the invariant culture.
                            taxrateContent = taxrateContent.Replace("%", "");
                            try
                            {
                                // A parse failure is swallowed here and leaves the rate at 0
                                // instead of adding a message.
                                taxRate = decimal.Parse(taxrateContent, CultureInfo.InvariantCulture);
                            }
                            catch (Exception)
                            {
                            }

                        }
                        break;
                    default:
                        // In every other mode, the decimal is taken directly from field 3 by
                        // GetContentAsDecimal.
                        taxRate = taxRateRecord.Content.GetContentAsDecimal(valueIndex);
                        break;
                }




                // Field 5 holds the tax class name in both modes.
                var taxClass = taxRateRecord.Content.GetContentAsString(5);

                var dataOrigin = GetDataOrigin(taxRateRecord, model.RecordList);

                // Enum.Parse throws for a name that is not a TaxClassification member, which sends
                // the record to the catch. A numeric string is also accepted by Enum.Parse. If
                // that number is not a defined member, GetExpectedRateByClass throws and the
                // record ends in the same catch.
                try
                {
                    if (string.IsNullOrEmpty(taxClass))
                    {
                        AddValidationError("taxClass is not set", null, dataOrigin);
                    }
                    else
                    {
                        // Parsing ignores case, so "standard" and "STANDARD" both map to Standard,
                        // which expects 19.
                        var expectedRate = GetExpectedRateByClass((TaxClassification)System.Enum.Parse(typeof(TaxClassification), taxClass, true));

                        var validationDetails = new ValidationDetails();
                        // For example, class Lowered with a read rate of 19 gives expected 7
                        // against 19. That is a mismatch and leads to a warning.
                        validationDetails.AddExpectedAndCurrentValue(expectedRate, taxRate);

                        if (validationDetails.HasValueMissmatch())
                        {
                            AddValidationWarning("TaxClass does not match with expected taxRate.", validationDetails, dataOrigin);
                        }
                        else
                        {
                            AddValidationInfo("TaxClass does not match with expected taxRate.", validationDetails, dataOrigin);
                        }
                    }
                }
                catch (Exception)
                {
                    // The list of allowed names goes into the details as the expected value, next
                    // to the class string that failed.
                    var possibleValues = EnumHelper.GetPossibleValues(typeof(TaxClassification));

                    var validationDetails = new ValidationDetails("possible values: " + possibleValues, taxClass);



                    // The class is lower-cased before the comparison, so "Zero Tax" also gets the
                    // milder warning.
                    if (!string.IsNullOrEmpty(taxClass) && taxClass.ToLower() == "zero tax")
                    {
                        AddValidationWarning("Taxclass is not matching the standardValues, but zero tax is allowed", validationDetails, dataOrigin);
                    }
                    else
                    {
                        AddValidationError("Taxclass is not matching the standardValues", validationDetails, dataOrigin);
                    }
                }
            }
            ReportProcessEnded();

        }

        /// <summary>
        /// Maps each class to a fixed percentage: 19, 7, 10.7 and 5.5 for the first four, and 0 for
        /// Taxfree, Unknown, Individual and NotTaxable. A defined member without its own case
        /// returns 0. An undefined value throws ArgumentOutOfRangeException, which DoValidation
        /// catches and reports as a class that does not match.
        /// </summary>
        private static decimal GetExpectedRateByClass(TaxClassification pAsEnum)
        {
            switch (pAsEnum)
            {
                case TaxClassification.Standard:
                    return 19;
                case TaxClassification.Lowered:
                    return (decimal) 7;
                case TaxClassification.Average:
                    return (decimal) 10.7;
                case TaxClassification.AverageOther:
                    return (decimal) 5.5;
                case TaxClassification.Taxfree:
                    return 0;
                case TaxClassification.Unknown:
                    return 0;
                case TaxClassification.Individual:
                    return 0;
                case TaxClassification.NotTaxable:
                    return 0;
                default:
                    if (System.Enum.IsDefined(typeof(TaxClassification), pAsEnum)) return 0;
                    throw new ArgumentOutOfRangeException(nameof(pAsEnum), pAsEnum, null);
            }
        }
    }

}
