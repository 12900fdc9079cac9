/*
 * List of per-VAT-id base amounts built from a JSON array, one AmountPerVatID per element; a null
 * array gives an empty list.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items
{
    public class BaseAmountsPerVatID : List<AmountPerVatID>
    {
        public BaseAmountsPerVatID(JArray value)
        {
            if (value != null)
            {
                foreach (JToken o in value)
                {
                    var ap = new AmountPerVatID(o);
                    Add(ap);
                }
            }
        }

        /// <summary>
        /// Returns "No amounts" for an empty list, otherwise one amount per line, each ending in a
        /// newline.
        /// </summary>
        public override string ToString()
        {
            string res="";

            if(Count <1)
                res="No amounts";
            else
            {
                foreach (var amount in this)
                    res += amount + "\n";
            }

            return res;
        }
    }

}
