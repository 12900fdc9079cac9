/*
 * Adds item data to a taxable position: multiplier, price level, unit price, a caption and the
 * item. It has a copy constructor and text output that extends the base text.
 */
using System;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Taxes;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.AccountableItems.Abstract;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position
{
    [Serializable]
    public abstract class ATaxableItemPosition : ATaxablePosition
    {
        /// <summary>
        /// Item is copied by reference, so both positions share one item object.
        /// </summary>
        protected ATaxableItemPosition(ATaxableItemPosition pModel) : base(pModel)
        {
            this.Multiplier = pModel.Multiplier;
            this.PriceLevel = pModel.PriceLevel;
            this.UnitPrice = pModel.UnitPrice;
            this.Item = pModel.Item;
        }

        protected ATaxableItemPosition(): base()
        {
            
        }

        public decimal Multiplier { get; set; }

        public int PriceLevel { get; set; }

        public decimal UnitPrice { get; set; }
         
        public string MultiplierCaption { get; set; }

        public ATaxableItem Item { get; set; }

        public override string ToString()
        {
            string retVal = base.ToString() + "\n\r Item: ";
            // Example: Multiplier 2 and UnitPrice 3.5 append "2x3.50", with the price in
            // fixed-point format.
            retVal += " " + this.Multiplier.ToString() + "x" + this.UnitPrice.ToString("F") + " ";
            return retVal;
        }
    }
}
