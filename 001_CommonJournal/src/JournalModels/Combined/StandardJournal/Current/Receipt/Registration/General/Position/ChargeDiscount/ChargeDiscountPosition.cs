/*
 * Models a charge or discount line that applies a percentage or an absolute value to affected
 * positions, and derives its Amount, text and per-tax-rate split from them. The usual entry is
 * SetValuesByAffectedPosition, which runs in this order: it stores value and type, wraps the one
 * affected position in AffectedPositions and computes Amount. It then sets Scope, builds Taxrates
 * from the item or from each taxable line of a subtotal, and finally sets the text, rounds the
 * rates and calls SetAmountByTaxrates. SetTaxrateByAffectedPositions is a separate path that
 * splits the value across the affected rates and pushes any rounding gap onto the first rate. A
 * negative ChargeDiscountValue marks a discount.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount
{
	public class ChargeDiscountPosition : ATaxablePosition
	{
		private decimal mCharge_discount_value;
		public ChargeDiscountValueType ChargeDiscountValueType { get; set; }
		public ChargeDiscountScope Scope { get; set; }

		public decimal ChargeDiscountValue
		{
			get { return mCharge_discount_value; }
			// Rounded to two places with midpoints away from zero on every set, so 1.005 becomes
			// 1.01 and -1.005 becomes -1.01.
			set { mCharge_discount_value = Math.Round(value, 2, MidpointRounding.AwayFromZero); }
		}

		/// <summary>
		/// SetValuesByAffectedPosition sets this to a one-element list. SetAmount, the tax
		/// adjustment and SetTaxrateByAffectedPositions all read it.
		/// </summary>
		public RegistrationReceiptPositionList AffectedPositions { get; set; }

		public override string ToString()
		{
			var toString = base.ToString();

			toString = toString + "(" + ChargeDiscountValue.ToString() + " on " + Scope.ToString() + ")";

			toString = toString + " " + Amount.ToString();

			return toString;
		}

		/// <summary>
		/// The second argument carries the value type, Percent or Absolute. The value passes
		/// through the rounding setter.
		/// </summary>
		public void SetChargeDiscountValue(decimal pValue, ChargeDiscountValueType pPercent)
		{
			ChargeDiscountValue = pValue;
			ChargeDiscountValueType = pPercent;
		}

		/// <summary>
		/// Percent uses the value directly, while Absolute turns it into a share of the affected
		/// total, e.g. 5 on a total of 50 gives 10 percent. For a rate with gross 30 at 10 percent,
		/// the factor is 0.9 and gross becomes 27, so the rate gets 3, negated to -3 for a
		/// discount. Any other value type throws NotSupportedException at the first non-null rate.
		/// </summary>
		public void SetTaxrateByAffectedPositions()
		{
			if (AffectedPositions != null)
			{
				var taxRates = AffectedPositions.GetTaxesByRateCopy();

				if (taxRates != null)
				{
					Taxrates = new TaxrateList();
					foreach (RegistrationReceiptTaxRate taxRate in taxRates)
					{
						if (taxRate != null)
						{
							var percentualValue = default(decimal);
							RegistrationReceiptTaxRate footerTaxRate = new RegistrationReceiptTaxRate() { TaxID = taxRate.TaxID, Rate = taxRate.Rate };
							decimal factor;

							if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
							{
								percentualValue = ChargeDiscountValue;
							}
							else
							{
								if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
								{
									var total = AffectedPositions.GetTotalAmount();
									var factorizableAmount = ChargeDiscountValue;

									// With a total of zero or below, percentualValue stays 0, so
									// the factor is 1 and each rate gets 0 before the correction
									// at the end.
									if (total > 0)
									{
										percentualValue = (factorizableAmount / total) * 100;
									}
								}
								else
								{
									throw new NotSupportedException();
								}
							}

							// A discount's negative percentage is made positive so the factor
							// stays below 1. The sign is restored from IsDiscount below.
							if (percentualValue < 0)
							{
								percentualValue *= -1;
							}

							factor = 1 - (percentualValue / 100);

							var gross = taxRate.GrossAmount * factor;

							decimal amount = taxRate.GrossAmount - gross;
							// This uses banker's rounding, unlike the away-from-zero rounding of
							// ChargeDiscountValue, so 0.125 becomes 0.12.
							amount = Math.Round(amount, 2, MidpointRounding.ToEven);

							if (IsDiscount())
							{
								amount = amount * -1;
							}

							footerTaxRate.GrossAmount = amount;

							if (Taxrates == null)
							{
								Taxrates = new TaxrateList();
							}
							Taxrates.AddOrAggregateByTaxID(footerTaxRate);
						}
					}
				}
			}
			// This runs even when AffectedPositions is null, on whatever Taxrates holds. The gap
			// between Amount and the rate sum goes to the first rate, e.g. Amount -5.00 with rates
			// -2.33 and -2.66 moves the first to -2.34.
			if (Taxrates != null)
			{
				if (Taxrates.Count > 0)
				{
					var sumtaxrates = Taxrates.GetTotalGrossAmount();

					if (sumtaxrates != Amount)
					{
						var diff = Amount - sumtaxrates;

						Taxrates[0].GrossAmount = Taxrates[0].GrossAmount + diff;
					}
				}
			}
		}

		/// <summary>
		/// Only the sign of ChargeDiscountValue decides, and zero counts as a charge.
		/// </summary>
		private bool IsDiscount()
		{
			if (ChargeDiscountValue < 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The wording follows the sign of Amount, not of the value, and an Amount of 0 gives
		/// Rabatt. Percent values append the number and a percent sign with no space. Scope Sum
		/// gives the ZWS suffix, any other scope Pos.
		/// </summary>
		public void SetPositionText()
		{
			if (Amount > 0)
			{
				PositionText = "Aufschlag";
			}
			else
			{
				PositionText = "Rabatt";
			}

			if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
			{
				PositionText = PositionText + ChargeDiscountValue.ToString() + "%";
			}

			if (Scope == ChargeDiscountScope.Item)
			{
				PositionText += " Pos";
			}
			else
			{
				PositionText += " ZWS";
			}
		}

		/// <summary>
		/// AffectedPositions must be set before SetAmount reads it. Amount must be set before the
		/// tax adjustment, whose absolute path reads Amount through CreateFactorToTotalAmount. Any
		/// earlier AffectedPositions are replaced.
		/// </summary>
		public void SetValuesByAffectedPosition(ARegistrationReceiptPosition affectedPosition, decimal pChargeDiscountValue, ChargeDiscountValueType valueType)
		{
			ChargeDiscountValueType = valueType;
			ChargeDiscountValue = pChargeDiscountValue;
			AffectedPositions = new RegistrationReceiptPositionList() { affectedPosition };
			SetAmount();
			SetScopeByAffectedPosition(affectedPosition);
			if (affectedPosition is SubTotalPosition)
			{
				SetTaxrateAdjustmentsBySubTotalPosition(affectedPosition as SubTotalPosition);
			}
			else if (affectedPosition is ATaxableItemPosition)
			{
				SetTaxAdjustmentByTaxablePosition(affectedPosition as ATaxableItemPosition);
			}
			SetPositionText();
			// Taxrates stays null when no taxable position was affected (e.g. a subtotal without
			// taxable summed lines); Amount then keeps the value set above.
			Taxrates?.Round();
			SetAmountByTaxrates();
		}

		/// <summary>
		/// Percent takes as base the last affected position's Amount when that is a subtotal,
		/// otherwise the total of all affected positions, e.g. 10 percent of 45.50 gives 4.550,
		/// passed to RoundAmount(2). Absolute copies the value. Other types, or Percent with no
		/// AffectedPositions, leave Amount unchanged.
		/// </summary>
		private void SetAmount()
		{
			if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
			{
				if (AffectedPositions == null)
				{
					return;
				}

				var factor = ChargeDiscountValue / 100;
				var taxableGrossAmount = default(decimal);
				var LastPosition = AffectedPositions.GetLastPosition();

				if (LastPosition is SubTotalPosition)
				{
					taxableGrossAmount = (LastPosition as SubTotalPosition).Amount;
				}
				else
				{
					taxableGrossAmount = AffectedPositions.GetTotalAmount();
				}

				Amount = taxableGrossAmount * factor;
				RoundAmount(2);
				return;
			}
			//Besondere Behandlung bei Ab/Auaufschlag
			if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
			{
				Amount = ChargeDiscountValue;
				return;
			}
		}

		/// <summary>
		/// Gives 1 plus the value as a fraction: 10 gives 1.10 and -10 gives 0.90.
		/// </summary>
		private decimal CreateFactorFromPercentualValue()
		{
			return 1 + (this.ChargeDiscountValue / 100);
		}

		/// <summary>
		/// Only a subtotal gives Scope Sum; every other affected position gives Item.
		/// </summary>
		private void SetScopeByAffectedPosition(ARegistrationReceiptPosition affectedPosition)
		{
			Scope = ChargeDiscountScope.Item;
			if (affectedPosition is SubTotalPosition)
			{
				Scope = ChargeDiscountScope.Sum;
			}
		}

		/// <summary>
		/// Each rate of the affected position adds two entries by TaxID: one copy with
		/// ReverseValues called on it and one put through Factorize. For Absolute the factor is 1 +
		/// Amount / base, e.g. Amount -5 on a base of 50 gives 0.9, and a base of 0 gives 1.
		/// </summary>
		private void SetTaxAdjustmentByTaxablePosition(ATaxablePosition aTaxableItemPosition)
		{
			// The loop runs over a new TaxrateList built from the position's rates rather than
			// over the position's own list.
			var pReverseTaxrates = new TaxrateList(aTaxableItemPosition.Taxrates);
			if (Taxrates == null)
			{
				Taxrates = new TaxrateList();
			}

			foreach (RegistrationReceiptTaxRate reverseTaxRate in pReverseTaxrates)
			{
				var reverseReceiptTaxRate = new RegistrationReceiptTaxRate(reverseTaxRate);
				reverseReceiptTaxRate.ReverseValues();

				// Percent values use the percentage factor; absolute values are scaled by their
				// share of the affected amount.
				var adjustedChargeDiscountFactor = CreateFactorFromPercentualValue();
				if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
				{
					// AffectedPositions is read here, so this path needs it set first, as
					// SetValuesByAffectedPosition does.
					var lastPosition = AffectedPositions.GetLastPosition();
					var baseAmount = lastPosition is SubTotalPosition ? (lastPosition as SubTotalPosition).Amount : AffectedPositions.GetTotalAmount();
					adjustedChargeDiscountFactor = baseAmount != 0 ? CreateFactorToTotalAmount(baseAmount) : 1;
				}
				var adjustedChargeDiscount = new RegistrationReceiptTaxRate(reverseTaxRate);
				adjustedChargeDiscount.Factorize(adjustedChargeDiscountFactor);

				Taxrates.AddOrAggregateByTaxID(reverseReceiptTaxRate);
				Taxrates.AddOrAggregateByTaxID(adjustedChargeDiscount);
			}
		}

		private decimal CreateFactorToTotalAmount(decimal taxRateAmount)
		{
			return 1 + (Amount / taxRateAmount);
		}

		private decimal GetFactor()
		{
			if (this.ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
			{
				return CreateFactorFromAbsoluteValue();
			}

			return CreateFactorFromPercentualValue();
		}

		private decimal CreateFactorFromAbsoluteValue()
		{
			return Amount / ChargeDiscountValue;
		}

		/// <summary>
		/// Every taxable line in SummedPositions is adjusted, with rates merged by TaxID, and lines
		/// that are not ATaxablePosition are skipped. For Absolute, the base is the subtotal's
		/// Amount. A null subtotal or null SummedPositions leaves Taxrates untouched.
		/// </summary>
		private void SetTaxrateAdjustmentsBySubTotalPosition(SubTotalPosition pSubtotalPosition)
		{
			if (pSubtotalPosition == null || pSubtotalPosition.SummedPositions == null)
			{
				return;
			}

			foreach (ARegistrationReceiptPosition aRegistrationReceiptPosition in pSubtotalPosition.SummedPositions)
			{
				if (aRegistrationReceiptPosition is ATaxablePosition)
				{
					SetTaxAdjustmentByTaxablePosition(aRegistrationReceiptPosition as ATaxablePosition);
				}
			}
		}
	}
}
