/*
 * Pairs a list of register configurations with the cash register they belong to.
 */
using System.Collections.Generic;
using MiriRex.DTO.Cashregister;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class ConfigurationHistoryDTO
    {
        public List<ECRConfigurationDTO> Configs { get; set; }

        public ElectronicCashRegisterDTO BelongsToCashregister { get; set; }
    }
}
