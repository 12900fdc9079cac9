/*
 * Flags each non-null report row whose report type is Unknown as an error, and attaches a note to
 * that row.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.General.Validation.Messages;
using System;
using System.Linq;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
	public class ReportTableValidation : AMDIDEAValidationTest
	{
		/// <summary>
		/// The journal to validate
		/// </summary>
		EVVAVEXDataModel Model { get; set; }

		public ReportTableValidation(EVVAVEXDataModel pModel) : base("Report-Table-Validation", "")
		{
			Model = pModel;
		}
		public override void DoValidation()
		{
			// Without a model or report table it returns before starting the process; with a table
			// but no rows it only ends the process.
			if (Model == null || Model.ReportTable == null)
			{
				return;
			}
			var table = Model.ReportTable;

			if (table.Rows != null)
			{
				InitMainProcess(AppliedTestName, table.Rows.Count);
				foreach (var reportRow in table.Rows)
				{
					ReportMainProgress();
					if (reportRow != null)
					{
						// The origin holds only the row's zero-based list index, found by IndexOf.
						General.DataOriginInfo origin = new General.DataOriginInfo()
						{
							IndexReference = table.Rows.IndexOf(reportRow)
						};
						ValidationDetails details = new ValidationDetails();
						if (reportRow.ReportType == Tables.Report.General.ReportType.Unknown)
						{
							AddValidationError("Unknown report detected", details, origin, reportRow);
						}


					}
				}
			}
			ReportProcessEnded();
		}
	}
}
