/*
 * Carries a cash register together with the format to apply to its configuration export; neither
 * property is checked or defaulted here.
 */
using MiriRex.DTO.Cashregister;
using MiriRex.Enum;
using SoftwareSwitches = MiriRex.Enum.SoftwareSwitches;

namespace MiriRex.DTO.Export
{
    public class ECRConfigurationExportParameterDTO
    {
        public ElectronicCashRegisterDTO Register { get; set; }

        /// <summary>
        /// Format of the File - V3A,...
        /// </summary>
        public SoftwareSwitches.ConfigurationExportFormat Format { get; set; }
    }
}
