/*
 * Groups a configuration's pop-up PLU lists, pop-up function lists and macros under one ID, with
 * no copy or equality logic.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class PopUpAndMacroListConfigurationDTO
    {
        public long ID { get; set; }

        public List<PopUpPluListDTO> PopUpPluLists { get; set; }
        public List<PopUpFunctionListDTO> PopUpFunctionLists { get; set; }
        public List<MacroDTO> Macros { get; set; }
    }
}
