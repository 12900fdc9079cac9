/*
 * Parses one payment from a JSON token: amount, display name and payment type.
 */
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment
{
    public class PaymentType
    {
        public PaymentType(JToken keyValuePair)
        {
            Amount = keyValuePair.Value<decimal>("amount");
            Name = keyValuePair.Value<string>("name");
            var paymentTypeString = keyValuePair.Value<string>("type");
            // The type text is lowercased before parsing, so only enum member names written in
            // lowercase can match; unknown text throws.
            Type = (PaymentTypeEnum)System.Enum.Parse(typeof(PaymentTypeEnum),paymentTypeString.ToLower());
        }

        public decimal Amount { get; set; }
        public string Name { get; set; }
        public PaymentTypeEnum Type { get; set; }

        public override string ToString()
        {
            string res = "";
            res += "Name: " + Name;
            res += "(" + Type + ")\n";
            // Amount uses the current culture's currency format.
            res += "Amount: " + Amount.ToString("C");
            return res;
        }
    }
}
