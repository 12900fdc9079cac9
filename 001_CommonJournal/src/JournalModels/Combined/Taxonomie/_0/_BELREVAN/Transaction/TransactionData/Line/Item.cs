/*
 * Describes the item on an item line: number, name, quantity and factor, group, unit price and
 * measure, per-VAT base, discount and extra amounts, nested sub-items and a GTIN. number is the
 * read-only text of ItemNumberAsLong, so it reads "0" when nothing is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Taxation;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class Item
    {
        #region Constructors
        public Item()
        {
            gtin = "not set";
        }


        #endregion
        #region Propertys

        [IgnoreDataMember]
        public long ItemNumberAsLong { get; set; }
        public string number
        {
            get { return ItemNumberAsLong.ToString(); }
        }

        public string name { get; set; }
        public decimal quantity { get; set; }
        public decimal quantity_factor { get; set; }
        public long group_id { get; set; }
        public string group_name { get; set; }

        /// <summary>
        /// DefaultValue(0) does not set anything; the price starts at 0 only as the decimal
        /// default.
        /// </summary>
        [DefaultValue(0)]
        public decimal price_per_unit { get; set; }

        public string quantity_measure { get; set; }
        public AmountsPerVatID base_amounts_per_vat_id { get; set; }
        public AmountsPerVatID discounts_per_vat_id { get; set; }

        public AmountsPerVatID extra_amounts_per_vat_id { get; set; }

        /// <summary>
        /// Items can nest through this list, which starts null.
        /// </summary>
        public List<Item> sub_items { get; set; }

        public string gtin { get; set; }

        #endregion
    }
}
