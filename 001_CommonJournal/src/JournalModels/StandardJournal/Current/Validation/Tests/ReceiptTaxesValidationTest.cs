/*
 * Checks the tax data of each taxable receipt in three steps. First, every tax rate entry is
 * tested for being resolved. Second, every taxable position's amount is compared with its own
 * gross tax total. Third, the positions total is compared with the gross total of the receipt's
 * taxes. Only receipts with a header and a non-null Taxes list are checked, and
 * TotalSumHasToMatchWithTaxesSum exempts table balance and partial receipts from the last
 * comparison.
 */
#region

using System;
using System.Linq;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.General.OriginInfo;
using Common_Journal.JournalModels.General.Validation.Details;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Table.Balance;

#endregion

namespace Common_Journal.JournalModels.StandardJournal.Current.Validation.Tests
{
	#region

	#endregion

	public class ReceiptTaxesValidationTest : AStandardJournalValidationTest
	{
		private const String POSITION_VALUE_TAX_MISSMATCH_MESSAGE = "Position-value does not match with tax-value from position";

		public ReceiptTaxesValidationTest(StandardJournal pStandardJournal)
			: base(pStandardJournal, "Receipt-taxes-validation", "") {}


		public override void DoValidation()
		{
			// The process starts with the receipt count before the null check. The validated count
			// then grows for every receipt, including null receipts and receipts without a header.
			this.InitMainProcess(AppliedTestName, GetReceiptCount());

			if (Model != null && Model.Receipts != null)
			{
				DataOriginInfo originInfo;

				foreach (var currentReceipt in Model.Receipts) // Liste von Beleg
				{
					IncreaseValidatedElementCount(1);

					if (currentReceipt != null && currentReceipt.Header != null)
					{
						originInfo = new DataOriginInfo
							             {
								             ReceiptReference =
									             new ReceiptReference(currentReceipt.Header.EndDateTime, currentReceipt.Header.ReceiptNumber),
								             IndexReference = Model.Receipts.IndexOf(currentReceipt)
							             };

						decimal positionsAmount = new decimal(0);

						if (currentReceipt is TaxableReceipt)
						{
							var currentTaxable = currentReceipt as TaxableReceipt;

							//CHECK SUM
							if (currentTaxable.Taxes != null)
							{
								var lTaxes = currentTaxable.Taxes;
								// Gross total of all tax rates, used as the current value in the
								// final receipt-level comparison.
								var taxesSum = lTaxes.GetTotalGrossAmount();


								if (lTaxes != null)
								{
									//foreach single tax in taxes try to collect presumedValues and count them up,
									#region rateTaxCheck

									foreach (var taxrate in lTaxes) // Beleg_Liste-> Tax Rate
									{
										ValidationDetails validationDetails;

										validationDetails = new ValidationDetails();

										if (taxrate != null)
										{
											//standard-case
											if ((taxrate.Rate != 0) && taxrate.GrossAmount != 0)
											{
												// Rates with a nonzero rate and a nonzero gross
												// amount are fully handled in this block and never
												// reach the zero-rate check below.
												var lMinimumNecessaryAmount = new decimal(0.07);
												var lAmount = taxrate.GrossAmount;

												// Negative gross amounts are compared by magnitude,
												// so -0.05 and 0.05 both fall under the 0.07 limit
												// and only get a warning.
												if (lAmount < 0)
												{
													lAmount *= -1;
												}

												if (lAmount <= lMinimumNecessaryAmount)
												{
													this.AddValidationWarning("Amount is too low to calculate a taxAmount", validationDetails, originInfo);
													continue;
												}

												// Above the limit, a missing net or tax amount marks
												// the rate as not resolved; for example, gross 10.00
												// with tax amount 0 gives an error.
												if (taxrate.NetAmount == 0 || taxrate.TaxAmount == 0)
												{
													this.AddValidationError("Taxrate is not resolved", validationDetails, originInfo, currentReceipt);
												}
												continue;
											}

											// A zero rate is only flagged when gross and net
											// differ. A 0% rate with equal gross and net passes
											// without an entry, as does a nonzero rate whose gross
											// amount is 0.
											if (taxrate.Rate == 0 && taxrate.GrossAmount != taxrate.NetAmount)
											{
												//Nicht resolvter steuersatz

												var lReason = "Taxrate " + taxrate.TaxID + " is not set: ";

												// A nonzero result of GetPresumedTaxRate is named in
												// the message, as in "Taxrate 3 is not set: presumed
												// as 19%". That value is recorded as expected
												// against the current rate of 0.
												decimal NetAmount = taxrate.GetPresumedTaxRate();

												if (NetAmount != new decimal(0))
												{
													lReason += "presumed as " + NetAmount + "%";
												}
												else
												{
													lReason += "cannot be presumed";
												}

												validationDetails.AddExpectedAndCurrentValue(NetAmount, taxrate.Rate);
												this.AddValidationError(lReason, validationDetails, originInfo, currentReceipt);
												continue;
											}
										}
									}


									#endregion rateTaxCheck
								}

								//CHECK Positions
								if (currentTaxable.Positions != null)
								{
									//collect payment-sums
									positionsAmount = currentTaxable.Positions.GetTotalAmount(false);


									//report missmatches
									for (int k = 0; k < currentTaxable.Positions.Count; k++)
									{
										// This one-based number is used in the message, so the
										// first position appears as Pos: 1.
										var taxableTurnoverPosition = k + 1;
										var currentPosition = currentTaxable.Positions[k];

										#region positionValueCheck

										//check if taxValues match the posivalues
										if (currentPosition is ATaxablePosition)
										{
											var taxablePosition = currentPosition as ATaxablePosition;

											var value = taxablePosition.Amount;
											var sum = taxablePosition.GetTotalGrossAmount();

											ValidationDetails validationDetails;

											validationDetails = new ValidationDetails();
											// Amount is the expected value and the position's own
											// gross tax total the current value; non-taxable
											// positions are not compared.
											validationDetails.AddExpectedAndCurrentValue(value, sum);

											if (validationDetails.HasValueMissmatch())
											{
												this.AddValidationError(
													POSITION_VALUE_TAX_MISSMATCH_MESSAGE +
													" Pos: " + taxableTurnoverPosition + " text: " + currentPosition.PositionText,
													validationDetails,
													originInfo);
											}
										}

										#endregion // positionValueCheck
									}
								}

								ValidationDetails securityValidationsDetails = new ValidationDetails();
								securityValidationsDetails.AddExpectedAndCurrentValue(positionsAmount, taxesSum);

								// positionsAmount stays 0 when Positions is null, so such a
								// receipt expects 0 against the taxes total. The info entry is
								// written both when the sums match and when an exempt receipt does
								// not match.
								if (securityValidationsDetails.HasValueMissmatch() && TotalSumHasToMatchWithTaxesSum(currentReceipt))
								{
									//sum of tax-turnover mit total sum of receipt
									this.AddValidationError(
										"total-sum of receipt does not match with total-sum of tax-calculation of the receipt",
										securityValidationsDetails,
										originInfo,
										currentReceipt);
								}
								else
								{
									this.AddValidationInfo("total-sum matches tax-total-sum", securityValidationsDetails, originInfo);
								}
							}

						}
					}
				}
			}

			this.ReportProcessEnded();
		}


		private static bool TotalSumHasToMatchWithTaxesSum(AReceipt pReceipt)
		{
			if (pReceipt == null
			    || pReceipt is TableBalanceReceipt
			    || pReceipt is PartialReceipt
			)
			{
				return false;
			}

			return true;
		}
	}
}
