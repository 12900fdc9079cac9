/*
 * An external tool extended with the ECRModel values it supports, a DataRootPath and a list of
 * FoundMachineNames, plus a plain list type for several such tools.
 */
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ECRModel;
using System.Collections.Generic;

namespace MiriRex.DTO.Cashregister.ExternalTools
{
    public class ExternalProgrammingToolDTO : ExternalToolDTO
    {
        public List<Common_Journal.General.Enumerals.ECRModel> SupportedMachines { get; set; }
        public string DataRootPath { get; set; }
        public List<string> FoundMachineNames { get; set; }
    }

    public class ExternalProgrammingToolListDTO : List<ExternalProgrammingToolDTO>
    {
    }
}
