/*
 * Holds the caption list under one ID, with no behaviour.
 */
using System.Collections.Generic;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class TextConfigurationDTO
    {
        public long ID { get; set; }

        /// <summary>All captions.</summary>
        public List<ECRCaptionDTO> Captions { get; set; }
    }
}
