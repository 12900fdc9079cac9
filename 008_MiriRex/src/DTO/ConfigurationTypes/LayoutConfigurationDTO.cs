/*
 * Named keyboard layout holding its list of key definitions and an ID.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class LayoutConfigurationDTO
    {
        public string ConfigurationName { get; set; }

        public long ID { get; set; }

        public List<KeyboardKeyDTO> Keydefinitions { get; set; }
    }
}
