/*
 * Holds captions with a lookup by caption type.
 */
using System;
using System.Collections.Generic;
using static MiriRex.Enum.ECRConfigurationSwitches;

namespace MiriRex.DTO.Configuration.System
{
    public class TextConfigurationDTO
    {
        public long ID { get; set; }

        public List<ECRCaptionDTO> Captions { get; set; }

        /// <summary>
        /// A linear scan in which the first matching Type wins; it returns null if none match and
        /// throws NullReferenceException if Captions is null.
        /// </summary>
        public string GetCaptionByType(Caption mappingKey)
        {
            foreach(ECRCaptionDTO item in Captions)
            {
                if (item.Type == mappingKey)
                    return item.Caption;
            }
            return null;
        }
    }
}
