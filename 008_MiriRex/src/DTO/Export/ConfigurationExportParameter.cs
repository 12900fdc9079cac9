/*
 * Input for a configuration export: the cash register, the target format and the configuration to
 * export.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.DTO.Configuration;
using MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Export
{
    public class ConfigurationExportParameter
    {
        public CashRegister Register { get; set; }

        public ConfigurationExportFormat Format { get; set; }

        public CashregisterConfiguration ConfigurationToExport { get; set; }
    }
}
