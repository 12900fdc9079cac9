using Common_Journal.General.ISO;

namespace Common_Journal.JournalModels.Combined.Taxonomie.Current.General.PaymentType
{
    /// <summary>
    /// Settings which are special to the type foreign currency
    /// </summary>
    public class ForeignCurrencyPaymentType : PaymentType
    {

        /// <summary>
        /// Copies the base fields; ForeignCurrencyAmount and CurrencyCode start at their defaults.
        /// </summary>
        public ForeignCurrencyPaymentType(PaymentType pPaymentType) : base(pPaymentType)
        {
        }

        /// <summary>
        /// Amount of foreign currency used for the payment
        /// </summary>
        public decimal ForeignCurrencyAmount { get; set; }
        /// <summary>
        /// Currency code of the foreign currency (e.g. "USD") 
        /// </summary>
        public CurrencyCode CurrencyCode { get; set; }
    }

}
