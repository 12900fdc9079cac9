/*
 * One numbered pop-up list of functions, held as a plain list with its own ID and no behaviour.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.System.Functions;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class PopUpFunctionListDTO
    {
        public long ID { get; set; }
        public int ListNumber { get; set; }
        public List<FunctionDTO> Functions { get; set; }
    }
}
