/*
 * Validates every row of an EVVAVEXDataModel's position table. The checks cover base row data,
 * taxable rows without a tax reference, missing text, a zero value where price and multiplier are
 * set, and basket items without an item ID. The receipt table is consulted to decide whether a
 * missing tax reference is expected.
 */
using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.Tables.Position;
using Common_Journal.JournalModels.Tables.Receipt;
using ReceiptPositionTable = Common_Journal.JournalModels.Tables.Position.ReceiptPositionTable;

namespace Common_Journal.JournalModels.Validation.Tests
{
	public class ReceiptPositionValidation : AMDIDEAValidationTest
	{
        private ReceiptPositionTable PositionTable { get; set; }

        public ReceiptPositionValidation(EVVAVEXDataModel pModel) : base("Position-table-validation", "checks positionTable")
		{
			if (pModel == null) throw new ArgumentNullException("pModel");
			PositionTable = pModel.PositionTable;
            ReceiptTable = pModel.ReceiptTable;
		}

	    public ReceiptTable ReceiptTable { get; set; }

		public override void DoValidation()
		{
			if (PositionTable == null || PositionTable.Rows == null)
				return;

			// Every row, including null rows, reports one progress step. Only non-null rows count
			// as validated elements.
			InitMainProcess("Validating positions", PositionTable.Rows.Count);
			if (PositionTable != null && PositionTable.Rows != null)
			{
				foreach (var row in PositionTable.Rows)
				{
					ReportMainProgress(1);
					if (row == null)
						continue;

					IncreaseValidatedElementCount(1);
					CheckRowBaseData(row, PositionTable, false);
					var info = CreateDataOriginFromRow(row, PositionTable);

					//elements that are priced but no tax

					if (row.FKTaxesTable == 0 && Helper.IDEAValidationHelper.PositionRowIsTaxable(row))
					{
                        //Check if it is a receipt we can check for taxes
                        var receipt = ReceiptTable != null ? ReceiptTable.GetRowByPrimaryKey(row.FkReceiptID) : null;
                        // A missing tax reference counts only as info on copy, training or
                        // non-taxable receipts. A receipt that is not found, or a missing receipt
                        // table, leads to the error instead.
                        if (receipt != null && (receipt.IsCopy || receipt.IsTraining || !receipt.IsTaxableReceipt))
                        {
                            AddValidationInfo("a taxable position has no taxes, because it is a non-taxable type", new ValidationDetails(), info, row);
                        }
				        else
				        {
                            AddValidationError("a taxable position has no reference to tax-table", new ValidationDetails(), info, row);
				        }
				    }

					//no name?
					if (string.IsNullOrEmpty(row.PositionText))
					{
						AddValidationWarning("a position has no position-text", new ValidationDetails(), info, row);
					}

					//Wenn preis mal anzahl != 0 ist und der value = 0: 
					if (row.Multiplier != 0 && row.SingleItemPrice != 0 && row.Value == 0)
					{
						// For example, a multiplier of 2 and a price of 3.50 with a value of 0
						// gives an expected value of 7.00 and an error. Canceled or offer rows
						// expect 0 and are logged as info.
						decimal expectedValue = 0;
						decimal currentValue = row.Value;

						var vd = new ValidationDetails();

						if (!row.IsCanceled && !row.IsOffert)
						{
							expectedValue = row.Multiplier * row.SingleItemPrice;
							vd.AddExpectedAndCurrentValue(expectedValue, currentValue);
							AddValidationError("position-row value expected.", vd, info, row);
						}
						else
						{
							vd.AddExpectedAndCurrentValue(expectedValue, currentValue);
							AddValidationInfo("position-row has no value because of its type. All OK",
											vd, info, row);
						}
					}

					var positionType = row.PositionType;

					if (positionType == PositionType.BasketItem)
					{
						//item position
						if (row.ItemID == 0)
						{
							AddValidationWarning("Item-position has no itemID. Any ItemID is expected", new ValidationDetails(), info, row);
						}
					}
				}
			}

			ReportProcessEnded();
		}

		/// <summary>
		/// Locates the row by its list position, its receipt time and ID, and the position table
		/// name with the row's primary key.
		/// </summary>
		private DataOriginInfo CreateDataOriginFromRow(PositionRow pRow, ReceiptPositionTable pTable)
		{
			if (pTable == null) throw new ArgumentNullException("pTable");
			if (pRow == null) throw new ArgumentNullException("pRow");

			DataOriginInfo retVal = new DataOriginInfo()
			{
				IndexReference = pTable.Rows.IndexOf(pRow),
				ReceiptReference = new OriginInfo.ReceiptReference(pRow.DateTime, pRow.FkReceiptID),
				TableReference = new OriginInfo.TableOriginInfo(PositionTable.TableName, pRow.PkID)
			};

			return retVal;
		}

	}
}
