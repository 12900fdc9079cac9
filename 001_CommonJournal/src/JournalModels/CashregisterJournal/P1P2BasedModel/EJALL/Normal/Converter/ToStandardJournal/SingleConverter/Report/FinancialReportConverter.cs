/*
 * Converts the record list of one financial X or Z report from a P1/P2-coded cash register journal
 * into a standard-journal FinancialReport holding a list of typed measures. Convert walks the
 * records in order, keeps only financial report records, picks a Parse method by each record's P2
 * content type and adds each measure that carries a value. Most Parse methods read the same three
 * content fields: index 0 a name text, index 1 a counter and index 2 the amount. When the loop
 * ends, three passes run in a fixed order: tax rates are copied between measures of the same tax
 * ID, gross-per-taxrate measures are derived from sales measures, then the report presumes any
 * rates still missing.
 */
using Common_Journal.General.ISO;
using Common_Journal.Helper.Converter;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Report.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Drawer;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.List;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Special;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Plu;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Waste;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Promo;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Tables;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Report
{
    /// <summary>
    /// Stateless, so every call to Convert builds a new report and shares nothing with other calls.
    /// </summary>
    public static class FinancialReportConverter
    {
        /// <summary>
        /// Accepts only the five record types listed, the X1, X2, Z1, Z2 and training Z1 financial
        /// reports; any other record type returns false, so Convert skips that record.
        /// </summary>
        private static bool IsFinancialReport(P1P2BasedRecord pRecord)
        {
            switch (pRecord.Classification.RecordType)
            {
                case P1ContentType.FinancialX1Report:
                case P1ContentType.FinancialX2Report:
                case P1ContentType.FinancialZ1Report:
                case P1ContentType.FinancialZ2Report:
                case P1ContentType.FinancialZ1ReportTraining:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Key is the header record and Value the list of records under it. pMode and pInterval are
        /// copied as given. If Value is null, the loop is skipped and the report comes back with an
        /// empty measure list after the post-processing passes.
        /// </summary>
        public static FinancialReport Convert(KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent, ReportMode pMode, Int32 pInterval)
        {
            FinancialReport financialReport = new FinancialReport()
            {
                ReportMode = pMode,
                ReportInterval = pInterval,
                Measures = new MeasureList()
            };

            // Null records inside the list are skipped one by one, so a gap does not end the
            // conversion.
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord record in pHeaderContent.Value)
                {
                    if (record != null)
                    {
                        var classification = record.Classification;

                        // Records of other report types can sit in the same list, and they must
                        // not add measures to this report.
                        if (!IsFinancialReport(record))
                            continue;

                        // Records whose P1 value is 254 are dropped before any content type is
                        // checked.
                        if (classification.P1 == 254)
                            continue;

                        AMeasure measure = null;

                        // The chain compares content types in order, so the first matching branch
                        // wins. Branches that end in continue drop that content type without a
                        // measure.
                        if (classification.ContentType == P2ContentType.ReportCounter)
                        {
                            // A report counter record gives the report its ID from content index 0
                            // and leaves measure null, so nothing is added to the measure list for
                            // it.
                            financialReport.ReportID = record.Content.GetContentAsLong(0);
                        }
                        else
                        if (classification.ContentType == P2ContentType.ChargeDiscountGrossAmountMeasure)
                        {
                            measure = ParseTotalChargeDiscountMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.ChargeDiscountMeasure)
                        {
                            // Only charge/discount texts that contain a percent sign give a
                            // measure. Others return null and are not added.
                            measure = ParseChargeDiscountMesaure(record);
                        }
                        else if (classification.ContentType == P2ContentType.Tax1Sales)
                        {
                            // The number passed in is the tax ID, 1 to 4, taken from the content
                            // type. The name text is not used for it.
                            measure = ParseTaxSalesMeasure(record, 1);
                        }
                        else if (classification.ContentType == P2ContentType.Tax2Sales)
                        {
                            measure = ParseTaxSalesMeasure(record, 2);
                        }
                        else if (classification.ContentType == P2ContentType.Tax3Sales)
                        {
                            measure = ParseTaxSalesMeasure(record, 3);
                        }
                        else if (classification.ContentType == P2ContentType.Tax4Sales)
                        {
                            measure = ParseTaxSalesMeasure(record, 4);
                        }
                        else if (classification.ContentType == P2ContentType.NetSalesTotal)
                        {
                            measure = ParseNetSalesTotalMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.GrossSalesMeasure)
                        {
                            measure = ParseGrossSalesMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.GrandTotalMeasure)
                        {
                            measure = ParseGtMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.GrossMeasureTax1)
                        {
                            measure = ParseTaxrateGrossMeasure(record, 1);
                        }
                        else if (classification.ContentType == P2ContentType.GrossMeasureTax2)
                        {
                            measure = ParseTaxrateGrossMeasure(record, 2);
                        }
                        else if (classification.ContentType == P2ContentType.GrossMeasureTax3)
                        {
                            measure = ParseTaxrateGrossMeasure(record, 3);
                        }
                        else if (classification.ContentType == P2ContentType.GrossMeasureTax4)
                        {
                            measure = ParseTaxrateGrossMeasure(record, 4);
                        }
                        else if (classification.ContentType == P2ContentType.NetAmountMesaureTax1)
                        {
                            measure = ParseNetAmountMeasure(record, 1);
                        }
                        else if (classification.ContentType == P2ContentType.NetAmountMesaureTax2)
                        {
                            measure = ParseNetAmountMeasure(record, 2);
                        }
                        else if (classification.ContentType == P2ContentType.NetAmountMesaureTax3)
                        {
                            measure = ParseNetAmountMeasure(record, 3);
                        }
                        else if (classification.ContentType == P2ContentType.NetAmountMesaureTax4)
                        {
                            measure = ParseNetAmountMeasure(record, 4);
                        }
                        else if (classification.ContentType == P2ContentType.TaxAmountMeasureTax1)
                        {
                            if (pHeaderContent.Key.GetReceiptNumber() == 148)
                            {
                                Console.WriteLine();
                            }
                            measure = ParseTaxAmountMeasure(record, 1);
                        }
                        else if (classification.ContentType == P2ContentType.TaxAmountMeasureTax2)
                        {
                            measure = ParseTaxAmountMeasure(record, 2);
                        }
                        else if (classification.ContentType == P2ContentType.TaxAmountMeasureTax3)
                        {
                            measure = ParseTaxAmountMeasure(record, 3);
                        }
                        else if (classification.ContentType == P2ContentType.TaxAmountMeasureTax4)
                        {
                            measure = ParseTaxAmountMeasure(record, 4);
                        }
                        else if (classification.ContentType == P2ContentType.TotalTurnoverMeasure)
                        {
                            measure = ParseTotalTurnoverMesaure(record);
                        }
                        else if (classification.ContentType == P2ContentType.InstantCancelMeasure)
                        {
                            measure = ParseInstantCancelMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.CashPayment)
                        {
                            // Cash, card, credit-sales and credit-payment records all share one
                            // parser. That parser derives the cash flow type from the content type
                            // through GetCashflowTypeByP2.
                            measure = ParseAnySalesMeasureByPaymentType(record);
                        }
                        else if (classification.ContentType == P2ContentType.CardSalesMeasure)
                        {
                            measure = ParseAnySalesMeasureByPaymentType(record);
                        }
                        else if (classification.ContentType == P2ContentType.CashInDrawerMeasure)
                        {
                            // Cash and credit in-drawer records share one parser. Check in-drawer
                            // records go to CreateInDrawerMeasure directly further down.
                            measure = ParseAnyPaymentTypeInDrawerMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.CreditInDrawerMeasure)
                        {
                            measure = ParseAnyPaymentTypeInDrawerMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.TotalGrossMeasure)
                        {
                            measure = ParseTotalGrossMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.NoSalesMeasure)
                        {
                            measure = ParseNoSaleMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.TotalDrawerValueMeasure)
                        {
                            measure = ParseTotalDrawerValueMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.PayInMeasure)
                        {
                            measure = ParsePayinMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.PayoutMeasure)
                        {
                            measure = ParsePayoutMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.WasteMeasure)
                        {
                            measure = ParseWasteMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.PromoMeasure)
                        {
                            measure = ParsePromoMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.AdjustedTotal)
                        {
                            measure = ParseAdjustedTotalMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.PositivePluTotal)
                        {
                            measure = ParsePositivePluTotal(record);
                        }
                        else if (classification.ContentType == P2ContentType.NegativePluTotal)
                        {
                            measure = ParseNegativePluTotal(record);
                        }
                        else if (classification.ContentType == P2ContentType.TotalCashMeasure)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.UnknownAdditionalInfoContent)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.ECRPowerOn)
                        {
                            measure = ParsePowerOnOffMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.VoidModeCancelMeasure)
                        {
                            measure = ParseVoidModeCancelMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.ReceiptCancelMeasure)
                        {
                            measure = ParseReceiptCancelMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.TaxFreeMeasure)
                        {
                            measure = ParseTaxFreeMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.ReturnAmountMeasure)
                        {
                            measure = ParseReturnAmountMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.CheckPayment)
                        {
                            // Check payments skip the sales parser, so their
                            // IndividualPaymentTypeName is not set from the name text.
                            measure = CreatePaymentTypeMeasure(record, classification.ContentType);
                        }
                        else if (classification.ContentType == P2ContentType.CheckInDrawerMeasure)
                        {
                            measure = CreateInDrawerMeasure(record, classification.ContentType);
                        }
                        else if (classification.ContentType == P2ContentType.CreditSalesMeasure)
                        {
                            measure = ParseAnySalesMeasureByPaymentType(record);
                        }
                        else if (classification.ContentType == P2ContentType.AduactionMeasure)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.CreditPayment)
                        {
                            measure = ParseAnySalesMeasureByPaymentType(record);
                        }
                        else if (classification.ContentType == P2ContentType.CommunicationEnd)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.ForeignCurrencyPaymentMeasure)
                        {
                            measure = ParseForeignCurrencyPaymentMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.RowCancelMeasure)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.ElectronicCashSalesMeasure)
                        {
                            continue;
                        }
                        else if (classification.ContentType == P2ContentType.TrainingTotalMeasure)
                        {
                            measure = ParseTrainingTotalMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.WasteMeasure)
                        {
                            measure = ParseWasteMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.ForeignCurrencyInDrawerMeasure)
                        {
                            measure = ParseForeignCurrencyInDrawerMeasure(record);
                        }
                        else if (classification.ContentType == P2ContentType.CountedCashInDrawerMeasure)
                        {
                            measure = ParseCountedCashInDrawerMeasure(record);
                        }
                        else
                        {
                            // Any content type not handled above adds nothing to the report.
                            Console.WriteLine();
                            continue;
                        }


                        // Measures are added only when they carry data. A null result from a
                        // parser, for example a charge/discount record without a percent sign, is
                        // never added.
                        if (measure != null)
                        {
                            // A foreign currency drawer measure is built with 0 and 0m as
                            // constructor values and keeps the record amount only in
                            // AmountInForeignCurrency. So it is tested on that amount instead of
                            // HasAnyValue and is dropped when the amount is zero.
                            if (measure is ForeignCurrencyInDrawerMeasure)
                            {
                                if ((measure as ForeignCurrencyInDrawerMeasure).AmountInForeignCurrency == 0)
                                    continue;
                            }
                            else
                            if (!measure.HasAnyValue())
                                continue;

                            financialReport.Measures.Add(measure);
                        }
                        else
                            Console.WriteLine();
                    }
                }
            }

            // Tax rates are shared out first so that gross measures derived in the next pass copy
            // a filled rate. Each pass has its own try, so a failure in one only writes the
            // message and the report is still returned.
            try
            {
                SetTaxrateOfFinancialReport(financialReport);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            // Runs after the rate pass, so a derived gross measure gets the rate its sales measure
            // received there.
            try
            {
                CalculateGrossPerTaxrateMeasures(financialReport);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            try
            {
                financialReport.TryPresumeTaxrates();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return financialReport;
        }

        /// <summary>
        /// Always tags the measure as Cash, whatever name the record carries.
        /// </summary>
        private static CountedCashInDrawerMeasure ParseCountedCashInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            var name = pRecord.Content.GetContentAsString(0);
            var counterReceiptLevel = pRecord.Content.GetContentAsInt(1);
            var value = pRecord.Content.GetContentAsDecimal(2);

            return new CountedCashInDrawerMeasure(counterReceiptLevel, value, name, CashFlowType.Cash);
        }

        /// <summary>
        /// Reads name, counter and amount from indexes 0 to 2 and maps the content type to a cash
        /// flow type. GetCashflowTypeByP2 throws for content types it does not map.
        /// </summary>
        private static GenericDrawerStateMeasure CreateInDrawerMeasure(P1P2BasedRecord pRecord, P2ContentType pContentType)
        {
            var name = pRecord.Content.GetContentAsString(0);
            var counterReceiptLevel = pRecord.Content.GetContentAsInt(1);
            var value = pRecord.Content.GetContentAsDecimal(2);
            CashFlowType cashflowType = GetCashflowTypeByP2(pContentType);

            return new GenericDrawerStateMeasure(name, cashflowType, counterReceiptLevel, value);
        }

        /// <summary>
        /// Same field layout as CreateInDrawerMeasure but builds a payment-type measure. The caller
        /// passes the content type so the cash flow type can be resolved.
        /// </summary>
        private static GenericPaymentTypeMeasure CreatePaymentTypeMeasure(P1P2BasedRecord pRecord, P2ContentType pContentType)
        {
            var name = pRecord.Content.GetContentAsString(0);
            var counterReceiptLevel = pRecord.Content.GetContentAsInt(1);
            var value = pRecord.Content.GetContentAsDecimal(2);
            CashFlowType cashflowType = GetCashflowTypeByP2(pContentType);

            return new GenericPaymentTypeMeasure(name, cashflowType, counterReceiptLevel, value);
        }

        /// <summary>
        /// Returns null when the record, its classification or its content is missing, and Convert
        /// then adds nothing.
        /// </summary>
        private static APaymentTypeMeasure ParseAnySalesMeasureByPaymentType(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Classification == null || pRecord.Content == null)
                return null;

            var classification = pRecord.Classification;
            var content = pRecord.Content;

            // Every content type Convert routes here (CashPayment, CardSalesMeasure,
            // CreditSalesMeasure, CreditPayment) is mapped in GetCashflowTypeByP2, so this call
            // does not throw for them.
            CashFlowType cashFlowType = GetCashflowTypeByP2(classification.ContentType);
            APaymentTypeMeasure measure;
            string name = content.GetContentAsString(0);
            // The constructor gets 0 for counter and value, and the initializer then sets them
            // from indexes 1 and 2. The counter is read as a decimal here.
            measure = new GenericPaymentTypeMeasure(name, cashFlowType, 0, 0)
            {
                IndividualPaymentTypeName = GetPaymentTypeNameFromSalesMeasureName(name),
                Value = content.GetContentAsDecimal(2),
                CounterReceiptLevel = content.GetContentAsDecimal(1)
                
            };

            return measure;
        }

        /// <summary>
        /// Maps payment-related content types to cash flow types. Cash sales and cash payment give
        /// Cash; credit sales, credit payment and credit in drawer give Credit; card and
        /// electronic-cash sales give ElectronicCash; check payment and check in drawer give Check.
        /// </summary>
        private static CashFlowType GetCashflowTypeByP2(P2ContentType pP2)
        {
            if (pP2 == P2ContentType.CashSalesMeasure || pP2 == P2ContentType.CashPayment)
                return CashFlowType.Cash;

            if (pP2 == P2ContentType.CreditSalesMeasure)
                return CashFlowType.Credit;

            if (pP2 == P2ContentType.ElectronicCashSalesMeasure)
                return CashFlowType.ElectronicCash;

            if (pP2 == P2ContentType.CheckPayment)
                return CashFlowType.Check;

            if (pP2 == P2ContentType.CreditPayment)
                return CashFlowType.Credit;

            if (pP2 == P2ContentType.CheckInDrawerMeasure)
                return CashFlowType.Check;

            if (pP2 == P2ContentType.CreditInDrawerMeasure)
                return CashFlowType.Credit;

            if (pP2 == P2ContentType.CardSalesMeasure)
                return CashFlowType.ElectronicCash;

            // Any unmapped content type, for example CashInDrawerMeasure, ends here with an
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException(nameof(pP2));
        }

        /// <summary>
        /// Strips the " VK" suffix from a sales measure name to get the payment type name. For
        /// example, "CASH VK" becomes "CASH".
        /// </summary>
        private static string GetPaymentTypeNameFromSalesMeasureName(string pName)
        {
            List<string> replaceStrings = new List<string>()
            {
                " VK",
            };

            var ret = pName;
            // Null or empty names return an empty string rather than null.
            if (string.IsNullOrEmpty(pName))
                return "";
            foreach (string s in replaceStrings)
                ret = ret.Replace(s, "");

            return ret;
        }

        /// <summary>
        /// The domestic currency is fixed to EUR. The foreign currency keeps only the record's name
        /// text, with its code left Unknown.
        /// </summary>
        private static ForeignCurrencyInDrawerMeasure ParseForeignCurrencyInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            var domesticcurrency = CreateDomesticCurrency();
            var name = pRecord.Content.GetContentAsString(0);
            var value = pRecord.Content.GetContentAsDecimal(2);

            // Constructor arguments 0 and 0m are placeholders. The record amount from index 2 is
            // stored only in AmountInForeignCurrency, which Convert tests before adding the
            // measure.
            return new ForeignCurrencyInDrawerMeasure(new ForeignCurrency(domesticcurrency)
            {
                Name = name,
                CurrencyCode = CurrencyCode.Unknown
            }, 0, 0m)
            {
                AmountInForeignCurrency = value
            };
        }

        /// <summary>
        /// Always returns the EUR entry from CurrencyRepo.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General.Currency CreateDomesticCurrency()
        {
            return CurrencyRepo.GetByCode(CurrencyCode.EUR);
        }

        /// <summary>
        /// Reads only the amount from index 2. No tax ID or rate is set, so this measure stays at
        /// its default tax ID.
        /// </summary>
        private static SingleTaxrateGrossAmountMeasure ParseTaxFreeMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord == null)
                throw new ArgumentNullException();

            var measure = new SingleTaxrateGrossAmountMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2)
            };

            return measure;
        }

        /// <summary>
        /// Fills currency and amount only when the content has exactly three fields. Otherwise it
        /// returns an empty measure.
        /// </summary>
        private static ForeignCurrncyPaymentMeasure ParseForeignCurrencyPaymentMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new ForeignCurrncyPaymentMeasure();
            // The currency is looked up by the name text at index 0, not by a currency code.
            if (pRecord != null && pRecord.Content != null && pRecord.Content.Count == 3)
            {
                var currency = CurrencyRepo.GetCurrencyByName(pRecord.Content.GetContentAsString(0));
                measure.Currency = currency;
                measure.Value = pRecord.Content.GetContentAsDecimal(2);
            }
            return measure;
        }

        /// <summary>
        /// As with foreign currency payments, any field count other than three leaves the measure
        /// empty.
        /// </summary>
        private static TrainingTurnoverMeasure ParseTrainingTotalMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new TrainingTurnoverMeasure();
            if (pRecord != null && pRecord.Content != null && pRecord.Content.Count == 3)
            {
                measure.CounterReceiptLevel = pRecord.Content.GetContentAsDecimal(1);
                measure.Value = pRecord.Content.GetContentAsDecimal(2);
            }

            return measure;
        }

        /// <summary>
        /// Counter goes to the position-level counter here, while most drawer and payment measures
        /// use the receipt-level counter.
        /// </summary>
        private static ReturnMeasure ParseReturnAmountMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new ReturnMeasure()
            {
                CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Handles cash, check and credit in-drawer records and strips the drawer suffix from the
        /// name to get the payment type name. It returns null when the record, classification or
        /// content is missing.
        /// </summary>
        private static ADrawerStateMeasure ParseAnyPaymentTypeInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Classification == null || pRecord.Content == null)
                return null;

            var classification = pRecord.Classification;
            var content = pRecord.Content;


            // Cash in drawer is always treated as EUR.
            var currency = CurrencyRepo.GetByCode(CurrencyCode.EUR);

            ADrawerStateMeasure measure = null;

            // Check and credit reuse CreateInDrawerMeasure, which already sets name, counter and
            // value. The assignments below set the same fields again from the same indexes.
            if (classification.ContentType == P2ContentType.CashInDrawerMeasure)
            {
                measure = new CashInDrawerMeasure(currency, 0, 0m);
            }
            else if (classification.ContentType == P2ContentType.CheckInDrawerMeasure)
            {
                measure = CreateInDrawerMeasure(pRecord, classification.ContentType);
            }
            else if (classification.ContentType == P2ContentType.CreditInDrawerMeasure)
            {
                measure = CreateInDrawerMeasure(pRecord, classification.ContentType);
            }

            // Only the cash, check and credit in-drawer content types assign a measure above. The
            // lines below dereference measure, so another content type here would throw.
            var name = content.GetContentAsString(0);


            // For example, "CARD I.LADE" becomes "CARD ", with a trailing space, because "I.LADE"
            // is listed without a leading space.
            measure.IndividualPaymentTypeName = GetPaymentTypeNameFromInDrawerMeasureName(name);
            measure.Value = content.GetContentAsDecimal(2);
            measure.CounterReceiptLevel = content.GetContentAsInt(1);

            return measure;
        }

        /// <summary>
        /// Removes both listed suffixes, in list order, from an in-drawer measure name. Null or
        /// empty input returns an empty string.
        /// </summary>
        private static string GetPaymentTypeNameFromInDrawerMeasureName(string pName)
        {
            List<string> replaceStrings = new List<string>()
            {
                " IN LADE",
                "I.LADE",
            };

            var ret = pName;
            if (string.IsNullOrEmpty(pName))
                return "";
            // String.Replace removes every occurrence of each suffix, not only one at the end.
            foreach (string s in replaceStrings)
                ret = ret.Replace(s, "");

            return ret;
        }

        /// <summary>
        /// Power-on records use the same field layout: counter at index 1, amount at index 2.
        /// </summary>
        private static PowerOnOffCounterMeasure ParsePowerOnOffMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new PowerOnOffCounterMeasure()
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        private static VoidModeCancelMeasure ParseVoidModeCancelMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new VoidModeCancelMeasure()
            {
                CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Fed by the charge/discount gross amount content type. It carries only a counter and an
        /// amount, with no percent or scope.
        /// </summary>
        private static TotalChargeDiscountMesaure ParseTotalChargeDiscountMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new TotalChargeDiscountMesaure()
            {
                CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        private static PromoMeasure ParsePromoMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new PromoMeasure()
            {
                CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Returns null, and so adds nothing, unless the record has exactly three content fields.
        /// </summary>
        private static WasteMeasure ParseWasteMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Content == null || pRecord.Content.Count != 3)
                return null;

            decimal counterReceiptLevel = pRecord.Content.GetContentAsDecimal(1);
            decimal value = pRecord.Content.GetContentAsDecimal(2);

            // The counter is read as a decimal and cast to int, which cuts off any fraction: 3.9
            // becomes 3.
            return new WasteMeasure((int) counterReceiptLevel, value);
        }

        /// <summary>
        /// The field layout depends on how many content fields the record has. Any count other than
        /// 1, 2 or 3 returns a measure with no fields set.
        /// </summary>
        private static PositivePluMeasure ParsePositivePluTotal(P1P2BasedRecord pRecord)
        {
            PositivePluMeasure measure = new PositivePluMeasure();

            // With one field it is the counter. With two fields they are counter and amount. With
            // three fields the usual name, counter, amount layout applies.
            if (pRecord.Content.Count==1)
            {
                measure.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(0);
            }
            else
            if (pRecord.Content.Count == 2)
            {
                measure.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(0);
                measure.Value = pRecord.Content.GetContentAsDecimal(1);
            } else
            if (pRecord.Content.Count == 3)
            {
                measure.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1);
                measure.Value = pRecord.Content.GetContentAsDecimal(2);
            }

            return measure;
        }

        /// <summary>
        /// Any exception while reading or building gives null, so Convert adds nothing for a
        /// malformed record instead of stopping.
        /// </summary>
        private static AdjustedTotalMeasure ParseAdjustedTotalMeasure(P1P2BasedRecord pRecord)
        {
            try
            {
                return new AdjustedTotalMeasure(pRecord.Content.GetContentAsInt(1), pRecord.Content.GetContentAsDecimal(2));
            }
            catch (Exception)
            {
                return null;
            }
        }


        /// <summary>
        /// Ensures every tax ID with a sales measure also has a gross measure. A missing gross
        /// measure is copied from the sales measure's value, tax ID and rate.
        /// </summary>
        private static void CalculateGrossPerTaxrateMeasures(FinancialReport pReport)
        {
            if (pReport == null)
                throw new ArgumentNullException(nameof(pReport));

            // Collects the report's measures of the per-taxrate sales type through
            // GetMeasuresByType.
            MeasureList taxSales = pReport.Measures.GetMeasuresByType(typeof(ASingleTaxrateSalesMeasure));

            if (taxSales!=null)
            {
                foreach (AMeasure measure in taxSales)
                {
                    ASingleTaxrateSalesMeasure taxSalesMeasure = measure as ASingleTaxrateSalesMeasure;
                    // A gross measure parsed from the record keeps precedence. Only when
                    // GrossMeasureExistsByID reports none for this tax ID is one derived. For
                    // example, tax 2 sales of 100.00 with no gross record add a gross measure of
                    // 100.00 for tax 2.
                    if (!pReport.GrossMeasureExistsByID(taxSalesMeasure.TaxID))
                    {
                        var grossMeasure = new SingleTaxrateGrossAmountMeasure()
                        {
                            Value = measure.Value,
                            TaxID = taxSalesMeasure.TaxID,
                            Rate = taxSalesMeasure.Rate,
                        };

                        pReport.Measures.Add(grossMeasure);
                    }
                }
            }
        }

        /// <summary>
        /// Shares known tax rates among measures of the same tax ID. Rates come from the tax amount
        /// measures, whose rate is parsed from the name text, and are copied to sales, net and
        /// gross measures that have rate 0.
        /// </summary>
        private static void SetTaxrateOfFinancialReport(FinancialReport pReport)
        {
            MeasureList taxMeasures = pReport.Measures.GetMeasuresByType(typeof(ASingleTaxrateMeasure));

            // Maps tax ID to the first non-zero rate found for it. Later measures with the same ID
            // and a different rate do not replace it.
            Dictionary<int, decimal> taxIds = new Dictionary<int, decimal>();

            foreach (AMeasure measure in taxMeasures)
            {
                ASingleTaxrateMeasure taxMeasure = measure as ASingleTaxrateMeasure;

                // Tax ID 0 never enters the map, so measures without a tax ID are never given a
                // rate here.
                if (taxMeasure.TaxID != default(int)
                    &&
                    taxMeasure.Rate != 0
                    )
                {
                    if (!taxIds.ContainsKey(taxMeasure.TaxID))
                        taxIds.Add(taxMeasure.TaxID, taxMeasure.Rate);
                }
            }

            // Second pass: a measure with rate 0 takes the mapped rate of its tax ID. For example,
            // a tax amount measure with ID 1 and rate 7 gives rate 7 to a sales measure with ID 1
            // and rate 0. Measures that already have a rate are left unchanged.
            foreach (AMeasure measure in taxMeasures)
            {
                ASingleTaxrateMeasure taxMeasure = measure as ASingleTaxrateMeasure;

                if (
                    taxMeasure.Rate == 0
                    && taxIds.ContainsKey(taxMeasure.TaxID)
                    )
                {
                    taxMeasure.Rate = taxIds[taxMeasure.TaxID];
                }
            }

        }

        /// <summary>
        /// Reads amount from index 2 and the position-level counter from index 1 as a decimal.
        /// </summary>
        private static NegativePluTotalMeasure ParseNegativePluTotal(P1P2BasedRecord pRecord)
        {
            var measure = new NegativePluTotalMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1)
            };
            return measure;
        }

        private static GrossSalesMeasure ParseGrossSalesMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new GrossSalesMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1)
            };
            return measure;
        }

        private static ReceiptCancelMeasure ParseReceiptCancelMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new ReceiptCancelMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterReceiptLevel = pRecord.Content.GetContentAsDecimal(1)
            };
            return measure;
        }

        /// <summary>
        /// The name at index 0 is read but not stored. Only the counter and the amount end up on
        /// the measure.
        /// </summary>
        private static NetSalesTotalMeasure ParseNetSalesTotalMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new NetSalesTotalMeasure();
            string name = pRecord.Content.GetContentAsString(0);
            decimal counterReceiptLevel = pRecord.Content.GetContentAsDecimal(1);
            decimal value = pRecord.Content.GetContentAsDecimal(2);

            measure.CounterReceiptLevel = counterReceiptLevel;
            measure.Value = value;

            return measure;
        }
        /// <summary>
        /// Sets tax ID from the caller, 1 to 4, and leaves Rate at its default.
        /// SetTaxrateOfFinancialReport later fills the rate from a tax amount measure with the same
        /// ID.
        /// </summary>
        private static SingleTaxrateSalesAmountMeasure ParseTaxSalesMeasure(P1P2BasedRecord pRecord, Int32 pI)
        {
            var measure = new SingleTaxrateSalesAmountMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            string name = pRecord.Content.GetContentAsString(0);
            decimal counterReceiptLevel = pRecord.Content.GetContentAsDecimal(1);
            measure.CounterReceiptLevel = counterReceiptLevel;
            // The tax ID comes from pI, not from the name text.
            measure.TaxID = pI;

            return measure;
        }

        /// <summary>
        /// Pay-in and pay-out keep the record's name text as IndividualName, along with counter and
        /// amount.
        /// </summary>
        private static PayoutMeasure ParsePayoutMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new PayoutMeasure()
            {
                IndividualName = pRecord.Content.GetContentAsString(0),
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        private static PayinMeasure ParsePayinMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new PayinMeasure()
            {
                IndividualName = pRecord.Content.GetContentAsString(0),
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Counter comes from index 1 as an int and amount from index 2.
        /// </summary>
        private static TotalDrawerValueMeasure ParseTotalDrawerValueMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new TotalDrawerValueMeasure()
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        private static NoSaleMeasure ParseNoSaleMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new NoSaleMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1)
            };
            return measure;
        }

        private static GrossTotalMeasure ParseTotalGrossMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new GrossTotalMeasure()
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Builds a EUR cash-in-drawer measure with counter and amount from indexes 1 and 2.
        /// Convert sends cash in-drawer records to ParseAnyPaymentTypeInDrawerMeasure instead.
        /// </summary>
        private static CashInDrawerMeasure ParseCashInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new CashInDrawerMeasure(CurrencyRepo.GetByCode(CurrencyCode.EUR), 0, 0m)
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Sets only counter and amount. No name or cash flow type is taken from the record here.
        /// </summary>
        private static GenericPaymentTypeMeasure ParseCashPaymentMeasure(P1P2BasedRecord pRecord)
        {
            var measure = new GenericPaymentTypeMeasure()
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }

        /// <summary>
        /// Instant cancellations use the position-level counter from index 1.
        /// </summary>
        private static InstantCancelMeasure ParseInstantCancelMeasure(P1P2BasedRecord pRecord)
        {
            var counterPositionLevel = pRecord.Content.GetContentAsInt(1);
            var value = pRecord.Content.GetContentAsDecimal(2);
            return new InstantCancelMeasure()
            {
                CounterPositionLevel = counterPositionLevel,
                Value = value
            };
        }

        private static TotalTurnoverMeasure ParseTotalTurnoverMesaure(P1P2BasedRecord pRecord)
        {
            var measure = new TotalTurnoverMeasure()
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
            return measure;
        }
        /// <summary>
        /// Derives the rate from the first run of digits in the name. For example, "VAT 7%" gives
        /// 7, and "5.5%" gives 5 because only the first run of digits is used.
        /// </summary>
        private static SingleTaxrateTaxAmountMeasure ParseTaxAmountMeasure(P1P2BasedRecord pRecord, Int32 pTaxID)
        {
            var measure = new SingleTaxrateTaxAmountMeasure();
            measure.Value = pRecord.Content.GetContentAsDecimal(2);
            string name = pRecord.Content.GetContentAsString(0);
            decimal rate = 0m;

            try
            {
                // A name without digits makes int.Parse fail on the empty match. The empty catch
                // then leaves rate at 0, so SetTaxrateOfFinancialReport has no rate from this
                // measure.
                rate = GetTaxrateFromString(name);
            }
            catch
            {
            }
            measure.Rate = rate;
            measure.TaxID = pTaxID;
            // The tax ID is read from the name only when the caller passes 0. Convert passes 1 to
            // 4, so it comes from the content type there.
            if (measure.TaxID == 0)
            {
                try
                {
                    measure.TaxID = GetTaxIDFromString(name);
                }
                catch
                {
                }
            }

            return measure;
        }

        /// <summary>
        /// Returns 0 for null or empty text. Otherwise it parses the first run of digits as an int.
        /// </summary>
        private static decimal GetTaxrateFromString(string pNameAsString)
        {
            if (!string.IsNullOrEmpty(pNameAsString))
            {
                // Regex.Match gives an empty Value when no digit is present. int.Parse then throws
                // FormatException, and a digit run beyond the int range throws OverflowException;
                // both reach the caller.
                var result = Regex.Match(pNameAsString, @"\d+").Value;
                return int.Parse(result);
            }
            return 0;
        }

        /// <summary>
        /// Stores amount and tax ID, and sets no rate. The rate comes later from
        /// SetTaxrateOfFinancialReport.
        /// </summary>
        private static SingleTaxrateNetAmountMeasure ParseNetAmountMeasure(P1P2BasedRecord pRecord, Int32 pTaxID)
        {
            var measure = new SingleTaxrateNetAmountMeasure();
            measure.Value = pRecord.Content.GetContentAsDecimal(2);
            string name = pRecord.Content.GetContentAsString(0);
            measure.TaxID = pTaxID;
            if (measure.TaxID == 0)
            {
                measure.TaxID = GetTaxIDFromString(name);
            }

            return measure;
        }

        /// <summary>
        /// Same layout as ParseNetAmountMeasure. Unlike ParseTaxAmountMeasure, the tax ID lookup
        /// from the name is not wrapped in a try, so a name without digits would throw there when
        /// pTaxID is 0.
        /// </summary>
        private static SingleTaxrateGrossAmountMeasure ParseTaxrateGrossMeasure(P1P2BasedRecord pRecord, Int32 pTaxID)
        {
            var measure = new SingleTaxrateGrossAmountMeasure();
            measure.Value = pRecord.Content.GetContentAsDecimal(2);
            string name = pRecord.Content.GetContentAsString(0);
            measure.TaxID = pTaxID;
            if (measure.TaxID == 0)
            {
                measure.TaxID = GetTaxIDFromString(name);
            }

            return measure;
        }
        /// <summary>
        /// Same digit rule as GetTaxrateFromString but returns an int tax ID. For example, "TAX 3"
        /// gives 3.
        /// </summary>
        private static Int32 GetTaxIDFromString(string pString)
        {
            if (!string.IsNullOrEmpty(pString))
            {
                var result = Regex.Match(pString, @"\d+").Value;
                return int.Parse(result);
            }
            return 0;
        }

        /// <summary>
        /// Handles only percent-type charge/discount lines. Counter comes from index 1, amount from
        /// index 2, and the number parsed from the name text at index 0 goes into the measure's
        /// constructor.
        /// </summary>
        private static ChargeDiscountMeasure ParseChargeDiscountMesaure(P1P2BasedRecord pRecord)
        {
            ChargeDiscountMeasure measure = null;

            var content = pRecord.Content.GetContentAsString(0);
            // The number is parsed before the percent check, so it runs for every record that
            // reaches this method.
            int intValue = ConvertHelper.ParseNumberFromString(content);
            int counterPositionLevel = pRecord.Content.GetContentAsInt(1);
            Decimal value = pRecord.Content.GetContentAsDecimal(2);

            // The scope cannot be told from the record and is set to Unknown. The value type is
            // always Percent, because only texts with a percent sign get this far.
            if (content.Contains("%"))
            {
                measure = new ChargeDiscountMeasure(counterPositionLevel, value, intValue)
                {
                    Scope = JournalModels.Combined.StandardJournal.Current.General.ChargeDiscountScope.Unknown,
                    ValueType = JournalModels.Combined.StandardJournal.Current.General.ChargeDiscountValueType.Percent
                };

            }
            // Null when the text has no percent sign. Convert then adds nothing for this record.
            return measure;
        }

        /// <summary>
        /// The grand total uses the receipt-level counter from index 1 as an int and the amount
        /// from index 2.
        /// </summary>
        private static GrandTotalMeasure ParseGtMeasure(P1P2BasedRecord pRecord)
        {
            return new GrandTotalMeasure
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1)
            };
        }
    }
}
