/*
 * Static helpers that read values out of receipt and report objects and turn them into numbers,
 * strings and lists, mostly by testing the runtime type of an AReceipt and picking the matching
 * field or measure. Tax lookups go through GetTaxRateByID, which either scans a taxable receipt's
 * tax list or assembles a tax rate from a financial report's per-tax measures; the amount wrappers
 * swallow lookup errors and fall back to 0. PLU aggregation runs in two stages:
 * AggregatePluPositions merges positions that compare equal, then
 * AggregatePluPositionsGroupedByPluID merges what is left by item ID, both through MergePositions.
 * The class holds no state, so methods may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Invoice;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Table.Balance;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Helper
{
    /// <summary>
    /// Methods fall back to 0, "0" or an empty string for receipt types they do not handle. The
    /// exceptions are the header getters, which need a non-null header, and the report methods that
    /// throw NotImplementedException.
    /// </summary>
    public static class ReceiptHelper
    {
        /// <summary>
        /// Any exception from the lookup is caught and turned into 0, as is a missing tax ID, so
        /// callers cannot tell a zero tax amount from an absent rate.
        /// </summary>
        public static decimal GetTaxAmountByTaxrate(AReceipt pAReceipt, int pTaxID)
        {
            RegistrationReceiptTaxRate lTaxRate = null;
            try { lTaxRate = GetTaxRateByID(pAReceipt, pTaxID); } catch { }
            if (lTaxRate != null) return lTaxRate.TaxAmount;
            return 0m;
        }

        /// <summary>
        /// Taxable receipts are tested first, then financial reports; any other receipt type yields
        /// null. The cast at the first branch has static type TaxableReceipt, so it calls the
        /// overload below rather than this method again.
        /// </summary>
        public static RegistrationReceiptTaxRate GetTaxRateByID(AReceipt pAReceiptDTO, int pTaxID)
        {
            RegistrationReceiptTaxRate lRegistrationReceiptTaxRate = null;

            if (pAReceiptDTO is TaxableReceipt)
            {
                lRegistrationReceiptTaxRate = GetTaxRateByID(pAReceiptDTO as TaxableReceipt, pTaxID);
            }

            else if (pAReceiptDTO is FinancialReport)
            {
                lRegistrationReceiptTaxRate = GetTaxFromFinancialReport(pAReceiptDTO, pTaxID);
            }

            return lRegistrationReceiptTaxRate;
        }

        /// <summary>
        /// Returns the first entry whose TaxID matches, or null when Taxes is null or holds no
        /// match; later entries with the same ID are never seen.
        /// </summary>
        public static RegistrationReceiptTaxRate GetTaxRateByID(TaxableReceipt pReceiptDTO, int pTaxID)
        {
            if (pReceiptDTO.Taxes != null)
            {
                foreach (RegistrationReceiptTaxRate lReceiptRates in pReceiptDTO.Taxes)
                {
                    if (lReceiptRates.TaxID == pTaxID)
                    {
                        return lReceiptRates;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// This method returns the tax rates of an ofinancial report.
        /// </summary>
        /// <param name="pAReceiptDTO">The financial report as AReceipt.</param>
        /// <param name="pTaxID">The tax ID the tax rate should be returned for.</param>
        /// <returns>The tax rate of the financial report.</returns>

        private static RegistrationReceiptTaxRate GetTaxFromFinancialReport(AReceipt pAReceiptDTO, int pTaxID)
        {
            // The type check is repeated here because the method can be reached with any AReceipt;
            // through GetTaxRateByID it only ever gets a FinancialReport.
            FinancialReport lFinancialreport = pAReceiptDTO as FinancialReport;

            if (lFinancialreport == null)
            {
                throw new ArgumentException("RegistrationReceiptGeneralFontSize is no financial report");
            }

            // A new rate is returned even when no measure matches, so a financial report never
            // yields null; fields no measure sets keep whatever a fresh RegistrationReceiptTaxRate
            // holds.
            RegistrationReceiptTaxRate lRegistrationReceiptTaxRate = new RegistrationReceiptTaxRate();

            if (lFinancialreport.Measures != null)
            {
                foreach (AMeasure lMeasure in lFinancialreport.Measures)
                {
                    // GetType() equality matches only the exact measure class, so subclasses of
                    // these measure types are ignored. If several measures of one kind carry the
                    // same TaxID, the last one in the list wins because each match overwrites the
                    // field.
                    if (lMeasure.GetType() == typeof(SingleTaxrateTaxAmountMeasure))
                    {
                        SingleTaxrateTaxAmountMeasure lSingleTaxrateMeasures =
                            lMeasure as SingleTaxrateTaxAmountMeasure;
                        if (lSingleTaxrateMeasures.TaxID == pTaxID)
                        {
                            lRegistrationReceiptTaxRate.TaxAmount = lSingleTaxrateMeasures.Value;
                        }
                    }
                    else if (lMeasure.GetType() == typeof(SingleTaxrateGrossAmountMeasure))
                    {
                        SingleTaxrateGrossAmountMeasure lSingleTaxrateMeasures =
                            lMeasure as SingleTaxrateGrossAmountMeasure;
                        if (lSingleTaxrateMeasures.TaxID == pTaxID)
                        {
                            lRegistrationReceiptTaxRate.GrossAmount = lSingleTaxrateMeasures.Value;
                        }
                    }
                    else if (lMeasure.GetType() == typeof(SingleTaxrateNetAmountMeasure))
                    {
                        SingleTaxrateNetAmountMeasure lSingleTaxrateMeasures =
                            lMeasure as SingleTaxrateNetAmountMeasure;
                        if (lSingleTaxrateMeasures.TaxID == pTaxID)
                        {
                            lRegistrationReceiptTaxRate.NetAmount = lSingleTaxrateMeasures.Value;
                        }
                    }
                }
            }

            return lRegistrationReceiptTaxRate;
        }

        /// <summary>
        /// This method checks if the aReceiptDTO is a financial report with the parameters provided.
        /// </summary>
        /// <param name="pAReceiptDTO"></param>
        /// <param name="pMode"></param>
        /// <param name="pInterval"></param>
        /// <returns>True if is a financial report with the parameters, false otherwise.</returns>

        public static bool IsFinancialReport(AReceipt pAReceiptDTO, ReportMode pMode, int pInterval)
        {
            // All three conditions must hold: a FinancialReport whose ReportInterval and
            // ReportMode both equal the arguments; for example a Z report with interval 2 does not
            // match a query for interval 1.
            return pAReceiptDTO is FinancialReport
                && ((FinancialReport)pAReceiptDTO).ReportInterval == pInterval
                && ((FinancialReport)pAReceiptDTO).ReportMode == pMode;
        }

        /// <summary>
        /// This method checks if the aReceiptDTO is a payin registrationreceipt.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns>True if it is the receipt, false otherwise.</returns>

        public static bool IsPayInRegistrationReceipt(ARegistrationReceipt pReceipt)
        {
            return pReceipt is PayinReceipt;
        }

        /// <summary>
        /// This method checks if the receipt is a noSaleDTO.
        /// </summary>
        /// <param name="pAReceipt"></param>
        /// <returns>True if it is a nosalereceipt, false otherwise.</returns>

        public static bool IsNoSaleReceipt(AReceipt pAReceipt)
        {
            return pAReceipt is NoSaleReceipt;
        }

        /// <summary>
        /// This method calculates the amount inclusive all toles and discounts.
        /// </summary>
        /// <param name="pAReceiptDTO"></param>
        /// <returns>The amount inclusive all toles and discounts.</returns>

        public static decimal GetGrossAmount(AReceipt pAReceiptDTO)
        {
            // Registration receipts are handled before financial reports; a registration receipt
            // without a position list, or one that does not carry positions, gives 0.
            if (pAReceiptDTO is ARegistrationReceipt)
            {
                if (pAReceiptDTO is RegistrationReceiptWithPositions)
                {
                    RegistrationReceiptWithPositions lRegistrationReceiptWithPositions =
                        pAReceiptDTO as RegistrationReceiptWithPositions;

                    if (lRegistrationReceiptWithPositions.Positions != null)
                    {
                        // Only positions that are amount positions add to the total (see
                        // GetTotalAmountByPositions).
                        return GetTotalAmountByPositions(lRegistrationReceiptWithPositions.Positions);
                    }
                }
                return 0;
            }
            // For a financial report the gross amount is the first measure whose exact type is
            // TurnoverInclusiveTaxesMeasure, or 0 when there is none.
            if (pAReceiptDTO is FinancialReport)
                return
                    GetMeasureValueByNameAsDouble(
                        ((FinancialReport)pAReceiptDTO).Measures,
                        typeof(TurnoverInclusiveTaxesMeasure));

            return 0;
        }

        /// <summary>
        /// This method calculates the total amount of the positions provided.
        /// </summary>
        /// <param name="pPositions"></param>
        /// <returns>The total amount of the positions provided.</returns>
        
        private static decimal GetTotalAmountByPositions(RegistrationReceiptPositionList pPositions)
        {
            // Example: two amount positions of 2.50 and 1.20 plus one position of another kind
            // give 3.70; the other position is skipped because it is not an
            // ARegistrationReceiptAmountPosition.
            decimal RetVal = 0;
            if (pPositions != null)
            {
                foreach (ARegistrationReceiptPosition lAPos in pPositions)
                {
                    if (lAPos is ARegistrationReceiptAmountPosition)
                    {
                        ARegistrationReceiptAmountPosition lPosition =
                            lAPos as ARegistrationReceiptAmountPosition;
                        RetVal += lPosition.Amount;
                    }
                }
            }
            return RetVal;
        }

        /// <summary>
        /// This method returns the first value of a measure defined by name.
        /// </summary>
        /// <param name="pMeasures"></param>
        /// <param name="pName"></param>
        /// <returns>The first value of a measure defined by name.</returns>

        private static decimal GetMeasureValueByNameAsDouble(List<AMeasure> pMeasures, Type pName)
        {
            // Matching compares runtime types exactly and returns the first hit, so a later
            // measure of the same type is ignored; a null list or no match gives 0. The returned
            // value is a decimal.
            if (pMeasures != null)
            {
                foreach (AMeasure lMeasure in pMeasures)
                {
                    if (lMeasure.GetType() == pName)
                    {
                        return lMeasure.Value;
                    }
                }
            }
            return 0;
        }

        public static bool IsPayoutRegistrationReceipt(ARegistrationReceipt pReceipt)
        {
            return pReceipt is PayoutReceipt;
        }

        public static decimal GetNetTaxAmountByTaxID(AReceipt pAReceiptDTO, int pTaxID)
        {
            // Same pattern as GetTaxAmountByTaxrate: lookup errors and missing tax IDs both give
            // 0.
            RegistrationReceiptTaxRate lTaxRate = null;
            try
            {
                lTaxRate = GetTaxRateByID(pAReceiptDTO, pTaxID);
            }
            catch (Exception)
            {
            }
            if (lTaxRate != null)
                return lTaxRate.NetAmount;

            return 0m;
        }

        public static decimal GetTaxGrossAmountByID(AReceipt pAReceiptDTO, int pTaxID)
        {
            // Same pattern again, returning the gross part of the rate; for financial reports this
            // comes from a SingleTaxrateGrossAmountMeasure.
            RegistrationReceiptTaxRate lTaxRate = null;
            try
            {
                lTaxRate = GetTaxRateByID(pAReceiptDTO, pTaxID);
            }
            catch (Exception)
            {
            }
            if (lTaxRate != null)
                return lTaxRate.GrossAmount;

            return 0m;
        }

        public static string GetPaymentTypesAsString(AReceipt pAReceiptDTO)
        {
            // Each payment element adds its CashflowType name followed by a space, so the result
            // keeps a trailing space; two cash elements give "Cash Cash ".
            string lPaymentTypes = "";

            if (pAReceiptDTO is PayableReceipt)
            {
                PayableReceipt lPayableReceipt = pAReceiptDTO as PayableReceipt;

                if (lPayableReceipt.ReceiptPayment != null && lPayableReceipt.ReceiptPayment.Elements != null)
                {
                    foreach (PaymentElement lPaymentElement in ((PayableReceipt)pAReceiptDTO).ReceiptPayment.Elements)
                    {
                        lPaymentTypes = lPaymentTypes + lPaymentElement.CashflowType.ToString() + " ";
                    }
                }
                // A payable receipt with no payment or no elements returns the empty string.
                return lPaymentTypes;
            }
            if (pAReceiptDTO is FinancialReport)
            {
                // Financial reports always report the fixed text "Cash", whatever their measures
                // hold.
                return "Cash";
            }
            return "";
        }

        /// <summary>
        /// pI selects which table is returned: 1 gives the receipt's own TableNumber; any other
        /// value gives the TargetTable of a position transfer receipt, or 0 for other table
        /// receipts and for receipts that are not table receipts.
        /// </summary>
        public static long GetTableNumber(AReceipt pAReceiptDTO, int pI)
        {
            if (pAReceiptDTO is ATableReceipt)
            {
                ATableReceipt lTableReceipt = pAReceiptDTO as ATableReceipt;

                if (pI == 1)
                {
                    return lTableReceipt.TableNumber;
                }
                ATablePositionTransferReceipt lTablePositionTransferReceipt = pAReceiptDTO as ATablePositionTransferReceipt;

                if (lTablePositionTransferReceipt != null)
                {
                    return lTablePositionTransferReceipt.TargetTable;
                }
            }
            return 0;
        }

        /// <summary>
        /// This method checks if the cancel registration receipt is canceled.
        /// </summary>
        /// <param name="pAReceiptDTO"></param>
        /// <returns>True if it is a canceled receipt, false otherwise.</returns>

        public static bool IsCancelReceipt(AReceipt pAReceiptDTO)
        {
            // True only for a CancelableReceipt whose Canceled flag is set; every other receipt
            // type gives false.
            return pAReceiptDTO is CancelableReceipt &&
                   ((CancelableReceipt)pAReceiptDTO).Canceled;
        }

        /// <summary>
        /// This method returns a string of all payment amounts.
        /// </summary>
        /// <param name="pAReceiptDTO"></param>
        /// <returns>A string of all payment amounts.</returns>

        public static string GetAllPaymentAmountsAsString(AReceipt pAReceiptDTO)
        {
            // Amounts are joined with a trailing space and formatted by decimal.ToString() with
            // the current culture, which keeps the stored scale (10.50m stays "10.50"). Receipts
            // that are not payable, financial reports included, give an empty string.
            string lPaymentElements = "";

            if (pAReceiptDTO is PayableReceipt)
            {
                PayableReceipt lPayableReceipt = pAReceiptDTO as PayableReceipt;

                if (lPayableReceipt.ReceiptPayment != null && lPayableReceipt.ReceiptPayment.Elements != null)
                {
                    foreach (PaymentElement lPaymentElement in lPayableReceipt.ReceiptPayment.Elements)
                    {
                        lPaymentElements = lPaymentElements +
                                        lPaymentElement.Amount.ToString() + " ";
                    }
                }
            }
            return lPaymentElements;
        }

        /// <summary>
        /// This method returns the cash payment amount for the receipt.
        /// </summary>
        /// <param name="pAReceiptDTO"></param>
        /// <returns>The cash payment amount for the receipt or 0 if there is none.</returns>

        public static string GetCashPaymentAmount(AReceipt pAReceiptDTO)
        {
            // Header must be non-null for payable receipts because IsTrainingReceipt is read
            // before anything else.
            if (pAReceiptDTO is PayableReceipt)
            {
                PayableReceipt lPayableReceiptDTO = pAReceiptDTO as PayableReceipt;

                // Training receipts report no cash, whatever their payment elements contain.
                if (lPayableReceiptDTO.Header.IsTrainingReceipt)
                {
                    return "0";
                }

                // All cash elements are summed, so split cash payments of 5.5 and 4 give 9.5.
                decimal lCash = 0;
                if (lPayableReceiptDTO.ReceiptPayment != null && lPayableReceiptDTO.ReceiptPayment.Elements != null)
                {
                    foreach (PaymentElement lPaymentElement in lPayableReceiptDTO.ReceiptPayment.Elements)
                    {
                        if (lPaymentElement.CashflowType == IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash)
                        {
                            lCash = lCash + lPaymentElement.Amount;
                        }
                    }
                }
                // Format "F" uses the current culture's default number of decimal digits, while
                // the financial report branch fixes two with "F2"; with a two-digit culture both
                // give "9.50" for 9.5.
                return lCash.ToString("F");
            }
            if (pAReceiptDTO is FinancialReport)
            {
                // Measures must be non-null for a financial report, otherwise the loop throws. The
                // first GenericPaymentTypeMeasure for cash is returned.
                foreach (AMeasure lMeasures in ((FinancialReport)pAReceiptDTO).Measures)
                {
                    if (lMeasures is GenericPaymentTypeMeasure && ((GenericPaymentTypeMeasure)lMeasures).CashflowType == IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash)
                    {
                        decimal lvalue = lMeasures.Value;
                        return lvalue.ToString("F2");
                    }
                }
            }
            // Reached for receipts that are neither payable nor financial reports, and for
            // financial reports without a cash GenericPaymentTypeMeasure.
            return "0";
        }

        /// <summary>
        /// This method aggregates all equal PLUs.
        /// </summary>
        /// <param name="pList"></param>
        /// <returns>A List of PLUPositions (amount and nr of items aggregated).</returns>

        public static List<PluPosition> AggregatePluPositions(IEnumerable<PluPosition> pList)
        {
            // pList must not be null, since the foreach dereferences it. Each input is compared
            // against the growing result, so the work grows with the square of the list length.
            List<PluPosition> lResult = new List<PluPosition>();

            foreach (PluPosition lPluPositionDTO in pList)
            {
                // Equality is decided by PluPosition.Equals with true as the second argument; the
                // first equal entry already in the result is the one merged into.
                PluPosition lExistingPlu = GetEqualPluFromList(lResult, lPluPositionDTO);

                if (lExistingPlu != null)
                {
                    PluPosition lReplacedPlu = MergePositions(lExistingPlu, lPluPositionDTO);
                    // The merged position is removed and appended, so it moves to the end.
                    // Example: inputs A, B, A2 with A2 equal to A end as B followed by the merge
                    // of A and A2.
                    ReplacePluPositionInList(lExistingPlu, lReplacedPlu, lResult);
                }
                else
                {
                    // The input object itself is stored, so unmerged entries in the result are the
                    // caller's own instances.
                    lResult.Add(lPluPositionDTO);
                }
            }

            return lResult;
        }

        public static List<PluPosition> AggregatePluPositionsGroupedByPluID(IEnumerable<PluPosition> pList)
        {
            // The first pass merges fully equal positions; the second merges what remains by item
            // ID, so positions of one PLU that differ in other respects (and so were not equal in
            // the first pass) still end up as one entry.
            List<PluPosition> lResult = AggregatePluPositions(pList);

            List<PluPosition> lGroupedResult = new List<PluPosition>();

            foreach (PluPosition lPLU in lResult)
            {
                // Item must be non-null for every aggregated position here, unlike the
                // null-tolerant lookup in GetPluPositionByPluID.
                long lPLUID = lPLU.Item.ID;
                PluPosition lExistingPLUPosition = GetPluPositionByPluID(lGroupedResult, lPLUID);

                if (lExistingPLUPosition == null)
                {
                    lGroupedResult.Add(lPLU);
                }
                else
                {
                    // Remove then Add moves the merged entry to the end of the grouped list, as in
                    // AggregatePluPositions.
                    lGroupedResult.Remove(lExistingPLUPosition);
                    lExistingPLUPosition = MergePositions(lExistingPLUPosition, lPLU);
                    lGroupedResult.Add(lExistingPLUPosition);
                }
            }

            return lGroupedResult;
        }

        /// <summary>
        /// Returns the first position with a matching item ID; positions without an Item are
        /// skipped, and a null list gives null.
        /// </summary>
        private static PluPosition GetPluPositionByPluID(List<PluPosition> pPluPositionList, long pID)
        {
            if (pPluPositionList != null)
            {
                foreach (PluPosition lPluPosition in pPluPositionList)
                {
                    if (lPluPosition.Item != null && lPluPosition.Item.ID == pID)
                    {
                        return lPluPosition;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Same scan as GetPluPositionByPluID, answering only whether a match exists.
        /// </summary>
        private static bool ContainsPluID(List<PluPosition> pResult, long pID)
        {
            if (pResult != null)
            {
                foreach (PluPosition lResult in pResult)
                {
                    if (lResult.Item != null && lResult.Item.ID == pID)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// This method exchanges the Position in the first List with the PLUPosition.
        /// </summary>
        /// <param name="pPluToReplace"></param>
        /// <param name="pReplacedPlu"></param>
        /// <param name="pResult"></param>

        private static void ReplacePluPositionInList(PluPosition pPluToReplace, PluPosition pReplacedPlu,
            ICollection<PluPosition> pResult)
        {
            // Any null argument makes this a no-op, leaving the list unchanged.
            if (pResult == null || pPluToReplace == null || pReplacedPlu == null)
            {
                return;
            }

            // Remove relies on the collection's equality test to find pPluToReplace; the
            // replacement is appended, not put at the old index.
            pResult.Remove(pPluToReplace);
            pResult.Add(pReplacedPlu);
        }

        /// <summary>
        /// This method Merges 2 PluPositions (amount and count).
        /// </summary>
        /// <param name="pExistingPlu"></param>
        /// <param name="pPluToAdd"></param>
        /// <returns>A PluPosition with the amount and count added and Text and POS_ID and PLU copied from the first PluPosition.</returns>

        public static PluPosition MergePositions(PluPosition pExistingPlu, PluPosition pPluToAdd)
        {
            // The result starts as a PluPosition built from the existing position and is then
            // overwritten field by field; neither argument is modified.
            PluPosition lMergedPlu = new PluPosition(pExistingPlu);

            PluPosition lNewPlu = pPluToAdd;

            decimal lNewAmount = lNewPlu.Amount;
            decimal lOldAmount = pExistingPlu.Amount;

            decimal lnewMultiplier = lNewPlu.Multiplier;
            decimal lOldMultiplier = pExistingPlu.Multiplier;

            // Text, item, cooking messages and side dishes come from pPluToAdd, while fields not
            // set below keep the values taken from pExistingPlu.
            lMergedPlu.PositionText = lNewPlu.PositionText;
            lMergedPlu.Item = lNewPlu.Item;

            // A fresh TaxrateList receives both inputs' rates through AddOrAggregateByTaxID, so
            // rates sharing a tax ID are combined rather than listed twice.
            lMergedPlu.Taxrates = new TaxrateList();
            lMergedPlu.Taxrates.AddOrAggregateByTaxID(pExistingPlu.Taxrates);
            lMergedPlu.Taxrates.AddOrAggregateByTaxID(pPluToAdd.Taxrates);

            lMergedPlu.CookingMessages = lNewPlu.CookingMessages;
            lMergedPlu.SideDishes = lNewPlu.SideDishes;

            // Example: amount 3.00 with multiplier 1 merged with amount 6.00 with multiplier 2
            // gives amount 9.00 and multiplier 3.
            lMergedPlu.Amount = lOldAmount + lNewAmount;
            lMergedPlu.Multiplier = lnewMultiplier + lOldMultiplier;

            return lMergedPlu;
        }

        public static List<PluPosition> GetAllPluPositions(RegistrationReceiptPositionList pPositions)
        {
            // The cast hands the list to the List overload, which does the filtering.
            return GetAllPluPositions((List<ARegistrationReceiptPosition>)pPositions);
        }

        public static List<PluPosition> GetAllPluPositions(List<ARegistrationReceiptPosition> pPositions)
        {
            // Only positions whose runtime type is PluPosition or derived from it are kept, in
            // their original order; a null list gives an empty result.
            List<PluPosition> lResult = new List<PluPosition>();

            if (pPositions != null)
            {
                foreach (ARegistrationReceiptPosition lRegistrationReceiptPositionDTO in pPositions)
                {
                    if (lRegistrationReceiptPositionDTO is PluPosition)
                    {
                        lResult.Add(lRegistrationReceiptPositionDTO as PluPosition);
                    }
                }
            }
            return lResult;
        }

        public static IEnumerable<PluPosition> GetAllPluPositionsFromReceipt(AReceipt pReceipt)
        {
            // Receipts without positions, or with a null position list, give an empty sequence
            // rather than null.
            List<PluPosition> res = new List<PluPosition>();

            if (pReceipt is RegistrationReceiptWithPositions)
            {
                RegistrationReceiptWithPositions lRegistrationReceiptWithPositions = pReceipt as RegistrationReceiptWithPositions;
                if (lRegistrationReceiptWithPositions.Positions != null)
                    res.AddRange(GetAllPluPositions(lRegistrationReceiptWithPositions.Positions));
            }

            return res;
        }

        public static List<AReceipt> GetTurnoverRelevantReceipts(List<AReceipt> pList)
        {
            // Receipts keep their input order; a null input list gives an empty list. Each receipt
            // reaching the copy check must have a non-null Header.
            List<AReceipt> lReceipts = new List<AReceipt>();

            if (pList != null)
            {
                foreach (AReceipt lReceiptDTO in pList)
                {
                    if (ReceiptIsTurnoverRelevant(lReceiptDTO))
                    {
                        lReceipts.Add(lReceiptDTO);
                    }
                }
            }

            return lReceipts;
        }

        public static RegistrationReceiptPositionList AggregatePositionList(RegistrationReceiptPositionList pList)
        {
            // The result lists the aggregated PLU positions first and then every non-PLU position
            // in its original order, so the interleaving of the input is not kept. Example: PLU A,
            // other position X, PLU A again becomes merged A followed by X.
            RegistrationReceiptPositionList lResult = new RegistrationReceiptPositionList();

            if (pList != null)
            {
                // Only PLU positions take part in aggregation; other position kinds are copied
                // through unchanged by the loop below.
                List<PluPosition> lAggregatedPlus = AggregatePluPositions(GetAllPluPositions(pList));

                if (lAggregatedPlus != null)
                {
                    foreach (PluPosition lPluPositionDTO in lAggregatedPlus)
                    {
                        lResult.Add(lPluPositionDTO);
                    }
                }

                foreach (ARegistrationReceiptPosition lPositionDTO in pList)
                {
                    if (!(lPositionDTO is PluPosition))
                    {
                        lResult.Add(lPositionDTO);
                    }
                }
            }

            return lResult;
        }
        
        /// <summary>
        /// This method checks if the receiptDTO has any turnover relevance.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns>false if the receipt doesnt have any turnover relevance, true otherwise.</returns>

        private static bool ReceiptIsTurnoverRelevant(AReceipt pReceipt)
        {
            // Excluded receipts are table balances, table position transfers, copies, and extended
            // table invoices marked as additional invoices; any other receipt counts toward
            // turnover.
            if (pReceipt is TableBalanceReceipt)
            {
                return false;
            }
            if (pReceipt is ATablePositionTransferReceipt)
            {
                return false;
            }
            // The copy check comes after the two type checks, so only receipts that reach it need
            // a non-null Header.
            if (pReceipt.Header.IsCopy)
            {
                return false;
            }
            return !(pReceipt is ExtendedTableInvoice && ((ExtendedTableInvoice) pReceipt).IsAdditionalInvoice);
        }

        /// <summary>
        /// Returns the plu if the guid and cooking messages and sidedishes are equal.
        /// </summary>
        /// <param name="pList"></param>
        /// <param name="pPLUPositionDTO"></param>
        /// <returns></returns>
        public static PluPosition GetEqualPluFromList(List<PluPosition> pList, PluPosition pPLUPositionDTO)
        {
            // The first entry that is equal under Equals with true is returned; a null list or no
            // match gives null.
            if (pList != null)
            {
                foreach (PluPosition lPluPositionDTO in pList)
                {
                    if (lPluPositionDTO.Equals(pPLUPositionDTO, true))
                        return lPluPositionDTO;
                }
            }
            return null;
        }

        public static List<PluPosition> GetPluPositionsByPluID(List<PluPosition> pPluList, long pPluID)
        {
            // pPluList must not be null and every position in it needs a non-null Item, since both
            // are dereferenced without checks. All matches are returned in list order.
            List<PluPosition> lResult = new List<PluPosition>();

            foreach (PluPosition lPluPositionDTO in pPluList)
            {
                if (lPluPositionDTO.Item.ID == pPluID)
                {
                    lResult.Add(lPluPositionDTO);
                }
            }

            return lResult;
        }

        /// <summary>
        /// Returns the Value of the isTrainingReceipt of the receipt.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns></returns>
        public static string GetIsTrainingReceiptAsString(AReceipt pReceipt)
        {
            // Header must be non-null; the bool is rendered as "True" or "False".
            return pReceipt.Header.IsTrainingReceipt.ToString();
        }

        public static string GetDateAsString(AReceipt pReceiptDTO)
        {
            // Only the date part is used, formatted as a short date in the current culture.
            return pReceiptDTO.Header.DateTime.Date.ToShortDateString();
        }

        public static string GetReceiptNumberAsString(AReceipt pReceiptDTO)
        {
            // Header must be non-null here and in the ECR number getter below.
            return pReceiptDTO.Header.ReceiptNumber.ToString();
        }

        public static string GetECRNumberAsString(AReceipt pReceipt)
        {
            return pReceipt.Header.ECRNumber.ToString();
        }

        public static string GetClerkIDAsString(AReceipt pReceipt)
        {
            // Each link from receipt to header to clerk info is null-checked, so a missing clerk
            // yields "0" instead of an exception.
            if (pReceipt != null && 
                pReceipt.Header != null &&
                pReceipt.Header.ClerkInfo != null)
            {
                return pReceipt.Header.ClerkInfo.ClerkID.ToString();
            }

            return "0";
        }

        public static string GetClerkName(AReceipt pReceipt)
        {
            // Same null checks as GetClerkIDAsString, with the empty string as fallback.
            if (pReceipt != null &&
                pReceipt.Header != null &&
                pReceipt.Header.ClerkInfo != null)
            {
                return pReceipt.Header.ClerkInfo.ClerkName;
            }

            return "";
        }

        /// <summary>
        /// This method returns the time up to a second.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns>The time up to a second.</returns>

        public static string GetTimeAsString(AReceipt pReceipt)
        {
            // TimeSpan.ToString() gives "hh:mm:ss" and appends a fraction only when there is one;
            // the first eight characters keep whole seconds, so 14:05:09.1234567 becomes
            // "14:05:09".
            return pReceipt.Header.DateTime.TimeOfDay.ToString().Substring(0, 8);
        }

        /// <summary>
        /// This method returns the sum of all taxamounts.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns>The sum of all taxamounts.</returns>

        public static decimal GetTaxAmount(AReceipt pReceipt)
        {
            // Taxable receipts sum TaxAmount across all rates (1.90 and 0.70 give 2.60); receipts
            // that are neither taxable nor reports give 0.
            decimal lSumAmount = 0;
            if (pReceipt is TaxableReceipt)
            {
                TaxableReceipt lTaxable = (TaxableReceipt)pReceipt;

                if (lTaxable.Taxes != null)
                {
                    foreach (RegistrationReceiptTaxRate lTax in lTaxable.Taxes)
                    {
                        lSumAmount += lTax.TaxAmount;
                    }
                }
            }
            else if (pReceipt is AReport)
            {
                if (pReceipt is AReportWithMeasures)
                {
                    // For reports with measures only the first TaxAmountMeasure counts, not a sum
                    // over per-tax measures.
                    return GetMeasureValueByNameAsDouble(((AReportWithMeasures)pReceipt).Measures,
                        typeof(TaxAmountMeasure));
                }
                else
                {
                    // Reports without measures are not supported and throw instead of returning 0.
                    throw new NotImplementedException();
                }
            }
            return lSumAmount;
        }

        /// <summary>
        /// This method returns the reportnumber.
        /// </summary>
        /// <param name="pSuspect"></param>
        /// <param name="pAllReceipts"></param>
        /// <returns>The reportnumber or 0 (= CEJ Zero report, no financial report).</returns>

        public static long ReceiptBelongsToFinancialReport(AReceipt pSuspect,
            IEnumerable<AReceipt> pAllReceipts)
        {
            // pAllReceipts is scanned in order; the suspect is found with ==, and from then on the
            // first Z report with interval 1 supplies the number. Example: r1, suspect, r3, Z
            // report 42 returns 42.
            bool lFound = false;
            foreach (AReceipt lReceipt in pAllReceipts)
            {
                if (lReceipt == pSuspect)
                {
                    lFound = true;
                    // Skipping the suspect itself means a Z report never counts as belonging to
                    // itself.
                    continue;
                }
                else if (lFound && IsFinancialReport(lReceipt, ReportMode.Z, 1))
                {
                    FinancialReport lFinancialreport = lReceipt as FinancialReport;
                    if (lFinancialreport != null)
                    {
                        return lFinancialreport.ReportID;
                    }
                }
            }
            // 0 is returned when the suspect is not in the sequence or no matching Z report
            // follows it.
            return 0;
        }

        /// <summary>
        /// Returns the reportnumber of the AReceipt.
        /// </summary>
        /// <param name="pReceipt"></param>
        /// <returns>The reportnumber of the AReceipt.</returns>
        public static long GetReportNumber(AReceipt pReceipt)
        {
            // Only reports carry a report ID; every other receipt gives 0.
            if (pReceipt is AReport)
            {
                return ((AReport)pReceipt).ReportID;
            }
            return 0;
        }

        /// <summary>
        /// This method returns the report interval as int.
        /// </summary>
        /// <param name="pReport"></param>
        /// <returns>The report interval as int.</returns>

        public static int GetReportIntervalAsInt(AReport pReport)
        {
            // pReport must not be null.
            return pReport.ReportInterval;
        }

        /// <summary>
        /// This method returns the turnover measures.
        /// </summary>
        /// <param name="pReport"></param>
        /// <returns>The turnover measures.</returns>
        /// <exception cref="NotImplementedException"></exception>

        public static decimal GetTurnover(AReport pReport)
        {
            if (pReport is AReportWithMeasures)
            {
                // The turnover is the first measure whose exact type is GrossTotalMeasure, or 0
                // when there is none.
                return GetMeasureValueByNameAsDouble(((AReportWithMeasures)pReport).Measures,
                    typeof(GrossTotalMeasure));
            }
            else
            {
                // Reports without measures throw, as in GetTaxAmount.
                throw new NotImplementedException();
            }
        }
        
        public static decimal GetTaxAmount(RegistrationReceiptWithPositions pReceipt, int pPrecision)
        {
            // The cast selects the AReceipt overload rather than calling this method again.
            // Math.Round on decimals rounds midpoints to even, so 2.345 at precision 2 gives 2.34;
            // pPrecision must lie between 0 and 28 or Math.Round throws.
            return Math.Round(GetTaxAmount((AReceipt)pReceipt), pPrecision);
        }
    }
}
