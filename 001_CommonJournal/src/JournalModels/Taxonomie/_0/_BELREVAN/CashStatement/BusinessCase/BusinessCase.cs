/*
 * Business cases of a cash statement, each holding per-VAT-id amounts and a type string taken from
 * an enum. The BusinessCases list merges incoming cases by enum type plus name and aggregates
 * their VAT amounts by VAT id through AmountsPerVatID. It also sums totals over all cases.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase
{
    public class BusinessCase
    {
        /// <summary>
        /// A new case starts with a placeholder name and an empty amount list, so GetTotalAmount
        /// returns 0 until amounts are added.
        /// </summary>
        public BusinessCase()
        {
            name = "not further specified";
            amounts_per_vat_id = new AmountsPerVatID();
        }

        [IgnoreDataMember]
        public BCTypeEnum BcTypeEnum { get; set; }

        public string name { get; set; }

        /// <summary>
        /// The serialized type is the enum member's name, while the enum itself is excluded from
        /// data-contract output.
        /// </summary>
        public string type
        {
            get
            {
                var lS = BcTypeEnum.ToString();
                return lS;
            }
        }

        public int purchaser_agency_id { get; set; }
        public AmountsPerVatID amounts_per_vat_id { get; set; }

        /// <summary>
        /// The total is the sum of the amounts including VAT, or 0 when the amount list is null.
        /// </summary>
        public decimal GetTotalAmount()
        {
            var result = 0.0m;

            if (amounts_per_vat_id != null)
            {
                result = amounts_per_vat_id.GetFullAmount();
            }

            return result;
        }
    }

    public class BusinessCases : List<BusinessCase>
    {
        public AmountsPerVatID GetAggregatedTaxValues()
        {
            var lResult = new AmountsPerVatID();

            foreach (var lBusinessCase in this)
            {
                if (lBusinessCase != null)
                {
                    lResult.AddOrAggregate(lBusinessCase.amounts_per_vat_id);
                }
            }
            return lResult;
        }


        /// <summary>
        /// The test uses the net total, so a case whose amounts cancel, such as +10 and -10, is
        /// skipped just like a null case.
        /// </summary>
        public void AddIfNotEmpty(BusinessCase pCase)
        {
            if (pCase != null && pCase.GetTotalAmount() != 0.0m)
            {
                Add(pCase);
            }
        }

        public decimal GetTotalSum()
        {
            var lResult = 0.0m;

            foreach (var lBusinessCase in this)
            {
                if (lBusinessCase != null)
                {
                    lResult += lBusinessCase.GetTotalAmount();
                }
            }
            return lResult;
        }

        /// <summary>
        /// Matches on both enum type and name. With no match, a new case is added; otherwise
        /// pAmountPerVatID is merged into the found case by VAT id. The amounts always come from
        /// the second argument, not from pCaseToAddOrUpdate's own list.
        /// </summary>
        public void UpdateOrCreate(BusinessCase pCaseToAddOrUpdate, AmountsPerVatID pAmountPerVatID)
        {
            var lBusinessCase = GetByBcType(pCaseToAddOrUpdate.BcTypeEnum, pCaseToAddOrUpdate.name);
            if (lBusinessCase == null)
            {
                // The new case gets its own copy of the amounts, so later aggregation into it
                // leaves the caller's list untouched, and it gets purchaser_agency_id 1.
                var lInit = new BusinessCase()
                {
                    BcTypeEnum = pCaseToAddOrUpdate.BcTypeEnum,
                    name = pCaseToAddOrUpdate.name,
                    amounts_per_vat_id = new AmountsPerVatID(pAmountPerVatID),
                    purchaser_agency_id = 1
                };


                Add(lInit);
            }
            else
            {
                // A found case whose amount list was set to null gets a fresh list before the
                // merge.
                if (lBusinessCase.amounts_per_vat_id == null)
                {
                    lBusinessCase.amounts_per_vat_id = new AmountsPerVatID();
                }

                lBusinessCase.amounts_per_vat_id.AddOrAggregate(pAmountPerVatID);
            }
        }

        private BusinessCase GetByBcType(BCTypeEnum pBcTypeAsEnum, string pName)
        {
            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lBusinessCase in this)
            {
                if (lBusinessCase != null && lBusinessCase.BcTypeEnum == pBcTypeAsEnum && lBusinessCase.name == pName)
                {
                    return lBusinessCase;
                }
            }
            return null;
        }

        /// <summary>
        /// Merges a whole list, passing each case's own amounts, so cases sharing type and name
        /// collapse into one entry with summed VAT amounts.
        /// </summary>
        public void UpdateOrCreate(BusinessCases pBcs)
        {
            if (pBcs != null)
            {
                foreach (var lBusinessCase in pBcs)
                {
                    if (lBusinessCase != null)
                    {
                        UpdateOrCreate(lBusinessCase, lBusinessCase.amounts_per_vat_id);
                    }
                }
            }
        }
    }
}
