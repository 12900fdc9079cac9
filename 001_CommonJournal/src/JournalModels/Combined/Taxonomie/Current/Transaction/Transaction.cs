using Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Head;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.Security;
using Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction.TransactionData;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.Transaction
{
    /// <summary>
    /// One receipt of a cash point closing, made up of head, data and signature block.
    /// </summary>
    [Serializable]
    public class Transaction
    {
        #region Herkunft

        /// <summary>
        /// Provides shallow data of the origin of the determined data
        /// like the cahpoint closing number or the transaction number.
        /// </summary>
        [IgnoreDataMember]
        public CashPointClosing Owner { get; set; }

        #endregion

        #region constructors
        public Transaction(
            Common_Journal.JournalModels.Combined.Taxonomie.Current.CashPointClosing pOwner
            )
        {
            Owner = pOwner;
        }
        #endregion

        #region signing (tim_taxonomy)

        public TransactionSecurity security { get; set; }

        #endregion

        #region names

        public TransactionHead head { get; set; }

        #endregion

        #region data container

        public TransactionData.TransactionData data { get; set; }

        #endregion


        #region helper infos

        /// <summary>
        /// Returns a distinct-List of all business cases included by this receipt.
        /// </summary>
        /// <returns></returns>
        public BusinessCases GetAllBcs()
        {
            BusinessCases lRet = new BusinessCases();
            if(data != null && data.lines != null)
            {
                foreach (var atl in data.lines)
                {
                    if (atl == null)
                    {
                        continue;
                    }
                    lRet.UpdateOrCreate(atl.business_case);
                }
            }

            return lRet;
        }

        #endregion

        public void AddSpecificTransactionType(string pName)
        {

        }

    }

    /// <summary>
    /// List specialization of Transaction with UI-enhanced makeups.
    /// </summary>
    [Serializable]
    public class Transactions : List<Transaction>
    {
        /// <summary>
        /// Returns an aggregated list of all tax-amounts for the transactions.
        /// </summary>
        /// <param name="pFilterNotTaxable">True, if the storno- and training transactions should be filtered out.</param>
        /// <returns></returns>
        public Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID GetAggregatedTaxes(bool pFilterNotTaxable = false)
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.General.AmountsPerVatID lRet = new General.AmountsPerVatID();
            foreach (var t in this)
            {
                if (t != null && t.data != null && t.data.amounts_per_vat_id != null)
                {
                    // A transaction without a head is treated as taxable, even when
                    // the filter is on.
                    if (pFilterNotTaxable && t.head != null && (t.head.training || t.head.storno))
                    {
                        //this transaction is untaxable and the filter has been turned on
                        continue;
                    }
                    var atpc = t.data.amounts_per_vat_id;
                    lRet.AddOrAggregate(atpc);
                }
            }
            return lRet;
        }

        /// <summary>
        /// Returns Total-sum of all transaction.
        /// </summary>
        /// <param name="pFilterTraining">True if training should not be included.</param>
        /// <returns></returns>
        public decimal GetTotalSum(bool pFilterTraining = false)
        {
            decimal lRet = 0;
            foreach(var ta in this)
            {
                if(ta == null)
                {
                    continue;
                }

                if(ta.head != null && ta.head.training && pFilterTraining)
                {
                    continue;
                }

                if(ta.data != null)
                {
                    lRet += ta.data.full_amount_incl_vat;
                }
            }
            return lRet;
        }

        /// <summary>
        /// Collects all business cases from these transactions, aggregated in a single enlist.
        /// </summary>
        /// <param name="pFilterTraining">Training-receipts may be filtered out.</param>
        /// <returns></returns>
        public BusinessCases GetAllAgreggatedBusinessCases(bool pFilterTraining = true)
        {
            BusinessCases lRet = new BusinessCases();
            foreach (var ta in this)
            {
                if (ta == null)
                {
                    continue;
                }

                if(ta.head != null && pFilterTraining && ta.head.training)
                {
                    //leave out training transactions
                    continue;
                }

                BusinessCases lAllBcs = ta.GetAllBcs();
                if(lAllBcs != null)
                    lRet.UpdateOrCreate(lAllBcs);
            }
            return lRet;
        }

        /// <summary>
        /// Aggregates all payment types of all transactions.
        /// </summary>
        /// <param name="pFilterTraining"></param>
        /// <returns></returns>
        public Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment GetAllAggregatedPayments(bool pFilterTraining = true)
        {
            Common_Journal.JournalModels.Combined.Taxonomie.Current.CashStatement.Payment.Payment lRet = new CashStatement.Payment.Payment()
            {
                payment_types = new General.PaymentType.PaymentTypes()
            };
            foreach (var t in this)
            {
                if (t != null && t.data != null && t.data.payment_types != null)
                {
                    if (t.head != null && pFilterTraining && t.head.training)
                    { 
                        continue;
                    }

                    lRet.UpdateOrCreate(t.data.payment_types);
                }
            }

            // Both totals are computed only once, after all payment types have been merged.
            lRet.full_amount = lRet.payment_types.GetTotalSum();
            lRet.cash_amount = lRet.payment_types.GetSumByType(General.PaymentType.PaymentTypeEnum.Bar);

            return lRet;
        }
    }
}
