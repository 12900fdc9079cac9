/*
 * A list of transaction lines that can total its own amounts.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line
{
    [Serializable]
    public class TransactionLineList : List<ATransactionLine>
    {

        /// <summary>
        /// Merges each line's amounts_per_vat_id with AddOrAggregate. Null lines and lines without
        /// amounts are skipped, so an empty list gives an empty result.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxes()
        {
            AmountsPerVatID retVal = new AmountsPerVatID();

            foreach (ATransactionLine currLine in this)
            {
                if (currLine != null && currLine.amounts_per_vat_id != null)
                {
                    retVal.AddOrAggregate(currLine.amounts_per_vat_id);
                }
            }

            return retVal;
        }

        /// <summary>
        /// Sums GetFullAmount over lines that have amounts; other lines add nothing, and an empty
        /// list gives 0.
        /// </summary>
        public decimal GetTotalSum()
        {
            decimal retVal = 0;

            foreach (ATransactionLine currentLine in this)
            {
                if (currentLine != null && currentLine.amounts_per_vat_id != null)
                {
                    retVal += currentLine.amounts_per_vat_id.GetFullAmount();
                }
            }

            return retVal;
        }
    }
}
