/*
 * Builds the per-VAT-id amount list from a JSON array, one AmountPerVatID per element; a null
 * array gives an empty list.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data
{
    public class AmountsPerVatID : List<AmountPerVatID>
    {
        public AmountsPerVatID(JArray pObject)
        {
            if (pObject != null)
            {
                foreach (JToken o in pObject)
                {
                    var apv = new AmountPerVatID(o);
                    Add(apv);
                }
            }
        }

        /// <summary>
        /// An empty list prints "No amounts"; otherwise each amount ends with a newline.
        /// </summary>
        public override string ToString()
        {
            var res = "";
            if (Count < 1)
                res += "No amounts";
            else
            {
                foreach (var amount in this)
                    res += amount + "\n";
            }
            return res;
        }
    }
}
