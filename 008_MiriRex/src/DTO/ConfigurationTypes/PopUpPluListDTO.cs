/*
 * One numbered pop-up list of PLUs, with its own ID and no behaviour.
 */
using System.Collections.Generic;
using MiriRex.DTO.Configuration;

namespace MiriRex.DTO.ConfigurationTypes
{
    public class PopUpPluListDTO
    {
        public long ID { get; set; }
        public int ListNumber { get; set; }
        public List<PluDTO> Plus { get; set; }
    }
}
