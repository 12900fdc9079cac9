/*
 * Extends an amount position with a list of tax rates, which is created lazily the first time a
 * gross amount is added either by rate or by tax ID. Gross totals are read from that list, and
 * SetAmountByTaxrates writes the total into Amount, so Amount and the rates only agree after that
 * call.
 */
using System;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Position
{
    [Serializable]
    public abstract class ATaxablePosition : ARegistrationReceiptAmountPosition
    {
        #region Constructors

        protected ATaxablePosition(ATaxablePosition pModel) : base(pModel)
        {
            TaxSwitched = pModel.TaxSwitched;
            // Only the TaxrateList reference is assigned, so the copy and pModel share one list,
            // and aggregation on either one shows in both.
            Taxrates = pModel.Taxrates;
        }

        protected ATaxablePosition()
        {
        }

        #endregion

        #region Public Properties

        public TaxrateList Taxrates { get; set; }

        public bool TaxSwitched { get; set; }

        #endregion

        #region Life Cycle

        public override string ToString()
        {
            // The tax text follows "\n\r", and with no rate list the result ends in "Taxes: ".
            var lRet = base.ToString() + "\n\r Taxes: ";

            if (Taxrates != null)
            {
                lRet = lRet + (Taxrates?.ToString() + " ");
            }

            return lRet;
        }

        public void AddGrossTaxAmountByRate(decimal pAmount, decimal pRate)
        {
            if (Taxrates == null)
            {
                Taxrates = new TaxrateList();
            }

            Taxrates.AddOrAggregateByTaxrate(pAmount, pRate);
        }

        public void AddGrossTaxAmountByTaxID(decimal pFullAmount, int pTaxID)
        {
            if (Taxrates == null)
            {
                Taxrates = new TaxrateList();
            }

            Taxrates.AddOrAggregateByTaxID(pFullAmount, pTaxID);
        }

        /// <summary>
        /// Returns false while no rate list exists, even when Amount is zero. A zero Amount
        /// together with an existing list counts as set, because the check short-circuits before
        /// AnyValuesSet.
        /// </summary>
        public bool TaxRateSet()
        {
            return Taxrates != null && (Amount == 0 || Taxrates.AnyValuesSet());
        }

        public decimal GetTotalGrossAmount()
        {
            decimal lRet;
            lRet = 0;

            if (Taxrates != null)
            {
                lRet = Taxrates.GetTotalGrossAmount();
            }

            return lRet;
        }

        #endregion

        /// <summary>
        /// Leaves Amount untouched when no rate list exists.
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
