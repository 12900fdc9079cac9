/*
 * Models one transaction and the list of transactions in a closing, and rolls their contents up
 * into totals. A Transaction keeps its owning CashPointClosing plus its security, head and data,
 * and GetAllBcs walks the data lines to build business cases. Transactions aggregates over its
 * members: VAT amounts, the total including VAT, business cases through each member's GetAllBcs,
 * and payments. Each aggregate starts from a new, empty result and skips null members and missing
 * parts. Whether training transactions are left out depends on a flag whose default differs
 * between methods.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.CashStatement.Payment;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.Head;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData;
using Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction.TransactionData.Line;

namespace Common_Journal.JournalModels.Combined.Taxonomie._0._BELREVAN.Transaction
{
    [Serializable]
    public class Transaction
    {
        #region Propertys

        /// <summary>
        /// Back-reference to the closing, set only by the constructor and marked IgnoreDataMember.
        /// </summary>
        [IgnoreDataMember]
        public CashPointClosing Owner { get; set; }

        //0.9 only version contains this security and a seperate as a valid node
        //although there is only a c# specific version according to schema1.11 taxonomie
        public Security.TransactionSecurity security { set; get; }
        public TransactionHead head { set; get; }
        public TransactionData.TransactionData data { set; get; }

        #endregion

        #region Constructors
        /// <summary>
        /// The only constructor requires an owner argument, so every Transaction gets one, though
        /// null is stored as given.
        /// </summary>
        public Transaction(CashPointClosing pOwner)
        {
            Owner = pOwner;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Feeds each non-null line's business case and per-VAT amounts into
        /// BusinessCases.UpdateOrCreate in line order. With no data or no lines the result is an
        /// empty BusinessCases, not null.
        /// </summary>
        public BusinessCases GetAllBcs()
        {
            BusinessCases retVal = new BusinessCases();

            //sammeln der Bcs aus den einzelnen transaction - lines...
            if (data != null && data.lines != null)
            {
                foreach (ATransactionLine currentLine in data.lines)
                {
                    if (currentLine != null)
                    {
                        retVal.UpdateOrCreate(currentLine.business_case, currentLine.amounts_per_vat_id);
                    }
                }
            }

            return retVal;
        }

        public void AddSpecificTransactionType(string pName)
        {
        }
        #endregion
    }

    [Serializable]
    public class Transactions : List<Transaction>
    {
        /// <summary>
        /// Merges data.amounts_per_vat_id of each transaction with AddOrAggregate. With
        /// pFilterNotTaxable true, training and storno transactions are left out; with the default
        /// false, all are counted.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxes(bool pFilterNotTaxable = false)
        {
            AmountsPerVatID retVal = new AmountsPerVatID();

            foreach (Transaction currentTransaction in this)
            {
                if (currentTransaction != null && currentTransaction.data != null &&
                    currentTransaction.data.amounts_per_vat_id != null)
                {
                    if (pFilterNotTaxable == false ||

                        (currentTransaction.head.training == false && currentTransaction.head.storno == false))
                    {
                        var sums = currentTransaction.data.amounts_per_vat_id;
                        retVal.AddOrAggregate(sums);
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Adds data.full_amount_incl_vat of each transaction. Training transactions are skipped
        /// only when pFilterTraining is true and the head exists, and storno transactions are
        /// always counted. Example: amounts 10, 5 (training) and 3 give 18 by default and 13 with
        /// filtering.
        /// </summary>
        public decimal GetTotalSum(bool pFilterTraining = false)
        {
            decimal retVal = 0;

            foreach (Transaction currentTransaction in this)
            {
                if (currentTransaction != null)
                {
                    if (((currentTransaction.head != null) && (currentTransaction.head.training)) && pFilterTraining)
                    {
                        continue;
                    }

                    if (currentTransaction.data != null)
                    {
                        retVal += currentTransaction.data.full_amount_incl_vat;
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Unlike GetTotalSum, filtering is on by default, and a transaction without a head is
        /// still included.
        /// </summary>
        public BusinessCases GetAllAgreggatedBusinessCases(bool pFilterTraining = true)
        {
            BusinessCases retVal = new BusinessCases();

            foreach (Transaction currentTransaction in this)
            {
                if (currentTransaction != null)
                {
                    if (currentTransaction.head == null || pFilterTraining == false || currentTransaction.head.training == false)
                    {
                        var cashOrPayBusinessCases = currentTransaction.GetAllBcs();

                        if (cashOrPayBusinessCases != null)
                        {
                            retVal.UpdateOrCreate(cashOrPayBusinessCases);
                        }
                    }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Starts with an empty PaymentTypes and merges the payment types of every included
        /// transaction. It then sets full_amount to their total and cash_amount to the Bar type
        /// alone. Example: Bar 20 and another type 5 give full_amount 25 and cash_amount 20.
        /// </summary>
        public Payment GetAllAggregatedPayments(bool pFilterTraining = true)
        {
            Payment retVal = new Payment()
            {
                payment_types = new PaymentTypes()

            };

            foreach (Transaction currentTransaction in this)
            {
                if (currentTransaction != null && currentTransaction.data != null &&
                    currentTransaction.data.payment_types != null)
                {
                    if (currentTransaction.head == null || pFilterTraining == false ||
                        currentTransaction.head.training == false)
                    {
                        retVal.UpdateOrCreate(currentTransaction.data.payment_types);
                    }
                }
            }

            // Both totals are computed after the loop, so they cover every merged payment type.
            retVal.full_amount = retVal.payment_types.GetTotalSum();

            retVal.cash_amount = retVal.payment_types.GetSumByType(PaymentTypeEnum.Bar);

            return retVal;
        }
    }
}
