/*
 * Builds a FinancialReport from a header record paired with its list of P1/P2-classified records,
 * for a given report mode and interval. Convert walks the list and keeps only records of the
 * financial X/Z report types. It dispatches each one on its P2 content type to a private parser
 * that reads the record's positional content fields, usually a name in field 0, a counter in field
 * 1 and an amount in field 2. Parsed measures that carry a value are added to the report's
 * MeasureList. Afterwards, tax rates are shared between measures with the same tax ID and missing
 * per-rate gross measures are derived from sales measures. Finally, a Z report with interval 1 is
 * flagged as not closing when it lacks a report ID or measures.
 */
namespace Common_Journal.Converter.EjAll.SingleConverter.Report
{
    using System;
    using System.Collections.Generic;

    using Common_Journal.General.ISO;
    using Common_Journal.Helper;
    using Common_Journal.JournalModels.General.Extensions;
    using Common_Journal.JournalModels.P1P2BasedModel.Enum;
    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.General;
    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.ChargeDiscount;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Drawer;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.GrandTotal;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.List;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Payment;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Special;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.ByTaxrate;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.TaxMeasure.Total;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Cancel;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Plu;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Return;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Negative.Waste;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.Positive;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.Turnover.SalesNeutral.Promo;
    using Common_Journal.JournalModels.Tables.Cashflow;
    using Common_Journal.JournalModels.Tables.Report.General;

