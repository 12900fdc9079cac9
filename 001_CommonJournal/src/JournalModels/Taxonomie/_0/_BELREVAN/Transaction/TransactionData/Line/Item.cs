/*
 * Serializable article data of an item line: quantity, unit price, group, measure, three sets of
 * per-VAT amounts and nested sub_items of the same type.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class Item
    {
        public Item()
        {
            // A new item carries this placeholder GTIN until a caller sets one.
            gtin = "not set";
        }

        [IgnoreDataMember]
        public Int64 ItemNumberAsLong { get; set; }

        /// <summary>
        /// Computed text of ItemNumberAsLong with no setter, so the number is changed only through
        /// ItemNumberAsLong.
        /// </summary>
        public string number { get { return ItemNumberAsLong.ToString(); } }
        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal quantity_factor { get; set; }
        public Int64 group_id { get; set; }
        public string group_name { get; set; }
        /// <summary>
        /// DefaultValue only marks zero as the default; the schema test serializes with
        /// DefaultValueHandling.Include, so a zero price is still written there.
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
