/*
 * Taxable position for a sold item. It holds the unit price, the multiplier, the price level, an
 * optional multiplier caption and the item itself, on top of the inherited amount and taxes.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.StandardJournal.Current.General.AccountableItems.Abstract;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position
{
    [Serializable]
    public abstract class ATaxableItemPosition : ATaxablePosition
    {
        /// <summary>
        /// Copies the multiplier, price level, unit price and the Item reference after the base
        /// copy.
        /// </summary>
        protected ATaxableItemPosition(ATaxableItemPosition pModel) : base(pModel)
        {
            Multiplier = pModel.Multiplier;
            PriceLevel = pModel.PriceLevel;
            UnitPrice = pModel.UnitPrice;
            Item = pModel.Item;
        }

        protected ATaxableItemPosition() { }

        public decimal Multiplier { get; set; }
        public int PriceLevel { get; set; }
        public decimal UnitPrice { get; set; }
        public string MultiplierCaption { get; set; }

        public ATaxableItem Item { get; set; }

        /// <summary>
        /// Appends the quantity line; for example, multiplier 2 and unit price 1.5 give "2x1.50" in
        /// a culture that uses a dot.
        /// </summary>
        public override string ToString()
        {
            var result = base.ToString() + "\n\r Item: ";
            result += " " + Multiplier + "x" + UnitPrice.ToString("F") + " ";

            return result;
        }
    }
}
