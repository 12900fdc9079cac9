/*
 * Checks every position on receipts that carry positions and reports warnings or errors through
 * the base test's AddValidation methods, with progress counted per receipt. For each receipt with
 * a header, DoValidation builds one origin reference. It then checks the position text, the tax
 * rates of taxable positions, multiplier times unit price against the amount for item positions,
 * and the links of cancel positions. Receipts without positions are checked with
 * ReceiptMustHavePositions. The two static tax-rate helpers decide which tax finding a taxable
 * position gets.
 */
#region

using System;
using System.ComponentModel.Design;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Transfer;

#endregion

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
	#region

	#endregion

	/// <summary>
	/// Postions must have a Postition-Text.
	/// Multiplier must matcher singleItemValue and position-Value
	/// </summary>
	public class PositionValidationTest : AStandardJournalValidationTest
	{
		public PositionValidationTest(StandardJournal pStandardJournal)
			: base(pStandardJournal, "Position-validation", "")
		{
			// DoValidation reads this property, not the base model, so assigning Journal later
			// changes which journal is checked.
			Journal = pStandardJournal;
		}

		public StandardJournal Journal { get; set; }


		public override void DoValidation()
		{
			// A missing journal or receipt list ends the test before InitMainProcess, so no
			// progress process is started or ended.
			if (Journal == null || Journal.Receipts == null)
			{
				return;
			}

			this.InitMainProcess("validating positions", Journal.Receipts.Count);

			ValidationDetails lDetails = new ValidationDetails();
			DataOriginInfo lOriginInfo = new DataOriginInfo();


			ATaxablePosition position;
			for (int i = 0; i < Journal.Receipts.Count; i++)
			{
				// Progress advances once per receipt, including receipts skipped below, so it
				// reaches the count given to InitMainProcess.
				this.ReportMainProgress(1);

				var current = Journal.Receipts[i];
				if (current.Header == null)
				{
					continue;
				}

				// Only receipts of this type have a Positions list; other receipts are neither
				// checked nor counted.
				if (!(current is RegistrationReceiptWithPositions))
				{
					continue;
				}

				// Every finding on this receipt shares this origin, which holds the header's end
				// time and receipt number plus the receipt's index i in the journal.
				lOriginInfo = new DataOriginInfo
					              {
						              ReceiptReference = new ReceiptReference(current.Header.EndDateTime, current.Header.ReceiptNumber),
						              IndexReference = i
					              };

				var currrentPositionReceipt = current as RegistrationReceiptWithPositions;

				//check of! positions
				if (currrentPositionReceipt.Positions != null && currrentPositionReceipt.Positions.Count > 0)
				{
					// The validated count grows by the full list size, null entries included.
					this.IncreaseValidatedElementCount(currrentPositionReceipt.Positions.Count);

					//foreach position on receipt
					foreach (var currentPosition in currrentPositionReceipt.Positions)
					{
						//should not happen but ...
						if (currentPosition == null)
						{
							continue;
						}

						//check position-text
						if (String.IsNullOrEmpty(currentPosition.PositionText))
						{
							this.AddValidationWarning("Position has no position-text", lDetails, lOriginInfo);
						}


						if (currentPosition is ATaxablePosition)
						{
							position = currentPosition as ATaxablePosition;

							// A zero rate takes priority: a position with both a 0% rate and an
							// unset TaxID only gets the zero-rate warning, because the reference
							// check sits in the else branch.
							if (!CheckPositionTaxrateIsNotZero(position))
							{
								this.AddValidationWarning("Taxrate of a taxable-postion is 0%", lDetails, lOriginInfo);
							}
							else if (!CheckPositionTaxrateReferenceIsSet(position))
							{
								this.AddValidationError("Taxrate of a taxable-postion is not set", lDetails, lOriginInfo);
							}


							if (position is ATaxableItemPosition)
							{
								var lItemPosition = position as ATaxableItemPosition;

								var lMultiplier = lItemPosition.Multiplier;
								var lUnitPrice = lItemPosition.UnitPrice;
								var lAmount = lItemPosition.Amount;
								var lResult = lMultiplier * lUnitPrice;

								// Example: multiplier 3, unit price 2.50 and amount 7.50 pass,
								// while amount 8 is reported with expected 7.50 and current 8.
								// With multiplier 0, any nonzero amount is reported against an
								// expected 0, and amount 0 passes because 0 times the price equals
								// 0.
								if (lMultiplier == 0 && lAmount != 0)
								{
									//specificial case: if multiplier ==0 then amount must be 0 -->error
									var lZeroDetails = new ValidationDetails();
									lZeroDetails.AddExpectedAndCurrentValue(0, lAmount);

									this.AddValidationError("value of position is not 0 (multiplier is 0)", lZeroDetails, lOriginInfo);
								}
								else if (lResult != lAmount)
								{
									//default case
									var lResultDetails = new ValidationDetails();
									lResultDetails.AddExpectedAndCurrentValue(lMultiplier * lUnitPrice, lAmount);

									this.AddValidationError("positionValue is not consistent with multiplier and singleitemValue", lResultDetails, lOriginInfo);
								}
							}
						}


						//check with cancelposition

						if (currentPosition is ACancelPosition)
						{
							var cancelPosition = currentPosition as ACancelPosition;

							// A cancel position with no referenced positions is only tolerated for
							// the receipt-level cancel type.
							if (cancelPosition.CanceledPositions == null || cancelPosition.CanceledPositions.Count < 1)
							{

								//allowed exception: "Sammelstorno"
								if (cancelPosition is RegistrationReceiptCancelPosition)
								{
									// The list is already known to be non-empty here, so this
									// warns only when the cancel position is the only position on
									// the receipt.
									if (currrentPositionReceipt.Positions == null ||
									    currrentPositionReceipt.Positions.Count < 2)
									{
										this.AddValidationWarning("The receipt has beend canceld without any positions on it", lDetails, lOriginInfo);
									}
								}
								else
								{
									this.AddValidationError("cancel-position has no reference to canceled positions", lDetails, lOriginInfo, current);
								}
							}
						}
					}
				}
				//if there are no positions:
				//check if there are mandatory positions on receipt
				else if (ReceiptMustHavePositions(current))
				{
					// Training receipts get a warning instead of an error for the same missing
					// positions.
					if (current.Header.IsTrainingReceipt)
					{
						this.AddValidationWarning("Expecting positions on a receipt but there are none (training)", lDetails, lOriginInfo);
					}
					else
					{
						this.AddValidationError("Expecting positions on a receipt but there are none", lDetails, lOriginInfo, current);
					}
				}
			}


			this.ReportProcessEnded();
		}

		/// <summary>
		/// Returns false for copies of direct-registration receipts and table invoices, and for all
		/// table balance, merge, split and change receipts. Every other receipt must have
		/// positions, including copies of other types.
		/// </summary>
		private static bool ReceiptMustHavePositions(AReceipt pAReceipt)
		{
			//special cases: subreceipt we dont need position bc point to other receipt
			if (pAReceipt is DirectRegistrationReceipt)
			{
				var item = pAReceipt as DirectRegistrationReceipt;
				if (item.Header != null && item.Header.IsCopy)
				{
					return false;
				}
			}
			else if (pAReceipt is TableInvoice)
			{
				//dirty way
				var item = pAReceipt as TableInvoice;
				if (item.Header != null && item.Header.IsCopy)
				{
					return false;
				}
			}
			else if (pAReceipt is TableBalanceChangedReceipt ||
			         pAReceipt is TableMergeReceipt ||
			         pAReceipt is TableSplitReceipt ||
			         pAReceipt is TableChangeReceipt ||
			         pAReceipt is TableBalanceReceipt)
			{
				return false;
			}

			return true;
		}

		private static bool CheckPositionTaxrateReferenceIsSet(ATaxablePosition pPosition)
		{
			// Null tax entries and a null list pass; the first entry with TaxID 0 makes the check
			// fail.
			if (pPosition != null && pPosition.Taxrates != null)
			{
				foreach (var taxRate in pPosition.Taxrates)
				{
					if (taxRate != null && taxRate.TaxID == 0)
					{
						return false;
					}
				}
			}

			return true;
		}

		private static bool CheckPositionTaxrateIsNotZero(ATaxablePosition pPosition)
		{
			// Uses the same loop as the reference check, failing on the first non-null entry whose
			// Rate is exactly 0.
			if (pPosition != null && pPosition.Taxrates != null)
			{
				foreach (var taxRate in pPosition.Taxrates)
				{
					if (taxRate != null && taxRate.Rate == 0)
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
