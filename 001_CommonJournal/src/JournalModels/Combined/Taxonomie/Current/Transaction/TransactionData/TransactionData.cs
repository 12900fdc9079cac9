using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.Adress;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Line;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData.Payment;
using System;


namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData
{
    /// <summary>
    /// Pairs a factor with a unit of measure. ToString gives for example "0.5 kg".
    /// </summary>
    [Serializable]
    public class QuantityMeasure
    {
        public decimal Factor { get; set; }
        public string Measure { get; set; }
        public override string ToString()
        {
            return Factor.ToString() + " " + Measure;
        }
    }


    /// <summary>
    /// Amounts, payments, VAT split and lines of one transaction.
    /// </summary>
    [Serializable]
    public class TransactionData
    {
        #region sum-amounts (incl. vat)

        public decimal full_amount_incl_vat { get; set; }

        /// <summary>
        /// Holds a list of all cash-statement-types like cash, card or gold-card.
        /// </summary>
        public PaymentTypes payment_types { get; set; }

        /// <summary>
        /// Holds a list of all vatid to value pairs of this transaction.
        /// Per receipt: May overwrite the individually set vatid per business_case.
        /// </summary>
        public General.AmountsPerVatID amounts_per_vat_id { get; set; } 

        #endregion

        /// <summary>
        /// More extra info on the turnover like brash-fee and tips.
        /// </summary>
        public string notes { get; set; }

        /// <summary>
        /// Lists the lists of all single transaction-lines, wich as a whole result in
        /// this transaction.
        /// </summary>
        public TransactionLineList lines { get; set; }

        #region predicates

        /// <summary>
        /// Returns true, if any amounts, data, items or lines have been set.
        /// </summary>
        /// <returns></returns>
        public bool AnythingSet()
        {
            // A full amount of zero counts as not set. Empty but non-null lists count as set.
            return full_amount_incl_vat != 0
                || payment_types != null
                || amounts_per_vat_id != null
                || lines != null;
        }

        /// <summary>
        /// Returns true, if any line-item is of the given business-type.
        /// </summary>
        /// <param name="pBcType"></param>
        /// <returns></returns>
        public bool ContainsType(BCTypeEnum pBcType)
        {
            // Null lines and lines without a business case never match.
            if(lines != null)
            {
                foreach(var l in lines)
                {
                    if(l == null || l.business_case == null)
                    {
                        continue;
                    }
                    if (l.business_case.BcTypeEnum == pBcType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        #endregion

        /// <summary>
        /// Clears the VAT amounts of every line's business case, so the line sum of
        /// TransactionLineList becomes 0 afterwards.
        /// </summary>
        public void RemoveTaxes()
        {
            if(lines != null)
            {
                foreach(var l in lines)
                {
                    if(l == null || l.business_case == null)
                    {
                        continue;
                    }
                    l.business_case.amounts_per_vat_id = null;
                }
            }
        }
    }
}
