/*
 * Repairs the records of a P1P2-based journal in place. DoFixes runs eight fixes in a fixed order
 * over the same record list, and each fix changes field values or content types and records its
 * changes with an Interpreter note. Some fixes walk the flat list and compare neighbouring records
 * by index. Others first group the records under their header so that each receipt is handled on
 * its own. The order matters where fixes share fields: TaxRate records get their inserted field
 * before any later step runs, and the sign fix on Department amounts runs before the
 * cancel-reference fix copies those amounts. Many fixes catch read failures per record, so one bad
 * record usually skips only its own repair.
 */
using Common_Journal.Helper;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;
using Helper_Versioning.DataTypes;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Fixes
{
    public static class IXNOVIKFixing
    {
        /// <summary>
        /// Each of the eight steps runs once, in this order, over the whole list. None of them
        /// returns anything; all of them work by changing the records directly.
        /// </summary>
        public static void DoFixes(P1P2BasedRecordList pSuspect)
        {
            PresumeTaxRateIfNeccessary(pSuspect);
            FixItemValueOnNegativeItem(pSuspect);
            FixChargeDiscountTypes(pSuspect);
            InstantCancelWithChargeDiscountFix(pSuspect);
            LineCancelReferenceFix(pSuspect);
            FixDrawbackPreSign(pSuspect);
            FixPayoutPresign(pSuspect);
            FixPluType(pSuspect);
        }

        private static void FixPluType(P1P2BasedRecordList pSuspect)
        {
            // Position 8 of a PLU record holds its type text, and PluTypeStringMapper.Map supplies
            // the replacement for it.
            int xPosition = 8;

            foreach (P1P2BasedRecord xPLU in pSuspect.GetRecordsByContentType(P2ContentType.Plu))
            {
                try
                {
                    string xCurrentType = xPLU.Content.GetContentAsString(xPosition);
                    var xNewType = PluTypeStringMapper.Map(xCurrentType);

                    if(xNewType != xCurrentType)
                        xPLU.AddNote(NoteSender.Interpreter, "Changed pluType from " + xCurrentType + " to " + xNewType);

                    // The mapped value is written back even when it equals the old one, but only a
                    // real change gets a note. Any exception for a record is swallowed, and that
                    // PLU keeps its type.
                    xPLU.Content.SetContent(xPosition, xNewType);
                }
                catch (System.Exception)
                {
                    
                }
            }
        }


        private static void FixFinancialReportMeasureClassification(P1P2BasedRecordList pSuspect)
        {
            if(pSuspect == null) { return; }
             
            Dictionary<P1P2BasedRecordList,P1P2BasedRecordList> xHeadersAndRecords = pSuspect.GroupByContentType(P1ContentType.FinancialZ1Report);
                            
            if(xHeadersAndRecords == null) { return; }

            string xFirmwareVersion = "";

            foreach (KeyValuePair<P1P2BasedRecordList, P1P2BasedRecordList> xHeaderRecordSet in xHeadersAndRecords)
            {
                P1P2BasedRecordList xHeader = xHeaderRecordSet.Key;
                    if(xHeader == null) { continue; }
                P1P2BasedRecordList xRecords = xHeaderRecordSet.Value;
                    if(xRecords == null) { continue; }

                P1P2BasedRecord xFirmwareVersionRecord = xRecords.GetRecordByContentType_Last(P2ContentType.ECRFirmware);
                if(xFirmwareVersionRecord != null)
                {
                   if(xFirmwareVersionRecord.Content != null)
                    {
                        xFirmwareVersion = xFirmwareVersionRecord.Content.GetContentAsString(1);
                    }
                }

                if (IsOldVersionWithoutFinancialReportMeasureClassification(xFirmwareVersion))
                {
                    foreach (P1P2BasedRecord xRecord in xHeader)
                    {
                        if(xRecord.IsHeader()) { continue; }

                        if (xRecord.Classification == null) { continue; }

                        if (xRecord.Classification.P2 == 92)
                        {
                            xRecord.Classification.ContentType = P2ContentType.ReportCounter;
                            xRecord.AddNote(NoteSender.Interpreter, "changed content type to " + P2ContentType.ReportCounter.ToString() + " because fw-version <= 2.26");
                        }
                        else if(xRecord.Classification.P2 == 46)
                        {
                            xRecord.Classification.ContentType = P2ContentType.GenericReportMeasure;
                            xRecord.AddNote(NoteSender.Interpreter, "changed content type to " + P2ContentType.GenericReportMeasure.ToString() + " because fw-version <= 2.26");
                        }
                    }

                }
            }
        }

        private static bool IsOldVersionWithoutFinancialReportMeasureClassification(string pVersionAsString) 
        {
            SoftwareVersionNumber xVersion = new SoftwareVersionNumber(pVersionAsString);

            return xVersion.SmallerThan(2, 27, 0);
        }

        /// <summary>
        /// Works one receipt at a time. GroupByHeader maps each header record to its records, and
        /// only groups whose first record is classified as a payout receipt are changed.
        /// </summary>
        private static void FixPayoutPresign(P1P2BasedRecordList pSuspect)
        {
            if(pSuspect == null) { return; }
            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> xHeaderAndRecords = pSuspect.GroupByHeader();
            if(xHeaderAndRecords == null) { return; }

            foreach (KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> xHeaderAndRecord in xHeaderAndRecords)
            {
                P1P2BasedRecordList xRecords = xHeaderAndRecord.Value;
                if (xRecords == null) { continue; }

                if (IsPayoutReceipt(xRecords))
                {
                    // Only the payment record returned by GetRecordByContentType is changed; a
                    // group without a payment record, or one whose payment has no content, is
                    // skipped.
                    P1P2BasedRecord xPayment = xRecords.GetRecordByContentType(P2ContentType.PaymentElement);

                    if (xPayment == null) { continue; }
                    if (xPayment.Content == null) { continue; }

                    string xAmount = xPayment.Content.GetContentAsString(1);

                    // The amount is negated as text by putting a minus sign in front, so "12.50"
                    // becomes "-12.50" without any parsing.
                    xAmount = "-" + xAmount;

                    xPayment.Content[1] = xAmount;

                    xPayment.AddNote(NoteSender.Interpreter, "Reversed presign of payout-value");
                }

            }
        }

        /// <summary>
        /// A group counts as a payout receipt only when it has at least one record and its first
        /// record's RecordType is PayoutReceipt. A missing list, record or classification gives
        /// false.
        /// </summary>
        private static bool IsPayoutReceipt(P1P2BasedRecordList pRecords)
        {
            if(pRecords == null || pRecords.Count < 1) { return false; }

            var xHeader = pRecords.GetFirstRecord();
                if(xHeader == null ) { return false; }
                if(xHeader.Classification == null ) { return false; }

            return (xHeader.Classification.RecordType == P1ContentType.PayoutReceipt);
        }

        /// <summary>
        /// Change-money records carry their amount in field 1. Only positive values are flipped, so
        /// 5.00 becomes -5.00, while zero and negative values are left as they are.
        /// </summary>
        private static void FixDrawbackPreSign(P1P2BasedRecordList pSuspect)
        {
            if(pSuspect == null) { return; }
            P1P2BasedRecordList xDrawbacks = pSuspect.GetRecordsByContentType(P2ContentType.ChangeMoney);
            if(xDrawbacks != null)
            {
                foreach (P1P2BasedRecord xDrawback in xDrawbacks)
                {
                    if(xDrawback == null) { continue; }

                    decimal xValue = xDrawback.Content.GetContentAsDecimal(1);
                    if(xValue > decimal.Zero)
                    {
                        try
                        {
                            xDrawback.Content.SetContent(1, xValue * decimal.MinusOne);
                            xDrawback.AddNote(NoteSender.Interpreter, "Changed presign of drawback");
                        }
                        catch (Exception ex)
                        {
                            xDrawback.AddNote(NoteSender.Interpreter, "could not change presign: " + ex.Message);
                        }
                    }
                }
               
            }

        }

        /// <summary>
        /// Handles each receipt separately. A cancel-reference record whose amount (field 3) or
        /// price (field 4) is zero gets both values from the matching department sale, negated,
        /// when exactly one match is found.
        /// </summary>
        private static void LineCancelReferenceFix(P1P2BasedRecordList pSuspect)
        {
            if(pSuspect == null) { return; }

            Dictionary<P1P2BasedRecord, P1P2BasedRecordList> xHeaderAndRecords = pSuspect.GroupByHeader();

            if(xHeaderAndRecords != null)
            {
                foreach (KeyValuePair<P1P2BasedRecord ,P1P2BasedRecordList> xHeaderAndRecord in xHeaderAndRecords)
                {
                    P1P2BasedRecordList xRecords = xHeaderAndRecord.Value;

                    if(xRecords == null) { continue; }

                    for (int i = 0; i < xRecords.Count; i++)
                    {
                        P1P2BasedRecord xRecord = xRecords[i];

                        if(xRecord.Classification.ContentType != P2ContentType.CancelReference) { continue; }

                      
                        try
                        {
                            // At index 0 there is no previous record. The indexer throws, and the
                            // catch below skips this record.
                            P1P2BasedRecord xPrevRecord = xRecords[i - 1];
                            long xItemID = xRecord.Content.GetContentAsLong(0);
                            string xItemName = xRecord.Content.GetContentAsString(1);
                            decimal xItemAmount = xRecord.Content.GetContentAsDecimal(3);
                            decimal xItemPrice = xRecord.Content.GetContentAsDecimal(4);

                            if (xItemAmount == decimal.Zero || xItemPrice == decimal.Zero)
                            {
                                // The candidates are department records at or before this position
                                // with the same item ID (field 0) and the same name (field 1).
                                // They are collected nearest first.
                                P1P2BasedRecordList xPossibleReferences = DoReverseSearchByItemName(xItemName, xItemID, i, xRecords);

                                // Right after an instant cancel only the nearest candidate is
                                // kept. The count below is then 1, so the latest matching sale is
                                // used.
                                if (xPrevRecord.Classification.ContentType == P2ContentType.InstantCancel)
                                {
                                    P1P2BasedRecord xTmpRecord = xPossibleReferences[0];
                                    xPossibleReferences.Clear();
                                    xPossibleReferences.Add(xTmpRecord);
                                }

                                if (xPossibleReferences.Count == 1)
                                {
                                    P1P2BasedRecord xReference = xPossibleReferences[0];

                                    if(xReference.Classification.ContentType == P2ContentType.Department)
                                    {
                                        decimal xFixAmount = xReference.Content.GetContentAsDecimal(3);
                                        decimal xFixPrice = xReference.Content.GetContentAsDecimal(4);

                                        // Example: a department line with amount 2 and price 3.98
                                        // gives the cancel record amount -2 and price -3.98.
                                        xRecord.Content.SetContent(3, xFixAmount * decimal.MinusOne);
                                        xRecord.Content.SetContent(4, xFixPrice * decimal.MinusOne);
                                    }

                                    xRecord.AddNote(NoteSender.Interpreter, "reference for canceled position is unique. values set");
                                    
                                }
                                else if(xPossibleReferences.Count > 1)
                                {
                                    // Several matching sales are ambiguous, so the record keeps
                                    // its zero values and only gets a note.
                                    xRecord.AddNote(NoteSender.Interpreter, "multiple possible reference for cancel-position. cannot fix values");
                                }
                                else
                                {
                                    xRecord.AddNote(NoteSender.Interpreter, "no reference for canceled position found. cannot fix values");
                                }


                            }
                        }
                        catch (Exception)
                        {

                            continue;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Walks backwards from pIndex down to 0, so the result runs from the nearest match to the
        /// farthest. The record at pIndex is checked as well, but only department records can
        /// match.
        /// </summary>
        private static P1P2BasedRecordList DoReverseSearchByItemName(string pItemName, long pItemID, int pIndex, P1P2BasedRecordList pRecords)
        {
            P1P2BasedRecordList xRes = new P1P2BasedRecordList(pRecords.Owner);

            for (int i = pIndex; i >= 0; i--)
            {
                P1P2BasedRecord xRecord = pRecords[i];
                if (xRecord.Classification.ContentType == P2ContentType.Department)
                {
                    long xRecordItemID = xRecord.Content.GetContentAsLong(0);
                    string xRecordItemName = xRecord.Content.GetContentAsString(1);
                    if (pItemName == xRecordItemName && xRecordItemID == pItemID)
                    {
                        xRes.Add(xRecord);
                    }
                }
            }
            return xRes;
        }

        /// <summary>
        /// Checks each instant cancel in the flat list. If the record after it is a percentual item
        /// discount and its field 2 equals field 2 of the record before the cancel, the discount
        /// value is negated.
        /// </summary>
        private static void InstantCancelWithChargeDiscountFix(P1P2BasedRecordList pSuspect)
        {
            P1P2BasedRecordList xSuspect = pSuspect;

            if(xSuspect != null && xSuspect.Count > 0)
            {
                for (int i = 0; i < xSuspect.Count; i++)
                {
                    try
                    {
                        if (xSuspect[i].Classification.ContentType == P2ContentType.InstantCancel)
                        {
                            // At the first or last index one of these lookups throws, and the
                            // catch below skips that record.
                            P1P2BasedRecord xNext = xSuspect[i + 1];
                            P1P2BasedRecord xPrev = xSuspect[i - 1];

                            if (xNext.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                            {
                                decimal xNextAmount = xNext.Content.GetContentAsDecimal(2);
                                decimal xPrevAmount = xPrev.Content.GetContentAsDecimal(2);
                                // Example: previous 3 and next 3 give a difference of 0. The next
                                // value becomes -3, the second check 3 + (-3) = 0 holds, and -3 is
                                // written back with a note showing the old and new values.
                                if (xPrevAmount - xNextAmount == decimal.Zero)
                                {
                                    xNextAmount = xNextAmount * decimal.MinusOne;
                                    if (xPrevAmount + xNextAmount == decimal.Zero)
                                    {
                                        xNext.AddNote(NoteSender.Interpreter, "Reversed PreSign from canceled-position. Old: " + (xNextAmount * decimal.MinusOne).ToString() + " new:" + xNextAmount.ToString());
                                        xNext.Content.SetContent(2, xNextAmount);
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {

                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// Item-level charge or discount records whose field 0 contains "zws", in any letter case,
        /// are reclassified as their sum-level counterparts. Only the content type changes; the
        /// values stay as they are.
        /// </summary>
        private static void FixChargeDiscountTypes(P1P2BasedRecordList pSuspect)
        {
            P1P2BasedRecordList xSuspect = pSuspect;

            if (xSuspect != null)
            {
                foreach (P1P2BasedRecord xRecord in xSuspect)
                {
                    if (xRecord != null && xRecord.Classification != null)
                    {
                        if (xRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem || xRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            if (xRecord.Content.GetContentAsString(0).ToLower().Contains("zws"))
                            {
                                if (xRecord.Classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                                {
                                    xRecord.Classification.ContentType = P2ContentType.PercentualChargeDiscountOnSum;
                                }
                                else if (xRecord.Classification.ContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                                {
                                    xRecord.Classification.ContentType = P2ContentType.AbsoluteChargeDiscountOnSum;
                                }
                                xRecord.AddNote(NoteSender.Interpreter, "changed charge / discount type from item to subsum");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Department, negative department and negative PLU records hold a multiplier caption in
        /// field 2, a value in field 3 and a price in field 4. When the price matches the
        /// multiplied value only with the value's sign flipped, the value is negated. A record
        /// whose fields cannot be read is skipped.
        /// </summary>
        private static void FixItemValueOnNegativeItem(P1P2BasedRecordList pSuspect)
        {

            if (pSuspect == null) { return; }

            int xSuccessCounter = 0;
            int xNoInterpCounter = 0;
            int xMaxTryCounterDepartments = 50;
            bool xEarlyExit = false;


            P1P2BasedRecordList xSuspect = pSuspect;

            foreach (P1P2BasedRecord xRecord in xSuspect)
            {
                bool xHasInterpreted = false;


                if (xRecord != null && xRecord.Classification != null)
                {
                    if (xRecord.Classification.ContentType == P2ContentType.NegativePlu || xRecord.Classification.ContentType == P2ContentType.NegativeDepartment || xRecord.Classification.ContentType == P2ContentType.Department)
                    {
                        decimal xItemMultiplier = default(decimal);
                        decimal xItemValue, xItemPrice;
                        try
                        {
                            xItemMultiplier = ConvertHelper.MultiplierCaptionToDecimal(xRecord.Content.GetContentAsString(2));
                            xItemValue = xRecord.Content.GetContentAsDecimal(3);
                            xItemPrice = xRecord.Content.GetContentAsDecimal(4);
                        }
                        catch (Exception)
                        {

                            continue;
                        }

                        // Example: multiplier 2, value 5, price -10. Since 5 × 2 = 10 is not -10
                        // but -5 × 2 = -10 is, field 3 becomes -5. A price that already matches,
                        // or that matches neither sign, is left alone.
                        if (xItemPrice != (xItemValue * xItemMultiplier) && (xItemPrice == xItemValue * decimal.MinusOne * xItemMultiplier))
                        {
                            decimal fixValue = (xItemValue * decimal.MinusOne);
                            xRecord.Content.SetContent(3, fixValue);
                            xRecord.AddNote(NoteSender.Interpreter, "Fixed preSign from negative itemprice. OldValue: " + xItemValue.ToString() + " newValue: " + fixValue.ToString());
                            xHasInterpreted = true;
                        }

                        // The linked PLU records directly after this one are checked the same way.
                        // They use the parent's multiplier, with their own value in field 2 and
                        // their own price in field 3.
                        List<P1P2BasedRecord> xLinkedRecords = GetLinkedPluPositions(xRecord, xSuspect);
                        if (xLinkedRecords != null && xLinkedRecords.Count > 0)
                        {
                            foreach (P1P2BasedRecord xRecord1 in xLinkedRecords)
                            {
                                decimal xRecordItemMultiplier = xItemMultiplier;
                                decimal xProductValue = xRecord1.Content.GetContentAsDecimal(2);
                                decimal xPrice = xRecord1.Content.GetContentAsDecimal(3);
                                if (xRecordItemMultiplier * xProductValue != xPrice)
                                {
                                    decimal fixValue = xProductValue * decimal.MinusOne;
                                    if (xRecordItemMultiplier * fixValue == xPrice)
                                    {
                                        xRecord1.Content.SetContent(2, fixValue);
                                        xRecord1.AddNote(NoteSender.Interpreter, "Fixed preSign from negative itemprice. OldValue: " + xProductValue.ToString() + " newValue: " + fixValue.ToString());
                                        xHasInterpreted = true;
                                    }
                                }
                            }
                        }
                    }

                    if (xHasInterpreted)
                    {
                        xSuccessCounter++;
                    }
                    else
                    {
                        xNoInterpCounter++;
                    }

                    if (xEarlyExit && (xSuccessCounter == 0 && xNoInterpCounter >= xMaxTryCounterDepartments))
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Collects the LinkPlu records that follow pRecord without a gap. The first classified
        /// record of another type ends the run, while null or unclassified records are passed over.
        /// If pRecord is not in the list, IndexOf returns -1 and the scan starts at index 0.
        /// </summary>
        private static List<P1P2BasedRecord> GetLinkedPluPositions(P1P2BasedRecord pRecord, P1P2BasedRecordList pRecordsList)
        {
            List<P1P2BasedRecord> xRes = new P1P2BasedRecordList(pRecordsList.Owner);

            if (pRecordsList == null || pRecord == null) { return xRes; }

            int xIndex = pRecordsList.IndexOf(pRecord);

            for (int i = xIndex + 1; i < pRecordsList.Count; i++)
            {
                P1P2BasedRecord xRecord = pRecordsList[i];
                if (xRecord != null && xRecord.Classification != null)
                {
                    if (xRecord.Classification.ContentType == P2ContentType.LinkPlu)
                    {
                        xRes.Add(xRecord);
                    }
                    else
                    {
                        break;
                    }
                }
            }

            return xRes;
        }

        /// <summary>
        /// Targets TaxRate records with exactly four fields, whose rate is missing. Fields 0 to 3
        /// are read as rate ID, net, tax and total, and a rate text is then inserted at position 3.
        /// </summary>
        private static void PresumeTaxRateIfNeccessary(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null) { return; }

            foreach (P1P2BasedRecord xRecord in pSuspect)
            {
                if (xRecord != null && xRecord.Classification != null && xRecord.Content != null)
                {
                    if (xRecord.Classification.ContentType == P2ContentType.TaxRate &&
                        xRecord.Content.Count < 5 && xRecord.Content.Count >= 4)
                    {
                        int xTaxrateID;
                        decimal xNetAmount, xTaxAmount, xTotalAmount;

                        try
                        {
                            xTotalAmount = xRecord.Content.GetContentAsDecimal(3);
                            xNetAmount = xRecord.Content.GetContentAsDecimal(1);
                            xTaxAmount = xRecord.Content.GetContentAsDecimal(2);
                            xTaxrateID = xRecord.Content.GetContentAsInt(0);
                        }
                        catch (Exception)
                        {
                            continue;
                        }

                        // A rate ID of 0 leaves the record untouched.
                        if (xTaxrateID != 0)
                        {
                            decimal xPresumedTaxrate = default(decimal);

                            // A rate is derived only when total and net differ. If the helper
                            // throws, the record gets a note and no field is inserted.
                            if (xTotalAmount != xNetAmount)
                            {
                                try
                                {
                                    xPresumedTaxrate = PresumeTaxrateHelper.Presume(xTotalAmount, xNetAmount, xTaxAmount);

                                }
                                catch (Exception ex)
                                {
                                    xRecord.Notes.AddNote(NoteSender.Interpreter, "Taxrate is missing and cant be presumed: " + ex.Message);
                                    continue;
                                }
                                xRecord.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is: " + xPresumedTaxrate.ToString());

                            }
                            else
                            {

                                // Otherwise the rate stays 0 and is still inserted. The note only
                                // says whether both amounts were positive (no tax charged) or not
                                // (the rate was not used).
                                if (xTotalAmount > decimal.Zero && xNetAmount > decimal.Zero)
                                {
                                    xRecord.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is " + xPresumedTaxrate.ToString() + " because the taxamount is 0");
                                }
                                else
                                {
                                    xRecord.Notes.AddNote(NoteSender.Interpreter, "Taxrate had to be presumed. Presumed rate is " + xPresumedTaxrate.ToString() + " because because the taxRate was not used");
                                }


                            }

                            // The rate is formatted with three decimals, and any comma is replaced
                            // by a dot, so the text is the same under every culture. A rate of 7
                            // becomes "7.000%" once the percent sign is added.
                            string xTaxRateAsPercent = xPresumedTaxrate.ToString("F3").Replace(",", ".");

                            // The insert moves the old total from index 3 to index 4. The record
                            // then has five fields, so the four-field check above no longer
                            // matches it.
                            xRecord.Content.Insert(3, ( xTaxRateAsPercent + "%"));
                        }
                    }
                }
            }
        }
    }
}
