/*
 * Builds a taxonomy cash statement from one financial report: business cases come from the
 * report's per-rate tax totals and its pay-in and pay-out measures, and payments come from the
 * payment elements of the report's payable receipts. Convert is the entry point; it builds the
 * business cases first and then the payment, and the two paths share no state. Each business-case
 * helper always returns a case with an amounts list, possibly empty, and
 * FinancialReport2BusinessCases passes each one through AddIfNotEmpty. Payment elements are not
 * appended directly but handed to PaymentTypes.AddOrAggregate.
 */
namespace Common_Journal.Converter.StandardJournal.Taxonomie._1._0.CashStatement
{
    #region using

    using System;
    using JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
    using JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
    using JournalModels.Taxonomie.Current.CashStatement;
    using JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
    using JournalModels.Taxonomie.Current.CashStatement.Payment;
    using JournalModels.Taxonomie.Current.General;
    using JournalModels.Taxonomie.Current.General.PaymentType;
    using Common_Journal.General.ISO;
    using JournalModels.Taxonomie.Current.Head.VatDefinition;
    using JournalModels.Taxonomie.Current.Helper;
    using JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
    using JournalModels.StandardJournal.Current.Receipt.Report.Measures;
    using JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
    using JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
    #endregion

    public static class FinancialReport2Cashstatement
    {
        /// <summary>
        /// The business-case path reads pReport.Measures and pReport.GetTaxesByRate without a null
        /// check, so pReport must not be null here, even though the payment path alone would accept
        /// a null report.
        /// </summary>
        public static CashStatement Convert(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var converted = new CashStatement
            {
                business_cases = FinancialReport2BusinessCases(pReport, pVatDef),
                payment = FinancialReportToPayment(pReport)
            };

            return converted;
        }

        /// <summary>
        /// Only receipts that are PayableReceipt contribute. Other receipt kinds are skipped, and
        /// so are payables whose ReceiptPayment or Elements is null. A null report or receipt list
        /// gives a Payment whose PaymentTypes list is empty.
        /// </summary>
        private static Payment FinancialReportToPayment(FinancialReport pReport)
        {
            var payment = new Payment {payment_types = new PaymentTypes()};

            if (pReport != null && pReport.ContainingReceipts != null)
            {
                foreach (var receipt in pReport.ContainingReceipts)
                {
                    if (receipt is PayableReceipt)
                    {
                        var payable = receipt as PayableReceipt;
                        if (payable.ReceiptPayment != null && payable.ReceiptPayment.Elements != null)
                        {
                            foreach (var element in payable.ReceiptPayment.Elements)
                            {
                                // Plain elements default to EUR. The payment type is resolved from
                                // the element's name through PaymentName2PaymentTypeEnum.
                                var current = new PaymentType
                                {
                                    amount = element.Amount,
                                    TypeAsEnum = PaymentName2PaymentTypeEnum(element.IndividualPaymentTypeName),
                                    CurrencyCodeEnum = CurrencyCode.EUR
                                };

                                // For a foreign-currency element, the foreign value goes into
                                // foreign_amount and the currency is its currency's code (Unknown
                                // without a currency). amount still holds the element's Amount, so
                                // the euro total stays in amount.
                                if (element is ForeignCurrencyPaymentElement)
                                {
                                    var foreignCurrencyPaymentElement = element as ForeignCurrencyPaymentElement;
                                    current.foreign_amount = foreignCurrencyPaymentElement.ValueForeignCurrency;
                                    current.CurrencyCodeEnum = foreignCurrencyPaymentElement.Currency != null ? foreignCurrencyPaymentElement.Currency.CurrencyCode : CurrencyCode.Unknown;
                                    current.amount = foreignCurrencyPaymentElement.Amount;
                                }

                                // Each entry goes through AddOrAggregate rather than a plain add,
                                // so PaymentTypes decides whether it joins an existing entry.
                                payment.payment_types.AddOrAggregate(current);
                            }
                        }
                    }
                }
            }

            return payment;
        }

        /// <summary>
        /// A thin wrapper around Name2PaymentTypeConverter.ConvertName2PaymentType, so all name
        /// mapping stays in that converter.
        /// </summary>
        private static PaymentTypeEnum PaymentName2PaymentTypeEnum(string pName)
        {
            return Name2PaymentTypeConverter.ConvertName2PaymentType(pName);
        }

