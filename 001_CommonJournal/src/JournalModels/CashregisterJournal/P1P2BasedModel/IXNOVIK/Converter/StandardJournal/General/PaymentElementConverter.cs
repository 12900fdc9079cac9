/*
 * Turns P1P2BasedRecord payment lines into standard-journal payment elements. Convert handles
 * ordinary payments. It reads the type name from the first field and the amount from the second,
 * and maps four English names to German labels. It then derives the cashflow type from that label
 * and fixes the currency to EUR. ConvertForeignCurrency handles foreign-currency lines. It reads
 * the name, the foreign amount and a taxable total, and derives a factor from their ratio. Convert
 * rejects foreign-currency records, so callers must choose the method by the record's ContentType.
 */
using System;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.HeaderFooter.Header;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Helper;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.IXNOVIK.Converter.StandardJournal.General
{
  public static class PaymentElementConverter
  {
    public static PaymentElement Convert(P1P2BasedRecord pContent, ReceiptHeader pHeader)
    {
      // A null record throws ArgumentNullException, and missing content or classification throws
      // ArgumentException.
      if (pContent == null)
      {
        throw new ArgumentNullException("pContent");
      }

      if (pContent.Content == null)
      {
        throw new ArgumentException();
      }

      if (pContent.Classification == null)
      {
        throw new ArgumentException();
      }
      // Foreign-currency lines keep their values in the fifth and sixth fields, so they must go
      // through ConvertForeignCurrency instead.
      if (pContent.Classification.ContentType==P2ContentType.ForeignCurrencyPayment)
      {
        throw new ArgumentException("Wrong paymentType");
      }
      
      PaymentElement converted = new PaymentElement();
      RecordContent currentContent = pContent.Content;

      // The name is translated first, so all three name properties and the cashflow lookup get the
      // German label; for example "CASH" becomes "Bar", and "Bar" is passed to Name2CashflowType.
      string name = TryTranslateTypeName(currentContent.GetContentAsString(Index1P2.First));
      decimal value = currentContent.GetContentAsDecimal(Index1P2.Second);

      converted.CashflowType = Name2PaymentTypeConverter.Name2CashflowType(name);
      converted.PaymentTypeName = name;
      converted.IndividualPaymentTypeName = name;
      converted.Amount = value;
      // The currency is EUR for every ordinary payment, whatever the record holds.
      converted.CurrencyCode = CurrencyCode.EUR;

      return converted;
    }

    private static string TryTranslateTypeName(string pEngTypeName)
    {
      // Matching ignores case, so "Card" and "CARD" both give "Karte"; unknown names such as
      // "Voucher" are returned with their original casing. The name must not be null because
      // ToLower is called on it.
      switch (pEngTypeName.ToLower())
      {
        case "cash":
          return "Bar";
        case "credit":
          return "Kredit";
        case "card":
          return "Karte";
        case "check":
          return "Scheck";
        default:
          return pEngTypeName;
      }
    }

    public static ForeignCurrencyPaymentElement ConvertForeignCurrency(P1P2BasedRecord pContent, ReceiptHeader pHeader)
    {
      if (pContent == null)
      {
        throw new ArgumentNullException("pContent");
      }
      
      ForeignCurrencyPaymentElement converted = new ForeignCurrencyPaymentElement();
      RecordContent currentContent = pContent.Content;
      if (currentContent == null)
      {
        throw new ArgumentException();
      }
      string name = currentContent.GetContentAsString(Index1P2.First);
      decimal value = currentContent.GetContentAsDecimal(Index1P2.Fifth);
      decimal totalTaxableMoneyValue = currentContent.GetContentAsDecimal(Index1P2.Sixth);

      // The factor is the taxable total divided by the foreign amount; for example, 50 / 40 gives
      // 1.25. It stays 0 when either value is zero, which also avoids dividing by zero.
      decimal factor = default(decimal);
      if (totalTaxableMoneyValue != decimal.Zero && value != decimal.Zero)
      {
        factor = totalTaxableMoneyValue / value;
      }

      converted.CashflowType = CashFlowType.ForeignCurrency;
      // The currency object is built from the EUR repository entry and is then given the record's
      // name.
      Currency currencyInfo = CurrencyRepo.GetByCode(CurrencyCode.EUR);
      converted.Currency = new Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency.ForeignCurrency(currencyInfo)
      {
        Name = name
      };

      // The CurrencyCode is replaced only when the name parses as a CurrencyCode member, and
      // Enum.Parse is case-sensitive in this form. On a failed parse the exception is ignored and
      // CurrencyCode keeps the value it already had.
      if (!string.IsNullOrEmpty(name))
      {
        try
        {
          converted.Currency.CurrencyCode = (CurrencyCode)System.Enum.Parse(typeof(CurrencyCode), name);
        }
        catch (Exception)
        {

        }
      }

      converted.ValueForeignCurrency = value;
      converted.IndividualPaymentTypeName = name;
      converted.Currency.Factor = factor;
      // DrawbackThisCurrency is set to zero for every foreign-currency line.
      converted.DrawbackThisCurrency = decimal.Zero;


      return converted;
    }
  }
}
