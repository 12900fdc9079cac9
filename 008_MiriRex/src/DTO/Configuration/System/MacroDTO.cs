/*
 * Holds a macro's database ID, its list number and its list of FunctionDTO entries.
 */
using System.Collections.Generic;
using log4net;
using MiriRex.DTO.Configuration.System.Functions;
using MiriRex.Helper;

namespace MiriRex.DTO.Configuration.System
{
    public class MacroDTO
    {
        public long ID { get; set; }
        public int ListNumber { get; set; }
        public List<FunctionDTO> Functions { get; set; }
    }
}
