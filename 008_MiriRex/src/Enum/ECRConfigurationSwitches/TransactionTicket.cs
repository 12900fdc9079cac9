/*
 * Two-way switch; Transaction is 0 and Ticket is 1.
 */
using System;

namespace MiriRex.Enum { public static partial class ECRConfigurationSwitches
{
    public enum TransactionTicket
    {
        Transaction,
        Ticket
    }
}
}
