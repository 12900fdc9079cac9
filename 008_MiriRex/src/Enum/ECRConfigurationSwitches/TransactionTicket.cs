using System;

namespace MiriRex.Enum.ECRConfigurationSwitches
{
    /// <summary>
    /// Transaction is 0 and Ticket is 1 by declaration order, so keep this order.
    /// </summary>
    public enum TransactionTicket
    {
        Transaction,
        Ticket
    }
}
