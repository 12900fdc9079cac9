/*
 * One payment line of a receipt with its cashflow type, amount, payment type names and currency
 * code. XmlInclude lets XmlSerializer write and read ForeignCurrencyPaymentElement objects where a
 * PaymentElement is declared.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.General.ISO;
using Common_Journal.JournalModels.Tables.Cashflow;

namespace Common_Journal.JournalModels.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    [Serializable]
    [XmlInclude(typeof(ForeignCurrencyPaymentElement))]
    public class PaymentElement
    {
        public PaymentElement() { }

        public PaymentElement(PaymentElement pOther)
        {
            CashflowType = pOther.CashflowType;
            Amount = pOther.Amount;
            PaymentTypeName = pOther.PaymentTypeName;
            IndividualPaymentTypeName = pOther.IndividualPaymentTypeName;
            CurrencyCode = pOther.CurrencyCode;
        }

        public CashFlowType CashflowType { get; set; }
        public long FunctionID { get; set; }
        public decimal Amount { get; set; }
        public string IndividualPaymentTypeName { get; set; }
        public string PaymentTypeName { get; set; }
        public CurrencyCode CurrencyCode { get; set; }

        public override string ToString()
        {
            // Amount uses the "F" format of the current culture.
            var result = CashflowType + "      " + Amount.ToString("F") + "\n\r";
            return result;
        }

        /// <summary>
        /// Matches on PaymentTypeName and Amount only; pOther must not be null.
        /// </summary>
        public bool Equals(PaymentElement pOther)
        {
            return PaymentTypeName == pOther.PaymentTypeName && pOther.Amount == Amount;
        }

        /// <summary>
        /// Negates Amount in place, so 12.50 becomes -12.50, and a second call restores the value.
        /// </summary>
        public void ReverseValues()
        {
            Amount = Amount * new decimal(-1);
        }
    }
}
