/*
 * Holds the data part of a transaction: its full amount, payment types, transaction-level VAT
 * amounts, notes and lines, with checks and a clean-up step over the lines. QuantityMeasure,
 * declared alongside, pairs a factor with a unit and prints them as, for example, 0.5 kg.
 */
using System;
using Common_Journal.General.ExtensionMethods;
using Common_Journal.JournalModels.Taxonomie.Current.General;
using Common_Journal.JournalModels.Taxonomie.Current.General.AmountsPerVatAndRate;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie.Current.Head.VatDefinition;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData
{
    [Serializable]
    public class QuantityMeasure
    {
        public decimal Factor { get; set; }
        public string Measure { get; set; }

        public override string ToString()
        {
            return this.Factor + " " + this.Measure;
        }
    }

    [Serializable]
    public class TransactionData
    {
       
      
        public decimal full_amount_incl_vat { get; set; }

        public PaymentTypes payment_types { get; set; }

        public AmountsPerVatID amounts_per_vat_id { get; set; }

        
        

        public string notes { get; set; }

        #region transaction lines

        public Line.TransactionLineList lines { get; set; }

        #endregion


        /// <summary>
        /// True when any of amount, payment types, VAT amounts or lines is set; notes alone do not
        /// count, and a zero amount counts as unset.
        /// </summary>
        public bool AnythingSet()
        {
            return this.full_amount_incl_vat != 0 ||
                   this.payment_types != null ||
                   this.amounts_per_vat_id != null ||
                   this.lines != null;
        }

        /// <summary>
        /// Returns true at the first line whose business case has the given type; null lines and
        /// lines without a business case are passed over.
        /// </summary>
        public bool ContainsType(BCTypeEnum pBcType)
        {
            if (this.lines != null)
            {
                foreach (var transactionLine in this.lines)
                {
                    if (transactionLine != null && transactionLine.business_case!= null && transactionLine.business_case.BcTypeEnum == pBcType)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Clears the VAT amounts on each line's business case, so
        /// TransactionLineList.GetAggregatedTaxes yields nothing for these lines afterwards; the
        /// transaction-level amounts_per_vat_id is left as it is.
        /// </summary>
        public void RemoveTaxes()
        {
            if (this.lines != null)
            {
                foreach (var transactionLine in this.lines)
                {
                    if (transactionLine != null && transactionLine.business_case != null)
                    {
                        transactionLine.business_case.amounts_per_vat_id = null;
                    }
                        
                }

            }
        }
    }
}
