using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// BeforeTotal is 0 and AfterPayment is 1 by declaration order, so keep this order.
    /// </summary>
    public enum TaxPrintPosition
    {
        BeforeTotal,
        AfterPayment
    }
}
