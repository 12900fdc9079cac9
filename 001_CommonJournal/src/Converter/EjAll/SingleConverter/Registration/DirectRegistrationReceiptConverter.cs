/*
 * Turns one header's list of journal records into a direct registration receipt. It produces a
 * partial receipt instead when the records contain an add-check or partial-receipts total record,
 * or when the caller forces it. Converter walks the records once, in order, and routes each
 * content type to a position, tax or payment builder; builders that refer back to earlier entries
 * get the positions gathered so far. After the walk it clears tax IDs on charge/discount positions
 * that exactly account for a gap between payments and taxes. It then merges this receipt's tax
 * rates into the static LastTaxDefinitions and assigns position tax rates from that shared table,
 * so results depend on earlier calls.
 */
using System;
using System.Collections.Generic;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Positions;
using Common_Journal.Converter.EjAll.SingleConverter.Registration.Taxes;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.DirectAccounting;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Tip;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PartialReceipt;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    /// <summary>
    /// Its only state is LastTaxDefinitions; everything else is local to each Converter call.
    /// </summary>
    public static class DirectRegistrationReceiptConverter
    {
        /// <summary>
        /// Tax rates gathered across every Converter call since the table was last set. Each call
        /// merges its own rates in before using the table to fill position tax rates, so a receipt
        /// with no tax records still gets rates from earlier receipts. Callers can reset it through
        /// the public setter.
        /// </summary>
        public static TaxrateList LastTaxDefinitions { get; set; }

        /// <summary>
        /// pHeaderContent.Key is never read; only the Value records drive the result. A null Value
        /// yields an empty receipt, whose positions still get rates from LastTaxDefinitions.
        /// </summary>
        public static DirectRegistrationReceipt Converter(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            bool pForcePartialReceipt = false)
        {
            DirectRegistrationReceipt resReceipt =
                new DirectRegistrationReceipt
                    {
                        ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() },
                        Positions = new RegistrationReceiptPositionList()
                    };

            // The whole list is scanned before any record is applied, so the partial subtype is
            // chosen up front; it starts with the same empty payment and position lists.
            if (IsPartialReceipt(pHeaderContent.Value) || pForcePartialReceipt)
            {
                resReceipt = new PartialReceipt
                    {
                        ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() },
                        Positions = new RegistrationReceiptPositionList()
                    };
            }

            // Collects only this receipt's TaxRate records, kept apart from resReceipt.Taxes
            // because the void handling at the end of the loop can replace that list.
            TaxrateList taxDefinitions = new TaxrateList();
            if (pHeaderContent.Value != null)
            {
                // Once a void-mode marker record is seen, this stays set for the rest of the list;
                // it only affects the sign of later change-money amounts.
                bool voidMode = false;
                foreach (P1P2BasedRecord contentRecord in pHeaderContent.Value)
                {
                    if (contentRecord != null && contentRecord.Classification != null)
                    {
                        P2ContentType contentType = contentRecord.Classification.ContentType;
                        ARegistrationReceiptPosition receiptPosition = null;
                        if (contentType == P2ContentType.MarkerVoidMode)
                        {
                            voidMode = true;
                        }

                        if (contentType == P2ContentType.ChangeMoney)
                        {
                            // Change money needs at least two content fields because the amount is
                            // read from index 1. Short records are skipped with continue, which
                            // also skips the void check at the end of the loop body for that
                            // record.
                            if (contentRecord.Content == null || contentRecord.Content.Count < 2) continue;

                            decimal drawback = contentRecord.Content.GetContentAsDecimal(1);
                            if (resReceipt.ReceiptPayment == null)
                                resReceipt.ReceiptPayment = new ReceiptPayment();

                            // Example: change of 5.00 read after a void marker is stored as -5.00.
                            if (voidMode) drawback = drawback * -1;

                            // This overwrites rather than adds, so the last change-money record
                            // wins, until a foreign currency payment recalculates the drawback.
                            resReceipt.ReceiptPayment.Drawback = drawback;
                        }

                        // Only one branch of this chain runs per record; a content type not
                        // handled here leaves receiptPosition null, so no position is added.
                        if (contentType == P2ContentType.Plu)
                        {
                            receiptPosition = contentRecord.Record2PluPosition();
                        }
                        else if (contentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            // All four charge/discount kinds share one builder, which receives the
                            // positions collected so far.
                            receiptPosition = contentRecord.Record2ChargeDiscount(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.PercentualChargeDiscountOnSum)
                        {
                            receiptPosition = contentRecord.Record2ChargeDiscount(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.AbsoluteChargeDiscountOnItem)
                        {
                            receiptPosition = contentRecord.Record2ChargeDiscount(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.AbsoluteChargeDiscountOnSum)
                        {
                            receiptPosition = contentRecord.Record2ChargeDiscount(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.PluVoid)
                        {
                            receiptPosition = contentRecord.Record2CanceledPluPosition(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.Return)
                        {
                            receiptPosition = contentRecord.Record2ReturnPosition();
                        }
                        else if (contentType == P2ContentType.Promo)
                        {
                            receiptPosition = contentRecord.Record2PromoPosition(resReceipt.Positions);
                        }
                        else if (contentType == P2ContentType.AnyCancelation)
                        {
                            // The placeholder is assigned first so that, if the builder throws,
                            // the catch can still label it. The labelled placeholder is then added
                            // as a position instead of the conversion stopping.
                            try
                            {
                                receiptPosition = new RegistrationReceiptCancelPosition();
                                receiptPosition = contentRecord.Record2CancelPosition(resReceipt.Positions);
                            }
                            catch (Exception)
                            {
                                receiptPosition.PositionText = "corrupted cancel-position";
                            }
                        }
                        else if (contentType == P2ContentType.RowCancel)
                        {
                            try
                            {
                                // Same pattern as the cancel branch above: on failure, a labelled
                                // RowCancelPosition placeholder is what gets added.
                                receiptPosition = new RowCancelPosition();
                                receiptPosition = contentRecord.Record2InstantCancelPosition(resReceipt.Positions);

                            }
                            catch (Exception)
                            {
                                receiptPosition.PositionText = "corrupted cancel-position";
                            }
                        }

                        else if (contentType == P2ContentType.TaxRate)
                        {
                            RegistrationReceiptTaxRate taxRate = contentRecord.Convert();
                            if (resReceipt.Taxes == null)
                                resReceipt.Taxes = new TaxrateList();

                            // A TaxRate record goes into both the receipt's taxes and the local
                            // definitions, each through AddOrAggregateByTaxID.
                            resReceipt.Taxes.AddOrAggregateByTaxID(taxRate);
                            taxDefinitions.AddOrAggregateByTaxID(taxRate);
                        }
                        else if (contentType == P2ContentType.CashPayment)
                        {
                            PaymentElement paymentElement = new PaymentElement
                                {
                                    CashflowType = CashFlowType.Cash
                                };
                            try
                            {
                                paymentElement = PaymentElementConverter.Convert(contentRecord.Content,
                                                                                 CashFlowType.Cash);
                                resReceipt.ReceiptPayment.Elements.Add(paymentElement);
                            }
                            catch (Exception)
                            {
                                paymentElement.IndividualPaymentTypeName = "corrupted payment-element (cash)";
                            }
                        }
                        else if (contentType == P2ContentType.CreditPayment)
                        {
                            // Unlike the cash and check branches, the credit and foreign currency
                            // conversions are not wrapped in try, so an exception from
                            // PaymentElementConverter leaves this method.
                            PaymentElement paymentElement = PaymentElementConverter.Convert(contentRecord.Content,
                                                                                            CashFlowType.Credit);
                            resReceipt.ReceiptPayment.Elements.Add(paymentElement);
                        }
                        else if (contentType == P2ContentType.CheckPayment)
                        {
                            PaymentElement paymentElement = new PaymentElement
                                {
                                    CashflowType = CashFlowType.Check
                                };
                            // If conversion throws, the preset Check placeholder keeps its
                            // cash-flow type, gets a marker name and is still added, so the check
                            // appears in the payment list either way.
                            try
                            {
                                paymentElement = PaymentElementConverter.Convert(contentRecord.Content, CashFlowType.Check);
                            }
                            catch (Exception)
                            {
                                paymentElement.IndividualPaymentTypeName = "corrupted payment-element (check)";
                            }
                            // Elements is recreated here when null, whereas the credit and foreign
                            // currency branches add to it directly.
                            if (resReceipt.ReceiptPayment.Elements == null)
                                resReceipt.ReceiptPayment.Elements = new PaymentElementList();

                            resReceipt.ReceiptPayment.Elements.Add(paymentElement);
                        }
                        else if (contentType == P2ContentType.Tip)
                        {
                            // A tip becomes a position whose amount comes from content index 2. It
                            // carries one tax-free rate with TaxID 0, gross equal to net and zero
                            // tax; for example, a 2.50 tip gives gross 2.50, net 2.50 and tax 0.
                            TipPosition tip = new TipPosition
                                {
                                    PositionText = "Trinkgeld",
                                    Amount = contentRecord.Content.GetContentAsDecimal(2),
                                    Taxrates = new TaxrateList()
                                };

                            tip.Taxrates.Add(new RegistrationReceiptTaxRate
                                {
                                    GrossAmount = tip.Amount,
                                    Rate = 0,
                                    NetAmount = tip.Amount,
                                    TaxAmount = 0,
                                    TaxID = 0,
                                    TaxrateType = TaxrateType.Taxfree
                                });

                            receiptPosition = tip;
                        }
                        else if (contentType == P2ContentType.ForeignCurrencyPayment)
                        {
                            PaymentElement paymentElement = PaymentElementConverter.Convert(contentRecord.Content,
                                                                                            CashFlowType.
                                                                                                ForeignCurrency);
                            resReceipt.ReceiptPayment.Elements.Add(paymentElement);
                            // The drawback is recomputed after each foreign currency payment as
                            // the positions total minus payments without drawback, replacing any
                            // change-money value read earlier.
                            resReceipt.ReceiptPayment.Drawback = CalculateDrawback(resReceipt);
                        }
                        else if (contentType == P2ContentType.PartialReceiptsTotal)
                        {
                            // These records also caused IsPartialReceipt to pick the
                            // PartialReceipt type.
                            receiptPosition = contentRecord.Content.RecordToTotalPartialReceiptTotalPosition();
                        }

                        if (receiptPosition != null)
                        {
                            resReceipt.Positions.Add(receiptPosition);
                        }

                        /* check for void mode */
                        if (resReceipt.Positions.ContainsPositionType(typeof(RegistrationReceiptCancelPosition)))
                        {
                            // This runs after every record. Once a cancel position is in the list,
                            // taxes are rebuilt from the positions by rate with gross values set
                            // to 0, and payments are emptied. As a result, a payment added by a
                            // later record is discarded at the end of that same iteration.
                            resReceipt.Taxes = resReceipt.Positions.GetAllTaxesByRate();
                            resReceipt.Taxes.SetGrossValueToAll(0);
                            resReceipt.ReceiptPayment = new ReceiptPayment { Elements = new PaymentElementList() };
                        }
                    }
                }
            }

            // Runs only after the whole list is read, because it compares final payment and tax
            // totals.
            DetectChargeDiscountsWithoutTaxCleaning(resReceipt);

            // Merging before applying means the rates read from this receipt are already in the
            // table used for its own positions.
            AddToLastTaxDefinitions(taxDefinitions);
            resReceipt.SetTaxRatesOfPositionsByTaxDefinitions(LastTaxDefinitions);

            return resReceipt;
        }

        /// <summary>
        /// Clears the tax ID on charge/discount positions when their combined amount exactly
        /// matches the gap between payments (including drawback) and the summed gross tax. Example:
        /// payments 12.00 and tax gross 10.00 give a gap of 2.00; charge/discount positions
        /// totalling 2.00 all get TaxID 0, while a total of 1.50 leaves them unchanged. A zero gap,
        /// or missing taxes or positions, returns with no change.
        /// </summary>
        private static void DetectChargeDiscountsWithoutTaxCleaning(DirectRegistrationReceipt pResult)
        {
            if (pResult == null) return;
            if (pResult.Taxes == null) return;
            if (pResult.Positions == null) return;

            decimal paymentTotal = 0;
            if (pResult.ReceiptPayment != null)
                paymentTotal = pResult.ReceiptPayment.GetTotalPaymentWithDrawback();

            decimal taxTotal = pResult.Taxes.GetTotalGrossAmount();

            decimal diff = paymentTotal - taxTotal;

            if (diff == 0) return;
            RegistrationReceiptPositionList chargeDiscounts = pResult.Positions.GetPositionsByType(typeof (ChargeDiscountPosition),
                                                                                                   false);
            decimal amount = chargeDiscounts.GetTotalAmount(false);

            if (amount == diff)
                chargeDiscounts.SetTaxIDForAll(0);
        }

        /// <summary>
        /// Merges one receipt's rates into the shared table. The first time, it fills a new table
        /// through AddOrAggregateByTaxID. After that, an unknown TaxID is added, and a known one
        /// has its Rate replaced by the newer value while its other fields stay as they were.
        /// </summary>
        private static void AddToLastTaxDefinitions(TaxrateList pTaxDefinitions)
        {
            if (pTaxDefinitions == null) return;

            if (LastTaxDefinitions == null)
            {
                LastTaxDefinitions = new TaxrateList();
                foreach (RegistrationReceiptTaxRate taxRate in pTaxDefinitions)
                {
                    LastTaxDefinitions.AddOrAggregateByTaxID(taxRate);
                }
            }
            else
            {
                foreach (RegistrationReceiptTaxRate taxRate in pTaxDefinitions)
                {
                    if (taxRate != null)
                    {
                        RegistrationReceiptTaxRate currTaxRate = LastTaxDefinitions.GetRateByID(taxRate.TaxID);
                        if (currTaxRate == null)
                            LastTaxDefinitions.Add(taxRate);
                        else
                        {
                            currTaxRate.TaxID = taxRate.TaxID;
                            currTaxRate.Rate = taxRate.Rate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as any non-null, classified record is an add-check or
        /// partial-receipts total; a null list, or one with no such record, gives false.
        /// </summary>
        private static bool IsPartialReceipt(P1P2BasedRecordList pValue)
        {
            if (pValue != null)
            {
                foreach (P1P2BasedRecord p1P2BasedRecord in pValue)
                {
                    if (p1P2BasedRecord == null || p1P2BasedRecord.Classification == null) continue;

                    RecordClassification classification = p1P2BasedRecord.Classification;
                    if (classification.ContentType == P2ContentType.AddCheck
                        || classification.ContentType == P2ContentType.PartialReceiptsTotal)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns positions total minus payments without drawback. Example: positions totalling
        /// 20.00 and payments of 25.00 give -5.00; if any part is missing, it returns 0.
        /// </summary>
        private static decimal CalculateDrawback(PayableReceipt pResult)
        {
            if (pResult == null) return 0;
            if (pResult.Positions == null) return 0;
            if (pResult.ReceiptPayment == null) return 0;

            decimal positions = pResult.Positions.GetTotalAmount(false);
            decimal totalPayments = pResult.ReceiptPayment.GetTotalPaymentWithoutDrawback();

            return positions - totalPayments;
        }
    }
}
