/*
 * Amount position that carries a TaxrateList with the gross amount per tax rate or tax ID. The add
 * methods create the list on first use and aggregate into it. The list's total gross can be read
 * back or written into Amount.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position
{
    [Serializable]
    public abstract class ATaxablePosition : ARegistrationReceiptAmountPosition
    {
        /// <summary>
        /// Taxrates is assigned, so the copy and the source share one TaxrateList object until one
        /// of them replaces it.
        /// </summary>
        protected ATaxablePosition(ATaxablePosition pModel) : base(pModel)
        {
            TaxSwitched = pModel.TaxSwitched;
            Taxrates = pModel.Taxrates;
        }

        protected ATaxablePosition() { }

        public TaxrateList Taxrates { get; set; }
        public bool TaxSwitched { get; set; }

        public override string ToString()
        {
            var result = base.ToString() + "\n\r Taxes: ";

            if (Taxrates != null)
            {
                result += Taxrates + " ";
            }

            return result;
        }

        public void AddGrossTaxAmountByRate(decimal pAmount, decimal pRate)
        {
            if (Taxrates == null)
                Taxrates = new TaxrateList();

            Taxrates.AddOrAggregateByTaxrate(pAmount, pRate);
        }

        public void AddGrossTaxAmountByTaxID(decimal pFullAmount, int pTaxID)
        {
            if (Taxrates == null)
                Taxrates = new TaxrateList();

            Taxrates.AddOrAggregateByTaxID(pFullAmount, pTaxID);
        }

        /// <summary>
        /// A null Taxrates gives false; an existing list counts as set when Amount is 0 or the list
        /// has any values set.
        /// </summary>
        public bool TaxRateSet()
        {
            return Taxrates != null && (Amount == 0 || Taxrates.AnyValuesSet());
        }

        public decimal GetTotalGrossAmount()
        {
            decimal grossAmount = new decimal(0);

            if (Taxrates != null)
            {
                grossAmount = Taxrates.GetTotalGrossAmount();
            }

            return grossAmount;
        }

        /// <summary>
        /// Amount is left unchanged when Taxrates is null.
        /// </summary>
        public void SetAmountByTaxrates()
        {
            if (Taxrates != null)
            {
                Amount = Taxrates.GetTotalGrossAmount();
            }
        }
    }
}
