/*
 * Turns a payment record into a standard-journal payment element, with one path for ordinary
 * payments and one for foreign currency. Both paths read field 0 as the payment type name and
 * field 1 as a decimal amount. The record's content type decides which path applies: Convert
 * rejects Currency records and ConvertForeignCurrency accepts only Currency records, so the caller
 * has to check the classification before choosing a method.
 */
namespace Common_Journal.Converter.IXNOVIK.General
{
    using System;

    using Common_Journal.General.ISO;
    using Common_Journal.JournalModels.P1P2BasedModel.Enum;
    using Common_Journal.JournalModels.P1P2BasedModel.Record;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.HeaderFooter.Header;
    using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
    using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
    using Common_Journal.JournalModels.Taxonomie.Current.Helper;

    public static class PaymentElementConverter
    {
        public static PaymentElement Convert(P1P2BasedRecord pContent, ReceiptHeader pHeader)
        {
            var lRet = new PaymentElement();
            var lContent = pContent.Content;
            string lPaymentTypeName = lContent.GetContentAsString(0);
            // The name is translated before the cashflow lookup below, so the lookup and the
            // stored PaymentTypeName both use the translated label.
            string lTranslatedName = TryTranslateTypeName(lPaymentTypeName);
            decimal lAmount = lContent.GetContentAsDecimal(1);

            // Currency records belong to ConvertForeignCurrency, so here they raise
            // ArgumentException.
            if (pContent.Classification.ContentType == P2ContentType.Currency)
            {
                throw new ArgumentException("Wrong paymentType");
            }

            lRet.CashflowType = Name2PaymentTypeConverter.Name2CashflowType(lTranslatedName);
            lRet.PaymentTypeName = lTranslatedName;
            lRet.Amount = lAmount;
            return lRet;
        }

        /// <summary>
        /// Lower-cases the name and matches it against four English names, so "CASH" and "Cash"
        /// both become "Bar". Any other name, for example "Voucher", comes back unchanged with its
        /// original casing, and a null name throws at ToLower.
        /// </summary>
        private static string TryTranslateTypeName(string pEngTypeName)
        {
            string lEngLower = pEngTypeName.ToLower();

            switch (lEngLower)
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
            var lRet = new ForeignCurrencyPaymentElement();
            var lContent = pContent.Content;
            string lPaymentTypeName = lContent.GetContentAsString(0);
            decimal lAmount = lContent.GetContentAsDecimal(1);

            if (pContent.Classification.ContentType == P2ContentType.Currency)
            {
                // The currency is built from the EUR entry in the currency repository. It then
                // takes the record's type name as its name and the amount as the foreign-currency
                // value. The factor and the drawback are set to 0, and a note is added to the
                // header.
                lRet.CashflowType = Common_Journal.JournalModels.Tables.Cashflow.CashFlowType.ForeignCurrency;
                var lEuroCurrency = CurrencyRepo.GetByCode(CurrencyCode.EUR);
                lRet.Currency = new ForeignCurrency(lEuroCurrency);
                lRet.Currency.Name = lPaymentTypeName;
                lRet.ValueForeignCurrency = lAmount;
                lRet.PaymentTypeName = lPaymentTypeName;
                lRet.Currency.Factor = 0;
                pHeader.AddNote(JournalModels.General.NoteSender.Interpreter, "Currency-Factor was determined, because its missing in the data");
                lRet.DrawbackThisCurrency = 0;
            }
            else
            {
                throw new ArgumentException("Wrong paymentType");
            }

            return lRet;
        }

        private static decimal CreateConversionFactor(decimal pAmountHomeCurrency, decimal pAmountForeignCurrency)
        {
            decimal lFactor = 0;
            if (pAmountForeignCurrency < pAmountHomeCurrency)
            {
                lFactor = (pAmountForeignCurrency / pAmountHomeCurrency) - 1;
            }
            else
            {
                lFactor = ((pAmountHomeCurrency / pAmountForeignCurrency) - 1) * -1;
            }

            return Math.Round(1 - lFactor, 2);
        }
    }
}
