/*
 * Corrects values and classifications in a list of parsed records in place, marking each change
 * with an Interpreter note. DoFixes applies six passes in a fixed order, and that order matters.
 * Item prices are corrected before cancel references copy department values. Item-level charges or
 * discounts named with zws are retyped to sum-level before the instant-cancel pass runs, so that
 * pass no longer sees them. The tax-rate pass inserts a field into TaxRate records, shifting the
 * fields after it. Several passes catch exceptions per record, so one malformed record does not
 * stop the rest of its pass.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Helper;
using Common_Journal.JournalModels.General;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;

namespace Common_Journal.JournalModels.P1P2BasedModel.IXNOVIK.Fixes
{
    public static class IXNOVIKFixing
    {
        public static void DoFixes(P1P2BasedRecordList pSuspect)
        {
            PresumeTaxRateIfNeccessary(pSuspect);
            FixItemValueOnNegativeItem(pSuspect);
            FixChargeDiscountTypes(pSuspect);
            InstantCancelWithChargeDiscountFix(pSuspect);
            LineCancelReferenceFix(pSuspect);
            
            FixDrawbackPresign(pSuspect);
        }

        /// <summary>
        /// Negates a positive amount in field 1 of each Drawback record, so every drawback ends up
        /// zero or negative; for example, 5.00 becomes -5.00. Zero and negative values are left
        /// unchanged.
        /// </summary>
        static void FixDrawbackPresign(P1P2BasedRecordList pSuspect)
        {
            P1P2BasedRecordList drawbacks = pSuspect.GetRecordsByContentType(P2ContentType.Drawback);
            if (drawbacks != null)
            {
                foreach (P1P2BasedRecord drawback in drawbacks)
                {
                    if (drawback != null)
                    {
                        decimal value = drawback.Content.GetContentAsDecimal(1);
                        if (value > 0)
                        {
                            drawback.Content.SetContent(1, value * -1);
                            drawback.AddNote(NoteSender.Interpreter, "Changed presign of drawback");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in zero amounts on CancelReference records from the department line they cancel.
        /// The search stays within the same receipt, as grouped by GroupByHeader.
        /// </summary>
        static void LineCancelReferenceFix(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null) return;
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> recordsPerReceipt = pSuspect.GroupByHeader();
            if (recordsPerReceipt != null)
            {
                foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pair in recordsPerReceipt)
                {
                    P1P2BasedRecordList positions = pair.Value;
                    if (positions != null)
                    {
                        for (int i = 0; i < positions.Count; i++)
                        {
                            P1P2BasedRecord current = positions[i];
                            // current is assumed to be non-null and classified. Any exception
                            // inside the try leaves the record unchanged, including the one raised
                            // for a CancelReference at index 0, where positions[i - 1] is out of
                            // range.
                            if (current.Classification.ContentType == P2ContentType.CancelReference)
                            {
                                try
                                {
                                    P1P2BasedRecord prev = positions[i - 1];
                                    Int64 plu = current.Content.GetContentAsLong(0);
                                    String itemName = current.Content.GetContentAsString(1);
                                    decimal value = current.Content.GetContentAsDecimal(3);
                                    decimal value1 = current.Content.GetContentAsDecimal(3);
                                    // Both variables read field 3, so the fix runs when the amount
                                    // in field 3 is zero.
                                    if (value == 0 || value1 == 0)
                                    {
                                        // Matches earlier Department lines that have the same PLU
                                        // in field 0 and the same item name in field 1. The result
                                        // is ordered nearest first.
                                        P1P2BasedRecordList reverseResult = DoReverseSearchByItemName(itemName, plu, i, positions);
                                        // After an instant cancel only the nearest match is kept,
                                        // which makes the reference unique. With no match at all,
                                        // reverseResult[0] throws and the catch leaves the record
                                        // without a note.
                                        if (prev.Classification.ContentType == P2ContentType.InstantCancel)
                                        {
                                            // for instant-cancel: only use the first value
                                            P1P2BasedRecord first = reverseResult[0];
                                            reverseResult.Clear();
                                            reverseResult.Add(first);
                                        }

                                        if (reverseResult.Count == 1)
                                        {
                                            P1P2BasedRecord suspect = reverseResult[0];
                                            if (suspect.Classification.ContentType == P2ContentType.Department)
                                            {
                                                decimal subSum = suspect.Content.GetContentAsDecimal(3);
                                                decimal quantity = suspect.Content.GetContentAsDecimal(4);
                                                // Example: a department line with 2.50 in field 3
                                                // and 1 in field 4 gives the cancel record -2.50 and
                                                // -1 in the same fields.
                                                current.Content.SetContent(3, subSum * -1);
                                                current.Content.SetContent(4, quantity * -1);
                                            }
                                            current.AddNote(NoteSender.Interpreter, "reference for canceled position is unique. values set");
                                        }
                                        else if (reverseResult.Count > 1)
                                        {
                                            current.AddNote(NoteSender.Interpreter, "multiple possible reference for cancel-position. cannot fix values");
                                        }
                                        else
                                        {
                                            current.AddNote(NoteSender.Interpreter, "no reference for canceled position found. cannot fix values");
                                        }
                                    }
                                }
                                catch (Exception) { }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks backward from pIndex, including pIndex itself, to the start of the list. It
        /// collects Department records whose field 0 equals pItemID and whose field 1 equals
        /// pItemName, and every record it visits must be classified.
        /// </summary>
        static P1P2BasedRecordList DoReverseSearchByItemName(String pItemName, Int64 pItemID, int pIndex, P1P2BasedRecordList pRecords)
        {
            P1P2BasedRecordList result = new P1P2BasedRecordList();
            for (int i = pIndex; i >= 0; i--)
            {
                P1P2BasedRecord temp = pRecords[i];
                if (temp.Classification.ContentType == P2ContentType.Department)
                {
                    Int64 plu = temp.Content.GetContentAsLong(0);
                    String itemName = temp.Content.GetContentAsString(1);
                    if (pItemName == itemName && plu == pItemID)
                    {
                        result.Add(temp);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For each InstantCancel, compares the records on both sides of it. When the following
        /// PercentualChargeDiscountOnItem has the same field-2 amount as the preceding record, the
        /// following amount is negated. An InstantCancel at the first or last index throws on the
        /// neighbour access and is skipped by the catch.
        /// </summary>
        static void InstantCancelWithChargeDiscountFix(P1P2BasedRecordList pSuspect)
        {
            P1P2BasedRecordList records = pSuspect;
            if (records != null && records.Count > 0)
            {
                for (int i = 0; i < records.Count; i++)
                {
                    try
                    {
                        P1P2BasedRecord current = records[i];
                        if (current.Classification.ContentType == P2ContentType.InstantCancel)
                        {
                            P1P2BasedRecord next = records[i + 1];
                            P1P2BasedRecord prev = records[i - 1];
                            if (next.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                            {
                                decimal valueNext = next.Content.GetContentAsDecimal(2);
                                decimal valuePrev = prev.Content.GetContentAsDecimal(2);
                                // Example: previous 10.00 and next 10.00 pass both tests, and next
                                // becomes -10.00. Previous 10.00 and next -10.00 fail the first
                                // test, and nothing changes.
                                if ((valuePrev - valueNext) == 0)
                                {
                                    valueNext = valueNext * -1;
                                    if ((valuePrev + valueNext) == 0)
                                    {
                                        next.AddNote(NoteSender.Interpreter, "Reversed PreSign from canceled-position. Old: " + (valueNext * -1) + " new:" + valueNext);
                                        next.Content.SetContent(2, valueNext);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Retypes item-level absolute and percentual charges or discounts to their sum-level
        /// counterparts when the text in field 0 contains zws in any letter case.
        /// </summary>
        static void FixChargeDiscountTypes(P1P2BasedRecordList pSuspect)
        {
            P1P2BasedRecordList records = pSuspect;
            if (records != null)
            {
                foreach (P1P2BasedRecord record in records)
                {
                    if (record != null && record.Classification != null)
                    {
                        if (record.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem ||
                            record.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            String name = record.Content.GetContentAsString(0);
                            if (name.ToLower().Contains("zws"))
                            {
                                if (record.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                                {
                                    record.Classification.ContentType = P2ContentType.PercentualChargeDiscountOnSum;
                                }
                                else if (record.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                                {
                                    record.Classification.ContentType = P2ContentType.AbsoluteChargeDiscountOnSum;
                                }
                                record.AddNote(NoteSender.Interpreter, "changed charge / discount type from item to subsum");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Corrects the sign of the item price on NegativePlu, NegativeDepartment and Department
        /// records, then the sign of the quantity on the LinkPlu lines that follow them. A sign is
        /// flipped only when flipping it makes that line's arithmetic add up.
        /// </summary>
        static void FixItemValueOnNegativeItem(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null) return;
            int successCount = 0;
            int missCount = 0;
            int maxMissCount = 50;
            bool autolock = false;

            P1P2BasedRecordList records = pSuspect;
            foreach (P1P2BasedRecord recordOrigin in records)
            {
                bool successFix = false;
                if (
                        recordOrigin != null &&
                        recordOrigin.Classification != null
                    )
                {
                    if (
                            recordOrigin.Classification.ContentType == P2ContentType.NegativePlu ||
                            recordOrigin.Classification.ContentType == P2ContentType.NegativeDepartment ||
                            recordOrigin.Classification.ContentType == P2ContentType.Department

                        )
                    {
                        decimal multi = 0;
                        decimal itemValue, subSum;
                        try
                        {
                            // Field 2 holds a multiplier caption converted by ConvertHelper, field
                            // 3 the item value and field 4 the sub-sum. If any read fails, the
                            // record is skipped without being counted.
                            String multipler = recordOrigin.Content.GetContentAsString(2);
                            multi = ConvertHelper.MultiplierCaptionToDecimal(multipler);
                            itemValue = recordOrigin.Content.GetContentAsDecimal(3);
                            subSum = recordOrigin.Content.GetContentAsDecimal(4);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // Example: multiplier 2, item value 3.00 and sub-sum -6.00 do not match,
                        // but -3.00 times 2 does, so field 3 becomes -3.00. Records that already
                        // match, or match neither way, stay unchanged.
                        if (subSum != (itemValue * multi))
                        {
                            if (subSum == (itemValue * -1 * multi))
                            {
                                decimal newValue = itemValue * -1;
                                recordOrigin.Content.SetContent(3, newValue);
                                recordOrigin.AddNote(NoteSender.Interpreter, "Fixed preSign from negative itemprice. OldValue: " + itemValue + " newValue: " + newValue);
                                successFix = true;
                            }
                        }

                        List<P1P2BasedRecord> linkedPositions = GetLinkedPluPositions(recordOrigin, records);
                        if (linkedPositions != null && linkedPositions.Count > 0)
                        {
                            foreach (P1P2BasedRecord pluPosition in linkedPositions)
                            {
                                // Linked lines use the parent's multiplier against their own
                                // quantity in field 2 and sub-sum in field 3. For example,
                                // multiplier 1, quantity 4.00 and sub-sum -4.00 turn the quantity
                                // into -4.00.
                                decimal quantityMulti = multi;
                                decimal quantity = pluPosition.Content.GetContentAsDecimal(2);
                                decimal pluSubSum = pluPosition.Content.GetContentAsDecimal(3);
                                if ((quantityMulti * quantity) != pluSubSum)
                                {
                                    decimal newQuantity = quantity * -1;
                                    if ((quantityMulti * newQuantity) == pluSubSum)
                                    {
                                        pluPosition.Content.SetContent(2, newQuantity);
                                        pluPosition.AddNote(NoteSender.Interpreter, "Fixed preSign from negative itemprice. OldValue: " + quantity + " newValue: " + newQuantity);
                                        successFix = true;
                                    }
                                }
                            }
                        }



                    }
                    if (successFix)
                    {
                        successCount++;
                    }
                    else
                    {
                        missCount++;
                    }
                    if ((autolock && successCount == 0) && missCount >= maxMissCount)
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the LinkPlu records directly after pRecord and stops at the first classified
        /// record of any other type. Null or unclassified records are passed over without ending
        /// the run.
        /// </summary>
        static List<P1P2BasedRecord> GetLinkedPluPositions(P1P2BasedRecord pRecord, P1P2BasedRecordList pRecordsList)
        {
            List<P1P2BasedRecord> result = new P1P2BasedRecordList();
            if (pRecordsList == null || pRecord == null) return result;

            // If pRecord is not in the list, IndexOf gives -1, so the scan starts at index 0.
            int index = pRecordsList.IndexOf(pRecord) + 1;
            for (int i = index; i < pRecordsList.Count; i++)
            {
                P1P2BasedRecord current = pRecordsList[i];
                if (current != null && current.Classification != null)
                {
                    if (current.Classification.ContentType == P2ContentType.LinkPlu)
                    {
                        result.Add(current);
                    }
                    else
                    {
                        return result;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Handles TaxRate records that have exactly four fields and a nonzero integer in field 0.
        /// For these it computes a tax rate via PresumeTaxrateHelper from field 3 (the tax amount),
        /// field 1 and field 2, and inserts the rate as a new field 3.
        /// </summary>
        static void PresumeTaxRateIfNeccessary(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null) return;
            P1P2BasedRecordList records = pSuspect;
            foreach (P1P2BasedRecord record in records)
            {
                // Requiring exactly four fields also keeps this pass from touching a record twice,
                // because the insert below raises the count to five.
                if (record != null && record.Classification != null && record.Content != null &&
                    record.Classification.ContentType == P2ContentType.TaxRate &&
                    record.Content.Count < 5 && record.Content.Count >= 4)
                {
                    decimal inPercent;
                    decimal rawValue, taxAmout, netSum;

                    try
                    {
                        taxAmout = record.Content.GetContentAsDecimal(3);
                        rawValue = record.Content.GetContentAsDecimal(1);
                        netSum = record.Content.GetContentAsDecimal(2);
                        inPercent = record.Content.GetContentAsInt(0);
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    if (inPercent != 0)
                    {
                        decimal presumed = 0;
                        // When field 3 equals field 1, no rate is computed and 0 is inserted. The
                        // note then differs only by whether both values are positive.
                        if (taxAmout != rawValue)
                        {
                            try
                            {
                                presumed = PresumeTaxrateHelper.Presume(taxAmout, rawValue, netSum);
                            }
                            catch (Exception ex)
                            {
                                record.Notes.AddNote(NoteSender.Interpreter, "Taxrate is missing and cant be presumed: " + ex.Message);
                                continue;
                            }

                            record.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is: " + presumed);
                        }
                        else if (taxAmout > 0 && rawValue > 0)
                        {
                            record.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is "+presumed+" because the taxamount is 0");
                        }
                        else
                        {
                            record.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is "+presumed+" because because the taxRate was not used");
                        }


                        // F3 formatting follows the current culture, so a decimal comma is
                        // replaced to always store a dot; for example, 20 becomes 20.000%. The old
                        // field 3 moves to field 4.
                        String rateToBeInserter = presumed.ToString("F3").Replace(",", ".");
                        record.Content.Insert(3, rateToBeInserter + "%");

                    }
                }
            }
        }
    }
}
