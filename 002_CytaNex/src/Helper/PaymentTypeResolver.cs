using System;
using CytaNex.LogMessages.ApplicationData.Transaction.CashregisterSpecific.Invoice.Payment;

namespace CytaNex.Helper
{
    /// <summary>
    ///     Helps to resolve payment-types for cleaner creation of python-meta-classes...
    /// </summary>
    public static class PaymentTypeResolver
    {
        /// <summary>
        ///     Simplistic wrapper for simple enum-resolution from string to dsfinvk-enum.
        ///     Maps 'cash' to 'bar' to facilitate python-wrappers
        /// </summary>
        /// <param name="pValue">String to resolve</param>
        /// <returns>Resolved entity or unknown if not existing</returns>
        public static DSFinVKPaymentType TryResolveDSFinVKType(string pValue)
        {
            if (string.IsNullOrEmpty(pValue))
            {
                return DSFinVKPaymentType.UnknownType;
            }

            try
            {
                // Enum.Parse also accepts numeric text and comma lists, so "3" gives the member
                // with that value.
                return (DSFinVKPaymentType)Enum.Parse(typeof(DSFinVKPaymentType), pValue);
            }
            catch (Exception e)
            {
                // ignored
            }

            // Any text that is no member name and not "Cash" gives Unbar, not UnknownType.
            return pValue == "Cash" ? DSFinVKPaymentType.Bar : DSFinVKPaymentType.Unbar;
        }
    }
}
