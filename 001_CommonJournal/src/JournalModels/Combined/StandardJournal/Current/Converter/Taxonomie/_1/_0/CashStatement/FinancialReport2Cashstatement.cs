/*
 * Builds a cash statement directly from one financial report, without going through transactions.
 * Convert combines two parts. Business cases come from the report's per-rate tax totals plus its
 * pay-in and pay-out measures. Payments come from walking every payable receipt the report
 * contains and passing each payment element to aggregation. VAT ids for sales are found in the
 * supplied VatDefinitions by matching rates, so the definitions must already hold every rate the
 * report uses.
 */
using Common_Journal.General.ISO;
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._1._0.CashStatement
{
    /// <summary>
    ///     This maps a FinancialReport into a cashStatement
    /// </summary>
    public static class FinancialReport2Cashstatement
    {
        /// <summary>
        /// pVatDef is needed only by the sales case, whose per-rate amounts are matched to
        /// definition ids.
        /// </summary>
        public static Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement Convert(
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
                .FinancialReport pReport, VatDefinitions pVatDef)
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement cashStatement =
                new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement
                {
                    business_cases = FinancialReport2BusinessCases(pReport, pVatDef),
                    payment = FinancialReportToPayment(pReport)
                };

            return cashStatement;
        }

        /// <summary>
        ///     the payment part shows the payments that were made in the time range of the report.
        ///     Strictly this shows ALL payments that were made in the report interval. These might or might not belong to the same
        ///     receipt
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment
            FinancialReportToPayment(
                Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
                    .FinancialReport pReport)
        {
            // The payment_types list starts empty, so a null report or one without receipts yields
            // a payment with no types.
            Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment result =
                new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment
                {
                    payment_types =
                        new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentTypes()
                };
            if (pReport != null && pReport.ContainingReceipts != null)
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.General.AReceipt aReceipt
                    in pReport.ContainingReceipts)
                    if (aReceipt is PayableReceipt)
                    {
                        PayableReceipt payableReceipt = aReceipt as PayableReceipt;
                        if (payableReceipt.ReceiptPayment != null && payableReceipt.ReceiptPayment.Elements != null)
                            foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements.PaymentElement
                                paymentElement in payableReceipt.ReceiptPayment.Elements)
                            {
                                // Each element starts as a EUR entry with its amount, and its type
                                // is derived from its individual payment name rather than its
                                // class.
                                Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType
                                    retValue = new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentType
                                    {
                                        amount = paymentElement.Amount,
                                        TypeAsEnum = PaymentName2PaymentTypeEnum(paymentElement.IndividualPaymentTypeName),
                                        CurrencyCodeEnum = CurrencyCode.EUR
                                    };

                                // A foreign currency payment keeps its EUR amount and adds the
                                // foreign value. The currency code becomes its currency's code (Unknown
                                // without a currency), so it is kept apart from other currencies when
                                // aggregating.
                                if (paymentElement is ForeignCurrencyPaymentElement)
                                {
                                    ForeignCurrencyPaymentElement element = paymentElement as ForeignCurrencyPaymentElement;
                                    retValue.foreign_amount = element.ValueForeignCurrency;
                                    retValue.CurrencyCodeEnum = element.Currency != null ? element.Currency.CurrencyCode : CurrencyCode.Unknown;
                                    retValue.amount = element.Amount;
                                }

                                // Every element, cash or foreign, goes through AddOrAggregate. The
                                // type and currency set above are what distinguish the entries
                                // there.
                                result.payment_types.AddOrAggregate(retValue);
                            }
                    }

            return result;
        }

        /// <summary>
        /// Delegates the mapping from free-text payment names to the enum to
        /// Name2PaymentTypeConverter.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType.PaymentTypeEnum
            PaymentName2PaymentTypeEnum(string pName)
        {
            return Name2PaymentTypeConverter.ConvertName2PaymentType(pName);
        }

        /// <summary>
        /// Cases are built in the order sales, pay-in, pay-out, and each is passed to
        /// AddIfNotEmpty. A case with no measure or no tax rates reaches it with an empty amounts
        /// list.
        /// </summary>
        private static Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases
            FinancialReport2BusinessCases(
                Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
                    .FinancialReport pReport, VatDefinitions pVatDef)
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases result =
                new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase.BusinessCases();

            BusinessCase umsatz = CreateUmsatz(pReport, pVatDef);

            BusinessCase einzahlung = CreateEinzahlung(pReport, pVatDef);

            BusinessCase auszahlung = CreateAuszahlung(pReport, pVatDef);

            result.AddIfNotEmpty(umsatz);
            result.AddIfNotEmpty(einzahlung);
            result.AddIfNotEmpty(auszahlung);

            return result;
        }

        /// <summary>
        /// Reads the pay-out measure and treats its value as VAT-free, e.g. a pay-out of 50 gives
        /// excl 50, incl 50 and vat 0. The resulting VatAmount gets no id.
        /// </summary>
        private static BusinessCase CreateAuszahlung(
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
            .FinancialReport pReport, VatDefinitions pVatDef)
        {
            BusinessCase result = new BusinessCase
            {
                BcTypeEnum = BCTypeEnum.Auszahlung,
                amounts_per_vat_id = new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID()
            };

            // pReport and its Measures must be non-null, since both are dereferenced directly for
            // the lookup.
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.AMeasure measure = pReport.Measures.GetMeasureByType(typeof(PayoutMeasure));

            if (measure == null)
                return result;

            decimal value = measure.Value;

            VatAmount retValue = new VatAmount
            {
                excl_vat = value,
                incl_vat = value,
                vat = decimal.Zero
            };

            result.amounts_per_vat_id.Add(retValue);

            return result;
        }

        /// <summary>
        /// Same shape as CreateAuszahlung but reads the pay-in measure, e.g. a pay-in of 20 gives
        /// excl 20, incl 20 and vat 0, with no id.
        /// </summary>
        private static BusinessCase CreateEinzahlung(
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
            .FinancialReport pReport, VatDefinitions pVatDef)
        {
            BusinessCase result = new BusinessCase
            {
                BcTypeEnum = BCTypeEnum.Einzahlung,
                amounts_per_vat_id = new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID()
            };

            var measure = pReport.Measures.GetMeasureByType(typeof(PayinMeasure));

            decimal value = 0m;

            if (measure == null)
                return result;

            value = measure.Value;

            VatAmount retValue = new VatAmount
            {
                excl_vat = value,
                incl_vat = value,
                vat = decimal.Zero
            };

            result.amounts_per_vat_id.Add(retValue);

            return result;
        }

        /// <summary>
        /// Adds one VatAmount per tax rate returned by GetTaxesByRate; a null list leaves the sales
        /// case empty.
        /// </summary>
        private static BusinessCase CreateUmsatz(
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport
                .FinancialReport pReport, VatDefinitions pVatDef)
        {
            BusinessCase result = new BusinessCase
                {BcTypeEnum = BCTypeEnum.Umsatz, amounts_per_vat_id = new Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID()};

            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.TaxrateList byRate = pReport.GetTaxesByRate();
            if (byRate != null)
                foreach (Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.RegistrationReceiptTaxRate
                    tempRate in byRate)
                {
                    VatAmount retValue = Taxrate2VatAmount(tempRate, pVatDef);

                    result.amounts_per_vat_id.Add(retValue);
                }

            return result;
        }

        /// <summary>
        /// Copies net, gross and tax amounts unchanged, e.g. net 100, gross 119 and tax 19 become
        /// excl_vat, incl_vat and vat. Only the id is looked up.
        /// </summary>
        private static VatAmount Taxrate2VatAmount(
            Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax.
                RegistrationReceiptTaxRate pTaxRate, VatDefinitions pDef)
        {
            VatAmount result = new VatAmount
            {
                excl_vat = pTaxRate.NetAmount,
                incl_vat = pTaxRate.GrossAmount,
                vat = pTaxRate.TaxAmount,
                id = GetTaxoIDByRate(pTaxRate.Rate, pDef)
            };

            return result;
        }

        /// <summary>
        ///     Will return the id of the vat definition for the given rate
        /// </summary>
        private static long GetTaxoIDByRate(decimal pRate, VatDefinitions pDef)
        {
            // The result of GetByRate is used directly, so pDef must be non-null and contain a
            // definition for this rate.
            return pDef.GetByRate(pRate).id;
        }
    }
}
