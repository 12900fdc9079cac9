/*
 * Validates each closing of the model against a JSON schema: the closing is wrapped in a
 * CashpointClosingWrapper, serialized with Json.NET and checked with the older
 * Newtonsoft.Json.Schema JsonSchema type. A valid closing adds one info entry, and an invalid one
 * adds an error per schema message, each tagged with the closing's number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Helper;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Schema;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Validator.Tests
{
    public class SchemeValidationTest : AValidationTest
    {
        public TaxonomieJournalDataModel Model { get; set; }

        public SchemeValidationTest(TaxonomieJournalDataModel pModel) : base("Schema V3 Validation", "Checks the data against the givin schema. Schema V4 will be converted in to V3", null)
        {
            Model = pModel;
        }

        public override void DoValidation()
        {
            // The schema text is read once and reused for every closing.
            string lSchemeString = SchemeDefinition.Get();
            
            // Reference loops are skipped instead of throwing, null properties are left out, and
            // properties equal to their default, such as a zero price, are still written, so the
            // schema sees zero values but not nulls.
            JsonSerializerSettings lSettings = new JsonSerializerSettings
            {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Include
            };

            if (Model.CashPointClosings != null)
            {
                InitMainProcess(Model.CashPointClosings.Count);

                foreach (CashPointClosing lClosing in Model.CashPointClosings)
                {
                    if(lClosing != null)
                    {
                        // Progress is reported only for non-null closings.
                        ReportMainProgress(1);

                        var lNfo = new DataOriginInfo
                        {
                            CashpointClosingReference = new OriginInfo.CashpointClosingReference
                            {
                                CashpointClosingNumber = lClosing.number
                            }
                        };

                        var lDetails = new ValidationDetails();

                        // The closing is set as cash_point_closing of a wrapper, so it is
                        // serialized one level below the root object.
                        var lOwnerWrapper = new CashpointClosingWrapper
                        {
                            cash_point_closing = lClosing
                        };

                        string lClosingString = JsonConvert.SerializeObject(lOwnerWrapper, Formatting.Indented, lSettings);

                        // The schema is parsed again for each closing, and the closing's JSON text
                        // is parsed back into a JObject for IsValid.
                        JsonSchema lSchema = JsonSchema.Parse(lSchemeString);
                        JObject lObj = JObject.Parse(lClosingString);
                        IList<string> Errors;

                        // IsValid fills Errors with the messages for the violations; each becomes
                        // its own error with the same details and origin.
                        bool lValid = lObj.IsValid(lSchema, out Errors);

                        if (lValid)
                        {
                            AddValidationInfo("Schema valid", lDetails, lNfo);
                        }
                        else
                        {
                            if (Errors != null)
                            {
                                foreach (string err in Errors)
                                {
                                    AddValidationError(err, lDetails, lNfo);
                                }
                            }
                        }
                    }
                }

                ReportProcessEnded();
            }
        }
    }
}
