/*
 * Turns one receipt into a flat MeasureList of report figures, and merges such lists.
 * GetAllMeasuresFromReceipt is the entry point: by receipt type it collects tax-rate measures for
 * taxable receipts, a pay-in/pay-out measure plus drawer measures for pay-in/out receipts, cancel,
 * return, drawer, charge/discount and payment-type measures for other payable receipts, and a
 * counter for no-sale receipts, while training receipts get only a turnover measure.
 * GroupMeasureList and AddOrAggregateMeasuresToList fold measures into a target list, matching
 * each one on a key that depends on its type and summing values and counters.
 * IncreaseReceiptCounter and RemovePositionCounter adjust the counters of a finished list. The
 * class is static and keeps no state of its own; all figures live in the measure objects it
 * creates and mutates.
 */
using Common_Journal.General;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter
{
    public static class ReceiptToMeasuresConverter
    {
        /// <summary>
        /// Yields a one-element list holding a NoSaleMeasure with whatever value and counters its
        /// parameterless constructor gives; no data from the receipt is read.
        /// </summary>
        private static IEnumerable<AMeasure> GetNoSaleCounter()
        {
            List<AMeasure> measures = new List<AMeasure>();
            NoSaleMeasure noSale = new NoSaleMeasure();
            measures.Add(noSale);
            return measures;
        }

        /// <summary>
        /// Builds the tax-rate measures of the receipt and then stamps the number of taxable
        /// positions onto the gross and net totals. A null receipt gives an empty list rather than
        /// an exception.
        /// </summary>
        private static IEnumerable<AMeasure> GetMeasuresFromTaxableReceipt(TaxableReceipt pReceipt)
        {
            MeasureList miniCountresultList = new MeasureList();
            if (pReceipt == null)
            {
                return miniCountresultList;
            }

            IEnumerable<AMeasure> rateNeededThingis = GetTotalTaxMeasuresFromReceipt(pReceipt);
            miniCountresultList.AddRange(rateNeededThingis);

            // With several tax rates the list holds several TurnoverInclusiveTaxesMeasure and
            // NetTotalMeasure entries, one pair per rate. Only the one GetMeasureByType returns
            // gets the position counter here.
            AMeasureWithCounter grossCounter = miniCountresultList.GetMeasureByType(typeof(TurnoverInclusiveTaxesMeasure)) as AMeasureWithCounter;
            AMeasureWithCounter netCounter = miniCountresultList.GetMeasureByType(typeof(NetTotalMeasure)) as AMeasureWithCounter;

            // Example: a receipt with three ATaxableItemPosition entries and one position of
            // neither taxable type yields 3. That count is assigned, not added, so any counter the
            // constructor set is replaced.
            int counter = CountTaxablePositions(pReceipt);

            if (grossCounter != null)
            {
                grossCounter.CounterPositionLevel = counter;
            }

            if (netCounter != null)
            {
                netCounter.CounterPositionLevel = counter;
            }

            return miniCountresultList;
        }

        /// <summary>
        /// Counts the positions that are ATaxableItemPosition or ATaxablePosition. A position
        /// matching both types is counted once because of the continue. A null Positions collection
        /// gives 0.
        /// </summary>
        private static int CountTaxablePositions(RegistrationReceiptWithPositions pReceipt)
        {
            int result = 0;
            if (pReceipt.Positions == null)
            {
                return result;
            }

            foreach (ARegistrationReceiptPosition position in pReceipt.Positions)
            {
                if (position is ATaxableItemPosition)
                {
                    result++;
                    continue;
                }

                if (position is ATaxablePosition)
                {
                    result++;
                    continue;
                }
            }

            return result;
        }

        /// <summary>
        /// Collects the measures of every tax rate in order and rounds each batch to two decimals
        /// before adding it. A null receipt or null Taxes gives an empty list.
        /// </summary>
        private static IEnumerable<AMeasure> GetTotalTaxMeasuresFromReceipt(TaxableReceipt pReceipt)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if ((pReceipt != null) && (pReceipt.Taxes != null))
            {
                foreach (RegistrationReceiptTaxRate rate in pReceipt.Taxes)
                {
                    IEnumerable<AMeasure> rateNeededThingis = GetMeasuresFromRegistrationReceiptTaxrate(rate);
                    // Math.Round on decimal with a digit count rounds half to even: 1.005 becomes
                    // 1.00 and 1.015 becomes 1.02.
                    rateNeededThingis = RoundAllMeasures(rateNeededThingis, 2);
                    localresult.AddRange(rateNeededThingis);
                }
            }

            return localresult;
        }

        /// <summary>
        /// Rounds each non-null measure in place and hands back the same sequence object, so the
        /// caller's reference already holds the rounded values. The in-place change persists only
        /// because the sequence is a materialized list of reference objects, not a lazy query that
        /// would create new measures on each enumeration.
        /// </summary>
        private static IEnumerable<AMeasure> RoundAllMeasures(IEnumerable<AMeasure> pBla, int pI)
        {
            if (pBla != null)
            {
                foreach (AMeasure measure in pBla)
                {
                    if (measure != null)
                    {
                        measure.Value = Math.Round(measure.Value, pI);
                    }
                }
            }

            return pBla;
        }

        /// <summary>
        /// Adds 1 to the receipt-level counter of every counter-carrying measure in the list,
        /// skipping the others. A null list does nothing.
        /// </summary>
        public static void IncreaseReceiptCounter(List<AMeasure> pMeasures)
        {
            if (pMeasures != null)
            {
                foreach (AMeasure measure in pMeasures)
                {
                    if (measure is AMeasureWithCounter)
                    {
                        (measure as AMeasureWithCounter).IncreaseCounterReceiptLevel(1);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one charge/discount position in a single ChargeDiscountMeasure built with 1 and
        /// the position's Amount, and copies its scope, value type and charge/discount value.
        /// Measures with the same scope are merged later in AddOrAggregateMeasureToList.
        /// </summary>
        private static IEnumerable<AMeasure> GetMeasuresFromChargeDiscountPosition(ChargeDiscountPosition pChargeDiscountPosition)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            ChargeDiscountMeasure chargeDiscountMeasure = new ChargeDiscountMeasure(1, pChargeDiscountPosition.Amount);
            chargeDiscountMeasure.Scope = pChargeDiscountPosition.Scope;
            chargeDiscountMeasure.ValueType = pChargeDiscountPosition.ChargeDiscountValueType;
            chargeDiscountMeasure.ChargeDiscountValue = pChargeDiscountPosition.ChargeDiscountValue;

            localresult.Add(chargeDiscountMeasure);
            return localresult;
        }

        /// <summary>
        /// Produces up to six measures for one tax rate: a rate-specific measure and a
        /// receipt-total measure for each of gross, net and tax amount. An amount of zero skips its
        /// pair entirely.
        /// </summary>
        private static IEnumerable<AMeasure> GetMeasuresFromRegistrationReceiptTaxrate(RegistrationReceiptTaxRate pRate)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if (pRate == null)
            {
                return localresult;
            }

            RegistrationReceiptTaxRate measureSource = pRate;
            // The sign comes only from the gross amount and is passed to all three pairs. Example:
            // gross -11.90, net -10.00 and tax -1.90 give sign -1 for each. A rate with gross 0
            // but a nonzero net keeps sign 1.
            int sign = 1;
            if (pRate.GrossAmount < 0)
            {
                sign *= -1;
            }

            if (measureSource.GrossAmount != 0)
            {
                localresult.Add(new SingleTaxrateGrossAmountMeasure(sign, measureSource.GrossAmount, measureSource.TaxID, measureSource.Rate));
                localresult.Add(new TurnoverInclusiveTaxesMeasure(sign, measureSource.GrossAmount));
            }

            if (measureSource.NetAmount != 0)
            {
                localresult.Add(new SingleTaxrateNetAmountMeasure(sign, measureSource.NetAmount, measureSource.TaxID, measureSource.Rate));
                localresult.Add(new NetTotalMeasure(sign, measureSource.NetAmount));
            }

            if (measureSource.TaxAmount != 0)
            {
                localresult.Add(new SingleTaxrateTaxAmountMeasure(sign, measureSource.TaxAmount, measureSource.TaxID, measureSource.Rate));
                localresult.Add(new TaxAmountMeasure(sign, measureSource.TaxAmount));
            }

            return localresult;
        }

        /// <summary>
        /// Emits one measure per ChargeDiscountPosition in position order. Receipts that are not
        /// RegistrationReceiptWithPositions give an empty list.
        /// </summary>
        private static List<AMeasure> GetChargeDiscountMeasures(AReceipt pReceipt)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if (pReceipt is RegistrationReceiptWithPositions)
            {
                foreach (ARegistrationReceiptPosition registrationReceiptPosition in (pReceipt as RegistrationReceiptWithPositions).Positions)
                {
                    if (registrationReceiptPosition is ChargeDiscountPosition)
                    {
                        localresult.AddRange(ReceiptToMeasuresConverter.GetMeasuresFromChargeDiscountPosition(registrationReceiptPosition as ChargeDiscountPosition));
                    }
                }
            }

            return localresult;
        }

        /// <summary>
        /// Folds all ReturnPosition entries into one ReturnMeasure: each one adds 1 to its position
        /// counter and adds its Amount through AddToValue. Example: two returns give a counter of 2
        /// and both amounts accumulated. Null receipts and receipts without positions give an empty
        /// list.
        /// </summary>
        private static IEnumerable<AMeasure> GetReturnMeasures(AReceipt pReceipt)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if (pReceipt == null)
            {
                return localresult;
            }

            if (pReceipt is RegistrationReceiptWithPositions)
            {
                ReturnMeasure returnMeasure = new ReturnMeasure();
                foreach (ARegistrationReceiptPosition registrationReceiptPosition in (pReceipt as RegistrationReceiptWithPositions).Positions)
                {
                    if (registrationReceiptPosition is ReturnPosition)
                    {
                        ReturnPosition position = registrationReceiptPosition as ReturnPosition;
                        returnMeasure.IncreaseCounterPositionLevel(1);
                        returnMeasure.AddToValue(position.Amount);
                    }
                }

                // Keeps the measure only when at least one return position was counted, so a
                // receipt without returns adds no empty ReturnMeasure.
                if (MeasureHasValue(returnMeasure))
                {
                    localresult.Add(returnMeasure);
                }
            }

            return localresult;
        }

        /// <summary>
        /// Builds the concrete pay-in/pay-out measure for the receipt and loads it with the payment
        /// total including drawback, counted as one position.
        /// </summary>
        private static APayinPayoutMeasure GetPayinPayOutMeasure(PayinPayoutReceipt pReceipt)
        {
            APayinPayoutMeasure localresult = ReceiptToMeasuresConverter.CreateConcretePayinPayoutMeasureByReceiptType(pReceipt);
            if (pReceipt == null)
            {
                return null;
            }

            decimal value = pReceipt.ReceiptPayment.GetTotalPaymentWithDrawback();
            localresult.AddToValue(value);
            localresult.IncreaseCounterPositionLevel(1);

            return localresult;
        }

        /// <summary>
        /// Maps the receipt subtype to a measure: PickupReceipt gives ChangeOutMeasure, any other
        /// PayoutReceipt gives PayoutMeasure, LoanReceipt gives ChangeInMeasure, and any other
        /// PayinReceipt gives PayinMeasure. PickupReceipt and LoanReceipt are tested inside their
        /// parent branch, so they are reached only as payout or payin subtypes. Any other receipt
        /// type throws NotImplementedException.
        /// </summary>
        private static APayinPayoutMeasure CreateConcretePayinPayoutMeasureByReceiptType(PayinPayoutReceipt pReceipt)
        {
            if (pReceipt is PayoutReceipt)
            {
                if (pReceipt is PickupReceipt)
                {
                    return new ChangeOutMeasure();
                }

                return new PayoutMeasure();
            }
            else if (pReceipt is PayinReceipt)
            {
                if (pReceipt is LoanReceipt)
                {
                    return new ChangeInMeasure();
                }

                return new PayinMeasure();
            }
            throw new NotImplementedException("Payin or Payoutreceipt not implemented");
        }

        /// <summary>
        /// Builds one drawer measure per payment element, corrects the cash measure for change
        /// given back, and appends a TotalDrawerValueMeasure over them. Without ReceiptPayment the
        /// list stays empty and no total is added.
        /// </summary>
        private static MeasureList GetDrawerStateMeasures(PayableReceipt pReceipt)
        {
            MeasureList localresult = new MeasureList();

            PayableReceipt receipt = pReceipt;
            if (receipt.ReceiptPayment != null)
            {
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElement element in receipt.ReceiptPayment.Elements)
                {
                    switch (element.CashflowType)
                    {
                        // Cash elements are recorded in the standard currency from CurrencyRepo,
                        // one measure per element, without touching the position counter.
                        case CashFlowType.Cash:
                            {
                                CashInDrawerMeasure cash = new CashInDrawerMeasure(CurrencyRepo.GetStandardCurrency());
                                cash.AddToValue(element.Amount);
                                localresult.Add(cash);
                            }

                            break;
                        case CashFlowType.ForeignCurrency:
                            {
                                Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.ForeignCurrencyPaymentElement fcpe = element as Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.ForeignCurrencyPaymentElement;
                                ForeignCurrencyInDrawerMeasure measure = new ForeignCurrencyInDrawerMeasure(fcpe.Currency);

                                measure.IncreaseCounterPositionLevel(1);
                                measure.AddToValue(fcpe.Amount);
                                measure.AmountInForeignCurrency = fcpe.ValueForeignCurrency;
                                localresult.Add(measure);
                            }

                            throw new NotImplementedException();
                        // Every cash flow type other than cash and foreign currency gets a generic
                        // measure keyed by the element's individual payment type name and its cash
                        // flow type.
                        default:
                            {
                                GenericDrawerStateMeasure generic = new GenericDrawerStateMeasure(element.IndividualPaymentTypeName, element.CashflowType);
                                generic.AddToValue(element.Amount);
                                localresult.Add(generic);
                            }

                            break;
                    }
                }

                // Change given back is taken off the cash measure: CreateDrawbackMeasure makes the
                // value negative before it is added. Example: 50.00 paid in cash with 7.70 change
                // gives a cash drawer value of 50.00 + (-7.70) = 42.30. The DrawbackMeasure is not
                // added to the list itself, and when no cash measure is found the change is not
                // recorded anywhere.
                if (receipt.ReceiptPayment != null && receipt.ReceiptPayment.Drawback != 0)
                {
                    DrawbackMeasure drawbackPayment = ReceiptToMeasuresConverter.CreateDrawbackMeasure(receipt.ReceiptPayment.Drawback);
                    ADrawerStateMeasure drawerState = localresult.GetDrawerStateMeasureByType(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash);
                    if (drawerState != null)
                    {
                        drawerState.AddToValue(drawbackPayment.Value);
                    }
                }

                // The total sums the value and the position counter of each drawer measure as they
                // stand after the change correction. It is built last so that it includes that
                // correction.
                TotalDrawerValueMeasure totalMeasure = new TotalDrawerValueMeasure();
                foreach (AMeasure measure in localresult)
                {
                    if (measure is ADrawerStateMeasure)
                    {
                        totalMeasure.AddToValue(measure.Value);
                        AMeasureWithCounter counter = measure as AMeasureWithCounter;
                        totalMeasure.IncreaseCounterPositionLevel(counter.CounterPositionLevel);
                    }
                }

                localresult.Add(totalMeasure);
            }

            return localresult;
        }

        /// <summary>
        /// Builds one GenericPaymentTypeMeasure per payment element, applies the change correction
        /// and appends an AllPaymentTypesMeasure total. Without ReceiptPayment the list stays
        /// empty.
        /// </summary>
        private static MeasureList GetPaymentTypeMeasures(PayableReceipt pReceipt)
        {
            MeasureList localresult = new MeasureList();

            PayableReceipt receipt = pReceipt;
            if (receipt.ReceiptPayment != null)
            {
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElement element in receipt.ReceiptPayment.Elements)
                {
                    if (element is Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.ForeignCurrencyPaymentElement)
                    {
                        Current.General.Currency.ForeignCurrency currency = ((Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.ForeignCurrencyPaymentElement)element).Currency;
                        throw new NotImplementedException();
                    }

                    {
                        GenericPaymentTypeMeasure generic = new GenericPaymentTypeMeasure(element.IndividualPaymentTypeName, element.CashflowType);
                        generic.AddToValue(element.Amount);
                        localresult.Add(generic);
                    }
                }

                if (receipt.ReceiptPayment != null && receipt.ReceiptPayment.Drawback != 0)
                {
                    DrawbackMeasure drawbackPayment = ReceiptToMeasuresConverter.CreateDrawbackMeasure(receipt.ReceiptPayment.Drawback);
                    ADrawerStateMeasure drawerState = localresult.GetDrawerStateMeasureByType(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash);
                    if (drawerState != null)
                    {
                        drawerState.AddToValue(drawbackPayment.Value);
                    }

                    // The change is also subtracted from the cash payment-type measure, so the
                    // payment figures report the net amount kept rather than the amount tendered.
                    APaymentTypeMeasure paymentType = localresult.GetPaymentMeasureByType(Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow.CashFlowType.Cash);
                    if (paymentType != null)
                    {
                        paymentType.AddToValue(drawbackPayment.Value);
                    }
                }

                // Built after the change correction so that the total reflects the net cash
                // amount. The counters come from each payment measure as constructed, because this
                // method never increases them.
                AllPaymentTypesMeasure totalMeasure = new AllPaymentTypesMeasure();
                foreach (AMeasure measure in localresult)
                {
                    if (measure is APaymentTypeMeasure)
                    {
                        totalMeasure.AddToValue(measure.Value);
                        AMeasureWithCounter counter = measure as AMeasureWithCounter;
                        totalMeasure.IncreaseCounterPositionLevel(counter.CounterPositionLevel);
                    }
                }

                localresult.Add(totalMeasure);
            }

            return localresult;
        }

        /// <summary>
        /// Returns a drawback measure in the standard currency whose value is always zero or
        /// negative. Both 7.70 and -7.70 give -7.70 with a position counter of 1. A zero drawback
        /// leaves the measure as the constructor made it.
        /// </summary>
        private static DrawbackMeasure CreateDrawbackMeasure(decimal drawback)
        {
            DrawbackMeasure localresult = new DrawbackMeasure(CurrencyRepo.GetStandardCurrency(), "Rückgeld");
            if (drawback != 0)
            {
                if (drawback > 0)
                {
                    drawback *= -1;
                }

                localresult.AddToValue(drawback);
                localresult.IncreaseCounterPositionLevel(1);
            }

            return localresult;
        }

        /// <summary>
        /// Decides by the position counter: a null measure or a zero counter gives false, and any
        /// nonzero counter gives true.
        /// </summary>
        private static bool MeasureHasValue(AMeasureWithCounter pCredit1)
        {
            if (pCredit1 == null)
            {
                return false;
            }

            if (pCredit1.CounterPositionLevel == 0)
            {
                return false;
            }

            if (((pCredit1.CounterPositionLevel != 0) && (pCredit1.CounterPositionLevel != 0)))
            {
                return true;
            }

            if (pCredit1.Value != 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Folds each measure of the first list into the second, one at a time in list order,
        /// through AddOrAggregateMeasureToList.
        /// </summary>
        public static void AddOrAggregateMeasuresToList(List<AMeasure> pMeasuresToAdd, MeasureList pExistingMeasures)
        {
            foreach (AMeasure measure in pMeasuresToAdd)
            {
                AddOrAggregateMeasureToList(measure, pExistingMeasures);
            }
        }

        /// <summary>
        /// Finds a measure in the target list that the new one should merge into. Drawer measures
        /// match on cash flow type, payment-type measures on cash flow type, single-rate tax
        /// measures on rate and then concrete type, charge/discounts on scope, and everything else
        /// on concrete type.
        /// </summary>
        private static void AddOrAggregateMeasureToList(AMeasure pMeasureToAdd, MeasureList pExistingMeasures)
        {
            AMeasure existingMeasure;
            if (pMeasureToAdd is ADrawerStateMeasure)
            {
                ADrawerStateMeasure measure = pMeasureToAdd as ADrawerStateMeasure;
                existingMeasure = pExistingMeasures.GetDrawerStateMeasureByType(measure.CashFlowType);
            }
            else if (pMeasureToAdd is APaymentTypeMeasure)
            {
                APaymentTypeMeasure measure = pMeasureToAdd as APaymentTypeMeasure;
                existingMeasure = pExistingMeasures.GetPaymentMeasureByType(measure.CashflowType);
            }
            else if (pMeasureToAdd is ASingleTaxrateMeasure)
            {
                ASingleTaxrateMeasure measure = pMeasureToAdd as ASingleTaxrateMeasure;
                MeasureList existingTaxMeasures = pExistingMeasures.GetSingleTaxrateMeasureByRate(measure.Rate);
                existingMeasure = existingTaxMeasures.GetMeasureByType(pMeasureToAdd.GetType());
            }
            else if (pMeasureToAdd is ChargeDiscountMeasure)
            {
                ChargeDiscountMeasure measure = pMeasureToAdd as ChargeDiscountMeasure;
                existingMeasure = pExistingMeasures.GetChargeDiscountMeasureByScope(measure.Scope);
            }
            else
            {
                existingMeasure = pExistingMeasures.GetMeasureByType(pMeasureToAdd.GetType());
            }

            // With no match the incoming instance itself is added, so later merges mutate that
            // same object, including where the caller still holds it.
            if (existingMeasure == null)
            {
                pExistingMeasures.Add(pMeasureToAdd);
                return;
            }

            // Counters are merged only when both sides carry counters. The value is always added.
            // Example: cash 10.00 with counter 1, merged with cash 5.00 with counter 1, gives
            // 15.00 with counter 2.
            if (existingMeasure is AMeasureWithCounter && pMeasureToAdd is AMeasureWithCounter)
            {
                AMeasureWithCounter consumerMeasure = existingMeasure as AMeasureWithCounter;
                AMeasureWithCounter producerMeasure = pMeasureToAdd as AMeasureWithCounter;
                consumerMeasure.IncreaseCounterPositionLevel(producerMeasure.CounterPositionLevel);
                consumerMeasure.IncreaseCounterReceiptLevel(producerMeasure.CounterReceiptLevel);
            }

            existingMeasure.AddToValue(pMeasureToAdd.Value);
        }

        /// <summary>
        /// Needs a non-null receipt whenever pIsTrainingClerk is false, because the header is read
        /// before any type test. Passing true skips the training diversion, so a training receipt
        /// is then measured like a normal one.
        /// </summary>
        public static MeasureList GetAllMeasuresFromReceipt(AReceipt pReceipt, bool pIsTrainingClerk = false)
        {
            MeasureList result = new MeasureList();
            if (((pIsTrainingClerk == false) && (pReceipt.Header != null)) && (pReceipt.Header.IsTrainingReceipt == true))
            {
                result.AddRange(GetTrainingMeasuresFromReceipt(pReceipt));
                return result;
            }

            // The taxable check stands on its own, so one receipt can contribute tax measures as
            // well as payment or pay-in/out measures.
            if (pReceipt is TaxableReceipt)
            {
                IEnumerable<AMeasure> taxableMeasures = GetMeasuresFromTaxableReceipt(pReceipt as TaxableReceipt);
                result.AddRange(taxableMeasures);
            }

            // A PayinPayoutReceipt is passed where a PayableReceipt is expected, so the else-if
            // keeps pay-in/out receipts away from the payment-type, cancel, return and
            // charge/discount branch.
            if (pReceipt is PayinPayoutReceipt)
            {
                PayinPayoutReceipt payPayReceipt = pReceipt as PayinPayoutReceipt;
                APayinPayoutMeasure payinPayout = GetPayinPayOutMeasure(payPayReceipt);
                result.Add(payinPayout);

                MeasureList drawerMeasures = GetDrawerStateMeasures(payPayReceipt);
                result.AddRange(drawerMeasures);
            }
            else if (pReceipt is PayableReceipt)
            {
                PayableReceipt payableReceipt = pReceipt as PayableReceipt;
                MeasureList paymentMeasures = GetPaymentTypeMeasures(payableReceipt);

                MeasureList drawerStateMeasures = GetDrawerStateMeasures(payableReceipt);
                List<AMeasure> chargeDiscountMeasures = GetChargeDiscountMeasures(payableReceipt);
                List<AMeasure> cancelMeasures = GetCancelMeasures(payableReceipt);
                // The list order becomes tax measures, cancels, returns, drawer, charge/discounts
                // and then payment types, even though the payment and drawer lists were computed
                // first.
                result.AddRange(cancelMeasures);
                IEnumerable<AMeasure> returnMeasures = GetReturnMeasures(payableReceipt);
                result.AddRange(returnMeasures);
                result.AddRange(drawerStateMeasures);
                result.AddRange(chargeDiscountMeasures);
                result.AddRange(paymentMeasures);
            }

            if (pReceipt is NoSaleReceipt)
            {
                IEnumerable<AMeasure> net3Measures = GetNoSaleCounter();
                result.AddRange(net3Measures);
            }

            return result;
        }

        /// <summary>
        /// Collapses a list into a new MeasureList with one measure per merge key. The first
        /// measure of each key is reused as the accumulator, so entries of the input list may end
        /// up holding summed values.
        /// </summary>
        public static MeasureList GroupMeasureList(MeasureList pResult)
        {
            MeasureList result = new MeasureList();
            foreach (AMeasure measure in pResult)
            {
                ReceiptToMeasuresConverter.AddOrAggregateMeasureToList(measure, result);
            }

            return result;
        }

        /// <summary>
        /// Creates one measure per cancel position, without merging, with a position counter of 1
        /// and the position's Amount assigned as its value. Instant, row and whole-receipt cancels
        /// map to their own measure types. Any other ACancelPosition subtype throws
        /// NotImplementedException. A null receipt or null Positions gives an empty list.
        /// </summary>
        private static List<AMeasure> GetCancelMeasures(PayableReceipt pAspayable)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if ((pAspayable == null) || (pAspayable.Positions == null))
            {
                return localresult;
            }

            foreach (ARegistrationReceiptPosition position in pAspayable.Positions)
            {
                if (position is ACancelPosition)
                {
                    ACancelPosition cancelPos = position as ACancelPosition;

                    if (position is InstantCancelPosition)
                    {
                        InstantCancelMeasure cancelMeasure = new InstantCancelMeasure();
                        cancelMeasure.IncreaseCounterPositionLevel(1);
                        cancelMeasure.Value = cancelPos.Amount;
                        localresult.Add(cancelMeasure);
                    }
                    else if (position is RowCancelPosition)
                    {
                        PositionCancelMeasure cancelMeasure = new PositionCancelMeasure();
                        cancelMeasure.IncreaseCounterPositionLevel(1);
                        cancelMeasure.Value = cancelPos.Amount;
                        localresult.Add(cancelMeasure);
                    }
                    else if (position is RegistrationReceiptCancelPosition)
                    {
                        ReceiptCancelMeasure cancelMeasure = new ReceiptCancelMeasure();

                        cancelMeasure.IncreaseCounterPositionLevel(1);
                        cancelMeasure.Value = cancelPos.Amount;
                        localresult.Add(cancelMeasure);
                    }
                    else
                    {
                        throw new NotImplementedException("Cancelposition is not implemented");
                    }
                }
            }

            return localresult;
        }

        /// <summary>
        /// For a taxable training receipt, sums the gross amount of every tax rate into one
        /// TrainingTurnoverMeasure. Example: rates with 11.90 and 5.35 give 17.25. No rounding,
        /// counter or other measure is produced, and non-taxable training receipts give an empty
        /// list.
        /// </summary>
        private static IEnumerable<AMeasure> GetTrainingMeasuresFromReceipt(AReceipt pReceipt)
        {
            List<AMeasure> localresult = new List<AMeasure>();
            if (pReceipt is TaxableReceipt)
            {
                TaxableReceipt cancelReceipt = pReceipt as TaxableReceipt;
                TrainingTurnoverMeasure cancelTurnover = new TrainingTurnoverMeasure();

                foreach (RegistrationReceiptTaxRate rate in cancelReceipt.Taxes)
                {
                    cancelTurnover.Value += rate.GrossAmount;
                }

                localresult.Add(cancelTurnover);
            }

            return localresult;
        }

        /// <summary>
        /// Sets the position counter to zero on every counter-carrying measure except
        /// TaxAmountMeasure and its subtypes. Receipt-level counters and values stay as they are.
        /// </summary>
        public static void RemovePositionCounter(List<AMeasure> pMeasures)
        {
            foreach (AMeasure measure in pMeasures)
            {
                if (measure is AMeasureWithCounter)
                {
                    AMeasureWithCounter withCounter = measure as AMeasureWithCounter;
                    if (ReceiptToMeasuresConverter.MeasureHasPositionCounter(withCounter) == false)
                    {
                        withCounter.CounterPositionLevel = 0;
                    }
                }
            }
        }

        /// <summary>
        /// The only type that keeps its position counter is TaxAmountMeasure, matched with an is
        /// test, so subclasses keep theirs too.
        /// </summary>
        private static bool MeasureHasPositionCounter(AMeasureWithCounter pWithCounter)
        {
            if (pWithCounter is TaxAmountMeasure)
            {
                return true;
            }

            return false;
        }
    }
}
