/*
 * Holds three image strings for a manufacturer and model and is not a list; all three are
 * XmlIgnore, so nothing serializes.
 */
using System.Xml.Serialization;

namespace MiriRex.DTO.Cashregister.Images
{
    public class CashregisterImageList
    {
        [XmlIgnore]
        public string ManudacturerIcon { get; set; }

        [XmlIgnore]
        public string ModelLogo { get; set; }

        [XmlIgnore]
        public string ModelIcon { get; set; }
    }
}
