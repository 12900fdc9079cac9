/*
 * Builds a cash statement for one financial report: payment totals come from the payment elements
 * of the report's payable receipts, and business cases come from the report's tax rates and
 * measures. Convert builds the business cases first and the payments second. The business-case
 * side makes up to three cases: turnover per tax rate, pay-ins and pay-outs, each offered to
 * AddIfNotEmpty. Turnover amounts get their id by looking up each rate in the given
 * VatDefinitions, while pay-in and pay-out amounts are recorded with no VAT.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Report.Measures.PayinPayoutMeasure;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment;
using Common_Journal.JournalModels.Taxonomie.Current.General;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;

namespace Common_Journal.Converter.StandardJournal.Taxonomie._0._9_Insika.CashStatement
{
  public static class FinancialReport2Cashstatement
  {
    /// <summary>
    /// The business-case builders read pReport.Measures without a null check, so the report must
    /// not be null, even though the payment builder accepts a null report.
    /// </summary>
    public static JournalModels.Taxonomie.Current.CashStatement.CashStatement Convert(
      JournalModels.StandardJournal.Current.Receipt.Report.FinancialReport.FinancialReport pReport,
      VatDefinitions pVatDef)
    {
      var ret = new JournalModels.Taxonomie.Current.CashStatement.CashStatement()
                  {
                    business_cases = FinancialReport2BusinessCases(pReport, pVatDef),
                    payment = FinancialReportToPayment(pReport)
                  };
      return ret;
    }

    /// <summary>
    /// Sums payments over the report's receipts. Only PayableReceipt entries with a payment element
    /// list contribute. Each element becomes a PaymentType whose type is looked up from its
    /// individual name, and AddOrAggregate merges it into payment_types. A null report or receipt
    /// list gives an empty PaymentTypes.
    /// </summary>
    private static Payment FinancialReportToPayment(FinancialReport pReport)
    {
      var ret = new Payment()
                  {payment_types = new PaymentTypes()};

      if (pReport != null && pReport.ContainingReceipts != null)
      {

        foreach (var receipt in pReport.ContainingReceipts)
        {
          if (receipt is PayableReceipt)
          {
            var pRec = receipt as PayableReceipt;
            if (pRec.ReceiptPayment != null && pRec.ReceiptPayment.Elements != null)
            {
              foreach (var paymentElement in pRec.ReceiptPayment.Elements)
              {
                var paymentType = new PaymentType()
                                    {
                                      amount =
                                        paymentElement.Amount,
                                      TypeAsEnum =
                                        PaymentName2PaymentTypeEnum
                                        (paymentElement.
                                           IndividualPaymentTypeName),
                                      CurrencyCodeEnum = CurrencyCode.EUR
                                    };
                // A foreign-currency element overrides the EUR default: the foreign value goes to
                // foreign_amount, the currency becomes its currency's code (Unknown without a
                // currency), and amount stays the element's Amount.
                if (paymentElement is ForeignCurrencyPaymentElement)
                {
                  var fPayment = paymentElement as ForeignCurrencyPaymentElement;
                  paymentType.foreign_amount = fPayment.ValueForeignCurrency;
                  paymentType.CurrencyCodeEnum = fPayment.Currency != null ? fPayment.Currency.CurrencyCode : CurrencyCode.Unknown;
                  paymentType.amount = fPayment.Amount;
                }


                ret.payment_types.AddOrAggregate(paymentType);
              }
            }
          }
        }
      }


      return ret;
    }

    /// <summary>
    /// Name resolution is left entirely to Name2PaymentTypeConverter, so it decides how an unknown
    /// name maps.
    /// </summary>
    private static PaymentTypeEnum PaymentName2PaymentTypeEnum(string pName)
    {
      return Name2PaymentTypeConverter.ConvertName2PaymentType(pName);
    }

    /// <summary>
    /// Cases are built in the order turnover, pay-in, pay-out. A builder that finds no data returns
    /// its case with an empty amounts_per_vat_id list, and AddIfNotEmpty decides whether that case
    /// is kept.
    /// </summary>
    private static BusinessCases FinancialReport2BusinessCases(
      FinancialReport pReport,
      VatDefinitions pVatDef)
    {
      var ret = new BusinessCases();
      var umsatz = CreateUmsatz(pReport, pVatDef);
      var einzahlung = CreateEinzahlung(pReport, pVatDef);
      var auszahlung = CreateAuszahlung(pReport, pVatDef);
      ret.AddIfNotEmpty(umsatz);
      ret.AddIfNotEmpty(einzahlung);
      ret.AddIfNotEmpty(auszahlung);
      return ret;
    }

    /// <summary>
    /// Records the PayoutMeasure value as a single VAT-free amount, with net and gross both equal
    /// to the value and vat 0. For example, a payout of 50 gives excl_vat 50, incl_vat 50, vat 0.
    /// No id is set on this amount, and without the measure the case has no amounts.
    /// </summary>
    private static BusinessCase CreateAuszahlung(
      FinancialReport pReport,
      VatDefinitions pVatDef)
    {
      var ret = new BusinessCase()
                  {
                    BcTypeEnum = BCTypeEnum.Auszahlung,
                    amounts_per_vat_id = new AmountsPerVatID()
                  };
      var measure = pReport.Measures.GetMeasureByType(typeof (PayoutMeasure));
      if (measure == null)
      {
        return ret;
      }
      decimal amount = measure.Value;
      var vatAmount = new VatAmount()
                        {
                          excl_vat = amount,
                          incl_vat = amount,
                          vat = 0
                        };
      ret.amounts_per_vat_id.Add(vatAmount);

      return ret;
    }

    /// <summary>
    /// Same shape as the pay-out case, but for PayinMeasure. Without that measure the case is
    /// returned with no amounts.
    /// </summary>
    private static BusinessCase CreateEinzahlung(
      FinancialReport pReport,
      VatDefinitions pVatDef)
    {
      var ret = new BusinessCase()
                  {
                    BcTypeEnum = BCTypeEnum.Einzahlung,
                    amounts_per_vat_id = new AmountsPerVatID()
                  };
      var measure = pReport.Measures.GetMeasureByType(typeof (PayinMeasure));
      decimal amount = 0;
      if (measure == null)
      {
        return ret;
      }
      amount = measure.Value;
      var vatAmount = new VatAmount()
                        {
                          excl_vat = amount,
                          incl_vat = amount,
                          vat = 0
                        };
      ret.amounts_per_vat_id.Add(vatAmount);

      return ret;
    }

    /// <summary>
    /// Adds one VatAmount per entry returned by GetTaxesByRate. A null list leaves the turnover
    /// case without amounts.
    /// </summary>
    private static BusinessCase CreateUmsatz(
      FinancialReport pReport,
      VatDefinitions pVatDef)
    {
      var ret = new BusinessCase()
                  {
                    BcTypeEnum = BCTypeEnum.Umsatz,
                    amounts_per_vat_id = new AmountsPerVatID()
                  };
      TaxrateList taxes = pReport.GetTaxesByRate();
      if (taxes != null)
      {
        foreach (RegistrationReceiptTaxRate tax in taxes)
        {
          var vatAmount = Taxrate2VatAmount(tax, pVatDef);
          ret.amounts_per_vat_id.Add(vatAmount);
        }
      }
      return ret;
    }

    /// <summary>
    /// Copies the figures from the rate entry unchanged and resolves the id from the rate. For
    /// example, net 100, tax 19 and gross 119 become excl_vat 100, vat 19, incl_vat 119.
    /// </summary>
    private static VatAmount Taxrate2VatAmount(RegistrationReceiptTaxRate pTaxRate,
                                               VatDefinitions pDef)
    {
      var ret = new VatAmount()
                  {
                    excl_vat = pTaxRate.NetAmount,
                    incl_vat = pTaxRate.GrossAmount,
                    vat = pTaxRate.TaxAmount,
                    id = GetTaxoIDByRate(pTaxRate.Rate, pDef)
                  };
      return ret;
    }

    /// <summary>
    /// The rate has to be found in pDef, because the id of the matching definition is read
    /// directly.
    /// </summary>
    private static long GetTaxoIDByRate(decimal pRate, VatDefinitions pDef)
    {
      return pDef.GetByRate(pRate).id;
    }
  }
}
