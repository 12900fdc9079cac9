/*
 * A list of business cases that merges amounts by case and by VAT ID. UpdateOrCreate finds a case
 * by type and name, then either adds a new case holding a copy of the amounts or adds the amounts
 * into the existing case. GetAggregatedTaxValues and GetTotalSum summarize across all cases. Null
 * entries are skipped by every lookup and sum.
 */
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase
{
    public class BusinessCases : List<BusinessCase>
    {
        /// <summary>
        /// Builds a new object, so the cases' own amounts are not changed. Equal VAT IDs from
        /// different cases are summed into one entry.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxValues()
        {
            AmountsPerVatID lAggregated = new AmountsPerVatID();
            
            foreach (var aCase in this)
            {
                if (aCase != null)
                {
                    lAggregated.AddOrAggregate(aCase.amounts_per_vat_id);
                }
            }

            return lAggregated;
        }

        /// <summary>
        /// Drops a case whose incl_vat total is 0, including one whose entries cancel out, such as
        /// 10 and -10.
        /// </summary>
        public void AddIfNotEmpty(BusinessCase pCase)
        {
            if (pCase != null)
            {
                if (pCase.GetTotalAmount() != 0.0M)
                {
                    Add(pCase);
                }
            }
        }

        public decimal GetTotalSum()
        {
            decimal lTotalSum = 0.0M;
            foreach (var businessCase in this)
            {
                if (businessCase != null)
                {
                    lTotalSum += businessCase.GetTotalAmount();
                }
            }

            return lTotalSum;
        }

        /// <summary>
        /// pCaseToAddOrUpdate must not be null, and names must match exactly, including case. A new
        /// case is built rather than storing the argument; it gets purchaser_agency_id 1 and copied
        /// amounts. A null pAmountPerVatID gives a new case an empty list and leaves an existing
        /// case's sums unchanged.
        /// </summary>
        public void UpdateOrCreate(BusinessCase pCaseToAddOrUpdate, AmountsPerVatID pAmountPerVatID)
        {
            BusinessCase lExisting = GetByBcType(pCaseToAddOrUpdate.BcTypeEnum, pCaseToAddOrUpdate.name);
            if (lExisting == null)
            {
                var lNewCase = new BusinessCase()
                {
                    BcTypeEnum = pCaseToAddOrUpdate.BcTypeEnum,
                    name = pCaseToAddOrUpdate.name,
                    amounts_per_vat_id = new General.AmountsPerVatID(pAmountPerVatID),
                    purchaser_agency_id = 1
                };
                Add(lNewCase);
                return;
            }
            if (lExisting.amounts_per_vat_id == null)
            {
                lExisting.amounts_per_vat_id = new AmountsPerVatID();
            }
            lExisting.amounts_per_vat_id.AddOrAggregate(pAmountPerVatID);
        }

        private BusinessCase GetByBcType(BCTypeEnum pBcTypeAsEnum, string pName)
        {
            foreach (var businessCase in this)
            {
                if (businessCase != null)
                {
                    if (businessCase.BcTypeEnum == pBcTypeAsEnum && businessCase.name == pName)
                    {
                        return businessCase;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Each incoming case supplies both its key and its own amounts.
        /// </summary>
        public void UpdateOrCreate(BusinessCases pBcs)
        {
            if (pBcs != null)
            {
                foreach (var businessCase in pBcs)
                {
                    if (businessCase != null)
                    {
                        UpdateOrCreate(businessCase, businessCase.amounts_per_vat_id);
                    }
                }
            }
        }
    }
}
