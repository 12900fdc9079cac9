/*
 * Per-rate tax figures and a list that deep-copies them. The values are stored as given; nothing
 * here derives net or tax from gross.
 */
using System . Collections . Generic;

namespace Common_Journal . JournalModels . Combined . StandardJournal . Current . General . AccountableItems . General . ItemTaxes
{
    public class TaxAmount
    {
        public int ID
        {
            get;
            set;
        }
        public decimal Rate
        {
            get;
            set;
        }
        public TaxrateType TaxrateType
        {
            get;
            set;
        }
        public decimal GrossValue
        {
            get;
            set;
        }
        public decimal NetValue
        {
            get;
            set;
        }
        public decimal TaxValue
        {
            get;
            set;
        }
        
        /// <summary>
        /// The only constructor, so new instances come from copying; new TaxAmount(null) gives ID
        /// 0, rate and all amounts zero, and TaxrateType at its default.
        /// </summary>
        public TaxAmount(TaxAmount pTaxAmount)
        {
            if(pTaxAmount == null)
            {
                return;
            }
            ID = pTaxAmount.ID;
            Rate = pTaxAmount.Rate;
            TaxrateType = pTaxAmount.TaxrateType;
            GrossValue = pTaxAmount.GrossValue;
            NetValue = pTaxAmount.NetValue;
            TaxValue = pTaxAmount.TaxValue;
        }
    }

    public class TaxAmounts : List < TaxAmount >
    {
        public TaxAmounts ( )
        {
        }

        /// <summary>
        /// Each entry is copied into a new object, so edits to the copy don't reach the source. A
        /// null entry is not skipped but becomes a TaxAmount with default values, and a null source
        /// gives an empty list.
        /// </summary>
        public TaxAmounts(TaxAmounts pTaxAmounts)
        {
            if(pTaxAmounts != null)
            {
                foreach(TaxAmount taxAmount in pTaxAmounts)
                {
                    TaxAmount newTaxAmount = new TaxAmount(taxAmount);
                    this.Add(newTaxAmount);
                }
            }
        }

    }

}
