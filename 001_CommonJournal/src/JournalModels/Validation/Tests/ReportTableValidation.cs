/*
 * Flags every row of the model's report table whose ReportType is Unknown as an error, which is
 * also added to that row's notes. A missing model or report table ends the test without any
 * progress reporting.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Report;
using Common_Journal.JournalModels.Tables.Report.General;

namespace Common_Journal.JournalModels.Validation.Tests;

/// <summary>
/// [ReportTableValidation.cs]
/// Date of creation: 05-02-2023
/// </summary>
public class ReportTableValidation : AMDIDEAValidationTest
{
    #region Properties
    private EVVAVEXDataModel? Model { get; set; }
    #endregion

    public ReportTableValidation(EVVAVEXDataModel pModel) : base("Report-Table-Validation" , "")
    {
        Model = pModel;
    }


    public override void DoValidation()
    {
        if (Model == null || Model.ReportTable == null)
        {
            return;
        }

        ReportTable reportTable = Model.ReportTable;



        if (reportTable.Rows != null)
        {
            InitMainProcess(AppliedTestName, reportTable.Rows.Count);

            foreach (var row in reportTable.Rows)
            {

                ReportMainProgress(1);
                if (row == null)
                {
                    continue;
                }

                // The origin is the row's position in the list, found with IndexOf, rather than a
                // primary key.
                var origin = new DataOriginInfo()
                {
                    IndexReference = reportTable.Rows.IndexOf(row)
                };

                ValidationDetails details = new ValidationDetails();

                if (row.ReportType == ReportType.Unknown)
                {
                    // Passing the row makes the base class record the message as a note on that
                    // row.
                    AddValidationError("Unknown report detected", details, origin,row);
                    
                }

            }
        }

        ReportProcessEnded();
    }
}
