/*
 * Holds the money side of a transaction: the total including VAT, payment types, per-VAT amounts,
 * notes and the lines. Its methods inspect or trim the lines. The sum test reads these fields to
 * compare line, tax and payment totals.
 */
using System;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;
using Newtonsoft.Json;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData
{
    [Serializable]
    public class TransactionData
    {
        #region Constructors

        public TransactionData()
        {
        }

        #endregion

        #region Propertys
        public decimal full_amount_incl_vat { get; set; }

        public PaymentTypes payment_types { get; set; }
        public AmountsPerVatID amounts_per_vat_id { get; set; }
        public string notes { get; set; }

        public TransactionLineList lines { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// True if the total is nonzero or if any of payment types, amounts or lines is non-null,
        /// even when those collections are empty.
        /// </summary>
        public bool AnythingSet()
        {
            return
                full_amount_incl_vat != 0 ||
                (payment_types != null) ||
                (amounts_per_vat_id != null) ||
                (lines != null);
        }

        /// <summary>
        /// Checks each line's business case type and stops at the first match; no lines gives
        /// false.
        /// </summary>
        public bool ContainsType(BCTypeEnum pBcType)
        {
            if (lines != null)
            {
                foreach (ATransactionLine line in lines)
                {
                    if (line != null && line.business_case != null && line.business_case.BcTypeEnum == pBcType)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Clears per-line VAT amounts only. data.amounts_per_vat_id remains, so afterwards
        /// lines.GetTotalSum returns 0 while the transaction's own tax total is unchanged.
        /// </summary>
        public void RemoveTaxes()
        {
            if (lines != null)
            {
                foreach (ATransactionLine line in lines)
                {
                    if (line != null)
                    {
                        line.amounts_per_vat_id = null;
                    }
                }
            }
        }
        #endregion
    }
}
