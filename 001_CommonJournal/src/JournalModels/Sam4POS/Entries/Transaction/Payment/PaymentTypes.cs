/*
 * Builds the payment list from a JSON array, one PaymentType per element; a null array gives an
 * empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Payment
{
    public class PaymentTypes : List<PaymentType>
    {
        public PaymentTypes(JArray value)
        {
            if (value != null)
            {
                foreach (JToken o in value)
                {
                    var payType = new PaymentType(o);
                    Add(payType);
                }
            }
        }

        /// <summary>
        /// An empty list prints "NoPayment"; otherwise each payment is followed by a space and a
        /// newline.
        /// </summary>
        public override string ToString()
        {
            if (Count < 1)
                return "NoPayment";
            var res = "";
            foreach (var paymentType in this)
                res += paymentType + " \n";
            return res;
        }
    }
}