        /// <summary>
        /// The cases are offered in the order Umsatz, Einzahlung, Auszahlung. pVatDef matters only
        /// for Umsatz, because the pay-in and pay-out amounts carry no VAT id.
        /// </summary>
        private static BusinessCases FinancialReport2BusinessCases(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var converted = new BusinessCases();

            // create umsatz
            var umsatz = CreateUmsatz(pReport, pVatDef);

            // create Einzahlung
            var einzahlung = CreateEinzahlung(pReport, pVatDef);

            // create Auszahlung
            var auszahlung = CreateAuszahlung(pReport, pVatDef);

            converted.AddIfNotEmpty(umsatz);
            converted.AddIfNotEmpty(einzahlung);
            converted.AddIfNotEmpty(auszahlung);

            return converted;
        }

        /// <summary>
        /// With no PayoutMeasure, the case goes back with an empty amounts list. Otherwise it holds
        /// one VatAmount with no id, whose net and gross both equal the measure value and whose VAT
        /// is zero. For example, a payout measure of 50 gives excl_vat 50, incl_vat 50 and vat 0.
        /// </summary>
        private static BusinessCase CreateAuszahlung(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var auszahlung = new BusinessCase
            {
                BcTypeEnum = BCTypeEnum.Auszahlung,
                amounts_per_vat_id = new AmountsPerVatID()
            };

            AMeasure measure = pReport.Measures.GetMeasureByType(typeof (PayoutMeasure));

            if (measure == null)
            {
                return auszahlung;
            }

            decimal value = measure.Value;

            var vatAmount = new VatAmount
            {
                excl_vat = value,
                incl_vat = value,
                vat = 0
            };

            auszahlung.amounts_per_vat_id.Add(vatAmount);

            return auszahlung;
        }

        /// <summary>
        /// Same shape as CreateAuszahlung, but for PayinMeasure. The initial 0 in value is
        /// overwritten before it is used, because a missing measure returns early.
        /// </summary>
        private static BusinessCase CreateEinzahlung(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var einzahlung = new BusinessCase
            {
                BcTypeEnum = BCTypeEnum.Einzahlung,
                amounts_per_vat_id = new AmountsPerVatID()
            };


            AMeasure measure = pReport.Measures.GetMeasureByType(typeof (PayinMeasure));
            decimal value = 0;

            if (measure == null)
            {
                return einzahlung;
            }

            value = measure.Value;

            var vatAmount = new VatAmount
            {
                excl_vat = value,
                incl_vat = value,
                vat = 0
            };

            einzahlung.amounts_per_vat_id.Add(vatAmount);

            return einzahlung;
        }

        /// <summary>
        /// Adds one VatAmount per entry that GetTaxesByRate yields, in its order. For example,
        /// totals at two different rates give two entries, each tagged with the VAT definition id
        /// for its rate. A null list leaves the case empty.
        /// </summary>
        private static BusinessCase CreateUmsatz(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var umsatz = new BusinessCase
            {
                BcTypeEnum = BCTypeEnum.Umsatz,
                amounts_per_vat_id = new AmountsPerVatID()
            };

            TaxrateList tax = pReport.GetTaxesByRate();
            if (tax != null)
            {
                foreach (var taxRate in tax)
                {
                    var vatAmount = Taxrate2VatAmount(taxRate, pVatDef);
                    umsatz.amounts_per_vat_id.Add(vatAmount);
                }
            }

            return umsatz;
        }

        /// <summary>
        /// Copies net, gross and tax from the rate total as they stand. Only the id needs a lookup,
        /// which is keyed on the rate.
        /// </summary>
        private static VatAmount Taxrate2VatAmount(RegistrationReceiptTaxRate pTaxRate, VatDefinitions pDef)
        {
            var vat = new VatAmount
            {
                excl_vat = pTaxRate.NetAmount,
                incl_vat = pTaxRate.GrossAmount,
                vat = pTaxRate.TaxAmount,
                id = GetTaxoIDByRate(pTaxRate.Rate, pDef)
            };

            return vat;
        }

        /// <summary>
        /// The id is read straight from the GetByRate result, so every rate the report yields needs
        /// a matching definition in pDef.
        /// </summary>
        private static long GetTaxoIDByRate(decimal pRate, VatDefinitions pDef)
        {
            VatDefinition vat = pDef.GetByRate(pRate);
            return vat.id;
        }
    }
}
