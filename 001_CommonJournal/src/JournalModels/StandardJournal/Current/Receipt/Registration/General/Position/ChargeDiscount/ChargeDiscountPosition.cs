/*
 * Models a charge or discount on one position or on a subtotal. Its value is either a percentage
 * or an absolute amount and is negative for a discount. SetValuesByAffectedPosition is the main
 * entry: it derives Amount from the affected position and picks the scope. It then builds tax
 * adjustments per tax ID in Taxrates, writes the position text, and finally sets Amount to the
 * total of the rounded rates. SetTaxrateByAffectedPositions is a separate path that spreads the
 * value proportionally over the affected rates and makes their sum match Amount. Both paths need
 * ChargeDiscountValueType and ChargeDiscountValue set first.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount
{
    public class ChargeDiscountPosition : ATaxablePosition
    {
        /// <summary>
        /// Backing value of ChargeDiscountValue, held rounded to 2 places; a negative value marks a
        /// discount.
        /// </summary>
        decimal mCharge_discount_value;

        public ChargeDiscountValueType ChargeDiscountValueType { get; set; }
        public ChargeDiscountScope Scope { get; set; }

        /// <summary>
        /// The setter rounds half away from zero: 10.005 becomes 10.01 and -2.345 becomes -2.35.
        /// </summary>
        public decimal ChargeDiscountValue
        {
            get { return mCharge_discount_value; }
            set { mCharge_discount_value = Math.Round(value, 2, MidpointRounding.AwayFromZero); }
        }

        public RegistrationReceiptPositionList AffectedPositions { get; set; }

        public override string ToString()
        {
            var result = base.ToString();
            result += "(" + ChargeDiscountValue + " on " + Scope + ")";
            result += " " + Amount;
            return result;
        }

        public void SetChargeDiscountValue(decimal pValue, ChargeDiscountValueType pPercent)
        {
            ChargeDiscountValue = pValue;
            ChargeDiscountValueType = pPercent;
        }

        /// <summary>
        /// Spreads the value over the affected positions' rates. Amount must be set beforehand,
        /// because the final step aligns the rates with it. Taxrates is replaced only when the
        /// affected taxes exist.
        /// </summary>
        public void SetTaxrateByAffectedPositions()
        {
            if (AffectedPositions != null)
            {
                TaxrateList affectedTaxes = AffectedPositions.GetTaxesByRateCopy();

                if (affectedTaxes != null)
                {
                    Taxrates = new TaxrateList();

                    foreach (RegistrationReceiptTaxRate taxRate in affectedTaxes)
                    {
                        if (taxRate != null)
                        {
                            // Absolute values are turned into a percent of the affected total:
                            // -5.00 on 50.00 gives -10, and a total of 0 or less leaves the
                            // percent at 0. Any other value type throws NotSupportedException.
                            decimal percent = new decimal(0);

                            if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
                            {
                                percent = ChargeDiscountValue;
                            }
                            else if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
                            {
                                decimal totalAmountOnPositions = AffectedPositions.GetTotalAmount(false);

                                decimal absoluteDiscount = ChargeDiscountValue;

                                if (totalAmountOnPositions > new decimal(0))
                                {
                                    percent = absoluteDiscount / totalAmountOnPositions * new decimal(100);
                                }
                            }
                            else
                            {
                                throw new NotSupportedException();
                            }

                            // Only the magnitude is used here; IsDiscount applies the sign again
                            // after rounding.
                            if (percent < new decimal(0))
                                percent = percent * new decimal(-1);

                            // Example: percent 10 gives factor 0.9, so gross 20.00 yields 20.00 -
                            // 18.00 = 2.00, rounded half to even, and then -2.00 for a discount.
                            decimal factor = new decimal(1) - percent / new decimal(100);

                            var taxRateProportional = new RegistrationReceiptTaxRate();

                            taxRateProportional.TaxID = taxRate.TaxID;

                            decimal beforeSigning = taxRate.GrossAmount * factor;

                            decimal amount = taxRate.GrossAmount - beforeSigning;

                            amount = Math.Round(amount, 2, MidpointRounding.ToEven);

                            if (IsDiscount())
                                amount = amount * new decimal(-1);

                            taxRateProportional.GrossAmount = amount;

                            Taxrates.AddOrAggregateByTaxID(taxRateProportional);
                        }
                    }
                }
            }
            {
                // This block runs even when AffectedPositions is null. Any rounding gap goes to
                // the first rate: Amount -3.33 against rates -1.67 and -1.67 (sum -3.34) adds 0.01
                // to the first, giving -1.66 and -1.67.
                if (Taxrates != null && Taxrates.Count > 0)
                {
                    var helper = Taxrates.GetTotalGrossAmount();

                    if (helper != Amount)
                    {
                        var differenceGrossAmounts = Amount - helper;

                        RegistrationReceiptTaxRate taxRate = Taxrates[0];

                        taxRate.GrossAmount += differenceGrossAmounts;
                    }
                }
            }
        }

        /// <summary>
        /// Decided by the sign of ChargeDiscountValue, not by the sign of Amount.
        /// </summary>
        private bool IsDiscount()
        {
            return ChargeDiscountValue < new decimal(0);
        }

        /// <summary>
        /// Uses the first label for a positive Amount and the second for zero or a negative Amount.
        /// It appends the value and "%" for Percent values, then " Pos" for Item scope or " ZWS"
        /// for any other scope. Example: Amount -2, Percent value -10 and Item scope give
        /// "Rabatt-10% Pos".
        /// </summary>
        public void SetPositionText()
        {
            if (Amount > new decimal(0))
            {
                PositionText = "Aufschlag";
            }
            else
            {
                PositionText = "Rabatt";
            }

            if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
            {
                PositionText += ChargeDiscountValue + "%";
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
        /// The order matters here. SetAmount must run before the tax adjustment, because the
        /// Absolute factor divides the new Amount by the affected total. It must also run before
        /// SetPositionText, which reads the sign of Amount. Adjustments are added to any existing
        /// Taxrates, and a position that is neither a subtotal nor an item position gets none.
        /// </summary>
        public void SetValuesByAffectedPosition(ARegistrationReceiptPosition affectedPosition,
                                                decimal pChargeDiscountValue,
                                                ChargeDiscountValueType valueType)
        {
            ChargeDiscountValueType = valueType;
            ChargeDiscountValue = pChargeDiscountValue;

            AffectedPositions = new RegistrationReceiptPositionList {affectedPosition};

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
            // taxable summed positions); Amount then keeps the value set above.
            if (Taxrates != null)
                Taxrates.Round();

            // Whenever Taxrates exists, Amount is replaced by the rates' total gross, which
            // overrides the value from SetAmount.
            SetAmountByTaxrates();
        }

        /// <summary>
        /// Percent values take their share of the last affected position's Amount when that
        /// position is a subtotal, and otherwise of the affected positions' total. Example:
        /// subtotal 33.35 at -10 gives -3.335 before RoundAmount with 2 places away from zero.
        /// Absolute values are used as they are. For Percent, a null AffectedPositions leaves
        /// Amount unchanged.
        /// </summary>
        private void SetAmount()
        {
            if (ChargeDiscountValueType == ChargeDiscountValueType.Percent)
            {
                if (AffectedPositions == null)
                    return;

                decimal factor = ChargeDiscountValue / new decimal(100);

                decimal total;

                ARegistrationReceiptPosition lastPosition = AffectedPositions.GetLastPosition();

                if (lastPosition is SubTotalPosition)
                {
                    var subTotalPosition = lastPosition as SubTotalPosition;

                    total = subTotalPosition.Amount;
                }
                else
                {
                    total = AffectedPositions.GetTotalAmount(false);
                }

                Amount = total * factor;

                RoundAmount(2, MidpointRounding.AwayFromZero);
            }
            else if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
            {
                Amount = ChargeDiscountValue;
            }
        }


        /// <summary>
        /// Turns the percent into a multiplier: -10 gives 0.9 and 5 gives 1.05.
        /// </summary>
        private decimal CreateFactorFromPercentualValue()
        {
            return (ChargeDiscountValue / new decimal(100)) + new decimal(1);
        }

        /// <summary>
        /// A subtotal gives Sum scope; any other position gives Item scope.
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
        /// For each rate, adds the negated original plus the original times the percent factor, so
        /// the net is rate times p/100. Example: 20 at -10% gives -20 + 18 = -2. For Absolute
        /// values the factor is built from the amount's share of the affected total.
        /// </summary>
        private void SetTaxAdjustmentByTaxablePosition(ATaxablePosition aTaxableItemPosition)
        {
            var adjustment = new TaxrateList(aTaxableItemPosition.Taxrates);

            if (Taxrates == null)
                Taxrates = new TaxrateList();

            foreach (RegistrationReceiptTaxRate taxRate in adjustment)
            {
                var signedAdjustment = new RegistrationReceiptTaxRate(taxRate);
                signedAdjustment.ReverseValues();

                var positiveAdjustment = new RegistrationReceiptTaxRate(taxRate);

                decimal factor = CreateFactorFromPercentualValue();

                // Example for Absolute: Amount -5.00 on a total of 50.00 gives factor 0.9, so a
                // rate of 20.00 nets -2.00. A total of 0 gives factor 1 and a net of 0.
                if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
                {
                    ARegistrationReceiptPosition lastPosition = AffectedPositions.GetLastPosition();
                    decimal total = lastPosition is SubTotalPosition ? (lastPosition as SubTotalPosition).Amount : AffectedPositions.GetTotalAmount(false);
                    factor = total != 0 ? CreateFactorToTotalAmount(total) : 1;
                }

                positiveAdjustment.Factorize(factor);

                Taxrates.AddOrAggregateByTaxID(signedAdjustment);
                Taxrates.AddOrAggregateByTaxID(positiveAdjustment);
            }
        }

        /// <summary>
        /// Returns Amount divided by the given value plus 1; the caller passes the affected total.
        /// </summary>
        private decimal CreateFactorToTotalAmount(decimal taxRateAmount)
        {
            decimal factorToTotalAmount = (Amount / taxRateAmount) + new decimal(1);
            return factorToTotalAmount;
        }

        private decimal GetFactor()
        {
            if (ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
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
        /// A null subtotal or summed list changes nothing. Every summed ATaxablePosition is
        /// adjusted, including cancel and charge/discount positions. For example, items of 20.00
        /// and 30.00 at -10% add -2.00 and -3.00 for their tax IDs.
        /// </summary>
        private void SetTaxrateAdjustmentsBySubTotalPosition(SubTotalPosition pSubtotalPosition)
        {
            if (pSubtotalPosition == null || pSubtotalPosition.SummedPositions == null)
                return;

            foreach (ARegistrationReceiptPosition position in pSubtotalPosition.SummedPositions)
            {
                if (position is ATaxablePosition)
                {
                    ATaxablePosition taxablePosition = position as ATaxablePosition;

                    SetTaxAdjustmentByTaxablePosition(taxablePosition);
                }
            }
        }
    }
}
