/*
 * Parses a transaction's data object into its VAT breakdown, items, payment types and full amount
 * including VAT, reading each part from its own key with the matching list class. ToString lays
 * them out in this order: items, a separator, the full amount, taxes, then payments. It skips any
 * part that is null.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items;
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data
{
    public class TransactionData
    {
        public TransactionData(JObject pObject)
        {
            AmountsPerVatID = new AmountsPerVatID(pObject.Value<JArray>("amountsPerVatId"));
            Items = new Items.Items(pObject.Value<JArray>("items"));
            FulllAmountInclVat = pObject.Value<decimal>("fullAmountInclVat");
            PaymentTypes = new PaymentTypes(pObject.Value<JArray>("paymentTypes"));
        }

        public AmountsPerVatID AmountsPerVatID { get; set; }
        public Items.Items Items { get; set; }
        public PaymentTypes PaymentTypes { get; set; }
        public decimal FulllAmountInclVat { get; set; }


        public override string ToString()
        {
            string res = "TData \n";
            if (Items != null)
                res += Items + "\n";
            res += "--------\n";
            // The "C" format uses the current culture's currency symbol and decimals.
            res += "FullAmount: " + FulllAmountInclVat.ToString("C") + "\n";
            res += "--------\n";
            res += "Taxes: \n";
            if (AmountsPerVatID != null)
                res += AmountsPerVatID.ToString();
            if (PaymentTypes != null)
                res += PaymentTypes;


            return res;
        }
    }
}
