/*
 * Serializes each non-null closing exactly as the model writes its JSON files, with the same
 * wrapper and settings. The result is checked against the schema text from SchemeDefinition.Get()
 * through Newtonsoft's JsonSchema API. A valid closing gets one info entry and an invalid one gets
 * one error per returned message, all tagged with the closing's number.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Schema;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using System.Collections.Generic;
using Common_Journal.JournalModels.General.Validation.Details;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Validator.Tests
{
	public class SchemeValidationTest : AValidationTest
	{
		public TaxonomieJournalDataModel Model { get; set; }
		public SchemeValidationTest(TaxonomieJournalDataModel pModel) : base("Schema V3 Validation", "Checks the data against the givin schema. Schema V4 will be converted in to V3")
		{
			Model = pModel;
		}

		public override void DoValidation()
		{
			// The schema text is fetched once per run but parsed again for each closing below.
			var jsonSchema = SchemeDefinition.Get();

			// Must stay in step with SerializeJson in the model. Because null properties are
			// omitted, a null required field shows up as a missing property.
			JsonSerializerSettings settings = new JsonSerializerSettings
			{
				ReferenceLoopHandling = ReferenceLoopHandling.Ignore
				,
				NullValueHandling = NullValueHandling.Ignore
				,
				DefaultValueHandling = DefaultValueHandling.Include
			};

			if (Model.CashPointClosings != null)
			{
				//Init progress
				InitMainProcess(Model.CashPointClosings.Count);

				foreach (var cpc in Model.CashPointClosings)
				{
					if (cpc != null)
					{
						ReportMainProgress(1);
						DataOriginInfo DOI = new DataOriginInfo
						{
							CashpointClosingReference = new CashpointClosingReference
							{
								CashpointClosingNumber = cpc.number
							}
						};

						ValidationDetails details = new ValidationDetails();

						var cpcWrapper = new Helper.CashpointClosingWrapper()
						{
							cash_point_closing = cpc
						};

						string json = Newtonsoft.Json.JsonConvert.SerializeObject(cpcWrapper, Newtonsoft.Json.Formatting.Indented, settings);

						JsonSchema schema = JsonSchema.Parse(jsonSchema);

						JObject jData = JObject.Parse(json);
						IList<string> errorMessages;
						// Each message from a failed check becomes a separate error with the same
						// origin.
						if (jData.IsValid(schema, out errorMessages))
						{
							AddValidationInfo("Schema valid",details, DOI);
						}
						else
						{
							if (errorMessages != null)
							{
								foreach (var errorMsg in errorMessages)
								{
									AddValidationError(errorMsg, details, DOI);
								}
							}
						}
					}
				}

				//process ended -> hide progress-bar
				ReportProcessEnded();
			}
		}
	}
}
