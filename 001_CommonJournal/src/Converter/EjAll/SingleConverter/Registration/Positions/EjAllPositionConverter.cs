/*
 * Converts single P1P2BasedRecord entries into receipt positions: sales, returns, instant, row and
 * receipt cancels, promotions, charges and discounts, and partial totals. Most converters read
 * content by field index: 0 item ID, 1 name, 2 multiplier, 3 unit price, 4 total, 5 tax IDs, and
 * with eight fields also 6 and 7 as a group or department name and ID. Instant and receipt
 * cancels, promotions and charge/discounts also take the positions already converted for the
 * receipt, and derive prices, amounts or affected positions from them. Tax rate lists are built by
 * CreateTaxRatesFromIds, which fills rates from the static
 * DirectRegistrationReceiptConverter.LastTaxDefinitions, so those definitions must be loaded first
 * for rates to be set.
 */
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PartialReceiptTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.Converter.Producer.COO;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems;
using Common_Journal.JournalModels.Tables.Cashflow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration.Positions
{
    public static class EjAllPositionConverter
    {
        /// <summary>
        /// Builds a return from the record's own fields only, without looking at earlier positions.
        /// The total in field 4 is kept with the sign the record has.
        /// </summary>
        public static ReturnPosition Record2ReturnPosition(P1P2BasedRecord pRecord)
        {
            ReturnPosition returnPosition = new ReturnPosition();
            long id = pRecord.Content.GetContentAsLong(0);
            string name = pRecord.Content.GetContentAsString(1);
            decimal multi = pRecord.Content.GetContentAsDecimal(2);
            decimal unitPrice = pRecord.Content.GetContentAsDecimal(3);
            // Only the unit price is forced positive. For example, a unit price of -2.50 becomes
            // 2.50, while a total of -5.00 stays -5.00.
            if (unitPrice < 0)
            {
                unitPrice *= -1;
            }

            decimal totalAmount = pRecord.Content.GetContentAsDecimal(4);
            List<int> taxIds = pRecord.Content.GetContentAsSingleNumbers(5);

            Plu plu = new Plu()
            {
                ID = id,
                Name = name,
            };

            returnPosition.Item = plu;
            returnPosition.Multiplier = multi;
            returnPosition.UnitPrice = unitPrice;
            returnPosition.Amount = totalAmount;
            // The tax lines use the record's total as their gross amount, so they carry the same
            // sign as the total.
            returnPosition.Taxrates = CreateTaxRatesFromIds(taxIds, totalAmount);
            returnPosition.PositionText = "Rücknahme: ";
            if (returnPosition.Item != null)
            {
                returnPosition.PositionText += " " + returnPosition.Item.Name;
            }

            return returnPosition;
        }

        /// <summary>
        /// Builds one tax line for a gross amount. The rate is copied from LastTaxDefinitions only
        /// when those definitions are loaded and contain pTaxID; otherwise Rate is left as the new
        /// object has it.
        /// </summary>
        private static RegistrationReceiptTaxRate CreateTaxRate(decimal pAmount, int pTaxID)
        {
            RegistrationReceiptTaxRate ret = new RegistrationReceiptTaxRate()
            {
                GrossAmount = pAmount,
                TaxID = pTaxID,
            };
            if (DirectRegistrationReceiptConverter.LastTaxDefinitions != null)
            {
                RegistrationReceiptTaxRate record = DirectRegistrationReceiptConverter.LastTaxDefinitions.GetRateByID(pTaxID);
                if (record != null)
                {
                    ret.Rate = record.Rate;
                }
            }

            return ret;
        }

        /// <summary>
        /// Cancels a number of units of an item registered earlier in the same receipt. The price
        /// is taken from that earlier position and not from the record.
        /// </summary>
        public static InstantCancelPosition Record2InstantCancelPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException(nameof(pRecord));
            }

            InstantCancelPosition returnPosition = new InstantCancelPosition()
            {
                CanceledPositions = new RegistrationReceiptPositionList(),
            };

            // In this layout, field 2 is read as a whole count of canceled units, not as a decimal
            // multiplier.
            int cancelCount = pRecord.Content.GetContentAsInt(2);
            long id = pRecord.Content.GetContentAsLong(0);
            string name = pRecord.Content.GetContentAsString(1);
            List<int> taxIds = pRecord.Content.GetContentAsSingleNumbers(5);


            if (pPositions != null)
            {
                // The earlier position is looked up by item ID. If it is not found, no canceled
                // position is added and Amount keeps the value it was created with.
                ATaxableItemPosition lastPosition = pPositions.GetItemPositionByItemID(id);
                if (lastPosition != null)
                {
                    var positionUnitPrice = lastPosition.UnitPrice;
                    returnPosition.CanceledPositions = new RegistrationReceiptPositionList();
                    // The copy gets the negated count. For example, a cancel count of 2 becomes a
                    // multiplier of -2 at the earlier unit price.
                    ATaxableItemPosition clone = CreateNewPositionFromPosition(lastPosition, positionUnitPrice, cancelCount);
                    returnPosition.CanceledPositions.Add(clone);
                    // The amount is recomputed from the earlier unit price and the record's own
                    // total is not used. For example, 3 canceled at 1.20 gives -3.60.
                    var cancelPositionAmount = positionUnitPrice * cancelCount * -1;
                    returnPosition.Amount = cancelPositionAmount;
                }
            }

            // The tax lines are built from the recomputed amount, so they follow the earlier unit
            // price rather than any amount in the record.
            returnPosition.Taxrates = CreateTaxRatesFromIds(taxIds, returnPosition.Amount);
            returnPosition.PositionText = "Zeilen-storno: " + name;

            return returnPosition;
        }

        /// <summary>
        /// Creates one tax line per tax ID, and each line carries the whole pAmount as its gross
        /// amount. For example, IDs [1, 2] with 10.00 give two lines of 10.00 each. Repeated IDs
        /// are merged by AddOrAggregateByTaxID.
        /// </summary>
        private static TaxrateList CreateTaxRatesFromIds(List<int> pTaxIDs, decimal pAmount)
        {
            TaxrateList ret = new TaxrateList();
            // A null list always falls back to tax ID 0. An empty list falls back to 0 only when
            // the amount is nonzero. An empty list with a zero amount gives an empty TaxrateList.
            if (pTaxIDs == null || (pTaxIDs.Count < 1 && pAmount != 0))
            {
                // sometimes we didn't get any taxrates...
                if (pTaxIDs == null)
                {
                    pTaxIDs = new List<int>();
                }
                // When the caller passed an empty list, the 0 is added to that same list object.
                pTaxIDs.Add(0);
            }
            foreach (int taxId in pTaxIDs)
            {
                RegistrationReceiptTaxRate taxRate = CreateTaxRate(pAmount, taxId);
                ret.AddOrAggregateByTaxID(taxRate);
            }

            return ret;
        }

        /// <summary>
        /// Copies a PLU position and gives it a negated count at the given unit price, so that it
        /// can stand as the canceled part of an earlier line.
        /// </summary>
        public static ATaxableItemPosition CreateNewPositionFromPosition(ATaxableItemPosition pItemPosition, decimal pUnitPrice, int pCancellationCount)
        {
            if (pItemPosition is PluPosition)
            {
                PluPosition pluItemPosition = pItemPosition as PluPosition;
                PluPosition newPositionPosition = new PluPosition(pluItemPosition);
                foreach (var taxRate in pluItemPosition.Taxrates)
                {
                    // SetPrice is called once for each tax ID of the source position, using the
                    // same negated count and unit price each time.
                    newPositionPosition.SetPrice(pCancellationCount * -1, pUnitPrice, taxRate.TaxID);
                }
                return newPositionPosition;
            }
            else
            {
                // Only PluPosition sources can be copied; every other position type ends here with
                // an exception.
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Handles a whole-receipt cancel. The record's name decides the kind of cancel, and the
        /// earlier positions, when given, decide the amount.
        /// </summary>
        public static ACancelPosition Record2CancelPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException(nameof(pRecord));
            }
            ACancelPosition returnPosition;
            string name = pRecord.Content.GetContentAsString(1).ToLower();
            decimal totalAmount = pRecord.Content.GetContentAsDecimal(2);

            // The name is lower-cased before the check, so "Bon Storno" also matches. Any other
            // name throws.
            if (name.Contains("bon storno"))
            {
                returnPosition = new RegistrationReceiptCancelPosition()
                {
                    CanceledPositions = new RegistrationReceiptPositionList(),
                    Taxrates = new TaxrateList()
                };
                if (pPositions != null)
                {
                    // Every earlier position is listed as canceled, and the amount is their
                    // negated sum. For example, positions totalling 12.40 give -12.40, and the tax
                    // lines are then derived from those positions.
                    returnPosition.CanceledPositions.AddRange(pPositions);
                    var previousPositionsTotalAmount = pPositions.GetTotalAmount();
                    returnPosition.Amount = previousPositionsTotalAmount * -1;
                    returnPosition.SetTaxratesByCanceledPositions();
                }
                else
                {
                    // With no earlier positions, the total in field 2 is used exactly as the
                    // record gives it.
                    returnPosition.Amount = totalAmount;
                }
                returnPosition.PositionText = "Receipt-cancel";
            }
            else
            {
                throw new NotImplementedException();
            }
            return returnPosition;
        }

        /// <summary>
        /// Builds a promotion line for an item. The item name gets the "Promo: " prefix.
        /// </summary>
        public static PluOffertPosition Record2PromoPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            PluOffertPosition returnPosition = new PluOffertPosition();
            long itemID = pRecord.Content.GetContentAsLong(0);
            string itemName = pRecord.Content.GetContentAsString(1);
            itemName = "Promo: " + itemName;
            decimal multi = pRecord.Content.GetContentAsDecimal(2);
            decimal unitPrice = 0;
            decimal totalAmount = 0;
            // The price is taken from earlier positions only when there are some and the record
            // has neither 6 nor 8 fields. In every other case, the record's own fields 3 and 4 are
            // used.
            if (pPositions != null && pPositions.Count > 0 && pRecord.Content.Count!=6 && pRecord.Content.Count!=8)
            {
                // The last PLU position of any item is the fallback. The loop below replaces it
                // with the last PLU position whose item ID matches, since later matches overwrite
                // earlier ones.
                PluPosition lastPluPosition = pPositions.GetLastPositionByType(typeof(PluPosition)) as PluPosition;
                var itemPositions = pPositions.GetPositionsByType(typeof(PluPosition), false);
                if (itemPositions != null)
                {
                    PluPosition singlePosition;
                    foreach (ARegistrationReceiptPosition position in itemPositions)
                    {
                        singlePosition = position as PluPosition;
                        if (singlePosition != null && singlePosition.Item != null)
                        {
                            if (itemID == singlePosition.Item.ID)
                            {
                                lastPluPosition = singlePosition;
                            }
                        }
                    }
                }
                if (lastPluPosition != null)
                {
                    unitPrice = lastPluPosition.UnitPrice;
                }
                // For example, an earlier price of 2.50 with a multiplier of -1 gives -2.50. If no
                // PLU position exists, the price and the total both stay 0.
                totalAmount = unitPrice * multi;
            }
            else
            {
                totalAmount = pRecord.Content.GetContentAsDecimal(4);
                unitPrice = pRecord.Content.GetContentAsDecimal(3);
            }
            List<int> taxIds = pRecord.Content.GetContentAsSingleNumbers(5);
            Plu plu = new Plu()
            {
                ID = itemID,
                Name = itemName,
            };
            returnPosition.Multiplier = multi;
            returnPosition.Amount = totalAmount;
            returnPosition.UnitPrice = unitPrice;
            returnPosition.Taxrates = CreateTaxRatesFromIds(taxIds, totalAmount);
            returnPosition.Item = plu;
            // With eight fields, fields 6 and 7 are stored as the group this promotion belongs to.
            if (pRecord.Content.Count == 8)
            {
                returnPosition.BelongsToGroupID = pRecord.Content.GetContentAsInt(7);
                returnPosition.BelongsToGroupName = pRecord.Content.GetContentAsString(6);
            }

            return returnPosition;
        }

        /// <summary>
        /// Turns a charge or discount record into a position. The record's content type decides
        /// whether it applies to one item or to the subtotal, and whether it is a percentage or an
        /// absolute value.
        /// </summary>
        public static ChargeDiscountPosition Record2ChargeDiscount(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            ChargeDiscountPosition returnPosition = new ChargeDiscountPosition()
            {
                AffectedPositions = new RegistrationReceiptPositionList(),
                ChargeDiscountValueType = ChargeDiscountValueType.Percent
            };

            // For an item percentage, field 3 holds the percent and field 4 holds the resulting
            // amount.
            if (pRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
            {
                returnPosition.Scope = ChargeDiscountScope.Item;
                decimal percent = pRecord.Content.GetContentAsDecimal(3);
                var totalAmount = pRecord.Content.GetContentAsDecimal(4);
                returnPosition.Amount = totalAmount;
                // The affected position is the latest earlier position that is not itself a
                // charge/discount. pPositions must not be null on this path.
                ARegistrationReceiptPosition positionToTake = GetChargeDiscountedPosition(pPositions);
                returnPosition.AffectedPositions.Add(positionToTake);
                var affectedAmount = returnPosition.AffectedPositions.GetTotalAmount();
                // A negative percent with a positive total on a positive position is flipped to
                // positive. For example, total 1.00, percent -10 and an affected amount of 10.00
                // give a stored percent of 10.
                if (totalAmount > 0 && percent < 0 && affectedAmount > 0) percent = percent * -1;
                returnPosition.SetChargeDiscountValue(percent, ChargeDiscountValueType.Percent);
                returnPosition.SetTaxrateByAffectedPositions();
            }
            else if (pRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
            {
                returnPosition.Scope = ChargeDiscountScope.Item;
                // For an item absolute value, field 3 is used both as the amount and as the
                // charge/discount value.
                decimal absolute = pRecord.Content.GetContentAsDecimal(3);
                returnPosition.Amount = absolute;
                ARegistrationReceiptPosition positionToTake = GetChargeDiscountedPosition(pPositions);
                returnPosition.AffectedPositions.Add(positionToTake);
                returnPosition.SetChargeDiscountValue(absolute, ChargeDiscountValueType.Absolute);
                returnPosition.SetTaxrateByAffectedPositions();
            }
            else if (pRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnSum)
            {
                // For a sum percentage, fields 1, 2 and 3 hold the text, the percent and the
                // amount.
                returnPosition.Scope = ChargeDiscountScope.Sum;
                string text = pRecord.Content.GetContentAsString(1);
                decimal percent = pRecord.Content.GetContentAsDecimal(2);
                var totalAmount = pRecord.Content.GetContentAsDecimal(3);
                if (pPositions != null)
                {
                    // Every earlier position counts toward the sum, including item-level charges
                    // and discounts. Only earlier sum-level charges and discounts are left out.
                    foreach (ARegistrationReceiptPosition position in pPositions)
                    {
                        if (position is ChargeDiscountPosition)
                        {
                            ChargeDiscountPosition positionChargeDiscount = position as ChargeDiscountPosition;
                            if (positionChargeDiscount.Scope == ChargeDiscountScope.Sum)
                            {
                                continue; //only sub-total!
                            }
                        }
                        returnPosition.AffectedPositions.Add(position);
                    }
                    var affectedAmount = returnPosition.AffectedPositions.GetTotalAmount();
                    // Here the amount is flipped to negative, not the percent. For example,
                    // percent -5 and total 2.00 over a positive subtotal store -2.00 with a
                    // percent of -5.
                    if (totalAmount > 0 && percent < 0 && affectedAmount > 0) totalAmount = totalAmount * -1;
                }
                returnPosition.Amount = totalAmount;
                returnPosition.SetChargeDiscountValue(percent, ChargeDiscountValueType.Percent);
                returnPosition.SetTaxrateByAffectedPositions();
                returnPosition.PositionText = text;
            }
            else if (pRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnSum)
            {
                returnPosition.Scope = ChargeDiscountScope.Sum;
                string text = pRecord.Content.GetContentAsString(1);
                decimal alreadyAbsolute = 0;
                decimal totalAmount = 0;
                // A three-field record holds only the total. A four-field record holds a signed
                // value in field 2 and the total in field 3. Any other count leaves both values at
                // 0.
                if (pRecord.Content.Count == 3)
                {
                    totalAmount = pRecord.Content.GetContentAsDecimal(2);
                }
                else if (pRecord.Content.Count == 4)
                {
                    //Absolut | Rabatt | Position-Summe(Summenrabatt) | GesamtBetrag
                    alreadyAbsolute = pRecord.Content.GetContentAsDecimal(2);
                    totalAmount = pRecord.Content.GetContentAsDecimal(3);
                }
                if (pPositions != null)
                {
                    foreach (ARegistrationReceiptPosition position in pPositions)
                    {
                        if (position is ChargeDiscountPosition)
                        {
                            ChargeDiscountPosition positionChargeDiscount = position as ChargeDiscountPosition;
                            if (positionChargeDiscount.Scope == ChargeDiscountScope.Sum)
                            {
                                continue; //only sub-total!
                            }
                        }
                        returnPosition.AffectedPositions.Add(position);
                    }
                    var affectedAmount = returnPosition.AffectedPositions.GetTotalAmount();
                    // The flip can only happen with four fields, because alreadyAbsolute stays 0
                    // for three fields. For example, -3.00 with a total of 3.00 over a positive
                    // subtotal gives -3.00.
                    if (totalAmount > 0 && alreadyAbsolute < 0 && affectedAmount > 0) totalAmount = totalAmount * -1;
                }
                returnPosition.SetChargeDiscountValue(totalAmount, ChargeDiscountValueType.Absolute);
                returnPosition.Amount = totalAmount;
                returnPosition.SetTaxrateByAffectedPositions();
                returnPosition.PositionText = text;
            }
            // This replaces any text set above, including the record's own text in the sum
            // branches. For a content type matched by no branch, it describes a position whose
            // values are still the defaults.
            returnPosition.PositionText = GetPostiionTextFromChargeDiscountPosition(returnPosition);

            return returnPosition;
        }

        /// <summary>
        /// Formats the value, the value type and the scope, separated by spaces. For example, a
        /// value of 10 gives "10 Percent Item".
        /// </summary>
        private static string GetPostiionTextFromChargeDiscountPosition(ChargeDiscountPosition pPosition)
        {
            if (pPosition == null) return "";
            return $"{pPosition.ChargeDiscountValue } {pPosition.ChargeDiscountValueType} {pPosition.Scope}";
        }

        /// <summary>
        /// Walks backward from the end of the list and returns the first position that is not a
        /// ChargeDiscountPosition. It returns null for an empty list or one holding only
        /// charge/discounts.
        /// </summary>
        private static ARegistrationReceiptPosition GetChargeDiscountedPosition(RegistrationReceiptPositionList pPositions)
        {
            for (int i = pPositions.Count - 1; i >= 0; i--)
            {
                ARegistrationReceiptPosition position = pPositions[i];
                if (position is ChargeDiscountPosition) continue;
                return position;
            }
            return null;
        }

        /// <summary>
        /// Parses the record as an ordinary PLU line and wraps it as a row cancel. The amount and
        /// the tax lines are copied with the signs the record has, and no negation is applied.
        /// </summary>
        public static RowCancelPosition Record2CanceledPluPosition(P1P2BasedRecord pRecord, RegistrationReceiptPositionList pPositions)
        {
            RowCancelPosition returnPosition = new RowCancelPosition();
            PluPosition pluPosition = Record2PluPosition(pRecord);
            // Record2PluPosition either returns a position or throws, so this branch always runs.
            if (pluPosition != null)
            {
                if (returnPosition.CanceledPositions == null)
                {
                    returnPosition.CanceledPositions = new RegistrationReceiptPositionList();
                }
                returnPosition.Amount = pluPosition.Amount;
                if (returnPosition.Taxrates == null)
                {
                    returnPosition.Taxrates = new TaxrateList();
                }
                if (pluPosition.Taxrates != null)
                {
                    returnPosition.Taxrates.AddOrAggregateByTaxID(pluPosition.Taxrates);
                }
                returnPosition.CanceledPositions.Add(pluPosition);
            }
            returnPosition.PositionText = "RowCancel " + pluPosition.Item;
            return returnPosition;
        }

        /// <summary>
        /// Maps fields 0 to 4 straight onto a PLU position, with no sign changes. A null record or
        /// null content throws before any field is read.
        /// </summary>
        public static PluPosition Record2PluPosition(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
            {
                throw new ArgumentNullException(nameof(pRecord));
            }
            if (pRecord.Content == null)
            {
                throw new ArgumentException();
            }
            PluPosition returnPosition = new PluPosition()
            {
                Item = new Plu()
                {
                    ID = pRecord.Content.GetContentAsLong(0),
                    Name = pRecord.Content.GetContentAsString(1),
                },
                Multiplier = pRecord.Content.GetContentAsDecimal(2),
                UnitPrice = pRecord.Content.GetContentAsDecimal(3),
                Amount = pRecord.Content.GetContentAsDecimal(4),
            };
            List<int> taxIds = pRecord.Content.GetContentAsSingleNumbers(5);
            // The tax lines use field 4, the total, as their gross amount.
            returnPosition.Taxrates = CreateTaxRatesFromIds(taxIds, returnPosition.Amount);
            if (returnPosition.Item != null)
            {
                returnPosition.PositionText = returnPosition.Item.Name;
            }
            // With eight fields, fields 6 and 7 set the department here, where promotions use the
            // same fields as a group.
            if (pRecord.Content.Count == 8)
            {
                string departmentName = pRecord.Content.GetContentAsString(6);
                int departmentID = pRecord.Content.GetContentAsInt(7);
                returnPosition.SetBelongsToDepartment(departmentID, departmentName);
            }
            return returnPosition;
        }

        /// <summary>
        /// Takes raw content rather than a whole record, and reads only the amount from field 1.
        /// </summary>
        public static PartialReceiptTotalPosition RecordToTotalPartialReceiptTotalPosition(RecordContent pResult)
        {
            return new PartialReceiptTotalPosition()
            {
                Amount = pResult.GetContentAsDecimal(1),
            };
        }
    }
}
