using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items
{
    public class Items : List<Item>
    {
        /// <summary>
        /// A null array throws here, so "items" must be present. One failing item aborts the whole
        /// list, since no exception is caught here.
        /// </summary>
        public Items(JArray pJObject)
        {
            foreach (JToken o in pJObject)
            {
                var item = new Item(o);
                Add(item);
            }
        }

        public override string ToString()
        {
            string res = "";
            if (Count < 1)
                res = "No Items";
            else
            {
                foreach (var item in this)
                    res += item + "\n";
            }
            return res;
        }
    }
}
