/*
 * Holds three image strings for a register's manufacturer and model, all marked XmlIgnore so XML
 * serialization skips them.
 */
using System.Xml.Serialization;

namespace MiriRex.DTO.Cashregister.Images
{
    public class ECRImagesDTO
    {
        [XmlIgnore]
        public string ManudacturerIcon { get; set; }

        [XmlIgnore]
        public string ModelLogo { get; set; }

        [XmlIgnore]
        public string ModelIcon { get; set; }
    }
}
