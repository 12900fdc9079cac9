using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head.Agency;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    /// <summary>
    /// A sold item with its number, quantity, price, VAT amounts and nested sub items.
    /// </summary>
    [Serializable]
    public class Item
    {
        /// <summary>
        /// gtin starts as the placeholder "not set" until a real value is assigned.
        /// </summary>
        public Item()
        {
            gtin = "not set";
        }

        /// <summary>
        /// Number refering to the sold item
        /// </summary>
        [IgnoreDataMember]
        public long ItemNumberAsLong { get; set; }


        /// <summary>
        /// Read-only text form of ItemNumberAsLong, the only item number that is written out.
        /// </summary>
        public string number
        {
            get
            {
                return ItemNumberAsLong.ToString();
            }
        }

        public decimal quantity { get; set; }

        public long group_id { get; set; }
        public string group_name { get; set; }

        [DefaultValue(0)]
        public decimal price_per_unit { get; set; }
        public string quantity_measure { get; set; }
        public decimal quantity_factor { get; set; }

        #region sum-amounts (incl. vat)

        /// <summary>
        /// Sum amount without discounts and extra amounts
        /// </summary>
        public General.AmountsPerVatID base_amounts_per_vat_id { get; set; }

        /// <summary>
        /// Sum amount of discounts
        /// </summary>
        public General.AmountsPerVatID discounts_per_vat_id { get; set; }

        /// <summary>
        /// Sum amount of extra fees like tips or deposits
        /// </summary>
        public General.AmountsPerVatID extra_amounts_per_vat_id { get; set; }

        #endregion

        public List<Item> sub_items { get; set; }

        public string gtin { get; set; }
    }

    /// <summary>
    /// Transaction-Line with a merchandise export.
    /// </summary>
    [Serializable]
    public class ItemLine : ATransactionLine
    {
        public Item item { get; set; }

        /// <summary>
        /// Mapped to a purchaser_agency_id specified in the head.
        /// </summary>
        public int purchaser_agency_id { get; set; }

        /// <summary>
        /// Certain external numbers or external-identification ids relevant for the sold item.
        /// </summary>
        public string external_invoice_number { get; set; }
    }
}
