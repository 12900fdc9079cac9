/*
 * Describes an external tool by its executable file, description, name, icon string and user
 * manual path; ExternalToolListDTO is a plain list of them.
 */
using System.Collections.Generic;
using System.IO;

namespace MiriRex.DTO.Cashregister.ExternalTools
{
    public class ExternalToolDTO
    {
        public FileInfo Executeable { get; set; }
        public string Description { get; set; }
        public string Name { get; set; }
        public string Icon { get; set; }
        public string UserManualPath { get; set; }
    }
    public class ExternalToolListDTO : List<ExternalToolDTO>
    {
    }
}
