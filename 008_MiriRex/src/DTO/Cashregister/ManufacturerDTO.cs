/*
 * Holds a manufacturer's name and numeric code, with an enum view over the code; XML serialization
 * sees only Name and ManufacturerAsInt.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;

namespace MiriRex.DTO.Cashregister
{
    public class ManufacturerDTO
    {
        public string Name { get; set; }

        public int ManufacturerAsInt { get; set; }

        [XmlIgnore]
        public Common_Journal.General.Enumerals.Manufacturer AsEnum
        {
            get { return (Common_Journal.General.Enumerals.Manufacturer) ManufacturerAsInt; }
            // Setting the enum refreshes Name as well; writing ManufacturerAsInt directly leaves
            // Name as it was.
            set
            {
                ManufacturerAsInt = (int) value;
                Name = value.ToString();
            }
        }

        [XmlIgnore]
        public List<ECRModelDTO> ECRModels { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
