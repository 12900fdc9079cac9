/*
 * Payment section of the cash statement, together with per-currency amount lists. Two
 * CurrencyAmount classes exist in separate namespaces with the same serialized shape. In each,
 * currency_code is derived from an enum that is excluded from data-contract output.
 * Payment.UpdateOrCreate feeds the same payment types into two aggregations: one by payment type
 * and currency, one by currency alone.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType;
using Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.Payment.CashamountByCurrency;
using PaymentTypes=Common_Journal.JournalModels.Taxonomie._0._BELREVAN.General.PaymentType.PaymentTypes;

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.Payment.CashamountByCurrency
{
    public class CashAmountsByCurrency : List<CurrencyAmount>
    {
    }

    /// <summary>
    /// Variant used by CashAmountsByCurrency; its string currency_code is read-only and follows the
    /// CurrencyCode enum.
    /// </summary>
    public class CurrencyAmount
    {
        private string mCurrencyCode;
        
        [IgnoreDataMember]
        public Common_Journal.General.ISO.CurrencyCode CurrencyCode { get; set; }

        
        public string currency_code
        {
            get { return CurrencyCode.ToString(); }
        }

        public decimal amount { get; set; }
    }
}

namespace Common_Journal.JournalModels.Taxonomie._0._BELREVAN.CashStatement.Payment
{
    /// <summary>
    /// Variant used by CurrencyAmounts and Payment; the enum defaults to EUR and the amount to 0
    /// for serializers that honour DefaultValue.
    /// </summary>
    public class CurrencyAmount
    {
        public string currency_code
        {
            get { return CurrencyCode.ToString(); }
        }

        [IgnoreDataMember]
        [DefaultValue(CurrencyCode.EUR)]
        public Common_Journal.General.ISO.CurrencyCode CurrencyCode { get; set; }
        
        [DefaultValue(0)]
        public decimal amount { get; set; }
    }

    public class CurrencyAmounts : List<CurrencyAmount>
    {
        /// <summary>
        /// Totals payment types by currency alone, whatever their payment type. For example, cash
        /// EUR 30 and card EUR 20 become one EUR entry of 50.
        /// </summary>
        public void AddOrAggregate(PaymentTypes pPaymentTypes)
        {
            if (pPaymentTypes != null)
            {
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (var lPaymentType in pPaymentTypes)
                {
                    AddOrAggregate(lPaymentType);
                }
            }
        }

        /// <summary>
        /// A new currency gets a fresh CurrencyAmount; an existing one has the incoming amount
        /// added to it.
        /// </summary>
        private void AddOrAggregate(PaymentType pPaymentTypes)
        {
            var lPaymentType = GetByCurrencyCode(pPaymentTypes.CurrencyCodeEnum); 

            if (lPaymentType == null)
            {
                var lInit = new CurrencyAmount()
                {
                    CurrencyCode = pPaymentTypes.CurrencyCodeEnum,
                    amount = pPaymentTypes.amount
                };

                Add(lInit);
            }
            else
            {
                lPaymentType.amount += pPaymentTypes.amount;
            }
        }

        /// <summary>
        /// Returns the first entry with the given code, or null; null entries are passed over.
        /// </summary>
        private CurrencyAmount GetByCurrencyCode(CurrencyCode pCurrencyCode)
        {

            // ReSharper disable once LoopCanBeConvertedToQuery
            foreach (var lCurrencyAmount in this)
            {
                if (lCurrencyAmount != null && pCurrencyCode == lCurrencyAmount.CurrencyCode)
                {
                    return lCurrencyAmount;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The constructor creates both lists, so UpdateOrCreate and AddOrAggregate can use them
    /// without null checks.
    /// </summary>
    public class Payment
    {
        public Payment()
        {
            payment_types = new PaymentTypes();
            cash_amounts_by_currency = new CurrencyAmounts();
        }

        public decimal full_amount { get; set; }
        public decimal cash_amount { get; set; }
        
        public CurrencyAmounts cash_amounts_by_currency { get; set; }
        public PaymentTypes payment_types { get; set; }

        /// <summary>
        /// Sums amount over the payment types, ignoring full_amount and cash_amount.
        /// </summary>
        public decimal GetTotalSum()
        {
            var lResult = 0.0m;

            if (payment_types != null)
            {
                // ReSharper disable once LoopCanBeConvertedToQuery
                foreach (var lPaymentType in payment_types)
                {
                    if (lPaymentType != null)
                    {
                        lResult += lPaymentType.amount;
                    }
                }
            }

            return lResult;
        }

        /// <summary>
        /// Matches by payment type only, ignoring currency. When nothing matches, the passed
        /// instance itself is stored, so later merges into that entry also change the caller's
        /// object.
        /// </summary>
        public void AddOrAggregate(PaymentType pPaymentType)
        {
            var lPaymentType = payment_types.GetByType(pPaymentType.TypeAsEnum);

            if (lPaymentType == null)
            {
                payment_types.Add(pPaymentType);
            }
            else
            {
                lPaymentType.Add(pPaymentType);
            }
        }

        /// <summary>
        /// Both lists receive the same input: payment_types merges by type plus currency, and
        /// cash_amounts_by_currency merges by currency only.
        /// </summary>
        public void UpdateOrCreate(PaymentTypes pPaymentTypes)
        {
            payment_types.AddOrAggregate(pPaymentTypes);
            cash_amounts_by_currency.AddOrAggregate(pPaymentTypes);
        }
    }
}
