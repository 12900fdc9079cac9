/*
 * Validates the receipt-position table row by row. It runs the shared base-data check without
 * requiring a progression reference, then checks tax linkage of taxable positions, missing
 * position text, a zero value where multiplier and price would give one, and a missing item ID on
 * item positions. Tax and value findings become info instead of errors when the receipt or
 * position type explains the gap. Each finding's origin combines the row's list index, its receipt
 * reference and its primary key.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.Rows;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Receipt;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using System;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Validation.Tests
{
    public class ReceiptPositionValidation : AMDIDEAValidationTest
    {
        private ReceiptPositionTable PositionTable { get; set; }
        public ReceiptPositionValidation(EVVAVEXDataModel pModel)
            : base("Position-table-validation", "checks positionTable")
        {
            if (pModel == null)
            {
                throw new ArgumentNullException("pModel");
            }
            PositionTable = pModel.PositionTable;
            ReceiptTable = pModel.ReceiptTable;

        }

        public ReceiptTable ReceiptTable { get; set; }

        public override void DoValidation()
        {
            // With no table or rows the test returns before starting the process, so
            // ReportProcessEnded is not reached either.
            if (PositionTable == null || PositionTable.Rows == null)
            {
                return;
            }
            // One progress step per row. Null rows still advance progress but are not counted as
            // validated.
            InitMainProcess("Validating positions", PositionTable.Rows.Count);
            if (PositionTable != null && PositionTable.Rows != null)
            {
                foreach (var positionRow in PositionTable.Rows)
                {
                    ReportMainProgress();
                    if (positionRow != null)
                    {
                        IncreaseValidatedElementCount();
                        // false: positions are not expected to carry a progression reference, so
                        // the base check issues no warning for a BelongsToPkID of 0.
                        CheckRowBaseData(positionRow, PositionTable, false);
                        DataOriginInfo origin = CreateDataOriginFromRow(positionRow, PositionTable);

                        // A taxable position without a tax-table key is an info when its receipt
                        // is a copy, a training receipt or non-taxable. Otherwise it is an error,
                        // including when the receipt cannot be found or no receipt table is set.
                        if (positionRow.FKTaxesTable == 0 && Helper.IDEAValidationHelper.PositionRowIsTaxable(positionRow))
                        {
                            ReceiptRow receiptRow = ReceiptTable != null ? ReceiptTable.GetRowByPrimaryKey(positionRow.FkReceiptID) : null;
                            if (receiptRow != null && (receiptRow.IsCopy || receiptRow.IsTraining || (receiptRow.IsTaxableReceipt == false)))
                            {
                                AddValidationInfo("a taxable position has no taxes, because it is a non-taxable type",
                                    new ValidationDetails(), origin, positionRow);
                            }
                            else
                            {
                                AddValidationError("a taxable position has no reference to tax-table",
                                    new ValidationDetails(), origin, positionRow);
                            }

                        }

                        if (String.IsNullOrEmpty(positionRow.PositionText))
                        {
                            AddValidationWarning("a position has no position-text",
                                new ValidationDetails(), origin, positionRow);
                        }

                        // Only a zero value with non-zero multiplier and price is examined. For a
                        // normal position the expected value is their product: 3 × 2.50 = 7.50
                        // against 0.00 gives an error. Canceled or IsOffert positions are reported
                        // as info, with 0 as the expected value.
                        if (positionRow.Multiplier != 0.0M && positionRow.SingleItemPrice != 0.0M && positionRow.Value == 0.0M)
                        {
                            decimal expectedValue = 0.0M;
                            var actualValue = positionRow.Value;
                            var details = new ValidationDetails();

                            if ((!positionRow.IsCanceled && !positionRow.IsOffert))
                            {
                                expectedValue = positionRow.Multiplier * positionRow.SingleItemPrice;
                                details.AddExpectedAndCurrentValue(expectedValue, actualValue);
                                AddValidationError("position-row value expected.",
                                    details, origin, positionRow);
                            }
                            else
                            {
                                details.AddExpectedAndCurrentValue(expectedValue, actualValue);
                                AddValidationInfo("position-row has no value because of its type. All OK",
                                    details, origin, positionRow);

                            }
                        }


                        if (positionRow.PositionType == Tables.Position.PositionType.Item)
                        {
                            if (positionRow.ItemID == 0)
                            {
                                AddValidationWarning("Item-position has no itemID. Any ItemID is expected", new ValidationDetails(), origin, positionRow);
                            }
                        }
                    }
                }
            }
            ReportProcessEnded();
        }

		/// <summary>
		/// IndexReference is the zero-based position from IndexOf, a linear search of the rows. The
		/// table name comes from the PositionTable property.
		/// </summary>
		private DataOriginInfo CreateDataOriginFromRow(PositionRow pRow, ReceiptPositionTable pTable)
		{
			if (pTable == null)
			{
				throw new ArgumentNullException("pTable");
			}
			if (pRow == null)
			{
				throw new ArgumentNullException("pRow");
			}
			return new DataOriginInfo() {
				IndexReference = pTable.Rows.IndexOf(pRow),
				ReceiptReference = new ReceiptReference(pRow.DateTime, pRow.FkReceiptID),
				TableReference = new TableOriginInfo(PositionTable.TableMetadata.Name, pRow.PkID)
			};
		}

	}
}
