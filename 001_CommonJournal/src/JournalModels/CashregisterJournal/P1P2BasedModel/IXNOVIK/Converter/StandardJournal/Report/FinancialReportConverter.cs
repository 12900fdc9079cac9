/*
 * Turns one report header record and its list of content records into a FinancialReport. The
 * header is converted first, then each content record is dispatched on its ContentType and becomes
 * a typed measure appended to the report's measure list, except the report counter record, which
 * sets ReportID instead. Most measure types read their amount from content field 1. Payment totals
 * and pay-ins read a receipt counter from field 1 and the amount from field 2. After the loop,
 * zero-measure cleanup and tax-rate presumption run, the caller's mode and interval are stamped
 * on, and the cleanup runs once more.
 */
using System;
using System.Collections.Generic;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.General.ItemTaxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.ChargeDiscount.Value;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.ChargeDiscount.Zposition;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Helper;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.Report
{
    /// <summary>
    /// Stateless converter with a single entry point and no shared fields, so concurrent calls do
    /// not interact through this class.
    /// </summary>
    public static class FinancialReportConverter
    {
        /// <summary>
        /// Builds a new FinancialReport on every call: the pair's key is the header record and its
        /// value is the content list. pMode and pInterval are copied onto the result unchanged near
        /// the end, after every measure has been collected.
        /// </summary>
        public static FinancialReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContentPair, ReportMode pMode , int pInterval)
        {
            // Both halves of the pair are required, and the exception carries no parameter name.
            // Null entries inside the content list are tolerated further down instead.
            if(pHeaderContentPair.Value == null || pHeaderContentPair.Key == null) { throw new ArgumentNullException(); }

            // The measure list starts empty and is filled only by the loop below. ReportID stays
            // at its default unless a ReportCounter record appears.
            FinancialReport Result = new FinancialReport()
            {
                Header = HeaderConverter.Convert( pHeaderContentPair.Key, false, false),
                Measures = new MeasureList()
            };
            // Records are handled in list order, and measures are appended in that same order. If
            // more than one ReportCounter record is present, the last one parsed sets ReportID.
            foreach (P1P2BasedRecord Current in pHeaderContentPair.Value)
            {
                // A null record, or one missing its classification or content, is skipped without
                // error. A ContentType that matches no case below also falls through the switch
                // without adding anything.
                if (Current == null || Current.Classification == null || Current.Content == null) { continue; }
                // Apart from the generic case, every case adds its measure whatever the amount, so
                // zero amounts from those records are left for the cleanup after the loop.
                switch (Current.Classification.ContentType)
                {
                    // Generic measures are built by the factory, which can yield null. Such a
                    // measure is kept only if its Value is non-zero or it is a
                    // foreign-currency-in-drawer or no-sale measure, because those two types may
                    // legitimately carry a zero Value. For example, a factory result with Value 0
                    // of any other type is dropped here.
                    case P2ContentType.GenericReportMeasure:
                        AMeasure Measure = IXNOVIKMeasureFactory.IXNOVIKToFinancialReportMeasure(Current);
                        if (Measure != null && (Measure.Value != decimal.Zero || Measure is ForeignCurrencyInDrawerMeasure || Measure is NoSaleMeasure))
                        { Result.Measures.Add(Measure); }
                        break;
                    case P2ContentType.ReportCounter:
                        // The counter is parsed from the whole content rather than from a single
                        // field, and it overwrites any ReportID set by an earlier record.
                        long ReportCounter = P1P2BasedModelQueryHelper.ParseReportCounterFromContent(Current.Content);
                        Result.ReportID = ReportCounter;
                        break;
                    case P2ContentType.TotalNetAmountMeasure:
                        // The overall net total takes its amount from content field 1, and it has
                        // no TaxID, unlike the per-rate net measures below.
                        NetSalesTotalMeasure NetMeasure = new NetSalesTotalMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                        };
                        Result.Measures.Add(NetMeasure);
                        break;
                    // Tax slots map to classifications as follows: slot 1 to Standard, 2 to
                    // Lowered1, 3 to Special1 and 4 to Special2. Each slot can yield a tax, a
                    // gross and a net measure that all share that TaxID and classification, with
                    // the amount in field 1.
                    case P2ContentType.TaxAmountMeasureTax1:
                        SingleTaxrateTaxAmountMeasure TaxMeasure = new SingleTaxrateTaxAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 1,
                            TaxClassification = TaxrateType.Standard
                        };
                        Result.Measures.Add(TaxMeasure);
                        break;
                    case P2ContentType.GrossMeasureTax1:
                        SingleTaxrateGrossAmountMeasure GrossMeasure = new SingleTaxrateGrossAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 1,
                            TaxClassification = TaxrateType.Standard
                        };
                        Result.Measures.Add(GrossMeasure);
                        break;
                    case P2ContentType.NetAmountMesaureTax1:
                        SingleTaxrateNetAmountMeasure NetTaxMeasure = new SingleTaxrateNetAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 1,
                            TaxClassification = TaxrateType.Standard
                        };
                        Result.Measures.Add(NetTaxMeasure);
                        break;
                    // Slot 2 follows the same field layout as slot 1, differing only in TaxID 2
                    // and the Lowered1 classification.
                    case P2ContentType.TaxAmountMeasureTax2:
                        SingleTaxrateTaxAmountMeasure TaxrateTaxMeasure = new SingleTaxrateTaxAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 2,
                            TaxClassification = TaxrateType.Lowered1
                        };
                        Result.Measures.Add(TaxrateTaxMeasure);
                        break;
                    case P2ContentType.NetAmountMesaureTax2:
                        SingleTaxrateNetAmountMeasure TaxrateNetMeasure = new SingleTaxrateNetAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 2,
                            TaxClassification = TaxrateType.Lowered1
                        };
                        Result.Measures.Add(TaxrateNetMeasure);
                        break;
                    case P2ContentType.GrossMeasureTax2:
                        SingleTaxrateGrossAmountMeasure TaxrateGrossMeasure = new SingleTaxrateGrossAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 2,
                            TaxClassification = TaxrateType.Lowered1
                        };
                        Result.Measures.Add(TaxrateGrossMeasure);
                        break;
                    // Slot 3 pairs TaxID 3 with Special1, and the amount again comes from field 1.
                    case P2ContentType.TaxAmountMeasureTax3:
                        SingleTaxrateTaxAmountMeasure Tax3Measure = new SingleTaxrateTaxAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 3,
                            TaxClassification = TaxrateType.Special1
                        };
                        Result.Measures.Add(Tax3Measure);
                        break;
                    case P2ContentType.GrossMeasureTax3:
                        SingleTaxrateGrossAmountMeasure Tax3GrossMeasure = new SingleTaxrateGrossAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 3,
                            TaxClassification = TaxrateType.Special1
                        };
                        Result.Measures.Add(Tax3GrossMeasure);
                        break;
                    case P2ContentType.NetAmountMesaureTax3:
                        SingleTaxrateNetAmountMeasure Tax3NetMeasure = new SingleTaxrateNetAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 3,
                            TaxClassification = TaxrateType.Special1
                        };
                        Result.Measures.Add(Tax3NetMeasure);
                        break;
                    // Slot 4 pairs TaxID 4 with Special2, which completes the four fixed tax slots
                    // this converter knows about.
                    case P2ContentType.TaxAmountMeasureTax4:
                        SingleTaxrateTaxAmountMeasure Tax4Measure = new SingleTaxrateTaxAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 4,
                            TaxClassification = TaxrateType.Special2
                        };
                        Result.Measures.Add(Tax4Measure);
                        break;
                    case P2ContentType.NetAmountMesaureTax4:
                        SingleTaxrateNetAmountMeasure Tax4NetMeasure = new SingleTaxrateNetAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 4,
                            TaxClassification = TaxrateType.Special2
                        };
                        Result.Measures.Add(Tax4NetMeasure);
                        break;
                    case P2ContentType.GrossMeasureTax4:
                        SingleTaxrateGrossAmountMeasure Tax4GrossMeasure = new SingleTaxrateGrossAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            TaxID = 4,
                            TaxClassification = TaxrateType.Special2
                        };
                        Result.Measures.Add(Tax4GrossMeasure);
                        break;
                    // The overall tax and gross totals carry no TaxID or classification, so they
                    // stay separate from the per-slot measures above.
                    case P2ContentType.TotalTaxAmount:
                        TaxAmountMeasure TotalTaxMeasure = new TaxAmountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1)
                        };
                        Result.Measures.Add(TotalTaxMeasure);
                        break;
                    case P2ContentType.TotalGrossMeasure:
                        GrossSalesMeasure GrossSalesMeasure = new GrossSalesMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1)
                        };
                        Result.Measures.Add(GrossSalesMeasure);
                        break;
                    // The four charge/discount cases differ only in Scope, either Item or Sum, and
                    // in ValueType, either Absolute or Percent. The number always comes from field
                    // 1, so a percent record holds its percentage there rather than a currency
                    // amount.
                    case P2ContentType.AbsoluteChargeDiscountOnItem:
                        decimal Value = Current.Content.GetContentAsDecimal(1);
                        ChargeDiscountMeasure AbsoluteItemChargeDiscount = new ChargeDiscountMeasure()
                        {
                            Value = Value,
                            Scope = ChargeDiscountScope.Item,
                            ValueType = ChargeDiscountValueType.Absolute
                        };
                        Result.Measures.Add(AbsoluteItemChargeDiscount);
                        break;
                    case P2ContentType.AbsoluteChargeDiscountOnSum:
                        ChargeDiscountMeasure AbsoluteSumChargeDiscount = new ChargeDiscountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            Scope = ChargeDiscountScope.Sum,
                            ValueType = ChargeDiscountValueType.Absolute
                        };
                        Result.Measures.Add(AbsoluteSumChargeDiscount);
                        break;
                    case P2ContentType.PercentualChargeDiscountOnItem:
                        ChargeDiscountMeasure PercentualChargeDiscount = new ChargeDiscountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            Scope = ChargeDiscountScope.Item,
                            ValueType = ChargeDiscountValueType.Percent
                        };
                        Result.Measures.Add(PercentualChargeDiscount);
                        break;
                    case P2ContentType.PercentualChargeDiscountOnSum:
                        ChargeDiscountMeasure PercentualSumChargeDiscount = new ChargeDiscountMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            Scope = ChargeDiscountScope.Sum,
                            ValueType = ChargeDiscountValueType.Percent
                        };
                        Result.Measures.Add(PercentualSumChargeDiscount);
                        break;
                    // Returns and receipt cancellations each become a single negative-turnover
                    // measure, with the amount taken from field 1.
                    case P2ContentType.ReturnAmountMeasure:
                        ReturnMeasure ReturnMeasure = new ReturnMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1)
                        };
                        Result.Measures.Add(ReturnMeasure);
                        break;
                    case P2ContentType.ReceiptCancelMeasure:
                        ReceiptCancelMeasure ReceiptCancelMeasure = new ReceiptCancelMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1)
                        };
                        Result.Measures.Add(ReceiptCancelMeasure);
                        break;
                    // Payment totals use a different layout: field 1 holds the receipt-level
                    // counter and field 2 the amount. The cash total is the only one tagged
                    // CashFlowType.Cash, and it is given no payment type name.
                    case P2ContentType.TotalCashMeasure:
                        GenericPaymentTypeMeasure GenericPaymentTypeMeasure = new GenericPaymentTypeMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(2),
                            CounterReceiptLevel = Current.Content.GetContentAsLong(1),
                            CashflowType = CashFlowType.Cash
                        };
                        Result.Measures.Add(GenericPaymentTypeMeasure);
                        break;
                    // Payment types 2 to 4 all map to CashFlowType.Other, so the name read from
                    // field 0 is what tells them apart in the result.
                    case P2ContentType.Payment2Measure:
                        GenericPaymentTypeMeasure TCheckMeasure = new GenericPaymentTypeMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(2),
                            CounterReceiptLevel = Current.Content.GetContentAsLong(1),
                            CashflowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(TCheckMeasure);
                        break;
                    case P2ContentType.Payment3Measure:
                        GenericPaymentTypeMeasure Payment3Measure = new GenericPaymentTypeMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(2),
                            CounterReceiptLevel = Current.Content.GetContentAsLong(1),
                            CashflowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(Payment3Measure);
                        break;
                    case P2ContentType.Payment4Measure:
                        GenericPaymentTypeMeasure Payment4Measure = new GenericPaymentTypeMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(2),
                            CounterReceiptLevel = Current.Content.GetContentAsLong(1),
                            CashflowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(Payment4Measure);
                        break;
                    // A pay-in uses the same counter and amount fields as the payment totals, but
                    // it gets no cash-flow type and no name.
                    case P2ContentType.PayInMeasure:
                        PayinMeasure PayInMeasure = new PayinMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(2),
                            CounterReceiptLevel = Current.Content.GetContentAsLong(1)
                        };
                        Result.Measures.Add(PayInMeasure);
                        break;
                    case P2ContentType.NoSalesMeasure:
                        // A no-sale record supplies only the receipt-level counter from field 1.
                        // No Value is set here, which is why the generic branch above exempts this
                        // type from its zero filter.
                        NoSaleMeasure NoSaleMeasure = new NoSaleMeasure() { CounterReceiptLevel = Current.Content.GetContentAsLong(1) };
                        Result.Measures.Add(NoSaleMeasure);
                        break;
                    // Drawer measures use field 0 for the payment type name and field 1 for the
                    // amount. Payment 1 is tagged Cash and payment types 2 to 4 are tagged Other,
                    // and all four keep the name.
                    case P2ContentType.Payment1InDrawerMeasure:
                        CashInDrawerMeasure CashInDrawerMeasure = new CashInDrawerMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            CashFlowType = CashFlowType.Cash,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(CashInDrawerMeasure);
                        break;
                    case P2ContentType.Payment2InDrawerMeasure:
                        CashInDrawerMeasure TCheckInDrawerMeasure = new CashInDrawerMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            CashFlowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(TCheckInDrawerMeasure);
                        break;
                    case P2ContentType.Payment3InDrawerMeasure:
                        CashInDrawerMeasure Payment3InDrawerMeasure = new CashInDrawerMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            CashFlowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(Payment3InDrawerMeasure);
                        break;
                    case P2ContentType.Payment4InDrawerMeasure:
                        CashInDrawerMeasure Payment4InDrawerMeasure = new CashInDrawerMeasure()
                        {
                            Value = Current.Content.GetContentAsDecimal(1),
                            CashFlowType = CashFlowType.Other,
                            IndividualPaymentTypeName = Current.Content.GetContentAsString(0)
                        };
                        Result.Measures.Add(Payment4InDrawerMeasure);
                        break;
                    case P2ContentType.ForeignCurrencyInDrawerMeasure:
                        // Field 0 holds a currency code that is looked up in CurrencyRepo. The
                        // report's own currency is set to the repository's standard currency,
                        // while the drawer amount from field 1 is stored as
                        // AmountInForeignCurrency.
                        Currency Currency1 = CurrencyRepo.GetByCode(Current.Content.GetContentAsString(0));
                        Currency StandardCurrency = CurrencyRepo.GetStandardCurrency();

                        // Value is not assigned for this measure, only the foreign amount and the
                        // two currencies, which matches the generic branch's exemption for this
                        // type.
                        ForeignCurrencyInDrawerMeasure ForeignCurrencyInDrawerMeasure = new ForeignCurrencyInDrawerMeasure()
                        {
                            CashFlowType = CashFlowType.ForeignCurrency,
                            Currency = StandardCurrency,
                            AmountInForeignCurrency = Current.Content.GetContentAsDecimal(1),
                            ForeignCurrency = Currency1
                        };
                        Result.Measures.Add(ForeignCurrencyInDrawerMeasure);
                        break;
                }
            }

            // Cleanup runs before TryPresumeTaxrate, so the presumption works on the measures that
            // remain after it.
            Result.RemoveZeroMeasures();
            // The tax-rate presumption runs only when a measure list is present.
            if (Result.Measures != null)
            {
                Result.Measures.TryPresumeTaxrate();
            }

            // Mode and interval come straight from the caller and do not depend on any record
            // content.
            Result.ReportMode = pMode;
            Result.ReportInterval = pInterval;

            // Cleanup runs a second time after the tax-rate step, so any measures that step leaves
            // behind also pass through it before the report is returned.
            Result.RemoveZeroMeasures();

            return Result;
        }
    }
}
