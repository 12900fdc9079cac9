/*
 * Turns one receipt's P1/P2-based records, a header record paired with its content records, into a
 * DirectRegistrationReceipt. Convert walks the records in order and dispatches on each record's
 * content type to private helpers that build item, charge/discount, cancel, return, link, tip and
 * offer positions, payment elements and tax rates. Several helpers read the positions collected so
 * far, so record order decides what a discount or cancel refers to, and cancel and return cases
 * move the loop index past the records they consume. After the loop, the receipt's tax rates are
 * merged into the static LastTaxDefinitions, which is shared by every call and applied to all
 * positions. Item records share a field layout: id, name, multiplier caption, unit price, total
 * and tax id.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common_Journal.Converter.IXNOVIK.General;
using Common_Journal.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.P1P2BasedModel.Log;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Department;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Department;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Offert;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.SubTotal;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.TakeOut;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;

namespace Common_Journal.Converter.IXNOVIK.Registration
{
	/// <summary>
	/// Holds no per-instance state; the only value kept between calls is LastTaxDefinitions, so the
	/// order in which receipts are converted can change their tax rates.
	/// </summary>
	public static class InvoiceConverter
	{
		/// <summary>
		/// Reads field 0 as the PLU id, 1 as the name, 2 as the multiplier caption and 3 as the
		/// price, and hands the price, the resolved multiplier and the field 5 tax id to SetPrice.
		/// Field 4 is not read here. Any exception while reading or parsing leaves a position whose
		/// text is "Corrupted plu-line", keeping whatever properties were set before the failure.
		/// </summary>
		private static PluPosition IXNOVIKPluToPluPosition(P1P2BasedRecord pPlu)
		{
			PluPosition result = new PluPosition();
			try
			{
				var id = pPlu.Content.GetContentAsLong(0);
				var name = pPlu.Content.GetContentAsString(1);
				var multiplicator = pPlu.Content.GetContentAsString(2);
				// The caption is kept as text for display, and its numeric value is what SetPrice
				// uses as the quantity.
				var value = ResolveMultiplicatorAsString(multiplicator);
				var amount = pPlu.Content.GetContentAsDecimal(3);
				var taxID = pPlu.Content.GetContentAsInt(5);

				result.Item = new Plu {Name = name, ID = id};
				result.MultiplierCaption = multiplicator;
				result.SetPrice(value ,amount,taxID);

				// Set only after every field parsed, so a text equal to the item name means the
				// line was read completely.
				result.PositionText = result.Item.Name;
			}
			catch (Exception)
			{
				result.PositionText = "Corrupted plu-line";
			}

			return result;
		}

		/// <summary>
		/// Builds a row cancel from the records that follow the line-cancel record, as gathered by
		/// GetCanceledRecordsFromLineCancel. Negative PLU and negative department records are
		/// parsed directly, a cancel reference rebuilds part of an already registered position with
		/// the same item id, and charge/discount records are rebuilt against the current positions.
		/// The cancel's amount is the sum of all canceled positions, and its taxes are taken from
		/// them with signs reversed so that it offsets them. Convert skips one record per canceled
		/// position afterwards.
		/// </summary>
		private static RowCancelPosition DoLineCancel(P1P2BasedRecord pLineCancelRecord,
			P1P2BasedRecordList pAllRecordsInReceipts, RegistrationReceiptPositionList pCurrentPositions)
		{
			RowCancelPosition result = new RowCancelPosition {CanceledPositions = new RegistrationReceiptPositionList()};
			P1P2BasedRecordList canceledRecords = GetCanceledRecordsFromLineCancel(pLineCancelRecord, pAllRecordsInReceipts);
            if (canceledRecords != null)
			{
				foreach (var canceledContent in canceledRecords)
				{
					if (canceledContent != null && canceledContent.Classification != null)
					{
						var classification = canceledContent.Classification;
                        if (classification.ContentType == P2ContentType.NegativePlu)
						{
							var posPlu = IXNOVIKPluToPluPosition(canceledContent);
							result.CanceledPositions.Add(posPlu);
						}
                        else if (classification.ContentType == P2ContentType.NegativeDepartment)
						{
							// Unlike the other item parsers, field 2 is read as a plain decimal
							// quantity here instead of going through the caption conversion.
							var value = canceledContent.Content.GetContentAsDecimal(2);
							var name = canceledContent.Content.GetContentAsString(1);
							var id = canceledContent.Content.GetContentAsLong(0);
							var amount = canceledContent.Content.GetContentAsDecimal(3);
                            var amount2 = canceledContent.Content.GetContentAsDecimal(4);
							var taxID = canceledContent.Content.GetContentAsInt(5);
                            if (amount == 0 || amount2 == 0)
                            {
                                result.PositionText = "corrupted line-cancel";
                            }

							var posDepartment = new DepartmentPosition
							{
								Item = new Department(id, name),
								Multiplier = value
							};
							// Booked the same way as a registered department line: the field 4
							// total goes under the field 5 tax id, and field 3 is the unit price.
							posDepartment.AddGrossTaxAmountByTaxID(amount2, taxID);
							posDepartment.UnitPrice = amount;
							posDepartment.Amount = amount2;

							result.CanceledPositions.Add(posDepartment);

							result.PositionText = "Zeilen-storno: " + posDepartment.Item.Name;
						}
                        else if (classification.ContentType == P2ContentType.CancelReference)
						{
							var value = canceledContent.Content.GetContentAsDecimal(2);
                            var id = canceledContent.Content.GetContentAsLong(0);
                            var amount = canceledContent.Content.GetContentAsDecimal(3);
                            var amount2 = canceledContent.Content.GetContentAsDecimal(4);
                            // A zero quantity or amount in a cancel reference skips the record
                            // entirely, so no position is added for it.
                            if (amount == 0 || amount2 == 0)
                            {
                                result.PositionText = "corrupted line-cancel";
                                continue;
                            }
                            // Looks up the position already on the receipt with the referenced
                            // item id. Only PLU and department positions are handled; any other
                            // result, including no match, throws NotImplementedException, which
                            // Convert catches and turns into a "corrupted line cancel"
                            // placeholder.
                            ATaxableItemPosition referencedPosition = pCurrentPositions.GetItemPositionByItemID(id);
                            ATaxableItemPosition newPosition;
                            if (referencedPosition is PluPosition)
                            {
                                // A new position of the same class is built from the referenced
                                // one; quantity, unit price, amount and taxes are then overwritten
                                // for the canceled part only.
                                newPosition = new PluPosition((referencedPosition as PluPosition));
                            }
                            else if (referencedPosition is DepartmentPosition)
                            {
                                newPosition = new DepartmentPosition((referencedPosition as DepartmentPosition));
                            }
                            else
                            {
                                throw new NotImplementedException();
                            }

						    newPosition.Multiplier = value;
						    newPosition.UnitPrice = referencedPosition.UnitPrice;
						    // Example: unit price 2.50 and a canceled quantity of 2 give an amount
						    // of 5.00, whatever the referenced line's own total was.
						    newPosition.Amount = referencedPosition.UnitPrice * value;

						    newPosition.Taxrates = new TaxrateList();
						    // The tax rates are scaled to the canceled quantity into a new list, so
						    // the later ReverseValues on the cancel position cannot change the
						    // referenced position's taxes.
						    if (referencedPosition.Taxrates != null)
						    {
						        // Share of the original quantity being canceled. Example:
						        // referenced quantity 4, canceled 1, so the share is 0.25 and a
						        // gross tax amount of 10.00 becomes 2.50. A referenced quantity of
						        // 0 gives a share of 0, so every copied rate is scaled to zero.
						        var canceledShare = referencedPosition.Multiplier != 0 ? value / referencedPosition.Multiplier : 0;
						        foreach (var referencedTax in referencedPosition.Taxrates)
						        {
						            var canceledTax = new RegistrationReceiptTaxRate(referencedTax);
						            canceledTax.Factorize(canceledShare);
						            canceledTax.Round();
						            newPosition.Taxrates.Add(canceledTax);
						        }
						    }

						    result.CanceledPositions.Add(newPosition);
                        }
                        else if (IsAnyChargeDiscountType(classification.ContentType))
						{
							// Rebuilt with the current positions, so its affected positions are
							// those registered before the line cancel, not the ones at the time of
							// the original discount.
							var posDiscountCharge = IXNOVIKContent2ChargeDiscountPosition(canceledContent, pCurrentPositions);
							if (posDiscountCharge.Taxrates != null && posDiscountCharge.Taxrates.Count == 1)
							{
								// For a canceled charge/discount with a single tax rate, the full
								// amount is put on that rate, replacing its computed share.
								posDiscountCharge.Taxrates[0].GrossAmount = posDiscountCharge.Amount;
							}

							result.CanceledPositions.Add(posDiscountCharge);
						}
					}
				}
			}
			if (result.CanceledPositions != null)
			{
				// Sum first, then derive the taxes from the same canceled positions, then reverse
				// the signs so the cancel offsets the canceled lines in the receipt totals.
				result.Amount = result.CanceledPositions.GetTotalAmount(false);
				result.SetTaxratesByCanceledPositions();
				result.Taxrates.ReverseValues();
			}
			// Only filled when no branch above wrote a text, for example when only PLU or
			// cancel-reference records were canceled.
			if (String.IsNullOrEmpty(result.PositionText))
			{
				result.PositionText = SetLineCancelText(result);
			}
			return result;
		}

		/// <summary>
		/// Cancels the whole receipt: every position registered so far is copied into the cancel,
		/// its amount is their negated total and its tax list is their per-rate copy with values
		/// reversed. Example: positions totalling 12.40 give an amount of -12.40. Convert stops
		/// reading records once this position is added.
		/// </summary>
		private static RegistrationReceiptCancelPosition IXNOVIKToReceiptCancelPosition(P1P2BasedRecord pContent,
			RegistrationReceiptPositionList pCanceldPositions)
		{
			var result = new RegistrationReceiptCancelPosition
			{
				PositionText = "Receipt-cancel",
				CanceledPositions = new RegistrationReceiptPositionList()
			};
			foreach (var canceledPosition in pCanceldPositions)
			{
				result.CanceledPositions.Add(canceledPosition, false);
			}

			result.Amount = result.CanceledPositions.GetTotalAmount(false)*-1;
			var reversedTaxes = result.CanceledPositions.GetTaxesByRateCopy();
			var ajustedTaxes = new TaxrateList(reversedTaxes);
			ajustedTaxes.ReverseValues();

			result.Taxrates = ajustedTaxes;

			return result;
		}

		/// <summary>
		/// Cancels the last item together with any link PLUs that follow it. Walking backwards,
		/// trailing LinkPluPositions are collected until the first other position, which is
		/// collected too and ends the walk. Example: positions [Plu A, Plu B, Link x, Link y] give
		/// [Link y, Link x, Plu B], in that reverse order. The amount is their negated total and
		/// the taxes are their per-rate copy reversed.
		/// </summary>
		private static InstantCancelPosition IXNOVIKToReceiptInstantCancelPostition(P1P2BasedRecord pContent,
			RegistrationReceiptPositionList pPositions)
		{
			var result = new InstantCancelPosition();
			if (pPositions == null)
			{
				throw new ArgumentNullException("pPositions");
			}
            
            result.PositionText = "Sofort-storno: ";

		    var lastPositions = new RegistrationReceiptPositionList();

            for (int i = pPositions.Count -1; i >= 0;i--)
            {
                var curPos = pPositions[i];
                if (curPos is LinkPluPosition)
                {
                    lastPositions.Add(curPos);
                }
                else
                {
                    lastPositions.Add(curPos);
                    break;
                }
            }

            string positionText = "";

            // One canceled position shows its own text; any other count, including zero when the
            // receipt had no positions, shows as "n pos".
            if (lastPositions.Count == 1)
            {
                var positionHolder = lastPositions[0];
                if (positionHolder != null)
                {
                    positionText = positionHolder.PositionText;
                }
            }
            else
            {
                positionText = lastPositions.Count + " pos";
            }

		    result.PositionText = "Sofort-storno: " + positionText;
	        result.CanceledPositions = lastPositions;

            result.Amount = result.CanceledPositions.GetTotalAmount(false) * -1;
            var reversedTaxes = result.CanceledPositions.GetTaxesByRateCopy();
            var ajustedTaxes = new TaxrateList(reversedTaxes);
            ajustedTaxes.ReverseValues();

			result.Taxrates = ajustedTaxes;

			return result;
		}

		/// <summary>
		/// Returns the record's field count minus one minus the given index, or 0 when the record
		/// or its content is missing. Example: 6 fields and index 1 give 4. Convert adds a subtotal
		/// only when this exceeds 2.
		/// </summary>
		private static int GetElementsLeft(P1P2BasedRecord pContent, int pIndex)
		{
			if (pContent == null || pContent.Content == null)
			{
				return 0;
			}

			return (pContent.Content.Count - 1) - pIndex;
		}

		/// <summary>
		/// Parses the returned record with the PLU or department parser, matching its content type
		/// with either sign, and copies item, quantity, amount, unit price, price level and taxes
		/// into a ReturnPosition. Any other type or a null record yields an empty return position
		/// without text.
		/// </summary>
		private static ReturnPosition IXNOVIKContentToReturnPostiion(P1P2BasedRecord pReturnedItem)
		{
			var result = new ReturnPosition();

			ATaxableItemPosition returnedItem = null;

			if (pReturnedItem != null && pReturnedItem.Classification != null)
			{
				switch (pReturnedItem.Classification.ContentType)
				{
                    case P2ContentType.Department:
						returnedItem = IXNOVIKDepartmentPositionToPosition(pReturnedItem);
						break;
                    case P2ContentType.NegativeDepartment:
						returnedItem = IXNOVIKDepartmentPositionToPosition(pReturnedItem);
						break;
                    case P2ContentType.Plu:
						returnedItem = IXNOVIKPluToPluPosition(pReturnedItem);
						break;
                    case P2ContentType.NegativePlu:
						returnedItem = IXNOVIKPluToPluPosition(pReturnedItem);
						break;
				}
			}

			if (returnedItem != null)
			{
				result.Item = returnedItem.Item;
				result.Multiplier = returnedItem.Multiplier;
				result.Amount = returnedItem.Amount;
				result.UnitPrice = returnedItem.UnitPrice;
				result.PriceLevel = returnedItem.PriceLevel;

				result.PositionText = "Rücknahme: " + result.Item.Name;
				result.Taxrates = returnedItem.Taxrates;
			}

			return result;
		}

		/// <summary>
		/// Splits a charge/discount over the tax rates of its affected positions. A percentual
		/// value becomes value/100; an absolute value is divided by the affected positions' total
		/// gross amount, so a zero total throws a division error that the caller's catch handles.
		/// Each affected rate yields a new rate with gross and net scaled and rounded to two
		/// decimals away from zero; TaxAmount is not set. Example: 10 percent on gross 20.00 and
		/// 10.00 with amount -3.00 gives -2.00 and -1.00.
		/// </summary>
		private static void SetPositionTaxes_ChargeDiscountPostiion(ChargeDiscountPosition pChargeDiscountPosition)
		{
			if (pChargeDiscountPosition == null)
			{
				return;
			}


			var posCharge = pChargeDiscountPosition;
		    var sign = 1;

		    // The sign of the computed amount decides whether the split is a charge or a discount.
		    if (posCharge.Amount < 0)
		    {
		        sign = -1;
		    }

			TaxrateList affectedTaxrates = posCharge.AffectedPositions.GetTaxesByRateCopy();

			if (affectedTaxrates != null)
			{
				decimal multiplier;
				if (posCharge.ChargeDiscountValueType == ChargeDiscountValueType.Percentual)
				{
					multiplier = posCharge.ChargeDiscountValue/100;
				}
				else
				{
					var totalAmount = affectedTaxrates.GetTotalGrossAmount();
					multiplier = posCharge.ChargeDiscountValue/totalAmount;
				}
                // The sign is applied only to a non-negative value, so a value that is already
                // negative is not flipped back to positive. Example: value -10 percent stays at a
                // multiplier of -0.10.
                if (posCharge.ChargeDiscountValue >= 0)
                {
                    multiplier *= sign;
                }
				posCharge.Taxrates = new TaxrateList();

				foreach (var affectedTax in affectedTaxrates)
				{
				    var newTax = new RegistrationReceiptTaxRate
				    {
				        GrossAmount = Math.Round(affectedTax.GrossAmount*multiplier, 2, MidpointRounding.AwayFromZero),
				        NetAmount = Math.Round(affectedTax.NetAmount*multiplier, 2, MidpointRounding.AwayFromZero),
				        Rate = affectedTax.Rate,
				        TaxID = affectedTax.TaxID
				    };
				    posCharge.Taxrates.Add(newTax);
				}
			}
		}

		/// <summary>
		/// Scope (item or sum) and value type (percentual or absolute) come from the content type.
		/// A percentual record has its value in field 1, with a trailing "%" stripped and parsed in
		/// invariant culture, and the amount in field 2. An absolute record's field 1 is both value
		/// and amount. Any exception leaves a position with the "corrupted" text and whatever was
		/// set before.
		/// </summary>
		private static ChargeDiscountPosition IXNOVIKContent2ChargeDiscountPosition(P1P2BasedRecord pContent,
			RegistrationReceiptPositionList pPositions)
		{
			var result = new ChargeDiscountPosition();
			try
			{
				P2ContentType contentType = pContent.Classification.ContentType;
				result.Scope = P1P2BasedModelQueryHelper.ChargeDiscountTypeToScope(contentType);
				result.ChargeDiscountValueType = P1P2BasedModelQueryHelper.ChargeDiscountTypeToValueType(contentType);

				if (result.ChargeDiscountValueType == ChargeDiscountValueType.Percentual)
				{
					var value = pContent.Content.GetContentAsString(1);
					if (!String.IsNullOrEmpty(value))
					{
						value = value.Replace("%", "");
						result.ChargeDiscountValue = Decimal.Parse(value, NumberStyles.Number,
							CultureInfo.InvariantCulture);
					}

					var amount = pContent.Content.GetContentAsString(2);
					if (!String.IsNullOrEmpty(amount))
					{
						result.Amount = Decimal.Parse(amount, NumberStyles.Number, CultureInfo.InvariantCulture);
					}
				}
				else if (result.ChargeDiscountValueType == ChargeDiscountValueType.Absolute)
				{
					var value = pContent.Content.GetContentAsDecimal(1);
					result.ChargeDiscountValue = value;
					result.Amount = value;
				}

				if (pPositions != null && pPositions.Count > 0)
				{
					result.AffectedPositions = new RegistrationReceiptPositionList();
					// Item scope affects only the last registered position; sum scope affects
					// every position so far, including earlier discounts, subtotals and cancels.
					if (result.Scope == ChargeDiscountScope.Item)
					{
						result.AffectedPositions.Add(pPositions[pPositions.Count - 1]);
					}
					else
					{
						foreach (var position in pPositions)
						{
							result.AffectedPositions.Add(position);
						}
					}
				}

				// "C" formats the value with the current thread culture's currency format, so the
				// text depends on the machine's culture settings.
				var curValueAsString = result.ChargeDiscountValueType == ChargeDiscountValueType.Absolute
					? result.ChargeDiscountValue.ToString("C")
					: result.ChargeDiscountValue + "%";
				var textAppendix = "";
				if (result.AffectedPositions != null && result.AffectedPositions.Count > 0)
				{
					textAppendix = "";
					if (result.AffectedPositions.Count == 1)
					{
						textAppendix = result.AffectedPositions[0].PositionText;
					}
					else
					{
						textAppendix = result.AffectedPositions.Count + " pos";
					}
				}

				// Sum-scoped charges/discounts get a " (ZWS)" suffix after the affected-position
				// text.
				if (result.Scope == ChargeDiscountScope.Sum)
				{
					textAppendix = textAppendix + " (ZWS)";
				}

				result.PositionText = curValueAsString + " " + textAppendix;
				SetPositionTaxes_ChargeDiscountPostiion(result);
				if (result.Taxrates != null)
				{
				    // The amount is replaced by the sum of the rounded per-rate gross amounts, so
				    // it can differ from the parsed amount by rounding cents. Example: rates of
				    // -2.00 and -1.00 give -3.00.
				    result.Amount = result.Taxrates.GetTotalGrossAmount();
				}
			}
			catch (Exception)
			{
				result.PositionText = "corrupted charge- /discount -line";
			}


			return result;
		}

		/// <summary>
		/// Tax definitions remembered across all Convert calls. Receipts without tax-rate records
		/// use the rates left here by earlier receipts, and the setter is public, so callers can
		/// reset it between journals.
		/// </summary>
		public static TaxrateList LastTaxDefinitions { get; set; }

		/// <summary>
		/// A 4-field record is read as tax id, net, tax and gross amounts, with the rate left at 0.
		/// A 5-field record also has a rate at field 3, with "%" stripped and parsed in invariant
		/// culture, before the gross amount at field 4; for example "19%" becomes 19. Any other
		/// field count yields a rate with every value zero.
		/// </summary>
		private static RegistrationReceiptTaxRate IXNOVIKContentToTaxrate(P1P2BasedRecord pContent)
		{
			var result = new RegistrationReceiptTaxRate();

			RecordContent content = pContent.Content;
			int taxID = 0;
			decimal rate = 0;
			decimal netAmount = 0;
			decimal taxAmount = 0;
			decimal grossAmount = 0;

			if (content.Count == 4)
			{
				taxID = content.GetContentAsInt(0);
				netAmount = content.GetContentAsDecimal(1);
				taxAmount = content.GetContentAsDecimal(2);
				grossAmount = content.GetContentAsDecimal(3);
			}
			else if (content.Count == 5)
			{
				taxID = content.GetContentAsInt(0);
				netAmount = content.GetContentAsDecimal(1);
				taxAmount = content.GetContentAsDecimal(2);
				var rateAsString = content.GetContentAsString(3);
				rateAsString = rateAsString.Replace("%", "");
				rate = Decimal.Parse(rateAsString, NumberStyles.Number, CultureInfo.InvariantCulture);
				grossAmount = content.GetContentAsDecimal(4);
			}

			result.TaxID = taxID;
			result.GrossAmount = grossAmount;
			result.TaxAmount = taxAmount;
			result.NetAmount = netAmount;
			result.Rate = rate;

			return result;
		}

		/// <summary>
		/// Text comes from field 0, and the amount is the total of the positions registered at this
		/// moment; SummedPositions is the receipt's own list object.
		/// </summary>
		private static SubTotalPosition IXNOVIKSubsumToSubTotalPosition(P1P2BasedRecord pContent,
			RegistrationReceiptPositionList pSummedPositions)
		{
			var result = new SubTotalPosition();
			var content = pContent.Content;
			result.SummedPositions = pSummedPositions;
			result.PositionText = content.GetContentAsString(0);
			result.Amount = result.SummedPositions.GetTotalAmount(false);

			return result;
		}

		/// <summary>
		/// Department and negative department records give a DepartmentPosition, and PLU, negative
		/// PLU and cancel-reference records give a PluPosition. In every case the item is built as
		/// a Department from fields 0 and 1, and the whole field 4 total is booked under the field
		/// 5 tax id.
		/// </summary>
		private static ATaxableItemPosition IXNOVIKItemPositionToTaxableItemPosition(P1P2BasedRecord pContent)
		{
			ATaxableItemPosition result = null;


			switch (pContent.Classification.ContentType)
			{
                case P2ContentType.Department:
                    result = new DepartmentPosition();
                    break;
                case P2ContentType.NegativeDepartment:
                    result = new DepartmentPosition();
                    break;
                case P2ContentType.Plu:
                    result = new PluPosition();
                    break;
                case P2ContentType.NegativePlu:
                    result = new PluPosition();
                    break;
                case P2ContentType.CancelReference:
                    result = new PluPosition();
                    break;
                case P2ContentType.TableNumber:
                    break;
                case P2ContentType.InvoiceNumber:
                    break;
                case P2ContentType.PaymentChange:
                    break;
			}

			RecordContent content = pContent.Content;
			long id = content.GetContentAsLong(0);
			string name = content.GetContentAsString(1);
			string multiplicator = content.GetContentAsString(2);
			decimal unitPrice = content.GetContentAsDecimal(3);
			decimal totalAmount = content.GetContentAsDecimal(4);
			int taxID = content.GetContentAsInt(5);
			decimal multiplicatorValue = ResolveMultiplicatorAsString(multiplicator);

			result.Item = new Department(id, name);
			result.UnitPrice = unitPrice;
			result.MultiplierCaption = multiplicator;
			result.Multiplier = multiplicatorValue;
			result.Amount = totalAmount;
			result.Taxrates = new TaxrateList();
			result.Taxrates.AddOrAggregateByTaxID(totalAmount, taxID);

			return result;
		}

		/// <summary>
		/// Fields: 0 id, 1 name (also the position text), 2 multiplier caption, 3 unit price, 4
		/// total, 5 tax id. The tax list starts empty and gets the whole total under that tax id,
		/// so each department line carries exactly one tax entry.
		/// </summary>
		private static DepartmentPosition IXNOVIKDepartmentPositionToPosition(P1P2BasedRecord pContent)
		{
			var result = new DepartmentPosition();

			RecordContent content = pContent.Content;
			long id = content.GetContentAsLong(0);
			string name = content.GetContentAsString(1);
			string multiplicator = content.GetContentAsString(2);
			decimal multiplicatorValue = ResolveMultiplicatorAsString(multiplicator);
			decimal unitPrice = content.GetContentAsDecimal(3);
			decimal totalAmount = content.GetContentAsDecimal(4);
			int taxID = content.GetContentAsInt(5);

			result.PositionText = name;
			result.Item = new Department(id, name);
			result.UnitPrice = unitPrice;
			result.MultiplierCaption = multiplicator;
			result.Multiplier = multiplicatorValue;
			result.Amount = totalAmount;
			result.Taxrates = new TaxrateList();
			result.Taxrates.AddOrAggregateByTaxID(totalAmount, taxID);

			return result;
		}

		/// <summary>
		/// A single conversion point, so that every parser in this class turns multiplier captions
		/// into quantities the same way.
		/// </summary>
		private static decimal ResolveMultiplicatorAsString(String pMultiplicatorAsString)
		{
			return ConvertHelper.MultiplierCaptionToDecimal(pMultiplicatorAsString);
		}

		/// <summary>
		/// pHeaderContentPair holds the receipt's header record and its content records in journal
		/// order. pHeader becomes the receipt header and is passed to the payment converters;
		/// FreeNumber records also write into it, so it must be non-null when such a record
		/// appears. Exceptions from unsupported record types and FreeNumber parsing propagate to
		/// the caller; failures in return and line-cancel records are caught per record.
		/// </summary>
		public static DirectRegistrationReceipt Convert(
			KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, bool pIsCanceled = false, ReceiptHeader pHeader = null)
		{
			var result = new DirectRegistrationReceipt
			{
				Header = pHeader,
				Positions = new RegistrationReceiptPositionList(),
				Taxes = new TaxrateList(),
				ReceiptPayment = new ReceiptPayment
				{
					Elements = new PaymentElementList()
				}
			};

		    if (pHeaderContentPair.Key.GetReceiptNumber() == 697)
		    {
		        Console.WriteLine();
		    }

		    for (int i = 0; i < pHeaderContentPair.Value.Count; i++)
			{
				// Once a receipt cancel has been added, all later records are ignored.
				if (result.Canceled)
				{
					break;
				}

				var content = pHeaderContentPair.Value[i];

				switch (content.Classification.ContentType)
				{
					case P2ContentType.Unknown:
						break;
					case P2ContentType.Header:
						break;

					case P2ContentType.Checksum:
				        result.CheckSum = ChecksumConverter.Convert(content);
						break;

                    // Subtotal records are kept only when GetElementsLeft reports more than two.
                    case P2ContentType.SubSum:
						{
							var elementsLeft = GetElementsLeft(content, i);
							if (elementsLeft > 2)
							{
                                result.Positions.Add(IXNOVIKSubsumToSubTotalPosition(content, result.Positions));
							}
						}
						break;
                    case P2ContentType.PaymentElement:
						PaymentElement paymentElement = PaymentElementConverter.Convert(content, pHeader);
						result.ReceiptPayment.Elements.Add(paymentElement);
						break;
					case P2ContentType.TableNumber:
						break;
					case P2ContentType.InvoiceNumber:
						break;
					case P2ContentType.PaymentChange:
						throw new NotImplementedException();
					case P2ContentType.ReceiptText:
						break;
					case P2ContentType.NewBalance:
						break;
					case P2ContentType.OldBalance:
						break;
					case P2ContentType.VoidAfterBalance:
						break;
					case P2ContentType.ClerkChange:
						break;
					case P2ContentType.TableNumberAndOldBalance:
						break;
					case P2ContentType.TakeOutPlu:
						var takePlu = IXNOVIKPluToPluPosition(content);
						// TaxSwitched marks take-out PLUs; TakeOutPluNegative records below are
						// added without it.
						takePlu.TaxSwitched = true;
						result.Positions.Add(takePlu);
						break;
					case P2ContentType.TakeOut:
						var takeOut = IXNOVIK2TakeOutPosition(content);
						result.Positions.Add(takeOut);
						break;
					case P2ContentType.ClerkSignIn:
						break;
					case P2ContentType.ClerkSignOut:
						break;
					case P2ContentType.Plu:

						var plu = IXNOVIKPluToPluPosition(content);
						result.Positions.Add(plu);
						break;
					case P2ContentType.NegativePlu:
						var negativePlu = IXNOVIKPluToPluPosition(content);
						result.Positions.Add(negativePlu);
						break;
                    case P2ContentType.Department:
						var pos = IXNOVIKDepartmentPositionToPosition(content);
						result.Positions.Add(pos);
						break;
					case P2ContentType.NegativeDepartment:
						var negativeDepartment = IXNOVIKDepartmentPositionToPosition(content);
						result.Positions.Add(negativeDepartment);
						break;
					case P2ContentType.Tax1Setting:
						break;
					case P2ContentType.Tax2Setting:
						break;
					case P2ContentType.Tax3Setting:
						break;
					case P2ContentType.Tax4Setting:
						break;
					case P2ContentType.DepartmentAlternativeTax:
						break;
					case P2ContentType.DepartmentStandardTax:
						break;
					case P2ContentType.DepartmentGroupLink:
						break;
					case P2ContentType.DepartmentIsSalesNeutral:
						break;
					case P2ContentType.DepartmentPositiveNegatgive:
						break;
					case P2ContentType.DepartmentNormalSingle:
						break;
					case P2ContentType.DepartmentPrice:
						break;
					case P2ContentType.DepartmentName:
						break;
					case P2ContentType.DepartmentID:
						break;
					case P2ContentType.TaxRate:
						// Collected in the receipt's own tax list, and merged into
						// LastTaxDefinitions after the loop.
						var taxrate = IXNOVIKContentToTaxrate(content);
						result.Taxes.Add(taxrate);
						break;
					case P2ContentType.IllegalData:
						break;
					case P2ContentType.SDCardFileNotFound:
						break;
					case P2ContentType.SDCardFull:
						break;
					case P2ContentType.SDCardWriteProtection:
						break;
					case P2ContentType.SDCardFatalError:
						break;
					case P2ContentType.SDCardNotFound:
						break;
					case P2ContentType.SDFormat:
						break;
					case P2ContentType.GraphicalFooterSave:
						break;
					case P2ContentType.GraphicalHeaderSave:
						break;
					case P2ContentType.PluDataSave:
						break;
					case P2ContentType.DepartmentDataSave:
						break;
					case P2ContentType.ClerkDatasave:
						break;
					case P2ContentType.ProgramDataSave:
						break;
					case P2ContentType.ServiceDataSave:
						break;
					case P2ContentType.GraphicalFooterLoad:
						break;
					case P2ContentType.GraphicalHeaderLoad:
						break;
					case P2ContentType.PluDataLoad:
						break;
					case P2ContentType.DepartmentDataLoad:
						break;
					case P2ContentType.ClerkDataLoad:
						break;
					case P2ContentType.ProgramDataLoad:
						break;
					case P2ContentType.ServiceDataLoad:
						break;
					case P2ContentType.ReportCounter:
						break;
					case P2ContentType.GenericReportMeasure:
						break;
					case P2ContentType.SalesClearText:
						throw new NotImplementedException();
					case P2ContentType.NoSaleText:
						throw new NotImplementedException();
					case P2ContentType.PayinPayOutText:
						break;
                    case P2ContentType.TakeOutPluNegative:
						var plu2 = IXNOVIKPluToPluPosition(content);
						result.Positions.Add(plu2);
						break;
					case P2ContentType.InitText:
						break;
					case P2ContentType.SecondTableNumber:
						throw new NotImplementedException();
					case P2ContentType.GuestNumber:
						throw new NotImplementedException();
					case P2ContentType.PaymentTransfer:
						throw new NotImplementedException();
					case P2ContentType.Drawback:
						// Field 1 of the record, or 0 when it has fewer than two fields.
						result.ReceiptPayment.Drawback = SetIXNOVIKContentAsDrawback(content, result);
						break;
					case P2ContentType.CurrencyTotal:
						throw new NotImplementedException();
                    case P2ContentType.Currency:
                        ForeignCurrencyPaymentElement element = PaymentElementConverter.ConvertForeignCurrency(content, pHeader);
								result.ReceiptPayment.Elements.Add(element);
						break;

					case P2ContentType.Tip:
						var tipPos = IXNOVIKContentToTipPosition(content);
						result.Positions.Add(tipPos);
						break;
					case P2ContentType.PartialReceipt:
						var subTotalPos = IXNOVIKContentToPartialReceiptPosition(content);
						result.Positions.Add(subTotalPos);
						break;

					case P2ContentType.FreeText:
						throw new NotImplementedException();
					case P2ContentType.FreeNumber:
						{
							var contentAsString = content.Content.GetContentAsString(0);
							contentAsString = contentAsString.Replace("#", "");
							// Strips "#" and parses the rest with Int64.Parse in the current
							// culture; a parse failure is not caught here.
							pHeader.FreeNumber = Int64.Parse(contentAsString);
						}

						break;
					case P2ContentType.ReceiptCancel:
						// The cancel covers every position registered so far, and setting Canceled
						// ends the loop on the next pass.
						var cancelPos = IXNOVIKToReceiptCancelPosition(content, result.Positions);
						result.Positions.Add(cancelPos);
					    result.Canceled = true;
						break;
					case P2ContentType.LinkPlu:
						var linkPlu = IXNOVIKToLinkPluPostiion(content, result.Positions);
						result.Positions.Add(linkPlu);
						break;
					case P2ContentType.InstantCancel:
						// After building the cancel, the records it consumed are skipped: an
						// optional HalfPint or Return record directly after it, then one record
						// per canceled position. Both checks test the same following record, so at
						// most one of them matches. Example: two canceled positions and a
						// following HalfPint advance i by 3, and the loop's own increment moves
						// past them. A record must follow the instant cancel.
						var instantCancelPosition = IXNOVIKToReceiptInstantCancelPostition(content, result.Positions);

						var postCanceled = pHeaderContentPair.Value[i + 1];
						if (postCanceled.Classification.ContentType == P2ContentType.HalfPint)
						{
							i++;
						}                        
                        if (postCanceled.Classification.ContentType == P2ContentType.Return)
                        {
                            i++;
                        }                            
                        
                        if (instantCancelPosition != null && instantCancelPosition.CanceledPositions != null)
						{
							i += instantCancelPosition.CanceledPositions.Count;
						}

						result.Positions.Add(instantCancelPosition);
						break;
					case P2ContentType.HalfPint:
						break;
					case P2ContentType.Return:
						var retPos = new ReturnPosition();
						try
						{
							// The returned item is the next record, or the one after it when the
							// next is a HalfPint. Setting i to its index lets the loop's increment
							// resume after it; any exception is caught and conversion continues
							// with the next record.
							var returnedContent = GetReturnedItem(content, pHeaderContentPair.Value);
							retPos = IXNOVIKContentToReturnPostiion(returnedContent);
							i = pHeaderContentPair.Value.IndexOf(returnedContent);

							result.Positions.Add(retPos);
						}
						catch (Exception)
						{
							retPos.PositionText = "corrupted return-position";
						}


						break;
					case P2ContentType.PreparationPlu:
						throw new NotImplementedException();
					case P2ContentType.CondimentPlu:
						throw new NotImplementedException();
					case P2ContentType.LineCancel:
						RowCancelPosition rowCancel;
					    try
					    {
					        // After DoLineCancel, an optional HalfPint and then one record per
					        // canceled position are skipped. If anything throws, a placeholder row
					        // cancel with the "corrupted line cancel" text is still added, and no
					        // records are skipped.
					        rowCancel = DoLineCancel(content, pHeaderContentPair.Value, result.Positions);
					        if (rowCancel != null)
					        {
					            var postPos = pHeaderContentPair.Value[i + 1];
					            if (postPos.Classification.ContentType == P2ContentType.HalfPint)
					            {
					                i++;
					            }                        
					            

					            if (rowCancel.CanceledPositions != null)
					            {
					                i += rowCancel.CanceledPositions.Count;
					            }
					        }
					    }
					    catch (Exception)
					    {
					        rowCancel = new RowCancelPosition {PositionText = "corrupted line cancel"};
					    }


					    result.Positions.Add(rowCancel);
						break;
					case P2ContentType.CopyText:
						break;                    
					case P2ContentType.ExtendedInvoice:
						Console.WriteLine();
						break;
					case P2ContentType.FromTableToTable:
						break;
					case P2ContentType.MiscSystemOptionSetting:
						break;
					case P2ContentType.TimeSetting:
						break;
					case P2ContentType.PluVoid:
						break;
                    case P2ContentType.PercentualChargeDiscountOnItem:
						// All four charge/discount types share one parser; the content type alone
						// selects scope and value type.
						var discountPos = IXNOVIKContent2ChargeDiscountPosition(content, result.Positions);
						result.Positions.Add(discountPos);
						break;
					case P2ContentType.AbsoluteChargeDiscountOnItem:
						var discountPos2 = IXNOVIKContent2ChargeDiscountPosition(content, result.Positions);
						result.Positions.Add(discountPos2);
						break;
					case P2ContentType.AbsoluteChargeDiscountOnSum:
						var chargeDiscountPos = IXNOVIKContent2ChargeDiscountPosition(content, result.Positions);
						result.Positions.Add(chargeDiscountPos);
						break;
					case P2ContentType.PercentualChargeDiscountOnSum:
						var chargeDiscountPos2 = IXNOVIKContent2ChargeDiscountPosition(content, result.Positions);
						result.Positions.Add(chargeDiscountPos2);
						break;
					case P2ContentType.InitFileContent:
						break;
					case P2ContentType.CancelReference:
						break;
                    case P2ContentType.PluOffert:
                        PluOffertPosition offertPosition = PluOfffert2PluOffertPosition(content);
                        result.Positions.Add(offertPosition);
                        break;
					default:
						break;
				}
			}

		    // Merging must come first so that positions get rates defined in this receipt as well
		    // as those remembered from earlier ones.
		    AddOrUpdateLastTaxDefinitions(result.Taxes);
            result.SetTaxRatesOfPositionsByTaxDefinitions(LastTaxDefinitions);

			// Every non-null position gets the header's end time and clerk; without a header,
			// positions keep their own values.
			if (result.Header != null && result.Positions != null)
			{
				foreach (var curPosition in result.Positions)
				{
					if (curPosition != null)
					{
					    curPosition.DateTime = result.Header.EndDateTime;
						curPosition.Clerk = result.Header.ClerkInfo;
					}
				}
			}
            
            if (result.ReceiptPayment != null && result.ReceiptPayment.ContainsForeignCurrencyPayment())
            {
                // Foreign currency elements get missing values filled from the total of all
                // positions.
                var totalAmount = result.Positions.GetTotalAmount(false);
                result.ReceiptPayment.TryFillMissingValuesInForeignCurrencies(totalAmount);
            }
            

		    return result;
		}

        /// <summary>
        /// Uses the PLU parser for item and text, then prices the offer with quantity 1 at the
        /// field 4 amount under the field 5 tax id, replacing the price the PLU parser read from
        /// field 3. A null record or content yields an empty offer.
        /// </summary>
        private static PluOffertPosition PluOfffert2PluOffertPosition(P1P2BasedRecord pContent)
        {
            PluOffertPosition result = new PluOffertPosition();
            if(pContent == null || pContent.Content == null)
            {
                return result;
            }       
            
            var plu = IXNOVIKPluToPluPosition(pContent);
            if (plu == null)
            {
                return result;
            }        
            result.PositionText = "Angebot: " + plu.PositionText;
            var taxId = pContent.Content.GetContentAsInt(5);
            var unitPrice = pContent.Content.GetContentAsDecimal(4);

            result.Item = plu.Item;
            result.SetPrice(1, unitPrice, taxId);
            return result;
		}

		/// <summary>
		/// The amount is read from field 1 only when the record has exactly two fields. The single
		/// tax entry has rate 0 and a gross amount equal to the tip amount, so tips add no tax.
		/// </summary>
		private static TipPosition IXNOVIKContentToTipPosition(P1P2BasedRecord pContent)
		{
			var result = new TipPosition
			{
				PositionText = "Tip"
			};

			if (pContent != null && pContent.Content != null && pContent.Content.Count == 2)
			{
				result.Amount = pContent.Content.GetContentAsDecimal(1);
			}

			result.Taxrates = new TaxrateList();
			var taxrate = new RegistrationReceiptTaxRate
			{
			    Rate = 0,
			    GrossAmount = result.Amount
			};
		    result.Taxrates.Add(taxrate);
			return result;
		}

        /// <summary>
        /// On the first call every definition is copied in through AddOrAggregateByTaxID. Later,
        /// unknown tax ids are added as the receipt's own objects and known ids only take over the
        /// new rate, keeping their stored amounts. Example: memory holds id 1 at 19, and a receipt
        /// with id 1 at 16 and id 3 at 7 leaves id 1 at 16 and adds id 3. Null entries are skipped
        /// only after the first call.
        /// </summary>
        private static void AddOrUpdateLastTaxDefinitions(TaxrateList pTaxDefinitionsFromReceipt)
        {
            if (pTaxDefinitionsFromReceipt == null)
            {
                return;
            }

            if (LastTaxDefinitions == null)
            {
				LastTaxDefinitions = new TaxrateList();
				foreach (var recentDefinition in pTaxDefinitionsFromReceipt)
				{
					LastTaxDefinitions.AddOrAggregateByTaxID(recentDefinition);
				}
            }
            else
			{
                foreach (var receiptTaxDefinition in pTaxDefinitionsFromReceipt)
				{
					if (receiptTaxDefinition != null)
					{
                        RegistrationReceiptTaxRate curDefinitionInMemory = LastTaxDefinitions.GetRateByID(receiptTaxDefinition.TaxID);
                        if (curDefinitionInMemory == null)
						{
							LastTaxDefinitions.Add(receiptTaxDefinition);
						}
						else
						{
							if (curDefinitionInMemory.Rate != receiptTaxDefinition.Rate)
							{
								curDefinitionInMemory.Rate = receiptTaxDefinition.Rate;
							}
						}
					}
				}
			}
        }

		/// <summary>
		/// Returns the record right after the given one, or the one after that when the first is a
		/// HalfPint. When the record is at or near the end of the list, the indexing throws, and
		/// Convert catches this.
		/// </summary>
		private static P1P2BasedRecord GetReturnedItem(P1P2BasedRecord pContent, P1P2BasedRecordList pAllRecordsOfReceipt)
		{
			var indexOfContent = pAllRecordsOfReceipt.IndexOf(pContent);
			var result = pAllRecordsOfReceipt[indexOfContent + 1];
			if (result.Classification.ContentType == P2ContentType.HalfPint)
			{
				result = pAllRecordsOfReceipt[indexOfContent + 2];
			}
			return result;
		}

		private static TakeOutPosition IXNOVIK2TakeOutPosition(P1P2BasedRecord pContent)
		{
			var result = new TakeOutPosition();

			return result;
		}

		/// <summary>
		/// Scans forward from the record after the line cancel. Negative department, negative PLU
		/// and charge/discount records are collected, a cancel reference is collected and ends the
		/// scan, HalfPint and unclassified records are passed over, and any other type ends the
		/// scan. Example: [LineCancel, HalfPint, NegativePlu, item discount, Plu] returns the
		/// negative PLU and the discount.
		/// </summary>
		private static P1P2BasedRecordList GetCanceledRecordsFromLineCancel(P1P2BasedRecord pLineCancelRecord,
			P1P2BasedRecordList pAllRecordsInReceipts)
		{
			var result = new P1P2BasedRecordList();
			if (pLineCancelRecord == null || pAllRecordsInReceipts == null)
			{
			    return result;
			}

			int indexOfLineCancelRecord = pAllRecordsInReceipts.IndexOf(pLineCancelRecord) + 1;
			for (int i = indexOfLineCancelRecord; i < pAllRecordsInReceipts.Count; i++)
			{
				P1P2BasedRecord curRecord = pAllRecordsInReceipts[i];

				if (curRecord != null && curRecord.Classification != null)
				{
					var classification = curRecord.Classification;

					if (classification.ContentType == P2ContentType.NegativeDepartment || classification.ContentType == P2ContentType.NegativePlu)
					{
				        result.Add(curRecord);
					}
                    else if (classification.ContentType == P2ContentType.CancelReference)
                    {
                        result.Add(curRecord);
                        return result;
                    }
                    else if (IsAnyChargeDiscountType(classification.ContentType))
					{
                        result.Add(curRecord);
                    }
				    else if (curRecord.Classification.ContentType != P2ContentType.HalfPint)
				    {
				        return result;
				    }
				}
			}

			return result;
		}

		/// <summary>
		/// True for the four charge/discount kinds, item or sum scoped and absolute or percentual.
		/// </summary>
		private static bool IsAnyChargeDiscountType(P2ContentType pContentType)
		{
			return pContentType == P2ContentType.AbsoluteChargeDiscountOnItem
			       || pContentType == P2ContentType.PercentualChargeDiscountOnItem
			       || pContentType == P2ContentType.PercentualChargeDiscountOnSum
			       || pContentType == P2ContentType.AbsoluteChargeDiscountOnSum;
		}

		/// <summary>
		/// One canceled position shows its own text, while any other count, including zero, shows
		/// as "n pos".
		/// </summary>
		private static string SetLineCancelText(RowCancelPosition pResult)
		{
			string positionText = "";
		    if (pResult.CanceledPositions != null)
		    {
		        if (pResult.CanceledPositions.Count == 1)
		        {
		            positionText = pResult.CanceledPositions[0].PositionText;
		        }
		        else
		        {
		            positionText = pResult.CanceledPositions.Count + " pos";
		        }
		    }
		    return "zeilen-storno: " + positionText;
		}

		/// <summary>
		/// Linear scan that returns the first record at or after pFromIndex with the given content
		/// type, skipping null or unclassified entries, or null when none matches.
		/// </summary>
		private static P1P2BasedRecord GetPostionByContentTypeFromIndex(P1P2BasedRecordList pValue, int pFromIndex,
			P2ContentType pLineType)
		{
			for (int i = pFromIndex; i < pValue.Count; i++)
			{
				P1P2BasedRecord curRecord = pValue[i];
				if (curRecord != null && curRecord.Classification != null)
				{
					if (curRecord.Classification.ContentType == pLineType)
					{
						return curRecord;
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Fields: 0 id, 1 name, 2 unit price, 3 amount, in a different order from the PLU layout.
		/// Quantity, caption and taxes are taken from the most recent PluPosition, or else the most
		/// recent ReturnPosition; when neither exists or it has no tax list, the link position gets
		/// no taxes.
		/// </summary>
		private static LinkPluPosition IXNOVIKToLinkPluPostiion(P1P2BasedRecord pContent, RegistrationReceiptPositionList pPositions)
		{
			var result = new LinkPluPosition
			{
				Item = new Plu {ID = pContent.Content.GetContentAsLong(0), Name = pContent.Content.GetContentAsString(1)},
				Amount = pContent.Content.GetContentAsDecimal(3),
				UnitPrice = pContent.Content.GetContentAsDecimal(2)
			};

		    var lastPosition = pPositions.GetLastPositionByType(typeof (PluPosition));
            
            if (lastPosition == null)
            {
                lastPosition = pPositions.GetLastPositionByType(typeof(ReturnPosition));
            }


		    if (lastPosition is ATaxableItemPosition)
		    {
		        var lastTaxItem = lastPosition as ATaxableItemPosition;

		        if (lastTaxItem.Taxrates != null)
		        {
					if (result.Taxrates == null)
					{
						result.Taxrates = new TaxrateList();
					}

		            result.Taxrates.AddOrAggregateByTaxID(lastTaxItem.Taxrates);
		            result.Multiplier = lastTaxItem.Multiplier;
		            result.MultiplierCaption = lastTaxItem.MultiplierCaption;
		        }
                
		    }
		    result.PositionText = " -> " +  result.Item.Name;

            
			return result;
		}

		/// <summary>
		/// The amount comes from field 1 when the record has more than one field; otherwise the
		/// position keeps its default amount.
		/// </summary>
		private static PartialReceiptPosition IXNOVIKContentToPartialReceiptPosition(P1P2BasedRecord pContent)
		{
			var result = new PartialReceiptPosition();
			if (pContent != null && pContent.Content != null && pContent.Content.Count > 1)
			{
				result.Amount = pContent.Content.GetContentAsDecimal(1);
			}

			return result;
		}

		/// <summary>
		/// Returns field 1 as the drawback, or 0 when the record or its content is missing or has
		/// fewer than two fields.
		/// </summary>
		private static decimal SetIXNOVIKContentAsDrawback(P1P2BasedRecord pContent, DirectRegistrationReceipt pResult)
		{
			decimal result = 0;
			if (pContent != null && pContent.Content != null && pContent.Content.Count > 1)
			{
				result = pContent.Content.GetContentAsDecimal(1);
			}
			return result;
		}
	}
}
