/*
 * Reports every receipt row whose ReceiptType is Unknown as an error. The origin gives the row's
 * list index, its receipt number and date, and the table name. Nothing is reported, and no
 * progress is started, when the model, the receipt table or its rows are missing.
 */
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Receipt;

namespace Common_Journal.JournalModels.Validation.Tests;

/// <summary>
/// [UnknownReceiptTest] Checks, if there are unknown receipts in the journal
/// Date of creaetion: 17-03-2023
/// </summary>
public class UnknownReceiptTest : AMDIDEAValidationTest
{

    public UnknownReceiptTest(EVVAVEXDataModel pModel) : base("Unknown_Receipt_Test", "Checks, if there are unknown receipts in the journal")
    {

        Model = pModel;
    }

    public EVVAVEXDataModel Model { get; set; }

    public override void DoValidation()
    {
        if (Model == null || Model.ReceiptTable == null || Model.ReceiptTable.Rows == null)
        {
            return;
        }
        
        InitMainProcess(AppliedTestName , Model.ReceiptTable.GetRowCount());

        foreach (ReceiptRow? row in Model.ReceiptTable.Rows)
        {
            if (row != null && row.ReceiptType == ReceiptType.Unknown)
            {
                DataOriginInfo dataOriginInfo = new DataOriginInfo()
                {
                    IndexReference = Model.ReceiptTable.Rows.IndexOf(row),
                    ReceiptReference = new ReceiptReference()
                    {
                        ReceiptNumber = row.ReceiptNumber,
                        ReceiptDate = row.DateTime
                    }
                };

                // The table row is one-based, so list index 0 becomes row 1.
                dataOriginInfo.TableReference = new TableOriginInfo()
                {
                    Name = Model.ReceiptTable.TableName,
                    Row = dataOriginInfo.IndexReference+1
                };


                var details = new ValidationDetails();
                string explanation = "a receipt is unknown";
                // The row is not passed, so no note is added to the receipt itself; the error
                // appears only in Messages.
                AddValidationError(explanation, details, dataOriginInfo);

            }
        }
        
        
        ReportProcessEnded();
    }
}
