/*
 * A list of transactions that sums their taxes, amounts, business cases and payments. Each method
 * walks the list once, skips null transactions and transactions missing the data it needs, and
 * treats a transaction without a head as neither training nor storno. The filter defaults differ:
 * GetAggregatedTaxes and GetTotalSum include everything unless told to filter, while the business
 * case and payment aggregations leave out training receipts unless told otherwise.
 */
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.BusinessCase;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.Payment;
using Common_Journal.JournalModels.Taxonomie.Current.General;
using Common_Journal.JournalModels.Taxonomie.Current.Transaction.TransactionData.Payment;
using System;
using System.Collections.Generic;
using Common_Journal.JournalModels.Taxonomie.Current.CashStatement.General;
using Common_Journal.JournalModels.Taxonomie.Current.Helper;
using Common_Journal.JournalModels.Taxonomie.Current.General.PaymentType;

namespace Common_Journal.JournalModels.Taxonomie.Current.Transaction
{
    [Serializable]
    public class Transactions : List<Transaction>
    {
        /// <summary>
        /// Gets the aggregated taxes and considers training and storno
        /// </summary>
        /// <returns></returns>
        public AmountsPerVatID GetAggregatedTaxes(bool pFilterNotTaxable = false)
        {
            // Transactions without data or without transaction-level amounts are passed over
            // before the filter is applied.
            var list = new AmountsPerVatID();
            foreach (var transaction in this)
            {
                if (transaction != null && transaction.data != null && transaction.data.amounts_per_vat_id != null)
                {
                    // Without the filter every receipt counts; with it, training and storno
                    // receipts are dropped. A receipt with no head always counts.
                    if (pFilterNotTaxable == false || transaction.head == null || (transaction.head.training == false && transaction.head.storno == false))//I cannot know if storno and training were taxaware at the time
                    {
                        var amounts = transaction.data.amounts_per_vat_id;
                        list.AddOrAggregate(amounts);
                    }
                }

            }
            return list;
        }

        /// <summary>
        /// Adds full_amount_incl_vat of each transaction that has data; with pFilterTraining only
        /// training receipts are dropped and storno receipts still count. For 10, a training 5 and
        /// a storno 3 the result is 18 unfiltered and 13 filtered.
        /// </summary>
        public decimal GetTotalSum(bool pFilterTraining = false)
        {
          
            decimal total = 0;
            foreach (Transaction transaction in this)
            {
                if (transaction != null)
                {
                    if (transaction.head == null || transaction.head.training == false || pFilterTraining == false)
                    {
                        if (transaction.data != null)
                        {
                            total += transaction.data.full_amount_incl_vat;
                        }
                    }
                } 
            }
            return total;
        }

        public BusinessCases GetAllAgreggatedBusinessCases(bool pFilterTraining = true)
        {
            var bcs = new BusinessCases();
            foreach (Transaction transaction in this)
            {
                if (transaction != null)
                {

                    if (transaction.head == null || pFilterTraining == false || transaction.head.training == false)
                    {

                        // Each transaction's lines are first merged into its own BusinessCases,
                        // which are then folded into the overall result.
                        var bsTr = transaction.GetAllBcs();
                        if (bsTr != null)
                        {
                            bcs.UpdateOrCreate(bsTr);
                        }


                    }
                }
            }
            return bcs;
        }

        /// <summary>
        /// Merges the payment types of every transaction that is counted into one Payment, then
        /// derives its totals.
        /// </summary>
        public Payment GetAllAggregatedPayments(bool pFilterTraining = true)
        {
            var result = new Payment();
            result.payment_types = new PaymentTypes();

            foreach (var transaction in this)
            {
                if (transaction != null && transaction.data != null && transaction.data.payment_types != null)
                {

                    if (transaction.head == null || pFilterTraining == false || transaction.head.training == false)
                    {
                        result.UpdateOrCreate(transaction.data.payment_types);
                    }

                }

            }
            // The totals are set only after the loop, so they cover all merged payment types:
            // full_amount is the sum over every type and cash_amount the part under Bar.
            result.full_amount =result.payment_types.GetTotalSum();
            result.cash_amount = result.payment_types.GetSumByType(PaymentTypeEnum.Bar);
            return result;
        }


    }
}
