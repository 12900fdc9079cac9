/*
 * Checks that the receipts grouped under each progression target add up to that target's turnover.
 * The receipt table groups its rows by progression ID. Each group key of at least 1 is looked up
 * as a receipt primary key, and that row's TotalTurnover is compared with the group's summed
 * turnover.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
	public class ReceiptProgressionTest : AMDIDEAValidationTest
	{
		/// <summary>
		/// data-model to validate
		/// </summary>
		public EVVAVEXDataModel Model { get; set; }

		/// <summary>
		/// The model is stored without a null check, and DoValidation reads Model.ReceiptTable
		/// directly, so a model must be set before it runs.
		/// </summary>
		public ReceiptProgressionTest(EVVAVEXDataModel pIDEADataModel) : base("receipt-progression-test", "checks, of the receipt-sums leading to the report-sums")
		{
			Model = pIDEADataModel;
		}
		public override void DoValidation()
		{
			 ReceiptTable table = Model.ReceiptTable;
			if (table != null)
			{
				var groups = table.GroupByProgressionID();
				if (groups != null)
				{
					InitMainProcess(AppliedTestName, groups.Count);
					foreach (var group in groups)
					{
						IncreaseValidatedElementCount();
						ReportMainProgress(1);
						Int64 key = group.Key;

						// Keys below 1 are skipped, but they are still counted and reported as
						// progress above.
						if (key >= 1)
						{ 
							var origin = new General.DataOriginInfo
							{
								TableReference = new TableOriginInfo(table.TableMetadata.Name, key)
							};

							var details = new ValidationDetails();
							var list = group.Value;
		
							if (list != null)
							{
								ReceiptRow statusRow = table.GetRowByPrimaryKey(key);
								if (statusRow == null)
								{
									AddValidationError("progression-target not found", details, origin);
									continue;
								}
								// A target turnover of 300.00 against a group summing to 290.00 is
								// a mismatch and an error; a match is reported as info.
								details.AddExpectedAndCurrentValue(statusRow.TotalTurnover, list.GetTurnover());
								if (details.HasValueMissmatch())
								{
									AddValidationError("turnover of progression-elements does not match with progression-target", details, origin);
								}
								else
								{
									AddValidationInfo("turnover of progression-elements matches with progression-target", details, origin);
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
