/*
 * List of transaction lines that adds up the VAT amounts held by each line's business case;
 * GetTotalSum builds on GetAggregatedTaxes.
 */
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using System;
using System.Collections.Generic;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line
{
    /// <summary>
    /// Holds a list of single transaction-lines, wich as a whole result in
    /// this transaction.
    /// </summary>
    [Serializable]
    public class TransactionLineList : List<ATransactionLine>
    {
        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID GetAggregatedTaxes()
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID lRet = new General.AmountsPerVatID();

            foreach(var l in this)
            {
                // Lines without a business case, or whose case has no amounts, add nothing, so an
                // empty list yields an empty AmountsPerVatID.
                if(l.business_case != null)
                {
                    Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID lBcTaxes = l.business_case.amounts_per_vat_id;
                    if (lBcTaxes != null)
                    {
                        lRet.AddOrAggregate(lBcTaxes);
                    }
                }
            }

            return lRet;
        }

        public decimal GetTotalSum()
        {
            var lAggTaxes = GetAggregatedTaxes();
            decimal lRet = 0;
            if(lAggTaxes != null)
            {
                // GetAggregatedTaxes always returns a new object, so this branch is always taken
                // and the total is the aggregate's full amount.
                lRet = lAggTaxes.GetFullAmount();
            }
            return lRet;
        }
    }
}
