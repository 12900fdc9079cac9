/*
 * An item with number, quantity, grouping, price and three sets of VAT amounts, plus sub_items of
 * the same type, so an item can form a tree. gtin starts as "not set", and number renders
 * ItemNumberAsLong as a string.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie.Current.General;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class Item
    {
        public Item()
        {
            this.gtin = "not set";
        }
        [IgnoreDataMember]
        public long ItemNumberAsLong { get; set; }
        public string number
        {
            get { return this.ItemNumberAsLong.ToString(); }
        }
        public decimal quantity { get; set; }

        public decimal quantity_factor { get; set; }

        public long group_id { get; set; }

        public string group_name { get; set; }
       
        /// <summary>
        /// With DefaultValue(0), ignore-defaults JSON settings leave a zero price out of the file.
        /// </summary>
        [DefaultValue(0)]
        public decimal price_per_unit { get; set; }

        public string quantity_measure { get; set; }

        public AmountsPerVatID base_amounts_per_vat_id { get; set; }

        public AmountsPerVatID discounts_per_vat_id { get; set; }

        public AmountsPerVatID extra_amounts_per_vat_id { get; set; }

        public List<Item> sub_items { get; set; }

        public string gtin { get; set; }
    }
}
