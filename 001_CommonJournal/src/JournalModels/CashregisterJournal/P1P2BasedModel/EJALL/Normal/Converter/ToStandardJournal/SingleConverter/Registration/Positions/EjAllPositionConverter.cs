/*
 * Turns single EJALL records into typed receipt positions: sales, returns, promotions, charges and
 * discounts, row and instant cancellations, whole-receipt cancellations and partial totals. Each
 * converter reads the record's content by field index. Most use item ID at 0, name at 1, quantity
 * at 2, unit price at 3, amount at 4 and tax IDs at 5, with extra fields when the record is
 * longer. Converters that cancel, discount or price from earlier lines take the receipt's
 * positions so far and look back through them, so the caller must pass the list built from the
 * preceding records. Tax percentages come from the tax definitions held statically in
 * DirectRegistrationReceiptConverter, so these must be loaded before conversion or the rates stay
 * unset.
 */
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions
{
    /// <summary>
    /// Converter containing all methods helping to convert a EJALL entry into a specific position
    /// </summary>
    public static class EjAllPositionConverter
    {
        /// <summary>
        /// Converts a Record to ReturnPosition.
        /// </summary>
        /// <param name="pRecord"></param>
        /// <returns></returns>
        public static ReturnPosition Record2ReturnPosition(P1P2BasedRecord pRecord)
        {
            ReturnPosition tResult = new ReturnPosition();
            // Fields: 0 ID, 1 name, 2 quantity, 3 unit price, 4 amount, 5 tax IDs. No department
            // or PLU type fields are read for returns.
            long tItemID = pRecord.Content.GetContentAsLong(0);
            string tItemName = pRecord.Content.GetContentAsString(1);
            decimal tQuantity = pRecord.Content.GetContentAsDecimal(2);
            decimal tUnitPrice = pRecord.Content.GetContentAsDecimal(3);
            // The unit price is stored as a positive value even when the record carries it
            // negated, so -3.50 becomes 3.50. The amount from field 4 keeps whatever sign it was
            // read with.
            if (tUnitPrice < decimal.Zero)
            {
                tUnitPrice *= decimal.MinusOne;
            }

            decimal tAmount = pRecord.Content.GetContentAsDecimal(4);
            List<int> tTaxIDs = pRecord.Content.GetContentAsSingleNumbers(5);
            Plu tItem = new Plu() { ID = tItemID, Name = tItemName };
            tResult.Item = tItem;
            tResult.Multiplier = tQuantity;
            tResult.UnitPrice = tUnitPrice;
            tResult.Amount = tAmount;
            // Every tax ID receives the full amount. See CreateTaxRatesFromIds for how an empty or
            // missing ID list is handled.
            tResult.Taxrates = CreateTaxRatesFromIds(tTaxIDs, tAmount);
            tResult.PositionText = "Rücknahme: ";
            // Item is assigned just above, so the item name is always appended after the label.
            if (tResult.Item != null)
            {
                tResult.PositionText += " " + tResult.Item.Name;
            }

            return tResult;
        }

        private static RegistrationReceiptTaxRate CreateTaxRate(decimal pAmount, int pTaxID)
        {
            // Each tax entry carries the whole gross amount passed in, not a share of it. The
            // percentage is looked up in the static LastTaxDefinitions. When those are not loaded,
            // or have no entry for the ID, Rate is left at its default.
            RegistrationReceiptTaxRate tResult = new RegistrationReceiptTaxRate() { GrossAmount = pAmount, TaxID = pTaxID };
            if (DirectRegistrationReceiptConverter.LastTaxDefinitions != null)
            {
                RegistrationReceiptTaxRate tTaxID = DirectRegistrationReceiptConverter.LastTaxDefinitions.GetRateByID(pTaxID);
                if (tTaxID != null)
                {
                    tResult.Rate = tTaxID.Rate;
                }
            }
            return tResult;
        }

        /// <summary>
        /// Converts a Record to InstantCancelPosition using the reference list of positions ordered
        /// </summary>
        /// <param name="pRecord"></param>
        /// <param name="pPositions"></param>
        /// <returns></returns>
        public static InstantCancelPosition Record2InstantCancelPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException("pRecord");
            }

            InstantCancelPosition tResult = new InstantCancelPosition()
            {
                CanceledPositions = new RegistrationReceiptPositionList()
            };

            // Uses field 2 as an integer cancelled count, 0 as the item ID, 1 as the description
            // and 5 as the tax IDs. The record's own price fields are ignored, because the price
            // comes from the referenced sale.
            int tCancelledQuantity = pRecord.Content.GetContentAsInt(2);
            long tItemID = pRecord.Content.GetContentAsLong(0);
            string tItemDescription = pRecord.Content.GetContentAsString(1);
            List<int> tTaxIDs = pRecord.Content.GetContentAsSingleNumbers(5);
            // Without a position list, or without a position for this item ID, no cancelled
            // position is added and Amount is never assigned. The tax rates are then built from
            // Amount's default value.
            if (pPositions != null)
            {
                // Search for the PluPosition that belongs to the itemid
                ATaxableItemPosition tPluPosition = pPositions.GetItemPositionByItemID(tItemID);
                if (tPluPosition != null)
                {
                    decimal tUnitPrice = tPluPosition.UnitPrice;
                    tResult.CanceledPositions = new RegistrationReceiptPositionList();
                    // The copy carries the negated count, so the cancelled entry reads as a
                    // negative quantity of the original item.
                    ATaxableItemPosition tNewPosition = CreateNewPositionFromPosition(tPluPosition, tUnitPrice, tCancelledQuantity);
                    tResult.CanceledPositions.Add(tNewPosition);
                    // The amount is the negated referenced unit price times the cancelled count.
                    // For example, 2.50 × 3 gives -7.50.
                    decimal tTotalAmount = tUnitPrice * tCancelledQuantity * decimal.MinusOne;
                    tResult.Amount = tTotalAmount;
                }
            }

            // When a match was found the amount is negative, so each tax entry gets a negative
            // gross amount as well.
            tResult.Taxrates = CreateTaxRatesFromIds(tTaxIDs, tResult.Amount);
            tResult.PositionText = "Zeilen-storno: " + tItemDescription;
            return tResult;
        }

        private static TaxrateList CreateTaxRatesFromIds(List<int> pTaxIDs, decimal pAmount)
        {
            TaxrateList tResult = new TaxrateList();
            // A null list always becomes [0]. An empty list becomes [0] only when the amount is
            // non-zero, so a zero-amount line with no tax IDs gets no tax entries. When the list
            // exists, the 0 is added to that same list object.
            if (pTaxIDs == null || (pTaxIDs.Count < 1 && pAmount != decimal.Zero))
            {
                pTaxIDs = pTaxIDs ?? new List<int>();
                pTaxIDs.Add(0);
            }

            foreach (int tTaxID in pTaxIDs)
            {
                RegistrationReceiptTaxRate tNewTax = CreateTaxRate(pAmount, tTaxID);
                // Every ID, including a repeated one, is handed to AddOrAggregateByTaxID with the
                // full amount. The list decides how entries with the same ID combine.
                tResult.AddOrAggregateByTaxID(tNewTax);
            }

            return tResult;
        }

        /// <summary>
        /// Creates a new position from a given positon with the correct unit-price.
        /// </summary>
        /// <param name="pItemPosition"></param>
        /// <param name="pUnitPrice"></param>
        /// <param name="pCancellationCount"></param>
        /// <returns></returns>
        public static ATaxableItemPosition CreateNewPositionFromPosition(ATaxableItemPosition pItemPosition, decimal pUnitPrice, int pCancellationCount)
        {
            // Only PluPosition sources are handled. Any other ATaxableItemPosition throws
            // NotSupportedException.
            if (pItemPosition is PluPosition)
            {
                PluPosition tPosition = (pItemPosition as PluPosition);
                // The source is copied through the copy constructor. SetPrice is then called once
                // per tax rate of the source, with the count negated: 3 cancelled gives -3 at the
                // given unit price. A source with no tax rates returns the copy without calling
                // SetPrice.
                PluPosition tResult = new PluPosition(tPosition);
                foreach (RegistrationReceiptTaxRate tTax in tPosition.Taxrates)
                {
                    tResult.SetPrice(pCancellationCount * -1, pUnitPrice, tTax.TaxID);
                }

                return tResult;
            }
            throw new NotSupportedException();
        }

        /// <summary>
        /// Converts a given onliner to a RegistrationReceiptCancelPosition
        /// </summary>
        /// <param name="pRecord">Contains information of the cancelled position. </param>
        /// <param name="pPositions">Contains all positions of the current receipt</param>
        /// <returns>RegistrationReceiptCancelPosition cointaining all information of a receiptcanelling, otherwise null</returns>
        /// <exception cref="ArgumentNullException"></exception>
        public static ACancelPosition Record2CancelPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException("pRecord");
            }

            ACancelPosition tResult = null;
            // The text is lowercased before matching, so "Bon Storno" and "BON STORNO" both match.
            // Any description that does not contain "bon storno" returns null.
            string tPositionDescription = pRecord.Content.GetContentAsString(1).ToLower();
            decimal tAmount = pRecord.Content.GetContentAsDecimal(2);
            if (tPositionDescription.Contains("bon storno"))
            {
                tResult = new RegistrationReceiptCancelPosition() { CanceledPositions = new RegistrationReceiptPositionList(), Taxrates = new TaxrateList() };
                // With a position list, every position so far is cancelled and the amount is their
                // negated total, so positions totalling 12.40 give -12.40; tax rates are then
                // derived from those positions. Without a list, field 2 becomes the amount exactly
                // as read, not negated, and Taxrates stays an empty list.
                if (pPositions != null)
                {
                    tResult.CanceledPositions.AddRange(pPositions);
                    decimal tTotalAmount = pPositions.GetTotalAmount(false);
                    tResult.Amount = tTotalAmount * decimal.MinusOne;
                    tResult.SetTaxratesByCanceledPositions();
                }
                else
                {
                    // If there no position reference at all the amount is billed from the amount-value.
                    tResult.Amount = tAmount;
                }

                tResult.PositionText = "Receipt-cancel";
            }

            return tResult;
        }

        /// <summary>
        /// Converts a given P1P2BasedRecord to a PluOffertPosition
        /// </summary>
        /// <param name="pRecord">To be converted</param>
        /// <param name="pPositions">Is used if the given Record has no price.</param>
        /// <returns>Converted PluOffertPosition</returns>
        public static PluOffertPosition Record2PromoPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            PluOffertPosition tResult = new PluOffertPosition();
            long tItemID = pRecord.Content.GetContentAsLong(0);
            string tItemName = pRecord.Content.GetContentAsString(1);
            // The "Promo: " prefix ends up in the item's name as well as in the position text.
            tItemName = "Promo: " + tItemName;
            decimal tMultiplier = pRecord.Content.GetContentAsDecimal(2);
            decimal tUnitPrice = 0;
            decimal tAmount = 0;
            // Records with 6, 8 or 9 fields carry their own price, read from fields 3 and 4.
            // Records of any other length are treated as reduced when earlier positions exist, and
            // their price is taken from those positions.
            if (pPositions != null && pPositions.Count > 0 && pRecord.Content.Count != 6 && pRecord.Content.Count != 8 && pRecord.Content.Count != 9)
            {
                // If the reduced version of the record is passed the unit-price gets taken from the referencing positions.
                // Check for the unit-price
                PluPosition tPositionWithPrice = (pPositions.GetLastPositionByType(typeof(PluPosition)) as PluPosition);
                // Starts with the newest PluPosition on the receipt. That choice is replaced by
                // the last PluPosition whose item ID matches, so a matching sale wins over a more
                // recent unrelated one.
                RegistrationReceiptPositionList tPluPosition = pPositions.GetPositionsByType(typeof(PluPosition), false);
                if (tPluPosition != null)
                {
                    foreach (ARegistrationReceiptPosition tPosition in tPluPosition)
                    {
                        PluPosition tSinglePosition = tPosition as PluPosition;
                        if (tSinglePosition != null && tSinglePosition.Item != null && tItemID == tSinglePosition.Item.ID)
                        {
                            tPositionWithPrice = tSinglePosition;
                        }
                    }
                }

                if (tPositionWithPrice != null)
                {
                    tUnitPrice = tPositionWithPrice.UnitPrice;
                }
                // If no PluPosition exists, the unit price stays 0 and so does the amount.
                // Otherwise the amount is price times multiplier, e.g. 1.99 × 2 gives 3.98.
                tAmount = tUnitPrice * tMultiplier;
            }
            else
            {
                // Also reached for a reduced record when no earlier positions exist, in which case
                // fields 3 and 4 are read anyway.
                tAmount = pRecord.Content.GetContentAsDecimal(4);
                tUnitPrice = pRecord.Content.GetContentAsDecimal(3);
            }
            List<int> tTaxIDs = pRecord.Content.GetContentAsSingleNumbers(5);
            Plu tItem = new Plu() { ID = tItemID, Name = tItemName };

            tResult.PositionText = tItemName;
            tResult.Multiplier = tMultiplier;
            tResult.Amount = tAmount;
            tResult.UnitPrice = tUnitPrice;
            tResult.Taxrates = CreateTaxRatesFromIds(tTaxIDs, tAmount);
            tResult.Item = tItem;
            // Only 8-field records carry a group: field 6 is its name and field 7 its ID. The same
            // pair is used to build the item's department.
            if (pRecord.Content.Count == 8)
            {
                tItem.BelongsToGroupID = pRecord.Content.GetContentAsInt(7);
                tItem.BelongsToGroupName = pRecord.Content.GetContentAsString(6);
                tItem.BelongsToDepartment = new Department(tItem.BelongsToGroupID, tItem.BelongsToGroupName);
            }
            return tResult;
        }

        /// <summary>
        /// Converts a given P1P2BasedRecord to a ChargeDiscountPosition
        /// </summary>
        /// <param name="pRecord">To be converted</param>
        /// <param name="pPositions">The prior positions. From these positions the taxrates will be extracted to be set in the new position.</param>
        /// <returns>Converted ChargeDiscountPosition</returns>
        public static ChargeDiscountPosition Record2ChargeDiscount(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            // The value type starts as Percent. A content type outside the four handled below
            // leaves Scope unassigned and no affected positions, and only the position text is
            // filled.
            ChargeDiscountPosition tResult = new ChargeDiscountPosition() { AffectedPositions = new RegistrationReceiptPositionList(), ChargeDiscountValueType = ChargeDiscountValueType.Percent };
            if (pRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
            {
                tResult.Scope = ChargeDiscountScope.Item;
                // For a percentage on an item, field 3 is the percentage and field 4 the amount.
                decimal tPercentage = pRecord.Content.GetContentAsDecimal(3);
                decimal tAmount = pRecord.Content.GetContentAsDecimal(4);
                tResult.Amount = tAmount;
                // The affected position is the newest one that is not itself a charge or discount.
                // It is null when there is no such position.
                ARegistrationReceiptPosition tAffectedPosition = GetChargeDiscountedPosition(pPositions);
                tResult.AffectedPositions.Add(tAffectedPosition);
                // Sets the discount value
                decimal tOriginalAmount = tResult.AffectedPositions.GetTotalAmount(false);
                // A positive amount against a positive item total with a negative percentage turns
                // the percentage positive. For example, amount 1.00, percentage -10 and item total
                // 10.00 give 10, and the amount itself is kept.
                if (tAmount > decimal.Zero && tPercentage < decimal.Zero && tOriginalAmount > decimal.Zero)
                {
                    tPercentage *= decimal.MinusOne;
                }
                tResult.SetChargeDiscountValue(tPercentage, ChargeDiscountValueType.Percent);
                tResult.SetTaxrateByAffectedPositions();
            }
            else if (pRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                tResult.Scope = ChargeDiscountScope.Item;
                // For an absolute value on an item, field 3 is used both as the amount and as the
                // absolute value.
                decimal tAbsoluteAmount = pRecord.Content.GetContentAsDecimal(3);
                tResult.Amount = tAbsoluteAmount;
                ARegistrationReceiptPosition tAffectedPosition = GetChargeDiscountedPosition(pPositions);
                tResult.AffectedPositions.Add(tAffectedPosition);
                tResult.SetChargeDiscountValue(tAbsoluteAmount, ChargeDiscountValueType.Absolute);
                tResult.SetTaxrateByAffectedPositions();
            }
            else if (pRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnSum)
            {
                tResult.Scope = ChargeDiscountScope.Sum;
                // For a percentage on the sum, field 1 is the text, field 2 the percentage and
                // field 3 the amount.
                string tPositionDescription = pRecord.Content.GetContentAsString(1);
                decimal tDiscountValue = pRecord.Content.GetContentAsDecimal(2);
                decimal tAmount = pRecord.Content.GetContentAsDecimal(3);
                if (pPositions != null)
                {
                    // Add all positions except charge/discounts bound to the sum
                    foreach (ARegistrationReceiptPosition tPosition in pPositions)
                    {
                        // Only charges and discounts scoped to the sum are left out, so item-level
                        // charges and discounts stay in the base.
                        if (!(tPosition is ChargeDiscountPosition tChargeDiscount) || tChargeDiscount.Scope != ChargeDiscountScope.Sum)
                        {
                            tResult.AffectedPositions.Add(tPosition);
                        }
                    }
                    // Sets the discount value
                    decimal tOriginalAmount = tResult.AffectedPositions.GetTotalAmount(false);
                    // Here the amount is negated, not the percentage: amount 2.00 with -10 on a
                    // base of 20.00 becomes -2.00.
                    if (tAmount > decimal.Zero && tDiscountValue < decimal.Zero && tOriginalAmount > decimal.Zero)
                    {
                        tAmount *= decimal.MinusOne;
                    }
                }
                // Without a position list, the amount is kept as read and no positions are
                // affected.
                tResult.Amount = tAmount;
                tResult.SetChargeDiscountValue(tDiscountValue, ChargeDiscountValueType.Percent);
                tResult.SetTaxrateByAffectedPositions();
                tResult.PositionText = tPositionDescription;
            }
            else if (pRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum)
            {
                tResult.Scope = ChargeDiscountScope.Sum;
                string tPositionDescription = pRecord.Content.GetContentAsString(1);
                decimal tDiscountValue;
                decimal tAmount;
                // The field count picks the layout. With 3 fields the amount is at 2 and the value
                // is 0; with 4 fields the value is at 2 and the amount at 3; any other count sets
                // both to 0.
                if (pRecord.Content.Count == 3)
                {
                    tDiscountValue = 0;
                    tAmount = pRecord.Content.GetContentAsDecimal(2);
                }
                else if (pRecord.Content.Count == 4)
                {
                    tDiscountValue = pRecord.Content.GetContentAsDecimal(2);
                    tAmount = pRecord.Content.GetContentAsDecimal(3);
                }
                else
                {
                    tDiscountValue = 0;
                    tAmount = 0;
                }
                if (pPositions != null)
                {
                    // Add all positions except charge/discounts bound to the sum
                    foreach (ARegistrationReceiptPosition tPosition in pPositions)
                    {
                        if (!(tPosition is ChargeDiscountPosition tChargeDiscount) || tChargeDiscount.Scope != ChargeDiscountScope.Sum)
                        {
                            tResult.AffectedPositions.Add(tPosition);
                        }
                    }
                    // Sets the discount value
                    decimal tOriginalAmount = tResult.AffectedPositions.GetTotalAmount(false);
                    // With a 3-field record the value is 0, so this sign flip never applies to it.
                    if (tAmount > decimal.Zero && tDiscountValue < decimal.Zero && tOriginalAmount > decimal.Zero)
                    {
                        tAmount *= decimal.MinusOne;
                    }
                }
                // Prior versions didnt have the possibility of having an absolute discount value that wasnt valued as zero.
                tResult.SetChargeDiscountValue(tAmount, ChargeDiscountValueType.Absolute);
                // The absolute value is the amount after any sign flip, so value and amount always
                // match. The value read from the record only decides the sign.
                tResult.Amount = tAmount;
                tResult.SetTaxrateByAffectedPositions();
                tResult.PositionText = tPositionDescription;
            }
            // Replaces any text set in the branches above with "<value> <value type> <scope>"; a
            // percentage on the sum, for example, ends in "Percent Sum".
            tResult.PositionText = GetPostiionTextFromChargeDiscountPosition(tResult);
            return tResult;
        }

        private static string GetPostiionTextFromChargeDiscountPosition(ChargeDiscountPosition pPosition)
        {
            if (pPosition == null)
            {
                return "";
            }
            return pPosition.ChargeDiscountValue.ToString() + " " + pPosition.ChargeDiscountValueType.ToString() + " " + pPosition.Scope.ToString();
        }

        private static ARegistrationReceiptPosition GetChargeDiscountedPosition(RegistrationReceiptPositionList pPositions)
        {
            // Walks backward from the newest position and returns the first one that is not a
            // ChargeDiscountPosition, or null if all are. The list itself must not be null.
            for (int tI = pPositions.Count - 1; tI >= 0; tI--)
            {
                ARegistrationReceiptPosition tPosition = pPositions[tI];
                if (!(tPosition is ChargeDiscountPosition))
                {
                    return tPosition;
                }
            }
            return null;
        }

        /// <summary>
        /// Converts a given P1P2BasedRecord to a RowCancelPosition
        /// </summary>
        /// <param name="pRecord">To be converted</param>
        /// <param name="pPositions">Taking all previous positions</param>
        /// <returns>Converted RowCancelPosition</returns>
        public static RowCancelPosition Record2CanceledPluPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            RowCancelPosition tResult = new RowCancelPosition();

            // The record is parsed as a full sale line, so the field layout and exceptions of
            // Record2PluPosition apply. Its amount and tax rates are copied without changing their
            // sign.
            PluPosition tPosition = Record2PluPosition(pRecord);
            if (tPosition != null)
            {
                if (tResult.CanceledPositions == null)
                {
                    tResult.CanceledPositions = new RegistrationReceiptPositionList();
                }
                tResult.Amount = tPosition.Amount;
                if (tResult.Taxrates == null)
                {
                    tResult.Taxrates = new TaxrateList();
                }
                if (tPosition.Taxrates != null)
                {
                    tResult.Taxrates.AddOrAggregateByTaxID(tPosition.Taxrates);
                }
                tResult.CanceledPositions.Add(tPosition);
            }
            // The text uses the item's ToString result, not its Name.
            tResult.PositionText = "RowCancel " + tPosition.Item?.ToString();

            return tResult;
        }

        /// <summary>
        /// Converts a given P1P2BasedRecord to a PluPosition
        /// </summary>
        /// <param name="pRecord">To be converted</param>
        /// <returns>Converted PluPosition</returns>
        /// <exception cref="ArgumentNullException">If pRecord is null</exception>
        /// <exception cref="ArgumentException">If inner contents are not matching to the requirements</exception>
        public static PluPosition Record2PluPosition(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException("pRecord");
            }

            if (pRecord.Content == null)
            {
                throw new ArgumentException();
            }

            // Fields 0 to 4 give ID, name, multiplier, unit price and amount in that order. Tax
            // rates come from the IDs in field 5.
            PluPosition tResult = new PluPosition()
            {
                Item = new Plu()
                {
                    ID = pRecord.Content.GetContentAsLong(0),
                    Name = pRecord.Content.GetContentAsString(1)
                },
                Multiplier = pRecord.Content.GetContentAsDecimal(2),
                UnitPrice = pRecord.Content.GetContentAsDecimal(3),
                Amount = pRecord.Content.GetContentAsDecimal(4)
            };
            List<int> tTaxIDs = pRecord.Content.GetContentAsSingleNumbers(5);
            tResult.Taxrates = CreateTaxRatesFromIds(tTaxIDs, tResult.Amount);
            if (tResult.Item != null)
            {
                tResult.PositionText = tResult.Item.Name;
            }
            // A 9-field record adds the department name at 6, its ID at 7 and the PLU type at 8.
            if (pRecord.Content.Count == 9)
            {
                // record with plu-type:
                string tDepartmentName = pRecord.Content.GetContentAsString(6);
                int tDepartmentID = pRecord.Content.GetContentAsInt(7);
                tResult.SetBelongsToDepartment(tDepartmentID, tDepartmentName);

                // Checks if the released object is a plu, if so the type of plu is read and converted to enum-value.
                if (tResult.Item is Plu tPlu)
                {
                    string tPluType = pRecord.Content.GetContentAsString(8);
                    try
                    {
                        // Parsing ignores case. An empty type keeps the PluType default, and a
                        // name that fails to parse falls back to Normal. Enum.Parse also accepts
                        // numeric text, so a number becomes that enum value even when no member
                        // has it.
                        if (!string.IsNullOrEmpty(tPluType))
                        {
                            tPlu.PluType = (PluType)System.Enum.Parse(typeof(PluType), tPluType, true);
                        }
                    }
                    catch (Exception)
                    {
                        tPlu.PluType = PluType.Normal;
                    }
                }
            }
            return tResult;
        }

        /// <summary>
        /// Converts a given P1P2BasedRecord to a PartialReceiptTotalPosition
        /// </summary>
        /// <param name="pResult">To be converted</param>
        /// <returns>Converted PartialReceiptTotalPosition</returns>
        public static PartialReceiptTotalPosition RecordToTotalPartialReceiptTotalPosition(RecordContent pResult)
        {
            // Only field 1 is read, as the subtotal amount. No text or tax rates are set.
            return new PartialReceiptTotalPosition() { Amount = pResult.GetContentAsDecimal(1) };
        }
    }
}
