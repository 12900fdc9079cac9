/*
 * A manufacturer with a display Name, its enum stored as an int, and an XmlIgnore list of its
 * models; ToString returns Name.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Common_Journal.General.Enumerals;
using MiriRex.DTO.Cashregister.ECRModel;

namespace MiriRex.DTO.Cashregister.Manufacturer
{
    public class Manufacturer
    {
        public string Name { get; set; }

        public int ManufacturerAsInt { get; set; }

        [XmlIgnore]
        public Common_Journal.General.Enumerals.Manufacturer AsEnum
        {
            get
            {
                return (Common_Journal.General.Enumerals.Manufacturer)ManufacturerAsInt;
            }
            set
            {
                ManufacturerAsInt = (int)value;
                // Only this setter keeps Name in step with the enum; setting ManufacturerAsInt
                // directly leaves Name as it was.
                Name = value.ToString();
            }
        }

        [XmlIgnore] public List<CashregisterModel> AvailableCashregisterModel { get; set; }

        public override string ToString()
        {
            return Name;
        }
    }
}
