/*
 * Position that cancels other positions: it keeps them in CanceledPositions and can rebuild its
 * own taxes as their reversed tax rates.
 */
using System;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.PositionList;
using Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Tax;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Position.Cancel
{
    [Serializable]
    public abstract class ACancelPosition : ATaxablePosition
    {
        public RegistrationReceiptPositionList CanceledPositions { get; set; }

        public override string ToString()
        {
            return base.ToString() + " Cancel";
        }

        /// <summary>
        /// Leaves Taxrates as it is when nothing is canceled; otherwise it replaces Taxrates with a
        /// new list. Each rate of each taxable canceled position is copied, and ReverseValues acts
        /// on the copy, so the canceled position's own entry keeps its values. The copies are added
        /// through AddOrAggregateByTaxID, keyed by tax ID, across all canceled positions.
        /// </summary>
        public void SetTaxratesByCanceledPositions()
        {
            if (CanceledPositions == null)
                return;

            Taxrates = new TaxrateList();
            foreach (ARegistrationReceiptPosition position in CanceledPositions)
            {
                if (position is ATaxablePosition)
                {
                    ATaxablePosition taxablePosition = position as ATaxablePosition;

                    TaxrateList taxrates = taxablePosition.Taxrates;

                    if (taxrates != null)
                    {
                        foreach (RegistrationReceiptTaxRate taxRate in taxrates)
                        {
                            var helper = new RegistrationReceiptTaxRate(taxRate);
                            helper.ReverseValues();

                            Taxrates.AddOrAggregateByTaxID(helper);
                        }
                    }
                }
            }
        }

        protected ACancelPosition() { }
    }
}
