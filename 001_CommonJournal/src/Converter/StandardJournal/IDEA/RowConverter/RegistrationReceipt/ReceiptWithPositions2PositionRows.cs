/*
 * Flattens the positions of a registration receipt into position rows, keeping position order.
 * Convert checks each position's runtime type in a fixed order (taxable item, tip, charge or
 * discount, then three cancel kinds) and hands it to a helper that returns zero or more rows;
 * positions matching none of these are skipped. Most helpers write one row per tax rate, so a
 * position touching two rates becomes two rows. Every row starts from CreateNew as an Item row
 * stamped with the header's end time, clerk info and receipt number. The helpers then set type,
 * text and value.
 */
using System;
using Common_Journal.Converter.StandardJournal.IDEA.RowConverter.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Tables.Position;

namespace Common_Journal.Converter.StandardJournal.IDEA.RowConverter.RegistrationReceipt
{
    #region Using

    using AR = JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
    using ChargeDiscountPosition = JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount.ChargeDiscountPosition;
    using TaxableItemPosition = JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ATaxableItemPosition;

    #endregion

    public class ReceiptWithPositions2PositionRows : ARowConverter<PositionRowList, RegistrationReceiptWithPositions>
    {
        protected override PositionRowList CreateNewRow(ReceiptHeader pHeader)
        {
            throw new NotImplementedException();
        }

        private static PositionRow CreateNew(ReceiptHeader pHeader)
        {
            var row = new PositionRow(pHeader.EndDateTime, "", pHeader.ClerkInfo, PositionType.Item) {FkReceiptID = pHeader.ReceiptNumber};

            return row;
        }

        /// <summary>
        /// A null receipt or a null position list returns an empty list rather than throwing.
        /// </summary>
        public override PositionRowList Convert(RegistrationReceiptWithPositions pPositionReceipt)
        {
            var rows = new PositionRowList();

            if (pPositionReceipt != null && pPositionReceipt.Positions != null)
            {
                foreach (var position in pPositionReceipt.Positions)
                {
                    // The first matching type wins, so the order of these checks decides which
                    // helper handles a position that fits more than one branch.
                    if (position as ATaxableItemPosition != null)
                    {
                        var taxablePositions = TaxableItemPosition2PositionRow(position as ATaxableItemPosition, pPositionReceipt.Header);
                        if (taxablePositions != null)
                            rows.AddRange(taxablePositions);
                        continue;
                    }

                    if (position as TipPosition != null)
                    {
                        rows.Add(CreateTipPostion(position as TipPosition, pPositionReceipt.Header));
                        continue;
                    }

                    if (position as ChargeDiscountPosition != null)
                    {
                        var chargeDiscountPositions = ChargeDisocuntPosition2ChargeDiscountRows(position as ChargeDiscountPosition, pPositionReceipt.Header);
                        if (chargeDiscountPositions != null)
                            rows.AddRange(chargeDiscountPositions);
                        continue;
                    }

                    if (position as AR.Cancel.ACancelPosition != null)
                    {
                        // Row cancels, instant cancels and receipt cancels each have a helper. A
                        // cancel position of any other kind falls through and adds nothing.
                        if (position as AR.Cancel.RowCancelPosition != null)
                        {
                            var resultPositions = Position2CanceledRow(position as AR.Cancel.RowCancelPosition, pPositionReceipt.Header);
                            if (resultPositions != null)
                                rows.AddRange(resultPositions);

                            continue;
                        }
                        if (position as AR.Cancel.InstantCancelPosition != null)
                        {
                            var resultPositions = Position2InstantCancelRow(position as AR.Cancel.InstantCancelPosition, pPositionReceipt.Header);
                            if (resultPositions != null)
                                rows.AddRange(resultPositions);

                            continue;
                        }
                        if (position as AR.Cancel.RegistrationReceiptCancelPosition != null)
                        {
                            var resultPositions = CreateReceiptCancelPositionRows(position as AR.Cancel.RegistrationReceiptCancelPosition, pPositionReceipt.Header);
                            if (resultPositions != null)
                                rows.AddRange(resultPositions);
                            // On an ordinary receipt a receipt cancel ends conversion, so
                            // positions after it produce no rows. Only a PartialReceipt goes on to
                            // its remaining positions.
                            if (!(pPositionReceipt is PartialReceipt))
                                break;
                            continue;
                        }
                    }
                }
            }
            return rows;
        }
        
