/*
 * A list of transaction lines that sums the VAT amounts found on the lines' business cases.
 */
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.General;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Payment;
using System;
using System.Collections.Generic;


namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line
{
    [Serializable]
    public class TransactionLineList : List<ATransactionLine>
    {
        /// <summary>
        /// Gets the aggregated taxes, WITHOUT considering storno or training
        /// </summary>
        /// <returns></returns>
        public AmountsPerVatID GetAggregatedTaxes()
        {
            // Each line's amounts are merged into a fresh AmountsPerVatID through AddOrAggregate;
            // lines without a business case or without amounts add nothing, and an empty list
            // gives an empty result.
            var list = new AmountsPerVatID();
            foreach (var tLine in this)
            {
                if(tLine.business_case != null)
                { 
                    var amounts = tLine.business_case.amounts_per_vat_id;
                    if (amounts != null)
                    {
                        list.AddOrAggregate(amounts);
                    }
                }
                
            }
            return list;
        }

        /// <summary>
        /// Returns the full amount of the merged line amounts, and falls back to 0 if the aggregate
        /// is null.
        /// </summary>
        public decimal GetTotalSum()
        {
            var bcs = GetAggregatedTaxes();

            decimal ret = 0;
            if (bcs != null)
            {
                ret = bcs.GetFullAmount();
            }

            return ret;
        }
    }
}
