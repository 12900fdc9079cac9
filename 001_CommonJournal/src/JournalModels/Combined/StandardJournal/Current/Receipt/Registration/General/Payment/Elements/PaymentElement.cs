/*
 * Holds one payment line of a receipt: cashflow type, amount, type names and currency code. It has
 * a copy constructor, a negation and a name-and-amount comparison. XmlInclude lets XmlSerializer
 * write ForeignCurrencyPaymentElement instances where a PaymentElement is declared.
 */
using System;
using System.Xml.Serialization;
using Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow;
using Common_Journal.JournalModels.Combined.StandardJournal.Current.General.Currency;

namespace Common_Journal.JournalModels.Combined.StandardJournal.Current.Receipt.Registration.General.Payment.Elements
{
    [XmlInclude(typeof(ForeignCurrencyPaymentElement))]
    [Serializable]
    public class PaymentElement
    {
        public PaymentElement()
        {
        }

        /// <summary>
        /// pOther must not be null, since its members are read directly.
        /// </summary>
        public PaymentElement(PaymentElement pOther)
        {
            this.CashflowType = pOther.CashflowType;
            this.Amount = pOther.Amount;
            this.PaymentTypeName = pOther.PaymentTypeName;
            this.IndividualPaymentTypeName = pOther.IndividualPaymentTypeName;
            this.CurrencyCode = pOther.CurrencyCode;
        }

        public CashFlowType CashflowType { get; set; }

        public long FunctionID { get; set; }

        public decimal Amount { get; set; }

        public string IndividualPaymentTypeName { get; set; }

        public string PaymentTypeName { get; set; }

        public Common_Journal.General.ISO.CurrencyCode CurrencyCode { get; set; }

        public override string ToString()
        {
            return this.CashflowType.ToString() + "      " + this.Amount.ToString("F") + "\n\r";
        }

        /// <summary>
        /// An overload, not an override of object.Equals. Two elements match when PaymentTypeName
        /// and Amount are equal, whatever their cashflow type; pOther must not be null.
        /// </summary>
        public bool Equals(PaymentElement pOther)
        {
            return this.PaymentTypeName == pOther.PaymentTypeName && pOther.Amount == Amount;
        }

        /// <summary>
        /// Negates Amount, so 12.50 becomes -12.50.
        /// </summary>
        public void ReverseValues()
        {
            Amount *= -1;
        }
    }
}