    public static class FinancialReportConverter
    {
        /// <summary>
        /// Accepts a record only when its record type is the X1, X2, Z1 or Z2 financial report or
        /// the Z1 training report; Convert ignores records of any other record type, whatever their
        /// content type.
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
        /// Returns a new report even when the record list is null or holds no usable records; then
        /// the measure list stays empty and only the post-processing below applies. The header
        /// record (the pair's key) is read only for its receipt number; every measure comes from
        /// the value list.
        /// </summary>
        public static FinancialReport Convert(
            KeyValuePair<P1P2BasedRecord, P1P2BasedRecordList> pHeaderContent,
            ReportMode pMode,
            int pInterval)
        {
            // ReportID is not set here, so it keeps its default until a ReportCounter record
            // supplies one; the closing check at the end treats a ReportID of 0 as no counter
            // having been seen.
            FinancialReport result = new FinancialReport()
                                         {
                                             ReportMode = pMode,
                                             ReportInterval = pInterval,
                                             Measures = new MeasureList()
                                         };
            if (pHeaderContent.Key.GetReceiptNumber() == 263)
            {
                Console.WriteLine();
            }

            // A null list skips the loop and goes straight to the post-processing below.
            if (pHeaderContent.Value != null)
            {
                foreach (P1P2BasedRecord record in pHeaderContent.Value)
                {
                    // Null entries in the list are skipped instead of failing the whole report.
                    if (record != null)
                    {
                        RecordClassification recordClassification = record.Classification;
                        if (IsFinancialReport(record))
                        {
                            // Records whose P1 byte equals 0xfe are dropped before their content
                            // type is looked at.
                            if (recordClassification.P1 == 0xfe)
                            {
                                continue;
                            }
                            
                            // Stays null for branches that only set report fields, such as the
                            // report counter; the null branch at the end then adds nothing for
                            // that record.
                            AMeasure measure = null;
                            // The chain compares the content type in order and the first matching
                            // branch decides; branches that continue skip the record without
                            // creating a measure.
                            if (recordClassification.ContentType == P2ContentType.ReportCounter)
                            {
                                // The report number is read from field 0 as a long; if several
                                // counter records appear, the last one wins.
                                result.ReportID = record.Content.GetContentAsLong(0);
                            }
                            else if (recordClassification.ContentType == P2ContentType.ChargeDiscountGrossAmountMeasure)
                            {
                                measure = ParseTotalChargeDiscountMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.ChargeDiscountMeasure)
                            {
                                // Only names containing a percent sign yield a measure here; any
                                // other name returns null and nothing is added.
                                measure = ParseChargeDiscountMesaure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.Tax1Sales)
                            {
                                // The four tax-sales, gross, net and tax-amount content types each
                                // pass a fixed tax ID of 1 to 4 into a shared parser, so the ID
                                // comes from the content type and not from the record text.
                                measure = ParseTaxSalesMeasure(record, 1);
                            }
                            else if (recordClassification.ContentType == P2ContentType.Tax2Sales)
                            {
                                measure = ParseTaxSalesMeasure(record, 2);
                            }
                            else if (recordClassification.ContentType == P2ContentType.Tax3Sales)
                            {
                                measure = ParseTaxSalesMeasure(record, 3);
                            }
                            else if (recordClassification.ContentType == P2ContentType.Tax4Sales)
                            {
                                measure = ParseTaxSalesMeasure(record, 4);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NetSalesTotal)
                            {
                                measure = ParseNetSalesTotalMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrossSalesMeasure)
                            {
                                measure = ParseGrossSalesMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrandTotalMeasure)
                            {
                                measure = ParseGtMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrossMeasureTax1)
                            {
                                // CalculateGrossPerTaxrateMeasures later adds a derived gross
                                // measure only for tax IDs for which GrossMeasureExistsByID
                                // reports none, so gross records parsed here are used in
                                // preference to derived ones.
                                measure = ParseTaxrateGrossMeasure(record, 1);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrossMeasureTax2)
                            {
                                measure = ParseTaxrateGrossMeasure(record, 2);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrossMeasureTax3)
                            {
                                measure = ParseTaxrateGrossMeasure(record, 3);
                            }
                            else if (recordClassification.ContentType == P2ContentType.GrossMeasureTax4)
                            {
                                measure = ParseTaxrateGrossMeasure(record, 4);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NetAmountMesaureTax1)
                            {
                                measure = ParseNetAmountMeasure(record, 1);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NetAmountMesaureTax2)
                            {
                                measure = ParseNetAmountMeasure(record, 2);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NetAmountMesaureTax3)
                            {
                                measure = ParseNetAmountMeasure(record, 3);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NetAmountMesaureTax4)
                            {
                                measure = ParseNetAmountMeasure(record, 4);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TaxAmountMeasureTax1)
                            {
                                // Tax-amount records are the ones whose rate is parsed from the
                                // digits in their name; SetTaxrateOfFinancialReport later copies
                                // that rate to other measures returned for ASingleTaxrateMeasure
                                // with the same tax ID.
                                measure = ParseTaxAmountMeasure(record, 1);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TaxAmountMeasureTax2)
                            {
                                measure = ParseTaxAmountMeasure(record, 2);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TaxAmountMeasureTax3)
                            {
                                measure = ParseTaxAmountMeasure(record, 3);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TaxAmountMeasureTax4)
                            {
                                measure = ParseTaxAmountMeasure(record, 4);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TotalTurnoverMeasure)
                            {
                                measure = ParseTotalTurnoverMesaure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.InstantCancelMeasure)
                            {
                                measure = ParseInstantCancelMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CashPayment)
                            {
                                // Cash, card and credit payments and credit sales all go through
                                // one parser, which picks the cash-flow type from the content type
                                // and strips the sales suffix from the name.
                                measure = ParseAnySalesMeasureByPaymentType(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CardPayment)
                            {
                                measure = ParseAnySalesMeasureByPaymentType(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CashInDrawerMeasure)
                            {
                                // Cash and credit in-drawer records share a parser that strips the
                                // in-drawer suffix from the name; check in-drawer records below go
                                // straight to CreateInDrawerMeasure and keep their raw name.
                                measure = ParseAnyPaymentTypeInDrawerMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CreditInDrawerMeasure)
                            {
                                measure = ParseAnyPaymentTypeInDrawerMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TotalGrossMeasure)
                            {
                                measure = ParseTotalGrossMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NoSalesMeasure)
                            {
                                measure = ParseNoSaleMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TotalDrawerValueMeasure)
                            {
                                measure = ParseTotalDrawerValueMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.PayInMeasure)
                            {
                                measure = ParsePayinMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.PayoutMeasure)
                            {
                                measure = ParsePayoutMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.WasteMeasure)
                            {
                                measure = ParseWasteMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.PromoMeasure)
                            {
                                measure = ParsePromoMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.AdjustedTotal)
                            {
                                measure = ParseAdjustedTotalMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.PositivePluTotal)
                            {
                                measure = ParsePositivePluTotal(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.NegativePluTotal)
                            {
                                measure = ParseNegativePluTotal(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TotalCashMeasure
                                     || recordClassification.ContentType == P2ContentType.UnknownAdditionalInfoContent)
                            {
                                // These content types are recognised but carry nothing the report
                                // keeps, so they are skipped without creating a measure.
                                continue;
                            }
                            else if (recordClassification.ContentType == P2ContentType.ECRPowerOn)
                            {
                                measure = ParsePowerOnOffMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.VoidModeCancelMeasure)
                            {
                                measure = ParseVoidModeCancelMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.ReceiptCancelMeasure)
                            {
                                measure = ParseReceiptCancelMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.TaxFreeMeasure)
                            {
                                measure = ParseTaxFreeMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.ReturnAmountMeasure)
                            {
                                measure = ParseReturnAmountMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CheckPayment)
                            {
                                // Check payments bypass ParseAnySalesMeasureByPaymentType, so
                                // IndividualPaymentTypeName is not set and the name is passed
                                // unstripped to the constructor.
                                measure = CreatePaymentTypeMeasure(record, recordClassification.ContentType);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CheckInDrawerMeasure)
                            {
                                measure = CreateInDrawerMeasure(record, recordClassification.ContentType);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CreditSalesMeasure)
                            {
                                measure = ParseAnySalesMeasureByPaymentType(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.AduactionMeasure)
                            {
                                // Recognised and skipped with no measure created.
                                continue;
                            }
                            else if (recordClassification.ContentType == P2ContentType.CreditPayment)
                            {
                                measure = ParseAnySalesMeasureByPaymentType(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.CommunicationEnd 
                                || recordClassification.ContentType == P2ContentType.PercentualChargeDiscountOnItem)
                            {
                                continue;
                            }
                            else if (recordClassification.ContentType == P2ContentType.ForeignCurrencyPaymentMeasure)
                            {
                                // This parser reads fields only when the record has exactly three
                                // content fields.
                                measure = ParseForeignCurrencyPaymentMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.RowCancelMeasure 
                                || recordClassification.ContentType == P2ContentType.ElectronicCashSalesMeasure)
                            {
                                // ElectronicCashSalesMeasure is skipped here even though
                                // GetCashflowTypeByP2 has a mapping for it.
                                continue;
                            }
                            else if (recordClassification.ContentType == P2ContentType.TrainingTotalMeasure)
                            {
                                measure = ParseTrainingTotalMeasure(record);
                            }
                            else if (recordClassification.ContentType == P2ContentType.ForeignCurrencyInDrawerMeasure)
                            {
                                // The resulting measure is filtered below on its foreign amount
                                // instead of on HasAnyValue.
                                measure = ParseForeignCurrencyInDrawerMeasure(record);
                            }
                            else
                            {
                                // Content types not listed above end here: an empty console line
                                // is written and the record is skipped.
                                Console.WriteLine();
                                continue;
                            }

                            if (measure != null)
                            {
                                // Foreign-currency drawer measures are kept only when their
                                // foreign amount is non-zero, and the HasAnyValue test below is
                                // not applied to them. Every other measure is dropped when
                                // HasAnyValue reports no value.
                                if (measure is ForeignCurrencyInDrawerMeasure)
                                {
                                    var fcm = measure as ForeignCurrencyInDrawerMeasure;
                                    if (fcm.AmountInForeignCurrency == 0)
                                    {
                                        continue;
                                    }
                                }
                                else if (!measure.HasAnyValue())
                                {
                                    continue;
                                }

                                // Measures are added in record order and are not merged, so two
                                // records of the same content type give two measures.
                                result.Measures.Add(measure);
                            }
                            else
                            {
                                // Reached when a parser returns null: a charge-discount name
                                // without '%', a waste record without exactly three fields, an
                                // adjusted-total record whose parsing threw, or a payment or
                                // drawer record with null classification or content.
                                Console.WriteLine();
                            }
                        }
                    }
                }
            }

            // The order matters. Rates are shared first, so gross measures derived in the next
            // step copy the Rate their sales measure holds after sharing. TryPresumeTaxrates then
            // runs over the report, including those derived measures.
            SetTaxrateOfFinancialReport(result);
            CalculateGrossPerTaxrateMeasures(result);

            result.TryPresumeTaxrates();

            // Only a Z report with interval 1 is checked for being a closing report; X reports and
            // other intervals are never flagged here.
            if (result.ReportMode == ReportMode.Z && result.ReportInterval == 1)
            {
                // ReportID 0 means no ReportCounter record set a non-zero number, for example when
                // the counter record was dropped by the 0xfe check. The ID test runs first, so a
                // report lacking both ID and measures gets only the ID note.
                if (result.ReportID == 0)
                {
                    result.IsNotClosingReport = true;
                    result.AddNote(Common_Journal.JournalModels.General.NoteSender.Interpreter, "Set financial report to unclosed, because it has no reportID");
                }
                else if (!result.HasAnyMeasures())
                {
                    result.IsNotClosingReport = true;
                    result.AddNote(Common_Journal.JournalModels.General.NoteSender.Interpreter, "Set financial report to unclosed, because there are no measures on it");
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a drawer measure directly from the raw fields: the name from field 0, the counter
        /// from field 1 as int and the amount from field 2. The cash-flow type comes from
        /// GetCashflowTypeByP2, which throws for unmapped types; its callers here pass only check
        /// and credit in-drawer types.
        /// </summary>
        private static GenericDrawerStateMeasure CreateInDrawerMeasure(P1P2BasedRecord record, P2ContentType contentType)
        {
            string p2ContentAsString = record.Content.GetContentAsString(0);
            int p2ContentAsInt = record.Content.GetContentAsInt(1);
            decimal p2ContentAsDecimal = record.Content.GetContentAsDecimal(2);

            var cfType = GetCashflowTypeByP2(contentType);
            GenericDrawerStateMeasure cim = new GenericDrawerStateMeasure(p2ContentAsString, cfType, p2ContentAsInt, p2ContentAsDecimal);
            return cim;
        }

        /// <summary>
        /// Same field layout as CreateInDrawerMeasure but producing a payment-type measure; Convert
        /// uses it only for check payments, which GetCashflowTypeByP2 maps to Check.
        /// </summary>
        private static GenericPaymentTypeMeasure CreatePaymentTypeMeasure(P1P2BasedRecord record, P2ContentType contentType)
        {
            string p2ContentAsString = record.Content.GetContentAsString(0);
            int p2ContentAsInt = record.Content.GetContentAsInt(1);
            decimal p2ContentAsDecimal = record.Content.GetContentAsDecimal(2);

            CashFlowType cfType = GetCashflowTypeByP2(contentType);
            GenericPaymentTypeMeasure cim = new GenericPaymentTypeMeasure(p2ContentAsString, cfType, p2ContentAsInt, p2ContentAsDecimal);
            return cim;
        }

        #region Payment Types

        /// <summary>
        /// Returns null when the record, its classification or its content is null. The constructor
        /// receives 0 for counter and amount, and the initializer then sets Value from field 2 and
        /// CounterReceiptLevel from field 1, both read as decimal. IndividualPaymentTypeName is the
        /// field 0 name with " VK" removed, so "XYZ VK" becomes "XYZ".
        /// </summary>
        private static APaymentTypeMeasure ParseAnySalesMeasureByPaymentType(P1P2BasedRecord pRecord)
        {
            if (pRecord != null && pRecord.Classification != null && pRecord.Content != null)
            {
                var p2Content = pRecord.Classification.ContentType;
                RecordContent content = pRecord.Content;
                CashFlowType cfType = GetCashflowTypeByP2(p2Content);
                string p2ContentAsString = content.GetContentAsString(0);

                APaymentTypeMeasure apm = new GenericPaymentTypeMeasure(p2ContentAsString, cfType, 0, 0)
                {
                    IndividualPaymentTypeName = GetPaymentTypeNameFromSalesMeasureName(p2ContentAsString),
                    Value = content.GetContentAsDecimal(2),
                    CounterReceiptLevel = content.GetContentAsDecimal(1)
                };
                return apm;
            }

            return null;
        }

        /// <summary>
        /// Maps payment-related content types to a cash-flow type. Cash sales and cash payment map
        /// to Cash; credit sales, credit payment and credit in drawer to Credit. Electronic cash
        /// sales and card payment map to ElectronicCash, and check payment and check in drawer to
        /// Check. Any other type throws ArgumentOutOfRangeException, so callers must pass only
        /// these.
        /// </summary>
        private static CashFlowType GetCashflowTypeByP2(P2ContentType pP2)
        {
            if (pP2 == P2ContentType.CashSalesMeasure || pP2 == P2ContentType.CashPayment)
            {
                return CashFlowType.Cash;
            }

            if (pP2 == P2ContentType.CreditSalesMeasure)
            {
                return CashFlowType.Credit;
            }

            if (pP2 == P2ContentType.ElectronicCashSalesMeasure)
            {
                return CashFlowType.ElectronicCash;
            }

            if (pP2 == P2ContentType.CheckPayment)
            {
                return CashFlowType.Check;
            }

            if (pP2 == P2ContentType.CreditPayment)
            {
                return CashFlowType.Credit;
            }

            if (pP2 == P2ContentType.CheckInDrawerMeasure)
            {
                return CashFlowType.Check;
            }

            if (pP2 == P2ContentType.CreditInDrawerMeasure)
            {
                return CashFlowType.Credit;
            }

            if (pP2 == P2ContentType.CardPayment)
            {
                return CashFlowType.ElectronicCash;
            }

            throw new ArgumentOutOfRangeException("pP2");
        }

        /// <summary>
        /// Null or empty names give an empty string. Otherwise every occurrence of the listed
        /// suffix is removed, not only a trailing one, so "A VK B VK" becomes "A B".
        /// </summary>
        private static string GetPaymentTypeNameFromSalesMeasureName(string pName)
        {

            // NONTRANSLATABLE IN VALUES
            List<string> delimeters = new List<string> { " VK" };



            string workingString = pName;
            if (string.IsNullOrEmpty(pName)) {
                return "";
            }

            foreach (string delimeter in delimeters)
            {
                workingString = workingString.Replace(delimeter, "");
            }

            return workingString;
        }
        #endregion

        #region In Drawer Measures

        /// <summary>
        /// Creates the foreign currency by name from field 0, with an Unknown currency code, tied
        /// to the domestic currency from CreateDomesticCurrency. The foreign amount comes from
        /// field 2 and goes into AmountInForeignCurrency, while the constructor receives 0 for its
        /// two numeric arguments and field 1 is not read. Convert drops the result when that amount
        /// is 0.
        /// </summary>
        private static ForeignCurrencyInDrawerMeasure ParseForeignCurrencyInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            Currency domesticCurrency = CreateDomesticCurrency();
            string foreignCurrencyString = pRecord.Content.GetContentAsString(0);
            decimal foreignCurrencyAmount = pRecord.Content.GetContentAsDecimal(2);
            ForeignCurrency fc = new ForeignCurrency(domesticCurrency)
            {
                Name = foreignCurrencyString,
                CurrencyCode = CurrencyCode.Unknown
            };

            ForeignCurrencyInDrawerMeasure fcm = new ForeignCurrencyInDrawerMeasure(fc, 0, 0) { AmountInForeignCurrency = foreignCurrencyAmount };
            return fcm;
        }

        #endregion

        #region Payment Types

        /// <summary>
        /// The domestic currency is fixed to the EUR entry of CurrencyRepo.
        /// </summary>
        private static Currency CreateDomesticCurrency()
        {
            return CurrencyRepo.GetByCode(CurrencyCode.EUR);
        }

        /// <summary>
        /// Tax-free turnover is stored as a gross amount with Rate 0 and the field 2 value; no
        /// TaxID is assigned here.
        /// </summary>
        private static SingleTaxrateGrossAmountMeasure ParseTaxFreeMeasure(P1P2BasedRecord pRecord)
        {
            return new SingleTaxrateGrossAmountMeasure()
            {
                Rate = 0,
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
        }

        /// <summary>
        /// Fields are read only when the record has exactly three content fields. Otherwise an
        /// empty measure with no currency or value is returned, and Convert keeps it only if
        /// HasAnyValue reports a value. The currency is looked up by the name in field 0, so its
        /// result depends on CurrencyRepo's handling of that name.
        /// </summary>
        private static ForeignCurrncyPaymentMeasure ParseForeignCurrencyPaymentMeasure(P1P2BasedRecord pRecord)
        {
            ForeignCurrncyPaymentMeasure fcpm = new ForeignCurrncyPaymentMeasure();
            if (pRecord != null && pRecord.Content != null && pRecord.Content.Count == 3)
            {
                var nameOfCurrency = pRecord.Content.GetContentAsString(0);
                Currency cur = CurrencyRepo.GetCurrencyByName(nameOfCurrency);

                fcpm.Currency = cur;
                fcpm.Value = pRecord.Content.GetContentAsDecimal(2);
            }

            return fcpm;
        }

        #endregion

        #region Turnover Measures

        #region Turnover Positive

        /// <summary>
        /// Follows the same three-field rule as the foreign-currency payment parser: the counter
        /// comes from field 1 and the amount from field 2, both as decimal. Any other field count
        /// gives an empty measure.
        /// </summary>
        private static TrainingTurnoverMeasure ParseTrainingTotalMeasure(P1P2BasedRecord pRecord)
        {
            TrainingTurnoverMeasure ttm = new TrainingTurnoverMeasure();

            if (pRecord != null && (pRecord.Content != null && pRecord.Content.Count == 3))
            {
                ttm.CounterReceiptLevel = pRecord.Content.GetContentAsDecimal(1);
                ttm.Value = pRecord.Content.GetContentAsDecimal(2);
            }

            return ttm;
        }
        #endregion

        #region Turnover Negative

        /// <summary>
        /// Returns are counted at position level from field 1, with the amount from field 2.
        /// </summary>
        private static ReturnMeasure ParseReturnAmountMeasure(P1P2BasedRecord pRecord)
        {
            return new ReturnMeasure()
                       {
                           CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        /// <summary>
        /// Returns null when the record, classification or content is null. Cash in drawer gets a
        /// CashInDrawerMeasure in EUR with zero counter and amount, while check and credit in
        /// drawer go through CreateInDrawerMeasure. Name, amount and counter are then set from
        /// fields 0, 2 and 1, overwriting what the constructors received. Callers must pass one of
        /// these three types, because apm is dereferenced unconditionally below.
        /// </summary>
        private static ADrawerStateMeasure ParseAnyPaymentTypeInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord != null && pRecord.Classification != null && pRecord.Content != null)
            {
                var p2Content = pRecord.Classification.ContentType;
                RecordContent content = pRecord.Content;
                Currency currency = CurrencyRepo.GetByCode(CurrencyCode.EUR);
                ADrawerStateMeasure apm = null;

                if (p2Content == P2ContentType.CashInDrawerMeasure)
                {
                    apm = new CashInDrawerMeasure(currency, 0, 0);
                }
                else if (p2Content == P2ContentType.CheckInDrawerMeasure)
                {
                    apm = CreateInDrawerMeasure(pRecord, p2Content);
                }
                else if (p2Content == P2ContentType.CreditInDrawerMeasure)
                {
                    apm = CreateInDrawerMeasure(pRecord, p2Content);
                }

                string p2ContentAsString = content.GetContentAsString(0);
                apm.IndividualPaymentTypeName = GetPaymentTypeNameFromInDrawerMeasureName(p2ContentAsString);
                apm.Value = content.GetContentAsDecimal(2);
                apm.CounterReceiptLevel = content.GetContentAsInt(1);
                return apm;
            }

            return null;
        }

        /// <summary>
        /// Removes " IN LADE" and then "I.LADE" wherever they occur. Because the second has no
        /// leading space, "XYZ IN LADE" becomes "XYZ" but "XYZ I.LADE" becomes "XYZ " with the
        /// space kept.
        /// </summary>
        private static string GetPaymentTypeNameFromInDrawerMeasureName(string pName)
        {

            // NONTRANSLATABLE IN VALUES
            List<string> delimeters = new List<string> { " IN LADE", "I.LADE" };

            string workingString = pName;
            if (string.IsNullOrEmpty(pName)) {
                return "";
            }

            foreach (string delimeter in delimeters)
            {
                workingString = workingString.Replace(delimeter, "");
            }

            return workingString;
        }

        /// <summary>
        /// Power-on records are counted at receipt level from field 1, with the amount from field
        /// 2.
        /// </summary>
        private static PowerOnOffCounterMeasure ParsePowerOnOffMeasure(P1P2BasedRecord pRecord)
        {
            return new PowerOnOffCounterMeasure()
                       {
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        /// <summary>
        /// Void-mode cancellations are counted at position level, unlike receipt cancellations,
        /// which use receipt level.
        /// </summary>
        private static VoidModeCancelMeasure ParseVoidModeCancelMeasure(P1P2BasedRecord pRecord)
        {
            return new VoidModeCancelMeasure()
                       {
                           CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }
        #endregion

        #region ChargeDiscount
        /// <summary>
        /// Reads the counter at position level from field 1 and the discount total from field 2;
        /// there is no percent check here, unlike in ParseChargeDiscountMesaure.
        /// </summary>
        private static TotalChargeDiscountMesaure ParseTotalChargeDiscountMeasure(P1P2BasedRecord pRecord)
        {
            return new TotalChargeDiscountMesaure()
                       {
                           CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        #endregion

        #region SalesNeutral


        /// <summary>
        /// Promotions are counted at position level from field 1, with the amount from field 2.
        /// </summary>
        private static PromoMeasure ParsePromoMeasure(P1P2BasedRecord pRecord)
        {
            return new PromoMeasure()
                    {
                        CounterPositionLevel = pRecord.Content.GetContentAsInt(1),
                        Value = pRecord.Content.GetContentAsDecimal(2)
                    };
        }
        #endregion

        /// <summary>
        /// Returns null unless the record has exactly three content fields. Field 1 is read as
        /// decimal and cast to int, which drops any fraction, so 4.0 becomes 4; it is passed to the
        /// constructor with the field 2 amount.
        /// </summary>
        private static WasteMeasure ParseWasteMeasure(P1P2BasedRecord pRecord)
        {
            if (pRecord == null || pRecord.Content == null || pRecord.Content.Count != 3)
            {
                return null;
            }
            var filling = pRecord.Content.GetContentAsDecimal(1);
            var value = pRecord.Content.GetContentAsDecimal(2);
            WasteMeasure wasteMeasure = new WasteMeasure((int)filling, value);
            return wasteMeasure;
        }
        /// <summary>
        /// Field layout depends on the field count. With one field, only the counter is read, from
        /// field 0. With two fields, the counter comes from field 0 and the value from field 1;
        /// with three, from fields 1 and 2. Any other count returns an empty measure.
        /// </summary>
        private static PositivePluMeasure ParsePositivePluTotal(P1P2BasedRecord pRecord)
        {
            // The caller's HasAnyValue check decides whether a measure left at its defaults by an
            // unmatched field count is kept.
            PositivePluMeasure ppm = new PositivePluMeasure();
            if (pRecord.Content.Count == 1)
            {
                ppm.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(0);
            }
            else if (pRecord.Content.Count == 2)
            {
                ppm.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(0);
                ppm.Value = pRecord.Content.GetContentAsDecimal(1);
            }
            else if (pRecord.Content.Count == 3)
            {
                ppm.CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1);
                ppm.Value = pRecord.Content.GetContentAsDecimal(2);
            }

            return ppm;
        }

        /// <summary>
        /// Any exception from reading the fields or from the AdjustedTotalMeasure constructor is
        /// caught and null is returned, so Convert adds nothing for that record instead of aborting
        /// the whole report.
        /// </summary>
        private static AdjustedTotalMeasure ParseAdjustedTotalMeasure(P1P2BasedRecord pRecord)
        {
            AdjustedTotalMeasure atm;
            try
            {
                atm = new AdjustedTotalMeasure(pRecord.Content.GetContentAsInt(1), pRecord.Content.GetContentAsDecimal(2));
            }
            catch (Exception)
            {
                return null;
            }

            return atm;
        }
        #endregion

        /// <summary>
        /// For each per-rate sales measure whose tax ID has no gross measure according to
        /// GrossMeasureExistsByID, adds a gross measure with the same Value, TaxID and Rate. For
        /// example, a sales measure with TaxID 2 and value 100 and no gross record for ID 2 yields
        /// a gross measure with TaxID 2 and value 100. A null report throws ArgumentNullException.
        /// </summary>
        private static void CalculateGrossPerTaxrateMeasures(FinancialReport pReport)
        {
            if (pReport == null)
            {
                throw new ArgumentNullException("pReport");
            }

            MeasureList grossMeasures = pReport.Measures.GetMeasuresByType(typeof(ASingleTaxrateSalesMeasure));
            // A null result from GetMeasuresByType adds nothing.
            if (grossMeasures != null)
            {
                foreach (AMeasure measure in grossMeasures)
                {
                    ASingleTaxrateSalesMeasure sm = measure as ASingleTaxrateSalesMeasure;
                    if (!pReport.GrossMeasureExistsByID(sm.TaxID))
                    {
                        SingleTaxrateGrossAmountMeasure gam = new SingleTaxrateGrossAmountMeasure()
                                                                  {
                                                                      Value = measure.Value,
                                                                      TaxID = sm.TaxID,
                                                                      Rate = sm.Rate
                                                                  };
                        pReport.Measures.Add(gam);
                    }
                }
            }
        }

        /// <summary>
        /// Makes two passes over the per-rate measures. The first records, for each non-zero TaxID,
        /// the first non-zero Rate it meets, ignoring later different rates for that ID. The second
        /// gives that rate to each measure of the same ID whose Rate is 0. For example, measures
        /// with TaxID 1 and rates 19 and 0, in that order, both end with rate 19.
        /// </summary>
        private static void SetTaxrateOfFinancialReport(FinancialReport pReport)
        {
            MeasureList mlist = pReport.Measures.GetMeasuresByType(typeof(ASingleTaxrateMeasure));
            Dictionary<int, decimal> taxrateList = new Dictionary<int, decimal>();
            foreach (AMeasure m in mlist)
            {
                ASingleTaxrateMeasure atm = m as ASingleTaxrateMeasure;
                if (atm.TaxID != 0 && atm.Rate != 0 && !taxrateList.ContainsKey(atm.TaxID))
                {
                    taxrateList.Add(atm.TaxID, atm.Rate);
                }
            }

            foreach (AMeasure m in mlist)
            {
                ASingleTaxrateMeasure atm = m as ASingleTaxrateMeasure;
                // A TaxID of 0 never enters the table, so measures with TaxID 0 keep Rate 0.
                if (atm.Rate == 0 && taxrateList.ContainsKey(atm.TaxID))
                {
                    atm.Rate = taxrateList[atm.TaxID];
                }
            }
        }

        #region Plu

        /// <summary>
        /// Unlike most parsers here, this one reads the field 1 counter as a decimal; the amount
        /// comes from field 2.
        /// </summary>
        private static NegativePluTotalMeasure ParseNegativePluTotal(P1P2BasedRecord pRecord)
        {
            return new NegativePluTotalMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1)
            };
        }
        #endregion

        #region Tax Measrues

        #region Totals

        /// <summary>
        /// Gross sales are counted at position level from field 1, read as decimal, with the amount
        /// from field 2.
        /// </summary>
        private static GrossSalesMeasure ParseGrossSalesMeasure(P1P2BasedRecord pRecord)
        {
            return new GrossSalesMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterPositionLevel = pRecord.Content.GetContentAsDecimal(1)
            };
        }

        /// <summary>
        /// Receipt cancellations are counted at receipt level from field 1, read as decimal.
        /// </summary>
        private static ReceiptCancelMeasure ParseReceiptCancelMeasure(P1P2BasedRecord pRecord)
        {
            return new ReceiptCancelMeasure()
            {
                Value = pRecord.Content.GetContentAsDecimal(2),
                CounterReceiptLevel = pRecord.Content.GetContentAsDecimal(1)
            };
        }

        /// <summary>
        /// Only fields 1 and 2 end up in the measure: the receipt-level counter and the amount.
        /// </summary>
        private static NetSalesTotalMeasure ParseNetSalesTotalMeasure(P1P2BasedRecord pRecord)
        {
            NetSalesTotalMeasure nsm = new NetSalesTotalMeasure();
            string p2Content = pRecord.Content.GetContentAsString(0);
            decimal p3Content = pRecord.Content.GetContentAsDecimal(1);
            decimal value = pRecord.Content.GetContentAsDecimal(2);
            nsm.CounterReceiptLevel = p3Content;
            nsm.Value = value;
            return nsm;
        }

        /// <summary>
        /// TaxID is the caller's 1 to 4 and the counter comes from field 1 as decimal; no Rate is
        /// set here.
        /// </summary>
        private static SingleTaxrateSalesAmountMeasure ParseTaxSalesMeasure(P1P2BasedRecord pRecord, int pI)
        {
            SingleTaxrateSalesAmountMeasure ts = new SingleTaxrateSalesAmountMeasure();
            ts.Value = pRecord.Content.GetContentAsDecimal(2);
            string p2Content = pRecord.Content.GetContentAsString(0);
            decimal p3Content = pRecord.Content.GetContentAsDecimal(1);
            ts.CounterReceiptLevel = p3Content;
            ts.TaxID = pI;
            return ts;
        }

        /// <summary>
        /// Pay-outs are counted at receipt level from field 1, with the amount from field 2.
        /// </summary>
        private static PayoutMeasure ParsePayoutMeasure(P1P2BasedRecord pRecord)
        {
            return new PayoutMeasure
            {
                CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                Value = pRecord.Content.GetContentAsDecimal(2)
            };
        }

        /// <summary>
        /// Pay-ins use the same layout as pay-outs: the receipt-level counter from field 1 and the
        /// amount from field 2.
        /// </summary>
        private static PayinMeasure ParsePayinMeasure(P1P2BasedRecord pRecord)
        {
            return new PayinMeasure
                       {
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        /// <summary>
        /// The total drawer value is read with the receipt-level counter from field 1 and the
        /// amount from field 2.
        /// </summary>
        private static TotalDrawerValueMeasure ParseTotalDrawerValueMeasure(P1P2BasedRecord pRecord)
        {
            return new TotalDrawerValueMeasure()
                       {
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        /// <summary>
        /// No-sale openings are counted at receipt level from field 1; the amount comes from field
        /// 2.
        /// </summary>
        private static NoSaleMeasure ParseNoSaleMeasure(P1P2BasedRecord pRecord)
        {
            return new NoSaleMeasure()
                       {
                           Value = pRecord.Content.GetContentAsDecimal(2),
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1)
                       };
        }

        /// <summary>
        /// Handles the TotalGrossMeasure content type, producing a GrossTotalMeasure with the
        /// counter from field 1 and the amount from field 2.
        /// </summary>
        private static GrossTotalMeasure ParseTotalGrossMeasure(P1P2BasedRecord pRecord)
        {
            return new GrossTotalMeasure()
                       {
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }

        /// <summary>
        /// Builds a cash-in-drawer measure in EUR; the constructor receives zeros and the
        /// initializer sets the counter and amount from fields 1 and 2. Convert handles cash in
        /// drawer through ParseAnyPaymentTypeInDrawerMeasure instead.
        /// </summary>
        private static CashInDrawerMeasure ParseCashInDrawerMeasure(P1P2BasedRecord pRecord)
        {
            Currency cur = CurrencyRepo.GetByCode(CurrencyCode.EUR);

            CashInDrawerMeasure cim = new CashInDrawerMeasure(cur, 0, 0)
                                          {
                                              CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                                              Value = pRecord.Content.GetContentAsDecimal(2)
                                          };
            return cim;
        }

        /// <summary>
        /// Produces a payment measure with only a counter and an amount; no name or cash-flow type
        /// is set. Convert handles cash payments through ParseAnySalesMeasureByPaymentType instead.
        /// </summary>
        private static GenericPaymentTypeMeasure ParseCashPaymentMeasure(P1P2BasedRecord pRecord)
        {
            GenericPaymentTypeMeasure measure = new GenericPaymentTypeMeasure()
                                     {
                                         CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                                         Value = pRecord.Content.GetContentAsDecimal(2)
                                     };
            return measure;
        }

        /// <summary>
        /// Instant cancellations are counted at position level from field 1, read as int, with the
        /// amount from field 2.
        /// </summary>
        private static InstantCancelMeasure ParseInstantCancelMeasure(P1P2BasedRecord pRecord)
        {
            int p3Content = pRecord.Content.GetContentAsInt(1);
            decimal value = pRecord.Content.GetContentAsDecimal(2);
            InstantCancelMeasure icm = new InstantCancelMeasure()
            {
                CounterPositionLevel = p3Content,
                Value = value
            };
            return icm;
        }

        /// <summary>
        /// Total turnover is counted at receipt level from field 1, with the amount from field 2.
        /// </summary>
        private static TotalTurnoverMeasure ParseTotalTurnoverMesaure(P1P2BasedRecord pRecord)
        {
            return new TotalTurnoverMeasure()
                       {
                           CounterReceiptLevel = pRecord.Content.GetContentAsInt(1),
                           Value = pRecord.Content.GetContentAsDecimal(2)
                       };
        }
        #endregion

        #region By Taxrate

        /// <summary>
        /// The rate is the first run of digits in the field 0 name, so "A 19%" gives 19. TaxID is
        /// the caller's value and falls back to the name's digits only when it is 0, which Convert
        /// never passes. That fallback would take both ID and rate from the same digit run.
        /// </summary>
        private static SingleTaxrateTaxAmountMeasure ParseTaxAmountMeasure(P1P2BasedRecord pRecord, int pTaxID)
        {
            SingleTaxrateTaxAmountMeasure cm = new SingleTaxrateTaxAmountMeasure();
            cm.Value = pRecord.Content.GetContentAsDecimal(2);
            string p2Content = pRecord.Content.GetContentAsString(0);
            decimal p3Content = GetTaxrateFromString(p2Content);
            cm.Rate = p3Content;
            cm.TaxID = pTaxID;
            if (cm.TaxID == 0)
            {
                cm.TaxID = GetTaxIDFromString(p2Content);
            }

            return cm;
        }

        /// <summary>
        /// Null or empty text gives 0. Otherwise only the first run of digits is parsed as an int,
        /// so "7,5" gives 7. Text without digits gives an empty match, and int.Parse throws
        /// FormatException.
        /// </summary>
        private static decimal GetTaxrateFromString(string pNameAsString)
        {
            if (!string.IsNullOrEmpty(pNameAsString))
            {
                string number = System.Text.RegularExpressions.Regex.Match(pNameAsString, @"\d+").Value;
                return int.Parse(number);
            }

            return 0;
        }

        /// <summary>
        /// Takes the value from field 2 and the TaxID from the caller; unlike tax-amount records,
        /// no rate is read from the name.
        /// </summary>
        private static SingleTaxrateNetAmountMeasure ParseNetAmountMeasure(P1P2BasedRecord pRecord, int pTaxID)
        {
            SingleTaxrateNetAmountMeasure snam = new SingleTaxrateNetAmountMeasure();
            snam.Value = pRecord.Content.GetContentAsDecimal(2);
            string p2Content = pRecord.Content.GetContentAsString(0);
            snam.TaxID = pTaxID;

            if (snam.TaxID == 0)
            {
                snam.TaxID = GetTaxIDFromString(p2Content);
            }

            return snam;
        }

        /// <summary>
        /// Works like the net-amount parser but produces a gross amount: the value comes from field
        /// 2 and the TaxID from the caller, with the name's digits used only when that ID is 0.
        /// </summary>
        private static SingleTaxrateGrossAmountMeasure ParseTaxrateGrossMeasure(P1P2BasedRecord pRecord, int pTaxID)
        {
            SingleTaxrateGrossAmountMeasure sgam = new SingleTaxrateGrossAmountMeasure();
            sgam.Value = pRecord.Content.GetContentAsDecimal(2);
            string p2Content = pRecord.Content.GetContentAsString(0);
            sgam.TaxID = pTaxID;

            if (sgam.TaxID == 0)
            {
                sgam.TaxID = GetTaxIDFromString(p2Content);
            }

            return sgam;
        }

        /// <summary>
        /// Applies the same first-digit-run rule as GetTaxrateFromString, so "TAX 3" gives 3; text
        /// without digits makes int.Parse throw FormatException.
        /// </summary>
        private static int GetTaxIDFromString(string pString)
        {
            if (!string.IsNullOrEmpty(pString))
            {
                string number = System.Text.RegularExpressions.Regex.Match(pString, @"\d+").Value;
                return int.Parse(number);
            }

            return 0;
        }
        #endregion
        #endregion


        #region Charge Discount
        /// <summary>
        /// The number in the field 0 name is extracted by ConvertHelper.ParseNumberFromString and
        /// passed with the field 1 counter and the field 2 amount. Only names containing '%'
        /// produce a percentage measure with unknown scope; any other name returns null, which
        /// Convert does not add.
        /// </summary>
        private static ChargeDiscountMeasure ParseChargeDiscountMesaure(P1P2BasedRecord pRecord)
        {
            ChargeDiscountMeasure cdm = null;
            string p2Content = pRecord.Content.GetContentAsString(0);
            int numberFromString = Common_Journal.Helper.ConvertHelper.ParseNumberFromString(p2Content);
            int p3Content = pRecord.Content.GetContentAsInt(1);
            decimal value = pRecord.Content.GetContentAsDecimal(2);
            if (p2Content.Contains("%"))
            {
                cdm = new ChargeDiscountMeasure(p3Content, value, numberFromString)
                          {
                              Scope = ChargeDiscountScope.Unknown,
                              ValueType = ChargeDiscountValueType.Percent
                          };
            }

            return cdm;
        }
        #endregion

        #region Grand Totals
        /// <summary>
        /// The grand total takes its amount from field 2 and its counter from field 1, read as int
        /// at receipt level.
        /// </summary>
        private static GrandTotalMeasure ParseGtMeasure(P1P2BasedRecord pRecord)
        {
            GrandTotalMeasure gtm;
            gtm = new GrandTotalMeasure()
                      {
                          Value = pRecord.Content.GetContentAsDecimal(2),
                          CounterReceiptLevel = pRecord.Content.GetContentAsInt(1)
                      };

            return gtm;
        }
        #endregion
    }
}
