/*
 * Turns a registration receipt's positions into a flat list of position rows, usually one row per
 * tax rate of each position. Convert walks the positions in order and picks a helper by each
 * position's runtime type: taxable items, tips, charges or discounts, and three kinds of
 * cancellation. Every helper starts its rows from CreateNew, so each row carries the receipt
 * header's date, clerk and receipt number. A whole-receipt cancel ends the walk unless the receipt
 * is a partial receipt. Once all rows exist, a training receipt marks every one of them as
 * training.
 */
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Discounts.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.IDEA.RowConverter.RegistrationReceipt
{
    /// <summary>
    /// Converts one RegistrationReceiptWithPositions into a PositionRowList through Convert; the
    /// private helpers each handle one kind of position and return their own list, which Convert
    /// appends.
    /// </summary>
    public class ReceiptWithPositions2PositionRows : ARowConverter<PositionRowList, RegistrationReceiptWithPositions>
    {
        protected override PositionRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Base row shared by every helper: header timestamp and clerk, PositionType.Item as the
        /// default type, and the header's receipt number as the foreign key. Callers then overwrite
        /// the type, text and value.
        /// </summary>
        private static PositionRow CreateNew(ReceiptHeader pHeader)
        {
            return new PositionRow(pHeader.DateTime, "", pHeader.ClerkInfo, PositionType.Item) {FkReceiptID = pHeader.ReceiptNumber};
        }

        /// <summary>
        /// Returns a new list on every call; a null receipt or a null position list yields an empty
        /// list rather than an exception.
        /// </summary>
        public override PositionRowList Convert(RegistrationReceiptWithPositions pPositionReceipt)
        {
            PositionRowList newRows = new PositionRowList();

            // Positions are handled in list order, so row order follows position order.
            if (pPositionReceipt != null && pPositionReceipt.Positions != null)
            {
                foreach (ARegistrationReceiptPosition position in pPositionReceipt.Positions)
                {
                    // The type tests run top to bottom and the first match wins, so a position
                    // matching several tests is handled only by the earliest branch. A position
                    // that matches none of them adds no row.
                    if (position is ATaxableItemPosition)
                    {
                        PositionRowList rows = TaxableItemPosition2PositionRow(position as ATaxableItemPosition, pPositionReceipt.Header);
                        if (rows != null)
                        {
                            newRows.AddRange(rows);
                        }
                    }
                    else if (position is TipPosition)
                    {
                        // A tip always adds exactly one row, whatever the position holds.
                        newRows.Add(CreateTipPostion(position as TipPosition, pPositionReceipt.Header));
                    }
                    else if (position is ChargeDiscountPosition)
                    {
                        PositionRowList rows = ChargeDisocuntPosition2ChargeDiscountRows(position as ChargeDiscountPosition, pPositionReceipt.Header);
                        if (rows != null)
                        {
                            newRows.AddRange(rows);
                        }
                    }
                    else if (position is ACancelPosition)
                    {
                        // Only these three cancel kinds are handled; any other ACancelPosition
                        // adds nothing.
                        if (position is RowCancelPosition)
                        {
                            PositionRowList rows = Position2CanceledRow(position as RowCancelPosition, pPositionReceipt.Header);
                            if (rows != null)
                            {
                                newRows.AddRange(rows);
                            }
                        }
                        else if (position is InstantCancelPosition)
                        {
                            PositionRowList rows = Position2InstantCancelRow(position as InstantCancelPosition, pPositionReceipt.Header);
                            if (rows != null)
                            {
                                newRows.AddRange(rows);
                            }
                        }
                        else if (position is RegistrationReceiptCancelPosition)
                        {
                            PositionRowList rows = CreateReceiptCancelPositionRows(position as RegistrationReceiptCancelPosition, pPositionReceipt.Header);
                            if (rows != null)
                            {
                                newRows.AddRange(rows);
                            }

                            // A receipt cancel on an ordinary receipt ends the loop, so positions
                            // after it add no rows. On a PartialReceipt the walk goes on to the
                            // remaining positions.
                            if (!(pPositionReceipt is PartialReceipt))
                            {
                                break;
                            }
                        }
                    }
                }
            }

            // The training flag is set after all helpers have run, so it reaches rows from every
            // branch, including rows added before a receipt-cancel break.
            if (pPositionReceipt != null && pPositionReceipt.Header != null && pPositionReceipt.Header.IsTrainingReceipt)
            {
                foreach (var newRow in newRows)
                {
                    newRow.IsTraining = true;
                }
            }

            return newRows;
        }

        /// <summary>
        /// A tip row stores the tip amount as a value with multiplier 1, tax rate 0 and tax ID 0,
        /// and keeps the position's own text.
        /// </summary>
        private PositionRow CreateTipPostion(TipPosition pPosition, ReceiptHeader pHeader)
        {
            PositionRow row = CreateNew(pHeader);
            row.PositionType = PositionType.Tip;
            row.SetValue_ValueMultiplier(pPosition.Amount, 1, 0, 0);
            row.PositionText = pPosition.PositionText;
            return row;
        }

        /// <summary>
        /// Builds one row per tax rate of a charge or discount. Each row gets a label built from
        /// the position, a type taken from its scope, and that rate's gross amount. A null position
        /// throws; null tax rates give an empty list.
        /// </summary>
        private PositionRowList ChargeDisocuntPosition2ChargeDiscountRows(ChargeDiscountPosition pPosition, ReceiptHeader pHeader)
        {
            if (pPosition == null)
            {
                throw new ArgumentNullException(nameof(pPosition));
            }

            PositionRowList list = new PositionRowList();
            string text;
            // The sign of Amount picks the label: a negative amount reads as a discount, and zero
            // or a positive amount reads as a surcharge.
            if (pPosition.Amount < 0)
            {
                text = "Rabatt";
            }
            else
            {
                text = "Aufschlag";
            }

            // A percent value is appended as a plain number with "%"; any other value type is
            // formatted as currency with the current culture's "C" format. For example, Amount -2
            // with Percent 10 gives "Rabatt 10%".
            if (pPosition.ChargeDiscountValueType == ChargeDiscountValueType.Percent)
            {
                text += " " + pPosition.ChargeDiscountValue + "%";
            }
            else
            {
                text += " " + pPosition.ChargeDiscountValue.ToString("C");
            }

            // Item scope appends "(pos)"; every other scope appends "(zws)". So the example above
            // on item scope becomes "Rabatt 10% (pos)".
            if (pPosition.Scope == ChargeDiscountScope.Item)
            {
                text += " (pos)";
            }
            else
            {
                text += " (zws)";
            }

            if (pPosition.Taxrates != null)
            {
                foreach (RegistrationReceiptTaxRate rate in pPosition.Taxrates)
                {
                    RegistrationReceiptPositionList affectedPositionsForRate = null;
                    // For sum scope the first affected position is read as a SubTotalPosition, and
                    // the positions summed under it are filtered by this rate. If it is not a
                    // subtotal, the list stays null and the count becomes 0.
                    if (pPosition.Scope == ChargeDiscountScope.Sum)
                    {
                        SubTotalPosition subTotal = pPosition.AffectedPositions[0] as SubTotalPosition;
                        if (subTotal != null)
                        {
                            affectedPositionsForRate = subTotal.SummedPositions.GetByTaxRate(rate.Rate);
                        }
                    }
                    else
                    {
                        affectedPositionsForRate = pPosition.AffectedPositions.GetByTaxRate(rate.Rate);
                    }

                    // The count of affected positions only feeds the row text; it does not change
                    // the row's value.
                    int affectedPositionsForRateCount = 0;
                    if (affectedPositionsForRate != null)
                    {
                        affectedPositionsForRateCount = affectedPositionsForRate.Count;
                    }

                    PositionRow row = CreateNew(pHeader);
                    if (pPosition.Scope == ChargeDiscountScope.Sum)
                    {
                        row.AddNote(NoteSender.Transformation, "Der ZWS-Rabatt / Aufschlag wurde ggf. auf mehrere Position aufgeteilt, wenn 2 Steuersätze enthalten sind");
                    }
                    else
                    {
                        row.AddNote(NoteSender.Transformation, "Der Pos-Rabatt / Aufschlag bezieht sich immer auf die vorherige Position");
                    }

                    // Item scope maps to PositionChargeDiscount; any other scope maps to
                    // SumChargeDiscount, matching the label choice above.
                    row.PositionType = pPosition.Scope == ChargeDiscountScope.Item ? PositionType.PositionChargeDiscount : PositionType.SumChargeDiscount;
                    // The rate is rounded to two places away from zero for display, so 7.125 shows
                    // as 7.13. A full text looks like "Rabatt 10% (pos) Steuer 19% 3 Positionen"
                    // (rounding may keep trailing decimals).
                    row.PositionText = text + " Steuer " + Math.Round(rate.Rate, 2, MidpointRounding.AwayFromZero) + "% " + affectedPositionsForRateCount + " Positionen";
                    // The row's value is this rate's gross amount with multiplier 1, so the rows
                    // of one charge or discount add up to its gross amounts across all rates.
                    row.SetValue_ValueMultiplier(rate.GrossAmount, 1, rate.Rate, rate.TaxID);
                    list.Add(row);
                }
            }

            return list;
        }

        /// <summary>
        /// Builds offsetting rows for every position an instant cancel removed. Taxable positions
        /// get one row per tax rate; amount-only positions get a single untaxed row. A null cancel
        /// position or a null canceled-position list gives an empty list.
        /// </summary>
        private PositionRowList Position2InstantCancelRow(InstantCancelPosition pCancelPosition, ReceiptHeader pHeader)
        {
            PositionRowList rows = new PositionRowList();
            if (pCancelPosition != null && pCancelPosition.CanceledPositions != null)
            {
                foreach (ARegistrationReceiptPosition pos in pCancelPosition.CanceledPositions)
                {
                    if (pos is ATaxablePosition)
                    {
                        ATaxablePosition taxablePos = pos as ATaxablePosition;
                        if (taxablePos.Taxrates != null)
                        {
                            // A taxable position that is not an item counts as one unit priced at
                            // its Amount; item positions use their own multiplier and unit price
                            // instead.
                            decimal multiplier = 1;
                            decimal unitPrice = taxablePos.Amount;
                            if (pos is ATaxableItemPosition)
                            {
                                ATaxableItemPosition itemPos = pos as ATaxableItemPosition;
                                multiplier = itemPos.Multiplier;
                                unitPrice = itemPos.UnitPrice;
                            }

                            foreach (RegistrationReceiptTaxRate rate in taxablePos.Taxrates)
                            {
                                PositionRow row = CreateNew(pHeader);
                                row.PositionType = PositionType.InstantCancel;
                                // Unlike the charge or discount text, the rate here is appended
                                // unrounded.
                                row.PositionText = "Instant cancel: " + pos.PositionText + " Tax " + rate.Rate + "%";
                                // The multiplier is negated and the unit price kept, so an
                                // instant-cancel row offsets the original row. For example 2 x
                                // 3.50 becomes 3.50 x -2. With several tax rates, one row per rate
                                // offsets that rate's negated gross amount.
                                if (taxablePos.Taxrates.Count > 1)
                                {
                                    row.SetValue_ValueMultiplier(rate.GrossAmount * -1, 1, rate.Rate, rate.TaxID);
                                }
                                else
                                {
                                    row.SetValue_PriceMultiplier(unitPrice, multiplier * -1, rate.Rate, rate.TaxID);
                                }
                                rows.Add(row);
                            }
                        }
                    }
                    else if (pos is ARegistrationReceiptAmountPosition)
                    {
                        // An amount-only position becomes one row with the amount negated and rate
                        // and tax ID 0, so 5.00 becomes -5.00.
                        PositionRow row = CreateNew(pHeader);
                        ARegistrationReceiptAmountPosition pAmountPosition = pos as ARegistrationReceiptAmountPosition;
                        row.PositionType = PositionType.InstantCancel;
                        row.PositionText = "Instant cancel: " + pos.PositionText;
                        row.SetValue_ValueMultiplier(pAmountPosition.Amount * -1, 1, 0, 0);
                        rows.Add(row);
                    }
                    else
                    {
                        throw new NotImplementedException();
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds one row-cancel row per non-null tax rate. It copies the rate's gross amount
        /// unchanged with multiplier 1, so the row's sign is whatever the cancel position's tax
        /// rates carry. A null position or a null rate list gives an empty list.
        /// </summary>
        private static PositionRowList Position2CanceledRow(RowCancelPosition pPosition, ReceiptHeader pHeader)
        {
            PositionRowList rows = new PositionRowList();
            if (pPosition != null && pPosition.Taxrates != null)
            {
                foreach (RegistrationReceiptTaxRate pTaxrate in pPosition.Taxrates)
                {
                    if (pTaxrate != null)
                    {
                        // The rate is passed through unchanged together with its tax ID.
                        decimal restrate = pTaxrate.Rate;

                        PositionRow row = CreateNew(pHeader);
                        row.PositionText = pPosition.PositionText;
                        row.PositionType = PositionType.RowCancel;
                        row.SetValue_ValueMultiplier(pTaxrate.GrossAmount, 1, restrate, pTaxrate.TaxID);
                        rows.Add(row);
                    }
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds "Receipt-Cancel" rows, one per tax rate, from each rate's gross amount. Both the
        /// per-rate rows and the zero-value row below can appear in the same result.
        /// </summary>
        private static PositionRowList CreateReceiptCancelPositionRows(RegistrationReceiptCancelPosition pPosition, ReceiptHeader pHeader)
        {
            PositionRowList rows = new PositionRowList();
            if (pPosition != null)
            {
                if (pPosition.Taxrates != null)
                {
                    foreach (RegistrationReceiptTaxRate pTaxrate in pPosition.Taxrates)
                    {
                        PositionRow row = CreateNew(pHeader);
                        row.PositionText = "Receipt-Cancel";
                        row.SetValue_ValueMultiplier(pTaxrate.GrossAmount, 1, pTaxrate.Rate, pTaxrate.TaxID);
                        row.PositionType = PositionType.ReceiptCancel;
                        rows.Add(row);
                    }
                }

                //wenn keine Position dabei ist, muss ein Trichter trotzdem erzeugt werden!
                if (pPosition.CanceledPositions != null && pPosition.CanceledPositions.Count < 1)
                {
                    // This zero-value, untaxed row is added only when CanceledPositions exists and
                    // is empty. A null list adds no such row, and an empty list adds it even when
                    // tax-rate rows were already created.
                    PositionRow row = CreateNew(pHeader);
                    row.PositionText = "Receipt-Cancel";
                    row.SetValue_ValueMultiplier(0, 1, 0, 0);
                    row.PositionType = PositionType.ReceiptCancel;
                    rows.Add(row);
                }
            }

            return rows;
        }

        /// <summary>
        /// Builds the rows for a sold, offered, returned or canceled item, one per tax rate, and
        /// copies the position's flags onto each row. A null position or a null header throws
        /// ArgumentNullException.
        /// </summary>
        private PositionRowList TaxableItemPosition2PositionRow(ATaxableItemPosition pPosition, ReceiptHeader pHeader)
        {
            if (pPosition == null)
            {
                throw new ArgumentNullException(nameof(pPosition));
            }

            if (pHeader == null)
            {
                throw new ArgumentNullException(nameof(pHeader));
            }

           PositionRowList rowList = new PositionRowList();
            // A position without an item or without tax rates gives an empty list and no rows.
            if (pPosition.Item != null && pPosition.Taxrates != null)
            {
                // The split decision is taken once from the rate count and applies the same way to
                // every row of this position.
                int amountRates = pPosition.Taxrates.Count;
                bool isMultipleTaxrates = amountRates > 1;
                foreach (RegistrationReceiptTaxRate taxrate in pPosition.Taxrates)
                {
                    PositionRow row = CreateNew(pHeader);
                    // A position counts as an included item only when its item is a SideDish; the
                    // offer, return and cancel flags come from the position type and its
                    // properties.
                    bool isIncludedItem = pPosition.Item is Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish.SideDish;
                    bool isOffert = pPosition is AOffertPosition;
                    bool isCanceled = pPosition.IsCanceled;
                    bool taxSwitched = pPosition.TaxSwitched;
                    bool isReturn = pPosition is ReturnPosition;
                    bool isNegativeItem = pPosition.Item.IsNegativeItem;

                    bool isSalesNeutral = pPosition.Item.IsSalesNeutral;
                    // The flags go to SetAttributes in a fixed order, with its fourth argument
                    // always false here; sales neutrality is set separately because SetAttributes
                    // does not take it.
                    row.SetAttributes(isOffert, isCanceled, isIncludedItem, false, taxSwitched, isReturn, isNegativeItem);
                    row.IsSalesNeutral = isSalesNeutral;

                    decimal multiplier = pPosition.Multiplier;
                    decimal price = pPosition.UnitPrice;
                    // A single-rate row uses unit price and multiplier; each split row carries its
                    // rate's gross amount with multiplier 1, so the split rows add up to the total.
                    if (isMultipleTaxrates)
                    {
                        // For example, a position of 2 x 5.00 split into 7% with gross 3.00 and
                        // 19% with gross 7.00 gives two rows, 3.00 x 1 and 7.00 x 1, instead of
                        // 5.00 x 2.
                        row.SetValue_ValueMultiplier(taxrate.GrossAmount, 1, taxrate.Rate, taxrate.TaxID);
                    }
                    else
                    {
                        row.SetValue_PriceMultiplier(price, multiplier, taxrate.Rate, taxrate.TaxID);
                    }

                    // Every split row keeps the same item ID and base text, so the rows can be
                    // traced back to one item.
                    row.ItemID = pPosition.Item.ID;
                    row.PositionText = pPosition.PositionText;

                    // Split rows get a note and a rate suffix, so "Menu" becomes "Menu rate 7%"
                    // and "Menu rate 19%". Single-rate rows keep the text unchanged.
                    if (isMultipleTaxrates)
                    {
                        row.AddNote(NoteSender.Transformation, "Splitted one position into " + amountRates + " positions, because the position affects multiple tax-rates");
                        row.PositionText = row.PositionText + " rate " + taxrate.Rate + "%";
                    }

                    rowList.Add(row);
                }
            }

            return rowList;
        }
    }
}
