/*
 * Turns one journal receipt into a flat list of report measures, then merges measure lists so that
 * equal measures are summed. GetAllMeasuresFromReceipt picks the private builders by receipt type:
 * tax totals for taxable receipts, payin/payout or payment, drawer, cancel, return and
 * charge/discount measures for payable receipts, and a counter for no-sale receipts. Training
 * receipts skip all of this and yield only a training turnover. GroupMeasureList and
 * AddOrAggregateMeasuresToList then fold measures into a MeasureList by a key that depends on the
 * measure kind. RemovePositionCounter and IncreaseReceiptCounter adjust the position-level and
 * receipt-level counters on an existing list.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.NoSale;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.PayinPayout;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.General.ReceiptList2ReportConverter
{
    /// <summary>
    /// Stateless helper: every method works only on its arguments, and the measures it builds are
    /// changed in place by later aggregation.
    /// </summary>
    public static class ReceiptToMeasuresConverter
    {
        /// <summary>
        /// Returns a one-element list holding a fresh NoSaleMeasure, so each no-sale receipt adds
        /// one such measure before grouping.
        /// </summary>
        static IEnumerable<AMeasure> GetNoSaleCounter()
        {
            var result = new List<AMeasure>();
            var measure = new NoSaleMeasure();

            result.Add(measure);

            return result;
        }

        /// <summary>
        /// Builds the per-rate and total tax measures, then sets the position counter of the gross
        /// and net totals to the number of taxable positions. A null receipt yields an empty list.
        /// </summary>
        static IEnumerable<AMeasure> GetMeasuresFromTaxableReceipt(TaxableReceipt pReceipt)
        {
            var result = new MeasureList();

            if (pReceipt == null)
            {
                return result;
            }

            // Values are already rounded to two decimals here, per tax rate, before any
            // aggregation.
            var totamlMeasures = GetTotalTaxMeasuresFromReceipt(pReceipt);

            result.AddRange(totamlMeasures);

            // Only the GrossMeasure and NetTotalMeasure returned by these lookups get the counter;
            // with several tax rates the list holds one of each per rate.
            var grossMeasure = result.GetMeasureByType(typeof (GrossMeasure)) as AMeasureWithCounter;
            var netTotal = result.GetMeasureByType(typeof (NetTotalMeasure)) as AMeasureWithCounter;


            // For example, a receipt with three item positions and one taxable non-item position
            // gives a counter of 4.
            var counter = CountTaxablePositions(pReceipt);

            if (grossMeasure != null)
            {
                // Assignment, not increment: any counter set by the measure's constructor is
                // replaced.
                grossMeasure.CounterPositionLevel = counter;
            }

            if (netTotal != null)
            {
                netTotal.CounterPositionLevel = counter;
            }

            return result;
        }

        /// <summary>
        /// Counts positions that are ATaxableItemPosition or ATaxablePosition; both branches add
        /// one, so a position is counted once whichever type matches first. Null Positions gives 0.
        /// </summary>
        static int CountTaxablePositions(RegistrationReceiptWithPositions pReceipt)
        {
            var result = 0;
            if (pReceipt.Positions == null)
            {
                return result;
            }

            foreach (var position in pReceipt.Positions)
            {
                if (position is ATaxableItemPosition)
                {
                    result++;
                }
                else if (position is ATaxablePosition)
                {
                    result++;
                }
            }

            return result;
        }

        /// <summary>
        /// Gathers the measures of every tax rate on the receipt, rounding each rate's values to
        /// two decimals before adding them. Null receipt or null Taxes gives an empty list.
        /// </summary>
        static IEnumerable<AMeasure> GetTotalTaxMeasuresFromReceipt(TaxableReceipt pReceipt)
        {
            var result = new List<AMeasure>();

            if (pReceipt != null)
            {
                if (pReceipt.Taxes != null)
                {
                    foreach (var rate in pReceipt.Taxes)
                    {
                        var taxMeasures = GetMeasuresFromRegistrationReceiptTaxrate(rate);
                        taxMeasures = RoundAllMeasures(taxMeasures, 2);
                        result.AddRange(taxMeasures);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Rounds each non-null measure's Value in place to pI decimals and returns the same
        /// sequence, so callers see the changed objects and no copy is made. For example, 12.345
        /// with pI = 2 becomes 12.34 under Math.Round's default banker's rounding.
        /// </summary>
        static IEnumerable<AMeasure> RoundAllMeasures(IEnumerable<AMeasure> pBla, int pI)
        {
            if (pBla != null)
            {
                foreach (var aMeasure in pBla)
                {
                    if (aMeasure != null)
                    {
                        aMeasure.Value = Math.Round(aMeasure.Value, pI);
                    }
                }
            }

            return pBla;
        }

        /// <summary>
        /// Adds one to the receipt-level counter of every AMeasureWithCounter in the list; other
        /// measures and a null list are left alone. Each call adds one again.
        /// </summary>
        public static void IncreaseReceiptCounter(List<AMeasure> pMeasures)
        {
            if (pMeasures != null)
            {
                foreach (var aMeasure in pMeasures)
                {
                    if (aMeasure is AMeasureWithCounter)
                    {
                        var m = aMeasure as AMeasureWithCounter;
                        m.IncreaseCounterReceiptLevel(1);
                    }
                }
            }
        }

        /// <summary>
        /// Wraps one charge/discount position in a single ChargeDiscountMeasure with counter 1 and
        /// the position's Amount, copying its scope, value type and raw charge/discount value.
        /// Aggregation later keys these by Scope.
        /// </summary>
        static IEnumerable<AMeasure> GetMeasuresFromChargeDiscountPosition(ChargeDiscountPosition pChargeDiscountPosition )
        {
            var result = new List<AMeasure>();

            var chargeMeasure = new ChargeDiscountMeasure(1, pChargeDiscountPosition.Amount, 0)
                                    {
                                        Scope = pChargeDiscountPosition.Scope,
                                        ValueType = pChargeDiscountPosition.ChargeDiscountValueType,
                                        ChargeDiscountValue = pChargeDiscountPosition.ChargeDiscountValue
                                    };

            result.Add(chargeMeasure);

            return result;

        }

        /// <summary>
        /// For one tax rate, adds a per-rate measure and a matching total measure for each of
        /// gross, net and tax that is non-zero. For example, gross 119, net 100, tax 19 gives six
        /// measures, all with sign +1.
        /// </summary>
        static IEnumerable<AMeasure> GetMeasuresFromRegistrationReceiptTaxrate(RegistrationReceiptTaxRate pRate)
        {
            var result = new List<AMeasure>();

            if (pRate == null)
            {
                return result;
            }
            var rate = pRate;
            // The sign follows the gross amount only; net and tax reuse it, so a rate with
            // negative gross gives sign -1 to all three pairs.
            var sign = +1;

            if (pRate.GrossAmount < 0)
            {
                sign = sign*-1;
            }

            // A zero amount produces no measure at all, so a rate with only zeros contributes
            // nothing.
            if (rate.GrossAmount != 0)
            {
                result.Add(new SingleTaxrateGrossAmountMeasure(sign, rate.GrossAmount, rate.TaxID, rate.Rate));
                result.Add(new GrossMeasure(sign, rate.GrossAmount));
            }

            if (rate.NetAmount != 0)
            {
                result.Add(new SingleTaxrateNetAmountMeasure(sign, rate.NetAmount, rate.TaxID, rate.Rate));
                result.Add(new NetTotalMeasure(sign, rate.NetAmount));
            }

            if (rate.TaxAmount != 0)
            {
                result.Add(new SingleTaxrateTaxAmountMeasure(sign, rate.TaxAmount, rate.TaxID, rate.Rate));
                result.Add(new TaxAmountMeasure(sign, rate.TaxAmount));
            }

            return result;
        }

        /// <summary>
        /// Collects one measure per ChargeDiscountPosition of a receipt with positions; any other
        /// receipt type gives an empty list.
        /// </summary>
        static List<AMeasure> GetChargeDiscuntMeasures(AReceipt pReceipt)
        {

            var result = new List<AMeasure>();


            if (pReceipt is RegistrationReceiptWithPositions)
            {
                var receiptWithPositions = pReceipt as RegistrationReceiptWithPositions;

                foreach (var position in receiptWithPositions.Positions)
                {
                    if (position is ChargeDiscountPosition)
                    {
                        result.AddRange(GetMeasuresFromChargeDiscountPosition(position as ChargeDiscountPosition));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sums all ReturnPosition amounts of the receipt into a single ReturnMeasure whose
        /// position counter is the number of returns. The measure is added only when
        /// MeasureHasValue accepts it, so a receipt without returns contributes nothing.
        /// </summary>
        static IEnumerable<AMeasure> GetReturnMeasures(AReceipt pReceipt)
        {
            var result = new List<AMeasure>();

            if (pReceipt == null)
            {
                return result;
            }

            if (pReceipt is RegistrationReceiptWithPositions)
            {
                var returnMeasure = new ReturnMeasure();

                var receiptWithPositions = pReceipt as RegistrationReceiptWithPositions;

                foreach (var position in receiptWithPositions.Positions)
                {
                    if (position is ReturnPosition)
                    {
                        var returnPosition = position as ReturnPosition;
                        // For example, returns of 5.00 and 2.50 leave counter 2 and value 7.50.
                        returnMeasure.IncreaseCounterPositionLevel(1);
                        returnMeasure.AddToValue(returnPosition.Amount);
                    }
                }

                if (MeasureHasValue(returnMeasure))
                {
                    result.Add(returnMeasure);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds the payin/payout measure from the receipt's total payment with drawback, with a
        /// position counter of 1. The concrete measure class comes from the receipt's subtype.
        /// </summary>
        static APayinPayoutMeasure GetPayinPayOutMeasure(PayinPayoutReceipt pReceipt)
        {
            var measure = CreateConcretePayinPayoutMeasureByReceiptType(pReceipt);
            if (pReceipt == null)
            {
                return null;
            }

            var value = pReceipt.ReceiptPayment.GetTotalPaymentWithDrawback();
            measure.AddToValue(value);

            measure.IncreaseCounterPositionLevel(1);
            return measure;
        }

        /// <summary>
        /// Nested checks put the subtypes first: a PickupReceipt becomes ChangeOutMeasure, any
        /// other PayoutReceipt PayoutMeasure, a LoanReceipt ChangeInMeasure, any other PayinReceipt
        /// PayinMeasure. Any other receipt, null included, throws NotImplementedException.
        /// </summary>
        static APayinPayoutMeasure CreateConcretePayinPayoutMeasureByReceiptType(PayinPayoutReceipt pReceipt)
        {
            APayinPayoutMeasure measure;
            if (pReceipt is PayoutReceipt)
            {
                if (pReceipt is PickupReceipt)
                {
                    measure = new ChangeOutMeasure();
                }
                else
                {
                    measure = new PayoutMeasure();
                }
            }
            else if (pReceipt is PayinReceipt)
            {
                if (pReceipt is LoanReceipt)
                {
                    measure = new ChangeInMeasure();
                }
                else
                {
                    measure = new PayinMeasure();
                }
            }
            else
            {
                throw new NotImplementedException("Payin or Payoutreceipt not implemented");
            }
            return measure;
        }

        /// <summary>
        /// Builds one drawer-state measure per payment element, applies the drawback to the cash
        /// measure, and appends a TotalDrawerValueMeasure that sums them. A receipt without
        /// ReceiptPayment gives an empty list. pReceipt itself must not be null.
        /// </summary>
        static MeasureList GetDrawerStateMeasures(PayableReceipt pReceipt)
        {
            var result = new MeasureList();

            var receipt = pReceipt;


            if (receipt.ReceiptPayment != null)
            {
                foreach (var paymentElement in receipt.ReceiptPayment.Elements)
                {
                    // The foreign-currency branch throws right after adding its measure, so a
                    // receipt with such an element yields no drawer measures.
                    if (paymentElement.CashflowType == CashFlowType.ForeignCurrency)
                    {
                        var paymentElement2 = paymentElement as ForeignCurrencyPaymentElement;
                        var currency = paymentElement2.Currency;
                        var measure = new ForeignCurrencyInDrawerMeasure(currency);
                        measure.IncreaseCounterPositionLevel(1);
                        measure.AddToValue(paymentElement2.Amount);
                        measure.AmountInForeignCurrency = paymentElement2.ValueForeignCurrency;
                        result.Add(measure);
                        throw new NotImplementedException();
                    }
                    if (paymentElement.CashflowType == CashFlowType.Cash)
                    {
                        // Cash is recorded in the standard currency and, unlike the other
                        // branches, gets no position counter increment here.
                        var cash = CurrencyRepo.GetStandardCurrency();
                        var measure = new CashInDrawerMeasure(cash);
                        measure.AddToValue(paymentElement.Amount);
                        result.Add(measure);
                    }
                    else
                    {
                        // Every non-cash cashflow type gets a generic measure that carries the
                        // element's individual payment type name.
                        var measure = new GenericDrawerStateMeasure(paymentElement.IndividualPaymentTypeName,
                                                                    paymentElement.CashflowType);
                        measure.AddToValue(paymentElement.Amount);
                        result.Add(measure);
                    }
                }


                if (receipt.ReceiptPayment != null)
                {
                    // The drawback becomes negative in CreateDrawbackMeasure, so adding it lowers
                    // the cash in drawer: cash 50.00 with drawback 5.00 leaves 45.00. Without a
                    // cash measure the drawback is dropped.
                    if (receipt.ReceiptPayment.Drawback != 0)
                    {
                        var drawback = CreateDrawbackMeasure(receipt.ReceiptPayment.Drawback);
                        var measurecash = result.GetDrawerStateMeasureByType(CashFlowType.Cash);
                        if (measurecash != null)
                        {
                            measurecash.AddToValue(drawback.Value);   
                        }
                    }
                }

                // The total is built after the drawback adjustment, so it holds net drawer values,
                // and it is added after the loop, so it never counts itself.
                var totalDrawerStateMeasure = new TotalDrawerValueMeasure();

                foreach (var measure in result)
                {
                    if (measure is ADrawerStateMeasure)
                    {
                        totalDrawerStateMeasure.AddToValue(measure.Value);
                        var meas4counter = measure as AMeasureWithCounter;
                        // The total's position counter is the sum of the summed measures'
                        // counters, not the number of measures.
                        totalDrawerStateMeasure.IncreaseCounterPositionLevel(meas4counter.CounterPositionLevel);
                    }
                }

                result.Add(totalDrawerStateMeasure);
            }

            return result;
        }

        /// <summary>
        /// Builds one GenericPaymentTypeMeasure per payment element, applies the drawback to the
        /// cash measure, and appends an AllPaymentTypesMeasure over all payment type measures. A
        /// receipt without ReceiptPayment gives an empty list.
        /// </summary>
        static MeasureList GetPaymentTypeMeasures(PayableReceipt pReceipt)
        {
            var result = new MeasureList();

            var receipt = pReceipt;

            if (receipt.ReceiptPayment != null)
            {
                foreach (var paymentElement in receipt.ReceiptPayment.Elements)
                {
                    // Any ForeignCurrencyPaymentElement throws, so payment type measures exist
                    // only for receipts without such elements.
                    if (paymentElement is ForeignCurrencyPaymentElement)
                    {
                        var paymentElement2 = (ForeignCurrencyPaymentElement)paymentElement;
                         var currency = paymentElement2.Currency;
                         throw new NotImplementedException();
                    }

                    var individualtype = paymentElement.IndividualPaymentTypeName;
                    var cashflowtype = paymentElement.CashflowType;
                    // Keyed later by cashflow type only, so elements with the same cashflow type
                    // but different individual names merge when grouped.
                    var type = new GenericPaymentTypeMeasure(individualtype, cashflowtype);

                    type.AddToValue(paymentElement.Amount);

                    result.Add(type);
                }

                // Drawback rechnen

                if (receipt.ReceiptPayment != null)
                {
                    if (receipt.ReceiptPayment.Drawback != 0)
                    {
                        // The same negative drawback is added to both the cash measure found as a
                        // drawer state and the cash payment measure. Each lookup may find nothing,
                        // and then that adjustment is skipped.
                        var drawback = CreateDrawbackMeasure(receipt.ReceiptPayment.Drawback);
                        var measurecash = result.GetDrawerStateMeasureByType(CashFlowType.Cash);
                        if (measurecash != null)
                        {
                            measurecash.AddToValue(drawback.Value);
                        }
                        var measurecash2 = result.GetPaymentMeasureByType(CashFlowType.Cash);
                        if (measurecash2 != null)
                        {
                            measurecash2.AddToValue(drawback.Value);
                        }

                    }
                }


                // Totals only APaymentTypeMeasure entries, summing both values and position
                // counters after the drawback has been applied.
                var totalDrawerStateMeasure = new AllPaymentTypesMeasure();

                foreach (var measure in result)
                {
                    if (measure is APaymentTypeMeasure)
                    {
                        totalDrawerStateMeasure.AddToValue(measure.Value);
                        var meas4counter = measure as AMeasureWithCounter;
                        totalDrawerStateMeasure.IncreaseCounterPositionLevel(meas4counter.CounterPositionLevel);
                    }
                }

                result.Add(totalDrawerStateMeasure);
            }

            return result;
        }

        /// <summary>
        /// Returns a measure in the standard currency that always holds a non-positive value: 5.00
        /// becomes -5.00, -3.00 stays -3.00. A non-zero drawback also sets the position counter to
        /// 1. Zero gives an empty measure.
        /// </summary>
        static DrawbackMeasure CreateDrawbackMeasure(decimal drawback)
        {
            var measure = new DrawbackMeasure(CurrencyRepo.GetStandardCurrency());
            if (drawback != 0)
            {
                if (drawback > 0)
                {
                    drawback *= -1;
                }
                measure.AddToValue(drawback);
                measure.IncreaseCounterPositionLevel(1);
            }
            return measure;
        }
        /// <summary>
        /// A null measure or one with a position counter of zero counts as empty, whatever its
        /// Value. Any non-zero counter counts as having a value.
        /// </summary>
        static bool MeasureHasValue(AMeasureWithCounter pCredit1)
        {
            if (pCredit1 == null)
            {
                return false;
            }

            if (pCredit1.CounterPositionLevel == 0)
            {
                return false;
            }

            if (pCredit1.CounterPositionLevel != 0 && pCredit1.CounterPositionLevel != 0)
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
        /// Folds each measure into the existing list in order, summing into matches and appending
        /// the rest. The existing list is modified in place.
        /// </summary>
        public static void AddOrAggregateMeasuresToList(List<AMeasure> pMeasuresToAdd, MeasureList pExistingMeasures)
        {
            foreach (var measure in pMeasuresToAdd)
            {
                AddOrAggregateMeasureToList(measure, pExistingMeasures);
            }
        }

        /// <summary>
        /// Looks up a measure of the same kind and key in the existing list. Drawer and payment
        /// measures are keyed by cashflow type, per-rate tax measures by rate and concrete type,
        /// charge/discount measures by scope, and all others by concrete type alone.
        /// </summary>
        static void AddOrAggregateMeasureToList(AMeasure pMeasureToAdd, MeasureList pExistingMeasures)
        {

            AMeasure findElement;
            // The else-if order matters: a measure matching several abstract bases is keyed by the
            // first branch it hits.
            if (pMeasureToAdd is ADrawerStateMeasure)
            {
                var measure = pMeasureToAdd as ADrawerStateMeasure;
                findElement = pExistingMeasures.GetDrawerStateMeasureByType(measure.CashFlowType);
            }
            else if (pMeasureToAdd is APaymentTypeMeasure)
            {
                var measure = pMeasureToAdd as APaymentTypeMeasure;
                findElement = pExistingMeasures.GetPaymentMeasureByType(measure.CashflowType);
            }
            else if (pMeasureToAdd is ASingleTaxrateMeasure)
            {
                var measure = pMeasureToAdd as ASingleTaxrateMeasure;
                // The rate filter comes first, so gross, net and tax measures of the same rate
                // stay separate; GetMeasureByType then picks among them by concrete type.
                var tmpList = pExistingMeasures.GetSingleTaxrateMeasureByRate(measure.Rate);
                findElement = tmpList.GetMeasureByType(pMeasureToAdd.GetType());
            }

            else if (pMeasureToAdd is ChargeDiscountMeasure)
            {
                var measure = pMeasureToAdd as ChargeDiscountMeasure;
                findElement = pExistingMeasures.GetChargeDiscountMeasureByScope(measure.Scope);
            }
            else
            {
                findElement = pExistingMeasures.GetMeasureByType(pMeasureToAdd.GetType());
            }
            
            if (findElement == null)
            {
                // The instance itself is stored, not a copy, so later matches add their values and
                // counters into this same object.
                pExistingMeasures.Add(pMeasureToAdd);
            }
            else
            {
                // Counters are summed only when both sides carry counters; the Value is always
                // added. For example, counters 2 and 1 with values 10 and 4 give counter 3 and
                // value 14.
                if (findElement is AMeasureWithCounter &&
                    pMeasureToAdd is AMeasureWithCounter)
                {
                    var findElement2 = findElement as AMeasureWithCounter;
                    var add2 = pMeasureToAdd as AMeasureWithCounter;
                    findElement2.IncreaseCounterPositionLevel(add2.CounterPositionLevel);
                    findElement2.IncreaseCounterReceiptLevel(add2.CounterReceiptLevel);
                }

                findElement.AddToValue(pMeasureToAdd.Value);
            }
        }


        /// <summary>
        /// Entry point for one receipt: returns its ungrouped measures, with several entries of the
        /// same type possible. pReceipt must not be null, since its Header is read first. When
        /// pIsTrainingClerk is true, training receipts go through the normal path.
        /// </summary>
        public static MeasureList GetAllMeasuresFromReceipt(AReceipt pReceipt, bool pIsTrainingClerk = false)
        {
            var result = new MeasureList();

            // A training receipt, unless rung by a training clerk, yields only its training
            // turnover, and none of the other measures below.
            if (!pIsTrainingClerk && pReceipt.Header != null && pReceipt.Header.IsTrainingReceipt)
            {
                result.AddRange(GetTrainingMeasuresFromReceipt(pReceipt));
                return result;
            }

            if (pReceipt is TaxableReceipt)
            {
                var measure4totals = GetMeasuresFromTaxableReceipt(pReceipt as TaxableReceipt);
                result.AddRange(measure4totals);
                
            }

            // PayinPayoutReceipt is passed where a PayableReceipt is expected, so it is itself
            // payable. The else-if therefore keeps payin/payout receipts from also getting payment
            // type, cancel, return and charge/discount measures.
            if (pReceipt is PayinPayoutReceipt)
            {
                var payinpayoutreceipt = pReceipt as PayinPayoutReceipt;
                var payinpayoutmeasure = GetPayinPayOutMeasure(payinpayoutreceipt);
                result.Add(payinpayoutmeasure);
                var drawerstatemeasures = GetDrawerStateMeasures(payinpayoutreceipt);
                result.AddRange(drawerstatemeasures);
            }
            else if (pReceipt is PayableReceipt)
            {
                var receiptWithPayment = pReceipt as PayableReceipt;

                var paymenttypemeasures = GetPaymentTypeMeasures(receiptWithPayment);
                var drawerstatesmeasure = GetDrawerStateMeasures(receiptWithPayment);
                var chargeanddiscountmeasures = GetChargeDiscuntMeasures(receiptWithPayment);
                var canceldiscountmeasures = GetCancelMeasures(receiptWithPayment);

                result.AddRange(canceldiscountmeasures);
                result.AddRange(GetReturnMeasures(receiptWithPayment));
                result.AddRange(drawerstatesmeasure);
                result.AddRange(chargeanddiscountmeasures);
                result.AddRange(paymenttypemeasures);
            }

            // Checked separately from the branches above, so a no-sale receipt that also matches
            // them gets both kinds of measures.
            if (pReceipt is NoSaleReceipt)
            {
                var nosalemeasure2 = GetNoSaleCounter();
                result.AddRange(nosalemeasure2);
            }

            return result;
        }

       /// <summary>
       /// Returns a new list with equal measures merged, using the same keys as
       /// AddOrAggregateMeasureToList. The first measure of each key is reused as the merged entry,
       /// so measures from pResult are changed as later ones are added to them.
       /// </summary>
       public static MeasureList GroupMeasureList(MeasureList pResult)
        {
            var result = new MeasureList();
            foreach (var measure in pResult)
            {
                AddOrAggregateMeasureToList(measure, result);
            }
            return result;
        }

        /// <summary>
        /// Creates one measure per cancel position, each with counter 1 and the position's Amount
        /// as value. They are not merged here. A null receipt or null Positions gives an empty
        /// list.
        /// </summary>
        static List<AMeasure> GetCancelMeasures(PayableReceipt pAspayable)
        {
            var result = new List<AMeasure>();

            if (pAspayable != null)
            {
                if (pAspayable.Positions != null)
                {
                    foreach (var position in pAspayable.Positions)
                    {
                        if (position is ACancelPosition)
                        {
                            var cancelPosition = position as ACancelPosition;
                            AMeasureWithCounter cancelMeasure;

                            // The concrete cancel measure follows the position subtype: instant,
                            // row or whole receipt. Any other ACancelPosition throws.
                            if (position is InstantCancelPosition)
                            {
                                cancelMeasure = new InstantCancelMeasure();
                                cancelMeasure.IncreaseCounterPositionLevel(1);
                                cancelMeasure.Value = cancelPosition.Amount;
                            }
                            else if (position is RowCancelPosition)
                            {
                                cancelMeasure = new PositionCancelMeasure();
                                cancelMeasure.IncreaseCounterPositionLevel(1);
                                cancelMeasure.Value = cancelPosition.Amount;
                            }
                            else if (position is RegistrationReceiptCancelPosition)
                            {
                                cancelMeasure = new ReceiptCancelMeasure();
                                cancelMeasure.IncreaseCounterPositionLevel(1);
                                cancelMeasure.Value = cancelPosition.Amount;
                            }
                            else
                            {
                                throw new NotImplementedException("Cancelposition is not implemented");
                            }

                            result.Add(cancelMeasure);
                        }
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Sums the gross amount of every tax rate into one TrainingTurnoverMeasure: rates with
        /// gross 10.00 and 5.00 give 15.00. A non-taxable training receipt yields an empty list.
        /// </summary>
        static IEnumerable<AMeasure> GetTrainingMeasuresFromReceipt(AReceipt pReceipt)
        {
            var result = new List<AMeasure>();

            if (pReceipt is TaxableReceipt)
            {
                var taxableReceipt = pReceipt as TaxableReceipt;
                var trainingMeasure = new TrainingTurnoverMeasure();

                foreach (var taxRate in taxableReceipt.Taxes)
                {
                    trainingMeasure.Value += taxRate.GrossAmount;
                }

                result.Add(trainingMeasure);
            }

            return result;
        }

        /// <summary>
        /// Sets the position counter to zero on every counter measure except TaxAmountMeasure, as
        /// decided by MeasureHasPositionCounter. Values and receipt-level counters are kept.
        /// </summary>
        public static void RemovePositionCounter(List<AMeasure> pMeasures)
        {
            foreach (var measure in pMeasures)
            {
                if (measure is AMeasureWithCounter)
                {
                    var counterMeasure = measure as AMeasureWithCounter;
                    if (!MeasureHasPositionCounter(counterMeasure))
                    {
                        counterMeasure.CounterPositionLevel = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Only TaxAmountMeasure, matched by type including its subclasses, keeps its position
        /// counter in RemovePositionCounter.
        /// </summary>
        static bool MeasureHasPositionCounter(AMeasureWithCounter pWithCounter)
        {
            if (pWithCounter is TaxAmountMeasure)
            {
                return true;
            }

            return false;
        }
    }
}
