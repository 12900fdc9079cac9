/*
 * Parses one sold item from a JSON token: group id and name, item type, number, unit price,
 * quantity with its measure text, and the base amounts per VAT id. The base amounts reuse the
 * transaction-level AmountsPerVatID parser.
 */
using Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Data;
using Newtonsoft.Json.Linq;

namespace Common_Journal.JournalModels.Sam4POS.Entries.Transaction.Items
{
    public class Item
    {
        public Item(JToken it)
        {
            // A null token leaves every property at its default, so BaseAmountsPerVatID stays null
            // and ItemType holds the enum's zero value.
            if (it == null)
                return;
            GroupID = it.Value<long>("groupId");
            GroupName = it.Value<string>("groupName");
            string itemType = it.Value<string>("itemType");
            // Enum.Parse is case-sensitive here and throws on null or an unknown name; Items passes
            // that on.
            ItemType = (ItemType)System.Enum.Parse(typeof (ItemType), itemType);

            Number = it.Value<long>("number");
            PricePerUnit = it.Value<decimal>("pricePerUnit");
            Quantity = it.Value<decimal>("quantity");
            QuantityMeasure = it.Value<string>("quantityMeasure");

            BaseAmountsPerVatID= new AmountsPerVatID(it.Value<JArray>("baseAmountsPerVatId"));
        }

        public AmountsPerVatID BaseAmountsPerVatID { get; set; }

        public long GroupID { get; set; }
        public string GroupName { get; set; }
        public ItemType ItemType { get; set; }
        public long Number { get; set; }
        public decimal PricePerUnit { get; set; }
        public decimal Quantity { get; set; }
        public string QuantityMeasure { get; set; }

        /// <summary>
        /// Prints number, group, type, base amounts and quantity on separate lines. A null
        /// BaseAmountsPerVatID prints as empty text, and PricePerUnit is not shown.
        /// </summary>
        public override string ToString()
        {
           var res = "";
                res += "ID " + Number+"\n";
                res += "Group: " + GroupName + " (" + GroupID + ") \n";
                res += "Type: " + ItemType + "\n";
                res += "BaseAmounts: " + BaseAmountsPerVatID + "\n";
                res += "Quantity: " + Quantity + " " + QuantityMeasure;
            return res;
        }
    }
}
