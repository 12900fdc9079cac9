/*
 * Builds a transaction's item list from a JSON array, one Item per element in array order.
 * ToString prints "No Items" when the list is empty, else one item per line.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items
{
    public class Items : List<Item>
    {
        /// <summary>
        /// The array must not be null, because a null array makes the foreach throw.
        /// </summary>
        public Items(JArray pJObject)
        {
            foreach (JToken o in pJObject)
            {
                // An item that fails to parse is passed on, so the whole transaction fails.
                try
                {
                    var item = new Item(o);
                    Add(item);
                }
                catch (Exception)
                {
                    throw;
                }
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