        /// <summary>
        /// A tip becomes a single row whose value is the tip amount with multiplier 1 and tax rate
        /// 0, with no tax ID.
        /// </summary>
        private PositionRow CreateTipPostion(TipPosition pPosition, ReceiptHeader pHeader)
        {
            PositionRow row = CreateNew(pHeader);

            row.PositionType = PositionType.Tip;
            row.SetValue_ValueMultiplier(pPosition.Amount, 1, 0);
            row.PositionText = pPosition.PositionText;

            return row;
        }

        /// <summary>
        /// Builds one charge or discount row per tax rate of the position, each holding that rate's
        /// gross amount, so a discount spanning two rates is split in two. The text combines a
        /// label with, per rate, the rounded rate and the number of affected positions at that
        /// rate. A null Taxrates list gives an empty result.
        /// </summary>
        private PositionRowList ChargeDisocuntPosition2ChargeDiscountRows(ChargeDiscountPosition pPosition, ReceiptHeader pHeader)
        {
            if(pPosition == null) throw new ArgumentNullException("pPosition");

            var rows = new PositionRowList();

            string type;
            // A negative amount is labelled as a discount (Rabatt) and anything else, including
            // zero, as a charge (Aufschlag). For example, a 10 percent value with position scope
            // gives a discount label of "Rabatt 10% (pos)".
            if (pPosition.Amount < 0)
                type = "Rabatt";
            else
                type = "Aufschlag";

            // Percentage values are printed as a plain number with a percent sign; other values
            // use the current culture's currency format.
            if (pPosition.ChargeDiscountValueType == JournalModels.StandardJournal.Current.General.ChargeDiscountValueType.Percentage)
                type += " " + pPosition.ChargeDiscountValue + "%";
            else
                type += " " + pPosition.ChargeDiscountValue.ToString("C");

            // Any scope other than Position gets the "(zws)" suffix here and the ChargeDiscountSum
            // row type below.
            if (pPosition.Scope == JournalModels.StandardJournal.Current.General.ChargeDiscountScope.Position)
                type += " (pos)";
            else
                type += " (zws)";

            if (pPosition.Taxrates != null)
            {
                foreach (var taxrate in pPosition.Taxrates)
                {
                    RegistrationReceiptPositionList list = null;

                    // For sum scope the first affected position is expected to be the subtotal,
                    // and its summed positions are counted. If it is not a SubTotalPosition, list
                    // stays null and the count is 0. Other scopes count the affected positions
                    // directly.
                    if (pPosition.Scope == JournalModels.StandardJournal.Current.General.ChargeDiscountScope.Sum)
                    {
                        var sumPosition = pPosition.AffectedPositions[0] as SubTotalPosition;
                        if (sumPosition != null)
                            list = sumPosition.SummedPositions.GetByTaxRate(taxrate.Rate);
                    }
                    else
                        list = pPosition.AffectedPositions.GetByTaxRate(taxrate.Rate);

                    int count = 0;
                    if (list != null)
                        count = list.Count;
                    // Create Row
                    var row = CreateNew(pHeader);
                    if (pPosition.Scope == JournalModels.StandardJournal.Current.General.ChargeDiscountScope.Sum)
                        row.AddNote(JournalModels.General.NoteSender.Transformation, "Der ZWS-Rabatt / Aufschlag wurde ggf. auf mehrere Position aufgeteilt, wenn 2 Steuersätze enthalten sind");
                    else
                        row.AddNote(JournalModels.General.NoteSender.Transformation, "Der Pos-Rabatt / Aufschlag bezieht sich immer auf die vorherige Position");
                    row.PositionType = pPosition.Scope == JournalModels.StandardJournal.Current.General.ChargeDiscountScope.Position ? PositionType.ChargeDiscountPos : PositionType.ChargeDiscountSum;
                    // The rate is rounded to two places, with midpoints away from zero, only for
                    // the text, e.g. 7.125 shows as 7.13. SetValue_ValueMultiplier below still
                    // gets the unrounded rate.
                    var decimalTaxRate = System.Math.Round(taxrate.Rate, 2, MidpointRounding.AwayFromZero);
                    row.PositionText = type + " Steuer " + decimalTaxRate + "% " + count + " Positionen";
                    row.SetValue_ValueMultiplier(taxrate.GrossAmount, 1, taxrate.Rate, taxrate.TaxID);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Turns each instantly canceled position into negated rows. Taxable positions yield one
        /// row per tax rate: item positions use their own unit price and multiplier, and other
        /// taxable positions use their amount with multiplier 1. Untaxed amount positions yield one
        /// row with the negated amount and rate 0. A null cancel position or canceled list gives an
        /// empty result.
        /// </summary>
        private PositionRowList Position2InstantCancelRow(AR.Cancel.InstantCancelPosition pCancelPosition, ReceiptHeader pHeader)
        {
            var rows = new PositionRowList();

            if (pCancelPosition != null && pCancelPosition.CanceledPositions != null)
            {
                foreach (var pos in pCancelPosition.CanceledPositions)
                {
                    // Has a taxrates so create a positionRow for each tax rate
                    if (pos as ATaxablePosition != null)
                    {
                        var posTax = pos as ATaxablePosition;
                        // A taxable position without a tax-rate list produces no row, but the
                        // continue below still treats it as handled.
                        if (posTax.Taxrates != null)
                        {
                            decimal multiplier = 1;
                            decimal unitprice = posTax.Amount;
                            if (pos as ATaxableItemPosition != null)
                            {
                                var posItem = pos as ATaxableItemPosition;
                                multiplier = posItem.Multiplier;
                                unitprice = posItem.UnitPrice;
                            }
                            foreach (var taxrate in posTax.Taxrates)
                            {
                                var row = CreateNew(pHeader);

                                row.PositionType = PositionType.InstantCancel;
                                row.PositionText = "Instant cancel: " + pos.PositionText + " Tax " + taxrate.Rate + "%";
                                // With several rates the row carries that rate's gross amount
                                // negated, with the multiplier negated too. With one rate it
                                // carries the unit price and the negated multiplier, e.g. 2 items
                                // at 3.50 with a single 19 percent rate give unit price 3.50 with
                                // multiplier -2.
                                if (posTax.Taxrates.Count > 1)
                                    row.SetValue_ValueMultiplier(taxrate.GrossAmount*-1, multiplier*-1, taxrate.Rate, taxrate.TaxID);
                                else
                                    row.SetValue_PriceMultiplier(unitprice, multiplier*-1, taxrate.Rate, taxrate.TaxID);
                                rows.Add(row);
                            }
                        }
                        continue;
                    }
                    // Has not a taxrate so create only one positionRow
                    if (pos as ARegistrationReceiptAmountPosition != null)
                    {
                        var row = CreateNew(pHeader);

                        var posAmount = pos as ARegistrationReceiptAmountPosition;
                        row.PositionType = PositionType.InstantCancel;
                        row.PositionText = "Instant cancel: " + pos.PositionText;

                        row.SetValue_ValueMultiplier(posAmount.Amount*-1, 1, 0);
                        rows.Add(row);
                        continue;
                    }
                    throw new NotImplementedException();
                }
            }
            return rows;
        }

        /// <summary>
        /// Writes one RowCancel row per tax rate of the cancel position, copying its text and each
        /// rate's gross amount without changing the sign. Null rate entries are skipped, and a null
        /// position or rate list gives an empty result.
        /// </summary>
        private static PositionRowList Position2CanceledRow(AR.Cancel.RowCancelPosition pPosition, ReceiptHeader pHeader)
        {
            var rows = new PositionRowList();
            if (pPosition != null && pPosition.Taxrates != null)
            {
                foreach (var taxrate in pPosition.Taxrates)
                {
                    if(taxrate == null) continue;

                    var rate = taxrate.Rate;
                    var row = CreateNew(pHeader);
                    row.PositionText = pPosition.PositionText;

                    row.PositionType = PositionType.RowCancel;
                    row.SetValue_ValueMultiplier(taxrate.GrossAmount, 1, rate, taxrate.TaxID);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Writes one ReceiptCancel row per tax rate with that rate's gross amount. It also adds a
        /// zero-value row when the canceled list exists but is empty. A null canceled list adds no
        /// zero row, and both kinds of row can appear together.
        /// </summary>
        private static PositionRowList CreateReceiptCancelPositionRows(AR.Cancel.RegistrationReceiptCancelPosition pPosition, ReceiptHeader pHeader)
        {
            var rows = new PositionRowList();
            if (pPosition != null)
            {
                if (pPosition.Taxrates != null)
                {
                    foreach (var taxrate in pPosition.Taxrates)
                    {
                        var row = CreateNew(pHeader);
                        row.PositionText = "Receipt-Cancel";
                        row.SetValue_ValueMultiplier(taxrate.GrossAmount, 1, taxrate.Rate, taxrate.TaxID);
                        row.PositionType = PositionType.ReceiptCancel;
                        rows.Add(row);
                    }
                }
                if (pPosition.CanceledPositions != null && pPosition.CanceledPositions.Count < 1)
                {
                    // Diese leere Position sorgt momentan dafür, dass KassenSysteme, die es nicht unterstützen leere Storno-Quittungns anzeigen
                    var row = CreateNew(pHeader);
                    row.PositionText = "Receipt-Cancel";
                    row.SetValue_ValueMultiplier(0, 1, 0);
                    row.PositionType = PositionType.ReceiptCancel;
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>
        /// Converts a TaxableItemPosition
        /// if Position contains 2 TaxRates, then two lines are created 
        /// </summary>
        /// <param name="pPosition">Item-Position</param>
        /// <returns>returns one Item row per tax rate</returns>
        private PositionRowList TaxableItemPosition2PositionRow(TaxableItemPosition pPosition, ReceiptHeader pHeader)
        {
            if (pPosition == null) throw new ArgumentNullException("pPosition");
            if (pHeader == null) throw new ArgumentNullException("pHeader");
            
            var positionRows = new PositionRowList();

            // A missing Item or tax-rate list is not an error here and returns an empty list.
            if (pPosition.Item != null && pPosition.Taxrates != null)
            {
                var countTaxrates = pPosition.Taxrates.Count;
                var splitted = countTaxrates > 1;

                foreach (var taxrate in pPosition.Taxrates)
                {
                    // each taxrate creates one row
                    var row = CreateNew(pHeader);

                    // The attribute flags are read from the position and its item and are the same
                    // for every row of a split position. Side dish, offer and return are derived
                    // from runtime types.
                    bool isSideDish = pPosition.Item as JournalModels.StandardJournal.Current.General.AccountableItems.SideDish.Group.Dish.SideDish != null;
                    var isNegative = pPosition.Item.IsNegativeItem;
                    var isSalesNeutral = pPosition.Item.IsSalesNeutral;
                    var isOffert = pPosition as AR.Offert.AOffertPosition != null;
                    var isCanceled = pPosition.IsCanceled;
                    var isTaxSwitched = pPosition.TaxSwitched;
                    var isReturn = pPosition as AR.Return.ReturnPosition != null;
                    row.SetAttributes(isOffert, isCanceled, isSideDish, false, isTaxSwitched, isReturn, isNegative);
                    row.IsSalesNeutral = isSalesNeutral;
                    var multiplier = pPosition.Multiplier;
                    var unitPrice = pPosition.UnitPrice;
                    var tax = taxrate;
                    // A single rate carries the unit price times quantity; with several rates each
                    // row carries that rate's gross amount, so the rows add up to the position value.
                    if (splitted)
                        row.SetValue_ValueMultiplier(tax.GrossAmount, multiplier, tax.Rate, tax.TaxID);
                    else
                        row.SetValue_PriceMultiplier(unitPrice, multiplier, tax.Rate, tax.TaxID);
                    // All rows of a position share its item ID and text. Split rows also get a
                    // transformation note and have " rate ", the rate and "%" appended, so a
                    // position touching two rates yields two texts that differ only in that
                    // suffix.
                    row.ItemID = pPosition.Item.ID;
                    row.PositionText = pPosition.PositionText;
                    if (splitted)
                    {
                        row.AddNote(JournalModels.General.NoteSender.Transformation, "Splitted one position into " + countTaxrates + " positions, because the position affects multiple tax-rates");
                        row.PositionText += " rate " + taxrate.Rate + "%";
                    }

                    positionRows.Add(row);
                }
            }
            return positionRows;
        }
    }
}
