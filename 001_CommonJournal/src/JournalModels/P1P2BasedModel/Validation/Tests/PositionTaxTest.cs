/*
 * Checks that PLU positions under registration-receipt headers carry a tax ID in content field 5.
 * A set ID is logged as info. When the ID is zero, the test finds other records for the same PLU,
 * matched by ID from field 0 and name from field 1, and collects their tax rates. If no rates are
 * found, it adds a warning and an interpreter note. If rates are found, it adds an error and a
 * validation note that lists them.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests.General;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.P1P2BasedModel.Validation.Tests
{
    public class PositionTaxTest : AP1P2BasedModelValidation
    {
        public PositionTaxTest(P1P2BasedModel pEJALL) : base(pEJALL, "Position-Tax-Test", "")
        {
        }

        public override void DoValidation()
        {
            var model = P1P2BasedModel;
            // The progress total is the model's total record count, but one step is reported only
            // per related record that has both classification and content.
            InitMainProcess(AppliedTestName, model.GetTotalRecordCount());
            P1P2BasedRecordList list = P1P2BasedModel.GetAllRecords();
            var pluTable = P1P2BasedModel.RecordList.GroupByHeader();
            if (pluTable != null)
            {
                foreach (var keyValuePair in pluTable)
                {
                    P1P2BasedRecord header = keyValuePair.Key;

                    // Only groups whose header is a registration receipt and whose related list is
                    // non-null are examined.
                    if (header != null
                        && header.Classification != null
                        //want to have those with clear text
                        && header.Classification.RecordType == P1ContentType.RegistrationReceipt
                        && keyValuePair.Value != null)
                    {
                        foreach (var relatedRecord in keyValuePair.Value)
                        {
                            //only single articles are included
                            if (relatedRecord != null
                                && relatedRecord.Classification != null
                                && relatedRecord.Content != null)
                            {
                                ReportMainProgress(1);
                                // The origin is built from the group's header and the full record
                                // list, so every finding in a group points at the same header.
                                var dataOrigin = CreateDataOriginFromRecord(header, list);
                                if (relatedRecord.Classification.ContentType == P2ContentType.Plu)
                                {
                                    // The tax ID is always read from content field 5 of the PLU
                                    // record.
                                    var contentIdx = 5;
                                    if (contentIdx != 0)
                                    {
                                        var taxID = relatedRecord.Content.GetContentAsLong(contentIdx);
                                        if (taxID != 0)
                                        {
                                            AddValidationInfo("TaxID from taxable-position set", new ValidationDetails(), dataOrigin);
                                        }
                                        else
                                        {

                                            var pluID = (int)relatedRecord.Content.GetContentAsLong(0);
                                            var pluName = relatedRecord.Content.GetContentAsString(1);

                                            var plurecords = P1P2BasedModelQueryHelper.GetPluRecords(model, pluID, pluName);
                                            // Gathers the tax rates that other records of the same
                                            // PLU carry. An empty or null collection means none of
                                            // them was ever taxed.
                                            var mostCommonT = P1P2BasedModelQueryHelper.GetTaxratesFrompluRecords(plurecords);

                                            if (mostCommonT == null || mostCommonT.Count == 0)
                                            {
                                                var java = "TaxID from taxable position not set. taxID from PLU " + pluName + " is never set";
                                                AddValidationWarning(java, new ValidationDetails(), dataOrigin);
                                                relatedRecord.AddNote(NoteSender.Interpreter, java);
                                            }
                                            else
                                            {
                                                var taxnames = "";
                                                // Each rate becomes an "S" line. For example, rates
                                                // 1 and 2 give "S1\nS2\n".
                                                foreach (var i in mostCommonT)
                                                {
                                                    taxnames += "S" + i + "\n";
                                                }

                                                var java2 = "TaxID from taxable position not set. PLU " + pluName + " normally has a taxrate set: " + taxnames;
                                                AddValidationError(java2, new ValidationDetails(), dataOrigin);
                                                relatedRecord.AddNote(NoteSender.Validation, java2);

                                            }

                                        }
                                    }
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
