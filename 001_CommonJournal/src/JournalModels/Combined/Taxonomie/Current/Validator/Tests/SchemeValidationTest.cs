/*
 * Checks each non-null cash point closing against the JSON schema text from SchemeDefinition. The
 * closing is serialized in the same wrapped shape as the file export, parsed into a JObject and
 * validated with Newtonsoft's JsonSchema. A valid closing adds one info entry, and an invalid one
 * adds one error per schema message. Results are tagged with the closing number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Schema;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Validator.Tests
{
    public class SchemeValidationTest : AValidationTest
    {
        public TaxonomieJournalDataModel Model { get; set; }

        public SchemeValidationTest(TaxonomieJournalDataModel pModel) : base("Schema V3 Validation",
            "Checks the data against the givin schema. Schema V4 will be converted in to V3")
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            var tSchema = SchemeDefinition.Get();

            // Unlike the file export, default values are included here, so properties holding 0 or
            // false are present when the schema looks for them.
            var tSettings = new JsonSerializerSettings()
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Include
            };
            
            if (Model.CashPointClosings != null)
            {
                InitMainProcess(Model.CashPointClosings.Count);
                foreach (var fClosing in Model.CashPointClosings)
                {
                    if (fClosing != null)
                    {
                        // Progress advances only for non-null closings, so with nulls in the list
                        // it ends below the count given to InitMainProcess.
                        ReportMainProgress();

                        var tLogRef = new DataOriginInfo
                        {
                            CashpointClosingReference = new CashpointClosingReference()
                            {
                                CashpointClosingNumber = fClosing.number
                            }
                        };
                        var tDetails = new ValidationDetails();

                        var fClosingAsJson = JsonConvert.SerializeObject(new CashpointClosingWrapper() {cash_point_closing = fClosing}, Formatting.Indented, tSettings);
                        JsonSchema tSchemeObject;
                        try
                        {
                            // The schema text is parsed again for each closing. If parsing fails,
                            // one error without details or origin is added and the method returns
                            // at once, leaving later closings unchecked.
                            tSchemeObject = JsonSchema.Parse(tSchema);
                        }
                        catch (Exception e)
                        {
                            AddValidationError("cannot parse schema", null, null);
                            return;
                        }

                        // IsValid fills tValidationErrors with one message per violation, and each
                        // message becomes its own error with the same origin.
                        if (JObject.Parse(fClosingAsJson).IsValid(tSchemeObject, out IList<string> tValidationErrors))
                        {
                            AddValidationInfo("Schema valid", tDetails, tLogRef);
                        }
                        else if (tValidationErrors != null)
                        {
                            foreach (var fError in tValidationErrors)
                            {
                                AddValidationError(fError, tDetails, tLogRef);
                            }
                        }
                    }
                }

                ReportProcessEnded();
            }
        }
    }
}
