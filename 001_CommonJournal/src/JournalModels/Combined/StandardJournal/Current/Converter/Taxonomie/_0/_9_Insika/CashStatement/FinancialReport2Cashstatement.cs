/*
 * Builds a taxonomy CashStatement from a FinancialReport in two parts. The business cases come
 * from the report: Umsatz gets one VAT amount for each tax rate returned by GetTaxesByRate, with
 * the VAT id looked up in the given VatDefinitions. Einzahlung and Auszahlung each get at most one
 * zero-VAT amount, taken from the PayinMeasure or the PayoutMeasure. The payment part walks the
 * receipts contained in the report and turns each payment element of each PayableReceipt into a
 * PaymentType, which is passed to AddOrAggregate. The class is static and keeps no state between
 * calls.
 */
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.VatDefinition;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Converter.Taxonomie._0._9_Insika.CashStatement
{
    public static class FinancialReport2Cashstatement
    {
        /// <summary>
        /// Builds the business cases first and the payment second, and only the business-case part
        /// uses pVatDef. The business-case part reads pReport and its Measures without null checks,
        /// so pReport must not be null here, even though the payment part accepts a null report.
        /// </summary>
        public static Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement Convert(FinancialReport pReport, VatDefinitions pVatDef)
        {
            var cashstatement = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.CashStatement
                                    {
                                        business_cases = FinancialReport2BusinessCases(pReport, pVatDef),
                                        payment= FinancialReportToPayment(pReport)
                                    };
            return cashstatement;
        }

        private static Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment FinancialReportToPayment(FinancialReport pReport)
        {
            // The payment list starts out empty, so a null report, a null receipt list or a report
            // without payable receipts gives a Payment with no payment types rather than null.
            var ret = new Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment
                      {
                          payment_types = new PaymentTypes()
                      };
            if(pReport != null &&
               pReport.ContainingReceipts != null)
            {
                foreach(var receipt in pReport.ContainingReceipts)
                {
                    // Receipts that are not PayableReceipt are skipped here, and so are payable
                    // receipts whose ReceiptPayment or element list is null.
                    if(receipt is PayableReceipt)
                    {
                        var payableReceipt = receipt as PayableReceipt;
                        if(payableReceipt.ReceiptPayment != null &&
                           payableReceipt.ReceiptPayment.Elements != null)
                        {
                            foreach(var payEl in payableReceipt.ReceiptPayment.Elements)
                            {
                                // Each element starts as a euro entry with its amount and a type
                                // mapped from its individual payment-type name.
                                var paymentType = new PaymentType
                                                                 {
                                                                     amount= payEl.Amount,
                                                                     TypeAsEnum =
                                                                         PaymentName2PaymentTypeEnum(payEl.IndividualPaymentTypeName),
                                                                     CurrencyCodeEnum= Common_Journal.General.ISO.CurrencyCode.EUR
                                                                 };

                                // A foreign currency element keeps both values: amount stays the
                                // booked value and foreign_amount holds the value in the foreign
                                // currency. Its currency code is its currency's code (Unknown
                                // without a currency), so it is not counted as euro.
                                if(payEl is ForeignCurrencyPaymentElement)
                                {
                                    var foreignCurrPayEl = payEl as ForeignCurrencyPaymentElement;
                                    paymentType.foreign_amount = foreignCurrPayEl.ValueForeignCurrency;
                                    paymentType.CurrencyCodeEnum = foreignCurrPayEl.Currency != null ? foreignCurrPayEl.Currency.CurrencyCode : Common_Journal.General.ISO.CurrencyCode.Unknown;
                                    paymentType.amount = foreignCurrPayEl.Amount;
                                }

                                // Entries are passed to AddOrAggregate one at a time, in receipt
                                // order and then element order.
                                ret.payment_types.AddOrAggregate(paymentType);
                            }
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Leaves the mapping of a free-text payment name to Name2PaymentTypeConverter, which
        /// decides which name maps to which enum value.
        /// </summary>
        private static PaymentTypeEnum PaymentName2PaymentTypeEnum(string pName)
        {
            return Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper.Name2PaymentTypeConverter
                                 .ConvertName2PaymentType(pName);
        }

        private static BusinessCases FinancialReport2BusinessCases(FinancialReport  pReport              , 
                                                                   VatDefinitions   pVatDef)
        {
            // The three cases are created in the fixed order Umsatz, Einzahlung, Auszahlung and
            // handed to AddIfNotEmpty in that same order.
            var bs = new BusinessCases();
            var umsatz = CreateUmsatz(pReport,pVatDef);
            var einzahlung = CreateEinzahlung(pReport, pVatDef);
            var auszahlung = CreateAuszahlung(pReport, pVatDef);
            bs.AddIfNotEmpty(umsatz);
            bs.AddIfNotEmpty(einzahlung);
            bs.AddIfNotEmpty(auszahlung);
            return bs;
        }

        private static BusinessCase CreateAuszahlung(FinancialReport  pReport,
                                                     VatDefinitions   pVatDef)
        {
            var auszahlung = new BusinessCase
                             {
                                 BcTypeEnum = BCTypeEnum.Auszahlung,
                                 amounts_per_vat_id = new AmountsPerVatID()
                             };
            // The measure is looked up by its type; without a PayoutMeasure the case is returned
            // with an empty amount list.
            var payout = pReport.Measures.GetMeasureByType(typeof(PayoutMeasure));
            if(payout == null)
            {
                return auszahlung;
            }
            // A payout is recorded as one VatAmount with no id and no VAT: a payout value of 50
            // gives excl_vat 50, incl_vat 50 and vat 0.
            var value = payout.Value;
            var vatAm = new VatAmount
                        {
                            excl_vat = value,
                            incl_vat = value,
                            vat = decimal.Zero
                        };
            auszahlung.amounts_per_vat_id.Add(vatAm);
            return auszahlung;
        }

        private static BusinessCase CreateEinzahlung(FinancialReport  pReport       , 
                                                     VatDefinitions   pVatDef)
        {
            var einzahlung = new BusinessCase
                             {
                                 BcTypeEnum = BCTypeEnum.Einzahlung,
                                 amounts_per_vat_id = new AmountsPerVatID()
                             };
            // Same shape as the payout case but read from the PayinMeasure; without one, the
            // amount list stays empty.
            var payin = pReport.Measures.GetMeasureByType(typeof(PayinMeasure));
            if(payin == null)
            {
                return einzahlung;
            }
            var value = payin.Value;
            var vatAm = new VatAmount
            {
                excl_vat = value,
                incl_vat = value,
                vat = decimal.Zero
            };
            einzahlung.amounts_per_vat_id.Add(vatAm);
            return einzahlung;
        }

        private static BusinessCase CreateUmsatz(FinancialReport pReport,
                                                  VatDefinitions pVatDef)
        {
            var umsatz = new BusinessCase
                         {
                             BcTypeEnum         = BCTypeEnum.Umsatz,
                             amounts_per_vat_id = new AmountsPerVatID()
                         };
            // A null tax-rate list leaves Umsatz with no amounts; otherwise each rate entry adds
            // exactly one VatAmount, in the order of the list.
            var taxrateList = pReport.GetTaxesByRate();
            if(taxrateList != null)
            {
                foreach(var taxrate in taxrateList)
                {
                    var vatAm = Taxrate2VatAmount(taxrate, pVatDef);
                    umsatz.amounts_per_vat_id.Add(vatAm);
                }
            }
            return umsatz;
        }
        /// <summary>
        /// Copies the three amounts one to one: an entry with net 100, gross 119 and tax 19 becomes
        /// excl_vat 100, incl_vat 119 and vat 19, plus the id of the matching VAT definition.
        /// </summary>
        private static VatAmount Taxrate2VatAmount(RegistrationReceiptTaxRate pTaxRate, VatDefinitions pDef)
        {
            return new VatAmount
                    {
                        excl_vat = pTaxRate.NetAmount,
                        incl_vat = pTaxRate.GrossAmount,
                        vat      = pTaxRate.TaxAmount,
                        id       = GetTaxoIDByRate(pTaxRate.Rate, pDef)
                    };
        }

        /// <summary>
        /// Returns the id of the definition that GetByRate gives for the rate. pDef must not be
        /// null, and what happens for a rate with no definition depends on GetByRate.
        /// </summary>
        private static long GetTaxoIDByRate(decimal pRate , VatDefinitions pDef)
        {
            return pDef.GetByRate(pRate).id;
        }
    }
}
