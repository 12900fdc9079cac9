/*
 * A list of configurations that also records which cash register it belongs to.
 */
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;

namespace MiriRex.DTO.Configuration
{
    public class CashregisterConfigurationList : List<CashregisterConfiguration>
    {
        public CashRegister BelongsToCashregister { get; set; }
    }
}
