/*
 * List of business cases that can total their amounts, aggregate them per VAT ID, and merge cases
 * by type and name. UpdateOrCreate finds a case through GetByBcType, adds a copy when none
 * matches, and otherwise folds the new amounts into the match. Null entries are skipped
 * throughout.
 */
using Common_Journal.JournalModels.Taxonomie.Current.General;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase
{
    public class BusinessCases : List<BusinessCase>
    {
        /// <summary>
        /// Aggregates the amounts_per_vat_id of all business cases.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxValues()
        {
            // Starts from a new, empty AmountsPerVatID, so an empty list gives an empty result
            // rather than null.
            AmountsPerVatID values = new AmountsPerVatID();

            foreach (BusinessCase businessCase in this)
            {
                if (businessCase != null)
                {
                    values.AddOrAggregate(businessCase.amounts_per_vat_id);
                }
            }
            return values;
        }
        /// <summary>
        /// Adds case to this if <see cref="BusinessCase.GetTotalAmount"/> is not equal 0.
        /// </summary>
        public void AddIfNotEmpty(BusinessCase pCase)
        {
            // A null case, or one whose amounts sum to zero (for example +5 and -5), is not added.
            if(pCase!= null && pCase.GetTotalAmount() != 0)
                Add(pCase);
        }


        public decimal GetTotalSum()
        {
            decimal runningSum = 0;
            foreach (BusinessCase businessCase in this)
            {
                if (businessCase != null)
                {
                    runningSum += businessCase.GetTotalAmount();
                }
            }
            return runningSum;
        }

        public void UpdateOrCreate(BusinessCase pCaseToAddOrUpdate)
        {
            if (pCaseToAddOrUpdate == null)
                return;

            // The match key is BcTypeEnum plus name, compared with ordinal string equality. Names
            // that differ only in letter case therefore create separate entries, and a null name
            // matches only null.
            var bscase = GetByBcType(pCaseToAddOrUpdate.BcTypeEnum, pCaseToAddOrUpdate.name);
            if (bscase == null)
            {
                var newCase = new BusinessCase(pCaseToAddOrUpdate);
                Add(newCase);
            }
            else
            {
                // A matched case with null amounts first gets an empty AmountsPerVatID, so the
                // aggregation has a target.
                if(bscase.amounts_per_vat_id == null)
                    bscase.amounts_per_vat_id = new AmountsPerVatID();
                bscase.amounts_per_vat_id.AddOrAggregate(pCaseToAddOrUpdate.amounts_per_vat_id);
            }

        }

        /// <summary>
        /// Returns the first match only, so later duplicates with the same type and name are never
        /// updated.
        /// </summary>
        private BusinessCase GetByBcType(BCTypeEnum pBcTypeAsEnum, string pName)
        {
            foreach (BusinessCase bseCase in this)
            {
                if (bseCase != null && bseCase.BcTypeEnum == pBcTypeAsEnum && bseCase.name == pName)
                    return bseCase;
            }
            return null;
        }

        public void UpdateOrCreate(BusinessCases pBcs)
        {
            if (pBcs != null)
            {
                foreach (BusinessCase businessCase in pBcs)
                {
                    if (businessCase != null)
                        UpdateOrCreate(businessCase);
                }
            }
        }
    }
}
