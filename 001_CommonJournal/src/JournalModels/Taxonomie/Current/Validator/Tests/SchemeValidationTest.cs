/*
 * Checks each cash point closing against a JSON schema. Every non-null closing is wrapped in a
 * CashpointClosingWrapper, serialized with Newtonsoft.Json and parsed back into a JObject. That
 * object is tested against the schema text from SchemeDefinition.Get(). A valid closing adds one
 * info result, and an invalid one adds one error per schema message, all tagged with the closing's
 * number.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Taxonomie.Current.Schema;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using Common_Journal.JournalModels.Taxonomie.Current.CashpointClosing;

namespace Common_Journal.JournalModels.Taxonomie.Current.Validator.Tests
{
    public class SchemeValidationTest : AValidationTest
    {
        /// <summary>
        /// Holds the model to validate
        /// </summary>
        public TaxonomieJournalDataModel Model { get; set; }

        /// <summary>
        /// Ctor for this validation
        /// </summary>
        public SchemeValidationTest(TaxonomieJournalDataModel pModel) : base("Schema V3 Validation", "Checks the data against the givin schema. Schema V4 will be converted in to V3") { 
            Model = pModel;
        }

        /// <summary>
        /// Does the test
        /// </summary>
        public override void DoValidation() {
            //Gets the schema as string
            string schemeAsString = SchemeDefinition.Get();
            // Nulls are left out of the JSON, so an unset member is absent rather than null.
            // Default values such as 0 are written out, and reference loops are skipped instead of
            // throwing.
            JsonSerializerSettings serializerSettings = new JsonSerializerSettings() {
                ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
                NullValueHandling = NullValueHandling.Ignore,
                DefaultValueHandling = DefaultValueHandling.Include
            };

            if (Model.CashPointClosings != null) {
                InitMainProcess(Model.CashPointClosings.Count);

                //Iterates over all cashpointclosings and validates it against the schema
                foreach(CashPointClosing cpc in Model.CashPointClosings) {
                    // Null closings are skipped before progress is reported, so progress can end
                    // below the initial count.
                    if(cpc == null) { continue; }

                    ReportMainProgress(1);

                    //Sets important infos about data-origin
                    DataOriginInfo nfo = new DataOriginInfo() {
                        CashpointClosingReference = new CashpointClosingReference() {
                            CashpointClosingNumber = cpc.number
                        }
                    };

                    //Creates the validationdetails-object to have the schema-messages as sub-messages to this validation-result
                    ValidationDetails vDetails = new ValidationDetails();

                    //Generates v3-wrapper around this cashpointclosing
                    CashpointClosingWrapper wrapper = new CashpointClosingWrapper() {
                        cash_point_closing = cpc
                    };
                    // The wrapper places the closing under cash_point_closing, which gives the
                    // serialized document the top-level shape that is checked against the schema.
                    string obj2String = JsonConvert.SerializeObject(wrapper, Formatting.Indented, serializerSettings);

                    //Generates the schema as jschema und jtoken-object
                    JsonSchema jSchema;
                    try {
                        // The same schema text is parsed again for every closing.
                        jSchema = JsonSchema.Parse(schemeAsString);
                    } catch (System.Exception) {
                        AddValidationError("cannot parse schema");
                        // A schema that cannot be parsed ends the whole test at once, with no
                        // origin info and without ReportProcessEnded.
                        return;
                    }

                    JObject jObj = JObject.Parse(obj2String);

                    //Finally validate the data against the schema
                    IList<string> validationMessages;
                    // IsValid collects every violation into validationMessages rather than
                    // stopping at the first.
                    bool isValid = jObj.IsValid(jSchema, out validationMessages);

                    if (isValid) {
                        AddValidationInfo("Schema valid", vDetails,nfo);

                    } else {
                        if (validationMessages != null) {
                            foreach (var validationMessage in validationMessages)
                                AddValidationError(validationMessage, vDetails, nfo);
                        }
                    }
                }
                ReportProcessEnded();
            }
        }
    }
}
