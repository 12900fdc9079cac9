/*
 * Builds one PaymentElement from a payment record's content fields; the field layout depends on
 * the cashflow type. Foreign-currency payments become a ForeignCurrencyPaymentElement carrying a
 * name, the foreign value, an exchange factor and an amount. Every other type becomes a plain
 * PaymentElement in EUR, and a fourth field, if present, can override its type.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.Record;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using System;

namespace Common_Journal.JournalModels.CashregisterJournal.P1P2BasedModel.EJALL.Normal.Converter.ToStandardJournal.SingleConverter.Registration
{
    public static class PaymentElementConverter
    {
        public static PaymentElement Convert(RecordContent pContent, CashFlowType pType)
        {
            PaymentElement result;
            if (pType == CashFlowType.ForeignCurrency)
            {
                // Foreign-currency layout: field 1 is the name, field 2 the factor, field 3 the
                // value in the foreign currency and field 4 the amount.
                var vouchersElement = new ForeignCurrencyPaymentElement
                {
                    CashflowType = pType,
                    IndividualPaymentTypeName = pContent.GetContentAsString(1),
                    ValueForeignCurrency = pContent.GetContentAsDecimal(3)
                };

                // With no Currency set, the EUR entry from CurrencyRepo is wrapped as a base. It
                // is then renamed to the record's payment name and given the record's factor,
                // while the element's own CurrencyCode is set to Unknown.
                if (vouchersElement.Currency == null)
                {
                    var currency = Common_Journal.General.ISO.CurrencyRepo.GetByCode(CurrencyCode.EUR);
                    vouchersElement.Currency = new ForeignCurrency(currency);
                }
                vouchersElement.Currency.Name = vouchersElement.IndividualPaymentTypeName;
                vouchersElement.Currency.Factor = pContent.GetContentAsDecimal(2);
                vouchersElement.Amount = pContent.GetContentAsDecimal(4);
                result = vouchersElement;
                vouchersElement.CurrencyCode = CurrencyCode.Unknown;
            }
            else
            {
                var paymentElement = new PaymentElement()
                {
                    CashflowType = pType,
                    Amount = pContent.GetContentAsDecimal(2),
                    IndividualPaymentTypeName = pContent.GetContentAsString(1),
                    PaymentTypeName = pContent.GetContentAsString(1),
                };
                // With at least four fields, the type string in field 3 replaces pType. "BAR"
                // gives Cash and any other string gives Other, so a Credit record whose field 3
                // reads "CARD" ends up as Other.
                if (pContent.Count > 3)
                {
                    var paymentTypeString = pContent.GetContentAsString(3);
                    paymentElement.CashflowType = PaymentTypeStringToEnum(paymentTypeString);
                }
                paymentElement.CurrencyCode = CurrencyCode.EUR;
                result = paymentElement;
            }
            if (result.CashflowType == CashFlowType.Check)
            {
                Console.WriteLine();
            }
            return result;
        }
        /// <summary>
        /// The match is exact and case-sensitive, so "bar" yields Other.
        /// </summary>
        private static CashFlowType PaymentTypeStringToEnum(string pType)
        {
            if (pType == "BAR")
            {
                return CashFlowType.Cash;
            }
            return CashFlowType.Other;
        }
    }
}
