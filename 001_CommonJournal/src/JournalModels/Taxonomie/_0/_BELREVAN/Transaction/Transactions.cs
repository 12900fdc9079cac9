/*
 * Collects a closing's transactions and aggregates them into per-VAT taxes, a gross sum, business
 * cases and payments. Each method walks the list once and skips null entries, and each can leave
 * out training transactions; only the tax method also drops cancelled ones. The business-case and
 * payment methods filter by default, while the sum and tax methods do not.
 */
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.Transaction
{
    [Serializable]
    public class Transactions:List<Transaction>
    {
        /// <summary>
        /// With pFilterNotTaxable, training and cancelled transactions are left out; a transaction
        /// without head always counts.
        /// </summary>
        public AmountsPerVatID GetAggregatedTaxes(bool pFilterNotTaxable = false)
        {
            // Only the data-level per-VAT amounts are merged; line amounts are not read, and a
            // transaction without data or without amounts adds nothing.
            AmountsPerVatID lAggregatedResult = new AmountsPerVatID();

            foreach(Transaction lTransaction in this)
            {
                if(lTransaction?.data != null && lTransaction.data.amounts_per_vat_id != null)
                {
                    bool lResult = !pFilterNotTaxable || lTransaction.head == null || (!lTransaction.head.training && !lTransaction.head.storno);

                    if(lResult)
                    {
                        lAggregatedResult.AddOrAggregate(lTransaction.data.amounts_per_vat_id);
                    }
                }
            }

            return lAggregatedResult;
        }

        public decimal GetTotalSum(bool pFilterTraining = false)
        {
            decimal result = 0;

            foreach(Transaction lTransaction in this)
            {
                // A transaction counts when it has data and either has no head, is not training,
                // or filtering is off; cancelled transactions are always included. Example: 10
                // plus a training 5 gives 15 by default and 10 with pFilterTraining.
                if(lTransaction != null && (lTransaction.head == null || !lTransaction.head.training || !pFilterTraining) && lTransaction.data != null)
                {
                    result += lTransaction.data.full_amount_incl_vat;
                }
            }

            return result;
        }

        public BusinessCases GetAllAgreggatedBusinessCases(bool pFilterTraining = true)
        {
            BusinessCases lAllBcs = new BusinessCases();

            foreach(Transaction lTransaction in this)
            {
                if(lTransaction != null && (lTransaction.head == null || !pFilterTraining || !lTransaction.head.training))
                {
                    // Each transaction first aggregates its own lines, and that result is merged
                    // into the running collection.
                    BusinessCases lBcs = lTransaction.GetAllBcs();
                    if(lBcs != null)
                    {
                        lAllBcs.UpdateOrCreate(lBcs);
                    }
                }
            }

            return lAllBcs;
        }

        public CashStatement.Payment.Payment GetAllAggregatedPayments(bool pFilterTraining = true)
        {
            // payment_types is created up front, so the totals after the loop have a list to read
            // even when no transaction has payments.
            var lReturnPayment = new CashStatement.Payment.Payment
            {
                payment_types = new PaymentTypes()
            };

            foreach(Transaction lTransaction in this)
            {
                if(lTransaction?.data != null && lTransaction.data.payment_types != null)
                {
                    if(lTransaction.head == null || !pFilterTraining || !lTransaction.head.training)
                    {
                        lReturnPayment.UpdateOrCreate(lTransaction.data.payment_types);
                    }
                }
            }

            // Totals are taken after all merging: full_amount over every payment type, cash_amount
            // over type Bar only.
            lReturnPayment.full_amount = lReturnPayment.payment_types.GetTotalSum();
            lReturnPayment.cash_amount = lReturnPayment.payment_types.GetSumByType(PaymentTypeEnum.Bar);

            return lReturnPayment;
        }
    }
}
