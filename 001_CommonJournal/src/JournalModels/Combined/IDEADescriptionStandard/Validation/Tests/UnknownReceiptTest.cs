/*
 * Reports each receipt whose receipt type is Unknown as an error, and locates it by list position,
 * receipt number and date.
 */
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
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
			// The process is sized from GetRowCount; the loop reports no progress steps.
			InitMainProcess(AppliedTestName, Model.ReceiptTable.GetRowCount());
			foreach (var receiptRow in Model.ReceiptTable.Rows)
			{
				if (receiptRow != null &&
					receiptRow.ReceiptType == General.ReceiptType.Unknown)
				{
					var origin = new General.DataOriginInfo
					{
						IndexReference = Model.ReceiptTable.Rows.IndexOf(receiptRow),
						ReceiptReference = new ReceiptReference
						{
							ReceiptNumber = receiptRow.ReceiptNumber,
							ReceiptDate = receiptRow.DateTime
						}
					};
					// Unlike the other tests, the table reference's row here is the 1-based list
					// position rather than the primary key: the third row, index 2, is reported as
					// row 3.
					origin.TableReference = new TableOriginInfo
					{
						Name = Model.ReceiptTable.TableMetadata.Name,
						Row = origin.IndexReference + 1 //as an index may start with 0
					};

					var details = new ValidationDetails();
					string msg = "a receipt is unknown";
					// No row is passed, so the receipt row gets no note.
					AddValidationError(msg, details, origin);
				}
			}
			ReportProcessEnded();
		}


	}
}
