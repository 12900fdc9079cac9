/*
 * Applies a fixed sequence of repair passes to a journal record list, changing the existing
 * records in place and attaching an interpreter note to each record it alters. Most passes either
 * walk the whole list or ask it for the records of one content type, or work per receipt on the
 * header-to-content dictionary returned by GroupByHeader. Early passes settle record types (the
 * receipt classification) and later passes correct field values inside Plu, Promo, change-money
 * and measure records. Several passes read record types that earlier passes may have rewritten, so
 * DoEjAllFixes fixes the order in which they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Classification;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Fixes
{
    public static class EjAllFixing
    {
        /// <summary>
        /// Note texts used by the structure pass; the header and content notes reuse them so the
        /// same wording appears on every affected record.
        /// </summary>
        const string UNEXPECTED_RECORD_TYE_CHANGE_DETECTED_MESSAGE = "Unexpected record type change within a receipt detected";
        const string APPLIED_RECORD_TYPE_FROM_CONTENT_MESSAGE = "Applied record type from content";
        const string APPLIED_RECORD_TYPE_FROM_HEADER_MESSAGE = "Applied record type from header";

        /// <summary>
        /// Single entry point, which runs each pass once over the same list. The list is not
        /// re-grouped between passes, so each GroupByHeader call sees the types left by the passes
        /// before it.
        /// </summary>
        public static void DoEjAllFixes(P1P2BasedRecordList pSuspect)
        {
            // Structure fixes run first so that headers and their content agree on a record type
            // before any later pass filters on that type.
            DoStructureFixes(pSuspect);
            DoSplitPriceFixes(pSuspect);
            DoFinancialReportIsPluReportFix(pSuspect);
            // Runs after the Plu-report fix, so receipts that were just changed to AllPluReportX1
            // no longer count as financial reports here and their records are not touched by the
            // measure checks.
            DoFinancialReportMeasureClassificationPostProcessing(pSuspect);
            DoPromoPluValuesFixing(pSuspect);
            DoReturnMoneyPreSignFix(pSuspect);
            DoReceiptCancelPositionFix(pSuspect);
            DoTableNumberAfterInvoiceFix(pSuspect);
            LogMessageLinkFixing(pSuspect);
            FixPluType(pSuspect);
        }

        /// <summary>
        /// Handles a receipt whose header says FinancialZ1Report but whose first content record is
        /// a PositivePluTotal. The whole receipt is reclassified as a Plu report: the header gets
        /// AllPluReportX1, and every content record gets that record type plus content type
        /// ReportPlu.
        /// </summary>
        static void DoFinancialReportIsPluReportFix(P1P2BasedRecordList pSuspect)
        {
            var lGroupedBy = pSuspect.GroupByHeader();
            foreach (var kvp in lGroupedBy)
            {
                var lHeader = kvp.Key;
                if (lHeader.Classification != null)
                {
                    if (lHeader.Classification.RecordType == P1ContentType.FinancialZ1Report)
                    {
                        var lContent = kvp.Value;
                        // Only the first content record decides. Receipts with no content, or
                        // whose first record has no classification, keep their Z1 type.
                        if (lContent != null && lContent.Count >= 1 && lContent[0] != null && lContent[0].Classification != null)
                        {
                            var lFirstContentRecordType = lContent[0].Classification.ContentType;

                            if (lHeader.Classification.RecordType == P1ContentType.FinancialZ1Report
                                && lFirstContentRecordType == P2ContentType.PositivePluTotal)
                            {
                                lHeader.Classification.RecordType = P1ContentType.AllPluReportX1;
                                lHeader.AddNote(NoteSender.Interpreter, "changed recordType from FinancialReportZ1 to " + lHeader.Classification.RecordType);

                                // Every content record is rewritten, including records that are
                                // not Plu totals, so the whole receipt reads as one Plu report.
                                foreach (var lRecord in lContent)
                                {
                                    lRecord.Classification.RecordType = P1ContentType.AllPluReportX1;
                                    lRecord.Classification.ContentType = P2ContentType.ReportPlu;
                                    lRecord.AddNote(NoteSender.Interpreter, "changed recordType and contentType to match Plu-Report");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the PluType field of Plu and PluVoid records and sets any value the PluType enum
        /// cannot parse to "Normal".
        /// </summary>
        static void FixPluType(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            foreach (var lRecord in pSuspect)
            {
                if (lRecord.Classification != null)
                {
                    if (lRecord.Classification.ContentType == P2ContentType.Plu || lRecord.Classification.ContentType == P2ContentType.PluVoid)
                    {
                        // Only records with exactly nine content fields are checked. Records of
                        // any other length are left as they are.
                        if (lRecord.Content != null && lRecord.Content.Count == 9)
                        {
                            var lContent = lRecord.Content.GetContentAsString(Plu.PluType);

                            try
                            {
                                // The parse result is discarded, because the call only serves as a
                                // check. Matching ignores case, and a numeric string also parses,
                                // so it is kept as it is.
                                System.Enum.Parse(typeof(PluType), lContent, true);
                            }
                            catch (Exception)
                            {
                                // Reached for null, empty or unrecognised text. The note keeps the
                                // original text.
                                lRecord.Content.SetContent(Plu.PluType, "Normal");
                                lRecord.AddNote(NoteSender.Interpreter, "PluType changed from " + lContent + " to Normal");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives LogMessageLink records that still have an Unknown record type the type
        /// RegistrationReceipt. Records that already have a known type are left alone.
        /// </summary>
        static void LogMessageLinkFixing(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            foreach (var item in pSuspect)
            {
                if (item != null && item.Classification != null && item.Classification.ContentType == P2ContentType.LogMessageLink)
                {
                    if (item.Classification.RecordType == P1ContentType.Unknown)
                    {
                        item.Classification.RecordType = P1ContentType.RegistrationReceipt;
                        continue;
                    }
                }
            }
        }

        /// <summary>
        /// If any content record of a registration receipt is typed TableBalanceChangedReceipt, the
        /// header and all of that receipt's content records are retyped to
        /// TableBalanceChangedReceipt.
        /// </summary>
        static void DoTableNumberAfterInvoiceFix(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            var lGrouped = pSuspect.GroupByHeader();

            if (lGrouped != null)
            {
                foreach (var kvp in lGrouped)
                {
                    var header = kvp.Key;
                    if (header != null)
                    {
                        if (header.Classification != null)
                        {
                            if (header.Classification.RecordType == P1ContentType.RegistrationReceipt)
                            {
                                var content = kvp.Value;
                                if (content != null)
                                {
                                    // One matching content record is enough. For example, a
                                    // registration receipt with five Plu records and one
                                    // TableBalanceChangedReceipt record becomes a
                                    // TableBalanceChangedReceipt receipt with all six content
                                    // records retyped.
                                    if (content.ContainsReceiptType(P1ContentType.TableBalanceChangedReceipt))
                                    {
                                        header.Classification.RecordType = P1ContentType.TableBalanceChangedReceipt;
                                        content.SetReceiptTypeToAll(P1ContentType.TableBalanceChangedReceipt);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gives each ReceiptCancel record the record type of the record directly before it in the
        /// list, so the cancel joins the receipt it follows.
        /// </summary>
        static void DoReceiptCancelPositionFix(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            var lRecordsReceiptCancel = pSuspect.GetRecordsByContentType(P2ContentType.ReceiptCancel);

            if (lRecordsReceiptCancel != null)
            {
                foreach (var item in lRecordsReceiptCancel)
                {
                    if (item != null)
                    {
                        if (item.Classification != null)
                        {
                            // A cancel with no preceding record, or whose predecessor has no
                            // classification, keeps its own record type and gets no note.
                            var lBeforeRecord = pSuspect.GetRecordBefore(item);
                            if (lBeforeRecord != null)
                            {
                                if (lBeforeRecord.Classification != null)
                                {
                                    item.Classification.RecordType = lBeforeRecord.Classification.RecordType;
                                    item.AddNote(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.NoteSender.Interpreter, "Applied record type from receipt to the receiptCancel");
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Makes the change-money amount of every ChangeMoney record negative.
        /// </summary>
        static void DoReturnMoneyPreSignFix(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            var lRecordsDefinedAsReturnedMoney = pSuspect.GetRecordsByContentType(P2ContentType.ChangeMoney);

            if (lRecordsDefinedAsReturnedMoney != null)
            {
                foreach (var record in lRecordsDefinedAsReturnedMoney)
                {
                    FixChangeMoneyByTotalPaymentSum(record);
                }
            }
        }

        /// <summary>
        /// The content type is checked again here, so a record of any other type passed in is
        /// ignored. The amount is read from field 1 by position.
        /// </summary>
        static void FixChangeMoneyByTotalPaymentSum(P1P2BasedRecord pChangeMoney)
        {
            if (pChangeMoney.Classification.ContentType != P2ContentType.ChangeMoney)
                return;

            if (pChangeMoney.Content != null)
            {
                // Only positive values are flipped. For example, 5.00 becomes -5.00, while 0 or an
                // amount that is already negative stays the same, so running the pass twice
                // changes nothing further.
                var lReturnMoneyValue = pChangeMoney.Content.GetContentAsDecimal(1);
                if (lReturnMoneyValue > 0)
                {
                    pChangeMoney.Content.SetContent(1, lReturnMoneyValue * -1);
                    pChangeMoney.AddNote(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.NoteSender.Interpreter, "reversed presign of return money");
                }
            }
        }

        /// <summary>
        /// Fills in an empty price and an empty value on Promo records with a known record type.
        /// The price comes from Plu records with the same id and name, and the value is then
        /// computed as price times amount.
        /// </summary>
        static void DoPromoPluValuesFixing(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null || !pSuspect.ContainsContentType(P2ContentType.Promo))
                return;

            var lPlu = pSuspect;

            if (lPlu.Count > 0)
            {
                for (var i = 0; i < lPlu.Count; i++)
                {
                    var lPluRecord = lPlu[i];

                    if (lPluRecord != null)
                    {
                        if (lPluRecord.Classification != null)
                        {
                            if (lPluRecord.Content != null)
                            {
                                var lRecordType = lPluRecord.Classification.ContentType;
                                var lReceiptType = lPluRecord.Classification.RecordType;

                                // Promo records whose record type is still Unknown are skipped.
                                if (lRecordType == P2ContentType.Promo && lReceiptType != P1ContentType.Unknown)
                                {
                                    var lPrice = lPluRecord.Content.GetContentAsDecimal(Promo.ItemPrice);
                                    var lValue = lPluRecord.Content.GetContentAsDecimal(Promo.ItemValue);

                                    // A price of exactly 0 counts as empty.
                                    if (lPrice == 0)
                                    {
                                        var lPluName = lPluRecord.Content.GetContentAsString(Promo.ItemName);
                                        var lPluId = lPluRecord.Content.GetContentAsInt(Promo.ItemId);
                                        // Looks up Plu records matching this id and name. The
                                        // third argument is passed through to
                                        // GetPluRecordsByIDAndName as it stands.
                                        var lLikeXIds = lPlu.GetPluRecordsByIDAndName(lPluId, lPluName, 3);

                                        decimal lNewPromoPrice = 0;
                                        var lNewPromoPriceSet = false;
                                        var lErrorMessage = "";

                                        if (lLikeXIds != null)
                                        {
                                            // Keeps the first non-zero price found; zero prices
                                            // before it are replaced as the loop goes on. Scanning
                                            // stops at the first later price that differs, and
                                            // lNewPromoPriceSet marks that case. For example,
                                            // prices 0, 2.50, 2.50, 3.00 give 2.50 with the flag
                                            // set. With no matches, 0 is written back.
                                            foreach (var item in lLikeXIds)
                                            {
                                                var lItemPrice = item.Content.GetContentAsDecimal(Plu.ItemPrice);

                                                if (lNewPromoPrice == 0)
                                                {
                                                    lNewPromoPrice = lItemPrice;
                                                }

                                                // Despite its name, the flag means that the matching
                                                // Plus disagree on price, and it only changes the
                                                // text of the note.
                                                if (lNewPromoPrice != lItemPrice)
                                                {
                                                    lNewPromoPriceSet = true;
                                                    break;
                                                }
                                            }
                                        }

                                        // If writing the price fails, the record is skipped
                                        // entirely, including the value step below.
                                        try
                                        {
                                            lPluRecord.Content.SetContent(Promo.ItemPrice, lNewPromoPrice);
                                        }
                                        catch (Exception)
                                        {
                                            continue;
                                        }

                                        // The note is added even when no match was found and the
                                        // price stays 0. The second sentence is appended directly,
                                        // without a separator.
                                        lErrorMessage = "Set itemPrice from Promo-Plu from  known same Plu because it was empty";

                                        if (lNewPromoPriceSet)
                                        {
                                            lErrorMessage += "The itemPrice differs in same Plus, so it must not be set correctly";
                                        }

                                        lPluRecord.AddNote(NoteSender.Interpreter, lErrorMessage);
                                    }

                                    // Uses the value read before the price fix, so it runs
                                    // whenever the value was 0 on entry.
                                    if (lValue == 0)
                                    {
                                        try
                                        {
                                            // The amount comes from field 2 by position, and the
                                            // price is read again so that a price just set above
                                            // is used. For example, price 2.50 and amount 2 give
                                            // value 5.00. Any exception leaves the value
                                            // unchanged, and no note is added.
                                            var lAmount = lPluRecord.Content.GetContentAsDecimal(2);
                                            lPrice = lPluRecord.Content.GetContentAsDecimal(Promo.ItemPrice);
                                            lPluRecord.Content.SetContent(Promo.ItemValue, lPrice * lAmount);
                                            lPluRecord.AddNote(NoteSender.Interpreter, "Set value from Promo-Plu from last Plu because it was empty");
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills in a zero TaxId on Plu records that have exactly six fields. The tax id is taken
        /// from an earlier record with the same Plu id, or from matching Plu records, and ids that
        /// cannot be resolved are remembered.
        /// </summary>
        static void DoPositionTaxFixing(P1P2BasedRecordList pSuspect)
        {
            // Plu ids whose matching records yielded a tax id of 0 or less. Later records with
            // such an id are skipped without another lookup. The list lives only for one call.
            var ILLEGAL_NEGATIVE_TAX_ID = new List<long>();
            // Maps a Plu id to the tax id already applied to it during this call.
            var TAXID_OF_SAME_PLU = new Dictionary<long, int>();

            if (pSuspect != null)
            {
                //Plu get scanned/item sold
                var lPlu = pSuspect.GetRecordsByContentType(P2ContentType.Plu);

                if (lPlu != null)
                {
                    foreach (var pluItem in lPlu)
                    {
                        // Records of any other length are only given a note and are not repaired.
                        if (pluItem.Content == null || pluItem.Content.Count != 6)
                        {
                            pluItem.AddNote(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.General.NoteSender.Interpreter, "Plu has unexpected content-length");
                        }
                        else if (pluItem.Content.GetContentAsInt(Plu.TaxId) == 0)
                        {
                            // The Plu id is read as a long and narrowed to int. The int id is used
                            // as the key in both collections.
                            int itemId = (int)pluItem.Content.GetContentAsLong(Plu.PluId);

                            // The cached tax id is applied first. The lookup below still runs
                            // afterwards and may overwrite it with the first tax id found on
                            // matching records.
                            if (!ILLEGAL_NEGATIVE_TAX_ID.Contains(itemId))
                            {
                                //Plu has not its taxId set

                                if (TAXID_OF_SAME_PLU.ContainsKey(itemId))
                                {
                                    var lTaxID = TAXID_OF_SAME_PLU[itemId];
                                    var lErrorMessage = "TaxID from taxable position not set. taxID from PLU# " + itemId + " was set in the past. Setting taxID to " + lTaxID;
                                    pluItem.Content.SetContent(Plu.TaxId, lTaxID);
                                    pluItem.AddNote(NoteSender.Interpreter, lErrorMessage);
                                }

                                //try to get a taxId from a likeID record which may provide it
                                var lLikeRecords = pluItem.Content.GetContentAsString(Plu.ItemName);
                                // Matching uses the id together with the item name. The third
                                // argument is passed through as it stands.
                                var lLikeTaxId = P1P2BasedModelQueryHelper.GetTaxratesFrompluRecords(lPlu.GetPluRecordsByIDAndName(itemId, lLikeRecords, 3));

                                // Only the first returned tax id is used. An empty or null result
                                // leaves the record unchanged and does not mark the id.
                                if (lLikeTaxId != null && lLikeTaxId.Count > 0)
                                {
                                    int lRightTaxId = lLikeTaxId[0];
                                    if (lRightTaxId > 0)
                                    {
                                        var lErrorMessage = "TaxID from taxable position not set. taxID from PLU " + lLikeRecords + " was set in the past. Setting taxID to " + lRightTaxId;
                                        pluItem.Content.SetContent(Plu.TaxId, lRightTaxId);
                                        pluItem.AddNote(NoteSender.Interpreter, lErrorMessage);

                                        if (!TAXID_OF_SAME_PLU.ContainsKey(itemId))
                                        {
                                            TAXID_OF_SAME_PLU.Add(itemId, lRightTaxId);
                                        }
                                    }
                                    else
                                    {
                                        // A first tax id of zero or below marks this Plu id, so
                                        // later records with the same id are not looked up again.
                                        ILLEGAL_NEGATIVE_TAX_ID.Add(itemId);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Checks the measure records inside financial X/Z reports and retypes them by their field
        /// count and, for three-field records, by their leading text.
        /// </summary>
        static void DoFinancialReportMeasureClassificationPostProcessing(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect == null)
                return;

            var lGrouped = pSuspect.GroupByHeader();

            if (lGrouped != null)
            {
                foreach (var kvp in lGrouped)
                {
                    if (kvp.Key != null && kvp.Key.Classification != null)
                    {
                        if (kvp.Value != null)
                        {
                            if (RecordTypeIsAnyFinancialReport(kvp.Key.Classification.RecordType))
                            {
                                foreach (var subRecord in kvp.Value)
                                {
                                    if (subRecord != null)
                                    {
                                        if (subRecord.Classification != null)
                                        {
                                            // The measure check is name-based: any content type
                                            // whose enum name contains "measure" qualifies.
                                            if (IsFinancialReportMeasure(subRecord))
                                            {
                                                var lOldContentType = subRecord.Classification.ContentType;

                                                // Three fields are the expected shape of a measure.
                                                // No content makes the record Unknown, two fields
                                                // make it a ReportCounter, and any other count makes
                                                // it Unknown.
                                                if (subRecord.Content == null)
                                                {
                                                    subRecord.Classification.ContentType = P2ContentType.Unknown;
                                                    subRecord.AddNote(NoteSender.Interpreter, "Content of measure is not set. set to unknown record");
                                                }
                                                else if (subRecord.Content.Count != 3)
                                                {
                                                    //that can not be a regular measure. it must be a report-counter
                                                    if (subRecord.Content.Count == 2)
                                                    {
                                                        // Only two-field records become counters. For
                                                        // example, a measure with fields name and count but
                                                        // no amount is retyped here.
                                                        subRecord.Classification.ContentType = P2ContentType.ReportCounter;
                                                        subRecord.AddNote(NoteSender.Interpreter, "set content-type to report-counter due to its length. old value was: " + lOldContentType);
                                                    }
                                                    else
                                                    {
                                                        // A record retyped to Unknown or ReportCounter no
                                                        // longer has a measure name, so a later run of this
                                                        // pass skips it.
                                                        subRecord.Classification.ContentType = P2ContentType.Unknown;
                                                        subRecord.AddNote(NoteSender.Interpreter, "content-length of measure dows not match a standard-measure. set record to unknown");
                                                    }
                                                }
                                                else
                                                {
                                                    // Field 0 holds the measure text, which the resolver
                                                    // maps to a content type. An Unknown result keeps
                                                    // the current type, and a matching type adds no
                                                    // note.
                                                    var lContentType = FinancialReportMeasureTypeTextResolver.PresumeByText(subRecord.Content.GetContentAsString(0));

                                                    if (lContentType != P2ContentType.Unknown)
                                                    {
                                                        if (subRecord.Classification.ContentType != lContentType)
                                                        {
                                                            subRecord.Classification.ContentType = lContentType;
                                                            subRecord.AddNote(NoteSender.Interpreter, "Reset measure-type to " + lContentType + " because the measure-text does not match with p2-type " + lOldContentType);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Decides by the enum member's name: any P2 content type whose lower-cased name contains
        /// "measure" counts, so new enum members with that word are included automatically.
        /// </summary>
        static bool IsFinancialReportMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Classification == null)
                return false;

            // Null records or classifications are treated as non-measures rather than throwing.
            return pRecord.Classification.ContentType.ToString().ToLower().Contains("measure");
        }

        /// <summary>
        /// Only the X1, X2, Z1 and Z2 financial report types qualify. AllPluReportX1 and every
        /// other type do not.
        /// </summary>
        static bool RecordTypeIsAnyFinancialReport(P1ContentType pRecordType)
        {
            switch (pRecordType)
            {
                case P1ContentType.FinancialX1Report:
                case P1ContentType.FinancialX2Report:
                case P1ContentType.FinancialZ1Report:
                case P1ContentType.FinancialZ2Report:
                    return true;
                default:
                    return false;
            }
        }

        #region splitPrice detection Fixes

        /// <summary>
        /// manipulates value of multipleAmount, so that it will match itemPrice and fullAmount if they do not match
        /// </summary>
        /// <param name="pSuspect"></param>
        static void DoSplitPriceFixes(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect != null)
            {
                var records = pSuspect.GetRecordsByContentType(P2ContentType.Plu);
                if (records != null)
                {
                    foreach (P1P2BasedRecord plu in records)
                    {
                        // Plu records without content are skipped, as in the other passes.
                        if (plu.Content == null)
                            continue;

                        var amount = plu.Content.GetContentAsDecimal(Plu.Amount);
                        var itemPrice = plu.Content.GetContentAsDecimal(Plu.ItemPrice);
                        var fullPrice = plu.Content.GetContentAsDecimal(Plu.PaidAmount);

                        // Records whose amount times item price already equals the paid amount are
                        // left alone.
                        if (amount * itemPrice != fullPrice)
                        {
                            var oldMultipleValue = amount;

                            // With a zero item price, no amount can be derived, so the record is
                            // kept as is and gets no note.
                            if (itemPrice == 0)
                            {
                                //division by zero
                                continue;
                            }

                            // The amount is derived from the paid amount and rounded to two
                            // decimals, with halves rounded away from zero. For example, amount 3,
                            // price 1.50 and paid 4.00 give 4.00 / 1.50 = 2.666… and then 2.67, so
                            // the product can still differ slightly from the paid amount.
                            amount = fullPrice / itemPrice;
                            amount = Math.Round(amount, 2, MidpointRounding.AwayFromZero);
                            plu.Content.SetContent(Plu.Amount, amount);
                            plu.AddNote(NoteSender.Interpreter, "Multiplier was altered to match item-price and full-amount. Multiplier was: " + oldMultipleValue);
                        }
                    }
                }
            }
        }

        #endregion

        #region Plu-MultiplePosition Fixes (additionalInfo shows up as another P1P2-Type than it should)
        /// <summary>
        /// Runs the per-receipt record-type repair on the header groups. A null list is skipped.
        /// </summary>
        static void DoStructureFixes(P1P2BasedRecordList pSuspect)
        {
            if (pSuspect != null)
            {
                EjFixesMethod2(pSuspect.GroupByHeader());
            }
        }

        /// <summary>
        /// Implements the alias for the method to use
        /// </summary>
        /// <param name="pRecordsList"></param>
        static void EjFixesMethod2(Dictionary<P1P2BasedRecord, P1P2BasedRecordList> pRecordsList)
        {
            // GroupByHeader output must not be null; a null dictionary throws instead of being
            // ignored.
            if (pRecordsList == null)
                throw new ArgumentNullException(nameof(pRecordsList));

            var lResolver = new EjAllP1P2Resolver();

            foreach (var item in pRecordsList)
            {
                var lReceiptHeader = item.Key;

                if (lReceiptHeader != null)
                {
                    var lContent = item.Value;

                    // Only receipts whose content disagrees with the header type are changed. When
                    // the content is judged plausible, the header takes the last content record's
                    // type; otherwise each content record that expects a header is reclassified
                    // with the header's P1.
                    if (UnexpectedTypeInReceipt(lReceiptHeader, lContent))
                    {
                        //Wrongly set P1-Value
                        //1. try to change the record type to the type of the content
                        // if record unspecified, do not change anything at all
                        lReceiptHeader.AddNote(NoteSender.Interpreter, UNEXPECTED_RECORD_TYE_CHANGE_DETECTED_MESSAGE);

                        // The header must have a classification here, and the content must be
                        // non-empty, because UnexpectedTypeInReceipt and this check both read them
                        // directly.
                        if (ContentRecordTypePossiblyCorrect(lReceiptHeader, lContent))
                        {
                            // The last content record decides the new header type, not the
                            // dominant type used inside ContentRecordTypePossiblyCorrect. An
                            // Unknown last type leaves the header unchanged, with only the
                            // detection note attached.
                            var lLastType = lContent[lContent.Count - 1].Classification.RecordType;

                            if (lLastType != P1ContentType.Unknown)
                            {
                                lReceiptHeader.Classification.RecordType = lLastType;
                                lReceiptHeader.AddNote(NoteSender.Interpreter, APPLIED_RECORD_TYPE_FROM_CONTENT_MESSAGE);
                            }
                        }
                        else if (lContent != null)
                        {
                            //receipt-header
                            // assume content should have the type as the header (if possible)

                            foreach (var content in lContent)
                            {
                                // Content records without a classification are skipped, even
                                // though they are what caused the mismatch to be detected.
                                if (content?.Classification == null)
                                    continue;

                                // Records that exist without a header keep their own
                                // classification, matching how UnexpectedTypeInReceipt ignores
                                // them.
                                if (!P1P2BasedModelQueryHelper.IsRecordWithoutHeader(content))
                                {
                                    var lOld = content.Classification;

                                    // A new classification is resolved from the header's P1 and
                                    // the record's own P2 with an Unknown model, so the content
                                    // type can change along with the record type. The old
                                    // classification's text goes into the note.
                                    content.Classification = lResolver.Resolve(lReceiptHeader.Classification.P1, content.Classification.P2, Common_Journal.General.Enumerals.ECRModel.Unknown);
                                    content.AddNote(NoteSender.Interpreter, APPLIED_RECORD_TYPE_FROM_HEADER_MESSAGE + " old was: " + lOld);
                                }
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Decides whether the content's type should win over the header's. It reads pContent[0]
        /// without checks, so the list must be non-empty and its first element non-null.
        /// </summary>
        static bool ContentRecordTypePossiblyCorrect(P1P2BasedRecord pHeaderElement, P1P2BasedRecordList pContent)
        {
            // Additional-info headers are always treated as having the wrong type, so the content
            // type is taken.
            if (pHeaderElement.Classification.RecordType == P1ContentType.AdditionalInfoReceipt)
                return true;

            var lHeaderType = pHeaderElement.Classification.RecordType;
            var lContentType = GetDominantRecordType(pContent);
            // Only the first record is checked for a table receipt. All later rules use the
            // dominant type.
            var lFirstContent = pContent[0].Classification;

            // Memory-allocation content is accepted whatever the header says.
            if (lContentType == P1ContentType.MemoryAllocation)
                return true;

            if (lHeaderType == P1ContentType.RegistrationReceipt && P1P2BasedModelQueryHelper.IsAnyHardwareInfo(lContentType))
                return true;

            // Content that looks like a registration or table receipt is accepted only if it
            // contains a Plu, TaxRate or Department record.
            if (P1P2BasedModelQueryHelper.IsRegistrationReceipt(lContentType) || P1P2BasedModelQueryHelper.IsTableReceipt(lFirstContent))
                return ContentIsFromRegistrationReceipt(pContent);

            // Plu-report and table-balance content each need one characteristic record type. Any
            // other dominant type returns false, so the header type is applied to the content
            // instead.
            if (lContentType == P1ContentType.AllPluReportX1)
                return pContent.ContainsContentType(P2ContentType.PluReportTotal);

            if (lContentType == P1ContentType.TableBalanceReceipt)
                return pContent.ContainsContentType(P2ContentType.OldBalance);

            return false;
        }

        /// <summary>
        /// Returns the record type held by the most content records; records or classifications
        /// that are null are not counted. An empty list gives Unknown.
        /// </summary>
        static P1ContentType GetDominantRecordType(P1P2BasedRecordList pRecords)
        {
            var lTypeCount = new Dictionary<P1ContentType, int>();

            foreach (var record in pRecords)
            {
                if (record != null && record.Classification != null)
                {
                    var lClassification = record.Classification;
                    if (lTypeCount.ContainsKey(lClassification.RecordType))
                    {
                        lTypeCount[lClassification.RecordType]++;
                    }
                    else
                    {
                        lTypeCount.Add(lClassification.RecordType, 1);
                    }
                }
            }

            var lResolvedType = P1ContentType.Unknown;
            var lCurrentCount = 0;

            foreach (var kvp in lTypeCount)
            {
                // The <= comparison makes a tie go to the type the dictionary enumerates later.
                // For example, counts of Plu-type receipts 2 and table receipts 2 yield whichever
                // of the two comes last.
                if (lCurrentCount <= kvp.Value)
                {
                    lCurrentCount = kvp.Value;
                    lResolvedType = kvp.Key;
                }
            }

            return lResolvedType;
        }

        /// <summary>
        /// True if the content holds at least one Plu, TaxRate or Department record. A null list
        /// gives false.
        /// </summary>
        static bool ContentIsFromRegistrationReceipt(P1P2BasedRecordList pContent)
        {
            if (pContent != null)
            {
                var lPlu = pContent.ContainsContentType(P2ContentType.Plu);
                var lTax = pContent.ContainsContentType(P2ContentType.TaxRate);
                var lDepartment = pContent.ContainsContentType(P2ContentType.Department);

                if (lPlu || lTax || lDepartment)
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns true as soon as one content record has no classification, or has a record type
        /// other than the header's while not being a record that exists without a header. Null
        /// records are ignored, and empty or null content gives false.
        /// </summary>
        static bool UnexpectedTypeInReceipt(P1P2BasedRecord pHeaderElement, P1P2BasedRecordList pContent)
        {
            // The header's classification is read without a null check, so callers must pass a
            // classified header.
            var lHeaderType = pHeaderElement.Classification.RecordType;
            if (pContent != null)
            {
                foreach (var content in pContent)
                {
                    if (content != null)
                    {
                        if (content.Classification == null)
                        {
                            return true;
                        }
                        else
                        {
                            if (!P1P2BasedModelQueryHelper.IsRecordWithoutHeader(content))
                            {
                                if(content.Classification.RecordType != lHeaderType)
                                    return true;
                            }
                        }
                    }
                }
            }

            return false;
        }
        #endregion
    }
}
