/*
 * List of transaction lines that totals its lines' per-VAT amounts, either merged into one
 * AmountsPerVatID or as a single decimal sum.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class TransactionLineList :List<ATransactionLine>
    {
        public AmountsPerVatID GetAggregatedTaxes()
        {
            // Null entries and lines without amounts are skipped, so an empty list yields an empty
            // AmountsPerVatID.
            AmountsPerVatID lAggregatedResult = new AmountsPerVatID();

            foreach(ATransactionLine lLine in this)
            {
                if(lLine?.amounts_per_vat_id != null)
                {
                    lAggregatedResult.AddOrAggregate(lLine.amounts_per_vat_id);
                }
            }

            return lAggregatedResult;
        }

        public decimal GetTotalSum()
        {
            // Each line adds GetFullAmount of its amounts; with no usable line the sum stays 0.
            decimal result = 0;

            foreach(ATransactionLine lLine in this)
            {
                if(lLine?.amounts_per_vat_id != null)
                {
                    result += lLine.amounts_per_vat_id.GetFullAmount();
                }
            }

            return result;
        }
    }
}
