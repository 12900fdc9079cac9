/*
 * Builds one PaymentElement from a record's content fields, choosing the field layout by the cash
 * flow type it is given; PayInPayoutReceiptConverter calls it for each payment record it finds.
 * Foreign currency records read name, factor, foreign value and amount from fields 1 to 4 and get
 * a currency derived from the EUR entry, while every other type reads name and amount from fields
 * 1 and 2, may take its type from field 3 and is marked as EUR.
 */
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.P1P2BasedModel.Enum;
using Common_Journal.JournalModels.P1P2BasedModel.Record;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency;
using Common_Journal.JournalModels.StandardJournal.Current.General.Currency.General;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.Converter.EjAll.SingleConverter.Registration
{
    /// <summary>
    /// Converts RecordContents into PaymentElement
    /// </summary>
    public static class PaymentElementConverter
    {
        /// <summary>
        /// Converts a RecordContent and a CashflowType into a PaymentElement
        /// </summary>
        /// <param name="pContent">Content to convert</param>
        /// <param name="pType">Type to convert</param>
        /// <returns>The converted PaymentElement</returns>
        public static PaymentElement Convert(RecordContent pContent, CashFlowType pType)
        {
            PaymentElement pe;

            if (pType == CashFlowType.ForeignCurrency)
            {
                ForeignCurrencyPaymentElement fcpe = new ForeignCurrencyPaymentElement
                    {
                        CashflowType = pType,
                        IndividualPaymentTypeName = pContent.GetContentAsString(1),
                        ValueForeignCurrency = pContent.GetContentAsDecimal(3),
                    };

                //is of type Euro

                if (fcpe.Currency == null)
                {
                    // When no currency is set, one is built from the repository's EUR entry, then
                    // renamed and given the record's factor below.
                    Currency baseCur = CurrencyRepo.GetByCode(CurrencyCode.EUR);
                    fcpe.Currency = new ForeignCurrency(baseCur);
                }

                fcpe.Currency.Name = fcpe.IndividualPaymentTypeName;
                fcpe.Currency.Factor = pContent.GetContentAsDecimal(2);

                // Field 4 holds the amount, while field 3 held the value in the foreign currency.
                fcpe.Amount = pContent.GetContentAsDecimal(4);
                pe = fcpe;
                fcpe.CurrencyCode = CurrencyCode.Unknown;
            }
            else
            {
                pe = new PaymentElement
                    {
                        CashflowType = pType,
                        Amount = pContent.GetContentAsDecimal(2),
                        IndividualPaymentTypeName = pContent.GetContentAsString(1),
                    };

                // Field 3 is optional here; when present, its text replaces the passed type, so a
                // record handed in as Credit whose field 3 reads BAR ends up as Cash.
                if (pContent.Count > 3)
                {
                    string paymentType = pContent.GetContentAsString(3);
                    pe.CashflowType = PaymentTypeStringToEnum(paymentType);
                }

                pe.CurrencyCode = CurrencyCode.EUR;
            }

            if (pe.CashflowType == CashFlowType.Check)
            {
                System.Console.WriteLine();
            }

            return pe;
        }

        /// <summary>
        /// Converts a string into enum.
        /// </summary>
        /// <param name="pType">Type as Text</param>
        /// <returns>Converted enum</returns>
        private static CashFlowType PaymentTypeStringToEnum(string pType)
        {
            // Only the exact text BAR counts as cash; any other text, including null, gives Other.
            if (pType == "BAR")
                return CashFlowType.Cash;

            return CashFlowType.Other;
        }
    }
}
