/*
 * Turns one journal receipt, given as a header record with its list of content records, into a
 * standard-journal registration receipt. It builds a partial receipt instead when an add-check or
 * partial-receipts-total record is present, or when the caller forces it. Records are read in
 * order and sent by content type to position, payment, tax and security converters, and every
 * result is collected on a single receipt object. After the loop, charges and discounts that
 * exactly explain a payment/tax gap get tax ID 0, and this call's tax rates are merged into the
 * static LastTaxDefinitions and applied to the positions. Tax classifications are then resolved
 * from their IDs. LastTaxDefinitions outlives each call, so the order in which receipts are
 * converted changes which rates later receipts receive.
 */
using System;
using System.Collections.Generic;

using CytaNex.IF;
using CytaNex.IF.LogMessageLink;

using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration.Positions;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Normal;
using Common_Journal.JournalModels.General.Security.BsiLog;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.StandardReceipt.SubtotalPosition;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Tip;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    using System.Linq;
    using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt;
    using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
    public static class DirectRegistrationReceiptConverter
    {
        /// <summary>
        /// Convert the EJ-Container into a registration, depending the type of EJ
        /// </summary>
        public static DirectRegistrationReceipt Converter(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, bool pForcePartialReceipt = false)
        {
            // The payment element list and position list start out empty and non-null, so later
            // branches can add to them without null checks in most paths.
            DirectRegistrationReceipt lResult = new DirectRegistrationReceipt() {  ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment() {Elements = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList() },
                Positions = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList.RegistrationReceiptPositionList() };
            
            // A single AddCheck or PartialReceiptsTotal record anywhere in the list is enough, and
            // pForcePartialReceipt bypasses the scan. The replacement starts just as empty, and it
            // compiles only because PartialReceipt is assignable to DirectRegistrationReceipt.
            if (IsPartialReceipt(pHeaderContent.Value) || pForcePartialReceipt)
            {                
                lResult = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PartialReceipt.PartialReceipt() {
                    ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment() { Elements = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList() },
                    Positions = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.PositionList.RegistrationReceiptPositionList()
                };
            }

            // Collects every TaxRate record of this receipt apart from lResult.Taxes; after the
            // loop it is merged into the static LastTaxDefinitions. It is never null, so with no
            // tax records an empty list is passed on.
            var lTotalResultedTaxes = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList();
            // With a null record list the loop is skipped, but the post-processing below still
            // runs on the empty receipt.
            if (pHeaderContent.Value != null)
            {
                // Void mode is never reset inside the loop: once the marker record appears, every
                // later ChangeMoney record in this receipt is negated. A marker that comes after
                // the change record has no effect on it.
                Boolean lVoidMode = false;
                foreach (var x in pHeaderContent.Value)
                {
                    try
                    {
                        // Records without a classification cannot be dispatched, so they are
                        // skipped silently.
                        if (x == null || x.Classification == null)
                        {
                            continue;
                        }
                        P2ContentType lContentType = x.Classification.ContentType;


                        Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ARegistrationReceiptPosition pCorrectlyTyped = null;
                        // The marker and ChangeMoney checks are separate ifs outside the else-if
                        // chain below; neither type matches a branch there, so they add no
                        // position.
                        if (lContentType == P2ContentType.MarkerVoidMode)
                        {
                            lVoidMode = true;
                        }
                        if (lContentType == P2ContentType.ChangeMoney)
                        {
                            // The change amount is read from content index 1, so at least two
                            // fields are required; shorter records are skipped.
                            if (x.Content == null || x.Content.Count < 2)
                            {
                                continue;
                            }

                            var lChange = x.Content.GetContentAsDecimal(1);

                            if (lResult.ReceiptPayment == null)
                            {
                                lResult.ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment();
                            }

                            if (lVoidMode)
                            {
                                // Example: a change record of 5.00 read after the void marker is
                                // stored as a Drawback of -5.00.
                                lChange *= -1;
                            }

                            // Overwrites any earlier drawback instead of adding to it; a later
                            // ForeignCurrencyPayment record replaces this value again with a
                            // computed one.
                            lResult.ReceiptPayment.Drawback = lChange;
                        }
                        if (lContentType == P2ContentType.Plu)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2PluPosition(x);
                        }
                        else if (lContentType == P2ContentType.LogMessageLink)
                        {
                            // The security block is created lazily on the first link or
                            // verification record, and later records reuse it.
                            if (lResult.Security == null)
                            {
                                lResult.Security = new BsiLog();
                            }
                            BsiLog resultBsi = (object)lResult.Security as BsiLog;
                            if (resultBsi.LogMessageLinkList == null)
                            {
                                resultBsi.LogMessageLinkList = new LogMessageLinkList();
                            }
                            // Links are appended in record order.
                            resultBsi.LogMessageLinkList.Add(EJALLSecurityConverter.Record2LogMessageLink(x));
                        }
                        else if (lContentType == P2ContentType.ReceiptVerificationText)
                        {
                            if (lResult.Security == null)
                            {
                                lResult.Security = new BsiLog();
                            }

                            BsiLog resultBsi = (object)lResult.Security as BsiLog;
                            // Only content index 0 is used; a later verification record replaces
                            // the earlier one.
                            String lReceiptVerification = x.Content.GetContentAsString(0);

                            resultBsi.ReceiptVerification = VerifyableData2StringConverter.Convert(lReceiptVerification);
                        }
                        else if (lContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            // The converter receives the positions collected so far, so a charge
                            // or discount can only relate to records that came before it. The same
                            // holds for the void, promo and cancel branches below.
                            pCorrectlyTyped = EjAllPositionConverter.Record2ChargeDiscount(x, lResult.Positions);
                        }
                        else if (lContentType == P2ContentType.PercentualChargeDiscountOnSum)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2ChargeDiscount(x, lResult.Positions);
                        }
                        else if (lContentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2ChargeDiscount(x, lResult.Positions);

                        }
                        else if (lContentType == P2ContentType.AbsoluteChargeDiscountOnSum)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2ChargeDiscount(x, lResult.Positions);
                        }
                        else if (lContentType == P2ContentType.PluVoid)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2CanceledPluPosition(x, lResult.Positions);
                        }
                        else if (lContentType == P2ContentType.Return)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2ReturnPosition(x);
                        }
                        else if (lContentType == P2ContentType.Promo)
                        {
                            pCorrectlyTyped = EjAllPositionConverter.Record2PromoPosition(x, lResult.Positions);
                        }
                        else
                        {
                            if (lContentType == P2ContentType.ReceiptCancel)
                            {
                                try
                                {
                                    // The pre-created instance is replaced by the converter's
                                    // result on success; it is there so the catch block has an
                                    // object to label.
                                    pCorrectlyTyped = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel.RegistrationReceiptCancelPosition();
                                    pCorrectlyTyped = EjAllPositionConverter.Record2CancelPosition(x, lResult.Positions);
                                }
                                catch (Exception)
                                {
                                    pCorrectlyTyped.PositionText = "corrupted cancel-position";
                                }
                            }
                            else if (lContentType == P2ContentType.RowCancel)
                            {
                                try
                                {
                                    pCorrectlyTyped = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel.RowCancelPosition();
                                    pCorrectlyTyped = EjAllPositionConverter.Record2InstantCancelPosition(x, lResult.Positions);
                                }
                                catch (Exception)
                                {
                                    pCorrectlyTyped.PositionText = "corrupted cancel-position";
                                }
                            }
                            else if (lContentType == P2ContentType.TaxRate)
                            {
                                // Each tax record goes into the receipt's own list and into the
                                // per-call total, and both aggregate by tax ID. Two records with
                                // the same ID therefore end up as one entry.
                                Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate lTaxDefinition = Taxes.ReceiptTaxesConverter.Convert(x);
                                if (lResult.Taxes == null)
                                {
                                    lResult.Taxes = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList();
                                }
                                lResult.Taxes.AddOrAggregateByTaxID(lTaxDefinition);

                                lTotalResultedTaxes.AddOrAggregateByTaxID(lTaxDefinition);
                            }
                            else if (lContentType == P2ContentType.CashPayment)
                            {
                                // When the converter throws, this labelled placeholder is not
                                // added to the list, unlike in the check branch.
                                Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElement lPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElement() { CashflowType = CashFlowType.Cash };
                                try
                                {
                                    lPayment = PaymentElementConverter.Convert(x.Content, CashFlowType.Cash);
                                    lResult.ReceiptPayment.Elements.Add(lPayment);
                                }
                                catch (Exception)
                                {
                                    lPayment.IndividualPaymentTypeName = "corrupted payment-element (cash)";
                                }
                            }
                            else if (lContentType == P2ContentType.CreditPayment)
                            {
                                PaymentElement lPayment = PaymentElementConverter.Convert(x.Content, CashFlowType.Credit);
                                lResult.ReceiptPayment.Elements.Add(lPayment);

                            }
                            else if (lContentType == P2ContentType.CheckPayment)
                            {                                
                                // In the check branch the placeholder is added either way, so a
                                // record that fails to convert still shows up as a labelled
                                // payment element.
                                PaymentElement lPayment = new PaymentElement() { CashflowType = CashFlowType.Check };
                                try
                                {
                                    lPayment = PaymentElementConverter.Convert(x.Content, CashFlowType.Check);
                                }
                                catch (Exception)
                                {
                                    lPayment.IndividualPaymentTypeName = "corrupted payment-element (check)";
                                }
                                if (lResult.ReceiptPayment.Elements == null)
                                {
                                    lResult.ReceiptPayment.Elements = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList();
                                }
                                lResult.ReceiptPayment.Elements.Add(lPayment);

                            }
                            else if (lContentType == P2ContentType.Tip)
                            {
                                // The tip amount comes from content index 2 and becomes its own
                                // position.
                                TipPosition lTip = new TipPosition()
                                {
                                    PositionText = "Trinkgeld",
                                    Amount = x.Content.GetContentAsDecimal(2),
                                    Taxrates = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList()
                                };
                                // Gets one non-taxable rate entry with tax ID 0 and zero rate, so
                                // its gross and net are both the full tip amount.
                                lTip.Taxrates.Add(new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate() { GrossAmount = lTip.Amount, Rate = Decimal.Zero, NetAmount = lTip.Amount, TaxAmount = Decimal.Zero, TaxID = 0, TaxrateClassification = TaxClassification.NotTaxable });
                                pCorrectlyTyped = lTip;
                            } //ist als eigene Position drinnen
                            else if (lContentType == P2ContentType.ForeignCurrencyPayment)
                            {
                                PaymentElement lPayment = PaymentElementConverter.Convert(x.Content, CashFlowType.ForeignCurrency);

                                if (lResult.ReceiptPayment == null)
                                {
                                    lResult.ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment();
                                }

                                if (lResult.ReceiptPayment.Elements == null)
                                {
                                    lResult.ReceiptPayment.Elements = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList();
                                }
                                lResult.ReceiptPayment.Elements.Add(lPayment);
                                // Recomputed after each foreign-currency payment from the
                                // positions and payments seen so far, overriding any ChangeMoney
                                // value. Example: positions total 18.00 and tendered 20.00 give a
                                // Drawback of -2.00.
                                lResult.ReceiptPayment.Drawback = CalculateDrawback(lResult);
                            }
                            else if (lContentType == P2ContentType.PartialReceiptsTotal)
                            {
                                pCorrectlyTyped = EjAllPositionConverter.RecordToTotalPartialReceiptTotalPosition(x.Content);
                            }
                        }
                        // Positions are added in record order; branches that set no position, such
                        // as payments, taxes and security, leave the list unchanged.
                        if (pCorrectlyTyped != null)
                        {
                            lResult.Positions.Add(pCorrectlyTyped);
                        }
                        // The check runs after every record, so once a receipt-cancel position
                        // exists, each later record resets the payments again. Taxes are rebuilt
                        // from the positions with all gross values zeroed, which leaves a
                        // cancelled receipt with no payments and zero gross tax.
                        if (lResult.Positions.ContainsPositionType(typeof(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel.RegistrationReceiptCancelPosition)))
                        {
                            lResult.Taxes = lResult.Positions.GetAllTaxesByRate();
                            lResult.Taxes.SetGrossValueToAll(Decimal.Zero);
                            lResult.ReceiptPayment = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.ReceiptPayment() { Elements = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElementList() };
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // Runs on the finished receipt, before the tax definitions are merged and applied.
            DetectChargeDiscountsWithoutTaxCleaning(lResult);

            // Merges this receipt's rates into the shared static list, so positions can also take
            // rates defined by receipts converted earlier.
            AddToLastTaxDefinitions(lTotalResultedTaxes);
            lResult.SetTaxRatesOfPositionsByTaxDefinitions(LastTaxDefinitions);
            lResult.Taxes = ResolveTaxrateTypesByID(lResult.Taxes);
            // Only RegistrationReceiptCancelPosition is looked for here, the same type that
            // triggers the reset above.
            lResult.Canceled = lResult.Positions.ContainsPositionType(typeof(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel.RegistrationReceiptCancelPosition));
            return lResult;
        }

        /// <summary>
        /// Resolves the tax-rate-type by using the id
        /// </summary>
        /// <param name="pResultTaxes">list with taxes to analyse</param>
        /// <returns>list with taxes resolved in tax-rate-type</returns>
        private static Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList ResolveTaxrateTypesByID(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList pResultTaxes)
        {
            // Entries are changed in place and the same list instance is returned, or null if null
            // was passed.
            if (pResultTaxes != null)
            {
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate x in pResultTaxes)
                {
                    if (x != null)
                    {
                        // IDs 1 to 4 map to fixed classifications; every other ID, including 0 as
                        // used for tips, becomes Unknown.
                        switch (x.TaxID)
                        {
                            case 1: x.TaxrateClassification = TaxClassification.Lowered;
                                break;
                            case 2: x.TaxrateClassification = TaxClassification.Average;
                                break;
                            case 3: x.TaxrateClassification = TaxClassification.Standard;
                                break;
                            case 4: x.TaxrateClassification = TaxClassification.AverageOther;
                                break;
                            default: x.TaxrateClassification = TaxClassification.Unknown;
                                break;
                        }
                    }
                }
            }
            return pResultTaxes;
        }

        /// <summary>
        /// Checks whether the payment total, drawback included, differs from the gross total of the
        /// taxes by exactly the summed amount of all charge/discount positions. If so, those
        /// charges and discounts are taken to be outside the tax figures and all get tax ID 0.
        /// </summary>
        private static void DetectChargeDiscountsWithoutTaxCleaning(DirectRegistrationReceipt pResult)
        {
            // Without taxes or positions there is nothing to compare, so the receipt is left
            // unchanged.
            if (pResult == null || pResult.Taxes == null || pResult.Positions == null)
            {
                return;
            }
            decimal lValueAmount = default(decimal);
            // With no payment block the payment side counts as zero.
            if (pResult.ReceiptPayment != null)
            {
                lValueAmount = pResult.ReceiptPayment.GetTotalPaymentWithDrawback();
            }
            decimal lTaxAmount = pResult.Taxes.GetTotalGrossAmount();

            // Example: payments give 9.50 and taxes gross 10.00, a difference of -0.50. If the
            // charge/discount positions sum to -0.50, they all get tax ID 0; any other sum leaves
            // them unchanged.
            decimal lDifference = lValueAmount - lTaxAmount;
            if (lDifference != decimal.Zero)
            {
                var lChargeDiscounts = pResult.Positions.GetPositionsByType(typeof(ChargeDiscountPosition), false);
                if (lChargeDiscounts != null)
                {
                    if (lChargeDiscounts.GetTotalAmount(false) == lDifference)
                    {
                        lChargeDiscounts.SetTaxIDForAll(0);
                    }
                }
            }
        }

        /// <summary>
        ///  Add all to Tax-Definitionlist 
        /// </summary>
        private static void AddToLastTaxDefinitions(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList pTaxDefinitions)
        {
            // On the first call the static list is built by aggregation, so duplicate IDs within
            // that first batch are merged. On later calls a known ID only has its rate
            // overwritten, and an unknown ID is appended.
            if (pTaxDefinitions == null)
            {
                return;
            }
            if (LastTaxDefinitions == null)
            {
                LastTaxDefinitions = new Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList();

                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate x in pTaxDefinitions)
                {
                    LastTaxDefinitions.AddOrAggregateByTaxID(x);
                }
            }
            else
            {
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate x in pTaxDefinitions)
                {
                    if (x != null)
                    {
                        Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate lTaxExists = LastTaxDefinitions.GetRateByID(x.TaxID);
                        if (lTaxExists == null)
                        {
                            // The incoming object itself is stored, not a copy.
                            LastTaxDefinitions.Add(x);
                        }
                        else
                        {
                            // Only the rate is refreshed; the amounts stored for an existing ID
                            // stay as they were first recorded.
                            lTaxExists.TaxID = x.TaxID;
                            lTaxExists.Rate = x.Rate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Static state shared by all conversions in the process. It grows over successive calls
        /// and is read by Converter for every receipt, and a caller can reset it by assigning null.
        /// </summary>
        public static Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList LastTaxDefinitions
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true at the first AddCheck or PartialReceiptsTotal record and false for a null
        /// or empty list; null records and records without a classification are ignored.
        /// </summary>
        private static Boolean IsPartialReceipt(P1P2BasedRecordList pValue)
        {
            if (pValue != null)
            {
                foreach (P1P2BasedRecord x in pValue)
                {
                    if (x != null)
                    {
                        RecordClassification lClassification = x.Classification;
                        if (lClassification != null)
                        {
                            if (lClassification.ContentType == P2ContentType.AddCheck || lClassification.ContentType == P2ContentType.PartialReceiptsTotal)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Positions total minus tendered payments, not counting any drawback already stored. A
        /// result of zero is also returned when positions or payment are missing.
        /// </summary>
        private static decimal CalculateDrawback(Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract.PayableReceipt pResult)
        {
            if (pResult == null || pResult.Positions == null || pResult.ReceiptPayment == null)
            {
                return decimal.Zero;
            }

            decimal lPositionSumValue = pResult.Positions.GetTotalAmount(false);
            decimal lPaymentTenderedAmount = pResult.ReceiptPayment.GetTotalPaymentWithoutDrawback();

            return lPositionSumValue - lPaymentTenderedAmount;
        }
    }
}
