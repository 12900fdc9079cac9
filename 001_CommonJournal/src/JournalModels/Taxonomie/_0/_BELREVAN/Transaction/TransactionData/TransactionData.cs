/*
 * Carries a transaction's money data: the gross total, payment types, per-VAT amounts and the line
 * list. Its helpers tell whether any of these is filled, search the lines for a business-case
 * type, and clear the per-line taxes.
 */
using System;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction.TransactionData
{
    [Serializable]
    public class TransactionData
    {
        public decimal full_amount_incl_vat { get; set; }
        public PaymentTypes payment_types { get; set; }
        public AmountsPerVatID amounts_per_vat_id { get; set; }

        /// <summary>
        /// Gets or sets the notes.
        /// WARNING! NOT ALLOWED IN TAXONOMIE
        /// </summary>
        /// <value>The notes.</value>
        public string notes { get; set; }

        public TransactionLineList lines { get; set; }

        /// <summary>
        /// Anythings the set.
        /// </summary>
        /// <returns><c>true</c>, if set was anythinged, <c>false</c> otherwise.</returns>
        public bool AnythingSet()
        {
            // notes is left out, so data with only notes set counts as empty, and a
            // full_amount_incl_vat of zero also counts as unset.
            return
                full_amount_incl_vat != 0 ||
                payment_types != null ||
                amounts_per_vat_id != null ||
                lines != null
            ;
        }

        public bool ContainsType(BCTypeEnum pBcType)
        {
            // Returns on the first matching line; null lines and lines without a business case
            // never match.
            if(lines != null)
            {
                foreach(ATransactionLine lLine in lines)
                {
                    if(lLine?.business_case != null && lLine.business_case.BcTypeEnum == pBcType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void RemoveTaxes()
        {
            // Only the lines' amounts are cleared; the data-level amounts_per_vat_id and
            // full_amount_incl_vat stay, and TransactionLineList's totals then skip every cleared
            // line.
            if(lines != null)
            {
                foreach(ATransactionLine lLine in lines)
                {
                    if(lLine != null)
                    {
                        lLine.amounts_per_vat_id = null;
                    }
                }
            }
        }
    }
}
