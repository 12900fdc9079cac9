/*
 * A numbered macro made of an ordered list of functions, plus an ID.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration;
using MiriRex.DTO.Configuration.System.Functions;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class MacroDTO
    {
        public long ID { get; set; }

        public int ListNumber { get; set; }

        public List<FunctionDTO> Functions { get; set; }
    }
}
