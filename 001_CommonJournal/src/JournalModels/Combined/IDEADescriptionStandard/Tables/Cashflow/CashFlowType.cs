using System.Linq;

namespace Common_Journal.JournalModels.Combined.IDEADescriptionStandard.Tables.Cashflow
{
    /// <summary>
    /// Containes payment type entires. Genrally this enums contains a general subset of a payment types.
    /// </summary>
    public enum CashFlowType
    {

        /// <summary>
        /// Cash payment type.
        /// </summary>
        Cash,

        /// <summary>
        /// Debit card, which makes the paymanets directly from the customers account (ec karta).
        /// </summary>
        ElectronicCash,

        /// <summary>
        /// Credit card, which will later collect the customer's payment (creddit karta).
        /// </summary>
        Credit,

        /// <summary>
        /// Unknown payment type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Check, payment asumption.
        /// </summary>
        Check,

        /// <summary>
        /// Paying directy by cash, but in different currency. (provied by PSP, on direct payment)
        /// </summary>
        ForeignCurrency,

        /// <summary>
        /// Payment target, which an be invoice identifier for further access
        /// </summary>
        Coupon,

        /// <summary>
        /// Other payment types
        /// </summary>
        Other
    }
}
